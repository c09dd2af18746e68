/*
 * Callback signature carrying an axis number and its new velocity value.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedVelocityHandler(int axis, double newVelocity);
}
