/*
 * Callback signature carrying an axis number and its array of TTL input flags.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedTTLInputsHandler(int axis, bool[] newTTLInputs);
}
