/*
 * Callback signature carrying an axis number and its new analog input value.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedAnalogInputHandler(int axis, double newAnalogInput);
}
