using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// A text box showing the device position; it takes position events from any thread.
    /// </summary>
    public class PositionTextBox : TextBox
    {
        public void Device_PositionChanged(int axis, double newPosition, string strFormat)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(() => Text = newPosition.ToString(strFormat)));
            }
            else
                Text = newPosition.ToString(strFormat);
        }
    }
}
