/*
 * Callback signature taking no arguments and returning nothing.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void VoidHandler();
}
