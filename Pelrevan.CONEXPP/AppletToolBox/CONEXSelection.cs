/*
 * Dialog that lists the non-empty names it is given in a combo box and preselects the first one.
 * It exposes the chosen name, cut at its first colon, in m_strCOMPortName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    public partial class CONEXSelection : Form
    {
        public String[] m_strCOMPortNameArray;
        public String m_strCOMPortName;

        public CONEXSelection()
        {
            InitializeComponent();
        }

        public void initialise(String[] strArray, String strMessage)
        {
            m_strCOMPortNameArray = strArray;
            labelMessage.Text = strMessage;
            if (m_strCOMPortNameArray != null)
            {

                // The loop stops at the first null entry, so names after a null are never listed;
                // empty strings are skipped.
                for (int i = 0; (i < m_strCOMPortNameArray.GetLength(0)) && (m_strCOMPortNameArray[i] != null); i++)
                {
                    if ((m_strCOMPortNameArray[i] != null) &&
                        (m_strCOMPortNameArray[i].Length > 0))
                    {
                        comboBoxDevices.Items.Add(m_strCOMPortNameArray[i]);
                    }
                }
                if (comboBoxDevices.Items.Count > 0)
                {
                    // Setting the index raises SelectedIndexChanged, so m_strCOMPortName is filled
                    // even if the user never changes the choice.
                    comboBoxDevices.SelectedIndex = 0;
                }
            }
        }

        private void comboBoxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = comboBoxDevices.SelectedIndex;
            Object obj = comboBoxDevices.Items[index];
            m_strCOMPortName = obj.ToString();
            if (m_strCOMPortName.Length > 0)
            {
                // A colon after the first character cuts the name there, so "COM3:USB" becomes
                // "COM3". A colon at position 0 leaves the text whole.
                int IpPos = m_strCOMPortName.IndexOf(":");

                if (IpPos > 0)
                {
                    m_strCOMPortName = m_strCOMPortName.Remove(IpPos);
                }
            }
        }

    }
}
