/*
 * Builds a two-axis applet window on top of AppletBaseForm, moving and resizing the inherited
 * status controls. It adds a "Main X" page, a "Main Y" page, a Tracking page with an init button,
 * status LED and read-only position box for each axis, and a Diagnostics page with command entry,
 * command history and response boxes. The constructor lays everything out and moves About to the
 * end. UpdateTabVisible then shows or hides the Tracking page at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletFormInterface;
using XmlViewer;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;


namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// Suggested Interface for Controller mode : Main X, Main Y and Tracking tuning screens are introduced in order to 
    /// facilitate screens update independently
    /// Applet can be simplified by not using these other screen.
    /// </summary>
    public class AppletTwoAxesForm : AppletBaseForm
    {
  
        public const int X = 0;
        public const int Y = 1;

        IContainer components;

        #region Main form constructors
        public AppletTwoAxesForm()
            :
            base()
        {
            this.InitializeComponent();
            // Removing and re-adding tabPageAbout moves it to the end of TabPages, after the pages
            // added by InitializeComponent.
            this.tabControl.TabPages.Remove(this.tabPageAbout);

            this.tabControl.TabPages.Add(this.tabPageAbout);
        }

        #endregion

        #region Main form method
        /// <summary>
        /// The Tracking page is kept only when tracking is requested and at least one axis is on.
        /// For example, (true, false, true) inserts it at index 3 and (false, false, true) removes
        /// it. Repeating a call with the same flags changes nothing, because Contains guards both
        /// branches.
        /// </summary>
        public void UpdateTabVisible(Boolean isX,Boolean isY, Boolean isTracking)
        {
            int position = 3;

            if ((isX || isY) && isTracking)
            {
                if (!tabControl.TabPages.Contains(tabPageTracking))
                {
                    tabControl.TabPages.Insert(position, tabPageTracking);
                }
                position++;
            }
            else
            {
                if (tabControl.TabPages.Contains(tabPageTracking))
                {
                    tabControl.TabPages.Remove(tabPageTracking);
                }
            }
             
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
        /// Each SetChildIndex(…, 0) call below moves a control to the front, so the last call wins
        /// and tabPageSetUp comes first. The Send and Init buttons start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPageMainX = new System.Windows.Forms.TabPage();
            this.tabPageJog = new System.Windows.Forms.TabPage();
            this.tabPageTracking = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.memorizePositionListBox2 = new Pelrevan.CONEXPP.AppletToolBox.MemorizePositionListBox();
            this.ledAppletStatusTrackingY = new Pelrevan.CONEXPP.AppletToolBox.StateLed();
            this.ledAppletStatusTrackingX = new Pelrevan.CONEXPP.AppletToolBox.StateLed();
            this.textBoxPositionY = new Pelrevan.CONEXPP.AppletToolBox.PositionTextBox();
            this.textBoxPositionX = new Pelrevan.CONEXPP.AppletToolBox.PositionTextBox();
            this.buttonActionY_Tracking = new Pelrevan.CONEXPP.AppletToolBox.StateButton();
            this.buttonActionX_Tracking = new Pelrevan.CONEXPP.AppletToolBox.StateButton();
            this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
            this.buttonSendFileCmdsY = new System.Windows.Forms.Button();
            this.buttonSendY = new System.Windows.Forms.Button();
            this.listBoxCommandHistory = new System.Windows.Forms.ListBox();
            this.richTextBoxResponse = new System.Windows.Forms.RichTextBox();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.labelCmdhistotry = new System.Windows.Forms.Label();
            this.buttonSendFileCmdsX = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSendX = new System.Windows.Forms.Button();
            this.labelResponse = new System.Windows.Forms.Label();
            this.labelCommand = new System.Windows.Forms.Label();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageTracking.SuspendLayout();
            this.tabPageDiagnostics.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStatus
            // 
            this.listBoxStatus.Location = new System.Drawing.Point(11, 426);
            this.listBoxStatus.Size = new System.Drawing.Size(496, 98);
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.Location = new System.Drawing.Point(11, 529);
            this.labelStatusBar.Size = new System.Drawing.Size(520, 23);
            // 
            // buttonClearListBox
            // 
            this.buttonClearListBox.Location = new System.Drawing.Point(510, 428);
            this.buttonClearListBox.Size = new System.Drawing.Size(21, 96);
            // 
            // listViewAbout
            // 
            this.listViewAbout.Size = new System.Drawing.Size(491, 310);
            // 
            // textBoxAboutHeader
            // 
            this.textBoxAboutHeader.Size = new System.Drawing.Size(491, 63);
            // 
            // tabPageSetUp
            // 
            this.tabPageSetUp.Size = new System.Drawing.Size(514, 384);
            // 
            // buttonSetupSave
            // 
            this.buttonSetupSave.Location = new System.Drawing.Point(422, 356);
            // 
            // panelSetUp
            // 
            this.panelSetUp.Size = new System.Drawing.Size(508, 347);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageMainX);
            this.tabControl.Controls.Add(this.tabPageJog);
            this.tabControl.Controls.Add(this.tabPageTracking);
            this.tabControl.Controls.Add(this.tabPageDiagnostics);
            this.tabControl.Size = new System.Drawing.Size(522, 413);
            this.tabControl.Controls.SetChildIndex(this.tabPageDiagnostics, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageTracking, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageJog, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMainX, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageAbout, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageSetUp, 0);
            // 
            // tabPageMainX
            // 
            this.tabPageMainX.Location = new System.Drawing.Point(4, 25);
            this.tabPageMainX.Name = "tabPageMainX";
            this.tabPageMainX.Size = new System.Drawing.Size(490, 384);
            this.tabPageMainX.TabIndex = 4;
            this.tabPageMainX.Text = "Main X";
            this.tabPageMainX.UseVisualStyleBackColor = true;
            // 
            // tabPageJog
            // 
            this.tabPageJog.Location = new System.Drawing.Point(4, 25);
            this.tabPageJog.Name = "tabPageJog";
            this.tabPageJog.Size = new System.Drawing.Size(490, 384);
            this.tabPageJog.TabIndex = 5;
            this.tabPageJog.Text = "Main Y";
            this.tabPageJog.UseVisualStyleBackColor = true;
            // 
            // tabPageTracking
            // 
            this.tabPageTracking.Controls.Add(this.label2);
            this.tabPageTracking.Controls.Add(this.label1);
            this.tabPageTracking.Controls.Add(this.memorizePositionListBox2);
            this.tabPageTracking.Controls.Add(this.ledAppletStatusTrackingY);
            this.tabPageTracking.Controls.Add(this.ledAppletStatusTrackingX);
            this.tabPageTracking.Controls.Add(this.textBoxPositionY);
            this.tabPageTracking.Controls.Add(this.textBoxPositionX);
            this.tabPageTracking.Controls.Add(this.buttonActionY_Tracking);
            this.tabPageTracking.Controls.Add(this.buttonActionX_Tracking);
            this.tabPageTracking.Location = new System.Drawing.Point(4, 25);
            this.tabPageTracking.Name = "tabPageTracking";
            this.tabPageTracking.Size = new System.Drawing.Size(490, 384);
            this.tabPageTracking.TabIndex = 6;
            this.tabPageTracking.Text = "Tracking";
            this.tabPageTracking.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 17);
            this.label2.TabIndex = 29;
            this.label2.Text = "Y";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 17);
            this.label1.TabIndex = 29;
            this.label1.Text = "X";
            // 
            // memorizePositionListBox2
            // 
            this.memorizePositionListBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox2.Location = new System.Drawing.Point(5, 368);
            this.memorizePositionListBox2.Name = "memorizePositionListBox2";
            this.memorizePositionListBox2.SelectedIndex = -1;
            this.memorizePositionListBox2.Size = new System.Drawing.Size(471, 24);
            this.memorizePositionListBox2.TabIndex = 36;
            // 
            // ledAppletStatusTrackingY
            // 
            this.ledAppletStatusTrackingY.BackColor = System.Drawing.Color.Transparent;
            this.ledAppletStatusTrackingY.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatusTrackingY.Location = new System.Drawing.Point(83, 88);
            this.ledAppletStatusTrackingY.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatusTrackingY.Name = "ledAppletStatusTrackingY";
            this.ledAppletStatusTrackingY.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingY.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingY.Size = new System.Drawing.Size(30, 30);
            this.ledAppletStatusTrackingY.TabIndex = 34;
            // 
            // ledAppletStatusTrackingX
            // 
            this.ledAppletStatusTrackingX.BackColor = System.Drawing.Color.Transparent;
            this.ledAppletStatusTrackingX.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatusTrackingX.Location = new System.Drawing.Point(83, 15);
            this.ledAppletStatusTrackingX.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatusTrackingX.Name = "ledAppletStatusTrackingX";
            this.ledAppletStatusTrackingX.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.Size = new System.Drawing.Size(30, 30);
            this.ledAppletStatusTrackingX.TabIndex = 35;
            // 
            // textBoxPositionY
            // 
            this.textBoxPositionY.Location = new System.Drawing.Point(5, 134);
            this.textBoxPositionY.Name = "textBoxPositionY";
            this.textBoxPositionY.ReadOnly = true;
            this.textBoxPositionY.Size = new System.Drawing.Size(75, 22);
            this.textBoxPositionY.TabIndex = 33;
            // 
            // textBoxPositionX
            // 
            this.textBoxPositionX.Location = new System.Drawing.Point(5, 61);
            this.textBoxPositionX.Name = "textBoxPositionX";
            this.textBoxPositionX.ReadOnly = true;
            this.textBoxPositionX.Size = new System.Drawing.Size(75, 22);
            this.textBoxPositionX.TabIndex = 32;
            // 
            // buttonActionY_Tracking
            // 
            this.buttonActionY_Tracking.Enabled = false;
            this.buttonActionY_Tracking.Location = new System.Drawing.Point(6, 92);
            this.buttonActionY_Tracking.Name = "buttonActionY_Tracking";
            this.buttonActionY_Tracking.Size = new System.Drawing.Size(75, 23);
            this.buttonActionY_Tracking.TabIndex = 30;
            this.buttonActionY_Tracking.Text = "Init Y";
            this.buttonActionY_Tracking.UseVisualStyleBackColor = true;
            // 
            // buttonActionX_Tracking
            // 
            this.buttonActionX_Tracking.Enabled = false;
            this.buttonActionX_Tracking.Location = new System.Drawing.Point(6, 19);
            this.buttonActionX_Tracking.Name = "buttonActionX_Tracking";
            this.buttonActionX_Tracking.Size = new System.Drawing.Size(75, 23);
            this.buttonActionX_Tracking.TabIndex = 29;
            this.buttonActionX_Tracking.Text = "Init X";
            this.buttonActionX_Tracking.UseVisualStyleBackColor = true;
            // 
            // tabPageDiagnostics
            // 
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsY);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendY);
            this.tabPageDiagnostics.Controls.Add(this.listBoxCommandHistory);
            this.tabPageDiagnostics.Controls.Add(this.richTextBoxResponse);
            this.tabPageDiagnostics.Controls.Add(this.textBoxCommand);
            this.tabPageDiagnostics.Controls.Add(this.labelCmdhistotry);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsX);
            this.tabPageDiagnostics.Controls.Add(this.buttonClear);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendX);
            this.tabPageDiagnostics.Controls.Add(this.labelResponse);
            this.tabPageDiagnostics.Controls.Add(this.labelCommand);
            this.tabPageDiagnostics.Location = new System.Drawing.Point(4, 25);
            this.tabPageDiagnostics.Name = "tabPageDiagnostics";
            this.tabPageDiagnostics.Size = new System.Drawing.Size(490, 384);
            this.tabPageDiagnostics.TabIndex = 7;
            this.tabPageDiagnostics.Text = "Diagnostics";
            this.tabPageDiagnostics.UseVisualStyleBackColor = true;
            // 
            // buttonSendFileCmdsY
            // 
            this.buttonSendFileCmdsY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSendFileCmdsY.Location = new System.Drawing.Point(351, 36);
            this.buttonSendFileCmdsY.Name = "buttonSendFileCmdsY";
            this.buttonSendFileCmdsY.Size = new System.Drawing.Size(122, 23);
            this.buttonSendFileCmdsY.TabIndex = 31;
            this.buttonSendFileCmdsY.Text = "Send Command file Y";
            this.buttonSendFileCmdsY.UseVisualStyleBackColor = true;
            // 
            // buttonSendY
            // 
            this.buttonSendY.Enabled = false;
            this.buttonSendY.Location = new System.Drawing.Point(137, 36);
            this.buttonSendY.Name = "buttonSendY";
            this.buttonSendY.Size = new System.Drawing.Size(50, 23);
            this.buttonSendY.TabIndex = 30;
            this.buttonSendY.Text = "Send Y";
            this.buttonSendY.UseVisualStyleBackColor = true;
            // 
            // listBoxCommandHistory
            // 
            this.listBoxCommandHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxCommandHistory.FormattingEnabled = true;
            this.listBoxCommandHistory.HorizontalScrollbar = true;
            this.listBoxCommandHistory.ItemHeight = 16;
            this.listBoxCommandHistory.Location = new System.Drawing.Point(12, 82);
            this.listBoxCommandHistory.Name = "listBoxCommandHistory";
            this.listBoxCommandHistory.Size = new System.Drawing.Size(432, 52);
            this.listBoxCommandHistory.TabIndex = 29;
            // 
            // richTextBoxResponse
            // 
            this.richTextBoxResponse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxResponse.BackColor = System.Drawing.Color.White;
            this.richTextBoxResponse.Location = new System.Drawing.Point(12, 160);
            this.richTextBoxResponse.Name = "richTextBoxResponse";
            this.richTextBoxResponse.ReadOnly = true;
            this.richTextBoxResponse.Size = new System.Drawing.Size(432, 221);
            this.richTextBoxResponse.TabIndex = 28;
            this.richTextBoxResponse.Text = "";
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCommand.Location = new System.Drawing.Point(86, 10);
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.Size = new System.Drawing.Size(387, 22);
            this.textBoxCommand.TabIndex = 22;
            // 
            // labelCmdhistotry
            // 
            this.labelCmdhistotry.Location = new System.Drawing.Point(9, 62);
            this.labelCmdhistotry.Name = "labelCmdhistotry";
            this.labelCmdhistotry.Size = new System.Drawing.Size(194, 28);
            this.labelCmdhistotry.TabIndex = 27;
            this.labelCmdhistotry.Text = "Command History :";
            // 
            // buttonSendFileCmdsX
            // 
            this.buttonSendFileCmdsX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSendFileCmdsX.Location = new System.Drawing.Point(227, 36);
            this.buttonSendFileCmdsX.Name = "buttonSendFileCmdsX";
            this.buttonSendFileCmdsX.Size = new System.Drawing.Size(123, 23);
            this.buttonSendFileCmdsX.TabIndex = 26;
            this.buttonSendFileCmdsX.Text = "Send Command file X";
            this.buttonSendFileCmdsX.UseVisualStyleBackColor = true;
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(450, 82);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(24, 299);
            this.buttonClear.TabIndex = 25;
            this.buttonClear.Text = "C\r\nL\r\nE\r\nA\r\nR";
            this.buttonClear.UseVisualStyleBackColor = true;
            // 
            // buttonSendX
            // 
            this.buttonSendX.Enabled = false;
            this.buttonSendX.Location = new System.Drawing.Point(86, 36);
            this.buttonSendX.Name = "buttonSendX";
            this.buttonSendX.Size = new System.Drawing.Size(50, 23);
            this.buttonSendX.TabIndex = 24;
            this.buttonSendX.Text = "Send X";
            this.buttonSendX.UseVisualStyleBackColor = true;
            // 
            // labelResponse
            // 
            this.labelResponse.Location = new System.Drawing.Point(9, 141);
            this.labelResponse.Name = "labelResponse";
            this.labelResponse.Size = new System.Drawing.Size(154, 27);
            this.labelResponse.TabIndex = 23;
            this.labelResponse.Text = "Response History : ";
            // 
            // labelCommand
            // 
            this.labelCommand.AutoSize = true;
            this.labelCommand.Location = new System.Drawing.Point(9, 10);
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.Size = new System.Drawing.Size(83, 17);
            this.labelCommand.TabIndex = 21;
            this.labelCommand.Text = "Command : ";
            // 
            // AppletTwoAxesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(544, 557);
            this.Name = "AppletTwoAxesForm";
            this.Controls.SetChildIndex(this.buttonClearListBox, 0);
            this.Controls.SetChildIndex(this.labelStatusBar, 0);
            this.Controls.SetChildIndex(this.listBoxStatus, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageTracking.ResumeLayout(false);
            this.tabPageTracking.PerformLayout();
            this.tabPageDiagnostics.ResumeLayout(false);
            this.tabPageDiagnostics.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #region Main form controls declarations
        protected TabPage tabPageMainX;
        /// <summary>
        /// This is the page captioned "Main Y".
        /// </summary>
        protected TabPage tabPageJog;
        protected TabPage tabPageTracking;
        protected MemorizePositionListBox memorizePositionListBox2;
        protected StateLed ledAppletStatusTrackingY;
        protected StateLed ledAppletStatusTrackingX;
        protected PositionTextBox textBoxPositionY;
        protected PositionTextBox textBoxPositionX;
        protected StateButton buttonActionY_Tracking;
        protected StateButton buttonActionX_Tracking;
        protected TabPage tabPageDiagnostics;
        protected Button buttonSendFileCmdsY;
        protected Button buttonSendY;
        protected ListBox listBoxCommandHistory;
        protected RichTextBox richTextBoxResponse;
        protected TextBox textBoxCommand;
        protected Label labelCmdhistotry;
        protected Button buttonSendFileCmdsX;
        protected Button buttonClear;
        protected Button buttonSendX;
        protected Label labelResponse;
        protected Label labelCommand;
        protected Label label2;
        protected Label label1;
        #endregion
    }
}
