/*
 * Callback signature carrying an axis number, its new state and its in-motion value.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedAxisStateHandler(int axis, int newAxisState, int newAxisInMotion);
}
