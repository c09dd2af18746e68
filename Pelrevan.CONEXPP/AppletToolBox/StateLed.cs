/*
 * Draws a round LED whose color depends on its blink mode. A WinForms timer, ticking on the UI
 * thread, flips an on flag at each tick while the mode is Blink, then repaints. CurrentColor picks
 * OnColor or OffColor from that flag. Changing BlinkMode resets the flag and queues a repaint. A
 * disabled LED is painted in a system gray.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXPP.AppletFormHandler;
using Pelrevan.CONEXPP.AppletToolBox.Led;

namespace Pelrevan.CONEXPP.AppletToolBox.Led
{
    public enum LedBlinkMode
    {
        NoBlink,
        Blink
    }
}

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// A round LED: steady in OffColor, or blinking between OnColor and OffColor every
    /// BlinkInterval. Its properties may be set from any thread; the tooltip is set through
    /// ToolTipDelegate.
    /// </summary>
    public class StateLed : Control
    {
        private readonly Timer m_timer = new Timer();
        private readonly ToolTip m_toolTip = new ToolTip();
        private LedBlinkMode m_blinkMode = LedBlinkMode.NoBlink;
        private bool m_on;

        public StateLed()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // BlinkInterval is copied into the timer only inside Timer_Tick. The first tick
            // therefore always comes after the fixed 500 ms, and a new interval takes effect from
            // the next tick.
            BlinkInterval = TimeSpan.FromMilliseconds(500);
            // The default delegate attaches the text to this control through the LED's own
            // ToolTip.
            ToolTipDelegate = new ToolTipHandler(text => m_toolTip.SetToolTip(this, text));
            m_timer.Interval = 500;
            m_timer.Tick += Timer_Tick;
            // The timer runs in both modes. In NoBlink, each tick keeps m_on false and only
            // repaints.
            m_timer.Start();
        }

        public Color OnColor { get; set; }
        public Color OffColor { get; set; }
        public TimeSpan BlinkInterval { get; set; }
        public ToolTipHandler ToolTipDelegate { get; private set; }

        public LedBlinkMode BlinkMode
        {
            get { return m_blinkMode; }
            set
            {
                m_blinkMode = value;
                // The flag is reset so that a new blink starts in the off half, showing OffColor.
                m_on = false;
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
            }
        }

        /// <summary>
        /// Shows the color the LED has now: OnColor only in the "on" half of a blink.
        /// </summary>
        public Color CurrentColor
        {
            get { return m_blinkMode == LedBlinkMode.Blink && m_on ? OnColor : OffColor; }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Timer.Interval rejects values below 1. A zero or sub-millisecond BlinkInterval is
            // therefore raised to 1 ms.
            m_timer.Interval = Math.Max(1, (int)BlinkInterval.TotalMilliseconds);
            // Example: in Blink with m_on false, the flag becomes true and OnColor shows; the next
            // tick turns it back to false.
            m_on = m_blinkMode == LedBlinkMode.Blink && !m_on;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The diameter fits the smaller side minus 2 px, so the outline drawn at offset 1
            // stays inside the control.
            int size = Math.Min(Width, Height) - 2;
            Color color = Enabled ? CurrentColor : SystemColors.ControlDark;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // An unset OnColor or OffColor is empty and is painted gray instead.
            using (Brush brush = new SolidBrush(color.IsEmpty ? SystemColors.ControlDark : color))
                e.Graphics.FillEllipse(brush, 1, 1, size, size);
            e.Graphics.DrawEllipse(SystemPens.ControlDarkDark, 1, 1, size, size);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer and tooltip belong to the LED. Disposing the timer stops ticks that
                // would invalidate a disposed control.
                m_timer.Dispose();
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
