/*
 * Draws range indicators. Slide paints a horizontal track, optional ticks, a triangular pointer at
 * Value and the two bounds as captions. SlideVertical reuses Range, Value and the Fraction mapping
 * to paint a vertical track, and lets the mouse set Value. Changes to Range or Value go through
 * Redraw, which queues the repaint on the UI thread, where OnPaint reads the stored fields. Colors
 * left empty fall back to system colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// A horizontal scale over Range with a pointer at Value and the range ends as captions. Value
    /// may be set from any thread.
    /// </summary>
    public class Slide : Control
    {
        private Range m_range = new Range(0, 100);
        private double m_value;

        public Slide()
        {
            // UserPaint with AllPaintingInWmPaint makes OnPaint draw the whole control. Double
            // buffering keeps frequent value updates from flickering, and ResizeRedraw repaints
            // after a size change.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Range Range
        {
            get { return m_range; }
            set { m_range = value; Redraw(); }
        }

        public double Value
        {
            get { return m_value; }
            // Value is not clamped here. Fraction clamps only the drawn position, so a value
            // outside Range pins the pointer at one end.
            set { m_value = value; Redraw(); }
        }

        public Color CaptionBackColor { get; set; }
        public Color FillBackColor { get; set; }
        public Color FillColor { get; set; }
        public Color PointerColor { get; set; }
        public TickStyle TickStyle { get; set; }

        /// <summary>
        /// Repaints on the control's own thread.
        /// </summary>
        protected void Redraw()
        {
            if (InvokeRequired)
            {
                // Before the handle exists, BeginInvoke cannot be used. A change made then is only
                // stored and is shown on the first paint.
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
            }
            else
                Invalidate();
        }

        /// <summary>
        /// Share of the range where the value stands, from 0 to 1.
        /// </summary>
        protected double Fraction(double value)
        {
            double span = m_range.Maximum - m_range.Minimum;
            // A zero or negative span gives 0 instead of dividing by zero. Example: with a range
            // of -25..25, a value of 10 gives (10 + 25) / 50 = 0.7. Values beyond the bounds are
            // clamped to 0 or 1.
            return span <= 0 ? 0 : Math.Max(0, Math.Min(1, (value - m_range.Minimum) / span));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The track runs from x = 6 to Width - 7, which leaves room for the pointer's 5 px
            // halves at either end. The bar sits at a third of the height.
            int left = 6, right = Width - 7, bar = Height / 3;
            using (Brush back = new SolidBrush(FillBackColor.IsEmpty ? SystemColors.ControlDark : FillBackColor))
                g.FillRectangle(back, left, bar - 3, right - left, 6);
            using (Pen tick = new Pen(ForeColor))
            {
                if (TickStyle != TickStyle.None)
                    for (int i = 0; i <= 10; i++)
                    {
                        // Eleven ticks are drawn, at tenths of the track. Those where i % 5 == 0
                        // (the two ends and the middle) are drawn longer, down to bar + 11.
                        int x = left + (right - left) * i / 10;
                        g.DrawLine(tick, x, bar + 5, x, bar + (i % 5 == 0 ? 11 : 8));
                    }
            }
            // Example: with Width 207, right is 200 and the track is 194 px long. A fraction of
            // 0.7 puts the pointer at 6 + (int)135.8 = 141.
            int pointer = left + (int)((right - left) * Fraction(m_value));
            using (Brush brush = new SolidBrush(PointerColor.IsEmpty ? SystemColors.ControlText : PointerColor))
                g.FillPolygon(brush, new[] { new Point(pointer - 5, 0), new Point(pointer + 5, 0), new Point(pointer, bar + 3) });
            using (Brush text = new SolidBrush(ForeColor))
            {
                string min = m_range.Minimum.ToString(), max = m_range.Maximum.ToString();
                g.DrawString(min, Font, text, left, Height - Font.Height);
                // The maximum caption is right-aligned by subtracting its measured width from the
                // track end.
                g.DrawString(max, Font, text, right - g.MeasureString(max, Font).Width, Height - Font.Height);
            }
        }
    }

    /// <summary>
    /// The vertical form of the slide. With CursorEnabled, a click or drag sets Value, which never
    /// goes above MaxLimit; ValueVisible writes the value beside the pointer.
    /// </summary>
    public class SlideVertical : Slide
    {
        public bool CursorEnabled { get; set; }
        /// <summary>
        /// MaxLimit defaults to 0. Unless it is set, a click never produces a value above 0.
        /// </summary>
        public double MaxLimit { get; set; }
        public bool ValueVisible { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetFromMouse(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                SetFromMouse(e);
        }

        private void SetFromMouse(MouseEventArgs e)
        {
            // A height of 12 or less would make the divisor below zero or negative.
            if (!CursorEnabled || Height <= 12)
                return;
            // The y axis is inverted, so the top gives the maximum. Example: with Height 112 and a
            // range of 0..100, a click at Y = 56 gives (56 - 6) / 100 = 0.5. Then 1 - 0.5 = 0.5,
            // which maps to a value of 50.
            double fraction = 1.0 - Math.Max(0, Math.Min(1, (e.Y - 6.0) / (Height - 12)));
            Value = Math.Min(MaxLimit, Range.Minimum + fraction * (Range.Maximum - Range.Minimum));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so the horizontal scale is not drawn. Clear paints the
            // background instead.
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int top = 6, bottom = Height - 7, bar = Width / 3;
            using (Brush back = new SolidBrush(FillBackColor.IsEmpty ? SystemColors.ControlDark : FillBackColor))
                g.FillRectangle(back, bar - 3, top, 6, bottom - top);
            // Higher values sit nearer the top: a fraction of 1 puts the pointer at y = 6.
            int pointer = bottom - (int)((bottom - top) * Fraction(Value));
            using (Brush brush = new SolidBrush(PointerColor.IsEmpty ? SystemColors.ControlText : PointerColor))
            {
                g.FillPolygon(brush, new[] { new Point(0, pointer - 5), new Point(0, pointer + 5), new Point(bar + 3, pointer) });
                // The text is centered vertically on the pointer tip.
                if (ValueVisible)
                    g.DrawString(Value.ToString("F2"), Font, brush, bar + 6, pointer - Font.Height / 2);
            }
        }
    }
}
