/*
 * Keeps one shared manager that remembers a settings file path. Each read of Config deserializes
 * the whole file into a new Configuration tree. The classes below mirror the XML: properties
 * marked XmlAttribute come from attributes, and the others come from child elements named after
 * the property. loadConfiguration must be called before Config. Because every read reopens the
 * file, values taken from one Config result come from a single read.
 */
using System.IO;
using System.Xml.Serialization;

namespace Pelrevan.CONEXPP
{
    /// <summary>
    /// Reads the applet's settings file (Config\Pelrevan.CONEXPP.Configuration*.xml). Config is read
    /// from the file on each access, so values saved by the settings grid are seen at once.
    /// </summary>
    public class ConfigurationManager
    {
        private static readonly ConfigurationManager instance = new ConfigurationManager();
        /// <summary>
        /// The XmlSerializer for Configuration is built once and shared, because constructing one
        /// for a type is costly.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
        private string m_path;

        public static ConfigurationManager GetInstance()
        {
            return instance;
        }

        public void loadConfiguration(string path)
        {
            // This only stores the path. The file is not opened or checked until Config is read.
            m_path = path;
        }

        public Configuration Config
        {
            get
            {
                // Each access opens, reads and closes the file. A missing file throws
                // FileNotFoundException and malformed XML throws InvalidOperationException, both
                // here.
                using (StreamReader reader = new StreamReader(m_path))
                {
                    return (Configuration)serializer.Deserialize(reader);
                }
            }
        }
    }

    /// <summary>
    /// This is the XML root element, named Configuration by default. An absent child element leaves
    /// its property null.
    /// </summary>
    public class Configuration
    {
        public InstrumentInformation InstrumentInformation { get; set; }
        public SelectedAddress SelectedAddress { get; set; }
        public MemorizedPositions MemorizedPositions { get; set; }
        public LoggingConfiguration LoggingConfiguration { get; set; }
        /// <summary>
        /// The XML element is named after the property, Diagnostics, not after the type.
        /// </summary>
        public DiagnosticsConfiguration Diagnostics { get; set; }
        public Models Models { get; set; }
    }

    public class InstrumentInformation
    {
        /// <summary>Milliseconds between two polls of state and position.</summary>
        [XmlAttribute] public int PollingInterval { get; set; }
    }

    public class SelectedAddress
    {
        [XmlAttribute] public string ControllerAddress { get; set; }
    }

    public class MemorizedPositions
    {
        /// <summary>
        /// BufferDepth is read as an int. A non-numeric attribute value makes Deserialize throw.
        /// </summary>
        [XmlAttribute] public int BufferDepth { get; set; }
        /// <summary>
        /// There are 31 slots, RollingBuffer1 to RollingBuffer31, each a string attribute. An
        /// absent attribute leaves its property null.
        /// </summary>
        [XmlAttribute] public string RollingBuffer1 { get; set; }
        [XmlAttribute] public string RollingBuffer2 { get; set; }
        [XmlAttribute] public string RollingBuffer3 { get; set; }
        [XmlAttribute] public string RollingBuffer4 { get; set; }
        [XmlAttribute] public string RollingBuffer5 { get; set; }
        [XmlAttribute] public string RollingBuffer6 { get; set; }
        [XmlAttribute] public string RollingBuffer7 { get; set; }
        [XmlAttribute] public string RollingBuffer8 { get; set; }
        [XmlAttribute] public string RollingBuffer9 { get; set; }
        [XmlAttribute] public string RollingBuffer10 { get; set; }
        [XmlAttribute] public string RollingBuffer11 { get; set; }
        [XmlAttribute] public string RollingBuffer12 { get; set; }
        [XmlAttribute] public string RollingBuffer13 { get; set; }
        [XmlAttribute] public string RollingBuffer14 { get; set; }
        [XmlAttribute] public string RollingBuffer15 { get; set; }
        [XmlAttribute] public string RollingBuffer16 { get; set; }
        [XmlAttribute] public string RollingBuffer17 { get; set; }
        [XmlAttribute] public string RollingBuffer18 { get; set; }
        [XmlAttribute] public string RollingBuffer19 { get; set; }
        [XmlAttribute] public string RollingBuffer20 { get; set; }
        [XmlAttribute] public string RollingBuffer21 { get; set; }
        [XmlAttribute] public string RollingBuffer22 { get; set; }
        [XmlAttribute] public string RollingBuffer23 { get; set; }
        [XmlAttribute] public string RollingBuffer24 { get; set; }
        [XmlAttribute] public string RollingBuffer25 { get; set; }
        [XmlAttribute] public string RollingBuffer26 { get; set; }
        [XmlAttribute] public string RollingBuffer27 { get; set; }
        [XmlAttribute] public string RollingBuffer28 { get; set; }
        [XmlAttribute] public string RollingBuffer29 { get; set; }
        [XmlAttribute] public string RollingBuffer30 { get; set; }
        [XmlAttribute] public string RollingBuffer31 { get; set; }
    }

    /// <summary>Log levels, as the logger takes them: each level includes the ones before it.</summary>
    public enum LoggingLevel
    {
        None,
        Error,
        Info,
        Trace
    }

    public class LoggingConfiguration
    {
        /// <summary>Log folder, relative to the applet's base folder, e.g. "\Log".</summary>
        [XmlAttribute] public string LogPath { get; set; }
        /// <summary>
        /// The value is matched by enum member name, for example Level="Info". An unknown name
        /// makes Deserialize throw.
        /// </summary>
        [XmlAttribute] public LoggingLevel Level { get; set; }
    }

    public class DiagnosticsConfiguration
    {
        /// <summary>Milliseconds between two commands of a command file.</summary>
        [XmlAttribute] public int Delay { get; set; }
    }

    public class Models
    {
        public InstrumentInfo InstrumentInfo { get; set; }
    }

    public class InstrumentInfo
    {
        /// <summary>
        /// This attribute is read from the InstrumentInfo element nested inside Models.
        /// </summary>
        [XmlAttribute] public string InstrumentType { get; set; }
    }
}
