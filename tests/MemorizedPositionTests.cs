/*
 * Checks that positions memorized on the Main page are listed newest first and used for a goto.
 * They can also be renamed and removed, are capped at ten entries, and are written to the job's
 * settings, so a restarted applet lists them again. A second test round-trips a position manager's
 * configuration string for a position that has a value for only one of its two axes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;
using Pelrevan.CONEXPP.AppletToolBox.Controls;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    public class MemorizedPositionTests : Simulated
    {
        [Fact]
        public void PositionsAreSavedListedUsedAndKept()
        {
            CONEXPPApplet applet = Start("Job5", Port);
            // Fetched before try so they stay in scope after it. The combo is fetched again after
            // the restart because the new applet has its own controls.
            MemorizePositionListBox list = Get<MemorizePositionListBox>(applet, "memorizePositionListBox1");
            ComboBox positions = Get<ComboBox>(list, "m_list");
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                PositionTextBox position = Get<PositionTextBox>(main, "textBoxPosition");
                IncrementalMotionControl row = Get<IncrementalMotionControl[]>(Get<IncrementalMotionGroupControl>(main, "groupBoxIMotion"), "m_rows")[0];
                Button save = Get<Button>(main, "buttonMemorizeCurrentPosition");
                Assert.True(Home(applet));
                Get<TextBox>(row, "textBoxIMotion1").Text = "2";
                Get<Button>(row, "buttonIncrement1").PerformClick();
                Assert.True(PumpUntil(() => position.Text == "2.000000"));
                Pump(300);

                // Saving at 2 logs the position with four decimals and lists it as Position #1.
                save.PerformClick();
                Assert.Contains("Position #1 (2.0000) Position Save", Lines(Get<ListBox>(applet, "listBoxStatus")));
                Assert.Equal("Position #1", positions.Items[0].ToString());

                // A second step of 2 reaches 4. Goto on the first entry returns the axis to 2.
                Get<Button>(row, "buttonIncrement1").PerformClick();
                Assert.True(PumpUntil(() => position.Text == "4.000000"));
                positions.SelectedIndex = 0;
                Get<Button>(list, "m_buttonGoto").PerformClick();
                Assert.True(PumpUntil(() => position.Text == "2.000000"));

                // Ten more saves make eleven in all, yet the list holds ten with Position #11
                // first, so one has dropped out.
                for (int i = 0; i < 10; i++)
                    save.PerformClick();
                Assert.Equal(10, positions.Items.Count);
                Assert.Equal("Position #11", positions.Items[0].ToString());

                positions.SelectedIndex = 0;
                // Rename turns the typed semicolon into a comma. In the saved RollingBuffer1
                // value, a semicolon follows the name.
                positions.Text = "Last;One";
                Get<Button>(list, "m_buttonRename").PerformClick();
                Assert.Equal("Last,One", positions.Items[0].ToString());
                positions.SelectedIndex = 1;
                Get<Button>(list, "m_buttonRemove").PerformClick();
                Assert.Equal(9, positions.Items.Count);

                // Reloading through the applet's private method must not change the count of 9.
                typeof(CONEXPPApplet).GetMethod("updateMemorizedPositions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(applet, null);
                Assert.Equal(9, positions.Items.Count);

                // Saving the settings page keeps the positions of the session.
                Select(applet, "tabPageSetUp");
                Get<Button>(applet, "buttonSetupSave").PerformClick();
                Assert.Equal(9, positions.Items.Count);
            }
            finally
            {
                Stop(applet);
            }
            // After Stop, the job's settings file starts RollingBuffer1 with the renamed entry
            // followed by its value 2.
            Assert.Contains("RollingBuffer1=\"Last,One;2", File.ReadAllText(SettingsFile("Job5")));

            // Restarting the same job loads the 9 positions back, with the renamed one still
            // first.
            applet = Start("Job5", Port, true);
            try
            {
                positions = Get<ComboBox>(Get<MemorizePositionListBox>(applet, "memorizePositionListBox1"), "m_list");
                Assert.Equal(9, positions.Items.Count);
                Assert.Equal("Last,One", positions.Items[0].ToString());
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void APositionWithoutAValueForEachAxisIsKept()
        {
            // A manager for two axes gets a position with a value only for axis 0. Writing its
            // configuration string back into itself must keep that one position and its value of
            // 1.5.
            var manager = new MemorizedPositionManager(2);
            manager.AddPosition(new Dictionary<int, double> { { 0, 1.5 } });
            manager.ConfigurationString = manager.ConfigurationString;
            Assert.Equal(1, manager.Count);
            Assert.Equal(1.5, manager.GetMemorizePosition(0).Positions[0]);
        }
    }
}
