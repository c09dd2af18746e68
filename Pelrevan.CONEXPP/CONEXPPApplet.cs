/*
 * Hosts a tabbed Windows Forms applet that drives one motion controller through a DeviceInterface
 * and keeps its settings in an XML file in a Config folder under the program's root directory. The
 * constructor builds the controls and reads the default settings file. StartApplet then switches
 * to a per-caption copy of that file, opens the device with the first parameter whose name
 * contains InstrumentKey, and hands the device to the axis lists, the main and parameters controls
 * and four memorized-position managers. Selecting a tab calls updatePage, which sets polling and
 * takes the controller out of configuration mode; within this form, only the Main page asks for
 * polling. Controller discovery runs on a background thread that reaches the controls only through
 * Invoke. On closing, polling stops, the controller leaves configuration mode, and the memorized
 * positions and controller address are written into the XML grid before its save step runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;

using Pelrevan.CONEXPP.AppletFormHandler;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletToolBox;
using Pelrevan.CONEXPP.Controls;

using Diagnostics.Logging.Applet;
using XmlViewer;

namespace Pelrevan.CONEXPP
{
    /// <summary>
    /// Inherits from AppletBaseForm. That is where tabControl, the Setup and About tab pages,
    /// listBoxStatus, labelStatusBar, ConexLog, LogSource, m_xmlGridsetup and the configuration
    /// path fields used below come from, since this class is not partial and declares none of them.
    /// </summary>
    public class CONEXPPApplet : Pelrevan.CONEXPP.AppletToolBox.AppletBaseForm
    {
        #region private constant
        /// <summary>
        /// Number of controller addresses handled, 1 through 4. It sizes the memorized-position
        /// array (index = address - 1), bounds the discovery loop and its progress bar, caps the
        /// address lists and the Set Address list update, and limits the axis rows on the About
        /// page. ReadXMLConfigurationFile checks the saved address against 1 to 31 instead, so an
        /// address from 5 to 31 is accepted there but has no memorized-position list.
        /// </summary>
        private const int NB_MAX_AXES = 4;
        /// <summary>
        /// Capacity of m_strAssName and m_strAssVers. GetAssembliesFromBinFolder fills at most this
        /// many slots even when the Bin folder holds more DLLs, and FillAboutDataGrid stops at the
        /// same limit, so with 25 DLLs the About page lists only the first 20.
        /// </summary>
        private const int MAX_NB_ASSEMBLIES = 20;
        private const bool ENABLE_MULTIPLE_APPLET_CONFIGURATION = true;
        #endregion

        #region private
        /// <summary>
        /// The one device this form drives. It is created with the form and never replaced, so the
        /// same instance is later handed to every axis list, control and memorized-position
        /// manager, and its PositionChanged and LimitChanged events feed the Main page slider.
        /// </summary>
        private DeviceInterface m_ConexDevice = new DeviceInterface(STR_NAME);
        private TrackingControl m_trackingControl;

        /// <summary>
        /// Target address for the Set Address button, kept as comboBoxAddress.SelectedIndex + 1;
        /// choosing the third entry (index 2) gives address 3. It stays 1 until the user picks an
        /// entry.
        /// </summary>
        private int m_newAddress = 1;

        private string m_strLogSource = STR_NAME;
        // The tab page that was active before the user clicked a new tab page.
        private TabPage m_lastTabPage;

        /// <summary>
        /// Assembly names found in the Bin folder, stored at the same index as their versions in
        /// m_strAssVers; the constructor gives both arrays MAX_NB_ASSEMBLIES slots.
        /// </summary>
        private string[] m_strAssName = null;
        private string[] m_strAssVers = null;
        /// <summary>
        /// Number of DLL files found by the last GetAssembliesFromBinFolder call. It is the full
        /// file count and can exceed the number of filled slots, so every reader must also stop at
        /// MAX_NB_ASSEMBLIES.
        /// </summary>
        private int m_nbAssemblies = 0;
        private const int PAGE_MAIN = 3;

        /// <summary>
        /// Set by EnableLog. ConfigureApplication reads it to create the log once the
        /// caption-specific settings are known, for the case where EnableLog ran too early to do
        /// so.
        /// </summary>
        private bool m_bLogEnabled = false;
        /// <summary>
        /// Log name taken from resources. ConfigureApplication inserts "_&lt;caption&gt;" before
        /// every dot, so a name with one dot such as name.ext becomes name_Pelrevan CONEXPP.ext for
        /// the default caption.
        /// </summary>
        private string m_LogFileName = Pelrevan.CONEXPP.Properties.Resources.ConexPP;

        private NumberFormatInfo m_DefaultNumberFormatInfo;

        /// <summary>
        /// Caption used for the window title and as the suffix of the settings and log file names.
        /// It starts as "Pelrevan CONEXPP", and StartApplet replaces it with the Caption parameter
        /// when one is given.
        /// </summary>
        private string m_strAppletName = String.Format("Pelrevan {0}", STR_NAME);
        private string m_strControllerAddress = "1";

        /// <summary>
        /// Settings object returned by ConfigurationManager.GetInstance. It stays null until
        /// ReadXMLConfigurationFile runs, and ConfigureApplication loads it again from the
        /// per-caption file. Most methods read it without a null check, so they depend on that load
        /// having succeeded.
        /// </summary>
        private ConfigurationManager m_configManager = null;

        /// <summary>
        /// Root directory: the parent of the folder that holds the executing assembly. The Config
        /// folder and the log folder are built under it, and the Bin and Scripts1 paths come from
        /// the same directory; for an assembly in Root\Bin the root is Root.
        /// </summary>
        private string m_assemblyPath = string.Empty;

        private const string STR_NAME = "CONEXPP";
        /// <summary>
        /// Path of the shipped settings file without the caption suffix. ConfigureApplication
        /// changes only the working path fields, so these two keep pointing at the file that is
        /// copied when a caption has no settings file yet.
        /// </summary>
        private string m_configurationXMLDefaultPath;
        private string m_configurationXMLDefaultFullPath;

        /// <summary>
        /// One memorized-position manager per controller address, at index address - 1, so address
        /// 3 uses element 2. ReadXMLConfigurationFile creates a fresh set each time it runs.
        /// </summary>
        private MemorizedPositionManager[] m_memorizedPositionManager = null;

        #region delegate

        /// <summary>
        /// Signatures used with Control.Invoke, so the discovery thread can update the progress
        /// bar, the detected-axis list and the Add, Remove and Discover buttons on the UI thread.
        /// SetComboBox also returns the list's item count to the worker.
        /// </summary>
        delegate void SetProgressBarCurrentIndex(int index);
        delegate int SetComboBox(int index);
        delegate void SetDiscoverButton(string strValue, bool bEnabled);
        delegate void SetAddButton(bool bEnabled);

        delegate void SetRemoveButton(bool bEnabled);

        /// <summary>
        /// Discovery worker. At most one exists at a time: StartDiscover first calls StopDiscover,
        /// which waits for the old thread to end and then clears this field.
        /// </summary>
        private Thread m_threadDiscover = null;
        #endregion

        /// <summary>
        /// Delegate instances are created once in the constructor. Each one points back at the
        /// method that uses it, so a call from the worker thread re-enters that same method on the
        /// UI thread.
        /// </summary>
        SetProgressBarCurrentIndex m_setProgressBarDelegate;
        SetComboBox m_setDetectedAxisComboBoxDelegate;
        SetDiscoverButton m_setDiscoverButtonDelegate;
        SetAddButton m_setAddButtonDelegate;

        SetRemoveButton m_setRemoveButtonDelegate;

        #endregion

        #region controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tabPageParameters;
        private System.Windows.Forms.TabPage tabPageAddress;
        private Pelrevan.CONEXPP.AppletToolBox.AxisComboBox axisComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBoxInit;
        private System.Windows.Forms.Button buttonMemorizeCurrentPosition;
        private System.Windows.Forms.Button buttonAction_Jogging;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btRight;
        private System.Windows.Forms.Button btLeft;
        private Pelrevan.CONEXPP.AppletToolBox.SlideVertical slideVertical1;
        private System.Windows.Forms.TextBox textBoxVelocity_Jogging;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageDiagnostics;
        private System.Windows.Forms.ListBox listBoxCommandHistory;
        private System.Windows.Forms.RichTextBox richTextBoxResponse;
        private System.Windows.Forms.TextBox textBoxCommand;
        private System.Windows.Forms.Label labelCmdhistotry;
        private System.Windows.Forms.Button buttonSendFileCmdsX;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Label labelResponse;
        private System.Windows.Forms.Label labelCommand;
        private System.Windows.Forms.GroupBox groupBoxControllerPoolSetting;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonDiscover;
        private Pelrevan.CONEXPP.AppletToolBox.AxisComboBox selectedAxisComboBox;
        private System.Windows.Forms.Button buttonAdd;
        private Pelrevan.CONEXPP.AppletToolBox.AxisComboBox detectedAxisComboBox;
        private System.Windows.Forms.GroupBox groupBoxControllerAddressSetting;
        private System.Windows.Forms.Button buttonSetAddress;
        private System.Windows.Forms.Label labelDiagnosticsNote;
        private System.Windows.Forms.ComboBox comboBoxAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar progressBarDiscovering;
        private System.Windows.Forms.Label m_labelMainMessage;
        private System.Windows.Forms.Label m_labelParametersMessage;
        private System.Windows.Forms.ProgressBar progressBarAddressSetting;
        private System.Windows.Forms.Label labelAddressInstructions;
        private System.Windows.Forms.Label m_labelAddressMessage;
        private System.Windows.Forms.Label m_labelDiagnosticMessage;
        private System.Windows.Forms.Label m_labelAboutMessage;
        private System.Windows.Forms.Label m_labelXMLConfigurationMessage;
        private MainControl m_main;
        private Pelrevan.CONEXPP.AppletToolBox.MemorizePositionListBox memorizePositionListBox1;
        private Pelrevan.CONEXPP.Controls.ParametersPP m_parametersPP;
        private System.Windows.Forms.Label labelResponseHistory;
        private System.Windows.Forms.Label labelAddressNote;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.Label labelStep;
        #endregion

        #region public
        /// <summary>
        /// Exposes the list of selected controller addresses on the Address page; the getter
        /// returns the AxisComboBox typed as a plain ComboBox.
        /// </summary>
        public ComboBox SelectedAxisComboBox
        {
            get
            {
                return selectedAxisComboBox; 
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Order matters here. The Invoke delegates and file paths are set first.
        /// InitializeComponent must create the controls before ReadXMLConfigurationFile fills the
        /// position list and the axis lists. The device and the hosted controls get their form
        /// reference only after that. Any exception is shown in a message box and swallowed, so the
        /// form can exist with part of this setup not done.
        /// </summary>
        public CONEXPPApplet()
        {
            try
            {
                this.m_setProgressBarDelegate = new SetProgressBarCurrentIndex(this.UpdateCurrentprogressBar);
                this.m_setDetectedAxisComboBoxDelegate = new SetComboBox(this.UpdateDetectedAxisComboBox);
                this.m_setRemoveButtonDelegate = new SetRemoveButton(this.UpdateRemoveButton);
                this.m_setAddButtonDelegate = new SetAddButton(this.UpdateAddButton);
                this.m_setDiscoverButtonDelegate = new SetDiscoverButton(this.UpdateDiscoverButton);

                LogSource = Pelrevan.CONEXPP.Properties.Resources.LogSource;

                m_strAssName = new string[MAX_NB_ASSEMBLIES];
                m_strAssVers = new string[MAX_NB_ASSEMBLIES];

                // Example: if the assembly runs from Root\Bin, m_assemblyPath is Root, and the
                // settings path becomes Root\Config\Pelrevan.CONEXPP.Configuration.xml.
                m_assemblyPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;

                // Until ConfigureApplication adds the caption suffix, the working and default
                // settings paths set below name the same file.
                m_configurationPath = "\\Config\\";
                m_configurationXMLFileName = String.Format("Pelrevan.{0}.Configuration.xml", STR_NAME);
                m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
                m_configurationXMLDefaultPath = m_configurationXMLPath;
                m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;
                m_configurationXMLDefaultFullPath = m_assemblyPath + m_configurationXMLDefaultPath;
                
                InitializeComponent();
               
                // This first read uses the file without the caption suffix, because the caption
                // arrives later in StartApplet.
                ReadXMLConfigurationFile();

                // Gives the device and both hosted controls a reference to this form through its
                // form interface.
                m_ConexDevice.FormInterface = this;
                m_main.FormInterface = this;
                m_parametersPP.FormInterface = this;

                m_lastTabPage = new TabPage();
                // Removing the About page and adding it again moves it to the end of the tab list,
                // because TabPages.Add appends.
                tabControl.TabPages.Remove(tabPageAbout);
                tabControl.TabPages.Add(tabPageAbout);
                // The form starts with every waiting-message label hidden.
                tabPageHideWaitingMessage();

                // Base-class delegate for status list updates, bound here to UpdateStatusListbox.
                m_setListBoxDelegate = new SetListboxStatusValue(UpdateStatusListbox);
                if (m_ConexDevice != null)
                {
                    // The position and limit events drive the Main page slider through
                    // m_ConexDevice_PositionChanged and m_ConexDevice_LimitChanged.
                    m_ConexDevice.PositionChanged += new ChangedPositionHandler(m_ConexDevice_PositionChanged);
                    m_ConexDevice.LimitChanged += new ChangedLimitHandler(m_ConexDevice_LimitChanged);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("CONEXPPApplet " + ex.Message);
            }
        }

        #endregion

        #region private

        #region AppletBaseForm

        public void EnableLog(bool bEnabled)
        {
            m_bLogEnabled = bEnabled;

            if (bEnabled == true)
            {
                // The log is created once. Later calls with true keep the existing log, and false
                // only clears the flag. Before StartApplet has read the caption's settings, only the
                // flag is set, and ConfigureApplication creates the log from those settings.
                if (ConexLog == null && m_xmlGridsetup != null)
                {
                    InitializeLog();
                    // The log folder is the root, plus the configured LogPath, plus a trailing
                    // backslash; with LogPath "\Logs" the files go to Root\Logs\. The path is set
                    // before GetLog creates the log.
                    LogManager.Instance.SetBaseProperty("logFilePath", m_assemblyPath + m_configManager.Config.LoggingConfiguration.LogPath + "\\");
                    ConexLog = LogManager.Instance.GetLog(m_LogFileName);

                    if (ConexLog != null)
                    {
                        // The configured level is passed as the text of its integer value, so a
                        // level whose underlying value is 2 is sent as "2".
                        LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((Int32)m_configManager.Config.LoggingConfiguration.Level).ToString());

                        ConexLog.Info(LogSource, Pelrevan.CONEXPP.Properties.Resources.Load_Config);
                        ConexLog.Info(LogSource, Pelrevan.CONEXPP.Properties.Resources.Log_Initialze);
                    }
                }
            }
        }
        #endregion

        //*****************************************************************************
        //
        // IsOpened
        //
        //*****************************************************************************
        public bool IsOpened()
        {
            // Reports whether the device's communication is open; most page actions check this
            // before they talk to the controller.
            return m_ConexDevice.IsOpened;
        }

        //*****************************************************************************
        //
        // GetMemorizedPositionsString
        //
        //*****************************************************************************
        private string GetMemorizedPositionsString(int index)
        {
            // Maps a zero-based index to the stored list RollingBuffer(index + 1). Index 2 gives
            // RollingBuffer3, the same attribute saveMemorizedPositions writes for address 3.
            // Indexes outside 0 to 30 return an empty string, and this form only passes 0 to 3.
            string strResult = string.Empty;

            switch (index)
            {
                case 0:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer1;
                    break;
                case 1:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer2;
                    break;
                case 2:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer3;
                    break;
                case 3:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer4;
                    break;
                case 4:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer5;
                    break;
                case 5:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer6;
                    break;
                case 6:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer7;
                    break;
                case 7:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer8;
                    break;
                case 8:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer9;
                    break;
                case 9:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer10;
                    break;
                case 10:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer11;
                    break;
                case 11:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer12;
                    break;
                case 12:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer13;
                    break;
                case 13:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer14;
                    break;
                case 14:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer15;
                    break;
                case 15:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer16;
                    break;
                case 16:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer17;
                    break;
                case 17:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer18;
                    break;
                case 18:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer19;
                    break;
                case 19:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer20;
                    break;
                case 20:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer21;
                    break;
                case 21:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer22;
                    break;
                case 22:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer23;
                    break;
                case 23:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer24;
                    break;
                case 24:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer25;
                    break;
                case 25:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer26;
                    break;
                case 26:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer27;
                    break;
                case 27:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer28;
                    break;
                case 28:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer29;
                    break;
                case 29:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer30;
                    break;
                case 30:
                    strResult = m_configManager.Config.MemorizedPositions.RollingBuffer31;
                    break;
            }

            return strResult;
        }

        //*****************************************************************************
        //
        // ReadXMLConfigurationFile
        //
        //*****************************************************************************
        private void ReadXMLConfigurationFile()
        {
            // Loads the settings from m_configurationXMLFullPath, first copying the default file
            // there if it does not exist. It then applies them: the polling interval and
            // controller address go to the device, the buffer depth and stored lists go to four
            // new memorized-position managers, and the saved address goes to both axis lists. It
            // runs once from the constructor on the default file and again from
            // ConfigureApplication on the per-caption file.
            try
            {
                m_configManager = ConfigurationManager.GetInstance();
                if (m_configManager != null)
                {
                    // For a path read for the first time, the shipped default is copied so that
                    // the load below reads a file of its own. When both paths are the same and the
                    // file does not exist, File.Copy raises FileNotFoundException, which the
                    // IOException handler below catches.
                    if (!File.Exists(m_configurationXMLFullPath))
                    {
                        File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                    }

                    m_configManager.loadConfiguration(m_configurationXMLFullPath);

                    if (m_ConexDevice != null)
                    {
                        // The polling interval comes straight from
                        // InstrumentInformation.PollingInterval.
                        m_ConexDevice.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;

                        // An empty address leaves the device's address unchanged. Otherwise any
                        // value outside 1 to 31 falls back to 1: "0" or "40" become 1, and "3"
                        // stays 3. Text that is not a number makes Convert.ToInt32 throw
                        // FormatException, which the handlers here do not catch, so it reaches the
                        // caller.
                        if (!String.IsNullOrEmpty(m_configManager.Config.SelectedAddress.ControllerAddress))
                        {
                            int address = Convert.ToInt32(m_configManager.Config.SelectedAddress.ControllerAddress);
                            if ((address < 1) || (address > 31))
                                address = 1;

                            m_ConexDevice.ControllerAddress = address;
                        }
                    }

                    m_memorizedPositionManager = new MemorizedPositionManager[NB_MAX_AXES];
                    for (int i = 0; i < NB_MAX_AXES; i++)
                    {
                        // Each manager is created with the argument 1, subscribed to Changed, and
                        // given the buffer depth and its stored list; all four share one Changed
                        // handler.
                        m_memorizedPositionManager[i] = new MemorizedPositionManager(1);

                        if (m_memorizedPositionManager[i] != null)
                        {
                            m_memorizedPositionManager[i].Changed += new MemorizedPositionManager.ListChangeHandler(memorizedPositionManager_Changed);
                            m_memorizedPositionManager[i].MaxMemorizePosition = m_configManager.Config.MemorizedPositions.BufferDepth;
                            m_memorizedPositionManager[i].ConfigurationString = GetMemorizedPositionsString(i);
                        }
                    }
                    // The list box starts on address 1's manager; updateMemorizedPositions
                    // switches it to the selected address later.
                    memorizePositionListBox1.MemorizedPositionManager = m_memorizedPositionManager[0];

                    // Both axis lists take the saved address text, so the form opens with that
                    // controller selected.
                    axisComboBox.SelectedAxesString = m_configManager.Config.SelectedAddress.ControllerAddress;
                    selectedAxisComboBox.SelectedAxesString = m_configManager.Config.SelectedAddress.ControllerAddress;
                }
            }
            catch (DirectoryNotFoundException ex)
            {                
                // These errors are logged only when a log is already open; otherwise they are
                // dropped.
                if (ConexLog != null)
                    ConexLog.Error(LogSource, Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
            }
            catch (IOException ex)
            {
                // DirectoryNotFoundException derives from IOException, so its handler has to come
                // first; both handle the error the same way.
                if (ConexLog != null)
                    ConexLog.Error(LogSource, Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
            }
        }

        //*****************************************************************************
        //
        // ConfigureApplication
        //
        //*****************************************************************************
        private void ConfigureApplication()
        {
            // Builds the per-caption file names, makes sure the settings file exists, creates the
            // XmlGrid editor on it, reads the settings again from it and creates the log if
            // logging was requested. StartApplet calls it before opening the device, because
            // InitApplet writes the address into m_xmlGridsetup.
            try
            {
                string strInstance = m_strAppletName;
                // Characters that are not allowed in Windows file names become underscores: a
                // caption "Stage A/B: X" becomes "Stage A_B_ X".
                Char[] charSpecialSymbols = { '\\', '/', ':', '*', '?', '<', '>', '|' };

                foreach (Char c in charSpecialSymbols)
                {
                    strInstance = strInstance.Replace(c, '_');
                }

                // The sanitised caption becomes a suffix before ".xml", so each applet caption
                // gets its own settings file. For example, the caption "Pelrevan CONEXPP" gives
                // "Pelrevan.CONEXPP.Configuration_Pelrevan CONEXPP.xml". Only the file name changes,
                // and the default path is kept for the copy below.
                m_configurationXMLFileName = m_configurationXMLFileName.Replace(".xml", String.Format("_{0}.xml", strInstance));
                m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
                m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;

                // Replace changes every dot, so a log name with two dots gets the caption suffix
                // twice.
                m_LogFileName = m_LogFileName.Replace(".", String.Format("_{0}.", strInstance)); 

                // A caption that has no settings file yet starts from a copy of the shipped
                // default.
                if (!File.Exists(m_configurationXMLFullPath))
                {
                    File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                }

                // The grid editor works on the per-caption file. FillSetupController docks it in
                // the Setup panel, and the save methods write through its document.
                m_xmlGridsetup = new XmlGrid(m_configurationXMLFullPath);

                labelDiagnosticsNote.Text = Pelrevan.CONEXPP.Properties.Resources.NoteDiagnosticsPage;
                labelAddressInstructions.Text = Pelrevan.CONEXPP.Properties.Resources.MessageAddressSetting;
                labelAddressNote.Text = Pelrevan.CONEXPP.Properties.Resources.MessageAddressNote;

                // Second read: m_configurationXMLFullPath now points at the per-caption file, so
                // the device settings, the memorized-position managers and the axis lists are
                // rebuilt from it.
                ReadXMLConfigurationFile();

                // Runs when logging was switched on earlier; if ConexLog already exists, nothing
                // is created again.
                if (m_bLogEnabled )
                {
                    if (ConexLog == null)
                    {
                        InitializeLog();
                        LogManager.Instance.SetBaseProperty("logFilePath", m_assemblyPath + m_configManager.Config.LoggingConfiguration.LogPath + "\\");
                        ConexLog = LogManager.Instance.GetLog(m_LogFileName);

                        if (ConexLog != null)
                        {
                            LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((Int32)m_configManager.Config.LoggingConfiguration.Level).ToString());

                            ConexLog.Info(LogSource, Pelrevan.CONEXPP.Properties.Resources.Load_Config);
                            ConexLog.Info(LogSource, Pelrevan.CONEXPP.Properties.Resources.Log_Initialze);
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // File errors go to the status list as well as to the log, because the log may not
                // exist yet.
                InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
                
                if (ConexLog != null)
                    ConexLog.Error(LogSource, Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
            }
            catch (IOException ex)
            {
                InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
                
                if (ConexLog != null)
                    ConexLog.Error(LogSource, Pelrevan.CONEXPP.Properties.Resources.Error_Path + ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is shown in a message box titled with the InitializeFailed
                // text, and StartApplet then continues.
                MessageBox.Show(ex.Message, Pelrevan.CONEXPP.Properties.Resources.InitializeFailed);
            }
        }

        //*****************************************************************************
        //
        // InitApplet
        //
        //*****************************************************************************
        private bool InitApplet(string deviceKey, DeviceInterface dev)
        {
            // Opens the device for the given instrument key. On failure the device is stopped and
            // the key returned by InitializeApplet is shown in the status list. On success the
            // controller address is written into the settings grid, which needs the m_xmlGridsetup
            // created by ConfigureApplication. The result tells StartApplet whether to hand the
            // device to the controls.
            string strInstrumentKey;
            bool bResult = dev.InitializeApplet(deviceKey, out strInstrumentKey);

            if (!bResult)
            {
                dev.StopApplet();
                if (ConexLog != null)
                    ConexLog.Error(LogSource, Pelrevan.CONEXPP.Properties.Resources.Communication_Initialization_Fail);
                labelStatusBar.Text = Pelrevan.CONEXPP.Properties.Resources.InitializeFailed;
                listBoxStatus.Items.Add(Pelrevan.CONEXPP.Properties.Resources.Communication_Initialization_Fail + ": " + strInstrumentKey);
            }
            else
            {
                saveSelectedAddress();

                if (ConexLog != null)
                    ConexLog.Info(LogSource, Pelrevan.CONEXPP.Properties.Resources.Communication_Initialized);
                labelStatusBar.Text = Pelrevan.CONEXPP.Properties.Resources.Initialized;
            }

            return bResult;
        }

        //*****************************************************************************
        //
        // UpdateTabVisible
        //
        //*****************************************************************************
        public void UpdateTabVisible(bool hasDevice)
        {
            // Shows Main and Diagnostics only when a device exists. Main is inserted at position 1
            // and Diagnostics at position 2, so both follow the first tab. Pages that are already
            // present stay where they are, and the other pages are not touched.
            int index = 1;

            if (hasDevice == false)
            {
                if (tabControl.TabPages.Contains(tabPageMain)) tabControl.TabPages.Remove(tabPageMain);
                if (tabControl.TabPages.Contains(tabPageDiagnostics)) tabControl.TabPages.Remove(tabPageDiagnostics);
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageMain)) tabControl.TabPages.Insert(index, tabPageMain);
                index += 1;
                if (!tabControl.TabPages.Contains(tabPageDiagnostics)) tabControl.TabPages.Insert(index, tabPageDiagnostics);
                index += 1;
            }
        }

        //*****************************************************************************
        //
        // StartApplet
        //
        //*****************************************************************************
        public override void StartApplet(string[] parameterName, string[] parameterValue)
        {
            // Convert arrays to lists
            List<string> parameterNameslist = parameterName.ToList();
            // Names and values are paired by position, so the name at position k takes its value
            // from position k of parameterValue.
            List<string> parameterValuelist = parameterValue.ToList();

            // Only the first "Caption" entry counts, because IndexOf returns the first match.
            if (parameterNameslist.Contains("Caption"))
                m_strAppletName = parameterValuelist[parameterNameslist.IndexOf("Caption")];

            this.Text = m_strAppletName;

            // This must run before InitApplet. It sets the per-caption file, loads the settings
            // and creates m_xmlGridsetup, which saveSelectedAddress needs.
            ConfigureApplication();

            bool bInitAppletOk = false;

            string strCaption = string.Empty;

            // Every parameter whose name contains "InstrumentKey", for example "InstrumentKey1",
            // is collected, but only the first one found is used to open the device.
            List<string> instrumentKeys = new List<string>();
            for (int valueIndex = 0; valueIndex < parameterNameslist.Count; valueIndex++)
            {
                if ((parameterNameslist[valueIndex]).Contains("InstrumentKey"))
                {
                    instrumentKeys.Add(parameterValuelist[valueIndex]);
                }
            }

            if ((m_ConexDevice != null) && (instrumentKeys.Count > 0))
            {
                bInitAppletOk = InitApplet(instrumentKeys[0],m_ConexDevice);
            }

            // On success every control and manager is bound to the device; on failure they are
            // bound to null, so they run without one.
            if (bInitAppletOk == true)
            {
                axisComboBox.initializeInterface(m_ConexDevice);
                selectedAxisComboBox.initializeInterface(m_ConexDevice);
                detectedAxisComboBox.initializeInterface(m_ConexDevice);

                m_main.initializeInterface(m_ConexDevice, bInitAppletOk);
                m_parametersPP.initializeInterface(m_ConexDevice, bInitAppletOk);

                // Each manager is bound with the argument 0 and the device.
                for (int i = 0; i < NB_MAX_AXES; i++)
                    m_memorizedPositionManager[i].initializeInterface(0, m_ConexDevice);
            }
            else
            {
                axisComboBox.initializeInterface(null);
                selectedAxisComboBox.initializeInterface(null);
                detectedAxisComboBox.initializeInterface(null);

                m_main.initializeInterface(null, false);
                m_parametersPP.initializeInterface(null, false);

                for (int i = 0; i < NB_MAX_AXES; i++)
                    m_memorizedPositionManager[i].initializeInterface(0, null);
            }

            // A closed device disables the Diagnostics send buttons and forces the Setup tab. An
            // open device enables them according to the command text.
            if (m_ConexDevice != null && !m_ConexDevice.IsOpened)
                DisableAllWhenNotCommunicating();
            else
                EnableBtnFrmDiagnosticTab();

            // Tab visibility follows m_main.Device, which initializeInterface above set to the
            // device or to null.
            UpdateTabVisible(m_main.Device != null);

            // On success the device starts at axis 1, with the Main tab selected.
            if (m_ConexDevice != null && m_ConexDevice.IsOpened)
            {
                m_ConexDevice.Axis = 1;
                tabControl.SelectedTab = tabPageMain;
                // The list shows the positions the settings hold for the selected address.
                updateMemorizedPositions();
            }

            // Records the page shown after start-up as the last active tab.
            m_lastTabPage = tabControl.SelectedTab;

            // The title is set again: to the caption when one is given, otherwise to a single
            // space, which replaces the default name set earlier.
            if (parameterNameslist.Contains("Caption"))
                strCaption = parameterValuelist[parameterNameslist.IndexOf("Caption")];
            else
                strCaption = " ";

            this.Text = strCaption;
        }

        //*****************************************************************************
        //
        // StopApplet
        //
        //*****************************************************************************
        public void StopApplet()
        {
            // Close raises FormClosing and FormClosed, so polling stops and settings are saved
            // there, and the device's StopApplet runs a second time in CONEXPPApplet_FormClosed.
            m_ConexDevice.StopApplet();
            Close();
        }

        //*****************************************************************************
        //
        // CONEXPPApplet_Load
        //
        //*****************************************************************************
        private void CONEXPPApplet_Load(object sender, EventArgs e)
        {
            // Runs when the form loads. The settings grid is docked in the Setup panel, the About
            // list is filled, and the header text comes from the assembly's description attribute.
            // An exception from any step, including a missing attribute at index [0], is logged
            // when a log exists, and the rest of the load is skipped.
            try
            {
                FillSetupController();

                FillAboutDataGrid();

                textBoxAboutHeader.Text = ((AssemblyDescriptionAttribute)this.GetType().Assembly
                    .GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;

                // While communication runs, the Main page opens with polling; otherwise the Setup
                // page opens.
                if (!m_ConexDevice.m_CommunicationIsStopped)
                {
                    tabControl.SelectedTab = tabPageMain;
                    selectMainPage();
                }
                else
                {
                    tabControl.SelectedTab = tabPageSetUp;
                    selectConfigurationPage();
                }
            }
            catch (Exception ex)
            {
                if (ConexLog != null)
                    ConexLog.Error(LogSource, "CONEXPPApplet_Load exception: " + ex.Message);
            }
        }

        //*****************************************************************************
        //
        // CONEXPPApplet_FormClosing
        //
        //*****************************************************************************
        private void CONEXPPApplet_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The discovery thread is stopped first, so it no longer updates controls while
                // the form closes.
                StopDiscover();

                if (m_ConexDevice != null)
                {
                    m_ConexDevice.StopPolling();
                    // Polling is stopped before leaving configuration mode, so no poll request is
                    // sent while the controller changes state. The state is read first, since a
                    // command from the Diagnostics page may have changed it.
                    m_ConexDevice.UpdateControllerState();
                    m_ConexDevice.ExitConfiguration();
                }

                // The positions and address are written into the grid document first and the grid
                // is saved afterwards, so the saved file includes them. Exceptions are ignored, so
                // an error here does not stop the form from closing.
                SaveInConfiguration();
                SaveXMLConfiguration();
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // CONEXPPApplet_FormClosed
        //
        //*****************************************************************************
        private void CONEXPPApplet_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the device once the form is gone; errors are ignored.
            try
            {
                if (m_ConexDevice != null)
                    m_ConexDevice.StopApplet();
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // axisComboBox_SelectedAxisChanged
        //
        //*****************************************************************************
        void axisComboBox_SelectedAxisChanged(object sender, EventArgs e)
        {
            // Runs when another address is picked in axisComboBox. Nothing happens for address 0,
            // for the address already in use, or when the device is closed. Otherwise polling
            // stops, pending data is cleared and the old controller leaves configuration mode
            // before the device switches address. Then the version, state, position, limits,
            // acceleration and velocity are read from the new controller before the page and its
            // memorized positions are refreshed.
            if (m_ConexDevice != null)
            {
                if (axisComboBox.SelectedAxisAddress > 0 && axisComboBox.SelectedAxisAddress != m_ConexDevice.ControllerAddress)
                {
                    if (m_ConexDevice.IsOpened)
                    {
                        // Shows the waiting message on Main or Parameters while the blocking
                        // device calls below run on the UI thread.
                        tabPageShowWaitingMessage();

                        m_ConexDevice.StopPolling();
                        m_ConexDevice.ClearDeviceBuffer();
                        m_ConexDevice.UpdateControllerState();
                        m_ConexDevice.ExitConfiguration();
                        
                        m_ConexDevice.ControllerAddress = axisComboBox.SelectedAxisAddress;
                        m_ConexDevice.Axis = axisComboBox.SelectedAxisAddress;

                        m_ConexDevice.GetControllerVersion();
                        m_ConexDevice.UpdateControllerState();
                        m_ConexDevice.UpdateCurrentPosition();
                        m_ConexDevice.UpdateLimits();
                        m_ConexDevice.UpdateAcceleration();
                        m_ConexDevice.UpdateVelocity();

                        tabPageHideWaitingMessage();
                        // Applies the current page's settings again; on Main this restarts the
                        // polling that was stopped above.
                        tabPageSelect(false);
                        updateMemorizedPositions();
                    }
                }
            }
        }

        //*****************************************************************************
        //
        // tabPageShowWaitingMessage
        //
        //*****************************************************************************
        private void tabPageShowWaitingMessage()
        {
            if (axisComboBox.SelectedAxisAddress > 0 )
            {
                if ((tabControl.SelectedTab == tabPageParameters)|| (tabControl.SelectedTab == tabPageMain))
                    showMessage(Pelrevan.CONEXPP.Properties.Resources.MessageWaiting);
            }
        }

        //*****************************************************************************
        //
        // tabPageHideWaitingMessage
        //
        //*****************************************************************************
        public void tabPageHideWaitingMessage()
        {
            hideMessage();
        }

        //*****************************************************************************
        //
        // hideMessage
        //
        //*****************************************************************************
        public void hideMessage()
        {
            m_labelMainMessage.Visible = false;
            // Update repaints the label at once, so the change shows even when the UI thread goes
            // straight on to device calls.
            m_labelMainMessage.Update();

            m_labelParametersMessage.Visible = false;
            m_labelParametersMessage.Update();

            m_labelAddressMessage.Visible = false;
            m_labelAddressMessage.Update();

            m_labelDiagnosticMessage.Visible = false;
            m_labelDiagnosticMessage.Update();

            m_labelAboutMessage.Visible = false;
            m_labelAboutMessage.Update();

            m_labelXMLConfigurationMessage.Visible = false;
            m_labelXMLConfigurationMessage.Update();
        }

        //*****************************************************************************
        //
        // showMessage
        //
        //*****************************************************************************
        public void showMessage(string strMessage)
        {
            // The same text goes to the message label of every page, so it shows on whichever tab
            // is open.
            m_labelMainMessage.Text = strMessage;
            m_labelMainMessage.Visible = true;
            m_labelMainMessage.Update();

            m_labelParametersMessage.Text = strMessage;
            m_labelParametersMessage.Visible = true;
            m_labelParametersMessage.Update();

            m_labelAddressMessage.Text = strMessage;
            m_labelAddressMessage.Visible = true;
            m_labelAddressMessage.Update();

            m_labelDiagnosticMessage.Text = strMessage;
            m_labelDiagnosticMessage.Visible = true;
            m_labelDiagnosticMessage.Update();

            m_labelAboutMessage.Text = strMessage;
            m_labelAboutMessage.Visible = true;
            m_labelAboutMessage.Update();

            m_labelXMLConfigurationMessage.Text = strMessage;
            m_labelXMLConfigurationMessage.Visible = true;
            m_labelXMLConfigurationMessage.Update();
        }

        //*****************************************************************************
        //
        // tabControl_KeyPress
        //
        //*****************************************************************************
        private void tabControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This handler is also attached to textBoxCommand, so pressing Enter while typing
            // sends the command; on other tabs Enter does nothing here.
            if (e.KeyChar == '\r') //Keypad/Enter key pressed
            {
                if (tabControl.SelectedTab == tabPageDiagnostics)
                    Send(m_ConexDevice);
            }
        }

        //*****************************************************************************
        //
        // tabPageAddress_Click
        //
        //*****************************************************************************
        private void tabPageAddress_Click(object sender, EventArgs e)
        {
            InsertTextInStatusListBox("tabPageAddress_Click: " + e.ToString());
        }

        //*****************************************************************************
        //
        // tabControl_Selected
        //
        //*****************************************************************************
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Leaving Main while m_main reports a running cycle asks for confirmation. Yes stops
            // the motion and applies the new page. No selects Main again, which raises Selected
            // once more; with Main selected, that call runs tabPageSelect(true).
            if (m_main.IsCycleInProgress() == true && tabControl.SelectedTab != tabPageMain )
            {
                DialogResult result = MessageBox.Show(Pelrevan.CONEXPP.Properties.Resources.Message_CycleInProgress, "Caution", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    m_main.StopMotion();
                    tabPageSelect(true);
                }
                else
                {
                    tabControl.SelectedTab = tabPageMain;
                    tabControl.Update();
                }
            }
            else
                tabPageSelect(true);
        }

        //*****************************************************************************
        //
        // tabPageSelect
        //
        //*****************************************************************************
        private void tabPageSelect(bool bSelectedTab)
        {
            // Nothing changes while no address is selected (address 0). The pages map to
            // updatePage as follows: Main shows the axis list and polls; Parameters and About show
            // the list without polling; Address, Diagnostics and Setup hide it and stop polling.
            // No page here asks for configuration mode.
            if (axisComboBox.SelectedAxisAddress > 0 )
            {
                if (tabControl.SelectedTab == tabPageDiagnostics)
                    selectDiagnosticsPage();
                else if (tabControl.SelectedTab == tabPageAddress)
                    selectAddressPage();
                else if (tabControl.SelectedTab == tabPageParameters)
                    selectParametersPage(bSelectedTab);
                else if (tabControl.SelectedTab == tabPageMain)
                    selectMainPage();
                else if (tabControl.SelectedTab == tabPageSetUp)
                    selectConfigurationPage();
                else if (tabControl.SelectedTab == tabPageAbout)
                    selectAboutPage();
                else
                    updatePage(true, false, false);
            }
        }

        //*****************************************************************************
        //
        // selectMainPage
        //
        //*****************************************************************************
        private void selectMainPage()
        {
            // This is the only page that passes true for polling, so returning to Main restarts
            // the polling that other pages stopped.
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(true, true, false);
            if (m_ConexDevice != null)
                m_main.UpdateMotionParameters();
        }

        //*****************************************************************************
        //
        // selectParametersPage
        //
        //*****************************************************************************
        private void selectParametersPage(bool bSelectedPage)
        {
            // Each time the page is selected, the parameters control is made visible and
            // ReadConfigurationParameters is called on it, with the control itself passed as the
            // argument.
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(true, false, false);
            if (m_ConexDevice != null)
            {
                m_parametersPP.Visible = true;
                m_parametersPP.ReadConfigurationParameters(m_parametersPP);
            }
        }

        //*****************************************************************************
        //
        // selectAddressPage
        //
        //*****************************************************************************
        private void selectAddressPage()
        {
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(false, false, false);
        }
        
        //*****************************************************************************
        //
        // selectDiagnosticsPage
        //
        //*****************************************************************************
        private void selectDiagnosticsPage()
        {
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(false, false, false);
        }

        //*****************************************************************************
        //
        // selectConfigurationPage
        //
        //*****************************************************************************
        private void selectConfigurationPage()
        {
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(false, false, false);
        }

        //*****************************************************************************
        //
        // selectAboutPage
        //
        //*****************************************************************************
        private void selectAboutPage()
        {
            m_lastTabPage = tabControl.SelectedTab;
            updatePage(true, false, false);
            // The About list is rebuilt each time the page opens, so the controller version and
            // the assembly list are current.
            FillAboutDataGrid();
        }

        //*****************************************************************************
        //
        // updatePage
        //
        //*****************************************************************************
        private bool updatePage(bool bShowAxis, bool bPolling, bool bConfiguration)
        {
            // Applies a page's needs: it shows or hides axisComboBox and, when the device is open,
            // sets polling and configuration mode. Polling is stopped before the state is read and
            // is restarted only at the end. For Diagnostics (false, false, false) the list is
            // hidden, polling stops, the state is read, and the controller leaves configuration
            // mode if it was in it. The result is false only when entering configuration mode
            // fails; a closed device gives true.
            bool bReturn = true;

            axisComboBox.Visible = bShowAxis;

            if (m_ConexDevice != null && m_ConexDevice.IsOpened)
            {
                if (bPolling == false)
                    m_ConexDevice.StopPolling();

                // The state is refreshed before IsInConfiguration is checked below, so the check
                // sees the controller's current mode.
                m_ConexDevice.UpdateControllerState();
                
                if (bConfiguration)
                {
                    bReturn = m_ConexDevice.GoToConfiguration();
                }
                else
                {
                    if (m_ConexDevice.IsInConfiguration())
                    {
                        m_ConexDevice.ExitConfiguration();
                    }
                }

                if (bPolling == true)
                    m_ConexDevice.StartPolling();
            }

            return bReturn;
        }

        //*****************************************************************************
        //
        // updateMemorizedPositions
        //
        //*****************************************************************************
        private void updateMemorizedPositions()
        {
            // Refills the list box from the manager of the selected address: address 3 uses
            // element 2, whose entries came from RollingBuffer3. An address outside 1 to 4 leaves
            // the list as it is.
            int address = axisComboBox.SelectedAxisAddress;
            if (address > 0 && address <= NB_MAX_AXES)
            {
                // Reseted clears the list before the manager is swapped in and its entries are
                // inserted in order.
                memorizePositionListBox1.Reseted();
                memorizePositionListBox1.MemorizedPositionManager = m_memorizedPositionManager[address - 1];
                for (int index = 0; index < m_memorizedPositionManager[address - 1].Count; index++)
                {
                    memorizePositionListBox1.Insert(index, m_memorizedPositionManager[address - 1].GetMemorizePosition(index));
                }
            }
        }

        //*****************************************************************************
        //
        // FillSetupController
        //
        //*****************************************************************************
        private void FillSetupController()
        {
            // Docks the grid editor created by ConfigureApplication into the Setup panel; if the
            // grid does not exist yet, nothing is added.
            try
            {
                if (m_xmlGridsetup != null)
                {
                    m_xmlGridsetup.Dock = DockStyle.Fill;
                    panelSetUp.Controls.Add(m_xmlGridsetup);
                }
            }
            catch (ArgumentException ex)
            {
                if (ConexLog != null)
                    ConexLog.Error(LogSource, "FillSetupController exception: " + ex.Message);
            }
        }

        //*****************************************************************************
        //
        // buttonSetupSave_Click
        //
        //*****************************************************************************
        private void buttonSetupSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from saving are shown in a message box instead of leaving the click
                // handler.
                SaveXMLConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*****************************************************************************
        //
        // SaveXMLConfiguration
        //
        //*****************************************************************************
        private void SaveXMLConfiguration()
        {
            // Does nothing until both the settings and the grid editor exist. The grid saves its
            // edits. Then each memorized-position manager takes the buffer depth and its stored
            // list from m_configManager again, and both axis lists select the saved address.
            if (m_configManager != null && m_xmlGridsetup != null)
            {
                m_xmlGridsetup.BtnSave_Click();

                for (int i = 0; i < NB_MAX_AXES; i++)
                {
                    m_memorizedPositionManager[i].MaxMemorizePosition = m_configManager.Config.MemorizedPositions.BufferDepth;
                    m_memorizedPositionManager[i].ConfigurationString = GetMemorizedPositionsString(i);
                }
                // The settings hold the address alone, so the lists keep their "address: description"
                // entries and select the saved address.
                axisComboBox.SelectedAxisAddress = Convert.ToInt32(m_configManager.Config.SelectedAddress.ControllerAddress);
                // Convert.ToInt32 throws on empty or non-numeric address text;
                // buttonSetupSave_Click shows such errors, and FormClosing ignores them.
                selectedAxisComboBox.SelectedAxisAddress = Convert.ToInt32(m_configManager.Config.SelectedAddress.ControllerAddress);

                InsertTextInStatusListBox( Pelrevan.CONEXPP.Properties.Resources.Config_Save);
                labelStatusBar.Text = Pelrevan.CONEXPP.Properties.Resources.Config_Save;

                if (m_ConexDevice != null)
                {
                    // The polling interval is written only when it has changed.
                    if ( m_ConexDevice.PollingInterval != m_configManager.Config.InstrumentInformation.PollingInterval )
                        m_ConexDevice.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                }
            }
        }

        //*****************************************************************************
        //
        // SaveInConfiguration
        //
        //*****************************************************************************
        private void SaveInConfiguration()
        {
            // Writes every address's memorized positions and the current controller address into
            // the grid document. They reach the file only when SaveXMLConfiguration runs, as it
            // does right after this in FormClosing.
            try
            {
                saveAllMemorizedPositions();
                saveSelectedAddress();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*****************************************************************************
        //
        // textBoxCommand_TextChanged
        //
        //*****************************************************************************
        private void textBoxCommand_TextChanged(object sender, EventArgs e)
        {
            // Send is enabled only for non-blank text with the device open; non-blank text with a
            // closed device leaves the button as it was.
            if (textBoxCommand.Text.Trim() == string.Empty)
            {
                buttonSend.Enabled = false;
            }
            else
            {
                if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                {
                    buttonSend.Enabled = true;
                }
            }
        }

        //*****************************************************************************
        //
        // buttonClear_Click
        //
        //*****************************************************************************
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clears the command history, the command box and the response window.
            listBoxCommandHistory.Items.Clear();
            textBoxCommand.Text = String.Empty;
            richTextBoxResponse.Text = String.Empty;
        }

        //*****************************************************************************
        //
        // buttonSend_Click
        //
        //*****************************************************************************
        private void buttonSend_Click(object sender, EventArgs e)
        {
            Send(m_ConexDevice);
        }

        //*****************************************************************************
        //
        // Send
        //
        //*****************************************************************************
        private void Send(DeviceInterface dev)
        {
            // Sends the text of textBoxCommand to dev and records the exchange. The checks use
            // m_ConexDevice while the write goes to dev; every caller passes m_ConexDevice. The
            // command box is cleared afterwards even when nothing was sent, and exceptions go to
            // the status list.
            try
            {
                if (m_ConexDevice != null)
                {
                    string strResponse = string.Empty;

                    if (m_ConexDevice.IsOpened)
                    {
                        // The upper-case copy is used only for matching, and the text is sent as
                        // typed, so "1pw1" matches PW1.
                        string strTextBoxCommand = textBoxCommand.Text.ToUpper();

                        // Any command containing OR? is refused here without being sent. It is
                        // shown with result -1, so DisplayResponse paints it as a failure, and it
                        // is still added to the history.
                        if (strTextBoxCommand.Contains("OR?"))
                        {
                            DisplayResponse(dev.ShortName, textBoxCommand.Text, "Invalid command", -1);
                            InsertTextInCommandHistoryListBox(dev.ShortName + ":" + textBoxCommand.Text.Trim());
                            InsertTextInStatusBox("");
                        }
                        else
                        {
                            // Matching is by substring and the first branch wins: "1RS" counts as
                            // a reset, "1FRS" does not, and a command holding both RS and PW1 gets
                            // only the reset message.
                            if (strTextBoxCommand.Contains("RS") && !strTextBoxCommand.Contains("FRS"))
                                InsertTextInStatusBox(Pelrevan.CONEXPP.Properties.Resources.MessageCommandRS);
                            else if (strTextBoxCommand.Contains("PW1"))
                                InsertTextInStatusBox(Pelrevan.CONEXPP.Properties.Resources.MessageConfigurationEnter);
                            else if (strTextBoxCommand.Contains("PW0"))
                                InsertTextInStatusBox(Pelrevan.CONEXPP.Properties.Resources.MessageConfigurationExit);

                            // Lets the status message paint before the blocking write.
                            Application.DoEvents();
                            int nResult = dev.WriteCommand(textBoxCommand.Text, ref strResponse);

                            // After a reset, or after entering or leaving configuration mode, the
                            // UI thread sleeps for the device's timeout so the controller can
                            // finish before the next command.
                            if (strTextBoxCommand.Contains("RS") && !strTextBoxCommand.Contains("FRS"))
                                System.Threading.Thread.Sleep(DeviceInterface.TIMEOUT_AFTER_RESET);
                            else if (strTextBoxCommand.Contains("PW1"))
                                System.Threading.Thread.Sleep(DeviceInterface.TIMEOUT_AFTER_CONFIG_COMMAND);
                            else if (strTextBoxCommand.Contains("PW0"))
                                System.Threading.Thread.Sleep(DeviceInterface.TIMEOUT_AFTER_CONFIG_COMMAND);

                            DisplayResponse(dev.ShortName, textBoxCommand.Text, strResponse, nResult);
                            InsertTextInCommandHistoryListBox(dev.ShortName + ":" + textBoxCommand.Text.Trim());
                            InsertTextInStatusBox("");

                            // The device's error check on the command runs after the response has
                            // been shown.
                            dev.CheckErrorInCommand(String.Empty, String.Empty, String.Empty, textBoxCommand.Text);
                        }
                    }
                }

                // Reached on every path that does not throw, even when the device is closed.
                textBoxCommand.Text = string.Empty;
            }
            catch ( Exception ex )
            {
                InsertTextInStatusListBox("Exception occured when sending command to instrument. Message = " + ex.Message);
            }
        }

        //*****************************************************************************
        //
        // buttonSendFileCmdsX_Click
        //
        //*****************************************************************************
        private void buttonSendFileCmdsX_Click(object sender, EventArgs e)
        {
            // Uses m_main, so commands from the file go to the device held by the Main control.
            buttonSendFileCmds( m_main );
        }

        //*****************************************************************************
        //
        // buttonSendFileCmds
        //
        //*****************************************************************************
        private void buttonSendFileCmds(MainControl mainControl)
        {
            // The send buttons are disabled during the dialog and the file run, then enabled again
            // according to the device state and the command box.
            DisableBtnFrmDiagnosticTab();

            // The dialog opens in the Scripts1 folder under the root and lists only .txt files.
            string FilePath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
            FilePath += "\\Scripts1\\";

            openFileDialogSendFileCmd.InitialDirectory = FilePath;
            openFileDialogSendFileCmd.Filter = "txt files (*.txt)|*.txt";

            DialogResult result = openFileDialogSendFileCmd.ShowDialog();
            if (result == DialogResult.OK)
            {
                ReadCommandFile(openFileDialogSendFileCmd.FileName, mainControl.Device);
                textBoxCommand.Text = String.Empty;
            }

            // m_main's status is set afterwards even when the dialog was cancelled.
            mainControl.StatusVal = Pelrevan.CONEXPP.Properties.Resources.Communicating;

            EnableBtnFrmDiagnosticTab();
        }

        //*****************************************************************************
        //
        // ReadCommandFile
        //
        //*****************************************************************************
        private void ReadCommandFile(string file, DeviceInterface dev)
        {
            // Sends each line of the file as one command, blank lines included, and shows every
            // response. Between commands it waits Diagnostics.Delay milliseconds with events
            // pumped, but there is no wait after the last line. Nothing is sent when dev is null.
            // Open and read errors go to the status list, and the reader is closed in finally.
            string command = "";
            StreamReader sr = null;
            try
            {
                if (dev != null)
                {
                    sr = new StreamReader(file);

                    InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Reading_Command_File);
                    while (!sr.EndOfStream)
                    {
                        command = sr.ReadLine();

                        string strResponse = "";
                        int nResult = dev.WriteCommand(command, ref strResponse);
                        DisplayResponse(dev.ShortName, command, strResponse, nResult);

                        if (!sr.EndOfStream)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(m_configManager.Config.Diagnostics.Delay);
                        }
                    }
                }
                if (sr != null)
                    sr.Close();
            }
            catch (FileNotFoundException ex)
            {
                InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Error_FileOpen + ": " + ex.Message);
            }
            catch (IOException ex)
            {
                InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Error_FileOpen + ": " + ex.Message);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        //*****************************************************************************
        //
        // DisableAllWhenNotCommunicating
        //
        //*****************************************************************************
        private void DisableAllWhenNotCommunicating()
        {
            // Used when the device did not open.
            DisableBtnFrmDiagnosticTab();
            //Default tab selection forced for user to click SetupController tab
            tabControl.SelectedTab = tabPageSetUp;
        }

        //*****************************************************************************
        //
        // DisableBtnFrmDiagnosticTab
        //
        //*****************************************************************************
        private void DisableBtnFrmDiagnosticTab()
        {
            buttonSend.Enabled = false;
            buttonSendFileCmdsX.Enabled = false;
        }

        //*****************************************************************************
        //
        // EnableBtnFrmDiagnosticTab
        //
        //*****************************************************************************
        private void EnableBtnFrmDiagnosticTab()
        {
            // Mirrors textBoxCommand_TextChanged: Send needs an open device and non-blank text,
            // while the file button needs only an open device.
            if (m_ConexDevice != null)
            {
                buttonSend.Enabled = m_ConexDevice.IsOpened && !String.IsNullOrEmpty(textBoxCommand.Text.Trim());
                buttonSendFileCmdsX.Enabled = m_ConexDevice.IsOpened;
            }
        }

        //*****************************************************************************
        //
        // DisplayResponse
        //
        //*****************************************************************************
        private void DisplayResponse(string devShortName, string command, string response, int successResp)
        {
            // Appends one exchange to the response window. Setting SelectionColor before each
            // AppendText colours the text that follows. The sent line is blue, written as
            // name>>command. A reply on success is green, written as name<<reply, and a reply on
            // any non-zero result is red. For device D, command 1TP and reply 1TP5, the lines are
            // D>>1TP and D<<1TP5.
            richTextBoxResponse.SelectionColor = Color.Blue;
            richTextBoxResponse.AppendText(string.Format("{0}>>{1}\r\n", devShortName, command));

            if (successResp == 0) // Success
            {
                // A successful command with no reply echoes the command, followed by the
                // Send_Command resource text and a blank line.
                if (response != "")
                {
                    richTextBoxResponse.SelectionColor = Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
                }
                else
                {
                    richTextBoxResponse.SelectionColor = Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1} {2}\r\n", devShortName, command, Pelrevan.CONEXPP.Properties.Resources.Send_Command));
                    richTextBoxResponse.AppendText("\r\n");
                }
            }
            else // Failure
            {
                richTextBoxResponse.SelectionColor = Color.Red;
                richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
                richTextBoxResponse.AppendText("\r\n");

                // GetCurrentMethod returns this method, so the message carries the name
                // DisplayResponse; failures also go to the status list and the status bar.
                InsertTextInStatusListBox(command + " " + MethodInfo.GetCurrentMethod().Name + " " + Pelrevan.CONEXPP.Properties.Resources.Error_InCommandExecution);
                labelStatusBar.Text = MethodInfo.GetCurrentMethod().Name + " " + Pelrevan.CONEXPP.Properties.Resources.Error_InCommandExecution;
            }
        }

        //*****************************************************************************
        //
        // richTextBoxResponse_TextChanged
        //
        //*****************************************************************************
        private void richTextBoxResponse_TextChanged(object sender, EventArgs e)
        {
            // Keeps the newest response visible by moving the caret to the end and scrolling to
            // it.
            richTextBoxResponse.SelectionStart = richTextBoxResponse.Text.Length;
            richTextBoxResponse.ScrollToCaret();
        }

        //*****************************************************************************
        //
        // InsertTextInCommandHistoryListBox
        //
        //*****************************************************************************
        private void InsertTextInCommandHistoryListBox(string command)
        {
            // Entries look like name:command. Empty strings are skipped, and TopIndex keeps the
            // last entry in view.
            if(command != string.Empty)
            {
                listBoxCommandHistory.Items.Add(command);
                listBoxCommandHistory.TopIndex = (listBoxCommandHistory.Items.Count - 1);
            }
        }

        //*****************************************************************************
        //
        // listBoxCommandHistory_Click
        //
        //*****************************************************************************
        private void listBoxCommandHistory_Click(object sender, EventArgs e)
        {
            if (listBoxCommandHistory.SelectedItem != null)
            {
                string strCmdHistory = listBoxCommandHistory.SelectedItem.ToString();
                // Takes the text after the first colon, so "D:1TP" gives "1TP". Without a colon
                // IndexOf returns -1 and the whole entry is used.
                textBoxCommand.Text = strCmdHistory.Substring(1 + strCmdHistory.IndexOf(':'));
            }
        }

        //*****************************************************************************
        //
        // FillAboutDataGrid
        //
        //*****************************************************************************
        private void FillAboutDataGrid()
        {
            try
            {
                listViewAbout.Items.Clear();

                System.Reflection.Assembly asm = this.GetType().Assembly;
                String appletVersion = asm.GetName().Version.ToString();
                String appletCopyright = ((AssemblyCopyrightAttribute)asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
                String appletTitle = ((AssemblyTitleAttribute)asm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
                String appletFileVersion = ((AssemblyFileVersionAttribute)asm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;

                // Refreshes m_strAssName, m_strAssVers and m_nbAssemblies before the rows are
                // added.
                GetAssembliesFromBinFolder();

                listViewAbout.View = View.Details;
                listViewAbout.GridLines = true;

                DataTable table = new DataTable();
                table.Columns.Add("Property");
                table.Columns.Add("Value");

                table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.Assembly, appletTitle);
                table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.AssemblyVersion, appletVersion);
                table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.AssemblyFileVersion, appletFileVersion);
                table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.Copyright, appletCopyright);
                table.Rows.Add("", "");

                if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                {
                    // The version is queried live from the controller, so opening this page talks
                    // to the device; an empty reply adds no row.
                    string sContVer = m_ConexDevice.GetControllerVersion();
                    if (sContVer != String.Empty)
                        table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.SelectedControllerVersion, sContVer.Trim());

                    table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.Instrument_Key, m_ConexDevice.InstrumentKey.Trim());
                }

                table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.Supported_Models, m_configManager.Config.Models.InstrumentInfo.InstrumentType);

                // Rows are numbered 1 to 4 in list order, not by address, and items past the
                // fourth are skipped. Each entry's text is split on ": " and the part after it is
                // shown, so "2: Stage" gives "Stage". Text without ": " makes index 1 throw
                // IndexOutOfRangeException.
                int nIndex = 1;
                foreach (var item in axisComboBox.Items)
                {
                    if (nIndex > 0 && nIndex <= NB_MAX_AXES)
                    {
                        table.Rows.Add(Pelrevan.CONEXPP.Properties.Resources.AxisNumber + nIndex.ToString(), item.ToString().Split(new string[] { ": " }, StringSplitOptions.None)[1]);
                        nIndex++;
                    }
                }

                // A blank row separates the assembly list from the rows above.
                if (m_nbAssemblies > 0)
                {
                    table.Rows.Add("", "");
                    for (int nNum = 0; nNum < m_nbAssemblies && nNum < MAX_NB_ASSEMBLIES; nNum++)
                        table.Rows.Add(m_strAssName[nNum], m_strAssVers[nNum]);
                }

                foreach (DataRow d in table.Rows)
                {
                    // Each cell is converted with ToString, so the ListViewItem gets one string
                    // per column.
                    String[] sarray = Array.ConvertAll(d.ItemArray, p => p.ToString()); 
                    listViewAbout.Items.Add(new ListViewItem(sarray));
                }
            }
            catch (ArgumentNullException ex)
            {
                InsertTextInStatusListBox(ex.Message);
            }
        }

        //*****************************************************************************
        //
        // GetAssembliesFromBinFolder
        //
        //*****************************************************************************
        private void GetAssembliesFromBinFolder()
        {
            // Counts the DLLs directly inside the root's Bin folder and reads the name and version
            // of at most MAX_NB_ASSEMBLIES of them. ReflectionOnlyLoadFrom loads the metadata
            // without running the assembly's code. If a load fails, a message box reports it and
            // m_nbAssemblies keeps the full file count.
            try
            {
                m_nbAssemblies = 0;

                string FilePath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
                DirectoryInfo dInfo = new DirectoryInfo(FilePath + "\\Bin");
                if (dInfo.Exists)
                {
                    FileSystemInfo[] sFiles = dInfo.GetFiles("*.dll", System.IO.SearchOption.TopDirectoryOnly);
                    m_nbAssemblies = sFiles.Length;

                    if (m_nbAssemblies > 0)
                    {
                        for (int nIndex = 0; nIndex < m_nbAssemblies && nIndex < MAX_NB_ASSEMBLIES; nIndex++)
                        {
                            // Assemblies are read in the order GetFiles returned them.
                            Assembly assembly = Assembly.ReflectionOnlyLoadFrom(FilePath + "\\Bin\\" + sFiles[nIndex].Name);
                            AssemblyName name = assembly.GetName();
                            Version version = name.Version;

                            m_strAssName[nIndex] = name.Name;
                            m_strAssVers[nIndex] = version.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetAssembliesFromBinFolder: " + ex.Message);
            }
        }


        //*****************************************************************************
        //
        // GetString
        //
        //*****************************************************************************
        public override string GetString(string text)
        {
            // Looks a key up in the applet's resources for the resource culture;
            // ResourceManager.GetString returns null for an unknown key.
            return Pelrevan.CONEXPP.Properties.Resources.ResourceManager.GetString(text, Pelrevan.CONEXPP.Properties.Resources.Culture);
        }

        //*****************************************************************************
        //
        // SetAppletActiveTab
        //
        //*****************************************************************************
        public override void SetAppletActiveTab(string appletTab)
        {
            // Picks a tab by substring match against the localized tab names, tried in the order
            // Main, Setup, Diagnostics; any other text selects About.
            if (appletTab.Contains(Pelrevan.CONEXPP.Properties.Resources.Main))
                tabControl.SelectTab(tabPageMain);
            else if (appletTab.Contains(Pelrevan.CONEXPP.Properties.Resources.Setup))
                tabControl.SelectTab(tabPageSetUp);
            else if (appletTab.Contains(Pelrevan.CONEXPP.Properties.Resources.Diagnostics))
                tabControl.SelectTab(tabPageDiagnostics);
            else
                tabControl.SelectTab(tabPageAbout);
        }

        //*****************************************************************************
        //
        // OnMemorizeCurrentPosition
        //
        //*****************************************************************************
        private void OnMemorizeCurrentPosition()
        {
            // Stores the device's current position under key 0 in the list of the selected
            // address, and reports the new entry's name and point text in the status list.
            // Addresses outside 1 to 4 are ignored. It is wired to the MemorizeCurrentPosition
            // events of m_main and m_trackingControl.
            int address = axisComboBox.SelectedAxisAddress;
            if (address > 0 && address <= NB_MAX_AXES)
            {
                Dictionary<int, double> point = new Dictionary<int, double>();

                // Without a device the point is added empty.
                if (m_ConexDevice != null)
                    point.Add(0, m_ConexDevice.CurrentPosition);

                MemorizedPositionManager.MemorizePosition memorizedPosition = m_memorizedPositionManager[address - 1].AddPosition(point);
                InsertTextInStatusListBox(String.Format("{0} ({1}) {2}", memorizedPosition.Name, memorizedPosition.PointStr, Pelrevan.CONEXPP.Properties.Resources.Position_Save));
            }
        }

        //*****************************************************************************
        //
        // memorizedPositionManager_Changed
        //
        //*****************************************************************************
        private void memorizedPositionManager_Changed()
        {
            // The handler receives no sender, so the list written back is the one for the address
            // currently selected in axisComboBox.
            saveMemorizedPositions(axisComboBox.SelectedAxisAddress);
        }

        //*****************************************************************************
        //
        // saveMemorizedPositions
        //
        //*****************************************************************************
        private void saveMemorizedPositions(int number)
        {
            // Copies one address's list text into the attribute RollingBuffer<number> of the
            // grid's MemorizedPositions node: number 2 writes RollingBuffer2, which
            // GetMemorizedPositionsString(1) reads back. Numbers outside 1 to 4 are ignored. The
            // change stays in the grid document until the grid is saved.
            if (number > 0 && number <= NB_MAX_AXES)
            {
                String attributeName = String.Format("RollingBuffer{0}", number);
                m_xmlGridsetup.XmlGridDocument.RootNode.XmlNode["MemorizedPositions"].Attributes[attributeName].Value = m_memorizedPositionManager[number - 1].ConfigurationString;
            }
        }

        //*****************************************************************************
        //
        // saveAllMemorizedPositions
        //
        //*****************************************************************************
        private void saveAllMemorizedPositions()
        {
            // Addresses 1 to 4 in turn.
            for (int i = 1; i <= NB_MAX_AXES; i++)
                saveMemorizedPositions(i);
        }

        //*****************************************************************************
        //
        // m_ConexDevice_PositionChanged
        //
        //*****************************************************************************
        private void m_ConexDevice_PositionChanged(int axis, double newPosition, string strFormat)
        {
            // Positions outside the slider's current range are dropped, so this handler only sets
            // values within the slider's limits.
            if ((newPosition >= m_main.SlideCurrentPosition.Range.Minimum) && (newPosition <= m_main.SlideCurrentPosition.Range.Maximum))
                m_main.SlideCurrentPosition.Value = newPosition;
        }

        //*****************************************************************************
        //
        // m_ConexDevice_LimitChanged
        //
        //*****************************************************************************
        private void m_ConexDevice_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
        {
            // Builds "left; right", parses it into a Range, and replaces the slider's range only
            // when the two differ. The numbers are formatted with the current culture, so limits
            // -12.5 and 12.5 give "-12.5; 12.5" where the decimal separator is a dot.
            string rangeStr = String.Format("{0}; {1}", newLeftEndOfRun, newRightEndOfRun);

            if (m_main.SlideCurrentPosition.Range != Range.Parse(rangeStr))
                    m_main.SlideCurrentPosition.Range = Range.Parse(rangeStr);
        }

        //*****************************************************************************
        //
        // m_ConexDevice_AxisInfoChanged
        //
        //*****************************************************************************
        void m_ConexDevice_AxisInfoChanged()
        {
            ReplaceAxisInformationInSelectedAxisComboBox();
        }
        
        //*****************************************************************************
        //
        // m_ConexDevice_FrontPanelStateChanged
        //
        //*****************************************************************************
        private void m_ConexDevice_FrontPanelStateChanged(int newState)
        {
            if (m_ConexDevice != null && m_ConexDevice.IsJogging())
            {
                memorizePositionListBox1.Enabled = true;
                buttonMemorizeCurrentPosition.Enabled = true;
            }
            else
            {
                memorizePositionListBox1.Enabled = false;
                buttonMemorizeCurrentPosition.Enabled = false;
            }
        }

        //*****************************************************************************
        //
        // buttonMemorizeCurrentPosition_Click
        //
        //*****************************************************************************
        private void buttonMemorizeCurrentPosition_Click(object sender, EventArgs e)
        {
            OnMemorizeCurrentPosition();
        }

        //*****************************************************************************
        //
        // comboBoxAddress_SelectedIndexChanged
        //
        //*****************************************************************************
        private void comboBoxAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 to 3 gives address 1 to 4. A cleared selection (index -1) gives 0, which the
            // list update in buttonSetAddress_Click skips.
            m_newAddress = comboBoxAddress.SelectedIndex + 1;
        }

        //*****************************************************************************
        //
        // selectedAxisComboBox_SelectedIndexChanged
        //
        //*****************************************************************************
        private void selectedAxisComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The two lists are matched by index only when they hold the same number of entries;
            // otherwise axisComboBox keeps its selection. With the device open, the controller
            // version is read and the Main page's motion parameters are refreshed.
            if (m_ConexDevice != null)
            {
                if (axisComboBox.Items.Count == selectedAxisComboBox.Items.Count)
                    axisComboBox.SelectedIndex = selectedAxisComboBox.SelectedIndex;

                if (m_ConexDevice.IsOpened)
                {
                    m_ConexDevice.GetControllerVersion();
                    m_main.UpdateMotionParameters();
                }
            }
        }

        //*****************************************************************************
        //
        // detectedAxisComboBox_SelectedIndexChanged
        //
        //*****************************************************************************
        private void detectedAxisComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        //*****************************************************************************
        //
        // buttonDiscover_Click
        //
        //*****************************************************************************
        private void buttonDiscover_Click(object sender, EventArgs e)
        {
            try
            {
                // The list is emptied and the bar is set to run from 0 to NB_MAX_AXES in steps of
                // 1, one step per address probed. Errors are ignored.
                detectedAxisComboBox.Reset();
                progressBarDiscovering.Minimum = 0;
                progressBarDiscovering.Maximum = NB_MAX_AXES;
                progressBarDiscovering.Step = 1;
                progressBarDiscovering.Value = 0;
                this.StartDiscover();
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // StartDiscover
        //
        //*****************************************************************************
        public void StartDiscover()
        {
            try
            {
                // Any running scan is stopped first, which leaves m_threadDiscover null, so a new
                // thread is created every time. The thread runs in the background, so it does not
                // keep the process alive, and it runs at above-normal priority. Start passes null
                // as the parameter.
                StopDiscover();

                if (m_threadDiscover == null)
                    m_threadDiscover = new Thread(new ParameterizedThreadStart(StartDiscoverDelegate));
                m_threadDiscover.Priority = ThreadPriority.AboveNormal;
                m_threadDiscover.IsBackground = true;
                m_threadDiscover.Start();
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // StopDiscover
        //
        //*****************************************************************************
        public void StopDiscover()
        {
            try
            {
                if (m_threadDiscover != null)
                {
                    // Abort asks the thread to end, and the loop then checks every 100 ms until it
                    // has ended; only then is the field cleared. Errors are ignored.
                    m_threadDiscover.Abort();
                    while (m_threadDiscover.IsAlive)
                        Thread.Sleep(100);
                    m_threadDiscover = null;
                }
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // StartDiscoverDelegate
        //
        //*****************************************************************************
        public void StartDiscoverDelegate(object obj)
        {
            try
            {
                // Runs on the worker thread. The Update* helpers marshal to the UI thread, and the
                // Add, Remove and Discover buttons stay disabled during the scan.
                InsertTextInStatusBox(string.Empty);

                UpdateAddButton(false);
                UpdateRemoveButton(false);
                UpdateDiscoverButton("Discover", false);
                UpdateCurrentprogressBar(0);

                bool bFind = false;

                // Runs FillItem on the detected list for addresses 1 to 4 in turn and reads back
                // the list's count. The scan stops early only when the list holds NB_MAX_AXES
                // entries; otherwise a 100 ms pause follows each address, and the loop simply ends
                // after address 4.
                for (int i = 1; i <= NB_MAX_AXES && bFind == false; i++)
                {
                    UpdateCurrentprogressBar(i);
                    InsertTextInStatusBox(String.Format("Check controller address {0}. Please wait ...", i));
                    int nCount = UpdateDetectedAxisComboBox( i );

                    if ( nCount == NB_MAX_AXES )
                    {
                        bFind = true;
                        InsertTextInStatusBox("Discover successfull");
                    }
                    else
                        Thread.Sleep(100);
                }

                // After the scan the bar is reset and the buttons are enabled again.
                UpdateCurrentprogressBar(0);
                UpdateDiscoverButton("Discover", true);
                UpdateAddButton(true);
                UpdateRemoveButton(true);

                InsertTextInStatusBox(string.Empty);
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // UpdateCurrentprogressBar
        //
        //*****************************************************************************
        private void UpdateCurrentprogressBar(int index)
        {
            try
            {
                // The Update* helpers share this pattern. On the worker thread InvokeRequired is
                // true, so the stored delegate runs this method again on the UI thread, where the
                // else branch sets the value. Invoke is synchronous, so the worker waits for the
                // update. Errors are ignored.
                if (progressBarDiscovering.InvokeRequired)
                {
                    progressBarDiscovering.Invoke(m_setProgressBarDelegate, new object[] { index });
                }
                else
                {
                    progressBarDiscovering.Value = index;
                }
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        //
        // UpdateDetectedAxisComboBox
        //
        //*****************************************************************************
        private int UpdateDetectedAxisComboBox(int num)
        {
            int nCount = 0;

            try
            {
                if (detectedAxisComboBox.InvokeRequired)
                {
                    // Invoke returns the delegate's result boxed, hence the cast; the UI-thread
                    // branch returns the list's count after FillItem. Any exception leaves the
                    // count at 0. buttonSetAddress_Click also calls this method directly on the UI
                    // thread.
                    nCount = (int)detectedAxisComboBox.Invoke(m_setDetectedAxisComboBoxDelegate, new object[] { num });
                }
                else
                {
                    detectedAxisComboBox.FillItem(num);
                    nCount = detectedAxisComboBox.Items.Count;
                }
            }
            catch (Exception)
            {
            }
            return nCount;
        }

        //*****************************************************************************
        //
        // UpdateDiscoverButton
        //
        //*****************************************************************************
        private void UpdateDiscoverButton(string label, bool bEnabled)
        {
            // The check uses detectedAxisComboBox while the call goes to buttonDiscover. Both were
            // created on the same thread in InitializeComponent, so either one gives the same
            // answer.
            if (detectedAxisComboBox.InvokeRequired)
            {
                buttonDiscover.Invoke(m_setDiscoverButtonDelegate, new object[] { label, bEnabled });
            }
            else
            {
                buttonDiscover.Text = label;
                buttonDiscover.Enabled = bEnabled;
            }
        }

        //*****************************************************************************
        //
        // UpdateAddButton
        //
        //*****************************************************************************
        private void UpdateAddButton(bool bEnabled)
        {
            if (buttonAdd.InvokeRequired)
            {
                buttonAdd.Invoke(m_setAddButtonDelegate, new object[] { bEnabled });
            }
            else
            {
                buttonAdd.Enabled = bEnabled;
            }
        }

        //*****************************************************************************
        //
        // UpdateRemoveButton
        //
        //*****************************************************************************
        private void UpdateRemoveButton(bool bEnabled)
        {
            if (buttonDelete.InvokeRequired)
            {
                buttonDelete.Invoke(m_setRemoveButtonDelegate, new object[] { bEnabled });
            }
            else
            {
                buttonDelete.Enabled = bEnabled;
            }
        }

        //*****************************************************************************
        //
        // saveSelectedAddress
        //
        //*****************************************************************************
        private void saveSelectedAddress()
        {
            // Writes the device's current address, not the list contents, into
            // SelectedAddress/ControllerAddress of the grid document. m_xmlGridsetup must already
            // exist; ConfigureApplication creates it.
            if (m_ConexDevice != null)
            {
                m_xmlGridsetup.XmlGridDocument.RootNode.XmlNode["SelectedAddress"].Attributes["ControllerAddress"].Value = m_ConexDevice.ControllerAddress.ToString();
            }
        }

        // *************************************************************************
        // 
        // ReplaceAxisInformationInSelectedAxisComboBox
        // 
        // *************************************************************************
        private void ReplaceAxisInformationInSelectedAxisComboBox()
        {
            if (selectedAxisComboBox.Items.Count > 0)
            {
                int nAddress = selectedAxisComboBox.SelectedAxisAddress;
                if (nAddress > 0 && nAddress <= NB_MAX_AXES)
                {
                    selectedAxisComboBox.ReplaceItem(nAddress);
                    axisComboBox.ReplaceItem(nAddress);

                    saveSelectedAddress();
                }
            }
        }

        //*****************************************************************************
        //
        // buttonAdd_Click
        //
        //*****************************************************************************
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Copies the detected list's selected address and description into both the selected
            // list and axisComboBox. This happens only while the selected list holds fewer than
            // NB_MAX_AXES entries and the address lies in 1 to 4.
            int nCountSelectedAxis = selectedAxisComboBox.Items.Count;
            int nCountDetectedAxis = detectedAxisComboBox.Items.Count;

            if (nCountDetectedAxis > 0 && nCountSelectedAxis < NB_MAX_AXES)
            {
                int nAddress = detectedAxisComboBox.SelectedAxisAddress;
                if (nAddress > 0 && nAddress <= NB_MAX_AXES)
                {
                    selectedAxisComboBox.AddItem(nAddress, detectedAxisComboBox.SelectedAxisDescription);
                    axisComboBox.AddItem(nAddress, detectedAxisComboBox.SelectedAxisDescription);
                    
                    saveSelectedAddress();
                }
            }
        }

        //*****************************************************************************
        //
        // buttonDelete_Click
        //
        //*****************************************************************************
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Deletes by position from both lists, which assumes the two hold their entries in the
            // same order; the same index is removed from each.
            if (selectedAxisComboBox.Items.Count > 0)
            {
                int nIndex = selectedAxisComboBox.SelectedIndex;
                if (nIndex >= 0 && nIndex < NB_MAX_AXES)
                {
                    selectedAxisComboBox.DeleteItem(nIndex);
                    axisComboBox.DeleteItem(nIndex);
                    
                    saveSelectedAddress();
                }
            }
        }

        //*****************************************************************************
        //
        // buttonSetAddress_Click
        //
        //*****************************************************************************
        private void buttonSetAddress_Click(object sender, EventArgs e)
        {
            // Moves the connected controller to m_newAddress. The steps are: enter configuration
            // mode, read the state, and only if the controller is confirmed in configuration mode,
            // set the new address and leave configuration mode. The progress bar marks the steps
            // at 20, 30, 50, 70, 90 and 100 and is hidden at the end in every case. If
            // configuration mode cannot be entered, nothing else changes.
            if (m_ConexDevice != null)
            {
                progressBarAddressSetting.Value = 0;
                progressBarAddressSetting.Visible = true;
                progressBarAddressSetting.Value = 20;
                if (m_ConexDevice.GoToConfiguration())
                {
                    progressBarAddressSetting.Value = 30;
                    m_ConexDevice.UpdateControllerState();
                    progressBarAddressSetting.Value = 50;
                    if (m_ConexDevice.IsInConfiguration())
                    {
                        // The old address is kept to find this controller's entries in the three
                        // lists.
                        int nAddress = m_ConexDevice.ControllerAddress;
                        m_ConexDevice.SetControllerAddress(m_newAddress);
                        progressBarAddressSetting.Value = 70;
                        m_ConexDevice.ExitConfiguration();
                        progressBarAddressSetting.Value = 90;
                        m_ConexDevice.UpdateControllerState();

                        // For addresses 1 to 4, the entry moves to the new address in all three
                        // lists and keeps its description. With old address 1 and new address 3,
                        // "1: Stage" is deleted, and "3: Stage" is added and selected in each
                        // list. If the selected list has no entry for the old address, the
                        // description is empty.
                        if (m_newAddress > 0 && m_newAddress <= NB_MAX_AXES)
                        {
                            string sCurrentAxisDescription = string.Empty;

                            int nResult = selectedAxisComboBox.SearchAddress(nAddress);
                            if (nResult != -1)
                            {
                                sCurrentAxisDescription = selectedAxisComboBox.Items[nResult].ToString();
                                sCurrentAxisDescription = selectedAxisComboBox.GetAxisDescription(sCurrentAxisDescription);
                                selectedAxisComboBox.DeleteItem(nResult);
                            }

                            nResult = detectedAxisComboBox.SearchAddress(nAddress);
                            if (nResult != -1)
                                detectedAxisComboBox.DeleteItem(nResult);

                            nResult = axisComboBox.SearchAddress(nAddress);
                            if (nResult != -1)
                                axisComboBox.DeleteItem(nResult);

                            selectedAxisComboBox.AddItem(m_newAddress, sCurrentAxisDescription);
                            detectedAxisComboBox.AddItem(m_newAddress, sCurrentAxisDescription);
                            axisComboBox.AddItem(m_newAddress, sCurrentAxisDescription);

                            nResult = selectedAxisComboBox.SearchAddress(m_newAddress);
                            if (nResult != -1)
                                selectedAxisComboBox.SelectedIndex = nResult;

                            nResult = detectedAxisComboBox.SearchAddress(m_newAddress);
                            if (nResult != -1)
                                detectedAxisComboBox.SelectedIndex = nResult;

                            nResult = axisComboBox.SearchAddress(m_newAddress);
                            if (nResult != -1)
                                axisComboBox.SelectedIndex = nResult;

                            saveSelectedAddress();
                        }

                        // Probes the new address on the UI thread through the same helper the
                        // discovery thread uses.
                        UpdateDetectedAxisComboBox(m_newAddress);
                    }
                    progressBarAddressSetting.Value = 100;
                }
                progressBarAddressSetting.Visible = false;
            }
        } 

        //*****************************************************************************
        //
        // disableAddressPageButtons
        //
        //*****************************************************************************
        private void disableAddressPageButtons()
        {
            buttonAdd.Enabled = false;
            buttonDelete.Enabled = false;
        }

        //*****************************************************************************
        //
        // enableAddressPageButtons
        //
        //*****************************************************************************
        private void enableAddressPageButtons()
        {
            buttonAdd.Enabled = true;
            buttonDelete.Enabled = true;
        }
        #endregion

        #region designer

        //*****************************************************************************
        //
        // Dispose
        //
        //*****************************************************************************
        protected override void Dispose(bool disposing)
        {
            // Standard designer dispose: the components held by the container are disposed with
            // the form, then the base class runs its own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //*****************************************************************************
        //
        // InitializeComponent
        //
        //*****************************************************************************
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CONEXPPApplet));
            this.m_trackingControl = new Pelrevan.CONEXPP.AppletToolBox.TrackingControl();
            this.axisComboBox = new Pelrevan.CONEXPP.AppletToolBox.AxisComboBox();
            this.tabPageParameters = new System.Windows.Forms.TabPage();
            this.m_labelParametersMessage = new System.Windows.Forms.Label();
            this.m_parametersPP = new Pelrevan.CONEXPP.Controls.ParametersPP();
            this.tabPageAddress = new System.Windows.Forms.TabPage();
            this.m_labelAddressMessage = new System.Windows.Forms.Label();
            this.groupBoxControllerAddressSetting = new System.Windows.Forms.GroupBox();
            this.progressBarAddressSetting = new System.Windows.Forms.ProgressBar();
            this.comboBoxAddress = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelNote = new System.Windows.Forms.Label();
            this.labelAddressNote = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            this.labelAddressInstructions = new System.Windows.Forms.Label();
            this.buttonSetAddress = new System.Windows.Forms.Button();
            this.groupBoxControllerPoolSetting = new System.Windows.Forms.GroupBox();
            this.progressBarDiscovering = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDiscover = new System.Windows.Forms.Button();
            this.selectedAxisComboBox = new Pelrevan.CONEXPP.AppletToolBox.AxisComboBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.detectedAxisComboBox = new Pelrevan.CONEXPP.AppletToolBox.AxisComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxInit = new System.Windows.Forms.GroupBox();
            this.buttonAction_Jogging = new System.Windows.Forms.Button();
            this.buttonMemorizeCurrentPosition = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxVelocity_Jogging = new System.Windows.Forms.TextBox();
            this.slideVertical1 = new Pelrevan.CONEXPP.AppletToolBox.SlideVertical();
            this.btRight = new System.Windows.Forms.Button();
            this.btLeft = new System.Windows.Forms.Button();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.memorizePositionListBox1 = new Pelrevan.CONEXPP.AppletToolBox.MemorizePositionListBox();
            this.m_labelMainMessage = new System.Windows.Forms.Label();
            this.m_main = new MainControl();
            this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
            this.m_labelDiagnosticMessage = new System.Windows.Forms.Label();
            this.labelDiagnosticsNote = new System.Windows.Forms.Label();
            this.listBoxCommandHistory = new System.Windows.Forms.ListBox();
            this.richTextBoxResponse = new System.Windows.Forms.RichTextBox();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.labelResponseHistory = new System.Windows.Forms.Label();
            this.labelCmdhistotry = new System.Windows.Forms.Label();
            this.buttonSendFileCmdsX = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.labelResponse = new System.Windows.Forms.Label();
            this.labelCommand = new System.Windows.Forms.Label();
            this.m_labelAboutMessage = new System.Windows.Forms.Label();
            this.m_labelXMLConfigurationMessage = new System.Windows.Forms.Label();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.panelSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            this.tabPageAddress.SuspendLayout();
            this.groupBoxControllerAddressSetting.SuspendLayout();
            this.groupBoxControllerPoolSetting.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageDiagnostics.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStatus
            // 
            resources.ApplyResources(this.listBoxStatus, "listBoxStatus");
            // 
            // labelStatusBar
            // 
            resources.ApplyResources(this.labelStatusBar, "labelStatusBar");
            // 
            // buttonClearListBox
            // 
            resources.ApplyResources(this.buttonClearListBox, "buttonClearListBox");
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.m_labelAboutMessage);
            resources.ApplyResources(this.tabPageAbout, "tabPageAbout");
            this.tabPageAbout.Controls.SetChildIndex(this.textBoxAboutHeader, 0);
            this.tabPageAbout.Controls.SetChildIndex(this.listViewAbout, 0);
            this.tabPageAbout.Controls.SetChildIndex(this.m_labelAboutMessage, 0);
            // 
            // listViewAbout
            // 
            resources.ApplyResources(this.listViewAbout, "listViewAbout");
            // 
            // textBoxAboutHeader
            // 
            resources.ApplyResources(this.textBoxAboutHeader, "textBoxAboutHeader");
            // 
            // tabPageSetUp
            // 
            resources.ApplyResources(this.tabPageSetUp, "tabPageSetUp");
            // 
            // buttonSetupSave
            // 
            resources.ApplyResources(this.buttonSetupSave, "buttonSetupSave");
            this.buttonSetupSave.Click += new System.EventHandler(this.buttonSetupSave_Click);
            // 
            // panelSetUp
            // 
            resources.ApplyResources(this.panelSetUp, "panelSetUp");
            this.panelSetUp.Controls.Add(this.m_labelXMLConfigurationMessage);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageMain);
            this.tabControl.Controls.Add(this.tabPageParameters);
            this.tabControl.Controls.Add(this.tabPageAddress);
            this.tabControl.Controls.Add(this.tabPageDiagnostics);
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            this.tabControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControl_KeyPress);
            this.tabControl.Controls.SetChildIndex(this.tabPageDiagnostics, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageAddress, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageParameters, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMain, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageAbout, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageSetUp, 0);
            // 
            // m_trackingControl
            // 
            resources.ApplyResources(this.m_trackingControl, "m_trackingControl");
            this.m_trackingControl.Name = "m_trackingControl";
            this.m_trackingControl.MemorizeCurrentPosition += new Pelrevan.CONEXPP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // axisComboBox
            // 
            this.axisComboBox.Device = null;
            this.axisComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.axisComboBox, "axisComboBox");
            this.axisComboBox.Name = "axisComboBox";
            this.axisComboBox.SelectedAxesString = "";
            this.axisComboBox.SelectedAxisAddress = 0;
            this.axisComboBox.SelectedAxisChanged += new System.EventHandler(this.axisComboBox_SelectedAxisChanged);
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.Controls.Add(this.m_labelParametersMessage);
            this.tabPageParameters.Controls.Add(this.m_parametersPP);
            resources.ApplyResources(this.tabPageParameters, "tabPageParameters");
            this.tabPageParameters.Name = "tabPageParameters";
            this.tabPageParameters.UseVisualStyleBackColor = true;
            // 
            // m_labelParametersMessage
            // 
            resources.ApplyResources(this.m_labelParametersMessage, "m_labelParametersMessage");
            this.m_labelParametersMessage.Name = "m_labelParametersMessage";
            // 
            // m_parametersPP
            // 
            resources.ApplyResources(this.m_parametersPP, "m_parametersPP");
            this.m_parametersPP.Name = "m_parametersPP";
            // 
            // tabPageAddress
            // 
            this.tabPageAddress.Controls.Add(this.m_labelAddressMessage);
            this.tabPageAddress.Controls.Add(this.groupBoxControllerAddressSetting);
            this.tabPageAddress.Controls.Add(this.groupBoxControllerPoolSetting);
            resources.ApplyResources(this.tabPageAddress, "tabPageAddress");
            this.tabPageAddress.Name = "tabPageAddress";
            this.tabPageAddress.UseVisualStyleBackColor = true;
            // 
            // m_labelAddressMessage
            // 
            resources.ApplyResources(this.m_labelAddressMessage, "m_labelAddressMessage");
            this.m_labelAddressMessage.Name = "m_labelAddressMessage";
            // 
            // groupBoxControllerAddressSetting
            // 
            this.groupBoxControllerAddressSetting.Controls.Add(this.progressBarAddressSetting);
            this.groupBoxControllerAddressSetting.Controls.Add(this.comboBoxAddress);
            this.groupBoxControllerAddressSetting.Controls.Add(this.label3);
            this.groupBoxControllerAddressSetting.Controls.Add(this.labelNote);
            this.groupBoxControllerAddressSetting.Controls.Add(this.labelAddressNote);
            this.groupBoxControllerAddressSetting.Controls.Add(this.labelStep);
            this.groupBoxControllerAddressSetting.Controls.Add(this.labelAddressInstructions);
            this.groupBoxControllerAddressSetting.Controls.Add(this.buttonSetAddress);
            resources.ApplyResources(this.groupBoxControllerAddressSetting, "groupBoxControllerAddressSetting");
            this.groupBoxControllerAddressSetting.Name = "groupBoxControllerAddressSetting";
            this.groupBoxControllerAddressSetting.TabStop = false;
            // 
            // progressBarAddressSetting
            // 
            resources.ApplyResources(this.progressBarAddressSetting, "progressBarAddressSetting");
            this.progressBarAddressSetting.Name = "progressBarAddressSetting";
            // 
            // comboBoxAddress
            // 
            this.comboBoxAddress.FormattingEnabled = true;
            this.comboBoxAddress.Items.AddRange(new object[] {
                resources.GetString("comboBoxAddress.Items"),
                resources.GetString("comboBoxAddress.Items1"),
                resources.GetString("comboBoxAddress.Items2"),
                resources.GetString("comboBoxAddress.Items3")});
            resources.ApplyResources(this.comboBoxAddress, "comboBoxAddress");
            this.comboBoxAddress.Name = "comboBoxAddress";
            this.comboBoxAddress.SelectedIndexChanged += new System.EventHandler(this.comboBoxAddress_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelNote
            // 
            resources.ApplyResources(this.labelNote, "labelNote");
            this.labelNote.Name = "labelNote";
            // 
            // labelAddressNote
            // 
            resources.ApplyResources(this.labelAddressNote, "labelAddressNote");
            this.labelAddressNote.Name = "labelAddressNote";
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            this.labelStep.Name = "labelStep";
            // 
            // labelAddressInstructions
            // 
            resources.ApplyResources(this.labelAddressInstructions, "labelAddressInstructions");
            this.labelAddressInstructions.Name = "labelAddressInstructions";
            // 
            // buttonSetAddress
            // 
            resources.ApplyResources(this.buttonSetAddress, "buttonSetAddress");
            this.buttonSetAddress.Name = "buttonSetAddress";
            this.buttonSetAddress.UseVisualStyleBackColor = true;
            this.buttonSetAddress.Click += new System.EventHandler(this.buttonSetAddress_Click);
            // 
            // groupBoxControllerPoolSetting
            // 
            this.groupBoxControllerPoolSetting.Controls.Add(this.progressBarDiscovering);
            this.groupBoxControllerPoolSetting.Controls.Add(this.label2);
            this.groupBoxControllerPoolSetting.Controls.Add(this.label1);
            this.groupBoxControllerPoolSetting.Controls.Add(this.buttonDelete);
            this.groupBoxControllerPoolSetting.Controls.Add(this.buttonDiscover);
            this.groupBoxControllerPoolSetting.Controls.Add(this.selectedAxisComboBox);
            this.groupBoxControllerPoolSetting.Controls.Add(this.buttonAdd);
            this.groupBoxControllerPoolSetting.Controls.Add(this.detectedAxisComboBox);
            resources.ApplyResources(this.groupBoxControllerPoolSetting, "groupBoxControllerPoolSetting");
            this.groupBoxControllerPoolSetting.Name = "groupBoxControllerPoolSetting";
            this.groupBoxControllerPoolSetting.TabStop = false;
            // 
            // progressBarDiscovering
            // 
            resources.ApplyResources(this.progressBarDiscovering, "progressBarDiscovering");
            this.progressBarDiscovering.Name = "progressBarDiscovering";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDiscover
            // 
            resources.ApplyResources(this.buttonDiscover, "buttonDiscover");
            this.buttonDiscover.Name = "buttonDiscover";
            this.buttonDiscover.UseVisualStyleBackColor = true;
            this.buttonDiscover.Click += new System.EventHandler(this.buttonDiscover_Click);
            // 
            // selectedAxisComboBox
            // 
            this.selectedAxisComboBox.Device = null;
            this.selectedAxisComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.selectedAxisComboBox, "selectedAxisComboBox");
            this.selectedAxisComboBox.Name = "selectedAxisComboBox";
            this.selectedAxisComboBox.SelectedAxesString = "";
            this.selectedAxisComboBox.SelectedAxisAddress = 0;
            this.selectedAxisComboBox.SelectedIndexChanged += new System.EventHandler(this.selectedAxisComboBox_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // detectedAxisComboBox
            // 
            this.detectedAxisComboBox.Device = null;
            this.detectedAxisComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.detectedAxisComboBox, "detectedAxisComboBox");
            this.detectedAxisComboBox.Name = "detectedAxisComboBox";
            this.detectedAxisComboBox.SelectedAxesString = "";
            this.detectedAxisComboBox.SelectedAxisAddress = 0;
            this.detectedAxisComboBox.SelectedIndexChanged += new System.EventHandler(this.detectedAxisComboBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBoxInit
            // 
            resources.ApplyResources(this.groupBoxInit, "groupBoxInit");
            this.groupBoxInit.Name = "groupBoxInit";
            this.groupBoxInit.TabStop = false;
            // 
            // buttonAction_Jogging
            // 
            resources.ApplyResources(this.buttonAction_Jogging, "buttonAction_Jogging");
            this.buttonAction_Jogging.Name = "buttonAction_Jogging";
            // 
            // buttonMemorizeCurrentPosition
            // 
            resources.ApplyResources(this.buttonMemorizeCurrentPosition, "buttonMemorizeCurrentPosition");
            this.buttonMemorizeCurrentPosition.Name = "buttonMemorizeCurrentPosition";
            this.buttonMemorizeCurrentPosition.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // textBoxVelocity_Jogging
            // 
            resources.ApplyResources(this.textBoxVelocity_Jogging, "textBoxVelocity_Jogging");
            this.textBoxVelocity_Jogging.Name = "textBoxVelocity_Jogging";
            // 
            // slideVertical1
            // 
            this.slideVertical1.CaptionBackColor = System.Drawing.Color.Empty;
            this.slideVertical1.CursorEnabled = false;
            this.slideVertical1.FillBackColor = System.Drawing.Color.Empty;
            this.slideVertical1.FillColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.slideVertical1, "slideVertical1");
            this.slideVertical1.MaxLimit = 10D;
            this.slideVertical1.Name = "slideVertical1";
            this.slideVertical1.PointerColor = System.Drawing.Color.Empty;
            this.slideVertical1.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.slideVertical1.Value = 0D;
            this.slideVertical1.ValueVisible = true;
            // 
            // btRight
            // 
            resources.ApplyResources(this.btRight, "btRight");
            this.btRight.Name = "btRight";
            // 
            // btLeft
            // 
            resources.ApplyResources(this.btLeft, "btLeft");
            this.btLeft.Name = "btLeft";
            // 
            // tabPageMain
            // 
            this.tabPageMain.Controls.Add(this.memorizePositionListBox1);
            this.tabPageMain.Controls.Add(this.m_labelMainMessage);
            this.tabPageMain.Controls.Add(this.m_main);
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // memorizePositionListBox1
            // 
            resources.ApplyResources(this.memorizePositionListBox1, "memorizePositionListBox1");
            this.memorizePositionListBox1.Name = "memorizePositionListBox1";
            this.memorizePositionListBox1.SelectedIndex = -1;
            // 
            // m_labelMainMessage
            // 
            resources.ApplyResources(this.m_labelMainMessage, "m_labelMainMessage");
            this.m_labelMainMessage.Name = "m_labelMainMessage";
            // 
            // m_main
            // 
            resources.ApplyResources(this.m_main, "m_main");
            this.m_main.Name = "m_main";
            this.m_main.StatusVal = "";
            this.m_main.MemorizeCurrentPosition += new Pelrevan.CONEXPP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // tabPageDiagnostics
            // 
            this.tabPageDiagnostics.Controls.Add(this.m_labelDiagnosticMessage);
            this.tabPageDiagnostics.Controls.Add(this.labelDiagnosticsNote);
            this.tabPageDiagnostics.Controls.Add(this.listBoxCommandHistory);
            this.tabPageDiagnostics.Controls.Add(this.richTextBoxResponse);
            this.tabPageDiagnostics.Controls.Add(this.textBoxCommand);
            this.tabPageDiagnostics.Controls.Add(this.labelResponseHistory);
            this.tabPageDiagnostics.Controls.Add(this.labelCmdhistotry);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsX);
            this.tabPageDiagnostics.Controls.Add(this.buttonClear);
            this.tabPageDiagnostics.Controls.Add(this.buttonSend);
            this.tabPageDiagnostics.Controls.Add(this.labelResponse);
            this.tabPageDiagnostics.Controls.Add(this.labelCommand);
            resources.ApplyResources(this.tabPageDiagnostics, "tabPageDiagnostics");
            this.tabPageDiagnostics.Name = "tabPageDiagnostics";
            // 
            // m_labelDiagnosticMessage
            // 
            resources.ApplyResources(this.m_labelDiagnosticMessage, "m_labelDiagnosticMessage");
            this.m_labelDiagnosticMessage.Name = "m_labelDiagnosticMessage";
            // 
            // labelDiagnosticsNote
            // 
            resources.ApplyResources(this.labelDiagnosticsNote, "labelDiagnosticsNote");
            this.labelDiagnosticsNote.Name = "labelDiagnosticsNote";
            // 
            // listBoxCommandHistory
            // 
            resources.ApplyResources(this.listBoxCommandHistory, "listBoxCommandHistory");
            this.listBoxCommandHistory.FormattingEnabled = true;
            this.listBoxCommandHistory.Name = "listBoxCommandHistory";
            this.listBoxCommandHistory.Click += new System.EventHandler(this.listBoxCommandHistory_Click);
            // 
            // richTextBoxResponse
            // 
            resources.ApplyResources(this.richTextBoxResponse, "richTextBoxResponse");
            this.richTextBoxResponse.BackColor = System.Drawing.Color.White;
            this.richTextBoxResponse.Name = "richTextBoxResponse";
            this.richTextBoxResponse.ReadOnly = true;
            this.richTextBoxResponse.TextChanged += new System.EventHandler(this.richTextBoxResponse_TextChanged);
            // 
            // textBoxCommand
            // 
            resources.ApplyResources(this.textBoxCommand, "textBoxCommand");
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.TextChanged += new System.EventHandler(this.textBoxCommand_TextChanged);
            this.textBoxCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControl_KeyPress);
            // 
            // labelResponseHistory
            // 
            resources.ApplyResources(this.labelResponseHistory, "labelResponseHistory");
            this.labelResponseHistory.Name = "labelResponseHistory";
            // 
            // labelCmdhistotry
            // 
            resources.ApplyResources(this.labelCmdhistotry, "labelCmdhistotry");
            this.labelCmdhistotry.Name = "labelCmdhistotry";
            // 
            // buttonSendFileCmdsX
            // 
            resources.ApplyResources(this.buttonSendFileCmdsX, "buttonSendFileCmdsX");
            this.buttonSendFileCmdsX.Name = "buttonSendFileCmdsX";
            this.buttonSendFileCmdsX.UseVisualStyleBackColor = true;
            this.buttonSendFileCmdsX.Click += new System.EventHandler(this.buttonSendFileCmdsX_Click);
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSend
            // 
            resources.ApplyResources(this.buttonSend, "buttonSend");
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // labelResponse
            // 
            resources.ApplyResources(this.labelResponse, "labelResponse");
            this.labelResponse.Name = "labelResponse";
            // 
            // labelCommand
            // 
            resources.ApplyResources(this.labelCommand, "labelCommand");
            this.labelCommand.Name = "labelCommand";
            // 
            // m_labelAboutMessage
            // 
            resources.ApplyResources(this.m_labelAboutMessage, "m_labelAboutMessage");
            this.m_labelAboutMessage.Name = "m_labelAboutMessage";
            // 
            // m_labelXMLConfigurationMessage
            // 
            resources.ApplyResources(this.m_labelXMLConfigurationMessage, "m_labelXMLConfigurationMessage");
            this.m_labelXMLConfigurationMessage.Name = "m_labelXMLConfigurationMessage";
            // 
            // CONEXPPApplet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.axisComboBox);
            this.Name = "CONEXPPApplet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CONEXPPApplet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CONEXPPApplet_FormClosed);
            this.Load += new System.EventHandler(this.CONEXPPApplet_Load);
            this.Controls.SetChildIndex(this.axisComboBox, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.buttonClearListBox, 0);
            this.Controls.SetChildIndex(this.labelStatusBar, 0);
            this.Controls.SetChildIndex(this.listBoxStatus, 0);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.panelSetUp.ResumeLayout(false);
            this.panelSetUp.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageParameters.ResumeLayout(false);
            this.tabPageParameters.PerformLayout();
            this.tabPageAddress.ResumeLayout(false);
            this.tabPageAddress.PerformLayout();
            this.groupBoxControllerAddressSetting.ResumeLayout(false);
            this.groupBoxControllerAddressSetting.PerformLayout();
            this.groupBoxControllerPoolSetting.ResumeLayout(false);
            this.groupBoxControllerPoolSetting.PerformLayout();
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabPageDiagnostics.ResumeLayout(false);
            this.tabPageDiagnostics.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
