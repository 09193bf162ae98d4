/*
 * Draws a horizontal velocity gauge with a white line for the eye value and a line in color for
 * the head value. Both sit on a scale where x = Width/2 − value × Width/500, so positive values
 * fall left of centre. AddValores feeds one sample at a time, updates the running peaks and asks
 * for a repaint. OnPaint then draws the current lines, shaded bands from the centre to each peak,
 * a frame, a red centre mark and a 0–200 scale. Which sign counts as a peak depends on provaAtual,
 * and peaks persist across samples and test changes until ResetaSinal zeroes them.
 */
namespace TelreVex.Controller
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;


    public sealed class IdentificadorDinamicoHit : Control
    {
        /// <summary>
        /// Latest eye and head values in the units the labels show as °/s. On the scale, 100 sits
        /// 0.2 × Width from centre.
        /// </summary>
        private float valorOlhos;
        private float valorCabeca;
        /// <summary>
        /// Test name that chooses the peak direction; it stays Lateral Esquerdo until AddValores
        /// sets it. A name outside the six handled ones stops both peak tracking and peak drawing.
        /// </summary>
        private string provaAtual = "Lateral Esquerdo";
        /// <summary>
        /// Peaks start at 0, so the first value counted must already have the sign the current test
        /// tracks.
        /// </summary>
        private float valorMaxOlhos = 0;
        private float valorMaxCabeca = 0;

        /// <summary>
        /// Colour of the head line, head label, head peak band, and the scale ticks and numbers.
        /// </summary>
        public Color color = Color.White;

        public IdentificadorDinamicoHit()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Clears only the peaks; the current lines stay where the last sample put them.
        /// </summary>
        public void ResetaSinal()
        {
            valorMaxOlhos = 0;
            valorMaxCabeca = 0;
            Invalidate();
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            SuspendLayout();
            // GDI+ measures dash and gap lengths in multiples of pen width, so on the 2 px
            // eye-peak pen this gives 2 px on and 1 px off.
            float[] dashValues = { 1, 0.5f, 1, 0.5f };
            
                // The eye line is drawn first so the peak bands and head line paint over it.
                // Example: with Width 500, valorOlhos 100 puts it at x 150, and −100 puts it at
                // 350.
                using (var pen = new Pen(Color.White, 3))
                {
                    e.Graphics.DrawLine(pen, Width / 2f - valorOlhos * Width / 500, Height / 2f - 20,
                        Width / 2f - valorOlhos * Width / 500, Height / 2f + 20);
                }
            
            

            // Tests in this group track the largest positive eye value and the most negative head
            // value; the other group tracks the reverse. This repeats the AddValores update, so it
            // changes nothing for a sample already passed through AddValores.
            if (string.Equals(provaAtual, "Lateral Esquerdo") || string.Equals(provaAtual, "Anterior Esquerdo") || string.Equals(provaAtual, "Anterior Direito"))
            {
                if (valorOlhos > valorMaxOlhos && valorOlhos > 0)
                {
                    valorMaxOlhos = valorOlhos;
                }

                if (valorCabeca < valorMaxCabeca && valorCabeca < 0)
                {
                    valorMaxCabeca = valorCabeca;
                }
                // Each label sits on the side where its peak is drawn: positive eye peaks land
                // left of centre and negative head peaks land right.
                e.Graphics.DrawString("Olhos [°/s]", new Font("Arial", 10), Brushes.White, new Point(Width / 2 - 110, Height / 2 - 40));
                using (var brush = new SolidBrush(color))
                {
                    e.Graphics.DrawString("Cabeça [°/s]", new Font("Arial", 10), brush, new Point(Width / 2 + 35, Height / 2 - 40));
                }
                // MAXIMO OLHOS
                using (var brush = new SolidBrush(Color.FromArgb(32, Color.White)))
                {
                    // The band runs from the peak's x to the centre, since a positive peak lies
                    // left of centre; Math.Abs keeps the width non-negative.
                    e.Graphics.FillRectangle(brush, new RectangleF(Width / 2f - valorMaxOlhos* Width / 500, Height / 2f - 20, Math.Abs(valorMaxOlhos* Width / 500), 40));
                }
                using (var pen = new Pen(Color.White, 2))
                {
                    pen.DashPattern = dashValues;
                    e.Graphics.DrawLine(pen, Width / 2 - valorMaxOlhos* Width / 500, Height / 2f - 20,
                        Width / 2f - valorMaxOlhos* Width / 500, Height / 2f + 20);
                }
            }
            else if (string.Equals(provaAtual, "Lateral Direito") || string.Equals(provaAtual, "Posterior Esquerdo") || string.Equals(provaAtual, "Posterior Direito"))
            {
                if (valorOlhos < valorMaxOlhos && valorOlhos < 0)
                {
                    valorMaxOlhos = valorOlhos;
                }

                if (valorCabeca > valorMaxCabeca && valorCabeca > 0)
                {
                    valorMaxCabeca = valorCabeca;
                }

                using (var brush = new SolidBrush(color))
                {
                    // Here the sides swap: the positive head peak lies left and the negative eye
                    // peak lies right.
                    e.Graphics.DrawString("Cabeça [°/s]", new Font("Arial", 10), brush, new Point(Width / 2 - 120, Height / 2-40));
                }
                e.Graphics.DrawString("Olhos [°/s]", new Font("Arial", 10), Brushes.White, new Point(Width / 2 +35, Height / 2 - 40));
                // MAXIMO OLHOS
                using (var brush = new SolidBrush(Color.FromArgb(32, Color.White)))
                {
                    // A negative eye peak lies right of centre, so the band starts at the centre
                    // and extends by the peak's magnitude.
                    e.Graphics.FillRectangle(brush, new RectangleF(Width / 2f, Height / 2f - 20, Math.Abs(valorMaxOlhos* Width / 500), 40));
                }
                using (var pen = new Pen(Color.White, 2))
                {
                    pen.DashPattern = dashValues;
                    e.Graphics.DrawLine(pen, Width / 2f - valorMaxOlhos* Width / 500, Height / 2f - 20,
                        Width / 2f - valorMaxOlhos* Width / 500, Height / 2f + 20);
                }
            }
            
            // The head line is drawn after the eye band so it stays visible over it.
            using (var pen = new Pen(color, 3))
            {
                e.Graphics.DrawLine(pen, Width / 2f - valorCabeca * Width / 500, Height / 2f - 20,
                    Width / 2f - valorCabeca * Width / 500, Height / 2f + 20);
            }

            if (string.Equals(provaAtual , "Lateral Esquerdo") || string.Equals(provaAtual , "Anterior Esquerdo") || string.Equals(provaAtual, "Anterior Direito"))
            {
                using (var brush = new SolidBrush(Color.FromArgb(32, color)))
                {
                    // A negative head peak lies right of centre, so the band runs from the centre
                    // rightward.
                    e.Graphics.FillRectangle(brush, new RectangleF(Width / 2f, Height / 2f - 20,
                        Math.Abs(valorMaxCabeca* Width / 500), 40));
                }
                using (var pen = new Pen(color, 1))
                {
                    pen.DashPattern = dashValues;
                    e.Graphics.DrawLine(pen, Width / 2f - valorMaxCabeca* Width / 500, Height / 2f - 20,
                        Width / 2f - valorMaxCabeca* Width / 500, Height / 2f + 20);
                }
            }
            else if (string.Equals(provaAtual , "Lateral Direito")  || string.Equals(provaAtual , "Posterior Esquerdo") || string.Equals(provaAtual, "Posterior Direito"))
            {
                using (var brush = new SolidBrush(Color.FromArgb(32, color)))
                {
                    // A positive head peak lies left of centre, so the band runs from the peak's x
                    // rightward to the centre.
                    e.Graphics.FillRectangle(brush, new RectangleF(Width / 2f - valorMaxCabeca* Width / 500, Height / 2f - 20,
                        Math.Abs(valorMaxCabeca* Width / 500), 40));
                }
                
                using (var pen = new Pen(color, 1))
                {
                    pen.DashPattern = dashValues;
                    e.Graphics.DrawLine(pen, Width / 2f - valorMaxCabeca* Width / 500, Height / 2f - 20,
                        Width / 2f - valorMaxCabeca* Width / 500, Height / 2f + 20);
                }
            }
            // The frame spans the full width over the 40 px band centred vertically, matching the
            // ±20 used by every line and band.
            e.Graphics.DrawRectangle(Pens.White, new Rectangle(new Point(1, Height / 2 - 20), new Size(Width - 2, 40)));
            // The red centre mark is drawn after the bands so zero stays visible.
            using (var pen = new Pen(Color.Red, 3))
            {
                e.Graphics.DrawLine(pen, new PointF(Width / 2f, Height / 2f - 20),
                    new PointF(Width / 2f, Height / 2f + 20));
            }
            
            using (var pen = new Pen(color, 1))
            {
                // Ticks sit 3 to 8 px below the band. Their offsets of 0.2, 0.3 and 0.4 × Width
                // follow from the Width/500 scale; for example, 200 × Width/500 = 0.4 × Width.
                e.Graphics.DrawLine(pen, Width / 2 - 0.4f * Width, Height / 2 + 23,
                    Width / 2 - 0.4f * Width, Height / 2 + 28); //200
                e.Graphics.DrawLine(pen, Width / 2 - 0.3f * Width, Height / 2 + 23, Width / 2 - 0.3f * Width,
                    Height / 2 + 28); //150
                e.Graphics.DrawLine(pen, Width / 2 - 0.2f * Width, Height / 2 + 23, Width / 2 - 0.2f * Width,
                    Height / 2 + 28); //100
                e.Graphics.DrawLine(pen, Width / 2, Height / 2 + 23, Width / 2,
                    Height / 2 + 28); //0
                e.Graphics.DrawLine(pen, Width / 2 + 0.2f * Width, Height / 2 + 23, Width / 2 + 0.2f * Width,
                    Height / 2 + 28); //100
                e.Graphics.DrawLine(pen, Width / 2 + 0.3f * Width, Height / 2 + 23, Width / 2 + 0.3f * Width,
                    Height / 2 + 28); //150
                e.Graphics.DrawLine(pen, Width / 2 + 0.4f * Width, Height / 2 + 23, Width / 2 + 0.4f * Width,
                    Height / 2 + 28); //200
            }

            using (var brush = new SolidBrush(color))
            {
                // Each label starts 7 px left of its tick to centre three digits; the single 0 is
                // shifted by 3 instead.
                e.Graphics.DrawString("200", new Font("Arial", 6), brush,
                    new PointF(Width / 2 - 0.4f * Width - 7,
                        Height / 2 + 30));
                e.Graphics.DrawString("150", new Font("Arial", 6), brush,
                    new PointF(Width / 2 - 0.3f * Width - 7,
                        Height / 2 + 30));
                e.Graphics.DrawString("100", new Font("Arial", 6), brush,
                    new PointF(Width / 2 - 0.2f * Width - 7,
                        Height / 2 + 30));
                e.Graphics.DrawString("0", new Font("Arial", 6), brush,
                    new Point(Width / 2 - 3,
                        Height / 2 + 30));
                e.Graphics.DrawString("100", new Font("Arial", 6), brush,
                    new PointF(Width / 2 + 0.2f * Width - 7,
                        Height / 2 + 30));
                e.Graphics.DrawString("150", new Font("Arial", 6), brush,
                    new PointF(Width / 2 + 0.3f * Width - 7,
                        Height / 2 + 30));
                e.Graphics.DrawString("200", new Font("Arial", 6), brush,
                    new PointF(Width / 2 + 0.4f * Width - 7,
                        Height / 2 + 30));
            }
            ResumeLayout();
        }

        /// <summary>
        /// Stores one sample, updates the peaks with it and repaints, so samples that arrive
        /// between two repaints still count toward a peak.
        /// </summary>
        public void AddValores(float valorOlhos, float valorCabeca, string provaAtual)
        {
            // Both values are stored even for an unknown test name, so the current lines still
            // move.
            this.valorOlhos = valorOlhos;
            this.valorCabeca = valorCabeca;
            this.provaAtual = provaAtual;
            // Peaks only move further out in the tracked direction; a value of the opposite sign
            // or closer to zero leaves them unchanged. Example for Lateral Esquerdo: eye samples
            // 40, 120, 80 leave the eye peak at 120.
            if (string.Equals(provaAtual, "Lateral Esquerdo") || string.Equals(provaAtual, "Anterior Esquerdo") || string.Equals(provaAtual, "Anterior Direito"))
            {
                if (valorOlhos > valorMaxOlhos && valorOlhos > 0)
                {
                    valorMaxOlhos = valorOlhos;
                }
                if (valorCabeca < valorMaxCabeca && valorCabeca < 0)
                {
                    valorMaxCabeca = valorCabeca;
                }
            }
            else if (string.Equals(provaAtual, "Lateral Direito") || string.Equals(provaAtual, "Posterior Esquerdo") || string.Equals(provaAtual, "Posterior Direito"))
            {
                // Mirror of the branch above: the eye peak tracks the most negative value and the
                // head peak the largest positive.
                if (valorOlhos < valorMaxOlhos && valorOlhos < 0)
                {
                    valorMaxOlhos = valorOlhos;
                }
                if (valorCabeca > valorMaxCabeca && valorCabeca > 0)
                {
                    valorMaxCabeca = valorCabeca;
                }
            }
            Invalidate();
        }
    }
}
