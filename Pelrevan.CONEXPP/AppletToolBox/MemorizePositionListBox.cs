using System;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// Lists the memorized positions of a MemorizedPositionManager, newest first. The user picks
    /// one and goes to it, renames it to the text typed in the box, or removes it.
    /// </summary>
    public class MemorizePositionListBox : UserControl
    {
        private readonly ComboBox m_list = new ComboBox();
        private readonly Button m_buttonGoto = new Button();
        private readonly Button m_buttonRename = new Button();
        private readonly Button m_buttonRemove = new Button();
        private MemorizedPositionManager m_manager;
        private int m_lastSelectedIndex = -1;

        public MemorizePositionListBox()
        {
            m_buttonGoto.Text = "Go to";
            m_buttonRename.Text = "Rename";
            m_buttonRemove.Text = "Remove";
            foreach (Button button in new[] { m_buttonRemove, m_buttonRename, m_buttonGoto })
            {
                button.Dock = DockStyle.Right;
                button.Width = 64;
                Controls.Add(button);
            }
            m_list.Dock = DockStyle.Fill;
            Controls.Add(m_list);
            m_list.BringToFront();
            m_buttonGoto.Click += (sender, e) => { if (SelectedIndex >= 0) m_manager.Goto(SelectedIndex); };
            m_buttonRename.Click += (sender, e) => Rename();
            m_buttonRemove.Click += (sender, e) => { if (SelectedIndex >= 0) m_manager.Remove(SelectedIndex); };
            m_list.SelectedIndexChanged += (sender, e) => { if (m_list.SelectedIndex >= 0) m_lastSelectedIndex = m_list.SelectedIndex; };
            Height = 24;
        }

        /// <summary>
        /// The manager whose changes the list follows. Setting it does not fill the list.
        /// </summary>
        public MemorizedPositionManager MemorizedPositionManager
        {
            get { return m_manager; }
            set
            {
                if (m_manager != null)
                {
                    m_manager.Inserted -= Insert;
                    m_manager.Deleted -= Deleted;
                    m_manager.Renamed -= Renamed;
                    m_manager.Reseted -= Reseted;
                }
                m_manager = value;
                if (m_manager != null)
                {
                    m_manager.Inserted += Insert;
                    m_manager.Deleted += Deleted;
                    m_manager.Renamed += Renamed;
                    m_manager.Reseted += Reseted;
                }
            }
        }

        public int SelectedIndex
        {
            get { return m_list.SelectedIndex; }
            set { m_list.SelectedIndex = value; }
        }

        public void Reseted()
        {
            m_list.Items.Clear();
            m_list.Text = string.Empty;
        }

        public void Insert(int index, MemorizedPositionManager.MemorizePosition position)
        {
            m_list.Items.Insert(index, position);
            m_list.SelectedIndex = index;
        }

        private void Deleted(int index)
        {
            m_list.Items.RemoveAt(index);
            if (m_list.Items.Count == 0)
                m_list.Text = string.Empty;
        }

        private void Renamed(int index, string name)
        {
            // The item is put back so the list shows its new name.
            object item = m_list.Items[index];
            m_list.Items[index] = item;
        }

        /// <summary>
        /// Gives the selected position the text typed in the box as its name. Typing clears the
        /// box's selection, so the position chosen last is renamed.
        /// </summary>
        private void Rename()
        {
            string name = m_list.Text.Trim();
            if (m_lastSelectedIndex >= 0 && m_lastSelectedIndex < m_list.Items.Count && name.Length > 0)
                m_manager.Rename(m_lastSelectedIndex, name);
        }
    }
}
