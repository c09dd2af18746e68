/*
 * Opens and talks to a serial port so that several users in one process can share it. Open takes
 * the port object and the lock for a name from the Global_COM registry, configures and opens the
 * port only if it is not open yet, then adds one to the name's user count; Close takes one away
 * and closes the port at zero. SendCommand, ReadResponse and SendAndWaitResponse each hold the
 * shared lock for a write, a reply or both, set the port's line terminator, and turn port
 * exceptions into the negative codes defined here. Replies are read line by line until no bytes
 * are waiting, with a high-resolution counter limiting the gap between lines.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace Pelrevan.Communication.VCP
{
    /// <summary>
    /// Summary description for SerialCom.
    /// </summary>
    public class SerialCom
    {
        #region Error code definitions

        /// <summary>
        /// Results of Open, SendCommand, ReadResponse and SendAndWaitResponse; VCPWrap repeats the
        /// same numbers with texts.
        /// </summary>
        public const int NO_ERROR = 0;
        public const int ERR_PORT_NOT_OPENED = -100;
        public const int ERR_TIMEOUT = -101;
        public const int ERR_ARGUMENT_NULL = -102;

        #endregion

        #region Internal constant's definitions

        private const string STR_TERMINATOR = "\r\n";
        /// <summary>
        /// Milliseconds: the port's write timeout and the wait for the lock in SendCommand.
        /// </summary>
        private const int TIMEOUT_W = 2000;
        /// <summary>
        /// Milliseconds: the port's initial read timeout and the lock wait in ReadResponse; the
        /// sum, 7000 ms, is the lock wait in SendAndWaitResponse.
        /// </summary>
        private const int TIMEOUT_R = 5000;
        private const int SEMAPHORE_INITIAL_COUNT = 0; // Initial count for the semaphore object
        private const int SEMAPHORE_MAXIMUM_COUNT = 1; // Maximum count for the semaphore object 

        #endregion

        #region Member variables

        /// <summary>
        /// Serializes send, read and close on the port: every SerialCom opened on the same name
        /// shares it through Global_COM. It is waited on with a timeout before each I/O call.
        /// </summary>
        private System.Threading.Semaphore m_semVCP;
        /// <summary>
        /// Name passed to the last Open; Close uses it to find the shared count.
        /// </summary>
        private string m_strSerialPortName;
        // The Frequency counter used as reference for measuring time
        private long m_frequency;
        /// <summary>
        /// Public so VCPWrap can read and set its timeout and baud rate directly; the object is
        /// shared with every other SerialCom on the same name, so such changes reach all of them.
        /// </summary>
        public System.IO.Ports.SerialPort m_COMM;

        public bool m_bReadingFlag;

        /// <summary>
        /// Written as NewLine before each send, so it is the terminator for outgoing commands.
        /// </summary>
        public String m_strTerminatorWrite = STR_TERMINATOR;
        /// <summary>
        /// Set as NewLine before each read, so ReadLine splits the reply on it; VCPWrap can change
        /// it per instance.
        /// </summary>
        public String m_strTerminatorRead = STR_TERMINATOR;
        public bool m_bTerminatorFlag;

        #endregion

        #region importing methods

        // Import to get Frequency
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceFrequency(out Int64 lpFrequency);
        /// <summary>
        /// Read at the start of a reply and after each line; the difference divided by m_frequency
        /// gives seconds.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceCounter(out Int64 lpPerformanceCount);

        #endregion

        #region construction

        /// <summary>
        /// Baud rate used by Open(string); Open(string, int) takes its own. Either is applied only
        /// when the port is not open yet.
        /// </summary>
        public int BAUDRATE_VCP = 921600;

        /// <summary>
        /// Creates a private lock and reads the counter frequency. Open swaps the lock for the one
        /// kept for the port name, which is this one only if this instance registers the name
        /// first.
        /// </summary>
        public SerialCom()
        {
            m_strSerialPortName = string.Empty;
            m_bReadingFlag = false;
            m_bTerminatorFlag = false;

            // Get the clock frequency
            QueryPerformanceFrequency(out m_frequency);

            // Semaphore object definition and creation 
            m_semVCP = new System.Threading.Semaphore(SEMAPHORE_INITIAL_COUNT, SEMAPHORE_MAXIMUM_COUNT);
            // Without this release the count would stay at 0 and the first WaitOne would block or
            // time out.
            if (m_semVCP != null)
            {
                // initialize the Semaphore properties and give back one token
                m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
            }

        }

        #endregion

        #region methods

        /// <summary>
        /// Lists port names the system reports; it does not tell whether a port is free or which
        /// device is on it.
        /// </summary>
        public static string[] GetSerialPorts()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        /// <summary>
        /// Returns NO_ERROR or ERR_PORT_NOT_OPENED. With two users of "COM5", the first call opens
        /// the port, registers it with count 0 and raises it to 1; the second finds the port
        /// already open, skips configuration and raises the count to 2. Each successful Open
        /// therefore needs its own Close.
        /// </summary>
        public int Open(string strPortName)
        {
            try
            {
                m_strSerialPortName = strPortName;
                // A registered port is returned as is; otherwise a new, unregistered and unopened
                // SerialPort comes back.
                m_COMM = Global_COM.GetSerialPortInstance(strPortName);
                // The first lock kept for this name wins, so all users of the port wait on the
                // same semaphore.
                m_semVCP = Global_COM.GetPortSemaphore(strPortName, m_semVCP);

                // Settings are applied only to a closed port; a port already opened by another
                // user keeps its current baud rate and timeouts.
                if ((m_COMM != null) && !m_COMM.IsOpen)
                {
                    m_COMM.PortName = strPortName;
                    m_COMM.BaudRate = BAUDRATE_VCP;
                    m_COMM.DataBits = 8;
                    m_COMM.Parity = Parity.None;
                    m_COMM.StopBits = StopBits.One;
                    m_COMM.DtrEnable = false;
                    m_COMM.RtsEnable = true;
                    m_COMM.NewLine = STR_TERMINATOR;
                    m_COMM.WriteTimeout = TIMEOUT_W;
                    m_COMM.ReadTimeout = TIMEOUT_R;

                    m_COMM.Open();
                    if (!m_COMM.IsOpen)
                    {
                        return ERR_PORT_NOT_OPENED;
                    }
                }

                // Reached both after a fresh open and when the registered port was already open;
                // registration is ignored for a name already listed, so only the count changes
                // then.
                if ((m_COMM != null) && (m_COMM.IsOpen))
                {
                    Global_COM.AddSerialPortInstance(strPortName, m_COMM);
                    Global_COM.IncrementPortCounter(strPortName);
                }
            }
            catch (System.UnauthorizedAccessException ex)
            {
                // Failures are shown in a modal message box, which blocks this thread until it is
                // closed, and then reported as ERR_PORT_NOT_OPENED; m_COMM still holds the
                // unopened port, so IsOpened returns false.
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }

            return NO_ERROR;
        }

        /// <summary>
        /// Same steps as Open(string) except that ibaudrate is applied instead of BAUDRATE_VCP, and
        /// only if this call is the one that opens the port.
        /// </summary>
        public int Open(string strPortName, int ibaudrate)
        {
            try
            {
                m_strSerialPortName = strPortName;
                m_COMM = Global_COM.GetSerialPortInstance(strPortName);
                m_semVCP = Global_COM.GetPortSemaphore(strPortName, m_semVCP);

                if ((m_COMM != null) && !m_COMM.IsOpen)
                {
                    m_COMM.PortName = strPortName;
                    m_COMM.BaudRate = ibaudrate;
                    m_COMM.DataBits = 8;
                    m_COMM.Parity = Parity.None;
                    m_COMM.StopBits = StopBits.One;
                    m_COMM.DtrEnable = false;
                    m_COMM.RtsEnable = true;
                    m_COMM.NewLine = STR_TERMINATOR;
                    m_COMM.WriteTimeout = TIMEOUT_W;
                    m_COMM.ReadTimeout = TIMEOUT_R;

                    m_COMM.Open();

                    if (!m_COMM.IsOpen)
                    {
                        return ERR_PORT_NOT_OPENED;
                    }
                }

                if ((m_COMM != null) && (m_COMM.IsOpen))
                {
                    Global_COM.AddSerialPortInstance(strPortName, m_COMM);
                    Global_COM.IncrementPortCounter(strPortName);
                }
            }
            catch (System.UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return ERR_PORT_NOT_OPENED;
            }

            return NO_ERROR;
        }

        /// <summary>
        /// Drops this user's reference to the shared port. The shared entry is removed and the
        /// port object closed only when the count reaches zero, so other users keep the port open.
        /// </summary>
        public void Close()
        {
            // Nothing happens when this instance never opened a port or the shared port is already
            // closed; the count is not touched then.
            if ((m_COMM != null) && (m_COMM.IsOpen))
            {
                // Waits without a time limit, so Close blocks until any send or read in progress
                // on this port name has released the lock.
                if (m_semVCP != null)
                {
                    // the close operation has to be done only when the Semaphore object is signaled
                    m_semVCP.WaitOne();
                }

                // DecrementPortCounter returns 0 both when the last user leaves and when the name
                // is not registered; either way the entry is removed and the port closed.
                if (0 == Global_COM.DecrementPortCounter(m_strSerialPortName))
                {
                    // The lock kept for the name stays in the registry, so a later Open of the
                    // same name reuses it.
                    Global_COM.RemoveSerialPortInstance(m_strSerialPortName);
                    m_COMM.Close();
                }

                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
            }

        }

        /// <summary>
        /// Reports the shared port's state: after this instance's Close it still returns true while
        /// other users keep the port open.
        /// </summary>
        public bool IsOpened()
        {
            bool bRetVal = false;

            if (m_COMM != null)
            {
                bRetVal = m_COMM.IsOpen;
            }
            return bRetVal;
        }


        /// <summary>
        /// Writes one command followed by m_strTerminatorWrite. Returns NO_ERROR, ERR_TIMEOUT,
        /// ERR_PORT_NOT_OPENED or ERR_ARGUMENT_NULL.
        /// </summary>
        public int SendCommand(string strCommand)
        {
            try
            {
                // No lock is taken when the port is closed, so ERR_PORT_NOT_OPENED comes back
                // without waiting.
                if ((m_COMM != null) && (m_COMM.IsOpen))
                {
                    if (m_semVCP != null)
                    {
                        // try to lock the Semaphore object itself; a port held longer than
                        // the write timeout is reported as a timeout
                        if (!m_semVCP.WaitOne(TIMEOUT_W))
                            return ERR_TIMEOUT;
                    }

                    // NewLine is a property of the shared port and the read path changes it, so
                    // the write terminator is set again before every write.
                    m_COMM.NewLine = m_strTerminatorWrite;
                    // May block up to the write timeout, 2000 ms after Open, and then throws
                    // TimeoutException, handled below.
                    m_COMM.WriteLine(strCommand);

                    if (m_semVCP != null)
                    {
                        // release the object
                        m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                    }

                    return NO_ERROR;
                }
                else
                {
                    return ERR_PORT_NOT_OPENED;
                }

            }
            catch (System.TimeoutException)
            {
                // Each handler below releases the lock taken above and maps the exception: timeout
                // to ERR_TIMEOUT, invalid operation and I/O errors to ERR_PORT_NOT_OPENED, null
                // argument to ERR_ARGUMENT_NULL.
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_TIMEOUT;
            }
            catch (System.InvalidOperationException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.ArgumentNullException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_ARGUMENT_NULL;
            }
            catch (System.IO.IOException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
        }

        /// <summary>
        /// Appends each non-empty reply line followed by Environment.NewLine to sbResponse, which
        /// is not cleared first. Returns NO_ERROR, ERR_TIMEOUT when the lock or the first line does
        /// not come in time, ERR_PORT_NOT_OPENED or ERR_ARGUMENT_NULL.
        /// </summary>
        public int ReadResponse(System.Text.StringBuilder sbResponse)
        {
            try
            {
                int iRetVal;
                // Stays the result when the port is not open.
                iRetVal = ERR_PORT_NOT_OPENED;

                // A missing reply buffer is refused before the port is locked.
                if (sbResponse == null)
                    return ERR_ARGUMENT_NULL;

                if ((m_COMM != null) && (m_COMM.IsOpen))
                {
                    if (m_semVCP != null)
                    {
                        // try to lock the Semaphore object itself
                        if (!m_semVCP.WaitOne(TIMEOUT_R))
                            return ERR_TIMEOUT;
                    }

                    // Taken from the port, so a timeout set through VCPWrap changes both how long
                    // ReadLine blocks and how long a quiet gap between lines may last.
                    int iTimeout = m_COMM.ReadTimeout;
                    iRetVal = NO_ERROR;

                    string strLine = string.Empty;

                    m_COMM.NewLine = m_strTerminatorRead;

                    Int64 St;

                    QueryPerformanceCounter(out St);

                    Int64 Ct;

                    do
                    {
                        // Blocks until the read terminator arrives or the read timeout passes; a
                        // timeout throws and is reported as ERR_TIMEOUT, even when earlier lines
                        // were already appended.
                        strLine = m_COMM.ReadLine();
                        // mark that some reeding is done fot the timeout mechanism
                        if (strLine.Length > 0)
                        {
                            //append non-empty string
                            sbResponse.AppendLine(strLine);
                            QueryPerformanceCounter(out St);
                        }

                        // The loop ends as soon as no bytes are buffered after a line, so lines
                        // arriving later stay for the next read; "A\r\nB\r\n" arriving together
                        // takes two passes and yields "A" and "B". It also ends once the time
                        // since the last non-empty line exceeds the timeout: at frequency
                        // 10,000,000 a difference of 60,000,000 ticks gives 60,000,000 × 1000 /
                        // 10,000,000 = 6000 ms, over the default 5000.
                        QueryPerformanceCounter(out Ct);
                    } while ((m_COMM.BytesToRead > 0) && (((Ct - St) * 1000.0 / m_frequency) <= iTimeout));

                    if (m_semVCP != null)
                    {
                        // release the object
                        m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                    }
                }

                return iRetVal;
            }
            catch (System.TimeoutException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_TIMEOUT;
            }
            catch (System.InvalidOperationException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.ArgumentNullException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_ARGUMENT_NULL;
            }
            catch (System.IO.IOException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
        }

        /// <summary>
        /// Writes the command and reads its reply under one hold of the lock, so no other user of
        /// the port can write between them; the lock wait is the write and read timeouts together.
        /// Results and reading are as in ReadResponse.
        /// </summary>
        public int SendAndWaitResponse(string strCommand, System.Text.StringBuilder sbResponse)
        {
            try
            {
                int iRetVal;
                iRetVal = ERR_PORT_NOT_OPENED;

                // A missing reply buffer is refused before the port is locked.
                if (sbResponse == null)
                    return ERR_ARGUMENT_NULL;

                if ((m_COMM != null) && (m_COMM.IsOpen))
                {
                    if (m_semVCP != null)
                    {
                        // try to lock the Semaphore object itself
                        if (!m_semVCP.WaitOne(TIMEOUT_W + TIMEOUT_R))
                            return ERR_TIMEOUT;
                    }

                    m_COMM.NewLine = m_strTerminatorWrite;
                    m_COMM.WriteLine(strCommand);

                    int iTimeout = m_COMM.ReadTimeout;
                    iRetVal = NO_ERROR;

                    string strLine = string.Empty;

                    // Switched after the write, since ReadLine splits on the same NewLine property
                    // that WriteLine appended.
                    m_COMM.NewLine = m_strTerminatorRead;

                    Int64 St;

                    QueryPerformanceCounter(out St);

                    Int64 Ct;

                    do
                    {
                        strLine = m_COMM.ReadLine();
                        // mark that some reeding is done fot the timeout mechanism
                        if (strLine.Length > 0)
                        {
                            //append non-empty string
                            sbResponse.AppendLine(strLine);
                            QueryPerformanceCounter(out St);
                        }

                        QueryPerformanceCounter(out Ct);
                    } while ((m_COMM.BytesToRead > 0) && (((Ct - St) * 1000.0 / m_frequency) <= iTimeout));

                    if (m_semVCP != null)
                    {
                        // release the object
                        m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                    }
                }

                return iRetVal;
            }
            catch (System.TimeoutException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_TIMEOUT;
            }
            catch (System.InvalidOperationException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
            catch (System.ArgumentNullException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_ARGUMENT_NULL;
            }
            catch (System.IO.IOException)
            {
                if (m_semVCP != null)
                {
                    // release the object
                    m_semVCP.Release(SEMAPHORE_MAXIMUM_COUNT);
                }
                return ERR_PORT_NOT_OPENED;
            }
        }

        #endregion
    }

    /// <summary>
    /// Process-wide registry of open ports keyed by port name, with a reference count and the
    /// users' shared lock per name. It has no locking of its own.
    /// </summary>
    public static class Global_COM
    {
        #region Member variables

        // the collection (list) of the serial ports in use
        private static System.Collections.SortedList m_SerialPortList = new System.Collections.SortedList();

        // the list of counters for the corresponding serial ports 
        private static System.Collections.SortedList m_SerialPortCounter = new System.Collections.SortedList();

        // the lock of each port name, shared by all its users
        private static System.Collections.SortedList m_SerialPortSemaphore = new System.Collections.SortedList();

        #endregion

        #region methods

        /// <summary>
        /// Returns the registered port for the name, or a new unopened SerialPort that is not added
        /// to the registry; Open registers it only after it is open. Keys are compared with the
        /// list's default string comparison, which is case-sensitive, so "COM5" and "com5" are
        /// different entries.
        /// </summary>
        public static System.IO.Ports.SerialPort GetSerialPortInstance(string strSerialPortName)
        {
            System.IO.Ports.SerialPort COM = null;

            if (m_SerialPortList != null)
            {
                if (m_SerialPortList.ContainsKey(strSerialPortName))
                {
                    int idx = m_SerialPortList.IndexOfKey(strSerialPortName);
                    if (idx >= 0)
                    {
                        COM = (System.IO.Ports.SerialPort)m_SerialPortList.GetByIndex(idx);
                    }
                }
            }

            if (COM == null)
            {
                COM = new System.IO.Ports.SerialPort();
            }

            return COM;
        }

        /// <summary>
        /// Returns the lock already kept for this port name, or keeps the given one for it.
        /// </summary>
        public static System.Threading.Semaphore GetPortSemaphore(string strSerialPortName, System.Threading.Semaphore semaphore)
        {
            if (!m_SerialPortSemaphore.ContainsKey(strSerialPortName))
            {
                m_SerialPortSemaphore.Add(strSerialPortName, semaphore);
            }
            return (System.Threading.Semaphore)m_SerialPortSemaphore[strSerialPortName];
        }

        /// <summary>
        /// Adds the port together with a count of 0; the caller raises it afterwards. A name
        /// already listed is left as is, keeping the first port object and its count.
        /// </summary>
        public static void AddSerialPortInstance(string strSerialPortName, System.IO.Ports.SerialPort COM)
        {
            if (m_SerialPortList != null)
            {
                if (!m_SerialPortList.ContainsKey(strSerialPortName))
                {
                    m_SerialPortList.Add(strSerialPortName, COM);
                    m_SerialPortCounter.Add(strSerialPortName, 0);
                }
            }
        }

        public static void RemoveSerialPortInstance(string strSerialPortName)
        {
            if (m_SerialPortList != null)
            {
                if (m_SerialPortList.ContainsKey(strSerialPortName))
                {
                    m_SerialPortList.Remove(strSerialPortName);
                    m_SerialPortCounter.Remove(strSerialPortName);
                }
            }
        }

        public static int GetPortCounter(string strSerialPortName)
        {
            int iRetVal = 0;
            if (m_SerialPortCounter != null)
            {
                int idx = m_SerialPortCounter.IndexOfKey(strSerialPortName);
                if (idx >= 0)
                {
                    iRetVal = (Int32)m_SerialPortCounter.GetByIndex(idx);
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Returns the new count, or 0 without any change when the name is not registered.
        /// </summary>
        public static int IncrementPortCounter(string strSerialPortName)
        {
            int iRetVal = 0;
            if (m_SerialPortCounter != null)
            {
                int idx = m_SerialPortCounter.IndexOfKey(strSerialPortName);
                if (idx >= 0)
                {
                    iRetVal = (Int32)m_SerialPortCounter.GetByIndex(idx);
                    iRetVal++;
                    m_SerialPortCounter.SetByIndex(idx, iRetVal);
                }
            }
            return iRetVal;
        }

        public static int DecrementPortCounter(string strSerialPortName)
        {
            int iRetVal = 0;
            if (m_SerialPortCounter != null)
            {
                int idx = m_SerialPortCounter.IndexOfKey(strSerialPortName);
                if (idx >= 0)
                {
                    iRetVal = (Int32)m_SerialPortCounter.GetByIndex(idx);
                    // The count does not go below 0; the value returned is the count after the
                    // step, for example 2 becomes 1 and 0 stays 0.
                    if (iRetVal > 0)
                    {
                        iRetVal--;
                        m_SerialPortCounter.SetByIndex(idx, iRetVal);
                    }
                }
            }
            return iRetVal;
        }

        #endregion

    }
}
