using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletToolBox.Controls;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// The incremental motion group: three step rows (#1 to #3), each moving the device by +step or
    /// -step, side by side in one group box.
    /// </summary>
    public class IncrementalMotionGroupControl : UserControl
    {
        private const int NB_ROWS = 3;
        private readonly GroupBox groupBoxIMotion = new GroupBox();
        private readonly IncrementalMotionControl[] m_rows = new IncrementalMotionControl[NB_ROWS];
        private IMoveableDeviceInterface m_device;

        public IncrementalMotionGroupControl()
        {
            groupBoxIMotion.Text = "Incremental Motion / PR";
            groupBoxIMotion.Dock = DockStyle.Fill;
            for (int i = 0; i < NB_ROWS; i++)
            {
                m_rows[i] = new IncrementalMotionControl();
                m_rows[i].Number = (i + 1).ToString();
                m_rows[i].Location = new System.Drawing.Point(4 + i * 173, 20);
                groupBoxIMotion.Controls.Add(m_rows[i]);
            }
            Controls.Add(groupBoxIMotion);
        }

        /// <summary>
        /// Every row moves the same device.
        /// </summary>
        public IMoveableDeviceInterface Device
        {
            get { return m_device; }
            set
            {
                m_device = value;
                foreach (IncrementalMotionControl row in m_rows)
                    row.Device = value;
            }
        }

        public void SetDefaultValues()
        {
            foreach (IncrementalMotionControl row in m_rows)
                row.SetDefaultValues();
        }

        /// <summary>
        /// May be called from the polling thread; the change is made on the control's thread.
        /// </summary>
        public void SetEnabled(bool value)
        {
            if (groupBoxIMotion.InvokeRequired)
                Invoke(new MethodInvoker(() => groupBoxIMotion.Enabled = value));
            else
                groupBoxIMotion.Enabled = value;
        }
    }
}
