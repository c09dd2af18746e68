/*
 * Drives the applet's Address page against two simulated controllers through AppletHost, which
 * reaches private fields by name and pumps the message loop so that clicks and background work
 * take effect. DiscoverAndAddSecond runs discovery, waits for it to finish and adds the controller
 * at address 2, and both tests start from that state. The first test removes that controller,
 * changes the remaining one's address and restarts with the kept settings file to show the new
 * address is kept. The second test switches the active axis and checks that the Main page rereads
 * the chosen controller.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    /// <summary>The Address page and the axis list, with controllers at addresses 1 and 2.</summary>
    public class AddressJobTests : Simulated
    {
        public AddressJobTests() : base(2)
        {
        }

        /// <summary>
        /// Turns the items into their display text, an address, a colon and the identifier with a
        /// trailing space, so that whole lists compare as arrays.
        /// </summary>
        static string[] Items(ComboBox box)
        {
            return box.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        static void DiscoverAndAddSecond(CONEXPPApplet applet)
        {
            Select(applet, "tabPageAddress");
            AxisComboBox detected = Get<AxisComboBox>(applet, "detectedAxisComboBox");
            Button discover = Get<Button>(applet, "buttonDiscover");
            discover.PerformClick();
            // Discovery finishes under the message loop, so the test first waits for the button to
            // go disabled; otherwise the second wait could pass at once, before discovery had
            // begun, because the button starts out enabled.
            Assert.True(PumpUntil(() => !discover.Enabled));
            Assert.True(PumpUntil(() => discover.Enabled && Get<Button>(applet, "buttonAdd").Enabled && Get<Button>(applet, "buttonDelete").Enabled));
            Assert.Equal(new[] { "1: PP_SIMULATED_STAGE ", "2: PP_SIMULATED_STAGE " }, Items(detected));
            // Index 1 is the controller at address 2, and after Add the selected list is expected
            // to hold both addresses.
            detected.SelectedIndex = 1;
            Get<Button>(applet, "buttonAdd").PerformClick();
        }

        [Fact]
        public void DiscoverAddRemoveAndSetAddress()
        {
            CONEXPPApplet applet = Start("Job7", Port);
            try
            {
                AxisComboBox selected = Get<AxisComboBox>(applet, "selectedAxisComboBox");
                AxisComboBox axes = Get<AxisComboBox>(applet, "axisComboBox");
                DiscoverAndAddSecond(applet);
                Assert.Equal(new[] { "1: PP_SIMULATED_STAGE ", "2: PP_SIMULATED_STAGE " }, Items(selected));
                // The axis list used by the other pages is expected to mirror the selected list
                // after each add, delete and address change.
                Assert.Equal(Items(selected), Items(axes));

                selected.SelectedIndex = 1;
                Get<Button>(applet, "buttonDelete").PerformClick();
                Assert.Equal(new[] { "1: PP_SIMULATED_STAGE " }, Items(selected));
                Assert.Equal(Items(selected), Items(axes));
                // With only address 1 left, selecting it makes it the device's active controller
                // address.
                selected.SelectedIndex = 0;
                Assert.Equal(1, Get<DeviceInterface>(applet, "m_ConexDevice").ControllerAddress);

                // Index 2 of the address list gives address 3, as the next assertion shows; the
                // renamed entry is expected with two spaces after the colon, unlike discovered
                // entries.
                Get<ComboBox>(applet, "comboBoxAddress").SelectedIndex = 2;
                Get<Button>(applet, "buttonSetAddress").PerformClick();
                Assert.Equal(3, Get<DeviceInterface>(applet, "m_ConexDevice").ControllerAddress);
                Assert.Equal(new[] { "3:  PP_SIMULATED_STAGE " }, Items(selected));
                Assert.Equal(Items(selected), Items(axes));
            }
            finally
            {
                Stop(applet);
            }
            // The settings file, read after Stop, is expected to record the new address.
            Assert.Contains("ControllerAddress=\"3\"", File.ReadAllText(SettingsFile("Job7")));

            // The third argument keeps the settings file, so the restarted applet connects at
            // address 3 and its status line starts with that address.
            applet = Start("Job7", Port, true);
            try
            {
                Assert.Contains("3) CONEX-PP 2.0.0", Lines(Get<ListBox>(applet, "listBoxStatus")));
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void ChoosingAnotherAxisReadsThatController()
        {
            CONEXPPApplet applet = Start("Job8", Port);
            try
            {
                DiscoverAndAddSecond(applet);
                Select(applet, "tabPageDiagnostics");
                // These commands set controller 2's velocity to 3 and its SR value to 12 while
                // controller 1 is still active, so Main keeps showing address 1's velocity of
                // 10.00.
                Send(applet, "2VA3");
                Send(applet, "2SR12");
                Select(applet, "tabPageMain");
                MainControl main = Get<MainControl>(applet, "m_main");
                Assert.Equal("10.00", Get<TextBox>(main, "textBoxCurrVelocity").Text);

                Get<AxisComboBox>(applet, "axisComboBox").SelectedIndex = 1;
                // The fixed pump lets the switch reread controller 2, after which Main shows its
                // velocity, and SR 12 appears both as the maximum limit and as the slider's
                // maximum.
                Pump(300);
                DeviceInterface device = Get<DeviceInterface>(applet, "m_ConexDevice");
                Assert.Equal(2, device.ControllerAddress);
                Assert.Equal("3.00", Get<TextBox>(main, "textBoxCurrVelocity").Text);
                Assert.Equal("12.00", Get<TextBox>(main, "textBoxCurrMaxLimit").Text);
                Assert.Equal(12, Get<Slide>(main, "slideCurrentPosition").Range.Maximum);
            }
            finally
            {
                Stop(applet);
            }
        }
    }
}
