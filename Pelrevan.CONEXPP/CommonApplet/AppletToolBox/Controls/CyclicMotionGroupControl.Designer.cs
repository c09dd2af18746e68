namespace Pelrevan.CONEXPP.CommonApplet.AppletToolBox.Controls
{
    partial class CyclicMotionGroupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxCMotion = new System.Windows.Forms.GroupBox();
            this.labelMsec = new System.Windows.Forms.Label();
            this.groupBoxTMotion = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.targetMotionControl1 = new global::Pelrevan.CONEXPP.AppletToolBox.Controls.TargetMotionControl();
            this.targetMotionControl2 = new global::Pelrevan.CONEXPP.AppletToolBox.Controls.TargetMotionControl();
            this.textBoxLoop = new System.Windows.Forms.TextBox();
            this.labelTempoTime = new System.Windows.Forms.Label();
            this.labelLoop = new System.Windows.Forms.Label();
            this.textBoxCurrentLoop = new System.Windows.Forms.TextBox();
            this.textBoxTempoTime = new System.Windows.Forms.TextBox();
            this.labelCurrentLoop = new System.Windows.Forms.Label();
            this.buttonCyclic = new System.Windows.Forms.Button();
            this.groupBoxCMotion.SuspendLayout();
            this.groupBoxTMotion.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCMotion
            // 
            this.groupBoxCMotion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCMotion.Controls.Add(this.buttonCyclic);
            this.groupBoxCMotion.Controls.Add(this.labelMsec);
            this.groupBoxCMotion.Controls.Add(this.groupBoxTMotion);
            this.groupBoxCMotion.Controls.Add(this.textBoxLoop);
            this.groupBoxCMotion.Controls.Add(this.labelTempoTime);
            this.groupBoxCMotion.Controls.Add(this.labelLoop);
            this.groupBoxCMotion.Controls.Add(this.textBoxCurrentLoop);
            this.groupBoxCMotion.Controls.Add(this.textBoxTempoTime);
            this.groupBoxCMotion.Controls.Add(this.labelCurrentLoop);
            this.groupBoxCMotion.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCMotion.Name = "groupBoxCMotion";
            this.groupBoxCMotion.Size = new System.Drawing.Size(474, 96);
            this.groupBoxCMotion.TabIndex = 14;
            this.groupBoxCMotion.TabStop = false;
            this.groupBoxCMotion.Text = "Cyclic Motion ";
            // 
            // labelMsec
            // 
            this.labelMsec.AutoSize = true;
            this.labelMsec.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMsec.Location = new System.Drawing.Point(100, 62);
            this.labelMsec.Name = "labelMsec";
            this.labelMsec.Size = new System.Drawing.Size(37, 15);
            this.labelMsec.TabIndex = 18;
            this.labelMsec.Text = "msec";
            // 
            // groupBoxTMotion
            // 
            this.groupBoxTMotion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTMotion.Controls.Add(this.splitContainer1);
            this.groupBoxTMotion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxTMotion.Location = new System.Drawing.Point(260, 8);
            this.groupBoxTMotion.Name = "groupBoxTMotion";
            this.groupBoxTMotion.Size = new System.Drawing.Size(208, 82);
            this.groupBoxTMotion.TabIndex = 4;
            this.groupBoxTMotion.TabStop = false;
            this.groupBoxTMotion.Text = "Target Motion / PA";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(6, 21);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.targetMotionControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.targetMotionControl2);
            this.splitContainer1.Size = new System.Drawing.Size(196, 59);
            this.splitContainer1.SplitterDistance = 93;
            this.splitContainer1.TabIndex = 15;
            // 
            // targetMotionControl1
            // 
            this.targetMotionControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.targetMotionControl1.Device = null;
            this.targetMotionControl1.Location = new System.Drawing.Point(3, 3);
            this.targetMotionControl1.Name = "targetMotionControl1";
            this.targetMotionControl1.Size = new System.Drawing.Size(89, 52);
            this.targetMotionControl1.TabIndex = 14;
            this.targetMotionControl1.TargetChanged += new System.EventHandler(this.textBox_TextChanged);
            this.targetMotionControl1.CommandSent += new System.EventHandler(this.targetMotionControl_CommandSent);
            // 
            // targetMotionControl2
            // 
            this.targetMotionControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.targetMotionControl2.Device = null;
            this.targetMotionControl2.Location = new System.Drawing.Point(4, 3);
            this.targetMotionControl2.Name = "targetMotionControl2";
            this.targetMotionControl2.Number = "2";
            this.targetMotionControl2.Size = new System.Drawing.Size(92, 52);
            this.targetMotionControl2.TabIndex = 15;
            this.targetMotionControl2.TargetChanged += new System.EventHandler(this.textBox_TextChanged);
            this.targetMotionControl2.CommandSent += new System.EventHandler(this.targetMotionControl_CommandSent);
            // 
            // textBoxLoop
            // 
            this.textBoxLoop.Location = new System.Drawing.Point(50, 30);
            this.textBoxLoop.Name = "textBoxLoop";
            this.textBoxLoop.Size = new System.Drawing.Size(48, 22);
            this.textBoxLoop.TabIndex = 12;
            this.textBoxLoop.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxLoop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxLoop_KeyPress);
            // 
            // labelTempoTime
            // 
            this.labelTempoTime.AutoSize = true;
            this.labelTempoTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTempoTime.Location = new System.Drawing.Point(8, 63);
            this.labelTempoTime.Name = "labelTempoTime";
            this.labelTempoTime.Size = new System.Drawing.Size(38, 15);
            this.labelTempoTime.TabIndex = 16;
            this.labelTempoTime.Text = "Dwell";
            // 
            // labelLoop
            // 
            this.labelLoop.AutoSize = true;
            this.labelLoop.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLoop.Location = new System.Drawing.Point(9, 32);
            this.labelLoop.Name = "labelLoop";
            this.labelLoop.Size = new System.Drawing.Size(36, 15);
            this.labelLoop.TabIndex = 0;
            this.labelLoop.Text = "Cycle";
            // 
            // textBoxCurrentLoop
            // 
            this.textBoxCurrentLoop.Location = new System.Drawing.Point(200, 29);
            this.textBoxCurrentLoop.Name = "textBoxCurrentLoop";
            this.textBoxCurrentLoop.ReadOnly = true;
            this.textBoxCurrentLoop.Size = new System.Drawing.Size(49, 22);
            this.textBoxCurrentLoop.TabIndex = 15;
            // 
            // textBoxTempoTime
            // 
            this.textBoxTempoTime.Location = new System.Drawing.Point(50, 60);
            this.textBoxTempoTime.Name = "textBoxTempoTime";
            this.textBoxTempoTime.Size = new System.Drawing.Size(48, 22);
            this.textBoxTempoTime.TabIndex = 14;
            this.textBoxTempoTime.Text = "0";
            this.textBoxTempoTime.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxTempoTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTempoTime_KeyPress);
            // 
            // labelCurrentLoop
            // 
            this.labelCurrentLoop.AutoSize = true;
            this.labelCurrentLoop.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentLoop.Location = new System.Drawing.Point(120, 31);
            this.labelCurrentLoop.Name = "labelCurrentLoop";
            this.labelCurrentLoop.Size = new System.Drawing.Size(77, 15);
            this.labelCurrentLoop.TabIndex = 17;
            this.labelCurrentLoop.Text = "Current cycle";
            // 
            // buttonCyclic
            // 
            this.buttonCyclic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCyclic.Enabled = false;
            this.buttonCyclic.Image = global::Pelrevan.CONEXPP.Properties.Resources.Cycle;
            this.buttonCyclic.Location = new System.Drawing.Point(198, 57);
            this.buttonCyclic.Name = "buttonCyclic";
            this.buttonCyclic.Size = new System.Drawing.Size(51, 23);
            this.buttonCyclic.TabIndex = 13;
            this.buttonCyclic.UseVisualStyleBackColor = true;
            this.buttonCyclic.Click += new System.EventHandler(this.buttonCyclic_Click);
            // 
            // CyclicMotionGroupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxCMotion);
            this.Name = "CyclicMotionGroupControl";
            this.Size = new System.Drawing.Size(474, 101);
            this.groupBoxCMotion.ResumeLayout(false);
            this.groupBoxCMotion.PerformLayout();
            this.groupBoxTMotion.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCMotion;
        private System.Windows.Forms.GroupBox groupBoxTMotion;
        private System.Windows.Forms.Label labelCurrentLoop;
        private System.Windows.Forms.TextBox textBoxLoop;
        private System.Windows.Forms.Label labelTempoTime;
        private System.Windows.Forms.Label labelLoop;
        private System.Windows.Forms.TextBox textBoxCurrentLoop;
        private System.Windows.Forms.Button buttonCyclic;
        private System.Windows.Forms.TextBox textBoxTempoTime;
        private global::Pelrevan.CONEXPP.AppletToolBox.Controls.TargetMotionControl targetMotionControl1;
        private global::Pelrevan.CONEXPP.AppletToolBox.Controls.TargetMotionControl targetMotionControl2;
        private System.Windows.Forms.Label labelMsec;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
