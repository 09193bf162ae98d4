/*
 * Draws a vertical level meter by filling the whole control with a green-to-red vertical gradient
 * and then darkening the top part with a translucent black rectangle, so the gradient shows from
 * the bottom up to a height set by the stored level. SetLevelMicrofone only stores the value, and
 * the new level appears at the next paint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    public class MicrofoneLevel : Control
    {
        public MicrofoneLevel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        private int level = 0;

        public void SetLevelMicrofone(int level)
        {
            this.level = level;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.SuspendLayout();
            
            // Level is read as a percent of Height, and values outside 0..100 are not clamped; for
            // example, level 50 on a 200 px control leaves 100 px of gradient visible.
            float levelPainter = (float)this.level / 100f * this.Height;
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(new Point(0, 0), new Size(this.Width, this.Height)), 
                Color.LimeGreen, 
                Color.Red,
                System.Drawing.Drawing2D.LinearGradientMode.Vertical);

            e.Graphics.FillRectangle(brush, new Rectangle(new Point(0, 0), new Size(this.Width, this.Height)));

            // The overlay covers everything above the level plus one pixel, so at level 0 it
            // covers the whole control, and at level 100 only the top row stays dark.
            RectangleF rect2 = new RectangleF(new PointF(0, 0), new SizeF(this.Width, this.Height - levelPainter + 1));

            System.Drawing.SolidBrush brush2 = new System.Drawing.SolidBrush(Color.FromArgb(120, Color.Black));

            e.Graphics.FillRectangle(brush2, rect2);
            this.ResumeLayout();
        }
    }
}
