using System;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.Communication.VCP;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;

namespace CONEXPPHost
{
    /// <summary>
    /// The applet host's part: creates the applet, enables its log, starts it on a port and runs it.
    /// Usage: CONEXPPHost.exe [port] [caption]. Without a port, the discovered controllers are offered.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string port = args.Length > 0 ? args[0] : ChoosePort();
            string caption = args.Length > 1 ? args[1] : "CONEX-PP";

            CONEXPPApplet applet = new CONEXPPApplet();
            applet.EnableLog(true);
            if (port == null)
                applet.StartApplet(new[] { "Caption" }, new[] { caption });
            else
                applet.StartApplet(new[] { "Caption", "InstrumentKey" }, new[] { caption, port });
            Application.Run(applet);
        }

        private static string ChoosePort()
        {
            string[] keys = new VCPWrap().Discover().Select(device => device.InstumentKey).ToArray();
            using (CONEXSelection selection = new CONEXSelection())
            {
                selection.initialise(keys, "Select a device");
                selection.ShowDialog();
                return keys.Length > 0 ? selection.m_strCOMPortName : null;
            }
        }
    }
}
