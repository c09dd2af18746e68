/*
 * Callback signature carrying an axis number, an error text and a new state.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedStateHandler(int axis, string newError, int newState);
}
