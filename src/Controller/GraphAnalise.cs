/*
 * Draws four stacked signal lanes for one test of a finished exam. It also lets the user mark or
 * remove paired points on the top lane, or drag a region that reruns one instruction's
 * calculation. SetProvaAnalise hands in the sample lists and the test name, InitializeGraph sizes
 * the visible window from the time list, and SetIndexMarcador scrolls it. The mouse handlers share
 * status, indexInicio, indexFim, indexRmv and indexMouse as a small state machine whose steps
 * differ between tipoAnalise "M" and "A". Each finished edit writes into the static rotina lists
 * of the matching test class, recalculates the exam entry and raises Calculo_Finalizado; OnPaint
 * reads the same state back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TelreVex.Model;

namespace TelreVex.Controller
{
    /// <summary>
    /// All drawing happens in OnPaint, and the handlers end with Invalidate, so a state change
    /// becomes visible only through the next repaint. Hit testing relies on indexMouse, which only
    /// MouseMove computes. Click and release handlers therefore act on the sample under the last
    /// move, not on the click coordinates they receive.
    /// </summary>
    public class GraphAnalise : Control
    {
        /// <summary>
        /// Signature of ClickDetect. The string carries the Text of the rotina found under a right
        /// click in mode "A". When no rotina band contains the cursor, it carries whatever
        /// instrucao already held.
        /// </summary>
        public delegate void GraphAnalise_Click_Detect(object source, EventArgs e, string instrucao);
        /// <summary>
        /// Signature of Calculo_Finalizado. It is raised after every manual pair add or remove and
        /// after each region recalculation, so subscribers can refresh anything derived from the
        /// rotina lists.
        /// </summary>
        public delegate void Calculo_Invalidate(object source, EventArgs e);

        /// <summary>
        /// These are the values of status. ADD_ON means the first point of a manual pair is placed
        /// and the next left release tries to close it. RMV_ON means the cursor hovers a stored
        /// pair, so the next left release deletes it. NO_MATTER is idle. ADD_REGION means a
        /// shift-drag region in mode "A" is being stretched. Only MouseMove sets RMV_ON and drops
        /// it; only MouseDown sets ADD_REGION.
        /// </summary>
        private const int ADD_ON = 0;
        private const int RMV_ON = 1;
        private const int NO_MATTER = 2;
        private const int ADD_REGION = 3;

        /// <summary>
        /// colorOlhos draws the second and third lanes. colorSelected draws the top lane and its
        /// label and is switched by the mouse handlers. colorReferencia draws the bottom lane, the
        /// crosshair and the min markers. All three are public, so a host can recolour them and the
        /// next paint uses the new values.
        /// </summary>
        public Color colorOlhos = Color.White;
        public Color colorSelected = Color.White;
        public Color colorReferencia = ThemeColor.PrimaryColor;

        /// <summary>
        /// Settings object passed to CalculoSomenteUmaInstrucao. A fresh instance is created just
        /// before each region recalculation, so nothing set on an earlier instance reaches the next
        /// call.
        /// </summary>
        private ConfiguracoesCalculosAldara configuracoesCalculos = new ConfiguracoesCalculosAldara();

        /// <summary>
        /// Number of samples shown across the full width. Both MouseMove and OnPaint compute
        /// pixelSize as Width / dataCount from it. InitializeGraph overwrites the starting value of
        /// 1000 every time a test is loaded.
        /// </summary>
        private int dataCount = 1000;
        /// <summary>
        /// Vertical value range mapped onto each lane. The range starts symmetric at -30..30, and
        /// the wheel moves both ends by the same step in opposite directions, so the range stays
        /// centred on zero.
        /// </summary>
        private float minValue = -30;
        private float maxValue = 30;
        /// <summary>
        /// Sample index of the red progress marker. SetIndexMarcador also uses it to decide how far
        /// camera scrolls.
        /// </summary>
        private int indexMarcador = 0;
        /// <summary>
        /// Name of the test being shown, compared by exact text in every handler and in OnPaint. It
        /// is also the key looked up in the exam's finished-test dictionary. A name that no branch
        /// matches leaves the control drawing only the raw lanes.
        /// </summary>
        private string provaAnalise = "";
        /// <summary>
        /// Index of the first visible sample. The screen X of sample i is (i - camera) * pixelSize,
        /// and MouseMove adds camera back when turning a cursor X into indexMouse.
        /// </summary>
        private int camera = 0;
        /// <summary>
        /// Interaction mode. "M" enables manual pair marking and removal; "A" enables right-click
        /// selection and shift-drag regions. Any other value disables every edit path, because each
        /// handler branches on one of these two strings.
        /// </summary>
        private string tipoAnalise = "A";
        /// <summary>
        /// Sample index under the cursor, refreshed only by MouseMove. It can be negative or past
        /// the end of canal1, so every use of it either checks bounds or compares it against band
        /// limits first.
        /// </summary>
        private int indexMouse = 0;
        /// <summary>
        /// Cursor point snapped onto the top lane's curve. The value (-10, -10) is a sentinel
        /// meaning no valid point. In mode "M" each release branch tests X != -10 before acting, so
        /// releases over empty or unfinished data do nothing.
        /// </summary>
        private PointF pontoNoGraficoCanal1 = new PointF(-10, -10);
        /// <summary>
        /// Text of the rotina currently selected; OnPaint shades that rotina's band in faint red.
        /// The field is public. SetProvaAnalise resets it, and so does the end of every left
        /// release in mode "A".
        /// </summary>
        public string instrucao = "";

        /// <summary>
        /// The four sample series and their time stamps, all indexed by the same sample number.
        /// SetProvaAnalise replaces these lists with references to the caller's own lists.
        /// </summary>
        private List<double> canal1 = new List<double>();
        private List<double> canal2 = new List<double>();
        private List<double> canal3 = new List<double>();
        private List<double> canalReferencia = new List<double>();
        private List<double> times = new List<double>();
        /// <summary>
        /// Position of the hovered pair inside its min/max lists. It is valid only while status is
        /// RMV_ON and is -1 otherwise.
        /// </summary>
        private int indexRmv = -1;
        /// <summary>
        /// Start and end sample of the pair or region being built; -1 means not set. A pending
        /// indexInicio survives across clicks until a pair is stored, a region is computed, or
        /// CancelaMarcacao runs in mode "M".
        /// </summary>
        private int indexInicio = -1;
        private int indexFim = -1;
        /// <summary>
        /// Current step of the edit state machine, always one of the four constants above; it
        /// starts idle.
        /// </summary>
        private int status = NO_MATTER;
        /// <summary>
        /// True only while a host reports shift held in mode "A". It enables region dragging and
        /// the single vertical cursor line in OnPaint.
        /// </summary>
        private bool shiftPress = false;

        /// <summary>
        /// Both events are raised through OnDetectClick and OnCalculoFinalizado, which skip the
        /// call when nothing has subscribed.
        /// </summary>
        public event GraphAnalise_Click_Detect ClickDetect;
        public event Calculo_Invalidate Calculo_Finalizado;

        public GraphAnalise()
        { 
            // Double buffering avoids flicker, because every mouse move in mode "M" triggers a
            // full repaint of all lanes and overlays.
            SetStyle(ControlStyles.DoubleBuffer, true);

            indexMarcador = 0;
            provaAnalise = "";

            // MouseClick acts only on right clicks and MouseUp only on left releases, so the two
            // handlers never compete for the same button. MouseDown handles only the left press
            // that opens a region.
            MouseClick += GraphAnalise_MouseClick;
            MouseWheel += GraphAnalise_MouseWheel;
            MouseMove += GraphAnalise_MouseMove;
            MouseDown += GraphAnalise_MouseDown;
            MouseUp += GraphAnalise_MouseUp;

            // Resetting on leave stops a stale crosshair and a highlighted label from staying on
            // screen after the cursor exits.
            MouseLeave += GraphAnalise_MouseLeave;
        }

        /// <summary>
        /// Abandons a half-built manual pair. indexInicio, indexFim and status are cleared only in
        /// mode "M", so a call in mode "A" leaves a region in progress untouched. indexRmv is not
        /// cleared here; the next mouse move resets it together with RMV_ON.
        /// </summary>
        public void CancelaMarcacao()
        {
            if (tipoAnalise.Equals("M"))
            {
                indexInicio = -1;
                indexFim = -1;
                status = NO_MATTER;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Raises ClickDetect with this control as the source. It is called only from the
        /// right-click handler, after instrucao has been updated.
        /// </summary>
        public virtual void OnDetectClick(EventArgs e, string instrucao)
        { 
            if (this.ClickDetect != null)
            {
                this.ClickDetect(this, e, instrucao);
            }
        }

        /// <summary>
        /// Raises Calculo_Finalizado. Every caller invokes it after the exam entry has already been
        /// recalculated, so subscribers see the new results.
        /// </summary>
        public virtual void OnCalculoFinalizado(EventArgs e)
        {
            if (this.Calculo_Finalizado != null)
            {
                this.Calculo_Finalizado(this, e);
            }
        }

        /// <summary>
        /// Records whether shift is held; the control does not read the keyboard itself, so the
        /// host has to forward this. Outside mode "A" the flag is forced false, which keeps
        /// MouseDown and the mode "A" branch of MouseMove from starting a region. Releasing shift
        /// does not reset status, so a region already in ADD_REGION still completes on the next
        /// left release.
        /// </summary>
        public void SetShiftPress(bool press)
        {
            if (tipoAnalise.Equals("A"))
            {
                shiftPress = press;
            }
            else 
            {
                shiftPress = false;
            }

            this.Invalidate();
        }

        #region EVENTOS

        /// <summary>
        /// A right click in mode "A" selects the rotina whose band contains the last indexMouse and
        /// announces it through ClickDetect. A band runs from that rotina's indexInit up to the
        /// next rotina's indexInit, or to the last sample for the final rotina. Both ends are
        /// exclusive, so a cursor exactly on a boundary sample matches nothing. When nothing
        /// matches, instrucao keeps its earlier value and is still sent.
        /// </summary>
        private void GraphAnalise_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Right) && tipoAnalise.Equals("A"))
            {
                if (provaAnalise.Equals("Nistagmo Espontâneo"))
                {
                    // For example, with rotinas starting at 0, 1200 and 2500 and 4000 samples,
                    // indexMouse 1800 fails the first band (0..1200), matches the second
                    // (1200..2500), and that rotina's Text becomes instrucao.
                    for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                    {
                        // indexMax defaults to the last sample, so the final rotina's band reaches
                        // the end of the recording.
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < NistagmoEspontaneo.rotinas.Count)
                            indexMax = NistagmoEspontaneo.rotinas[i + 1].indexInit;

                        if (indexMouse > NistagmoEspontaneo.rotinas[i].indexInit && indexMouse < indexMax)
                        {
                            instrucao = NistagmoEspontaneo.rotinas[i].Text;

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Nistagmo Semi-Espontâneo"))
                {
                    // Same band search, run over the NistagmoSemiEspontaneo rotinas.
                    for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                            indexMax = NistagmoSemiEspontaneo.rotinas[i + 1].indexInit;

                        if (indexMouse > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexMouse < indexMax)
                        {
                            instrucao = NistagmoSemiEspontaneo.rotinas[i].Text;

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Optocinético"))
                {
                    // Same band search over the RastreioOptocinetico rotinas. Tests without a
                    // branch in this chain do not change instrucao on a right click.
                    for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < RastreioOptocinetico.rotinas.Count)
                            indexMax = RastreioOptocinetico.rotinas[i + 1].indexInit;

                        if (indexMouse > RastreioOptocinetico.rotinas[i].indexInit && indexMouse < indexMax)
                        {
                            instrucao = RastreioOptocinetico.rotinas[i].Text;

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica"))
                {
                    for (int i = 0; i < Calorica.rotinas.Count; i++)
                    {
                        // Rotinas whose Text is one of the four listed stimulation names are
                        // skipped entirely, so a click can never select them.
                        if (!Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Fria"))
                        {
                            int indexMax = canal1.Count - 1;

                            if (i + 1 < Calorica.rotinas.Count)
                            {
                                // For i equal to 0, 3, 6 or 9, the band ends at rotina i + 2, so
                                // it also covers the span of rotina i + 1. If i + 2 is past the
                                // list, indexMax stays at the last sample. Example: with six
                                // rotinas starting at 0, 500, 900, 3000, 3400 and 3900, i = 0
                                // gives the band 0..900 and i = 3 gives 3000..3900.
                                if (i == 0 || i == 3 || i == 6 || i == 9)
                                {
                                    if(i + 2 < Calorica.rotinas.Count)
                                        indexMax = Calorica.rotinas[i + 2].indexInit;
                                }
                                else
                                    indexMax = Calorica.rotinas[i + 1].indexInit;
                            }


                            if (indexMouse > Calorica.rotinas[i].indexInit && indexMouse < indexMax)
                            {
                                instrucao = Calorica.rotinas[i].Text;

                                break;
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica Gelada"))
                {
                    // Calórica Gelada uses the same scheme with its own rules: only the two listed
                    // names are skipped, and only index 2 stretches its band to rotina i + 2.
                    for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                    {
                        if (!CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                        {
                            int indexMax = canal1.Count - 1;

                            if (i + 1 < CaloricaGelada.rotinas.Count)
                            {
                                if (i == 2)
                                {
                                    if(i + 2 < CaloricaGelada.rotinas.Count)
                                        indexMax = CaloricaGelada.rotinas[i + 2].indexInit;
                                }
                                else
                                    indexMax = CaloricaGelada.rotinas[i + 1].indexInit;
                            }


                            if (indexMouse > CaloricaGelada.rotinas[i].indexInit && indexMouse < indexMax)
                            {
                                instrucao = CaloricaGelada.rotinas[i].Text;

                                break;
                            }
                        }
                    }
                }

                // The event fires on every right click in mode "A", even for tests without a
                // matching branch. The repaint then moves the faint red highlight to the band
                // named by instrucao.
                OnDetectClick(new EventArgs(), instrucao);

                this.Invalidate();
            }
        }

        /// <summary>
        /// Clears the hover feedback when the cursor leaves. The top-lane label returns to white,
        /// and the snapped point returns to the sentinel, which hides the crosshair off screen at
        /// (-10, -10).
        /// </summary>
        private void GraphAnalise_MouseLeave(object sender, EventArgs e)
        {
            colorSelected = Color.White;
            pontoNoGraficoCanal1 = new PointF(-10, -10);

            this.Invalidate();
        }

        /// <summary>
        /// Turns the cursor position into indexMouse. In mode "M" it then refreshes the snapped
        /// point and checks whether the cursor hovers a stored pair. In mode "A" with shift held,
        /// it refreshes the point and stretches an open region. The cursor is read from
        /// Cursor.Position and converted to client coordinates.
        /// </summary>
        private void GraphAnalise_MouseMove(object sender, MouseEventArgs e)
        {
            float pixelSize = (float)this.Width / (float)dataCount;
            // Example: Width 800 and dataCount 400 give 2 pixels per sample. A cursor at X 301
            // maps to 150.5, which Math.Round turns into 150 because it rounds halves to even;
            // adding a camera of 1000 gives indexMouse 1150.
            indexMouse = ((int) Math.Round((this.PointToClient(Cursor.Position).X / pixelSize) + camera, 0));

            if (tipoAnalise.Equals("M"))
            {
                // The crosshair is placed only once the exam has finished results, and only over a
                // recorded sample. Elsewhere the sentinel keeps clicks from starting a pair.
                if (Exame.ProvasFinalizadasAldara.ContainsKey(provaAnalise) && indexMouse < canal1.Count)
                    AtualizaPontoNoGrafico();
                else
                    pontoNoGraficoCanal1 = new Point(-10, -10);

                // The top-lane label and curve light up only while a valid snapped point exists,
                // which shows that a left release will be accepted.
                if (pontoNoGraficoCanal1.X != -10)
                    colorSelected = ThemeColor.PrimaryColor;
                else
                    colorSelected = Color.White;

                // RMV_ON is dropped on every move, so hovering is re-tested from scratch. The
                // hover checks below run only from NO_MATTER, so a pair still being built (ADD_ON)
                // never switches to removal.
                if (status == RMV_ON)
                {
                    status = NO_MATTER;
                    indexRmv = -1;
                }

                // Finds the rotina whose band holds the cursor, then takes the first stored pair
                // whose min and max indexes enclose indexMouse in either order, because a pair's
                // max may lie before or after its min. Example: a pair stored as min 1320 and max
                // 1290 is hit by indexMouse 1300 through the second test. Only the first matching
                // band is examined; the outer break stops the search there even when no pair is
                // hit.
                if (provaAnalise.Equals("Nistagmo Espontâneo"))
                {
                    for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < NistagmoEspontaneo.rotinas.Count)
                            indexMax = NistagmoEspontaneo.rotinas[i + 1].indexInit;

                        if (indexMouse > NistagmoEspontaneo.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                        {
                            for (int j = 0; j < NistagmoEspontaneo.rotinas[i].minListCanal1.Count; j++)
                            {
                                if ((indexMouse >= (int)NistagmoEspontaneo.rotinas[i].minListCanal1[j] && indexMouse <= (int)NistagmoEspontaneo.rotinas[i].maxListCanal1[j]) || (indexMouse <= (int)NistagmoEspontaneo.rotinas[i].minListCanal1[j] && indexMouse >= (int)NistagmoEspontaneo.rotinas[i].maxListCanal1[j]))
                                {
                                    status = RMV_ON;
                                    indexRmv = j;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Nistagmo Semi-Espontâneo"))
                {
                    // Same hover test, against NistagmoSemiEspontaneo's canal-1 pair lists.
                    for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                            indexMax = NistagmoSemiEspontaneo.rotinas[i + 1].indexInit;

                        if (indexMouse > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                        {
                            for (int j = 0; j < NistagmoSemiEspontaneo.rotinas[i].minListCanal1.Count; j++)
                            {
                                if ((indexMouse >= (int)NistagmoSemiEspontaneo.rotinas[i].minListCanal1[j] && indexMouse <= (int)NistagmoSemiEspontaneo.rotinas[i].maxListCanal1[j]) || (indexMouse <= (int)NistagmoSemiEspontaneo.rotinas[i].minListCanal1[j] && indexMouse >= (int)NistagmoSemiEspontaneo.rotinas[i].maxListCanal1[j]))
                                {
                                    status = RMV_ON;
                                    indexRmv = j;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Movimentos Sacádicos"))
                {
                    // Movimentos Sacádicos keeps a single pair list with no rotinas, so the whole
                    // recording is searched. The bound check stops a cursor past the last sample
                    // from matching a pair.
                    if(indexMouse< canal1.Count && status == NO_MATTER)
                    {
                        for (int i = 0; i < MovimentosSacadicos.minList.Count; i++)
                        {
                            if ((indexMouse >= MovimentosSacadicos.minList[i] && indexMouse <= MovimentosSacadicos.maxList[i]) || (indexMouse <= MovimentosSacadicos.minList[i] && indexMouse >= MovimentosSacadicos.maxList[i]))
                            {
                                status = RMV_ON;
                                indexRmv = i;
                                break;
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Pendular"))
                {
                    // Rastreio Pendular keeps each rotina's pairs in minList and maxList rather
                    // than in per-channel lists. Otherwise the band and hover tests match the
                    // Nistagmo case.
                    for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < RastreioPendular.rotinas.Count)
                            indexMax = RastreioPendular.rotinas[i + 1].indexInit;

                        if (indexMouse > RastreioPendular.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                        {
                            for (int j = 0; j < RastreioPendular.rotinas[i].minList.Count; j++)
                            {
                                if ((indexMouse >= (int)RastreioPendular.rotinas[i].minList[j] && indexMouse <= (int)RastreioPendular.rotinas[i].maxList[j]) || (indexMouse <= (int)RastreioPendular.rotinas[i].minList[j] && indexMouse >= (int)RastreioPendular.rotinas[i].maxList[j]))
                                {
                                    status = RMV_ON;
                                    indexRmv = j;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Optocinético"))
                {
                    // Hover test on RastreioOptocinetico's canal-1 pairs. The reference-lane pairs
                    // drawn in OnPaint are never hit-tested, so a click cannot remove them.
                    for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < RastreioOptocinetico.rotinas.Count)
                            indexMax = RastreioOptocinetico.rotinas[i + 1].indexInit;

                        if (indexMouse > RastreioOptocinetico.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                        {
                            for (int j = 0; j < RastreioOptocinetico.rotinas[i].minListCanal1.Count; j++)
                            {
                                if ((indexMouse >= (int)RastreioOptocinetico.rotinas[i].minListCanal1[j] && indexMouse <= (int)RastreioOptocinetico.rotinas[i].maxListCanal1[j]) || (indexMouse <= (int)RastreioOptocinetico.rotinas[i].minListCanal1[j] && indexMouse >= (int)RastreioOptocinetico.rotinas[i].maxListCanal1[j]))
                                {
                                    status = RMV_ON;
                                    indexRmv = j;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Prpd"))
                {
                    // Prpd hover tests each rotina's minList and maxList, using the same band
                    // rule.
                    for (int i = 0; i < Prpd.rotinas.Count; i++)
                    {
                        int indexMax = canal1.Count - 1;

                        if (i + 1 < Prpd.rotinas.Count)
                            indexMax = Prpd.rotinas[i + 1].indexInit;

                        if (indexMouse > Prpd.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                        {
                            for (int j = 0; j < Prpd.rotinas[i].minList.Count; j++)
                            {
                                if ((indexMouse >= (int)Prpd.rotinas[i].minList[j] && indexMouse <= (int)Prpd.rotinas[i].maxList[j]) || (indexMouse <= (int)Prpd.rotinas[i].minList[j] && indexMouse >= (int)Prpd.rotinas[i].maxList[j]))
                                {
                                    status = RMV_ON;
                                    indexRmv = j;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica"))
                {
                    // Uses the same skipped names and stretched bands as the right-click search.
                    // Hover, add and remove therefore agree on which rotina owns a given sample.
                    for (int i = 0; i < Calorica.rotinas.Count; i++)
                    {
                        if (!Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Fria"))
                        {
                            int indexMax = canal1.Count - 1;

                            if (i + 1 < Calorica.rotinas.Count)
                            {
                                if (i == 0 || i == 3 || i == 6 || i == 9)
                                {
                                    if(i + 2 < Calorica.rotinas.Count)
                                        indexMax = Calorica.rotinas[i + 2].indexInit;
                                }
                                else
                                    indexMax = Calorica.rotinas[i + 1].indexInit;
                            }

                            if (indexMouse > Calorica.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                            {
                                for (int j = 0; j < Calorica.rotinas[i].minListCanal1.Count; j++)
                                {
                                    if ((indexMouse >= (int)Calorica.rotinas[i].minListCanal1[j] && indexMouse <= (int)Calorica.rotinas[i].maxListCanal1[j]) || (indexMouse <= (int)Calorica.rotinas[i].minListCanal1[j] && indexMouse >= (int)Calorica.rotinas[i].maxListCanal1[j]))
                                    {
                                        status = RMV_ON;
                                        indexRmv = j;
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica Gelada"))
                {
                    // Same pattern with the Calórica Gelada rules: two skipped names, and the
                    // stretched band at index 2.
                    for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                    {
                        if (!CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                        {
                            int indexMax = canal1.Count - 1;

                            if (i + 1 < CaloricaGelada.rotinas.Count)
                            {
                                if (i == 2)
                                {
                                    if(i + 2 < CaloricaGelada.rotinas.Count)
                                        indexMax = CaloricaGelada.rotinas[i + 2].indexInit;
                                }
                                else
                                    indexMax = CaloricaGelada.rotinas[i + 1].indexInit;
                            }

                            if (indexMouse > CaloricaGelada.rotinas[i].indexInit && indexMouse < indexMax && status == NO_MATTER)
                            {
                                for (int j = 0; j < CaloricaGelada.rotinas[i].minListCanal1.Count; j++)
                                {
                                    if ((indexMouse >= (int)CaloricaGelada.rotinas[i].minListCanal1[j] && indexMouse <= (int)CaloricaGelada.rotinas[i].maxListCanal1[j]) || (indexMouse <= (int)CaloricaGelada.rotinas[i].minListCanal1[j] && indexMouse >= (int)CaloricaGelada.rotinas[i].maxListCanal1[j]))
                                    {
                                        status = RMV_ON;
                                        indexRmv = j;
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }

                // Repaints on every move in mode "M", so the crosshair, the rubber-band line and
                // the red cross follow the cursor.
                this.Invalidate();
            }
            else if (tipoAnalise.Equals("A") && shiftPress)
            {
                // With shift held in mode "A", the snapped point is refreshed only when the test
                // has finished results. There is no explicit bound check here, but
                // AtualizaPontoNoGrafico checks the index itself and otherwise leaves the point
                // where it was.
                if (Exame.ProvasFinalizadasAldara.ContainsKey(provaAnalise))
                    AtualizaPontoNoGrafico();
                else
                    pontoNoGraficoCanal1 = new Point(-10, -10);

                // While a region is being dragged, its end follows the cursor so that OnPaint can
                // shade the current span live.
                if (status == ADD_REGION)
                    indexFim = indexMouse;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Opens or cancels a shift-drag region in mode "A". From NO_MATTER, a left press enters
        /// ADD_REGION and, if no start is pending, anchors indexInicio at the cursor.
        /// </summary>
        private void GraphAnalise_MouseDown(object sender, MouseEventArgs e)
        {
            if (tipoAnalise.Equals("A") && shiftPress)
            {
                if (e.Button.Equals(MouseButtons.Left))
                {
                    // A second press while a region is still open lands here, for example after a
                    // release on the press sample. It returns status to NO_MATTER without clearing
                    // indexInicio or indexFim, so the next press reuses the old start.
                    if (status == NO_MATTER){
                        status = ADD_REGION;

                        if(indexInicio == -1)
                            indexInicio = indexMouse;
                    } 
                    else
                        status = NO_MATTER;

                }
            }
        }

        /// <summary>
        /// The left release does all the committing. In mode "M" it steps the pair state machine
        /// per test: NO_MATTER records a start and moves to ADD_ON, ADD_ON stores the pair when
        /// both ends fit one rotina band, and RMV_ON deletes the hovered pair. In mode "A" it
        /// closes an ADD_REGION drag by recalculating one instruction over the chosen span. Each
        /// branch ends in a repaint.
        /// </summary>
        private void GraphAnalise_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Left) && tipoAnalise.Equals("M"))
            {
                if (provaAnalise.Equals("Nistagmo Espontâneo"))
                {
                    // A first release is accepted only on a valid snapped point. indexInicio is
                    // kept if it is already set, so a start left over from an earlier interaction
                    // is reused rather than replaced.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        // On the second release the cursor sample becomes the end. A release on
                        // the start sample itself is ignored and the control keeps waiting for a
                        // different end.
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < NistagmoEspontaneo.rotinas.Count)
                                        indexMax = NistagmoEspontaneo.rotinas[i + 1].indexInit;

                                    // Both ends must be strictly greater than indexInit and
                                    // strictly less than indexMax. A pair can therefore never
                                    // straddle two rotinas or sit on a boundary sample.
                                    if (indexFim > NistagmoEspontaneo.rotinas[i].indexInit && indexInicio > NistagmoEspontaneo.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)                                    
                                    {
                                        // The index whose canal1 value is larger goes to
                                        // maxListCanal1, so each entry pairs a high sample with a
                                        // low one regardless of click order. Example: start 1250
                                        // with value 8.0 and end 1290 with value -3.5 store max
                                        // 1250 and min 1290. The two lists always grow together,
                                        // which keeps them index-aligned for hovering, removal and
                                        // drawing.
                                        if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                        {
                                            NistagmoEspontaneo.rotinas[i].maxListCanal1.Add(indexInicio);
                                            NistagmoEspontaneo.rotinas[i].minListCanal1.Add(indexFim);
                                        }
                                        else
                                        {
                                            NistagmoEspontaneo.rotinas[i].maxListCanal1.Add(indexFim);
                                            NistagmoEspontaneo.rotinas[i].minListCanal1.Add(indexInicio);
                                        }
                                        
                                        // The exam entry is switched to manual mode and recomputed
                                        // from the edited lists before subscribers are told, so
                                        // they see results that include the new pair.
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());

                                        // Resetting to idle with no indexes means the next release
                                        // starts a fresh pair.
                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        // The end is discarded only once the last rotina has also
                                        // failed. status stays ADD_ON, so the start remains and
                                        // the next valid release is tried again as the end. After
                                        // a match, the break stops the loop before this branch can
                                        // run.
                                        if (i == NistagmoEspontaneo.rotinas.Count - 1)
                                        {
                                            status = ADD_ON;
                                            indexFim = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        // Deletes pair indexRmv from the rotina under the cursor. indexRmv was
                        // found in MouseMove with the same band search, so the same rotina is
                        // reached here.
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < NistagmoEspontaneo.rotinas.Count)
                                    indexMax = NistagmoEspontaneo.rotinas[i + 1].indexInit;

                                if (indexMouse > NistagmoEspontaneo.rotinas[i].indexInit && indexMouse < indexMax)
                                {
                                    // Both lists drop the same position, so the remaining pairs
                                    // stay aligned.
                                    NistagmoEspontaneo.rotinas[i].minListCanal1.RemoveAt(indexRmv);
                                    NistagmoEspontaneo.rotinas[i].maxListCanal1.RemoveAt(indexRmv);

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());
                                    break;
                                }
                            }

                            // The reset runs after the loop, so a release that matches no band
                            // still leaves removal mode. MouseMove re-detects the pair on the next
                            // move if the cursor is still over it.
                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Nistagmo Semi-Espontâneo"))
                {
                    // Nistagmo Semi-Espontâneo repeats the same add and remove steps on its own
                    // rotinas and canal-1 lists.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                                        indexMax = NistagmoSemiEspontaneo.rotinas[i + 1].indexInit;

                                    if (indexFim > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexInicio > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                        {
                                            NistagmoSemiEspontaneo.rotinas[i].maxListCanal1.Add(indexInicio);
                                            NistagmoSemiEspontaneo.rotinas[i].minListCanal1.Add(indexFim);
                                        }
                                        else
                                        {
                                            NistagmoSemiEspontaneo.rotinas[i].maxListCanal1.Add(indexFim);
                                            NistagmoSemiEspontaneo.rotinas[i].minListCanal1.Add(indexInicio);
                                        }

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == NistagmoSemiEspontaneo.rotinas.Count - 1)
                                        {
                                            status = ADD_ON;
                                            indexFim = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                                    indexMax = NistagmoSemiEspontaneo.rotinas[i + 1].indexInit;

                                if (indexMouse > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexMouse < indexMax)
                                {
                                    NistagmoSemiEspontaneo.rotinas[i].minListCanal1.RemoveAt(indexRmv);
                                    NistagmoSemiEspontaneo.rotinas[i].maxListCanal1.RemoveAt(indexRmv);

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());
                                    break;
                                }
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Movimentos Sacádicos"))
                {
                    // Movimentos Sacádicos has one pair list for the whole recording, so the only
                    // condition on a pair is that both ends are recorded samples. A failed check
                    // discards just the end and keeps waiting, with status still ADD_ON.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if (indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                if(indexFim < canal1.Count && indexInicio < canal1.Count)
                                {
                                    if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                    {
                                        MovimentosSacadicos.maxList.Add(indexInicio);
                                        MovimentosSacadicos.minList.Add(indexFim);
                                    }
                                    else
                                    {
                                        MovimentosSacadicos.maxList.Add(indexFim);
                                        MovimentosSacadicos.minList.Add(indexInicio);
                                    }

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());

                                    status = NO_MATTER;
                                    indexInicio = -1;
                                    indexFim = -1;
                                }
                                else
                                {
                                    status = ADD_ON;
                                    indexFim = -1;
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            // Removing from the single list only needs the cursor inside the
                            // recording; indexRmv comes from the hover test in MouseMove.
                            if (indexMouse < canal1.Count)
                            {
                                MovimentosSacadicos.minList.RemoveAt(indexRmv);
                                MovimentosSacadicos.maxList.RemoveAt(indexRmv);

                                Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                OnCalculoFinalizado(new EventArgs());
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Pendular"))
                {
                    // Rastreio Pendular stores pairs in minList and maxList under the same band
                    // rule as the Nistagmo tests. The high-value sample goes to maxList here too.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < RastreioPendular.rotinas.Count)
                                        indexMax = RastreioPendular.rotinas[i + 1].indexInit;

                                    if (indexFim > RastreioPendular.rotinas[i].indexInit && indexInicio > RastreioPendular.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                        {
                                            RastreioPendular.rotinas[i].maxList.Add(indexInicio);
                                            RastreioPendular.rotinas[i].minList.Add(indexFim);
                                        }
                                        else
                                        {
                                            RastreioPendular.rotinas[i].maxList.Add(indexFim);
                                            RastreioPendular.rotinas[i].minList.Add(indexInicio);
                                        }

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == RastreioPendular.rotinas.Count - 1)
                                        {
                                            status = ADD_ON;
                                            indexFim = -1;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < RastreioPendular.rotinas.Count)
                                    indexMax = RastreioPendular.rotinas[i + 1].indexInit;

                                if (indexMouse > RastreioPendular.rotinas[i].indexInit && indexMouse < indexMax)
                                {
                                    RastreioPendular.rotinas[i].minList.RemoveAt(indexRmv);
                                    RastreioPendular.rotinas[i].maxList.RemoveAt(indexRmv);

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());
                                    break;
                                }
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Optocinético"))
                {
                    // Rastreio Optocinético adds and removes canal-1 pairs only; clicks in this
                    // control never touch its reference-lane lists.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < RastreioOptocinetico.rotinas.Count)
                                        indexMax = RastreioOptocinetico.rotinas[i + 1].indexInit;

                                    if (indexFim > RastreioOptocinetico.rotinas[i].indexInit && indexInicio > RastreioOptocinetico.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                        {
                                            RastreioOptocinetico.rotinas[i].maxListCanal1.Add(indexInicio);
                                            RastreioOptocinetico.rotinas[i].minListCanal1.Add(indexFim);
                                        }
                                        else
                                        {
                                            RastreioOptocinetico.rotinas[i].maxListCanal1.Add(indexFim);
                                            RastreioOptocinetico.rotinas[i].minListCanal1.Add(indexInicio);
                                        }

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == RastreioOptocinetico.rotinas.Count - 1)
                                        {
                                            status = ADD_ON;
                                            indexFim = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < RastreioOptocinetico.rotinas.Count)
                                    indexMax = RastreioOptocinetico.rotinas[i + 1].indexInit;

                                if (indexMouse > RastreioOptocinetico.rotinas[i].indexInit && indexMouse < indexMax)
                                {
                                    RastreioOptocinetico.rotinas[i].minListCanal1.RemoveAt(indexRmv);
                                    RastreioOptocinetico.rotinas[i].maxListCanal1.RemoveAt(indexRmv);

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());
                                    break;
                                }
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Prpd"))
                {
                    // Prpd writes manual pairs to each rotina's minList and maxList, using the
                    // same band rule and the same high/low ordering.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < Prpd.rotinas.Count; i++)
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < Prpd.rotinas.Count)
                                        indexMax = Prpd.rotinas[i + 1].indexInit;

                                    if (indexFim > Prpd.rotinas[i].indexInit && indexInicio > Prpd.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                        {
                                            Prpd.rotinas[i].maxList.Add(indexInicio);
                                            Prpd.rotinas[i].minList.Add(indexFim);
                                        }
                                        else
                                        {
                                            Prpd.rotinas[i].maxList.Add(indexFim);
                                            Prpd.rotinas[i].minList.Add(indexInicio);
                                        }

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == Prpd.rotinas.Count - 1)
                                        {
                                            status = ADD_ON;
                                            indexFim = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < Prpd.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < Prpd.rotinas.Count)
                                    indexMax = Prpd.rotinas[i + 1].indexInit;

                                if (indexMouse > Prpd.rotinas[i].indexInit && indexMouse < indexMax)
                                {
                                    Prpd.rotinas[i].minList.RemoveAt(indexRmv);
                                    Prpd.rotinas[i].maxList.RemoveAt(indexRmv);

                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                    OnCalculoFinalizado(new EventArgs());
                                    break;
                                }
                            }
                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica"))
                {
                    // Calórica applies the skipped names and stretched bands from the right-click
                    // search to both the add step and the remove step.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < Calorica.rotinas.Count; i++)
                                {
                                    if (!Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Fria"))
                                    {
                                        int indexMax = canal1.Count - 1;

                                        if (i + 1 < Calorica.rotinas.Count)
                                        {
                                            if (i == 0 || i == 3 || i == 6 || i == 9)
                                            {
                                                if(i + 2 < Calorica.rotinas.Count)
                                                    indexMax = Calorica.rotinas[i + 2].indexInit;
                                            }
                                            else
                                                indexMax = Calorica.rotinas[i + 1].indexInit;
                                        }

                                        if (indexFim > Calorica.rotinas[i].indexInit && indexInicio > Calorica.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                        {
                                            if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                            {
                                                Calorica.rotinas[i].maxListCanal1.Add(indexInicio);
                                                Calorica.rotinas[i].minListCanal1.Add(indexFim);
                                            }
                                            else
                                            {
                                                Calorica.rotinas[i].maxListCanal1.Add(indexFim);
                                                Calorica.rotinas[i].minListCanal1.Add(indexInicio);
                                            }

                                            Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                            Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                            OnCalculoFinalizado(new EventArgs());

                                            status = NO_MATTER;
                                            indexInicio = -1;
                                            indexFim = -1;
                                            break;
                                        }
                                        else
                                        {
                                            if (i == Calorica.rotinas.Count - 1)
                                            {
                                                status = ADD_ON;
                                                indexFim = -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < Calorica.rotinas.Count; i++)
                            {
                                if (!Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Fria"))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < Calorica.rotinas.Count)
                                    {
                                        if (i == 0 || i == 3 || i == 6 || i == 9)
                                        {
                                            if(i + 2 < Calorica.rotinas.Count)
                                                indexMax = Calorica.rotinas[i + 2].indexInit;
                                        }
                                        else
                                            indexMax = Calorica.rotinas[i + 1].indexInit;
                                    }

                                    if (indexMouse > Calorica.rotinas[i].indexInit && indexMouse < indexMax)
                                    {
                                        Calorica.rotinas[i].minListCanal1.RemoveAt(indexRmv);
                                        Calorica.rotinas[i].maxListCanal1.RemoveAt(indexRmv);

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());
                                        break;
                                    }
                                }
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica Gelada"))
                {
                    // Calórica Gelada follows the same steps, with its own two skipped names and
                    // the stretched band at index 2.
                    if (status == NO_MATTER)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            status = ADD_ON;

                            if(indexInicio == -1)
                                indexInicio = indexMouse;
                        }
                    }
                    else if (status == ADD_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            indexFim = indexMouse;

                            if (indexFim != indexInicio)
                            {
                                for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                                {
                                    if (!CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                                    {
                                        int indexMax = canal1.Count - 1;

                                        if (i + 1 < CaloricaGelada.rotinas.Count)
                                        {
                                            if (i == 2)
                                            {
                                                if(i + 2 < CaloricaGelada.rotinas.Count)
                                                    indexMax = CaloricaGelada.rotinas[i + 2].indexInit;
                                            }
                                            else
                                                indexMax = CaloricaGelada.rotinas[i + 1].indexInit;
                                        }

                                        if (indexFim > CaloricaGelada.rotinas[i].indexInit && indexInicio > CaloricaGelada.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                        {
                                            if ((double)canal1[indexInicio] > (double)canal1[indexFim])
                                            {
                                                CaloricaGelada.rotinas[i].maxListCanal1.Add(indexInicio);
                                                CaloricaGelada.rotinas[i].minListCanal1.Add(indexFim);
                                            }
                                            else
                                            {
                                                CaloricaGelada.rotinas[i].maxListCanal1.Add(indexFim);
                                                CaloricaGelada.rotinas[i].minListCanal1.Add(indexInicio);
                                            }

                                            Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                            Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                            OnCalculoFinalizado(new EventArgs());

                                            status = NO_MATTER;
                                            indexInicio = -1;
                                            indexFim = -1;
                                            break;
                                        }
                                        else
                                        {
                                            if (i == CaloricaGelada.rotinas.Count - 1)
                                            {
                                                status = ADD_ON;
                                                indexFim = -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (status == RMV_ON)
                    {
                        if (pontoNoGraficoCanal1.X != -10)
                        {
                            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                            {
                                if (!CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < CaloricaGelada.rotinas.Count)
                                    {
                                        if (i == 2)
                                        {
                                            if(i + 2 < CaloricaGelada.rotinas.Count)
                                                indexMax = CaloricaGelada.rotinas[i + 2].indexInit;
                                        }
                                        else
                                            indexMax = CaloricaGelada.rotinas[i + 1].indexInit;
                                    }

                                    if (indexMouse > CaloricaGelada.rotinas[i].indexInit && indexMouse < indexMax)
                                    {
                                        CaloricaGelada.rotinas[i].minListCanal1.RemoveAt(indexRmv);
                                        CaloricaGelada.rotinas[i].maxListCanal1.RemoveAt(indexRmv);

                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "M";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoManual();
                                        OnCalculoFinalizado(new EventArgs());
                                        break;
                                    }
                                }
                            }

                            status = NO_MATTER;
                            indexRmv = -1;
                        }
                    }
                }
            }
            else if (tipoAnalise.Equals("A") && e.Button.Equals(MouseButtons.Left))
            {
                // Closes a shift-drag. indexFim takes the release sample. If both ends fall inside
                // one rotina band, that rotina's Text becomes instrucao for the recalculation.
                if (provaAnalise.Equals("Nistagmo Espontâneo"))
                {
                    if (status == ADD_REGION)
                    {
                        indexFim = indexMouse;

                        // A release on the press sample skips everything below and leaves status
                        // in ADD_REGION. indexFim then keeps following the cursor in MouseMove
                        // until the next left press returns status to NO_MATTER.
                        if (indexFim != indexInicio)
                        {
                            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < NistagmoEspontaneo.rotinas.Count)
                                    indexMax = NistagmoEspontaneo.rotinas[i + 1].indexInit;

                                if (indexFim > NistagmoEspontaneo.rotinas[i].indexInit && indexInicio > NistagmoEspontaneo.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                {
                                    instrucao = NistagmoEspontaneo.rotinas[i].Text;

                                    // The ends are swapped when the drag ran right to left, so
                                    // CalculoSomenteUmaInstrucao always receives the start before
                                    // the end. Example: a drag from 2100 back to 1700 is passed as
                                    // 1700, 2100.
                                    int inverter = -1;
                                    if (indexFim < indexInicio)
                                    {
                                        inverter = indexInicio;
                                        indexInicio = indexFim;
                                        indexFim = inverter;
                                    }

                                    // A fresh settings object and mode "A" are set before the
                                    // single-instruction recalculation, and subscribers are
                                    // notified only after it returns.
                                    configuracoesCalculos = new ConfiguracoesCalculosAldara();
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "A";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucao, indexInicio, indexFim);
                                    OnCalculoFinalizado(new EventArgs());

                                    status = NO_MATTER;
                                    indexInicio = -1;
                                    indexFim = -1;
                                    break;
                                }
                                else
                                {
                                    // When no band contains both ends, the whole region is dropped
                                    // and status returns to idle. Mode "M" differs: there the
                                    // start is kept for another try.
                                    if (i == NistagmoEspontaneo.rotinas.Count - 1)
                                    {
                                        status = NO_MATTER;
                                        indexFim = -1;
                                        indexInicio = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Nistagmo Semi-Espontâneo"))
                {
                    // Nistagmo Semi-Espontâneo closes regions the same way against its own
                    // rotinas.
                    if (status == ADD_REGION)
                    {
                        indexFim = indexMouse;

                        if (indexFim != indexInicio)
                        {
                            for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                                    indexMax = NistagmoSemiEspontaneo.rotinas[i + 1].indexInit;

                                if (indexFim > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexInicio > NistagmoSemiEspontaneo.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                {
                                    instrucao = NistagmoSemiEspontaneo.rotinas[i].Text;

                                    int inverter = -1;
                                    if (indexFim < indexInicio)
                                    {
                                        inverter = indexInicio;
                                        indexInicio = indexFim;
                                        indexFim = inverter;
                                    }

                                    configuracoesCalculos = new ConfiguracoesCalculosAldara();
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "A";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucao, indexInicio, indexFim);
                                    OnCalculoFinalizado(new EventArgs());

                                    status = NO_MATTER;
                                    indexInicio = -1;
                                    indexFim = -1;
                                    break;
                                }
                                else
                                {
                                    if (i == NistagmoSemiEspontaneo.rotinas.Count - 1)
                                    {
                                        status = NO_MATTER;
                                        indexFim = -1;
                                        indexInicio = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Rastreio Optocinético"))
                {
                    // Rastreio Optocinético closes regions the same way. Of the tests with pair
                    // editing, this branch and the ones above and below are the only ones that
                    // accept regions; the other tests fall through with no change.
                    if (status == ADD_REGION)
                    {
                        indexFim = indexMouse;

                        if (indexFim != indexInicio)
                        {
                            for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                            {
                                int indexMax = canal1.Count - 1;

                                if (i + 1 < RastreioOptocinetico.rotinas.Count)
                                    indexMax = RastreioOptocinetico.rotinas[i + 1].indexInit;

                                if (indexFim > RastreioOptocinetico.rotinas[i].indexInit && indexInicio > RastreioOptocinetico.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                {
                                    instrucao = RastreioOptocinetico.rotinas[i].Text;

                                    int inverter = -1;
                                    if (indexFim < indexInicio)
                                    {
                                        inverter = indexInicio;
                                        indexInicio = indexFim;
                                        indexFim = inverter;
                                    }

                                    configuracoesCalculos = new ConfiguracoesCalculosAldara();
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "A";
                                    Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucao, indexInicio, indexFim);
                                    OnCalculoFinalizado(new EventArgs());

                                    status = NO_MATTER;
                                    indexInicio = -1;
                                    indexFim = -1;
                                    break;
                                }
                                else
                                {
                                    if (i == RastreioOptocinetico.rotinas.Count - 1)
                                    {
                                        status = NO_MATTER;
                                        indexFim = -1;
                                        indexInicio = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica"))
                {
                    // Calórica region closing uses the skipped names and the stretched bands at
                    // indexes 0, 3, 6 and 9, so both ends may lie in the span of the rotina that
                    // follows a stretched one.
                    if (status == ADD_REGION)
                    {
                        indexFim = indexMouse;

                        if (indexFim != indexInicio)
                        {
                            for (int i = 0; i < Calorica.rotinas.Count; i++)
                            {
                                if (!Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Fria"))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < Calorica.rotinas.Count)
                                    {
                                        if (i == 0 || i == 3 || i == 6 || i == 9)
                                        {
                                            if(i + 2 < Calorica.rotinas.Count)
                                                indexMax = Calorica.rotinas[i + 2].indexInit;
                                        }
                                        else
                                            indexMax = Calorica.rotinas[i + 1].indexInit;
                                    }

                                    if (indexFim > Calorica.rotinas[i].indexInit && indexInicio > Calorica.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        instrucao = Calorica.rotinas[i].Text;

                                        int inverter = -1;
                                        if (indexFim < indexInicio)
                                        {
                                            inverter = indexInicio;
                                            indexInicio = indexFim;
                                            indexFim = inverter;
                                        }

                                        configuracoesCalculos = new ConfiguracoesCalculosAldara();
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "A";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucao, indexInicio, indexFim);
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == Calorica.rotinas.Count - 1)
                                        {
                                            status = NO_MATTER;
                                            indexFim = -1;
                                            indexInicio = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (provaAnalise.Equals("Calórica Gelada"))
                {
                    // Calórica Gelada region closing, with its two skipped names and the stretched
                    // band at index 2.
                    if (status == ADD_REGION)
                    {
                        indexFim = indexMouse;

                        if (indexFim != indexInicio)
                        {
                            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                            {
                                if (!CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[i].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (i + 1 < CaloricaGelada.rotinas.Count)
                                    {
                                        if (i == 2)
                                        {
                                            if(i + 2 < CaloricaGelada.rotinas.Count)
                                                indexMax = CaloricaGelada.rotinas[i + 2].indexInit;
                                        }
                                        else
                                            indexMax = CaloricaGelada.rotinas[i + 1].indexInit;
                                    }

                                    if (indexFim > CaloricaGelada.rotinas[i].indexInit && indexInicio > CaloricaGelada.rotinas[i].indexInit && indexFim < indexMax && indexInicio < indexMax)
                                    {
                                        instrucao = CaloricaGelada.rotinas[i].Text;

                                        int inverter = -1;
                                        if (indexFim < indexInicio)
                                        {
                                            inverter = indexInicio;
                                            indexInicio = indexFim;
                                            indexFim = inverter;
                                        }

                                        configuracoesCalculos = new ConfiguracoesCalculosAldara();
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].TipoAnalise = "A";
                                        Exame.ProvasFinalizadasAldara[this.provaAnalise].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucao, indexInicio, indexFim);
                                        OnCalculoFinalizado(new EventArgs());

                                        status = NO_MATTER;
                                        indexInicio = -1;
                                        indexFim = -1;
                                        break;
                                    }
                                    else
                                    {
                                        if (i == CaloricaGelada.rotinas.Count - 1)
                                        {
                                            status = NO_MATTER;
                                            indexFim = -1;
                                            indexInicio = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // instrucao is cleared after every left release in mode "A", so the red band from
                // a right-click selection disappears on the next left click. The recalculation
                // above has already received its value by this point.
                instrucao = "";
            }

            // Repaints after any release, so state changes show even when no branch committed
            // anything.
            this.Invalidate();
        }

        /// <summary>
        /// Snaps the cursor onto the top lane. X is the cursor's client X, and Y is
        /// canal1[indexMouse] mapped with the same lane formula OnPaint uses. Sample 0 and indexes
        /// past the end are refused, and the previous point stays in place.
        /// </summary>
        private void AtualizaPontoNoGrafico()
        {
            try
            {
                if (indexMouse > 0 && canal1.Count > indexMouse)
                {
                    // Example: Height 400 gives a 100-pixel lane. A value of 15 in the range
                    // -30..30 sits at 0.75 of the span, so Y = 100 - 75 = 25. X is not moved to
                    // the sample's column, so the dot sits directly under the cursor.
                    pontoNoGraficoCanal1 = new PointF(
                                        PointToClient(Cursor.Position).X,
                                        ((this.Height / 4) - (((float)canal1[indexMouse] - minValue) / (maxValue - minValue)) * this.Height / 4f));
                }
                
            }
            catch (Exception e) {
                // The exception text goes only to the console. The point keeps its last value, and
                // the calling mouse handler carries on.
                Console.WriteLine(e.ToString());
            }
        }
        
        /// <summary>
        /// Zooms the lanes vertically by narrowing or widening minValue..maxValue around zero, then
        /// repaints.
        /// </summary>
        private void GraphAnalise_MouseWheel(object sender, MouseEventArgs e)
        {
            // The step is e.Delta / 60 in integer arithmetic. One notch of 120 gives 2, so
            // maxValue 30 becomes 28 and minValue -30 becomes -28; any delta below 60 in size
            // gives 0. The change applies only if the new maxValue stays within 5..50, which keeps
            // the range between 10 and 100 units wide and never inverted.
            if(((maxValue - e.Delta / 60)) >= 5 && ((maxValue - e.Delta / 60)) <= 50)
            {
                maxValue -= e.Delta / 60;
                minValue += e.Delta / 60;
            }

            this.Invalidate();
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Sizes the visible window to ten times the number of samples per unit of the final time
        /// stamp. Example: 6000 samples whose last time is 60 give taxaInclinacao 100 and dataCount
        /// 1000. An empty time list falls back to 10. The int cast truncates, so 5 samples ending
        /// at time 10 give 0 and dataCount 0; the marker drawing in OnPaint checks for that value.
        /// </summary>
        private void InitializeGraph()
        {
            if (times.Count > 0)
            {
                int taxaInclinacao = (int)(times.Count / times[times.Count - 1]);
                dataCount = 10 * taxaInclinacao;
                
            }
            else
            {
                dataCount = 10;
            }

        }

        /// <summary>
        /// Switches the mode without resetting status, indexInicio or indexFim. CancelaMarcacao
        /// clears those only while the mode is still "M", so it has to run before a switch away
        /// from "M" for the clearing to happen.
        /// </summary>
        public void SetAnalise(string analise)
        {
            this.tipoAnalise = analise;
            this.Invalidate();
        }

        /// <summary>
        /// Moves the red marker and scrolls so it stays visible. Once the marker passes the first
        /// window, camera is set so that the marker sits exactly at the right edge. Example:
        /// dataCount 1000 and index 1500 give camera 500, and the marker lands at (1500 - 500) /
        /// 1000 * Width, the right border. Below dataCount the view stays at the start.
        /// </summary>
        public void SetIndexMarcador(int index)
        {
            indexMarcador = index;

            if (indexMarcador >= dataCount)
                camera = indexMarcador - dataCount;
            else
                camera = 0;

            this.Invalidate();
        }

        /// <summary>
        /// Loads a test: stores the name and mode, and keeps references to the caller's lists, so
        /// changes the caller makes to them show on the next paint. It also clears instrucao and
        /// resizes the window from times. camera, status and the pending indexes are not reset
        /// here.
        /// </summary>
        public void SetProvaAnalise(string provaAnalise, string tipoAnalise, List<double> canal1, List<double> canal2, List<double> canal3, List<double> canalReferencia, List<double> times)
        {
            instrucao = "";
            this.provaAnalise = provaAnalise;
            this.tipoAnalise = tipoAnalise;
            this.canal1 = canal1;
            this.canal2 = canal2;
            this.canal3 = canal3;
            this.canalReferencia = canalReferencia;
            this.times = times;

            //Correcao dataCount
            InitializeGraph();
            this.Invalidate();
        }

        #endregion

        #region DESENHO ALDARA+ GRAPH	
		/// <summary>
		/// Draws back to front: rounded background, dashed lane dividers, the four signal lanes,
		/// the current test's overlays, mode-specific cursor and region marks, lane labels, and the
		/// red marker. Curves and overlays appear only when provaAnalise names a test with finished
		/// results in the exam. An empty or unfinished test shows only the frame, the labels and
		/// the marker.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            this.SuspendLayout();

            // The background is inset by one pixel on each side with 12-pixel corners. fundoGraph
            // is reused later as the bounds of the selected rotina's band.
            Rectangle fundoGraph = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
            }
            //PONTILHADO

            float[] dashes = { 1, 2 };
            // Dashed lines at one, two and three quarters of the height separate the four lanes.
            // Each lane is Height / 4 pixels tall, computed with integer division.
            Pen linePen = new Pen(Color.FromArgb(100, Color.FromArgb(120, 120, 120)), 1) { DashPattern = dashes };
            e.Graphics.DrawLine(linePen, 0, (Height / 4), Width, (Height / 4));
            e.Graphics.DrawLine(linePen, 0, 2*(Height / 4), Width, 2*(Height / 4));
            e.Graphics.DrawLine(linePen, 0, 3*(Height / 4), Width, 3*(Height / 4));
            linePen.Dispose();


            // pixelSize and offsetValues are shared by every mapping below. A value v lands at the
            // lane's baseline minus (v - minValue) / offsetValues * (Height / 4). Values outside
            // minValue..maxValue therefore spill into the neighbouring lane instead of being
            // clipped to their own.
            float pixelSize = (float)this.Width / (float)dataCount;
            float offsetValues = maxValue - minValue;

            if (!provaAnalise.Equals(""))
            {
                if (Exame.ProvasFinalizadasAldara.ContainsKey(provaAnalise))
                {
                    // Each lane's previous point starts at X 0 and the lane's vertical middle. The
                    // first segment of each curve therefore runs from the left edge, mid-lane, to
                    // the first visible sample.
                    PointF pontoPlotCanal1 = new PointF();
                    PointF pontoCanal1 = new PointF(0, (Height / 8));
                    PointF pontoCanal2 = new PointF(0, (3 * Height / 8));
                    PointF pontoCanal3 = new PointF(0, (5 * Height / 8));
                    PointF pontoCanalReferencia = new PointF(0, (7 * Height / 8));

                    // Walks only the visible samples from camera to camera + dataCount - 1,
                    // bounded by canalReferencia.Count. canal1, canal2 and canal3 are indexed with
                    // the same i, so they must hold at least as many samples as the reference
                    // list. Each segment of each lane creates and disposes its own pen.
                    for (int i = camera; i < (camera + dataCount) && i < canalReferencia.Count; i++)
                    {
                        // Top lane: baseline at Height / 4, drawn in colorSelected, so it lights
                        // up together with its label when a valid point is under the cursor.
                        float valoreCanal1 = (float)canal1[i];
                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                        // Example: with camera 1000 and 0.8 pixels per sample, sample 1250 is
                        // drawn at X 200.
                        pontoPlotCanal1.X = ((i - camera) * pixelSize);
                        pontoPlotCanal1.Y = (this.Height / 4) - alturaCanal1;

                        using (Pen pen = new Pen(colorSelected, 1.5f))
                        {
                            e.Graphics.DrawLine(pen, pontoCanal1, pontoPlotCanal1);
                        }
                        pontoCanal1 = pontoPlotCanal1;


                        // The second lane reuses the same locals, with baseline 2 * Height / 4 and
                        // colorOlhos.
                        valoreCanal1 = (float)canal2[i];
                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                        pontoPlotCanal1.X = ((i - camera) * pixelSize);
                        pontoPlotCanal1.Y = (2 * (this.Height / 4)) - alturaCanal1;

                        using (Pen pen = new Pen(colorOlhos, 1.5f))
                        {
                            e.Graphics.DrawLine(pen, pontoCanal2, pontoPlotCanal1);
                        }
                        pontoCanal2 = pontoPlotCanal1;

                        // Third lane: baseline 3 * Height / 4, also in colorOlhos.
                        valoreCanal1 = (float)canal3[i];
                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                        pontoPlotCanal1.X = ((i - camera) * pixelSize);
                        pontoPlotCanal1.Y = (3 * (this.Height / 4)) - alturaCanal1;

                        using (Pen pen = new Pen(colorOlhos, 1.5f))
                        {
                            e.Graphics.DrawLine(pen, pontoCanal3, pontoPlotCanal1);
                        }
                        pontoCanal3 = pontoPlotCanal1;

                        // Bottom lane for the reference signal. Its baseline is the control's full
                        // height, and it is drawn in colorReferencia.
                        valoreCanal1 = (float)canalReferencia[i];
                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                        pontoPlotCanal1.X = ((i - camera) * pixelSize);
                        pontoPlotCanal1.Y = this.Height - alturaCanal1;

                        using (Pen pen = new Pen(colorReferencia, 1.5f))
                        {
                            e.Graphics.DrawLine(pen, pontoCanalReferencia, pontoPlotCanal1);
                        }
                        pontoCanalReferencia = pontoPlotCanal1;
                    }

                    // pontoAux is reused as the first endpoint or the dot centre of every overlay
                    // below.
                    PointF pontoAux = new PointF();

                    Color colorMelhorBatimento = Color.Orange;

                    // For each rotina: shade its best-beat span, shade its band in faint red if it
                    // is the selected instrucao, draw its start divider and label, then draw every
                    // stored pair on the three upper lanes.
                    if (provaAnalise.Equals("Nistagmo Espontâneo"))
                    {
                        for (int j = 0; j < NistagmoEspontaneo.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            // A posicaoFimMelhorBatimento of 0 means there is no best-beat span,
                            // so nothing is shaded. The shading covers the full height in orange
                            // at alpha 20 out of 255.
                            if (NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento != 0)
                            {
                                float left, right, width;
                                left = (((float)NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento - camera) * pixelSize);
                                right = (((float)NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height)));
                                }
                            }

                            // The band is computed exactly as in the click handlers, so the
                            // highlight covers the same samples a click would select.
                            if (instrucao.Equals(NistagmoEspontaneo.rotinas[j].Text))
                            {
                                int indexMax = canal1.Count - 1;

                                if (j + 1 < NistagmoEspontaneo.rotinas.Count)
                                    indexMax = NistagmoEspontaneo.rotinas[j + 1].indexInit;

                                // The band is converted to whole pixels for RoundedRect: the left
                                // edge is (indexInit - camera) * pixelSize and the width is
                                // (indexMax - indexInit) * pixelSize. Example: indexInit 1200,
                                // indexMax 2500, camera 1000 and 0.5 pixels per sample give X 100
                                // and width 650.
                                fundoGraph = new Rectangle(
                                new Point(
                                (int)((NistagmoEspontaneo.rotinas[j].indexInit - camera) * pixelSize),
                                1),
                                new Size(
                                (int)((indexMax - NistagmoEspontaneo.rotinas[j].indexInit) * pixelSize),
                                this.Height - 2)
                                );

                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(10, 255, 0, 0)))
                                {
                                    e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
                                }
                            }

                            // No divider is drawn before the first rotina. Each label sits five
                            // samples right of its rotina's start and five pixels below the top
                            // edge.
                            if (j != 0)
                                e.Graphics.DrawLine(Pens.White, new PointF(((NistagmoEspontaneo.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((NistagmoEspontaneo.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                            e.Graphics.DrawString(NistagmoEspontaneo.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((NistagmoEspontaneo.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                            // A pair is drawn only when both of its ends are inside the visible
                            // window, so a pair straddling the edge stays hidden until it is
                            // scrolled fully into view. The i < maxListCanal1.Count check keeps a
                            // longer min list from indexing past the max list.
                            for (int i = 0; i < NistagmoEspontaneo.rotinas[j].minListCanal1.Count; i++)
                            {
                                if (i < NistagmoEspontaneo.rotinas[j].maxListCanal1.Count)
                                {
                                    if ((int)NistagmoEspontaneo.rotinas[j].minListCanal1[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].minListCanal1[i] < (camera + dataCount) && (int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal1[(int)NistagmoEspontaneo.rotinas[j].minListCanal1[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoEspontaneo.rotinas[j].minListCanal1[i] - camera) * pixelSize);
                                        pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                        valoreCanal1 = (float)canal1[(int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i] - camera) * pixelSize);
                                        pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                        // A pair whose both ends lie inside the best-beat span is
                                        // drawn orange; any other pair is drawn yellow. Example:
                                        // with a best beat of 1200..1500, the pair 1250/1290 is
                                        // orange and the pair 1480/1520 is yellow.
                                        if ((int)NistagmoEspontaneo.rotinas[j].minListCanal1[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].minListCanal1[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal1[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            // The second-lane pairs come from minListCanal2 and maxListCanal2,
                            // read from canal2 and drawn at that lane's baseline. Manual edits in
                            // this control only touch the canal-1 lists, never these.
                            for (int i = 0; i < NistagmoEspontaneo.rotinas[j].minListCanal2.Count; i++)
                            {
                                if (i < NistagmoEspontaneo.rotinas[j].maxListCanal2.Count)
                                {
                                    if ((int)NistagmoEspontaneo.rotinas[j].minListCanal2[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].minListCanal2[i] < (camera + dataCount) && (int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal2[(int)NistagmoEspontaneo.rotinas[j].minListCanal2[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoEspontaneo.rotinas[j].minListCanal2[i] - camera) * pixelSize);
                                        pontoAux.Y = (2 * (this.Height / 4)) - alturaCanal1;

                                        valoreCanal1 = (float)canal2[(int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i] - camera) * pixelSize);
                                        pontoCinza.Y = (2 * (this.Height / 4)) - alturaCanal1;

                                        if ((int)NistagmoEspontaneo.rotinas[j].minListCanal2[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].minListCanal2[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal2[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            // Third-lane pairs, read from canal3 at baseline 3 * Height / 4,
                            // coloured against the same best-beat span.
                            for (int i = 0; i < NistagmoEspontaneo.rotinas[j].minListCanal3.Count; i++)
                            {
                                if (i < NistagmoEspontaneo.rotinas[j].maxListCanal3.Count)
                                {
                                    if ((int)NistagmoEspontaneo.rotinas[j].minListCanal3[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].minListCanal3[i] < (camera + dataCount) && (int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i] >= camera && (int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal3[(int)NistagmoEspontaneo.rotinas[j].minListCanal3[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoEspontaneo.rotinas[j].minListCanal3[i] - camera) * pixelSize);
                                        pontoAux.Y = (3 * (this.Height / 4)) - alturaCanal1;

                                        valoreCanal1 = (float)canal3[(int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i] - camera) * pixelSize);
                                        pontoCinza.Y = (3 * (this.Height / 4)) - alturaCanal1;

                                        if ((int)NistagmoEspontaneo.rotinas[j].minListCanal3[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].minListCanal3[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i] >= NistagmoEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoEspontaneo.rotinas[j].maxListCanal3[i] <= NistagmoEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (provaAnalise.Equals("Nistagmo Semi-Espontâneo"))
                    {
                        // Nistagmo Semi-Espontâneo draws exactly like Nistagmo Espontâneo, reading
                        // its own rotinas.
                        for (int j = 0; j < NistagmoSemiEspontaneo.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            if (NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento != 0)
                            {
                                float left, right, width;
                                left = (((float)NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento - camera) * pixelSize);
                                right = (((float)NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height)));
                                }
                            }

                            if (instrucao.Equals(NistagmoSemiEspontaneo.rotinas[j].Text))
                            {
                                int indexMax = canal1.Count - 1;

                                if (j + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                                    indexMax = NistagmoSemiEspontaneo.rotinas[j + 1].indexInit;

                                fundoGraph = new Rectangle(
                                new Point(
                                (int)((NistagmoSemiEspontaneo.rotinas[j].indexInit - camera) * pixelSize),
                                1),
                                new Size(
                                (int)((indexMax - NistagmoSemiEspontaneo.rotinas[j].indexInit) * pixelSize),
                                this.Height - 2)
                                );

                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(10, 255, 0, 0)))
                                {
                                    e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
                                }
                            }

                            if (j != 0)
                                e.Graphics.DrawLine(Pens.White, new PointF(((NistagmoSemiEspontaneo.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((NistagmoSemiEspontaneo.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                            e.Graphics.DrawString(NistagmoSemiEspontaneo.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((NistagmoSemiEspontaneo.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                            for (int i = 0; i < NistagmoSemiEspontaneo.rotinas[j].minListCanal1.Count; i++)
                            {
                                if (i < NistagmoSemiEspontaneo.rotinas[j].maxListCanal1.Count)
                                {
                                    if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i] < (camera + dataCount) && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal1[(int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i] - camera) * pixelSize);
                                        pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                        valoreCanal1 = (float)canal1[(int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i] - camera) * pixelSize);
                                        pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                        if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal1[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal1[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            for (int i = 0; i < NistagmoSemiEspontaneo.rotinas[j].minListCanal2.Count; i++)
                            {
                                if (i < NistagmoSemiEspontaneo.rotinas[j].maxListCanal2.Count)
                                {
                                    if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i] < (camera + dataCount) && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal2[(int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i] - camera) * pixelSize);
                                        pontoAux.Y = (2 * (this.Height / 4)) - alturaCanal1;

                                        valoreCanal1 = (float)canal2[(int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i] - camera) * pixelSize);
                                        pontoCinza.Y = (2 * (this.Height / 4)) - alturaCanal1;

                                        if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal2[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal2[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            for (int i = 0; i < NistagmoSemiEspontaneo.rotinas[j].minListCanal3.Count; i++)
                            {
                                if (i < NistagmoSemiEspontaneo.rotinas[j].maxListCanal3.Count)
                                {
                                    if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i] < (camera + dataCount) && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i] >= camera && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal3[(int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i] - camera) * pixelSize);
                                        pontoAux.Y = (3 * (this.Height / 4)) - alturaCanal1;

                                        valoreCanal1 = (float)canal3[(int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i] - camera) * pixelSize);
                                        pontoCinza.Y = (3 * (this.Height / 4)) - alturaCanal1;

                                        if ((int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].minListCanal3[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i] >= NistagmoSemiEspontaneo.rotinas[j].posicaoInicioMelhorBatimento && (int)NistagmoSemiEspontaneo.rotinas[j].maxListCanal3[i] <= NistagmoSemiEspontaneo.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (provaAnalise.Equals("Movimentos Sacádicos"))
                    {
                        // Movimentos Sacádicos has no rotinas. A dot marks each min
                        // (colorReferencia) and each max (orange) on the top lane, 8 pixels wide
                        // and centred on the sample.
                        for (int i = 0; i < MovimentosSacadicos.minList.Count; i++)
                        {
                            if (MovimentosSacadicos.minList[i] >= camera && MovimentosSacadicos.minList[i] < (camera + dataCount))
                            {
                                using (SolidBrush sb = new SolidBrush(colorReferencia))
                                {
                                    // The dot centre uses the lane formula. Subtracting 4 from X
                                    // and Y turns that centre into the top-left corner of the 8 by
                                    // 8 ellipse.
                                    e.Graphics.FillEllipse(sb, new RectangleF(new PointF((((int)MovimentosSacadicos.minList[i] - camera) * pixelSize) - 4, (this.Height / 4) - ((float)(canal1[(int)MovimentosSacadicos.minList[i]] - minValue) / (offsetValues)) * this.Height / 4f - 4), new SizeF(8, 8)));
                                }
                            }
                        }

                        for (int i = 0; i < MovimentosSacadicos.maxList.Count; i++)
                        {
                            if (MovimentosSacadicos.maxList[i] >= camera && MovimentosSacadicos.maxList[i] < (camera + dataCount))
                                e.Graphics.FillEllipse(Brushes.Orange, new RectangleF(new PointF((((int)MovimentosSacadicos.maxList[i] - camera) * pixelSize) - 4, (this.Height / 4) - ((float)(canal1[(int)MovimentosSacadicos.maxList[i]] - minValue) / (offsetValues)) * this.Height / 4f - 4), new SizeF(8, 8)));
                        }

                        // Connecting lines are drawn for every aligned min/max pair, all in orange
                        // and without a window check. Segments outside the control are clipped by
                        // the graphics surface.
                        colorMelhorBatimento = Color.Orange;
                        for (int i = 0; i < MovimentosSacadicos.minList.Count; i++)
                        {
                            if (i < MovimentosSacadicos.maxList.Count)
                            {
                                PointF pontoCinza = new PointF();

                                float valoreCanal1 = (float)canal1[(int)MovimentosSacadicos.minList[i]];
                                float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                pontoAux.X = (((int)MovimentosSacadicos.minList[i] - camera) * pixelSize);
                                pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                valoreCanal1 = (float)canal1[(int)MovimentosSacadicos.maxList[i]];
                                pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                alturaCanal1 = pctCanal1 * (this.Height / 4);

                                pontoCinza.X = (((int)MovimentosSacadicos.maxList[i] - camera) * pixelSize);
                                pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                {
                                    e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                }
                            }
                        }

                        // Reference-lane min and max dots use canalReferencia and the bottom
                        // baseline. Clicks in this control never edit these lists.
                        for (int i = 0; i < MovimentosSacadicos.minListRef.Count; i++)
                        {
                            if (MovimentosSacadicos.minListRef[i] >= camera && MovimentosSacadicos.minListRef[i] < (camera + dataCount))
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF((((int)MovimentosSacadicos.minListRef[i] - camera) * pixelSize) - 4, this.Height - ((float)canalReferencia[(int)MovimentosSacadicos.minListRef[i]] - minValue) / (offsetValues) * this.Height / 4f - 4), new SizeF(8, 8)));
                        }

                        for (int i = 0; i < MovimentosSacadicos.maxListRef.Count; i++)
                        {
                            if (MovimentosSacadicos.maxListRef[i] >= camera && MovimentosSacadicos.maxListRef[i] < (camera + dataCount))
                                e.Graphics.FillEllipse(Brushes.Orange, new RectangleF(new PointF((((int)MovimentosSacadicos.maxListRef[i] - camera) * pixelSize) - 4, this.Height - ((float)canalReferencia[(int)MovimentosSacadicos.maxListRef[i]] - minValue) / (offsetValues) * this.Height / 4f - 4), new SizeF(8, 8)));
                        }

                    }
                    else if (provaAnalise.Equals("Rastreio Pendular"))
                    {
                        // Rastreio Pendular shows dots only, with no connecting lines and no
                        // best-beat shading. On the top lane, min dots are colorReferencia and max
                        // dots orange; on the reference lane, min dots are white and max dots
                        // orange.
                        for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                        {
                            if (i != 0)
                                e.Graphics.DrawLine(Pens.White, new PointF(((RastreioPendular.rotinas[i].indexInit - camera) * pixelSize), 0), new PointF(((RastreioPendular.rotinas[i].indexInit - camera) * pixelSize), this.Height));

                            e.Graphics.DrawString(RastreioPendular.rotinas[i].Text, new Font("Arial", 8), Brushes.White, new PointF(((RastreioPendular.rotinas[i].indexInit + 5 - camera) * pixelSize), 5));

                            for (int j = 0; j < RastreioPendular.rotinas[i].minList.Count; j++)
                            {
                                if (RastreioPendular.rotinas[i].minList[j] >= camera && RastreioPendular.rotinas[i].minList[j] < (camera + dataCount))
                                {
                                    float valoreCanal1 = (float)canal1[(int)RastreioPendular.rotinas[i].minList[j]];
                                    float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                    float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                    pontoAux.X = (((int)RastreioPendular.rotinas[i].minList[j] - camera) * pixelSize);
                                    pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                    using (SolidBrush sb = new SolidBrush(colorReferencia))
                                    {
                                        e.Graphics.FillEllipse(sb, new RectangleF(new PointF(pontoAux.X - 4, pontoAux.Y - 4), new SizeF(8, 8)));
                                    }
                                }
                            }

                            for (int j = 0; j < RastreioPendular.rotinas[i].maxList.Count; j++)
                            {
                                if (RastreioPendular.rotinas[i].maxList[j] >= camera && RastreioPendular.rotinas[i].maxList[j] < (camera + dataCount))
                                {
                                    float valoreCanal1 = (float)canal1[(int)RastreioPendular.rotinas[i].maxList[j]];
                                    float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                    float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                    pontoAux.X = (((int)RastreioPendular.rotinas[i].maxList[j] - camera) * pixelSize);
                                    pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                    e.Graphics.FillEllipse(Brushes.Orange, new RectangleF(new PointF(pontoAux.X - 4, pontoAux.Y - 4), new SizeF(8, 8)));
                                }
                            }

                            for (int j = 0; j < RastreioPendular.rotinas[i].minListRef.Count; j++)
                            {
                                if (RastreioPendular.rotinas[i].minListRef[j] >= camera && RastreioPendular.rotinas[i].minListRef[j] < (camera + dataCount))
                                {
                                    float valoreCanal1 = (float)canalReferencia[(int)RastreioPendular.rotinas[i].minListRef[j]];
                                    float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                    float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                    pontoAux.X = (((int)RastreioPendular.rotinas[i].minListRef[j] - camera) * pixelSize);
                                    pontoAux.Y = this.Height - alturaCanal1;

                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(pontoAux.X - 4, pontoAux.Y - 4), new SizeF(8, 8)));
                                }
                            }

                            for (int j = 0; j < RastreioPendular.rotinas[i].maxListRef.Count; j++)
                            {
                                if (RastreioPendular.rotinas[i].maxListRef[j] >= camera && RastreioPendular.rotinas[i].maxListRef[j] < (camera + dataCount))
                                {
                                    float valoreCanal1 = (float)canalReferencia[(int)RastreioPendular.rotinas[i].maxListRef[j]];
                                    float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                    float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                    pontoAux.X = (((int)RastreioPendular.rotinas[i].maxListRef[j] - camera) * pixelSize);
                                    pontoAux.Y = this.Height - alturaCanal1;

                                    e.Graphics.FillEllipse(Brushes.Orange, new RectangleF(new PointF(pontoAux.X - 4, pontoAux.Y - 4), new SizeF(8, 8)));
                                }
                            }
                        }
                    }
                    else if (provaAnalise.Equals("Rastreio Optocinético"))
                    {
                        // Rastreio Optocinético shades two best-beat spans per rotina: one over
                        // the top lane only and one over the bottom lane only, each Height / 4
                        // tall. It then draws canal-1 pairs and reference-lane pairs, each
                        // coloured against its own span.
                        colorMelhorBatimento = Color.Orange;

                        for (int j = 0; j < RastreioOptocinetico.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            if (RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimento != 0)
                            {
                                float left, right, width;
                                left = (((float)RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimento - camera) * pixelSize);
                                right = (((float)RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimento - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height / 4)));
                                }
                            }

                            if (RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimentoRef != 0)
                            {
                                float left, right, width;
                                left = (((float)RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimentoRef - camera) * pixelSize);
                                right = (((float)RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimentoRef - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    // The reference span starts at 3 * Height / 4, the top of the
                                    // bottom lane.
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 3 * (this.Height / 4)), new SizeF(width, this.Height / 4)));
                                }
                            }

                            if (instrucao.Equals(RastreioOptocinetico.rotinas[j].Text))
                            {
                                int indexMax = canal1.Count - 1;

                                if (j + 1 < RastreioOptocinetico.rotinas.Count)
                                    indexMax = RastreioOptocinetico.rotinas[j + 1].indexInit;

                                fundoGraph = new Rectangle(
                                new Point(
                                (int)((RastreioOptocinetico.rotinas[j].indexInit - camera) * pixelSize),
                                1),
                                new Size(
                                (int)((indexMax - RastreioOptocinetico.rotinas[j].indexInit) * pixelSize),
                                this.Height - 2)
                                );

                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(10, 255, 0, 0)))
                                {
                                    e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
                                }
                            }

                            if (j != 0)
                                e.Graphics.DrawLine(Pens.White, new PointF(((RastreioOptocinetico.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((RastreioOptocinetico.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                            e.Graphics.DrawString(RastreioOptocinetico.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((RastreioOptocinetico.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                            for (int i = 0; i < RastreioOptocinetico.rotinas[j].minListCanal1.Count; i++)
                            {
                                if (i < RastreioOptocinetico.rotinas[j].maxListCanal1.Count)
                                {
                                    if ((int)RastreioOptocinetico.rotinas[j].minListCanal1[i] >= camera && (int)RastreioOptocinetico.rotinas[j].minListCanal1[i] < (camera + dataCount) && (int)RastreioOptocinetico.rotinas[j].maxListCanal1[i] >= camera && (int)RastreioOptocinetico.rotinas[j].maxListCanal1[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal1[(int)RastreioOptocinetico.rotinas[j].minListCanal1[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)RastreioOptocinetico.rotinas[j].minListCanal1[i] - camera) * pixelSize);
                                        pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                        valoreCanal1 = (float)canal1[(int)RastreioOptocinetico.rotinas[j].maxListCanal1[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)RastreioOptocinetico.rotinas[j].maxListCanal1[i] - camera) * pixelSize);
                                        pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                        if ((int)RastreioOptocinetico.rotinas[j].minListCanal1[i] >= RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimento && (int)RastreioOptocinetico.rotinas[j].minListCanal1[i] <= RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimento && (int)RastreioOptocinetico.rotinas[j].maxListCanal1[i] >= RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimento && (int)RastreioOptocinetico.rotinas[j].maxListCanal1[i] <= RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimento)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            // Reference pairs are tested against the Ref best-beat span, not the
                            // canal-1 span.
                            for (int i = 0; i < RastreioOptocinetico.rotinas[j].minListReferencia.Count; i++)
                            {
                                if (i < RastreioOptocinetico.rotinas[j].maxListReferencia.Count)
                                {
                                    if ((int)RastreioOptocinetico.rotinas[j].minListReferencia[i] >= camera && (int)RastreioOptocinetico.rotinas[j].minListReferencia[i] < (camera + dataCount) && (int)RastreioOptocinetico.rotinas[j].maxListReferencia[i] >= camera && (int)RastreioOptocinetico.rotinas[j].maxListReferencia[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canalReferencia[(int)RastreioOptocinetico.rotinas[j].minListReferencia[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)RastreioOptocinetico.rotinas[j].minListReferencia[i] - camera) * pixelSize);
                                        pontoAux.Y = this.Height - alturaCanal1;

                                        valoreCanal1 = (float)canalReferencia[(int)RastreioOptocinetico.rotinas[j].maxListReferencia[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)RastreioOptocinetico.rotinas[j].maxListReferencia[i] - camera) * pixelSize);
                                        pontoCinza.Y = this.Height - alturaCanal1;

                                        if ((int)RastreioOptocinetico.rotinas[j].minListReferencia[i] >= RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimentoRef && (int)RastreioOptocinetico.rotinas[j].minListReferencia[i] <= RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimentoRef && (int)RastreioOptocinetico.rotinas[j].maxListReferencia[i] >= RastreioOptocinetico.rotinas[j].posicaoInicioMelhorBatimentoRef && (int)RastreioOptocinetico.rotinas[j].maxListReferencia[i] <= RastreioOptocinetico.rotinas[j].posicaoFimMelhorBatimentoRef)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if (provaAnalise.Equals("Prpd"))
                    {
                        // Prpd has two best-beat spans, Esq and Dir, both shaded over the top
                        // lane. Pairs from minListEsq/maxListEsq and minListDir/maxListDir are all
                        // drawn on canal1 and coloured against their own side's span. There is no
                        // selected-band highlight for Prpd.
                        colorMelhorBatimento = Color.Orange;

                        for (int j = 0; j < Prpd.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            if (Prpd.rotinas[j].posicaoFimMelhorBatimentoEsq != 0)
                            {
                                float left, right, width;
                                left = (((float)Prpd.rotinas[j].posicaoInicioMelhorBatimentoEsq - camera) * pixelSize);
                                right = (((float)Prpd.rotinas[j].posicaoFimMelhorBatimentoEsq - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height / 4)));
                                }
                            }

                            if (Prpd.rotinas[j].posicaoFimMelhorBatimentoDir != 0)
                            {
                                float left, right, width;
                                left = (((float)Prpd.rotinas[j].posicaoInicioMelhorBatimentoDir - camera) * pixelSize);
                                right = (((float)Prpd.rotinas[j].posicaoFimMelhorBatimentoDir - camera) * pixelSize);
                                width = right - left;

                                using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                {
                                    e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height / 4)));
                                }
                            }

                            if (j != 0)
                                e.Graphics.DrawLine(Pens.White, new PointF(((Prpd.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((Prpd.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                            e.Graphics.DrawString(Prpd.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((Prpd.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                            for (int i = 0; i < Prpd.rotinas[j].minListEsq.Count; i++)
                            {
                                if (i < Prpd.rotinas[j].maxListEsq.Count)
                                {
                                    if ((int)Prpd.rotinas[j].minListEsq[i] >= camera && (int)Prpd.rotinas[j].minListEsq[i] < (camera + dataCount) && (int)Prpd.rotinas[j].maxListEsq[i] >= camera && (int)Prpd.rotinas[j].maxListEsq[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal1[(int)Prpd.rotinas[j].minListEsq[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)Prpd.rotinas[j].minListEsq[i] - camera) * pixelSize);
                                        pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                        valoreCanal1 = (float)canal1[(int)Prpd.rotinas[j].maxListEsq[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)Prpd.rotinas[j].maxListEsq[i] - camera) * pixelSize);
                                        pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                        if ((int)Prpd.rotinas[j].minListEsq[i] >= Prpd.rotinas[j].posicaoInicioMelhorBatimentoEsq && (int)Prpd.rotinas[j].minListEsq[i] <= Prpd.rotinas[j].posicaoFimMelhorBatimentoEsq && (int)Prpd.rotinas[j].maxListEsq[i] >= Prpd.rotinas[j].posicaoInicioMelhorBatimentoEsq && (int)Prpd.rotinas[j].maxListEsq[i] <= Prpd.rotinas[j].posicaoFimMelhorBatimentoEsq)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }

                            for (int i = 0; i < Prpd.rotinas[j].minListDir.Count; i++)
                            {
                                if (i < Prpd.rotinas[j].maxListDir.Count)
                                {
                                    if ((int)Prpd.rotinas[j].minListDir[i] >= camera && (int)Prpd.rotinas[j].minListDir[i] < (camera + dataCount) && (int)Prpd.rotinas[j].maxListDir[i] >= camera && (int)Prpd.rotinas[j].maxListDir[i] < (camera + dataCount))
                                    {
                                        PointF pontoCinza = new PointF();

                                        float valoreCanal1 = (float)canal1[(int)Prpd.rotinas[j].minListDir[i]];
                                        float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoAux.X = (((int)Prpd.rotinas[j].minListDir[i] - camera) * pixelSize);
                                        pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                        valoreCanal1 = (float)canal1[(int)Prpd.rotinas[j].maxListDir[i]];
                                        pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                        alturaCanal1 = pctCanal1 * (this.Height / 4);

                                        pontoCinza.X = (((int)Prpd.rotinas[j].maxListDir[i] - camera) * pixelSize);
                                        pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                        if ((int)Prpd.rotinas[j].minListDir[i] >= Prpd.rotinas[j].posicaoInicioMelhorBatimentoDir && (int)Prpd.rotinas[j].minListDir[i] <= Prpd.rotinas[j].posicaoFimMelhorBatimentoDir && (int)Prpd.rotinas[j].maxListDir[i] >= Prpd.rotinas[j].posicaoInicioMelhorBatimentoDir && (int)Prpd.rotinas[j].maxListDir[i] <= Prpd.rotinas[j].posicaoFimMelhorBatimentoDir)
                                            colorMelhorBatimento = Color.Orange;
                                        else
                                            colorMelhorBatimento = Color.Yellow;

                                        using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                        {
                                            e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (provaAnalise.Equals("Calórica"))
                    {
                        // Calórica draws only the rotinas that are not in the skipped list, so
                        // skipped rotinas get no divider, label, shading or pairs. Best-beat
                        // shading covers only the top lane, and the selected band uses the
                        // stretched end for indexes 0, 3, 6 and 9.
                        for (int j = 0; j < Calorica.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            if (!Calorica.rotinas[j].Text.Equals("Estimulação Orelha Direita Quente") && !Calorica.rotinas[j].Text.Equals("Estimulação Orelha Esquerda Quente") && !Calorica.rotinas[j].Text.Equals("Estimulação Orelha Direita Fria") && !Calorica.rotinas[j].Text.Equals("Estimulação Orelha Esquerda Fria"))
                            {
                                if (Calorica.rotinas[j].posicaoFimMelhorBatimento != 0)
                                {
                                    float left, right, width;
                                    left = (((float)Calorica.rotinas[j].posicaoInicioMelhorBatimento - camera) * pixelSize);
                                    right = (((float)Calorica.rotinas[j].posicaoFimMelhorBatimento - camera) * pixelSize);
                                    width = right - left;

                                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                    {
                                        e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height / 4)));
                                    }
                                }

                                if (instrucao.Equals(Calorica.rotinas[j].Text))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (j + 1 < Calorica.rotinas.Count)
                                    {
                                        if (j == 0 || j == 3 || j == 6 || j == 9)
                                        {
                                            if (j + 2 < Calorica.rotinas.Count)
                                                indexMax = Calorica.rotinas[j + 2].indexInit;
                                        }
                                        else
                                            indexMax = Calorica.rotinas[j + 1].indexInit;
                                    }


                                    fundoGraph = new Rectangle(
                                    new Point(
                                    (int)((Calorica.rotinas[j].indexInit - camera) * pixelSize),
                                    1),
                                    new Size(
                                    (int)((indexMax - Calorica.rotinas[j].indexInit) * pixelSize),
                                    this.Height - 2)
                                    );

                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(10, 255, 0, 0)))
                                    {
                                        e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
                                    }
                                }

                                if (j != 0)
                                    e.Graphics.DrawLine(Pens.White, new PointF(((Calorica.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((Calorica.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                                e.Graphics.DrawString(Calorica.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((Calorica.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                                for (int i = 0; i < Calorica.rotinas[j].minListCanal1.Count; i++)
                                {
                                    if (i < Calorica.rotinas[j].maxListCanal1.Count)
                                    {
                                        if ((int)Calorica.rotinas[j].minListCanal1[i] >= camera && (int)Calorica.rotinas[j].minListCanal1[i] < (camera + dataCount) && (int)Calorica.rotinas[j].maxListCanal1[i] >= camera && (int)Calorica.rotinas[j].maxListCanal1[i] < (camera + dataCount))
                                        {
                                            PointF pontoCinza = new PointF();

                                            float valoreCanal1 = (float)canal1[(int)Calorica.rotinas[j].minListCanal1[i]];
                                            float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                            float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                            pontoAux.X = (((int)Calorica.rotinas[j].minListCanal1[i] - camera) * pixelSize);
                                            pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                            valoreCanal1 = (float)canal1[(int)Calorica.rotinas[j].maxListCanal1[i]];
                                            pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                            alturaCanal1 = pctCanal1 * (this.Height / 4);

                                            pontoCinza.X = (((int)Calorica.rotinas[j].maxListCanal1[i] - camera) * pixelSize);
                                            pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                            if ((int)Calorica.rotinas[j].minListCanal1[i] >= Calorica.rotinas[j].posicaoInicioMelhorBatimento && (int)Calorica.rotinas[j].minListCanal1[i] <= Calorica.rotinas[j].posicaoFimMelhorBatimento && (int)Calorica.rotinas[j].maxListCanal1[i] >= Calorica.rotinas[j].posicaoInicioMelhorBatimento && (int)Calorica.rotinas[j].maxListCanal1[i] <= Calorica.rotinas[j].posicaoFimMelhorBatimento)
                                                colorMelhorBatimento = Color.Orange;
                                            else
                                                colorMelhorBatimento = Color.Yellow;

                                            using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                            {
                                                e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (provaAnalise.Equals("Calórica Gelada"))
                    {
                        // Calórica Gelada draws the same way, with its two skipped names and the
                        // stretched selected band at index 2.
                        for (int j = 0; j < CaloricaGelada.rotinas.Count; j++)
                        {
                            colorMelhorBatimento = Color.Orange;
                            if (!CaloricaGelada.rotinas[j].Text.Equals("Estimulação Orelha Direita Gelada") && !CaloricaGelada.rotinas[j].Text.Equals("Estimulação Orelha Esquerda Gelada"))
                            {
                                if (CaloricaGelada.rotinas[j].posicaoFimMelhorBatimento != 0)
                                {
                                    float left, right, width;
                                    left = (((float)CaloricaGelada.rotinas[j].posicaoInicioMelhorBatimento - camera) * pixelSize);
                                    right = (((float)CaloricaGelada.rotinas[j].posicaoFimMelhorBatimento - camera) * pixelSize);
                                    width = right - left;

                                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(20, colorMelhorBatimento)))
                                    {
                                        e.Graphics.FillRectangle(sb, new RectangleF(new PointF(left, 0), new SizeF(width, this.Height / 4)));
                                    }
                                }

                                if (instrucao.Equals(CaloricaGelada.rotinas[j].Text))
                                {
                                    int indexMax = canal1.Count - 1;

                                    if (j + 1 < CaloricaGelada.rotinas.Count)
                                    {
                                        if (j == 2)
                                        {
                                            if (j + 2 < CaloricaGelada.rotinas.Count)
                                                indexMax = CaloricaGelada.rotinas[j + 2].indexInit;
                                        }
                                        else
                                            indexMax = CaloricaGelada.rotinas[j + 1].indexInit;
                                    }


                                    fundoGraph = new Rectangle(
                                    new Point(
                                    (int)((CaloricaGelada.rotinas[j].indexInit - camera) * pixelSize),
                                    1),
                                    new Size(
                                    (int)((indexMax - CaloricaGelada.rotinas[j].indexInit) * pixelSize),
                                    this.Height - 2)
                                    );

                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(10, 255, 0, 0)))
                                    {
                                        e.Graphics.FillPath(brush, RoundedRect(fundoGraph, 12));
                                    }
                                }

                                if (j != 0)
                                    e.Graphics.DrawLine(Pens.White, new PointF(((CaloricaGelada.rotinas[j].indexInit - camera) * pixelSize), 0), new PointF(((CaloricaGelada.rotinas[j].indexInit - camera) * pixelSize), this.Height));

                                e.Graphics.DrawString(CaloricaGelada.rotinas[j].Text, new Font("Arial", 8), Brushes.White, new PointF(((CaloricaGelada.rotinas[j].indexInit + 5 - camera) * pixelSize), 5));

                                for (int i = 0; i < CaloricaGelada.rotinas[j].minListCanal1.Count; i++)
                                {
                                    if (i < CaloricaGelada.rotinas[j].maxListCanal1.Count)
                                    {
                                        if ((int)CaloricaGelada.rotinas[j].minListCanal1[i] >= camera && (int)CaloricaGelada.rotinas[j].minListCanal1[i] < (camera + dataCount) && (int)CaloricaGelada.rotinas[j].maxListCanal1[i] >= camera && (int)CaloricaGelada.rotinas[j].maxListCanal1[i] < (camera + dataCount))
                                        {
                                            PointF pontoCinza = new PointF();

                                            float valoreCanal1 = (float)canal1[(int)CaloricaGelada.rotinas[j].minListCanal1[i]];
                                            float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                            float alturaCanal1 = pctCanal1 * (this.Height / 4);

                                            pontoAux.X = (((int)CaloricaGelada.rotinas[j].minListCanal1[i] - camera) * pixelSize);
                                            pontoAux.Y = (this.Height / 4) - alturaCanal1;

                                            valoreCanal1 = (float)canal1[(int)CaloricaGelada.rotinas[j].maxListCanal1[i]];
                                            pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                                            alturaCanal1 = pctCanal1 * (this.Height / 4);

                                            pontoCinza.X = (((int)CaloricaGelada.rotinas[j].maxListCanal1[i] - camera) * pixelSize);
                                            pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                                            if ((int)CaloricaGelada.rotinas[j].minListCanal1[i] >= CaloricaGelada.rotinas[j].posicaoInicioMelhorBatimento && (int)CaloricaGelada.rotinas[j].minListCanal1[i] <= CaloricaGelada.rotinas[j].posicaoFimMelhorBatimento && (int)CaloricaGelada.rotinas[j].maxListCanal1[i] >= CaloricaGelada.rotinas[j].posicaoInicioMelhorBatimento && (int)CaloricaGelada.rotinas[j].maxListCanal1[i] <= CaloricaGelada.rotinas[j].posicaoFimMelhorBatimento)
                                                colorMelhorBatimento = Color.Orange;
                                            else
                                                colorMelhorBatimento = Color.Yellow;

                                            using (Pen pen = new Pen(colorMelhorBatimento, 2))
                                            {
                                                e.Graphics.DrawLine(pen, pontoAux, pontoCinza);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Cursor feedback in mode "M" depends on status. NO_MATTER shows a small dot
                    // at the snapped point. ADD_ON with a start shows the start dot, a rubber-band
                    // line to the cursor and a live readout. Any other status, such as RMV_ON,
                    // shows a red cross marking the pair a release would delete. With the sentinel
                    // point, these marks land off screen at (-10, -10).
                    if (tipoAnalise.Equals("M"))
                    {
                        if (status == NO_MATTER)
                        {
                            e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(pontoNoGraficoCanal1.X - 2.5f, pontoNoGraficoCanal1.Y - 2.5f), new SizeF(5, 5)));
                        }
                        else if (status == ADD_ON && indexInicio != -1)
                        {
                            PointF pontoCinza = new PointF();

                            // The start dot is placed on the recorded sample indexInicio rather
                            // than where the click happened, so it sits on the curve.
                            float valoreCanal1 = (float)canal1[indexInicio];
                            float pctCanal1 = (valoreCanal1 - minValue) / offsetValues;
                            float alturaCanal1 = pctCanal1 * (this.Height / 4);

                            pontoCinza.X = (((int)indexInicio - camera) * pixelSize);
                            pontoCinza.Y = (this.Height / 4) - alturaCanal1;

                            e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(pontoCinza.X - 2.5f, pontoCinza.Y - 2.5f), new SizeF(5, 5)));

                            if (indexFim == -1)
                            {
                                e.Graphics.DrawLine(Pens.White, pontoCinza, pontoNoGraficoCanal1);
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(pontoNoGraficoCanal1.X - 2.5f, pontoNoGraficoCanal1.Y - 2.5f), new SizeF(5, 5)));

                                // The readout divides the value change by the time change between
                                // start and cursor, rounded to whole units and suffixed with
                                // "°/s". Example: values 10.0 and -5.0 at times 2.0 and 2.5 give
                                // 15 / 0.5 = 30°/s. Equal times skip the readout, which avoids
                                // dividing by zero. Rastreio Pendular instead shows the value
                                // change alone, suffixed with "°".
                                if (indexMouse > -1 && indexMouse < canal1.Count)
                                {
                                    if (!provaAnalise.Equals("Rastreio Pendular") && Math.Abs(times[indexInicio] - times[indexMouse]) > 0)
                                        e.Graphics.DrawString(Math.Round((Math.Abs((double)canal1[indexInicio] - (double)canal1[indexMouse]) / Math.Abs((double)times[indexInicio] - (double)times[indexMouse])), 0).ToString() + "°/s", new Font("Arial", 10), Brushes.White, new PointF(pontoNoGraficoCanal1.X + 10, pontoNoGraficoCanal1.Y - 5));
                                    else
                                    {
                                        if (provaAnalise.Equals("Rastreio Pendular"))
                                            e.Graphics.DrawString(Math.Round((Math.Abs((double)canal1[indexInicio] - (double)canal1[indexMouse])), 0).ToString() + "°", new Font("Arial", 10), Brushes.White, new PointF(pontoNoGraficoCanal1.X + 10, pontoNoGraficoCanal1.Y - 5));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A red cross, 10 pixels across, centred on the snapped point.
                            using (Pen pen = new Pen(Color.Red, 2))
                            {
                                e.Graphics.DrawLine(pen, pontoNoGraficoCanal1.X - 5, pontoNoGraficoCanal1.Y - 5, pontoNoGraficoCanal1.X + 5, pontoNoGraficoCanal1.Y + 5);
                                e.Graphics.DrawLine(pen, pontoNoGraficoCanal1.X - 5, pontoNoGraficoCanal1.Y + 5, pontoNoGraficoCanal1.X + 5, pontoNoGraficoCanal1.Y - 5);
                            }
                        }

                        // Full-width and full-height crosshair through the snapped point, in
                        // colorReferencia.
                        using (Pen pen = new Pen(colorReferencia, 1))
                        {
                            e.Graphics.DrawLine(pen, new PointF(pontoNoGraficoCanal1.X, 0), new PointF(pontoNoGraficoCanal1.X, this.Height));
                            e.Graphics.DrawLine(pen, new PointF(0, pontoNoGraficoCanal1.Y), new PointF(this.Width, pontoNoGraficoCanal1.Y));
                        }

                    }
                    else if (tipoAnalise.Equals("A"))
                    {
                        // In mode "A" with shift held, a pending region is drawn as two red lines
                        // with a red fill at alpha 20. Movimentos Sacádicos, Rastreio Pendular and
                        // Prpd are excluded, and MouseUp has no region branch for them either.
                        if (shiftPress && indexInicio != -1 && indexFim != -1 && !provaAnalise.Equals("Movimentos Sacádicos") && !provaAnalise.Equals("Rastreio Pendular") && !provaAnalise.Equals("Prpd"))
                        {
                            // The region is drawn when the two ends are not both outside the
                            // window and not both zero, or when the ends enclose the whole window
                            // in either order. Example: with camera 1000 and dataCount 1000, ends
                            // 900 and 1500 are drawn, ends 500 and 800 are not, and ends 800 and
                            // 2500 are drawn because they enclose the view.
                            if (!(
                                ((indexInicio < camera || indexInicio > camera + dataCount) && (indexFim < camera || indexFim > camera + dataCount)) 
                                || indexInicio == 0 && indexFim == 0) 
                                || !(indexInicio > camera || indexFim < camera + dataCount)
                                || (indexFim <= camera && indexInicio >= camera + dataCount)
                                )
                            {
                                using (Pen pen = new Pen(Color.Red))
                                {
                                    e.Graphics.DrawLine(pen, new PointF(((indexInicio - camera) * pixelSize) + 1, 0), new PointF(((indexInicio - camera) * pixelSize) + 1, this.Height));
                                    e.Graphics.DrawLine(pen, new PointF(((indexFim - camera) * pixelSize) + 1, 0), new PointF(((indexFim - camera) * pixelSize) + 1, this.Height));
                                }

                                // The fill starts at the line of the smaller end, and its width
                                // comes from Math.Abs over the two line positions, so a drag in
                                // either direction shades the span between the lines.
                                RectangleF regime = new RectangleF(
                                   new PointF(indexInicio < indexFim ? ((indexInicio - camera) * pixelSize) + 1 : ((indexFim - camera) * pixelSize) + 1, 0),
                                   new SizeF(Math.Abs((((indexFim - camera) * pixelSize) + 1) - ((indexInicio - camera) * pixelSize) + 1), this.Height)
                                );

                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, Color.Red)))
                                {
                                    e.Graphics.FillRectangle(brush, regime);
                                }
                            }

                        }

                        // With shift held, a single vertical line follows the snapped point. Its X
                        // is the cursor's own X, because AtualizaPontoNoGrafico does not move the
                        // point horizontally.
                        if (shiftPress)
                        {
                            using (Pen pen = new Pen(colorReferencia, 1))
                            {
                                e.Graphics.DrawLine(pen, new PointF(pontoNoGraficoCanal1.X, 0), new PointF(pontoNoGraficoCanal1.X, this.Height));
                            }
                        }
                    }
                }
            }
            

            // Lane labels are drawn after the curves so they stay on top, each 17 pixels above its
            // lane's baseline. The top label uses colorSelected and the bottom one
            // colorReferencia, matching their lanes.
            using (SolidBrush sb = new SolidBrush(colorSelected))
            {
                e.Graphics.DrawString("CH (1-2)", new Font("Arial", 8), sb, new PointF(13, (Height / 4) - 17));
            }
            e.Graphics.DrawString("OE (6-2)", new Font("Arial", 8), Brushes.White, new PointF(13, (2 * Height / 4) - 17));
            e.Graphics.DrawString("OD (6-1)", new Font("Arial", 8), Brushes.White, new PointF(13, (3 * Height / 4) - 17));
            using (SolidBrush sb = new SolidBrush(colorReferencia))
            {
                e.Graphics.DrawString("REF", new Font("Arial", 8), sb, new PointF(13, (Height) - 17));
            }

            // The red progress marker sits at indexMarcador minus camera, taken as a fraction of
            // dataCount and scaled by Width. The check skips it when InitializeGraph produced a
            // dataCount of 0, which would otherwise mean dividing by zero.
            if (dataCount != 0)
            {
                using (Pen pen = new Pen(Color.Red, 3))
                {
                    e.Graphics.DrawLine(pen, new PointF(((float)indexMarcador - (float)camera) / (float)dataCount * (float)Width, 0), new PointF(((float)indexMarcador - (float)camera) / (float)dataCount * (float)Width, Height));
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Builds a closed path with quarter-circle corners of the given radius, added clockwise
        /// from the top left. A radius of 0 returns a plain rectangle. Example: bounds at X 0 and
        /// 200 wide with radius 12 give 24 by 24 corner boxes at X 0 and X 176; the straight edges
        /// are the joins that GraphicsPath adds between consecutive arcs. The caller receives the
        /// GraphicsPath.
        /// </summary>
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
        #endregion
    }
}
