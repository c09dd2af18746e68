/*
 * Callback signature pairing an axis number with one new double value.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedDoubleHandler(int axis, double newValue);
}
