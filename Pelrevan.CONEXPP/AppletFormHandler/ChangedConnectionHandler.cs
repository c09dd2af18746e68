/*
 * Callback signature carrying only the new connected or disconnected flag.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedConnectionHandler(bool bConnected);
}
