/*
 * Wraps one FTDI USB serial device from the FTD2XX_NET library as a text command-and-response
 * channel that reports integer status codes. GetDevices builds "description (serial)" keys, and
 * Open parses the serial number out of such a key and configures the port. Query, Write and Read
 * then exchange text that ends in configurable terminators. Query and Write hold a one-slot
 * semaphore around device access, while Open and the attribute methods lock the instance itself.
 * Reads poll the driver and time themselves with the Windows high-resolution performance counter,
 * giving up after the read timeout in milliseconds.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;

using FTD2XX_NET;
using System.Runtime.InteropServices;

namespace Pelrevan.Communication.FTDI
{
    /// <summary>
    /// Each instance owns one driver object, so it works with one device at a time. Open must
    /// succeed before Query can return NO_ERROR.
    /// </summary>
    public class FTDIWrap
    {
        #region Constants
        // Constants
        private const int NO_ERROR = 0;
        /// <summary>
        /// All failure codes are negative, unlike NO_ERROR. Query uses every one of them and Read
        /// uses the timeout and reading codes, while Open, Write and the attribute methods return
        /// plain -1 and Close returns 1.
        /// </summary>
        private const int ERR_PORT_NOT_OPENED = -100;
        private const int ERR_TIMEOUT = -101;
        private const int ERR_ARGUMENT_NULL = -102;
        private const int ERR_WRITING = -103;
        private const int ERR_READING = -104;
        #endregion

        #region Public constant definitions
        /// <summary>
        /// Attribute names accepted by SetAttribute and GetAttribute. The switch compares strings,
        /// so the match is exact and case-sensitive.
        /// </summary>
        public const string TIMEOUT = "TimeOut";
        public const string BAUDRATE = "BaudRate";
        public const string TERMCHAR = "TermChar";
        public const string RESPONSETERMCHAR = "ResponseTermChar";
        #endregion

        #region Private member definitions
        FTD2XX_NET.FTDI m_FTDI;
        
        
        #endregion

        #region High resolution counter definitions
        /// <summary>
        /// Performance counter ticks per second, read once in the constructor. Dividing a tick
        /// difference by it and multiplying by 1000 gives milliseconds.
        /// </summary>
        private long m_frequency;
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceFrequency(out long lpFrequency);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        #endregion

        #region Semaphore definition
        /// <summary>
        /// Binary semaphore that Query and Write hold while they use the device, so a Write cannot
        /// land between a Query's command and its response. Read, Open and Close do not take it.
        /// </summary>
        private System.Threading.Semaphore m_semFTDI = null;
        #endregion


        #region key member variables
        private string m_strUSBDeviceKey = string.Empty;
        private string m_strUSBSerialNumber = string.Empty;
        /// <summary>
        /// Defaults that Open applies when it configures the port. The read timeout also bounds the
        /// polling loops in Query and Read.
        /// </summary>
        private uint m_BaudRate = 921600;
        private uint m_ReadTimeout = 5000; //ms
        /// <summary>
        /// Appended to every outgoing command by Query and Write.
        /// </summary>
        private string m_TermChar = "\r\n";
        /// <summary>
        /// Marks the end of a response: Query and Read stop polling once the text collected so far
        /// contains it.
        /// </summary>
        private string m_ResponseTermChar = "\r\n";
        #endregion

        #region Construction & deconstruction

        public FTDIWrap()
        {
            // Created with no free slot and a maximum of one, then released once, so it starts
            // available and acts as a mutex. A second Release without a matching WaitOne would
            // throw SemaphoreFullException.
            m_semFTDI = new System.Threading.Semaphore(0, 1);
            if (m_semFTDI != null)
                m_semFTDI.Release(1);
            m_FTDI = new FTD2XX_NET.FTDI();
            // Stores the counter frequency that every timeout calculation divides by.
            QueryPerformanceFrequency(out m_frequency);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a list of devices recognized by FTDI
        /// </summary>
        /// <returns>string[] containing all of the recognized devices</returns>
        public string[] GetDevices()
        {
            uint numDevs = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;

            ftStatus = m_FTDI.GetNumberOfDevices(ref numDevs);

            // The array length comes from the driver's device count, so if GetDeviceList fails the
            // entries stay null rather than the array shrinking.
            string[] devices = new string[numDevs];

            if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] deviceNodes = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[numDevs];
                ftStatus = m_FTDI.GetDeviceList(deviceNodes);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    for (uint i = 0; i < numDevs; i++)
                    {
                        if (!string.IsNullOrEmpty(deviceNodes[i].Description))
                        {
                            // For description "Meter" and serial "A1B2" the entry is "Meter
                            // (A1B2)", the form Open parses.
                            devices[i] = deviceNodes[i].Description + " (" + deviceNodes[i].SerialNumber + ")";
                        }
                        else
                        {
                            // An empty description gives a placeholder entry with no parentheses,
                            // which Open refuses.
                            devices[i] = "USB device already used";
                        }
                    }
                }
            }
            return devices;
        }

        /// <summary>
        /// Opens the specified device.
        /// </summary>
        /// <param name="instrumentKey">the device to open</param>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        public int Open(string instrumentKey)
        {
            // Open and the attribute methods serialize on this instance's monitor, which is
            // separate from the semaphore that Query and Write use.
            lock (this)
            {
                //extract the serial number between the parentheses
                m_strUSBDeviceKey = instrumentKey;
                // The full key has already been stored at this point, so it is kept even when
                // parsing fails below.
                int open = instrumentKey.IndexOf('(');
                int close = instrumentKey.IndexOf(')');
                // The serial number is the text between the first "(" and the first ")". For
                // example, in "Dev (FT1234)" open is 4 and close is 11, so the length is 6 and the
                // result is "FT1234". A key without them, such as the placeholder GetDevices lists
                // for a device in use, opens nothing.
                if (open < 0 || close < open)
                    return -1;
                m_strUSBSerialNumber = instrumentKey.Substring(open + 1, close - open - 1);
                // Only the parsed serial selects the device; the description part of the key plays
                // no part.
                FTD2XX_NET.FTDI.FT_STATUS ftStatus = m_FTDI.OpenBySerialNumber(m_strUSBSerialNumber);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    // Once the device is open, the port gets the stored baud rate, 8 data bits,
                    // one stop bit, no parity, no flow control, the stored read timeout and a 100
                    // ms write timeout.
                    ftStatus = m_FTDI.SetBaudRate(m_BaudRate);
                    ftStatus = m_FTDI.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);
                    ftStatus = m_FTDI.SetFlowControl(FTD2XX_NET.FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0x11, 0x13);
                    ftStatus = m_FTDI.SetTimeouts(m_ReadTimeout, 100);
                    return NO_ERROR;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Checks if there is a device opened?
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            return m_FTDI.IsOpen;
        }

        /// <summary>
        /// Send the string and wait channel-specific time for the response.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="sbBuffer"></param>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        public int Query(string cmd, ref StringBuilder sbBuffer)
        {
            // Set once the semaphore is taken, so an exception handled below gives it back.
            bool bLocked = false;
            // Only these three exception types are caught. Each one gives the semaphore back if it
            // was taken and maps to a status code.
            try
            {
                //error if not open
                int error = ERR_PORT_NOT_OPENED;
                // When the device is closed, nothing is sent, the semaphore is not touched and
                // error keeps ERR_PORT_NOT_OPENED.
                if (m_FTDI.IsOpen)
                {
                    //aquire
                    if (m_semFTDI != null)
                        bLocked = m_semFTDI.WaitOne();
                    //append termination character as most commands require it
                    cmd += m_TermChar;
                    //number of bytes written
                    uint bytesWritten = 0;
                    //number of bytes available for read
                    uint bytesAvailable = 0;
                    //number of bytes read
                    uint bytesRead = 0;
                    //flag for response terminator found
                    bool responseTerminated = false;
                    string readBuf = string.Empty;
                    string respBuf = string.Empty;
                    // Before the command is sent, ReadBuffer drains whatever is already waiting
                    // into a local builder that is then dropped. This stops stale bytes, such as
                    // those left after an earlier response's terminator, from being taken as this
                    // response.
                    FTD2XX_NET.FTDI.FT_STATUS ftStatus = 0;
                    //String builder to capture remaining response.
                    StringBuilder sbTempBuffer = new StringBuilder();
                    //clear out rx buffer
                    ftStatus = ReadBuffer(ref sbTempBuffer);
                    //send command
                    ftStatus = m_FTDI.Write(cmd, cmd.Length, ref bytesWritten);
                    // A failed write releases the semaphore here because this return leaves before
                    // the release that follows the read loop.
                    if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        if (m_semFTDI != null)
                            m_semFTDI.Release();
                        return ERR_WRITING;
                    }
                    int ReadTimeout = (int)m_ReadTimeout;
                    long tstart;
                    // Timing starts after the write, so the limit covers only the wait for the
                    // response.
                    QueryPerformanceCounter(out tstart);
                    long tend;
                    //wait for response;     
                    do
                    {
                        // Polls without blocking. When no byte is waiting, the pass goes straight
                        // to the time check.
                        ftStatus = m_FTDI.GetRxBytesAvailable(ref bytesAvailable);
                        if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytesAvailable > 0)
                        {
                            // Reads a single byte per pass so the loop can stop as soon as the
                            // terminator is complete. Any later bytes stay in the driver buffer
                            // for the next Query to drain.
                            ftStatus = m_FTDI.Read(out readBuf, 1, ref bytesRead);
                            if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && readBuf.Length > 0)
                            {
                                // error becomes NO_ERROR after the first byte. The caller's
                                // builder receives every byte, terminator included, after whatever
                                // it already held.
                                error = NO_ERROR;
                                respBuf += readBuf;
                                sbBuffer= sbBuffer.Append(readBuf);
                                // The search runs over all text so far, so a two-character
                                // terminator such as "\r\n" is found even though its characters
                                // arrive on separate passes.
                                responseTerminated = respBuf.Contains(m_ResponseTermChar);
                                if (responseTerminated)
                                {
                                    int indexOfTerm = respBuf.LastIndexOf(m_ResponseTermChar);
                                    if (indexOfTerm>=0)
                                    {
                                        respBuf = respBuf.Remove(indexOfTerm, respBuf.Length - indexOfTerm);
                                    }
                                }
                            }
                        }
                        // The loop ends on the terminator, on a driver error, or once elapsed
                        // milliseconds pass ReadTimeout. Example: with a frequency of 10,000,000
                        // and 52,000,000 ticks elapsed, the elapsed time is 5200 ms, above the
                        // default 5000, so polling stops.
                        QueryPerformanceCounter(out tend);
                    } while (!responseTerminated && ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK
                        && ((tend - tstart) * 1000f / m_frequency) <= ReadTimeout);
                    if (m_semFTDI != null)
                        m_semFTDI.Release();
                    // Elapsed time is tested before the status, so passing the limit reports
                    // ERR_TIMEOUT even when a driver error or the terminator came on the last
                    // pass.
                    if ((tend - tstart) * 1000f / m_frequency > ReadTimeout)
                        return ERR_TIMEOUT;
                    if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        return ERR_READING;
                }
                // Reached with NO_ERROR when the terminator ended the loop in time, or with
                // ERR_PORT_NOT_OPENED when the device was closed.
                return error;
            }
            catch (TimeoutException)
            {
                if (bLocked)
                    m_semFTDI.Release();
                return ERR_TIMEOUT;
            }
            catch (InvalidOperationException)
            {
                if (bLocked)
                    m_semFTDI.Release();
                return ERR_PORT_NOT_OPENED;
            }
            catch (ArgumentNullException)
            {
                if (bLocked)
                    m_semFTDI.Release();
                return ERR_ARGUMENT_NULL;
            }

        }


        /// <summary>
        /// Send the string.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        public int Write(string cmd)
        {
            // Holds the semaphore only for the driver call. Unlike Query, it does not check
            // whether the device is open and reports a failed write as -1 rather than ERR_WRITING.
            if (m_semFTDI != null)
                m_semFTDI.WaitOne();
            cmd += m_TermChar;
            //number of bytes written
            uint bytesWritten = 0;

            FTD2XX_NET.FTDI.FT_STATUS ftStatus = m_FTDI.Write(cmd, cmd.Length, ref bytesWritten);
            if (m_semFTDI != null)
                m_semFTDI.Release();
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return -1;
            }
            return NO_ERROR;
        }
        /// <summary>
        /// Read a response from the port.
        /// </summary>
        /// <param name="sbBuffer"></param>
        /// <returns>Error codes defined in <see cref="Instrument Manager"/></returns>
        public int Read(ref StringBuilder sbBuffer)
        {
            // Unlike Query, this takes no semaphore and drains nothing first. It takes all
            // available bytes on each pass and returns as soon as the collected text contains the
            // response terminator, so bytes in the same chunk after the terminator are still
            // appended to the caller's builder.
            int error = ERR_PORT_NOT_OPENED;
            //number of bytes available for read
            uint bytesAvailable = 0;
            //number of bytes read
            uint bytesRead = 0;
            string buffer = string.Empty;
            string Respbuffer = string.Empty;
            bool responseTerminated = false;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = 0;
            // Same millisecond limit as Query, measured from entry to this method.
            int ReadTimeout = (int)m_ReadTimeout;
            long tstart;
            QueryPerformanceCounter(out tstart);
            long tend;
            do
            {
                ftStatus = m_FTDI.GetRxBytesAvailable(ref bytesAvailable);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytesAvailable > 0)
                {
                    ftStatus = m_FTDI.Read(out buffer, bytesAvailable, ref bytesRead);
                    if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && buffer.Length > 0)
                    {
                        error = NO_ERROR;
                        Respbuffer += buffer;
                        sbBuffer = sbBuffer.Append(buffer);
                        responseTerminated = Respbuffer.Contains(m_ResponseTermChar);
                        if (responseTerminated)
                        {
                            int indexOfTerm = Respbuffer.LastIndexOf(m_ResponseTermChar);
                            if (indexOfTerm >=0)
                            {
                                Respbuffer = Respbuffer.Remove(indexOfTerm, Respbuffer.Length - indexOfTerm);
                            }
                            // Returning here skips the elapsed-time test, so finding the
                            // terminator gives NO_ERROR on any pass the loop reached.
                            return error;
                        }
                    }
                }

                QueryPerformanceCounter(out tend);
            } while (!responseTerminated && ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK
                && ((tend - tstart) * 1000f / m_frequency) <= ReadTimeout);
            // A timeout takes precedence over a driver error, as in Query.
            if ((tend - tstart) * 1000f / m_frequency > ReadTimeout)
                return ERR_TIMEOUT;
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                return ERR_READING;
            return NO_ERROR;
        }

        /// <summary>
        /// Reads all bytes the driver reports waiting in one non-blocking call and appends them to
        /// the builder. With nothing waiting, it leaves the builder unchanged and returns the
        /// status of the availability check.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS ReadBuffer(ref StringBuilder sbBuffer)
        {
            //number of bytes available for read
            uint bytesAvailable = 0;
            //number of bytes read
            uint bytesRead = 0;
            string buffer = string.Empty;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = 0;
            ftStatus = m_FTDI.GetRxBytesAvailable(ref bytesAvailable);
            if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytesAvailable > 0)
            {
                ftStatus = m_FTDI.Read(out buffer, bytesAvailable, ref bytesRead);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && buffer.Length > 0)
                    sbBuffer = sbBuffer.Append(buffer);
            }
            return ftStatus;
        }
        /// <summary>
        /// Close port.
        /// </summary>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        public int Close()
        {
            // Returns 1, not a negative code, when the driver reports a failed close.
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = m_FTDI.Close();
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                return 1;
            else
                return NO_ERROR;
        }


        /// <summary>
        /// Set_attribute.
        /// </summary>
        /// <param name="instrumentKey"></param>
        /// <param name="AttributeName"></param>
        /// <param name="AttributeValue"></param>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        public int SetAttribute(string instrumentKey, string AttributeName, string AttributeValue)
        {
            // Only NullReferenceException is caught. Text that int.Parse cannot read throws
            // FormatException, and a null value throws ArgumentNullException; both reach the
            // caller. An unknown or null name falls to default and returns -1.
            try
            {
                lock (this)
                {
                    switch (AttributeName)
                    {
                        case TIMEOUT:
                            // Parsed as an int and stored as milliseconds, then passed to the
                            // driver with the same 100 ms write timeout Open uses. The stored
                            // value also sets the polling limit in Query and Read, so "2000" makes
                            // both wait at most about two seconds.
                            m_ReadTimeout = (uint)int.Parse(AttributeValue);
                            m_FTDI.SetTimeouts(m_ReadTimeout, 100);
                            break;
                        case BAUDRATE:
                            // Kept for the next Open as well as sent to the device at once, so the
                            // new value is stored even when no device is open.
                            m_BaudRate = (uint)int.Parse(AttributeValue);
                            m_FTDI.SetBaudRate(m_BaudRate);
                            break;
                        case TERMCHAR:
                            // Terminator changes need no device call and take effect on the next
                            // Query, Write or Read.
                            m_TermChar = AttributeValue;
                            break;
                        case RESPONSETERMCHAR:
                            m_ResponseTermChar = AttributeValue;
                            break;
                        default:
                            return -1;
                    }
                }
                return (NO_ERROR);
            }
            catch (NullReferenceException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Get_attribute.
        /// </summary>
        /// <param name="instrumentKey"></param>
        /// <param name="AttributeName"></param>
        /// <param name="AttributeValue"></param>
        /// <returns>error codes defined in <see cref="Instrument Manager"/></returns>
        /// 
        public int GetAttribute(string instrumentKey, string AttributeName, ref string AttributeValue)
        {
            try
            {
                lock (this)
                {
                    // Values come back in the form SetAttribute accepts: numbers as decimal text
                    // and terminators as stored.
                    switch (AttributeName)
                    {
                        case TIMEOUT:
                            AttributeValue = m_ReadTimeout.ToString();
                            break;
                        case BAUDRATE:
                            AttributeValue = m_BaudRate.ToString();
                            break;
                        case TERMCHAR:
                            AttributeValue = m_TermChar;
                            break;
                        case RESPONSETERMCHAR:
                            AttributeValue = m_ResponseTermChar;
                            break;
                        default:
                            return -1;
                    }
                }
                return (NO_ERROR);
            }
            catch (NullReferenceException)
            {
                return -1;
            }
        }
        #endregion

    }
}
