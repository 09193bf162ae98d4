/*
 * Draws two stylised eyes side by side on a rounded panel, each made of a grey globe, a
 * theme-coloured iris with a faint dark outline, and a black pupil. The eyes sit 95 px left and
 * right of the centre. SetPosicaoOlhos offsets every layer, with X to the right and Y upward
 * because Y is subtracted, and then repaints. Each layer scales the offset by a different fraction
 * of Height, so the pupil moves farther than the iris and the iris farther than the globe.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    sealed class ViewOlhosVisualizador : Control
    {
        /// <summary>
        /// Offsets in input units, turned into pixels by the per-layer factors at paint time.
        /// </summary>
        private PointF posicaoOlhoEsquerdo = new PointF(0, 0);
        private PointF posicaoOlhoDireito = new PointF(0, 0);
        private Color MainColor = Color.White;

        /// <summary>
        /// Diameters in pixels that stay fixed whatever the control size; only the offsets scale
        /// with Height.
        /// </summary>
        private int tamanhoEllipseGlobo = 70;
        private int tamanhoEllipseIris = 35;
        private int tamanhoEllipsePupila = 14;

        public ViewOlhosVisualizador()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            MainColor = ThemeColor.PrimaryColor;
        }

        public void SetPosicaoOlhos(PointF posicaoOlhoEsquerdo, PointF posicaoOlhoDireito)
        {
            this.posicaoOlhoEsquerdo = posicaoOlhoEsquerdo;
            this.posicaoOlhoDireito = posicaoOlhoDireito;
            this.Invalidate();
        }

        /// <summary>
        /// This matches the integer rounded-rectangle builder but takes a RectangleF; the arc
        /// square still uses the int diameter.
        /// </summary>
        public GraphicsPath RoundedRect(RectangleF bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            RectangleF arc = new RectangleF(bounds.Location, size);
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

            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.SuspendLayout();
            float margem = 95f;

            // Scale factors per layer: at Height 350 they are about 0.318 for the globe, 0.5 for
            // the iris and 0.583 for the pupil, so an X offset of 100 moves them about 32, 50 and
            // 58 px.
            float is4Width = Height / 1100f;
            float is7Width = Height / 700f;
            float is6Width = Height / 600f;
            float is58Width = Height / 580f;
            Rectangle pRect = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(brush, RoundedRect(pRect, 12));
            }

            // The left eye's centre is the panel centre plus the scaled offset minus margem, and
            // half the diameter is subtracted to get the top-left corner.
            e.Graphics.FillEllipse(Brushes.Gainsboro,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoEsquerdo.X *  is4Width - tamanhoEllipseGlobo / 2f - margem,
                                          (Height / 2f) - posicaoOlhoEsquerdo.Y *  is4Width - tamanhoEllipseGlobo / 2f),
                new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));

            using (SolidBrush brush = new SolidBrush(MainColor))
            {
                e.Graphics.FillEllipse(brush,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoEsquerdo.X * is7Width - tamanhoEllipseIris / 2f - margem,
                                          (Height / 2f) - posicaoOlhoEsquerdo.Y * is7Width - tamanhoEllipseIris / 2f),
                new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
            }

            using (Pen p = new Pen(Color.FromArgb(100, Color.Black), 1))
            {
                // The outline uses the same rectangle as the iris fill, so it traces the iris
                // edge.
                e.Graphics.DrawEllipse(p,
                    new RectangleF(new PointF((Width / 2f) + posicaoOlhoEsquerdo.X * is7Width - margem - tamanhoEllipseIris / 2f,
                                              (Height / 2f) - posicaoOlhoEsquerdo.Y * is7Width - tamanhoEllipseIris / 2f),
                                        new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
            }

            // The pupil is drawn last so it lies on top of the iris.
            e.Graphics.FillEllipse(Brushes.Black,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoEsquerdo.X * is6Width - tamanhoEllipsePupila / 2f - margem,
                                          (Height / 2f) - posicaoOlhoEsquerdo.Y * is6Width - tamanhoEllipsePupila / 2f),
                new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));

            // The right eye repeats the same layers and factors, with +margem placing it right of
            // centre.
            e.Graphics.FillEllipse(Brushes.Gainsboro,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoDireito.X * is4Width - tamanhoEllipseGlobo / 2f + margem,
                                          (Height / 2f) - posicaoOlhoDireito.Y * is4Width - tamanhoEllipseGlobo / 2f),
                new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));

            using (SolidBrush brush = new SolidBrush(MainColor))
            {
                e.Graphics.FillEllipse(brush,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoDireito.X * is7Width - tamanhoEllipseIris / 2f + margem,
                                          (Height / 2f) - posicaoOlhoDireito.Y * is7Width - tamanhoEllipseIris / 2f),
                new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
            }

            using (Pen p = new Pen(Color.FromArgb(100, Color.Black), 1))
            {
                e.Graphics.DrawEllipse(p,
                    new RectangleF(new PointF((Width / 2f) + posicaoOlhoDireito.X * is7Width + margem - tamanhoEllipseIris / 2f,
                                              (Height / 2f) - posicaoOlhoDireito.Y * is7Width - tamanhoEllipseIris / 2f),
                    new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
            }

            e.Graphics.FillEllipse(Brushes.Black,
                new RectangleF(new PointF((Width / 2f) + posicaoOlhoDireito.X * is6Width - tamanhoEllipsePupila / 2f + margem,
                                          (Height / 2f) - posicaoOlhoDireito.Y * is6Width - tamanhoEllipsePupila / 2f),
                new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));

            this.ResumeLayout();
        }
    }
}
