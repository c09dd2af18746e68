// Stand-in for FTDI's managed D2XX driver wrapper (FTD2XX_NET), which drives a USB device and no registry
// serves: only the members Pelrevan.Communication.FTDI.FTDIWrap calls. Its devices are the running
// controller simulators listed in the file named by SIMULATED_DEVICES (tab separated: port, serial
// number, description, DeviceID, Name, pseudo-terminal); opening one opens its pseudo-terminal.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_IO_ERROR = 4,
        }

        public enum FT_DATA_BITS : byte { FT_BITS_8 = 8 }
        public enum FT_STOP_BITS : byte { FT_STOP_BITS_1 = 0 }
        public enum FT_PARITY : byte { FT_PARITY_NONE = 0 }
        public enum FT_FLOW_CONTROL : ushort { FT_FLOW_NONE = 0 }

        /// <summary>
        /// This node has only SerialNumber and Description, unlike the library's node, which also
        /// carries flags, type, ID, location ID and a handle.
        /// </summary>
        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int ioctl(int fd, ulong request, ref int value);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern int cfsetspeed(byte[] termios, uint speed);

        const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        const ulong FIONREAD = 0x541B;

        private int m_fd = -1;
        private uint m_readTimeout = 5000;

        public bool IsOpen
        {
            get { return m_fd >= 0; }
        }

        private static List<string[]> Devices()
        {
            string file = Environment.GetEnvironmentVariable("SIMULATED_DEVICES");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return new List<string[]>();
            return File.ReadAllLines(file).Select(line => line.Split('\t')).Where(fields => fields.Length >= 6).ToList();
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            // Counts the lines that running simulators publish, where the library counts the FTDI
            // devices attached over USB.
            devcount = (uint)Devices().Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            List<string[]> devices = Devices();
            for (int i = 0; i < devicelist.Length && i < devices.Count; i++)
                devicelist[i] = new FT_DEVICE_INFO_NODE { SerialNumber = devices[i][1], Description = devices[i][2] };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            string[] device = Devices().FirstOrDefault(fields => fields[1] == serialnumber);
            if (device == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            // Opens the pseudo-terminal named in the device's sixth field, where the library opens
            // the USB device itself.
            m_fd = open(device[5], O_RDWR | O_NOCTTY | O_NONBLOCK);
            return m_fd >= 0 ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            byte[] termios = new byte[256];
            if (tcgetattr(m_fd, termios) != 0 || cfsetspeed(termios, BaudRate) != 0 || tcsetattr(m_fd, 0, termios) != 0)
                return FT_STATUS.FT_IO_ERROR;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetDataCharacteristics(FT_DATA_BITS DataBits, FT_STOP_BITS StopBits, FT_PARITY Parity)
        {
            // Ignores all three arguments and only checks that a device is open, unlike the
            // library, which sets them on the device.
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS SetFlowControl(FT_FLOW_CONTROL FlowControl, byte Xon, byte Xoff)
        {
            // The arguments are ignored here too, where the library sets this flow control on the
            // device.
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        /// <summary>Read waits at most ReadTimeout ms for the bytes asked for.</summary>
        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            // Only the read timeout is kept: WriteTimeout is ignored here, where the library
            // applies it to writes.
            m_readTimeout = ReadTimeout;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(string dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            byte[] bytes = Encoding.ASCII.GetBytes(dataBuffer.Substring(0, numBytesToWrite));
            int written = write(m_fd, bytes, (IntPtr)bytes.Length);
            if (written < 0)
                return FT_STATUS.FT_IO_ERROR;
            numBytesWritten = (uint)written;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            int available = 0;
            if (ioctl(m_fd, FIONREAD, ref available) != 0)
                return FT_STATUS.FT_IO_ERROR;
            RxQueue = (uint)available;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(out string dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            dataBuffer = string.Empty;
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            byte[] buffer = new byte[numBytesToRead];
            int total = 0;
            Stopwatch waited = Stopwatch.StartNew();
            while (total < numBytesToRead && waited.ElapsedMilliseconds <= m_readTimeout)
            {
                byte[] chunk = new byte[numBytesToRead - total];
                int count = read(m_fd, chunk, (IntPtr)chunk.Length);
                if (count > 0)
                {
                    Array.Copy(chunk, 0, buffer, total, count);
                    total += count;
                }
                else
                    Thread.Sleep(1);
            }
            numBytesRead = (uint)total;
            dataBuffer = Encoding.ASCII.GetString(buffer, 0, total);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            close(m_fd);
            m_fd = -1;
            return FT_STATUS.FT_OK;
        }
    }
}
