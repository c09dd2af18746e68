/*
 * Drives one motion controller through the ConexPP command library over a serial port, and keeps a
 * cached copy of its state, error text, position, limits, velocity and acceleration. Callers set
 * FormInterface, then call InitializeApplet, which builds the library object and lets Connect find
 * an address that answers a VE query. StartPolling then runs poll on a background thread, which
 * refreshes state and position and raises the change events. The command and setup methods each
 * query m_controllerAddress and report failures to the form's status list and log. The Is*
 * predicates and the configuration steps read only the cached state, so they are as fresh as the
 * last poll.
 */
using Pelrevan.CONEXPP.AppletFormInterface;
using CommandInterfaceConexPP;
using Pelrevan.CONEXPP.Properties;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP
{
    /// <summary>
    /// FormInterface must be set before InitializeApplet or any query, because most methods
    /// dereference m_formInterface directly to reach its log and status list.
    /// </summary>
    public class DeviceInterface : IAxisDeviceInterface,ICyclicMotionDeviceInterface,IErrorManagerDeviceInterface,IMoveableDeviceInterface
    {

        #region ENUM
        #region public enum

        /// <summary>
        /// The first member is 1, so queryPosition, queryVelocity and queryLimit take 2, 3 and 4.
        /// </summary>
        public enum ProgressCode
        {
            queryState = 1,
            queryPosition,
            queryVelocity,
            queryLimit
        }
        #endregion
        #endregion
        #region Constants
        #region public const
        /// <summary>
        /// Timeout after reset : 5s
        /// </summary>
        public const int TIMEOUT_AFTER_RESET = 5000;
        /// <summary>
        /// Timeout after configuration command : 5s
        /// </summary>
        public const int TIMEOUT_AFTER_CONFIG_COMMAND = 5000;
        /// <summary>
        /// Timeout after firmware downloading : 5s
        /// </summary>
        public const int TIMEOUT_AFTER_DOWNLOAD = 5000;
        /// <summary>
        /// Timeout after connection : 2s
        /// </summary>
        public const int TIMEOUT_AFTER_CONNECTION = 2000;

        /// <summary>
        /// Milliseconds, like the other timeouts: one second.
        /// </summary>
        public const int TIMEOUT_DEFAULT = 1000;
        #endregion
        #region Controller state
        /// <summary>
        /// Each name ends in the hex form of its value. GetControllerStatus parses the TS state
        /// text in base 16, so it yields these numbers directly: "0A" becomes 10 and "28" becomes
        /// 40.
        /// </summary>
        public const int ControllerState0A = 10;
        public const int ControllerState0B = 11;
        public const int ControllerState0C = 12;
        public const int ControllerState0D = 13;
        public const int ControllerState0E = 14;
        public const int ControllerState0F = 15;
        public const int ControllerState10 = 16;
        public const int ControllerState11 = 17;
        /// <summary>
        /// 20 is the only value IsInConfiguration accepts, so GoToConfiguration, ExitConfiguration
        /// and SetControllerAddress all turn on this cached number.
        /// </summary>
        public const int ControllerState14 = 20;
        public const int ControllerState1E = 30;
        public const int ControllerState1F = 31;
        /// <summary>
        /// 40 is the only value that IsMoving and checkState treat as moving.
        /// </summary>
        public const int ControllerState28 = 40;
        public const int ControllerState32 = 50;
        public const int ControllerState33 = 51;
        public const int ControllerState34 = 52;
        public const int ControllerState35 = 53;
        public const int ControllerState36 = 54;
        public const int ControllerState37 = 55;
        public const int ControllerState38 = 56;
        public const int ControllerState3C = 60;
        public const int ControllerState3D = 61;
        public const int ControllerState3F = 63;
        public const int ControllerState3E = 62;
        public const int ControllerState46 = 70;
        public const int ControllerState47 = 71;
        #endregion
        #region private const
        /// <summary>
        /// These are the same state codes as the ControllerState numbers, kept as two-character hex
        /// text; STATUS_MOVING is the only public one.
        /// </summary>
        private const string STATUS_NOT_REF_from_reset = "0A";
        private const string STATUS_NOT_REF_from_homing = "0B";
        private const string STATUS_NOT_REF_from_config = "0C";
        private const string STATUS_NOT_REF_from_disable = "0D";
        private const string STATUS_NOT_REF_from_ready = "0E";
        private const string STATUS_NOT_REF_from_moving = "0F";
        private const string STATUS_NOT_REF_from_error = "10";
        private const string STATUS_NOT_REF_from_jogging = "11";
        private const string STATUS_CONFIGURATION = "14";
        private const string STATUS_HOMING = "1E";
        private const string STATUS_HOMING_SMC_RC = "1F";
        public const string STATUS_MOVING = "28";
        private const string STATUS_READY_from_homing = "32";
        private const string STATUS_READY_from_moving = "33";
        private const string STATUS_READY_from_disable = "34";
        private const string STATUS_READY_from_tracking = "35";
        private const string STATUS_READYT_from_ready = "36";
        private const string STATUS_READYT_from_tracking = "37";
        private const string STATUS_READYT_from_disable = "38";
        private const string STATUS_DISABLE_from_ready = "3C";
        private const string STATUS_DISABLE_from_moving = "3D";
        private const string STATUS_DISABLE_from_tracking = "3E";
        private const string STATUS_DISABLE_from_readyT = "3F";
        private const string STATUS_TRACKING = "46";
        private const string STATUS_TRACKING_from_tracking = "47";

        // Controller status
        private const string STR_STATUS_NOT_REF_from_reset = "Not referenced from reset";
        /// <summary>
        /// Each label pairs by suffix with a STATUS_ code; STR_STATUS_NOT_DEFINED has no code
        /// partner.
        /// </summary>
        private const string STR_STATUS_NOT_REF_from_homing = "Not referenced from homing";
        private const string STR_STATUS_NOT_REF_from_config = "Not referenced from config";
        private const string STR_STATUS_NOT_REF_from_disable = "Not referenced from disable";
        private const string STR_STATUS_NOT_REF_from_ready = "Not referenced from ready";
        private const string STR_STATUS_NOT_REF_from_moving = "Not referenced from moving";
        private const string STR_STATUS_NOT_REF_from_error = "Not referenced from error";
        private const string STR_STATUS_NOT_REF_from_jogging = "Not referenced from jogging";
        private const string STR_STATUS_CONFIGURATION = "Configuration";
        private const string STR_STATUS_HOMING = "Homing";
        private const string STR_STATUS_HOMING_SMC_RC = "Homing by SMC-RC";
        private const string STR_STATUS_MOVING = "Moving";
        private const string STR_STATUS_READY_from_homing = "Ready from homing";
        private const string STR_STATUS_READY_from_moving = "Ready from moving";
        private const string STR_STATUS_READY_from_disable = "Ready from disable";
        private const string STR_STATUS_READY_from_tracking = "Ready from tracking";
        private const string STR_STATUS_READYT_from_ready = "Ready T from ready";
        private const string STR_STATUS_READYT_from_disable = "Ready T from disable";
        private const string STR_STATUS_READYT_from_tracking = "Ready T from tracking";
        private const string STR_STATUS_DISABLE_from_ready = "Disable from ready";
        private const string STR_STATUS_DISABLE_from_moving = "Disable from moving";
        private const string STR_STATUS_DISABLE_from_readyT = "Disable from ready T";
        private const string STR_STATUS_DISABLE_from_tracking = "Disable from tracking";
        private const string STR_STATUS_NOT_DEFINED = "Not defined";
        private const string STR_STATUS_TRACKING = "Tracking mode";
        private const string STR_STATUS_TRACKING_from_tracking = "Tracking mode from tracking";
        #endregion

        #endregion

        #region Private members
        /// <summary>
        /// CONEX form.
        /// </summary>
        private CONEXPPApplet m_formInterface;
        /// <summary>
        /// Communication interface.
        /// </summary>
        private ConexPP m_ConexInterface;
        /// <summary>
        /// Current communication mode.
        /// </summary>
        public bool m_CommunicationIsStopped = false;
        /// <summary>
        /// current machine address used for communication(1-31) / (0-7).
        /// </summary>
        private int m_controllerAddress = 1;
        /// <summary>
        /// current machine address after potentiel set to (1-31.)
        /// </summary>
        /// 
        private int m_newControllerAddress = 1;
        /// <summary>
        /// current position.
        /// </summary>
        private double m_currentPosition = 0.0;
        /// <summary>
        /// current velocity.
        /// </summary>
        private double m_currentVelocity = 0.0;
        /// <summary>
        /// current acceleration.
        /// </summary>
        private double m_currentAcceleration = 0.0;
        /// <summary>
        /// Analog input value.
        /// </summary>
        private double m_currentAnalogInput = 0.0;
        /// <summary>
        /// max velocity of controller.
        /// </summary>
        private double m_maxVelocity = 0.0;
        /// <summary>
        /// left end limit.
        /// </summary>
        private double m_leftEndOfRun = 0;
        /// <summary>
        /// right end limit.
        /// </summary>
        private double m_rightEndOfRun = 0;
        /// <summary>
        /// current controller state.
        /// </summary>
        private int m_controllerState = 0;
        /// <summary>
        /// loop status.
        /// </summary>
        private int m_controlLoopState = 0;
        /// <summary>
        /// current controller error.
        /// </summary>
        private String m_currentControllerError = String.Empty;
        /// <summary>
        /// format for double printing.
        /// </summary>
        private String m_strPrecisionFormat = "F6";
        /// <summary>
        /// TTL output.
        /// </summary>
        private bool[] m_currentTTLOutputs;
        /// <summary>
        /// nb digit returned by controller (12-19).
        /// </summary>
        private int m_nbDigits;
        /// <summary>
        /// Flag.
        /// </summary>
        public bool m_bRestoreCurrentParameters = false;
        /// <summary>
        /// The constructor sizes the input and output arrays from MAX_TTL_INPUTS and
        /// MAX_TTL_OUTPUTS, four entries each.
        /// </summary>
        private bool[] m_currentTTLInputs;
        public const int MAX_TTL_OUTPUTS = 4;
        public const int MAX_TTL_INPUTS = 4;
        /// <summary>
        /// Connect makes at most this many VE attempts and walks addresses 1 to 4, wrapping back to
        /// 1.
        /// </summary>
        public const int NB_MAX_ADDRESS = 4;


        /// <summary>
        /// StartPolling replaces this thread on each start, and StopPolling aborts it.
        /// </summary>
        private Thread m_threadPolling;
        
        /// <summary>
        /// Only poll sets this to true, when its thread begins; StopPolling clears it. The loop and
        /// StartPolling both test it.
        /// </summary>
        private bool m_pollingFlag = false;
        /// <summary>
        /// Set true while a poll cycle is querying the controller. poll returns at once if it finds
        /// this set, and StopPolling waits briefly while it is set.
        /// </summary>
        private bool m_pollingThreadBusy = false;
        /// <summary>
        /// Subtracted from raw TP, SL and SR readings. With 2.5 here, a raw position of 12.5 is
        /// cached as 10.0, and a raw left limit of -10 as -12.5.
        /// </summary>
        private double m_referencePosition  = 0.0;
        
        /// <summary>
        /// Filled from the VE reply by Connect and by GetControllerVersion; IsCCVersion and
        /// IsPPVersion search this text.
        /// </summary>
        private String m_controllerVersion = String.Empty;
        #endregion

        /// <summary>
        /// Sets the name and the TTL arrays only. The form, the library object and the port come
        /// later, through FormInterface and InitializeApplet.
        /// </summary>
        public DeviceInterface(String shortName)
        {
            ShortName = shortName;
            m_currentTTLOutputs = new bool[MAX_TTL_OUTPUTS];
            m_currentTTLInputs = new bool[MAX_TTL_INPUTS];
        }

        public Boolean InitializeApplet(String deviceKey, out String error)
        {
            Boolean isConnected = false;
            // The port is marked stopped before anything opens, so IsOpened is false and every
            // query method does nothing until Connect succeeds.
            m_CommunicationIsStopped = true;
            m_controllerVersion = String.Empty;
            error = String.Empty;

            try
            {
                // Connect passes this key to OpenInstrument, and ClearDeviceBuffer uses it to look
                // up the serial port.
                InstrumentKey = deviceKey;
                
                // The library object receives the form's log, so FormInterface must already be set
                // here.
                m_ConexInterface = new ConexPP(m_formInterface.ConexLog);

                if (m_ConexInterface != null)
                    isConnected = Connect();
            }
            catch (Exception ex)
            {
                // An exception during setup is logged and reported as not connected; the caller
                // gets false with an empty error string.
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in InitializeApplet. Message = " + ex.Message);

                isConnected = false;
            }
            return isConnected;
        }
        
        #region Events codes

        #region Event Handlers

        /// <summary>
        /// Each public event forwards add and remove to a private backing event. The Update methods
        /// raise the backing event only when it has handlers and the cached value has changed.
        /// </summary>
        private event AppletFormHandler.ChangedConnectionHandler m_ConnectionChanged;
        public event AppletFormHandler.ChangedConnectionHandler ConnectionChanged
        {
            add
            {
                m_ConnectionChanged += value;
            }
            remove
            {
                m_ConnectionChanged -= value;
            }
        }

        /// <summary>
        /// UpdateControllerState raises this with Axis, the error text and the numeric state, when
        /// either the state or the error changes.
        /// </summary>
        private event AppletFormHandler.ChangedStateHandler m_ControllerStateChanged;
        public event AppletFormHandler.ChangedStateHandler ControllerStateChanged
        {
            add
            {
                m_ControllerStateChanged += value;
            }
            remove
            {
                m_ControllerStateChanged -= value;
            }
        }

        /// <summary>
        /// UpdateVelocity raises this with Axis and the new velocity.
        /// </summary>
        private event AppletFormHandler.ChangedVelocityHandler m_VelocityChanged;
        public event AppletFormHandler.ChangedVelocityHandler VelocityChanged
        {
            add
            {
                m_VelocityChanged += value;
            }
            remove
            {
                m_VelocityChanged -= value;
            }
        }

        /// <summary>
        /// UpdateAcceleration raises this with Axis and the new acceleration.
        /// </summary>
        private event AppletFormHandler.ChangedAccelerationHandler m_AccelerationChanged;
        public event AppletFormHandler.ChangedAccelerationHandler AccelerationChanged
        {
            add
            {
                m_AccelerationChanged += value;
            }
            remove
            {
                m_AccelerationChanged -= value;
            }
        }

        /// <summary>
        /// UpdateLimits raises this once with both limits when either one changes. Both are already
        /// offset by ReferencePosition.
        /// </summary>
        private event AppletFormHandler.ChangedLimitHandler m_LimitChanged;
        public event AppletFormHandler.ChangedLimitHandler LimitChanged
        {
            add
            {
                m_LimitChanged += value;
            }
            remove
            {
                m_LimitChanged -= value;
            }
        }

        /// <summary>
        /// UpdateCurrentPosition raises this with Axis, the offset position and the precision
        /// format built by NbDigits.
        /// </summary>
        private event AppletFormHandler.ChangedPositionHandler m_PositionChanged;
        public event AppletFormHandler.ChangedPositionHandler PositionChanged
        {
            add
            {
                m_PositionChanged += value;
            }
            remove
            {
                m_PositionChanged -= value;
            }
        }

        private event AppletFormHandler.ChangedAnalogInputHandler m_AnalogInputChanged;
        public event AppletFormHandler.ChangedAnalogInputHandler AnalogInputChanged
        {
            add
            {
                m_AnalogInputChanged += value;
            }
            remove
            {
                m_AnalogInputChanged -= value;
            }
        }

        private event AppletFormHandler.ChangedTTLInputsHandler m_TTLInputsChanged;
        public event AppletFormHandler.ChangedTTLInputsHandler TTLInputsChanged
        {
            add
            {
                m_TTLInputsChanged += value;
            }
            remove
            {
                m_TTLInputsChanged -= value;
            }
        }

        private event AppletFormHandler.ChangedTTLOutputsHandler m_TTLOutputsChanged;
        public event AppletFormHandler.ChangedTTLOutputsHandler TTLOutputsChanged
        {
            add
            {
                m_TTLOutputsChanged += value;
            }
            remove
            {
                m_TTLOutputsChanged -= value;
            }
        }


        #endregion
        #endregion
        #region Public ICommunicationDevice implementation
        
        /// <summary>
        /// communication is ok
        /// </summary>
        public Boolean IsCommunicationStopped
        {
            // Setting this directly changes IsOpened, which every query method checks, but it
            // raises no ConnectionChanged; UpdateConnectionStatus does that.
            get
            {
                return m_CommunicationIsStopped;
            }
            set
            {
                m_CommunicationIsStopped = value;
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Setting this only redirects later commands. Nothing is sent to the controller, whereas
        /// SetControllerAddress issues SA.
        /// </summary>
        public int ControllerAddress
        {
            get
            {
                return m_controllerAddress;
            }
            set
            {
                m_controllerAddress = value;
            }
        }

        public int NewControllerAddress
        {
            get
            {
                return m_newControllerAddress;
            }
            set
            {
                m_newControllerAddress = value;
            }
        }

        /// <summary>
        /// Setting this affects IsCCVersion and IsPPVersion; it is overwritten by Connect and
        /// GetControllerVersion.
        /// </summary>
        public String ControllerVersion
        {
            get
            {
                return m_controllerVersion;
            }
            set
            {
                m_controllerVersion = value;
            }
        }

        /// <summary>
        /// A change applies to the next TP, SL and SR readings; the values already cached keep the
        /// old offset.
        /// </summary>
        public double ReferencePosition
        {
            get
            {
                return m_referencePosition;
            }
            set
            {
                m_referencePosition = value;
            }
        }

        /// <summary>
        /// Returns the cached, offset value; polling or GetCurrentPosition refreshes it.
        /// </summary>
        public double CurrentPosition
        {
            get
            {
                return m_currentPosition;
            }
            set
            {
                m_currentPosition = value;
            }
        }

        /// <summary>
        /// Current controller state
        /// </summary>
        public int ControllerState
        {
            get
            {
                return m_controllerState;
            }
            set
            {
                m_controllerState = value;
            }
        }

        /// <summary>
        /// Controller loop state
        /// </summary>
        public int ControllerLoopState
        {
            get
            {
                return m_controlLoopState;
            }
            set
            {
                m_controlLoopState = value;
            }
        }

        /// <summary>
        /// Current controller error
        /// </summary>
        public String CurrentControllerError
        {
            get
            {
                return m_currentControllerError;
            }
            set
            {
                m_currentControllerError = value;
            }
        }

        public double CurrentVelocity
        {
            get
            {
                return m_currentVelocity;
            }
            set
            {
                m_currentVelocity = value;
            }
        }

        public double LeftEndOfRun
        {
            get
            {
                return m_leftEndOfRun;
            }
            set
            {
                m_leftEndOfRun = value;
            }
        }

        public double RightEndOfRun
        {
            get
            {
                return m_rightEndOfRun;
            }
            set
            {
                m_rightEndOfRun = value;
            }
        }

        /// <summary>
        /// This is the inverse of m_CommunicationIsStopped, so Connect, Disconnect and
        /// IsCommunicationStopped all move it.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return !m_CommunicationIsStopped;
            }
        }

        /// <summary>
        /// poll sleeps this many milliseconds after each cycle. The default of 0 makes it sleep 0
        /// ms, so cycles follow each other with no pause.
        /// </summary>
        public int PollingInterval
        {
            set;
            get;
        }

        /// <summary>
        /// The setter also rebuilds the numeric format, for example 8 gives "F8", which GetParam
        /// and PositionChanged then use.
        /// </summary>
        public int NbDigits
        {
            get
            {
                return m_nbDigits;
            }
            set
            {
                // The digit count is stored unchecked; String.Concat simply appends it to "F".
                m_nbDigits = value;
                m_strPrecisionFormat = String.Concat("F", value);
            }
        }

        /// <summary>
        /// This property is write-only. The form supplies the log, the log source, the status list,
        /// the status bar and the message overlay used throughout.
        /// </summary>
        public CONEXPPApplet FormInterface
        {
            set
            {
                m_formInterface = value;
            }
        }

        public String ShortName
        {
            get;
            set;
        }

        public String InstrumentKey
        {
            get;
            set;
        }

        /// <summary>
        /// Passed as the first argument of the state, position, limit, velocity and acceleration
        /// events, so listeners can tell axes apart.
        /// </summary>
        public int Axis
        {
            get;
            set;
        }

        /// <summary>
        /// A plain substring test on the VE reply text; with an empty or null version it is false.
        /// </summary>
        public bool IsCCVersion
        {
            get
            {
                if (!String.IsNullOrEmpty(m_controllerVersion))
                    return m_controllerVersion.Contains("CC");
                else
                    return false;
            }
        }

        /// <summary>
        /// This test is independent of IsCCVersion, so a version text containing both substrings
        /// makes both true.
        /// </summary>
        public bool IsPPVersion
        {
            get
            {
                if (!String.IsNullOrEmpty(m_controllerVersion))
                    return m_controllerVersion.Contains("PP");
                else
                    return false;
            }
        }

        #endregion
        #region Polling Thread

        /// <summary>
        /// Starts a background thread running poll only when none is flagged as running. Being a
        /// background thread, it does not keep the process alive on exit. The wait is 50 ms.
        /// </summary>
        public void StartPolling()
        {
            // m_pollingFlag becomes true only inside poll, so this guard sees a running loop once
            // that thread has started.
            if (!m_pollingFlag)
            {
                if (m_pollingThreadBusy)
                    Thread.Sleep(50);

                // poll returns at once if it finds the busy flag set, so a leftover true would end
                // the new thread before its first cycle.
                m_pollingThreadBusy = false;

                // The thread is built from a method that takes an object; Start with no argument
                // passes null, which poll does not read.
                m_threadPolling = new Thread(poll);
                m_threadPolling.IsBackground = true;

                m_threadPolling.Start();
            }
        }

        /// <summary>
        /// Clears the flag, then aborts the thread in case it is sleeping or stuck in a query, and
        /// waits until it stops running. Exceptions are logged, not raised.
        /// </summary>
        public void StopPolling()
        {
            try
            {
                // The loop tests this flag on every pass, so clearing it alone ends the thread at
                // its next check.
                m_pollingFlag = false;

                // One 50 ms pause lets a cycle already querying the controller finish before the
                // abort.
                if (m_pollingThreadBusy)
                    Thread.Sleep(50);

                if (m_threadPolling != null)
                {
                    m_threadPolling.Abort();

                    // This loops only while the state reads Running and rechecks every 50 ms;
                    // other states, such as AbortRequested or WaitSleepJoin, end the wait.
                    while (m_threadPolling.ThreadState == System.Threading.ThreadState.Running)
                        Thread.Sleep(50);

                    // The flag is cleared so that StartPolling and a new poll loop do not see a
                    // cycle left marked busy.
                    m_pollingThreadBusy = false;
                }
            }
            catch (Exception ex)
            {
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in StopPolling. Message = " + ex.Message);
            }
        }

        #endregion
        /// <summary>
        /// Drops the replies still waiting in the port's input buffer, so none of them is read as
        /// the answer to the next command.
        /// </summary>
        public void ClearDeviceBuffer()
        {
            // The port is looked up by InstrumentKey, the same key Connect opened. Nothing is done
            // while communication is stopped.
            if (IsOpened)
                Pelrevan.Communication.VCP.Global_COM.GetSerialPortInstance(InstrumentKey).DiscardInBuffer();
        }
        /// <summary>
        /// Stops polling only if a loop is running, then closes the instrument. The closing does
        /// not mark communication stopped or raise ConnectionChanged, as Disconnect does.
        /// </summary>
        public void StopApplet()
        {
            try
            {
                // Only a NullReferenceException is caught here, for example when polling or
                // closing meets a missing object; it is shown in the status list and the log.
                if (m_pollingFlag)
                    StopPolling();
                if (m_ConexInterface != null)
                    m_ConexInterface.CloseInstrument();
            }
            catch (NullReferenceException ex)
            {
                displayErrorMessage("NullReferenceException occured in " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": ");
                displayErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the polling thread until StopPolling clears the flag or the port is marked
        /// stopped. Each cycle queries state first and then position, so a state event comes before
        /// the position event of the same cycle. It then sleeps PollingInterval milliseconds. An
        /// exception reaching the loop is logged, and the loop goes on after the same sleep.
        /// </summary>
        public void poll(object obj)
        {
            m_pollingFlag = true;
            // 0 matches none of the ControllerState values, and NaN compares unequal to every
            // reading, so the first successful state and position queries always raise their
            // change events. While the position stays NaN, NaN != NaN holds too, so
            // PositionChanged repeats each cycle.
            m_controllerState = 0;
            m_currentControllerError = String.Empty;
            m_currentPosition = double.NaN;
            m_currentVelocity = double.NaN;
            m_currentAnalogInput = double.NaN;

            while (m_pollingFlag && IsOpened)
            {
                // If another cycle is marked in progress, this thread ends instead of querying the
                // controller at the same time.
                if (m_pollingThreadBusy)
                    return;

                try
                {
                    // The flag covers only the two queries and is cleared before the sleep, so
                    // StopPolling's short wait is needed only while a query is running.
                    m_pollingThreadBusy = true;
                    UpdateControllerState();
                    UpdateCurrentPosition();
                    m_pollingThreadBusy = false;

                    Thread.Sleep(PollingInterval);
                }
                catch (Exception ex)
                {
                    // The busy flag is cleared on failure as well, otherwise the next pass would
                    // find it set and end the thread.
                    m_pollingThreadBusy = false;
                    Thread.Sleep(PollingInterval);
                    // Log Exception
                    if (m_formInterface.ConexLog != null)
                        m_formInterface.ConexLog.Error("CONEXPP", String.Format("Exception occured in {0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
                }
            }
        }

        #region Updates
        /// <summary>
        /// Update controller state via m_controllerState.
        /// </summary>
        public void UpdateControllerState()
        {
            // The old state and error are kept so that one event can report a change in either.
            // Failures go to the status list and the log, so the polling loop rarely sees an
            // exception from here.
            try
            {
                if (IsOpened)
                {
                    String strControllerError = m_currentControllerError;
                    int iControllerState = m_controllerState;

                    GetControllerStatus();

                    // An event fires if the numeric state or the error text differs. TS replies
                    // that leave both unchanged raise nothing.
                    if ((iControllerState != m_controllerState || strControllerError != m_currentControllerError) && m_ControllerStateChanged != null)
                        m_ControllerStateChanged(Axis, m_currentControllerError, m_controllerState);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.InsertTextInStatusListBox("UpdateControllerState: " + ex.Message);

                //Log Exception
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error("CONEXPP", String.Format("Exception occured in {0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Update current position via UpdateCurrentPosition.
        /// </summary>
        public void UpdateCurrentPosition()
        {
            try
            {
                if (IsOpened)
                {
                    // The cached position is compared before and after the query. A failed query
                    // leaves it unchanged, so no event fires unless the value was NaN.
                    double  dCurrentPosition = m_currentPosition;
                   
                    GetCurrentPosition();

                    if ((m_currentPosition != dCurrentPosition) && m_PositionChanged != null)
                        m_PositionChanged(Axis, m_currentPosition, m_strPrecisionFormat);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.InsertTextInStatusListBox("UpdateCurrentPosition: " + ex.Message);

                //Log Exception
                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error("CONEXPP", String.Format("Exception occured in {0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Both limits are queried and then a single event reports them. Unlike the two methods
        /// above, this one has no catch, so an exception from the queries reaches the caller.
        /// </summary>
        public void UpdateLimits()
        {
            if (IsOpened)
            {
                double dLeftEndOfRun = m_leftEndOfRun;
                double dRightEndOfRun = m_rightEndOfRun;

                GetLeftEndOfRun();
                GetRightEndOfRun();

                if ((m_leftEndOfRun != dLeftEndOfRun || m_rightEndOfRun != dRightEndOfRun) &&  m_LimitChanged != null)
                    m_LimitChanged(Axis, m_leftEndOfRun, m_rightEndOfRun);
            }
        }

        /// <summary>
        /// A query that fails or returns double.MinValue leaves the cached velocity, so no event
        /// fires.
        /// </summary>
        public void UpdateVelocity()
        {
            if (IsOpened)
            {
                double dCurrentVelocity = m_currentVelocity;

                GetVelocity();

                if (m_currentVelocity != dCurrentVelocity && m_VelocityChanged != null)
                    m_VelocityChanged(Axis, m_currentVelocity);
            }
        }

        /// <summary>
        /// This follows the same pattern as UpdateVelocity, using the AC query and
        /// AccelerationChanged.
        /// </summary>
        public void UpdateAcceleration()
        {
            if (IsOpened)
            {
                double dCurrentAcceleration = m_currentAcceleration;

                GetAcceleration();

                if (m_currentAcceleration != dCurrentAcceleration && m_AccelerationChanged != null)
                    m_AccelerationChanged(Axis, m_currentAcceleration);
            }
        }

        /// <summary>
        /// The handler receives the stopped flag, so true means disconnected. Connect and
        /// Disconnect both call this.
        /// </summary>
        public void UpdateConnectionStatus()
        {
            if (m_ConnectionChanged != null)
                m_ConnectionChanged(m_CommunicationIsStopped);
        }

        #endregion

        #region Commands
        /// <summary>
        /// Execute a command on the controller.
        /// </summary>
        /// <param name="command">command to execute</param>
        /// <param name="response">response</param>
        /// <returns>function result</returns>
        public int WriteCommand(String command, ref String response)
        {
            // Sends the raw command text, which must already include the address prefix. The reply
            // lands in response, and the return code is what IsQuerySuccess compares to COM_OK.
            int error = m_ConexInterface.WriteToInstrument(command, ref response, 0);

            return error;
        }

        /// <summary>
        /// Enters configuration unless the cached state is already 20. Each command is followed by
        /// a fixed 5 s sleep, so this can block the caller for about 10 s.
        /// </summary>
        public bool GoToConfiguration()
        {
            DialogResult messageAnswer = DialogResult.Yes;
            String errString = string.Empty;
            bool result = true;

            if (!IsInConfiguration())
            {
                // The message overlay is shown for the whole sequence; hideMessage below removes
                // it.
                m_formInterface.showMessage(Pelrevan.CONEXPP.Properties.Resources.MessageConfigurationEnter);
                m_formInterface.Invalidate();

                // Launch RS command only if the state is not not referenced
                if (!IsNotReferenced())
                {
                    // RS runs only when the controller is referenced; its result code is not
                    // examined, and the fixed sleep gives the reset time to complete.
                    m_ConexInterface.RS(m_controllerAddress, out errString);
                    Thread.Sleep(TIMEOUT_AFTER_RESET);
                    m_bRestoreCurrentParameters = false;
                }

                // messageAnswer is set to Yes above and nothing changes it, so PW 1 is sent and
                // the result stays true.
                if (messageAnswer == DialogResult.Yes)
                {
                    // PW with 1 is the step that enters configuration, and it gets the same 5 s
                    // wait as the reset.
                    m_ConexInterface.PW_Set(m_controllerAddress, 1, out errString);
                    Thread.Sleep(TIMEOUT_AFTER_RESET);
                    m_bRestoreCurrentParameters = false;
                    result = true;
                }
                else
                    result = false;

                m_formInterface.hideMessage();
                m_formInterface.Invalidate();
            }

            return result;
        }

        /// <summary>
        /// Sends PW 0 only if the cached state is 20. Since no state query runs here, this depends
        /// on the last poll or UpdateControllerState.
        /// </summary>
        public void ExitConfiguration()
        {
            String errString = string.Empty;

            // Exit configuration mode
            if (IsInConfiguration())
            {
                m_formInterface.showMessage(Pelrevan.CONEXPP.Properties.Resources.MessageConfigurationExit);
                m_formInterface.Invalidate();
                m_ConexInterface.PW_Set(m_controllerAddress, 0,out errString);
                Thread.Sleep(TIMEOUT_AFTER_RESET);
                // This flag is set after leaving configuration and cleared by the steps of
                // GoToConfiguration; it is public for other code to read.
                m_bRestoreCurrentParameters = true;
                m_formInterface.hideMessage();
                m_formInterface.Invalidate();
            }
        }

        /// <summary>
        /// MM with 0 for this state; the return code is not examined here.
        /// </summary>
        public void GoToDisableState()
        {
            String errString = string.Empty;
            m_ConexInterface.MM_Set(m_controllerAddress, 0, out errString);
        }

        /// <summary>
        /// MM with 1 reverses GoToDisableState; as there, the return code is not examined.
        /// </summary>
        public void ExitDisableState()
        {
            String errString = string.Empty;
            m_ConexInterface.MM_Set(m_controllerAddress, 1, out errString);
        }

        /// <summary>
        /// The second out argument of VE carries the version text, as in Connect. It is returned
        /// whether the query succeeded or not, and a successful, non-empty reply also replaces
        /// m_controllerVersion after trimming.
        /// </summary>
        public String GetControllerVersion()
        {
            String errString = string.Empty;
            try
            {
                String response = String.Empty;
                int returnCode = m_ConexInterface.VE(m_controllerAddress, out errString, out response);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                }
                else
                {
                    if (!String.IsNullOrEmpty(errString))
                    {
                        m_controllerVersion = errString.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here shows a modal MessageBox instead of going to the log.
                MessageBox.Show("GetControllerVersion : " + ex.Message);
            }

            return errString;
        }

        /// <summary>
        /// OR only starts the search; success is logged as in progress, and the state change shows
        /// up through polling.
        /// </summary>
        public void HomeSearch()
        {
            String errString = string.Empty;
            int returnCode = m_ConexInterface.OR(m_controllerAddress, out errString);

            if (IsQuerySuccess(returnCode))
            {
                displayInfoMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.InProgress);
            }
            else
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                // On failure the status bar also changes, in addition to the status list and the
                // log.
                m_formInterface.StatusBarText = Resources.Error_In_Command;
            }
        }

        /// <summary>
        /// ST is sent to the current address; success is only logged, and failure also sets the
        /// status bar.
        /// </summary>
        public void StopMotion()
        {
            String errString = string.Empty;
            int returnCode = m_ConexInterface.ST(m_controllerAddress, out errString);

            if (IsQuerySuccess(returnCode))
            {
                displayInfoMessage(System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            else
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                m_formInterface.StatusBarText = Resources.Error_STOP_Motion;
            }
        }

        public void MoveAbsolute(double targetPosition)
        {
            String errString = string.Empty;
            // The target goes to PA as given; ManageResult then logs success or reports the error
            // text.
            int returnCode = m_ConexInterface.PA_Set(m_controllerAddress, targetPosition, out errString);
            
            ManageResult(returnCode, errString, Resources.CMD_PA, Resources.Target_Move_Success, Resources.Error_Target_Move);
        }

        public void MoveRelative(double step)
        {
            String errString = string.Empty;
            // The step is sent as given through PR, and ManageResult reports only the send result.
            int returnCode = m_ConexInterface.PR_Set(m_controllerAddress, step, out errString);

            ManageResult(returnCode, errString, Resources.CMD_PR, Resources.Incremental_Move_Success, Resources.Error_Incremental_Move);
            // PR gets no reply, so a step the controller refuses shows only in its error code.
            CheckErrorInCommand(Resources.Error_Incremental_Move, string.Empty, string.Empty, Resources.CMD_PR);

        }

        /// <summary>
        /// Wraps the VA read in a move into configuration and out again, so it carries the same
        /// fixed waits. It returns m_maxVelocity, which stays 0.0 until a read succeeds, and it
        /// returns 0.0 while disconnected.
        /// </summary>
        public double GetMaximumVelocity()
        {
            String errString = string.Empty;
            double maxVelocity = 0.0;

            if (IsOpened)
            {
                if (GoToConfiguration())
                {

                    int returnCode = m_ConexInterface.VA_Get(m_controllerAddress, out maxVelocity, out errString);

                    if (!IsQuerySuccess(returnCode))
                    {
                        displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                    }
                    else
                    {
                        // double.MinValue from the library is not stored, so the previous value is
                        // kept.
                        if (maxVelocity != double.MinValue)
                            m_maxVelocity = maxVelocity;
                    }
                    // ExitConfiguration tests the cached state, which nothing here refreshes, so
                    // whether PW 0 is sent depends on what polling has seen.
                    ExitConfiguration();
                }
            }
            return m_maxVelocity;
        }

        /// <summary>
        /// Updates the cache only on success with a value other than double.MinValue, and returns
        /// the cache in every case, including while disconnected.
        /// </summary>
        public double GetVelocity()
        {
            String errString = string.Empty;
            double velocity;

            if (IsOpened)
            {
                int returnCode = m_ConexInterface.VA_Get(m_controllerAddress, out velocity, out errString);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                }
                else
                {
                    if (velocity != double.MinValue)
                        m_currentVelocity = velocity;
                }
            }
            return m_currentVelocity;
        }

        /// <summary>
        /// This mirrors GetVelocity using the AC query and the acceleration cache.
        /// </summary>
        public double GetAcceleration()
        {
            String errString = string.Empty;
            double acceleration;

            if (IsOpened)
            {
                int returnCode = m_ConexInterface.AC_Get(m_controllerAddress, out acceleration, out errString);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + returnCode);
                }
                else
                {
                    if (acceleration != double.MinValue)
                        m_currentAcceleration = acceleration;
                }
            }
            return m_currentAcceleration;
        }

        /// <summary>
        /// Splits value into its low nbBits bits, least significant first. The array always has 8
        /// entries, so nbBits above 8 throws; for example, 5 with nbBits 4 gives true, false, true,
        /// false followed by four false entries.
        /// </summary>
        private bool[] ConvertByteToBitArray(byte value,int nbBits)
        {
            bool[] arrayBit;
            arrayBit = new bool[8];
            int decimalValue = (int)value;

            for (int i = 0; i < nbBits; i++)
            {
                arrayBit[i]= Convert.ToBoolean(decimalValue % 2);
                decimalValue /= 2;
            }
            return arrayBit;
        }

        /// <summary>
        /// This is the inverse of ConvertByteToBitArray: entry i adds 2^i. True, false, true, false
        /// with nbBits 4 gives 1 + 4 = 5. value must have at least nbBits entries.
        /// </summary>
        public int ConvertBitArrayToDecimal(bool[] value, int nbBits)
        {
            int decimalValue = 0;
            for (int i = 0; i < nbBits; i++)
            {
                decimalValue += Convert.ToInt32(value[i]) * (int)Math.Pow(2, i);
            }

            return decimalValue;
        }

        #endregion

        #region Setups
        /// <summary>
        /// The cache is not updated here; the next GetVelocity or UpdateVelocity reads the value
        /// back.
        /// </summary>
        public void SetVelocity(double vel)
        {
            String errString;
            int returnCode = m_ConexInterface.VA_Set(m_controllerAddress, vel,out errString);

            if (!IsQuerySuccess(returnCode))
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
            }
        }

        /// <summary>
        /// The cache is not updated here; GetAcceleration or UpdateAcceleration reads the value
        /// back.
        /// </summary>
        public void SetAcceleration(double acc)
        {
            String errString;
            int returnCode = m_ConexInterface.AC_Set(m_controllerAddress, acc,out errString);

            if (!IsQuerySuccess(returnCode))
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
            }
        }

        /// <summary>
        /// Allowed only when the cached state is 20. SA is sent to the current address with the new
        /// one, and only on success does this object switch to the new address for later commands.
        /// </summary>
        public void SetControllerAddress(int address)
        {
            if (IsInConfiguration())
            {
                String errString;
                int returnCode = m_ConexInterface.SA_Set(m_controllerAddress, address,out errString);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
                }
                else
                {
                    m_controllerAddress = address;
                    m_formInterface.InsertTextInStatusListBox(String.Format("Controller address is {0}", m_controllerAddress));
                }
            }
            else
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + ": Not allowed action. Controller must be in CONFIGURATION state ");
            }
        }

        /// <summary>
        /// A successful reading is offset by ReferencePosition before caching. With a raw SL of -10
        /// and a reference of 2.5, -12.5 is stored and returned.
        /// </summary>
        public double GetLeftEndOfRun()
        {
            String errString;
            double lowerLimit;

            if (IsOpened)
            {
                int returnCode = m_ConexInterface.SL_Get(m_controllerAddress,out lowerLimit, out errString);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
                }
                else
                {
                    if (lowerLimit != double.MinValue)
                        m_leftEndOfRun = lowerLimit - m_referencePosition;
                }
            }
            return m_leftEndOfRun;
        }

        /// <summary>
        /// The value goes to SL as given, and the cached left limit is not changed.
        /// </summary>
        public void SetLeftEndOfRun(double min)
        {
            String errString;
            int returnCode = m_ConexInterface.SL_Set(m_controllerAddress, min,out errString);

            if (!IsQuerySuccess(returnCode))
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
            }
        }

        /// <summary>
        /// This mirrors GetLeftEndOfRun for SR: a raw 50 with a reference of 2.5 caches 47.5.
        /// </summary>
        public double GetRightEndOfRun()
        {
            String errString = string.Empty;
            double upperLimit;

            if (IsOpened)
            {
                int returnCode = m_ConexInterface.SR_Get(m_controllerAddress, out upperLimit, out errString);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
                }
                else
                {
                    if (upperLimit != double.MinValue)
                        m_rightEndOfRun = upperLimit - m_referencePosition;
                }
            }
            return m_rightEndOfRun;
        }

        /// <summary>
        /// The value goes to SR as given, and the cached right limit stays until the next read.
        /// </summary>
        public void SetRightEndOfRun(double max)
        {
            String errString = string.Empty;
            int returnCode = m_ConexInterface.SR_Set(m_controllerAddress, max, out errString);

            if (!IsQuerySuccess(returnCode))
            {
                displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
            }
        }

        /// <summary>
        /// One TS query returns the error text, the state text and the last error. Only non-empty
        /// parts replace the cache, so an empty error text keeps the previous error.
        /// </summary>
        public int GetControllerStatus()
        {
            if (IsOpened)
            {
                string lastError;
                string controllerErrorStatus;
                string controllerStateStatus;

                int returnCode = m_ConexInterface.TS(m_controllerAddress, out controllerErrorStatus, out controllerStateStatus, out lastError);

                if (!IsQuerySuccess(returnCode))
                {
                    displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + lastError);
                }
                else
                {
                    if(!String.IsNullOrEmpty(controllerErrorStatus))
                        m_currentControllerError = controllerErrorStatus;
                    // The state text is parsed as hex: "28" becomes 40, which IsMoving recognises.
                    // Text that is not hex throws, and UpdateControllerState then catches it.
                    if(!String.IsNullOrEmpty(controllerStateStatus))
                        m_controllerState = Convert.ToInt32(controllerStateStatus, 0x10);
                }
            }
            return m_controllerState;
        }

        /// <summary>
        /// Caches the TP reading minus ReferencePosition: a raw 12.0 with a reference of 2.0 caches
        /// 10.0. A failure or exception is reported and the previous cache, NaN at the start of a
        /// poll, is returned.
        /// </summary>
        public double GetCurrentPosition()
        {
            try
            {
                String errString = string.Empty;
                double currentPosition = 0.0;
                if (IsOpened)
                {
                    int returnCode = m_ConexInterface.TP(m_controllerAddress, out currentPosition, out errString);

                    if (!IsQuerySuccess(returnCode))
                    {
                        displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
                    }
                    else
                    {
                        if (currentPosition != double.MinValue)
                            m_currentPosition = currentPosition - m_referencePosition;
                    }
                }
            }
            catch (Exception ex)
            {
                displayErrorMessage("Exception occured in " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return m_currentPosition;
        }

        /// <summary>
        /// ZT replaces the list through its out argument. While disconnected, or after an exception
        /// before the call, the empty list created here is returned.
        /// </summary>
        public List<String> GetConfigurationParameters()
        {
            List<String> configurationParameters = new List<String>();
            try
            {
                String errString = string.Empty;
                if (IsOpened)
                {
                    int returnCode = m_ConexInterface.ZT(m_controllerAddress, out configurationParameters, out errString);

                    if (!IsQuerySuccess(returnCode))
                    {
                        displayErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name + " error: " + errString);
                    }
                }
            }
            catch (Exception ex)
            {
                displayErrorMessage("Exception occured in " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return configurationParameters;
        }

        /// <summary>
        /// Builds "address + command + value" and sends it, then asks for the controller's error
        /// with TE. It returns false if that query yields an error text, even when the send itself
        /// succeeded.
        /// </summary>
        public bool SetParam(string command, string strNewValue)
        {
            // The input is parsed with the current culture, so a comma decimal is accepted where
            // that culture uses one; text that does not parse throws to the caller.
            double newValue = Convert.ToDouble(strNewValue, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            StringBuilder sbCommand = new StringBuilder();

            // The value is written with the invariant culture: address 1, command "VA" and input
            // "2,5" in a comma-decimal culture give "1VA2.5".
            sbCommand.AppendFormat(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", m_controllerAddress.ToString(), command, newValue);

            String errString = string.Empty;
            int returnCode = WriteCommand(sbCommand.ToString(), ref errString);

            ManageResult( returnCode,  errString, sbCommand.ToString(), Resources.Configuration, Resources.Error_In_Command);

            // errMsg and successMsg are empty, so success shows nothing and only an error is
            // reported.
            return CheckErrorInCommand(string.Empty, string.Empty, string.Empty, command);
        }

        /// <summary>
        /// Sends "address + command + ?" and turns the reply into text in the current culture,
        /// formatted with the NbDigits precision. It returns true when the send succeeded, even if
        /// the reply was empty.
        /// </summary>
        public bool GetParam(string command, out string strCurrentValue)
        {
            strCurrentValue = "";
            String errString = string.Empty;
            string commandWithAddress = m_controllerAddress.ToString() + command;
            string strResponse = commandWithAddress + "?";

            int returnCode = WriteCommand(strResponse, ref errString);
            // The reply arrives in errString; it is parsed only when the send succeeded and text
            // came back.
            if (returnCode == 0 && errString.Length > 0)
            {
                // The value is everything after the first occurrence of the command's last
                // character. Reply "1VA2.5" for "1VA?" finds 'A' at index 2 and keeps "2.5".
                int iIndex = errString.IndexOf(commandWithAddress[commandWithAddress.Length - 1]);
                errString = errString.Substring(iIndex + 1, errString.Length - iIndex - 1);

                double d = double.Parse(errString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                // Parsed in the invariant culture, then printed in the current one: 2.5 with "F6"
                // becomes "2.500000", or "2,500000" in a comma culture.
                strCurrentValue = d.ToString(m_strPrecisionFormat, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            }

            ManageResult(returnCode, errString, strResponse, Resources.Configuration, Resources.Error_In_Command);

            return IsQuerySuccess(returnCode);
        }
        #endregion

        #region Error treatments

        /// <summary>
        /// Runs TE on the current address and returns its error text. It returns empty while
        /// disconnected, when the library object or form is missing, when the query fails or on an
        /// exception.
        /// </summary>
        public string ExecuteGetErrorCommand()
        {
            String errorString;
            try
            {
                String errString = string.Empty;
                if (IsOpened)
                {
                    if (m_ConexInterface != null && m_formInterface != null)
                    {
                        int returnCode = m_ConexInterface.TE(m_controllerAddress, out errString, out errorString);
                        if (IsQuerySuccess(returnCode))
                        {                            
                            string err = string.Empty;
                            // A reply containing '@' is returned as empty, which
                            // CheckErrorInCommand treats as no error.
                            if(!errString.Contains("@"))
                                err = errString;
                            return err;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                displayErrorMessage("Exception occured in " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return String.Empty;
        }
        #endregion
        #region Status management methods

        /// <summary>
        /// Check controller state.
        /// </summary>
        public int checkState()
        {
            // Returns 0 while the cached state is 40 and 1 for every other state, including 0
            // before the first poll.
            if (IsMoving())
                return 0;
            return 1;
        }

        /// <summary>
        /// Test if controller state is not referenced.
        /// </summary>
        public bool IsNotReferenced()
        {
            // These are the eight not-referenced codes, 0x0A to 0x11, that is 10 to 17.
            // GoToConfiguration skips the reset when one of them is cached.
            if (m_controllerState == ControllerState0A || m_controllerState == ControllerState0B ||
               m_controllerState == ControllerState0C || m_controllerState == ControllerState0D ||
               m_controllerState == ControllerState0E || m_controllerState == ControllerState0F ||
               m_controllerState == ControllerState10 || m_controllerState == ControllerState11)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Test if controller state is in configuration.
        /// </summary>
        public bool IsInConfiguration()
        {
            // Only 0x14, that is 20, counts as configuration.
            if (m_controllerState ==  ControllerState14)
                return true;
            return false;
        }
        
        /// <summary>
        /// Test if controller is in homing process.
        /// </summary>
        public bool IsHoming()
        {
            // The two homing codes are 0x1E and 0x1F, that is 30 and 31.
            if (m_controllerState == ControllerState1E || m_controllerState == ControllerState1F)
                return true;
            return false;
        }
        /// <summary>
        /// Test if controller is in moving process.
        /// </summary>
        public bool IsMoving()
        {
            if (m_controllerState == ControllerState28)
                return true;
            return false;
        }

        /// <summary>
        /// Test if controller is in tracking process.
        /// </summary>
        public bool IsTracking()
        {
            // The tracking codes are 0x46 and 0x47, that is 70 and 71.
            if (m_controllerState ==  ControllerState46 || m_controllerState == ControllerState47)
                return true;
            return false;
        }
        /// <summary>
        /// Test if controller is in ready state.
        /// </summary>
        public bool IsReady()
        {
            // The four ready codes are 0x32 to 0x35, that is 50 to 53.
            if (m_controllerState ==  ControllerState32 || m_controllerState == ControllerState33 ||
                m_controllerState ==  ControllerState34 || m_controllerState == ControllerState35)
                return true;
            return false;
        }

        /// <summary>
        /// Test if controller is in ready tracking state.
        /// </summary>
        public bool IsReadyT()
        {
            // The three ready T codes are 0x36 to 0x38, that is 54 to 56.
            if (m_controllerState ==  ControllerState36 || m_controllerState == ControllerState37 || 
                m_controllerState ==  ControllerState38 )
                return true;
            return false;
        }

        /// <summary>
        /// Test if controller is in jogging.
        /// </summary>
        public bool IsJogging()
        {
            // This tests the same two codes, 70 and 71, as IsTracking.
            if (m_controllerState ==  ControllerState46 || m_controllerState == ControllerState47)
                return true;
            return false;
        }
        
        /// <summary>
        /// Test if controller is in disable.
        /// </summary>
        public bool IsDisabled()
        {
            // These are codes 0x3C and 0x3D, that is 60 and 61.
            if  (m_controllerState ==  ControllerState3C || m_controllerState == ControllerState3D )
                return true;
            return false;
        }

        /// <summary>
        /// Test if controller is in disable ready.
        /// </summary>
        public bool IsDisabledT()
        {
            // These are codes 0x3E and 0x3F, that is 62 and 63.
            if  (m_controllerState ==  ControllerState3E ||  m_controllerState == ControllerState3F)
                return true;
            return false;
        }

        /// <summary>
        /// No lock is taken; this always reports success.
        /// </summary>
        public bool LockInstrument()
        {
            return true;
        }
        
        public void UnlockInstrument()
        {
        }

        //##### Gestion Erreurs ##############
        public bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command)
        {
            // Sends TE through ExecuteGetErrorCommand. Any non-empty reply is reported with the
            // command name, and the method returns false. Otherwise the optional success and
            // status texts are shown and it returns true.
            string err = ExecuteGetErrorCommand();
            if (err != String.Empty)
            {
                // Commande en erreur
                string strError = String.Empty;
                if (err.Length > 0)
                    strError = string.Format("{0} {1}: {2}", Pelrevan.CONEXPP.Properties.Resources.Error_In_Command, command, err );
                else
                    strError = string.Format("{0} {1} ",Pelrevan.CONEXPP.Properties.Resources.Error_In_Command, command);
                displayErrorMessage(strError);
                return false;
            }
            else
            {            
            //Commande OK
                if (successMsg != String.Empty)
                            displayInfoMessage(successMsg);

                if (statusMsg != String.Empty)
                    m_formInterface.StatusBarText = statusMsg;

                return true;
            }
        }

        /// <summary>
        /// Checks only the return code. On failure it reports "command error: text", or just
        /// "command error" when the text is empty; on success it logs successMessage. errorMessage
        /// is not used in either branch.
        /// </summary>
        private void ManageResult(int queryResult, string errString, string command, string successMessage, string errorMessage)
        {
            if (!IsQuerySuccess(queryResult))
            {
                string sErrMsg = string.Empty;
                if (errString.Length > 0)
                    sErrMsg = string.Format("{0} error: {1}", command, errString);
                else
                    sErrMsg = string.Format("{0} error ", command);

                displayErrorMessage(sErrMsg);
            }
            else
            {
                displayInfoMessage(successMessage);
            }
        }

        /// <summary>
        /// Every library call in this class is judged by this single comparison with COM_OK.
        /// </summary>
        private bool IsQuerySuccess(int queryResult)
        {
            return (queryResult == (int)Enums.ErrorCodes.COM_OK);
        }
        #endregion

        #region Low level methods
        /// <summary>
        /// Opens the port, waits 2 s, then tries VE on up to four addresses, starting from the
        /// current one. The first address that answers becomes m_controllerAddress and its reply
        /// becomes the version. The stopped flag, ConnectionChanged and a first state and position
        /// read follow in every case.
        /// </summary>
        public bool Connect()
        {
            bool communicationOk = false;
            // The port is marked stopped at the start, so a failed open or scan leaves IsOpened
            // false.
            m_CommunicationIsStopped = true;

            if (m_ConexInterface != null)
            {
                int returnCode = 0;
                int index = 0;
                int controllerAddress = m_controllerAddress;

                // A non-OK open skips the scan; the method then reports not connected without
                // calling Disconnect.
                returnCode = m_ConexInterface.OpenInstrument(InstrumentKey);

                if (returnCode == (int)Enums.ErrorCodes.COM_OK)
                {
                    Thread.Sleep(TIMEOUT_AFTER_CONNECTION);

                    while (index < NB_MAX_ADDRESS && !communicationOk)
                    {
                        index++;
                        string errString = string.Empty;
                        string modelName = String.Empty;

                        // The second out argument of VE is the text kept as the version, the same
                        // one GetControllerVersion stores.
                        int cmdReturn = m_ConexInterface.VE(controllerAddress, out modelName, out errString);

                        if (!IsQuerySuccess(cmdReturn))
                        {
                            // Communication error
                            m_formInterface.InsertTextInStatusListBox(String.Format("Address #{0}: {1}",
                                                                        controllerAddress, Resources.Communication_Initialization_Fail));

                            // Moves to the next address, wrapping from 4 back to 1. Starting at 3
                            // the attempts try 3, 4, 1 and 2; starting at 1 they try 1 to 4, and
                            // the last increment is harmless because the loop ends.
                            if (controllerAddress == NB_MAX_ADDRESS && index < NB_MAX_ADDRESS)
                                controllerAddress = 1;
                            else
                                controllerAddress++;
                         }
                        else
                        {
                            communicationOk = true;
                            m_controllerAddress = controllerAddress;
                            m_controllerVersion = modelName;
                            m_formInterface.InsertTextInStatusListBox(String.Format("{0}) {1}", m_controllerAddress.ToString(), m_controllerVersion));
                        }
                    }

                    // After four failures the port is closed again, which also raises
                    // ConnectionChanged with true.
                    if (!communicationOk)
                        Disconnect();
                }
            }
            m_CommunicationIsStopped = !communicationOk;

            // The state and position reads do nothing while stopped, so on failure only the
            // connection event has an effect.
            UpdateConnectionStatus();
            UpdateControllerState();
            UpdateCurrentPosition();
            return communicationOk;
        }

        /// <summary>
        /// Closes the port and marks communication stopped. The state and position updates after
        /// that do nothing because IsOpened is now false, so only ConnectionChanged reports the
        /// change.
        /// </summary>
        public void Disconnect()
        {
            if (m_ConexInterface != null)
            {
                m_ConexInterface.CloseInstrument();
            }

            m_CommunicationIsStopped = true;

            m_formInterface.InsertTextInStatusListBox(Resources.CommunicationIsStopped);

            UpdateControllerState();
            UpdateCurrentPosition();
            UpdateConnectionStatus();
        }

        /// <summary>
        /// This returns the same value as the ControllerAddress getter.
        /// </summary>
        public int GetControllerAddress()
        {
            return m_controllerAddress;
        }

        /// <summary>
        /// Queries ID for the axis passed in, not for m_controllerAddress. Failures are logged
        /// only. Exceptions are swallowed, so -1 is returned when the call throws before setting a
        /// code.
        /// </summary>
        public int GetAxisInformations(int axis, out String modelNumber, out String serialNumber, out String errString)
        {
            serialNumber = string.Empty;
            errString = string.Empty;
            modelNumber = string.Empty;
            int cmdReturn = -1;

            try
            {
                // Only the model number is filled by ID_Get; serialNumber is always returned
                // empty.
                cmdReturn = m_ConexInterface.ID_Get(axis, out modelNumber, out errString);

                if (!IsQuerySuccess(cmdReturn))
                {
                    String errorString = string.Empty;
                    if (errString.Length > 0)
                        errorString = string.Format("{0} {1} => {2}", System.Reflection.MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errString);
                    else
                        errorString = string.Format("{0} {1} ", System.Reflection.MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution);
                    
                    //**** Log **** //
                    if (m_formInterface.ConexLog != null)
                        m_formInterface.ConexLog.Error(m_formInterface.LogSource, errorString);
                }
            }
            catch (Exception)
            {}
                return cmdReturn;
        }
        #endregion

        /// <summary>
        /// Display error message in GUI status listbox and log.
        /// </summary>
        /// <param name="strMessage">Error message string</param>
        private void displayErrorMessage(String strMessage)
        {
            // With no form attached, the message is dropped entirely. Otherwise it goes to the
            // status list, and also to the log when one exists.
            if (m_formInterface != null)
            {
                m_formInterface.InsertTextInStatusListBox(strMessage);

                if (m_formInterface.ConexLog != null)
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, strMessage);
            }
        }

        /// <summary>
        /// Log information message.
        /// </summary>
        /// <param name="strMessage">message string</param>
        private void displayInfoMessage(String strMessage)
        {
            // Info messages go only to the log, not to the status list, and only when the form's
            // log exists.
            if (m_formInterface.ConexLog != null)
                m_formInterface.ConexLog.Info(m_formInterface.LogSource, strMessage);
        }
    }
}
