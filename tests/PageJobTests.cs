/*
 * Each test starts the applet for its own job on the simulated port, selects a page, and acts
 * through clicks, typed commands or direct calls to private handlers through Call. It then checks
 * what the page's controls show. Covered are parameter values, diagnostic replies and their
 * colours, the command history, and the saved setup file with its effect on polling and buffer
 * depth. The About rows and the show, hide and clear actions of the status box and bar are checked
 * as well.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;
using Pelrevan.CONEXPP.Controls;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    /// <summary>The jobs of the Parameters, Diagnostics, Configuration and About pages and of the status box.</summary>
    public class PageJobTests : Simulated
    {
        /// <summary>
        /// Finds a non-public instance method by name on the owner's runtime type and invokes it.
        /// For a missing name, GetMethod returns null and the call throws NullReferenceException;
        /// an overloaded name throws AmbiguousMatchException. Exceptions from the method come
        /// wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object owner, string method, params object[] arguments)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
        }

        [Fact]
        public void ParametersShowTheControllerValues()
        {
            CONEXPPApplet applet = Start("Job6", Port);
            try
            {
                Select(applet, "tabPageParameters");
                ParametersPP parameters = Get<ParametersPP>(applet, "m_parametersPP");
                // Values show as the controller sends them, with no added decimals: 40, 0.05, -25
                // and 10.
                Assert.Equal("40", Get<ParameterReadOnlyControl>(parameters, "paramAC").CurrentValue);
                Assert.Equal("0.05", Get<ParameterReadOnlyControl>(parameters, "paramJR").CurrentValue);
                Assert.Equal("-25", Get<ParameterReadOnlyControl>(parameters, "paramSL").CurrentValue);
                Assert.Equal("10", Get<ParameterReadOnlyControl>(parameters, "paramVA").CurrentValue);

                // Feeding GetAllParameters a two-line reply sets AC to 5. KP, absent from the
                // reply, shows empty.
                Call(parameters, "GetAllParameters", parameters, new List<string> { "1AC5\n1BA0.5\n" });
                Assert.Equal("5", Get<ParameterReadOnlyControl>(parameters, "paramAC").CurrentValue);
                Assert.Equal(string.Empty, Get<ParameterReadOnlyControl>(parameters, "paramKP").CurrentValue);
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void DiagnosticsSendsShowsAndKeepsCommands()
        {
            CONEXPPApplet applet = Start("Job9", Port);
            try
            {
                Select(applet, "tabPageDiagnostics");
                TextBox command = Get<TextBox>(applet, "textBoxCommand");
                Button send = Get<Button>(applet, "buttonSend");
                RichTextBox response = Get<RichTextBox>(applet, "richTextBoxResponse");
                ListBox history = Get<ListBox>(applet, "listBoxCommandHistory");
                // A blank command keeps Send disabled.
                command.Text = " ";
                Assert.False(send.Enabled);

                // Each exchange is echoed as a >> line then a << line, and a normal reply is
                // coloured green.
                Send(applet, "1VA?");
                Assert.Contains("CONEXPP>>1VA?\r\nCONEXPP<<1VA10", response.Text);
                response.Select(response.Text.IndexOf("<<1VA10"), 3);
                Assert.Equal(System.Drawing.Color.Green, response.SelectionColor);

                // Enter in the command box sends it like the button does, and the reply to 1zt
                // includes 1AC40.
                command.Text = "1zt";
                Call(applet, "tabControl_KeyPress", command, new KeyPressEventArgs('\r'));
                Assert.Contains("1AC40", response.Text);
                Send(applet, "1TP");
                Assert.Contains("CONEXPP<<1TP0", response.Text);

                // The reply to 1XX is coloured red, and an execution error line goes to the status
                // list.
                Send(applet, "1XX");
                response.Select(response.Text.LastIndexOf("CONEXPP<<"), 9);
                Assert.Equal(System.Drawing.Color.Red, response.SelectionColor);
                Assert.Contains("1XX DisplayResponse Error in command execution ...", Lines(Get<ListBox>(applet, "listBoxStatus")));

                Send(applet, "1or?");
                Assert.Contains("CONEXPP>>1or?\r\nCONEXPP<<Invalid command", response.Text);
                // The history keeps every sent command with its prefix, in send order, including
                // the one sent with Enter.
                Assert.Equal(new[] { "CONEXPP:1VA?", "CONEXPP:1zt", "CONEXPP:1TP", "CONEXPP:1XX", "CONEXPP:1or?" }, Lines(history));

                history.SelectedIndex = 0;
                // Clicking an entry puts the command back in the box without its prefix.
                Call(applet, "listBoxCommandHistory_Click", history, EventArgs.Empty);
                Assert.Equal("1VA?", command.Text);

                Send(applet, "1RS");
                Assert.Equal("Non Response..", Get<Label>(applet, "labelStatusBar").Text);
                Send(applet, "1PW1");
                Assert.Equal("Configuration Mode Enter...", Get<Label>(applet, "labelStatusBar").Text);

                // A three-line command file is run in turn, and its replies appear in the response
                // box. The run must take at least 400 ms and at most 5 s.
                string file = Path.GetTempFileName();
                File.WriteAllLines(file, new[] { "1PW0", "1TS", "1VE" });
                var watch = Stopwatch.StartNew();
                Call(applet, "ReadCommandFile", file, Get<MainControl>(applet, "m_main").Device);
                Assert.InRange(watch.ElapsedMilliseconds, 400, 5000);
                Assert.Contains("CONEXPP<<1TS00000C", response.Text);
                Assert.Contains("CONEXPP<<1VE CONEX-PP 2.0.0", response.Text);

                // Clear empties both the response box and the history.
                Get<Button>(applet, "buttonClear").PerformClick();
                Assert.Equal(string.Empty, response.Text);
                Assert.Empty(history.Items);
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void ConfigurationIsSavedAndTakesEffect()
        {
            CONEXPPApplet applet = Start("Job10", Port);
            try
            {
                Select(applet, "tabPageSetUp");
                DataGridView grid = Get<DataGridView>(Get<XmlViewer.XmlGrid>(applet, "m_xmlGridsetup"), "m_grid");
                // Setup rows carry the attribute name in column 1 and its value in column 2.
                foreach (DataGridViewRow row in grid.Rows)
                {
                    string attribute = (string)row.Cells[1].Value;
                    if (attribute == "PollingInterval") row.Cells[2].Value = "350";
                    if (attribute == "BufferDepth") row.Cells[2].Value = "3";
                    if (attribute == "Delay") row.Cells[2].Value = "50";
                }
                Get<Button>(applet, "buttonSetupSave").PerformClick();

                // Saving writes the three values to the job's file and applies them. The device
                // polls every 350, and the first memorized position manager keeps at most 3
                // positions.
                string saved = File.ReadAllText(SettingsFile("Job10"));
                Assert.Contains("PollingInterval=\"350\"", saved);
                Assert.Contains("BufferDepth=\"3\"", saved);
                Assert.Contains("Delay=\"50\"", saved);
                Assert.Equal(350, Get<DeviceInterface>(applet, "m_ConexDevice").PollingInterval);
                Assert.Equal(3, Get<MemorizedPositionManager[]>(applet, "m_memorizedPositionManager")[0].MaxMemorizePosition);
                Assert.Equal("Configuration Sucessfully Saved.", Get<Label>(applet, "labelStatusBar").Text);

                // Both axis lists show the single simulated axis at address 1, and its item text
                // ends with a space.
                AxisComboBox axes = Get<AxisComboBox>(applet, "axisComboBox");
                Assert.Equal(new[] { "1: PP_SIMULATED_STAGE " }, axes.Items.Cast<object>().Select(item => item.ToString()));
                Assert.Equal(1, axes.SelectedAxisAddress);
                Assert.Equal("1: PP_SIMULATED_STAGE ", Get<AxisComboBox>(applet, "selectedAxisComboBox").Items[0].ToString());
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void AboutListsTheApplet()
        {
            CONEXPPApplet applet = Start("Job11", Port);
            try
            {
                Select(applet, "tabPageAbout");
                // Each row is flattened to name=value from its first two subitems. A row with
                // fewer than two throws ArgumentOutOfRangeException.
                var rows = Get<ListView>(applet, "listViewAbout").Items.Cast<ListViewItem>()
                    .Select(item => item.SubItems[0].Text + "=" + item.SubItems[1].Text).ToList();
                Assert.Contains("Assembly=CONEX-PP Applet", rows);
                Assert.Contains("Assembly Version=1.0.0.0", rows);
                Assert.Contains("Assembly File Version=1.0.0.0", rows);
                Assert.Contains("Copyright=Copyright © Pelrevan", rows);
                Assert.Contains("Please select controller version matching the actual controller version.=CONEX-PP 2.0.0", rows);
                Assert.Contains("Instrument Key=COM7", rows);
                Assert.Contains("CONEX-PP is tested with CONEX-AG-PP.=CONEX-PP", rows);
                Assert.Contains("Axis Number1=PP_SIMULATED_STAGE ", rows);
                Assert.Contains("Pelrevan.CONEXPP=1.0.0.0", rows);
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void StatusBoxAndBar()
        {
            CONEXPPApplet applet = Start("Job12", Port);
            try
            {
                ListBox status = Get<ListBox>(applet, "listBoxStatus");
                Label bar = Get<Label>(applet, "labelStatusBar");
                applet.InsertTextInStatusListBox("first");
                applet.InsertTextInStatusListBox("second");
                Pump(100);
                // Newer lines go on top: after first and second, second is at index 0.
                Assert.Equal("second", status.Items[0]);

                // Hiding the status box shrinks the form by the box's height. Clicking both items
                // again shows both and restores the height, so each item toggles.
                int height = applet.Height;
                Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBox").PerformClick();
                Assert.False(status.Visible);
                Assert.Equal(height - status.Height, applet.Height);
                Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBar").PerformClick();
                Assert.False(bar.Visible);
                Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBar").PerformClick();
                Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBox").PerformClick();
                Assert.True(status.Visible && bar.Visible);
                Assert.Equal(height, applet.Height);

                // Clearing the status list also blanks the status bar.
                Get<Button>(applet, "buttonClearListBox").PerformClick();
                Assert.Empty(status.Items);
                Assert.Equal(string.Empty, bar.Text);
            }
            finally
            {
                Stop(applet);
            }
        }
    }
}
