using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// A button whose caption and enabled state follow the controller state.
    /// </summary>
    public class StateButton : Button
    {
    }
}
