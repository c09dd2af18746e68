/*
 * Callback signature carrying an axis number and its new acceleration value.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedAccelerationHandler(int axis, double newAcceleration);
}
