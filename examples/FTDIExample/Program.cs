using System;
using System.Linq;
using System.Text;
using Pelrevan.Communication.FTDI;

namespace FTDIExample
{
    /// <summary>
    /// Lists the FTDI devices, opens the one whose key is given (or the first), sends one command,
    /// prints the reply and closes. Usage: FTDIExample.exe command ["Description (serial)"]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            FTDIWrap ftdi = new FTDIWrap();
            string[] devices = ftdi.GetDevices();
            foreach (string device in devices)
                Console.WriteLine(device);
            string key = args.Length > 1 ? args[1] : devices.FirstOrDefault();
            if (args.Length == 0 || key == null || ftdi.Open(key) != 0)
            {
                Console.WriteLine("Usage: FTDIExample.exe command [key]; the device must be listed above.");
                return 1;
            }
            StringBuilder reply = new StringBuilder();
            int result = ftdi.Query(args[0], ref reply);
            Console.WriteLine("{0} -> {1} (code {2})", args[0], reply.ToString().Trim(), result);
            ftdi.Close();
            return result;
        }
    }
}
