/*
 * Checks the calls a hosting program makes on the applet, the log file the applet writes, and what
 * closing the applet leaves behind. Tab names passed in by the host select pages, an unknown name
 * ends on the About page, and StopApplet releases the port's use count and hides the form. The log
 * test sets the Level setting to Trace through the setup grid and expects it to take effect only
 * on the next start. The last test closes the applet and reads the controller's state over a fresh
 * connection.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelrevan.Communication.VCP;
using Pelrevan.CONEXPP;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    /// <summary>What the host calls on the applet, its log, and closing it.</summary>
    public class HostJobTests : Simulated
    {
        [Fact]
        public void HostCallsSelectTabsShowStatusAndStop()
        {
            CONEXPPApplet applet = Start("Job13", Port);
            TabControl tabs = Get<TabControl>(applet, "tabControl");
            // Pages are chosen by their shown names; after Diagnostics, the unknown name Other is
            // expected to leave About active, as AppletActiveTab reports.
            applet.SetAppletActiveTab("Setup");
            Assert.Same(Get<TabPage>(applet, "tabPageSetUp"), tabs.SelectedTab);
            applet.SetAppletActiveTab("Diagnostics");
            Assert.Same(Get<TabPage>(applet, "tabPageDiagnostics"), tabs.SelectedTab);
            applet.SetAppletActiveTab("Other");
            Assert.Equal("TabPage: {About}", applet.AppletActiveTab());
            applet.SetAppletActiveTab("Main");
            Assert.Same(Get<TabPage>(applet, "tabPageMain"), tabs.SelectedTab);

            applet.SetStatusBoxStatus(false);
            Assert.False(applet.StatusBoxStatus());
            applet.SetStatusBarStatus(false);
            Assert.False(applet.StatusBarStatus());
            applet.SetStatusBarStatus(true);
            Assert.True(applet.StatusBarStatus());

            // The port's use count is 1 while the applet holds the port and drops to 0 after
            // StopApplet.
            Assert.Equal(1, Global_COM.GetPortCounter(Port));
            applet.StopApplet();
            Pump(100);
            Assert.Equal(0, Global_COM.GetPortCounter(Port));
            Assert.False(applet.Visible);
        }

        [Fact]
        public void LogHoldsTheConfiguredLevel()
        {
            // Only the bytes after the log's starting length are read, so text from earlier runs
            // does not count.
            string log = Path.Combine(Path.GetDirectoryName(typeof(CONEXPPApplet).Assembly.Location), "..", "Log", "CONEX-PP.log");
            long start = File.Exists(log) ? new FileInfo(log).Length : 0;
            CONEXPPApplet applet = Start("Job14", Port);
            Select(applet, "tabPageSetUp");
            // Sets the Value cell to Trace in each row whose attribute is Level, then clicks the
            // setup Save button.
            foreach (DataGridViewRow row in Get<DataGridView>(Get<XmlViewer.XmlGrid>(applet, "m_xmlGridsetup"), "m_grid").Rows)
                if ((string)row.Cells[1].Value == "Level") row.Cells[2].Value = "Trace";
            Get<Button>(applet, "buttonSetupSave").PerformClick();
            Stop(applet);

            string written = Encoding.UTF8.GetString(File.ReadAllBytes(log).Skip((int)start).ToArray());
            Assert.Contains("INFO [CONEX-PP] Log Initialized", written);
            // The run that changed the level is expected to log no TRACE lines, so the new level
            // takes effect only when the applet next starts.
            Assert.DoesNotContain("TRACE", written);

            start = new FileInfo(log).Length;
            // Restarting with the kept settings logs at Trace, including the version query and its
            // reply.
            Stop(Start("Job14", Port, true));
            written = Encoding.UTF8.GetString(File.ReadAllBytes(log).Skip((int)start).ToArray());
            Assert.Contains("TRACE [CommandInterface] Command: 1VE => Response: 1VE CONEX-PP 2.0.0", written);
        }

        [Fact]
        public void ClosingLeavesConfiguration()
        {
            CONEXPPApplet applet = Start("Job15", Port);
            Select(applet, "tabPageDiagnostics");
            // PW is set to 1 from Diagnostics, and Close is expected to release the port just as
            // StopApplet does.
            Send(applet, "1PW1");
            applet.Close();
            Pump(100);
            Assert.Equal(0, Global_COM.GetPortCounter(Port));

            // After the applet is gone, a fresh connection at 115200 baud reads TS, and the reply,
            // trimmed of its line end, is expected to be 1TS00000C.
            var wrap = new VCPWrap();
            wrap.Open(Port, 115200);
            var reply = new StringBuilder();
            wrap.Query("1TS", ref reply);
            wrap.Close();
            Assert.Equal("1TS00000C", reply.ToString().Trim());
        }
    }
}
