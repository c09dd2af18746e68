/*
 * Maps the product IDs listed below to controller type names and finds connected controllers
 * through WMI. ScanIOPorts reads every Plug and Play entity, keeps devices whose product ID
 * IsCONEX accepts, takes the COM port from the device name and the text after the product ID from
 * the device ID, and returns one InstrumentDiscoveryData per FTDI device with a port. ScanProcess
 * asks WMI whether a process of a given name is running, and the path helpers give folders of the
 * program and of this library.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using System.Collections;
using System.Timers;

namespace Pelrevan.Communication.VCP
{
    /// <summary>
    /// Summary description for Utils.
    /// </summary>
    public class Utils
    {
        #region definitions

        /// <summary>
        /// Port count, timeouts, status values and message events; none of them is referenced in
        /// this library.
        /// </summary>
        public const int MAX_PORTS = 5000;

        public const int TIME_OUT_DISCOVER = 60;
        public const int TIME_OUT_OPENING = 60;
        public const int TIME_OUT_WRITING = 10;
        public const int TIME_OUT_READING = 20;
        public const int TIME_OUT_QUERY = 50;

        public const int STATUS_CLIENT_NOT_REGISTERED = 0;
        public const int STATUS_CLIENT_READY = 1;
        public const int STATUS_CLIENT_WAITING = 2;
        public const int STATUS_CLIENT_ERROR = 3;
        public const int EVENT_MESSAGE_RECEIVE = 0;
        public const int EVENT_MESSAGE_SEND = 0;
        public const int EVENT_MESSAGE_SHUTDOWN = 1;

        /// <summary>
        /// Hexadecimal vendor and product IDs as they appear in a Plug and Play device ID after
        /// "VID_" and "PID_"; comparisons with them are case-sensitive.
        /// </summary>
        public const string VID_PELREVAN = "104D";
        public const string PID_AGILIS_UC2 = "3000";
        public const string PID_ESP301 = "3001";
        public const string PID_CONEX_CC = "3002";
        public const string PID_CONEX_PP = "3003";
        public const string PID_CONEX_PSD = "3004";
        public const string PID_CONEX_IOD = "3005";
        public const string PID_CONEX_AGP = "3006";
        public const string PID_POWER_METER = "CEC7";

        /// <summary>
        /// Type names returned by GetControllerTypeFromPID for the matching product IDs.
        /// </summary>
        private const string str_PELREVAN = "PELREVAN";
        private const string str_AGILIS_UC2 = "AGILIS";
        private const string str_ESP301 = "ESP301";
        private const string str_CONEX_CC = "CONEX-CC";
        private const string str_CONEX_PP = "CONEX-PP";
        private const string str_CONEX_PSD = "CONEX-PSD";
        private const string str_CONEX_IOD = "CONEX-IOD";
        private const string str_CONEX_AGP = "CONEX-AGP";
        private const string str_POWER_METER = "POWER METER";

        #endregion definitions

        #region methods

        /// <summary>
        /// Returns the type name for one of the eight product IDs above and an empty string for any
        /// other or empty input; "3002" gives "CONEX-CC". A null strPID throws
        /// NullReferenceException on Length.
        /// </summary>
        public static string GetControllerTypeFromPID(string strPID)
        {
            if (strPID.Length > 0)
            {
                if (strPID.CompareTo(Utils.PID_AGILIS_UC2) == 0)
                {
                    return Utils.str_AGILIS_UC2;
                }
                else if (strPID.CompareTo(Utils.PID_ESP301) == 0)
                {
                    return Utils.str_ESP301;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_CC) == 0)
                {
                    return Utils.str_CONEX_CC;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_PP) == 0)
                {
                    return Utils.str_CONEX_PP;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_PSD) == 0)
                {
                    return Utils.str_CONEX_PSD;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_IOD) == 0)
                {
                    return Utils.str_CONEX_IOD;
                }
                else if (strPID.CompareTo(Utils.PID_POWER_METER) == 0)
                {
                    return Utils.str_POWER_METER;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_AGP) == 0)
                {
                    return Utils.str_CONEX_AGP;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True only for the five CONEX product IDs, 3002 to 3006; the AGILIS, ESP301 and power
        /// meter IDs give false, so ScanIOPorts never lists those devices. Null input throws as in
        /// GetControllerTypeFromPID.
        /// </summary>
        public static bool IsCONEX(String strPID)
        {
            if (strPID.Length > 0)
            {
                if (strPID.CompareTo(Utils.PID_CONEX_CC) == 0)
                {
                    return true;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_PP) == 0)
                {
                    return true;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_PSD) == 0)
                {
                    return true;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_IOD) == 0)
                {
                    return true;
                }
                else if (strPID.CompareTo(Utils.PID_CONEX_AGP) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when WMI reports at least one process with the given Name; a null name is
        /// queried as an empty one, and any failure, including a failed WMI connection, yields
        /// false.
        /// </summary>
        public static bool ScanProcess(string strProcessName)
        {
            bool bRetVal = false;
            try
            {
                // Initialize the scope object
                ManagementScope Scope = new ManagementScope(@"\\localhost\root\cimv2");

                Scope.Connect();

                // Escape the name for use inside a WQL string literal
                string strEscapedName = (strProcessName ?? string.Empty).Replace(@"\", @"\\").Replace("'", @"\'");

                // Formulate the WMI queries
                ObjectQuery Q1 = new ObjectQuery("SELECT * FROM Win32_Process WHERE Name = '" + strEscapedName + @"'");

                ManagementObjectSearcher Searcher1 = new ManagementObjectSearcher(Scope, Q1);

                ManagementObjectCollection Collection1 = Searcher1.Get();
                if (Collection1.Count > 0)
                    bRetVal = true;

            }
            catch
            {
            }

            return bRetVal;
        }

        // Use ManagementObjectSearcher to get the collection.
        public static IInstrumentDiscovery[] ScanIOPorts(int iPortType, bool bPelrevanFilter)
        {
            // Only iPortType ePortType.VCP can list devices; with bPelrevanFilter true only device
            // IDs containing "VID_104D" are considered. The result is an empty array, not null,
            // when nothing matches.
            ArrayList ConexList = new ArrayList();

            // Any exception, for example from a device ID too short for the Substring calls, ends
            // the whole scan; devices collected before it are still returned.
            try
            {
                // Initialize the scope object
                ManagementScope Scope = new ManagementScope(@"\\localhost\root\cimv2");

                // Connect to the service at localhost
                Scope.Connect();

                ObjectQuery Q1 = new ObjectQuery("SELECT * FROM Win32_PNPEntity");

                ManagementObjectSearcher Searcher1 = new ManagementObjectSearcher(Scope, Q1);

                ManagementObjectCollection Collection1 = Searcher1.Get();

                string strDeviceID = string.Empty;
                string strName = string.Empty;
                string strUSBTag = string.Empty;
                string strPID = string.Empty;
                string strIOChannel = string.Empty;
                string strIOChannel_Tag = string.Empty;
                string strControllerName = string.Empty;

                bool bVIDFilter = false;
                bool bIsUSB = false;
                bool bIsFTDI = false;
                bool bIsCOM = false;

                foreach (ManagementObject queryObj in Collection1)
                {
                    #region collect device data

                    // A device with a null DeviceID or Name reads as empty text, so it is left
                    // out and the scan goes on.
                    strDeviceID	= Convert.ToString(queryObj["DeviceID"]);
                    strName		= Convert.ToString(queryObj["Name"]);

                    // Checked on the full device ID, before it is cut below.
                    bVIDFilter = strDeviceID.Contains(@"VID_" + VID_PELREVAN);

                    if (bPelrevanFilter && !bVIDFilter) continue;

                    bIsUSB		= strDeviceID.Contains(@"USB\");
                    bIsFTDI		= strDeviceID.Contains(@"FTDIBUS\");
                    // A name such as "USB Serial Port (COM5)" marks a device with a COM port.
                    bIsCOM		= strName.Contains(@"(COM");

                    strUSBTag = string.Empty;
                    strPID = string.Empty;

                    #region extract VID PID

                    // For "FTDIBUS\VID_104D+PID_3002+XYZ" the cut leaves "VID_104D+PID_3002+XYZ";
                    // "PID_" is found at 9, strPID becomes Substring(13, 4) = "3002" and
                    // strDeviceID becomes Substring(18) = "XYZ", skipping "PID_", the four digits
                    // and one separator.
                    int n1 = strDeviceID.IndexOf(@"VID_", 0);

                    if (n1 != -1)
                    {
                        // After this cut the VID starts at index 0.
                        strDeviceID = strDeviceID.Substring(n1);

                        string strVID = strDeviceID.Substring(4, 4);

                        n1 = strDeviceID.IndexOf(@"PID_", 0);
                        if (n1 != -1)
                        {
                            strPID = strDeviceID.Substring(4 + n1, 4);
                            strDeviceID = strDeviceID.Substring(9 + n1);
                        }
                    }

                    #endregion

                    // Devices without a product ID leave strPID empty, and IsCONEX gives false for
                    // empty input, so they are skipped.
                    if (Utils.IsCONEX(strPID))
                    {
                        #region extract port name

                        strIOChannel = string.Empty;
                        
                        if (bIsCOM)
                        {
                            // From "USB Serial Port (COM5)" this gives strIOChannel "COM5" and
                            // leaves strName as "USB Serial Port " with its trailing space.
                            n1 = strName.IndexOf(@"(COM");
                            if (n1 >= 0)
                            {
                                strIOChannel = strName.Substring(1 + n1);
                                strName = strName.Remove(n1);
                                n1 = strIOChannel.IndexOf(@")");
                                if (n1 >= 0)
                                {
                                    strIOChannel = strIOChannel.Remove(n1);
                                }
                            }
                        }
                        #endregion

                        #region defines controller type

                        strControllerName = GetControllerTypeFromPID(strPID);

                        // Falls back to the device name cut before "(COM" when the product ID has
                        // no type name.
                        if (strControllerName.Length == 0)
                        {
                            strControllerName = strName;
                        }

                        #endregion

                        #region resolve port according port type

                        strIOChannel_Tag = string.Empty;
                        
                        // Only VCP is handled: a device is kept only if its device ID contains
                        // "FTDIBUS\" and a COM port was found; any other port type lists nothing.
                        switch(iPortType)
                        {
                            case (int)ePortType.VCP:
                                {
                                    if (bIsFTDI)
                                    {
                                        strIOChannel_Tag = strIOChannel;
                                    }
                                } 
                                break;
                        }
                       
                        #endregion

                        if (strIOChannel_Tag.Length > 0)
                        {
                            // ComPort and the key's prefix are the port name, the serial number is
                            // the device ID tail, the plugin is "VCP" and the channel "USB".
                            IInstrumentDiscovery DP = new InstrumentDiscoveryData(strIOChannel_Tag, "VCP", strControllerName, strIOChannel_Tag + ": " + strControllerName + " (" + strDeviceID + @")", strDeviceID, "USB");
                            ConexList.Add(DP);
                        }

                    }
                    #endregion
                }

            }
            catch (Exception)
            {
            }

            // Copies the collected items into a typed array in scan order.
            IInstrumentDiscovery[] oVCPArray = new IInstrumentDiscovery[ConexList.Count];

            for (int ix = 0; ix < ConexList.Count; ix++)
            {
                oVCPArray[ix] = (IInstrumentDiscovery)ConexList[ix];
            }

            return oVCPArray;
        }

        /// <summary>
        /// Converts the entry program's CodeBase URI to a local path with backslashes.
        /// </summary>
        public static string GetEntryPath()
        {
            return new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath.Replace("/", @"\");
        }

        /// <summary>
        /// Keeps the trailing backslash: "C:\App\run.exe" gives "C:\App\".
        /// </summary>
        public static string GetEntryFolder()
        {
            string strFolder = GetEntryPath();
            int nIndex = strFolder.LastIndexOf('\\');
            return strFolder.Remove(nIndex + 1);
        }

        /// <summary>
        /// Uses the assembly this code is in, so it gives this library's file, not the program's.
        /// </summary>
        public static string GetExePath()
        {
            return new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath.Replace("/", @"\");
        }

        public static string GetExeFolder()
        {
            string strFolder = GetExePath();
            int nIndex = strFolder.LastIndexOf('\\');
            return strFolder.Remove(nIndex + 1);
        }

        /// <summary>
        /// Drops one trailing backslash, then cuts after the previous one: "C:\A\B\" and "C:\A\B"
        /// both give "C:\A\". A path with no other backslash gives an empty string; an empty path
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string GetParentFolder(string path)
        {
            int iStartIndex = path.Length - 1;

            if (path[iStartIndex] == '\\')
            {
                iStartIndex--;
            }

            iStartIndex = path.LastIndexOf(@"\", iStartIndex);

            return path.Remove(iStartIndex + 1);
        }

        #endregion
    }
}
