/*
 * Callback signature carrying a single new state value with no axis number.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedStateLCHandler(int newState);
}
