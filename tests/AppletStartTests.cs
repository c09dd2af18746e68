/*
 * Starts the applet through AppletHost and checks what it shows on a port with a working
 * controller and on a port where none answers. With a controller, the Main page is selected, the
 * status list gains the controller's version line and the position box fills in. The second test
 * runs its own simulator on COM8, built with 0 as its second argument, and expects the applet to
 * fall back to the setup page with Main and Diagnostics removed and a failure shown in the status
 * bar.
 */
using System.Windows.Forms;
using ConexSimulator;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;
using Xunit;

namespace CONEXPP.Tests
{
    public class AppletStartTests : Simulated
    {
        [Fact]
        public void ConnectsAndShowsMainWithTheControllerState()
        {
            CONEXPPApplet applet = AppletHost.Start("Start", Port);
            try
            {
                ListBox status = AppletHost.Get<ListBox>(applet, "listBoxStatus");
                TabControl tabs = AppletHost.Get<TabControl>(applet, "tabControl");
                MainControl main = AppletHost.Get<MainControl>(applet, "m_main");
                // The version line and the position only appear after the applet has queried the
                // controller, so both are awaited instead of being checked once.
                Assert.True(AppletHost.PumpUntil(() => status.Items.Contains("1) CONEX-PP 2.0.0")));
                Assert.Same(AppletHost.Get<TabPage>(applet, "tabPageMain"), tabs.SelectedTab);
                Assert.Equal("Initialize", AppletHost.Get<Button>(main, "buttonInitialize").Text);
                // Before initialization the button reads Initialize and the status LED's off
                // colour is orange.
                Assert.Equal(System.Drawing.Color.Orange, AppletHost.Get<StateLed>(main, "ledAppletStatus").OffColor);
                Assert.True(AppletHost.PumpUntil(() => AppletHost.Get<PositionTextBox>(main, "textBoxPosition").Text == "0.000000"));
            }
            finally
            {
                AppletHost.Stop(applet);
            }
        }

        [Fact]
        public void PortWithoutControllerShowsConfigurationAndTheFailure()
        {
            // The using block disposes the extra simulator only after the applet has stopped, so
            // COM8 stays served for the whole test.
            using (var silent = new ControllerSimulator("COM8", 0))
            {
                silent.Start();
                CONEXPPApplet applet = AppletHost.Start("Silent", "COM8");
                try
                {
                    TabControl tabs = AppletHost.Get<TabControl>(applet, "tabControl");
                    Assert.Same(AppletHost.Get<TabPage>(applet, "tabPageSetUp"), tabs.SelectedTab);
                    Assert.False(tabs.TabPages.Contains(AppletHost.Get<TabPage>(applet, "tabPageMain")));
                    Assert.False(tabs.TabPages.Contains(AppletHost.Get<TabPage>(applet, "tabPageDiagnostics")));
                    Assert.Equal("Initialize Failed", AppletHost.Get<Label>(applet, "labelStatusBar").Text);
                }
                finally
                {
                    AppletHost.Stop(applet);
                }
            }
        }
    }
}
