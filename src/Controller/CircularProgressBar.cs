/*
 * Draws a ring-shaped progress indicator on a double-buffered WinForms control. A grey full circle
 * sits behind an arc in `color` whose sweep is value/maxValue of 360 degrees, and the whole-number
 * percentage is centered on top. AttValue stores a new value and repaints, and resizing also
 * repaints so the ring follows the control's size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    public class CircularProgressBar : Control
    {
        public Color color = Color.White;
        private float value = 0;
        public float maxValue = 100;
        public CircularProgressBar()
        {
            // Set the value of the double buffering to true
            SetStyle(ControlStyles.DoubleBuffer, true);
            Resize += new System.EventHandler(CircularProgressBar_Resize);
        }

        private void CircularProgressBar_Resize(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Only values above maxValue are clamped, so 150 with maxValue 100 is stored as 100; lower
        /// values are stored as they are.
        /// </summary>
        public void AttValue(double value)
        {
            if (value > maxValue)
                this.value = maxValue;
            else
                this.value = (float)value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Suspend layout logic
            SuspendLayout();

            // The 6 px inset leaves room for half of the 10 px pen, which straddles the outline,
            // so the stroke is not clipped at the control's edges.
            using (Pen p = new Pen(Color.FromArgb(90, 90, 105), 10))
            {
                // Draw the background circle
                e.Graphics.DrawEllipse(p, new RectangleF(new PointF(6, 6), new SizeF(Width - 12, Height - 12)));
            }

            if (maxValue != 0)
            {
                // The arc starts at 270 degrees, the top of the circle, and sweeps clockwise:
                // value 25 of maxValue 100 gives a 90-degree quarter arc.
                using (Pen p = new Pen(color, 10))
                {
                    // Draw the inner circle
                    e.Graphics.DrawArc(p, new RectangleF(new PointF(6, 6), new SizeF(Width - 12, Height - 12)), 270, ((value / maxValue) * 360));
                }
            }

            // Add the text
            var percentage = (int)((value / maxValue) * 100);
            // The cast to int truncates, so 99.9 of 100 shows 99%; the measured text size centers
            // the label on the control's midpoint.
            var measure = e.Graphics.MeasureString(percentage + "%", new Font("Arial", 7));
            e.Graphics.DrawString(percentage + "%", new Font("Arial", 7), Brushes.White, new PointF(Width / 2f - measure.Width / 2f, Height / 2f - measure.Height / 2f));

            // Resume layout logic
            ResumeLayout();
        }
    }
}
