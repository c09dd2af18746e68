/*
 * Jog device contract: read and set velocity and maximum velocity, move in a direction given as a
 * string, and stop; both velocity changes are raised as axis-plus-value events.
 */
using Pelrevan.CONEXPP.AppletFormHandler;

namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IJogDeviceInterface
    {
        double Velocity { get; }

        double GetVelocity();
        void SetVelocity(double velocity);
        double GetMaxVelocity();
        void SetMaxVelocity(double maxVelocity);
        void MoveDirection(string direction);
        void StopMotion();

        event ChangedDoubleHandler VelocityChanged;
        event ChangedDoubleHandler MaxVelocityChanged;

    }
}
