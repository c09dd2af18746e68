/*
 * Base window for applets: a tabbed form with Configuration and About pages, a status list box
 * with a clear button, a one-line status label, and a right-click menu that shows or hides both
 * status areas. Status text can come from any thread. InsertText methods filter it, then the
 * Update methods move it onto the UI thread with BeginInvoke, using delegates built in the
 * constructor. StatusBarText instead uses a blocking Invoke. StartApplet, SetAppletActiveTab and
 * GetString do nothing here, and derived forms can override them. InitializeLog copies the
 * assembly title, file version and LogSource into LogManager's base properties, so LogSource has
 * to be set first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletToolBox;
using Diagnostics.Logging.Applet;
using XmlViewer;


namespace Pelrevan.CONEXPP.AppletToolBox
{
    public partial class AppletBaseForm : Form, IAppletBaseForm, IStatusContainer
    {
        #region Member Variables
        // Diagnostics Log of the applet
        Log m_conexLog;
        private string m_logSource = string.Empty;

        #region Config File Variables

        protected string m_configurationXML  = string.Empty;
        protected string m_configurationXMLFileName = string.Empty;
        protected string m_configurationXMLPath = string.Empty;
        protected string m_configurationXMLFullPath = string.Empty;
        protected string m_errorXML = string.Empty;
        protected string m_configurationPath = string.Empty;

		protected bool m_isLoaded;
		protected XmlGrid m_xmlGridsetup;
        #endregion

        // Applet Error Var
        protected string m_currentControllerError = string.Empty;

        #region Delegates

        // Delegate for updating status listbox
        protected delegate void SetListboxStatusValue(string status);
        /// <summary>
        /// Built once in the constructor and points back at UpdateStatusListbox, so the marshalled
        /// call runs that same method again on the list box's thread.
        /// </summary>
        protected SetListboxStatusValue m_setListBoxDelegate;

        // Delegate for updating status label
        protected delegate void SetBoxStatusValue(string status);
        protected SetBoxStatusValue m_setBoxDelegate;

        #endregion

        #endregion

        #region Public Members

        public Log ConexLog { get { return m_conexLog; } protected set { m_conexLog = value; } }
        /// <summary>
        /// InitializeLog reads this as the log's instanceName, so derived forms set it before
        /// calling that method.
        /// </summary>
        public string LogSource { get { return m_logSource; } protected set { m_logSource = value; } }

        // Applet status methods
        public string StatusBarText { set { SetText(value); } }

        // Set the status label text from any thread
        private void SetText(string text)
        {
            // Off the UI thread, the method wraps itself in a callback and blocks in Invoke until
            // the UI thread has set the label. The status methods below use BeginInvoke and return
            // at once instead.
            if (this.InvokeRequired)
            {
                SetTextCallback callback = new SetTextCallback(SetText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            labelStatusBar.Text = text;
        }

        #endregion

        #region Constructor

        public AppletBaseForm()
        {
            InitializeComponent();
            // Created here so that UpdateStatusListbox and UpdateStatusbox can post themselves
            // back through these delegates when called from worker threads.
            m_setListBoxDelegate = new SetListboxStatusValue(UpdateStatusListbox);
            m_setBoxDelegate = new SetBoxStatusValue(UpdateStatusbox);

        }

        #endregion

        #region Helper Functions

        #region Logging

        protected void InitializeLog()
        {
            // Use reflection to gather app name and version for logging output
            Assembly myAssembly = this.GetType().Assembly;
            // Reads the first AssemblyTitle and AssemblyFileVersion attributes from the assembly
            // of the runtime type, so a derived applet reports its own name and version. Both
            // attributes must be declared, since element [0] is read directly.
            string applicationName = ((AssemblyTitleAttribute)myAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
            string appVersion = ((AssemblyFileVersionAttribute)myAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;

            // Log base
            LogManager.Instance.SetBaseProperty("loggingMechanism", typeof(SingleFileLoggingMethod).FullName);
            LogManager.Instance.SetBaseProperty("applicationName", applicationName);
            LogManager.Instance.SetBaseProperty("applicationVersion", appVersion);
            // LogSource is read at this point, so any value assigned later does not reach the log
            // base properties.
            LogManager.Instance.SetBaseProperty("instanceName", LogSource);
            LogManager.Instance.SetBaseProperty("logFileExtension", "log");
        }

        #endregion

        #region Localization

        /// <summary>
        /// Returns the text unchanged; a derived form can override it to supply translated strings.
        /// </summary>
        public virtual string GetString(string text)
        {
            return text;
        }

        #endregion

        #region BoundedList & PictureBox

        // SendMessage - add message to status listbox
        public void UpdateStatusListbox(string status)
        {
            if (this.listBoxStatus.InvokeRequired)
            {
                // Posts the same call to the UI thread without waiting. On the UI thread the
                // message is inserted at index 0, so the newest message appears at the top.
                this.listBoxStatus.BeginInvoke(m_setListBoxDelegate, new object[] { status });
                return;
            }
            // Insert a message
            this.listBoxStatus.Items.Insert(0, status);
        }

        // Updated applet status label
        public void UpdateStatusbox(string status)
        {
            if (this.labelStatusBar.InvokeRequired)
            {
                // Queued without waiting, so code that reads the label right after this call may
                // not yet see the new text.
                this.labelStatusBar.BeginInvoke(m_setBoxDelegate, new object[] { status });
                return;
            }
            // Insert a message
            this.labelStatusBar.Text = status;
        }
        // Clear status listbox
        private void buttonClearListBox_Click(object sender, EventArgs e)
        {
            // Empties the message history and the one-line label together.
            listBoxStatus.Items.Clear();
            labelStatusBar.Text = "";
        }

        // Send message to the listbox
        public void InsertTextInStatusListBox(string msgString)
        {
            try
            {
                // Drops empty messages, any message containing lowercase "error" (the check is
                // case-sensitive, so "Error" passes), and any containing "Successful". For
                // example, "Move done" is listed and "Homing Successful" is not. A null message
                // throws inside this check and ends in the message box below.
                if (msgString != string.Empty && msgString.IndexOf("error") == -1 && !msgString.Contains("Successful"))
                {
                    UpdateStatusListbox(msgString);                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("InsertTextInStatusListBox: " + msgString + ", Exception message: " + ex.Message);
            }

        }
        // Send message to the labelbox
        public void InsertTextInStatusBox(string msgString)
        {
            try
            {
                // Same filter as InsertTextInStatusListBox, applied before updating the label
                // instead of the list.
                if (msgString != string.Empty && msgString.IndexOf("error") == -1 && !msgString.Contains("Successful"))
                {
                    UpdateStatusbox(msgString);                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("InsertTextInStatusBox: " + msgString + ", Exception message: " + ex.Message);
            }

        }

        #endregion


        #region Applet Methods



        // Initialize applet with parameterName and parameterValue
        public virtual void StartApplet(string[] parameterName, string[] parameterValue)
        {
           
        }

        // Set the current tab of the applet
        public virtual void SetAppletActiveTab(string appletTab)
        {
           
        }

        // Get the current tab of the applet
        public string AppletActiveTab()
        {
            // Returns the ToString form of the selected TabPage, which is not the same as its Text
            // property alone.
            return tabControl.SelectedTab.ToString();
        }

        // Set status listbox status
        public void SetStatusBoxStatus(bool stateStatusBar)
        {
            // The clear button follows the list box's visibility. Form height and label position
            // stay unchanged here, unlike in the context-menu handler.
            listBoxStatus.Visible = stateStatusBar;
            buttonClearListBox.Visible = stateStatusBar;
        }

        // Set status label status
        public void SetStatusBarStatus(bool stateStatusBar)
        {
            labelStatusBar.Visible = stateStatusBar;
        }

        // Get status label visiblity
        public bool StatusBarStatus()
        {
            return labelStatusBar.Visible;
        }
        // Get status listbox visiblity
        public bool StatusBoxStatus()
        {
            return listBoxStatus.Visible;
        }


        #endregion

        #endregion

        #region Right Click status bar menu

        // Hide status bar
        private void MenuItemHideStatusBox_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled Checked by the time Click fires, so unchecked means
            // hide. The form then shrinks by the list box height (98 at design size) and the label
            // moves up by the same amount; checking the item again reverses both.
            if (MenuItemHideStatusBox.Checked == false)
            {
                this.listBoxStatus.Visible = false;
                this.buttonClearListBox.Visible = false;
                this.Height -= listBoxStatus.Height;
                this.labelStatusBar.Top -= listBoxStatus.Height;
            }
            else
            {
                this.listBoxStatus.Visible = true;
                this.buttonClearListBox.Visible = true;
                this.Height += listBoxStatus.Height;
                this.labelStatusBar.Top += listBoxStatus.Height;
            }

        }
        // Hide status box
        private void MenuItemHideStatusBar_Click(object sender, EventArgs e)
        {
            if (MenuItemHideStatusBar.Checked == false)
            {
                this.labelStatusBar.Visible = false;
                // Only the form height changes here, by the label's own height (23 at design
                // size), removed on hide and added back on show.
                this.Height -= labelStatusBar.Height;

            }
            else
            {
                this.labelStatusBar.Visible = true;
                this.Height += labelStatusBar.Height;
            }
        }

        #endregion

    }
}
