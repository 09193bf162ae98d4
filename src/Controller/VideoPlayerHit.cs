/*
 * Plots head, left-eye, right-eye and resultant velocity series as line graphs from the first
 * sample up to a current index, on a rounded panel labelled with the channel and a 1-based signal
 * number. SetNewLists swaps in all the series and resets the index to 0 without repainting.
 * SetIndexAtual sets the index and repaints. Velocities are mapped from the range -250..250 onto
 * the control height, and times from 0..600 onto the width.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    class VideoPlayerHit : Control
    {
        public Color MainColor = Color.White;
        /// <summary>
        /// Vertical scale bounds, so velocity 0 falls at mid-height and values outside the range
        /// are drawn outside the control.
        /// </summary>
        private float maxValue = 250f;
        private float minValue = -250f;

        private List<double> velocidadesResultante = new List<double>();
        private List<double> velocidadesOlhoEsquerdo = new List<double>();
        private List<double> velocidadesOlhoDireito = new List<double>();
        private List<double> velocidadesCabeca = new List<double>();
        /// <summary>
        /// Sample times, with x = time / 600 × Width.
        /// </summary>
        private List<int> times = new List<int>();
        private int index = 0;
        private int indexSinalAtual = 0;
        /// <summary>
        /// The channel name decides whether the right-eye trace is mirrored and is shown in the
        /// corner label.
        /// </summary>
        private string canal = "Lateral Esquerdo";

        public VideoPlayerHit()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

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

            path.CloseFigure();
            return path;
        }
        
        /// <summary>
        /// References to the caller's lists are stored. Every list must have more entries than any
        /// index later passed to SetIndexAtual, because painting checks only the head list's count.
        /// </summary>
        public void SetNewLists(List<double> velocidadesResultante, 
            List<double> velocidadesOlhoEsquerdo, 
            List<double> velocidadesOlhoDireito, 
            List<double> velocidadesCabeca, 
            List<int> times,
            string canal, 
            int indexSinalAtual)
        {
            this.velocidadesResultante = velocidadesResultante;
            this.velocidadesOlhoEsquerdo = velocidadesOlhoEsquerdo;
            this.velocidadesOlhoDireito = velocidadesOlhoDireito;
            this.velocidadesCabeca = velocidadesCabeca;
            this.times = times;
            this.canal = canal;
            this.indexSinalAtual = indexSinalAtual;
            this.index = 0;
        }

        public void SetIndexAtual(int index)
        {
            this.index = index;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.SuspendLayout();
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));            
            
            using(Pen p = new Pen(Color.FromArgb(80, Color.White)))
            {
                // The border is stroked before the fill, so the fill covers the inner half of the
                // stroke.
                e.Graphics.DrawPath(p, RoundedRect(rec, 12));
            }

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(70, 70, 90)))
            {
                e.Graphics.FillPath(brush, RoundedRect(rec, 12));
            }

            // Each series starts at the left edge on the zero line, so its first segment runs from
            // there to its first sample.
            PointF headFinalPosition = new PointF(0, this.Height / 2);
            PointF headInitialPosition = new PointF(0, this.Height / 2);
            PointF resultFinalPosition = new PointF(0, this.Height / 2);
            PointF resultEsquerdotialPosition = new PointF(0, this.Height / 2);
            PointF resultDireitoInitialPosition = new PointF(0, this.Height / 2);
            
            // Only the head list's count is checked; the other lists and times are read with the
            // same i.
            if(velocidadesCabeca.Count > 0 && velocidadesCabeca.Count > index)
                for(int i = 0; i <= index; i++)
                {
                    float value = ((float)velocidadesCabeca[i]);
                    // Worked example: value 125 gives size 0.75, and with Height 200 newValue is
                    // 150, so y = 50, above centre; higher velocities plot higher.
                    float size = (value - minValue) / (maxValue - minValue);
                    float newValue = size * this.Height;

                    // One point variable holds the current sample for all four series. X is set
                    // once per sample and only Y changes between series, so each trace keeps its
                    // own previous point.
                    headInitialPosition.X = ((float)times[i] / 600f) * Width;
                    headInitialPosition.Y = Height - newValue;                    

                    using (Pen p = new Pen(MainColor, 1))
                    {
                        e.Graphics.DrawLine(p, headFinalPosition, headInitialPosition);
                    }
                    headFinalPosition = headInitialPosition;

                    value = ((float)velocidadesOlhoEsquerdo[i]);
                    size = (value - minValue) / (maxValue - minValue);
                    newValue = size * this.Height;

                    headInitialPosition.Y = Height - newValue;

                    e.Graphics.DrawLine(Pens.Orange, resultEsquerdotialPosition, headInitialPosition);
                    resultEsquerdotialPosition = headInitialPosition;

                    value = ((float)velocidadesOlhoDireito[i]);
                    size = (value - minValue) / (maxValue - minValue);
                    newValue = size * this.Height;

                    // For the two lateral channels the right-eye trace uses newValue directly,
                    // mirroring it about mid-height; value 125 at Height 200 plots at y = 150
                    // instead of 50.
                    if (canal != "Lateral Esquerdo" && canal != "Lateral Direito")
                        headInitialPosition.Y = Height - newValue;
                    else
                        headInitialPosition.Y = newValue;

                    e.Graphics.DrawLine(Pens.OrangeRed, resultDireitoInitialPosition, headInitialPosition);
                    resultDireitoInitialPosition = headInitialPosition;

                    value = ((float)velocidadesResultante[i]);
                    size = (value - minValue) / (maxValue - minValue);
                    newValue = size * this.Height;

                    headInitialPosition.Y = Height - newValue;

                    e.Graphics.DrawLine(Pens.White, resultFinalPosition, headInitialPosition);
                    resultFinalPosition = headInitialPosition;

                    // On the last drawn sample, a 6 px dot is centred on the current point of each
                    // series.
                    if (i == index)
                    {
                        using (SolidBrush brush = new SolidBrush(MainColor))
                        {
                            e.Graphics.FillEllipse(brush, new RectangleF(new PointF(headFinalPosition.X - 3, headFinalPosition.Y - 3), new SizeF(6, 6)));
                        }
                        e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(resultFinalPosition.X - 3, resultFinalPosition.Y - 3), new SizeF(6, 6)));
                        e.Graphics.FillEllipse(Brushes.Orange, new RectangleF(new PointF(resultEsquerdotialPosition.X - 3, resultEsquerdotialPosition.Y - 3), new SizeF(6, 6)));
                        e.Graphics.FillEllipse(Brushes.OrangeRed, new RectangleF(new PointF(resultDireitoInitialPosition.X - 3, resultDireitoInitialPosition.Y - 3), new SizeF(6, 6)));
                    }
                }

            // The label is measured first so it can be right-aligned in the bottom-right corner
            // with a 1 px gap.
            var tam = e.Graphics.MeasureString($"{canal}: {(indexSinalAtual+1).ToString()}", new Font("Arial", 7));
            e.Graphics.DrawString($"{canal}: {(indexSinalAtual + 1).ToString()}", new Font("Arial", 7), Brushes.White, new Point(this.Width - (int)tam.Width, this.Height - (int)tam.Height - 1));

            this.ResumeLayout();
        }
    }
}
