/*
 * Paints a rounded dark panel with a text block headed "Resultados:" and scrolls it with a docked
 * vertical scrollbar and the mouse wheel. The text sits in a static field, so all instances share
 * it. SetText replaces the text, returns the scrollbar to its minimum and repaints. Scrolling
 * works by drawing the text at y = 15 minus the scrollbar value, over a fixed range of 0..2000
 * whatever the text length.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    public class Resultados : Control
    {
        private readonly VScrollBar vScrollBar1 = new VScrollBar();

        public Resultados()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            ResetAll();
            InitializeMyScrollBar();

            MouseWheel += Resultados_MouseWheel;
            Resize += Resultados_Resize;
            vScrollBar1.Scroll += VScrollBar1_Scroll;

            vScrollBar1.Visible = true;
        }
        private void Resultados_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        /// <summary>
        /// Static, so SetText on one instance changes what every instance draws, and each
        /// constructor clears it through ResetAll.
        /// </summary>
        private static string Texto = "";
        public void SetText(string text)
        {
            Texto = text;
            // Invoke runs the reset on the thread that owns the control's handle, so the handle
            // must already exist when SetText is called.
            this.Invoke(new MethodInvoker(() => vScrollBar1.Value = vScrollBar1.Minimum));
            this.Invalidate();
        }
        public string GetText()
        {
            return Texto;
        }
        private void VScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate();
        }
        private void Resultados_MouseWheel(object sender, MouseEventArgs e)
        {
            if (vScrollBar1.Visible)
            {
                // With the usual wheel delta of 120 per notch, one notch moves 30 units. A step is
                // taken only if the new value lies strictly between 0 and Maximum, otherwise it is
                // dropped whole; for example, Value 20 scrolled up one notch would give -10, so it
                // stays at 20.
                if (vScrollBar1.Value - e.Delta / 4 > 0 && vScrollBar1.Value - e.Delta / 4 < vScrollBar1.Maximum)
                {
                    vScrollBar1.Value -= e.Delta / 4;
                    this.Invalidate();
                }
            }
        }
        private void ResetAll()
        {
            Texto = "";
        }
        private void InitializeMyScrollBar()
        {
            vScrollBar1.Dock = DockStyle.Right;
            vScrollBar1.Maximum = 2000;
            vScrollBar1.Minimum = 0;
            this.Controls.Add(vScrollBar1);
        }
        /// <summary>
        /// Builds the outline from four quarter arcs, each in a square twice the radius wide, moved
        /// corner to corner clockwise from the top-left. Radius 0 gives a plain rectangle.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            // Arcs in one figure are joined by straight lines, and closing the figure adds the
            // left edge from the last arc back to the first.
            path.CloseFigure();
            return path;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.SuspendLayout();
            
            // A 1 px inset on each side keeps the anti-aliased rounded edge inside the client
            // area.
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(brush, RoundedRect(rec, 12));
            }

            try
            {
                if (Texto != "")
                    e.Graphics.DrawString("Resultados: \r\n" +
                        "\r\n" +
                        $"{Texto}", new Font("Arial", 9), Brushes.White, new Point(7, -this.vScrollBar1.Value + 15));
            } 
            catch
            {
                // If drawing the text throws, an empty string is drawn in its place.
                e.Graphics.DrawString("", new Font("Arial", 9), Brushes.White, new Point(7, -this.vScrollBar1.Value + 15));
            }

            this.ResumeLayout();
        }
    }
}
