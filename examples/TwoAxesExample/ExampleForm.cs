/*
 * Builds a two-axes demo window on AppletTwoAxesForm. One TwoAxisStage supplies both axes to the
 * joystick and tracking controls, which share one mouse configuration built in code. Parameter
 * rows on the jog tab edit each axis's Velocity. Position events from each axis update the form's
 * position text boxes, and memorize actions write both positions to the status list. The stage,
 * and with it its timer, is disposed with the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletToolBox;

namespace TwoAxesExample
{
    /// <summary>
    /// A two-axes applet's part: a joystick on Main X, each axis's velocity on Main Y, the tracking
    /// panel on Tracking, all on one two-axis stage, with the mouse actions configured in code.
    /// </summary>
    public class ExampleForm : AppletTwoAxesForm
    {
        /// <summary>
        /// The stage's timer moves both axes for as long as the form lives. Dispose releases it.
        /// </summary>
        private readonly TwoAxisStage m_stage = new TwoAxisStage();
        private readonly JoystickControl m_joystick = new JoystickControl();
        private readonly TrackingControl m_tracking = new TrackingControl();
        private readonly ParameterControl[] m_velocity = { new ParameterControl(), new ParameterControl() };
        private readonly Button m_setVelocity = new Button();

        public ExampleForm()
        {
            Text = "Two axes example";
            LogSource = "TwoAxesExample";
            // One configuration object is passed to both controls, so the joystick and tracking
            // panels react to the same mouse actions.
            MouseConfiguration mouse = CreateMouseConfiguration();

            m_joystick.Location = new Point(40, 20);
            m_joystick.FormInterface = this;
            m_joystick.initializeInterface(X, m_stage.X);
            m_joystick.initializeInterface(Y, m_stage.Y);
            m_joystick.SetParameters(false, false);
            m_joystick.LoadMouseConfiguration(mouse);
            // Both controls raise their memorize request to the same handler, so the status line
            // has one format whichever panel was used.
            m_joystick.MemorizeCurrentPosition += MemorizeCurrentPosition;
            tabPageMainX.Controls.Add(m_joystick);

            for (int axis = X; axis <= Y; axis++)
            {
                m_velocity[axis].Label = (axis == X ? "X" : "Y") + " velocity";
                m_velocity[axis].Command = "VA";
                // The default shows the stage's starting velocity, which StageAxis sets to 5 on
                // each axis.
                m_velocity[axis].DefaultValue = (axis == X ? m_stage.X : m_stage.Y).Velocity.ToString();
                // The rows are placed 30 px apart.
                m_velocity[axis].Location = new Point(20, 20 + 30 * axis);
                tabPageJog.Controls.Add(m_velocity[axis]);
            }
            m_setVelocity.Text = "Set";
            m_setVelocity.Location = new Point(200, 20);
            m_setVelocity.Click += SetVelocity_Click;
            tabPageJog.Controls.Add(m_setVelocity);

            m_tracking.Location = new Point(120, 5);
            m_tracking.FormInterface = this;
            m_tracking.initializeInterface(X, m_stage.X);
            m_tracking.initializeInterface(Y, m_stage.Y);
            m_tracking.SetParameters(1, 0.01, 0.01, 50, 20, 0.5, false, false);
            m_tracking.LoadMouseConfiguration(mouse);
            m_tracking.MemorizeCurrentPosition += MemorizeCurrentPosition;
            tabPageTracking.Controls.Add(m_tracking);
            // PositionChanged is raised on the stage's timer thread. Device_PositionChanged moves
            // the text update onto the UI thread itself.
            m_stage.X.PositionChanged += textBoxPositionX.Device_PositionChanged;
            m_stage.Y.PositionChanged += textBoxPositionY.Device_PositionChanged;

            UpdateTabVisible(true, true, true);
        }

        /// <summary>
        /// Left button down starts jogging or tracking and up stops it, the wheel changes the
        /// sensibility, a right click memorizes the position.
        /// </summary>
        private static MouseConfiguration CreateMouseConfiguration()
        {
            // SelectXaxis and SelectYaxis get empty parameters with neither Specified flag set.
            // Every other action gets both flags through Action.
            return new MouseConfiguration
            {
                EnterPositionJoystick = Action(MouseParametersMouseButton.Left, MouseParametersMouseEvent.Down),
                ExitPositionJoystick = Action(MouseParametersMouseButton.Left, MouseParametersMouseEvent.Up),
                EnterPositionTracking = Action(MouseParametersMouseButton.Left, MouseParametersMouseEvent.Down),
                ExitPositionTracking = Action(MouseParametersMouseButton.Left, MouseParametersMouseEvent.Up),
                SelectXaxis = new MouseParameters(),
                SelectYaxis = new MouseParameters(),
                IncreaseSensibility = Action(MouseParametersMouseButton.Middle, MouseParametersMouseEvent.Wheelup),
                DecreaseSensibility = Action(MouseParametersMouseButton.Middle, MouseParametersMouseEvent.Wheeldown),
                MemorizeCurrentPosition = Action(MouseParametersMouseButton.Right, MouseParametersMouseEvent.Click),
            };
        }

        private static MouseParameters Action(MouseParametersMouseButton button, MouseParametersMouseEvent mouseEvent)
        {
            // The Specified flags are set together with the values they accompany.
            return new MouseParameters { MouseButton = button, MouseButtonSpecified = true, MouseEvent = mouseEvent, MouseEventSpecified = true };
        }

        private void MemorizeCurrentPosition()
        {
            // Example: positions 1.25 and -3 produce "Position memorized (1.250 ; -3.000)".
            InsertTextInStatusListBox(String.Format("Position memorized ({0:F3} ; {1:F3})", m_stage.X.Position, m_stage.Y.Position));
        }

        /// <summary>A positive new velocity is applied; anything else is marked.</summary>
        private void SetVelocity_Click(object sender, EventArgs e)
        {
            for (int axis = X; axis <= Y; axis++)
            {
                double velocity;
                // An empty field leaves that axis unchanged and unmarked.
                if (m_velocity[axis].NewValue.Length == 0)
                    continue;
                // TryParse uses the current culture. Example: "8" sets Velocity to 8, shows it as
                // the current value and resets the field. "abc", "0" or "-2" call Warning instead.
                if (double.TryParse(m_velocity[axis].NewValue, out velocity) && velocity > 0)
                {
                    (axis == X ? m_stage.X : m_stage.Y).Velocity = velocity;
                    m_velocity[axis].CurrentValue = velocity.ToString();
                    m_velocity[axis].Reset();
                }
                else
                    m_velocity[axis].Warning();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the stage disposes its timer, which schedules no further ticks.
            if (disposing)
                m_stage.Dispose();
            base.Dispose(disposing);
        }
    }
}
