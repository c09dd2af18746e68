/*
 * Describes one discovered instrument as six strings: port, plugin name, instrument type, a
 * display key, a serial number and a channel. The discovery scan builds each one through the
 * six-argument constructor and hands it back through the interface. The properties are plain
 * read/write fields with no checks, so any value, null included, is stored and returned as given.
 */
using System;

namespace Pelrevan.Communication.VCP
{
    public interface IInstrumentDiscovery
    {
        // Get the name of the plugin
        string PluginName { get; set; }

        // Get the name of the port
        string ComPort { get; set; }

        // Get the Instrument type
        string InstumentType { get; set; }

        // Get the IO Channel
        string InstumentKey { get; set; }

        // Get the Serial Number
        string Serialnumber { get; set; }

        // Get the Communication port
        string CommunicationChannel { get; set; }
    }

    public class InstrumentDiscoveryData : IInstrumentDiscovery
    {
        #region Member variables
        private String m_Comport;
        private String m_PlugInName;
        private String m_InstrumentType;
        private String m_InstrumentKey;
        private String m_Serialnumber;
        private String m_CommunicationChannel;
        #endregion

        #region construction

        /// <summary>
        /// Being private, it leaves the six-argument constructor as the only way for other code to
        /// create an instance.
        /// </summary>
        private InstrumentDiscoveryData() { }

        /// <summary>
        /// Arguments are stored in the order given; none is checked or changed.
        /// </summary>
        public InstrumentDiscoveryData(String comPort, string pluginName, string instrumentType, string instrumentKey, string serialnumber, string cChannel)
        {
            m_Comport = comPort;
            m_PlugInName = pluginName;
            m_InstrumentType = instrumentType;
            m_InstrumentKey = instrumentKey;
            m_Serialnumber = serialnumber;
            m_CommunicationChannel = cChannel;
        }

        #endregion

        #region ACCESS methods

        public string PluginName
        {
            get
            {
                return m_PlugInName;
            }

            set
            {
                m_PlugInName = value;
            }
        }

        public string ComPort
        {
            get
            {
                return m_Comport;
            }

            set
            {
                m_Comport = value;
            }
        }

        public string InstumentType
        {
            get
            {
                return m_InstrumentType;
            }

            set
            {
                m_InstrumentType = value;
            }
        }

        /// <summary>
        /// The scan fills this with port, controller type and device-ID tail, for example "COM5:
        /// CONEX-CC (XYZ)".
        /// </summary>
        public string InstumentKey { get { return m_InstrumentKey; } set { m_InstrumentKey = value; } }

        public string Serialnumber
        {
            get
            {
                return m_Serialnumber;
            }

            set
            {
                m_Serialnumber = value;
            }
        }

        /// <summary>
        /// The discovery scan sets this to "USB" for every device it lists.
        /// </summary>
        public string CommunicationChannel { get { return m_CommunicationChannel; } set { m_CommunicationChannel = value; } }

        #endregion

    }
}
