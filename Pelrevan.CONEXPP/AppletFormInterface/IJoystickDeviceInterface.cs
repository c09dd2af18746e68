/*
 * Moveable device contract for joystick use: a write-only axis, jogging by a value and stopping,
 * an error query, and left and right run ends read by method or property, with position and limit
 * change events.
 */
using Pelrevan.CONEXPP.AppletFormHandler;

namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IJoystickDeviceInterface : IMoveableDeviceInterface
    {
        int Axis { set; }
        event ChangedPositionHandler PositionChanged;
        event ChangedLimitHandler LimitChanged;

        string ExecuteGetErrorCommand();
        void MoveJogging(double jogValue);
        void StopMotion();

        double GetLeftEndOfRun();
        double GetRightEndOfRun();
        double LeftEndOfRun { get; }
        double RightEndOfRun { get; }
    }
}
