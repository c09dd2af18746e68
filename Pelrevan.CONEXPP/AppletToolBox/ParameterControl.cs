/*
 * A form row that pairs a right-aligned caption with a read-only box showing a parameter's current
 * value and an editable box for a new value. Keystrokes in the new-value box are filtered so that
 * only digits, control keys, '-' and one culture decimal separator get in. DefaultValue is kept in
 * a field and also shown in the current box. ResetAll restores the default, while Reset only
 * clears what the user typed. Warning paints the new-value box orange, and Normal restores the
 * window color; Reset and ResetAll both end in Normal.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{

	/// <summary>
	/// Parameter Controller class
	/// </summary>
	public class ParameterControl : UserControl
	{
        //*********************************************************
        //*********************************************************
        #region Class members
        //*********************************************************
        private string defaultValue = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private TextBox tbNewValue;
        private TextBox tbCurrentValue;
        private System.Windows.Forms.Label label;
        #endregion Class members
        //*********************************************************
        //*********************************************************
        #region Properties
        public string Command { get; set; }

        /// <summary>
        /// No field backs the caption; it is read from and written to the label child directly.
        /// </summary>
        public string Label
        {
            get
            {
                return label.Text;
            }
            set
            {
                label.Text = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                // The stored copy is what ResetAll later puts back, even after CurrentValue or
                // CurrentValueUnknown has changed the box.
                defaultValue = value;
                tbCurrentValue.Text = defaultValue;
            }
        }

        /// <summary>
        /// Get-only: the text can only be changed by typing, which the KeyPress filter restricts,
        /// or cleared by Reset and ResetAll.
        /// </summary>
        public string NewValue
        {
            get
            {
                return tbNewValue.Text;
            }
        }

        public string CurrentValue
        {
            get
            {
                return tbCurrentValue.Text;
            }
            set
            {
                // Writes go only to the box, not to defaultValue, so a later ResetAll overwrites
                // them.
                tbCurrentValue.Text = value;
            }
        }
        #endregion Properties
        //*********************************************************
        //*********************************************************
        #region Instance Methods
        public void Reset()
        {
            tbNewValue.Text = string.Empty;
            // Clearing the input also drops any orange warning color set by Warning.
            Normal();
        }

        public void ResetAll()
        {
            tbNewValue.Text = string.Empty;
            tbCurrentValue.Text = defaultValue;
            Normal();
        }
        #endregion Instance Methods
        //*********************************************************
        //*********************************************************
        #region Initialization
        public ParameterControl()
        {
            // Must run before any property is touched, since Label, DefaultValue, NewValue and
            // CurrentValue all dereference the child controls it creates.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout in a 166-wide row: label at x 0 (width 72), current box at x 73 and new box at x
        /// 121 (both 45 wide). The boxes are anchored right and the label left and right, so
        /// widening the row stretches only the caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbNewValue = new TextBox();
            this.tbCurrentValue = new TextBox();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbNewValue
            // 
            this.tbNewValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbNewValue.Location = new Point(121, 0);
            this.tbNewValue.Name = "tbNewValue";
            this.tbNewValue.Size = new Size(45, 22);
            this.tbNewValue.TabIndex = 17;
            this.tbNewValue.KeyPress += new KeyPressEventHandler(this.tbNewValue_KeyPress);
            // 
            // tbCurrentValue
            // 
            this.tbCurrentValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbCurrentValue.Location = new Point(73, 0);
            this.tbCurrentValue.Name = "tbCurrentValue";
            this.tbCurrentValue.ReadOnly = true;
            this.tbCurrentValue.Size = new Size(45, 22);
            this.tbCurrentValue.TabIndex = 18;
            this.tbCurrentValue.TabStop = false;
            // 
            // label
            // 
            this.label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label.Location = new Point(0, 3);
            this.label.Name = "label";
            this.label.Size = new Size(72, 19);
            this.label.TabIndex = 19;
            this.label.Text = "label";
            this.label.TextAlign = ContentAlignment.TopRight;
            // 
            // ParameterControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.tbNewValue);
            this.Controls.Add(this.tbCurrentValue);
            this.Controls.Add(this.label);
            this.Name = "ParameterControl";
            this.Size = new Size(166, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Initialization
        //*********************************************************
        #region Textbox Validation

        public void Warning()
        {
            tbNewValue.BackColor = Color.Orange;
        }

        public void Normal()
        {
            tbNewValue.BackColor = SystemColors.Window;
        }

        public void CurrentValueUnknown()
        {
            // defaultValue is kept, so ResetAll can bring the shown value back.
            tbCurrentValue.Text = string.Empty;
        }

        #endregion Textbox Validation

        /*********************************************************************/
        #region Event Handlers
        private void tbNewValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Always allows a decimal separator in the new-value box.
            NumericTextbox(sender,e,true);
        }
        /*********************************************************************/
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                // Tab and backspace allowed
                string thousandSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // Backspace, tab and digits pass; any other key is dropped unless it is the
                // separator or '-'.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                {
                    if (e.KeyChar.ToString() != thousandSep)
                   if (e.KeyChar != '-')
                        e.Handled = true; // non numeric char pressed
                }

                // Example with "." as separator: if the box holds "3.5", IndexOf finds "." at 1,
                // so a second "." is dropped; in "35" it is -1 and the key is accepted.
                if (e.KeyChar.ToString() == thousandSep)
                {
                    // The cast assumes the sender is a TextBox, which holds because the handler is
                    // attached only to tbNewValue.
                    if ((sender as TextBox).Text.IndexOf(thousandSep) > -1) // only one "."
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            else
              if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                    if (e.KeyChar != '-')
                  e.Handled = true; // non numeric char pressed
        }
        #endregion Event Handlers
	}
}
