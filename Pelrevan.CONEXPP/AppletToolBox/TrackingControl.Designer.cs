namespace Pelrevan.CONEXPP.AppletToolBox
{
	partial class TrackingControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panelPositionTracking;
		private System.Windows.Forms.Label labelAmplitudeX;
		private System.Windows.Forms.Label labelAmplitudeY;
		private System.Windows.Forms.ProgressBar progressBarSensibility;
		private System.Windows.Forms.Label labelSensibility;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ToolTip toolTipSensibility;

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
			this.components = new System.ComponentModel.Container();
			this.panelPositionTracking = new System.Windows.Forms.Panel();
			this.labelAmplitudeX = new System.Windows.Forms.Label();
			this.labelAmplitudeY = new System.Windows.Forms.Label();
			this.progressBarSensibility = new System.Windows.Forms.ProgressBar();
			this.labelSensibility = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.toolTipSensibility = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// panelPositionTracking
			// 
			this.panelPositionTracking.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelPositionTracking.BackColor = System.Drawing.Color.LightSlateGray;
			this.panelPositionTracking.Location = new System.Drawing.Point(73, 18);
			this.panelPositionTracking.MinimumSize = new System.Drawing.Size(1, 1);
			this.panelPositionTracking.Name = "panelPositionTracking";
			this.panelPositionTracking.Size = new System.Drawing.Size(270, 270);
			this.panelPositionTracking.TabIndex = 27;
			this.panelPositionTracking.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPositionTracking_Paint);
			this.panelPositionTracking.MouseEnter += new System.EventHandler(this.panelPositionTracking_MouseEnter);
			this.panelPositionTracking.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelPositionTracking_MouseMove);
			this.panelPositionTracking.Resize += new System.EventHandler(this.panelPositionTracking_Resize);
			// 
			// labelAmplitudeX
			// 
			this.labelAmplitudeX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelAmplitudeX.Location = new System.Drawing.Point(73, 291);
			this.labelAmplitudeX.Name = "labelAmplitudeX";
			this.labelAmplitudeX.Size = new System.Drawing.Size(270, 13);
			this.labelAmplitudeX.TabIndex = 32;
			this.labelAmplitudeX.Text = "Amplitude X";
			this.labelAmplitudeX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelAmplitudeY
			// 
			this.labelAmplitudeY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.labelAmplitudeY.Location = new System.Drawing.Point(5, 18);
			this.labelAmplitudeY.Name = "labelAmplitudeY";
			this.labelAmplitudeY.Size = new System.Drawing.Size(63, 270);
			this.labelAmplitudeY.TabIndex = 33;
			this.labelAmplitudeY.Text = "Amplitude Y";
			this.labelAmplitudeY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBarSensibility
			// 
			this.progressBarSensibility.Location = new System.Drawing.Point(73, 3);
			this.progressBarSensibility.Name = "progressBarSensibility";
			this.progressBarSensibility.Size = new System.Drawing.Size(65, 13);
			this.progressBarSensibility.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBarSensibility.TabIndex = 34;
			// 
			// labelSensibility
			// 
			this.labelSensibility.AutoSize = true;
			this.labelSensibility.Location = new System.Drawing.Point(18, 3);
			this.labelSensibility.Name = "labelSensibility";
			this.labelSensibility.Size = new System.Drawing.Size(53, 13);
			this.labelSensibility.TabIndex = 35;
			this.labelSensibility.Text = "Sensibility";
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.Location = new System.Drawing.Point(144, 3);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(129, 13);
			this.labelMessage.TabIndex = 36;
			this.labelMessage.Text = "Tracking mode is stopped";
			// 
			// TrackingControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.labelSensibility);
			this.Controls.Add(this.progressBarSensibility);
			this.Controls.Add(this.labelAmplitudeX);
			this.Controls.Add(this.labelAmplitudeY);
			this.Controls.Add(this.panelPositionTracking);
			this.Name = "TrackingControl";
			this.Size = new System.Drawing.Size(349, 311);
			this.Load += new System.EventHandler(this.TrackingControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
