/*
 * Reads comma-separated sensor lines from a serial port, turns electrode and gyro readings into
 * head angles and eye positions, runs a horizontal-then-vertical calibration, and paints the
 * current state as a Windows Forms control. ConnectSerial opens the port, hooks
 * SerialCOM_DataReceived and starts VerificaSerial; each accepted line updates the shared dataHit
 * and raises NewData. Before calibracaoFinalizada is set, isPlaying starts a 5 s countdown and
 * then 5 s of recording into the static calibracao lists, which CalculaCalibracaoHorizontal and
 * CalculaCalibracaoVertical turn into peak-based scale factors. Afterwards those factors give eye
 * positions, and holding the head in a region selects a test. OnPaint reads the fields the serial
 * handler writes, without locking.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Threading.Tasks;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using System.Diagnostics;
using System.Linq;
using TelreVex.Model;
using TelreVex.Controller;
using System.Numerics;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MathNet.Numerics.Statistics;

namespace TelreVex.Controller
{
    public class AquisicaoSerial : System.Windows.Forms.Control
    {
        /// <summary>
        /// Static, so every instance sees the name most recently passed to ConnectSerial. It is
        /// assigned before the port is opened, so it keeps that name even when opening then fails
        /// and ConnectSerial returns false.
        /// </summary>
        public static String indexPort = "";
        /// <summary>
        /// Replaced by a new SerialPort on every ConnectSerial call. VerificaSerial captures the
        /// reference it was started with and stops once this field points to a different port, so
        /// only the newest port is watched.
        /// </summary>
        private SerialPort serialCOM;
        /// <summary>
        /// Set by the read-timeout handler right after it has run TestePing itself, so the delayed
        /// check in TestaSerial does not run the ping a second time. ConnectSerial and OnUSB_Drop
        /// clear it, ready for the next connection attempt.
        /// </summary>
        private Boolean cancela = false;
        /// <summary>
        /// False at the start of every connection. It becomes true once a line with at least nine
        /// fields passes the 1 ms time-step check in SerialCOM_DataReceived, and TestePing closes
        /// the port when it is still false after the wait.
        /// </summary>
        public Boolean isFenledor = false;
        /// <summary>
        /// Fill colour for markers, rings, arcs and arrows. The calibration gradients fade between
        /// it and its RGB complement, so white (255,255,255) fades to black (0,0,0) and a mid grey
        /// fades to almost the same grey.
        /// </summary>
        public Color MainColor { get; set; } = Color.White;
        /// <summary>
        /// Chooses between the full drawing in OnPaint and the waiting message. ConnectSerial sets
        /// it after the port opens; CloseSerial clears it, and so does VerificaSerial when it finds
        /// the port closed.
        /// </summary>
        public Boolean isOpen = false;
        /// <summary>
        /// During calibration it opens a recording window and is cleared when the 10 s mark passes,
        /// so the next window needs it set again. After calibration it enables region detection and
        /// the target rings. Resizing only repaints while it is false.
        /// </summary>
        public Boolean isPlaying = false;
        /// <summary>
        /// True only while a test is complete and both eye positions lie strictly inside ±3 on both
        /// axes. OnPaint then fills the target dot or the head marker green (50,215,50) instead of
        /// MainColor.
        /// </summary>
        Boolean estabilizacao = false;
        /// <summary>
        /// Asks the VerificaSerial loop to exit without raising USB_Drop. The loop clears it when
        /// it stops, and ConnectSerial clears it before starting a new watcher, so a stale request
        /// cannot stop the next one.
        /// </summary>
        private Boolean flagClosingSerial = false;
        /// <summary>
        /// Static switch between the calibration path and the measuring path, both in
        /// SerialCOM_DataReceived and in OnPaint. While it is false, CloseSerial also discards the
        /// recorded samples and peaks.
        /// </summary>
        public static Boolean calibracaoFinalizada = false;
        /// <summary>
        /// Region whose hold timer is currently running. It only becomes provaSelected, the next
        /// field, when InitTestPosition completes all 20 steps; ResetPosition sets both back to
        /// Nenhuma.
        /// </summary>
        private HitClass.Regiao preSelectedProva = HitClass.Regiao.Nenhuma;
        public HitClass.Regiao provaSelected = HitClass.Regiao.Nenhuma;
        /// <summary>
        /// Static and so shared by every instance. It holds the electrode centres, the gyro
        /// offsets, the eight recorded sample lists and the scale factors that the calibration
        /// writes and the measuring path reads.
        /// </summary>
        public static Calibracao calibracao = new Calibracao();
        /// <summary>
        /// Peak indexes found in each recorded list, stored as positions into the matching
        /// calibracao list. The two calculations replace these objects, ClearVetores swaps in empty
        /// ones, and OnPaint and AttGraph read them.
        /// </summary>
        private HitClass.Picos picosCanal1Horizontal = new HitClass.Picos();
        private HitClass.Picos picosHeadHorizontal = new HitClass.Picos();
        private HitClass.Picos picosResultanteVertical = new HitClass.Picos();
        private HitClass.Picos picosHeadVertical = new HitClass.Picos();
        private HitClass.Picos picosCanal2Horizontal = new HitClass.Picos();
        private HitClass.Picos picosCanal3Horizontal = new HitClass.Picos();
        private HitClass.Picos picosCanal2Vertical = new HitClass.Picos();
        private HitClass.Picos picosCanal3Vertical = new HitClass.Picos();
        /// <summary>
        /// Copy of desvioMaxAceitavel taken when the horizontal stage succeeds.
        /// ResetCalibracaoVertical(false) restores it, so a repeated vertical stage starts from the
        /// spread the horizontal stage ended with.
        /// </summary>
        Double desvioTemp = 2;
        /// <summary>
        /// Allowed spread of the head peaks around their mean, in the same units as posicaoCabeca.
        /// It starts at 2; each failed attempt in a retry loop adds 1 until it reaches 5, and the
        /// final value picks the grade, from Classe A at 2 to Classe D at 5.
        /// </summary>
        Double desvioMaxAceitavel = 2;
        /// <summary>
        /// Smallest and largest head angle seen in the current calibration window, drawn as white
        /// bars. Both start at 0, so the bars always include zero; each calculation and each reset
        /// sets them back to 0.
        /// </summary>
        float maiorTemp = 0, menorTemp = 0;

        /// <summary>
        /// Which calibration window is running. It is Nenhuma between windows, which is also the
        /// state in which OnPaint draws the recorded peaks and tolerance circles instead of the
        /// band.
        /// </summary>
        private Calibracao.Orientacao orientacao = Calibracao.Orientacao.Nenhuma;
        /// <summary>
        /// Target points in head-angle units. Entry 0 is used only through its Y (-30) for the
        /// Lateral target; entries 1 and 2 are used only through their X (-45 and 45) for the side
        /// targets. OnPaint multiplies them by its pixels-per-unit factor.
        /// </summary>
        private readonly Point[] posicaoDestinoMonitoramento = {
                new Point(0,-30),
                new Point(-45,0),
                new Point(45,0)
            };
        /// <summary>
        /// dataHit.now, in milliseconds since connection, at the start of the current window. The
        /// countdown in OnPaint and the 5 s to 10 s recording span in SerialCOM_DataReceived are
        /// both measured from it.
        /// </summary>
        private long startCalib = 0;
        /// <summary>
        /// Timestamp of the previous line that reached the interval calculation, used to compute
        /// variacaoTempo.
        /// </summary>
        double ultimoMilli = 0;
        /// <summary>
        /// Seconds between the last two lines. It starts at 0.002 so the very first integration
        /// step has a value; it is recomputed only after the head angle has been integrated, so
        /// each integration step uses the interval of the previous line.
        /// </summary>
        double variacaoTempo = 0.002;

        // Essas variaveis são uteis na hora de calibrar os sensores e retirar ruídos
        private Stopwatch cronometro = new Stopwatch();
        /// <summary>
        /// Latest parsed readings. The three electrode values have the stored centres subtracted in
        /// place by SerialCOM_DataReceived, and a field that fails to parse keeps its previous
        /// value. The two gyro values stay as parsed, which lets CalibracaoAcelerometro average
        /// them directly.
        /// </summary>
        Int32 valueEletrodo1 = 0, valueEletrodo2 = 0, valueEletrodo3 = 0, valueGyroX = 0, valueGyroY = 0;

        // Essas variaveis servem para pegar os atributos de direção e velocidade
        private PointF posicaoOlhoEsquerdo = new PointF(0, 0);
        /// <summary>
        /// Eye positions built from the scaled electrode channels in the measuring path. OnPaint
        /// draws them doubled, and the stabilisation test compares each coordinate of both eyes
        /// with ±3.
        /// </summary>
        private PointF posicaoOlhoDireito = new PointF(0, 0);
        /// <summary>
        /// Previous resultant position, kept so velocidadeResultante can be computed as a
        /// difference divided by variacaoTempo.
        /// </summary>
        private PointF posicaoResultanteAnt = new PointF(0, 0);
        /// <summary>
        /// Previous left-eye value used for velocidadeCanal2. Whether it holds an X or a Y depends
        /// on provaSelected at the time of the last line.
        /// </summary>
        float posicaoCanal2_Ant = 0;
        /// <summary>
        /// Right-eye counterpart of posicaoCanal2_Ant; in the horizontal case it stores the negated
        /// X, matching the negated velocity.
        /// </summary>
        float posicaoCanal3_Ant = 0;
        /// <summary>
        /// The single object every line updates and that NewData hands to listeners, so a listener
        /// keeping the reference sees the values of later lines, not a copy.
        /// </summary>
        HitSerialData dataHit = new HitSerialData();
        /// <summary>
        /// Only read in the read-timeout handler: while it is true, a timeout is treated as losing
        /// the device, which closes the port.
        /// </summary>
        public Boolean isCalibracao = false;
        /// <summary>
        /// Set while CalibracaoEletrodos or CalibracaoAcelerometro is sampling. OnPaint then draws
        /// only the orange dot and the configuring message, hiding everything else.
        /// </summary>
        Boolean calibAcelerometroOn = false;

        /// <summary>
        /// Result or failure message from the last calibration attempt. OnPaint shows it while
        /// isPlaying is false, and while it is non-empty the faint head marker in the idle
        /// calibration view is hidden.
        /// </summary>
        public string resultadoCalibracaoText = "";
        /// <summary>
        /// Message built up during a calculation, for example the out-of-band count followed by a
        /// failure reason; it is copied to resultadoCalibracaoText only when the calculation
        /// returns.
        /// </summary>
        string resultadoCalibracaoTemp = "";
        public delegate void USB_Down(object source, EventArgs e);
        public delegate void TestFenledor(object source, EventArgs e, bool isFenledor);
        public delegate void Aquisicao_DataReceived(object source, EventArgs e, HitSerialData dataHit);
        /// <summary>
        /// Carries each recorded list paired with its peaks, in this order: channel 1, channels 2
        /// and 3 horizontal, head horizontal, channels 2 and 3 vertical, the vertical resultant,
        /// then head vertical.
        /// </summary>
        public delegate void AtualizaGrafico(object source, EventArgs e, List<double> listCalibCanal1, HitClass.Picos picosCanal1, List<double> listCalibCanal2H, HitClass.Picos picosCanal2Horizontal, List<double> listCalibCanal3H, HitClass.Picos picosCanal3Horizontal, List<double> listCalibCabecaHorizontal, HitClass.Picos picosHeadHorizontal, List<double> listCalibCanal2V, HitClass.Picos picosCanal2Vertical, List<double> listCalibCanal3V, HitClass.Picos picosCanal3Vertical, List<double> listCalibResultanteVertical, HitClass.Picos picosResultanteVertical, List<double> listCalibCabecaVertical, HitClass.Picos picosHeadVertical);
        /// <summary>
        /// parteAtual values raised here: 0 on a full reset; 1 when the spread has reached 5 and a
        /// stage failed; 2 after the vertical stage succeeds; 3 after the horizontal stage succeeds
        /// or when the vertical stage is reset for another try; 4 after the gyro offsets are
        /// stored.
        /// </summary>
        public delegate void PrimeiraParteCalib_Finalizado(object source, EventArgs e, int parteAtual);
        /// <summary>
        /// Diameters in pixels of the eye ball, iris and pupil circles. Each layer is shifted by
        /// its own factor in OnPaint, so the three circles move by different amounts for the same
        /// reading.
        /// </summary>
        private int tamanhoEllipseGlobo = 70;
        private int tamanhoEllipseIris = 35;
        private int tamanhoEllipsePupila = 14;
        /// <summary>
        /// True while InitTestPosition's hold timer runs. SerialCOM_DataReceived clears it when the
        /// head leaves every region before completion, and the timer checks it at each step and
        /// stops.
        /// </summary>
        Boolean testingPosition = false;
        /// <summary>
        /// Hold progress from 0 to 100 in steps of 5, drawn as an arc of progress / 100 × 360
        /// degrees starting at the top of the target ring.
        /// </summary>
        int percentTimeInPosition = 0;
        /// <summary>
        /// Set when a hold lasts all 20 steps. It keeps the region selected even after the head
        /// leaves it, until ResetPosition or SetZero clears it.
        /// </summary>
        public Boolean testPositionComplete = false;
        /// <summary>
        /// Rigour value recorded while filtering channel-to-head ratios, stored multiplied by 100
        /// and shown as precision = 100 minus it. The Temp copy is taken when the horizontal stage
        /// succeeds and restored by ResetCalibracaoVertical(false).
        /// </summary>
        double maiorDistanciaRigorosidade = 0, maiorRigorosidadeTemp = 0;
        /// <summary>
        /// These events are raised from whichever thread runs the raising code: the serial event
        /// thread for NewData, the pool thread of the horizontal retry loop or the serial thread
        /// for AttGraph and ChangeState_Play, and the caller's thread for resets.
        /// </summary>
        public event USB_Down USB_Drop;
        public event TestFenledor IsFenledor;
        public event Aquisicao_DataReceived NewData;
        public event AtualizaGrafico AttGraph;
        public event PrimeiraParteCalib_Finalizado ChangeState_Play;

        /// <summary>
        /// Double buffering draws each frame off-screen before showing it, and the Resize handler
        /// asks for a repaint when the size changes.
        /// </summary>
        public AquisicaoSerial()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            this.Resize += new System.EventHandler(this.AquisicaoSerial_Resize);
        }

        /// <summary>
        /// Repaints after a resize only while nothing is playing; while isPlaying is true, no
        /// repaint is requested from here.
        /// </summary>
        private void AquisicaoSerial_Resize(object sender, EventArgs e)
        {
            if (!isPlaying) Invalidate();
        }
        /// <summary>
        /// Reports the result of the connection check; accepted carries the current isFenledor
        /// value, whether true or false.
        /// </summary>
        public virtual void OnIsFenledor(EventArgs e, Boolean accepted)
        {
            IsFenledor?.Invoke(this, e, accepted);
        }
        /// <summary>
        /// The 500 ms wait gives the device time to send lines that set isFenledor. A timeout handler
        /// that already ran the ping sets cancela, so this method does not run it a second time.
        /// </summary>
        public async void TestaSerial()
        {
            // Because this is async void, it returns to the caller at this delay, and the caller
            // cannot await the check or observe its exceptions.
            await Task.Delay(500);
            if (!cancela)
                TestePing();
        }
        /// <summary>
        /// Closes the port when no valid line has arrived yet, then raises IsFenledor with the flag
        /// in both cases, so listeners also learn of a successful check.
        /// </summary>
        private void TestePing()
        {
            if (!isFenledor)
                CloseSerial();
            OnIsFenledor(new EventArgs(), isFenledor);
        }

        /// <summary>
        /// True once the horizontal calculation has stored head peaks; it asks the current Picos
        /// object, which each calculation and each ClearVetores replaces.
        /// </summary>
        public Boolean GetStatusCalibracaoHorizontal()
        {
            return picosHeadHorizontal.GetStatus();
        }
        public Boolean GetStatusCalibracaoVertical()
        {
            return picosHeadVertical.GetStatus();
        }
        /// <summary>
        /// Builds a closed triangle that fills bounds and points toward lado: the tip sits at the
        /// middle of one side and the base spans the opposite side. For bounds (0,0,60,30) and
        /// Direita the points are (0,0), (0,30) and the tip (60,15). Each call returns a new path.
        /// </summary>
        private GraphicsPath Triangle(System.Drawing.RectangleF bounds, Seta lado)
        {
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();

            if (lado == Seta.Cima)
            {
                graphicsPath.AddLine(new PointF(bounds.X + (bounds.Width / 2), bounds.Y), new PointF(bounds.X, bounds.Y + bounds.Height));
                graphicsPath.AddLine(new PointF(bounds.X, bounds.Y + bounds.Height), new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height));
                graphicsPath.AddLine(new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), new PointF(bounds.X + (bounds.Width / 2), bounds.Y));
            }
            else if (lado == Seta.Direita)
            {
                graphicsPath.AddLine(new PointF(bounds.X, bounds.Y), new PointF(bounds.X, bounds.Y + bounds.Height));
                graphicsPath.AddLine(new PointF(bounds.X, bounds.Y + bounds.Height), new PointF(bounds.X + bounds.Width, bounds.Y + (bounds.Height / 2)));
                graphicsPath.AddLine(new PointF(bounds.X + bounds.Width, bounds.Y + (bounds.Height / 2)), new PointF(bounds.X, bounds.Y));
            }
            else if (lado == Seta.Baixo)
            {
                graphicsPath.AddLine(new PointF(bounds.X, bounds.Y), new PointF(bounds.X + bounds.Width, bounds.Y));
                graphicsPath.AddLine(new PointF(bounds.X + bounds.Width, bounds.Y), new PointF(bounds.X + (bounds.Width / 2), bounds.Y + bounds.Height));
                graphicsPath.AddLine(new PointF(bounds.X + (bounds.Width / 2), bounds.Y + bounds.Height), new PointF(bounds.X, bounds.Y));
            }
            else if (lado == Seta.Esquerda)
            {
                graphicsPath.AddLine(new PointF(bounds.X + bounds.Width, bounds.Y), new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height));
                graphicsPath.AddLine(new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), new PointF(bounds.X, bounds.Y + (bounds.Height / 2)));
                graphicsPath.AddLine(new PointF(bounds.X, bounds.Y + (bounds.Height / 2)), new PointF(bounds.X + bounds.Width, bounds.Y));
            }
            graphicsPath.CloseFigure();
            return graphicsPath;
        }
        /// <summary>
        /// Direction handed to Triangle; OnPaint uses all four values for the target arrows.
        /// </summary>
        private enum Seta : ushort
        {
            Esquerda = 0,
            Cima = 1,
            Direita = 2,
            Baixo = 3
        };
        /// <summary>
        /// Paints one frame from the shared state: a rounded background, then either the waiting
        /// message, the configuring message, the calibration view chosen by orientacao, or the
        /// measuring view with eyes, head marker and test targets. Positions are offsets from the
        /// control's centre, and because screen Y grows downward an angle is subtracted from Height
        /// / 2 to move a mark up.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Anti-aliasing smooths the circles, arcs and arrow edges drawn below.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Paired with the ResumeLayout at the end of the method, bracketing the whole drawing.
            SuspendLayout();
            // Inset by one pixel on every side so the rounded outline, with corner radius 12, is
            // not cut off at the control edge.
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(new Point(1, 1), new Size(Width - 2, Height - 2));
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(brush, RoundedRect(rectangle, 12));
            }
            if (isOpen)
            {
                // Pixel factors for the calibration view. bytesPorGrau1 is an integer division and
                // is the sideways offset of each preview eye from the centre, e.g. 80 px at Height
                // 400; bytesPorGrauResultanteHorizontal maps one head-angle unit to pixels, 8 px
                // at Height 400, so the ±20 band spans 320 px.
                int bytesPorGrau1 = Height / 5;
                float bytesPorGrau2H = Height / 24576f;
                float bytesPorGrau3H = Height / 15000f;
                float bytesPorGrau2V = Height / 12750f;
                float bytesPorGrauResultanteHorizontal = Height / 50f;
                // Any exception while drawing is written to the console and the rest of the frame
                // is skipped, so one bad value does not stop later repaints.
                try
                {
                    PointF pontoGiroscopio = new PointF(0, 0);
                    // While offsets are being sampled nothing else is drawn; the orange dot sits
                    // 15 px in from the top-right corner.
                    if (calibAcelerometroOn)
                    {
                        e.Graphics.FillEllipse(Brushes.Orange, new System.Drawing.Rectangle(new Point(Width - 20 - 15, 15), new Size(20, 20)));
                        // Escreve o texto inicial para o usuário
                        String texto = "Configurando sensores...";
                        Font font = new Font("Arial", 14);
                        SizeF medida = e.Graphics.MeasureString(texto, font);
                        e.Graphics.DrawString(texto, font, Brushes.White,
                            new PointF(Width / 2 - medida.Width / 2, Height / 2 - medida.Height / 2));
                    }
                    else
                    {
                        if (!calibracaoFinalizada)
                        {
                            // The result message is centred on the upper eighth of the control and
                            // only drawn while no calibration window is running.
                            if (resultadoCalibracaoText != "" && !isPlaying)
                            {
                                // Escreve o texto inicial para o usuário
                                SizeF medida = e.Graphics.MeasureString(resultadoCalibracaoText, new Font("Arial", 10));
                                e.Graphics.DrawString(resultadoCalibracaoText, new Font("Arial", 10), Brushes.White,
                                    new Point(Width / 2 - (int)medida.Width / 2, Height / 8 - (int)medida.Height / 2));
                            }

                            // Head marker position before a branch fixes one axis; Y is subtracted
                            // because screen Y grows downward.
                            pontoGiroscopio.X = Width / 2f + dataHit.posicaoCabeca.X * bytesPorGrauResultanteHorizontal;
                            pontoGiroscopio.Y = Height / 2f - dataHit.posicaoCabeca.Y * bytesPorGrauResultanteHorizontal;

                            // Horizontal window: a band from -20 to +20 units around the centre,
                            // the countdown or outline, a scale, the extremes reached so far and
                            // the current head angle.
                            if (orientacao == Calibracao.Orientacao.Horizontal)
                            {

                                // Left half of the band, fading at alpha 100 from MainColor at -20
                                // units to its complement at the centre.
                                using (LinearGradientBrush brushLineIn = new LinearGradientBrush(
                                   new PointF(Width / 2f - (20 * bytesPorGrauResultanteHorizontal), Height / 2f),
                                   new PointF(Width / 2f + 1f, Height / 2f),
                                   Color.FromArgb(100, MainColor),
                                   Color.FromArgb(100,
                                   255 - MainColor.R,
                                   255 - MainColor.G,
                                   255 - MainColor.B)
                                ))
                                {
                                    e.Graphics.FillRectangle(brushLineIn, new RectangleF(
                                        new PointF(Width / 2f - (20 * bytesPorGrauResultanteHorizontal), Height / 2f - 15),
                                        new SizeF(20 * bytesPorGrauResultanteHorizontal, 30)));
                                }

                                // Right half, the mirror fade from the complement at the centre
                                // back to MainColor at +20 units.
                                using (LinearGradientBrush brushLineOut = new LinearGradientBrush(new PointF(Width / 2f - 1f, Height / 2f),
                                    new PointF(Width / 2f + (20 * bytesPorGrauResultanteHorizontal), Height / 2f),
                                    Color.FromArgb(100, 255 - MainColor.R, 255 - MainColor.G, 255 - MainColor.B),
                                    Color.FromArgb(100, MainColor)))
                                {
                                    e.Graphics.FillRectangle(brushLineOut, new RectangleF(new PointF(Width / 2f, Height / 2f - 15),
                                        new SizeF(20f * bytesPorGrauResultanteHorizontal, 30)));
                                }
                                // After 5 s the band gets a white outline, marking the recording
                                // span; before that a countdown is drawn. At 2300 ms the digit is
                                // 5 − (int)2.3 = 3, so the digits run 5, 4, 3, 2, 1.
                                if (isPlaying && ((dataHit.now - startCalib) > 5000))
                                    e.Graphics.DrawRectangle(Pens.White, new Rectangle(new Point((int)(Width / 2f - (20f * bytesPorGrauResultanteHorizontal)), (int)(Height / 2f - 15)),
                                    new Size((int)(40 * bytesPorGrauResultanteHorizontal), 30)));
                                else if (isPlaying)
                                {
                                    SizeF medidaCountDown = e.Graphics.MeasureString((5 - (int)((dataHit.now - startCalib) / 1000d)).ToString(), new Font("Arial", 40));
                                    using (SolidBrush brushTextCountDown = new SolidBrush(Color.FromArgb(170, MainColor)))
                                    {
                                        e.Graphics.DrawString((5 - (int)((dataHit.now - startCalib) / 1000d)).ToString(), new Font("Arial", 40), brushTextCountDown, new PointF(
                           Width / 2 - (medidaCountDown.Width / 2f),
                           ((3 * Height) / 4) - (medidaCountDown.Height / 2f)));
                                    }
                                }

                                // Nine labels, from -20 to 20 in steps of 5, each centred on its
                                // position along the band.
                                for (int i = -20; i <= 20; i += 5)
                                {
                                    var medidaString = e.Graphics.MeasureString(i + "°", new Font("Arial", 9));
                                    e.Graphics.DrawString(i + "°", new Font("Arial", 9), Brushes.White, new PointF(
                                        Width / 2f + (i * bytesPorGrauResultanteHorizontal) - (medidaString.Width / 2f),
                                        Height / 2f - (medidaString.Height / 2f)));
                                }
                                // Only the horizontal axis moves in this window, so the marker is
                                // pinned to the vertical centre.
                                pontoGiroscopio.Y = Height / 2f;
                                // Because menorTemp ≤ 0 ≤ maiorTemp, no value can be below one and
                                // above the other at the same time, so the else-if misses nothing.
                                if (dataHit.posicaoCabeca.X < menorTemp)
                                    menorTemp = dataHit.posicaoCabeca.X;
                                else if (dataHit.posicaoCabeca.X > maiorTemp)
                                    maiorTemp = dataHit.posicaoCabeca.X;

                                // White bars 50 px tall at the lowest and highest angle reached in
                                // this window, showing how far the swing has gone on each side.
                                using (Pen penMenor = new Pen(Color.White, 3))
                                {
                                    e.Graphics.DrawLine(penMenor, new PointF(Width / 2f + (menorTemp * bytesPorGrauResultanteHorizontal),
                                        Height / 2f + 25), new PointF(Width / 2f + (menorTemp * bytesPorGrauResultanteHorizontal),
                                        Height / 2f - 25));
                                }
                                using (Pen penMaior = new Pen(Color.White, 3))
                                {
                                    e.Graphics.DrawLine(penMaior, new PointF(Width / 2f + (maiorTemp * bytesPorGrauResultanteHorizontal),
                                    Height / 2f + 25), new PointF(Width / 2f + (maiorTemp * bytesPorGrauResultanteHorizontal),
                                    Height / 2f - 25));
                                }
                                // Current head marker: a 5 px wide bar, 50 px tall, at the head
                                // angle.
                                using (Pen penHorizontal = new Pen(Color.White, 5))
                                {
                                    e.Graphics.DrawLine(penHorizontal, new PointF(pontoGiroscopio.X, pontoGiroscopio.Y - 25),
                                        new PointF(pontoGiroscopio.X, pontoGiroscopio.Y + 25));
                                }
                                using (Pen penHorizontal = new Pen(Color.White, 5))
                                {
                                    e.Graphics.DrawLine(penHorizontal, new PointF(pontoGiroscopio.X, pontoGiroscopio.Y - 25),
                                        new PointF(pontoGiroscopio.X, pontoGiroscopio.Y + 25));
                                }
                                // Current angle truncated to an integer, printed above the marker
                                // bar.
                                var medidaValueGraus = e.Graphics.MeasureString(((int)dataHit.posicaoCabeca.X) + "°", new Font("Arial", 12));
                                e.Graphics.DrawString(((int)dataHit.posicaoCabeca.X) + "°", new Font("Arial", 12), Brushes.White,
                                    new PointF(pontoGiroscopio.X - (medidaValueGraus.Width / 2) + 3,
                                    pontoGiroscopio.Y - 25 - medidaValueGraus.Height - 9));
                            }
                            else if (orientacao == Calibracao.Orientacao.Vertical)
                            {

                                // Vertical window: the same band turned upright, reusing the
                                // horizontal pixel factor, so one unit covers the same number of
                                // pixels on both axes.
                                using (LinearGradientBrush brushLineIn = new LinearGradientBrush(
                                    new PointF(Width / 2f, Height / 2f - (20 * bytesPorGrauResultanteHorizontal)),
                                    new PointF(Width / 2f, Height / 2f + 1f),
                                    Color.FromArgb(100, MainColor),
                                    Color.FromArgb(100,
                                    255 - MainColor.R,
                                    255 - MainColor.G,
                                    255 - MainColor.B)
                                ))
                                {
                                    e.Graphics.FillRectangle(brushLineIn, new RectangleF(
                                        new PointF(Width / 2f - 15, Height / 2f - (20f * bytesPorGrauResultanteHorizontal)),
                                        new SizeF(30, 20 * bytesPorGrauResultanteHorizontal)));
                                }

                                using (LinearGradientBrush brushLineOut = new LinearGradientBrush(new PointF(Width / 2f, Height / 2f - 1f),
                                    new PointF(Width / 2f, Height / 2f + (20f * bytesPorGrauResultanteHorizontal)),
                                    Color.FromArgb(100, 255 - MainColor.R, 255 - MainColor.G, 255 - MainColor.B),
                                    Color.FromArgb(100, MainColor)))
                                {
                                    e.Graphics.FillRectangle(brushLineOut, new RectangleF(new PointF(Width / 2f - 15, Height / 2f),
                                        new SizeF(30f, 20f * bytesPorGrauResultanteHorizontal)));
                                }

                                // Same 5 s outline and countdown as the horizontal window; here
                                // the countdown sits at three quarters of the width instead of
                                // three quarters of the height.
                                if (isPlaying && ((dataHit.now - startCalib) > 5000))
                                    e.Graphics.DrawRectangle(Pens.White, new Rectangle(
                                        new Point((int)(Width / 2f - 15), (int)(Height / 2f - (20f * bytesPorGrauResultanteHorizontal))),
                                    new Size(30, (int)(40 * bytesPorGrauResultanteHorizontal))));
                                else if (isPlaying)
                                {
                                    SizeF medidaCountDown = e.Graphics.MeasureString((5 - (int)((dataHit.now - startCalib) / 1000d)).ToString(), new Font("Arial", 40));
                                    using (SolidBrush brushTextCountDown = new SolidBrush(Color.FromArgb(170, MainColor)))
                                    {
                                        e.Graphics.DrawString((5 - (int)((dataHit.now - startCalib) / 1000d)).ToString(), new Font("Arial", 40), brushTextCountDown, new PointF(
                           ((3 * Width) / 4) - (medidaCountDown.Width / 2),
                           Height / 2 - (medidaCountDown.Height / 2)));
                                    }
                                }

                                // Labels run upward for positive values, because each position is
                                // subtracted from the vertical centre.
                                for (int i = -20; i <= 20; i += 5)
                                {
                                    var medidaString = e.Graphics.MeasureString(i + "°", new Font("Arial", 9));
                                    e.Graphics.DrawString(i + "°", new Font("Arial", 9), Brushes.White, new PointF(
                                        Width / 2f - (medidaString.Width / 2f),
                                        Height / 2f - i * bytesPorGrauResultanteHorizontal - (medidaString.Height / 2f)));
                                }
                                // Only the vertical axis moves here, so the marker is pinned to
                                // the horizontal centre.
                                pontoGiroscopio.X = Width / 2f;
                                // Same extreme tracking as the horizontal window, now on the
                                // vertical head angle.
                                if (dataHit.posicaoCabeca.Y < menorTemp)
                                    menorTemp = dataHit.posicaoCabeca.Y;
                                else if (dataHit.posicaoCabeca.Y > maiorTemp)
                                    maiorTemp = dataHit.posicaoCabeca.Y;

                                using (Pen penMenor = new Pen(Color.White, 3))
                                {
                                    e.Graphics.DrawLine(penMenor, new PointF(Width / 2f - 25, Height / 2f - (menorTemp * bytesPorGrauResultanteHorizontal)),
                                        new PointF(Width / 2f + 25, Height / 2f - (menorTemp * bytesPorGrauResultanteHorizontal)));
                                }
                                using (Pen penMaior = new Pen(Color.White, 3))
                                {
                                    e.Graphics.DrawLine(penMaior, new PointF(Width / 2f - 25, Height / 2f - (maiorTemp * bytesPorGrauResultanteHorizontal)),
                                        new PointF(Width / 2f + 25, Height / 2f - (maiorTemp * bytesPorGrauResultanteHorizontal)));
                                }

                                using (Pen penVertical = new Pen(Color.White, 5))
                                {
                                    e.Graphics.DrawLine(penVertical, new PointF(pontoGiroscopio.X - 25, pontoGiroscopio.Y),
                                        new PointF(pontoGiroscopio.X + 25, pontoGiroscopio.Y));
                                }
                                // Vertical angle label, printed to the right of the marker bar and
                                // centred on it.
                                var medidaValueGraus = e.Graphics.MeasureString(((int)dataHit.posicaoCabeca.Y) + "°", new Font("Arial", 12));
                                e.Graphics.DrawString(((int)dataHit.posicaoCabeca.Y) + "°", new Font("Arial", 12), Brushes.White,
                                    new PointF(pontoGiroscopio.X + 25 + 9,
                                    pontoGiroscopio.Y - (medidaValueGraus.Height / 2)));
                            }
                            else if (orientacao == Calibracao.Orientacao.Nenhuma)
                            {
                                // Idle view between windows: one dot per head peak, using the
                                // values recorded in listCalibHeadHorizontal. Those were stored
                                // negated, and subtracting them here puts each dot back on the
                                // head's own side; the 1.5 factor enlarges the spread.
                                if (picosHeadHorizontal.GetStatus())
                                {
                                    for (int i = 0; i < picosHeadHorizontal.GetMin().Count; i++)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new RectangleF(new PointF(
                                                Width / 2f - ((float)calibracao.listCalibHeadHorizontal[picosHeadHorizontal.GetMin()[i]] * bytesPorGrauResultanteHorizontal * 1.5f) - 3,
                                                Height / 2f - 3),
                                                new SizeF(6, 6)));
                                        }
                                    }
                                    for (int i = 0; i < picosHeadHorizontal.GetMax().Count; i++)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new RectangleF(new PointF(
                                                Width / 2f - ((float)calibracao.listCalibHeadHorizontal[picosHeadHorizontal.GetMax()[i]] * bytesPorGrauResultanteHorizontal * 1.5f) - 3,
                                                Height / 2f - 3),
                                                new SizeF(6, 6)));
                                        }
                                    }
                                    // Tolerance circle around each mean, with diameter
                                    // desvioMaxAceitavel × pixels-per-unit × 1.5, e.g. 2 × 8 × 1.5
                                    // = 24 px at Height 400. A mean of exactly 0, which is also
                                    // its value when no peaks were found, draws no circle.
                                    if (picosHeadHorizontal.mediaMax != 0)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor))
                                        {
                                            e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(
                                                Width / 2f - ((float)picosHeadHorizontal.mediaMax * bytesPorGrauResultanteHorizontal) * 1.5f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2),
                                                Height / 2f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2)),
                                                new SizeF((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f, (float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f)));
                                        }
                                    }

                                    if (picosHeadHorizontal.mediaMin != 0)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor))
                                        {
                                            e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(
                                                Width / 2f - ((float)picosHeadHorizontal.mediaMin * bytesPorGrauResultanteHorizontal) * 1.5f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2),
                                                Height / 2f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2)),
                                                new SizeF((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f, (float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f)));
                                        }
                                    }
                                }
                                // Vertical peaks along the vertical axis: the values were stored
                                // negated and are added to the centre here, so a positive head
                                // angle still lands above it.
                                if (picosHeadVertical.GetStatus())
                                {
                                    for (int i = 0; i < picosHeadVertical.GetMin().Count; i++)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new RectangleF(new PointF(
                                                Width / 2f - 3,
                                                Height / 2f + ((float)calibracao.listCalibHeadVertical[picosHeadVertical.GetMin()[i]] * bytesPorGrauResultanteHorizontal * 1.5f) - 3),
                                                new SizeF(6, 6)));
                                        }
                                    }
                                    for (int i = 0; i < picosHeadVertical.GetMax().Count; i++)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new RectangleF(new PointF(
                                                Width / 2f - 3,
                                                Height / 2f + ((float)calibracao.listCalibHeadVertical[picosHeadVertical.GetMax()[i]] * bytesPorGrauResultanteHorizontal * 1.5f) - 3),
                                                new SizeF(6, 6)));
                                        }
                                    }
                                    if (picosHeadVertical.mediaMax != 0)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor))
                                        {
                                            e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(
                                                Width / 2f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2),
                                                Height / 2f + ((float)picosHeadVertical.mediaMax * bytesPorGrauResultanteHorizontal) * 1.5f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2)),
                                                new SizeF((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f, (float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f)));
                                        }
                                    }
                                    if (picosHeadVertical.mediaMin != 0)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor))
                                        {
                                            e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(
                                                Width / 2f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2),
                                                Height / 2f + ((float)picosHeadVertical.mediaMin * bytesPorGrauResultanteHorizontal) * 1.5f - (((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal) * 1.5f / 2)),
                                                new SizeF((float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f, (float)desvioMaxAceitavel * bytesPorGrauResultanteHorizontal * 1.5f)));
                                        }
                                    }
                                }
                                // Before channel-1 peaks exist, faint preview eyes follow the
                                // centred electrode values: electrode 1 moves both eyes sideways
                                // and the sum of electrodes 2 and 3 moves both vertically, each
                                // eye offset bytesPorGrau1 pixels left or right of the centre.
                                if (!picosCanal1Horizontal.GetStatus())
                                {
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, Color.Gainsboro)))
                                    {
                                        // The ball, iris and pupil use Height/24576, Height/15000
                                        // and Height/12750, so for the same reading the pupil
                                        // moves most and the ball least.
                                        e.Graphics.FillEllipse(brush, new RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau2H - bytesPorGrau1 - tamanhoEllipseGlobo / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau2H - tamanhoEllipseGlobo / 2f), new System.Drawing.Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                                    }
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, MainColor)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau3H - bytesPorGrau1 - tamanhoEllipseIris / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau3H - tamanhoEllipseIris / 2f), new System.Drawing.Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                                    }
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(20, Color.Black)))
                                    {
                                        e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau3H - bytesPorGrau1 - tamanhoEllipseIris / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau3H - tamanhoEllipseIris / 2f), new System.Drawing.Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                                    }

                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, Color.Black)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau2V - bytesPorGrau1 - tamanhoEllipsePupila / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau2V - tamanhoEllipsePupila / 2f), new System.Drawing.Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                                    }
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, Color.Gainsboro)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau2H + bytesPorGrau1 - tamanhoEllipseGlobo / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau2H - tamanhoEllipseGlobo / 2f), new System.Drawing.Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                                    }
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, MainColor)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau3H + bytesPorGrau1 - tamanhoEllipseIris / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau3H - tamanhoEllipseIris / 2f), new System.Drawing.Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                                    }
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(20, Color.Black)))
                                    {
                                        e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau3H + bytesPorGrau1 - tamanhoEllipseIris / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau3H - tamanhoEllipseIris / 2f), new System.Drawing.Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                                    }

                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, Color.Black)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + valueEletrodo1 * bytesPorGrau2V + bytesPorGrau1 - tamanhoEllipsePupila / 2f,
                                            Height / 2f - (valueEletrodo2 + valueEletrodo3) * bytesPorGrau2V - tamanhoEllipsePupila / 2f), new System.Drawing.Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));
                                    }
                                }
                                // The faint head marker in the idle view is shown only while there
                                // is no result message.
                                if (String.Equals(resultadoCalibracaoText, ""))
                                {
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(40, MainColor)))
                                    {
                                        e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(pontoGiroscopio.X - 10, pontoGiroscopio.Y - 10), new System.Drawing.Size(20, 20)));
                                    }
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(40, Color.White)))
                                    {
                                        e.Graphics.DrawEllipse(pen, new System.Drawing.RectangleF(new PointF(pontoGiroscopio.X - 10, pontoGiroscopio.Y - 10), new System.Drawing.Size(20, 20)));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Measuring view with its own factors; at Height 400 one head unit is
                            // 4 px, and eye positions are doubled before scaling.
                            bytesPorGrauResultanteHorizontal = Height / 100f;
                            bytesPorGrau2H = Height / 1100f;
                            bytesPorGrau3H = Height / 630f;
                            bytesPorGrau2V = Height / 490f;
                            // Left eye: grey ball, MainColor iris with a dark outline, then the
                            // black pupil, each layer shifted by its own factor around a point
                            // bytesPorGrau1 left of the centre.
                            e.Graphics.FillEllipse(Brushes.Gainsboro,
                            new RectangleF(new PointF(Width / 2f + posicaoOlhoEsquerdo.X * 2f * bytesPorGrau2H - bytesPorGrau1 - tamanhoEllipseGlobo / 2f,
                        Height / 2f - posicaoOlhoEsquerdo.Y * 2f * bytesPorGrau2H - tamanhoEllipseGlobo / 2f),
                    new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                            {
                                e.Graphics.FillEllipse(brush, new RectangleF(new PointF(Width / 2f + posicaoOlhoEsquerdo.X * 2f * bytesPorGrau3H - bytesPorGrau1 - tamanhoEllipseIris / 2f,
                            Height / 2f - posicaoOlhoEsquerdo.Y * 2f * bytesPorGrau3H - tamanhoEllipseIris / 2f),
                        new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + posicaoOlhoEsquerdo.X * 2f * bytesPorGrau3H - bytesPorGrau1 - tamanhoEllipseIris / 2f,
                            Height / 2f - posicaoOlhoEsquerdo.Y * 2f * bytesPorGrau3H - tamanhoEllipseIris / 2f), new System.Drawing.Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(
                                Width / 2f + posicaoOlhoEsquerdo.X * 2f * bytesPorGrau2V - bytesPorGrau1 - tamanhoEllipsePupila / 2f,
                                Height / 2f - posicaoOlhoEsquerdo.Y * 2f * bytesPorGrau2V - tamanhoEllipsePupila / 2f),
                            new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));

                            // Right eye, the same layers around a point bytesPorGrau1 right of the
                            // centre.
                            e.Graphics.FillEllipse(Brushes.Gainsboro,
                           new RectangleF(new PointF(
                               Width / 2f + posicaoOlhoDireito.X * 2f * bytesPorGrau2H + bytesPorGrau1 - tamanhoEllipseGlobo / 2f,
                       Height / 2f - posicaoOlhoDireito.Y * 2f * bytesPorGrau2H - tamanhoEllipseGlobo / 2f),
                   new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));
                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                            {
                                e.Graphics.FillEllipse(brush, new RectangleF(new PointF(
                                    Width / 2f + posicaoOlhoDireito.X * 2f * bytesPorGrau3H + bytesPorGrau1 - tamanhoEllipseIris / 2f,
                            Height / 2f - posicaoOlhoDireito.Y * 2f * bytesPorGrau3H - tamanhoEllipseIris / 2f),
                        new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black)))
                            {
                                e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + posicaoOlhoDireito.X * 2f * bytesPorGrau3H + bytesPorGrau1 - tamanhoEllipseIris / 2f,
                            Height / 2f - posicaoOlhoDireito.Y * 2f * bytesPorGrau3H - tamanhoEllipseIris / 2f),
                        new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
                            }
                            e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(
                                Width / 2f + posicaoOlhoDireito.X * 2f * bytesPorGrau2V + bytesPorGrau1 - tamanhoEllipsePupila / 2f,
                                Height / 2f - posicaoOlhoDireito.Y * 2f * bytesPorGrau2V - tamanhoEllipsePupila / 2f),
                            new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));

                            // Head marker position, clamped to the control bounds so a large angle
                            // still shows at the edge.
                            pontoGiroscopio.X = Width / 2f + (dataHit.posicaoCabeca.X * bytesPorGrauResultanteHorizontal);
                            pontoGiroscopio.Y = Height / 2f - (dataHit.posicaoCabeca.Y * bytesPorGrauResultanteHorizontal);
                            if (pontoGiroscopio.X > Width)
                                pontoGiroscopio.X = Width;
                            else if (pontoGiroscopio.X < 0)
                                pontoGiroscopio.X = 0;
                            if (pontoGiroscopio.Y > Height)
                                pontoGiroscopio.Y = Height;
                            else if (pontoGiroscopio.Y < 0)
                                pontoGiroscopio.Y = 0;
                            // Test display, drawn while a hold is running or after one has
                            // completed; otherwise the plain target view below is drawn.
                            if (testingPosition || testPositionComplete)
                            {
                                // While a hold runs the region comes from preSelectedProva; after
                                // it completes it comes from provaSelected.
                                if ((testingPosition && preSelectedProva == HitClass.Regiao.Lateral) ||
                                    (testPositionComplete && provaSelected == HitClass.Regiao.Lateral))
                                {
                                    // Grey ring at the Lateral target. With Y -30 and 4 px per
                                    // unit at Height 400, it sits 120 px below the centre, since
                                    // Height / 2 − (−30 × 4) = Height / 2 + 120.
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f - 15,
                                            Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15),
                                            new Size(30, 30)));
                                    }
                                    if (testingPosition)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            // Progress arc starting at the top (270°); at 40 % it
                                            // sweeps 0.4 × 360 = 144°.
                                            e.Graphics.DrawArc(pen, new RectangleF(new PointF(Width / 2f - 15,
                                                Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15),
                                                new Size(30, 30)),
                                                270, (float)((percentTimeInPosition / 100f) * 360));
                                        }
                                    }
                                    else if (testPositionComplete)
                                    {
                                        // Full MainColor ring once the hold is complete.
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f - 15,
                                                Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15),
                                                new Size(30, 30)));
                                        }
                                    }

                                    // ponto de estabilização
                                    if (estabilizacao)
                                    {
                                        // Green when both eyes are inside the ±3 window.
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, 215, 50)))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f - 10,
                                                Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    else
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f - 10,
                                                Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    e.Graphics.DrawEllipse(Pens.White, new System.Drawing.RectangleF(new PointF(Width / 2f - 10,
                                                Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 10),
                                                new Size(20, 20)));

                                    // Outline arrows left and right of the target, each Width / 10
                                    // long, marking the full scale for the filled velocity arrows
                                    // drawn next.
                                    using (SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(70, Color.White)))
                                    {
                                        var triangulo = new RectangleF(new PointF(Width / 2f - 30 - Width / 10f, Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15), new SizeF(Width / 10f, 30));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Esquerda));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Esquerda));
                                        }

                                        triangulo = new RectangleF(new PointF(Width / 2f + 30, Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15), new SizeF(Width / 10f, 30));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Direita));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Direita));
                                        }
                                    }

                                    // Filled arrow on the side of the head's horizontal velocity,
                                    // where 250 fills the outline. With velocity −125 and Width
                                    // 600 the arrow is 125 / 250 × 600 / 10 = 30 px pointing left;
                                    // speeds above 250 draw past the outline.
                                    if (testPositionComplete)
                                    {
                                        if (dataHit.velocidadeCabeca.X < 0)
                                        {
                                            var tamanhoSeta = (-dataHit.velocidadeCabeca.X) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f - 30 - tamanhoSeta, Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15), new SizeF(tamanhoSeta, 30));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Esquerda));
                                            }
                                        }
                                        else if (dataHit.velocidadeCabeca.X >= 0)
                                        {
                                            var tamanhoSeta = (dataHit.velocidadeCabeca.X) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f + 30, Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15), new SizeF(tamanhoSeta, 30));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Direita));
                                            }
                                        }
                                    }

                                }
                                else if ((testingPosition && preSelectedProva == HitClass.Regiao.PeAd) ||
                                    (testPositionComplete && provaSelected == HitClass.Regiao.PeAd))
                                {
                                    // PeAd: rings at both side targets; only the left target,
                                    // entry 1, shows hold progress and the stabilisation dot.
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }
                                    if (testingPosition)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            e.Graphics.DrawArc(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15,
                                                Height / 2f - 15),
                                                new Size(30, 30)),
                                                270, (float)((percentTimeInPosition / 100f) * 360));
                                        }
                                    }
                                    else if (testPositionComplete)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15,
                                                Height / 2f - 15),
                                                new Size(30, 30)));
                                        }
                                    }
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }

                                    if (estabilizacao)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, 215, 50)))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    else
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    e.Graphics.DrawEllipse(Pens.White, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));

                                    // Outline arrows: down below the left target and up above the
                                    // right target, each Width / 10 long.
                                    using (SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, Color.White)))
                                    {
                                        var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f + 30), new SizeF(30, Width / 10f));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Baixo));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Baixo));
                                        }

                                        triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f - 30 - Width / 10f), new SizeF(30, Width / 10f));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Cima));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Cima));
                                        }
                                    }

                                    if (testPositionComplete)
                                    {
                                        // Vertical velocity selects the arrow: zero or positive
                                        // fills the down arrow under the left target, negative
                                        // fills the up arrow above the right target, each scaled
                                        // with 250 as the full outline length.
                                        if (dataHit.velocidadeCabeca.Y >= 0)
                                        {
                                            var tamanhoSeta = (dataHit.velocidadeCabeca.Y) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f + 30), new SizeF(30, tamanhoSeta));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Baixo));
                                            }
                                        }
                                        else if (dataHit.velocidadeCabeca.Y < 0)
                                        {
                                            var tamanhoSeta = (-dataHit.velocidadeCabeca.Y) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f - 30 - tamanhoSeta), new SizeF(30, tamanhoSeta));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Cima));
                                            }
                                        }
                                    }
                                }
                                else if ((testingPosition && preSelectedProva == HitClass.Regiao.AePd) ||
                                    (testPositionComplete && provaSelected == HitClass.Regiao.AePd))
                                {
                                    // AePd mirrors PeAd: progress and stabilisation dot on the
                                    // right target, entry 2, and only a ring on the left one.
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }
                                    if (testingPosition)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            e.Graphics.DrawArc(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15,
                                                Height / 2f - 15),
                                                new Size(30, 30)),
                                                270, (float)((percentTimeInPosition / 100f) * 360));
                                        }
                                    }
                                    else if (testPositionComplete)
                                    {
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(MainColor, 10))
                                        {
                                            e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15,
                                                Height / 2f - 15),
                                                new Size(30, 30)));
                                        }
                                    }
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }

                                    if (estabilizacao)
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, 215, 50)))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    else
                                    {
                                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                        {
                                            e.Graphics.FillEllipse(brush, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));
                                        }
                                    }
                                    e.Graphics.DrawEllipse(Pens.White, new System.Drawing.RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 10, Height / 2f - 10),
                                                new Size(20, 20)));

                                    using (SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, Color.White)))
                                    {
                                        var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f + 30), new SizeF(30, Width / 10f));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Baixo));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Baixo));
                                        }

                                        triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f - 30 - Width / 10f), new SizeF(30, Width / 10f));
                                        e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Cima));
                                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.White, 2))
                                        {
                                            e.Graphics.DrawPath(pen, Triangle(triangulo, Seta.Cima));
                                        }
                                    }

                                    // Velocity arrows swapped relative to PeAd: zero or positive
                                    // points down under the right target, negative points up above
                                    // the left target.
                                    if (testPositionComplete)
                                    {
                                        if (dataHit.velocidadeCabeca.Y >= 0)
                                        {
                                            var tamanhoSeta = (dataHit.velocidadeCabeca.Y) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f + 30), new SizeF(30, tamanhoSeta));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Baixo));
                                            }
                                        }
                                        else if (dataHit.velocidadeCabeca.Y < 0)
                                        {
                                            var tamanhoSeta = (-dataHit.velocidadeCabeca.Y) / 250 * Width / 10;
                                            var triangulo = new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15, Height / 2f - 30 - tamanhoSeta), new SizeF(30, tamanhoSeta));

                                            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                            {
                                                e.Graphics.FillPath(brush, Triangle(triangulo, Seta.Cima));
                                            }
                                        }
                                    }
                                }

                                // Side letters placed 30 px outside each side target, drawn for
                                // every test region.
                                String str = "E";
                                Font fonte = new Font("Arial", 14);
                                var medidoString = e.Graphics.MeasureString(str, fonte);
                                e.Graphics.DrawString(str, fonte, Brushes.White,
                                    new PointF(Width / 2f + ((posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 30) - medidoString.Width,
                                        Height / 2f - medidoString.Height / 2));
                                str = "D";
                                medidoString = e.Graphics.MeasureString(str, fonte);
                                e.Graphics.DrawString(str, fonte, Brushes.White,
                                    new PointF(Width / 2f + ((posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) + 30),
                                        Height / 2f - medidoString.Height / 2));
                            }
                            else
                            {
                                // No hold running or completed: while playing, the three grey
                                // target rings and the side letters show where the head can be
                                // held.
                                if (isPlaying)
                                {
                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f - 15,
                                            Height / 2f - (posicaoDestinoMonitoramento[0].Y * bytesPorGrauResultanteHorizontal) - 15),
                                            new Size(30, 30)));
                                    }

                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }

                                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(70, 70, 90), 10))
                                    {
                                        e.Graphics.DrawEllipse(pen, new RectangleF(new PointF(Width / 2f + (posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) - 15,
                                            Height / 2f - 15),
                                            new Size(30, 30)));
                                    }

                                    String str = "E";
                                    Font fonte = new Font("Arial", 14);
                                    var medidoString = e.Graphics.MeasureString(str, fonte);
                                    e.Graphics.DrawString(str, fonte, Brushes.White,
                                        new PointF(Width / 2f + ((posicaoDestinoMonitoramento[1].X * bytesPorGrauResultanteHorizontal) - 30) - medidoString.Width,
                                            Height / 2f - medidoString.Height / 2));
                                    str = "D";
                                    medidoString = e.Graphics.MeasureString(str, fonte);
                                    e.Graphics.DrawString(str, fonte, Brushes.White,
                                        new PointF(Width / 2f + ((posicaoDestinoMonitoramento[2].X * bytesPorGrauResultanteHorizontal) + 30),
                                            Height / 2f - medidoString.Height / 2));
                                }

                                // Head marker, green only when stabilised during play.
                                if (estabilizacao && isPlaying)
                                {
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(50, 215, 50)))
                                    {
                                        e.Graphics.FillEllipse(brush, new RectangleF(new PointF(pontoGiroscopio.X - 10, pontoGiroscopio.Y - 10), new System.Drawing.Size(20, 20)));
                                    }
                                }
                                else
                                {
                                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(MainColor))
                                    {
                                        e.Graphics.FillEllipse(brush, new RectangleF(new PointF(pontoGiroscopio.X - 10, pontoGiroscopio.Y - 10), new System.Drawing.Size(20, 20)));
                                    }
                                }
                                e.Graphics.DrawEllipse(Pens.White, new RectangleF(new PointF(pontoGiroscopio.X - 10, pontoGiroscopio.Y - 10), new System.Drawing.Size(20, 20)));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            else
            {
                // Shown whenever the port is not open.
                var medida = e.Graphics.MeasureString("Aguardando conexão do Fenledor...", new Font("Arial", 14));
                e.Graphics.DrawString("Aguardando conexão do Fenledor...", new Font("Arial", 14), Brushes.White,
        new PointF(Width / 2 - medida.Width / 2,
        Height / 2 - medida.Height / 2));
            }
            ResumeLayout();
        }
        /// <summary>
        /// Builds a rounded rectangle from four 90° arcs, one per corner; consecutive arcs in one
        /// figure are joined by straight lines, and CloseFigure adds the last side. Each arc lives
        /// in a square of side 2 × radius, 24 px for radius 12. Radius 0 returns a plain rectangle.
        /// </summary>
        public GraphicsPath RoundedRect(System.Drawing.Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            System.Drawing.Rectangle arc = new System.Drawing.Rectangle(bounds.Location, size);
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
            // The same square is moved to each corner in turn; the start angles 180, 270, 0 and 90
            // trace the corners clockwise from the top-left.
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
        /// cancela and isFenledor are cleared after listeners run, ready for the next connection test.
        /// </summary>
        public virtual void OnUSB_Drop(EventArgs e)
        {
            // Listeners run before the flags are cleared, so they still see the state of the
            // connection that dropped.
            USB_Drop?.Invoke(this, e);
            cancela = false;
            isFenledor = false;
        }
        /// <summary>
        /// Sets the integrated head angle back to 0 and drops any test selection. Because
        /// posicaoCabeca only accumulates gyro rate times time, any offset error builds up until
        /// this is called.
        /// </summary>
        public void SetZero()
        {
            dataHit.posicaoCabeca = new PointF(0, 0);
            ResetPosition();
        }
        /// <summary>
        /// Polls the port once a second. ConnectSerial starts it on a new Thread, but as an async
        /// void method it only runs there until its first await; later checks continue on
        /// thread-pool threads. It stops when a newer port replaced serialCOM, when CloseSerial
        /// asked it to, or when the port is found closed, the only case that raises USB_Drop.
        /// </summary>
        private async void VerificaSerial()
        {
            SerialPort portaVigiada = serialCOM;
            while (true)
            {
                // A later ConnectSerial opened another port, which has its own watcher.
                if (portaVigiada != serialCOM)
                    break;
                if (flagClosingSerial)
                {
                    // Cleared here so the next watcher is not stopped by an old request.
                    flagClosingSerial = false;
                    break;
                }
                // A port that is closed without a CloseSerial request is reported once through
                // USB_Drop, and the loop ends.
                if (!serialCOM.IsOpen)
                {
                    isOpen = false;
                    OnUSB_Drop(new EventArgs());
                    break;
                }
                await Task.Delay(1000);
            }
        }


        /// <summary>
        /// Opens the named port at 115200 baud and starts a new session: flags and stopwatch are
        /// reset, stored offsets are loaded, two start commands are sent and a watcher thread is
        /// started. If anything throws, for instance when the port cannot be opened, the error is
        /// logged and false is returned.
        /// </summary>
        public Boolean ConnectSerial(String porta)
        {
            try
            {
                cancela = false;
                isFenledor = false;
                flagClosingSerial = false;
                // Restarting here makes every timestamp relative to this connection, which the 5 s
                // and 10 s calibration limits measure against.
                cronometro.Restart();

                indexPort = porta;
                serialCOM = new SerialPort { PortName = indexPort, BaudRate = 115200 };
                // ReadLine in the data handler gives up after 600 ms without a full line and
                // throws TimeoutException, which the handler catches.
                serialCOM.ReadTimeout = 600;
                serialCOM.Open();
                // Bytes that arrived before this point are dropped, so parsing starts with data
                // received after the port opened.
                serialCOM.DiscardInBuffer();
                serialCOM.DiscardOutBuffer();
                serialCOM.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.SerialCOM_DataReceived);
                isOpen = true;

                // Electrode centres and gyro offsets saved by the last sensor calibration are
                // reloaded, so readings are centred without repeating CalibracaoEletrodos or
                // CalibracaoAcelerometro.
                ConfiguracoesSensores configuracoes = new ConfiguracoesSensores();
                calibracao.centroEletrodo1 = (int)configuracoes.GetOffSetEletrodo1();
                calibracao.centroEletrodo2 = (int)configuracoes.GetOffSetEletrodo2();
                calibracao.centroEletrodo3 = (int)configuracoes.GetOffSetEletrodo3();
                calibracao.variacaoXAcelerometro = configuracoes.GetGyroOffSetX();
                calibracao.variacaoYAcelerometro = configuracoes.GetGyroOffSetY();
                // Ativa o serial do Arduino para mandar as leituras
                this.SendCommandToSerial("rsa000000");
                // velocidade alta o fenledor
                this.SendCommandToSerial("ssr45");

                Console.WriteLine("Conectado!");
                // The watcher captures serialCOM as it is at this point and compares against it on
                // every poll.
                Thread thVerificaSerial = new Thread(VerificaSerial);
                thVerificaSerial.Start();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erro ao conectar porta serial.\r\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Writes one command line. Both buffers are cleared first, so a partly received sensor
        /// line is lost, and the call then blocks the calling thread for 100 ms. A closed port only
        /// logs a message; a port never created throws inside the try and is logged as well.
        /// </summary>
        public void SendCommandToSerial(String command)
        {
            try
            {
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                    serialCOM.WriteLine(command);
                    Thread.Sleep(100);
                }
                else
                    Console.WriteLine("Porta serial inválida.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Passes the shared dataHit object itself, not a snapshot.
        /// </summary>
        public virtual void OnAquisicao_DataReceived(EventArgs e)
        {
            NewData?.Invoke(this, e, dataHit);
        }
        /// <summary>
        /// Sends the current calibracao lists and peak objects; a later ClearVetores assigns new
        /// instances, leaving earlier listeners with the previous ones.
        /// </summary>
        public virtual void OnAttGraph_DataReceived(EventArgs e)
        {
            AttGraph?.Invoke(this, e, calibracao.listCalibCanal1, picosCanal1Horizontal, calibracao.listCalibCanal2H, picosCanal2Horizontal, calibracao.listCalibCanal3H, picosCanal3Horizontal, calibracao.listCalibHeadHorizontal, picosHeadHorizontal, calibracao.listCalibCanal2V, picosCanal2Vertical, calibracao.listCalibCanal3V, picosCanal3Vertical, calibracao.listCalibResultanteVertical, picosResultanteVertical, calibracao.listCalibHeadVertical, picosHeadVertical);
        }
        public virtual void OnChangeStatePlay(EventArgs e, int parteAtual)
        {
            ChangeState_Play?.Invoke(this, e, parteAtual);
        }

        /// <summary>
        /// Clears region state and hold progress; the head angle is left as it is.
        /// </summary>
        public void ResetPosition()
        {
            preSelectedProva = HitClass.Regiao.Nenhuma;
            provaSelected = HitClass.Regiao.Nenhuma;
            testPositionComplete = false;
            testingPosition = false;
            percentTimeInPosition = 0;
        }
        /// <summary>
        /// Full reset to the start of calibration: spread back to 2, extremes, rigour values and
        /// messages cleared, calibracao reset, recording stopped and part 0 announced, then
        /// ClearVetores replaces all lists and peak objects.
        /// </summary>
        public void ResetCalibracao()
        {
            maiorDistanciaRigorosidade = 0;
            maiorRigorosidadeTemp = 0;
            desvioMaxAceitavel = 2;
            maiorTemp = 0;
            menorTemp = 0;
            resultadoCalibracaoText = "";
            resultadoCalibracaoTemp = "";
            calibracao.Reset();
            picosCanal1Horizontal.ResetPontosOut();
            picosCanal2Horizontal.ResetPontosOut();
            picosCanal3Horizontal.ResetPontosOut();
            picosCanal2Vertical.ResetPontosOut();
            picosCanal3Vertical.ResetPontosOut();
            picosResultanteVertical.ResetPontosOut();
            orientacao = Calibracao.Orientacao.Nenhuma;
            startCalib = 0;
            isPlaying = false;
            OnChangeStatePlay(new EventArgs(), 0);
            ClearVetores();
        }
        /// <summary>
        /// Partial reset used by both calculations on failure. They pass true, which keeps the
        /// recorded lists so the retry loop can recalculate the same samples with a wider spread;
        /// only with false are the lists cleared.
        /// </summary>
        public void ResetCalibracao(Boolean falhou)
        {
            maiorDistanciaRigorosidade = 0;
            maiorRigorosidadeTemp = 0;
            maiorTemp = 0;
            menorTemp = 0;
            orientacao = Calibracao.Orientacao.Nenhuma;
            // Once the spread has reached 5 the retry loops give up, so listeners are told to go
            // back to part 1.
            if (desvioMaxAceitavel >= 5)
                OnChangeStatePlay(new EventArgs(), 1);
            if (!falhou)
                ClearVetores();
        }
        /// <summary>
        /// Reset for the vertical stage. With false it restores the results saved when the
        /// horizontal stage succeeded, clears the vertical peaks, lists and messages, and announces
        /// part 3 so the vertical window can be repeated. With true the lists stay, and part 1 is
        /// announced only when the spread is exactly 5.
        /// </summary>
        public void ResetCalibracaoVertical(Boolean falhou)
        {
            if (!falhou)
            {
                picosCanal2Vertical.ResetPontosOut();
                picosCanal3Vertical.ResetPontosOut();
                picosResultanteVertical.ResetPontosOut();
                maiorDistanciaRigorosidade = maiorRigorosidadeTemp;
                desvioMaxAceitavel = desvioTemp;
                resultadoCalibracaoTemp = "";
                resultadoCalibracaoText = "";
                OnChangeStatePlay(new EventArgs(), 3);
            }
            else if (desvioMaxAceitavel == 5)
                OnChangeStatePlay(new EventArgs(), 1);

            maiorTemp = 0;
            menorTemp = 0;
            orientacao = Calibracao.Orientacao.Nenhuma;
            if (!falhou)
                ClearVetoresVertical();
        }

        /// <summary>
        /// Runs the hold timer for a region: 20 steps of 100 ms, adding 5 each time, so a full hold
        /// takes about 2 s and ends at 100. If testingPosition is cleared meanwhile the loop
        /// returns without selecting; otherwise the region becomes provaSelected. testingPosition
        /// is false afterwards in both cases.
        /// </summary>
        async Task InitTestPosition(HitClass.Regiao regiao)
        {
            percentTimeInPosition = 0;
            testingPosition = true;

            // The loop sleeps on a pool thread. SerialCOM_DataReceived awaits this method and,
            // being async void, returns to the port at that await, so later lines keep arriving
            // and can clear testingPosition.
            await Task.Run(() =>
            {
                for (int i = 0; i < 20; i++)
                {
                    if (testingPosition == false)
                        return;
                    percentTimeInPosition += 5;
                    Thread.Sleep(100);
                }
                testPositionComplete = true;
                provaSelected = regiao;
            });

            testingPosition = false;
        }
        /// <summary>
        /// Receive data from serial port, data will be read and convert it to system implemented data type.
        /// </summary>
        /// <param name="sender">source of action.</param>
        /// <param name="e">Data event args.</param>
        private async void SerialCOM_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                SerialPort sData = (SerialPort)sender;
                if (sData.IsOpen)
                {
                    // Reads one line per event, waiting up to 600 ms. Bytes left in the buffer are
                    // discarded at the end of the handler, so at most one line is used per event.
                    String str = sData.ReadLine();
                    String[] _leituraSplit = new String[9];
                    _leituraSplit = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    // Lines with fewer than nine non-empty fields are ignored entirely; only the
                    // first five fields are used below.
                    if (_leituraSplit.Length > 8)
                    {
                        for (int i = 0; i < _leituraSplit.Length; i++)
                        {
                            // Fields longer than three characters keep only the text after the
                            // first ':', so "ab:512" becomes "512"; without a ':' IndexOf returns
                            // −1 and the whole field is kept. Fields of three characters or fewer
                            // are left unchanged.
                            int indexSubString = _leituraSplit[i].IndexOf(':');
                            if (_leituraSplit[i].Length > 3)
                                _leituraSplit[i] = _leituraSplit[i].Substring(indexSubString + 1);
                        }

                        // Each field is parsed on its own, and a failed parse leaves that reading
                        // at its previous value.
                        int dadoLeitura = 0;
                        bool sucess = Int32.TryParse(_leituraSplit[0], out dadoLeitura);
                        if (sucess)
                            valueEletrodo1 = dadoLeitura;
                        sucess = Int32.TryParse(_leituraSplit[1], out dadoLeitura);
                        if (sucess)
                            valueEletrodo2 = dadoLeitura;
                        sucess = Int32.TryParse(_leituraSplit[2], out dadoLeitura);
                        if (sucess)
                            valueEletrodo3 = dadoLeitura;
                        sucess = Int32.TryParse(_leituraSplit[3], out dadoLeitura);
                        if (sucess)
                            valueGyroX = dadoLeitura;
                        sucess = Int32.TryParse(_leituraSplit[4], out dadoLeitura);
                        if (sucess)
                            valueGyroY = dadoLeitura;

                        // Milliseconds since ConnectSerial restarted the stopwatch.
                        dataHit.now = cronometro.ElapsedMilliseconds;
                        // Centres the electrode readings with the offsets loaded at connection or
                        // measured by CalibracaoEletrodos.
                        valueEletrodo1 -= calibracao.centroEletrodo1;
                        valueEletrodo2 -= calibracao.centroEletrodo2;
                        valueEletrodo3 -= calibracao.centroEletrodo3;

                        // Gyro rate: the stored offset is subtracted and the result divided by
                        // 131.0. A raw 1441 with offset 131 gives 10.0 per second.
                        double velocidadeGyroX = ((valueGyroX - calibracao.variacaoXAcelerometro) / 131.0);
                        double velocidadeGyroY = ((valueGyroY - calibracao.variacaoYAcelerometro) / 131.0);

                        dataHit.velocidadeCabeca.X = (float)velocidadeGyroX;
                        dataHit.velocidadeCabeca.Y = (float)velocidadeGyroY;

                        // Integrates the rate into the head angle using the previous line's
                        // interval; 10.0 per second over 0.002 s adds 0.02. This happens before,
                        // and regardless of, the time check below.
                        dataHit.posicaoCabeca.X += (float)(dataHit.velocidadeCabeca.X * variacaoTempo);
                        dataHit.posicaoCabeca.Y += (float)(dataHit.velocidadeCabeca.Y * variacaoTempo);

                        // Interval in seconds since the previous line, used for the next
                        // integration and for the velocities below.
                        variacaoTempo = (dataHit.now - ultimoMilli) / 1000.0;
                        ultimoMilli = dataHit.now;

                        if (variacaoTempo > 0.001)
                        {
                            if (calibracaoFinalizada)
                            {

                                // Region detection, checked in order so overlaps go to the first
                                // match: Lateral (X −45..45, Y −35..−20), PeAd (X −50..−35, Y
                                // −45..45), AePd (X 35..50, Y −45..45). The casts truncate toward
                                // zero, so X −50.9 counts as −50 and still matches PeAd; a head at
                                // (−40, −30) selects Lateral.
                                if (isPlaying)
                                {
                                    if ((int)dataHit.posicaoCabeca.X >= -45 && (int)dataHit.posicaoCabeca.X <= 45 && (int)dataHit.posicaoCabeca.Y <= -20 && (int)dataHit.posicaoCabeca.Y >= -35)
                                    {
                                        // A new hold starts only when none is running and none has
                                        // completed.
                                        if (!testingPosition && !testPositionComplete)
                                        {
                                            preSelectedProva = HitClass.Regiao.Lateral;
                                            await InitTestPosition(preSelectedProva);
                                        }
                                    }
                                    else if ((int)dataHit.posicaoCabeca.X >= -50 && (int)dataHit.posicaoCabeca.X <= -35 && (int)dataHit.posicaoCabeca.Y <= 45 && (int)dataHit.posicaoCabeca.Y >= -45)
                                    {
                                        if (!testingPosition && !testPositionComplete)
                                        {
                                            preSelectedProva = HitClass.Regiao.PeAd;
                                            await InitTestPosition(preSelectedProva);
                                        }
                                    }
                                    else if ((int)dataHit.posicaoCabeca.X >= 35 && (int)dataHit.posicaoCabeca.X <= 50 && (int)dataHit.posicaoCabeca.Y <= 45 && (int)dataHit.posicaoCabeca.Y >= -45)
                                    {
                                        if (!testingPosition && !testPositionComplete)
                                        {
                                            preSelectedProva = HitClass.Regiao.AePd;
                                            await InitTestPosition(preSelectedProva);
                                        }
                                    }
                                    else
                                    {
                                        // Outside every region a running hold is cancelled, which
                                        // InitTestPosition notices on its next step; a completed
                                        // selection is kept.
                                        if (!testPositionComplete)
                                        {
                                            testingPosition = false;
                                            preSelectedProva = HitClass.Regiao.Nenhuma;
                                        }
                                    }
                                }

                                // Scales each centred electrode reading by the factors from
                                // calibration; the vertical resultant uses the sum of electrodes 2
                                // and 3.
                                double canal1Temp = valueEletrodo1 *
                                    calibracao.bytesPorGrau1;
                                double canal2TempH = valueEletrodo2 *
                                    calibracao.bytesPorGrau2H;
                                double canal3TempH = valueEletrodo3 *
                                    calibracao.bytesPorGrau3H;
                                double canal2TempV = valueEletrodo2 *
                                    calibracao.bytesPorGrau2V;
                                double canal3TempV = valueEletrodo3 *
                                    calibracao.bytesPorGrau3V;
                                double resultanteVertical = (valueEletrodo2 + valueEletrodo3) *
                                    calibracao.bytesPorGrauResultanteVertical;

                                dataHit.posicaoResultante.X = (float)canal1Temp;
                                dataHit.posicaoResultante.Y = (float)resultanteVertical;

                                // Velocities as the change since the previous line divided by its
                                // interval.
                                dataHit.velocidadeResultante.X = (float)((dataHit.posicaoResultante.X - posicaoResultanteAnt.X) / variacaoTempo);
                                dataHit.velocidadeResultante.Y = (float)((dataHit.posicaoResultante.Y - posicaoResultanteAnt.Y) / variacaoTempo);

                                posicaoResultanteAnt.X = dataHit.posicaoResultante.X;
                                posicaoResultanteAnt.Y = dataHit.posicaoResultante.Y;

                                // Each eye's horizontal share is |channel 2 or 3 ÷ channel 1|,
                                // capped at 0.99; when channel 1 is exactly 0 both default to 0.5.
                                // With channel 1 at 10 and channel 2 at 4, the left eye's X is 10
                                // × 0.4 = 4.
                                Double porcentOlhoEsquerdo = 0.5, porcentOlhoDireito = 0.5;
                                if (canal1Temp != 0)
                                {
                                    porcentOlhoEsquerdo = Math.Abs(canal2TempH / canal1Temp);
                                    porcentOlhoDireito = Math.Abs(canal3TempH / canal1Temp);
                                }
                                if (porcentOlhoEsquerdo > 0.99)
                                    porcentOlhoEsquerdo = 0.99;
                                if (porcentOlhoDireito > 0.99)
                                    porcentOlhoDireito = 0.99;
                                posicaoOlhoEsquerdo.X = (float)(canal1Temp * porcentOlhoEsquerdo);
                                // Vertical eye positions: half of channel 1, divided by
                                // razaoHVGeral, is subtracted for the left eye and added for the
                                // right. With channel 1 at 10 and razaoHVGeral 1.25, 4 is taken
                                // from channel 2 and 4 is added to channel 3.
                                posicaoOlhoEsquerdo.Y = (float)(canal2TempV - ((canal1Temp * 0.5) / calibracao.razaoHVGeral));

                                posicaoOlhoDireito.X = (float)(canal1Temp * porcentOlhoDireito);
                                posicaoOlhoDireito.Y = (float)(canal3TempV + ((canal1Temp * 0.5) / calibracao.razaoHVGeral));

                                // Per-eye velocities follow the vertical positions for the PeAd
                                // and AePd tests and the horizontal positions otherwise, with the
                                // right eye's X negated; both are multiplied by 2.
                                if (provaSelected == HitClass.Regiao.AePd ||
                                    provaSelected == HitClass.Regiao.PeAd)
                                {
                                    dataHit.velocidadeCanal2 = (float)((posicaoOlhoEsquerdo.Y - posicaoCanal2_Ant) / variacaoTempo) * 2;
                                    dataHit.velocidadeCanal3 = (float)((posicaoOlhoDireito.Y - posicaoCanal3_Ant) / variacaoTempo) * 2;
                                    posicaoCanal2_Ant = posicaoOlhoEsquerdo.Y;
                                    posicaoCanal3_Ant = posicaoOlhoDireito.Y;
                                }
                                else
                                {
                                    dataHit.velocidadeCanal2 = (float)((posicaoOlhoEsquerdo.X - posicaoCanal2_Ant) / variacaoTempo) * 2;
                                    dataHit.velocidadeCanal3 = (float)((-posicaoOlhoDireito.X - posicaoCanal3_Ant) / variacaoTempo) * 2;
                                    posicaoCanal2_Ant = posicaoOlhoEsquerdo.X;
                                    posicaoCanal3_Ant = -posicaoOlhoDireito.X;
                                }
                            }
                            else
                            {
                                if (isPlaying)
                                {
                                    // The horizontal window opens on the first line while playing
                                    // with no horizontal samples and no window open; startCalib
                                    // marks time zero for the countdown.
                                    if (calibracao.listCalibCanal1.Count == 0 && orientacao == Calibracao.Orientacao.Nenhuma)
                                    {
                                        if (orientacao != Calibracao.Orientacao.Horizontal)
                                        {
                                            orientacao = Calibracao.Orientacao.Horizontal;
                                            startCalib = dataHit.now;
                                        }
                                    }

                                    // Samples are kept only between 5 s and 10 s after the start,
                                    // the first 5 s being the countdown OnPaint draws. The head
                                    // angle and electrode 3 are stored negated.
                                    if ((dataHit.now - startCalib) > 5000 && (dataHit.now - startCalib) < 10000 && orientacao == Calibracao.Orientacao.Horizontal)
                                    {
                                        calibracao.listCalibCanal1.Add(valueEletrodo1);
                                        calibracao.listCalibHeadHorizontal.Add(-dataHit.posicaoCabeca.X);
                                        calibracao.listCalibCanal2H.Add(valueEletrodo2);
                                        calibracao.listCalibCanal3H.Add(-valueEletrodo3);
                                    }
                                    else if ((dataHit.now - startCalib) >= 10000 && orientacao == Calibracao.Orientacao.Horizontal)
                                    {
                                        // At 10 s the window closes; clearing isPlaying means the
                                        // vertical window waits until a caller sets it again.
                                        isPlaying = false;
                                        startCalib = 0;
                                        orientacao = Calibracao.Orientacao.Nenhuma;
                                        // The retry loop runs on a pool thread: each pass
                                        // recalculates with rigour 25 and, on failure, widens the
                                        // spread by 1. Starting from 2, failing at 2 and 3 and
                                        // succeeding at 4 ends with Classe C.
                                        await Task.Run(() =>
                                        {
                                            while (true)
                                            {
                                                resultadoCalibracaoTemp = "";
                                                resultadoCalibracaoText = "";
                                                if ((CalculaCalibracaoHorizontal(25)))
                                                {
                                                    // Results of the successful horizontal stage,
                                                    // restored by ResetCalibracaoVertical(false) if the
                                                    // vertical stage is repeated.
                                                    maiorRigorosidadeTemp = maiorDistanciaRigorosidade;
                                                    desvioTemp = desvioMaxAceitavel;
                                                    break;
                                                }
                                                else
                                                {
                                                    // At 5 the loop stops after the failure, leaving the
                                                    // spread at 5 for ResetCalibracao's part-1 signal.
                                                    if (desvioMaxAceitavel >= 5)
                                                        break;
                                                    desvioMaxAceitavel += 1;
                                                }
                                            }
                                        });
                                    }

                                    // The vertical window opens only when isPlaying is set again,
                                    // the vertical list is empty and no window is open.
                                    if (calibracao.listCalibResultanteVertical.Count == 0 && orientacao == Calibracao.Orientacao.Nenhuma && isPlaying)
                                    {
                                        if (orientacao != Calibracao.Orientacao.Vertical)
                                        {
                                            orientacao = Calibracao.Orientacao.Vertical;
                                            startCalib = dataHit.now;
                                        }
                                    }
                                    // Vertical samples: the sum and each of electrodes 2 and 3 as
                                    // they are, with the head's vertical angle negated.
                                    if ((dataHit.now - startCalib) > 5000 && (dataHit.now - startCalib) < 10000 && orientacao == Calibracao.Orientacao.Vertical)
                                    {
                                        calibracao.listCalibResultanteVertical.Add(valueEletrodo2 + valueEletrodo3);
                                        calibracao.listCalibHeadVertical.Add(-dataHit.posicaoCabeca.Y);
                                        calibracao.listCalibCanal2V.Add(valueEletrodo2);
                                        calibracao.listCalibCanal3V.Add(valueEletrodo3);
                                    }
                                    else if ((dataHit.now - startCalib) >= 10000 && orientacao == Calibracao.Orientacao.Vertical)
                                    {
                                        // Unlike the horizontal stage, this retry loop runs
                                        // directly on the thread that raised the event, before the
                                        // handler continues.
                                        isPlaying = false;
                                        startCalib = 0;
                                        orientacao = Calibracao.Orientacao.Nenhuma;
                                        while (true)
                                        {
                                            resultadoCalibracaoTemp = "";
                                            resultadoCalibracaoText = "";
                                            if (CalculaCalibracaoVertical(25))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                if (desvioMaxAceitavel >= 5)
                                                    break;
                                                desvioMaxAceitavel += 1;
                                            }
                                        }
                                    }
                                }

                                // During calibration these fields carry the centred electrode
                                // readings themselves, for NewData listeners.
                                dataHit.posicaoResultante.X = valueEletrodo1;
                                dataHit.posicaoResultante.Y = valueEletrodo2;
                                dataHit.velocidadeResultante.X = valueEletrodo3;
                            }
                            // Raised for every line that passed the time check, in both paths.
                            OnAquisicao_DataReceived(new EventArgs());

                            // Marks the device as answering, which TestePing checks.
                            if (!isFenledor)
                                isFenledor = true;

                            // Stabilisation: both eyes strictly within ±3 on both axes while a
                            // test is complete; every other case clears it.
                            if (testPositionComplete && posicaoOlhoEsquerdo.X < 3 && posicaoOlhoEsquerdo.X > -3 && posicaoOlhoEsquerdo.Y < 3 && posicaoOlhoEsquerdo.Y > -3 &&
                            posicaoOlhoDireito.X < 3 && posicaoOlhoDireito.X > -3 && posicaoOlhoDireito.Y < 3 && posicaoOlhoDireito.Y > -3)
                                estabilizacao = true;
                            else
                                estabilizacao = false;
                        }
                    }
                }
                // Drops whatever arrived while this line was processed.
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                }
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine(ex.ToString());
                // A read timeout only counts as losing the device while isCalibracao is set. It
                // then clears isFenledor and runs the same ping check, which closes the port and
                // raises IsFenledor(false).
                if (isCalibracao)
                {
                    isFenledor = false;
                    cancela = true;
                    this.TestePing();
                }
            }
            catch (Exception ex)
            {
                // Any other error, such as a parse or index failure inside a calculation, is
                // logged and the buffers are cleared.
                Console.WriteLine(ex.ToString());
                if (serialCOM.IsOpen)
                {
                    serialCOM.DiscardInBuffer();
                    serialCOM.DiscardOutBuffer();
                }
            }
        }

        /// <summary>
        /// Checks that every head peak lies within ± desvioMaxAceitavel / 2 of the mean of its
        /// kind. Maxima at 20, 21 and 23 have mean 21.33; with spread 2 the band is 20.33 to 22.33,
        /// so 20 and 23 fall outside and the message reports 2 points. Both means are stored for
        /// OnPaint. With no peaks the means are 0 and the test passes.
        /// </summary>
        Boolean TestaCalibracaoHorizontal()
        {
            picosHeadHorizontal.ResetMedia();

            // Fazer o desvio para a esquerda e para a direita do valor médio
            List<double> listHeadSideMax = new List<double>();
            List<double> listHeadSideMin = new List<double>();
            for (int i = 0; i < picosHeadHorizontal.GetMin().Count; i++)
            {
                listHeadSideMin.Add(calibracao.listCalibHeadHorizontal[picosHeadHorizontal.GetMin()[i]]);
            }
            for (int i = 0; i < picosHeadHorizontal.GetMax().Count; i++)
            {
                listHeadSideMax.Add(calibracao.listCalibHeadHorizontal[picosHeadHorizontal.GetMax()[i]]);
            }

            // Calcular o valor médio das amostras máximas e mínimas
            double media, mediaMin;
            media = listHeadSideMax.Count > 0 ? listHeadSideMax.Average() : 0;
            mediaMin = listHeadSideMin.Count > 0 ? listHeadSideMin.Average() : 0;

            picosHeadHorizontal.mediaMax = media;
            picosHeadHorizontal.mediaMin = mediaMin;

            // Teste de desvio para todos os picos
            Boolean amostrasValidasRight = true, amostrasValidasLeft = true;

            resultadoCalibracaoTemp = "";
            // AMOSTRAS A DIREITA
            int countError = 0;
            for (int i = 0; i < listHeadSideMax.Count; i++)
            {
                if (listHeadSideMax[i] > picosHeadHorizontal.mediaMax + (desvioMaxAceitavel / 2) ||
                listHeadSideMax[i] < picosHeadHorizontal.mediaMax - (desvioMaxAceitavel / 2))
                {
                    if (amostrasValidasRight == true)
                        amostrasValidasRight = false;

                    countError++;
                }
            }
            // AMOSTRAS A EQUERDA
            for (int i = 0; i < listHeadSideMin.Count; i++)
            {
                if (listHeadSideMin[i] > picosHeadHorizontal.mediaMin + (desvioMaxAceitavel / 2) ||
                listHeadSideMin[i] < picosHeadHorizontal.mediaMin - (desvioMaxAceitavel / 2))
                {
                    if (amostrasValidasLeft == true)
                        amostrasValidasLeft = false;
                    countError++;
                }
            }
            if (!amostrasValidasRight || !amostrasValidasLeft)
                resultadoCalibracaoTemp += ("Há " + countError + " pontos fora do desvio aceitável!\r\n\r\n");

            if (amostrasValidasRight & amostrasValidasLeft)
                return true;
            else
                return false;
        }
        // A função que chama CalculaCalibracaoHorizontal() vai atualizar o estado de estar utilizando o fenledor 
        // de acordo com o retorno da função

        //https://ptolemy.berkeley.edu/projects/embedded/eecsx44/lectures/Fall2011/FrequencyEstimation.pdf
        public Boolean CalculaCalibracaoHorizontal(double rigorosidade)
        {
            // Horizontal stage: estimates the swing period, finds head peaks and checks their
            // spread, matches electrode peaks to them, drops half-cycles whose channel-to-head
            // ratio is off, groups peaks into runs, checks both swing directions and the head
            // swing size, then stores bytesPorGrau1, bytesPorGrau2H and bytesPorGrau3H. Every
            // failure writes a message, calls ResetCalibracao(true), sends the lists to AttGraph
            // and returns false.
            maiorTemp = 0;
            menorTemp = 0;
            double taxaDeCorteParaPontosFrequencia = 5;
            // intervalo is a fifth of the sample count, 200 for 1000 samples. It is passed as the
            // sample rate, so the frequency step inside IdentificaFrequencia is 200 / 1000 = 0.2.
            int intervalo = (int)(calibracao.listCalibHeadHorizontal.Count / taxaDeCorteParaPontosFrequencia);
            double ModuloF0 = IdentificaFrequencia(calibracao.listCalibHeadHorizontal, intervalo);

            // janelamento = (1 / (bin × intervalo / count)) × intervalo / 6 = count / (6 × bin),
            // about a sixth of one swing in samples. 1000 samples with the peak in bin 3 give
            // 1.667 × 200 / 6 = 55.
            double frequenciaSinal = 1 / ModuloF0;
            int janelamento = (int)(frequenciaSinal * intervalo / 6);//quando o sinal for muito distante do 0 nesse ponto
            // separei o intervalo de menos periodo por 6

            picosHeadHorizontal = EncontraPicosSenoide(calibracao.listCalibHeadHorizontal, janelamento);

            if (TestaCalibracaoHorizontal())
            {
                // Electrode peaks use the same window, so their positions are comparable with the
                // head's.
                picosCanal1Horizontal = EncontraPicosSenoide(calibracao.listCalibCanal1, janelamento);
                picosCanal2Horizontal = EncontraPicosSenoide(calibracao.listCalibCanal2H, janelamento);
                picosCanal3Horizontal = EncontraPicosSenoide(calibracao.listCalibCanal3H, janelamento);
                List<int> minCanal1 = new List<int>();
                List<int> maxCanal1 = new List<int>();
                List<int> minCanal2 = new List<int>();
                List<int> maxCanal2 = new List<int>();
                List<int> minCanal3 = new List<int>();
                List<int> maxCanal3 = new List<int>();

                // Balanceando as listas de picos
                for (int i = 0; i < picosHeadHorizontal.GetMin().Count; i++)
                {
                    // Balancing: for every head minimum the nearest channel minimum is taken, the
                    // first one on ties, so each channel ends with as many minima as the head, in
                    // the same order. A head minimum at 300 with channel minima at 120, 310 and
                    // 520 gets 310; a channel with no minima contributes index 0.
                    int opa = 9999;
                    int opb = 0;
                    for (int j = 0; j < picosCanal1Horizontal.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal1Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal1Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]);
                            opb = picosCanal1Horizontal.GetMin()[j];
                        }
                    }
                    minCanal1.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal2Horizontal.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal2Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal2Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]);
                            opb = picosCanal2Horizontal.GetMin()[j];
                        }
                    }
                    minCanal2.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal3Horizontal.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal3Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal3Horizontal.GetMin()[j] - picosHeadHorizontal.GetMin()[i]);
                            opb = picosCanal3Horizontal.GetMin()[j];
                        }
                    }
                    minCanal3.Add(opb);
                }
                // The same nearest-match pass for maxima.
                for (int i = 0; i < picosHeadHorizontal.GetMax().Count; i++)
                {
                    int opa = 9999;
                    int opb = 0;
                    for (int j = 0; j < picosCanal1Horizontal.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal1Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal1Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]);
                            opb = picosCanal1Horizontal.GetMax()[j];
                        }
                    }
                    maxCanal1.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal2Horizontal.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal2Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal2Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]);
                            opb = picosCanal2Horizontal.GetMax()[j];
                        }
                    }
                    maxCanal2.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal3Horizontal.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal3Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal3Horizontal.GetMax()[j] - picosHeadHorizontal.GetMax()[i]);
                            opb = picosCanal3Horizontal.GetMax()[j];
                        }
                    }
                    maxCanal3.Add(opb);
                }
                // The balanced lists replace the channel peaks, making their counts equal to the
                // head's, which the paired indexing below relies on.
                picosCanal1Horizontal.SetPicos(minCanal1, maxCanal1);
                picosCanal2Horizontal.SetPicos(minCanal2, maxCanal2);
                picosCanal3Horizontal.SetPicos(minCanal3, maxCanal3);

                List<Double> listCalibCanal1PicosAbsolutos = new List<Double>();
                List<Double> listCalibCanal2PicosAbsolutos = new List<Double>();
                List<Double> listCalibCanal3PicosAbsolutos = new List<Double>();
                List<Double> razaoH = new List<Double>();
                List<Double> razaoHVCanal1 = new List<Double>();
                List<Double> razaoHVCanal2H = new List<Double>();
                List<Double> razaoHVCanal3H = new List<Double>();
                List<Double> razaoBytesPorGrau1 = new List<Double>();
                List<Double> razaoAngulosCanal2H = new List<Double>();
                List<Double> razaoAngulosCanal3H = new List<Double>();
                List<int> listPosicoesCanal1 = new List<int>();
                List<int> listPosicoesHead = new List<int>();
                List<int> listPosicoesCanal2 = new List<int>();
                List<int> listPosicoesCanal3 = new List<int>();
                // Builds alternating peak sequences. If channel 1's first minimum comes before its
                // first maximum the order is min0, max0, min1, max1 and so on, otherwise the
                // maximum leads; the head and channels 2 and 3 follow the order chosen from
                // channel 1.
                if (picosCanal1Horizontal.GetStatus())
                {
                    // identificar se a senoide comeca de mais no máximo ou no mínimo
                    if (picosCanal1Horizontal.GetMin()[0] < picosCanal1Horizontal.GetMax()[0])
                    {
                        for (int i = 0; i < picosCanal1Horizontal.GetMin().Count; i++)
                        {
                            listPosicoesCanal1.Add(picosCanal1Horizontal.GetMin()[i]);
                            if (i < picosCanal1Horizontal.GetMax().Count)
                                listPosicoesCanal1.Add(picosCanal1Horizontal.GetMax()[i]);

                            listPosicoesHead.Add(picosHeadHorizontal.GetMin()[i]);
                            if (i < picosHeadHorizontal.GetMax().Count)
                                listPosicoesHead.Add(picosHeadHorizontal.GetMax()[i]);

                            listPosicoesCanal2.Add(picosCanal2Horizontal.GetMin()[i]);
                            if (i < picosCanal2Horizontal.GetMax().Count)
                                listPosicoesCanal2.Add(picosCanal2Horizontal.GetMax()[i]);

                            listPosicoesCanal3.Add(picosCanal3Horizontal.GetMin()[i]);
                            if (i < picosCanal3Horizontal.GetMax().Count)
                                listPosicoesCanal3.Add(picosCanal3Horizontal.GetMax()[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < picosCanal1Horizontal.GetMax().Count; i++)
                        {
                            listPosicoesCanal1.Add(picosCanal1Horizontal.GetMax()[i]);
                            if (i < picosCanal1Horizontal.GetMin().Count)
                                listPosicoesCanal1.Add(picosCanal1Horizontal.GetMin()[i]);

                            listPosicoesHead.Add(picosHeadHorizontal.GetMax()[i]);
                            if (i < picosHeadHorizontal.GetMin().Count)
                                listPosicoesHead.Add(picosHeadHorizontal.GetMin()[i]);

                            listPosicoesCanal2.Add(picosCanal2Horizontal.GetMax()[i]);
                            if (i < picosCanal2Horizontal.GetMin().Count)
                                listPosicoesCanal2.Add(picosCanal2Horizontal.GetMin()[i]);

                            listPosicoesCanal3.Add(picosCanal3Horizontal.GetMax()[i]);
                            if (i < picosCanal3Horizontal.GetMin().Count)
                                listPosicoesCanal3.Add(picosCanal3Horizontal.GetMin()[i]);
                        }
                    }
                }
                // Each entry is one half-swing, the absolute difference between neighbouring
                // peaks; values −10 and +12 give 22.
                for (int i = 1; i < listPosicoesCanal1.Count; i++)
                {
                    listCalibCanal1PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal1[listPosicoesCanal1[i]] - calibracao.listCalibCanal1[listPosicoesCanal1[i - 1]]));
                }
                for (int i = 1; i < listPosicoesHead.Count; i++)
                {
                    razaoH.Add(Math.Abs(calibracao.listCalibHeadHorizontal[listPosicoesHead[i]] - calibracao.listCalibHeadHorizontal[listPosicoesHead[i - 1]]));
                }
                for (int i = 1; i < listPosicoesCanal2.Count; i++)
                {//subtrativa para verificar as amostras onde a cabeca se movimenta
                    listCalibCanal2PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal2H[listPosicoesCanal2[i]] - calibracao.listCalibCanal2H[listPosicoesCanal2[i - 1]]));
                }
                for (int i = 1; i < listPosicoesCanal3.Count; i++)
                {//subtrativa para verificar as amostras onde a cabeca se movimenta
                    listCalibCanal3PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal3H[listPosicoesCanal3[i]] - calibracao.listCalibCanal3H[listPosicoesCanal3[i - 1]]));
                }
                // Ratio of channel swing to head swing for the same half-cycle; a head swing of 0
                // gives ratio 0 instead of dividing.
                for (int i = 0; i < razaoH.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal1.Add(listCalibCanal1PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal1.Add(0);
                    if (i < listCalibCanal2PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal2H.Add(listCalibCanal2PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal2H.Add(0);
                    if (i < listCalibCanal3PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal3H.Add(listCalibCanal3PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal3H.Add(0);
                }

                // Filtrando amostras ruins para calibração

                Double feedbackAmostragem = rigorosidade / 100;
                // With rigour 25 a ratio is flagged when it differs from its channel's median by
                // more than 25 %: median 4.0 flags 5.2, off by 1.2 > 1.0, but accepts 4.6, off by
                // 0.6.
                Double medianRazaoHVCanal1 = razaoHVCanal1.Count > 0 ? Statistics.Median(razaoHVCanal1) : 0;
                List<int> listErrorsPosition1 = new List<int>();
                for (int i = 0; i < razaoHVCanal1.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) > feedbackAmostragem * medianRazaoHVCanal1)
                    {
                        listErrorsPosition1.Add(i);
                    }
                    else
                    {
                        // For an accepted ratio, its relative distance from the median times 100
                        // is stored when the distance exceeds the stored value; this later becomes
                        // the displayed precision.
                        if (Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) / medianRazaoHVCanal1 > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = (Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) / medianRazaoHVCanal1) * 100;
                    }
                }

                Double medianRazaoHVCanal2H = razaoHVCanal2H.Count > 0 ? Statistics.Median(razaoHVCanal2H) : 0;
                List<int> listErrorsPosition2 = new List<int>();
                for (int i = 0; i < razaoHVCanal2H.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal2H[i] - medianRazaoHVCanal2H) > feedbackAmostragem * medianRazaoHVCanal2H)
                    {
                        listErrorsPosition2.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(razaoHVCanal2H[i] - medianRazaoHVCanal2H) / medianRazaoHVCanal2H > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = (Math.Abs(razaoHVCanal2H[i] - medianRazaoHVCanal2H) / medianRazaoHVCanal2H) * 100;
                    }
                }

                Double medianRazaoHVCanal3H = razaoHVCanal3H.Count > 0 ? Statistics.Median(razaoHVCanal3H) : 0;
                List<int> listErrorsPosition3 = new List<int>();
                for (int i = 0; i < razaoHVCanal3H.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal3H[i] - medianRazaoHVCanal3H) > feedbackAmostragem * medianRazaoHVCanal3H)
                    {
                        listErrorsPosition3.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(razaoHVCanal3H[i] - medianRazaoHVCanal3H) / medianRazaoHVCanal3H > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = (Math.Abs(razaoHVCanal3H[i] - medianRazaoHVCanal3H) / medianRazaoHVCanal3H) * 100;
                    }
                }

                // eliminar erros
                // isso varre a amostra 1, 2 e 3 válidas, ao final do loop deter certeza que a amostra 1 é bem sucedida
                for (int i = 0; i < listErrorsPosition1.Count; i++)
                {
                    // Merges the three error lists without repeats: positions flagged for channel
                    // 1 are removed from 2 and 3, then those flagged for 2 are removed from 3.
                    for (int j = 0; j < listErrorsPosition2.Count; j++)
                    {
                        if (listErrorsPosition1[i] == listErrorsPosition2[j])
                        {
                            listErrorsPosition2.RemoveAt(j);
                            j--;
                        }
                    }
                    for (int j = 0; j < listErrorsPosition3.Count; j++)
                    {
                        if (listErrorsPosition1[i] == listErrorsPosition3[j])
                        {
                            listErrorsPosition3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                for (int i = 0; i < listErrorsPosition2.Count; i++)
                {
                    for (int j = 0; j < listErrorsPosition3.Count; j++)
                    {
                        if (listErrorsPosition2[i] == listErrorsPosition3[j])
                        {
                            listErrorsPosition3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // identificar a média de cada canal fora dos picos

                List<Double> listPontosCalibCanal1Min = new List<Double>();
                // Median channel value at its minima and, below, at its maxima, used to decide
                // which peak of a flagged half-cycle is the outlier; the Count check skips indexes
                // past the end of the list.
                for (int i = 0; i < picosCanal1Horizontal.GetMin().Count; i++)
                {
                    if (calibracao.listCalibCanal1.Count > picosCanal1Horizontal.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibCanal1[picosCanal1Horizontal.GetMin()[i]]);
                }
                Double medianCalibCanal1Min = Statistics.Median(listPontosCalibCanal1Min);
                listPontosCalibCanal1Min = new List<Double>();
                for (int i = 0; i < picosCanal2Horizontal.GetMin().Count; i++)
                {
                    if (calibracao.listCalibCanal2H.Count > picosCanal2Horizontal.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibCanal2H[picosCanal2Horizontal.GetMin()[i]]);
                }
                Double medianCalibCanal2HMin = Statistics.Median(listPontosCalibCanal1Min);
                listPontosCalibCanal1Min = new List<Double>();
                for (int i = 0; i < picosCanal3Horizontal.GetMin().Count; i++)
                {
                    if (calibracao.listCalibCanal3H.Count > picosCanal3Horizontal.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibCanal3H[picosCanal3Horizontal.GetMin()[i]]);
                }
                Double medianCalibCanal3HMin = Statistics.Median(listPontosCalibCanal1Min);

                List<Double> listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosCanal1Horizontal.GetMax().Count; i++)
                {
                    if (calibracao.listCalibCanal1.Count > picosCanal1Horizontal.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibCanal1[picosCanal1Horizontal.GetMax()[i]]);
                }
                Double medianCalibCanal1Max = Statistics.Median(listPontosCalibCanal1Max);
                listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosCanal2Horizontal.GetMax().Count; i++)
                {
                    if (calibracao.listCalibCanal2H.Count > picosCanal2Horizontal.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibCanal2H[picosCanal2Horizontal.GetMax()[i]]);
                }
                Double medianCalibCanal2HMax = Statistics.Median(listPontosCalibCanal1Max);
                listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosCanal3Horizontal.GetMax().Count; i++)
                {
                    if (calibracao.listCalibCanal3H.Count > picosCanal3Horizontal.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibCanal3H[picosCanal3Horizontal.GetMax()[i]]);
                }
                Double medianCalibCanal3HMax = Statistics.Median(listPontosCalibCanal1Max);

                // abaixo, gera uma lista de erros totais
                List<int> listPosicoesDaInclinacao = new List<int>();
                // All flagged positions are sorted and then reversed, so the highest comes first;
                // removing peaks from the end first leaves the lower indexes still to be processed
                // where they were.
                List<int> listPosicoesMax = new List<int>();
                for (int j = 0; j < listErrorsPosition1.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition1[j]);
                for (int j = 0; j < listErrorsPosition2.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition2[j]);
                for (int j = 0; j < listErrorsPosition3.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition3[j]);
                if (listPosicoesMax.Count > 0)
                {
                    listPosicoesMax.Sort();
                    listPosicoesDaInclinacao = SortDescrescente(listPosicoesMax);
                }
                //validação de amostras

                HitClass.Picos pen1 = new HitClass.Picos();
                // pen1 to pen3 give the channels' peak lists for the bounds checks and value
                // lookups below.
                pen1.SetPicoMin(picosCanal1Horizontal.GetMin());
                pen1.SetPicoMax(picosCanal1Horizontal.GetMax());
                HitClass.Picos pen2 = new HitClass.Picos();
                pen2.SetPicoMin(picosCanal2Horizontal.GetMin());
                pen2.SetPicoMax(picosCanal2Horizontal.GetMax());
                HitClass.Picos pen3 = new HitClass.Picos();
                pen3.SetPicoMin(picosCanal3Horizontal.GetMin());
                pen3.SetPicoMax(picosCanal3Horizontal.GetMax());

                List<int> picosMaxEmErro = new List<int>();
                List<int> picosMinEmErro = new List<int>();
                // Maps a flagged position p, covering sequence entries p and p + 1, back to peaks.
                // Min-first: even p uses min p/2 and max p/2, odd p uses max p/2 and min p/2 + 1,
                // so p = 5 joins max 2 and min 3. Max-first: even p uses both p/2, odd p uses min
                // p/2 and max p/2 + 1.
                for (int i = 0; i < listPosicoesDaInclinacao.Count; i++)
                {
                    if (pen1.GetStatus())
                    {
                        if (pen1.GetMin()[0] < pen1.GetMax()[0])
//------------------------------------------------------------------------------------------------------minIndex-------------------
                        {
                            if (listPosicoesDaInclinacao[i] % 2 == 0)
                            {
                                // Skips positions whose peak indexes lie beyond any of the three
                                // channels' lists.
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    //Isolar os pontos de todos os canais caso ocorra um erro de interpretação de mínimo e máximo absoluto
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        // picosMinEmErro and picosMaxEmErro remember indexes
                                        // already removed, so a peak shared by two flagged
                                        // half-cycles is removed only once.
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise, for each channel that flagged this position,
                                        // the peak farther from that channel's median for its kind
                                        // is removed; a minimum 30 away from the minima's median
                                        // beside a maximum 5 away from the maxima's median removes
                                        // the minimum.
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin) >
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin) >
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        // Mirror test: the maximum is removed when it is the
                                        // farther one. When both distances are equal neither is
                                        // removed.
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin) <
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin) <
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Odd position in a min-first sequence: the pair is max p/2 and
                                // the following min p/2 + 1, so the minima bounds are checked one
                                // further.
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    //Isolar os pontos de todos os canais caso ocorra um erro de interpretação de mínimo e máximo absoluto
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                        {
                                            picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max))) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2HMin) >
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax))) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3HMin) >
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax))))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                            {
                                                picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2HMin) <
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3HMin) <
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                        }//----------------------------------------------------------------------------------------maxIndex-----------------
                        else
                        {
                            // Max-first sequence; the even case matches the min-first one, and
                            // only the odd case moves the maximum to p/2 + 1.
                            if (listPosicoesDaInclinacao[i] % 2 == 0)
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin) >
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin) >
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin) <
                                            Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin) <
                                            Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1)
                                {
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                        {
                                            picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min)
                                            > Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin)
                                            > Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin)
                                            > Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosCanal1Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Horizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadHorizontal.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min)
                                            < Math.Abs(calibracao.listCalibCanal1[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2HMin)
                                            < Math.Abs(calibracao.listCalibCanal2H[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2HMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3HMin)
                                            < Math.Abs(calibracao.listCalibCanal3H[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3HMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                            {
                                                picosCanal1Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal2Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal3Horizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosHeadHorizontal.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // After removals, each channel's remaining minima and maxima are merged into one
                // list sorted by sample index.
                List<int> listaPicosCanal1 = new List<int>();
                List<int> listaPicosCanal2 = new List<int>();
                List<int> listaPicosCanal3 = new List<int>();
                List<int> listaPicosHead = new List<int>();
                for (int i = 0; i < picosCanal1Horizontal.GetMin().Count; i++)
                    listaPicosCanal1.Add(picosCanal1Horizontal.GetMin()[i]);
                for (int i = 0; i < picosCanal1Horizontal.GetMax().Count; i++)
                    listaPicosCanal1.Add(picosCanal1Horizontal.GetMax()[i]);
                for (int i = 0; i < picosCanal2Horizontal.GetMin().Count; i++)
                    listaPicosCanal2.Add(picosCanal2Horizontal.GetMin()[i]);
                for (int i = 0; i < picosCanal2Horizontal.GetMax().Count; i++)
                    listaPicosCanal2.Add(picosCanal2Horizontal.GetMax()[i]);
                for (int i = 0; i < picosCanal3Horizontal.GetMin().Count; i++)
                    listaPicosCanal3.Add(picosCanal3Horizontal.GetMin()[i]);
                for (int i = 0; i < picosCanal3Horizontal.GetMax().Count; i++)
                    listaPicosCanal3.Add(picosCanal3Horizontal.GetMax()[i]);
                for (int i = 0; i < picosHeadHorizontal.GetMin().Count; i++)
                    listaPicosHead.Add(picosHeadHorizontal.GetMin()[i]);
                for (int i = 0; i < picosHeadHorizontal.GetMax().Count; i++)
                    listaPicosHead.Add(picosHeadHorizontal.GetMax()[i]);

                listaPicosCanal1.Sort();
                listaPicosCanal2.Sort();
                listaPicosCanal3.Sort();
                listaPicosHead.Sort();

                // Armazena os pontos dos picos mínimos e máximos de moda espelhados
                List<List<int>> chunkCanal1 = new List<List<int>>();
                List<List<int>> chunkCanal2 = new List<List<int>>();
                List<List<int>> chunkCanal3 = new List<List<int>>();
                List<List<int>> chunkCabecaHead = new List<List<int>>();
                List<List<int>> chunkListasValidas = new List<List<int>>();
                List<int> joinListasValidas = new List<int>();
                // Groups consecutive head peaks into runs: peaks closer than 6 × janelamento
                // samples, about one swing, belong together, and a wider gap starts a new run.
                // With janelamento 55 the limit is 330. Runs hold positions into the sorted lists;
                // a run still open at the last peak is added there.
                for (int i = 1; i < listaPicosHead.Count; i++)
                {
                    if (listaPicosHead[i] - listaPicosHead[i - 1] < (2 * janelamento) * 3)
                    {
                        if (!joinListasValidas.Contains(i - 1))
                            joinListasValidas.Add(i - 1);
                        if (!joinListasValidas.Contains(i))
                            joinListasValidas.Add(i);
                        if (i >= listaPicosHead.Count - 1)
                            chunkListasValidas.Add(joinListasValidas);
                    }
                    else
                    {
                        if (joinListasValidas.Count > 0)
                            chunkListasValidas.Add(joinListasValidas);
                        joinListasValidas = new List<int>();
                    }
                }
                // Turns each run into sample indexes for the head and every channel, taken at the
                // same positions of their sorted lists.
                for (int i = 0; i < chunkListasValidas.Count; i++)
                {
                    List<int> adicionarChunkCanal1 = new List<int>();
                    List<int> adicionarChunkCanal2 = new List<int>();
                    List<int> adicionarChunkCanal3 = new List<int>();
                    List<int> adicionarChunkHead = new List<int>();

                    for (int j = 0; j < chunkListasValidas[i].Count; j++)
                    {
                        adicionarChunkCanal1.Add(listaPicosCanal1[chunkListasValidas[i][j]]);
                        adicionarChunkCanal2.Add(listaPicosCanal2[chunkListasValidas[i][j]]);
                        adicionarChunkCanal3.Add(listaPicosCanal3[chunkListasValidas[i][j]]);
                        adicionarChunkHead.Add(listaPicosHead[chunkListasValidas[i][j]]);
                    }
                    chunkCanal1.Add(adicionarChunkCanal1);
                    chunkCanal2.Add(adicionarChunkCanal2);
                    chunkCanal3.Add(adicionarChunkCanal3);
                    chunkCabecaHead.Add(adicionarChunkHead);
                }

                // verificar se todos os picos são do mesmo sinal
                razaoH = new List<Double>();
                listCalibCanal1PicosAbsolutos = new List<Double>();
                listCalibCanal2PicosAbsolutos = new List<Double>();
                listCalibCanal3PicosAbsolutos = new List<Double>();
                List<string> listDirecoes = new List<string>();
                // Within every run, a step to a larger absolute head value counts as "direita" and
                // any other step as "esquerda"; both must appear, or the stage fails. The head
                // swings are collected as razaoH at the same time.
                for (int i = 0; i < chunkCabecaHead.Count; i++)
                {
                    for (int j = 1; j < chunkCabecaHead[i].Count; j++)
                    {
                        razaoH.Add(Math.Abs(calibracao.listCalibHeadHorizontal[chunkCabecaHead[i][j]] - calibracao.listCalibHeadHorizontal[chunkCabecaHead[i][j - 1]]));
                        if (Math.Abs(calibracao.listCalibHeadHorizontal[chunkCabecaHead[i][j]]) > Math.Abs(calibracao.listCalibHeadHorizontal[chunkCabecaHead[i][j - 1]]))
                            listDirecoes.Add("direita");
                        else
                            listDirecoes.Add("esquerda");
                    }
                }
                if (listDirecoes.Contains("esquerda") && listDirecoes.Contains("direita"))
                {
                    listDirecoes = new List<string>();
                    // Channel 1 gets the same direction check, and only if it passes does channel
                    // 2, then channel 3; each collects its swings for the scale factors.
                    for (int i = 0; i < chunkCanal1.Count; i++)
                    {
                        for (int j = 1; j < chunkCanal1[i].Count; j++)
                        {
                            listCalibCanal1PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal1[chunkCanal1[i][j]] - calibracao.listCalibCanal1[chunkCanal1[i][j - 1]]));
                            if (Math.Abs(calibracao.listCalibCanal1[chunkCanal1[i][j]]) > Math.Abs(calibracao.listCalibCanal1[chunkCanal1[i][j - 1]]))
                                listDirecoes.Add("direita");
                            else
                                listDirecoes.Add("esquerda");
                        }
                    }
                    if (listDirecoes.Contains("esquerda") && listDirecoes.Contains("direita"))
                    {
                        listDirecoes = new List<string>();
                        for (int i = 0; i < chunkCanal2.Count; i++)
                        {
                            for (int j = 1; j < chunkCanal2[i].Count; j++)
                            {
                                listCalibCanal2PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal2H[chunkCanal2[i][j]] - calibracao.listCalibCanal2H[chunkCanal2[i][j - 1]]));
                                if (Math.Abs(calibracao.listCalibCanal2H[chunkCanal2[i][j]]) > Math.Abs(calibracao.listCalibCanal2H[chunkCanal2[i][j - 1]]))
                                    listDirecoes.Add("direita");
                                else
                                    listDirecoes.Add("esquerda");
                            }
                        }
                        if (listDirecoes.Contains("esquerda") && listDirecoes.Contains("direita"))
                        {
                            listDirecoes = new List<string>();
                            for (int i = 0; i < chunkCanal3.Count; i++)
                            {
                                for (int j = 1; j < chunkCanal3[i].Count; j++)
                                {
                                    listCalibCanal3PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal3H[chunkCanal3[i][j]] - calibracao.listCalibCanal3H[chunkCanal3[i][j - 1]]));
                                    if (Math.Abs(calibracao.listCalibCanal3H[chunkCanal3[i][j]]) > Math.Abs(calibracao.listCalibCanal3H[chunkCanal3[i][j - 1]]))
                                        listDirecoes.Add("direita");
                                    else
                                        listDirecoes.Add("esquerda");
                                }
                            }
                            if (!listDirecoes.Contains("esquerda") || !listDirecoes.Contains("direita"))
                            {
                                resultadoCalibracaoTemp += "Amostras só para um lado! ";
                                resultadoCalibracaoText = resultadoCalibracaoTemp;
                                ResetCalibracao(true);
                                OnAttGraph_DataReceived(new EventArgs());
                                return false;
                            }
                        }
                        else
                        {
                            resultadoCalibracaoTemp += "Amostras só para um lado! ";
                            resultadoCalibracaoText = resultadoCalibracaoTemp;
                            ResetCalibracao(true);
                            OnAttGraph_DataReceived(new EventArgs());
                            return false;
                        }
                    }
                    else
                    {
                        resultadoCalibracaoTemp += "Amostras só para um lado! ";
                        resultadoCalibracaoText = resultadoCalibracaoTemp;
                        ResetCalibracao(true);
                        OnAttGraph_DataReceived(new EventArgs());
                        return false;
                    }
                }
                else
                {
                    resultadoCalibracaoTemp += "Amostras só para um lado! ";
                    resultadoCalibracaoText = resultadoCalibracaoTemp;
                    ResetCalibracao(true);
                    OnAttGraph_DataReceived(new EventArgs());
                    return false;
                }

                // Every head swing paired with a channel-1 swing must be at least 10 and below 40
                // units. The ratio head swing ÷ channel swing converts channel 1 to head units: a
                // 20-unit swing over 400 counts gives 0.05.
                for (int i = 0; i < listCalibCanal1PicosAbsolutos.Count; i++)
                {
                    if (i < razaoH.Count)
                    {
                        razaoBytesPorGrau1.Add(Math.Abs(razaoH[i] / listCalibCanal1PicosAbsolutos[i]));
                        if (razaoH[i] < 10)
                        {
                            resultadoCalibracaoTemp += "Reprovado por falta de amplitude!";
                            resultadoCalibracaoText = resultadoCalibracaoTemp;
                            ResetCalibracao(true);
                            OnAttGraph_DataReceived(new EventArgs());
                            return false;

                        }
                        else if (razaoH[i] >= 40)
                        {
                            resultadoCalibracaoTemp += "Reprovado por excesso de amplitude!";
                            resultadoCalibracaoText = resultadoCalibracaoTemp;
                            ResetCalibracao(true);
                            OnAttGraph_DataReceived(new EventArgs());
                            return false;
                        }
                    }
                }

                // bytesPorGrau1 is the mean of those ratios; SerialCOM_DataReceived multiplies
                // electrode 1 by it.
                calibracao.bytesPorGrau1 = razaoBytesPorGrau1.Average();

                // Channel 2's factor compares half of channel 1's swing, already in head units,
                // with channel 2's swing: 400 / 2 × 0.05 = 10 over a swing of 250 gives 0.04.
                // Channel 3 is handled the same way.
                for (int i = 0; i < listCalibCanal2PicosAbsolutos.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        razaoAngulosCanal2H.Add(Math.Abs((listCalibCanal1PicosAbsolutos[i] / 2) * calibracao.bytesPorGrau1 / listCalibCanal2PicosAbsolutos[i]));
                }
                for (int i = 0; i < listCalibCanal3PicosAbsolutos.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        razaoAngulosCanal3H.Add(Math.Abs((listCalibCanal1PicosAbsolutos[i] / 2) * calibracao.bytesPorGrau1 / listCalibCanal3PicosAbsolutos[i]));
                }
                calibracao.bytesPorGrau2H = razaoAngulosCanal2H.Average();
                calibracao.bytesPorGrau3H = razaoAngulosCanal3H.Average();

                // Success: part 3 lets listeners start the vertical stage, and the final peaks are
                // sent for display.
                OnChangeStatePlay(new EventArgs(), 3);
                OnAttGraph_DataReceived(new EventArgs());
                return true;
            }
            else
            {
                // Reached when the head peaks are too spread; the message is appended after the
                // count of out-of-band points.
                resultadoCalibracaoTemp += "Calibração falhou. Clique em reiniciar para tentar novamente.";
                resultadoCalibracaoText = resultadoCalibracaoTemp;
                ResetCalibracao(true);
                OnAttGraph_DataReceived(new EventArgs());
                return false;
            }

        }
        /// <summary>
        /// Returns a reversed copy; applied to the ascending list, as here, it gives descending
        /// order. An empty input returns an empty list.
        /// </summary>
        List<int> SortDescrescente(List<int> listToTransform)
        {
            List<int> tempList = new List<int>();
            for (int i = listToTransform.Count - 1; i >= 0; i--)
            {
                tempList.Add(listToTransform[i]);
            }
            return tempList;
        }

        /// <summary>
        /// Same spread test as TestaCalibracaoHorizontal, on the vertical head peaks, storing their
        /// means for OnPaint.
        /// </summary>
        Boolean TestaCalibracaoVertical()
        {
            picosHeadVertical.ResetMedia();

            // Fazer o desvio para a esquerda e para a direita do valor médio
            List<double> listHeadSideMax = new List<double>();
            List<double> listHeadSideMin = new List<double>();
            for (int i = 0; i < picosHeadVertical.GetMin().Count; i++)
            {
                listHeadSideMin.Add(calibracao.listCalibHeadVertical[picosHeadVertical.GetMin()[i]]);
            }
            for (int i = 0; i < picosHeadVertical.GetMax().Count; i++)
            {
                listHeadSideMax.Add(calibracao.listCalibHeadVertical[picosHeadVertical.GetMax()[i]]);
            }

            // Calcular o valor médio das amostras máximas e mínimas
            double media, mediaMin;
            media = listHeadSideMax.Count > 0 ? listHeadSideMax.Average() : 0;
            mediaMin = listHeadSideMin.Count > 0 ? listHeadSideMin.Average() : 0;

            picosHeadVertical.mediaMax = media;
            picosHeadVertical.mediaMin = mediaMin;

            // Teste de desvio para todos os picos

            Boolean amostrasValidasRight = true, amostrasValidasLeft = true;

            resultadoCalibracaoTemp = "";
            // AMOSTRAS A DIREITA
            int countError = 0;
            for (int i = 0; i < listHeadSideMax.Count; i++)
            {
                if (listHeadSideMax[i] > picosHeadVertical.mediaMax + (desvioMaxAceitavel / 2) ||
                listHeadSideMax[i] < picosHeadVertical.mediaMax - (desvioMaxAceitavel / 2))
                {
                    if (amostrasValidasRight == true)
                        amostrasValidasRight = false;

                    countError++;
                }
            }
            // AMOSTRAS A EQUERDA
            for (int i = 0; i < listHeadSideMin.Count; i++)
            {
                if (listHeadSideMin[i] > picosHeadVertical.mediaMin + (desvioMaxAceitavel / 2) ||
                listHeadSideMin[i] < picosHeadVertical.mediaMin - (desvioMaxAceitavel / 2))
                {
                    if (amostrasValidasLeft == true)
                        amostrasValidasLeft = false;
                    countError++;
                }
            }
            if (!amostrasValidasRight || !amostrasValidasLeft)
                resultadoCalibracaoTemp += ("Há " + countError + " pontos fora do desvio aceitável!\r\n\r\n");

            if (amostrasValidasRight & amostrasValidasLeft)
                return true;
            else
                return false;
        }
        // A função que chama CalculaCalibracaoVertical() vai atualizar o estado de estar utilizando o fenledor 
        // de acordo com o retorno da função

        //https://ptolemy.berkeley.edu/projects/embedded/eecsx44/lectures/Fall2011/FrequencyEstimation.pdf
        public Boolean CalculaCalibracaoVertical(double rigorosidade)
        {
            // Vertical stage, following the horizontal steps with the sum of electrodes 2 and 3 as
            // reference channel; only the head's swing directions are checked. It stores
            // bytesPorGrauResultanteVertical, bytesPorGrau2V, bytesPorGrau3V and razaoHVGeral,
            // builds the grade message and announces part 2.
            maiorTemp = 0;
            menorTemp = 0;
            double taxaDeCorteParaPontosFrequencia = 5;
            // Same sizing as the horizontal stage: count / 5 passed as the rate, giving a window
            // of about a sixth of a swing.
            int intervalo = (int)(calibracao.listCalibHeadVertical.Count / taxaDeCorteParaPontosFrequencia);
            double ModuloF0 = IdentificaFrequencia(calibracao.listCalibHeadVertical, intervalo);

            double frequenciaSinal = 1 / ModuloF0;
            int janelamento = (int)(frequenciaSinal * intervalo / 6);//quando o sinal for muito distante do 0 nesse ponto
            // separei o intervalo de menos periodo por 6

            picosHeadVertical = EncontraPicosSenoide(calibracao.listCalibHeadVertical, janelamento);

            // A failed spread test ends in ResetCalibracaoVertical(true), while the later failures
            // in this method call ResetCalibracao(true).
            if (TestaCalibracaoVertical())
            {
                picosResultanteVertical = EncontraPicosSenoide(calibracao.listCalibResultanteVertical, janelamento);
                picosCanal2Vertical = EncontraPicosSenoide(calibracao.listCalibCanal2V, janelamento);
                picosCanal3Vertical = EncontraPicosSenoide(calibracao.listCalibCanal3V, janelamento);
                List<int> minCanal1 = new List<int>();
                List<int> maxCanal1 = new List<int>();
                List<int> minCanal2 = new List<int>();
                List<int> maxCanal2 = new List<int>();
                List<int> minCanal3 = new List<int>();
                List<int> maxCanal3 = new List<int>();

                // Balanceando as listas de picos
                for (int i = 0; i < picosHeadVertical.GetMin().Count; i++)
                {
                    // Nearest-match balancing as in the horizontal stage, with the resultant in
                    // the place of channel 1.
                    int opa = 9999;
                    int opb = 0;
                    for (int j = 0; j < picosResultanteVertical.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosResultanteVertical.GetMin()[j] - picosHeadVertical.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosResultanteVertical.GetMin()[j] - picosHeadVertical.GetMin()[i]);
                            opb = picosResultanteVertical.GetMin()[j];
                        }
                    }
                    minCanal1.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal2Vertical.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal2Vertical.GetMin()[j] - picosHeadVertical.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal2Vertical.GetMin()[j] - picosHeadVertical.GetMin()[i]);
                            opb = picosCanal2Vertical.GetMin()[j];
                        }
                    }
                    minCanal2.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal3Vertical.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal3Vertical.GetMin()[j] - picosHeadVertical.GetMin()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal3Vertical.GetMin()[j] - picosHeadVertical.GetMin()[i]);
                            opb = picosCanal3Vertical.GetMin()[j];
                        }
                    }
                    minCanal3.Add(opb);
                }
                for (int i = 0; i < picosHeadVertical.GetMax().Count; i++)
                {
                    int opa = 9999;
                    int opb = 0;
                    for (int j = 0; j < picosResultanteVertical.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosResultanteVertical.GetMax()[j] - picosHeadVertical.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosResultanteVertical.GetMax()[j] - picosHeadVertical.GetMax()[i]);
                            opb = picosResultanteVertical.GetMax()[j];
                        }
                    }
                    maxCanal1.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal2Vertical.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal2Vertical.GetMax()[j] - picosHeadVertical.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal2Vertical.GetMax()[j] - picosHeadVertical.GetMax()[i]);
                            opb = picosCanal2Vertical.GetMax()[j];
                        }
                    }
                    maxCanal2.Add(opb);


                    opa = 9999; opb = 0;
                    for (int j = 0; j < picosCanal3Vertical.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal3Vertical.GetMax()[j] - picosHeadVertical.GetMax()[i]) < opa)
                        {
                            opa = Math.Abs(picosCanal3Vertical.GetMax()[j] - picosHeadVertical.GetMax()[i]);
                            opb = picosCanal3Vertical.GetMax()[j];
                        }
                    }
                    maxCanal3.Add(opb);
                }
                // The balanced lists replace the resultant and electrode peaks, each now as long
                // as the vertical head's.
                picosResultanteVertical.SetPicos(minCanal1, maxCanal1);
                picosCanal2Vertical.SetPicos(minCanal2, maxCanal2);
                picosCanal3Vertical.SetPicos(minCanal3, maxCanal3);

                List<Double> listCalibCanal1PicosAbsolutos = new List<Double>();
                List<Double> listCalibCanal2PicosAbsolutos = new List<Double>();
                List<Double> listCalibCanal3PicosAbsolutos = new List<Double>();
                List<Double> razaoH = new List<Double>();
                List<Double> razaoHVCanal1 = new List<Double>();
                List<Double> razaoHVCanal2V = new List<Double>();
                List<Double> razaoHVCanal3V = new List<Double>();
                List<Double> razaoBytesPorGrauResultante = new List<Double>();
                List<Double> razaoAngulosCanal2V = new List<Double>();
                List<Double> razaoAngulosCanal3V = new List<Double>();
                List<int> listPosicoesCanal1 = new List<int>();
                List<int> listPosicoesHead = new List<int>();
                List<int> listPosicoesCanal2 = new List<int>();
                List<int> listPosicoesCanal3 = new List<int>();
                // The alternation order comes from the resultant's first minimum and first
                // maximum.
                if (picosResultanteVertical.GetStatus())
                {
                    // identificar se a senoide comeca de mais no máximo ou no mínimo
                    if (picosResultanteVertical.GetMin()[0] < picosResultanteVertical.GetMax()[0])
                    {
                        for (int i = 0; i < picosResultanteVertical.GetMin().Count; i++)
                        {
                            listPosicoesCanal1.Add(picosResultanteVertical.GetMin()[i]);
                            if (i < picosResultanteVertical.GetMax().Count)
                                listPosicoesCanal1.Add(picosResultanteVertical.GetMax()[i]);

                            listPosicoesHead.Add(picosHeadVertical.GetMin()[i]);
                            if (i < picosHeadVertical.GetMax().Count)
                                listPosicoesHead.Add(picosHeadVertical.GetMax()[i]);

                            listPosicoesCanal2.Add(picosCanal2Vertical.GetMin()[i]);
                            if (i < picosCanal2Vertical.GetMax().Count)
                                listPosicoesCanal2.Add(picosCanal2Vertical.GetMax()[i]);

                            listPosicoesCanal3.Add(picosCanal3Vertical.GetMin()[i]);
                            if (i < picosCanal3Vertical.GetMax().Count)
                                listPosicoesCanal3.Add(picosCanal3Vertical.GetMax()[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < picosResultanteVertical.GetMax().Count; i++)
                        {
                            listPosicoesCanal1.Add(picosResultanteVertical.GetMax()[i]);
                            if (i < picosResultanteVertical.GetMin().Count)
                                listPosicoesCanal1.Add(picosResultanteVertical.GetMin()[i]);

                            listPosicoesHead.Add(picosHeadVertical.GetMax()[i]);
                            if (i < picosHeadVertical.GetMin().Count)
                                listPosicoesHead.Add(picosHeadVertical.GetMin()[i]);

                            listPosicoesCanal2.Add(picosCanal2Vertical.GetMax()[i]);
                            if (i < picosCanal2Vertical.GetMin().Count)
                                listPosicoesCanal2.Add(picosCanal2Vertical.GetMin()[i]);

                            listPosicoesCanal3.Add(picosCanal3Vertical.GetMax()[i]);
                            if (i < picosCanal3Vertical.GetMin().Count)
                                listPosicoesCanal3.Add(picosCanal3Vertical.GetMin()[i]);
                        }
                    }
                }
                // Half-swings of the resultant, from consecutive entries of the alternating
                // sequence.
                for (int i = 1; i < listPosicoesCanal1.Count; i++)
                {
                    listCalibCanal1PicosAbsolutos.Add(Math.Abs(calibracao.listCalibResultanteVertical[listPosicoesCanal1[i]] - calibracao.listCalibResultanteVertical[listPosicoesCanal1[i - 1]]));
                }
                for (int i = 1; i < listPosicoesHead.Count; i++)
                {
                    razaoH.Add(Math.Abs(calibracao.listCalibHeadVertical[listPosicoesHead[i]] - calibracao.listCalibHeadVertical[listPosicoesHead[i - 1]]));
                }
                for (int i = 1; i < listPosicoesCanal2.Count; i++)
                {//subtrativa para verificar as amostras onde a cabeca se movimenta
                    listCalibCanal2PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal2V[listPosicoesCanal2[i]] - calibracao.listCalibCanal2V[listPosicoesCanal2[i - 1]]));
                }
                for (int i = 1; i < listPosicoesCanal3.Count; i++)
                {//subtrativa para verificar as amostras onde a cabeca se movimenta
                    listCalibCanal3PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal3V[listPosicoesCanal3[i]] - calibracao.listCalibCanal3V[listPosicoesCanal3[i - 1]]));
                }
                // Ratios of each channel's swing to the head's vertical swing for the same
                // half-cycle, 0 where the head did not move.
                for (int i = 0; i < razaoH.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal1.Add(listCalibCanal1PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal1.Add(0);
                    if (i < listCalibCanal2PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal2V.Add(listCalibCanal2PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal2V.Add(0);
                    if (i < listCalibCanal3PicosAbsolutos.Count)
                        if (razaoH[i] != 0)
                            razaoHVCanal3V.Add(listCalibCanal3PicosAbsolutos[i] / razaoH[i]);
                        else
                            razaoHVCanal3V.Add(0);
                }

                // Filtrando amostras ruins para calibração

                Double feedbackAmostragem = rigorosidade / 100;
                // Rigour 25 again: a ratio more than 25 % from its channel's median is flagged,
                // and accepted ones update the rigour value.
                Double medianRazaoHVCanal1 = razaoHVCanal1.Count > 0 ? Statistics.Median(razaoHVCanal1) : 0;
                List<int> listErrorsPosition1 = new List<int>();
                for (int i = 0; i < razaoHVCanal1.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) > feedbackAmostragem * medianRazaoHVCanal1)
                    {
                        listErrorsPosition1.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) / medianRazaoHVCanal1 > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = Math.Abs(razaoHVCanal1[i] - medianRazaoHVCanal1) / medianRazaoHVCanal1 * 100;
                    }
                }

                Double medianRazaoHVCanal2V = razaoHVCanal2V.Count > 0 ? Statistics.Median(razaoHVCanal2V) : 0;
                List<int> listErrorsPosition2 = new List<int>();
                for (int i = 0; i < razaoHVCanal2V.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal2V[i] - medianRazaoHVCanal2V) > feedbackAmostragem * medianRazaoHVCanal2V)
                    {
                        listErrorsPosition2.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(razaoHVCanal2V[i] - medianRazaoHVCanal2V) / medianRazaoHVCanal2V > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = Math.Abs(razaoHVCanal2V[i] - medianRazaoHVCanal2V) / medianRazaoHVCanal2V * 100;
                    }
                }

                Double medianRazaoHVCanal3V = razaoHVCanal3V.Count > 0 ? Statistics.Median(razaoHVCanal3V) : 0;
                List<int> listErrorsPosition3 = new List<int>();
                for (int i = 0; i < razaoHVCanal3V.Count; i++)
                {
                    if (Math.Abs(razaoHVCanal3V[i] - medianRazaoHVCanal3V) > feedbackAmostragem * medianRazaoHVCanal3V)
                    {
                        listErrorsPosition3.Add(i);
                    }
                    else
                    {
                        if (Math.Abs(razaoHVCanal3V[i] - medianRazaoHVCanal3V) / medianRazaoHVCanal3V > maiorDistanciaRigorosidade)
                            maiorDistanciaRigorosidade = Math.Abs(razaoHVCanal3V[i] - medianRazaoHVCanal3V) / medianRazaoHVCanal3V * 100;
                    }
                }

                // eliminar erros
                // isso varre a amostra 1, 2 e 3 válidas, ao final do loop deter certeza que a amostra 1 é bem sucedida
                for (int i = 0; i < listErrorsPosition1.Count; i++)
                {
                    // Errors merged without repeats, in the same order as the horizontal stage.
                    for (int j = 0; j < listErrorsPosition2.Count; j++)
                    {
                        if (listErrorsPosition1[i] == listErrorsPosition2[j])
                        {
                            listErrorsPosition2.RemoveAt(j);
                            j--;
                        }
                    }
                    for (int j = 0; j < listErrorsPosition3.Count; j++)
                    {
                        if (listErrorsPosition1[i] == listErrorsPosition3[j])
                        {
                            listErrorsPosition3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                for (int i = 0; i < listErrorsPosition2.Count; i++)
                {
                    for (int j = 0; j < listErrorsPosition3.Count; j++)
                    {
                        if (listErrorsPosition2[i] == listErrorsPosition3[j])
                        {
                            listErrorsPosition3.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // identificar a média de cada canal fora dos picos

                List<Double> listPontosCalibCanal1Min = new List<Double>();
                // Medians at the minima and maxima of the resultant and of electrodes 2 and 3, for
                // choosing which peak of a flagged pair to drop.
                for (int i = 0; i < picosResultanteVertical.GetMin().Count; i++)
                {
                    if (calibracao.listCalibResultanteVertical.Count > picosResultanteVertical.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibResultanteVertical[picosResultanteVertical.GetMin()[i]]);
                }
                Double medianCalibCanal1Min = Statistics.Median(listPontosCalibCanal1Min);
                listPontosCalibCanal1Min = new List<Double>();
                for (int i = 0; i < picosCanal2Vertical.GetMin().Count; i++)
                {
                    if (calibracao.listCalibCanal2V.Count > picosCanal2Vertical.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibCanal2V[picosCanal2Vertical.GetMin()[i]]);
                }
                Double medianCalibCanal2VMin = Statistics.Median(listPontosCalibCanal1Min);
                listPontosCalibCanal1Min = new List<Double>();
                for (int i = 0; i < picosCanal3Vertical.GetMin().Count; i++)
                {
                    if (calibracao.listCalibCanal3V.Count > picosCanal3Vertical.GetMin()[i])
                        listPontosCalibCanal1Min.Add(calibracao.listCalibCanal3V[picosCanal3Vertical.GetMin()[i]]);
                }
                Double medianCalibCanal3VMin = Statistics.Median(listPontosCalibCanal1Min);

                List<Double> listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosResultanteVertical.GetMax().Count; i++)
                {
                    if (calibracao.listCalibResultanteVertical.Count > picosResultanteVertical.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibResultanteVertical[picosResultanteVertical.GetMax()[i]]);
                }
                Double medianCalibCanal1Max = Statistics.Median(listPontosCalibCanal1Max);
                listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosCanal2Vertical.GetMax().Count; i++)
                {
                    if (calibracao.listCalibCanal2V.Count > picosCanal2Vertical.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibCanal2V[picosCanal2Vertical.GetMax()[i]]);
                }
                Double medianCalibCanal2VMax = Statistics.Median(listPontosCalibCanal1Max);
                listPontosCalibCanal1Max = new List<Double>();
                for (int i = 0; i < picosCanal3Vertical.GetMax().Count; i++)
                {
                    if (calibracao.listCalibCanal3V.Count > picosCanal3Vertical.GetMax()[i])
                        listPontosCalibCanal1Max.Add(calibracao.listCalibCanal3V[picosCanal3Vertical.GetMax()[i]]);
                }
                Double medianCalibCanal3VMax = Statistics.Median(listPontosCalibCanal1Max);

                // abaixo, gera uma lista de erros totais
                List<int> listPosicoesDaInclinacao = new List<int>();
                // Flagged positions in descending order, so removals start from the end.
                List<int> listPosicoesMax = new List<int>();
                for (int j = 0; j < listErrorsPosition1.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition1[j]);
                for (int j = 0; j < listErrorsPosition2.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition2[j]);
                for (int j = 0; j < listErrorsPosition3.Count; j++)
                    listPosicoesMax.Add(listErrorsPosition3[j]);
                if (listPosicoesMax.Count > 0)
                {
                    listPosicoesMax.Sort();
                    listPosicoesDaInclinacao = SortDescrescente(listPosicoesMax);
                }
                //validação de amostras

                HitClass.Picos pen1 = new HitClass.Picos();
                pen1.SetPicoMin(picosResultanteVertical.GetMin());
                pen1.SetPicoMax(picosResultanteVertical.GetMax());
                HitClass.Picos pen2 = new HitClass.Picos();
                pen2.SetPicoMin(picosCanal2Vertical.GetMin());
                pen2.SetPicoMax(picosCanal2Vertical.GetMax());
                HitClass.Picos pen3 = new HitClass.Picos();
                pen3.SetPicoMin(picosCanal3Vertical.GetMin());
                pen3.SetPicoMax(picosCanal3Vertical.GetMax());

                List<int> picosMaxEmErro = new List<int>();
                List<int> picosMinEmErro = new List<int>();
                // Same mapping of flagged positions to peak pairs, with removals applied to the
                // resultant, electrodes 2 and 3 and the vertical head peaks.
                for (int i = 0; i < listPosicoesDaInclinacao.Count; i++)
                {
                    if (pen1.GetStatus())
                    {
                        if (pen1.GetMin()[0] < pen1.GetMax()[0])
//------------------------------------------------------------------------------------------------------minIndex-------------------
                        {
                            if (listPosicoesDaInclinacao[i] % 2 == 0)
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    //Isolar os pontos de todos os canais caso ocorra um erro de interpretação de mínimo e máximo absoluto
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin) >
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin) >
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin) <
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin) <
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    //Isolar os pontos de todos os canais caso ocorra um erro de interpretação de mínimo e máximo absoluto
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                        {
                                            picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max))) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2VMin) >
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax))) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && (Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3VMin) >
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax))))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                            {
                                                picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2VMin) <
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3VMin) <
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                        }//----------------------------------------------------------------------------------------maxIndex-----------------
                        else
                        {
                            if (listPosicoesDaInclinacao[i] % 2 == 0)
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2)
                                {
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) >
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin) >
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin) >
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min) <
                                            Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin) <
                                            Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin) <
                                            Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (pen1.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen2.GetMin().Count > listPosicoesDaInclinacao[i] / 2 &&
                                    pen3.GetMin().Count > listPosicoesDaInclinacao[i] / 2 && pen1.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1 && pen2.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1
                                    && pen3.GetMax().Count > listPosicoesDaInclinacao[i] / 2 + 1)
                                {
                                    if (listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] + 1) && listPosicoesDaInclinacao.Contains(listPosicoesDaInclinacao[i] - 1))
                                    {
                                        if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                        {
                                            picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                            picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                        }
                                        if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                        {
                                            picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                            picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                        }
                                    }
                                    else
                                    {
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min)
                                            > Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin)
                                            > Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin)
                                            > Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMinEmErro.Contains(listPosicoesDaInclinacao[i] / 2))
                                            {
                                                picosResultanteVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal2Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosCanal3Vertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosHeadVertical.GetMin().RemoveAt(listPosicoesDaInclinacao[i] / 2);
                                                picosMinEmErro.Add(listPosicoesDaInclinacao[i] / 2);
                                            }
                                        }
                                        if ((listErrorsPosition1.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal1Min)
                                            < Math.Abs(calibracao.listCalibResultanteVertical[(int)pen1.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal1Max)) ||
                                            (listErrorsPosition2.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal2VMin)
                                            < Math.Abs(calibracao.listCalibCanal2V[(int)pen2.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal2VMax)) ||
                                            (listErrorsPosition3.Contains(listPosicoesDaInclinacao[i]) && Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMin()[listPosicoesDaInclinacao[i] / 2]] - medianCalibCanal3VMin)
                                            < Math.Abs(calibracao.listCalibCanal3V[(int)pen3.GetMax()[listPosicoesDaInclinacao[i] / 2 + 1]] - medianCalibCanal3VMax)))
                                        {
                                            if (!picosMaxEmErro.Contains(listPosicoesDaInclinacao[i] / 2 + 1))
                                            {
                                                picosResultanteVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal2Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosCanal3Vertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosHeadVertical.GetMax().RemoveAt(listPosicoesDaInclinacao[i] / 2 + 1);
                                                picosMaxEmErro.Add(listPosicoesDaInclinacao[i] / 2 + 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Remaining peaks merged and sorted per channel.
                List<int> listaPicosCanal1 = new List<int>();
                List<int> listaPicosCanal2 = new List<int>();
                List<int> listaPicosCanal3 = new List<int>();
                List<int> listaPicosHead = new List<int>();
                for (int i = 0; i < picosResultanteVertical.GetMin().Count; i++)
                    listaPicosCanal1.Add(picosResultanteVertical.GetMin()[i]);
                for (int i = 0; i < picosResultanteVertical.GetMax().Count; i++)
                    listaPicosCanal1.Add(picosResultanteVertical.GetMax()[i]);
                for (int i = 0; i < picosCanal2Vertical.GetMin().Count; i++)
                    listaPicosCanal2.Add(picosCanal2Vertical.GetMin()[i]);
                for (int i = 0; i < picosCanal2Vertical.GetMax().Count; i++)
                    listaPicosCanal2.Add(picosCanal2Vertical.GetMax()[i]);
                for (int i = 0; i < picosCanal3Vertical.GetMin().Count; i++)
                    listaPicosCanal3.Add(picosCanal3Vertical.GetMin()[i]);
                for (int i = 0; i < picosCanal3Vertical.GetMax().Count; i++)
                    listaPicosCanal3.Add(picosCanal3Vertical.GetMax()[i]);
                for (int i = 0; i < picosHeadVertical.GetMin().Count; i++)
                    listaPicosHead.Add(picosHeadVertical.GetMin()[i]);
                for (int i = 0; i < picosHeadVertical.GetMax().Count; i++)
                    listaPicosHead.Add(picosHeadVertical.GetMax()[i]);

                listaPicosCanal1.Sort();
                listaPicosCanal2.Sort();
                listaPicosCanal3.Sort();
                listaPicosHead.Sort();

                // Armazena os pontos dos picos mínimos e máximos de moda espelhados
                List<List<int>> chunkCanal1 = new List<List<int>>();
                List<List<int>> chunkCanal2 = new List<List<int>>();
                List<List<int>> chunkCanal3 = new List<List<int>>();
                List<List<int>> chunkCabecaVertical = new List<List<int>>();
                List<List<int>> chunkListasValidas = new List<List<int>>();
                List<int> joinListasValidas = new List<int>();
                // Runs of head peaks closer than 6 × janelamento, as in the horizontal stage.
                for (int i = 1; i < listaPicosHead.Count; i++)
                {
                    if (listaPicosHead[i] - listaPicosHead[i - 1] < (2 * janelamento) * 3)
                    {
                        if (!joinListasValidas.Contains(i - 1))
                            joinListasValidas.Add(i - 1);
                        if (!joinListasValidas.Contains(i))
                            joinListasValidas.Add(i);
                        if (i >= listaPicosHead.Count - 1)
                            chunkListasValidas.Add(joinListasValidas);
                    }
                    else
                    {
                        if (joinListasValidas.Count > 0)
                            chunkListasValidas.Add(joinListasValidas);
                        joinListasValidas = new List<int>();
                    }
                }
                for (int i = 0; i < chunkListasValidas.Count; i++)
                {
                    List<int> adicionarChunkCanal1 = new List<int>();
                    List<int> adicionarChunkCanal2 = new List<int>();
                    List<int> adicionarChunkCanal3 = new List<int>();
                    List<int> adicionarChunkHead = new List<int>();

                    for (int j = 0; j < chunkListasValidas[i].Count; j++)
                    {
                        adicionarChunkCanal1.Add(listaPicosCanal1[chunkListasValidas[i][j]]);
                        adicionarChunkCanal2.Add(listaPicosCanal2[chunkListasValidas[i][j]]);
                        adicionarChunkCanal3.Add(listaPicosCanal3[chunkListasValidas[i][j]]);
                        adicionarChunkHead.Add(listaPicosHead[chunkListasValidas[i][j]]);
                    }
                    chunkCanal1.Add(adicionarChunkCanal1);
                    chunkCanal2.Add(adicionarChunkCanal2);
                    chunkCanal3.Add(adicionarChunkCanal3);
                    chunkCabecaVertical.Add(adicionarChunkHead);
                }

                // verificar se todos os picos são do mesmo sinal
                razaoH = new List<Double>();
                listCalibCanal1PicosAbsolutos = new List<Double>();
                listCalibCanal2PicosAbsolutos = new List<Double>();
                listCalibCanal3PicosAbsolutos = new List<Double>();
                List<string> listDirecoes = new List<string>();
                // Direction check on the vertical head peaks; the three channels then only collect
                // their swings.
                for (int i = 0; i < chunkCabecaVertical.Count; i++)
                {
                    for (int j = 1; j < chunkCabecaVertical[i].Count; j++)
                    {
                        razaoH.Add(Math.Abs(calibracao.listCalibHeadVertical[chunkCabecaVertical[i][j]] - calibracao.listCalibHeadVertical[chunkCabecaVertical[i][j - 1]]));
                        if (Math.Abs(calibracao.listCalibHeadVertical[chunkCabecaVertical[i][j]]) > Math.Abs(calibracao.listCalibHeadVertical[chunkCabecaVertical[i][j - 1]]))
                            listDirecoes.Add("direita");
                        else
                            listDirecoes.Add("esquerda");
                    }
                }
                if (listDirecoes.Contains("esquerda") && listDirecoes.Contains("direita"))
                {
                    for (int i = 0; i < chunkCanal1.Count; i++)
                    {
                        for (int j = 1; j < chunkCanal1[i].Count; j++)
                        {
                            listCalibCanal1PicosAbsolutos.Add(Math.Abs(calibracao.listCalibResultanteVertical[chunkCanal1[i][j]] - calibracao.listCalibResultanteVertical[chunkCanal1[i][j - 1]]));
                        }
                    }
                    for (int i = 0; i < chunkCanal2.Count; i++)
                    {
                        for (int j = 1; j < chunkCanal2[i].Count; j++)
                        {
                            listCalibCanal2PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal2V[chunkCanal2[i][j]] - calibracao.listCalibCanal2V[chunkCanal2[i][j - 1]]));
                        }
                    }
                    for (int i = 0; i < chunkCanal3.Count; i++)
                    {
                        for (int j = 1; j < chunkCanal3[i].Count; j++)
                        {
                            listCalibCanal3PicosAbsolutos.Add(Math.Abs(calibracao.listCalibCanal3V[chunkCanal3[i][j]] - calibracao.listCalibCanal3V[chunkCanal3[i][j - 1]]));
                        }
                    }
                }
                else
                {
                    resultadoCalibracaoTemp += "Amostras só para um lado! ";
                    resultadoCalibracaoText = resultadoCalibracaoTemp;
                    ResetCalibracao(true);
                    OnAttGraph_DataReceived(new EventArgs());
                    return false;
                }

                // Each vertical head swing must also be at least 10 and below 40 units; the ratio
                // gives head units per count of the resultant.
                for (int i = 0; i < listCalibCanal1PicosAbsolutos.Count; i++)
                {
                    if (i < razaoH.Count)
                    {
                        razaoBytesPorGrauResultante.Add(Math.Abs(razaoH[i] / listCalibCanal1PicosAbsolutos[i]));
                        if (razaoH[i] < 10)
                        {
                            resultadoCalibracaoTemp += "Reprovado por falta de amplitude!";
                            resultadoCalibracaoText = resultadoCalibracaoTemp;
                            ResetCalibracao(true);
                            OnAttGraph_DataReceived(new EventArgs());
                            return false;

                        }
                        else if (razaoH[i] >= 40)
                        {
                            resultadoCalibracaoTemp += "Reprovado por excesso de amplitude!";
                            resultadoCalibracaoText = resultadoCalibracaoTemp;
                            ResetCalibracao(true);
                            OnAttGraph_DataReceived(new EventArgs());
                            return false;
                        }
                    }
                }

                calibracao.bytesPorGrauResultanteVertical = razaoBytesPorGrauResultante.Average();

                // Per-electrode vertical factors, from half the resultant swing in head units over
                // each electrode's swing.
                for (int i = 0; i < listCalibCanal2PicosAbsolutos.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        razaoAngulosCanal2V.Add(Math.Abs((listCalibCanal1PicosAbsolutos[i] / 2) * calibracao.bytesPorGrauResultanteVertical / listCalibCanal2PicosAbsolutos[i]));
                }
                for (int i = 0; i < listCalibCanal3PicosAbsolutos.Count; i++)
                {
                    if (i < listCalibCanal1PicosAbsolutos.Count)
                        razaoAngulosCanal3V.Add(Math.Abs((listCalibCanal1PicosAbsolutos[i] / 2) * calibracao.bytesPorGrauResultanteVertical / listCalibCanal3PicosAbsolutos[i]));
                }
                calibracao.bytesPorGrau2V = razaoAngulosCanal2V.Average();
                calibracao.bytesPorGrau3V = razaoAngulosCanal3V.Average();

                // razaoHVGeral relates the horizontal and vertical factors, e.g. 0.05 / 0.04 =
                // 1.25; the measuring path divides half of channel 1 by it.
                calibracao.razaoHVGeral = calibracao.bytesPorGrau1 / calibracao.bytesPorGrauResultanteVertical;
                // Grade from the final spread: 2 gives Classe A, 3 B, 4 C, 5 D, anything else
                // Ruim; precision is 100 minus the rigour value, rounded to a whole number.
                resultadoCalibracaoTemp += "Calibração finalizada com sucesso\r\n" +
                    "Acertividade: " + (desvioMaxAceitavel == 2 ? "Classe A" : (desvioMaxAceitavel == 3 ? "Classe B" : (desvioMaxAceitavel == 4 ? "Classe C" : (desvioMaxAceitavel == 5 ? "Classe D" : "Ruim")))) +
                    "\r\nPrecisão: " + Math.Round(100 - maiorDistanciaRigorosidade, 0) + "%";
                resultadoCalibracaoText = resultadoCalibracaoTemp;
                // Part 2 signals that both stages are done.
                OnChangeStatePlay(new EventArgs(), 2);
                OnAttGraph_DataReceived(new EventArgs());
                return true;
            }
            else
            {
                resultadoCalibracaoTemp += "Calibração falhou. Clique em reiniciar para tentar novamente.";
                resultadoCalibracaoText = resultadoCalibracaoTemp;
                ResetCalibracaoVertical(true);
                OnAttGraph_DataReceived(new EventArgs());
                return false;
            }

        }

        public void SetValoresPadraoCalibracao()
        {
            // Works on the shared static calibracao, so every instance gets the default values.
            calibracao.SetPadrao();
        }
        /// <summary>
        /// Clear all Calibration vectors.
        /// </summary>
        public void ClearVetores()
        {
            // New list and Picos instances are assigned, so anyone still holding the previous ones
            // keeps their data.
            calibracao.listCalibCanal1 = new List<double>();
            calibracao.listCalibHeadHorizontal = new List<double>();

            calibracao.listCalibResultanteVertical = new List<double>();
            calibracao.listCalibHeadVertical = new List<double>();

            calibracao.listCalibCanal2H = new List<double>();
            calibracao.listCalibCanal3H = new List<double>();

            calibracao.listCalibCanal2V = new List<double>();
            calibracao.listCalibCanal3V = new List<double>();

            picosCanal1Horizontal = new HitClass.Picos();
            picosHeadHorizontal = new HitClass.Picos();
            picosCanal2Horizontal = new HitClass.Picos();
            picosCanal3Horizontal = new HitClass.Picos();

            picosResultanteVertical = new HitClass.Picos();
            picosHeadVertical = new HitClass.Picos();
            picosCanal2Vertical = new HitClass.Picos();
            picosCanal3Vertical = new HitClass.Picos();
        }
        /// <summary>
        /// Clear all Calibration vectors. Only for vertical part of Calibration.
        /// </summary>
        public void ClearVetoresVertical()
        {
            // Only the vertical lists and peaks are replaced; the horizontal results stay for a
            // repeated vertical stage.
            calibracao.listCalibResultanteVertical = new List<double>();
            calibracao.listCalibHeadVertical = new List<double>();

            calibracao.listCalibCanal2V = new List<double>();
            calibracao.listCalibCanal3V = new List<double>();

            picosResultanteVertical = new HitClass.Picos();
            picosHeadVertical = new HitClass.Picos();
            picosCanal2Vertical = new HitClass.Picos();
            picosCanal3Vertical = new HitClass.Picos();
        }

        /// <summary>
        /// Generate a lower frequency wave to work at the SenoideCalibration function,
        /// according with the parameter received.
        /// </summary>
        /// <param name="canal">Vector taken from serial port, to reduce the frequency</param>
        /// <param name="intervalo">Division factor, it's a chunk size</param>
        /// <returns>A list that corresponds to the same wave received, but with lower frequency</returns>
        List<double> GeraSinalDiscreto(List<double> canal, int intervalo)
        {
            // Keeps every intervalo-th sample starting at index 0: 1000 samples with step 55 keep
            // indices 0, 55, …, 990, 19 values. intervalo must be at least 1 for the loop to
            // advance.
            List<double> sinalTemp = new List<double>();
            for (int i = 0; i < canal.Count; i += intervalo)
                sinalTemp.Add(canal[i]);

            return sinalTemp;
        }
        /// <summary>
        /// Identify the frequency of the signal received, by calculating the Fourier Transform,
        /// then filtering the signal with a passband, and taking the index of the
        /// strongest component.
        /// </summary>
        /// <param name="sinal">The signal to check the frequency</param>
        /// <param name="sampleRate">How many samples does the function have.</param>
        /// <returns>Returns the value of the fundamental frequency of the signal.</returns>
        double IdentificaFrequencia(List<double> sinal, int sampleRate)
        {
            // Two zero entries follow the signal before the unscaled forward transform. Only bins
            // from 1 to half the array whose frequency, bin × freqRes, lies strictly between 0.15
            // and 3 are kept, using only their real part. Any exception, such as an empty band,
            // makes the method return 0.
            try
            {
                // Calcula a transformada de fourier
                var data = new System.Numerics.Complex[sinal.Count + 2];
                for (int i = 0; i < data.Length; i++)
                {
                    if (i < sinal.Count)
                        data[i] = new System.Numerics.Complex(sinal[i], 0);
                }

                Fourier.Forward(data, FourierOptions.NoScaling);

                var filterModuleF0 = new List<double>();
                int signalLen = sinal.Count;

                // sampleRate / count; with the calculations passing count / 5 it is about 0.2, so
                // bins 1 to 14 fall inside the band.
                double freqRes = (double)sampleRate / (double)signalLen; // Resolução de frequencia
                int inicioPassaFaixa = 0;
                for (int i = 1; i < data.Length / 2; i++)
                {
                    if (i * freqRes > 0.15 && i * freqRes < 3)
                    {
                        if (inicioPassaFaixa == 0)
                            inicioPassaFaixa = i;
                        filterModuleF0.Add(data[i].Real);
                    }
                }

                // Se o valor mínimo da amostra tiver amplitude maior que o valor máximo, usa o índice do mínimo,
                // senão, o índice do máximo
                int indexF0 = filterModuleF0.IndexOf(filterModuleF0.Max()) + inicioPassaFaixa;
                // The chosen bin has the largest real part, or the most negative one when its
                // magnitude is larger; inicioPassaFaixa turns a list position back into a bin
                // number.
                int indexMinF0 = filterModuleF0.IndexOf(filterModuleF0.Min()) + inicioPassaFaixa;

                if (filterModuleF0.Max() < Math.Abs(filterModuleF0.Min()))
                    indexF0 = indexMinF0;

                // calcula a frequencia do sinal, fazendo o produto da resolução de frequencia com o index 
                // que ocorre a maior amplitude.
                double moduleF0 = indexF0 * freqRes;

                return moduleF0;
            }
            catch { return 0; }
        }
        /// <summary>
        /// Check and discriminates the maximum and minimal points of an entire signal.
        /// </summary>
        /// <param name="canal">Wave that represents the signal.</param>
        /// <param name="intervalo">Checking window size - chunk size.</param>
        /// <returns>Returns a list of the minimum and maximum points of the signal.</returns>
        public HitClass.Picos EncontraPicosSenoide(List<double> canal, int intervalo)
        {
            // Finds peaks on a coarse copy of the signal, then refines each on the full signal.
            // Coarse point i is a maximum when it equals the largest of itself and its two
            // neighbours (k3 equals k1), a minimum when it equals the smallest (k4 equals k2).
            // Flat triples give 0/0, which is NaN and never equal, so they are skipped. Peaks are
            // indexes into canal.
            try
            {
                List<int> listaPicosMin = new List<int>();
                List<int> listaPicosMax = new List<int>();
                List<double> listaCanalTemp = new List<double>();
                listaCanalTemp = GeraSinalDiscreto(canal, intervalo);
                // Starts at 2 and stops three before the end, so the first two and last two coarse
                // points are never peaks; fewer than five coarse points give none.
                for (int i = 2; i < listaCanalTemp.Count - 2; i++)
                {
                    List<Double> amostras = new List<double>();
                    // coleta amostras qm a esquerda e qm a direita do ponto da iteração
                    amostras.Add(listaCanalTemp[i - 1]);
                    amostras.Add(listaCanalTemp[i]);
                    amostras.Add(listaCanalTemp[i + 1]);
                    var maxOut = amostras.Max();
                    var minOut = amostras.Min();
                    var medPoint = amostras[1];// ponto médio
                    var sumOut = amostras[0] + amostras[1] + amostras[2];
                    var massOut = amostras.Count;
                    // calcular equação de reta proporcional para o canal de entrada
                    Double k1 = (maxOut - minOut) / (sumOut - minOut * massOut);//referencia para ponto máximo
                    Double k2 = (maxOut - minOut) / (maxOut * massOut - sumOut);//referencia para ponto minimo
                    Double k3 = (medPoint - minOut) / (sumOut - minOut * massOut);//referencia para ponto maximo
                    Double k4 = (maxOut - medPoint) / (maxOut * massOut - sumOut);//referencia para ponto minimo

                    // valorSuposto is 3 / (3 + the two drops from the maximum to its neighbours);
                    // staying below 0.99 needs those drops to total more than about 0.03, which
                    // rejects near-flat tops. valorSupostoMax does the same for minima.
                    Double valorSuposto = massOut / ((maxOut + 1) * massOut - sumOut);// quando supostamente ocorreria um máximo em índice o valor seria dado por
                    Double valorSupostoMax = massOut / (sumOut + (1 - minOut) * massOut);// quando supostamente ocorreria um mínimo em índice o valor seria dado por

                    if (k3 == k1)//relação máxima
                    {
                        if (valorSuposto > 0 && valorSuposto < 0.99)
                        {
                            // cria uma chunkList momentanea para determinar o máximo absoluto
                            List<double> chunckTemp = new List<double>();
                            // Searches the full signal from (i − 1) × intervalo to (i + 1) ×
                            // intervalo − 1 and takes the first position of its largest value,
                            // e.g. samples 165 to 274 for step 55 and i = 4; adding (i − 1) ×
                            // intervalo turns the local index back into an index of canal.
                            for (int j = i * intervalo - intervalo; j < i * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    chunckTemp.Add(canal[j]);
                                else break;
                            }
                            if (chunckTemp.Count > 0)
                                listaPicosMax.Add(chunckTemp.IndexOf(chunckTemp.Max()) + (i - 1) * intervalo);
                        }
                    }
                    else if (k4 == k2)//relação mínima
                    {
                        if (valorSupostoMax > 0 && valorSupostoMax < 0.99)
                        {
                            // cria uma chunkList momentanea para determinar o mínimo absoluto
                            List<double> chunckTemp = new List<double>();
                            // Same refinement for a minimum, keeping the first position of the
                            // smallest value.
                            for (int j = i * intervalo - intervalo; j < i * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    chunckTemp.Add(canal[j]);
                                else break;
                            }
                            if (chunckTemp.Count > 0)
                                listaPicosMin.Add(chunckTemp.IndexOf(chunckTemp.Min()) + (i - 1) * intervalo);
                        }
                    }
                }

                // eliminando máximos e mínimos repetidos
                for (int i = 0; i < listaPicosMin.Count; i++)
                {
                    // Neighbouring coarse points can refine to the same sample, so later repeats
                    // are removed and the first occurrence is kept.
                    for (int j = i + 1; j < listaPicosMin.Count; j++)
                    {
                        if (listaPicosMin[i] == listaPicosMin[j])
                        {
                            listaPicosMin.RemoveAt(j);
                            j--;
                        }
                    }
                }
                for (int i = 0; i < listaPicosMax.Count; i++)
                {
                    for (int j = i + 1; j < listaPicosMax.Count; j++)
                    {
                        if (listaPicosMax[i] == listaPicosMax[j])
                        {
                            listaPicosMax.RemoveAt(j);
                            j--;
                        }
                    }
                }

                HitClass.Picos retornoPicos = new HitClass.Picos();
                retornoPicos.SetPicos(listaPicosMin, listaPicosMax);
                return retornoPicos;
            }
            catch(Exception ex) 
            {
                // On any exception an empty Picos is returned, which callers treat as finding no
                // peaks.
                Console.WriteLine(ex.ToString());
                return new HitClass.Picos(); }
        }
        public async void CalibracaoEletrodos()
        {
            // Measures electrode centres: sends the start command four times, zeroes the stored
            // centres so incoming readings arrive uncentred, samples 200 steps of at least 5 ms,
            // averages the kept values into new centres and saves them, sends the stop command
            // four times and zeroes the head angle. Each send also blocks for 100 ms.
            calibAcelerometroOn = true;
            // Enviar um comando SERIAL para o Arduino para zerar os eletrodos
            // ligar led

            this.SendCommandToSerial("rsc1");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc1");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc1");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc1");
            await Task.Delay(20);

            List<double> listCalibEletrodo1Centro = new List<double>();
            List<double> listCalibEletrodo2Centro = new List<double>();
            List<double> listCalibEletrodo3Centro = new List<double>();
            calibracao.centroEletrodo1 = 0;
            calibracao.centroEletrodo2 = 0;
            calibracao.centroEletrodo3 = 0;

            for (int i = 0; i < 200; i++)
            {
                // Steps 0 to 25 are not recorded, so values left over from before the centres were
                // zeroed are not averaged in; steps 26 to 199 keep 174 values.
                if (i > 25)
                {
                    listCalibEletrodo1Centro.Add(valueEletrodo1);
                    listCalibEletrodo2Centro.Add(valueEletrodo2);
                    listCalibEletrodo3Centro.Add(valueEletrodo3);
                }
                await Task.Delay(5);
            }
            // Averages are truncated to int, so 512.7 becomes 512.
            calibracao.centroEletrodo1 = (int)listCalibEletrodo1Centro.Average();
            calibracao.centroEletrodo2 = (int)listCalibEletrodo2Centro.Average();
            calibracao.centroEletrodo3 = (int)listCalibEletrodo3Centro.Average();

            ConfiguracoesSensores configuracoes = new ConfiguracoesSensores();
            configuracoes.SetOffSetsSystemAldara(calibracao.centroEletrodo1, calibracao.centroEletrodo2, calibracao.centroEletrodo3);

            // desliga led
            this.SendCommandToSerial("rsc0");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc0");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc0");
            await Task.Delay(20);
            this.SendCommandToSerial("rsc0");
            await Task.Delay(20);

            SetZero();
            calibAcelerometroOn = false;
        }

        public async void CalibracaoAcelerometro()
        {
            // Measures gyro offsets: stored offsets are set to 0, 200 readings of each axis are
            // taken at least 5 ms apart and averaged, the result is saved, and the head angle is
            // zeroed because it was integrated with a zero offset while sampling. Listeners then
            // get part 4.
            calibAcelerometroOn = true;
            // calibrar acelerometro, (média)
            List<double> variacaoXList = new List<double>();
            List<double> variacaoYList = new List<double>();
            calibracao.variacaoXAcelerometro = 0;
            calibracao.variacaoYAcelerometro = 0;
            for (int i = 0; i < 200; i++)
            {
                variacaoXList.Add(valueGyroX);
                variacaoYList.Add(valueGyroY);
                await Task.Delay(5);
            }
            calibracao.variacaoXAcelerometro = variacaoXList.Average();
            calibracao.variacaoYAcelerometro = variacaoYList.Average();
            ConfiguracoesSensores configuracoes = new ConfiguracoesSensores();
            configuracoes.SetOffSetAcelerometro(calibracao.variacaoXAcelerometro, calibracao.variacaoYAcelerometro);

            SetZero();
            calibAcelerometroOn = false;
            OnChangeStatePlay(new EventArgs(), 4);
        }

        public void CloseSerial()
        {
            try
            {
                // Unless calibration has finished, the recorded samples and peaks are discarded
                // with the connection.
                if (!calibracaoFinalizada)
                {
                    ClearVetores();
                }
                // Set before closing, so the watcher sees a requested close rather than a lost
                // port and does not raise USB_Drop.
                flagClosingSerial = true;
                isPlaying = false;
                // Cleared before the port closes, so the next paint shows the waiting message.
                isOpen = false;
                if (serialCOM != null)
                {
                    if (serialCOM.IsOpen)
                    {
                        // Closing and disposing happen only for a port that is open; a port
                        // already closed is left as it is.
                        serialCOM.Close();
                        serialCOM.Dispose();
                        Console.WriteLine("Conexão finalizada com sucesso!");
                        Thread.Sleep(100);
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Erro ao encerrar conexão! " + ex.ToString());
            }
        }
    }
}
