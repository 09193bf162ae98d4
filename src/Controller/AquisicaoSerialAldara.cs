using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    /// <summary>
    /// Draws itself in OnPaint from fields written by the serial DataReceived handler, which runs
    /// on a worker thread rather than the UI thread. This class never calls Invalidate or Refresh
    /// itself, so new values appear only when the control is repainted by something outside it.
    /// </summary>
    public class AquisicaoSerialAldara : Control
    {
        /// <summary>
        /// Raised once per parsed line with the three channel positions (offset-corrected readings
        /// before calibration, scaled values after) and the recording stopwatch's elapsed
        /// milliseconds at the moment the line was handled. It fires on the serial port's event
        /// thread, so handlers that touch controls must marshal to the UI thread.
        /// </summary>
        public delegate void AquisicaoAldara_DataReceived(object source, EventArgs e, double posicaoCanal1, double posicaoCanal2, double posicaoCanal3, long now);
        public event AquisicaoAldara_DataReceived NewData;

        /// <summary>
        /// Carries the calibration result for plotting: the reference peaks, then for each channel
        /// its sample list, its reference list and its peaks. The lists are the live field
        /// instances, and ResetCalibracao and ClearVetores replace rather than clear them, so a
        /// handler keeps the data it received even after the control resets.
        /// </summary>
        public delegate void AtualizaGraficoAldara(object source, EventArgs e, TelreVex.Model.AldaraClass.Picos picosRef, List<double> posicoesCanal1Bytes, List<double> posicoesRefCanal1Graus, TelreVex.Model.AldaraClass.Picos picosCanal1, List<double> posicoesCanal2Bytes, List<double> posicoesRefCanal2Graus, TelreVex.Model.AldaraClass.Picos picosCanal2, List<double> posicoesCanal3Bytes, List<double> posicoesRefCanal3Graus, TelreVex.Model.AldaraClass.Picos picosCanal3);
        public event AtualizaGraficoAldara AttGraph;

        /// <summary>
        /// Reports whether at least one line with nine or more fields arrived since ConnectSerial;
        /// raised only from TestePing.
        /// </summary>
        public delegate void TestFenledor(object source, EventArgs e, bool isFenledor);
        public event TestFenledor IsFenledor;

        /// <summary>
        /// Raised by the VerificaSerial watcher when it finds the port closed without CloseSerial
        /// having been called.
        /// </summary>
        public delegate void USB_Down(object source, EventArgs e);
        public event USB_Down USB_Drop;

        /// <summary>
        /// Replaced by each ConnectSerial call; VerificaSerial compares the port it captured
        /// against this field to know when it has been superseded.
        /// </summary>
        private SerialPort serialCOM;
        /// <summary>
        /// Port name from the latest ConnectSerial call; static, so it is shared by every instance.
        /// </summary>
        public static string indexPort = "";
        /// <summary>
        /// Fill colour of both irises and tint of the reference marker when not recording.
        /// </summary>
        public Color mainColor = Color.White;
        /// <summary>
        /// Selects between the raw and the scaled path in SerialCOM_DataReceived and OnPaint.
        /// Within this class only ResetCalibracao writes it, always to false; CloseSerial keeps the
        /// collected samples when it is true.
        /// </summary>
        public static bool calibracaoFinalizada = false;
        /// <summary>
        /// Per-channel multipliers applied to offset-corrected readings once calibration is
        /// finished. CalculaCalibracao sets each to the average of reference swing divided by
        /// reading swing, SetValoresPadraoCalibracao sets 0.025 and ResetCalibracao sets 0; for
        /// example a reading of 400 with 0.025 gives 10.
        /// </summary>
        private static double bytesPorGrauCanal1 = 0, bytesPorGrauCanal2 = 0, bytesPorGrauCanal3 = 0;
        /// <summary>
        /// Zero offsets subtracted from each parsed reading; loaded from ConfiguracoesSensores in
        /// ConnectSerial and remeasured by CalibracaoEletrodos, which zeroes them while it samples.
        /// </summary>
        private static int calibEletrodo1 = 0, calibEletrodo2 = 0, calibEletrodo3 = 0;
        /// <summary>
        /// Latest offset-corrected reading per channel, drawn by OnPaint before calibration and
        /// averaged by CalibracaoEletrodos while the offsets are zero.
        /// </summary>
        private int valueEletrodo1 = 0;
        private int valueEletrodo2 = 0;
        private int valueEletrodo3 = 0;
        /// <summary>
        /// Set by Play and cleared by Pause, Reset, ResetCalibracao and CloseSerial. While
        /// calibration is unfinished it decides whether lines are stored as calibration samples,
        /// and OnPaint draws a red border and a red marker while it is true.
        /// </summary>
        public bool isRecording = false;
        /// <summary>
        /// Eye positions computed from the scaled channels; OnPaint clamps them in place to ±18
        /// before drawing, and the next line overwrites them.
        /// </summary>
        public PointF posicaoOlhoEsquerdo = new PointF(0, 0);
        public PointF posicaoOlhoDireito = new PointF(0, 0);
        public PointF velocidadeOlhos = new PointF(0, 0);
        /// <summary>
        /// Target position set through SetReferencia; its X is stored with every calibration sample
        /// and both coordinates place the marker in OnPaint.
        /// </summary>
        public PointF referencia = new PointF(0, 0);
        /// <summary>
        /// Stopwatch milliseconds captured at the start of each DataReceived call and passed with
        /// NewData.
        /// </summary>
        private long now = 0;
        /// <summary>
        /// Source of now; Play, Pause and Reset start, stop and zero it, so timestamps count only
        /// the time spent playing.
        /// </summary>
        private Stopwatch cronometroGravacao = new Stopwatch();
        /// <summary>
        /// Six parallel lists, with one entry appended to each per stored line, so the same index
        /// in every list refers to the same line; CalculaCalibracao uses peak positions as indexes
        /// into them.
        /// </summary>
        private List<double> listCalibCanal1 = new List<double>();
        private List<double> listCalibCanal2 = new List<double>();
        private List<double> listCalibCanal3 = new List<double>();
        private List<double> listCalibRefCanal1 = new List<double>();
        private List<double> listCalibRefCanal2 = new List<double>();
        private List<double> listCalibRefCanal3 = new List<double>();
        private double posicaoCanal1 = 0;
        private double posicaoCanal2 = 0;
        private double posicaoCanal3 = 0;
        /// <summary>
        /// True while CalibracaoEletrodos runs; OnPaint then shows only a status message and an
        /// orange dot.
        /// </summary>
        private bool calibAcelerometroOn = false;
        /// <summary>
        /// Set once the port opens and cleared by CloseSerial or the watcher; OnPaint shows the
        /// waiting message while it is false.
        /// </summary>
        public bool isOpen = false;
        public bool IsPlaying = false;
        /// <summary>
        /// Starting sizes only; OnPaint recomputes all three from Height on every paint.
        /// </summary>
        private int tamanhoEllipseGlobo = 23;
        private int tamanhoEllipseIris = 14;
        private int tamanhoEllipsePupila = 6;
        /// <summary>
        /// Set by CloseSerial before closing so the watcher leaves its loop without raising
        /// USB_Drop; the watcher clears it when it exits, and ConnectSerial clears it too.
        /// </summary>
        private bool flagClosingSerial = false;
        /// <summary>
        /// Calibration outcome message from CalculaCalibracao, drawn by OnPaint near the top while
        /// calibration is unfinished and nothing is recording.
        /// </summary>
        public string resultadoCalibracaoText = "";
        /// <summary>
        /// Becomes true after the first line with at least nine fields is processed; TestePing
        /// closes the port when it is still false.
        /// </summary>
        public bool isFenledor = false;
        /// <summary>
        /// Set by the read-timeout path after it has already run TestePing, so the pending
        /// TestaSerial call skips a second report.
        /// </summary>
        private bool cancela = false;
        /// <summary>
        /// Only when this is true does a read timeout count as a failed connection test.
        /// </summary>
        public bool isCalibracao = false;
        /// <summary>
        /// Peak positions found by CalculaCalibracao for each channel and for the reference, kept
        /// for the AttGraph event.
        /// </summary>
        private TelreVex.Model.AldaraClass.Picos picosCanal1 = new TelreVex.Model.AldaraClass.Picos();
        private TelreVex.Model.AldaraClass.Picos picosCanal2 = new TelreVex.Model.AldaraClass.Picos();
        private TelreVex.Model.AldaraClass.Picos picosCanal3 = new TelreVex.Model.AldaraClass.Picos();
        private TelreVex.Model.AldaraClass.Picos picosRef = new TelreVex.Model.AldaraClass.Picos();

        public AquisicaoSerialAldara()
        {
            // Double buffering avoids flicker, since OnPaint fills the whole control before
            // drawing on top of it.
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Antialiasing smooths the rounded background and the ellipses.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            SuspendLayout();
            // Inset by one pixel on every side so the rounded outline stays inside the client
            // area.
            Rectangle r = new Rectangle(new Point(1, 1), new Size(Width - 2, Height - 2));
            using (SolidBrush b = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(b, RoundedRect(r, 12));
            }

            // Without an open port only the waiting message in the else branch is drawn.
            if (isOpen)
            {
                // Any drawing exception is logged to the console and the rest of this paint is
                // skipped, so it never propagates out of OnPaint.
                try
                {
                    // The eyes sit Height/5 left and right of the centre. For Height 300 the
                    // offset is 60, and the globe, iris and pupil sizes set below are 42, 21 and
                    // 10 pixels because of integer division.
                    int offsetOlhoEsquerdoDireito = Height / 5;
                    // The first three divisors scale readings before calibration, with the globe
                    // moving least and the pupil most. For Height 300 and a reading of 1000,
                    // globe, iris and pupil shift by about 12.2, 20 and 23.5 pixels.
                    float proporcaoEscalaGlobo = Height / 24576f;
                    float proporcaoEscalaGirate = Height / 15000f;
                    float proporcaoEscalaPupila = Height / 12750f;
                    float proporcaoEscalaGirateGlobalBytes = Height / 12000f;
                    // These three scales apply to calibrated positions. For Height 300 and a
                    // clamped value of 18, globe, iris and pupil shift by about 5.7, 18 and 21.6
                    // pixels.
                    float proporcaoEscalaGlobalGraus = Height / 950f;
                    float proporcaoEscalaExibicao = Height / 300f;
                    float proporcaoEscalaExibicaoEntreOlhos = Height / 250f;
                    // Calibrated positions are clamped to this range before drawing so the eyes
                    // stay within the control.
                    float limiteDesenhoPosOlho = 18f;
                    // Reference marker scale: for Height 300 a reference X of 10 places the marker
                    // 75 pixels right of centre.
                    float proporcaoEscalaReferencia = Height / 40f;
                    tamanhoEllipseGlobo = Height / 7;
                    tamanhoEllipseIris = Height / 14;
                    tamanhoEllipsePupila = Height / 28;

                    PointF posAdjustEsquerdoOlho = new PointF(0, 0);
                    PointF posAdjustDireitoOlho = new PointF(0, 0);
                    PointF posAdjustReferencia = new PointF(0, 0);
                    // While offsets are being measured, the eyes and marker are replaced by a
                    // status message and an orange dot near the bottom-right corner.
                    if (calibAcelerometroOn == true)
                    {
                        e.Graphics.FillEllipse(Brushes.Orange, new Rectangle(new Point(Width - 50, Height - 50), new Size(20, 20)));
                        string textCalAcele = "Configurando sensores...";
                        Font fontCalAcele = new Font("Arial", 14);
                        SizeF tamanhoTextCalAcele = e.Graphics.MeasureString(textCalAcele, fontCalAcele);
                        e.Graphics.DrawString(textCalAcele, fontCalAcele, Brushes.White, new PointF((Width / 2) - (tamanhoTextCalAcele.Width / 2), (Height / 2) - (tamanhoTextCalAcele.Height / 2)));
                    }
                    else
                    {
                        // Before calibration the eyes follow the offset-corrected readings:
                        // channel 1 moves them horizontally and the sum of channels 2 and 3
                        // vertically, subtracted from the centre because screen Y grows downward.
                        // Both eyes use the same values.
                        if (calibracaoFinalizada == false)
                        {
                            // The last calibration message is shown only when one exists and
                            // nothing is being recorded, centred horizontally at one sixth of the
                            // height.
                            if (!string.Equals(resultadoCalibracaoText, "") && isRecording == false)
                            {
                                SizeF tamanhoTextCal = e.Graphics.MeasureString(resultadoCalibracaoText, new Font("Arial", 10));
                                e.Graphics.DrawString(resultadoCalibracaoText, new Font("Arial", 10), Brushes.White, new Point((Width / 2) - ((int)tamanhoTextCal.Width) / 2, (Height / 6) - ((int)tamanhoTextCal.Height) / 2));
                            }

                            // Left eye: globe, iris, iris outline and pupil are drawn in that
                            // order so each layer covers the previous one; subtracting half the
                            // size centres each ellipse on its computed point.
                            e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGlobo) - offsetOlhoEsquerdoDireito - (tamanhoEllipseGlobo / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGlobo) - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (SolidBrush brushIris = new SolidBrush(this.mainColor))
                            {
                                e.Graphics.FillEllipse(brushIris, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGirate) - offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGirate) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            // Black at alpha 100 gives a soft outline around the iris.
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGirate) - offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGirate) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaPupila) - offsetOlhoEsquerdoDireito - (tamanhoEllipsePupila / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaPupila) - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                            // Right eye: same layers and scales, shifted right by the offset
                            // instead of left.
                            e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGlobo) + offsetOlhoEsquerdoDireito - (tamanhoEllipseGlobo / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGlobo) - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (SolidBrush brushIris = new SolidBrush(this.mainColor))
                            {
                                e.Graphics.FillEllipse(brushIris, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGirate) + offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGirate) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaGirate) + offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaGirate) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2f + (valueEletrodo1 * proporcaoEscalaPupila) + offsetOlhoEsquerdoDireito - (tamanhoEllipsePupila / 2), Height / 2f - ((valueEletrodo2 + valueEletrodo3) * proporcaoEscalaPupila) - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                        }
                        else
                        {
                            // Clamping writes back into the public fields, so the stored positions
                            // stay within ±18 until the next line overwrites them. For example 25
                            // becomes 18 and −30 becomes −18.
                            if (posicaoOlhoEsquerdo.X > limiteDesenhoPosOlho)
                            {
                                posicaoOlhoEsquerdo.X = limiteDesenhoPosOlho;
                            }
                            else if (posicaoOlhoEsquerdo.X < -limiteDesenhoPosOlho)
                            {
                                posicaoOlhoEsquerdo.X = -limiteDesenhoPosOlho;
                            }

                            if (posicaoOlhoEsquerdo.Y > limiteDesenhoPosOlho)
                            {
                                posicaoOlhoEsquerdo.Y = limiteDesenhoPosOlho;
                            }
                            else if (posicaoOlhoEsquerdo.Y < -limiteDesenhoPosOlho)
                            {
                                posicaoOlhoEsquerdo.Y = -limiteDesenhoPosOlho;
                            }

                            if (posicaoOlhoDireito.X > limiteDesenhoPosOlho)
                            {
                                posicaoOlhoDireito.X = limiteDesenhoPosOlho;
                            }
                            else if (posicaoOlhoDireito.X < -limiteDesenhoPosOlho)
                            {
                                posicaoOlhoDireito.X = -limiteDesenhoPosOlho;
                            }

                            if (posicaoOlhoDireito.Y > limiteDesenhoPosOlho)
                            {
                                posicaoOlhoDireito.Y = limiteDesenhoPosOlho;
                            }
                            else if (posicaoOlhoDireito.Y < -limiteDesenhoPosOlho)
                            {
                                posicaoOlhoDireito.Y = -limiteDesenhoPosOlho;
                            }

                            // Calibrated branch: each eye uses its own position with the
                            // calibrated scales, and Y is subtracted from the centre so larger
                            // values draw higher.
                            e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2f + (posicaoOlhoEsquerdo.X * proporcaoEscalaGlobalGraus) - offsetOlhoEsquerdoDireito - (tamanhoEllipseGlobo / 2), Height / 2f - (posicaoOlhoEsquerdo.Y * proporcaoEscalaGlobalGraus) - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (SolidBrush brushIris = new SolidBrush(this.mainColor))
                            {
                                e.Graphics.FillEllipse(brushIris, new RectangleF(new PointF(Width / 2f + (posicaoOlhoEsquerdo.X * proporcaoEscalaExibicao) - offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - (posicaoOlhoEsquerdo.Y * proporcaoEscalaExibicao) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoOlhoEsquerdo.X * proporcaoEscalaExibicao) - offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - (posicaoOlhoEsquerdo.Y * proporcaoEscalaExibicao) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2f + (posicaoOlhoEsquerdo.X * proporcaoEscalaExibicaoEntreOlhos) - offsetOlhoEsquerdoDireito - (tamanhoEllipsePupila / 2), Height / 2f - (posicaoOlhoEsquerdo.Y * proporcaoEscalaExibicaoEntreOlhos) - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                            // Right eye, drawn from posicaoOlhoDireito with the same scales and
                            // shifted right by the offset.
                            e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2f + (posicaoOlhoDireito.X * proporcaoEscalaGlobalGraus) + offsetOlhoEsquerdoDireito - (tamanhoEllipseGlobo / 2), Height / 2f - (posicaoOlhoDireito.Y * proporcaoEscalaGlobalGraus) - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (SolidBrush brushIris = new SolidBrush(this.mainColor))
                            {
                                e.Graphics.FillEllipse(brushIris, new RectangleF(new PointF(Width / 2f + (posicaoOlhoDireito.X * proporcaoEscalaExibicao) + offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - (posicaoOlhoDireito.Y * proporcaoEscalaExibicao) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoOlhoDireito.X * proporcaoEscalaExibicao) + offsetOlhoEsquerdoDireito - (tamanhoEllipseIris / 2), Height / 2f - (posicaoOlhoDireito.Y * proporcaoEscalaExibicao) - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2f + (posicaoOlhoDireito.X * proporcaoEscalaExibicaoEntreOlhos) + offsetOlhoEsquerdoDireito - (tamanhoEllipsePupila / 2), Height / 2f - (posicaoOlhoDireito.Y * proporcaoEscalaExibicaoEntreOlhos) - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                        }

                        // The marker is centred on the reference point with Y inverted; it is
                        // drawn after the eyes in both branches.
                        posAdjustReferencia.X = Width / 2f + (referencia.X * proporcaoEscalaReferencia);
                        posAdjustReferencia.Y = Height / 2f - (referencia.Y * proporcaoEscalaReferencia);
                        // While recording, a 2-pixel red border goes around the whole control and
                        // the marker is filled translucent red; otherwise the marker takes
                        // mainColor.
                        if (isRecording == true)
                        {
                            // This rectangle starts at the origin, unlike the background's, so the
                            // red border sits on the outermost pixels.
                            r = new Rectangle(new Point(0, 0), new Size(Width - 1, Height - 1));
                            using (Pen borda = new Pen(Color.Red, 2))
                            {
                                e.Graphics.DrawPath(borda, RoundedRect(r, 12));
                            }
                            using (SolidBrush marcador = new SolidBrush(Color.FromArgb(100, Color.Red)))
                            {
                                // The marker is a 14 by 40 rectangle centred on the reference
                                // point, hence the −7 and −20 offsets.
                                e.Graphics.FillRectangle(marcador, new Rectangle(new Point((int)posAdjustReferencia.X - 7, (int)posAdjustReferencia.Y - 20), new Size(14, 40)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                            {
                                e.Graphics.DrawRectangle(pen, new Rectangle(new Point((int)posAdjustReferencia.X - 7, (int)posAdjustReferencia.Y - 20), new Size(14, 40)));
                            }
                        }
                        else
                        {
                            // Outside recording the marker uses mainColor at alpha 100 with the
                            // same white outline.
                            using (SolidBrush marcador = new SolidBrush(Color.FromArgb(100, this.mainColor)))
                            {
                                e.Graphics.FillRectangle(marcador, new Rectangle(new Point((int)posAdjustReferencia.X - 7, (int)posAdjustReferencia.Y - 20), new Size(14, 40)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                            {
                                e.Graphics.DrawRectangle(pen, new Rectangle(new Point((int)posAdjustReferencia.X - 7, (int)posAdjustReferencia.Y - 20), new Size(14, 40)));
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                }
            }
            else
            {
                // Shown whenever isOpen is false, including after CloseSerial or a detected port
                // drop.
                string infoText = "Aguardando conexão do Fenledor...";
                Font fontText = new Font("Arial", 14);
                SizeF sizeText = e.Graphics.MeasureString(infoText, fontText);
                e.Graphics.DrawString(infoText, fontText, Brushes.White, new PointF((Width / 2) - (sizeText.Width / 2), (Height / 2) - (sizeText.Height / 2)));
            }
            // Pairs with the SuspendLayout call at the start of the method.
            ResumeLayout();
        }

        /// <summary>
        /// Returns the control to the uncalibrated state: stops collection, zeroes the shared scale
        /// factors and replaces the sample lists and peaks with new empty instances. New instances
        /// are used instead of Clear so lists already handed to AttGraph handlers keep their
        /// contents; the failure paths in CalculaCalibracao raise AttGraph just before calling
        /// this.
        /// </summary>
        public void ResetCalibracao()
        {
            calibracaoFinalizada = false;
            isRecording = false;
            // These factors are static, so the reset affects every instance of the control.
            bytesPorGrauCanal1 = 0;
            bytesPorGrauCanal2 = 0;
            bytesPorGrauCanal3 = 0;
            this.listCalibCanal1 = new List<double>();
            this.listCalibCanal2 = new List<double>();
            this.listCalibCanal3 = new List<double>();
            this.listCalibRefCanal1 = new List<double>();
            this.listCalibRefCanal2 = new List<double>();
            this.listCalibRefCanal3 = new List<double>();
            this.picosCanal1 = new TelreVex.Model.AldaraClass.Picos();
            this.picosCanal2 = new TelreVex.Model.AldaraClass.Picos();
            this.picosCanal3 = new TelreVex.Model.AldaraClass.Picos();
            this.picosRef = new TelreVex.Model.AldaraClass.Picos();
        }

        /// <summary>
        /// Stores the target position; the next stored calibration sample and the next paint use
        /// it, and no repaint is requested here.
        /// </summary>
        public void SetReferencia(PointF referencia)
        {
            this.referencia = referencia;
        }

        /// <summary>
        /// Builds a closed path of four quarter arcs of diameter 2×radius joined by straight edges,
        /// starting at the top-left corner and going clockwise; the caller owns the returned path.
        /// For bounds (1,1,298,98) and radius 12 the arcs sit in 24×24 squares at (1,1), (275,1),
        /// (275,75) and (1,75).
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // A zero radius would give zero-sized arcs, so a plain rectangle is returned instead.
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

            // Closing the figure adds the left edge back to the first arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Opens the named port, hooks the line handler, loads the offsets, sends a command and
        /// starts the watcher. Returns false after logging when any step throws, for example when
        /// the port is missing or already in use.
        /// </summary>
        public bool ConnectSerial(string porta)
        {
            try
            {
                // Clears the state left by any earlier connection so the new one starts untested.
                cancela = false;
                isFenledor = false;
                flagClosingSerial = false;
                indexPort = porta;
                serialCOM = new SerialPort();
                serialCOM.PortName = indexPort;
                serialCOM.BaudRate = 115200;
                // ReadLine in the handler throws TimeoutException after 600 ms without a full
                // line; the handler treats that as a failed test only while isCalibracao is set.
                serialCOM.ReadTimeout = 600;
                serialCOM.Open();
                // Stale bytes are discarded before the handler is attached so the first parsed
                // line is fresh.
                serialCOM.DiscardInBuffer();
                serialCOM.DiscardOutBuffer();
                serialCOM.DataReceived += new SerialDataReceivedEventHandler(SerialCOM_DataReceived);
                isOpen = true;

                // The stored offsets are truncated to int before use.
                ConfiguracoesSensores configuracoes = new ConfiguracoesSensores();
                calibEletrodo1 = (int)configuracoes.GetOffSetEletrodo1();
                calibEletrodo2 = (int)configuracoes.GetOffSetEletrodo2();
                calibEletrodo3 = (int)configuracoes.GetOffSetEletrodo3();

                // SendCommandToSerial discards both buffers before writing and then blocks for 50
                // ms.
                SendCommandToSerial("ssr3D");
                Console.WriteLine("Conectado!");
                // The watcher gets its own thread, but as an async void method it runs there only
                // until its first await; later iterations resume on thread-pool threads.
                Thread conexao = new Thread(VerificaSerial);
                conexao.Start();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Erro ao conectar porta serial.\r\n" + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Raises IsFenledor with the result of the connection test.
        /// </summary>
        public virtual void OnIsFenledor(EventArgs e, bool accepted)
        {
            IsFenledor?.Invoke(this, e, accepted);
        }

        /// <summary>
        /// Listeners are notified before the flags are reset, so handlers still see the old
        /// isFenledor.
        /// </summary>
        public virtual void OnUSB_Drop(EventArgs e)
        {
            USB_Drop?.Invoke(this, e);
            cancela = false;
            isFenledor = false;
        }

        /// <summary>
        /// Polls once a second until it is superseded, stopped by CloseSerial or finds the port
        /// closed; only the last case raises USB_Drop, after isOpen is cleared.
        /// </summary>
        private async void VerificaSerial()
        {
            // Captured once so a later ConnectSerial, which replaces serialCOM, can be detected.
            SerialPort portaVigiada = serialCOM;
            while (true)
            {
                // A later ConnectSerial opened another port, which has its own watcher.
                if (portaVigiada != serialCOM)
                    break;
                // CloseSerial sets this flag before it closes the port, so an intended close ends
                // the loop here instead of being reported as a drop; the flag is consumed on the
                // way out.
                if (flagClosingSerial == true)
                {
                    flagClosingSerial = false;

                    break;
                }
                // A port that closed without CloseSerial, for example because the device went
                // away, lands here.
                if (serialCOM.IsOpen == false)
                {
                    isOpen = false;
                    OnUSB_Drop(new EventArgs());
                    break;
                }

                await Task.Delay(1000);
            }
        }

        /// <summary>
        /// Discards both buffers, writes the command followed by the port's NewLine and then blocks
        /// the calling thread for 50 ms. If the port is closed the command is dropped with a
        /// console message; if no port was ever connected, the exception from the null field is
        /// caught and logged.
        /// </summary>
        public void SendCommandToSerial(string command)
        {
            try
            {
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                    serialCOM.WriteLine(command);

                    Thread.Sleep(50);
                }
                else
                {
                    Console.WriteLine("Porta serial inválida.");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Raises NewData with the fields just updated, on the serial port's event thread.
        /// </summary>
        public virtual void OnAquisicao_DataReceived(EventArgs e)
        {
            NewData?.Invoke(this, e, posicaoCanal1, posicaoCanal2, posicaoCanal3, now);
        }

        /// <summary>
        /// Gives the device 500 ms after connecting to send a complete line, then runs TestePing
        /// unless the timeout path already did. As async void it returns to the caller at the await
        /// and its exceptions cannot be observed by the caller.
        /// </summary>
        public async void TestaSerial()
        {
            await Task.Delay(500);

            if (!cancela)
            {
                TestePing();
            }
        }

        /// <summary>
        /// Closes the port if no valid line arrived, then always reports the result through
        /// IsFenledor.
        /// </summary>
        private void TestePing()
        {
            // Reached from TestaSerial and from the read-timeout path while isCalibracao is set;
            // on the latter isFenledor was just forced false, so the port is always closed there.
            if (isFenledor == false)
            {
                CloseSerial();
            }
            OnIsFenledor(new EventArgs(), isFenledor);
        }

        /// <summary>
        /// Starts the recording stopwatch and sets isRecording, so uncalibrated lines are stored as
        /// calibration samples from now on.
        /// </summary>
        public void Play()
        {
            if (cronometroGravacao != null)
            {
                isRecording = true;
                cronometroGravacao.Start();
            }
        }

        /// <summary>
        /// Stops the stopwatch without zeroing it, so a later Play continues the same time base.
        /// </summary>
        public void Pause()
        {
            if (cronometroGravacao != null)
            {
                isRecording = false;
                cronometroGravacao.Stop();
            }
        }

        /// <summary>
        /// Stops collection and zeroes the stopwatch; Stopwatch.Reset also stops it.
        /// </summary>
        public void Reset()
        {
            if (cronometroGravacao != null)
            {
                isRecording = false;
                cronometroGravacao.Reset();
            }
        }

        /// <summary>
        /// Handles one line per event: parse, subtract offsets, scale or store, publish, then drop
        /// anything left in the buffers. The timestamp is taken before ReadLine, which may block up
        /// to the 600 ms read timeout.
        /// </summary>
        private void SerialCOM_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                now = cronometroGravacao.ElapsedMilliseconds;
                SerialPort serial = (SerialPort)sender;
                if (serial.IsOpen)
                {
                    // ReadLine returns the text up to the port's NewLine and throws
                    // TimeoutException if none arrives in time.
                    string stringData = serial.ReadLine();
                    string[] vetorStringComValor = new string[9];
                    // Empty fields are dropped by the split, so consecutive commas do not shift
                    // later fields.
                    vetorStringComValor = stringData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Lines with fewer than nine fields are ignored entirely and do not mark the
                    // device as valid; of the rest, only the first three fields are read.
                    if (vetorStringComValor.Length > 8)
                    {
                        for (int i = 0; i < vetorStringComValor.Length; i++)
                        {
                            // Fields longer than three characters keep only the text after the
                            // first colon; without a colon IndexOf returns −1 and the whole field
                            // is kept. For example "X:1234" becomes "1234", while "12" is left as
                            // it is.
                            if (vetorStringComValor[i].Length > 3)
                                vetorStringComValor[i] = vetorStringComValor[i].Substring(vetorStringComValor[i].IndexOf(':') + 1);
                        }

                        bool valorValial;
                        int convert = 0;
                        // A field that does not parse as an integer leaves that channel's previous
                        // value in place.
                        valorValial = Int32.TryParse(vetorStringComValor[0], out convert);
                        if (valorValial == true)
                            valueEletrodo1 = convert;

                        valorValial = Int32.TryParse(vetorStringComValor[1], out convert);
                        if (valorValial == true)
                            valueEletrodo2 = convert;

                        valorValial = Int32.TryParse(vetorStringComValor[2], out convert);
                        if (valorValial == true)
                            valueEletrodo3 = convert;

                        // Subtracting the offsets makes a reading equal to the average measured by
                        // CalibracaoEletrodos come out as 0.
                        valueEletrodo1 = valueEletrodo1 - calibEletrodo1;
                        valueEletrodo2 = valueEletrodo2 - calibEletrodo2;
                        valueEletrodo3 = valueEletrodo3 - calibEletrodo3;

                        // After calibration each corrected reading is multiplied by its channel
                        // factor; for example 400 × 0.025 gives 10.
                        if (calibracaoFinalizada == true)
                        {
                            posicaoCanal1 = (valueEletrodo1) * bytesPorGrauCanal1;
                            posicaoCanal2 = (valueEletrodo2) * bytesPorGrauCanal2;
                            posicaoCanal3 = (valueEletrodo3) * bytesPorGrauCanal3;

                            // Eye positions derive from the scaled channels. With channel values
                            // 10, 4 and −2, both eyes get X 5, the left eye gets Y 4 − 5 = −1 and
                            // the right eye Y −2 + 5 = 3.
                            posicaoOlhoEsquerdo.X = (float)(posicaoCanal1 - (posicaoCanal1 * 0.5));
                            posicaoOlhoEsquerdo.Y = (float)(posicaoCanal2 - (posicaoCanal1 * 0.5));
                            posicaoOlhoDireito.X = (float)(posicaoCanal1 - (posicaoCanal1 * 0.5));
                            posicaoOlhoDireito.Y = (float)(posicaoCanal3 + (posicaoCanal1 * 0.5));
                        }
                        else
                        {
                            // While recording an uncalibrated session, one entry is appended to
                            // each of the six lists. Channel 3 is stored negated, and channels 2
                            // and 3 pair with half the reference X while channel 1 pairs with the
                            // full X; the reference Y is not stored.
                            if (isRecording == true)
                            {
                                listCalibCanal1.Add(valueEletrodo1);
                                listCalibRefCanal1.Add(referencia.X);
                                listCalibCanal2.Add(valueEletrodo2);
                                listCalibRefCanal2.Add((referencia.X) / 2);
                                listCalibCanal3.Add(-valueEletrodo3);
                                listCalibRefCanal3.Add((referencia.X) / 2);
                            }
                            // Before calibration the published positions are the corrected
                            // readings themselves.
                            posicaoCanal1 = valueEletrodo1;
                            posicaoCanal2 = valueEletrodo2;
                            posicaoCanal3 = valueEletrodo3;
                        }

                        OnAquisicao_DataReceived(new EventArgs());
                        // Any processed line marks the connection as valid for TestePing.
                        if (isFenledor == false)
                            isFenledor = true;
                    }
                }

                // Whatever is queued behind the line just read is discarded, so each event handles
                // the newest data and buffered lines are skipped.
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                }
            }
            catch (TimeoutException exc)
            {
                Console.WriteLine(exc.ToString());
                // A read timeout during calibration counts as a failed test: the flag is forced
                // false, cancela stops TestaSerial from reporting again, and TestePing closes the
                // port and raises IsFenledor with false.
                if (isCalibracao == true)
                {
                    isFenledor = false;
                    cancela = true;
                    TestePing();
                }
            }
            catch (Exception exc)
            {
                // Other errors are logged and the buffers cleared when the port is still open.
                Console.WriteLine(exc.ToString());
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                }
            }
        }

        /// <summary>
        /// Raises AttGraph with the current peaks and the live sample lists.
        /// </summary>
        public virtual void OnAttGraph_DataReceived(EventArgs e)
        {
            AttGraph?.Invoke(this, e, picosRef, this.listCalibCanal1, this.listCalibRefCanal1, picosCanal1, this.listCalibCanal2, this.listCalibRefCanal2, picosCanal2, this.listCalibCanal3, this.listCalibRefCanal3, picosCanal3);
        }

        /// <summary>
        /// Keeps every intervalo-th sample starting at index 0; for ten samples and intervalo 3 it
        /// returns indexes 0, 3, 6 and 9. An interval below 1 gives an empty list, which makes
        /// EncontraPicosSenoide return no peaks.
        /// </summary>
        private List<double> GeraSinalDiscreto(List<double> canal, int intervalo)
        {
            List<double> resultado = new List<double>();
            if (intervalo < 1)
                return resultado;
            for (int i = 0; i < canal.Count; i += intervalo)
                resultado.Add(canal[i]);
            return resultado;
        }

        /// <summary>
        /// Finds local maxima and minima of a slow sine-like signal: it scans the decimated signal
        /// for three-point windows whose middle is the highest or lowest value, then locates the
        /// exact extreme among the raw samples around that point. Returns positions as indexes into
        /// canal, with duplicates removed; any exception is logged and an empty result returned.
        /// </summary>
        public TelreVex.Model.AldaraClass.Picos EncontraPicosSenoide(List<double> canal, int intervalo)
        {
            try
            {
                List<int> picosMin = new List<int>();
                List<int> picosMax = new List<int>();
                List<double> sinalDiscreto = new List<double>();

                sinalDiscreto = GeraSinalDiscreto(canal, intervalo);
                // The loop skips the first two and last two decimated points, so extrema at the
                // very ends are never reported.
                for (int i = 2; i < sinalDiscreto.Count - 2; i++)
                {
                    List<double> parcialSinal = new List<double>();
                    parcialSinal.Add(sinalDiscreto[i - 1]);
                    parcialSinal.Add(sinalDiscreto[i]);
                    parcialSinal.Add(sinalDiscreto[i + 1]);

                    double maxPS = parcialSinal.Max();
                    double minPS = parcialSinal.Min();
                    double fPS = parcialSinal[1];
                    // x1PS is the window sum and Db is 3, the window size.
                    double x1PS = parcialSinal[0] + parcialSinal[1] + parcialSinal[2];
                    double Db = parcialSinal.Count;
                    double val1PS = (maxPS - minPS) / (x1PS - minPS * Db);
                    double val2PS = (maxPS - minPS) / (maxPS * Db - x1PS);
                    // val3PS equals val1PS exactly when the middle value equals the window
                    // maximum, and val4PS equals val2PS when it equals the window minimum. A flat
                    // window makes both denominators zero and the ratios NaN, which never compares
                    // equal, so flat stretches yield no peak.
                    double val3PS = (fPS - minPS) / (x1PS - minPS * Db);
                    double val4PS = (maxPS - fPS) / (maxPS * Db - x1PS);
                    // val5PS simplifies to 1 / (max − mean + 1) and val6PS to 1 / (mean − min +
                    // 1), so requiring them below 0.99 means the extreme must stand out from the
                    // window mean by more than about 0.0101. For the window 2, 8, 3 the mean is
                    // 4.33 and val5PS is 1 / 4.67 ≈ 0.21, so it passes.
                    double val5PS = Db / ((maxPS + 1) * Db - x1PS);
                    double val6PS = Db / (x1PS + (1 - minPS) * Db);

                    // The maximum is tested first, so the minimum branch runs only when the middle
                    // is not the window maximum.
                    if (val3PS == val1PS)
                    {
                        if (val5PS > 0 && val5PS < 0.99)
                        {
                            List<double> buscaMax = new List<double>();
                            // Searches raw samples from (i−1)·intervalo up to (i+1)·intervalo − 1,
                            // stopping at the end of canal. With intervalo 5 and i 4 that is
                            // indexes 15 to 24; a maximum at offset 3 of this window is recorded
                            // as index 18.
                            for (int j = (i * intervalo) - intervalo; j < (i * intervalo) + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    buscaMax.Add(canal[j]);
                                else
                                    break;
                            }

                            if (buscaMax.Count > 0)
                                picosMax.Add(buscaMax.IndexOf(buscaMax.Max()) + ((i - 1) * intervalo));
                        }
                    }
                    else if (val4PS == val2PS)
                    {
                        if (val6PS > 0 && val6PS < 0.99)
                        {
                            // Same search for the minimum; IndexOf returns the first occurrence
                            // when the extreme value repeats.
                            List<double> buscaMin = new List<double>();
                            for (int j = (i * intervalo) - intervalo; j < (i * intervalo) + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    buscaMin.Add(canal[j]);
                                else
                                    break;
                            }

                            if (buscaMin.Count > 0)
                                picosMin.Add(buscaMin.IndexOf(buscaMin.Min()) + ((i - 1) * intervalo));
                        }
                    }
                }

                // Neighbouring decimated points can locate the same raw extreme, so later
                // duplicates are removed; decrementing j re-checks the item that moved into the
                // removed slot.
                for (int i = 0; i < picosMin.Count; i++)
                {
                    for (int j = i + 1; j < picosMin.Count; j++)
                    {
                        if (picosMin[i] == picosMin[j])
                        {
                            picosMin.RemoveAt(j);
                            j--;
                        }
                    }
                }

                for (int i = 0; i < picosMax.Count; i++)
                {
                    for (int j = i + 1; j < picosMax.Count; j++)
                    {
                        if (picosMax[i] == picosMax[j])
                        {
                            picosMax.RemoveAt(j);
                            j--;
                        }
                    }
                }

                TelreVex.Model.AldaraClass.Picos resutltados = new TelreVex.Model.AldaraClass.Picos();
                resutltados.SetPicos(picosMin, picosMax);
                return resutltados;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                return new TelreVex.Model.AldaraClass.Picos();
            }
        }

        /// <summary>
        /// Sets all three shared factors to 0.025 without touching calibracaoFinalizada; a
        /// corrected reading of 400 then maps to 10.
        /// </summary>
        public void SetValoresPadraoCalibracao()
        {
            bytesPorGrauCanal1 = 0.025;
            bytesPorGrauCanal2 = 0.025;
            bytesPorGrauCanal3 = 0.025;
        }

        /// <summary>
        /// Returns the items in reverse order; CalculaCalibracao sorts first, so the result is
        /// descending.
        /// </summary>
        private List<int> SortDescrescente(List<int> listToTransform)
        {
            List<int> saida = new List<int>();
            for (int i = listToTransform.Count - 1; i >= 0; i--)
            {
                saida.Add(listToTransform[i]);
            }

            return saida;
        }

        /// <summary>
        /// Turns the recorded samples into one scale factor per channel. It finds extrema in each
        /// channel and in the reference, pairs each reference extremum with the nearest one in
        /// every channel, drops swings whose ratio strays more than 30% from the median, groups
        /// close reference extrema, checks that the signal moved both ways with enough amplitude,
        /// and averages reference swing divided by reading swing. Every failure sets
        /// resultadoCalibracaoText, raises AttGraph, calls ResetCalibracao and returns false.
        /// </summary>
        public bool CalculaCalibracao()
        {
            try
            {
                // The decimation step is a tenth of the sample count times 2.2222…/6, truncated.
                // With 600 samples intervalo is 60 and the step 22, so about 28 decimated points
                // are scanned; below 10 samples the step is 0, no extrema are found and the method
                // ends in a failure path.
                double minimoSetor = 10;
                double intervalo = (int)(listCalibRefCanal1.Count / minimoSetor);
                double fatorMult = 2.2222222222222223;
                var freqCalib = fatorMult * intervalo / 6;
                picosCanal1 = this.EncontraPicosSenoide(listCalibCanal1, (int)freqCalib);
                picosCanal2 = this.EncontraPicosSenoide(listCalibCanal2, (int)freqCalib);
                picosCanal3 = this.EncontraPicosSenoide(listCalibCanal3, (int)freqCalib);
                // Only reference channel 1 is searched; the other two reference lists hold half
                // its values, so their extrema fall at the same positions.
                picosRef = this.EncontraPicosSenoide(listCalibRefCanal1, (int)freqCalib);

                List<int> picosCanal1Min = new List<int>();
                List<int> picosCanal1Max = new List<int>();
                List<int> picosCanal2Min = new List<int>();
                List<int> picosCanal2Max = new List<int>();
                List<int> picosCanal3Min = new List<int>();
                List<int> picosCanal3Max = new List<int>();

                // For every reference minimum, each channel contributes its nearest minimum by
                // index distance. The result has one entry per reference extremum in the same
                // order, so the four lists line up by position; a channel with no minima, or none
                // within 9998 samples, contributes 0, and one channel extremum may be chosen
                // twice.
                for (int i = 0; i < picosRef.GetMin().Count; i++)
                {
                    int refVal = 9999;
                    int ponteiro = 0;
                    for (int j = 0; j < picosCanal1.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal1.GetMin()[j] - picosRef.GetMin()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal1.GetMin()[j] - picosRef.GetMin()[i]);
                            ponteiro = picosCanal1.GetMin()[j];
                        }
                    }
                    picosCanal1Min.Add(ponteiro);

                    refVal = 9999;
                    ponteiro = 0;
                    for (int j = 0; j < picosCanal2.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal2.GetMin()[j] - picosRef.GetMin()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal2.GetMin()[j] - picosRef.GetMin()[i]);
                            ponteiro = picosCanal2.GetMin()[j];
                        }
                    }
                    picosCanal2Min.Add(ponteiro);

                    refVal = 9999;
                    ponteiro = 0;
                    for (int j = 0; j < picosCanal3.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal3.GetMin()[j] - picosRef.GetMin()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal3.GetMin()[j] - picosRef.GetMin()[i]);
                            ponteiro = picosCanal3.GetMin()[j];
                        }
                    }
                    picosCanal3Min.Add(ponteiro);
                }

                // Maxima are paired the same way.
                for (int i = 0; i < picosRef.GetMax().Count; i++)
                {
                    int refVal = 9999;
                    int ponteiro = 0;
                    for (int j = 0; j < picosCanal1.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal1.GetMax()[j] - picosRef.GetMax()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal1.GetMax()[j] - picosRef.GetMax()[i]);
                            ponteiro = picosCanal1.GetMax()[j];
                        }
                    }
                    picosCanal1Max.Add(ponteiro);

                    refVal = 9999;
                    ponteiro = 0;
                    for (int j = 0; j < picosCanal2.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal2.GetMax()[j] - picosRef.GetMax()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal2.GetMax()[j] - picosRef.GetMax()[i]);
                            ponteiro = picosCanal2.GetMax()[j];
                        }
                    }
                    picosCanal2Max.Add(ponteiro);

                    refVal = 9999;
                    ponteiro = 0;
                    for (int j = 0; j < picosCanal3.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal3.GetMax()[j] - picosRef.GetMax()[i]) < refVal)
                        {
                            refVal = Math.Abs(picosCanal3.GetMax()[j] - picosRef.GetMax()[i]);
                            ponteiro = picosCanal3.GetMax()[j];
                        }
                    }
                    picosCanal3Max.Add(ponteiro);
                }

                // The paired lists replace the raw detections, so from here on every channel has
                // as many minima and maxima as the reference.
                picosCanal1.SetPicos(picosCanal1Min, picosCanal1Max);
                picosCanal2.SetPicos(picosCanal2Min, picosCanal2Max);
                picosCanal3.SetPicos(picosCanal3Min, picosCanal3Max);

                List<double> deltaTingCanal1 = new List<double>();
                List<double> deltaTingCanal2 = new List<double>();
                List<double> deltaTingCanal3 = new List<double>();
                List<double> deltaRefCanal1 = new List<double>();
                List<double> deltaRefCanal2 = new List<double>();
                List<double> deltaRefCanal3 = new List<double>();
                List<double> deltaPSCanal1 = new List<double>();
                List<double> deltaPSCanal2 = new List<double>();
                List<double> deltaPSCanal3 = new List<double>();
                List<double> deltaTotalCanal1 = new List<double>();
                List<double> deltaTotalCanal2 = new List<double>();
                List<double> deltaTotalCanal3 = new List<double>();

                // Extrema are interleaved in time order: minimum first when channel 1 starts with
                // a minimum, maximum first otherwise. The order chosen from channel 1 is applied
                // to all four lists, and the count checks let one kind run one longer than the
                // other.
                List<int> miList = new List<int>();
                List<int> micList = new List<int>();
                List<int> mfList = new List<int>();
                List<int> maList = new List<int>();
                // When GetStatus is false no sequence is built and the swing lists below stay
                // empty.
                if (picosCanal1.GetStatus())
                {
                    if (picosCanal1.GetMin()[0] < picosCanal1.GetMax()[0])
                    {
                        for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                        {
                            miList.Add(picosCanal1.GetMin()[i]);
                            if (i < picosCanal1.GetMax().Count)
                                miList.Add(picosCanal1.GetMax()[i]);

                            micList.Add(picosCanal2.GetMin()[i]);
                            if (i < picosCanal2.GetMax().Count)
                                micList.Add(picosCanal2.GetMax()[i]);

                            mfList.Add(picosCanal3.GetMin()[i]);
                            if (i < picosCanal3.GetMax().Count)
                                mfList.Add(picosCanal3.GetMax()[i]);

                            maList.Add(picosRef.GetMin()[i]);
                            if (i < picosRef.GetMax().Count)
                                maList.Add(picosRef.GetMax()[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                        {
                            miList.Add(picosCanal1.GetMax()[i]);
                            if (i < picosCanal1.GetMin().Count)
                                miList.Add(picosCanal1.GetMin()[i]);

                            micList.Add(picosCanal2.GetMax()[i]);
                            if (i < picosCanal2.GetMin().Count)
                                micList.Add(picosCanal2.GetMin()[i]);

                            mfList.Add(picosCanal3.GetMax()[i]);
                            if (i < picosCanal3.GetMin().Count)
                                mfList.Add(picosCanal3.GetMin()[i]);

                            maList.Add(picosRef.GetMax()[i]);
                            if (i < picosRef.GetMin().Count)
                                maList.Add(picosRef.GetMin()[i]);
                        }
                    }
                }

                // Each swing is the absolute change between consecutive extrema, in reading units
                // for the channels and reference units for the reference lists; swing k runs from
                // extremum k to extremum k+1.
                for (int i = 1; i < miList.Count; i++)
                {
                    deltaTingCanal1.Add(Math.Abs(listCalibCanal1[miList[i]] - listCalibCanal1[miList[i - 1]]));
                }

                for (int i = 1; i < micList.Count; i++)
                {
                    deltaTingCanal2.Add(Math.Abs(listCalibCanal2[micList[i]] - listCalibCanal2[micList[i - 1]]));
                }

                for (int i = 1; i < mfList.Count; i++)
                {
                    deltaTingCanal3.Add(Math.Abs(listCalibCanal3[mfList[i]] - listCalibCanal3[mfList[i - 1]]));
                }

                for (int i = 1; i < maList.Count; i++)
                {
                    deltaRefCanal1.Add(Math.Abs(listCalibRefCanal1[maList[i]] - listCalibRefCanal1[maList[i - 1]]));
                    deltaRefCanal2.Add(Math.Abs(listCalibRefCanal2[maList[i]] - listCalibRefCanal2[maList[i - 1]]));
                    deltaRefCanal3.Add(Math.Abs(listCalibRefCanal3[maList[i]] - listCalibRefCanal3[maList[i - 1]]));
                }

                // Ratio of reading swing to reference swing per swing index, 0 when the reference
                // did not move. A reading swing of 800 against a reference swing of 20 gives 40.
                for (int i = 0; i < deltaRefCanal1.Count; i++)
                {
                    if (i < deltaTingCanal1.Count)
                    {
                        deltaPSCanal1.Add(deltaRefCanal1[i] != 0 ? deltaTingCanal1[i] / deltaRefCanal1[i] : 0);
                    }

                    if (i < deltaTingCanal2.Count)
                    {
                        deltaPSCanal2.Add(deltaRefCanal2[i] != 0 ? deltaTingCanal2[i] / deltaRefCanal2[i] : 0);
                    }

                    if (i < deltaTingCanal3.Count)
                    {
                        deltaPSCanal3.Add(deltaRefCanal3[i] != 0 ? deltaTingCanal3[i] / deltaRefCanal3[i] : 0);
                    }
                }

                // A swing is flagged when its ratio differs from that channel's median by more
                // than 30% of the median; with a median of 40, ratios from 28 to 52 pass and 55 is
                // flagged.
                double margemErro = 30;
                double porcentErro = margemErro / 100;
                double valorErroTotal = 0;
                double medianaDeltaTingCanal1 = deltaPSCanal1.Count > 0 ? MathNet.Numerics.Statistics.Statistics.Median(deltaPSCanal1) : 0;
                List<int> indexForaDaMedianaDeltaTingCanal1 = new List<int>();
                for (int i = 0; i < deltaPSCanal1.Count; i++)
                {
                    if (Math.Abs(deltaPSCanal1[i] - medianaDeltaTingCanal1) > porcentErro * medianaDeltaTingCanal1)
                    {
                        indexForaDaMedianaDeltaTingCanal1.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(deltaPSCanal1[i] - medianaDeltaTingCanal1) / medianaDeltaTingCanal1 > valorErroTotal)
                            valorErroTotal = Math.Abs(deltaPSCanal1[i] - medianaDeltaTingCanal1) / medianaDeltaTingCanal1 * 100;
                    }
                }

                double medianaDeltaTingCanal2 = deltaPSCanal2.Count > 0 ? MathNet.Numerics.Statistics.Statistics.Median(deltaPSCanal2) : 0;
                List<int> indexForaDaMedianaDeltaTingCanal2 = new List<int>();
                for (int i = 0; i < deltaPSCanal2.Count; i++)
                {
                    if (Math.Abs(deltaPSCanal2[i] - medianaDeltaTingCanal2) > porcentErro * medianaDeltaTingCanal2)
                    {
                        indexForaDaMedianaDeltaTingCanal2.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(deltaPSCanal2[i] - medianaDeltaTingCanal2) / medianaDeltaTingCanal2 > valorErroTotal)
                            valorErroTotal = Math.Abs(deltaPSCanal2[i] - medianaDeltaTingCanal2) / medianaDeltaTingCanal2 * 100;
                    }
                }

                double medianaDeltaTingCanal3 = deltaPSCanal3.Count > 0 ? MathNet.Numerics.Statistics.Statistics.Median(deltaPSCanal3) : 0;
                List<int> indexForaDaMedianaDeltaTingCanal3 = new List<int>();
                for (int i = 0; i < deltaPSCanal3.Count; i++)
                {
                    if (Math.Abs(deltaPSCanal3[i] - medianaDeltaTingCanal3) > porcentErro * medianaDeltaTingCanal3)
                    {
                        indexForaDaMedianaDeltaTingCanal3.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(deltaPSCanal3[i] - medianaDeltaTingCanal3) / medianaDeltaTingCanal3 > valorErroTotal)
                            valorErroTotal = Math.Abs(deltaPSCanal3[i] - medianaDeltaTingCanal3) / medianaDeltaTingCanal3 * 100;
                    }
                }

                // Each flagged swing index is kept in only one channel's list, channel 1 taking
                // precedence over 2 and 2 over 3, so the same swing is not handled twice below.
                for (int i = 0; i < indexForaDaMedianaDeltaTingCanal1.Count; i++)
                {
                    for (int j = 0; j < indexForaDaMedianaDeltaTingCanal2.Count; j++)
                    {
                        if (indexForaDaMedianaDeltaTingCanal1[i] == indexForaDaMedianaDeltaTingCanal2[j])
                        {
                            indexForaDaMedianaDeltaTingCanal2.RemoveAt(j);
                            j--;
                        }
                    }
                    for (int j = 0; j < indexForaDaMedianaDeltaTingCanal3.Count; j++)
                    {
                        if (indexForaDaMedianaDeltaTingCanal1[i] == indexForaDaMedianaDeltaTingCanal3[j])
                        {
                            indexForaDaMedianaDeltaTingCanal3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                for (int i = 0; i < indexForaDaMedianaDeltaTingCanal2.Count; i++)
                {
                    for (int j = 0; j < indexForaDaMedianaDeltaTingCanal3.Count; j++)
                    {
                        if (indexForaDaMedianaDeltaTingCanal2[i] == indexForaDaMedianaDeltaTingCanal3[j])
                        {
                            indexForaDaMedianaDeltaTingCanal3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // Median reading at the channel's minima and at its maxima; the outlier step below
                // removes whichever end of a flagged swing lies farther from its median.
                var miNovoList = new List<double>();
                for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                {
                    if (listCalibCanal1.Count > picosCanal1.GetMin()[i])
                        miNovoList.Add(listCalibCanal1[picosCanal1.GetMin()[i]]);
                }
                var medMinCano1 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);
                miNovoList = new List<double>();
                for (int i = 0; i < picosCanal2.GetMin().Count; i++)
                {
                    if (listCalibCanal2.Count > picosCanal2.GetMin()[i])
                        miNovoList.Add(listCalibCanal2[picosCanal2.GetMin()[i]]);
                }
                var medMinCano2 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);
                miNovoList = new List<double>();
                for (int i = 0; i < picosCanal3.GetMin().Count; i++)
                {
                    if (listCalibCanal3.Count > picosCanal3.GetMin()[i])
                        miNovoList.Add(listCalibCanal3[picosCanal3.GetMin()[i]]);
                }
                var medMinCano3 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);

                miNovoList = new List<double>();
                for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                {
                    if (listCalibCanal1.Count > picosCanal1.GetMax()[i])
                        miNovoList.Add(listCalibCanal1[picosCanal1.GetMax()[i]]);
                }
                var medMaxCano1 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);
                miNovoList = new List<double>();
                for (int i = 0; i < picosCanal2.GetMax().Count; i++)
                {
                    if (listCalibCanal2.Count > picosCanal2.GetMax()[i])
                        miNovoList.Add(listCalibCanal2[picosCanal2.GetMax()[i]]);
                }
                var medMaxCano2 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);
                miNovoList = new List<double>();
                for (int i = 0; i < picosCanal3.GetMax().Count; i++)
                {
                    if (listCalibCanal3.Count > picosCanal3.GetMax()[i])
                        miNovoList.Add(listCalibCanal3[picosCanal3.GetMax()[i]]);
                }
                var medMaxCano3 = MathNet.Numerics.Statistics.Statistics.Median(miNovoList);

                // All flagged swing indexes, sorted and then reversed, so removals start from the
                // latest swing and earlier positions are not shifted before they are used.
                List<int> indexOutros = new List<int>();
                List<int> indexTotal = new List<int>();
                for (int i = 0; i < indexForaDaMedianaDeltaTingCanal1.Count; i++)
                    indexTotal.Add(indexForaDaMedianaDeltaTingCanal1[i]);
                for (int i = 0; i < indexForaDaMedianaDeltaTingCanal2.Count; i++)
                    indexTotal.Add(indexForaDaMedianaDeltaTingCanal2[i]);
                for (int i = 0; i < indexForaDaMedianaDeltaTingCanal3.Count; i++)
                    indexTotal.Add(indexForaDaMedianaDeltaTingCanal3[i]);

                if (indexTotal.Count > 0)
                {
                    indexTotal.Sort();
                    indexOutros = SortDescrescente(indexTotal);
                }

                // The loop below reads extremum positions through these objects while it removes
                // entries from the picos lists.
                TelreVex.Model.HitClass.Picos coord_canal1 = new TelreVex.Model.HitClass.Picos();
                coord_canal1.SetPicoMin(picosCanal1.GetMin());
                coord_canal1.SetPicoMax(picosCanal1.GetMax());

                TelreVex.Model.HitClass.Picos coord_canal2 = new TelreVex.Model.HitClass.Picos();
                coord_canal2.SetPicoMin(picosCanal2.GetMin());
                coord_canal2.SetPicoMax(picosCanal2.GetMax());

                TelreVex.Model.HitClass.Picos coord_canal3 = new TelreVex.Model.HitClass.Picos();
                coord_canal3.SetPicoMin(picosCanal3.GetMin());
                coord_canal3.SetPicoMax(picosCanal3.GetMax());

                List<int> indexMin42 = new List<int>();
                List<int> indexMax42 = new List<int>();

                for (int h = 0; h < indexOutros.Count; h++)
                {
                    if (coord_canal1.GetStatus() == true)
                    {
                        bool minimoPrimeiro = coord_canal1.GetMin()[0] < coord_canal1.GetMax()[0];
                        // Maps swing index k to the two extrema it joins. With minimum first, even
                        // k = 2m joins minimum m to maximum m and odd k = 2m + 1 joins maximum m
                        // to minimum m + 1; with maximum first the roles swap. For example k = 3
                        // with minimum first gives minimum 2 and maximum 1.
                        int indiceMin = indexOutros[h] / 2;
                        int indiceMax = indexOutros[h] / 2;
                        if (indexOutros[h] % 2 != 0)
                        {
                            if (minimoPrimeiro)
                                indiceMin++;
                            else
                                indiceMax++;
                        }

                        // Both positions must exist in all three channels; otherwise this swing is
                        // left alone.
                        if (coord_canal1.GetMin().Count > indiceMin && coord_canal2.GetMin().Count > indiceMin && coord_canal3.GetMin().Count > indiceMin && coord_canal1.GetMax().Count > indiceMax && coord_canal2.GetMax().Count > indiceMax && coord_canal3.GetMax().Count > indiceMax)
                        {
                            // When the swings on both sides are flagged as well, both ends of this
                            // swing are removed.
                            bool vizinhosForaDaMediana = indexOutros.Contains(indexOutros[h] + 1) && indexOutros.Contains(indexOutros[h] - 1);

                            // Otherwise the minimum is removed when, for the channel that flagged
                            // this swing, the reading at the minimum lies farther from the median
                            // minimum than the reading at the maximum lies from the median
                            // maximum.
                            bool removeMin = vizinhosForaDaMediana
                                || (indexForaDaMedianaDeltaTingCanal1.Contains(indexOutros[h]) && Math.Abs(listCalibCanal1[coord_canal1.GetMin()[indiceMin]] - medMinCano1) > Math.Abs(listCalibCanal1[coord_canal1.GetMax()[indiceMax]] - medMaxCano1))
                                || (indexForaDaMedianaDeltaTingCanal2.Contains(indexOutros[h]) && Math.Abs(listCalibCanal2[coord_canal2.GetMin()[indiceMin]] - medMinCano2) > Math.Abs(listCalibCanal2[coord_canal2.GetMax()[indiceMax]] - medMaxCano2))
                                || (indexForaDaMedianaDeltaTingCanal3.Contains(indexOutros[h]) && Math.Abs(listCalibCanal3[coord_canal3.GetMin()[indiceMin]] - medMinCano3) > Math.Abs(listCalibCanal3[coord_canal3.GetMax()[indiceMax]] - medMaxCano3));
                            // The same position is removed from all four minimum lists so they
                            // stay aligned, and at most once per position, tracked in indexMin42.
                            if (removeMin && !indexMin42.Contains(indiceMin))
                            {
                                picosCanal1.GetMin().RemoveAt(indiceMin);
                                picosCanal2.GetMin().RemoveAt(indiceMin);
                                picosCanal3.GetMin().RemoveAt(indiceMin);
                                picosRef.GetMin().RemoveAt(indiceMin);
                                indexMin42.Add(indiceMin);
                            }

                            // Mirror rule for the maximum: it is removed when it is the end lying
                            // farther from its median.
                            bool removeMax = vizinhosForaDaMediana
                                || (indexForaDaMedianaDeltaTingCanal1.Contains(indexOutros[h]) && Math.Abs(listCalibCanal1[coord_canal1.GetMin()[indiceMin]] - medMinCano1) < Math.Abs(listCalibCanal1[coord_canal1.GetMax()[indiceMax]] - medMaxCano1))
                                || (indexForaDaMedianaDeltaTingCanal2.Contains(indexOutros[h]) && Math.Abs(listCalibCanal2[coord_canal2.GetMin()[indiceMin]] - medMinCano2) < Math.Abs(listCalibCanal2[coord_canal2.GetMax()[indiceMax]] - medMaxCano2))
                                || (indexForaDaMedianaDeltaTingCanal3.Contains(indexOutros[h]) && Math.Abs(listCalibCanal3[coord_canal3.GetMin()[indiceMin]] - medMinCano3) < Math.Abs(listCalibCanal3[coord_canal3.GetMax()[indiceMax]] - medMaxCano3));
                            if (removeMax && !indexMax42.Contains(indiceMax))
                            {
                                picosCanal1.GetMax().RemoveAt(indiceMax);
                                picosCanal2.GetMax().RemoveAt(indiceMax);
                                picosCanal3.GetMax().RemoveAt(indiceMax);
                                picosRef.GetMax().RemoveAt(indiceMax);
                                indexMax42.Add(indiceMax);
                            }
                        }
                    }
                }

                // Minima and maxima are merged and sorted per list. The grouping below finds
                // positions in the sorted reference list and applies them to every channel, so all
                // four lists must be the same length; otherwise the index error is caught and
                // calibration fails.
                List<int> picosOrdenadosCanal1 = new List<int>();
                List<int> picosOrdenadosCanal2 = new List<int>();
                List<int> picosOrdenadosCanal3 = new List<int>();
                List<int> picosOrdenadosRef = new List<int>();
                picosOrdenadosCanal1.AddRange(picosCanal1.GetMin());
                picosOrdenadosCanal1.AddRange(picosCanal1.GetMax());
                picosOrdenadosCanal2.AddRange(picosCanal2.GetMin());
                picosOrdenadosCanal2.AddRange(picosCanal2.GetMax());
                picosOrdenadosCanal3.AddRange(picosCanal3.GetMin());
                picosOrdenadosCanal3.AddRange(picosCanal3.GetMax());
                picosOrdenadosRef.AddRange(picosRef.GetMin());
                picosOrdenadosRef.AddRange(picosRef.GetMax());
                picosOrdenadosCanal1.Sort();
                picosOrdenadosCanal2.Sort();
                picosOrdenadosCanal3.Sort();
                picosOrdenadosRef.Sort();

                List<List<int>> gruposCanal1 = new List<List<int>>();
                List<List<int>> gruposCanal2 = new List<List<int>>();
                List<List<int>> gruposCanal3 = new List<List<int>>();
                List<List<int>> gruposRef = new List<List<int>>();
                List<List<int>> gruposIndices = new List<List<int>>();
                List<int> grupoAtual = new List<int>();
                // Consecutive reference extrema closer than 4.5 × step samples join one group, and
                // a larger gap closes the current group. With step 22 the limit is 99, so extrema
                // at 100, 180, 260, 500 and 580 form groups {0,1,2} and {3,4}; an extremum with
                // large gaps on both sides joins no group.
                for (int i = 1; i < picosOrdenadosRef.Count; i++)
                {
                    if (picosOrdenadosRef[i] - picosOrdenadosRef[i - 1] < 1.5f * (int)freqCalib * 3f)
                    {
                        if (!grupoAtual.Contains(i - 1))
                            grupoAtual.Add(i - 1);
                        if (!grupoAtual.Contains(i))
                            grupoAtual.Add(i);
                        if (i == picosOrdenadosRef.Count - 1)
                            gruposIndices.Add(grupoAtual);
                    }
                    else
                    {
                        if (grupoAtual.Count > 0)
                            gruposIndices.Add(grupoAtual);
                        grupoAtual = new List<int>();
                    }
                }

                // Translates the grouped positions into sample indexes for each channel and the
                // reference.
                for (int i = 0; i < gruposIndices.Count; i++)
                {
                    List<int> grupoCanal1 = new List<int>();
                    List<int> grupoCanal2 = new List<int>();
                    List<int> grupoCanal3 = new List<int>();
                    List<int> grupoRef = new List<int>();
                    for (int j = 0; j < gruposIndices[i].Count; j++)
                    {
                        grupoCanal1.Add(picosOrdenadosCanal1[gruposIndices[i][j]]);
                        grupoCanal2.Add(picosOrdenadosCanal2[gruposIndices[i][j]]);
                        grupoCanal3.Add(picosOrdenadosCanal3[gruposIndices[i][j]]);
                        grupoRef.Add(picosOrdenadosRef[gruposIndices[i][j]]);
                    }
                    gruposCanal1.Add(grupoCanal1);
                    gruposCanal2.Add(grupoCanal2);
                    gruposCanal3.Add(grupoCanal3);
                    gruposRef.Add(grupoRef);
                }

                // Swings are recomputed only within groups, so jumps across the gap between two
                // groups are not counted.
                deltaRefCanal1 = new List<double>();
                deltaRefCanal2 = new List<double>();
                deltaRefCanal3 = new List<double>();
                deltaTingCanal1 = new List<double>();
                deltaTingCanal2 = new List<double>();
                deltaTingCanal3 = new List<double>();
                for (int i = 0; i < gruposRef.Count; i++)
                {
                    for (int j = 1; j < gruposRef[i].Count; j++)
                    {
                        deltaRefCanal1.Add(Math.Abs(listCalibRefCanal1[gruposRef[i][j]] - listCalibRefCanal1[gruposRef[i][j - 1]]));
                        deltaRefCanal2.Add(Math.Abs(listCalibRefCanal2[gruposRef[i][j]] - listCalibRefCanal2[gruposRef[i][j - 1]]));
                        deltaRefCanal3.Add(Math.Abs(listCalibRefCanal3[gruposRef[i][j]] - listCalibRefCanal3[gruposRef[i][j - 1]]));
                    }
                }

                List<string> sentidos = new List<string>();
                // Each channel 1 swing is also labelled by whether the reading's magnitude grew or
                // shrank between its two extrema; both labels must occur, otherwise calibration
                // fails with the one-side message.
                for (int i = 0; i < gruposCanal1.Count; i++)
                {
                    for (int j = 1; j < gruposCanal1[i].Count; j++)
                    {
                        deltaTingCanal1.Add(Math.Abs(listCalibCanal1[gruposCanal1[i][j]] - listCalibCanal1[gruposCanal1[i][j - 1]]));
                        if (Math.Abs(listCalibCanal1[gruposCanal1[i][j]]) > Math.Abs(listCalibCanal1[gruposCanal1[i][j - 1]]))
                            sentidos.Add("direita");
                        else
                            sentidos.Add("esquerda");
                    }
                }
                if (!sentidos.Contains("esquerda") || !sentidos.Contains("direita"))
                {
                    resultadoCalibracaoText = "Amostras só para um lado! ";
                    resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                    // AttGraph is raised before the reset so handlers receive the lists and peaks
                    // as they were; ResetCalibracao then installs new instances.
                    OnAttGraph_DataReceived(new EventArgs());
                    ResetCalibracao();
                    return false;
                }

                sentidos = new List<string>();
                // Channels 2 and 3 get the same swing recomputation and direction check.
                for (int i = 0; i < gruposCanal2.Count; i++)
                {
                    for (int j = 1; j < gruposCanal2[i].Count; j++)
                    {
                        deltaTingCanal2.Add(Math.Abs(listCalibCanal2[gruposCanal2[i][j]] - listCalibCanal2[gruposCanal2[i][j - 1]]));
                        if (Math.Abs(listCalibCanal2[gruposCanal2[i][j]]) > Math.Abs(listCalibCanal2[gruposCanal2[i][j - 1]]))
                            sentidos.Add("direita");
                        else
                            sentidos.Add("esquerda");
                    }
                }
                if (!sentidos.Contains("esquerda") || !sentidos.Contains("direita"))
                {
                    resultadoCalibracaoText = "Amostras só para um lado! ";
                    resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                    OnAttGraph_DataReceived(new EventArgs());
                    ResetCalibracao();
                    return false;
                }

                sentidos = new List<string>();
                for (int i = 0; i < gruposCanal3.Count; i++)
                {
                    for (int j = 1; j < gruposCanal3[i].Count; j++)
                    {
                        deltaTingCanal3.Add(Math.Abs(listCalibCanal3[gruposCanal3[i][j]] - listCalibCanal3[gruposCanal3[i][j - 1]]));
                        if (Math.Abs(listCalibCanal3[gruposCanal3[i][j]]) > Math.Abs(listCalibCanal3[gruposCanal3[i][j - 1]]))
                            sentidos.Add("direita");
                        else
                            sentidos.Add("esquerda");
                    }
                }
                if (!sentidos.Contains("esquerda") || !sentidos.Contains("direita"))
                {
                    resultadoCalibracaoText = "Amostras só para um lado! ";
                    resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                    OnAttGraph_DataReceived(new EventArgs());
                    ResetCalibracao();
                    return false;
                }

                // Channel 1 swings under 120 reading units fail the calibration, and only swings
                // with a matching reference swing are checked. Each accepted swing adds reference
                // swing divided by reading swing, and the factor is their average: a reference
                // swing of 20 over a reading swing of 800 gives 0.025.
                for (int i = 0; i < deltaTingCanal1.Count; i++)
                {
                    if (i < deltaRefCanal1.Count)
                    {
                        if (deltaTingCanal1[i] < 120)
                        {
                            resultadoCalibracaoText = "Amostra insuficiente!";
                            resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                            OnAttGraph_DataReceived(new EventArgs());
                            ResetCalibracao();
                            return false;
                        }
                        else
                            deltaTotalCanal1.Add(Math.Abs(deltaRefCanal1[i] / deltaTingCanal1[i]));
                    }
                }
                // Average throws on an empty list, which the catch turns into the generic failure.
                bytesPorGrauCanal1 = deltaTotalCanal1.Average();

                // Channels 2 and 3 use a lower limit of 60 and check every swing, including those
                // without a reference swing.
                for (int i = 0; i < deltaTingCanal2.Count; i++)
                {
                    if (deltaTingCanal2[i] < 60)
                    {
                        resultadoCalibracaoText = "Amostra insuficiente!";
                        resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                        OnAttGraph_DataReceived(new EventArgs());
                        ResetCalibracao();
                        return false;
                    }
                    if (i < deltaRefCanal2.Count)
                    {
                        deltaTotalCanal2.Add(Math.Abs(deltaRefCanal2[i] / deltaTingCanal2[i]));
                    }
                }
                bytesPorGrauCanal2 = deltaTotalCanal2.Average();

                for (int i = 0; i < deltaTingCanal3.Count; i++)
                {
                    if (deltaTingCanal3[i] < 60)
                    {
                        resultadoCalibracaoText = "Amostra insuficiente!";
                        resultadoCalibracaoText += "\r\nCalibração inválida. Reiniciar.";
                        OnAttGraph_DataReceived(new EventArgs());
                        ResetCalibracao();
                        return false;
                    }
                    if (i < deltaRefCanal3.Count)
                    {
                        deltaTotalCanal3.Add(Math.Abs(deltaRefCanal3[i] / deltaTingCanal3[i]));
                    }
                }
                bytesPorGrauCanal3 = deltaTotalCanal3.Average();

                // On success the factors stay set, and ClearVetores drops the samples and peaks
                // only after AttGraph has delivered them.
                resultadoCalibracaoText = "Calibração realizada com sucesso!";
                OnAttGraph_DataReceived(new EventArgs());
                ClearVetores();
                return true;
            }
            catch
            {
                // Any exception, such as an index past the end of a list or an average of an empty
                // list, ends here with the generic message and a full reset.
                resultadoCalibracaoText = "Calibração inválida. Reiniciar.";
                OnAttGraph_DataReceived(new EventArgs());
                ResetCalibracao();
                return false;
            }
        }

        /// <summary>
        /// Drops samples and peaks like ResetCalibracao but leaves the scale factors,
        /// calibracaoFinalizada and isRecording unchanged; new instances keep lists already handed
        /// to AttGraph intact.
        /// </summary>
        private void ClearVetores()
        {
            this.listCalibCanal1 = new List<double>();
            this.listCalibCanal2 = new List<double>();
            this.listCalibCanal3 = new List<double>();
            this.listCalibRefCanal1 = new List<double>();
            this.listCalibRefCanal2 = new List<double>();
            this.listCalibRefCanal3 = new List<double>();
            this.picosCanal1 = new TelreVex.Model.AldaraClass.Picos();
            this.picosCanal2 = new TelreVex.Model.AldaraClass.Picos();
            this.picosCanal3 = new TelreVex.Model.AldaraClass.Picos();
            this.picosRef = new TelreVex.Model.AldaraClass.Picos();
        }

        /// <summary>
        /// Measures the zero offsets: sends the first command, zeroes the offsets so incoming lines
        /// store raw readings, samples the latest readings over 200 ticks, averages and saves them,
        /// then sends the second command. As async void it returns to the caller at the first
        /// await.
        /// </summary>
        public async void CalibracaoEletrodos()
        {
            calibAcelerometroOn = true;

            // Each of the four sends also blocks for 50 ms inside SendCommandToSerial.
            SendCommandToSerial("rsc1");//modo calibracao
            await Task.Delay(20);
            SendCommandToSerial("rsc1");//modo calibracao
            await Task.Delay(20);
            SendCommandToSerial("rsc1");//modo calibracao
            await Task.Delay(20);
            SendCommandToSerial("rsc1");//modo calibracao
            await Task.Delay(20);

            var listCalibEletrodo1Centro = new List<double>();
            var listCalibEletrodo2Centro = new List<double>();
            var listCalibEletrodo3Centro = new List<double>();
            // With the offsets at zero the handler stores raw readings, so their average becomes
            // the new offset.
            calibEletrodo1 = 0;
            calibEletrodo2 = 0;
            calibEletrodo3 = 0;
            // The latest values are read on each tick after a 5 ms delay; ticks 0 to 25 are
            // skipped and the remaining 174 are averaged. The same line can be sampled more than
            // once when lines arrive slower than the ticks.
            for (int i = 0; i < 200; i++)
            {
                if (i > 25)
                {
                    listCalibEletrodo1Centro.Add(valueEletrodo1);
                    listCalibEletrodo2Centro.Add(valueEletrodo2);
                    listCalibEletrodo3Centro.Add(valueEletrodo3);
                }
                await Task.Delay(5);
            }
            // Averages are truncated to int; an average of 512.8 becomes 512.
            calibEletrodo1 = (int)listCalibEletrodo1Centro.Average();
            calibEletrodo2 = (int)listCalibEletrodo2Centro.Average();
            calibEletrodo3 = (int)listCalibEletrodo3Centro.Average();

            ConfiguracoesSensores configuracoes = new ConfiguracoesSensores();
            // Saved so the next ConnectSerial loads them.
            configuracoes.SetOffSetsSystemAldara(calibEletrodo1, calibEletrodo2, calibEletrodo3);

            SendCommandToSerial("rsc0");//modo total data
            await Task.Delay(20);
            SendCommandToSerial("rsc0");//modo total data
            await Task.Delay(20);
            SendCommandToSerial("rsc0");//modo total data
            await Task.Delay(20);
            SendCommandToSerial("rsc0");//modo total data
            await Task.Delay(20);
            // Clearing the flag lets OnPaint draw the eyes again.
            calibAcelerometroOn = false;
        }

        /// <summary>
        /// Ends the connection: drops unfinished calibration data, marks the port as closing before
        /// closing it so the watcher exits without raising USB_Drop, and closes and disposes the
        /// port when it is open. The serialCOM field keeps the closed port, so later commands only
        /// log that the port is invalid.
        /// </summary>
        public void CloseSerial()
        {
            try
            {
                // Samples are kept when calibracaoFinalizada is true.
                if(calibracaoFinalizada == false)
                {
                    this.ClearVetores();
                }

                // Set before Close so the watcher never sees the closed port ahead of the flag and
                // reports it as a drop.
                flagClosingSerial = true;
                isRecording = false;
                isOpen = false;
                if (serialCOM != null)
                {
                    if (serialCOM.IsOpen)
                    {
                        serialCOM.Close();
                        serialCOM.Dispose();
                        Console.WriteLine("Conexão finalizada com sucesso!");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Erro ao encerrar conexão! " + e.ToString());
            }
        }
    }
}
