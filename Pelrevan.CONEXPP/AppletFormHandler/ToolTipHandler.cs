/*
 * Callback signature carrying only the text of a tool tip.
 */
namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ToolTipHandler(string text);
}
