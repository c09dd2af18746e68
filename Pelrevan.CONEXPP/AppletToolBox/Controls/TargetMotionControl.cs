/*
 * Lets the user send a device to a typed absolute position, labelled "#N" by the Number property.
 * Key presses are filtered to numeric input. Non-blank text enables the "Go to" button, and every
 * text change is forwarded as TargetChanged. A click converts Target in the current culture and
 * calls Device.MoveAbsolute, then raises CommandSent. Any exception from the conversion or the
 * move is swallowed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Pelrevan.CONEXPP.AppletFormInterface;

namespace Pelrevan.CONEXPP.AppletToolBox.Controls
{
    public partial class TargetMotionControl : UserControl
    {
        [DefaultValue("1")]
        public string Number
        {
            get
            {
                // Strips the '#' the setter adds, so "#3" reads back as "3".
                return labelTarget1.Text.Substring(1);
            }
            set
            {
                labelTarget1.Text = "#" + value;
            }
        }
        
        public IMoveableDeviceInterface Device { get; set; }
        /// <summary>
        /// Raw, unparsed text; listeners of TargetChanged read the new value here.
        /// </summary>
        public string Target { get { return textBoxTMotion1.Text; } }
        public event EventHandler TargetChanged;
        /// <summary>
        /// Raised only after MoveAbsolute returns without throwing, with the button as sender.
        /// </summary>
        public event EventHandler CommandSent;

        public TargetMotionControl()
        {
            InitializeComponent();
        }

        public void SetDefaultValues()
        {
            // Clearing non-empty text raises TextChanged, which disables the button and raises
            // TargetChanged.
            textBoxTMotion1.Text = string.Empty;
        }

        /// <summary>
        /// Same filter as the step box: digits, control keys and '-' pass, plus one culture decimal
        /// separator when allowDecimal is set.
        /// </summary>
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                String Separators = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                if ((!Char.IsControl(e.KeyChar)) && (!Char.IsDigit(e.KeyChar)))
                {
                    if ((e.KeyChar.ToString() != Separators)&&(e.KeyChar!='-'))
                    {
                        e.Handled = true;
                    }
                }

                if (e.KeyChar.ToString() == Separators && (sender as TextBox).Text.IndexOf(Separators) > -1)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                if ((!Char.IsControl(e.KeyChar)) && (!Char.IsDigit(e.KeyChar)) && (e.KeyChar!='-'))
                    e.Handled = true;
            }
        }

        private void textBoxTMotion1_TextChanged(object sender, EventArgs e)
        {
            if (textBoxTMotion1.Text.Trim() == string.Empty)
            {
                buttonTIncrement.Enabled = false;
            }
            else
            {
                buttonTIncrement.Enabled = true;
            }
            // Raised after the button state is updated, including when the text became blank; the
            // sender is the text box.
            if (TargetChanged != null)
                TargetChanged(sender, e);
        }

        private void textBoxTMotion1_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void buttonTIncrement_Click(object sender, EventArgs e)
        {
            try
            {
                if (Device!=null)
                {
                    Device.MoveAbsolute(Convert.ToDouble(Target, CultureInfo.CurrentCulture.NumberFormat));
                    if(CommandSent!=null)
                        CommandSent(sender, e);
                }
            }
            catch
            {}
        }
    }
}
