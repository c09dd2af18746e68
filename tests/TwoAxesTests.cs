/*
 * Drives the example form's two-axis controls the way a user would and checks the stage axes,
 * labels, tabs and status list that result. Each test builds and shows a new form in the
 * constructor, reaches private controls and fields by name through AppletHost's Get, and closes
 * the form in Dispose. Mouse input is faked by calling the protected Control handlers through
 * reflection, and Pump or PumpUntil waits let the jog and tracking moves run before each
 * assertion.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletToolBox;
using TwoAxesExample;
using Xunit;
using static CONEXPP.Tests.AppletHost;

namespace CONEXPP.Tests
{
    /// <summary>The toolbox's two-axes controls, as the example joins them.</summary>
    public class TwoAxesTests : IDisposable
    {
        readonly ExampleForm form = new ExampleForm();
        readonly TwoAxisStage stage;

        public TwoAxesTests()
        {
            form.Show();
            Pump(200);
            // The stage is read from the form's private field after the form is shown, so the test
            // sees the same axes the controls move.
            stage = Get<TwoAxisStage>(form, "m_stage");
        }

        public void Dispose()
        {
            form.Close();
            Pump(100);
        }

        /// <summary>Raises a mouse event on a control, as the mouse does.</summary>
        static void Mouse(Control control, string handler, MouseButtons button, int x, int y, int delta = 0)
        {
            // Control.OnMouseDown, OnMouseMove and the other handlers are protected, so reflection
            // reaches them. Invoking them on the panel calls its own overrides, which raises the
            // same events a real mouse would.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        void Show(string page)
        {
            Get<TabControl>(form, "tabControl").SelectedTab = Get<TabPage>(form, page);
            Pump(200);
        }

        [Fact]
        public void JoystickDragJogsTheDraggedAxisUntilReleased()
        {
            Show("tabPageMainX");
            Panel panel = Get<Panel>(Get<JoystickControl>(form, "m_joystick"), "panelPositionJoystick");
            int x = panel.Width / 2, y = panel.Height / 2;
            Mouse(panel, "OnMouseDown", MouseButtons.Left, x, y);
            Pump(200);
            // Dragging up by a third of the panel height from its centre should jog Y only, so X
            // has to stay within ±0.01 of zero.
            Mouse(panel, "OnMouseMove", MouseButtons.Left, x, y - panel.Height / 3);
            Assert.True(PumpUntil(() => stage.Y.Position > 0.5));
            Assert.InRange(stage.X.Position, -0.01, 0.01);

            Mouse(panel, "OnMouseUp", MouseButtons.Left, x, y - panel.Height / 3);
            Pump(200);
            // Y is read again after 300 more milliseconds. If it has not changed, the jog stopped
            // when the button was released.
            double stopped = stage.Y.Position;
            Pump(300);
            Assert.Equal(stopped, stage.Y.Position);
        }

        [Fact]
        public void JoystickMarksTheStagePosition()
        {
            Show("tabPageMainX");
            Panel panel = Get<Panel>(Get<JoystickControl>(form, "m_joystick"), "panelPositionJoystick");
            stage.X.MoveAbsolute(10);
            Assert.True(PumpUntil(() => stage.X.Position == 10));
            Pump(200);
            // X 10 of -25..25, Y at 0.
            using (var picture = new System.Drawing.Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(picture, panel.ClientRectangle);
                // X 10 on a -25..25 scale sits at (10 + 25) / 50 = 0.7 of the width, and Y 0 sits
                // at half the height, so the mark should be a black pixel there.
                Assert.Equal(System.Drawing.Color.Black.ToArgb(), picture.GetPixel((int)(panel.Width * 0.7), panel.Height / 2).ToArgb());
            }
        }

        [Fact]
        public void TrackingMovesBothAxesWhereTheMouseGoesWithinTheLimits()
        {
            Show("tabPageTracking");
            TrackingControl tracking = Get<TrackingControl>(form, "m_tracking");
            Panel panel = Get<Panel>(tracking, "panelPositionTracking");
            int x = panel.Width / 2, y = panel.Height / 2;
            Mouse(panel, "OnMouseDown", MouseButtons.Left, x, y);
            Pump(200);
            Mouse(panel, "OnMouseMove", MouseButtons.Left, x + panel.Width / 10, y - panel.Height / 10);
            Assert.True(PumpUntil(() => stage.X.Position > 4.5 && stage.Y.Position > 1.5));
            Pump(300);
            double x0 = stage.X.Position;
            Assert.InRange(x0, 4.5, 6);
            Assert.InRange(stage.Y.Position, 1.5, 2.5);

            // A target of 40 lies outside the -25..25 range. After the displacement call for axis
            // 0, X must stay at x0, so the target has to be refused.
            Get<double[]>(tracking, "m_currentTargetPosition")[0] = 40;
            typeof(TrackingControl).GetMethod("ExecuteTrackingPositionDisplacement", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracking, new object[] { 0 });
            Pump(300);
            Assert.Equal(x0, stage.X.Position);
            // Releasing the button ends tracking so that it does not keep running while the form
            // closes.
            Mouse(panel, "OnMouseUp", MouseButtons.Left, x, y);
        }

        [Fact]
        public void WheelZoomsTheShownRange()
        {
            Show("tabPageTracking");
            TrackingControl tracking = Get<TrackingControl>(form, "m_tracking");
            Panel panel = Get<Panel>(tracking, "panelPositionTracking");
            Label amplitude = Get<Label>(tracking, "labelAmplitudeY");
            string full = amplitude.Text;
            Mouse(panel, "OnMouseWheel", MouseButtons.None, 10, 10, 120);
            // One wheel notch up (delta 120) halves the shown Y amplitude, and one notch down must
            // bring back the exact original text.
            Assert.Equal(double.Parse(full) / 2, double.Parse(amplitude.Text));
            Mouse(panel, "OnMouseWheel", MouseButtons.None, 10, 10, -120);
            Assert.Equal(full, amplitude.Text);
        }

        [Fact]
        public void RightClickMemorizesOnceAfterTwoLoads()
        {
            Show("tabPageMainX");
            JoystickControl joystick = Get<JoystickControl>(form, "m_joystick");
            var configuration = (MouseConfiguration)typeof(ExampleForm).GetMethod("CreateMouseConfiguration", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            joystick.LoadMouseConfiguration(configuration);
            ListBox status = Get<ListBox>(form, "listBoxStatus");
            Mouse(Get<Panel>(joystick, "panelPositionJoystick"), "OnMouseClick", MouseButtons.Right, 5, 5);
            Pump(100);
            // The assertion demands exactly one status line, which catches a right-click action
            // that gets reported twice.
            Assert.Equal(new[] { "Position memorized (0.000 ; 0.000)" }, Lines(status));
        }

        [Fact]
        public void TrackingPageShownOrHidden()
        {
            TabControl tabs = Get<TabControl>(form, "tabControl");
            TabPage tracking = Get<TabPage>(form, "tabPageTracking");
            // With these flags the tracking tab is removed. The next call must put it back as the
            // fourth page, at index 3.
            form.UpdateTabVisible(true, true, false);
            Assert.DoesNotContain(tracking, tabs.TabPages.Cast<TabPage>());
            form.UpdateTabVisible(false, true, true);
            Assert.Same(tracking, tabs.TabPages[3]);
        }

        [Fact]
        public void VelocityParameterShowsWarnsAndResets()
        {
            Show("tabPageJog");
            ParameterControl velocity = Get<ParameterControl[]>(form, "m_velocity")[0];
            TextBox newValue = Get<TextBox>(velocity, "tbNewValue");
            Button set = Get<Button>(form, "m_setVelocity");
            newValue.Text = "8";
            set.PerformClick();
            Assert.Equal("8", velocity.CurrentValue);
            Assert.Equal(string.Empty, velocity.NewValue);
            // A valid value is shown as the current value, the input is cleared, and the value is
            // applied to the X axis.
            Assert.Equal(8, stage.X.Velocity);

            newValue.Text = "-1";
            set.PerformClick();
            // -1 is rejected and flagged in orange. ResetAll must then restore the value 5, clear
            // the input and restore the colour.
            Assert.Equal(System.Drawing.Color.Orange, newValue.BackColor);
            velocity.ResetAll();
            Assert.Equal("5", velocity.CurrentValue);
            Assert.Equal(string.Empty, velocity.NewValue);
            Assert.Equal(System.Drawing.SystemColors.Window, newValue.BackColor);
        }
    }
}
