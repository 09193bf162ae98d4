/*
 * Form hosting the WPF stimulus view that turns the elapsed time of an eye-movement test into a
 * target position. SetProva selects the test by its exact name and, for pendular tracking,
 * precomputes one sinusoid from every routine in RastreioPendular.rotinas; SetTempoPercorrido then
 * returns the point for a given second and stores it in referencia. Play starts a background
 * thread that sends referencia to the view about 60 times per second until Pause. Unmatched test
 * names leave referencia unchanged.
 */
using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class TelaEstimulos : Form
    {

        float minFramePeriodMsec;
        private string prova = "";
        float tempoProva = 10;
        PointF referencia = new PointF(0, 0);
        List<float> senoidePendularHorizontal = new List<float>();

        public TelaEstimulos()
        {
            InitializeComponent();
            this.Text = "Estímulos";
        }

        private void TelaEstimulos_Load(object sender, EventArgs e)
        {
            telaEstimulosWPF1.SetProva("");
        }

        public void SetProva(string prova, int tempoProva)
        {
            this.prova = prova;
            this.tempoProva = tempoProva;
            if (telaEstimulosWPF1 != null)
                telaEstimulosWPF1.SetProva(prova);

            if (string.Equals(prova, "Rastreio Pendular"))
            {
                senoidePendularHorizontal = new List<float>();
                for (int j = 0; j < RastreioPendular.rotinas.Count; j++)
                {
                    //Referencia sinusoidal
                    double frequency = 300.0;
                    // Each routine adds Duracao times 300 samples peaking at half its Amplitude,
                    // with a phase of j times pi so odd routines start inverted; e.g. Duracao 5
                    // and Amplitude 20 give 1500 samples between -10 and 10.
                    int n = (int)(RastreioPendular.rotinas[j].Duracao / (1.0 / frequency));
                    double freq = RastreioPendular.rotinas[j].Frequencia;
                    double ampl = RastreioPendular.rotinas[j].Amplitude;
                    double offset = ampl / 2;
                    double[] sinusoidData = MathNet.Numerics.Generate.Sinusoidal(n, frequency, freq, offset, 0, j * Math.PI).ToArray();
                    List<float> sinusoidData_cast = new List<float>();
                    for (int i = 0; i < sinusoidData.Length; i++)
                    {
                        sinusoidData_cast.Add((float)sinusoidData[i]);
                    }
                    senoidePendularHorizontal.AddRange(sinusoidData_cast);
                }
            }
            // Every call restarts the target at the origin.
            referencia = new PointF(0, 0);
        }

        public PointF SetTempoPercorrido(float tempoPercorrido)
        {
            ///Provas da Atividade Motora Ocular
            if (string.Equals(prova, "Rastreio Pendular"))
            {
                if (tempoPercorrido < tempoProva)
                {
                    int x = 0;
                    // The whole sample list is spread over tempoProva rather than over the
                    // routines' own durations, e.g. 3000 samples and tempoProva 10 put second 4 at
                    // index 1200.
                    x = (int)((tempoPercorrido / tempoProva) * senoidePendularHorizontal.Count);
                    referencia = new PointF(senoidePendularHorizontal[x], 0);
                }
            }
            else if (string.Equals(prova, "Rastreio Optocinético"))
            {
                int rotinaAtual = RastreioOptocinetico.rotinaAtual;
                int numRotinas = RastreioOptocinetico.rotinas.Count;
                float amplitude = 10;
                // A negative rotinaAtual keeps amplitude 10, and the bound below becomes 0, so
                // nothing is updated.
                if (rotinaAtual >= 0)
                    amplitude = RastreioOptocinetico.rotinas[rotinaAtual].Amplitude;
                // The target moves only before the end of the current routine's equal share of
                // tempoProva, e.g. routine 1 of 4 over 40 s stops at 20 s.
                if (tempoPercorrido < (double)(rotinaAtual + 1) / numRotinas * tempoProva)
                {
                    // One-second sawtooth on X only: the C# remainder keeps the dividend's sign,
                    // so even routines fall within (-A/2, A/2] and odd ones rise within [-A/2,
                    // A/2); e.g. A=10 at 0.3 s gives 2 on even and -2 on odd routines.
                    if ((rotinaAtual % 2) == 0)
                    {
                        referencia.X = (-tempoPercorrido * amplitude) % amplitude + amplitude / 2;
                    }
                    else
                    {
                        referencia.X = (tempoPercorrido * amplitude) % amplitude - amplitude / 2;
                    }
                }

            }
            else if (string.Equals(prova, "Nistagmo Espontâneo"))
            {
                // After the first routine's Duracao the point goes to (1000,1000), the value the
                // caloric tests use throughout.
                if (tempoPercorrido > (NistagmoEspontaneo.rotinas[0].Duracao))
                    referencia = new PointF(1000, 1000);
                else
                    referencia = new PointF(0, 0);
            }
            else if (string.Equals(prova, "Nistagmo Semi-Espontâneo"))
            {
                // Four equal quarters at 20 units, negative X, positive X, negative Y, positive Y;
                // e.g. tempoProva 20 gives (-20,0) until 5 s, (20,0) until 10 s, (0,-20) until 15
                // s, then (0,20).
                if (tempoPercorrido < (tempoProva / 4.0))
                    referencia = new PointF(-20, 0);
                else if (tempoPercorrido < (2 * tempoProva / 4.0))
                    referencia = new PointF(20, 0);
                else if (tempoPercorrido < (3 * tempoProva / 4.0))
                    referencia = new PointF(0, -20);
                else
                    referencia = new PointF(0, 20);
            }
            else if (string.Equals(prova, "Movimentos Sacádicos"))
            {
                // The test is split into 22 units with breaks at 2, 5, 7, 10, 13, 15, 17 and 20;
                // with tempoProva 22 each unit is one second, so (10,0) holds from 2 to 5 s.
                if (tempoPercorrido < (2 * tempoProva / 22.0))
                    referencia = new PointF(0, 0);
                else if (tempoPercorrido < (5 * tempoProva / 22.0))
                    referencia = new PointF(10, 0);
                else if (tempoPercorrido < (7 * tempoProva / 22.0))
                    referencia = new PointF(-5, 0);
                else if (tempoPercorrido < (10 * tempoProva / 22.0))
                    referencia = new PointF(5, 0);
                else if (tempoPercorrido < (13 * tempoProva / 22.0))
                    referencia = new PointF(-10, 0);
                else if (tempoPercorrido < (15 * tempoProva / 22.0))
                    referencia = new PointF(5, 5);
                else if (tempoPercorrido < (17 * tempoProva / 22.0))
                    referencia = new PointF(-5, -5);
                else if (tempoPercorrido < (20 * tempoProva / 22.0))
                    referencia = new PointF(10, -5);
                else
                    referencia = new PointF(0, 0);
            }
            else if (string.Equals(prova, "Calórica") || string.Equals(prova, "Calórica Gelada") || string.Equals(prova, "Prpd"))
            {
                referencia = new PointF(1000, 1000);
            }

            return referencia;
        }

        public void SetReferencia(PointF referencia)
        {
            this.referencia = referencia;
            // Invoke blocks until the view has been updated on the UI thread.
            Invoke(new MethodInvoker(() => telaEstimulosWPF1.SetPositionReferencia(referencia)));
        }

        public PointF GetReferencia()
        {
            return referencia;
        }

        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        bool isPlaying = false;

        public void Play()
        {
            isPlaying = true;
            float FPS = 60;
            minFramePeriodMsec = 1000 / FPS;
            stopwatch.Start();

            Thread trd = new Thread(AtualizaInterface);
            trd.Priority = ThreadPriority.Highest;
            // As a background thread it does not keep the process alive once the forms close.
            trd.IsBackground = true;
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
                    // Exceptions are written to the console and the loop keeps going; only Pause
                    // ends it.
                    Invoke(new MethodInvoker(() => telaEstimulosWPF1.SetPositionReferencia(referencia)));
                    
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }

                // Waits out the rest of a 16.67 ms frame, truncated to whole milliseconds; a frame
                // that overran gets no delay.
                float msToWait = minFramePeriodMsec - stopwatch.ElapsedMilliseconds;
                if (msToWait > 0)
                    await Task.Delay((int)msToWait);

                stopwatch.Restart();
            }
        }

        private void TelaEstimulos_FormClosing(object sender, FormClosingEventArgs e)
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
    }
}
