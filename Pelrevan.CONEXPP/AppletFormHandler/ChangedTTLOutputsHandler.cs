/*
 * Callback signature carrying an axis number and its array of TTL output flags.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedTTLOutputsHandler(int axis, bool[] newTTLOutputs);
}
