/*
 * Gives callers one object per instrument connection over a SerialCom: open by port name, write,
 * read, query, close, discover, and read or change port settings by name. Open, Write, Read,
 * Query, Close, Discover and the attribute methods lock on the wrapper, which only orders calls on
 * this object; other wrappers on the same port are ordered by SerialCom's shared semaphore.
 * Results are the SerialCom codes, which GetErrorDescription turns into text, or 0 and -1 for
 * Close and the attribute methods.
 */
using System;
using System.Management;

namespace Pelrevan.Communication.VCP
{
    /// <summary>
    /// VCP is the only value ScanIOPorts handles.
    /// </summary>
    public enum ePortType
    {
        VCP,
        MaxPorts
    };

    public class VCPWrap
    {
        #region Error code definitions

        /// <summary>
        /// Same numbers as SerialCom's codes, so its results can be passed to GetErrorDescription.
        /// </summary>
        public const int NO_ERROR = 0;
        public const string STR_NO_ERROR = "No error";

        public const int ERR_PORT_NOT_OPENED = -100;
        public const string STR_ERR_PORT_NOT_OPENED = "The specified port is not open";

        public const int ERR_TIMEOUT = -101;
        public const string STR_ERR_TIMEOUT = "The operation did not complete before the time-out period ended or No bytes were read";

        public const int ERR_ARGUMENT_NULL = -102;
        public const string STR_ERR_ARGUMENT_NULL = "A null reference is passed to a method that does not accept it as a valid argument";

        public const string STR_UNKNOWN_ERROR = "Unknown error";

        #endregion

        #region Member variables

        // The VCP Com port
        public const string TIMEOUT = "TimeOut";
        /// <summary>
        /// These names, with TIMEOUT above, are the keys of SetAttribute and GetAttribute; the
        /// string switch matches them exactly, case included.
        /// </summary>
        public const string BAUDRATE = "BaudRate";
        public const string TERMINATOR_WRITE = "TerminatorWrite";
        public const string TERMINATOR_READ = "TerminatorRead";

        private SerialCom m_VCPCom;

        private string m_strPortName;

        #endregion

        #region construction

