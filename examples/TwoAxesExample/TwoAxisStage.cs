// Example-local stand-in for a two-axis stage (a device): two axes that move over time at their velocity
// within their end-of-run limits, by absolute or relative moves, by jogging, or in tracking mode, and that
// report position, limit and state changes. Each axis stops on its own, as each has its own controller.
using System;
using System.Threading;
using Pelrevan.CONEXPP.AppletFormHandler;
using Pelrevan.CONEXPP.AppletFormInterface;

namespace TwoAxesExample
{
    /// <summary>
    /// Owns both axes and one System.Threading timer, which advances each axis by 0.05 s of motion
    /// every 50 ms. Dispose stops the ticks.
    /// </summary>
    public class TwoAxisStage : IDisposable
    {
        private const int TICK = 50;
        private readonly Timer m_timer;

        public StageAxis X { get; private set; }
        public StageAxis Y { get; private set; }

        public TwoAxisStage()
        {
            // The limits are -25 to 25 on X and -10 to 10 on Y.
            X = new StageAxis(-25, 25);
            Y = new StageAxis(-10, 10);
            // The callback runs on a thread-pool thread, so Advance and the PositionChanged events
            // it raises run off the UI thread. The first tick comes after 50 ms.
            m_timer = new Timer(state => { X.Advance(TICK / 1000.0); Y.Advance(TICK / 1000.0); }, null, TICK, TICK);
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }

    /// <summary>
    /// Each absolute or relative move sets a target, jogging sets a signed percentage, and Advance
    /// moves the position toward them. m_lock guards the motion fields between callers and the
    /// timer thread, while the tracking flag and event raising stay outside it.
    /// </summary>
    public class StageAxis : IJoystickDeviceInterface, ITrackingDeviceInterface
    {
        private const int STATE_READY = 0x32;
        private const int STATE_MOVING = 0x28;
        private const int STATE_TRACKING = 0x46;
        private readonly object m_lock = new object();
        /// <summary>
        /// This is 0 until Axis is set. Every event passes it as the axis number.
        /// </summary>
        private int m_axis;
        /// <summary>
        /// m_jog is a percentage from -100 to 100. When it is non-zero, Advance uses it ahead of
        /// any target move.
        /// </summary>
        private double m_position, m_target, m_jog;
        private bool m_moving, m_tracking;

        public StageAxis(double left, double right)
        {
            LeftEndOfRun = left;
            RightEndOfRun = right;
            // Velocity is in units per second: at 5, one 0.05 s tick moves 0.25.
            Velocity = 5;
        }

        public int Axis { set { m_axis = value; } }
        public double Position { get { return m_position; } }
        public double Velocity { get; set; }
        public double LeftEndOfRun { get; private set; }
        public double RightEndOfRun { get; private set; }

        public event ChangedPositionHandler PositionChanged;
        public event ChangedLimitHandler LimitChanged;
        public event ChangedStateHandler ControllerStateChanged;

        public double GetLeftEndOfRun() { return LeftEndOfRun; }
        public double GetRightEndOfRun() { return RightEndOfRun; }
        public string ExecuteGetErrorCommand() { return "@"; }
        public bool IsDisabled() { return false; }

        /// <summary>A target beyond a limit stops at that limit.</summary>
        public void MoveAbsolute(double targetPosition)
        {
            lock (m_lock)
            {
                // Example on X: a target of 30 is clamped to 25.
                m_target = Math.Max(LeftEndOfRun, Math.Min(RightEndOfRun, targetPosition));
                m_jog = 0;
                m_moving = true;
            }
        }

        public void MoveRelative(double step)
        {
            // The step is added to the current target, not the position, so steps given while
            // moving add up. At target 2, a step of +1 gives 3.
            MoveAbsolute(m_target + step);
        }

        /// <summary>Moves at jogValue % of the velocity (-100 to 100) until stopped or at a limit.</summary>
        public void MoveJogging(double jogValue)
        {
            lock (m_lock)
            {
                // Clearing m_moving cancels a pending absolute move. A jog value of 150 is clamped
                // to 100, and 0 halts jogging.
                m_jog = Math.Max(-100, Math.Min(100, jogValue));
                m_moving = false;
            }
        }

        public void StopMotion()
        {
            lock (m_lock)
            {
                m_jog = 0;
                m_moving = false;
                // The target is set to where the axis stopped, so a following relative move starts
                // from there.
                m_target = m_position;
            }
            // The state event is raised after the lock is released, so handlers run without
            // holding it.
            RaiseState();
        }

        public void ActivateTrackingMode()
        {
            // The tracking flag does not change motion in Advance. It only makes RaiseState report
            // the tracking code.
            m_tracking = true;
            RaiseState();
        }

        public void DesactivateTrackingMode()
        {
            m_tracking = false;
            RaiseState();
        }

        internal void Advance(double seconds)
        {
            // The position is kept from before the step so that PositionChanged is raised only
            // when the position actually changes.
            double before = m_position;
            lock (m_lock)
            {
                double travel = Velocity * seconds;
                if (m_jog != 0)
                    m_position = Math.Max(LeftEndOfRun, Math.Min(RightEndOfRun, m_position + travel * m_jog / 100));
                else if (m_moving)
                {
                    // Example: from position 0, a target of 0.2 is within the 0.25 travel, so the
                    // axis lands on it and m_moving becomes false. A target of 1 advances it by
                    // 0.25 instead.
                    m_position = Math.Abs(m_target - m_position) <= travel ? m_target : m_position + Math.Sign(m_target - m_position) * travel;
                    m_moving = m_position != m_target;
                }
                // While jogging or idle, the target follows the position, so a relative move after
                // jogging starts from the current place.
                if (!m_moving)
                    m_target = m_position;
            }
            // The event is raised outside the lock, on the timer thread, with the "F3" format.
            if (m_position != before && PositionChanged != null)
                PositionChanged(m_axis, m_position, "F3");
        }

        private void RaiseState()
        {
            if (ControllerStateChanged != null)
                ControllerStateChanged(m_axis, string.Empty, m_tracking ? STATE_TRACKING : m_moving ? STATE_MOVING : STATE_READY);
        }
    }
}
