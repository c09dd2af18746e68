using System;
using System.Windows.Forms;

using Pelrevan.CONEXPP.AppletFormInterface;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// Control for management of axis combo box
    /// </summary>
    /// <remarks>
    /// <para>Property modifications</para>
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// We do not use any of the original combo box properties, instead we are using the following:
    /// </description>
    /// <list type="number">
    /// <item>
    /// <description>Device.</description>
    /// </item>
    /// <item>
    /// <description>SelectedAxisAddress.</description>
    /// </item>
    /// <item>
    /// <description>SelectedAxisDescription.</description>
    /// </item>
    /// </list>
    /// </item>
    /// </list>
    /// <para>Event management</para>
    /// <list type="bullet">
    /// <item><description>Create a SelectedAxisChanged event.</description></item>
    /// </list>
    /// </remarks>
    public class AxisComboBox : System.Windows.Forms.ComboBox
    {

        /// <summary>
        /// 31 is the maximum number of axis by controller
        /// </summary>
        private const int NB_MAX_AXES = 31;

        /// <summary>
        /// Is in initialization
        /// </summary>
        private bool m_bInitialization = false;

        /// <summary>
        /// device
        /// </summary>
        private IAxisDeviceInterface m_device;

        /// <summary>
        /// current  index
        /// </summary>
        private int m_currentIndex = -1;

        /// <summary>
        /// Event axis changed
        /// </summary>
        private event EventHandler m_selectedAxisChanged;

        #region Properties

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public IAxisDeviceInterface Device
        {
            get { return m_device; }
            set { m_device = value; }
        }

        /// <summary>
        /// Event occurs when Selected axis is changed
        /// </summary>
        public event System.EventHandler SelectedAxisChanged
        {
            add
            {
                m_selectedAxisChanged += value;
            }
            remove
            {
                m_selectedAxisChanged -= value;
            }
        }

        /// <summary>
        /// Gets or sets the selected axis address
        /// </summary>
        public int SelectedAxisAddress
        {
            get
            {
                int address = 0;

                // The bounds check covers the index left stale by Reseted or a delete. In that
                // case the getter returns 0 or an empty string.
                if ((m_currentIndex >= 0) && (m_currentIndex < this.Items.Count))
                {
                    string strDescription = this.GetItemText(this.Items[m_currentIndex]);
                    address = GetAddress(strDescription);
                }

                return address;
            }
            set
            {
                int currentIndex = SearchAddress(value);
                // An unknown address (-1) leaves the current index unchanged. Only the tracked
                // index moves; the combo's SelectedIndex is not changed.
                if ((currentIndex >= 0) && (currentIndex < NB_MAX_AXES))
                {
                    m_currentIndex = currentIndex;
                }
            }
        }

        /// <summary>
        /// Gets the description of the selected axis.
        /// </summary>
        /// <value>The description of the selected axis.</value>
        public string SelectedAxisDescription
        {
            get
            {
                string strDescription = string.Empty;

                if ((m_currentIndex >= 0) && (m_currentIndex < this.Items.Count))
                {
                    strDescription = this.GetItemText(this.Items[m_currentIndex]);
                }

                return strDescription;
            }
        }

        /// <summary>
        /// Gets or sets the list of axes description .
        /// </summary>
        public string SelectedAxesString
        {
            get
            {
                string strSelectedAxesString = string.Empty;

                int nbItems = Items.Count;
                if (nbItems > 0)
                {
                    // The extra empty slot makes Join end with ';'. For example, "1: A" and "2: B"
                    // give "1: A;2: B;". The setter skips empty parts, so the string round-trips.
                    string[] strSelectedAxes = new string[nbItems + 1];
                    string strDesc = string.Empty;

                    for (int index = 0; index < nbItems; index++)
                    {
                        strDesc = Items[index].ToString();

                        if (!string.IsNullOrEmpty(strDesc))
                        {
                            strSelectedAxes[index] = strDesc;
                        }
                        else
                        {
                            strSelectedAxes[index] = string.Empty;
                        }
                    }

                    strSelectedAxesString = string.Join(";", strSelectedAxes);
                }

                return strSelectedAxesString;
            }
            set
            {
                Reseted();

                string[] strSelectedAxes = value.Split(';');

                // Up to NB_MAX_AXES parts and the getter's trailing empty one are taken; a longer
                // list inserts nothing, which leaves the box empty after the reset above.
                if ((strSelectedAxes.Length != 0) && (strSelectedAxes.Length <= NB_MAX_AXES + 1))
                {
                    for (int item = 0; item < strSelectedAxes.Length; item++)
                    {
                        if (!string.IsNullOrEmpty(strSelectedAxes[item]))
                        {
                            Insert(Items.Count, strSelectedAxes[item]);
                        }
                    }
                }

                if (Items.Count > 0)
                {
                    m_currentIndex = 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// Initialise the interface
        /// </summary>
        /// <param name="dev">the device</param>
        public void initializeInterface(IAxisDeviceInterface dev)
        {
            if (dev != null)
            {
                // The flag stops OnSelectedIndexChanged from raising SelectedIndexChanged or
                // SelectedAxisChanged while the list is rebuilt and index 0 is selected.
                m_bInitialization = true;

                Reseted();
                m_device = dev;

                int address = m_device.GetControllerAddress();
                // if default value "0", change it to "1"
                if ((address < 1) || (address > NB_MAX_AXES))
                {
                    address = 1;
                }
                FillItem(address);

                if (this.Items.Count > 0)
                {
                    this.SelectedIndex = 0;
                }

                m_bInitialization = false;
            }
        }

        /// <summary>
        /// Fire the event if the selection is changed
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // This also keeps m_currentIndex as AddItem left it during initialisation.
            if (!m_bInitialization)
            {
                base.OnSelectedIndexChanged(e);

                m_currentIndex = this.SelectedIndex;

                // raise the event
                if (m_selectedAxisChanged != null)
                {
                    m_selectedAxisChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Gets the adress from the description
        /// </summary>
        /// <param name="strDescription">Description of the address</param>
        /// <returns>Return the address</returns>
        public int GetAddress(string strDescription)
        {
            int address = 0;

            if (strDescription.Length > 0)
            {
                int index = strDescription.IndexOf(':');
                if (index > 0)
                {
                    // get address [1, 31] : "address : controller name : axis name"
                    string strAddress = strDescription.Substring(0, index);

                    if (strAddress.Length > 0)
                    {
                        // For "12: C X" the prefix is "12", which gives 12. It returns 0 with no
                        // colon or a leading colon, and Convert.ToInt32 throws on a non-numeric
                        // prefix.
                        address = Convert.ToInt32(strAddress);
                    }
                }
            }

            return address;
        }

        /// <summary>
        /// Gets the name ot the axis
        /// </summary>
        /// <param name="strDescription">description of the axis</param>
        /// <returns>Name of the axis</returns>
        public string GetAxisDescription(string strDescription)
        {
            string strAxisDescription = string.Empty;

            if (strDescription.Length > 0)
            {
                int index = strDescription.IndexOf(':');

                if (index > 0)
                {
                    // The result keeps the space after the colon: "12: C X" gives " C X".
                    index++; // jump the ":"
                    if (strDescription.Length > index)
                    {
                        int strLength = strDescription.Length - index;
                        strAxisDescription = strDescription.Substring(index, strLength);
                    }
                }
            }

            return strAxisDescription;
        }

        /// <summary>
        /// Reset data combo box
        /// </summary>
        public void Reset()
        {
            Reseted();
        }

        /// <summary>
        /// Fill combo box list
        /// </summary>
        /// <param name="address">Value of the address</param>
        public void FillItem(int address)
        {
            try
            {
                if (m_device != null)
                {
                    string strDescription = string.Empty;
                    string strControllerName = string.Empty;
                    string strAxisname = string.Empty;
                    string strMeasurementUnit = string.Empty;
                    // get informations : address, controller name, axis name, unit
                    if (m_device.GetAxisInformations(address, out strControllerName,
                                                            out strAxisname,
                                                            out strMeasurementUnit) == 0)
                    {
                        // The address is left out here because AddItem adds the "address: "
                        // prefix.
                        strDescription = string.Format("{0} {1}", strControllerName, strAxisname);
                        AddItem(address, strDescription);
                    }
                }              
            }
            catch (Exception ex)
            {
                MessageBox.Show("FillItem: " + ex.Message);
            }
        }

        /// <summary>
        /// Modifies informations of the current axis
        /// </summary>
        /// <param name="address">Value of the address</param>
        public void ReplaceItem(int address)
        {
            if (m_device != null)
            {
                string strDescription = string.Empty;
                string strControllerName = string.Empty;
                string strAxisname = string.Empty;
                string strMeasurementUnit = string.Empty;
                // get informations : address, controller name, axis name, unit
                if (m_device.GetAxisInformations(address, out strControllerName,
                                                            out strAxisname,
                                                            out strMeasurementUnit) == 0)
                {
                    // search address corresponding
                    int currentIndex = SearchAddress(address);
                    // This uses the same "address: controller axis" format as AddItem, so
                    // SearchAddress and GetAddress still work on the new text.
                    strDescription = string.Format("{0}: {1} {2}",
                                                    address,
                                                    strControllerName,
                                                    strAxisname);
                    Replace(currentIndex, strDescription);
                    m_currentIndex = currentIndex;
                    // Outside initialisation, setting SelectedIndex goes through
                    // OnSelectedIndexChanged and can raise SelectedAxisChanged.
                    this.SelectedIndex = currentIndex;
                }
            }
        }

        /// <summary>
        /// Insert axis information in combo box.
        /// </summary>
        /// <param name="address">axis adress</param>
        /// <param name="strDescription">information</param>
        public void AddItem(int address, string strDescription)
        {
            try
            {
                if (SearchAddress(address) == -1)
                {
                    int currentIndex = Items.Count;
                    if (strDescription.IndexOf(':') == -1)
                    {
                        // The address is prefixed when the text has no colon. For example, address
                        // 2 with "C X" becomes "2: C X". Text that already contains a colon is
                        // stored unchanged and is only found by SearchAddress if it starts with
                        // "address:".
                        Insert(currentIndex, string.Format("{0}: {1}", address, strDescription));
                    }
                    else
                    {
                        Insert(currentIndex, string.Format("{0}", strDescription));
                    }
                    m_currentIndex = currentIndex;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("AddItem: " + ex.Message);
            }
        }

        /// <summary>
        /// Delete axis information at this index.
        /// </summary>
        /// <param name="index">index of the item in the combo box.</param>
        public void DeleteItem(int index)
        {
            int nbItem = Items.Count;
            if ((nbItem > 0) && ((index >= 0) && (index < nbItem)))
            {
                this.ResetText();
                Delete(index);
                // The tracked index goes back to 0 whichever item was removed. The getters return
                // defaults if the list is now empty.
                m_currentIndex = 0;
            }
        }

        /// <summary>
        /// Delete axis information at this axis address
        /// </summary>
        /// <param name="address">axis controller address</param>
        public void DeleteAxisNumber(int address)
        {
            int nbItem = Items.Count;
            if ((nbItem > 0) && ((address >= 1) && (address <= NB_MAX_AXES)))
            {
                int currentIndex = SearchAddress(address);

                if (currentIndex != -1)
                {
                    this.ResetText();
                    Delete(currentIndex);
                    m_currentIndex = 0;
                }
            }
        }

        /// <summary>
        /// Used to keep one unique combo box per device.
        /// </summary>
        /// <param name="axisComboBoxToCopy">A reference on a combo box containing the data to copy.</param>
        public void Copy(AxisComboBox axisComboBoxToCopy)
        {
            Reseted();
            Device = axisComboBoxToCopy.Device;
            int nbItems = axisComboBoxToCopy.Items.Count;
            for (int item = 0; item < nbItems; item++)
            {
                // The same item objects and device are shared with the source box. Only
                // m_currentIndex is copied; SelectedIndex is not set.
                Items.Add(axisComboBoxToCopy.Items[item]);
            }
            m_currentIndex = axisComboBoxToCopy.m_currentIndex;
        }
        
        /// <summary>
        /// Search axis information with axis adress.
        /// </summary>
        /// <param name="address">axis address.</param>
        /// <returns>Index of address in the combo box</returns>
        public int SearchAddress(int address)
        {
            int index = -1;
            try
            {
                if (Items.Count > 0)
                {
                    // FindString matches item text by prefix, so the colon keeps address 3 from
                    // matching "13: ...". The result is -1 when nothing matches.
                    string strSearch = string.Format("{0}:", address);
                    index = FindString(strSearch);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("SearchAddress: " + ex.Message);
            }

            return index;
        }

        #region Private methods

        /// <summary>
        /// Insert axis information at the position index.
        /// </summary>
        /// <param name="index">position in the combo box.</param>
        /// <param name="desc">axis information.</param>
        private void Insert(int index, string desc)
        {
            try
            {
                Items.Insert(index, desc);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Insert: " + ex.Message);
            }
        }

        /// <summary>
        /// Replace a description item
        /// </summary>
        /// <param name="index">the index whose item must be replaced</param>
        /// <param name="desc">the new description</param>
        private void Replace(int index, string desc)
        {
            try
            {
                if (Items.Count > 0)
                {
                    Items.RemoveAt(index);
                    Items.Insert(index, desc);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Replace: " + ex.Message);
            }
        }

        /// <summary>
        /// Delete axis information at the position index.
        /// </summary>
        /// <param name="index">The index.</param>
        private void Delete(int index)
        {
            try
            {
                if (Items.Count > 0)
                {
                    Items.RemoveAt(index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Delete: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset
        /// </summary>
        private void Reseted()
        {
            // Only the items are cleared. m_currentIndex is kept and guarded by the bounds checks
            // in the getters.
            Items.Clear();
        }

        #endregion
    }
}
