/*
 * Callback signature carrying a button's new text and its enabled flag.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangeButtonStateHandler(string text, bool enabled);
}
