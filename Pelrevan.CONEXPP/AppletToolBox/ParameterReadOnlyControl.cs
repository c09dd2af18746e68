/*
 * A display-only form row: a right-aligned caption beside a read-only, right-aligned,
 * single-border text box showing a parameter's current value. There is no field for entering a new
 * value. It offers the same Command, Label, DefaultValue and CurrentValue properties and the same
 * Reset, ResetAll, Warning, Normal and CurrentValueUnknown methods as ParameterControl.
 * DefaultValue is stored and shown at once, and ResetAll puts it back into the box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{

    /// <summary>
    /// Read Only Controller class
    /// </summary>
    public class ParameterReadOnlyControl : UserControl
	{
        //*********************************************************
        //*********************************************************
        #region Class members
        //*********************************************************
        private string defaultValue = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private TextBox tbCurrentValue;
        private System.Windows.Forms.Label label;
        #endregion Class members
        //*********************************************************
        //*********************************************************
        #region Properties
        public string Command { get; set; }

        /// <summary>
        /// No field backs the caption; it reads and writes the label child's text.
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
                // Kept separately so ResetAll can restore it after CurrentValue or
                // CurrentValueUnknown changes the box.
                defaultValue = value;
                tbCurrentValue.Text = defaultValue;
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
                // Only the box changes; defaultValue stays as it was.
                tbCurrentValue.Text = value;
            }
        }
        #endregion Properties
        //*********************************************************
        //*********************************************************
        #region Instance Methods
        public void Reset()
        {
            // The shown value is left untouched here; only ResetAll restores the default.
            Normal();
        }

        public void ResetAll()
        {
            // Puts the stored default back in the box, whatever was written there since.
            tbCurrentValue.Text = defaultValue;
            Normal();
        }
        #endregion Instance Methods
        //*********************************************************
        //*********************************************************
        #region Initialization
        public ParameterReadOnlyControl()
        {
            // Must run before any property is used, because Label, DefaultValue and CurrentValue
            // dereference the child controls it creates.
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
        /// Layout in a 246-wide row: label at x 3 (width 136) and value box at x 145 (width 98).
        /// The box is anchored right and the label left and right, so widening the row stretches
        /// only the caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbCurrentValue = new TextBox();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbCurrentValue
            // 
            this.tbCurrentValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbCurrentValue.BorderStyle = BorderStyle.FixedSingle;
            this.tbCurrentValue.Font = new Font("Microsoft Sans Serif", 7.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbCurrentValue.Location = new Point(145, 2);
            this.tbCurrentValue.Name = "tbCurrentValue";
            this.tbCurrentValue.ReadOnly = true;
            this.tbCurrentValue.Size = new Size(98, 21);
            this.tbCurrentValue.TabIndex = 18;
            this.tbCurrentValue.TabStop = false;
            this.tbCurrentValue.TextAlign = HorizontalAlignment.Right;
            // 
            // label
            // 
            this.label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label.Location = new Point(3, 3);
            this.label.Name = "label";
            this.label.Size = new Size(136, 19);
            this.label.TabIndex = 19;
            this.label.Text = "label";
            this.label.TextAlign = ContentAlignment.TopRight;
            // 
            // ParameterReadOnlyControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.tbCurrentValue);
            this.Controls.Add(this.label);
            this.Name = "ParameterReadOnlyControl";
            this.Size = new Size(246, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Initialization
        //*********************************************************
        #region Textbox Validation

        public void Warning()
        {
        }

        public void Normal()
        {
        }

        public void CurrentValueUnknown()
        {
            // Blanks the display but keeps defaultValue, so ResetAll can restore it.
            tbCurrentValue.Text = string.Empty;
        }

        #endregion Textbox Validation

        /*********************************************************************/
        #region Event Handlers
        private void tbNewValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }
        /*********************************************************************/
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                // Tab and backspace allowed
                string thousandSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                {
                    if (e.KeyChar.ToString() != thousandSep && e.KeyChar != '-')
                        e.Handled = true; // non numeric char pressed
                }

                if (e.KeyChar.ToString() == thousandSep)
                {
                    if ((sender as TextBox).Text.IndexOf(thousandSep) > -1) // only one "."
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            else
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-') e.Handled = true; // non numeric char pressed
        }
        #endregion Event Handlers
    }
}
