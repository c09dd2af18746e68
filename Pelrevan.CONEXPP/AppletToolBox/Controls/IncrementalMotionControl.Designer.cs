namespace Pelrevan.CONEXPP.AppletToolBox.Controls
{
    partial class IncrementalMotionControl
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
            this.buttonDecrement1 = new System.Windows.Forms.Button();
            this.buttonIncrement1 = new System.Windows.Forms.Button();
            this.textBoxIMotion1 = new System.Windows.Forms.TextBox();
            this.labelIncremental1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonDecrement1
            // 
            this.buttonDecrement1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonDecrement1.Enabled = false;
            this.buttonDecrement1.Font = new System.Drawing.Font("Wingdings 3", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonDecrement1.Location = new System.Drawing.Point(23, 6);
            this.buttonDecrement1.Name = "buttonDecrement1";
            this.buttonDecrement1.Size = new System.Drawing.Size(27, 22);
            this.buttonDecrement1.TabIndex = 12;
            this.buttonDecrement1.Text = "\uF074";
            this.buttonDecrement1.UseVisualStyleBackColor = true;
            this.buttonDecrement1.Click += new System.EventHandler(this.buttonDecrement1_Click);
            // 
            // buttonIncrement1
            // 
            this.buttonIncrement1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonIncrement1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonIncrement1.Enabled = false;
            this.buttonIncrement1.Font = new System.Drawing.Font("Wingdings 3", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonIncrement1.Location = new System.Drawing.Point(136, 6);
            this.buttonIncrement1.Name = "buttonIncrement1";
            this.buttonIncrement1.Size = new System.Drawing.Size(27, 22);
            this.buttonIncrement1.TabIndex = 11;
            this.buttonIncrement1.Text = "\uF075";
            this.buttonIncrement1.UseVisualStyleBackColor = true;
            this.buttonIncrement1.Click += new System.EventHandler(this.buttonIncrement1_Click);
            // 
            // textBoxIMotion1
            // 
            this.textBoxIMotion1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIMotion1.Location = new System.Drawing.Point(54, 5);
            this.textBoxIMotion1.Name = "textBoxIMotion1";
            this.textBoxIMotion1.Size = new System.Drawing.Size(78, 22);
            this.textBoxIMotion1.TabIndex = 10;
            this.textBoxIMotion1.TextChanged += new System.EventHandler(this.textBoxIMotion1_TextChanged);
            this.textBoxIMotion1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxIMotion1_KeyPress);
            // 
            // labelIncremental1
            // 
            this.labelIncremental1.AutoSize = true;
            this.labelIncremental1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIncremental1.Location = new System.Drawing.Point(1, 9);
            this.labelIncremental1.Name = "labelIncremental1";
            this.labelIncremental1.Size = new System.Drawing.Size(22, 16);
            this.labelIncremental1.TabIndex = 9;
            this.labelIncremental1.Text = "#1";
            // 
            // IncrementalMotionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonDecrement1);
            this.Controls.Add(this.buttonIncrement1);
            this.Controls.Add(this.textBoxIMotion1);
            this.Controls.Add(this.labelIncremental1);
            this.Name = "IncrementalMotionControl";
            this.Size = new System.Drawing.Size(171, 34);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonDecrement1;
        private System.Windows.Forms.Button buttonIncrement1;
        private System.Windows.Forms.TextBox textBoxIMotion1;
        private System.Windows.Forms.Label labelIncremental1;
    }
}
