using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    /// <summary>
    /// On-screen "Ganhos × Velocidades(°/s)" chart of the E-Hit viewer, drawn as in the Hit report:
    /// one dot per canal at (mean velocity, mean gain), clamped to 30…300 °/s and 0…1.2, a circle
    /// whose radius is the standard deviation on the gain scale, a reference line at gain 0.7 and
    /// the asymmetry of each row. The canal being replayed is drawn at full colour, the others
    /// faded.
    /// </summary>
    public sealed class GraficoAnalise : Control
    {
        private static readonly string[] canais = { "Lateral Esquerdo", "Lateral Direito", "Anterior Esquerdo", "Anterior Direito", "Posterior Esquerdo", "Posterior Direito" };
        private static readonly string[] siglas = { "LE", "LD", "AE", "AD", "PE", "PD" };
        private static readonly Color[] cores = { Color.LightGreen, Color.LightBlue, Color.Orange };
        private static readonly string[] linhas = { "Lateral", "Anterior", "Posterior" };
        public Color color = Color.White;
        private string canalAtual = "Lateral Esquerdo";
        /// <summary>
        /// Held by reference and only read: the viewer hands the same gain and asymmetry
        /// dictionaries to its HitCounter, so clamping is done on local copies in OnPaint.
        /// </summary>
        private Dictionary<string, double> velocidades = new Dictionary<string, double>();
        private Dictionary<string, double> ganhos = new Dictionary<string, double>();
        private Dictionary<string, double> desvios = new Dictionary<string, double>();
        private Dictionary<string, double> assimetrias = new Dictionary<string, double>();

        public GraficoAnalise()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            this.Resize += (s, e) => Invalidate();
        }

        /// <summary>
        /// Velocities, gains and deviations are keyed by canal name, asymmetries by row name
        /// ("Lateral", "Anterior", "Posterior").
        /// </summary>
        public void SetValuesVisualizador(Dictionary<string, double> velocidadesMediaResultante, Dictionary<string, double> ganhosMedia, Dictionary<string, double> desviosPadraoMedia, Dictionary<string, double> assimetriasMedia)
        {
            velocidades = velocidadesMediaResultante;
            ganhos = ganhosMedia;
            desvios = desviosPadraoMedia;
            assimetrias = assimetriasMedia;
            Invalidate();
        }

        public void SetStatusRelatorio(string canal)
        {
            canalAtual = canal;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            SuspendLayout();
            try
            {
                // Plot box: 30 px on the left for the gain ticks, 20 px on the right for the labels, 50 px
                // on top for the title and the asymmetry legend, 20 px below for the velocity ticks.
                RectangleF area = new RectangleF(30, 50, Width - 50, Height - 70);
                Font fonte = new Font("Arial", 6);
                using (SolidBrush fundo = new SolidBrush(Color.FromArgb(10, Color.White)))
                    e.Graphics.FillRectangle(fundo, area);
                e.Graphics.DrawString("Ganhos × Velocidades(°/s)", new Font("Arial", 8), Brushes.White, new PointF(area.Left, 8));

                foreach (double ganho in new[] { 1.2, 1.0, 0.8, 0.0 })
                {
                    float y = (float)(area.Top + (1.2 - ganho) / 1.2 * area.Height);
                    e.Graphics.DrawLine(Pens.White, area.Left - 4, y, area.Left, y);
                    e.Graphics.DrawString(ganho.ToString("0.0"), fonte, Brushes.White, new PointF(area.Left - 20, y - 5));
                }
                for (int v = 30; v <= 300; v += 30)
                {
                    float x = area.Left + (v - 30) / 270f * area.Width;
                    e.Graphics.DrawLine(Pens.White, x, area.Bottom, x, area.Bottom + 4);
                    e.Graphics.DrawString(v.ToString(), fonte, Brushes.White, new PointF(x - 6, area.Bottom + 6));
                }
                // Reference line at gain 0.7.
                float y07 = (float)(area.Top + (1.2 - 0.7) / 1.2 * area.Height);
                using (Pen referencia = new Pen(Color.FromArgb(120, color)) { DashPattern = new float[] { 4, 2 } })
                    e.Graphics.DrawLine(referencia, area.Left, y07, area.Right, y07);

                float[] dashValues = { 0.5f, 1 };
                for (int i = 0; i < canais.Length; i++)
                {
                    if (!ganhos.ContainsKey(canais[i]) || !velocidades.ContainsKey(canais[i]))
                        continue;
                    double velocidade = Math.Min(Math.Max(velocidades[canais[i]], 30), 300);
                    double ganho = Math.Min(Math.Max(ganhos[canais[i]], 0), 1.2);
                    float raio = desvios.ContainsKey(canais[i]) ? (float)(desvios[canais[i]] / 1.2 * area.Height) : 0;
                    PointF ponto = new PointF((float)(area.Left + (velocidade - 30) / 270 * area.Width), (float)(area.Top + (1.2 - ganho) / 1.2 * area.Height));
                    bool selecionado = string.Equals(canais[i], canalAtual);
                    int alpha = selecionado ? 255 : 60;

                    using (Pen guia = new Pen(Color.FromArgb(alpha / 2, Color.White)) { DashPattern = dashValues })
                    {
                        e.Graphics.DrawLine(guia, ponto, new PointF(ponto.X, area.Bottom));
                        e.Graphics.DrawLine(guia, ponto, new PointF(area.Left, ponto.Y));
                    }
                    using (Pen circulo = new Pen(Color.FromArgb(alpha, selecionado ? color : Color.White)))
                        e.Graphics.DrawEllipse(circulo, ponto.X - raio, ponto.Y - raio, 2 * raio, 2 * raio);
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, cores[i / 2])))
                    {
                        e.Graphics.FillEllipse(brush, ponto.X - 4, ponto.Y - 4, 8, 8);
                        e.Graphics.DrawString(siglas[i], new Font("Arial", 7), brush, new PointF(ponto.X + 5, ponto.Y - 5));
                    }
                }

                // Legend at the top right: a row's asymmetry is shown only when both of its
                // canals exist, as in the report.
                for (int i = 0; i < linhas.Length; i++)
                {
                    string texto = linhas[i].Substring(0, 3) + ": ";
                    if (ganhos.ContainsKey(canais[2 * i]) && ganhos.ContainsKey(canais[2 * i + 1]) && assimetrias.ContainsKey(linhas[i]))
                        texto += Math.Round(assimetrias[linhas[i]], 0).ToString() + "%";
                    using (SolidBrush brush = new SolidBrush(cores[i]))
                        e.Graphics.FillRectangle(brush, new Rectangle(new Point(Width - 90, 10 + 12 * i), new Size(8, 8)));
                    e.Graphics.DrawString(texto, new Font("Arial", 7), Brushes.White, new Point(Width - 79, 9 + 12 * i));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            ResumeLayout();
        }
    }
}
