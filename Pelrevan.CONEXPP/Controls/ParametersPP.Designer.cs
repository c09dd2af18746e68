namespace Pelrevan.CONEXPP.Controls
{
    partial class ParametersPP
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

        private void InitializeComponent()
        {
            this.paramKP = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramOT = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramQIL = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramKI = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramHT = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramOH = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramFRM = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramBH = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramBA = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramSR = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramSL = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramJR = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramVA = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.paramAC = new Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl();
            this.SuspendLayout();
            // 
            // paramKP
            // 
            this.paramKP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramKP.Command = "KP";
            this.paramKP.CurrentValue = "";
            this.paramKP.DefaultValue = "";
            this.paramKP.Label = "Proportional gain (KP)";
            this.paramKP.Location = new System.Drawing.Point(7, 338);
            this.paramKP.Name = "paramKP";
            this.paramKP.Size = new System.Drawing.Size(296, 25);
            this.paramKP.TabIndex = 24;
            // 
            // paramOT
            // 
            this.paramOT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramOT.Command = "OT";
            this.paramOT.CurrentValue = "";
            this.paramOT.DefaultValue = "";
            this.paramOT.Label = "Home Timeout (OT)";
            this.paramOT.Location = new System.Drawing.Point(7, 288);
            this.paramOT.Name = "paramOT";
            this.paramOT.Size = new System.Drawing.Size(296, 25);
            this.paramOT.TabIndex = 22;
            // 
            // paramQIL
            // 
            this.paramQIL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramQIL.Command = "QIL";
            this.paramQIL.CurrentValue = "";
            this.paramQIL.DefaultValue = "";
            this.paramQIL.Label = "Motor Peak Curr. Limit (QIL)";
            this.paramQIL.Location = new System.Drawing.Point(7, 213);
            this.paramQIL.Name = "paramQIL";
            this.paramQIL.Size = new System.Drawing.Size(296, 25);
            this.paramQIL.TabIndex = 9;
            // 
            // paramKI
            // 
            this.paramKI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramKI.Command = "KI";
            this.paramKI.CurrentValue = "";
            this.paramKI.DefaultValue = "";
            this.paramKI.Label = "Integral gain (KI)";
            this.paramKI.Location = new System.Drawing.Point(7, 313);
            this.paramKI.Name = "paramKI";
            this.paramKI.Size = new System.Drawing.Size(296, 25);
            this.paramKI.TabIndex = 23;
            // 
            // paramHT
            // 
            this.paramHT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramHT.Command = "HT";
            this.paramHT.CurrentValue = "";
            this.paramHT.DefaultValue = "";
            this.paramHT.Label = "Home mode (HT)";
            this.paramHT.Location = new System.Drawing.Point(7, 238);
            this.paramHT.Name = "paramHT";
            this.paramHT.Size = new System.Drawing.Size(296, 25);
            this.paramHT.TabIndex = 10;
            // 
            // paramOH
            // 
            this.paramOH.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramOH.Command = "OH";
            this.paramOH.CurrentValue = "";
            this.paramOH.DefaultValue = "";
            this.paramOH.Label = "Home Velocity (OH)";
            this.paramOH.Location = new System.Drawing.Point(7, 263);
            this.paramOH.Name = "paramOH";
            this.paramOH.Size = new System.Drawing.Size(296, 25);
            this.paramOH.TabIndex = 21;
            // 
            // paramFRM
            // 
            this.paramFRM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramFRM.Command = "FRM";
            this.paramFRM.CurrentValue = "";
            this.paramFRM.DefaultValue = "";
            this.paramFRM.Label = "Micro step factor (FRM)";
            this.paramFRM.Location = new System.Drawing.Point(7, 188);
            this.paramFRM.Name = "paramFRM";
            this.paramFRM.Size = new System.Drawing.Size(296, 25);
            this.paramFRM.TabIndex = 8;
            // 
            // paramBH
            // 
            this.paramBH.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramBH.Command = "BH";
            this.paramBH.CurrentValue = "";
            this.paramBH.DefaultValue = "";
            this.paramBH.Label = "Hysteresis (BH)";
            this.paramBH.Location = new System.Drawing.Point(7, 163);
            this.paramBH.Name = "paramBH";
            this.paramBH.Size = new System.Drawing.Size(296, 25);
            this.paramBH.TabIndex = 7;
            // 
            // paramBA
            // 
            this.paramBA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramBA.Command = "BA";
            this.paramBA.CurrentValue = "";
            this.paramBA.DefaultValue = "";
            this.paramBA.Label = "Backlash (BA)";
            this.paramBA.Location = new System.Drawing.Point(7, 138);
            this.paramBA.Name = "paramBA";
            this.paramBA.Size = new System.Drawing.Size(296, 25);
            this.paramBA.TabIndex = 6;
            // 
            // paramSR
            // 
            this.paramSR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramSR.Command = "SR";
            this.paramSR.CurrentValue = "";
            this.paramSR.DefaultValue = "";
            this.paramSR.Label = "Software Limit + (SR)";
            this.paramSR.Location = new System.Drawing.Point(7, 113);
            this.paramSR.Name = "paramSR";
            this.paramSR.Size = new System.Drawing.Size(296, 25);
            this.paramSR.TabIndex = 5;
            // 
            // paramSL
            // 
            this.paramSL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramSL.Command = "SL";
            this.paramSL.CurrentValue = "";
            this.paramSL.DefaultValue = "";
            this.paramSL.Label = "Software Limit - (SL)";
            this.paramSL.Location = new System.Drawing.Point(7, 88);
            this.paramSL.Name = "paramSL";
            this.paramSL.Size = new System.Drawing.Size(296, 25);
            this.paramSL.TabIndex = 4;
            // 
            // paramJR
            // 
            this.paramJR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramJR.Command = "JR";
            this.paramJR.CurrentValue = "";
            this.paramJR.DefaultValue = "";
            this.paramJR.Label = "Jerk time (JR)";
            this.paramJR.Location = new System.Drawing.Point(7, 63);
            this.paramJR.Name = "paramJR";
            this.paramJR.Size = new System.Drawing.Size(296, 25);
            this.paramJR.TabIndex = 3;
            // 
            // paramVA
            // 
            this.paramVA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramVA.Command = "VA";
            this.paramVA.CurrentValue = "";
            this.paramVA.DefaultValue = "";
            this.paramVA.Label = "Velocity (VA)";
            this.paramVA.Location = new System.Drawing.Point(7, 38);
            this.paramVA.Name = "paramVA";
            this.paramVA.Size = new System.Drawing.Size(296, 25);
            this.paramVA.TabIndex = 2;
            // 
            // paramAC
            // 
            this.paramAC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paramAC.Command = "AC";
            this.paramAC.CurrentValue = "";
            this.paramAC.DefaultValue = "";
            this.paramAC.Label = "Acceleration (AC)";
            this.paramAC.Location = new System.Drawing.Point(7, 13);
            this.paramAC.Name = "paramAC";
            this.paramAC.Size = new System.Drawing.Size(296, 25);
            this.paramAC.TabIndex = 1;
            // 
            // ParametersPP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.paramKP);
            this.Controls.Add(this.paramOT);
            this.Controls.Add(this.paramQIL);
            this.Controls.Add(this.paramKI);
            this.Controls.Add(this.paramHT);
            this.Controls.Add(this.paramOH);
            this.Controls.Add(this.paramFRM);
            this.Controls.Add(this.paramBH);
            this.Controls.Add(this.paramBA);
            this.Controls.Add(this.paramSR);
            this.Controls.Add(this.paramSL);
            this.Controls.Add(this.paramJR);
            this.Controls.Add(this.paramVA);
            this.Controls.Add(this.paramAC);
            this.Name = "ParametersPP";
            this.Size = new System.Drawing.Size(551, 378);
            this.ResumeLayout(false);
        }

        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramAC;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramVA;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramJR;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramSL;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramSR;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramBA;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramBH;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramFRM;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramQIL;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramOH;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramOT;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramKI;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramKP;
        private Pelrevan.CONEXPP.AppletToolBox.ParameterReadOnlyControl paramHT;
    }
}
