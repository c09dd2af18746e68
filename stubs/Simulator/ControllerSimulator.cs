// Stand-in for the device: simulates single-axis PP motion controllers on a pseudo-terminal, linked as
// <port name> in the current folder, answering the controller's ASCII protocol (see README). It also
// publishes the device it serves as one line in the file named by SIMULATED_DEVICES:
// port, serial number, description, Plug and Play DeviceID, Name and pseudo-terminal path, tab separated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ConexSimulator
{
    public class ControllerSimulator : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int poll(int[] fds, uint count, int timeout);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);

        const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;

        readonly Dictionary<int, Controller> controllers = new Dictionary<int, Controller>();
        readonly string portName;
        readonly string devicesFile = Environment.GetEnvironmentVariable("SIMULATED_DEVICES");
        int master = -1, slave = -1;
        Thread thread;
        volatile bool running;

        public string PortName { get { return portName; } }
        public string PtyPath { get; private set; }
        public string SerialNumber { get { return "PP" + new string(portName.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant(); } }

        /// <summary>Controllers at addresses 1..count on the port.</summary>
        public ControllerSimulator(string portName, int count)
        {
            this.portName = portName;
            for (int address = 1; address <= count; address++)
                controllers[address] = new Controller(address);
        }

        public void Start()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("No pseudo-terminal: error " + Marshal.GetLastWin32Error());
            PtyPath = Marshal.PtrToStringAnsi(ptsname(master));
            // Holding the slave open keeps the master readable while no client has the port open.
            slave = open(PtyPath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            // In raw mode the pseudo-terminal ignores baud rate, so any rate the client sets
            // works, unlike a serial link to a real controller, which needs the controller's own
            // rate.
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            File.Delete(portName);
            if (symlink(PtyPath, portName) != 0)
                throw new IOException("Cannot link " + portName + ": error " + Marshal.GetLastWin32Error());
            Publish(true);
            running = true;
            thread = new Thread(Serve) { IsBackground = true, Name = "simulator " + portName };
            thread.Start();
        }

        public void Dispose()
        {
            running = false;
            if (thread != null) thread.Join();
            Publish(false);
            File.Delete(portName);
            if (slave >= 0) close(slave);
            if (master >= 0) close(master);
            master = slave = -1;
        }

        void Publish(bool add)
        {
            if (string.IsNullOrEmpty(devicesFile)) return;
            lock (typeof(ControllerSimulator))
            {
                var lines = File.Exists(devicesFile) ? File.ReadAllLines(devicesFile).Where(l => l.Split('\t')[0] != portName).ToList() : new List<string>();
                if (add)
                    lines.Add(string.Join("\t", portName, SerialNumber, "CONEX-PP",
                        @"FTDIBUS\VID_104D+PID_3003+" + SerialNumber + @"A\0000", "USB Serial Port (" + portName + ")", PtyPath));
                File.WriteAllLines(devicesFile, lines);
            }
        }

        void Serve()
        {
            var buffer = new byte[4096];
            var line = new StringBuilder();
            while (running)
            {
                int[] pollfd = { master, POLLIN };
                if (poll(pollfd, 1, 100) <= 0 || (pollfd[1] >> 16 & POLLIN) == 0)
                    continue;
                int n = read(master, buffer, (IntPtr)buffer.Length);
                if (n <= 0) { Thread.Sleep(50); continue; }
                foreach (char c in Encoding.ASCII.GetString(buffer, 0, n))
                {
                    if (c == '\r' || c == '\n')
                    {
                        if (line.Length > 0) Answer(line.ToString());
                        line.Clear();
                    }
                    else line.Append(c);
                }
            }
        }

        void Answer(string command)
        {
            int digits = 0;
            while (digits < command.Length && char.IsDigit(command[digits])) digits++;
            int address;
            Controller controller;
            if (!int.TryParse(command.Substring(0, digits), out address)) address = 1;
            lock (controllers)
            {
                if (!controllers.TryGetValue(address, out controller)) return;
                string reply = controller.Execute(command.Substring(digits).Trim());
                if (controller.Address != address)
                {
                    controllers.Remove(address);
                    controllers[controller.Address] = controller;
                }
                if (!string.IsNullOrEmpty(reply))
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(reply);
                    // Replies are written at once with no transmission delay, so they arrive
                    // sooner than over a real serial line at the controller's baud rate.
                    write(master, bytes, (IntPtr)bytes.Length);
                }
            }
        }

        public static int Main(string[] args)
        {
            string port = "COM7";
            int count = 1;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--controllers" && i + 1 < args.Length) count = int.Parse(args[++i]);
                else port = args[i];
            }
            using (var simulator = new ControllerSimulator(port, count))
            {
                simulator.Start();
                Console.WriteLine("Simulating {0} controller(s) at addresses 1..{0} on {1} -> {2}", count, port, simulator.PtyPath);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
