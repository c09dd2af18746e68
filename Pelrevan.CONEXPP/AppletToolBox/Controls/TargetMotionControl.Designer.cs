namespace Pelrevan.CONEXPP.AppletToolBox.Controls
{
    partial class TargetMotionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.textBoxTMotion1 = new System.Windows.Forms.TextBox();
            this.labelTarget1 = new System.Windows.Forms.Label();
            this.buttonTIncrement = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxTMotion1
            // 
            this.textBoxTMotion1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTMotion1.Location = new System.Drawing.Point(23, 2);
            this.textBoxTMotion1.Name = "textBoxTMotion1";
            this.textBoxTMotion1.Size = new System.Drawing.Size(47, 22);
            this.textBoxTMotion1.TabIndex = 14;
            this.textBoxTMotion1.TextChanged += new System.EventHandler(this.textBoxTMotion1_TextChanged);
            this.textBoxTMotion1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTMotion1_KeyPress);
            // 
            // labelTarget1
            // 
            this.labelTarget1.AutoSize = true;
            this.labelTarget1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTarget1.Location = new System.Drawing.Point(1, 5);
            this.labelTarget1.Name = "labelTarget1";
            this.labelTarget1.Size = new System.Drawing.Size(22, 16);
            this.labelTarget1.TabIndex = 13;
            this.labelTarget1.Text = "#1";
            // 
            // buttonTIncrement
            // 
            this.buttonTIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTIncrement.Enabled = false;
            this.buttonTIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTIncrement.Location = new System.Drawing.Point(23, 25);
            this.buttonTIncrement.Name = "buttonTIncrement";
            this.buttonTIncrement.Size = new System.Drawing.Size(47, 24);
            this.buttonTIncrement.TabIndex = 15;
            this.buttonTIncrement.Text = "Go to";
            this.buttonTIncrement.UseVisualStyleBackColor = true;
            this.buttonTIncrement.Click += new System.EventHandler(this.buttonTIncrement_Click);
            // 
            // TargetMotionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBoxTMotion1);
            this.Controls.Add(this.labelTarget1);
            this.Controls.Add(this.buttonTIncrement);
            this.Name = "TargetMotionControl";
            this.Size = new System.Drawing.Size(77, 51);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxTMotion1;
        private System.Windows.Forms.Label labelTarget1;
        private System.Windows.Forms.Button buttonTIncrement;
    }
}
