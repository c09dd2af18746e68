/*
 * Callback signature with no arguments, a bare notification that carries no data.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangedAxisInformation();
}
