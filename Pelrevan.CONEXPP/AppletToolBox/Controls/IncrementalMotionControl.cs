/*
 * Lets the user move a device by a typed step in either direction, labelled "#N" by the Number
 * property. Key presses in the step box are filtered to numeric input. Any non-blank text enables
 * both arrow buttons. A click parses the text in the current culture and calls Device.MoveRelative
 * with the step, or with its negation for the decrement button. The host must assign Device; while
 * it is null, clicks do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Pelrevan.CONEXPP.AppletFormInterface;

namespace Pelrevan.CONEXPP.AppletToolBox.Controls
{
    public partial class IncrementalMotionControl : UserControl
    {
        [DefaultValue("1")]
        public string Number
        {
            get
            {
                // Substring(1) drops the '#' the setter prepends, so a label of "#2" reads back as
                // "2"; this relies on the label text always coming from the setter.
                return labelIncremental1.Text.Substring(1);
            }
            set
            {
                labelIncremental1.Text = "#" + value;
            }
        }

        /// <summary>
        /// Set by the host; each click handler checks it for null before moving.
        /// </summary>
        public IMoveableDeviceInterface Device { get; set; }

        public IncrementalMotionControl()
        {
            InitializeComponent();
        }

        public void SetDefaultValues()
        {
            // When the box held text, clearing it raises TextChanged, which disables both arrow
            // buttons.
            textBoxIMotion1.Text = "";
        }

        /// <summary>
        /// Rejects a key by setting e.Handled. Digits, control keys such as Backspace, and '-'
        /// always pass. With allowDecimal, the culture's decimal separator also passes, but only
        /// once.
        /// </summary>
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                // The separator depends on the culture, for example '.' under en-US and ',' under
                // fr-FR.
                String Separators = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                if ((!Char.IsControl(e.KeyChar)) && (!Char.IsDigit(e.KeyChar)))
                {
                    if ((e.KeyChar.ToString() != Separators) && (e.KeyChar != '-'))
                    {
                        e.Handled = true;
                    }
                }

                // A second separator is refused; with "1.5" already typed under en-US, another '.'
                // is dropped.
                if (e.KeyChar.ToString() == Separators && (sender as TextBox).Text.IndexOf(Separators) > -1)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                if ((!Char.IsControl(e.KeyChar)) && (!Char.IsDigit(e.KeyChar)) && (e.KeyChar != '-'))
                    e.Handled = true;
            }
        }

        private void textBoxIMotion1_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void textBoxIMotion1_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, so the buttons stay disabled.
            if (textBoxIMotion1.Text.Trim() == string.Empty)
            {
                buttonIncrement1.Enabled = false;
                buttonDecrement1.Enabled = false;
            }
            else
            {
                buttonIncrement1.Enabled = true;
                buttonDecrement1.Enabled = true;
            }
        }

        private void buttonIncrement1_Click(object sender, EventArgs e)
        {
            double step;
            // Float plus AllowThousands in the current culture, so under en-US "1,000.5" gives
            // 1000.5; text such as "-" alone passes the key filter but fails to parse, and the
            // click then does nothing.
            if (Device != null && double.TryParse(textBoxIMotion1.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture.NumberFormat, out step))
            {
                Device.MoveRelative(step);
            }
        }

        private void buttonDecrement1_Click(object sender, EventArgs e)
        {
            double step;
            if (!double.TryParse(textBoxIMotion1.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture.NumberFormat, out step))
                return;
            // Negating the step reverses the direction: a typed "2.5" becomes MoveRelative(-2.5).
            step = step * -1.0;
            if (Device != null)
            {
                Device.MoveRelative(step);
            }
        }
    }
}
