/*
 * Fills read-only parameter rows with the device's configuration values, taken from one
 * concatenated configuration string read from the device. initializeInterface must run first: it
 * stores the device used by the read methods, and it updates the precision format only when the
 * device is open and communication is OK. ReadConfigurationParameters resets the counter, fetches
 * the configuration list once and passes it to GetAllParameters, which walks the control tree
 * recursively. Any exception during the walk is logged through the form interface and ends the
 * read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CommandInterfaceConexPP;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletToolBox;


namespace Pelrevan.CONEXPP.Controls
{
    public partial class ParametersPP : UserControl
    {
        private IAppletBaseForm m_formInterface;
        public IAppletBaseForm FormInterface { set { this.m_formInterface = value; } }

        private DeviceInterface m_Device;
        /// <summary>
        /// Number format string. It becomes "F" plus the device's digit count when that count is
        /// not negative, e.g. 3 digits gives "F3".
        /// </summary>
        private string m_strPrecisionFormat = "F6";

        // Counts the parameters that have been read
        private int m_counterParameter = 0;

        public ParametersPP()
        {
            InitializeComponent();
        }

        // Called when move form is shown.
        // This method is used to initialize the user control of unit are the initial values of the controller are archived in the device server 
        public void initializeInterface(DeviceInterface dev, bool bCommOK)
        {
            // The device is stored before the checks, so a null device makes
            // ReadConfigurationParameters do nothing.
            this.m_Device = dev;

            // Check if device is opened
            if ((dev == null) || !(dev.IsOpened) || !(bCommOK))
            {
                return;
            }

            // Read back number of digits for precision
            if (m_Device.NbDigits >= 0)
                m_strPrecisionFormat = "F" + m_Device.NbDigits.ToString();
        }

        // Main method to read device's configuration parameters.
        // Calls private methode GetAllParameters
        public void ReadConfigurationParameters(Control parent)
        {
            try
            {
                if (m_Device != null)
                {
                    // Restarted on each read so the count covers only this pass.
                    m_counterParameter = 0;

                    // Read all parameters.
                    List<string> configParam = m_Device.GetConfigurationParameters();

                    GetAllParameters(parent, configParam);
                }
            }
            catch (Exception e)
            {
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in ReadConfigurationParameters. Message = " + e.Message);
            }
        }

        private void GetAllParameters(Control parent, List<string> listCurrentConfig)
        {
            if (m_Device != null)
            {
                // Rows inside nested containers are reached through the recursive call for any
                // child that has controls of its own.
                foreach (Control c in parent.Controls)
                {
                    if (c is ParameterReadOnlyControl)
                    {
                        int index = 0;
                        // Only the first list entry is searched. An empty list throws here, and
                        // the exception is logged by the caller's handler.
                        string Parameters = listCurrentConfig[0];

                        ParameterReadOnlyControl control = c as ParameterReadOnlyControl;

                        // Search for parameter by parsing the concatenated string listCurrentConfig[0]
                        string command = m_Device.Axis.ToString() + control.Command;
                        // The key is the axis followed by the row's command, e.g. axis 1 and "VA"
                        // give "1VA". IndexOf finds its first occurrence in the string.
                        if (command.Length > 0)
                        {
                            index = Parameters.IndexOf(command);
                            if (index != -1)
                            {
                                // Takes all text after the key. An empty tail means the key ended
                                // the string, so the value is marked unknown.
                                string currentValue = Parameters.Substring(index + (command.Length));
                                if (currentValue.Length > 0)
                                {
                                    double parameter = 0.0;

                                    // The value ends at the first newline. The newline stays in
                                    // the substring, and NumberStyles.Any lets the parse skip it
                                    // as trailing white space. With no newline the value stays
                                    // 0.0, so a final "25.5" would show "0".
                                    index = currentValue.IndexOf('\n');
                                    if (index != -1)
                                    {
                                        currentValue = currentValue.Substring(0, (index + 1));
                                        parameter = double.Parse(currentValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                    }

                                    // ToString uses the current culture, so the decimal separator
                                    // shown may differ from the invariant one used for parsing.
                                    control.CurrentValue = parameter.ToString();
                                }
                                else
                                    control.CurrentValueUnknown();
                            }
                            else
                                control.CurrentValueUnknown();

                            // Counts found and unknown rows alike. DoEvents after each row lets
                            // the window keep handling messages during the walk.
                            m_counterParameter++;

                            // Let the user interface process pending messages
                            Application.DoEvents();
                        }
                    }
                    else if (c.Controls.Count > 0)
                        GetAllParameters(c, listCurrentConfig);
                }
            }
        }
    }
}
