/*
 * Turns the pointer's position inside a panel into jog speeds for up to two motion axes, and draws
 * where each axis's stage currently is. initializeInterface binds one IJoystickDeviceInterface per
 * axis and subscribes to its position and limit events; those events map stage coordinates to
 * panel pixels and move a small marker. LoadMouseConfiguration binds configured mouse actions
 * through MouseEventManager: the enter action clips the pointer to the panel and starts a
 * background loop that every m_joystickTempo ms sends the current jog percentages to each bound
 * axis, and the exit action stops that loop and halts motion. While the mode runs, mouse moves
 * recompute the jog percentages with a cubic curve and dead-zone wedges. A sensitivity setting
 * shrinks or widens the slice of stage travel shown on the panel in powers of two.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletFormHandler;
using System.Globalization;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// Control representing a joystick
    /// </summary>
    public partial class JoystickControl : UserControl
    {
        #region Variables
        /// <summary>
        /// Filled by QueryPerformanceFrequency in the constructor with the high-resolution
        /// counter's ticks per second.
        /// </summary>
        long m_frequency;
        /// <summary>
        /// One device slot per axis, indexed by X (0) and Y (1); a null slot means the axis is
        /// unbound, and m_bShowAxis mirrors that.
        /// </summary>
        IJoystickDeviceInterface[] m_Device = new IJoystickDeviceInterface[MAX_AXES];
        /// <summary>
        /// Numeric format for the jog values shown in labelMessage; replaced by whatever format the
        /// latest PositionChanged event passes.
        /// </summary>
        string m_strPrecisionFormat = STR_FORMAT_DOUBLE;
        #region private
        /// <summary>
        /// Used by the drawing methods to log caught exceptions through ConexLog; assigned through
        /// FormInterface.
        /// </summary>
        private IAppletBaseForm m_formInterface;
        /// <summary>
        /// True while joystick mode runs. The UI thread sets and clears it, and the worker loop
        /// polls it as its stop signal. Device_PositionChanged redraws the marker itself only while
        /// this is false, because during the mode the worker redraws it on each pass.
        /// </summary>
        private bool m_isJoystickPositionMode = false;
        /// <summary>
        /// Re-entrancy guard: while RefreshPanel recomputes limits, RefreshPanelPositionJoystick
        /// returns early instead of swapping marker rectangles mid-update.
        /// </summary>
        private bool m_isRefreshing = false;
        /// <summary>
        /// Set once the Load event has run; initializeInterface only calls RefreshPanel after that.
        /// </summary>
        private bool m_alreadyLoaded = false;
        /// <summary>
        /// Pause in milliseconds between passes of the worker loop, so jog commands go out about
        /// ten times per second by default.
        /// </summary>
        private int m_joystickTempo = TEMPO;
        /// <summary>
        /// Per axis, true when a device is bound; it decides what is drawn, which axes receive jog
        /// commands and whether the dead zones apply.
        /// </summary>
        private bool[] m_bShowAxis = new bool[] { false, false };
        // Joystick variables
        private bool[] m_negativeAxis = new bool[] { false, false };
        /// <summary>
        /// Panel extents in pixels per axis: MIN is set to 0, MAX to the panel width (X) or height
        /// (Y), and LENGTH is their difference.
        /// </summary>
        private int[] m_MIN = new int[] { 0, 0 };
        private int[] m_MAX = new int[] { 0, 0 };
        private double[] m_LENGTH = new double[] { 0, 0 };
        /// <summary>
        /// Kept at 1, so the marker size comes only from CURSOR_WIDTH/CURSOR_HEIGHT and the zoom
        /// factor.
        /// </summary>
        private double[] m_RATIO = new double[] { 0, 0 };
        /// <summary>
        /// Spacing of the dotted grid, LENGTH / NB_DIV; for a 315-pixel-wide panel that is 31.5
        /// pixels.
        /// </summary>
        private double[] m_GRID_STEP = new double[] { 0, 0 };
        private Point m_LOCATION_Panel;
        private Point m_LOCATION_AmplitudeX;
        private Point m_LOCATION_AmplitudeY;

        /// <summary>
        /// Pixel intercept offsets for the diagonal zone lines: the Y entry is 0.25 × centre X and
        /// the X entry is centre Y / 4. For a 315×287 panel the centre is (157,143), giving
        /// Coef_B[Y] = 39 and Coef_B[X] = 35.
        /// </summary>
        private int[] m_Coef_B = new int[] { 0, 0 };
        /// <summary>
        /// Panel centre in pixels, from integer halves of the panel lengths; the stick rests here.
        /// </summary>
        private Point m_CENTERPoint;
        /// <summary>
        /// Last pointer coordinate per axis in panel pixels, which UpdateJogValueFormMouseLocation
        /// turns into jog percentages.
        /// </summary>
        private double[] m_cursor = new double[] { 0, 0 };
        /// <summary>
        /// Pixel coordinate of the centre of the stage-position marker per axis.
        /// </summary>
        private double[] m_cursorCurrentPosition = new double[] { 0, 0 };
        /// <summary>
        /// Jog percentage per axis in [-100, 100]. It is written on the UI thread from mouse moves,
        /// read by the worker loop and sent to the devices, and zeroed by StopJoystickMode.
        /// </summary>
        private double[] m_currentJogValue = new double[] { 0, 0 };
        private double[] m_currentJogMin = new double[] { 0, 0 };
        private double[] m_currentJogMax = new double[] { 0, 0 };
        /// <summary>
        /// Last stage position reported per axis through PositionChanged.
        /// </summary>
        private double[] m_currentPosition = new double[] { 0, 0 };

        /// <summary>
        /// Visible window of stage coordinates per axis, mapped onto the full panel length. It
        /// shrinks as sensitivity rises, and its centre, amplitude and scale (amplitude / 10) are
        /// kept in step by UpdateAmplitude.
        /// </summary>
        private double[] m_currentMinPosition = new double[] { 0, 0 };
        private double[] m_currentMaxPosition = new double[] { 0, 0 };
        private double[] m_currentCenterPosition = new double[] { 0, 0 };
        private double[] m_currentAmplitude = new double[] { 0, 0 };
        private double[] m_currentScale = new double[] { 0, 0 };

        /// <summary>
        /// Full travel per axis from the device's end-of-run values; the visible window is always
        /// kept inside it.
        /// </summary>
        private double[] m_stageMinPosition = new double[] { 0, 0 };
        private double[] m_stageMaxPosition = new double[] { 0, 0 };
        private double[] m_stageCenterPosition = new double[] { 0, 0 };
        private double[] m_stageAmplitude = new double[] { 0, 0 };

        /// <summary>
        /// Panel centre that SetMouseCursorToCenter warps the system pointer to.
        /// </summary>
        private Point m_lastPoint;
        /// <summary>
        /// Panel point where the exit action happened.
        /// </summary>
        private Point m_mousePositionEnd;
        /// <summary>
        /// Tip of the drawn stick; it is reset to the centre when the mode starts, stops or the
        /// panel is resized.
        /// </summary>
        private Point m_mousePositionCurrent;

        /// <summary>
        /// Marker rectangle computed from device events; RefreshPanelPositionJoystick promotes it
        /// to m_positionRect.
        /// </summary>
        private Rectangle m_nextPositionRect;

        /// <summary>
        /// Marker rectangle currently drawn; the previous one is kept so the union of both areas
        /// can be repainted.
        /// </summary>
        private Rectangle m_positionRect;
        private Rectangle m_positionRectPrevious;
        /// <summary>
        /// Bounds of the 12×12 knob drawn at the stick tip.
        /// </summary>
        private Rectangle m_joystickRect;
        /// <summary>
        /// Multiplier on the marker size (5 px × zoom). It starts at 1 and rises by one with each
        /// sensitivity increase.
        /// </summary>
        private int m_zoomPosition = 0;
        private const int ZOOM_STEP = 2;
        private const int ZOOM_LEVEL_MAX = 20;
        /// <summary>
        /// Fraction of full stage travel shown on the panel: 1 shows all of it, and each
        /// sensitivity step halves it.
        /// </summary>
        private double m_precisionPurcent; //[0.0E-5 ; 1.0]
        private const double PRECISION_MIN = (double)(1.0E-5);
        private const int PRECISION_MAX = 1;
        private const float LINE_WIDTH_REPERE = 2.0f;
        private const int CURSOR_HEIGHT = 5;
        private const int CURSOR_WIDTH = 5;
        private const int SCALE_LENGTH = 5;
        /// <summary>
        /// Number of divisions for the grid and for the scale value of each axis.
        /// </summary>
        private const int NB_DIV = 10;
        private const int WHEEL_DELTA = 120;
        private Thread m_threadJoystickPosition;

        //Type
        public const int X = 0;
        public const int Y = 1;
        private const int MAX_AXES = 2;
        private const int TEMPO = 100;
        private const double COEF_Av = 0.25;  //angle de tracé des vecteurs diagonaux
        private const double COEF_Au = 4;     //angle de tracé des vecteurs diagonaux
        private const string STR_FORMAT_DOUBLE = "F6";
        private const int DEFAULT_POS_MIN = -1;
        private const int DEFAULT_POS_MAX = 1;
        private const int DEFAULT_POS_HOME = 0;
        #endregion
        /// <summary>
        /// Dispatches the panel's mouse events to handlers stored by button and then by event kind;
        /// LoadMouseConfiguration clears and refills it.
        /// </summary>
        private MouseEventManager mouseEventManager;
        /// <summary>
        /// Kept so MoveModeStart and MoveModeStop can swap the enter and exit bindings later.
        /// </summary>
        private MouseConfiguration m_mouseConfiguration;
        #endregion

        /// <summary>
        /// Backing delegate raised by OnMemorizeCurrentPosition when the configured mouse action
        /// fires.
        /// </summary>
        private event Pelrevan.CONEXPP.AppletFormHandler.VoidHandler m_memorizeCurrentPosition;
        public event Pelrevan.CONEXPP.AppletFormHandler.VoidHandler MemorizeCurrentPosition
        {
            add { m_memorizeCurrentPosition += value; }
            remove { m_memorizeCurrentPosition -= value; }
        }
        /// <summary>
        /// Set function
        /// </summary>
        public IAppletBaseForm FormInterface { set { m_formInterface = value; } }
        #region Events

        /// <summary>
        /// Called when a device reports new end-of-run values. It recomputes the full travel for
        /// that axis; for example, limits -5 and 25 give amplitude 30 and centre 10. RefreshPanel
        /// then rebuilds the visible window and marker from the new travel and warps the pointer to
        /// the panel centre.
        /// </summary>
        private void Device_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
        {
            m_stageMinPosition[axis] = newLeftEndOfRun;
            m_stageMaxPosition[axis] = newRightEndOfRun;
            m_stageAmplitude[axis] = m_stageMaxPosition[axis] - m_stageMinPosition[axis];
            m_stageCenterPosition[axis] = m_stageMinPosition[axis] + m_stageAmplitude[axis] / 2;
            RefreshPanel();
        }

        /// <summary>
        /// Called when a device reports a position. The position is mapped twice: as the marker
        /// centre and as the rectangle's top-left corner. Only the X or the Y of m_nextPositionRect
        /// changes, so each axis's event moves one coordinate. Outside joystick mode the marker is
        /// repainted at once; during the mode the worker loop picks up the change on its next pass.
        /// </summary>
        void Device_PositionChanged(int axis, double newPosition, string strFormat)
        {
            m_strPrecisionFormat = strFormat;
            m_currentPosition[axis] = newPosition;
            // Takes the size of the current marker, which UpdatePanelLimits scales with the zoom
            // level.
            m_nextPositionRect.Height = m_positionRect.Height;
            m_nextPositionRect.Width = m_positionRect.Width;
            int intMousePosition;
            if (m_bShowAxis[axis])
            {
                // bCenterPosition is false, so the visible window is not shifted here; a position
                // outside the full stage travel maps to pixel 0.
                m_cursorCurrentPosition[axis] = ControllerPositionToCursorPosition(axis, newPosition, false, false);
                intMousePosition = ControllerPositionToCursorPosition(axis, newPosition, false, true);
            }
            else
            {
                // For an unbound axis the marker sits where stage coordinate 0 maps.
                m_cursorCurrentPosition[axis] = ControllerPositionToCursorPosition(axis, 0.0, false, false);
                intMousePosition = ControllerPositionToCursorPosition(axis, 0.0, false, true);
            }
            switch (axis)
            {
                case X:
                    m_nextPositionRect.X = intMousePosition;
                    break;
                case Y:
                    m_nextPositionRect.Y = intMousePosition;
                    break;
                default: break;
            }

            if (!m_isJoystickPositionMode)
                RefreshPanelPositionJoystick();
        }
        #endregion
        #region Dll methods
        /// <summary>
        /// Windows API that reports the high-resolution performance counter frequency.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceFrequency(out long lpFrequency);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        #endregion
        #region Constructor

        /// <summary>
        /// InitializeComponent must run before MouseEventManager is built, because the manager is
        /// given the panel that InitializeComponent creates.
        /// </summary>
        public JoystickControl()
        {
            QueryPerformanceFrequency(out m_frequency);
            InitializeComponent();
            mouseEventManager = new MouseEventManager(panelPositionJoystick);
            this.ContextMenuStrip = new ContextMenuStrip();
        }

        #endregion

        #region User control methods
        /// <summary>
        /// Binds a device to an axis, or unbinds it when dev is null. Afterwards the panel geometry
        /// and state of both axes are reset by initializePanelPositionJoystick, not only the axis
        /// passed in. The panel is refreshed straight away only if the control has already loaded.
        /// </summary>
        public void initializeInterface(int axis, IJoystickDeviceInterface dev)
        {
            labelMessage.Text = string.Empty;

            // The old device's handlers are detached first, so rebinding the same device to the
            // same axis leaves a single subscription rather than two.
            if (m_Device[axis] != null)
            {
                m_Device[axis].PositionChanged -= Device_PositionChanged;
                m_Device[axis].LimitChanged -= Device_LimitChanged;
            }
            m_Device[axis] = dev;
            if (m_Device[axis] != null)
            {
                // Tells the device its own index, which it passes back as the axis argument of its
                // events.
                m_Device[axis].Axis = axis;
                m_Device[axis].PositionChanged += Device_PositionChanged;
                m_Device[axis].LimitChanged += Device_LimitChanged;
            }
            if (m_Device[axis] != null)
            {
                m_bShowAxis[axis] = true;
                // Full travel comes from the end-of-run values; for example, 0 and 50 give
                // amplitude 50 and centre 25.
                m_stageMinPosition[axis] = m_Device[axis].GetLeftEndOfRun();
                m_stageMaxPosition[axis] = m_Device[axis].GetRightEndOfRun();
                m_stageAmplitude[axis] = m_stageMaxPosition[axis] - m_stageMinPosition[axis];
                m_stageCenterPosition[axis] = m_stageMinPosition[axis] + m_stageAmplitude[axis] / 2;
            }
            else
            {
                m_bShowAxis[axis] = false;
            }
            initializePanelPositionJoystick();
            if (m_alreadyLoaded)
            {
                RefreshPanel();
            }
        }

        #region Initialize GUI

        /// <summary>
        /// Rebuilds pixel geometry from the panel size and resets sensitivity, jog values and the
        /// visible window to full travel for every axis. For a 315×287 panel: MAX is (315, 287),
        /// grid steps are 31.5 and 28.7, and the centre is (157, 143).
        /// </summary>
        private void initializePanelPositionJoystick()
        {
            m_LOCATION_Panel = panelPositionJoystick.Location;

            m_MIN[0] = 0;
            m_MIN[1] = 0;

            m_MAX[0] = panelPositionJoystick.Size.Width;
            m_MAX[1] = panelPositionJoystick.Size.Height;

            m_LENGTH[0] = m_MAX[0] - m_MIN[0];
            m_LENGTH[1] = m_MAX[1] - m_MIN[1];

            m_RATIO[0] = 1;
            m_RATIO[1] = 1;

            m_GRID_STEP[0] = m_LENGTH[0] / NB_DIV;
            m_GRID_STEP[1] = m_LENGTH[1] / NB_DIV;

            m_CENTERPoint.X = m_MIN[0] + (int)(m_LENGTH[0] / 2);
            m_CENTERPoint.Y = m_MIN[1] + (int)(m_LENGTH[1] / 2);
            m_mousePositionCurrent.X = m_CENTERPoint.X;
            m_mousePositionCurrent.Y = m_CENTERPoint.Y;

            //angle de tracé des vecteurs diagonaux
            m_Coef_B[Y] = (int)(COEF_Av * (double)m_CENTERPoint.X);
            m_Coef_B[X] = (int)((double)m_CENTERPoint.Y / COEF_Au);

            // Sensitivity returns to its widest setting: zoom 1, the whole travel visible, and the
            // progress bar at 0%.
            m_zoomPosition = PRECISION_MAX;
            double percentage = 0;
            progressBarSensibility.Value = (int)percentage;
            toolTipSensibility.SetToolTip(progressBarSensibility, percentage.ToString("F2", CultureInfo.CurrentCulture.NumberFormat) + "%");
            m_precisionPurcent = PRECISION_MAX;
            for (int i = 0; i < MAX_AXES; i++)
            {
                m_currentJogValue[i] = 0.0;
                // Jog bounds per axis are set to ±100 percent.
                m_currentJogMin[i] = -100;
                m_currentJogMax[i] = 100;
                m_currentPosition[i] = 0.0;
                m_currentMinPosition[i] = m_stageMinPosition[i];
                m_currentMaxPosition[i] = m_stageMaxPosition[i];
                m_currentCenterPosition[i] = m_stageCenterPosition[i];
                m_currentAmplitude[i] = m_stageAmplitude[i];
                m_currentScale[i] = m_stageAmplitude[i] / NB_DIV;
                if (Y == i)
                    m_cursorCurrentPosition[i] = m_CENTERPoint.Y;
                else
                    m_cursorCurrentPosition[i] = m_CENTERPoint.X;
                m_cursor[i] = m_cursorCurrentPosition[i];
            }
        }
        #endregion

        /// <summary>
        /// When jogging is true, the enter action is unbound and the exit action bound; when false,
        /// the reverse. This way the enter action cannot start a second worker while one runs. Each
        /// binding is touched only when both its button and its event are specified.
        /// </summary>
        private void AddRemoveEnterExitPositionJoystick(MouseConfiguration mouseConfiguration, bool jogging)
        {
            if (mouseConfiguration.EnterPositionJoystick.MouseButtonSpecified && mouseConfiguration.EnterPositionJoystick.MouseEventSpecified)
            {
                if (jogging)
                    mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.EnterPositionJoystick.MouseButton)][mouseConfiguration.EnterPositionJoystick.MouseEvent] -= MoveModeStart;
                else
                    mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.EnterPositionJoystick.MouseButton)][mouseConfiguration.EnterPositionJoystick.MouseEvent] += MoveModeStart;
            }
            if (mouseConfiguration.ExitPositionJoystick.MouseButtonSpecified && mouseConfiguration.ExitPositionJoystick.MouseEventSpecified)
            {
                if (jogging)
                    mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.ExitPositionJoystick.MouseButton)][mouseConfiguration.ExitPositionJoystick.MouseEvent] += MoveModeStop;
                else
                    mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.ExitPositionJoystick.MouseButton)][mouseConfiguration.ExitPositionJoystick.MouseEvent] -= MoveModeStop;
            }
        }

        /// <summary>
        /// Clears every existing binding before applying the new configuration, so reloading does
        /// not stack handlers. The enter or exit binding follows the current mode, and each other
        /// action is bound only when both its button and its event are specified.
        /// </summary>
        public void LoadMouseConfiguration(MouseConfiguration mouseConfiguration)
        {
            mouseEventManager.ClearMouseEvents();
            m_mouseConfiguration = mouseConfiguration;
            AddRemoveEnterExitPositionJoystick(m_mouseConfiguration, m_isJoystickPositionMode);
            if (mouseConfiguration.SelectXaxis.MouseButtonSpecified && mouseConfiguration.SelectXaxis.MouseEventSpecified)
            {
                mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.SelectXaxis.MouseButton)][mouseConfiguration.SelectXaxis.MouseEvent] += SelectXAxis;
            }
            if (mouseConfiguration.SelectYaxis.MouseButtonSpecified && mouseConfiguration.SelectYaxis.MouseEventSpecified)
            {
                mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.SelectYaxis.MouseButton)][mouseConfiguration.SelectYaxis.MouseEvent] += SelectYAxis;
            }
            if (mouseConfiguration.IncreaseSensibility.MouseButtonSpecified && mouseConfiguration.IncreaseSensibility.MouseEventSpecified)
            {
                mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.IncreaseSensibility.MouseButton)][mouseConfiguration.IncreaseSensibility.MouseEvent] += IncreaseSensibility;
            }
            if (mouseConfiguration.DecreaseSensibility.MouseButtonSpecified && mouseConfiguration.DecreaseSensibility.MouseEventSpecified)
            {
                mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.DecreaseSensibility.MouseButton)][mouseConfiguration.DecreaseSensibility.MouseEvent] += DecreaseSensibility;
            }
            if (mouseConfiguration.MemorizeCurrentPosition.MouseButtonSpecified && mouseConfiguration.MemorizeCurrentPosition.MouseEventSpecified)
            {
                mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.MemorizeCurrentPosition.MouseButton)][mouseConfiguration.MemorizeCurrentPosition.MouseEvent] += OnMemorizeCurrentPosition;
            }
        }
        #endregion

        #region OnGraphic
        /// <summary>
        /// Draws nine dotted lines per bound axis at multiples of the grid step. When the other
        /// axis is unbound, it draws only ±5-pixel ticks across the centre line. For example, a
        /// 315-pixel width gives lines at x = 31.5, 63, … 283.5.
        /// </summary>
        private void drawGrid(PaintEventArgs e)
        {
            // Create pen.
            System.Drawing.Pen DotedPen = new System.Drawing.Pen(Brushes.LightGray);
            DotedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            if (m_bShowAxis[X])
            {
                if (!m_bShowAxis[Y])
                    for (int i = 1; i < NB_DIV; i++)
                        e.Graphics.DrawLine(DotedPen, (float)(m_GRID_STEP[X] * i), (float)m_CENTERPoint.Y + SCALE_LENGTH, (float)(m_GRID_STEP[X] * i), (float)m_CENTERPoint.Y - SCALE_LENGTH);
                else
                    for (int i = 1; i < NB_DIV; i++)
                        e.Graphics.DrawLine(DotedPen, (float)(m_GRID_STEP[X] * i), (float)m_MIN[Y], (float)(m_GRID_STEP[X] * i), (float)m_MAX[Y]);

            }
            if (m_bShowAxis[Y])
            {
                if (!m_bShowAxis[X])
                    for (int i = 1; i < NB_DIV; i++)
                        e.Graphics.DrawLine(DotedPen, (float)m_CENTERPoint.X - SCALE_LENGTH, (float)(m_GRID_STEP[Y] * i), (float)m_CENTERPoint.X + SCALE_LENGTH, (float)(m_GRID_STEP[Y] * i));
                else
                    for (int i = 1; i < NB_DIV; i++)
                        e.Graphics.DrawLine(DotedPen, (float)m_MIN[X], (float)(m_GRID_STEP[Y] * i), (float)m_MAX[X], (float)(m_GRID_STEP[Y] * i));
            }
            DotedPen.Dispose();
        }
        /// <summary>
        /// Draws the 2-pixel centre lines: both when both axes are bound. Otherwise it draws the
        /// vertical one when X is unbound, which is also the case when no axis is bound, and the
        /// horizontal one when only X is bound.
        /// </summary>
        private void drawRepere(PaintEventArgs e)
        {
            try
            {
                System.Drawing.Pen RepereAxesPen = new System.Drawing.Pen(Brushes.LightGray);
                RepereAxesPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                RepereAxesPen.Width = LINE_WIDTH_REPERE;
                if (m_bShowAxis[Y] && m_bShowAxis[X])
                {
                    e.Graphics.DrawLine(RepereAxesPen, m_MIN[X], m_CENTERPoint.Y, m_MAX[X], m_CENTERPoint.Y);
                    e.Graphics.DrawLine(RepereAxesPen, m_CENTERPoint.X, m_MIN[Y], m_CENTERPoint.X, m_MAX[Y]);
                }
                else if (!m_bShowAxis[X])
                {
                    e.Graphics.DrawLine(RepereAxesPen, m_CENTERPoint.X, m_MIN[Y], m_CENTERPoint.X, m_MAX[Y]);
                }
                else if (!m_bShowAxis[Y])
                {
                    e.Graphics.DrawLine(RepereAxesPen, m_MIN[X], m_CENTERPoint.Y, m_MAX[X], m_CENTERPoint.Y);
                }
                RepereAxesPen.Dispose();
            }
            catch (System.OverflowException overFlowException)
            {
                // Logging happens only when the form provides a log; either way the paint carries
                // on with the next layer.
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Over flow exception occured when drawing repere.");
                }
            }
            catch (NullReferenceException nullReferenceException)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Null Reference exception occured when drawing repere.");
                }

            }
        }
        /// <summary>
        /// Fills the stage-position marker as a black ellipse inside m_positionRect.
        /// </summary>
        private void drawCurrentPosition(PaintEventArgs e)
        {
            try
            {
                SolidBrush CursorPen = new SolidBrush(Color.Black);
                e.Graphics.FillEllipse(CursorPen, m_positionRect);
                CursorPen.Dispose();
            }
            catch (System.OverflowException overFlowException)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Over flow exception occured when drawing current position.");
                }
            }
        }
        /// <summary>
        /// Draws the four dotted dead-zone boundaries, only when both axes are bound. Each line
        /// passes through the panel centre, give or take integer truncation. Two have slope ±0.25
        /// and two have slope ±4 relative to the horizontal. For a 315×287 panel the first runs
        /// from (0,104) to (315,182) and the third from (122,0) to (193,287).
        /// </summary>
        private void drawJoystickZones(PaintEventArgs e)
        {

            /* L          |
             * I        A |
             * N        X |
             * E       IS |
             * S       S  |
             * P       I  |
             * ............| <= LINE0DEGREE = panelPositionJoystick.Size.Height // 2
             * O       N  |
             * F       E  |
             * F       G  |
             * L       A  |
             * O       T  |
             * I       I  |
             * N       V  |
             * E         E|
             *           X
             *           I
             *           S
             * < Y line >
             */
            System.Drawing.Pen DotedPen = new System.Drawing.Pen(Brushes.LightGray);
            DotedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;


            // Intercepts that make each sloped line cross the centre: for example, 0.25 × 157 +
            // (143 − 39) ≈ 143 at x = 157.
            int intCy = m_CENTERPoint.X + m_Coef_B[X];
            int intCx = m_CENTERPoint.X - m_Coef_B[X];
            int intDy = m_CENTERPoint.Y + m_Coef_B[Y];
            int intDx = m_CENTERPoint.Y - m_Coef_B[Y];
            if (m_bShowAxis[Y] && m_bShowAxis[X])
            {
                e.Graphics.DrawLine(DotedPen, m_MIN[X], (int)(COEF_Av * m_MIN[X]) + intDx, m_MAX[X], (int)(COEF_Av * m_MAX[X]) + intDx);
                e.Graphics.DrawLine(DotedPen, m_MIN[X], (int)(-COEF_Av * m_MIN[X]) + intDy, m_MAX[X], (int)(-COEF_Av * m_MAX[X]) + intDy);

                e.Graphics.DrawLine(DotedPen, (int)(m_MIN[Y] / COEF_Au) + intCx, m_MIN[Y], (int)(m_MAX[Y] / COEF_Au) + intCx, m_MAX[Y]);
                e.Graphics.DrawLine(DotedPen, (int)(m_MIN[Y] / -COEF_Au) + intCy, m_MIN[Y], (int)(m_MAX[Y] / -COEF_Au) + intCy, m_MAX[Y]);
            }
            DotedPen.Dispose();
        }

        /// <summary>
        /// Draws the stick as a 3-pixel line from the panel centre to the current pointer point,
        /// with a 12×12 knob centred on that point (offset 6).
        /// </summary>
        private void drawJoystick(PaintEventArgs e)
        {
            // Create pen.
            System.Drawing.Pen RepereAxesPen = new System.Drawing.Pen(Brushes.Black);
            RepereAxesPen.Width = 3.0F;
            RepereAxesPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            System.Drawing.SolidBrush CursorPen = new System.Drawing.SolidBrush(Color.Black);

            e.Graphics.DrawLine(RepereAxesPen, m_CENTERPoint.X, m_CENTERPoint.Y, m_mousePositionCurrent.X, m_mousePositionCurrent.Y);
            m_joystickRect.X = m_mousePositionCurrent.X - 6;
            m_joystickRect.Y = m_mousePositionCurrent.Y - 6;
            m_joystickRect.Height = 12;
            m_joystickRect.Width = 12;
            e.Graphics.FillEllipse(CursorPen, m_joystickRect);

            RepereAxesPen.Dispose();
            CursorPen.Dispose();
        }
        #endregion

        #region Conversion Methods

        /// <summary>
        /// Recomputes geometry after a resize, as initialization does, and puts the marker at the
        /// new centre. The visible window of each axis goes back to full travel until
        /// UpdatePanelLimits recomputes it on the next RefreshPanel. Sensitivity, zoom and jog
        /// values are left as they were.
        /// </summary>
        private void resizePanelMouseMove()
        {
            m_MIN[Y] = 0;
            m_MIN[X] = 0;
            m_MAX[Y] = panelPositionJoystick.Size.Height;
            m_MAX[X] = panelPositionJoystick.Size.Width;
            m_LENGTH[Y] = m_MAX[Y] - m_MIN[Y];
            m_LENGTH[X] = m_MAX[X] - m_MIN[X];
            m_RATIO[Y] = 1;
            m_RATIO[X] = 1;
            m_GRID_STEP[Y] = m_LENGTH[Y] / NB_DIV;
            m_GRID_STEP[X] = m_LENGTH[X] / NB_DIV;
            m_CENTERPoint.X = m_MIN[X] + (int)(m_LENGTH[X] / 2);
            m_CENTERPoint.Y = m_MIN[Y] + (int)(m_LENGTH[Y] / 2);
            m_mousePositionCurrent.X = m_CENTERPoint.X;
            m_mousePositionCurrent.Y = m_CENTERPoint.Y;
            m_Coef_B[Y] = (int)(COEF_Av * (double)m_CENTERPoint.X);
            m_Coef_B[X] = (int)((double)m_CENTERPoint.Y / COEF_Au);
            m_cursorCurrentPosition[X] = m_CENTERPoint.X;
            m_cursorCurrentPosition[Y] = m_CENTERPoint.Y;
            // The corner uses the marker's previous width and height, because the size is reset to
            // 5×5 only on the next two lines.
            m_positionRect.X = (int)(m_cursorCurrentPosition[X] - ((double)m_positionRect.Width / 2));
            m_positionRect.Y = (int)(m_cursorCurrentPosition[Y] - ((double)m_positionRect.Height / 2));
            m_positionRect.Height = (int)(CURSOR_HEIGHT * m_RATIO[Y]);
            m_positionRect.Width = (int)(CURSOR_WIDTH * m_RATIO[X]);
            m_nextPositionRect = m_positionRect;
            for (int j = 0; j < MAX_AXES; j++)
            {
                m_currentMinPosition[j] = m_stageMinPosition[j];
                m_currentMaxPosition[j] = m_stageMaxPosition[j];
                UpdateAmplitude(ref m_currentMinPosition[j], ref m_currentMaxPosition[j], ref m_currentCenterPosition[j], ref m_currentAmplitude[j], ref m_currentScale[j]);
            }
        }
        /// <summary>
        /// Maps a stage position to a panel pixel and returns 0 when the position lies outside the
        /// full travel. With bCenterPosition, a position at or past an edge of the window first
        /// recentres the window on it, keeping the amplitude, then slides it back inside the
        /// travel. For example, with travel 0..100 and window 40..60, position 65 gives 55..75, and
        /// position 95 gives 85..105, shifted to 80..100.
        /// </summary>
        private int ControllerPositionToCursorPosition(int axis, double ControllerPosition, bool bCenterPosition, bool bRectangleCoord)
        {
            int iPositionValue = 0;
            if (ControllerPosition >= m_stageMinPosition[axis] && ControllerPosition <= m_stageMaxPosition[axis])
            {
                if (bCenterPosition)
                {
                    if (ControllerPosition <= m_currentMinPosition[axis] || ControllerPosition >= m_currentMaxPosition[axis])
                    {
                        double distance = m_currentAmplitude[axis] / 2;
                        m_currentMinPosition[axis] = ControllerPosition - distance;
                        m_currentMaxPosition[axis] = ControllerPosition + distance;


                        if (m_currentMinPosition[axis] < m_stageMinPosition[axis])
                        {
                            m_currentMaxPosition[axis] += (m_stageMinPosition[axis] - m_currentMinPosition[axis]);
                            m_currentMinPosition[axis] = m_stageMinPosition[axis];
                        }

                        if (m_currentMaxPosition[axis] > m_stageMaxPosition[axis])
                        {
                            m_currentMinPosition[axis] -= (m_currentMaxPosition[axis] - m_stageMaxPosition[axis]);
                            m_currentMaxPosition[axis] = m_stageMaxPosition[axis];
                        }
                        UpdateAmplitude(ref m_currentMinPosition[axis], ref m_currentMaxPosition[axis], ref m_currentCenterPosition[axis], ref m_currentAmplitude[axis], ref m_currentScale[axis]);

                    }
                }
                switch (axis)
                {
                    case X:
                        // Linear map with X increasing rightward: with window 40..60 and width
                        // 315, position 50 gives (10 × 315 / 20) = 157.
                        iPositionValue = (int)((double)m_MIN[axis] + (Math.Abs(ControllerPosition - m_currentMinPosition[axis]) * ((double)(m_MAX[axis] - m_MIN[axis]) / (double)(m_currentMaxPosition[axis] - m_currentMinPosition[axis]))));
                        if (bRectangleCoord)
                            iPositionValue -= (int)(m_positionRect.Width / 2);
                        break;
                    case Y:
                        // Y is inverted so higher positions are nearer the top: with window 40..60
                        // and height 287, position 55 gives 5 × 14.35 = 71.
                        iPositionValue = (int)((double)m_MIN[axis] + ((Math.Abs(m_currentMaxPosition[axis] - ControllerPosition)) * ((double)(m_MAX[axis] - m_MIN[axis]) / (double)(m_currentMaxPosition[axis] - m_currentMinPosition[axis]))));
                        if (bRectangleCoord)
                            iPositionValue -= (int)(m_positionRect.Height / 2);
                        break;
                }
            }
            return iPositionValue;
        }

        /// <summary>
        /// Inverse of ControllerPositionToCursorPosition over the visible window, clamped to the
        /// window edges. For X, the left edge or beyond gives the window minimum. For Y the map is
        /// inverted: above the top gives the window maximum.
        /// </summary>
        private double CursorPositionToControllerPosition(int Type, double CursorPosition)
        {
            double fPosition = 0;
            switch (Type)
            {
                case X:
                    if (CursorPosition > m_MIN[X] && CursorPosition < m_MAX[X])
                        fPosition = m_currentMinPosition[X] + ((CursorPosition - m_MIN[X]) * (m_currentMaxPosition[X] - m_currentMinPosition[X]) / (m_MAX[X] - m_MIN[X]));
                    else if (CursorPosition <= m_MIN[X])
                        fPosition = m_currentMinPosition[X];
                    else
                        fPosition = m_currentMaxPosition[X];
                    break;
                case Y:
                    if (CursorPosition >= m_MIN[Y] && CursorPosition <= m_MAX[Y])
                        fPosition = m_currentMinPosition[Y] + ((m_MAX[Y] - CursorPosition) * (m_currentMaxPosition[Y] - m_currentMinPosition[Y]) / (m_MAX[Y] - m_MIN[Y]));
                    else if (CursorPosition <= m_MIN[Y])
                        fPosition = m_currentMaxPosition[Y];
                    else
                        fPosition = m_currentMinPosition[Y];
                    break;
            }
            return fPosition;
        }

        /// <summary>
        /// Undoes the cubic curve: percent / 100 has its cube root taken, is scaled by half the
        /// panel length and is offset by MAX for X or MIN for Y. Percentages outside ±100 return 0.
        /// For example, 12.5% on Y with height 287 gives 0.5 × 143.5 = 71.
        /// </summary>
        private int PercentageToCursorPosition(int axis, double dPercentageValue, bool bCenterPosition, bool bRectangleCoord)
        {
            int iPositionValue = 0;
            double fCoef = 0;
            if (dPercentageValue >= -100 && dPercentageValue <= 100)
            {
                fCoef = (double)dPercentageValue / 100;
                fCoef = Math.Pow(fCoef, (double)1 / 3);
                switch (axis)
                {
                    case X:
                        iPositionValue = (int)(((double)(m_MAX[axis] - m_MIN[axis]) / 2) * fCoef) - m_MAX[axis];
                        break;
                    case Y:
                        iPositionValue = (int)(((double)(m_MAX[axis] - m_MIN[axis]) / 2) * fCoef) + m_MIN[axis];
                        break;
                }
            }
            return iPositionValue;
        }

        /// <summary>
        /// Maps a pixel linearly onto [-1, 1] (Y inverted, so the top is +1) and clamps beyond the
        /// panel. The result is cubed and multiplied by 100, so small deflections give fine jog
        /// speeds. For example, x = 236 on a 315-pixel panel gives 0.498, whose cube is about
        /// 12.4%. The sign is flipped for axes marked negative.
        /// </summary>
        private double CursorPositionToPercentage(int Type, double CursorMousePosition)
        {
            double fPosition = 0;
            switch (Type)
            {
                case X:
                    if (CursorMousePosition >= m_MIN[X] && CursorMousePosition <= m_MAX[X])
                        fPosition = (CursorMousePosition) * ((double)2 / (m_MAX[X] - m_MIN[X])) - 1;
                    else if (CursorMousePosition < m_MIN[X])
                        fPosition = -1;
                    else if (CursorMousePosition > m_MAX[X])
                        fPosition = 1;
                    break;
                case Y:
                    if (CursorMousePosition >= m_MIN[Y] && CursorMousePosition <= m_MAX[Y])
                        fPosition = (CursorMousePosition) * ((double)2 / (m_MIN[Y] - m_MAX[Y])) + 1;
                    else if (CursorMousePosition < m_MIN[Y])
                        fPosition = 1;
                    else if (CursorMousePosition > m_MAX[Y])
                        fPosition = -1;
                    break;
            }
            // The cube keeps the sign, so left of centre and below centre stay negative.
            fPosition = Math.Pow(fPosition, 3) * 100;
            if (m_negativeAxis[Type])
            {
                fPosition *= -1;
            }

            return fPosition;
        }
        #endregion

        #region Update Methods

        /// <summary>
        /// Resizes the marker to 5 px × zoom. For each bound axis it sets the visible window to
        /// m_precisionPurcent of the full travel, centred on the travel's centre. For example,
        /// travel 0..100 at 0.25 gives distance 37.5 and window 37.5..62.5. If the stage position
        /// lies at or past a window edge, the window is then recentred on it, and the marker is
        /// placed.
        /// </summary>
        private void UpdatePanelLimits()
        {
            int[] CurrentHomeMousePosition = new int[MAX_AXES];

            //Mise a jour de la position home pour permettre le resize du panel
            CurrentHomeMousePosition[X] = m_positionRect.X;
            CurrentHomeMousePosition[Y] = m_positionRect.Y;

            //Mise a jour des dimensions du curseur de position (Home)
            m_positionRect.Height = CURSOR_HEIGHT * m_zoomPosition;
            m_positionRect.Width = CURSOR_WIDTH * m_zoomPosition;

            for (int i = 0; i < MAX_AXES; ++i)
            {
                if (m_bShowAxis[i])
                {
                    double distance = (m_stageAmplitude[i] - ((m_stageMaxPosition[i] - m_stageMinPosition[i]) * m_precisionPurcent)) / 2;
                    double tempMinPosition = m_stageMinPosition[i] + distance;
                    double tempMaxPosition = m_stageMaxPosition[i] - distance;
                    // Fails only when the fraction exceeds 1; the window is then left unchanged,
                    // while the marker corner is still written back from its saved value.
                    if (tempMinPosition >= m_stageMinPosition[i] && tempMaxPosition <= m_stageMaxPosition[i])
                    {
                        m_currentMinPosition[i] = tempMinPosition;
                        m_currentMaxPosition[i] = tempMaxPosition;

                        UpdateAmplitude(ref m_currentMinPosition[i], ref m_currentMaxPosition[i], ref m_currentCenterPosition[i], ref m_currentAmplitude[i], ref m_currentScale[i]);

                        // The call with recentring must come first; the second call then maps into
                        // the already shifted window to get the rectangle corner.
                        m_cursorCurrentPosition[i] = ControllerPositionToCursorPosition(i, m_currentPosition[i], true, false);
                        CurrentHomeMousePosition[i] = ControllerPositionToCursorPosition(i, m_currentPosition[i], false, true);

                    }
                    switch (i)
                    {
                        case X:
                            m_positionRect.X = CurrentHomeMousePosition[i];
                            break;
                        case Y:
                            m_positionRect.Y = CurrentHomeMousePosition[i];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Derives the window's amplitude, centre and tenth-of-amplitude scale from its bounds; for
        /// example, min 37.5 and max 62.5 give 25, 50 and 2.5. The centre is always measured from
        /// minPosition.
        /// </summary>
        private void UpdateAmplitude(ref double minPosition, ref double maxPosition, ref double centerPosition, ref double distanceTotal, ref double distanceSegment)
        {
            distanceTotal = Math.Abs(maxPosition - minPosition);
            centerPosition = minPosition + (distanceTotal / 2);
            distanceSegment = distanceTotal / (double)NB_DIV;
        }

        /// <summary>
        /// Chooses a pan cursor from the signs of the two jog values; a positive Y points north
        /// because Y percentages are positive toward the top.
        /// </summary>
        private void selectCursor()
        {
            if (m_currentJogValue[X] == 0 && m_currentJogValue[Y] == 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.Hand;
            else if (m_currentJogValue[X] < 0 && m_currentJogValue[Y] < 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanSW;
            else if (m_currentJogValue[X] < 0 && m_currentJogValue[Y] > 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanNW;
            else if (m_currentJogValue[X] > 0 && m_currentJogValue[Y] < 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanSE;
            else if (m_currentJogValue[X] > 0 && m_currentJogValue[Y] > 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanNE;
            else if (m_currentJogValue[X] > 0 && m_currentJogValue[Y] == 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanEast;
            else if (m_currentJogValue[X] < 0 && m_currentJogValue[Y] == 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanWest;
            else if (m_currentJogValue[X] == 0 && m_currentJogValue[Y] > 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanNorth;
            else if (m_currentJogValue[X] == 0 && m_currentJogValue[Y] < 0)
                panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.PanSouth;
        }

        /// <summary>
        /// Zero or a positive step halves the visible fraction while it is above 1e-5 and raises
        /// the zoom by one. A negative step doubles it while it is below 1 and lowers the zoom, but
        /// not below 1. Starting at 1, seventeen halvings reach about 7.6e-6 and stop; doubling
        /// back returns to exactly 1, since powers of two are exact.
        /// </summary>
        private void ModifyMoveLimits(int nb)
        {
            if (nb >= 0 && m_precisionPurcent > PRECISION_MIN)
            {
                m_precisionPurcent /= 2;
                m_zoomPosition++;
            }
            else if (nb <= 0 && m_precisionPurcent < PRECISION_MAX)
            {
                m_precisionPurcent *= 2;
                if (m_zoomPosition > PRECISION_MAX)
                {
                    m_zoomPosition--;
                }
            }
            RefreshPanel();
        }
        /// <summary>
        /// Acts only when |nb| ≤ 20. The fraction is divided by 2^nb for positive nb and multiplied
        /// by 2^nb for negative nb, and nb is stored directly as the zoom level.
        /// </summary>
        private void Zoom(int nb)
        {
            if (Math.Abs(nb) <= ZOOM_LEVEL_MAX)
            {
                if (nb > 0 && m_precisionPurcent > PRECISION_MIN)
                {

                    m_precisionPurcent /= Math.Pow(2, nb);
                }
                else if (nb < 0 && m_precisionPurcent < PRECISION_MAX)
                {
                    m_precisionPurcent *= Math.Pow(2, nb);
                }
                m_zoomPosition = nb;
                RefreshPanel();
            }
        }
        #endregion

        /// <summary>
        /// The order matters. Limits and marker are recomputed first, then the pointer is warped to
        /// the centre, then the sensitivity bar shows (1 − fraction) × 100, so 0.25 shows 75%.
        /// After that the whole panel is repainted. The guard flag keeps device-driven marker
        /// refreshes out meanwhile.
        /// </summary>
        private void RefreshPanel()
        {
            m_isRefreshing = true;
            UpdatePanelLimits();
            SetMouseCursorToCenter();
            double percentage = (1 - m_precisionPurcent) * 100;
            progressBarSensibility.Value = (int)percentage;
            toolTipSensibility.SetToolTip(progressBarSensibility, percentage.ToString("F2", CultureInfo.CurrentCulture.NumberFormat) + "%");
            panelPositionJoystick.Invalidate();
            // Makes the pending marker match the new limits; otherwise the next
            // RefreshPanelPositionJoystick would restore a rectangle computed before they changed.
            m_nextPositionRect = m_positionRect;
            m_isRefreshing = false;
        }
        /// <summary>
        /// Puts the system pointer on the panel centre in screen coordinates, where the jog
        /// percentages are near zero.
        /// </summary>
        private void SetMouseCursorToCenter()
        {
            m_lastPoint = new Point(m_CENTERPoint.X, m_CENTERPoint.Y);
            System.Windows.Forms.Cursor.Position = panelPositionJoystick.PointToScreen(m_lastPoint);
        }
        /// <summary>
        /// True when the event point lies inside the panel extents, edges included.
        /// </summary>
        private bool checkMousePosition(MouseEventArgs e)
        {
            bool bReturn = false;
            if (e.X >= m_MIN[X] && e.X <= m_MAX[X] && e.Y >= m_MIN[Y] && e.Y <= m_MAX[Y])
            {
                bReturn = true;
            }
            return bReturn;
        }

        private void SelectAxis(int axis)
        {
        }

        /// <summary>
        /// The worker is a background thread, so it does not keep the process alive, and it runs at
        /// above-normal priority to keep the jog cadence steady.
        /// </summary>
        public void StartJoystickMode()
        {
            // Set before the worker starts, so a stop that comes first is not undone by it.
            m_isJoystickPositionMode = true;
            m_threadJoystickPosition = new Thread(Joystick);
            m_threadJoystickPosition.Priority = ThreadPriority.AboveNormal;
            m_threadJoystickPosition.IsBackground = true;
            m_threadJoystickPosition.Start();
        }
        /// <summary>
        /// Waits for the worker to send its last jog value, then stops every bound axis and zeroes
        /// the jog values so that the label and marker show rest after the stop.
        /// </summary>
        public void StopJoystickMode()
        {
            m_isJoystickPositionMode = false;
            // Join blocks the calling thread until the loop sees the cleared flag, which takes at
            // most one pause plus one pass of device calls. Only then can StopMotion be sure of
            // coming after the last jog command.
            if (m_threadJoystickPosition != null)
                m_threadJoystickPosition.Join();
            for (int i = 0; i < 2; i++)
            {
                if (m_Device[i] != null)
                    m_Device[i].StopMotion();
                m_currentJogValue[i] = 0;
            }
            labelMessage.Text = string.Empty;
            RefreshPanelPositionJoystick();
        }
        /// <summary>
        /// Each pass sends the current jog percentage to every bound axis, then asks it for errors.
        /// It then posts the jog text to the label and repaints the marker. The mode flag is
        /// rechecked between steps so a stop takes effect quickly.
        /// </summary>
        private void Joystick(Object obj)
        {
            while (m_isJoystickPositionMode)
            {
                for (int axis = 0; axis < MAX_AXES && m_isJoystickPositionMode; axis++)
                {
                    if (m_bShowAxis[axis])
                    {
                        // m_bShowAxis is true only when initializeInterface stored a non-null
                        // device for this axis.
                        m_Device[axis].MoveJogging(m_currentJogValue[axis]);
                        m_Device[axis].ExecuteGetErrorCommand();
                    }
                }
                string jogText = "(" + m_currentJogValue[X].ToString(m_strPrecisionFormat, CultureInfo.CurrentCulture.NumberFormat)
                              + " ; " + m_currentJogValue[Y].ToString(m_strPrecisionFormat, CultureInfo.CurrentCulture.NumberFormat) + ")";
                // The label belongs to the UI thread; a text posted after the stop is dropped.
                if (labelMessage.IsHandleCreated)
                    labelMessage.BeginInvoke(new MethodInvoker(delegate { if (m_isJoystickPositionMode) labelMessage.Text = jogText; }));
                if (m_isJoystickPositionMode)
                {
                    RefreshPanelPositionJoystick();
                }
                if (m_isJoystickPositionMode)
                {
                    Thread.Sleep(m_joystickTempo);
                }
            }
        }
        /// <summary>
        /// Promotes the pending marker rectangle and repaints only the union of the old and new
        /// areas. For example, a move from (100,100,5,5) to (110,100,5,5) repaints (100,100,15,5).
        /// </summary>
        private void RefreshPanelPositionJoystick()
        {
            if (m_isRefreshing)
            {
                return;
            }
            m_isRefreshing = true;
            m_positionRectPrevious = m_positionRect;
            m_positionRect = m_nextPositionRect;
            panelPositionJoystick.Invalidate(Rectangle.Union(m_positionRectPrevious, m_positionRect));
            m_isRefreshing = false;
        }


        #region Windows events
        /// <summary>
        /// RefreshPanel warps the pointer to the centre before the pointer is clipped to the
        /// panel's screen rectangle, so the stick starts at rest and cannot leave the panel. The
        /// bindings are swapped so the exit action is live, then the worker starts.
        /// </summary>
        private void MoveModeStart(object sender, MouseEventArgs e)
        {
            RefreshPanel();
            panelPositionJoystick.Focus();
            panelPositionJoystick.Cursor = System.Windows.Forms.Cursors.Hand;
            System.Windows.Forms.Cursor.Clip = panelPositionJoystick.RectangleToScreen(panelPositionJoystick.ClientRectangle);
            AddRemoveEnterExitPositionJoystick(m_mouseConfiguration, true);
            m_mousePositionCurrent.X = m_CENTERPoint.X;
            m_mousePositionCurrent.Y = m_CENTERPoint.Y;
            StartJoystickMode();
        }

        /// <summary>
        /// The flag is cleared before StopJoystickMode joins the worker. The pointer clip is
        /// released, the enter action is rebound, and the release point is stored as the last
        /// cursor coordinate.
        /// </summary>
        private void MoveModeStop(object sender, MouseEventArgs e)
        {
            m_isJoystickPositionMode = false;
            m_mousePositionCurrent.X = m_CENTERPoint.X;
            m_mousePositionCurrent.Y = m_CENTERPoint.Y;
            panelPositionJoystick.Invalidate();
            StopJoystickMode();
            panelPositionJoystick.Cursor = Cursors.Default;
            System.Windows.Forms.Cursor.Clip = Rectangle.Empty;
            AddRemoveEnterExitPositionJoystick(m_mouseConfiguration, false);
            m_mousePositionEnd.X = e.X;
            m_mousePositionEnd.Y = e.Y;
            m_cursor[X] = m_mousePositionEnd.X;
            m_cursor[Y] = m_mousePositionEnd.Y;
            labelMessage.Text = string.Empty;
        }
        /// <summary>
        /// Takes the pointer point as both the drawn stick tip and the input for the jog values,
        /// then repaints the whole panel.
        /// </summary>
        private void JoystickMove(MouseEventArgs e)
        {
            if (m_isJoystickPositionMode)
            {
                m_mousePositionCurrent.X = e.X;
                m_mousePositionCurrent.Y = e.Y;
                m_cursor[X] = m_mousePositionCurrent.X;
                m_cursor[Y] = m_mousePositionCurrent.Y;
                UpdateJogValueFormMouseLocation();
                panelPositionJoystick.Invalidate();
            }
        }
        /// <summary>
        /// Turns the stored pointer coordinates into jog percentages and applies the dead zones.
        /// With both axes bound, a point within |Y| &lt; 0.25·|X| has its Y set to zero, and one
        /// within |X| &lt; |Y| / 4 has its X set to zero. For example, (50, 10) becomes (50, 0) and
        /// (2, 40) becomes (0, 40). Y is tested first; once it is zero the X test cannot pass, so a
        /// point never loses both.
        /// </summary>
        private void UpdateJogValueFormMouseLocation()
        {
            double[] temp = new double[MAX_AXES];
            for (int i = 0; i < MAX_AXES; i++)
            {
                temp[i] = CursorPositionToPercentage(i, m_cursor[i]);
                if (temp[i] < -100)
                {
                    temp[i] = -100;
                }
                else if (temp[i] > 100)
                {
                    temp[i] = 100;
                }
            }
            if (m_bShowAxis[Y] && m_bShowAxis[X])
            {
                if (temp[X] < 0)
                {
                    if (temp[Y] < (-COEF_Av * temp[X]) && temp[Y] > (COEF_Av * temp[X]))
                        temp[Y] = 0;
                }
                else
                {
                    if (temp[Y] > (-COEF_Av * temp[X]) && temp[Y] < (COEF_Av * temp[X]))
                        temp[Y] = 0;
                }
                if (temp[Y] > 0)
                {
                    if (temp[X] > temp[Y] / -COEF_Au && temp[X] < temp[Y] / COEF_Au)
                        temp[X] = 0;
                }
                else
                {
                    if (temp[X] < temp[Y] / -COEF_Au && temp[X] > temp[Y] / COEF_Au)
                        temp[X] = 0;
                }
            }
            else if (!m_bShowAxis[Y])
            {
                temp[Y] = 0;
            }
            else if (!m_bShowAxis[X])
            {
                temp[X] = 0;
            }
            for (int j = 0; j < MAX_AXES; j++)
            {
                m_currentJogValue[j] = temp[j];
            }
        }
        /// <summary>
        /// Rebuilds the geometry for the new panel size and repaints everything.
        /// </summary>
        private void panelPositionJoystick_Resize(object sender, EventArgs e)
        {
            resizePanelMouseMove();
            panelPositionJoystick.Invalidate();
        }
        private void panelPositionJoystick_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The order sets the layering: axes first, then zone lines, then the stage position,
                // then the stick on top.
                drawRepere(e);
                drawJoystickZones(e);
                drawCurrentPosition(e);
                drawJoystick(e);
            }
            catch (NullReferenceException nullReferenceException)
            {
                ;
            }
        }
        private void panelPositionJoystick_MouseEnter(object sender, EventArgs e)
        {
            panelPositionJoystick.Focus();
        }
        private void panelPositionJoystick_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse moves outside joystick mode change nothing.
            if (m_isJoystickPositionMode)
                JoystickMove(e);
        }
        private void SelectXAxis(object sender, MouseEventArgs e)
        {
            SelectAxis(X);
        }
        private void SelectYAxis(object sender, MouseEventArgs e)
        {
            SelectAxis(Y);
        }
        private void IncreaseSensibility(object sender, MouseEventArgs e)
        {
            // A positive step halves the visible travel, so the same stick deflection covers a
            // smaller distance on the panel.
            ModifyMoveLimits(1);
        }
        private void DecreaseSensibility(object sender, MouseEventArgs e)
        {
            // A negative step doubles the visible travel, up to the full travel.
            ModifyMoveLimits(-1);
        }
        private void OnMemorizeCurrentPosition(object sender, MouseEventArgs e)
        {
            // Raised only when a handler is attached.
            if (m_memorizeCurrentPosition != null)
            {
                m_memorizeCurrentPosition();
            }
        }

        /// <summary>
        /// The first refresh runs before the loaded flag is set; from then on initializeInterface
        /// refreshes the panel straight away.
        /// </summary>
        private void JoystickControl_Load(object sender, EventArgs e)
        {
            RefreshPanel();
            m_alreadyLoaded = true;
        }
        #endregion

        /// <summary>
        /// Sets which axes have their jog sign flipped; it takes effect on the next mouse move, and
        /// the drawn marker is not affected.
        /// </summary>
        public void SetParameters(bool isNegativeDirectionX, bool isNegativeDirectionY)
        {
            m_negativeAxis[X] = isNegativeDirectionX;
            m_negativeAxis[Y] = isNegativeDirectionY;
        }
    }
}