        public VCPWrap()
        {
            m_VCPCom = new SerialCom();
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns every port name the system lists, not only discovered instruments.
        /// </summary>
        public static string[] GetInstruments()
        {
            return SerialCom.GetSerialPorts();
        }

        /// <summary>
        /// Lists only devices whose ID contains the vendor ID 104D.
        /// </summary>
        public IInstrumentDiscovery[] Discover()
        {
            IInstrumentDiscovery[] DPArray;

            lock (this)
            {
                DPArray = Utils.ScanIOPorts((int)ePortType.VCP, true);
            }

            return DPArray;
        }

        public SerialCom VCPComInstance
        {
            get { return m_VCPCom; }
        }

        public string strPortName
        {
            get { return m_strPortName; }
        }

        /// <summary>
        /// instrumentKey is used as the port name, such as "COM5" from a discovered ComPort;
        /// baudrate takes effect only if this call opens the port.
        /// </summary>
        public int Open(string instrumentKey, int baudrate)
        {
            int iRetVal;

            lock (this)
            {
                m_strPortName = instrumentKey;
                iRetVal = m_VCPCom.Open(m_strPortName, baudrate);
            }

            return iRetVal;
        }

        public bool IsOpen()
        {
            return m_VCPCom.IsOpened();
        }

        /// <summary>
        /// Sends cmd and appends its reply to sbBuffer as SerialCom.SendAndWaitResponse does.
        /// </summary>
        public int Query(String cmd, ref System.Text.StringBuilder sbBuffer)
        {
            int iRetVal;

            lock (this)
            {
                iRetVal = m_VCPCom.SendAndWaitResponse(cmd, sbBuffer);
            }

            return iRetVal;
        }

        public int Write(string cmd)
        {
            int iRetVal;

            lock (this)
            {
                iRetVal = m_VCPCom.SendCommand(cmd);
            }

            return iRetVal;
        }

        public int Read(ref System.Text.StringBuilder sbBuffer)
        {
            int iRetVal;

            lock (this)
            {
                iRetVal = m_VCPCom.ReadResponse(sbBuffer);
            }

            return iRetVal;
        }

        /// <summary>
        /// Returns 0 after SerialCom.Close and -1 when the port is not open; -1 reads as "Unknown
        /// error" in GetErrorDescription.
        /// </summary>
        public int Close()
        {
            int iRetVal;

            lock (this)
            {
                if ((m_VCPCom.m_COMM != null) && m_VCPCom.m_COMM.IsOpen)
                {
                    m_VCPCom.Close();
                    iRetVal = 0;
                }
                else
                {
                    iRetVal = -1;
                }
            }

            return iRetVal;
        }

        public string GetErrorDescription(int error)
        {
            String strRetVal = string.Empty;
            switch (error)
            {
                case NO_ERROR:
                    strRetVal = STR_NO_ERROR;
                    break;
                case ERR_PORT_NOT_OPENED:
                    strRetVal = STR_ERR_PORT_NOT_OPENED;
                    break;
                case ERR_TIMEOUT:
                    strRetVal = STR_ERR_TIMEOUT;
                    break;
                case ERR_ARGUMENT_NULL:
                    strRetVal = STR_ERR_ARGUMENT_NULL;
                    break;
                default:
                    strRetVal = STR_UNKNOWN_ERROR;
                    break;
            }

            return strRetVal;
        }

        /// <summary>
        /// instrumentKey is not used; the setting goes to the port this wrapper opened. Before
        /// Open, m_COMM is null and the NullReferenceException becomes -1; a value int.Parse cannot
        /// read throws FormatException out of this method.
        /// </summary>
        public int SetAttribute(String instrumentKey, String AttributeName, String AttributeValue)
        {
            int iRetVal;

            try
            {
                lock (this)
                {
                    switch (AttributeName)
                    {
                        case TIMEOUT:
                            // Sets only the read timeout, in milliseconds; it also bounds the
                            // quiet gap in SerialCom's reply loop. The write timeout stays as set
                            // by Open.
                            m_VCPCom.m_COMM.ReadTimeout = int.Parse(AttributeValue);
                            iRetVal = 0;
                            break;
                        case BAUDRATE:
                            // Changes the shared port object, so every SerialCom using this name
                            // sees the new rate.
                            m_VCPCom.m_COMM.BaudRate = int.Parse(AttributeValue);
                            iRetVal = 0;
                            break;
                        case TERMINATOR_WRITE:
                            // Kept in this wrapper's SerialCom only; it becomes the port's NewLine
                            // at its next write.
                            m_VCPCom.m_strTerminatorWrite = AttributeValue;
                            iRetVal = 0;
                            break;
                        case TERMINATOR_READ:
                            m_VCPCom.m_strTerminatorRead = AttributeValue;
                            iRetVal = 0;
                            break;
                        default:
                            iRetVal = -1;
                            break;
                    }
                }

            }
            catch (NullReferenceException)
            {
                iRetVal = -1;
            }

            return iRetVal;
        }

        /// <summary>
        /// Same names and results as SetAttribute; values come back as text, for example "5000" for
        /// the default timeout, and a null terminator as an empty string.
        /// </summary>
        public int GetAttribute(String instrumentKey, String AttributeName, ref String AttributeValue)
        {
            int iRetVal;

            try
            {

                lock (this)
                {
                    switch (AttributeName)
                    {
                        case TIMEOUT:
                            AttributeValue = m_VCPCom.m_COMM.ReadTimeout + "";
                            iRetVal = 0;
                            break;
                        case BAUDRATE:
                            AttributeValue = m_VCPCom.m_COMM.BaudRate + "";
                            iRetVal = 0;
                            break;
                        case TERMINATOR_WRITE:
                            AttributeValue = m_VCPCom.m_strTerminatorWrite + "";
                            iRetVal = 0;
                            break;
                        case TERMINATOR_READ:
                            AttributeValue = m_VCPCom.m_strTerminatorRead + "";
                            iRetVal = 0;
                            break;
                        default:
                            iRetVal = -1;
                            break;
                    }
                }

            }
            catch (NullReferenceException)
            {
                iRetVal = -1;
            }

            return iRetVal;
        }

        #endregion
    }
}
