/*
 * Implements a Windows Forms control that paints a scrolling window of one exam's recorded
 * signals. Channels 1, 2 and 3 are stacked in quarter-height bands, with an optional reference
 * trace in the bottom quarter. Overlays for each exam type add shaded nystagmus regions, vertical
 * phase boundaries and phase labels, and a red line marks the playback position. SetProva stores
 * the exam, creates fresh settings and sizes the window (dataCount). SetIndexMarcador moves the
 * marker and scrolls the window start (camera). Both request a repaint, and OnPaint rebuilds every
 * point from these fields, while the mouse wheel changes the value range that all traces share.
 */
using TelreVex.DAO;
using TelreVex.Model;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    /// <summary>
    /// Has no child controls and does all of its drawing in OnPaint; the fields below hold all of
    /// the state that drawing reads.
    /// </summary>
    class GraphVisualizador : Control
    {
        /// <summary>
        /// The exam being shown, which stays null until SetProva is called; while it is null
        /// OnPaint draws only the background, the grid, the channel labels and the marker.
        /// </summary>
        private Prova prova;
        /// <summary>
        /// Read by the Nistagmo Espontâneo, Prpd and both caloric branches of OnPaint; each of
        /// those branches is skipped while this is null.
        /// </summary>
        private ConfiguracoesAldara configuracoes;
        /// <summary>
        /// Number of samples spread across the full width; InitializeGraph overwrites it, and
        /// SetIndexMarcador uses it as the distance by which camera trails the marker.
        /// </summary>
        public int dataCount = 1000;
        /// <summary>
        /// Value drawn on a band's baseline; the mouse wheel raises this field and lowers maxValue
        /// by the same step, so with these defaults the range stays symmetric about zero.
        /// </summary>
        public float minValue = -30f;
        /// <summary>
        /// Value drawn one quarter-height above a band's baseline; values outside
        /// minValue..maxValue are not clamped, so their traces cross into the neighbouring band.
        /// </summary>
        public float maxValue = 30f;

        /// <summary>
        /// Set only through IsPlaying; while it is true the mouse wheel handler does not request a
        /// repaint itself.
        /// </summary>
        private bool isPlaying = false;

        /// <summary>
        /// Double buffering keeps the many line draws in OnPaint from flickering. Changes to the
        /// data and to the marker arrive through SetProva and SetIndexMarcador rather than through
        /// events.
        /// </summary>
        public GraphVisualizador()
        {
            // Configurando o estilo do controlador
            SetStyle(ControlStyles.DoubleBuffer, true);

            // The marker starts at the first sample, which with camera 0 puts it on the left edge.
            indexMarcador = 0;

            // Evento para redimensionar o controlador quando o tamanho do formulário é alterado
            Resize += GraphVisualizador_Resize;
            // The wheel changes the vertical zoom only; the horizontal window is controlled by
            // dataCount and camera.
            MouseWheel += GraphVisualizador_MouseWheel;
        }

        /// <summary>
        /// e.Delta / 60 is integer division, so a standard 120 notch gives a step of 2 and any
        /// delta below 60 in magnitude gives 0. A positive delta narrows the range, which enlarges
        /// the traces, and a negative delta widens it.
        /// </summary>
        private void GraphVisualizador_MouseWheel(object sender, MouseEventArgs e)
        {
            // The step is applied only if the resulting maxValue stays between 5 and 50; minValue
            // is not checked and follows along. Example: from ±30, one notch forward gives max 28
            // and min -28, but from max 6 one notch forward would give 4 and is rejected.
            if (this.maxValue - e.Delta / 60 >= 5f && this.maxValue - e.Delta / 60 <= 50f)
            {
                // Both limits move by the same integer step, which keeps the range centred where
                // it was.
                this.maxValue -= e.Delta / 60;
                this.minValue += e.Delta / 60;
            }

            // During playback no repaint is requested here, so the new range shows at the next
            // repaint, such as the one SetIndexMarcador requests.
            if (!isPlaying) this.Invalidate();
        }

        // ao redimensionar exibição do gráfico, recalcular e exibir
        private void GraphVisualizador_Resize(object sender, EventArgs e)
        {
            // A repaint is needed because xStep, the band heights, the grid and the label
            // positions are all derived from the current Width and Height.
            this.Invalidate();
        }

        /// <summary>
        /// Only records the flag; it does not start playback, stop it or repaint.
        /// </summary>
        public void IsPlaying(bool play)
        {
            this.isPlaying = play;
        }

        /// <summary>
        /// Colour of the reference trace and of its REF label; it is public, so a change takes
        /// effect at the next repaint.
        /// </summary>
        public Color color = ThemeColor.PrimaryColor;

        /// <summary>
        /// Previous point of channel 1, joined to the next sample by a line. OnPaint resets all
        /// four of these fields at the left edge before drawing, so they carry no state from one
        /// repaint to the next.
        /// </summary>
        private PointF lastPoint1 = new PointF();
        private PointF lastPoint2 = new PointF();
        private PointF lastPoint3 = new PointF();
        private PointF lastPointReferencia = new PointF();
        /// <summary>
        /// Sample index drawn at x = 0; only SetIndexMarcador changes it.
        /// </summary>
        private int camera = 0;
        /// <summary>
        /// Sample index of the red playback marker.
        /// </summary>
        int indexMarcador = 0;
        /// <summary>
        /// While the marker is within the first dataCount samples the window stays at the start and
        /// the marker moves right. After that, camera trails the marker by dataCount, which holds
        /// the marker at the right edge. Example: with dataCount 1000 and index 1500, camera is
        /// 500, samples 500 to 1499 are shown, and the marker sits at (1500-500)/1000 of the width.
        /// </summary>
        public void SetIndexMarcador(int index)
        {
            this.indexMarcador = index;
            // A negative index also falls into this branch and leaves the window at the start.
            if (indexMarcador < dataCount)
            {
                camera = 0;
            } else {
                camera = indexMarcador - dataCount;
            }
            // Repaints every time, whatever isPlaying holds.
            this.Invalidate();
        }

        // Método para definir os dados do gráfico
        public void SetProva(Prova prova)
        {
            // camera and indexMarcador are left unchanged here, so the new exam is shown from the
            // previous window position until SetIndexMarcador is called.
            this.prova = prova;
            // A fresh ConfiguracoesAldara is created on every SetProva, so the phase durations used
            // in OnPaint are whatever that constructor yields at the time the exam is set.
            configuracoes = new ConfiguracoesAldara();
            // InitializeGraph runs before Invalidate so that the repaint uses the dataCount of the
            // new exam.
            InitializeGraph();
            this.Invalidate();
        }

        /// <summary>
        /// Sizes the window to about ten time units of the exam. The sample count divided by the
        /// last time stamp gives samples per unit, which is truncated to an int and multiplied by
        /// 10. With a null prova, dataCount keeps its previous value.
        /// </summary>
        private void InitializeGraph()
        {
            if (prova != null)
            {
                // An empty Times list would make Times.Last() throw, so that case is handled
                // separately.
                if(prova.Times.Count > 0)
                {
                    // Example: 3000 samples whose last time is 30 give 100 per unit and a
                    // dataCount of 1000. If the last time stamp exceeds the sample count, the
                    // quotient truncates to 0 and so does dataCount; the marker line in OnPaint
                    // checks for that case.
                    int proporcao = (int)(prova.Times.Count / prova.Times.Last());
                    dataCount = 10 * proporcao; // 10 segundos
                }else
                {
                    // With no time stamps the window falls back to a fixed 10 samples.
                    dataCount = 10; // 10 pontos
                }

            }
        }

        // Sobrescrevendo o método OnPaint para desenhar o gráfico
        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint raises the Paint event, so any external handlers draw before, and
            // therefore underneath, the custom drawing.
            base.OnPaint(e);

            // Anti-aliasing applies to every line, fill and label drawn after this point.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Suspendendo o layout temporariamente
            this.SuspendLayout();

            // limpar janela
            Rectangle rect = new Rectangle(new Point(1, 1), new Size(Width - 2, Height - 2));
            // The background is a rounded rectangle inset by one pixel with corner radius 12,
            // built by RoundedRect.
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(rect, 12));

            // Largura de cada ponto
            float xStep = (float)Width / dataCount;

            // Definindo os limites do gráfico
            float valueRange = maxValue - minValue;
            // desenho linhas pontilhadas
            float[] dashPattern3 = { 1, 2 };
            // The dashed lines at one, two and three quarters of the height are the baselines of
            // channels 1, 2 and 3, where a value equal to minValue lands; the reference trace uses
            // the bottom edge as its baseline. The heights use integer division.
            using (var pen = new Pen(Color.FromArgb(100, 120, 120, 120), 1f))
            {
                pen.DashPattern = dashPattern3;
                e.Graphics.DrawLine(pen, 0, Height / 4, Width, Height / 4);
                e.Graphics.DrawLine(pen, 0, 2 * Height / 4, Width, 2 * Height / 4);
                e.Graphics.DrawLine(pen, 0, 3 * Height / 4, Width, 3 * Height / 4);
            }

            // Each trace is drawn as segments from its previous point. The starting points below
            // sit on the left edge at fixed fractions of the height, so the first segment of each
            // trace runs from there to the first visible sample. With Height 400 they are at y 50,
            // 200, 250 and 350.
            PointF point1 = new PointF(), point2 = new PointF(), point3 = new PointF();
            PointF pointReferencia = new PointF();
            lastPoint1 = new PointF(0, Height / 8);
            lastPoint2 = new PointF(0, 3 * Height / 6);
            lastPoint3 = new PointF(0, 5 * Height / 8);
            lastPointReferencia = new PointF(0, 7 * Height / 8);

            // Everything up to the channel labels depends on an exam; without one, only the fixed
            // labels and the marker follow.
            if (prova != null)
            {
                // Visits only the visible window, from camera to camera + dataCount - 1, and stops
                // early at the end of Canal1. Canal2, Canal3 and a non-empty CanalReferencia are
                // read at the same index, so each must hold at least as many samples as Canal1
                // reaches within the window.
                for (int i = camera; i < camera + dataCount && i < prova.Canal1.Count; i++)
                {
                    float value = (float)prova.Canal1[i];

                    // Maps the value into its band: minValue lands on the band's baseline and
                    // maxValue one quarter-height above it. Example: with Height 400, a range of
                    // ±30 and a value of 0, the normalized value is 0.5, yValue is 50, and channel
                    // 1 is drawn at y = 100 - 50 = 50.
                    float normalizedValue = (value - minValue) / valueRange;
                    // Height/4 is integer division, so every band is exactly that many whole
                    // pixels tall.
                    float yValue = normalizedValue * (Height/4);

                    // Subtracting camera puts the first visible sample at x = 0; samples are xStep
                    // apart, where xStep is Width divided by dataCount.
                    point1.X = ((i-camera) * xStep);
                    point1.Y = Height / 4 - yValue;
                    e.Graphics.DrawLine(Pens.White, lastPoint1, point1);
                    lastPoint1 = point1;

                    // Channel 2 uses the same mapping, with its baseline at half the height.
                    value = (float)prova.Canal2[i];
                    normalizedValue = (value - minValue) / valueRange;
                    yValue = normalizedValue * (Height / 4);

                    point2.X = ((i - camera) * xStep);
                    point2.Y = 2*Height / 4 - yValue;
                    e.Graphics.DrawLine(Pens.White, lastPoint2, point2);
                    lastPoint2 = point2;

                    // Channel 3 uses the same mapping, with its baseline at three quarters of the
                    // height.
                    value = (float)prova.Canal3[i];
                    normalizedValue = (value - minValue) / valueRange;
                    yValue = normalizedValue * (Height / 4);

                    point3.X = ((i - camera) * xStep);
                    point3.Y = 3 * Height / 4 - yValue;
                    e.Graphics.DrawLine(Pens.White, lastPoint3, point3);
                    lastPoint3 = point3;


                    // The reference trace is optional: when CanalReferencia is null or empty it is
                    // skipped for every sample.
                    if (prova.CanalReferencia != null)
                    {
                        if (prova.CanalReferencia.Count > 0)
                        {
                            value = (float)prova.CanalReferencia[i];
                            normalizedValue = (value - minValue) / valueRange;
                            yValue = normalizedValue * (Height / 4);

                            pointReferencia.X = ((i - camera) * xStep);
                            // Its baseline is the bottom edge, so the reference trace occupies the
                            // lowest quarter.
                            pointReferencia.Y = Height - yValue;
                            // A new pen in the colour field is created and disposed for each
                            // reference segment.
                            using (Pen pen = new Pen(color, 1f))
                            {
                                e.Graphics.DrawLine(pen, lastPointReferencia, pointReferencia);
                            }
                            lastPointReferencia = pointReferencia;
                        }
                    }
                }


                //despesenho fase lenta olhos abertos e fechados nistagmo espontaneo
                Color colorOR = Color.Orange;
                // Overlays are chosen by exact, case-sensitive comparison of prova.Text, and text
                // that matches none of these strings gets only the traces. configuracoes is
                // non-null whenever prova came through SetProva.
                if (string.Equals(prova.Text, "Nistagmo Espontâneo") && configuracoes !=null)
                {
                    // The cast requires the exam object to be a NistagmoEspontaneoDAO, and each
                    // later branch makes the same kind of cast. A different type with this Text
                    // throws InvalidCastException during painting.
                    NistagmoEspontaneoDAO nistagmoEspontaneoDAO = (NistagmoEspontaneoDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < nistagmoEspontaneoDAO.PosicaoInicioNistagmo.Count; i++)
                    {
                        // Start and end lists are paired by position, and a start without a
                        // matching end is ignored.
                        if (i < nistagmoEspontaneoDAO.PosicaoFimNistagmo.Count)
                        {
                            // A region is filled when its start or its end lies within 0..Width. A
                            // region with both ends outside the window is not filled, even when it
                            // covers the window entirely.
                            if (!(((nistagmoEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep < 0) || ((nistagmoEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep > Width)) ||
                                ((nistagmoEspontaneoDAO.PosicaoFimNistagmo[i] - camera) * xStep >= 0 && (nistagmoEspontaneoDAO.PosicaoFimNistagmo[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    // The shading is orange at alpha 20 and covers only the
                                    // channel 1 band, from the top down to a quarter of the
                                    // height; its width is the number of samples spanned times
                                    // xStep.
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((nistagmoEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep, 0), new SizeF((nistagmoEspontaneoDAO.PosicaoFimNistagmo[i] - nistagmoEspontaneoDAO.PosicaoInicioNistagmo[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }

                    // Index of the first sample at or after TempoNistagmoOA, which splits the
                    // eyes-open phase from the eyes-closed phase; it stays at 1 when no time stamp
                    // reaches that value.
                    int posicaoAbertoFechado = 1;
                    for (int i = 0; i < nistagmoEspontaneoDAO.Times.Count; i++)
                    {
                        if (nistagmoEspontaneoDAO.Times[i] >= configuracoes.TempoNistagmoOA)
                        {
                            posicaoAbertoFechado = i;
                            // Only the first crossing matters, so the scan stops there.
                            break;
                        }
                    }
                    // The boundary line spans the full height. Like every boundary here it is
                    // shifted by camera, so it scrolls with the window and is clipped once it
                    // leaves the visible width.
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoAbertoFechado - camera)*xStep, 0), new PointF((posicaoAbertoFechado - camera) * xStep, Height));
                    // Each label sits five samples to the right of its phase start, also shifted
                    // by camera, so the labels scroll off the left edge as the window moves.
                    e.Graphics.DrawString("Olhos Abertos", new Font("Arial", 8), Brushes.White, new PointF((5-camera) * xStep, 5));
                    e.Graphics.DrawString("Olhos Fechados", new Font("Arial", 8), Brushes.White, new PointF((posicaoAbertoFechado+5 - camera) * xStep, 5));
                }
                //despesenho fase lenta esquerda, direita, baixo e cima nistage semi espontaneo
                else if (string.Equals(prova.Text, "Nistagmo Semi-Espontâneo"))
                {
                    // Semi-spontaneous exam: regions are shaded as above, then the recording is
                    // divided into four equal spans of time.
                    NistagmoSemiEspontaneoDAO nistagmoSemiEspontaneoDAO = (NistagmoSemiEspontaneoDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < nistagmoSemiEspontaneoDAO.PosicaoInicioNistagmo.Count; i++)
                    {
                        if (i < nistagmoSemiEspontaneoDAO.PosicaoFimNistagmo.Count)
                        {
                            // Uses the same visibility rule as the other region loops: either the
                            // start or the end must lie within the width.
                            if (!(((nistagmoSemiEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep < 0) || ((nistagmoSemiEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep > Width)) ||
                                ((nistagmoSemiEspontaneoDAO.PosicaoFimNistagmo[i] - camera) * xStep >= 0 && (nistagmoSemiEspontaneoDAO.PosicaoFimNistagmo[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((nistagmoSemiEspontaneoDAO.PosicaoInicioNistagmo[i] - camera) * xStep, 0), new SizeF((nistagmoSemiEspontaneoDAO.PosicaoFimNistagmo[i] - nistagmoSemiEspontaneoDAO.PosicaoInicioNistagmo[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }

                    // Slots 1 to 3 take the first sample index that reaches one, two and three
                    // quarters of the last time stamp, and slot 0 stays at sample 0. A slot value
                    // of 0 means not yet found, and because of the else-if chain each sample can
                    // fill at most one slot. Example: a last time stamp of 40 gives thresholds of
                    // 10, 20 and 30.
                    int[] posicaoEquilibrio = new int[4];
                    posicaoEquilibrio[0] = 0;
                    for (int i = 0; i < nistagmoSemiEspontaneoDAO.Times.Count; i++)
                    {
                        if (nistagmoSemiEspontaneoDAO.Times[i] >= (nistagmoSemiEspontaneoDAO.Times.Last() / 4) && posicaoEquilibrio[1] == 0)
                        {
                            posicaoEquilibrio[1] = i;
                        }else if (nistagmoSemiEspontaneoDAO.Times[i] >= 2*(nistagmoSemiEspontaneoDAO.Times.Last() / 4) && posicaoEquilibrio[2] == 0)
                        {
                            posicaoEquilibrio[2] = i;
                        }else if (nistagmoSemiEspontaneoDAO.Times[i] >= 3 * (nistagmoSemiEspontaneoDAO.Times.Last() / 4) && posicaoEquilibrio[3] == 0)
                        {
                            posicaoEquilibrio[3] = i;
                            // The scan stops at the third boundary, since no later sample is
                            // needed.
                            break;
                        }
                    }
                    // A boundary that was never found keeps the value 0, so its line is drawn at
                    // sample 0.
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[2] - camera) * xStep, 0), new PointF((posicaoEquilibrio[2] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[3] - camera) * xStep, 0), new PointF((posicaoEquilibrio[3] - camera) * xStep, Height));
                    // The four labels name the phases Esquerda, Direita, Baixo and Cima, in that
                    // order.
                    e.Graphics.DrawString("Esquerda", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Direita", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1]+5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Baixo", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2]+5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Cima", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3]+5 - camera) * xStep, 5));
                }
                //despesenho fase lenta rotina pendular
                else if (string.Equals(prova.Text, "Rastreio Pendular"))
                {
                    // Pendular exam: no region shading is drawn.
                    RastreioPendularDAO rastreioPendularDAO = (RastreioPendularDAO)prova;
                    // With more than one Rotina entry, a single divider is drawn at half the
                    // sample count, measured by index rather than by time.
                    if (rastreioPendularDAO.Rotina.Count > 1)
                    {
                        int posicaoEquilibrio = rastreioPendularDAO.Times.Count / 2;
                        e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio - camera) * xStep, 0), new PointF((posicaoEquilibrio - camera) * xStep, Height));
                    }
                }
                //despesenho fase lenta esquerda e direita ou esquerda direita esquerda e direita rastreio optocinetico
                else if (string.Equals(prova.Text, "Rastreio Optocinético"))
                {
                    // Optokinetic exam: regions are shaded as above, and the phase layout depends
                    // on Rotina.Count.
                    RastreioOptocineticoDAO rastreioOptocineticoDAO = (RastreioOptocineticoDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < rastreioOptocineticoDAO.PosicaoInicioNistagmo.Count; i++)
                    {
                        if (i < rastreioOptocineticoDAO.PosicaoFimNistagmo.Count)
                        {
                            if (!(((rastreioOptocineticoDAO.PosicaoInicioNistagmo[i] - camera) * xStep < 0) || ((rastreioOptocineticoDAO.PosicaoInicioNistagmo[i] - camera) * xStep > Width)) ||
                                ((rastreioOptocineticoDAO.PosicaoFimNistagmo[i] - camera) * xStep >= 0 && (rastreioOptocineticoDAO.PosicaoFimNistagmo[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((rastreioOptocineticoDAO.PosicaoInicioNistagmo[i] - camera) * xStep, 0), new SizeF((rastreioOptocineticoDAO.PosicaoFimNistagmo[i] - rastreioOptocineticoDAO.PosicaoInicioNistagmo[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }



                    // With more than two Rotina entries there are four phases at the quarter marks
                    // of the last time stamp, labelled Esquerda, Direita, Esquerda 2 and Direita
                    // 2. Otherwise there are two phases, split at half the last time stamp.
                    if (rastreioOptocineticoDAO.Rotina.Count > 2)
                    {
                        // The slots work as in the semi-spontaneous case: 0 means not found, and
                        // each sample fills at most one slot.
                        int[] posicaoEquilibrio = new int[4];
                        posicaoEquilibrio[0] = 0;
                        for (int i = 0; i < rastreioOptocineticoDAO.Times.Count; i++)
                        {
                            if (rastreioOptocineticoDAO.Times[i] >= (rastreioOptocineticoDAO.Times.Last() / 4) && posicaoEquilibrio[1] == 0)
                            {
                                posicaoEquilibrio[1] = i;
                            }
                            else if (rastreioOptocineticoDAO.Times[i] >= 2 * (rastreioOptocineticoDAO.Times.Last() / 4) && posicaoEquilibrio[2] == 0)
                            {
                                posicaoEquilibrio[2] = i;
                            }
                            else if (rastreioOptocineticoDAO.Times[i] >= 3 * (rastreioOptocineticoDAO.Times.Last() / 4) && posicaoEquilibrio[3] == 0)
                            {
                                posicaoEquilibrio[3] = i;
                                break;
                            }
                        }

                        e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                        e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[2] - camera) * xStep, 0), new PointF((posicaoEquilibrio[2] - camera) * xStep, Height));
                        e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[3] - camera) * xStep, 0), new PointF((posicaoEquilibrio[3] - camera) * xStep, Height));
                        e.Graphics.DrawString("Esquerda", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Direita", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Esquerda 2", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Direita 2", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3] + 5 - camera) * xStep, 5));
                    }
                    else
                    {
                        // Two-phase case: a single boundary at the first sample that reaches half
                        // the last time stamp.
                        int[] posicaoEquilibrio = new int[2];
                        posicaoEquilibrio[0] = 0;
                        for (int i = 0; i < rastreioOptocineticoDAO.Times.Count; i++)
                        {
                            if (rastreioOptocineticoDAO.Times[i] >= (rastreioOptocineticoDAO.Times.Last() / 2) && posicaoEquilibrio[1] == 0)
                            {
                                posicaoEquilibrio[1] = i;
                                break;
                            }
                        }
                        // If no sample reaches that time, the slot stays 0 and the divider is
                        // drawn at sample 0.
                        e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                        e.Graphics.DrawString("Esquerda", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Direita", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                    }

                    
                }
                //desenho regiões de nistagmo e fases da prova prpd
                else if (string.Equals(prova.Text, "Prpd") && configuracoes !=null)
                {
                    // Prpd exam: the left and right region lists are shaded the same way and in
                    // the same colour, both in the channel 1 band.
                    PrpdDAO pPrpdDAO = (PrpdDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < pPrpdDAO.PosicaoInicioNistagmoEsq.Count; i++)
                    {
                        if (i < pPrpdDAO.PosicaoFimNistagmoEsq.Count)
                        {
                            if (!(((pPrpdDAO.PosicaoInicioNistagmoEsq[i] - camera) * xStep < 0) || ((pPrpdDAO.PosicaoInicioNistagmoEsq[i] - camera) * xStep > Width)) ||
                                ((pPrpdDAO.PosicaoFimNistagmoEsq[i] - camera) * xStep >= 0 && (pPrpdDAO.PosicaoFimNistagmoEsq[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20,colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((pPrpdDAO.PosicaoInicioNistagmoEsq[i] - camera) * xStep, 0), new SizeF((pPrpdDAO.PosicaoFimNistagmoEsq[i] - pPrpdDAO.PosicaoInicioNistagmoEsq[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }
                    // Right-side regions, paired by position in the same way as the left-side
                    // ones.
                    for (int i = 0; i < pPrpdDAO.PosicaoInicioNistagmoDir.Count; i++)
                    {
                        if (i < pPrpdDAO.PosicaoFimNistagmoDir.Count)
                        {
                            if (!(((pPrpdDAO.PosicaoInicioNistagmoDir[i] - camera) * xStep < 0) || ((pPrpdDAO.PosicaoInicioNistagmoDir[i] - camera) * xStep > Width)) ||
                                ((pPrpdDAO.PosicaoFimNistagmoDir[i] - camera) * xStep >= 0 && (pPrpdDAO.PosicaoFimNistagmoDir[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((pPrpdDAO.PosicaoInicioNistagmoDir[i] - camera) * xStep, 0), new SizeF((pPrpdDAO.PosicaoFimNistagmoDir[i] - pPrpdDAO.PosicaoInicioNistagmoDir[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }


                    // Five boundaries follow the sequence pre, rotation, pre, rotation, pre,
                    // adding up TempoPrpdPre and TempoPrpdRotacao. Example: with Pre 10 and
                    // Rotacao 20 the boundaries fall at 10, 30, 40, 60 and 70, separating the six
                    // labelled phases.
                    int[] posicaoEquilibrio = new int[6];
                    posicaoEquilibrio[0] = 0;
                    for (int i = 0; i < pPrpdDAO.Times.Count; i++)
                    {
                        if (pPrpdDAO.Times[i] >= (configuracoes.TempoPrpdPre) && posicaoEquilibrio[1] == 0)
                        {
                            posicaoEquilibrio[1] = i;
                        }
                        else if (pPrpdDAO.Times[i] >= (configuracoes.TempoPrpdPre + configuracoes.TempoPrpdRotacao) && posicaoEquilibrio[2] == 0)
                        {
                            posicaoEquilibrio[2] = i;
                        }
                        else if (pPrpdDAO.Times[i] >= (2 * configuracoes.TempoPrpdPre + configuracoes.TempoPrpdRotacao) && posicaoEquilibrio[3] == 0)
                        {
                            posicaoEquilibrio[3] = i;
                        }
                        else if (pPrpdDAO.Times[i] >= (2 * configuracoes.TempoPrpdPre + 2 * configuracoes.TempoPrpdRotacao) && posicaoEquilibrio[4] == 0)
                        {
                            posicaoEquilibrio[4] = i;
                        }
                        else if (pPrpdDAO.Times[i] >= (3 * configuracoes.TempoPrpdPre + 2 * configuracoes.TempoPrpdRotacao) && posicaoEquilibrio[5] == 0)
                        {
                            posicaoEquilibrio[5] = i;
                            // Stops once the last boundary is found; as before, any slot not
                            // reached stays at 0.
                            break;
                        }
                    }
                    // One line per boundary; a boundary that was not found is drawn at sample 0.
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[2] - camera) * xStep, 0), new PointF((posicaoEquilibrio[2] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[3] - camera) * xStep, 0), new PointF((posicaoEquilibrio[3] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[4] - camera) * xStep, 0), new PointF((posicaoEquilibrio[4] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[5] - camera) * xStep, 0), new PointF((posicaoEquilibrio[5] - camera) * xStep, Height));
                    // The first label marks the phase that starts at sample 0 and needs no
                    // boundary slot.
                    e.Graphics.DrawString("Pré canais laterais", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Canais laterais", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Pré cabeça para esquerda", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2] + 5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Cabeça para esquerda", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3] + 5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Pré cabeça para direita", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[4] + 5 - camera) * xStep, 5));
                    e.Graphics.DrawString("Cabeça para direita", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[5] + 5 - camera) * xStep, 5));
                }
                //desenho regiões de nistagmo e fases da prova calórica
                else if (string.Equals(prova.Text, "Calórica") && configuracoes != null)
                {
                    // Caloric exam: regions are shaded as above.
                    CaloricaDAO caloricaDAO = (CaloricaDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < caloricaDAO.PosicaoInicioNistagmo.Count; i++)
                    {
                        if (i < caloricaDAO.PosicaoFimNistagmo.Count)
                        {
                            if (!(((caloricaDAO.PosicaoInicioNistagmo[i] - camera) * xStep < 0) || ((caloricaDAO.PosicaoInicioNistagmo[i] - camera) * xStep > Width)) ||
                                ((caloricaDAO.PosicaoFimNistagmo[i] - camera) * xStep >= 0 && (caloricaDAO.PosicaoFimNistagmo[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((caloricaDAO.PosicaoInicioNistagmo[i] - camera) * xStep, 0), new SizeF((caloricaDAO.PosicaoFimNistagmo[i] - caloricaDAO.PosicaoInicioNistagmo[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }



                    // After the pre phase, eight boundaries alternate post and fixation durations:
                    // Pre + k*Pos + m*Fixacao. Example: with Pre 30, Pos 60 and Fixacao 10 the
                    // boundaries fall at 30, 90, 100, 160, 170, 230, 240 and 300.
                    int[] posicaoEquilibrio = new int[9];
                    posicaoEquilibrio[0] = 0;
                    for (int i = 0; i < caloricaDAO.Times.Count; i++)
                    {
                        if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre && posicaoEquilibrio[1] == 0)
                        {
                            posicaoEquilibrio[1] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + configuracoes.TempoCaloricaPos && posicaoEquilibrio[2] == 0)
                        {
                            posicaoEquilibrio[2] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[3] == 0)
                        {
                            posicaoEquilibrio[3] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + 2 * configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[4] == 0)
                        {
                            posicaoEquilibrio[4] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + 2 * configuracoes.TempoCaloricaPos + 2 * configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[5] == 0)
                        {
                            posicaoEquilibrio[5] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + 3 * configuracoes.TempoCaloricaPos + 2 * configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[6] == 0)
                        {
                            posicaoEquilibrio[6] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + 3 * configuracoes.TempoCaloricaPos + 3 * configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[7] == 0)
                        {
                            posicaoEquilibrio[7] = i;
                        }
                        else if (caloricaDAO.Times[i] >= configuracoes.TempoCaloricaPre + 4 * configuracoes.TempoCaloricaPos + 3 * configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[8] == 0)
                        {
                            posicaoEquilibrio[8] = i;
                            // Stops once the eighth boundary is found.
                            break;
                        }
                    }

                    // PrimeiraCalorica sets the label order. Quente starts with the right ear
                    // warm, then left warm, left cold and right cold, and Fria swaps warm and cold
                    // throughout. Any other value draws no phase labels, though the boundary lines
                    // below are still drawn.
                    if (configuracoes.PrimeiraCalorica == "Quente")
                    {
                        e.Graphics.DrawString("Pré", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Direita Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Direita Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Esquerda Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Esquerda Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[4] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Esquerda Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[5] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Esquerda Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[6] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Direita Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[7] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Direita Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[8] + 5 - camera) * xStep, 5));
                    }
                    else if (configuracoes.PrimeiraCalorica == "Fria")
                    {
                        e.Graphics.DrawString("Pré", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Direita Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Direita Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Esquerda Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Esquerda Fria", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[4] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Esquerda Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[5] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Esquerda Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[6] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Direita Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[7] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Direita Quente", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[8] + 5 - camera) * xStep, 5));
                    }

                    // The boundary lines are drawn whatever PrimeiraCalorica holds.
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[2] - camera) * xStep, 0), new PointF((posicaoEquilibrio[2] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[3] - camera) * xStep, 0), new PointF((posicaoEquilibrio[3] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[4] - camera) * xStep, 0), new PointF((posicaoEquilibrio[4] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[5] - camera) * xStep, 0), new PointF((posicaoEquilibrio[5] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[6] - camera) * xStep, 0), new PointF((posicaoEquilibrio[6] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[7] - camera) * xStep, 0), new PointF((posicaoEquilibrio[7] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[8] - camera) * xStep, 0), new PointF((posicaoEquilibrio[8] - camera) * xStep, Height));
                }
                //desenho regiões de nistagmo e fases da prova calórica gelada
                else if (string.Equals(prova.Text, "Calórica Gelada") && configuracoes != null)
                {
                    // Ice-water caloric exam: there is no pre phase, so the first boundary is at
                    // TempoCaloricaPos.
                    CaloricaGeladaDAO caloricaGeladaDAO = (CaloricaGeladaDAO)prova;

                    //Regiao de nistagmo
                    for (int i = 0; i < caloricaGeladaDAO.PosicaoInicioNistagmo.Count; i++)
                    {
                        if (i < caloricaGeladaDAO.PosicaoFimNistagmo.Count)
                        {
                            if (!(((caloricaGeladaDAO.PosicaoInicioNistagmo[i] - camera) * xStep < 0) || ((caloricaGeladaDAO.PosicaoInicioNistagmo[i] - camera) * xStep > Width)) ||
                                ((caloricaGeladaDAO.PosicaoFimNistagmo[i] - camera) * xStep >= 0 && (caloricaGeladaDAO.PosicaoFimNistagmo[i] - camera) * xStep <= Width))
                            {

                                // Criar retângulo laranja transparente
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, colorOR)))
                                {
                                    e.Graphics.FillRectangle(brush, new RectangleF(new PointF((caloricaGeladaDAO.PosicaoInicioNistagmo[i] - camera) * xStep, 0), new SizeF((caloricaGeladaDAO.PosicaoFimNistagmo[i] - caloricaGeladaDAO.PosicaoInicioNistagmo[i]) * xStep, Height/4)));
                                }
                            }
                        }
                    }
                    // Three boundaries fall at Pos, Pos + Fixacao and 2*Pos + Fixacao. Example:
                    // with Pos 60 and Fixacao 10 they fall at 60, 70 and 130.
                    int[] posicaoEquilibrio = new int[4];
                    posicaoEquilibrio[0] = 0;
                    for (int i = 0; i < caloricaGeladaDAO.Times.Count; i++)
                    {
                        if (caloricaGeladaDAO.Times[i] >= configuracoes.TempoCaloricaPos && posicaoEquilibrio[1] == 0)
                        {
                            posicaoEquilibrio[1] = i;
                        }
                        else if (caloricaGeladaDAO.Times[i] >= configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[2] == 0)
                        {
                            posicaoEquilibrio[2] = i;
                        }
                        else if (caloricaGeladaDAO.Times[i] >= 2 * configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao && posicaoEquilibrio[3] == 0)
                        {
                            posicaoEquilibrio[3] = i;
                            break;
                        }
                    }
                    // Labels appear only when all three boundaries were found, since 0 means not
                    // found; the lines below are drawn in any case.
                    if (posicaoEquilibrio[1] != 0 && posicaoEquilibrio[2] != 0 && posicaoEquilibrio[3] != 0)
                    {
                        e.Graphics.DrawString("Pós Orelha Esquerda Gelada", new Font("Arial", 8), Brushes.White, new PointF((5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Esquerda Gelada", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[1] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Pós Orelha Direita Gelada", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[2] + 5 - camera) * xStep, 5));
                        e.Graphics.DrawString("Fixação Orelha Direita Gelada", new Font("Arial", 8), Brushes.White, new PointF((posicaoEquilibrio[3] + 5 - camera) * xStep, 5));
                    }

                    // A boundary that was not found is drawn at sample 0.
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[1] - camera) * xStep, 0), new PointF((posicaoEquilibrio[1] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[2] - camera) * xStep, 0), new PointF((posicaoEquilibrio[2] - camera) * xStep, Height));
                    e.Graphics.DrawLine(Pens.White, new PointF((posicaoEquilibrio[3] - camera) * xStep, 0), new PointF((posicaoEquilibrio[3] - camera) * xStep, Height));
                }
            }

            // Channel names are drawn 17 pixels above each band's baseline near the left edge, at
            // fixed positions that do not scroll.
            e.Graphics.DrawString($"CH (1-2)", new Font("Arial", 8), Brushes.White, new PointF(13, Height/4 - 17));
            e.Graphics.DrawString($"OE (6-2)", new Font("Arial", 8), Brushes.White, new PointF(13, 2*Height /4-17));
            e.Graphics.DrawString($"OD (6-1)", new Font("Arial", 8), Brushes.White, new PointF(13, 3*Height/4-17));
            // The REF label uses the same colour as the reference trace.
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.DrawString($"REF", new Font("Arial", 8), brush, new PointF(13, Height - 17));
            }

            //fazer linha por baixo marcando tempo do grafico
            if (dataCount != 0)
            {
                // The marker's x position is (indexMarcador - camera) / dataCount of the width,
                // computed in float, and it reaches the right edge once camera starts trailing the
                // marker. The dataCount check avoids dividing by zero.
                using (Pen pen = new Pen(Color.Red, 3f))
                {
                    e.Graphics.DrawLine(pen, new PointF(((float)indexMarcador - (float)camera) / (float)dataCount * Width, 0), new PointF(((float)indexMarcador - (float)camera) / (float)dataCount * Width, Height));
                }
            }

            // Resumindo o layout
            this.ResumeLayout();
        }

        /// <summary>
        /// Builds a closed path with quarter-circle corners of the given radius inside bounds,
        /// going clockwise from the top-left corner; the caller owns the returned GraphicsPath. A
        /// radius of 0 gives a plain rectangle. Example: a radius of 12 uses a 24-pixel square,
        /// which is moved to each corner of bounds in turn.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            // A single arc square is reused for all four corners; only its X or Y changes between
            // corners.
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
            // Only X moves, to the top-right corner; in GDI+, 270 degrees points straight up and
            // the sweep runs clockwise.
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            // Only Y moves now, to the bottom-right corner.
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            // X returns to the left while Y stays at the bottom, giving the bottom-left corner.
            path.AddArc(arc, 90, 90);

            // Arcs added one after another in an open figure are joined by straight lines, which
            // form the sides; CloseFigure adds the last side back to the first arc.
            path.CloseFigure();
            return path;
        }
    }
}
