/*
 * Form hosting the WPF stimulus view for calibration, moving a reference target along a
 * precomputed sinusoid. Load builds the sample table, the caller maps elapsed seconds to a
 * horizontal position with SetTempoPercorrido, and Play starts a thread that pushes the current
 * reference to the view at up to 60 frames per second until Pause. The referencia field is written
 * by the caller and read by that thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using MathNet.Numerics;

namespace TelreVex.View
{
    public partial class TelaCalibracaoEstimulador : Form
    {
        private const float GRAU_CALIB = 20, TEMPO_CALIB = 10;
        private float[] listCalibHorizontalReferencia;

        public bool isPlaying = false;
        float referencia = 0;
        float minFramePeriodMsec;
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        public TelaCalibracaoEstimulador()
        {
            InitializeComponent();
            FormClosing += TelaCalibracaoEstimulador_FormClosing;
            this.Text = "Estímulos";
        }

        private void TelaCalibracaoEstimulador_FormClosing(object sender, FormClosingEventArgs e)
        {
            // As the form closes, the canvas is emptied, the host and the form are disposed and
            // both references are dropped.
            if (telaEstimulosWPF1.drawingCanvas.Children.Count > 0) telaEstimulosWPF1.drawingCanvas.Children.RemoveRange(0, telaEstimulosWPF1.drawingCanvas.Children.Count);
            telaEstimulosWPF1.drawingCanvas = null;
            telaEstimulosWPF1 = null;
            elementHost1.Dispose();
            elementHost1 = null;
            base.Dispose();
        }

        public void SetReferencia(PointF referencia)
        {
            // Only X is kept for the frame loop, which always sends Y as 0; the full point goes to
            // the view once, on the UI thread.
            this.referencia = referencia.X;
            Invoke(new MethodInvoker(() => telaEstimulosWPF1.SetPositionReferencia(referencia)));
        }

        public float SetTempoPercorrido(double tempoPercorrido)
        {
            if (tempoPercorrido < TEMPO_CALIB)
            { 
                int x = 0;
                // Elapsed time is scaled onto the table, e.g. 2.5 s of 10 maps to index 750 of
                // about 3000; from 10 s on, the last stored value is held.
                x = (int)((tempoPercorrido / TEMPO_CALIB) * listCalibHorizontalReferencia.Length);
                referencia = listCalibHorizontalReferencia[x];
            }
            return referencia;
        }

        private void TelaCalibracaoEstimulador_Load(object sender, EventArgs e)
        {
            //Referencia sinusoidal
            double frequency = 300.0;
            // About 300 samples per second of TEMPO_CALIB, roughly 3000, at 0.45 Hz with amplitude
            // 10, so the target swings about 4.5 times between -10 and 10.
            int n = (int)(TEMPO_CALIB / (1.0 / frequency));
            double[] sinusoidData = Generate.Sinusoidal(n, frequency, 0.450, 10, 0, 0).ToArray();
            listCalibHorizontalReferencia = new float[sinusoidData.Length];
            for (int i = 0; i < sinusoidData.Length; i++)
            {
                listCalibHorizontalReferencia[i] = (float)sinusoidData[i];
            }

            telaEstimulosWPF1.SetProva("");
        }

        public void Play()
        {
            isPlaying = true;
            float FPS = 60;
            minFramePeriodMsec = 1000 / FPS;
            stopwatch.Start();

            Thread trd = new Thread(AtualizaInterface);
            trd.Priority = ThreadPriority.Highest;
            trd.Start();
        }
        public void Pause()
        {
            isPlaying = false;
            stopwatch.Reset();
        }

        /// <summary>
        /// Método chamado na thread para atualizar a interface a 60 FPS
        /// </summary>
        async private void AtualizaInterface()
        {
            while (true)
            {
                if (!isPlaying)
                {
                    break;
                }

                //Atualiza imagem
                try
                {
                    // Any exception from Invoke ends the loop.
                    Invoke(new MethodInvoker(() => telaEstimulosWPF1.SetPositionReferencia(new PointF(referencia, 0))));
                }
                catch
                {
                    break;
                }

                // Waits out the rest of a 16.67 ms frame: after 5 ms of work it delays 11 ms,
                // since the cast truncates.
                double msToWait = minFramePeriodMsec - stopwatch.ElapsedMilliseconds;
                if (msToWait > 0)
                    await Task.Delay((int)msToWait);

                stopwatch.Restart();
            }
        }
    }
}
