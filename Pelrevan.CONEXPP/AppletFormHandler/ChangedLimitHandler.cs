/*
 * Callback signature carrying an axis number and its new left and right run ends.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedLimitHandler(int axis, double newLeftEndOfRun, double newRightEndOfRun);
}
