/*
 * Shows one or two device axes (X and Y) as a point on a panel, maps between device positions and
 * panel pixels, and moves the devices from mouse input. initializeInterface attaches a device per
 * axis; its position, limit and state events keep the stage window, the visible window and the
 * drawn cursor rectangle current. LoadMouseConfiguration binds configured mouse actions to
 * starting and stopping tracking, hiding or showing an axis, changing sensibility (zoom) and
 * raising MemorizeCurrentPosition. While tracking, a background thread sends each shown axis an
 * absolute move to the mouse target every trackingTempo milliseconds, or a relative step when the
 * mouse sits on an edge. The per-axis arrays, the mode flags and the rectangles are plain fields
 * read and written by both the UI thread and that tracking thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

using Pelrevan.CONEXPP.AppletFormInterface;
using Pelrevan.CONEXPP.AppletFormHandler;

namespace Pelrevan.CONEXPP.AppletToolBox
{
	/// <summary>
	/// This module is a control position tracking.
	/// </summary>
	public partial class TrackingControl : UserControl
	{
		#region Events
		/// <summary>
		/// Backing delegate for MemorizeCurrentPosition; the public event forwards add and remove
		/// here so OnMemorizeCurrentPosition can invoke it directly.
		/// </summary>
		private event VoidHandler m_memorizeCurrentPosition;
		public event VoidHandler MemorizeCurrentPosition
		{
			add { m_memorizeCurrentPosition += value; }
			remove { m_memorizeCurrentPosition -= value; }
		}
		#endregion

		#region Public attributs
		/// <summary>
		/// The axis index for the x axis
		/// </summary>
		public const int X = 0;

		/// <summary>
		/// The axis index for the y axis
		/// </summary>
		public const int Y = 1;
		#endregion

		#region Private attributs
		private IAppletBaseForm m_formInterface = null;

		/// <summary>
		/// One tracking device per axis, indexed by X (0) and Y (1); an entry stays null until
		/// initializeInterface supplies a device.
		/// </summary>
		private ITrackingDeviceInterface[] m_Device = new ITrackingDeviceInterface[2];
		private string m_strPrecisionFormat = STR_FORMAT_DOUBLE;

		private const int MAX_AXES = 2;
		/// <summary>
		/// Used both as the tracking loop delay in milliseconds and as the number of segments the
		/// panel is cut into when a pixel is converted to a device position.
		/// </summary>
		private const int TEMPO = 100;
		private int trackingTempo = TEMPO;
		/// <summary>
		/// Set by MoveModeStart and by the tracking thread, cleared by StopTrackPosition; the loop
		/// in TrackPosition ends the next time it checks this flag.
		/// </summary>
		private bool m_isTrackingPositionMode = false;
		/// <summary>
		/// Set while RefreshPanel or RefreshPanelPositionTracking runs so that
		/// RefreshPanelPositionTracking skips a pass instead of swapping rectangles during an
		/// update.
		/// </summary>
		private bool m_isRefreshing = false;
		/// <summary>
		/// Becomes true only after the Load handler's first RefreshPanel; until then
		/// initializeInterface and SetParameters skip their refresh.
		/// </summary>
		private bool m_isLoaded = false;
		/// <summary>
		/// Set when ControllerPositionToCursorPosition moves the visible window, so the next
		/// RefreshPanelPositionTracking repaints the whole panel rather than just the cursor area.
		/// </summary>
		private bool m_refreshCenter = false;

		private const double DEFAULT_STAGE_MIN = -1.0;
		private const double DEFAULT_STAGE_MAX = 1.0;
		private const double DEFAULT_POS_HOME = 0.0;

		/// <summary>
		/// Upper and lower bounds on the visible amplitude per axis in device units; a maximum of 0
		/// is replaced in UpdateLimit by the full device range.
		/// </summary>
		private double[] m_maxAmplitude = new double[MAX_AXES];
		private double[] m_minAmplitude = new double[MAX_AXES];
		
		private const int DEFAULT_ZOOM_POSITION = 1;
		/// <summary>
		/// Cap applied by UpdateAmplitudeAndIncrement to every pan step it picks; SetParameters
		/// replaces it.
		/// </summary>
		private double m_maxIncrementalStep = 0.01;

		private const double DEFAULT_AMPLITUDE_MAX = 20.0;
		private const double DEFAULT_AMPLITUDE_MIN = 0.001;

		private Thread m_threadTrackingPosition = null;

		/// <summary>
		/// Which axes are shown; a hidden axis is pinned to the panel center, gets no moves and is
		/// drawn as short ticks.
		/// </summary>
		private bool[] m_bShowAxis = new bool[MAX_AXES];
		/// <summary>
		/// Per-axis direction flag; when true, positions are mirrored inside the visible window
		/// before pixel conversion and pixels are mirrored inside the panel before conversion back.
		/// </summary>
		private bool[] m_negativeAxis = new bool[MAX_AXES];
		
		/// <summary>
		/// Cursor rectangle computed by Device_PositionChanged; RefreshPanelPositionTracking copies
		/// it into m_positionRect, which is what the paint handler draws.
		/// </summary>
		private Rectangle m_nextPositionRect;
		private Rectangle m_positionRect;
		private Rectangle m_positionRectPrevious;
		/// <summary>
		/// Holds the cursor rectangle's coordinate for an axis while it is hidden, so SelectAxis
		/// can put it back when the axis is shown again.
		/// </summary>
		private Rectangle m_positionRectSaved;
		private Point m_lastPoint;
		private Point m_centerPoint;

		private const int CURSOR_HEIGHT = 5;
		private const int CURSOR_WIDTH = 5;
		
		/// <summary>
		/// Pixel where the mouse was warped to the current device position; TrackingPosition
		/// measures mouse movement relative to it and RefreshTargetPosition converts it back to a
		/// target.
		/// </summary>
		private Point m_mousePositionStart;
		private Point m_mousePositionEnd;
		private Point m_mousePositionCurrent;
		private Point m_mousePositionPrevious;

		private const float LINE_WIDTH_REPERE = 2.0F;
		
		/// <summary>
		/// Pixel bounds of the drawing area per axis; the minimum is always 0 and the maximum is
		/// the panel width or height.
		/// </summary>
		private int[] m_MIN = new int[MAX_AXES];
		private int[] m_MAX = new int[MAX_AXES];
		
		private double[] m_LENGTH = new double[MAX_AXES];
		/// <summary>
		/// Scale factor for the cursor rectangle size, updated in proportion to the panel length on
		/// resize.
		/// </summary>
		private double[] m_RATIO = new double[MAX_AXES];
		
		private const int SCALE_LENGTH = 5;
		/// <summary>
		/// Number of grid divisions per axis; also the divisor that turns a visible amplitude into
		/// the grid scale in initializeAxis and UpdateAmplitudeAndIncrement.
		/// </summary>
		private const int NB_DIV = 10;
		private double[] m_GRID_STEP = new double[MAX_AXES];
		/// <summary>
		/// Fraction of the stage amplitude that is visible per axis, set from the zoom level; 1
		/// shows the whole stage window.
		/// </summary>
		private double[] m_precisionPurcent = new double[MAX_AXES];
		/// <summary>
		/// Lowest allowed visible fraction per axis, equal to the minimum amplitude divided by the
		/// stage amplitude, so the visible window never falls below the minimum amplitude.
		/// </summary>
		private double[] m_precisionPurcentMin = new double[MAX_AXES];
		
		/// <summary>
		/// Mouse pixel per axis during tracking; CheckIncrementMode compares it with the panel
		/// edges to decide on panning.
		/// </summary>
		private double[] m_cursor = new double[MAX_AXES];
		private double[] m_cursorTargetPosition = new double[MAX_AXES];
		private double[] m_cursorCurrentPosition = new double[MAX_AXES];
		
		/// <summary>
		/// Pan direction per axis: -1, 0 or +1 in device units; nonzero makes the tracking loop
		/// send relative steps instead of absolute moves.
		/// </summary>
		private int[] m_IncrementDirection = new int[MAX_AXES];
		/// <summary>
		/// Device units moved per relative step, picked by UpdateAmplitudeAndIncrement from the
		/// visible amplitude.
		/// </summary>
		private double[] m_IncrementValue = new double[MAX_AXES];

		private double[] m_currentTargetPosition = new double[MAX_AXES];
		/// <summary>
		/// Last target sent with MoveAbsolute, compared with the new target so the same move is not
		/// sent on every loop pass.
		/// </summary>
		private double[] m_previousTargetPosition = new double[MAX_AXES];
		private double[] m_currentPosition = new double[MAX_AXES];
		/// <summary>
		/// Visible window in device units; pixel 0 and the panel size map to these two values.
		/// </summary>
		private double[] m_currentMinPosition = new double[MAX_AXES];
		private double[] m_currentMaxPosition = new double[MAX_AXES];
		
		private double[] m_currentCenterPosition = new double[MAX_AXES];
		private double[] m_currentAmplitude = new double[MAX_AXES];
		private double[] m_currentScale = new double[MAX_AXES];
		
		/// <summary>
		/// Stage window: the device range, or a centered part of it whose width is the maximum
		/// amplitude; zooming shrinks the visible window inside it.
		/// </summary>
		private double[] m_stageMinPosition = new double[MAX_AXES];
		private double[] m_stageMaxPosition = new double[MAX_AXES];
		/// <summary>
		/// Raw end-of-run limits reported by the device; a position outside them converts to pixel
		/// 0.
		/// </summary>
		private double[] m_stageMinPositionDevice = new double[MAX_AXES];
		private double[] m_stageMaxPositionDevice = new double[MAX_AXES];
		private double[] m_stageCenterPosition = new double[MAX_AXES];
		private double[] m_stageAmplitude = new double[MAX_AXES];
		
		/// <summary>
		/// Zoom level; the visible fraction is 1 / 2^(level - 1), so each level halves the visible
		/// amplitude.
		/// </summary>
		private int m_zoomPosition = DEFAULT_ZOOM_POSITION;
		private const double STEP_MAX = 1.0;
		private const double STEP_MIN = 0.0001;

		private const double PRECISION_MIN = 0.000001;
		private const int PRECISION_MAX = 1;
		
		private const int ZOOM_STEP = 2;
		private const int ZOOM_LEVEL_MAX = 20;
		private const string STR_FORMAT_DOUBLE = "F6";

		private const int WHEEL_DELTA = 120;

		private MouseConfiguration m_mouseConfiguration = null;
		private MouseEventManager mouseEventManager;
		#endregion

		#region Public properties
		[DefaultValue(DEFAULT_ZOOM_POSITION)]
		public int ZoomPosition
		{
			get { return m_zoomPosition; }
			set
			{
				// Values above ZOOM_LEVEL_MAX are cut to it and negative values fall back to
				// DEFAULT_ZOOM_POSITION before the scale is computed.
				m_zoomPosition = value;

				if (m_zoomPosition > ZOOM_LEVEL_MAX)
				{
					m_zoomPosition = ZOOM_LEVEL_MAX;
				}
				else if (m_zoomPosition < 0)
				{
					m_zoomPosition = DEFAULT_ZOOM_POSITION;
				}
				
				// Example: level 3 gives dScale = 1 / 2^2 = 0.25, so a quarter of the stage
				// amplitude is visible on each axis.
				double dScale = 1 / (Math.Pow(2, (m_zoomPosition - 1)));
				// Each axis is floored to its own minimum fraction, so both axes can end up with
				// different visible fractions at the same level.
				if (dScale < m_precisionPurcentMin[X])
				{
					m_precisionPurcent[X] = m_precisionPurcentMin[X];
				}
				else
				{
					m_precisionPurcent[X] = dScale;
				}
				if (dScale < m_precisionPurcentMin[Y])
				{
					m_precisionPurcent[Y] = m_precisionPurcentMin[Y];
				}
				else
				{                 
					m_precisionPurcent[Y] = dScale;
				}
				
				// The progress bar shows 100 - dScale * 100 from the unfloored scale, e.g. level 3
				// gives 75 and a "75.00" tooltip with a percent sign.
				double dValue = 100 - dScale * 100;
				progressBarSensibility.Value = (int)dValue;
                toolTipSensibility.SetToolTip(progressBarSensibility, dValue.ToString("F2", System.Globalization.CultureInfo.CurrentCulture.NumberFormat) + "%");
			}
		}
		/// <summary>
		/// Defines which controller the position tracking should track position for.
		/// </summary>
		public IAppletBaseForm FormInterface
		{
			set
			{
				m_formInterface = value;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the TrackingControl class.
		/// </summary>
		public TrackingControl()
		{
			// The designer controls must exist first, because the mouse manager and the geometry
			// setup read panelPositionTracking.
			InitializeComponent();
			// Mouse button and event routing for the panel goes through this manager;
			// LoadMouseConfiguration fills its table.
			mouseEventManager = new MouseEventManager(panelPositionTracking);
			this.ContextMenuStrip = new ContextMenuStrip();
			initializePanelPositionTracking();

			SelectAxis(X, true);
			SelectAxis(Y, true);
		}
		#endregion

		#region Methods
		#region Interface Methods
		/// <summary>
		/// Initializes the interface control by associating and registering to the ITrackingDevice.
		/// This is used for sending ControllerStateChanged, UpdateLimit command to the device(s).
		/// </summary>
		/// <param name="axis">the first axis number</param>
		/// <param name="dev">the desired interface implementation</param>
		public void initializeInterface(int axis, ITrackingDeviceInterface dev)
		{
			// verify to see if the event was registered by another interface prior to this one.
			if (m_Device[axis] != null)
			{
				// A previous device for this axis is detached first so its events no longer reach
				// this control after it is replaced.
				m_Device[axis].PositionChanged -= new ChangedPositionHandler(Device_PositionChanged);
				m_Device[axis].LimitChanged -= new ChangedLimitHandler(Device_LimitChanged);
				m_Device[axis].ControllerStateChanged -= new ChangedStateHandler(Device_ControllerStateChanged);
			}
			
			// asssociates the instance of the interface
			m_Device[axis] = dev;

			// register to the events
			if (m_Device[axis] != null)
			{
				// The device learns its axis index so the axis it passes back in its events
				// selects the right array slots here.
				m_Device[axis].Axis = axis;
				m_Device[axis].PositionChanged += new ChangedPositionHandler(Device_PositionChanged);
				m_Device[axis].LimitChanged += new ChangedLimitHandler(Device_LimitChanged);
				m_Device[axis].ControllerStateChanged += new ChangedStateHandler(Device_ControllerStateChanged);
			}

			// refesh position
			if (m_Device[axis] != null)
			{
				// The stage window is taken from the device's end-of-run limits before
				// initializeAxis copies it into the visible window.
				UpdateLimit(axis, m_Device[axis].GetLeftEndOfRun(), m_Device[axis].GetRightEndOfRun());
				SelectAxis(axis, true);
			}
			else
			{
				// A null device asks to hide the axis; SelectAxis hides it only while the other
				// axis is still shown.
				SelectAxis(axis, false);
			}

			// Resets this axis to the stage window and a home target, so a new device starts with
			// the full stage visible.
			initializeAxis(axis);

			if (m_isLoaded)
			{
				// Before the first Load no refresh is done here, since the Load handler performs
				// it.
				RefreshPanel();
			}
		}
		
		/// <summary>
		/// Call this method when one of the controller is going home.
		/// </summary>
		/// <param name="axis">The axis currently going home</param>
		/// 
		private void initializeAxis(int axis)
		{
			labelAmplitudeX.Visible = m_bShowAxis[X];
			labelAmplitudeY.Visible = m_bShowAxis[Y];
			
			// Target and previous target both start at home, so the tracking loop sends no
			// absolute move until the target changes.
			m_currentTargetPosition[axis] = DEFAULT_POS_HOME;
			m_currentPosition[axis] = 0;
			m_previousTargetPosition[axis] = DEFAULT_POS_HOME;
			m_currentMinPosition[axis] = m_stageMinPosition[axis];
			m_currentMaxPosition[axis] = m_stageMaxPosition[axis];
			m_currentCenterPosition[axis] = m_stageCenterPosition[axis];
			m_currentAmplitude[axis] = m_stageAmplitude[axis];
			// Grid scale: one tenth of the amplitude, matching NB_DIV divisions.
			m_currentScale[axis] = m_stageAmplitude[axis] / NB_DIV;

			// The minimum visible fraction is recomputed for both axes, whichever axis is being
			// reset.
			m_precisionPurcentMin[X] = m_minAmplitude[X] / m_stageAmplitude[X];
			m_precisionPurcentMin[Y] = m_minAmplitude[Y] / m_stageAmplitude[Y];
			
			m_IncrementDirection[axis] = 0;
			m_IncrementValue[axis] = 0.0;
			
			m_cursor[axis] = 0;
			m_cursorTargetPosition[axis] = 0;
			
			if (axis == X)
			{
				// The cursor starts at the panel center pixel for this axis.
				m_cursorCurrentPosition[axis] = m_centerPoint.X;
			}
			else
			{				
				m_cursorCurrentPosition[axis] = m_centerPoint.Y;
			}
		}

		/// <summary>
		/// Initializes the TrackingControl class's variables.
		/// </summary>
		private void initializePanelPositionTracking()
		{
			m_MIN[X] = 0;
			m_MIN[Y] = 0;
			// Pixel bounds follow the panel size from the designer; with 270 x 270 the grid step
			// is 27 and the center pixel is (135, 135).
			m_MAX[X] = panelPositionTracking.Width;
			m_MAX[Y] = panelPositionTracking.Height;
			
			m_LENGTH[X] = m_MAX[X] - m_MIN[X];
			m_LENGTH[Y] = m_MAX[Y] - m_MIN[Y];
			
			m_RATIO[X] = 1.0;
			m_RATIO[Y] = 1.0;

			m_GRID_STEP[X] = m_LENGTH[X] / NB_DIV;
			m_GRID_STEP[Y] = m_LENGTH[Y] / NB_DIV;

			m_centerPoint.X = (int)(m_LENGTH[X] / 2);
			m_centerPoint.Y = (int)(m_LENGTH[Y] / 2);

			// Sets the initial visible fraction and sensibility display; minimum fractions are
			// still zero at this point.
			ZoomPosition = DEFAULT_ZOOM_POSITION;
			
			labelAmplitudeX.Visible = m_bShowAxis[X];
			labelAmplitudeY.Visible = m_bShowAxis[Y];
			
			// Default stage and device limits; UpdateLimit replaces them when a device supplies
			// its end-of-run values.
			m_stageMinPosition[X] = DEFAULT_STAGE_MIN;
			m_stageMinPosition[Y] = DEFAULT_STAGE_MIN;
			m_stageMaxPosition[X] = DEFAULT_STAGE_MAX;
			m_stageMaxPosition[Y] = DEFAULT_STAGE_MAX;
			
			m_stageMinPositionDevice[X] = DEFAULT_STAGE_MIN;
			m_stageMinPositionDevice[Y] = DEFAULT_STAGE_MIN;
			m_stageMaxPositionDevice[X] = DEFAULT_STAGE_MAX;
			m_stageMaxPositionDevice[Y] = DEFAULT_STAGE_MAX;
			
			m_maxAmplitude[X] = DEFAULT_AMPLITUDE_MAX;
			m_maxAmplitude[Y] = DEFAULT_AMPLITUDE_MAX;
			m_minAmplitude[X] = DEFAULT_AMPLITUDE_MIN;
			m_minAmplitude[Y] = DEFAULT_AMPLITUDE_MIN;
			
			m_stageAmplitude[X] = m_maxAmplitude[X];
			m_stageAmplitude[Y] = m_maxAmplitude[Y];
			m_stageCenterPosition[X] = m_stageMinPosition[X] + m_stageAmplitude[X] / 2;
			m_stageCenterPosition[Y] = m_stageMinPosition[Y] + m_stageAmplitude[Y] / 2;
			
			// Both axes start shown and unmirrored.
			m_bShowAxis[X] = true;
			m_bShowAxis[Y] = true;
			m_negativeAxis[X] = false;
			m_negativeAxis[Y] = false;

			// Copies the defaults above into each axis's visible window, increments and cursor
			// values.
			for (int cpt = 0; cpt<MAX_AXES; ++cpt)
			{
				initializeAxis(cpt);
			}
		}
		#endregion

		#region Mouse buttons configuration Methods
		private void AddRemoveEnterExitPositionTracking(MouseConfiguration mouseConfiguration, bool tracking)
		{
			// An action is bound only when both its mouse button and its mouse event are specified
			// in the configuration.
			if (mouseConfiguration.EnterPositionTracking.MouseButtonSpecified &&
				mouseConfiguration.EnterPositionTracking.MouseEventSpecified)
			{
				// In tracking mode the start binding is removed and the stop binding added;
				// outside it the reverse, so one configured action toggles tracking.
				if (tracking)
				{
					mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.EnterPositionTracking.MouseButton)]
									[mouseConfiguration.EnterPositionTracking.MouseEvent] -= new MouseEventHandler(MoveModeStart);
				}
				else
				{
					mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.EnterPositionTracking.MouseButton)]
									[mouseConfiguration.EnterPositionTracking.MouseEvent] += new MouseEventHandler(MoveModeStart);
				}
			}
			if (mouseConfiguration.ExitPositionTracking.MouseButtonSpecified &&
				mouseConfiguration.ExitPositionTracking.MouseEventSpecified)
			{
				if (tracking)
				{
					mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.ExitPositionTracking.MouseButton)]
									[mouseConfiguration.ExitPositionTracking.MouseEvent] += new MouseEventHandler(MoveModeStop);
				}
				else
				{
					mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.ExitPositionTracking.MouseButton)]
									[mouseConfiguration.ExitPositionTracking.MouseEvent] -= new MouseEventHandler(MoveModeStop);
				}
			}
		}

		public void LoadMouseConfiguration(MouseConfiguration mouseConfiguration)
		{
			// Existing bindings are cleared first so loading a configuration again does not stack
			// duplicate handlers.
			mouseEventManager.ClearMouseEvents();
			
			// Kept so MoveModeStart and MoveModeStop can swap the start and stop bindings later.
			m_mouseConfiguration = mouseConfiguration;

			// Start or stop is bound according to whether tracking is already running.
			AddRemoveEnterExitPositionTracking(m_mouseConfiguration, m_isTrackingPositionMode);
			
			if (mouseConfiguration.SelectXaxis.MouseButtonSpecified && mouseConfiguration.SelectXaxis.MouseEventSpecified)
			{
				mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.SelectXaxis.MouseButton)]
								[mouseConfiguration.SelectXaxis.MouseEvent] += new MouseEventHandler(SelectXAxis);
			}

			if (mouseConfiguration.SelectYaxis.MouseButtonSpecified && mouseConfiguration.SelectYaxis.MouseEventSpecified)
			{
				mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.SelectYaxis.MouseButton)]
								[mouseConfiguration.SelectYaxis.MouseEvent] += new MouseEventHandler(SelectYAxis);
			}

			if (mouseConfiguration.IncreaseSensibility.MouseButtonSpecified && mouseConfiguration.IncreaseSensibility.MouseEventSpecified)
			{
				mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.IncreaseSensibility.MouseButton)]
								[mouseConfiguration.IncreaseSensibility.MouseEvent] += new MouseEventHandler(IncreaseSensibility);
			}

			if (mouseConfiguration.DecreaseSensibility.MouseButtonSpecified && mouseConfiguration.DecreaseSensibility.MouseEventSpecified)
			{
				mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.DecreaseSensibility.MouseButton)]
								[mouseConfiguration.DecreaseSensibility.MouseEvent] += new MouseEventHandler(DecreaseSensibility);
			}

			if (mouseConfiguration.MemorizeCurrentPosition.MouseButtonSpecified && mouseConfiguration.MemorizeCurrentPosition.MouseEventSpecified)
			{
				mouseEventManager.MouseEvents[MouseEventManager.ConvertToMouseButtons(mouseConfiguration.MemorizeCurrentPosition.MouseButton)]
								[mouseConfiguration.MemorizeCurrentPosition.MouseEvent] += new MouseEventHandler(OnMemorizeCurrentPosition);
			}
		}
		#endregion

		#region Draw Methods
		/// <summary>
		/// Draws the grid for the interior of the TrackingControl.
		/// </summary>
		/// <param name="e">PaintEventArgs from the graphics panel</param>
		private void drawGrid(PaintEventArgs e)
		{
			// Dotted light gray lines for the grid; the pen is disposed at the end of the method.
			Pen linePen = new Pen(Brushes.LightGray);
			linePen.DashStyle = DashStyle.Dot;
			if (m_bShowAxis[X])
			{
				// With only X shown the grid is drawn as short ticks, SCALE_LENGTH pixels above
				// and below the center row.
				if (!m_bShowAxis[Y])
				{
					// i runs from 1 to NB_DIV - 1, giving nine interior lines; e.g. on a 270 pixel
					// panel they sit at 27, 54, ..., 243.
					for (int i = 1; i < NB_DIV; i++)
					{
						e.Graphics.DrawLine(linePen,
							(float)m_GRID_STEP[X] * i,
							(m_centerPoint.Y + SCALE_LENGTH),
							(float)m_GRID_STEP[X] * i,
							(m_centerPoint.Y - SCALE_LENGTH));
					}
				}
				else
				{
					// With both axes shown, full-height lines are drawn across the panel.
					for (int i = 1; i < NB_DIV; i++)
					{
						e.Graphics.DrawLine(linePen,
							(float)m_GRID_STEP[X] * i,
							(float)m_MIN[Y],
							(float)m_GRID_STEP[X] * i,
							(float)m_MAX[Y]);
					}
				}
			}

			if (m_bShowAxis[Y])
			{
				if (!m_bShowAxis[X])
				{
					// With only Y shown, short horizontal ticks are drawn around the center
					// column.
					for (int i = 1; i < NB_DIV; i++)
					{
						e.Graphics.DrawLine(linePen,
							m_centerPoint.X - SCALE_LENGTH,
							(float)m_GRID_STEP[Y] * i,
							m_centerPoint.X + SCALE_LENGTH,
							(float)m_GRID_STEP[Y] * i);
					}
				}
				else
				{
					for (int i = 1; i < NB_DIV; i++)
					{
						e.Graphics.DrawLine(linePen,
							(float)m_MIN[X],
							(float)m_GRID_STEP[Y] * i,
							(float)m_MAX[X],
							(float)m_GRID_STEP[Y] * i);
					}
				}
			}
			linePen.Dispose();
		}

		/// <summary>
		/// Draws the repere for the interior of the TrackingControl.
		/// </summary>
		/// <param name="e">PaintEventArgs from the graphics panel</param>
		private void drawRepere(PaintEventArgs e)
		{
			try
			{
				Pen linePen = new Pen(Brushes.LightGray);

				linePen.DashStyle = DashStyle.Solid;
				linePen.Width = LINE_WIDTH_REPERE;
				
				// Horizontal line
				
				int[] centerPositionCursor = new int[MAX_AXES];
				// The stage center is converted without re-centering (bCenterPosition false), so
				// drawing never moves the visible window.
				centerPositionCursor[X] = ControllerPositionToCursorPosition(X, m_stageCenterPosition[X], false, false);
				centerPositionCursor[Y] = ControllerPositionToCursorPosition(Y, m_stageCenterPosition[Y], false, false);

				if (m_bShowAxis[X])
				{
					if (m_bShowAxis[Y])
					{
						// The horizontal line through the stage center is drawn only when that
						// center lies inside the visible Y window.
						if ((m_stageCenterPosition[Y]  >= m_currentMinPosition[Y]) &&
							(m_stageCenterPosition[Y]  <= m_currentMaxPosition[Y]))
						{
							e.Graphics.DrawLine(linePen,
								m_MIN[X],
								centerPositionCursor[Y],
								m_MAX[X],
								centerPositionCursor[Y]);
						}
					}
					else
					{
						e.Graphics.DrawLine(linePen,
							m_MIN[X],
							m_centerPoint.Y,
							m_MAX[X],
							m_centerPoint.Y);
					}
				}
				else
				{
					// With X hidden, the cursor rectangle and cursor pixels for X are pinned to
					// the panel center column on every paint.
					m_positionRect.X = (int)(m_centerPoint.X - m_positionRect.Width / 2.0); 
					m_cursorCurrentPosition[X] = m_centerPoint.X;
					m_cursorTargetPosition[X] = m_centerPoint.X;
					if ((m_stageCenterPosition[Y] >= m_currentMinPosition[Y]) &&
						(m_stageCenterPosition[Y] <= m_currentMaxPosition[Y]))
					{
						e.Graphics.DrawLine(linePen,
							m_centerPoint.X - SCALE_LENGTH,
							m_centerPoint.Y,
							m_centerPoint.X + SCALE_LENGTH,
							m_centerPoint.Y);
					}
				}

				// Vertical line
				if (m_bShowAxis[Y])
				{
					if (m_bShowAxis[X])
					{
						if ((m_stageCenterPosition[X] >= m_currentMinPosition[X]) &&
							(m_stageCenterPosition[X] <= m_currentMaxPosition[X]))
						{
							e.Graphics.DrawLine(linePen,
								centerPositionCursor[X],
								m_MIN[Y],
								centerPositionCursor[X],
								m_MAX[Y]);
						}
					}
					else
					{
						e.Graphics.DrawLine(linePen,
							m_centerPoint.X,
							m_MIN[Y],
							m_centerPoint.X,
							m_MAX[Y]);
					}
				}
				else
				{
					// With Y hidden, the cursor rectangle and cursor pixels for Y are pinned to
					// the panel center row on every paint.
					m_positionRect.Y = (int)(m_centerPoint.Y - m_positionRect.Height / 2.0); 
					m_cursorCurrentPosition[Y] = m_centerPoint.Y;
					m_cursorTargetPosition[Y] = m_centerPoint.Y;
					if ((m_stageCenterPosition[X] >= m_currentMinPosition[X]) &&
						(m_stageCenterPosition[X] <= m_currentMaxPosition[X]))
					{
						e.Graphics.DrawLine(linePen,
							m_centerPoint.X,
							m_centerPoint.Y - SCALE_LENGTH,
							m_centerPoint.X,
							m_centerPoint.Y + SCALE_LENGTH);
					}
				}
				linePen.Dispose();
			}
			catch (System.OverflowException)
			{
				// Conversion or drawing errors are logged through the form interface's log when
				// one is present.
				if (m_formInterface.ConexLog != null)
					m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Over flow exception occured when drawing repere.");
			}
			catch (System.NullReferenceException)
			{
				if (m_formInterface.ConexLog != null)
					m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Null Reference exception occured when drawing repere.");
			}
		}

		/// <summary>
		/// Draws the position's cursor for the interior of the TrackingControl.
		/// </summary>
		/// <param name="e">PaintEventArgs from the graphics panel</param>
		private void drawCurrentPosition(PaintEventArgs e)
		{
			try
			{
				// The current position is drawn as a filled black ellipse in m_positionRect.
				SolidBrush redSolidBrush = new SolidBrush(System.Drawing.Color.Black); 
				e.Graphics.FillEllipse(redSolidBrush, m_positionRect);
				redSolidBrush.Dispose();
			}
			catch (System.OverflowException)
			{
				if (m_formInterface.ConexLog != null)
					m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Over flow exception occured when drawing current position.");
			}

		}
		#endregion

		#region Update from/to devices
		/// <summary>
		/// Resizes the panel's interior when mouse has moved outside of the TrackingControl.
		/// </summary>
		private void resizePanelMouseMove()
		{
			// The old pixel lengths and ratios are copied before the new panel size overwrites
			// them, since the new ratio is derived from them.
			double[] dLENGTH = new double[MAX_AXES];
			dLENGTH[X] = m_LENGTH[X];
			dLENGTH[Y] = m_LENGTH[Y];

			double[] dRATIO = new double[MAX_AXES];
			dRATIO[X] = m_RATIO[X];
			dRATIO[Y] = m_RATIO[Y];

			m_MIN[X] = 0; 
			m_MIN[Y] = 0;
			m_MAX[X] = panelPositionTracking.Size.Width;
			m_MAX[Y] = panelPositionTracking.Size.Height;
			m_LENGTH[X] = m_MAX[X] - m_MIN[X];
			m_LENGTH[Y] = m_MAX[Y] - m_MIN[Y];
			// The ratio scales with the length, e.g. ratio 1 and a width going from 270 to 540
			// gives ratio 2, so the 5 pixel cursor becomes 10 pixels.
			m_RATIO[X] = dRATIO[X] / dLENGTH[X] * m_LENGTH[X];
			m_RATIO[Y] = dRATIO[Y] / dLENGTH[Y] * m_LENGTH[Y];
			m_GRID_STEP[X] = m_LENGTH[X] / NB_DIV;
			m_GRID_STEP[Y] = m_LENGTH[Y] / NB_DIV;

			m_centerPoint.X = (int)(m_LENGTH[X] / 2);
			m_centerPoint.Y = (int)(m_LENGTH[Y] / 2);
			
			// After a resize the cursor is placed at the new panel center.
			m_cursorCurrentPosition[X] = m_centerPoint.X;
			m_cursorCurrentPosition[Y] = m_centerPoint.Y;

			// The rectangle position uses the width and height from before this resize, which are
			// replaced two lines below.
			m_positionRect.X = (int)(m_cursorCurrentPosition[0] - m_positionRect.Width / 2.0);
			m_positionRect.Y = (int)(m_cursorCurrentPosition[1] - m_positionRect.Height / 2.0);

			m_positionRect.Height = (int)(CURSOR_HEIGHT * m_RATIO[Y]);
			m_positionRect.Width = (int)(CURSOR_WIDTH * m_RATIO[X]);
			m_nextPositionRect = m_positionRect;
			
			for (int nAxis = X; nAxis < MAX_AXES; ++nAxis)   // Axis 0 : X, Axis 1 : Y
			{
				// The visible window is reset to the full stage window, then amplitude, center,
				// scale and pan step are recomputed from it.
				m_currentMinPosition[nAxis] = m_stageMinPosition[nAxis];
				m_currentMaxPosition[nAxis] = m_stageMaxPosition[nAxis];

				UpdateAmplitudeAndIncrement(ref m_currentMinPosition[nAxis], ref m_currentMaxPosition[nAxis],
                                            ref m_currentCenterPosition[nAxis], ref m_currentAmplitude[nAxis],
                                            ref m_currentScale[nAxis], ref m_IncrementValue[nAxis]);
			}
		}

		/// <summary>
		/// Converts the controller position to the cursor's position.
		/// </summary>
		/// <param name="axis">the axis of the position</param>
		/// <param name="ControllerPosition">the position coordonate</param>
		/// <param name="bCenterPosition">is at the center position</param>
		/// <param name="bRectangleCoord">is rectangle coordinate</param>
		/// <returns>a position in cursor point</returns>
		private int ControllerPositionToCursorPosition(int axis, double ControllerPosition, bool bCenterPosition, bool bRectangleCoord)
		{
			// Stays 0 when the position lies outside the device end-of-run limits.
			int iConvertedPosition = 0;   
			if (ControllerPosition >= m_stageMinPositionDevice[axis] &&
				ControllerPosition <= m_stageMaxPositionDevice[axis])
			{
				// With centering requested and the position on or past an edge of the visible
				// window, the window is re-centered on the position with the same amplitude.
				if ((bCenterPosition) &&
					((ControllerPosition <= m_currentMinPosition[axis]) ||
					(ControllerPosition >= m_currentMaxPosition[axis])))
				{
					double halfAmplitude = m_currentAmplitude[axis] / 2.0;
					m_currentMinPosition[axis] = ControllerPosition - halfAmplitude;
					m_currentMaxPosition[axis] = ControllerPosition + halfAmplitude;

					// A window that crosses a device limit is slid back inside, e.g. amplitude 2
					// around 9.5 gives 8.5..10.5, and with a device maximum of 10 becomes 8..10.
					if (m_currentMinPosition[axis] < m_stageMinPositionDevice[axis])
					{
						m_currentMaxPosition[axis] += m_stageMinPositionDevice[axis] - m_currentMinPosition[axis];
						m_currentMinPosition[axis] = m_stageMinPositionDevice[axis];
					}
					if (m_currentMaxPosition[axis] > m_stageMaxPositionDevice[axis])
					{
						m_currentMinPosition[axis] -= m_currentMaxPosition[axis] - m_stageMaxPositionDevice[axis];
						m_currentMaxPosition[axis] = m_stageMaxPositionDevice[axis];
					}

					UpdateAmplitudeAndIncrement(
                        ref m_currentMinPosition[axis], ref m_currentMaxPosition[axis], ref m_currentCenterPosition[axis],
                        ref m_currentAmplitude[axis], ref m_currentScale[axis], ref m_IncrementValue[axis]);

					// Tells the next RefreshPanelPositionTracking to repaint the whole panel,
					// since grid and axes moved relative to the window.
					m_refreshCenter = true;
				}
				
				if (m_negativeAxis[axis])
				{
					// Mirrors inside the window, e.g. window 0..2 turns 0.5 into 1.5.
					ControllerPosition = m_currentMaxPosition[axis] - ControllerPosition + m_currentMinPosition[axis];
				}

				switch (axis)
				{
					case X:  // for Axis 0 = X
						{
							// Linear mapping from the window to pixels, e.g. window 0..2 on 270
							// pixels maps 0.5 to (int)(0.5 * 270 / 2) = 67.
							iConvertedPosition = (int)(m_MIN[axis] +
								Math.Abs(ControllerPosition - m_currentMinPosition[axis]) *
								(m_MAX[axis] - m_MIN[axis]) /
								(m_currentMaxPosition[axis] - m_currentMinPosition[axis]));
							if (bRectangleCoord)
							{
								// With rectangle coordinates, half the cursor size is subtracted
								// so the ellipse is centered on the position.
								iConvertedPosition -= (int)(m_positionRect.Width / 2.0);
							}
							break;
						}
					case Y:  // for Axis 1 = Y
						{
							// Y pixels grow downward, so the distance is measured from the window
							// maximum, e.g. window 0..2 on 270 pixels maps 0.5 to 202.
							iConvertedPosition = (int)(m_MIN[axis]+
								Math.Abs(m_currentMaxPosition[axis] - ControllerPosition) *
								(m_MAX[axis] - m_MIN[axis]) /
								(m_currentMaxPosition[axis] - m_currentMinPosition[axis]));
							if (bRectangleCoord)
							{
								iConvertedPosition -= (int)(m_positionRect.Height / 2.0);
							}
							break;
						}
					default:
						break;
				}
			}

			return iConvertedPosition;
		}

		/// <summary>
		/// Converts the cursor position to the controller's position.
		/// </summary>
		/// <param name="Type">the axis of the position</param>
		/// <param name="CursorPosition">the cursor coordonate</param>
		/// <returns>the departure path position</returns>
		private double CursorPositionToControllerPosition(int Type, double CursorPosition)
		{
			int dblSegment = 0;
			
			double dMovePosition = 0.0;
			int DeltaWindow = TEMPO;
			if (m_negativeAxis[Type])
			{
				// Mirrors the pixel inside the panel before conversion, matching the mirroring in
				// ControllerPositionToCursorPosition.
				CursorPosition = m_MAX[Type] - CursorPosition + m_MIN[Type];
			}

			switch (Type)
			{	
				case X:
					// The pixel is snapped to one of TEMPO segments and the segment's upper edge
					// is used; all operands here are integers, so the division truncates.
					dblSegment = (int)(DeltaWindow * (CursorPosition - m_MIN[X]) / (m_MAX[X] - m_MIN[X]));
					// Example: pixel 135 on 270 pixels gives segment 50, then 270 * 51 / 100 = 137
					// in integer arithmetic.
					CursorPosition = (m_MAX[X] - m_MIN[X]) * (dblSegment +1) / DeltaWindow;
					if (CursorPosition > m_MIN[X] && CursorPosition < m_MAX[X])
					{
						// Continuing the example with window -1..1: -1 + 137 * 2 / 270 = 0.014815
						// after rounding.
						dMovePosition = m_currentMinPosition[X] + (CursorPosition - m_MIN[X]) * (m_currentMaxPosition[X] - m_currentMinPosition[X]) / (m_MAX[X] - m_MIN[X]);
					}
					else if (CursorPosition <= m_MIN[X])
					{
						// Pixels at or beyond the left edge map to the window minimum and pixels
						// at or beyond the right edge to the maximum.
						dMovePosition = m_currentMinPosition[X];
					}
					else
					{
						dMovePosition = m_currentMaxPosition[X];
					}
					break;
				case Y:
					dblSegment = (int)(DeltaWindow * (double)(CursorPosition - m_MIN[Y]) / (m_MAX[Y] - m_MIN[Y]));
					CursorPosition = (m_MAX[Y] - m_MIN[Y]) * (dblSegment + 1) / DeltaWindow;
					if (CursorPosition >= m_MIN[Y] && CursorPosition <= m_MAX[Y])
					{
						// Y is measured from the bottom, so the same pixel 137 with window -1..1
						// gives -1 + 133 * 2 / 270 = -0.014815.
						dMovePosition = m_currentMinPosition[Y] + (m_MAX[Y] - CursorPosition) * (m_currentMaxPosition[Y] - m_currentMinPosition[Y]) / (m_MAX[Y] - m_MIN[Y]);
					}
					else if (CursorPosition <= m_MIN[Y])
					{
						// A Y pixel at or above the top maps to the window maximum; one past the
						// bottom maps to the minimum.
						dMovePosition = m_currentMaxPosition[Y];
					}
					else
					{
						dMovePosition = m_currentMinPosition[Y];
					}
					break;
			}

			// Results are rounded to six decimals, the same precision as the F6 display format.
			dMovePosition = Math.Round(dMovePosition, 6);			
			return dMovePosition;
		}

		/// <summary>
		/// updates the limits of the tracking panel
		/// </summary>
		private void UpdatePanelLimits()
		{
			int[] currentPositionCursor = new int[MAX_AXES];
			
			// The current rectangle coordinates are kept as a fallback for an axis whose new
			// window is not applied below.
			currentPositionCursor[X] = m_positionRect.X;
			currentPositionCursor[Y] = m_positionRect.Y;
			
			// The cursor size goes back to its base 5 x 5 pixels here, without the resize ratio.
			m_positionRect.Height = CURSOR_HEIGHT;
			m_positionRect.Width = CURSOR_WIDTH;
			
			for (int axis = X; axis < MAX_AXES; ++axis)
			{
				if (m_bShowAxis[axis])
				{
					// Half of the hidden amplitude, e.g. stage -10..10 (amplitude 20) at fraction
					// 0.25 gives (20 - 5) / 2 = 7.5.
					double dbTmp = (m_stageAmplitude[axis] - m_stageAmplitude[axis] * m_precisionPurcent[axis]) / 2;
					
					// The visible window shrinks symmetrically inside the stage window, in the
					// example to -2.5..2.5.
					double newMinPos = m_stageMinPosition[axis] + dbTmp;
					double newMaxPos = m_stageMaxPosition[axis] - dbTmp;

					// Applied only when the window stays inside the stage window, which holds for
					// any fraction up to 1.
					if ((newMinPos >= m_stageMinPosition[axis]) && (newMaxPos <= m_stageMaxPosition[axis]))
					{
						m_currentMinPosition[axis] = newMinPos;
						m_currentMaxPosition[axis] = newMaxPos;

						UpdateAmplitudeAndIncrement(
                            ref m_currentMinPosition[axis], ref m_currentMaxPosition[axis], ref m_currentCenterPosition[axis],
                            ref m_currentAmplitude[axis], ref m_currentScale[axis], ref m_IncrementValue[axis]);

						// With centering on, a current position at or past an edge of the new
						// window shifts the window to it.
						m_cursorCurrentPosition[axis] = ControllerPositionToCursorPosition(axis, m_currentPosition[axis], true, false);
						currentPositionCursor[axis] = ControllerPositionToCursorPosition(axis, m_currentPosition[axis], false, true);
					}

					switch (axis)
					{
						case X:  // Axis 0 : X
							m_positionRect.X = currentPositionCursor[axis];
							// The amplitude label shows the visible window width with six
							// decimals.
							labelAmplitudeX.Text = m_currentAmplitude[axis].ToString(STR_FORMAT_DOUBLE);
							break;
						case Y:  // Axis 1 : Y
							m_positionRect.Y = currentPositionCursor[axis];
							labelAmplitudeY.Text = m_currentAmplitude[axis].ToString(STR_FORMAT_DOUBLE);
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Calibrates the movement step and amplitude to the precision percentage.
		/// </summary>
		/// <param name="minPosition">the to minimun position</param>
		/// <param name="maxPosition">the to maximum position</param>
		/// <param name="centerPosition">the center position</param>
		/// <param name="distanceTotal">the insystemount of allowed movement</param>
		/// <param name="distanceSegment">the distance between two divisors on the grid (10*distanceSegment)</param>
		/// <param name="step">the movement value by step</param>
		private void UpdateAmplitudeAndIncrement(ref double minPosition, ref double maxPosition, ref double centerPosition, ref double distanceTotal, ref double distanceSegment, ref double step)
		{
			double tempStep = m_maxIncrementalStep;
			
			// Amplitude and center are derived from the two edges, so callers only need to set the
			// minimum and maximum.
			distanceTotal = Math.Abs(maxPosition - minPosition);
			centerPosition = minPosition + distanceTotal / 2;
			
			// The pan step follows the decade of one grid division, e.g. a 5 unit window gives 0.5
			// and a step of 0.1, while 0.05 gives 0.005 and a step of 0.001.
			distanceSegment = distanceTotal / 10;
			if (distanceSegment >= 0.1)
			{
				tempStep = 0.1;
			}
			else if ((distanceSegment >= 0.01) &&
					(distanceSegment < 0.1))
			{
				tempStep = 0.01;
			}
			else if ((distanceSegment >= DEFAULT_AMPLITUDE_MIN) &&
					(distanceSegment < 0.01))
			{
				tempStep = DEFAULT_AMPLITUDE_MIN;
			}
			else if ((distanceSegment >= 0.00001) &&
					(distanceSegment < DEFAULT_AMPLITUDE_MIN))
			{
				// Divisions below 0.00001 keep the starting value m_maxIncrementalStep.
				tempStep = STEP_MIN;
			}
			
			// The chosen step never exceeds m_maxIncrementalStep, so with the default 0.01 a 5
			// unit window steps by 0.01.
			if (tempStep > m_maxIncrementalStep)
			{
				tempStep = m_maxIncrementalStep;
			}

			step = tempStep;
		}

		/// <summary>
		/// controls the cursor toward the moving
		/// </summary>
		/// <param name="axis">The axis of the moving</param>
		private void CheckIncrementMode(int axis)
		{
			switch (axis)
			{
				case X:
				{
					if (m_bShowAxis[X])
					{
						// Panning left starts only when the mouse sits on pixel 0 and one more
						// step down would reach the window minimum.
						if ((m_cursor[X] == m_MIN[X]) &&
							((m_currentPosition[X] - m_IncrementValue[X]) <= m_currentMinPosition[X]))
						{
							m_IncrementDirection[X] = -1;
						}
						else if ((m_cursor[X] >= (m_MAX[X] -1)) &&
							((m_currentPosition[X] + m_IncrementValue[X]) >= m_currentMaxPosition[X]))
						{
							m_IncrementDirection[X] = 1;
						}
						else
						{
							m_IncrementDirection[X] = 0;
						}
					}
					else
					{
						m_IncrementDirection[X] = 0;
					}
					break;
				}
				case Y:
				{
					if (m_bShowAxis[Y])
					{
						// The top row is the high end of Y, so pixel 0 with the next step reaching
						// the window maximum pans upward (+1).
						if ((m_cursor[Y] == m_MIN[Y]) &&
							((m_currentPosition[Y] + m_IncrementValue[Y]) >= m_currentMaxPosition[Y]))
						{
							m_IncrementDirection[Y] = 1;
						}
						else if ((m_cursor[Y] == (m_MAX[Y] -1)) &&
							((m_currentPosition[Y] - m_IncrementValue[Y]) <= m_currentMinPosition[Y]))
						{
							m_IncrementDirection[Y] = -1;
						}
						else
						{
							m_IncrementDirection[Y] = 0;
						}
					}
					else
					{
						m_IncrementDirection[Y] = 0;                    
					}
					break;
				}
				default:
					break;
			}

			// The mouse cursor shape is updated after every change so the pointer shows the pan
			// direction.
			selectCursor();
		}

		/// <summary>
		/// selects the mouse cursor toward the point
		/// </summary>
		private void selectCursor()
		{
			// Hand means no panning; the Pan cursors show the direction, with +1 on Y as north
			// because Y pixels are inverted.
			if ((m_IncrementDirection[Y] == 0) && (m_IncrementDirection[X] == 0))
			{
				panelPositionTracking.Cursor = Cursors.Hand;
			}
			else if ((m_IncrementDirection[X] == -1) && (m_IncrementDirection[Y] == -1))
			{
				panelPositionTracking.Cursor = Cursors.PanSW;
			}
			else if ((m_IncrementDirection[X] == -1) && (m_IncrementDirection[Y] == 1))
			{
				panelPositionTracking.Cursor = Cursors.PanNW;
			}
			else if ((m_IncrementDirection[X] == 1) && (m_IncrementDirection[Y] == -1))
			{
				panelPositionTracking.Cursor = Cursors.PanSE;
			}
			else if ((m_IncrementDirection[X] == 1) && (m_IncrementDirection[Y] == 1))
			{
				panelPositionTracking.Cursor = Cursors.PanNE;
			}
			else if ((m_IncrementDirection[X] == 1) &&(m_IncrementDirection[Y] == 0))
			{
				panelPositionTracking.Cursor = Cursors.PanEast;
			}
			else if ((m_IncrementDirection[X] == -1) &&(m_IncrementDirection[Y] == 0))
			{
				panelPositionTracking.Cursor = Cursors.PanWest;
			}
			else if ((m_IncrementDirection[X] == 0) &&(m_IncrementDirection[Y] == 1))
			{
				panelPositionTracking.Cursor = Cursors.PanNorth;
			}
			else if ((m_IncrementDirection[X] == 0) &&(m_IncrementDirection[Y] == -1))
			{
				panelPositionTracking.Cursor = Cursors.PanSouth;
			}
		}

		/// <summary>
		/// modifies the maximal and minimal movement allowed
		/// </summary>
		/// <param name="nb">the quantity movement indicator</param>
		private void ModifyMoveLimits(int nb)
		{
			if (nb >= 0)
			{
				// Zooming in proceeds while either axis can still shrink below PRECISION_MIN.
				if (m_precisionPurcent[X] > PRECISION_MIN || m_precisionPurcent[Y] > PRECISION_MIN)
				{
					ZoomPosition = ZoomPosition + nb;
					// The step is undone when both axes' visible amplitudes would fall below their
					// minimum amplitudes.
					if ( m_stageAmplitude[X] * m_precisionPurcent[X] < m_minAmplitude[X] &&
						m_stageAmplitude[Y] * m_precisionPurcent[Y] < m_minAmplitude[Y])
					{
						ZoomPosition = ZoomPosition - nb;
					}
					else
					{
						RefreshPanel();
					}
					// The return keeps a positive step from also running the zoom-out branch
					// below.
					return;
				}
			}
			if (nb <= 0)
			{
				// Zooming out proceeds while the X fraction is below 1 or the Y fraction is below
				// PRECISION_MIN.
				if (m_precisionPurcent[X] < 1 || m_precisionPurcent[Y] < PRECISION_MIN)
				{
					ZoomPosition = ZoomPosition + nb;
					RefreshPanel();
				}
			}
		}

		/// <summary>
		/// Refreshes the TrackingControl panels.
		/// </summary>
		private void RefreshPanel()
		{
			// Blocks RefreshPanelPositionTracking from swapping rectangles while the limits and
			// cursor are recomputed.
			m_isRefreshing = true;
			// The window must be recomputed first, since the mouse warp and target conversion
			// below read it.
			UpdatePanelLimits();
			if (m_isTrackingPositionMode)
			{
				// During tracking the mouse is moved onto the current device position so later
				// mouse deltas start from there.
				SetMouseCursorToCurrentPosition(m_currentPosition[X], m_currentPosition[Y]);
			}
			
			// The target is reset from the warped mouse pixel, so it differs from the current
			// position only by the snapping in CursorPositionToControllerPosition.
			RefreshTargetPosition();
			panelPositionTracking.Invalidate();

			// Keeps the next rectangle in step so the tracking loop does not redraw an outdated
			// one.
			m_nextPositionRect = m_positionRect;
			m_isRefreshing = false;
		}

		/// <summary>
		/// Checks if the mouse user control is within the region
		/// </summary>
		/// <param name="e">the mouse information</param>
		/// <returns>true if mouse is within the region</returns>
		private bool checkMousePosition(MouseEventArgs e)
		{
			bool bInLimit = false;
			// Both edges are inclusive, so the pixel equal to m_MAX also counts as inside.
			if (e.X >= m_MIN[X] && e.X <= m_MAX[X] &&
				e.Y >= m_MIN[Y] && e.Y <= m_MAX[Y])
			{
				bInLimit = true;
			}
			return bInLimit;
		}

		/// <summary>
		/// sets the mouse cursor to the current position [dCurrentPositionX, dCurrentPositionY]
		/// if changes occurs
		/// </summary>
		/// <param name="positionX">the x position</param>
		/// <param name="positionY">the y position</param>
		private void SetMouseCursorToCurrentPosition(double positionX, double positionY)
		{
			if (m_bShowAxis[X])
			{
				// Converted with centering, so a position outside the visible window moves the
				// window before the pixel is taken.
				m_mousePositionStart.X = ControllerPositionToCursorPosition(X, positionX, true, false);
			}
			else
			{
				// A hidden axis uses the panel center.
				m_mousePositionStart.X = m_centerPoint.X;
			}
			if (m_bShowAxis[Y])
			{
				m_mousePositionStart.Y = ControllerPositionToCursorPosition(Y, positionY, true, false);
			}
			else
			{
				m_mousePositionStart.Y = m_centerPoint.Y;
			}

			// Stored as m_mousePositionStart and m_lastPoint, then converted to screen coordinates
			// to move the system mouse pointer.
			m_lastPoint = new Point(m_mousePositionStart.X, m_mousePositionStart.Y);
			Cursor.Position = panelPositionTracking.PointToScreen(m_lastPoint);
		}
		
		/// <summary>
		/// Updates the two current position's value from axis X and Y.
		/// </summary>
		private void RefreshTargetPosition()
		{
			if (m_bShowAxis[X])
			{
				double newPositionX = CursorPositionToControllerPosition(X, m_mousePositionStart.X);
				// Targets outside the visible window are ignored and the previous target stays.
				if ((newPositionX >= m_currentMinPosition[X]) && (newPositionX <= m_currentMaxPosition[X]))
				{
					m_currentTargetPosition[X] = newPositionX;
				}
			}
			if (m_bShowAxis[Y])
			{
				double newPositionY = CursorPositionToControllerPosition(Y, m_mousePositionStart.Y);
				if ((newPositionY >= m_currentMinPosition[Y]) && (newPositionY <= m_currentMaxPosition[Y]))
				{
					m_currentTargetPosition[Y] = newPositionY;
				}
			}
			
			// Cursor target and m_cursor both restart from the warped pixel, the base for the
			// deltas in TrackingPosition.
			m_cursorTargetPosition[X] = m_mousePositionStart.X;
			m_cursorTargetPosition[Y] = m_mousePositionStart.Y;
			
			m_cursor[X] = m_mousePositionStart.X;
			m_cursor[Y] = m_mousePositionStart.Y;
		}

		/// <summary>
		/// selects which axis that we can track position
		/// </summary>
		/// <param name="axis">the indicator of the axis to X = 0 and Y = 1</param>
		/// <param name="show">the indicator of the choice to show or not</param>
		private void SelectAxis(int axis, bool show)
		{
			// Nothing happens when the axis is already in the requested state.
			if (show != m_bShowAxis[axis])
			{
				double dbLenght;
				switch (axis)
				{
					case X:
					{
						// An axis is hidden only while the other one is shown, so at least one
						// axis always stays visible.
						if (!show)  // select X
						{
							m_positionRectSaved.X = m_positionRect.X;
							if (m_bShowAxis[Y])
							{
								dbLenght = m_LENGTH[X];
								m_bShowAxis[X] = false;
								labelAmplitudeY.Left += (int)(dbLenght / 2);
								// The panel becomes a strip a fifth as wide and moves right by
								// half its width, e.g. 270 wide gives Left + 135 and width 54.
								panelPositionTracking.Left += (int)(dbLenght / 2);
								panelPositionTracking.Width = (int)(dbLenght / (double)SCALE_LENGTH);
							}
						}
						else
						{
							m_positionRect.X = m_positionRectSaved.X;
							
							// Showing reverses the hiding step: five times the strip length, e.g.
							// 54 back to 270 with Left - 135.
							dbLenght = SCALE_LENGTH * m_LENGTH[X];
							m_bShowAxis[X] = true;							
							labelAmplitudeY.Left -= (int)(dbLenght / 2);
							panelPositionTracking.Left -= (int)(dbLenght / 2);
							panelPositionTracking.Width = (int)dbLenght;
						}
						labelAmplitudeX.Visible = m_bShowAxis[X];

						break;
					}
					case Y:
					{
						if (!show)  // Select Y
						{
							m_positionRectSaved.Y = m_positionRect.Y;
							if (m_bShowAxis[X])
							{
								dbLenght = m_LENGTH[Y];
								m_bShowAxis[Y] = false;
								// For Y, e.g. a 270 pixel height moves the panel down by 135,
								// makes it 54 high and lifts the X label by 135 - 54 = 81.
								labelAmplitudeX.Top -= (int)(dbLenght / 2) - (int)(dbLenght / (double)SCALE_LENGTH);
								panelPositionTracking.Top += (int)(dbLenght / 2);
								panelPositionTracking.Height = (int)(dbLenght / (double)SCALE_LENGTH);
							}
						}
						else
						{
							m_positionRect.Y = m_positionRectSaved.Y;
							
							dbLenght = SCALE_LENGTH * m_LENGTH[Y];
							m_bShowAxis[Y] = true;
							labelAmplitudeX.Top += (int)(dbLenght / 2) - (int)(dbLenght / (double)SCALE_LENGTH);
							panelPositionTracking.Top -= (int)(dbLenght / 2);
							panelPositionTracking.Height = (int)dbLenght;
						}						
						labelAmplitudeY.Visible = m_bShowAxis[Y];
						break;
					}
				}	
				// Limits, cursor and target are recomputed for the new layout.
				RefreshPanel();
			}
		}
        #endregion

        #region Start and Stop Track Position methods
        /// <summary>
        /// Start Tracking position mode
        /// </summary>
        public void StartTrackPosition()
		{
			// Each attached device is switched into tracking mode before the loop starts sending
			// moves.
			for (int axis = X; axis < MAX_AXES; ++axis)
			{
				if (m_Device[axis] != null)
				{
					m_Device[axis].ActivateTrackingMode();
				}
			}

			// A new thread replaces the reference, which makes any earlier loop end on its next
			// check; as a background thread it does not keep the process alive.
			m_threadTrackingPosition = new Thread(TrackPosition);
			m_threadTrackingPosition.IsBackground = true;
			m_threadTrackingPosition.Start();
		}

		/// <summary>
		/// Stop Tracking position mode
		/// </summary>
		public void StopTrackPosition()
		{
			// The loop sees the flag at its next check, after at most one sleep of trackingTempo.
			m_isTrackingPositionMode = false;

			for (int axis = X; axis < MAX_AXES; ++axis)
			{
				if (m_Device[axis] != null)
				{
					m_Device[axis].DesactivateTrackingMode();
				}
			}
		}

		/// <summary>
		/// Track the position with increment mode.
		/// </summary>
		/// <param name="obj">unused</param>
		private void TrackPosition(object obj)
		{
            // Set again by the thread itself, so a direct StartTrackPosition call also enters
            // tracking mode.
            m_isTrackingPositionMode = true;
            // This loop runs on a background thread until StopTrackPosition clears the flag, or a
            // new start replaces this thread. Each pass handles both shown axes, then repaints and
            // waits trackingTempo milliseconds (100 by default).
            while (m_isTrackingPositionMode && m_threadTrackingPosition == Thread.CurrentThread)
            {
                // X axis
                if (m_bShowAxis[X])
                {
                    // A nonzero pan direction sends a relative step; otherwise the axis is driven
                    // to the absolute mouse target.
                    if (m_IncrementDirection[X] != 0)
                    {
                        ExecuteIncrementDisplacement(X);
                    }
                    else
                    {
                        ExecuteTrackingPositionDisplacement(X);
                    }
                }

                //Y axis
                if (m_bShowAxis[Y])
                {
                    if (m_IncrementDirection[Y] != 0)
                    {
                        ExecuteIncrementDisplacement(Y);
                    }
                    else
                    {
                        ExecuteTrackingPositionDisplacement(Y);
                    }
                }

                // Repaints once per pass after both axes were handled.
                RefreshPanelPositionTracking();
                Thread.Sleep(trackingTempo);
            }
        }

		private void RefreshPanelPositionTracking()
		{
			// Skips this pass while RefreshPanel or another refresh is running; the next pass
			// catches up.
			if (m_isRefreshing == true)
			{
				return;
			}

			m_isRefreshing = true;
			// The rectangle set by Device_PositionChanged becomes the drawn one, and the old one
			// is kept so its area is repainted too.
			m_positionRectPrevious = m_positionRect;
			m_positionRect = m_nextPositionRect;
			// Panning or a moved window shifts the whole drawing, so the entire panel is
			// repainted; otherwise only the area covering the old and new cursor.
			if ((m_IncrementDirection[X] != 0) || (m_IncrementDirection[Y] != 0) || m_refreshCenter)
			{
				panelPositionTracking.Invalidate();
			}
			else
			{
				panelPositionTracking.Invalidate(Rectangle.Union(m_positionRectPrevious, m_positionRect));
			}
			m_refreshCenter = false;
			m_isRefreshing = false;
		}

		/// <summary>
		/// executes the displacement commands
		/// </summary>
		/// <param name="axis">the axis number</param>
		private void ExecuteTrackingPositionDisplacement(int axis)
		{
			if (m_bShowAxis[axis])
			{
				double newTargetPosition = m_currentTargetPosition[axis];
				
				// A move is sent only inside the device end-of-run limits and only when the target
				// changed since the last move sent.
				if ((newTargetPosition >= m_Device[axis].LeftEndOfRun) &&
					(newTargetPosition <= m_Device[axis].RightEndOfRun) &&
					(m_previousTargetPosition[axis] != newTargetPosition))
				{
					m_Device[axis].MoveAbsolute(newTargetPosition);
					// save for the next click
					m_previousTargetPosition[axis] = newTargetPosition;
				}
			}
		}
		
		/// <summary>
		/// executes the relative displacemnet
		/// </summary>
		/// <param name="axis">the number of the axis</param>
		private void ExecuteIncrementDisplacement(int axis)
		{
			if (m_bShowAxis[axis])
			{
				if (m_IncrementDirection[axis] != 0)
				{
					// Step times direction, e.g. 0.01 and -1 gives a move of -0.01.
					double newRelativeTargetPos = m_IncrementValue[axis] * m_IncrementDirection[axis];
					double newTargetPosition = m_currentTargetPosition[axis] + newRelativeTargetPos;
					
					if ((newTargetPosition >= m_Device[axis].LeftEndOfRun) &&
						(newTargetPosition <= m_Device[axis].RightEndOfRun))
					{
						m_Device[axis].MoveRelative(newRelativeTargetPos);

						// Only when the returned error text contains "@" are the target and the
						// visible window advanced by the step, e.g. window -2.5..2.5 becomes
						// -2.51..2.49.
						if (m_Device[axis].ExecuteGetErrorCommand().Contains("@"))
						{
							m_currentTargetPosition[axis] = newTargetPosition;
							m_currentMinPosition[axis] = m_currentMinPosition[axis] + newRelativeTargetPos;
							m_currentMaxPosition[axis] = m_currentMaxPosition[axis] + newRelativeTargetPos;
						}
					}
				}
			}
		}
		
		#region View Methods
        private void MoveModeStart(object sender, MouseEventArgs e)
		{
			// The flag is set before RefreshPanel so the mouse is warped onto the current position
			// and the target starts there.
			m_isTrackingPositionMode = true;
			
			RefreshPanel();
			// for mouse cursor configuration toward the current position in centerpoint()
			panelPositionTracking.Focus();
			panelPositionTracking.Cursor = Cursors.Hand;
			// The mouse is confined to the panel while tracking, which keeps the edge pixels
			// reachable for panning.
			Cursor.Clip = panelPositionTracking.RectangleToScreen(panelPositionTracking.ClientRectangle);
			// With the flag now true this removes the start binding and adds the stop binding.
			AddRemoveEnterExitPositionTracking(m_mouseConfiguration, m_isTrackingPositionMode);

			StartTrackPosition();
			labelMessage.Text = "Tracking mode is started";
		}

        private void MoveModeStop(object sender, MouseEventArgs e)
        {
            // The default cursor comes back and the mouse clip is released.
            panelPositionTracking.Cursor = Cursors.Default;
            Cursor.Clip = Rectangle.Empty;

			StopTrackPosition();
			// With the flag now false this binds start again and removes stop.
			AddRemoveEnterExitPositionTracking(m_mouseConfiguration, m_isTrackingPositionMode);

			m_mousePositionEnd.X = e.X;
            m_mousePositionEnd.Y = e.Y;
            
            m_cursor[X] = m_mousePositionEnd.X;
            m_cursor[Y] = m_mousePositionEnd.Y;
            
            labelMessage.Text = "Tracking mode is stopped";
        }

        private void TrackingPosition(MouseEventArgs e)
		{
			m_mousePositionPrevious = m_mousePositionCurrent;
			m_mousePositionCurrent.X = e.X;
			m_mousePositionCurrent.Y = e.Y;
			
			double[] ecart = new double[MAX_AXES];
			// Mouse offset from the warped start pixel.
			ecart[X] = (m_mousePositionCurrent.X - m_mousePositionStart.X);
			ecart[Y] = (m_mousePositionCurrent.Y - m_mousePositionStart.Y);
			
			for (int axis = X; axis < MAX_AXES; ++axis)
			{
				if (m_bShowAxis[axis])
				{
					// Since the cursor target equals the start pixel, this is the current mouse
					// pixel on the axis.
					m_cursor[axis] = m_cursorTargetPosition[axis] + ecart[axis];
					
					double newMovePosition = CursorPositionToControllerPosition(axis, m_cursor[axis]);
					// Targets outside the visible window are ignored, so a pixel that snaps past
					// an edge does not move the device.
					if (newMovePosition >= m_currentMinPosition[axis] &&
						newMovePosition <= m_currentMaxPosition[axis])
					{
						m_currentTargetPosition[axis] = newMovePosition;
						// Run only after an accepted target; decides whether the mouse sits on an
						// edge and should pan.
						CheckIncrementMode(axis);
					}
				}
			}

			// display the position
			labelMessage.Text = "(" + m_currentTargetPosition[X].ToString(m_strPrecisionFormat) + " ; " + m_currentTargetPosition[Y].ToString(m_strPrecisionFormat) + ")";
		}
		#endregion
        #endregion

		#region Handlers
		#region Device Event Handlers
		/// <summary>
		/// if the device state has changed and is not tracking position mode anymore, stop tracking position
		/// </summary>
		/// <param name="newState">The current state</param>
		/// <param name="newError">The current controller error</param>
		/// <param name="axis">Specifies which axis is selected</param>
		private void Device_ControllerStateChanged(int axis, string newError, int newState)
		{
			// A device that becomes disabled while tracking stops tracking for all axes.
			if (m_isTrackingPositionMode)
			{
				if (m_Device[axis].IsDisabled())
				{
					StopTrackPosition();
				}
			}
		}
		private void Device_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
		{
			// The new limits are applied to the stage window first, then the panel is recomputed
			// and repainted.
			UpdateLimit(axis, newLeftEndOfRun, newRightEndOfRun);
			RefreshPanel();
		}

		private void UpdateLimit(int axis, double newLeftEndOfRun, double newRightEndOfRun)
		{
			double zoomOffset = 0.0;
			
			// The raw limits are kept as the bounds for pixel conversion and window sliding.
			m_stageMinPositionDevice[axis] = newLeftEndOfRun;
			m_stageMaxPositionDevice[axis] = newRightEndOfRun;

			// A maximum amplitude of 0 means no cap and is replaced by the device range, using
			// whatever limits are stored for each axis.
			if (m_maxAmplitude[X] == 0)
			{
				m_maxAmplitude[X] = m_stageMaxPositionDevice[X] - m_stageMinPositionDevice[X];
			}
			if (m_maxAmplitude[Y] == 0)
			{
				m_maxAmplitude[Y] = m_stageMaxPositionDevice[Y] - m_stageMinPositionDevice[Y];
			}

			// A device range wider than the maximum amplitude is narrowed to a centered stage
			// window, e.g. -50..50 with maximum 20 gives an offset of 40 and -10..10.
			if ((newRightEndOfRun - newLeftEndOfRun) > m_maxAmplitude[axis])
			{
				m_stageAmplitude[axis] = m_maxAmplitude[axis];
				zoomOffset = (newRightEndOfRun - newLeftEndOfRun - m_maxAmplitude[axis]) / 2;
			}
			else
			{
				// Otherwise the whole device range is the stage window, e.g. -5..5 gives amplitude
				// 10.
				m_stageAmplitude[axis] = newRightEndOfRun - newLeftEndOfRun;
			}

			m_stageMinPosition[axis] = newLeftEndOfRun + zoomOffset;
			m_stageMaxPosition[axis] = newRightEndOfRun - zoomOffset;
			m_stageCenterPosition[axis] = m_stageMinPosition[axis] + m_stageAmplitude[axis] / 2;
		}
		
		/// <summary>
		/// updates the current position.
		/// </summary>
		/// <param name="axis">specifies which axis is selected</param>
		/// <param name="newPosition">the new position of the device</param>
		/// <param name="strFormat">the position's format</param>
		private void Device_PositionChanged(int axis, double newPosition, string strFormat)
		{
			// The device's display format is also used for the target label in TrackingPosition.
			m_strPrecisionFormat = strFormat;
			
			// updates the current position and convert it
			m_currentPosition[axis] = newPosition;
			
			// updates the next rectangle's position for the panel
			m_nextPositionRect.Height = m_positionRect.Height;
			// The next rectangle keeps the current cursor size; only its position changes below.
			m_nextPositionRect.Width = m_positionRect.Width;
			
			int ptmp;
			if (m_bShowAxis[axis])
			{
				// Converted with centering, so a position at or past an edge moves the visible
				// window and marks the panel for a full repaint.
				m_cursorCurrentPosition[axis] = ControllerPositionToCursorPosition(axis, newPosition, true, false);
				ptmp = ControllerPositionToCursorPosition(axis, newPosition, false, true);
			}
			else
			{
				// A hidden axis is converted from position 0 instead of the reported position.
				m_cursorCurrentPosition[axis] = ControllerPositionToCursorPosition(axis, 0, true, false);
				ptmp = ControllerPositionToCursorPosition(axis, 0, false, true);
			}

			switch (axis)
			{
				case X:
					{
						m_nextPositionRect.X = ptmp;
						break;
					}
				case Y:
					{
						m_nextPositionRect.Y = ptmp;
						break;
					}
			}

			// Outside tracking the cursor is redrawn at once; while tracking, the loop picks up
			// m_nextPositionRect on its next pass.
			if (m_isTrackingPositionMode == false)
			{
				RefreshPanelPositionTracking();
			}
		}
		#endregion
		
		#region Panels Event Handlers
		/// <summary>
		/// Called when the TrackingControl panel is resized.
		/// </summary>
		private void panelPositionTracking_Resize(object sender, EventArgs e)
		{
			// Pixel bounds, ratios, center and visible window follow the new panel size before the
			// repaint.
			resizePanelMouseMove();
			panelPositionTracking.Invalidate();
		}

		/// <summary>
		/// Called when there is a paint event for the panel.
		/// </summary>
		private void panelPositionTracking_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Grid first, then axis lines, then the cursor, so the cursor is drawn on top.
				drawGrid(e);
				drawRepere(e);
				drawCurrentPosition(e);
			}
			catch (System.NullReferenceException)
			{
			}
		}

		/// <summary>
		/// Called when the mouse pointer rests on the TrackingControl panel.
		/// </summary>
		private void panelPositionTracking_MouseEnter(object sender, System.EventArgs e)
		{
			panelPositionTracking.Focus();
		}

		/// <summary>
		/// Called when the mouse pointer moves over the TrackingControl panel.
		/// </summary>
		private void panelPositionTracking_MouseMove(object sender, MouseEventArgs e)
		{
			// Mouse moves change the target only in tracking mode.
			if (m_isTrackingPositionMode)
			{
				TrackingPosition(e);
			}
		}

		/// <summary>
		/// selects the axis X
		/// </summary>
		private void SelectXAxis(object sender, MouseEventArgs e)
		{
			// The X axis toggles only when a device is attached for it.
			if (m_Device[0] != null)
			{
				SelectAxis(X, !m_bShowAxis[X]);
			}
		}

		/// <summary>
		/// selects the axis Y
		/// </summary>
		private void SelectYAxis(object sender, MouseEventArgs e)
		{
			if (m_Device[1] != null)
			{
				SelectAxis(Y, !m_bShowAxis[Y]);
			}
		}

		/// <summary>
		/// increase the sensibility when the tool is in tracking position mode
		/// </summary>
		private void IncreaseSensibility(object sender, MouseEventArgs e)
		{
			// One zoom level in, halving the visible amplitude when allowed.
			ModifyMoveLimits(1);
		}

		/// <summary>
		/// decrease the sensibility when the tool is in tracking position mode
		/// </summary>
		private void DecreaseSensibility(object sender, MouseEventArgs e)
		{
            // One zoom level out, doubling the visible amplitude.
            ModifyMoveLimits(-1);
		}

        /// <summary>
        /// memorized the current position for a future correction
        /// </summary>
        private void OnMemorizeCurrentPosition(object sender, MouseEventArgs e)
        {
            // Raised only when a handler is attached, since the delegate is null without
            // subscribers.
            if (m_memorizeCurrentPosition != null)
            {
                m_memorizeCurrentPosition();
            }
        }
		private void TrackingControl_Load(object sender, EventArgs e)
		{
			// First full recompute once the control is loaded; setting m_isLoaded afterwards lets
			// later initializeInterface and SetParameters calls refresh right away.
			RefreshPanel();
			m_isLoaded = true;
		}
		#endregion
		#endregion

        public void SetParameters(
            int startedSensibility, double minimumAmplitudeX, double minimumAmplitudeY, double maximumAmplitudeX, double maximumAmplitudeY,
            double incrementalStep, bool isNegativeDirectionX, bool isNegativeDirectionY)
        {
            // The zoom is applied before the new minimum amplitudes, so its floors come from the
            // previous minimum fractions.
            ZoomPosition = startedSensibility;

            m_negativeAxis[X] = isNegativeDirectionX;
            m_negativeAxis[Y] = isNegativeDirectionY;

            m_minAmplitude[X] = minimumAmplitudeX;
            m_minAmplitude[Y] = minimumAmplitudeY;
            m_maxAmplitude[X] = maximumAmplitudeX;
            m_maxAmplitude[Y] = maximumAmplitudeY;

            // New cap for the pan step, used from the next UpdateAmplitudeAndIncrement onward.
            m_maxIncrementalStep = incrementalStep;

            // The stored device limits are reapplied so the new maximum amplitudes reshape the
            // stage window; a maximum of 0 becomes the full device range.
            UpdateLimit(0, m_stageMinPositionDevice[0], m_stageMaxPositionDevice[0]);
            UpdateLimit(1, m_stageMinPositionDevice[1], m_stageMaxPositionDevice[1]);

            // update the panel when parameters changes
            if (m_isLoaded)
            {
                // Before the control is loaded, the Load handler performs this refresh.
                RefreshPanel();
            }
        }
        #endregion
    }
}
