/*
 * Spinner control that draws a 90-degree gradient arc and turns it 10 degrees on each Increment
 * call, 36 calls per full turn; Init must run first for the arc to use the theme color instead of
 * plain white.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.View
{
    class LoadingClass : Control
    {
        float size = 90;
        float startAngle = 0;
        Color corTema = Color.White;
        public LoadingClass()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public void Init()
        {
            corTema = ThemeColor.PrimaryColor;
        }

        public void Increment()
        {
            startAngle += 10;
            startAngle %= 360;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.SuspendLayout();
            // The arc sits in the middle three fifths of the control, e.g. a 60x60 control gives a
            // 36x36 box at (12,12) with a 5-pixel pen, and the gradient ends reach a twenty-fourth
            // beyond that box.
            LinearGradientBrush linear = new LinearGradientBrush(new PointF((this.Width / 5f) - (this.Width / 24f), (this.Height / 5f) - (this.Height / 24f)), new PointF(4f * this.Width / 5f + this.Width / 24f, 4f * this.Height / 5f + this.Height / 24f), this.corTema, Color.White);
            Pen p = new Pen(linear, Width / 12f);
            e.Graphics.DrawArc(p, new RectangleF(new PointF(this.Width / 5f, this.Height / 5f), new SizeF(3f * this.Width / 5f, 3f * this.Height / 5f)), this.startAngle, size);
            this.ResumeLayout();
        }
    }
}
