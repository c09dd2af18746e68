/*
 * Callback signature carrying an axis number, its new position and a format string.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedPositionHandler(int axis, double newPosition, string strFormat);
}
