/*
 * Runs a one-minute stopwatch. Play starts a Stopwatch and launches an async loop that repaints
 * the display every half second and flashes a red overlay once more than 50 seconds have passed.
 * Past 60 seconds the loop pauses the stopwatch and raises Tempo_Esgotado, which the OK button
 * also raises after pausing. Pause and Reiniciar stop the loop only by clearing isPlaying, which
 * the loop checks before and after each delay. The paint handler draws from the stopwatch and
 * piscaPisca fields that the loop updates.
 */
using TelreVex.Controller;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class FormCronometroCalorica : Form
    {
        #region Classes e Objetos locais

        System.Diagnostics.Stopwatch cronometro = new System.Diagnostics.Stopwatch();
        bool isPlaying = false;
        /// <summary>
        /// Flipped on every loop tick past 50 seconds, so the red overlay alternates about every
        /// 500 ms.
        /// </summary>
        bool piscaPisca = false;
        /// <summary>
        /// Each AtualizaGrafico call takes the next value, and a loop whose number no longer
        /// matches returns, so after a quick Pause and Play only the newest loop repaints and times
        /// out.
        /// </summary>
        int geracao = 0;

        #endregion

        public FormCronometroCalorica()
        {
            InitializeComponent();
            this.Text = "Estimulação Calórica";
        }

        #region Eventos e Delegates

        public delegate void Fim_Tempo(object source, EventArgs e);
        public event FormCronometroCalorica.Fim_Tempo Tempo_Esgotado;
        /// <summary>
        /// Raised after Pause by both the 60-second timeout and the OK button; with no subscribers
        /// nothing happens.
        /// </summary>
        public virtual void OnTempoEsgotado(EventArgs e)
        {
            Tempo_Esgotado?.Invoke(this, e);
        }

        #endregion

        #region Métodos

        private void LoadTheme()
        {
            btPlayPause.BackColor = Color.FromArgb(70, 70, 90);
            btPlayPause.MainColor = ThemeColor.PrimaryColor;
            btPlayPause.text = "Play";

            btFinalizarEstimulacao.BackColor = Color.FromArgb(70, 70, 90);
            btFinalizarEstimulacao.MainColor = ThemeColor.PrimaryColor;
            btFinalizarEstimulacao.text = "OK!";

            btReiniciarCronometro.BackColor = Color.FromArgb(70, 70, 90);
            btReiniciarCronometro.MainColor = ThemeColor.PrimaryColor;
            btReiniciarCronometro.text = "Restart";

        }

        /// <summary>
        /// Builds a closed path from four quarter arcs sized 2*radius; e.g. bounds at (1,1) sized
        /// 189x158 with radius 12 puts 24x24 arcs at x 1 and 166, y 1 and 135.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();
            // A zero radius yields the plain rectangle.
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

        async void AtualizaGrafico()
        {
            // Taking a new number here makes any earlier loop exit at its next check.
            int minhaGeracao = ++geracao;
            while (true)
            {
                if (!isPlaying || minhaGeracao != geracao) { return; }

                // Milliseconds divided by 1000f give seconds; e.g. 50 500 ms is 50.5, which is
                // above 50, so the flag flips on this tick.
                if (((cronometro.ElapsedMilliseconds) / 1000f) > 50f) { piscaPisca = !piscaPisca; }
                pcbCronometro.Invalidate();

                await System.Threading.Tasks.Task.Delay(500);
                // Rechecked after the await because Pause, Reiniciar or a new Play may have run
                // during the delay.
                if (!isPlaying || minhaGeracao != geracao) { return; }
                if (((cronometro.ElapsedMilliseconds) / 1000f) > 60f)
                {
                    // Pausing first clears isPlaying, so the loop returns at its next check and
                    // the event fires only once.
                    this.Pause();
                    OnTempoEsgotado(new EventArgs());
                }
            }
        }

        private void btPlayPause_Click(object sender, EventArgs e)
        {
            // The button label doubles as the state: "Play" means the stopwatch is stopped.
            if (String.Equals(btPlayPause.text, "Play")) { this.Play(); }
            else { this.Pause(); }
        }

        private void btFinalizarEstimulacao_Click(object sender, EventArgs e)
        {
            this.Pause();
            OnTempoEsgotado(new EventArgs());
        }

        private void btReiniciarCronometro_Click(object sender, EventArgs e)
        {
            this.Reiniciar();
        }

        private void pcbCronometro_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Inset one pixel on each side so the antialiased edge stays inside the box.
            Rectangle rect = new Rectangle(new Point(1, 1), new Size(pcbCronometro.Width - 2, pcbCronometro.Height - 2));
            using (SolidBrush b = new SolidBrush(Color.FromArgb(78, 78, 98))) { e.Graphics.FillPath(b, RoundedRect(rect, 12)); }
            if (piscaPisca) { using (SolidBrush b = new SolidBrush(Color.FromArgb(75, Color.Red))) { e.Graphics.FillPath(b, RoundedRect(rect, 12)); } }
   
            // Minutes and two-digit seconds, e.g. 65 seconds shows 1:05.
            string texto = cronometro.Elapsed.ToString(@"m\:ss"); 
            SizeF textSize = e.Graphics.MeasureString(texto, new Font("Arial", 34));

            // Centred by subtracting half the measured text size from half the box size.
            e.Graphics.DrawString(texto, new Font("Arial", 34), Brushes.White,
                new PointF(pcbCronometro.Width / 2 - textSize.Width / 2, pcbCronometro.Height / 2 - textSize.Height / 2));

        }

        /// <summary>
        /// Returns false without starting a second loop when already running.
        /// </summary>
        public bool Play()
        {
            if (!isPlaying)
            {
                isPlaying = true;
                cronometro.Start();
                btPlayPause.text = "Pause";
                btPlayPause.Invalidate();

                // AtualizaGrafico runs on the UI thread and its awaits resume there, so it reads
                // isPlaying and the stopwatch and calls Invalidate and Pause on the UI thread.
                AtualizaGrafico();

                return true;
            }
            else { return false; }
        }

        public bool Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                cronometro.Stop();
                btPlayPause.text = "Play";
                btPlayPause.Invalidate();
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Stops and zeroes the stopwatch; clearing isPlaying ends any running loop at its next
        /// check.
        /// </summary>
        public void Reiniciar()
        {
            isPlaying = false;
            cronometro.Reset();
            btPlayPause.text = "Play";
            btPlayPause.Invalidate();
            pcbCronometro.Invalidate();
        }

        #endregion

        private void FormCronometroCalorica_Load(object sender, EventArgs e)
        {
            LoadTheme();
            cronometro.Reset();
            pcbCronometro.Invalidate();
            Program.FlashWindow.Flash(this, 20);
        }
    }
}
