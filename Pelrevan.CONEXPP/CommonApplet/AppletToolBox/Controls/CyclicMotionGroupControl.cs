using Diagnostics.Logging;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletToolBox;
using Pelrevan.CONEXPP.Properties;
using System;
using System.Threading;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.CommonApplet.AppletToolBox.Controls
{
    /// <summary>
    /// Control for the Cyclic motion action, shared between Common Motion Applet and Common Motion Dialog
    /// </summary>
    public partial class CyclicMotionGroupControl : UserControl
    {
        /// <summary>
        /// Delegate to enable the cycle button
        /// </summary>
        /// <param name="bEnabled">is enabled</param>
        private delegate void SetButtonCycleEnableCallback(bool bEnabled);

        /// <summary>
        /// Delegate to enable the Cycle Motion Group Box
        /// </summary>
        /// <param name="bEnabled">is enabled</param>
        private delegate void SetGroupBoxCMotionEnableCallback(bool bEnabled);

        /// <summary>
        /// Delegate to enable the target motion group box
        /// </summary>
        /// <param name="bEnabled">is enabled</param>
        private delegate void SetGroupBoxTMotionEnableCallback(bool bEnabled);
       
        /// <summary>
        /// Delegate to write a value in the current loop textbox
        /// </summary>
        /// <param name="currentLoop">The loop value to write</param>
        private delegate void SetTextboxCurrentLoopValue(string currentLoop);

        #region Members
        /// <summary>
        /// Start the cycle
        /// </summary>
        private bool m_startCycle = false;
       
        /// <summary>
        /// Device object
        /// </summary>
        private ICyclicMotionDeviceInterface m_device;
       
        /// <summary>
        /// The interface object
        /// </summary>
        private IAppletBaseForm m_formInterface;

        /// <summary>
        /// Callback to set current loop
        /// </summary>
        private SetTextboxCurrentLoopValue m_setTextBoxDelegate;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public ICyclicMotionDeviceInterface Device
        {
            get
            {
                return m_device;
            }
            set
            {
                // Both target controls get the same device, so their own move commands and the
                // cycle drive the same axis.
                targetMotionControl1.Device = value;
                targetMotionControl2.Device = value;
                m_device = value;
            }
        }

        /// <summary>
        /// Sets the form interface.
        /// </summary>
        /// <value>The form interface.</value>
        public IAppletBaseForm FormInterface
        {
            set
            {
                m_formInterface = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cycle started.
        /// </summary>
        /// <value><c>true</c> if this instance is cycle started; otherwise, <c>false</c>.</value>
        public bool IsCycleStarted
        {
            get { return m_startCycle; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CyclicMotionGroupControl"/> class.
        /// </summary>
        public CyclicMotionGroupControl()
        {
            InitializeComponent();
            // The delegate is created once here and reused by every cross-thread update of the
            // current-loop box.
            m_setTextBoxDelegate = new SetTextboxCurrentLoopValue(UpdateCurrentLoopTextbox);
        }

        /// <summary>
        ///  Set the default values
        /// </summary>
        public void SetDefaultValues()
        {
            textBoxLoop.Text = "";
            textBoxCurrentLoop.Text = "";
            textBoxTempoTime.Text = "0";
            targetMotionControl1.SetDefaultValues();
            targetMotionControl2.SetDefaultValues();
        }

        /// <summary>
        /// Filter the keys typed in a numeric textbox
        /// </summary>
        /// <param name="sender">The object wich call the function</param>
        /// <param name="e">The key event</param>
        /// <param name="allowDecimal">Is decimal</param>
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                string decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
                {
                    // The separator is the current culture's, so it may be ',' rather than '.'.
                    // '-' passes at any position and any number of times.
                    if ((e.KeyChar.ToString()) != decSeparator)
                    {
                        if (e.KeyChar != '-')
                        {
                            e.Handled = true;
                        }
                    }
                }
                //check for a decimal separator and that only one exists
                if (e.KeyChar.ToString() == decSeparator)
                {
                    // The check looks at the whole existing text, so a second separator is refused
                    // even when it would replace a selected one.
                    if ((sender as TextBox).Text.IndexOf(decSeparator) > -1)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            else
            {
                if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
                {
                    if (e.KeyChar != '-')
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set the current loop
        /// </summary>
        /// <param name="currentLoop">the current loop number</param>
        private void UpdateCurrentLoopTextbox(string currentLoop)
        {
            if (textBoxCurrentLoop.InvokeRequired)
            {
                // Invoke is synchronous, so the worker thread waits until the UI thread has
                // written the text.
                textBoxCurrentLoop.Invoke(m_setTextBoxDelegate, new object[] { currentLoop });
            }
            else
            {
                textBoxCurrentLoop.Text = currentLoop;
            }
        }

        /// <summary>
        /// Lauch the cyclic command and wait until the motion is finished
        /// </summary>
        /// <param name="cycleNumber">The cycle number</param>     
        /// <param name="targetPosition">The target position</param>
        /// <returns>Return true for success</returns>
        private bool cyclicCommand(int cycleNumber, string targetPosition)
        {
            //Is the axis still moving?
            bool bTargetReached = true;
            //Polling Interval plus 150msec, at most 1000msec
            int mean = Device.PollingInterval + 150;

            // The poll interval is PollingInterval + 150 ms, capped at 1000. For example, 100
            // gives 250 and 900 gives 1000.
            if (mean > 1000)
            {
                mean = 1000;
            }

            // The target text is parsed with the current culture's number format, matching the
            // decimal separator that NumericTextbox accepts.
            Device.MoveAbsolute(Convert.ToDouble(targetPosition, System.Globalization.CultureInfo.CurrentCulture.NumberFormat));

            // The loop sleeps before each check, so the first IsMoving query comes one interval
            // after MoveAbsolute is sent. It returns only once the device reports the axis is no
            // longer moving.
            while (bTargetReached)
            {
                Thread.Sleep(mean);
                Device.UpdateControllerState();

                bTargetReached = Device.IsMoving();
                
                Device.UpdateCurrentPosition();
            }

            return true;
        }

        /// <summary>
        /// Start the cycle
        /// </summary>
        private void StartCycle(object targetMotion)
        {
            // This runs on the worker thread from StartThread. Setting the flag first makes the
            // button act as Stop and keeps it enabled in SetEnabled.
            m_startCycle = true;

            //The target position was rechead?
            bool bTargetReached = true;

            //Loop value
            int nbLoop = Convert.ToInt32(textBoxLoop.Text.Trim(), System.Globalization.CultureInfo.CurrentCulture.NumberFormat);

            //Tempo time in msec
            int tempoTime = 0;
           
            //Allowed time between 2 query <> 0!
            tempoTime = Device.PollingInterval;
            // The dwell is the larger of PollingInterval and the typed value. With polling at 200,
            // a typed 50 gives 200 and a typed 500 gives 500. The button starts a cycle only when
            // the text is a whole number.
            if (tempoTime < Convert.ToInt32(textBoxTempoTime.Text, System.Globalization.CultureInfo.CurrentCulture.NumberFormat))
            {
                tempoTime = Convert.ToInt32(textBoxTempoTime.Text, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            }

            // The call goes through UpdateCurrentLoopTextbox because this method runs off the UI
            // thread.
            UpdateCurrentLoopTextbox(string.Empty);

            //Stop the polling
            Device.StopPolling();

            //Change the cycle picture to Stop du cycle, on the button's thread
            buttonCyclic.Invoke(new MethodInvoker(delegate { buttonCyclic.Image = Resources.CycleStop; }));

            Device.ExecuteGetErrorCommand();

            //Lauch motion action
            bTargetReached = cyclicCommand(0, targetMotionControl1.Target.Trim());

            //Wait tempo time
            if (tempoTime > 0)
            {
                Thread.Sleep(tempoTime);
            }

            // There is one move to target 1 before the loop, then each cycle moves to target 2 and
            // back to target 1. For example, nbLoop = 3 gives 7 moves, and nbLoop = 0 gives only
            // the first move.
            for (int ind = 1; ind <= nbLoop; ind++)
            {
                // The flag is checked only between moves, so a stop request takes effect after the
                // current move and its dwell have finished.
                if (m_startCycle && bTargetReached)
                {
                    string loopString = ind.ToString() + "/" + nbLoop.ToString();

                    UpdateCurrentLoopTextbox(loopString);

                    //Lauch motion action
                    bTargetReached = cyclicCommand(ind, targetMotionControl2.Target.Trim());

                    //Wait tempo time
                    if (tempoTime > 0)
                    {
                        Thread.Sleep(tempoTime);
                    }
                }
                else
                {
                    // This path and the one below need FormInterface to have been set, since
                    // m_formInterface is dereferenced without a null check.
                    if (m_formInterface.ConexLog != null)
                        m_formInterface.ConexLog.Info(m_formInterface.LogSource, m_formInterface.GetString("Motion_Stop"));
                    m_formInterface.StatusBarText = m_formInterface.GetString("Motion_Stop");
                    break;
                }

                if (m_startCycle && bTargetReached)
                {
                    //Lauch motion action
                    bTargetReached = cyclicCommand(ind, targetMotionControl1.Target.Trim());

                    //Wait tempo time
                    if (tempoTime > 0)
                    {
                        Thread.Sleep(tempoTime);
                    }

                    m_formInterface.UpdateStatusListbox(ind.ToString() + " " + m_formInterface.GetString("Cycle_Complete"));
                }
                else
                {
                    if (m_formInterface.ConexLog != null)
                        m_formInterface.ConexLog.Info(m_formInterface.LogSource, m_formInterface.GetString("Motion_Stop"));
                    m_formInterface.StatusBarText = m_formInterface.GetString("Motion_Stop");
                    break;
                }
            }

            // This clean-up runs whether the cycle ran out or was stopped. It clears the flag,
            // restores the start image and resumes the polling stopped above.
            m_startCycle = false;

            //Change the cycle picture to Start du cycle, on the button's thread
            buttonCyclic.Invoke(new MethodInvoker(delegate { buttonCyclic.Image = Resources.Cycle; }));

            Device.StartPolling();
        }

        /// <summary>
        /// Start the thred for the cycle
        /// </summary>
        /// <param name="targetValue">The target value</param>
        private void StartThread(string targetValue)
        {
            ThreadInfo threadInfo = new ThreadInfo();

            threadInfo.m_targetValue = targetValue;
            threadInfo.m_threadForCycle = new Thread(new ParameterizedThreadStart(StartCycle));
            // As a background thread, it does not keep the process alive when the application
            // closes mid-cycle.
            threadInfo.m_threadForCycle.IsBackground = true;
            threadInfo.m_threadForCycle.Start(threadInfo.m_targetValue);
        }

        /// <summary>
        /// Lauch the cyclic command
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void buttonCyclic_Click(object sender, EventArgs e)
        {
            //Launch the cyclic command who transit the parameters
            if (!m_startCycle)
            {
                StartThread(targetMotionControl1.Target.Trim());
            }
            else
            { //Stop the cycle
                // Stopping only clears the flag. The worker thread finishes its current move and
                // dwell before it exits.
                StopCycle();
            }
        }

        /// <summary>
        /// Calculate the status enabled button of cyclic
        /// </summary>
        /// <returns>bool value</returns>
        private bool CalculateCyclicEnabled()
        {
            bool canEnabled = false;

            // The button needs all four fields to be non-empty after trimming, and to hold numbers
            // the cycle can read: whole numbers of loops and milliseconds, and two positions.
            int number;
            double position;
            if ((textBoxLoop.Text.Trim() == string.Empty)
                || (targetMotionControl1.Target.Trim() == string.Empty)
                || (targetMotionControl2.Target.Trim() == string.Empty)
                || (textBoxTempoTime.Text.Trim() == string.Empty))
            {
                canEnabled = false;
            }
            else
            {
                if ((textBoxLoop.Text.Trim() != string.Empty)
                    && (targetMotionControl1.Target.Trim() != string.Empty)
                    && (targetMotionControl2.Target.Trim() != string.Empty)
                    && (textBoxTempoTime.Text.Trim() != string.Empty)
                    && int.TryParse(textBoxLoop.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out number)
                    && int.TryParse(textBoxTempoTime.Text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out number)
                    && double.TryParse(targetMotionControl1.Target.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out position)
                    && double.TryParse(targetMotionControl2.Target.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out position))
                {
                    canEnabled = true;
                }
            }

            return canEnabled;
        }

        /// <summary>
        /// Update the cyclic button state when a value changes
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            //Disabled the cyclic button if the enabled calculate return false
            buttonCyclic.Enabled = CalculateCyclicEnabled();
        }

        /// <summary>
        /// Initialize the loop textbox with the numeric test
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void textBoxLoop_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, false);
        }

        /// <summary>
        /// Initialize the tempo textbox with the numeric test
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void textBoxTempoTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, false);
        }

        /// <summary>
        /// Enable the component
        /// </summary>
        /// <param name="value">Is enable</param>
        public void SetEnabled(bool value)
        {
            SetGroupBoxTMotionEnable(value);
            // While a cycle runs, the button and the group box that holds it stay enabled even
            // when the rest is disabled, so the user can still stop it.
            SetGroupBoxCMotionEnable(value || m_startCycle);
            if (m_startCycle)
            {
                SetButtonCycleEnable(true);
            }
            else
            {
                SetButtonCycleEnable(value && CalculateCyclicEnabled());
            }
        }

        /// <summary>
        /// Activate the target motion group control
        /// </summary>
        /// <param name="bEnabled">Is enabled</param>
        private void SetGroupBoxTMotionEnable(bool bEnabled)
        {
            if (groupBoxTMotion.InvokeRequired)
            {
                SetGroupBoxTMotionEnableCallback d = new SetGroupBoxTMotionEnableCallback(SetGroupBoxTMotionEnable);
                // Invoke blocks the caller until the UI thread has applied the state.
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                this.groupBoxTMotion.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Activate the cyclic motion group control
        /// </summary>
        /// <param name="bEnabled">Is enabled</param>
        private void SetGroupBoxCMotionEnable(bool bEnabled)
        {
            if (groupBoxCMotion.InvokeRequired)
            {
                SetGroupBoxCMotionEnableCallback d = new SetGroupBoxCMotionEnableCallback(SetGroupBoxCMotionEnable);
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                this.groupBoxCMotion.Enabled = bEnabled;
            }
        }
        
        /// <summary>
        /// Activate the cycle button
        /// </summary>
        /// <param name="bEnabled">Is enabled</param>
        private void SetButtonCycleEnable(bool bEnabled)
        {
            if (buttonCyclic.InvokeRequired)
            {
                SetButtonCycleEnableCallback d = new SetButtonCycleEnableCallback(SetButtonCycleEnable);
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                this.buttonCyclic.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Stop the cycle Thread
        /// </summary>
        public void StopCycle()
        {
            m_startCycle = false;
        }

        /// <summary>
        /// Event on Targe motion command
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void targetMotionControl_CommandSent(object sender, EventArgs e)
        {
            // With no device assigned, a command sent from a target control is not checked for
            // errors.
            if (Device != null)
            {
                Device.CheckErrorInCommand(m_formInterface.GetString("Error_Target_Move"), m_formInterface.GetString("Target_Move_Success"), m_formInterface.GetString("Target_Move_Success"), m_formInterface.GetString("PA"));
            }
        }
    }
}
