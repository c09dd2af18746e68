/*
 * Shows and drives one motion device in a Windows Forms panel. initializeInterface assigns the
 * device, which subscribes this control to the device's state, limit, velocity, acceleration and
 * position events and hands the device to the incremental and cyclic motion groups.
 * Device_ControllerStateChanged maps each controller state to LED colors and blinking, status
 * texts, which controls are enabled and the caption of the Initialize button. It then reports the
 * button and LED state to listeners through ButtonStateChanged and LedStateChanged.
 * buttonInitialize_Click acts on that caption, and the Set button writes typed limits, velocity
 * and acceleration and reads them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletFormHandler;
using Pelrevan.CONEXPP.AppletFormInterface;
using CommandInterfaceConexPP;
using System.Globalization;
using Diagnostics.Logging.Applet;
using System.Reflection;

namespace Pelrevan.CONEXPP
{
    /// <summary>
    /// buttonInitialize_Click, buttonSetValues_Click and UpdateMotionParameters call m_Device
    /// directly, so they expect initializeInterface to have assigned a device first.
    /// </summary>
    public class MainControl : UserControl
    {
        #region Members

        /// <summary>
        /// Fixed two-decimal format for the displayed current limits, velocity and acceleration;
        /// for example 1.5 shows as 1.50 and 12 as 12.00 in a culture using a point separator.
        /// </summary>
        private const String STR_FORMAT_DOUBLE = "F2";

        private IAppletBaseForm m_formInterface;
        /// <summary>
        /// State text last chosen by Device_ControllerStateChanged; it becomes the LED tooltip and
        /// is passed to LedStateChanged listeners, and it stays empty until the first state event.
        /// </summary>
        private String m_instrumentStateVal = String.Empty;
        /// <summary>
        /// Six-decimal default, replaced in initializeInterface by "F" followed by the device's
        /// digit count when that count is zero or more; a count of 3 gives "F3".
        /// </summary>
        private String m_strPrecisionFormat = "F6";
        private DeviceInterface m_Device;

        /// <summary>
        /// Bound to buttonInitialize_Click in the constructor and handed out through
        /// ButtonInitializeClick, so another component can trigger the same caption-driven action
        /// as a real click.
        /// </summary>
        private EventHandler m_ButtonInitializeClick;

        /// <summary>
        /// Private backing events for the public add/remove accessors below; each is raised only
        /// when it has subscribers.
        /// </summary>
        private event ChangeButtonStateHandler m_eventChangeState;
        private event ChangeLedStateHandler m_eventChangeLedState;
        private event VoidHandler m_memorizeCurrentPosition;

        /// <summary>
        /// Set to Not_Initialized, Initialized or Communicating by the state handler, and to
        /// Communicating by the Set button.
        /// </summary>
        private String m_statusVal = String.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxInit;
        private System.Windows.Forms.Button buttonInitialize;
        private System.Windows.Forms.Button buttonMemorizeCurrentPosition;
        private Pelrevan.CONEXPP.AppletToolBox.IncrementalMotionGroupControl groupBoxIMotion;
        private Pelrevan.CONEXPP.AppletToolBox.PositionTextBox textBoxPosition;
        private Pelrevan.CONEXPP.AppletToolBox.StateLed ledAppletStatus;
        private System.Windows.Forms.GroupBox groupBoxCPosition;
        private Pelrevan.CONEXPP.CommonApplet.AppletToolBox.Controls.CyclicMotionGroupControl groupBoxCMotion;
        private System.Windows.Forms.GroupBox groupBoxCurrentValues;
        private System.Windows.Forms.TextBox textBoxVelocity;
        private System.Windows.Forms.TextBox textBoxCurrVelocity;
        private System.Windows.Forms.Label labelVelocity;
        private System.Windows.Forms.Button buttonSetValues;
        private System.Windows.Forms.TextBox textBoxMaxRun;
        private System.Windows.Forms.TextBox textBoxCurrMaxLimit;
        private System.Windows.Forms.TextBox textBoxMinRun;
        private System.Windows.Forms.TextBox textBoxCurrMinLimit;
        private System.Windows.Forms.Label labelCurrMaxLimit;
        private System.Windows.Forms.Label labelCurrMinlimit;
        private Pelrevan.CONEXPP.AppletToolBox.Slide slideCurrentPosition;
        private System.Windows.Forms.TextBox textBoxAcceleration;
        private System.Windows.Forms.TextBox textBoxCurrAcceleration;
        private System.Windows.Forms.Label labelAcceleration;
        #endregion Members

        #region Props

        /// <summary>
        /// Write-only. The form interface supplies the status list and the log used in
        /// Device_ControllerStateChanged and in the Initialize click's exception handler, so it
        /// must be set before device events or clicks arrive; it is also passed on to the cyclic
        /// motion group.
        /// </summary>
        public IAppletBaseForm FormInterface
        {
            set
            {
                m_formInterface = value;
                this.groupBoxCMotion.FormInterface = value;
            }
        }

        public DeviceInterface Device
        {
            private set
            {
                // Handlers are detached from the previous device before the field changes, so a
                // reassignment never leaves this control listening to two devices, and assigning
                // the same device twice does not deliver each event twice. Removing a freshly
                // created delegate works because delegates compare equal when their target and
                // method match.
                if (this.m_Device != null)
                {
                    this.m_Device.ControllerStateChanged -= new ChangedStateHandler(this.Device_ControllerStateChanged);
                    this.m_Device.LimitChanged -= new ChangedLimitHandler(this.Device_LimitChanged);
                    this.m_Device.VelocityChanged -= new ChangedVelocityHandler(this.Device_VelocityChanged);
                    this.m_Device.AccelerationChanged -= new ChangedAccelerationHandler(this.Device_AccelerationChanged);
                    this.m_Device.PositionChanged -= new ChangedPositionHandler(this.Device_PositionChanged);
                    this.m_Device.PositionChanged -= new ChangedPositionHandler(this.textBoxPosition.Device_PositionChanged);
                }
                this.m_Device = value;
                // Both motion groups receive the same device, null included, before the new
                // subscriptions are made.
                this.groupBoxIMotion.Device = value;
                this.groupBoxCMotion.Device = value;

                if (this.m_Device != null)
                {
                    this.m_Device.ControllerStateChanged += new ChangedStateHandler(this.Device_ControllerStateChanged);
                    this.m_Device.LimitChanged += new ChangedLimitHandler(this.Device_LimitChanged);
                    this.m_Device.VelocityChanged += new ChangedVelocityHandler(this.Device_VelocityChanged);
                    this.m_Device.AccelerationChanged += new ChangedAccelerationHandler(this.Device_AccelerationChanged);
                    this.m_Device.PositionChanged += new ChangedPositionHandler(this.Device_PositionChanged);
                    // The position text box subscribes directly, so it shows every reported
                    // position, while Device_PositionChanged moves the slide only for positions
                    // inside the slide's range.
                    this.m_Device.PositionChanged += new ChangedPositionHandler(this.textBoxPosition.Device_PositionChanged);

                }
            }
            get
            {
                return this.m_Device;
            }
        }

        /// <summary>
        /// Invoking the returned handler with any sender acts on the current caption of the
        /// Initialize button exactly as a click does.
        /// </summary>
        public EventHandler ButtonInitializeClick
        {
            get
            {
                return this.m_ButtonInitializeClick;
            }
        }

        /// <summary>
        /// The three public events only forward add and remove to their private backing events,
        /// which this control raises itself.
        /// </summary>
        public event VoidHandler MemorizeCurrentPosition
        {
            add
            {
                this.m_memorizeCurrentPosition += value;
            }
            remove
            {
                this.m_memorizeCurrentPosition -= value;
            }
        }

        public event ChangeButtonStateHandler ButtonStateChanged
        {
            add
            {
                this.m_eventChangeState += value;
            }
            remove
            {
                this.m_eventChangeState -= value;
            }
        }

        public event ChangeLedStateHandler LedStateChanged
        {
            add
            {
                this.m_eventChangeLedState += value;
            }
            remove
            {
                this.m_eventChangeLedState -= value;
            }
        }
        public String StatusVal
        {
            get
            {
                return m_statusVal;
            }
            set
            {
                m_statusVal = value;
            }
        }

        /// <summary>
        /// Gets/Sets the slide current position.
        /// </summary>
        public Pelrevan.CONEXPP.AppletToolBox.Slide SlideCurrentPosition
        {
            // The setter only replaces the field; the handlers then update the new slide, but it
            // is not added to any control collection here.
            get { return this.slideCurrentPosition; }
            set { this.slideCurrentPosition = value; }
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first, since the click delegate and every other member work
        /// on the controls it creates.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            this.m_ButtonInitializeClick = new EventHandler(buttonInitialize_Click);
        }

        /// <summary>
        /// With no device or failed communication the panel is disabled and reset to zeros and
        /// blanks; otherwise it is enabled and filled with the device's present limits, velocity
        /// and acceleration. The device is assigned first in both cases, so a null device also
        /// detaches the old subscriptions and clears the motion groups' devices.
        /// </summary>
        public void initializeInterface( DeviceInterface dev, bool bCommOK )
        {
            Device = dev;
            if (dev == null || !bCommOK)
            {
                SetEnabled( false );
                SetDefaultValues();
            }
            else
            {
                SetEnabled( true );
                UpdateMotionParameters();
                // A negative digit count keeps the previous format.
                if (Device.NbDigits >= 0)
                    m_strPrecisionFormat = "F" + Device.NbDigits.ToString();
            }
        }

        /// <summary>
        /// Reuses the change handlers to push values read from the device into the display,
        /// including the slide range; these handlers do not read the axis argument.
        /// </summary>
        public void UpdateMotionParameters()
        {
            this.Device_LimitChanged( System.Int32.MinValue, this.m_Device.GetLeftEndOfRun(), this.m_Device.GetRightEndOfRun() );
            this.Device_VelocityChanged( System.Int32.MinValue, this.m_Device.GetVelocity() );
            this.Device_AccelerationChanged( System.Int32.MinValue, this.m_Device.GetAcceleration() );
        }

        /// <summary>
        /// Current-value boxes show 0 and entry boxes are emptied; clearing an entry box whose text
        /// changes fires TextChanged, which re-evaluates the Set button.
        /// </summary>
        public void SetDefaultValues()
        {
            SetButtonInitializeEnable(true, "Initialize");
            this.textBoxCurrMinLimit.Text = "0";
            this.textBoxCurrMaxLimit.Text = "0";
            this.textBoxCurrVelocity.Text = "0";
            this.textBoxCurrAcceleration.Text = "0";
            this.textBoxPosition.Text = "0";

            this.textBoxMinRun.Text = String.Empty;
            this.textBoxMaxRun.Text = String.Empty;
            this.textBoxVelocity.Text = String.Empty;
            this.textBoxAcceleration.Text = String.Empty;
            this.groupBoxCMotion.SetDefaultValues();
            this.groupBoxIMotion.SetDefaultValues();

        }
        //Set tab controls state.
        public void SetEnabled(bool value)
        {
            // The button and LED are updated before the events at the end, so listeners receive
            // the new enabled states; the button keeps its present caption.
            SetGroupBoxCurrentValuesEnable(value);
            this.groupBoxInit.Enabled = value;
            this.groupBoxCMotion.SetEnabled(value);
            this.groupBoxIMotion.SetEnabled(value);
            this.groupBoxCPosition.Enabled = value;
            SetButtonInitializeEnable(value, buttonInitialize.Text);
            this.ledAppletStatus.Enabled = value;
            if (m_eventChangeState != null)
                m_eventChangeState(buttonInitialize.Text, buttonInitialize.Enabled);
            if (m_eventChangeLedState != null)
                m_eventChangeLedState(ledAppletStatus.OnColor, ledAppletStatus.OffColor, ledAppletStatus.BlinkMode, ledAppletStatus.BlinkInterval, ledAppletStatus.Enabled, m_instrumentStateVal);
        }

        /// <summary>
        /// Indicates if a cyclic motion is in progress.
        /// </summary>
        /// <returns>True if a cyclic motion is active, false otherwise.</returns>
        public bool IsCycleInProgress()
        {
            return this.groupBoxCMotion.IsCycleStarted;
        }

        #region DeviceInterface events Implementation
        /// <summary>
        /// A position outside the slide's range, such as 15 with a range of -10 to 10, is skipped,
        /// so the slide value is never set out of range; strFormat is not used here.
        /// </summary>
        private void Device_PositionChanged(int axis, double newPosition, string strFormat)
        {
            if (newPosition >= this.slideCurrentPosition.Range.Minimum && newPosition <= this.slideCurrentPosition.Range.Maximum)
                this.slideCurrentPosition.Value = newPosition;
        }

        /// <summary>
        /// Two decimals in the current culture, so 0.5 shows as 0.50.
        /// </summary>
        private void Device_VelocityChanged(int axis, double newVelocity)
        {
            this.textBoxCurrVelocity.Text = newVelocity.ToString(STR_FORMAT_DOUBLE, CultureInfo.CurrentCulture.NumberFormat);
        }

        private void Device_AccelerationChanged(int axis, double newAcceleration)
        {
            this.textBoxCurrAcceleration.Text = newAcceleration.ToString(STR_FORMAT_DOUBLE, CultureInfo.CurrentCulture.NumberFormat);
        }

        /// <summary>
        /// Shows both limits with two decimals and rebuilds the slide range from a "left; right"
        /// string, assigning it only when it differs from the present range. For limits -25 and 25
        /// the boxes show -25.00 and 25.00 and the parsed text is "-25; 25". The string uses the
        /// culture's default number format, so -12.5 becomes -12,5 where the decimal separator is a
        /// comma.
        /// </summary>
        private void Device_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
        {
            string min = newLeftEndOfRun.ToString(STR_FORMAT_DOUBLE, CultureInfo.CurrentCulture.NumberFormat);
            string max = newRightEndOfRun.ToString(STR_FORMAT_DOUBLE, CultureInfo.CurrentCulture.NumberFormat);

            this.textBoxCurrMinLimit.Text = min;
            this.textBoxCurrMaxLimit.Text = max;
            string strValues = String.Format("{0}; {1}", newLeftEndOfRun, newRightEndOfRun);
            if (this.slideCurrentPosition.Range != AppletToolBox.Range.Parse(strValues))
                this.slideCurrentPosition.Range = AppletToolBox.Range.Parse(strValues);
        }

        /// <summary>
        /// Reads the error and the state from the device itself rather than from newError and
        /// newState. A non-empty controller error is written to the status list and, when a log
        /// exists, to the log, and the state is then handled as usual.
        /// </summary>
        private void Device_ControllerStateChanged(int axis, String newError, int newState)
        {
            if (!string.IsNullOrEmpty(Device.CurrentControllerError))
            {
                // Issue with underlying device
                m_formInterface.InsertTextInStatusListBox(Pelrevan.CONEXPP.Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError);
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error( m_formInterface.LogSource, Pelrevan.CONEXPP.Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError );
            }

            // The checks run in this order and the first true one wins. When none is true, the LED
            // and state text keep their previous values, yet the tooltip and both events are still
            // sent. Each branch sets the LED look, the state and status texts, which motion groups
            // are enabled, and the Initialize caption that buttonInitialize_Click later acts on.
            if (m_Device.IsNotReferenced())
            {
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.NoBlink;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Orange;
                SetGroupBoxCurrentValuesEnable(true);
                                
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Not_Referenced;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Not_Initialized;
                DisableMoveBtnFrmMainTab();
                
                // The Initialize caption makes the next click start a home search.
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Initialize);
            }
            else if (m_Device.IsInConfiguration())
            {
                // Configuration blinks red and black every 870 ms, and the Exit caption makes the
                // next click leave configuration.
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 870);
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.OnColor = System.Drawing.Color.Red;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                SetGroupBoxCurrentValuesEnable(true);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Configuration;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Not_Initialized;
                DisableMoveBtnFrmMainTab();
                
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Exit);
            }
            else if (m_Device.IsHoming())
            {
                // Homing blinks every 435 ms and disables the Initialize button with a blank
                // caption, so no button action is available while homing; the configuration values
                // group is disabled too.
                this.ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 435);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Homing;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Communicating;
                
                SetGroupBoxCurrentValuesEnable(false);
                DisableMoveBtnFrmMainTab();
                SetButtonInitializeEnable(false, " ");

            }
            else if (m_Device.IsMoving())
            {
                // Moving shows the same blinking LED as homing but keeps the button enabled with
                // the StopMotion caption.
                this.ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 435);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Moving;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Communicating;
                DisableMoveBtnFrmMainTab();
                
                SetGroupBoxCurrentValuesEnable(false);
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.StopMotion);
            }
            else if (m_Device.IsReady())
            {
                // Ready shows a steady green LED with both motion groups enabled, and the Disable
                // caption sends the device to the disabled state on click. Only this branch and
                // the DisabledT branch call RestoreCurrentValuesInControls.
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.NoBlink;
                this.ledAppletStatus.OffColor = System.Drawing.Color.GreenYellow;
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Ready;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Initialized;
                SetGroupBoxCurrentValuesEnable(true);
                EnableMoveBtnFrmMainTab();
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Disable);
                RestoreCurrentValuesInControls();             
            }
            else if (m_Device.IsDisabled())
            {
                // Disabled blinks every 870 ms, and the Enable caption returns the device to ready
                // on click.
                this.ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 870);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Disable;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Not_Initialized;
                DisableMoveBtnFrmMainTab();
                SetGroupBoxCurrentValuesEnable(true);
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Enable);

            }
            else if (m_Device.IsReadyT())
            {
                // Same display and caption as the ready branch, but without restoring values.
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.NoBlink;
                this.ledAppletStatus.OffColor = System.Drawing.Color.GreenYellow;
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Ready;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Initialized;                
                SetGroupBoxCurrentValuesEnable(true);
                EnableMoveBtnFrmMainTab();                
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Disable);
             }
            else if (m_Device.IsDisabledT())
            {
                // Same display and caption as the disabled branch, plus a restore of current
                // values.
                this.ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 870);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Disable;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Not_Initialized;
                DisableMoveBtnFrmMainTab();
                SetGroupBoxCurrentValuesEnable(true);
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.Enable);
                RestoreCurrentValuesInControls();

            }
            else if (m_Device.IsTracking())
            {
                // Tracking is shown exactly like moving, including the Moving text and the
                // StopMotion caption.
                this.ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                this.ledAppletStatus.OffColor = System.Drawing.Color.Black;
                this.ledAppletStatus.BlinkMode = AppletToolBox.Led.LedBlinkMode.Blink;
                this.ledAppletStatus.BlinkInterval = new System.TimeSpan(0, 0, 0, 0, 435);
                this.m_instrumentStateVal = Pelrevan.CONEXPP.Properties.Resources.Moving;
                this.m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Communicating;
                DisableMoveBtnFrmMainTab();

                SetGroupBoxCurrentValuesEnable(false);
                SetButtonInitializeEnable(true, Pelrevan.CONEXPP.Properties.Resources.StopMotion);
            }

            // BeginInvoke posts the tooltip update to the LED's thread and returns without waiting
            // for it.
            ledAppletStatus.BeginInvoke(ledAppletStatus.ToolTipDelegate, new object[] { m_instrumentStateVal });

            // Listeners receive the final caption, button enabled state and LED settings after the
            // branch above has run.
            if (m_eventChangeState != null)
                m_eventChangeState(buttonInitialize.Text, buttonInitialize.Enabled);
            if (m_eventChangeLedState != null)
                m_eventChangeLedState(ledAppletStatus.OnColor, ledAppletStatus.OffColor, ledAppletStatus.BlinkMode, ledAppletStatus.BlinkInterval, ledAppletStatus.Enabled, m_instrumentStateVal);
        }



        #endregion DeviceInterface events Implementation

        #region GUI Events

        /// <summary>
        /// Delegate type used to re-run SetGroupBoxCurrentValuesEnable on the control's thread.
        /// </summary>
        private delegate void SetGroupBoxCurrentValuesEnableCallback(bool bEnabled);
        private void SetGroupBoxCurrentValuesEnable(bool bEnabled)
        {
            // From another thread the call is re-run on this control's thread through a blocking
            // Invoke, and only that UI-thread call touches the group box.
            if (this.groupBoxCurrentValues.InvokeRequired)
            {
                SetGroupBoxCurrentValuesEnableCallback del = new SetGroupBoxCurrentValuesEnableCallback(SetGroupBoxCurrentValuesEnable);
                this.Invoke(del, new object[] { bEnabled });
            }
            else
            {
                // A disabled group box also shows its children disabled, whatever their own
                // Enabled flags are.
                this.groupBoxCurrentValues.Enabled = bEnabled;
                // The entry boxes and the Set button follow the state the group is enabled in.
                if (bEnabled)
                    EnableSetBtnFrmMainTab();
            }
        }

        private delegate void SetButtonInitializeEnableCallback(bool bEnabled, string text);
        /// <summary>
        /// Same thread pattern as above; the caption and enabled state are changed together so
        /// listeners and clicks always see a matching pair.
        /// </summary>
        private void SetButtonInitializeEnable(bool bEnabled, string text)
        {
            if (this.buttonInitialize.InvokeRequired)
            {
                SetButtonInitializeEnableCallback del = new SetButtonInitializeEnableCallback(SetButtonInitializeEnable);
                this.Invoke(del, new object[] { bEnabled, text });
            }
            else
            {
                this.buttonInitialize.Enabled = bEnabled;
                this.buttonInitialize.Text = text;
            }
        }

        /// <summary>
        /// Dispatches on the caption, which must match a resource string exactly; a blank caption
        /// or any other text does nothing. For Exit, Disable and Enable the command is followed by
        /// CheckErrorInCommand with the method name and transition texts. Exceptions are logged
        /// when a log exists and otherwise dropped, so a failed command never reaches the caller.
        /// </summary>
        private void buttonInitialize_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonInitialize.Text == Pelrevan.CONEXPP.Properties.Resources.Initialize)
                {
                     m_Device.HomeSearch();
                }
                else if (buttonInitialize.Text == Pelrevan.CONEXPP.Properties.Resources.Exit)
                {
                    m_Device.ExitConfiguration();
                    m_Device.CheckErrorInCommand(MethodBase.GetCurrentMethod().Name + " " + Pelrevan.CONEXPP.Properties.Resources.Error_InCommandExecution, Pelrevan.CONEXPP.Properties.Resources.ReadyToDisable, Pelrevan.CONEXPP.Properties.Resources.ReadyToDisable, Pelrevan.CONEXPP.Properties.Resources.CMD_MM0);
                }
                else if (buttonInitialize.Text == Pelrevan.CONEXPP.Properties.Resources.Disable)
                {
                    m_Device.GoToDisableState();
                    m_Device.CheckErrorInCommand(MethodBase.GetCurrentMethod().Name + " " + Pelrevan.CONEXPP.Properties.Resources.Error_InCommandExecution, Pelrevan.CONEXPP.Properties.Resources.ReadyToDisable, Pelrevan.CONEXPP.Properties.Resources.ReadyToDisable, Pelrevan.CONEXPP.Properties.Resources.CMD_MM0);
                }
                else if (buttonInitialize.Text == Pelrevan.CONEXPP.Properties.Resources.Enable)
                {
                    m_Device.ExitDisableState();
                    m_Device.CheckErrorInCommand(MethodBase.GetCurrentMethod().Name + " " + Pelrevan.CONEXPP.Properties.Resources.Error_InCommandExecution, Pelrevan.CONEXPP.Properties.Resources.DisableToReady, Pelrevan.CONEXPP.Properties.Resources.DisableToReady, Pelrevan.CONEXPP.Properties.Resources.CMD_MM1);
                }
                else if (buttonInitialize.Text == Pelrevan.CONEXPP.Properties.Resources.StopMotion)
                {
                    StopMotion();                   
                }
            }
            catch (Exception ex)
            {
                if (m_formInterface.ConexLog != null)
                   m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in button Initialize. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Raises MemorizeCurrentPosition; with no subscriber the click does nothing.
        /// </summary>
        private void buttonMemorizeCurrentPosition_Click(object sender, EventArgs e)
        {
            if (m_memorizeCurrentPosition != null)
                m_memorizeCurrentPosition();
        }

        /// <summary>
        /// Polling is stopped first and restarted afterwards in every case, so the writes and
        /// read-backs run with polling paused. Values are written only in a ready or disabled
        /// state, and m_statusVal becomes Communicating even when nothing is written.
        /// </summary>
        private void buttonSetValues_Click(object sender, EventArgs e)
        {
            m_Device.StopPolling();

            m_statusVal = Pelrevan.CONEXPP.Properties.Resources.Communicating;
            if (m_Device.IsReady() || m_Device.IsDisabled() || m_Device.IsReadyT() || m_Device.IsDisabledT())
            {
                SetValues();
                ReadValues();
            }
                m_Device.StartPolling();
        }


        /// <summary>
        /// Stops the device first and then the cyclic motion group's cycle; the StopMotion caption
        /// and buttonStop_Click both use this.
        /// </summary>
        public void StopMotion()
        {
            this.m_Device.StopMotion();
            this.groupBoxCMotion.StopCycle();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopMotion();
        }
        
		/// <summary>
		/// Every edit in an entry box re-evaluates whether the entry boxes and the Set button are
		/// enabled.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableSetBtnFrmMainTab();
        }
		

        #endregion GUI Events

        #region Keyboard

        /// <summary>
        /// All four entry boxes use the same decimal-allowing filter.
        /// </summary>
        private void textBoxVelocity_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void textBoxAcceleration_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void textBoxMinRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void textBoxMaxRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }
        #endregion Keyboard

        /// <summary>
        /// Runs only when the device's restore flag is set and the device is in a ready or disabled
        /// state. It writes current values through GetValueToSet, reads them back, then clears the
        /// flag. An exception from any step is caught and discarded, which leaves the flag set for
        /// a later call.
        /// </summary>
        public void RestoreCurrentValuesInControls()
        {
            try
            {
                if (m_Device.m_bRestoreCurrentParameters)
                {
                    if (m_Device.IsReady() || m_Device.IsDisabled() || m_Device.IsReadyT() || m_Device.IsDisabledT())
                    {
                        SetValues();
                        ReadValues();
                        m_Device.m_bRestoreCurrentParameters = false;
                    }
                }
            }
            catch (Exception)
            {
            }
      
        }

        #region private methods

        /// <summary>
        /// Returns true when there is a value to write, and typed text wins over the restored
        /// current value. With the flag clear, current 10.00 and typed 12.5 give 12.5 and true,
        /// while typed 10.00 gives false because it equals the current text. The comparison is on
        /// text, so typed 10 is written even though it equals 10.00. With the flag set, current
        /// 10.00 and an empty box give 10 and true.
        /// </summary>
        private bool GetValueToSet(string strCurrentValue, string strNewValue, out double value)
        {
            value = 0;
            bool bValueModified = false;
            double newValue;
            // The current text is written back only when the device asks for its parameters to be
            // restored; a Set leaves the values the user did not type as they are.
            if (m_Device.m_bRestoreCurrentParameters && strCurrentValue.Trim() != String.Empty)
            {
                // The current text was formatted in the same culture, so 10.00 parses back to 10.
                value = Convert.ToDouble(strCurrentValue.Trim(), CultureInfo.CurrentCulture.NumberFormat);
                bValueModified = true;
            }
            // Text that is not a number is not written, and stays in its box.
            if ((strNewValue.Trim() != String.Empty) && (strNewValue.Trim() != strCurrentValue.Trim())
                && double.TryParse(strNewValue.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture.NumberFormat, out newValue))
            {
                value = newValue;
                bValueModified = true;
            }
            return bValueModified;
        }

        /// <summary>
        /// Writes the four parameters in a fixed order: left limit, right limit, velocity, then
        /// acceleration. An entry box is cleared only when CheckErrorInCommand reports success, so
        /// a rejected value stays visible for correction, as does text that is not a number.
        /// </summary>
        private void SetValues()
        {

            double value = 0;
            #region Write
            if (GetValueToSet(this.textBoxCurrMinLimit.Text, this.textBoxMinRun.Text, out value))
            {
                m_Device.SetLeftEndOfRun(value);
                if (m_Device.CheckErrorInCommand(Pelrevan.CONEXPP.Properties.Resources.Error_MinRunLimit_Set, Pelrevan.CONEXPP.Properties.Resources.MinRunLimit_Set_Success, Pelrevan.CONEXPP.Properties.Resources.SetValues, Pelrevan.CONEXPP.Properties.Resources.CMD_SL))
                    this.textBoxMinRun.Text = String.Empty;
            }
            if (GetValueToSet(this.textBoxCurrMaxLimit.Text, this.textBoxMaxRun.Text, out value))
            {
                m_Device.SetRightEndOfRun(value);
                if( m_Device.CheckErrorInCommand(Pelrevan.CONEXPP.Properties.Resources.Error_MaxRunLimit_Set, Pelrevan.CONEXPP.Properties.Resources.MaxRunLimit_Set_Success , Pelrevan.CONEXPP.Properties.Resources.SetValues , Pelrevan.CONEXPP.Properties.Resources.CMD_SR) )
                    this.textBoxMaxRun.Text = String.Empty;
            }
            if (GetValueToSet(this.textBoxCurrVelocity.Text, this.textBoxVelocity.Text, out value))
            {
                m_Device.SetVelocity(value);
                if( m_Device.CheckErrorInCommand(Pelrevan.CONEXPP.Properties.Resources.Error_Velocity_Set, Pelrevan.CONEXPP.Properties.Resources.Velocity_Set_Success , Pelrevan.CONEXPP.Properties.Resources.SetValues , Pelrevan.CONEXPP.Properties.Resources.CMD_VA) )
                    this.textBoxVelocity.Text = String.Empty;
            }
            if (GetValueToSet(this.textBoxCurrAcceleration.Text, this.textBoxAcceleration.Text, out value))
            {
                m_Device.SetAcceleration(value);
                if( m_Device.CheckErrorInCommand( Pelrevan.CONEXPP.Properties.Resources.Error_Acceleration_Set,Pelrevan.CONEXPP.Properties.Resources.Acceleration_Set_Success , Pelrevan.CONEXPP.Properties.Resources.SetValues , Pelrevan.CONEXPP.Properties.Resources.CMD_AC ) )
                    this.textBoxAcceleration.Text = String.Empty;
            }
            #endregion Write
        }

        /// <summary>
        /// Read-back follows every batch of writes, both after Set and after a restore.
        /// </summary>
        private void ReadValues()
        {
            m_Device.UpdateLimits();
            m_Device.UpdateVelocity();
            m_Device.UpdateAcceleration();
        }

        /// <summary>
        /// Disables both motion groups together; the position and values groups are left as they
        /// are.
        /// </summary>
        private void DisableMoveBtnFrmMainTab()
        {
            this.groupBoxCMotion.SetEnabled(false);
            this.groupBoxIMotion.SetEnabled(false);
        }

        private void EnableMoveBtnFrmMainTab()
        {
            this.groupBoxCMotion.SetEnabled(true);
            this.groupBoxIMotion.SetEnabled(true);
        }

        /// <summary>
        /// Outside the ready and disabled states, or with no device, the entry boxes themselves are
        /// disabled. In those states they are enabled again.
        /// </summary>
        private void EnableSetBtnFrmMainTab()
        {
            // m_Device can be null here, for example when initializeInterface resets a panel that
            // has no device and clearing the boxes fires TextChanged.
            if (m_Device != null && (m_Device.IsReady() || m_Device.IsDisabled() || m_Device.IsReadyT() || m_Device.IsDisabledT()))
            {
                this.textBoxMinRun.Enabled = true;
                this.textBoxMaxRun.Enabled = true;
                this.textBoxVelocity.Enabled = true;
                this.textBoxAcceleration.Enabled = true;
                // Set is offered only when at least one entry box holds non-blank text; four empty
                // or whitespace-only boxes disable it.
                if (this.textBoxMinRun.Text.Trim() == String.Empty && this.textBoxMaxRun.Text.Trim() == String.Empty && this.textBoxVelocity.Text.Trim() == String.Empty && this.textBoxAcceleration.Text.Trim() == String.Empty)
                {
                    this.buttonSetValues.Enabled = false;
                }
                else
                    this.buttonSetValues.Enabled = true;
            }
            else
            {
                this.textBoxMinRun.Enabled = false;
                this.textBoxMaxRun.Enabled = false;
                this.textBoxVelocity.Enabled = false;
                this.textBoxAcceleration.Enabled = false;
                this.buttonSetValues.Enabled = false;
            }
        }

        /// <summary>
        /// Filters keystrokes only. Pasted text and a '-' typed at any position are still accepted,
        /// so GetValueToSet can still receive text it cannot parse, which it does not write.
        /// </summary>
        void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                // The separator comes from the current culture, so in a comma culture '.' is
                // rejected and ',' accepted. A second separator is rejected by looking at the
                // box's existing text, even when that text is selected and about to be replaced.
                string DecSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) &&
                     (e.KeyChar.ToString() != DecSeparator) && (e.KeyChar != '-'))
                {
                    e.Handled = true;
                }
                // only allow one decimal point
                if ((e.KeyChar.ToString() == DecSeparator) &&
                    (((TextBox)(sender)).Text.IndexOf(DecSeparator) > -1))
                {
                    e.Handled = true;
                }
            }
            else
            {
                // Without decimals only digits, '-' and control keys such as Backspace pass.
                if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '-')
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Releases the designer container's components only when disposing is true, then lets the
        /// base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all child controls and places them in the initialization, position, motion and
        /// values groups, and wires the Click, TextChanged and KeyPress handlers used above. Layout
        /// is suspended while controls are added and resumed at the end. The current-value boxes
        /// and the position box are read-only, and the Set button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.groupBoxInit = new System.Windows.Forms.GroupBox();
            this.buttonMemorizeCurrentPosition = new System.Windows.Forms.Button();
            this.buttonInitialize = new System.Windows.Forms.Button();
            this.groupBoxCPosition = new System.Windows.Forms.GroupBox();
            this.slideCurrentPosition = new Pelrevan.CONEXPP.AppletToolBox.Slide();
            this.ledAppletStatus = new Pelrevan.CONEXPP.AppletToolBox.StateLed();
            this.textBoxPosition = new Pelrevan.CONEXPP.AppletToolBox.PositionTextBox();
            this.groupBoxCMotion = new Pelrevan.CONEXPP.CommonApplet.AppletToolBox.Controls.CyclicMotionGroupControl();
            this.groupBoxIMotion = new Pelrevan.CONEXPP.AppletToolBox.IncrementalMotionGroupControl();
            this.groupBoxCurrentValues = new System.Windows.Forms.GroupBox();
            this.textBoxVelocity = new System.Windows.Forms.TextBox();
            this.textBoxCurrVelocity = new System.Windows.Forms.TextBox();
            this.labelVelocity = new System.Windows.Forms.Label();
            this.buttonSetValues = new System.Windows.Forms.Button();
            this.textBoxMaxRun = new System.Windows.Forms.TextBox();
            this.textBoxCurrMaxLimit = new System.Windows.Forms.TextBox();
            this.textBoxMinRun = new System.Windows.Forms.TextBox();
            this.textBoxCurrMinLimit = new System.Windows.Forms.TextBox();
            this.labelCurrMaxLimit = new System.Windows.Forms.Label();
            this.labelCurrMinlimit = new System.Windows.Forms.Label();
            this.labelAcceleration = new System.Windows.Forms.Label();
            this.textBoxCurrAcceleration = new System.Windows.Forms.TextBox();
            this.textBoxAcceleration = new System.Windows.Forms.TextBox();
            this.groupBoxInit.SuspendLayout();
            this.groupBoxCPosition.SuspendLayout();
            this.groupBoxCurrentValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxInit
            // 
            this.groupBoxInit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxInit.Controls.Add(this.buttonMemorizeCurrentPosition);
            this.groupBoxInit.Controls.Add(this.buttonInitialize);
            this.groupBoxInit.Location = new System.Drawing.Point(3, 3);
            this.groupBoxInit.Name = "groupBoxInit";
            this.groupBoxInit.Size = new System.Drawing.Size(526, 54);
            this.groupBoxInit.TabIndex = 9;
            this.groupBoxInit.TabStop = false;
            this.groupBoxInit.Text = "Initialization and Configuration";
            // 
            // buttonMemorizeCurrentPosition
            // 
            this.buttonMemorizeCurrentPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonMemorizeCurrentPosition.Location = new System.Drawing.Point(351, 16);
            this.buttonMemorizeCurrentPosition.Name = "buttonMemorizeCurrentPosition";
            this.buttonMemorizeCurrentPosition.Size = new System.Drawing.Size(147, 29);
            this.buttonMemorizeCurrentPosition.TabIndex = 4;
            this.buttonMemorizeCurrentPosition.Text = "Save Pos.";
            this.buttonMemorizeCurrentPosition.UseVisualStyleBackColor = true;
            this.buttonMemorizeCurrentPosition.Click += new System.EventHandler(this.buttonMemorizeCurrentPosition_Click);
            // 
            // buttonInitialize
            // 
            this.buttonInitialize.Location = new System.Drawing.Point(32, 19);
            this.buttonInitialize.Name = "buttonInitialize";
            this.buttonInitialize.Size = new System.Drawing.Size(138, 26);
            this.buttonInitialize.TabIndex = 0;
            this.buttonInitialize.Text = "Initialize";
            this.buttonInitialize.UseVisualStyleBackColor = true;
            this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
            // 
            // groupBoxCPosition
            // 
            this.groupBoxCPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxCPosition.Controls.Add(this.slideCurrentPosition);
            this.groupBoxCPosition.Controls.Add(this.ledAppletStatus);
            this.groupBoxCPosition.Controls.Add(this.textBoxPosition);
            this.groupBoxCPosition.Location = new System.Drawing.Point(3, 60);
            this.groupBoxCPosition.Name = "groupBoxCPosition";
            this.groupBoxCPosition.Size = new System.Drawing.Size(526, 71);
            this.groupBoxCPosition.TabIndex = 11;
            this.groupBoxCPosition.TabStop = false;
            this.groupBoxCPosition.Text = "Current Position";
            // 
            // slideCurrentPosition
            // 
            this.slideCurrentPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.slideCurrentPosition.BackgroundImage = (System.Drawing.Image)resources.GetObject("slideCurrentPosition.BackgroundImage");
            this.slideCurrentPosition.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.slideCurrentPosition.CaptionBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.Enabled = false;
            this.slideCurrentPosition.FillBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.FillColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.Location = new System.Drawing.Point(4, 18);
            this.slideCurrentPosition.Name = "slideCurrentPosition";
            this.slideCurrentPosition.PointerColor = System.Drawing.SystemColors.ControlText;
            this.slideCurrentPosition.Size = new System.Drawing.Size(383, 44);
            this.slideCurrentPosition.TabIndex = 29;
            this.slideCurrentPosition.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.slideCurrentPosition.Value = 0D;
            // 
            // ledAppletStatus
            // 
            this.ledAppletStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ledAppletStatus.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatus.Location = new System.Drawing.Point(482, 18);
            this.ledAppletStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ledAppletStatus.Name = "ledAppletStatus";
            this.ledAppletStatus.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatus.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatus.Size = new System.Drawing.Size(30, 30);
            this.ledAppletStatus.TabIndex = 28;
            // 
            // textBoxPosition
            // 
            this.textBoxPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxPosition.Location = new System.Drawing.Point(399, 23);
            this.textBoxPosition.Name = "textBoxPosition";
            this.textBoxPosition.ReadOnly = true;
            this.textBoxPosition.Size = new System.Drawing.Size(78, 22);
            this.textBoxPosition.TabIndex = 13;
            this.textBoxPosition.Text = "0";
            // 
            // groupBoxCMotion
            // 
            this.groupBoxCMotion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxCMotion.Device = null;
            this.groupBoxCMotion.Location = new System.Drawing.Point(3, 202);
            this.groupBoxCMotion.Name = "groupBoxCMotion";
            this.groupBoxCMotion.Size = new System.Drawing.Size(523, 102);
            this.groupBoxCMotion.TabIndex = 15;
            // 
            // groupBoxIMotion
            // 
            this.groupBoxIMotion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxIMotion.Device = null;
            this.groupBoxIMotion.Location = new System.Drawing.Point(3, 135);
            this.groupBoxIMotion.Name = "groupBoxIMotion";
            this.groupBoxIMotion.Size = new System.Drawing.Size(523, 65);
            this.groupBoxIMotion.TabIndex = 14;
            // 
            // groupBoxCurrentValues
            // 
            this.groupBoxCurrentValues.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxCurrentValues.Controls.Add(this.textBoxVelocity);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrVelocity);
            this.groupBoxCurrentValues.Controls.Add(this.labelVelocity);
            this.groupBoxCurrentValues.Controls.Add(this.buttonSetValues);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxAcceleration);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrAcceleration);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxMaxRun);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrMaxLimit);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxMinRun);
            this.groupBoxCurrentValues.Controls.Add(this.labelAcceleration);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrMinLimit);
            this.groupBoxCurrentValues.Controls.Add(this.labelCurrMaxLimit);
            this.groupBoxCurrentValues.Controls.Add(this.labelCurrMinlimit);
            this.groupBoxCurrentValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCurrentValues.Location = new System.Drawing.Point(4, 302);
            this.groupBoxCurrentValues.Name = "groupBoxCurrentValues";
            this.groupBoxCurrentValues.Size = new System.Drawing.Size(522, 87);
            this.groupBoxCurrentValues.TabIndex = 16;
            this.groupBoxCurrentValues.TabStop = false;
            this.groupBoxCurrentValues.Text = "Motion Configuration Values";
            // 
            // textBoxVelocity
            // 
            this.textBoxVelocity.Location = new System.Drawing.Point(154, 23);
            this.textBoxVelocity.Name = "textBoxVelocity";
            this.textBoxVelocity.Size = new System.Drawing.Size(54, 21);
            this.textBoxVelocity.TabIndex = 20;
            this.textBoxVelocity.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxVelocity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxVelocity_KeyPress);
            // 
            // textBoxCurrVelocity
            // 
            this.textBoxCurrVelocity.Location = new System.Drawing.Point(98, 23);
            this.textBoxCurrVelocity.Name = "textBoxCurrVelocity";
            this.textBoxCurrVelocity.ReadOnly = true;
            this.textBoxCurrVelocity.Size = new System.Drawing.Size(54, 21);
            this.textBoxCurrVelocity.TabIndex = 21;
            this.textBoxCurrVelocity.Text = "0";
            // 
            // labelVelocity
            // 
            this.labelVelocity.AutoSize = true;
            this.labelVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVelocity.Location = new System.Drawing.Point(7, 26);
            this.labelVelocity.Name = "labelVelocity";
            this.labelVelocity.Size = new System.Drawing.Size(65, 16);
            this.labelVelocity.TabIndex = 22;
            this.labelVelocity.Text = "Velocity : ";
            // 
            // buttonSetValues
            // 
            this.buttonSetValues.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSetValues.Enabled = false;
            this.buttonSetValues.Location = new System.Drawing.Point(471, 23);
            this.buttonSetValues.Name = "buttonSetValues";
            this.buttonSetValues.Size = new System.Drawing.Size(45, 49);
            this.buttonSetValues.TabIndex = 19;
            this.buttonSetValues.Text = "Set";
            this.buttonSetValues.UseVisualStyleBackColor = true;
            this.buttonSetValues.Click += new System.EventHandler(this.buttonSetValues_Click);
            // 
            // textBoxMaxRun
            // 
            this.textBoxMaxRun.Location = new System.Drawing.Point(409, 51);
            this.textBoxMaxRun.Name = "textBoxMaxRun";
            this.textBoxMaxRun.Size = new System.Drawing.Size(54, 21);
            this.textBoxMaxRun.TabIndex = 6;
            this.textBoxMaxRun.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxMaxRun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaxRun_KeyPress);
            // 
            // textBoxCurrMaxLimit
            // 
            this.textBoxCurrMaxLimit.Location = new System.Drawing.Point(353, 51);
            this.textBoxCurrMaxLimit.Name = "textBoxCurrMaxLimit";
            this.textBoxCurrMaxLimit.ReadOnly = true;
            this.textBoxCurrMaxLimit.Size = new System.Drawing.Size(54, 21);
            this.textBoxCurrMaxLimit.TabIndex = 18;
            this.textBoxCurrMaxLimit.Text = "0";
            // 
            // textBoxMinRun
            // 
            this.textBoxMinRun.Location = new System.Drawing.Point(409, 23);
            this.textBoxMinRun.Name = "textBoxMinRun";
            this.textBoxMinRun.Size = new System.Drawing.Size(54, 21);
            this.textBoxMinRun.TabIndex = 4;
            this.textBoxMinRun.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxMinRun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMinRun_KeyPress);
            // 
            // textBoxCurrMinLimit
            // 
            this.textBoxCurrMinLimit.Location = new System.Drawing.Point(353, 23);
            this.textBoxCurrMinLimit.Name = "textBoxCurrMinLimit";
            this.textBoxCurrMinLimit.ReadOnly = true;
            this.textBoxCurrMinLimit.Size = new System.Drawing.Size(54, 21);
            this.textBoxCurrMinLimit.TabIndex = 14;
            this.textBoxCurrMinLimit.Text = "0";
            // 
            // labelCurrMaxLimit
            // 
            this.labelCurrMaxLimit.AutoSize = true;
            this.labelCurrMaxLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrMaxLimit.Location = new System.Drawing.Point(219, 53);
            this.labelCurrMaxLimit.Name = "labelCurrMaxLimit";
            this.labelCurrMaxLimit.Size = new System.Drawing.Size(135, 16);
            this.labelCurrMaxLimit.TabIndex = 17;
            this.labelCurrMaxLimit.Text = "Maximum end of run : ";
            // 
            // labelCurrMinlimit
            // 
            this.labelCurrMinlimit.AutoSize = true;
            this.labelCurrMinlimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrMinlimit.Location = new System.Drawing.Point(219, 26);
            this.labelCurrMinlimit.Name = "labelCurrMinlimit";
            this.labelCurrMinlimit.Size = new System.Drawing.Size(131, 16);
            this.labelCurrMinlimit.TabIndex = 16;
            this.labelCurrMinlimit.Text = "Minimum end of run : ";
            // 
            // labelAcceleration
            // 
            this.labelAcceleration.AutoSize = true;
            this.labelAcceleration.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAcceleration.Location = new System.Drawing.Point(7, 53);
            this.labelAcceleration.Name = "labelAcceleration";
            this.labelAcceleration.Size = new System.Drawing.Size(92, 16);
            this.labelAcceleration.TabIndex = 17;
            this.labelAcceleration.Text = "Acceleration : ";
            // 
            // textBoxCurrAcceleration
            // 
            this.textBoxCurrAcceleration.Location = new System.Drawing.Point(98, 51);
            this.textBoxCurrAcceleration.Name = "textBoxCurrAcceleration";
            this.textBoxCurrAcceleration.ReadOnly = true;
            this.textBoxCurrAcceleration.Size = new System.Drawing.Size(54, 21);
            this.textBoxCurrAcceleration.TabIndex = 18;
            this.textBoxCurrAcceleration.Text = "0";
            // 
            // textBoxAcceleration
            // 
            this.textBoxAcceleration.Location = new System.Drawing.Point(154, 51);
            this.textBoxAcceleration.Name = "textBoxAcceleration";
            this.textBoxAcceleration.Size = new System.Drawing.Size(54, 21);
            this.textBoxAcceleration.TabIndex = 6;
            this.textBoxAcceleration.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxAcceleration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAcceleration_KeyPress);
            // 
            // MainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxCurrentValues);
            this.Controls.Add(this.groupBoxCMotion);
            this.Controls.Add(this.groupBoxIMotion);
            this.Controls.Add(this.groupBoxCPosition);
            this.Controls.Add(this.groupBoxInit);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(536, 394);
            this.groupBoxInit.ResumeLayout(false);
            this.groupBoxCPosition.ResumeLayout(false);
            this.groupBoxCPosition.PerformLayout();
            this.groupBoxCurrentValues.ResumeLayout(false);
            this.groupBoxCurrentValues.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
