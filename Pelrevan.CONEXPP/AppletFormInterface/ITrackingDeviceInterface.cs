/*
 * Moveable device contract for tracking: a write-only axis, switching tracking mode on and off, a
 * disabled query, an error query, and run ends read by method or property, with position, limit
 * and controller state change events.
 */
using Pelrevan.CONEXPP.AppletFormHandler;

namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface ITrackingDeviceInterface : IMoveableDeviceInterface
    {
        int Axis { set; }
        event ChangedPositionHandler PositionChanged;
        event ChangedLimitHandler LimitChanged;
        event ChangedStateHandler ControllerStateChanged;

        string ExecuteGetErrorCommand();
        void ActivateTrackingMode();
        void DesactivateTrackingMode();

        double GetLeftEndOfRun();
        double GetRightEndOfRun();
        double LeftEndOfRun { get; }
        double RightEndOfRun { get; }

        bool IsDisabled();
    }
}
