/*
 * Drives the Main page of a started applet against the simulated controller and asserts on what
 * its controls show. Each applet test starts under its own job name, reaches private controls
 * through Get, clicks or types, and pumps the message loop until a caption, position or status
 * line appears. Every applet test stops its applet in finally, even when an assertion fails. The
 * last test builds a MainControl alone, with no device, to check key filtering and the panel
 * reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.CONEXPP;
using Pelrevan.CONEXPP.AppletToolBox;
using Pelrevan.CONEXPP.AppletToolBox.Controls;
using Pelrevan.CONEXPP.AppletToolBox.Led;
using Pelrevan.CONEXPP.CommonApplet.AppletToolBox.Controls;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    /// <summary>The jobs of the Main page, on the applet as the start program starts it.</summary>
    public class MainJobTests : Simulated
    {
        /// <summary>
        /// Caption the initialization button takes while a motion runs. Clicking it then ends the
        /// motion, as the first and third tests show.
        /// </summary>
        const string StopText = "Stop Motion Command Aborts A Motion.";

        /// <summary>
        /// Reaches control field in one row of the incremental motion group. The group's m_rows
        /// array holds one IncrementalMotionControl per row, indexed from zero, so row 1 is the
        /// second row. An index past the end throws IndexOutOfRangeException.
        /// </summary>
        static T Row<T>(MainControl main, int row, string field)
        {
            return Get<T>(Get<IncrementalMotionControl[]>(Get<IncrementalMotionGroupControl>(main, "groupBoxIMotion"), "m_rows")[row], field);
        }

        [Fact]
        public void InitializationButtonFollowsTheController()
        {
            // The job name is also what SettingsFile takes to find that job's saved settings, so
            // each test uses its own.
            CONEXPPApplet applet = Start("Job1", Port);
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                Button initialize = Get<Button>(main, "buttonInitialize");
                var captions = new List<string>();
                // Records every caption, so a passing one such as Exit is still seen after the
                // button has moved on.
                initialize.TextChanged += (s, e) => captions.Add(initialize.Text);

                // Entering configuration mode on the Diagnostics page and returning to Main must
                // show Exit at some point, then Initialize.
                Select(applet, "tabPageDiagnostics");
                Send(applet, "1PW1");
                Select(applet, "tabPageMain");
                Assert.Contains("Exit", captions);
                Assert.True(PumpUntil(() => initialize.Text == "Initialize"));

                // On the first click the button disables itself and the status LED blinks. When
                // ready, the caption becomes Disable and the incremental motion group is enabled.
                initialize.PerformClick();
                Assert.True(PumpUntil(() => !initialize.Enabled));
                Assert.Equal(LedBlinkMode.Blink, Get<StateLed>(main, "ledAppletStatus").BlinkMode);
                Assert.True(PumpUntil(() => initialize.Text == "Disable"));
                Assert.True(Get<GroupBox>(Get<IncrementalMotionGroupControl>(main, "groupBoxIMotion"), "groupBoxIMotion").Enabled);

                initialize.PerformClick();
                Assert.True(PumpUntil(() => initialize.Text == "Enable"));
                initialize.PerformClick();
                Assert.True(PumpUntil(() => initialize.Text == "Disable"));

                // A step of 20 makes a motion long enough to interrupt. While it runs the button
                // reads StopText, and clicking it gives back Disable.
                Row<TextBox>(main, 0, "textBoxIMotion1").Text = "20";
                Row<Button>(main, 0, "buttonIncrement1").PerformClick();
                Assert.True(PumpUntil(() => initialize.Text == StopText));
                initialize.PerformClick();
                Assert.True(PumpUntil(() => initialize.Text == "Disable"));
                Pump(500);
                // A position within 0.1 to 19 shows the motion both started and was cut short of
                // 20.
                Assert.InRange(double.Parse(Get<PositionTextBox>(main, "textBoxPosition").Text), 0.1, 19);
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void IncrementalMotionMovesByTheStepAndShowsRefusals()
        {
            CONEXPPApplet applet = Start("Job2", Port);
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                Assert.True(Home(applet));
                // A step of 2.5 from home shows 2.500000 in the six-decimal position box, and the
                // slide shows 2.5. Decrement on the same row returns to 0.000000.
                Row<TextBox>(main, 1, "textBoxIMotion1").Text = "2.5";
                Row<Button>(main, 1, "buttonIncrement1").PerformClick();
                Assert.True(PumpUntil(() => Get<PositionTextBox>(main, "textBoxPosition").Text == "2.500000"));
                Assert.True(PumpUntil(() => Get<Slide>(main, "slideCurrentPosition").Value == 2.5));
                Row<Button>(main, 1, "buttonDecrement1").PerformClick();
                Assert.True(PumpUntil(() => Get<PositionTextBox>(main, "textBoxPosition").Text == "0.000000"));

                // A step of 100 is refused, and the refusal appears as a PR error line in the
                // status list.
                Row<TextBox>(main, 2, "textBoxIMotion1").Text = "100";
                Row<Button>(main, 2, "buttonIncrement1").PerformClick();
                Assert.True(PumpUntil(() => Get<ListBox>(applet, "listBoxStatus").Items.Contains("Error in command # PR: G")));
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void TargetsAndCycles()
        {
            CONEXPPApplet applet = Start("Job3", Port);
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                CyclicMotionGroupControl cyclic = Get<CyclicMotionGroupControl>(main, "groupBoxCMotion");
                ListBox status = Get<ListBox>(applet, "listBoxStatus");
                PositionTextBox position = Get<PositionTextBox>(main, "textBoxPosition");
                TargetMotionControl target1 = Get<TargetMotionControl>(cyclic, "targetMotionControl1");
                TargetMotionControl target2 = Get<TargetMotionControl>(cyclic, "targetMotionControl2");
                Assert.True(Home(applet));

                // A target of 3 moves the axis to 3.000000. A target of 30 is refused with a PA
                // error line.
                Get<TextBox>(target2, "textBoxTMotion1").Text = "3";
                Get<Button>(target2, "buttonTIncrement").PerformClick();
                Assert.True(PumpUntil(() => position.Text == "3.000000"));
                Get<TextBox>(target1, "textBoxTMotion1").Text = "30";
                Get<Button>(target1, "buttonTIncrement").PerformClick();
                Assert.True(PumpUntil(() => status.Items.Contains("Error in command # PA: G")));

                Get<TextBox>(target1, "textBoxTMotion1").Text = "1";
                Get<TextBox>(cyclic, "textBoxTempoTime").Text = "100";
                Button cycle = Get<Button>(cyclic, "buttonCyclic");
                // A loop count of 1-2 is not a number, so the cycle button stays disabled until
                // the count becomes 2.
                Get<TextBox>(cyclic, "textBoxLoop").Text = "1-2";
                Assert.False(cycle.Enabled);
                Get<TextBox>(cyclic, "textBoxLoop").Text = "2";
                cycle.PerformClick();
                // The loop box reads current/total, so 2/2 is the last of two loops. Cycles get up
                // to 20 s.
                Assert.True(PumpUntil(() => Get<TextBox>(cyclic, "textBoxCurrentLoop").Text == "2/2", 20000));
                Assert.True(PumpUntil(() => !main.IsCycleInProgress(), 20000));
                Pump(300);
                // Once the cycle ends, the axis rests on target1's value of 1, and each finished
                // loop has logged its own Cycle Complete line.
                Assert.Equal("1.000000", position.Text);
                Assert.Contains("1 Cycle Complete.", Lines(status));
                Assert.Contains("2 Cycle Complete.", Lines(status));

                // Five loops toward a far target of 20 leave a cycle running while the button
                // reads StopText. A second click on the still-enabled cycle button ends it before
                // a third loop completes.
                Get<TextBox>(cyclic, "textBoxLoop").Text = "5";
                Get<TextBox>(target2, "textBoxTMotion1").Text = "20";
                cycle.PerformClick();
                Assert.True(PumpUntil(() => Get<TextBox>(cyclic, "textBoxCurrentLoop").Text == "1/5"));
                Assert.True(PumpUntil(() => Get<Button>(main, "buttonInitialize").Text == StopText));
                Assert.True(cycle.Enabled);
                cycle.PerformClick();
                Assert.True(PumpUntil(() => !main.IsCycleInProgress(), 20000));
                Assert.DoesNotContain("3 Cycle Complete.", Lines(status));
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void LeavingMainDuringACycleAsksFirst()
        {
            CONEXPPApplet applet = Start("Job3b", Port);
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                CyclicMotionGroupControl cyclic = Get<CyclicMotionGroupControl>(main, "groupBoxCMotion");
                Assert.True(Home(applet));
                Get<TextBox>(Get<TargetMotionControl>(cyclic, "targetMotionControl1"), "textBoxTMotion1").Text = "0";
                Get<TextBox>(Get<TargetMotionControl>(cyclic, "targetMotionControl2"), "textBoxTMotion1").Text = "10";
                Get<TextBox>(cyclic, "textBoxLoop").Text = "3";
                Get<Button>(cyclic, "buttonCyclic").PerformClick();
                Assert.True(PumpUntil(() => main.IsCycleInProgress()));

                string question = null;
                // The question appears while Select is still running. The answer therefore comes
                // from a WinForms timer, whose Tick runs on this thread's message loop every 300
                // ms. It records the title of a visible form other than the applet and sets
                // DialogResult No, which closes a modal form.
                var answer = new Timer { Interval = 300 };
                answer.Tick += (s, e) =>
                {
                    // The open forms are copied first, so the loop is unaffected if that
                    // collection changes while it runs.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form != applet && form.Visible)
                        {
                            question = form.Controls.Count > 0 ? form.Text : null;
                            form.DialogResult = DialogResult.No;
                            answer.Stop();
                        }
                };
                answer.Start();
                Select(applet, "tabPageAbout");
                Assert.Equal("Caution", question);
                // Answering No must keep Main as the selected tab. StopMotion then ends the cycle
                // before the applet stops.
                Assert.Same(Get<TabPage>(applet, "tabPageMain"), Get<TabControl>(applet, "tabControl").SelectedTab);
                main.StopMotion();
                Assert.True(PumpUntil(() => !main.IsCycleInProgress(), 20000));
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void MotionConfigurationValues()
        {
            CONEXPPApplet applet = Start("Job4", Port);
            try
            {
                MainControl main = Get<MainControl>(applet, "m_main");
                Button set = Get<Button>(main, "buttonSetValues");
                // A value typed before the controller is ready can be set once it is.
                Get<TextBox>(main, "textBoxVelocity").Text = "3";
                Assert.True(Home(applet));
                Assert.True(PumpUntil(() => Get<TextBox>(main, "textBoxVelocity").Enabled && set.Enabled));
                // Values of min -10, max -5, velocity 4 and acceleration 8 go out in one click.
                // Each accepted value clears its box and shows with two decimals in its Curr box.
                // Max -5 is rejected with an SR error, stays typed, and leaves the current max at
                // 25.00.
                Get<TextBox>(main, "textBoxMinRun").Text = "-10";
                Get<TextBox>(main, "textBoxMaxRun").Text = "-5";
                Get<TextBox>(main, "textBoxVelocity").Text = "4";
                Get<TextBox>(main, "textBoxAcceleration").Text = "8";
                set.PerformClick();
                Pump(200);

                Assert.Equal(string.Empty, Get<TextBox>(main, "textBoxMinRun").Text);
                Assert.Equal("-5", Get<TextBox>(main, "textBoxMaxRun").Text);
                Assert.Equal(string.Empty, Get<TextBox>(main, "textBoxVelocity").Text);
                Assert.Equal(string.Empty, Get<TextBox>(main, "textBoxAcceleration").Text);
                Assert.Equal("-10.00", Get<TextBox>(main, "textBoxCurrMinLimit").Text);
                Assert.Equal("25.00", Get<TextBox>(main, "textBoxCurrMaxLimit").Text);
                Assert.Equal("4.00", Get<TextBox>(main, "textBoxCurrVelocity").Text);
                Assert.Equal("8.00", Get<TextBox>(main, "textBoxCurrAcceleration").Text);
                Assert.Contains("Error in command # SR: C", Lines(Get<ListBox>(applet, "listBoxStatus")));

                // Only the typed values are written, and text that is not a number stays unsent.
                Get<TextBox>(main, "textBoxMaxRun").Text = string.Empty;
                // Typing -12.345 with max run emptied writes only the min limit.
                Get<TextBox>(main, "textBoxMinRun").Text = "-12.345";
                set.PerformClick();
                Pump(200);
                Get<TextBox>(main, "textBoxVelocity").Text = "5";
                Get<TextBox>(main, "textBoxAcceleration").Text = "1-2";
                // Set must be enabled again before the second click can take effect.
                Assert.True(PumpUntil(() => set.Enabled));
                set.PerformClick();
                Pump(200);
                // The device reports the min limit as -12.345 exactly, not rounded to two
                // decimals.
                Assert.Equal(-12.345, Get<DeviceInterface>(applet, "m_ConexDevice").GetLeftEndOfRun());
                Assert.Equal("5.00", Get<TextBox>(main, "textBoxCurrVelocity").Text);
                Assert.Equal("1-2", Get<TextBox>(main, "textBoxAcceleration").Text);
            }
            finally
            {
                Stop(applet);
            }
        }

        [Fact]
        public void ValueBoxesTakeOnlyNumbers()
        {
            var main = new MainControl();
            var velocity = new TextBox { Text = "1.5" };
            // The key press handler is private, so it is fetched by reflection. It is called with
            // a standalone box holding 1.5.
            var handler = typeof(MainControl).GetMethod("textBoxVelocity_KeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // Digits, minus and backspace pass. A letter is refused, and so is a point while the
            // box already reads 1.5.
            foreach (var key in new[] { new { Char = '7', Refused = false }, new { Char = '-', Refused = false },
                new { Char = '\b', Refused = false }, new { Char = 'a', Refused = true }, new { Char = '.', Refused = true } })
            {
                var e = new KeyPressEventArgs(key.Char);
                handler.Invoke(main, new object[] { velocity, e });
                Assert.Equal(key.Refused, e.Handled);
            }

            // Without a device, a typed value is cleared when the panel is reset.
            Get<TextBox>(main, "textBoxVelocity").Text = "1";
            main.initializeInterface(null, false);
            Assert.Equal(string.Empty, Get<TextBox>(main, "textBoxVelocity").Text);
        }
    }
}
