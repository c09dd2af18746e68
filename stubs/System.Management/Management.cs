// Stand-in for Windows Management Instrumentation (System.Management), which Mono does not implement:
// only the types and members Pelrevan.Communication.VCP.Utils calls. It answers two queries:
// "SELECT * FROM Win32_PNPEntity" lists the devices the running simulators publish in the file named
// by SIMULATED_DEVICES (tab separated: port, serial number, description, DeviceID, Name, terminal), and
// "SELECT * FROM Win32_Process WHERE Name = '...'" lists the machine's running processes of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }

        public void Connect()
        {
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            m_properties = properties;
        }

        public object this[string propertyName]
        {
            get { return m_properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public int Count
        {
            get { return m_objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery m_query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            m_query = query;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            Match process = Regex.Match(m_query.QueryString, @"^SELECT \* FROM Win32_Process WHERE Name = '((?:[^'\\]|\\.)*)'$", RegexOptions.IgnoreCase);
            if (process.Success)
            {
                string name = Regex.Replace(process.Groups[1].Value, @"\\(.)", "$1");
                foreach (Process running in Process.GetProcesses())
                {
                    if (running.ProcessName == name || running.ProcessName + ".exe" == name)
                        objects.Add(new ManagementObject(new Dictionary<string, object> { { "Name", name }, { "ProcessId", running.Id } }));
                }
            }
            else if (Regex.IsMatch(m_query.QueryString, @"^SELECT \* FROM Win32_PNPEntity$", RegexOptions.IgnoreCase))
            {
                string devices = Environment.GetEnvironmentVariable("SIMULATED_DEVICES");
                if (!string.IsNullOrEmpty(devices) && File.Exists(devices))
                {
                    foreach (string[] device in File.ReadAllLines(devices).Select(line => line.Split('\t')).Where(fields => fields.Length >= 5))
                        // An empty Name is a property the device does not have: WMI reads it as null.
                        objects.Add(new ManagementObject(new Dictionary<string, object> { { "DeviceID", device[3] }, { "Name", device[4].Length > 0 ? device[4] : null } }));
                }
            }
            return new ManagementObjectCollection(objects);
        }
    }
}
