/*
 * Replays and analyses finished exam tests stored in Model.Exame.ProvasFinalizadasAldara, keyed by
 * the test name held in prova. GeraPosicoes copies the selected test's channels and times into
 * local lists, and AtualizaControles then steps a millisecond clock (tempoPercorrido).
 * GetIndexAtual maps that clock to a sample index, which drives the eye view, the graph marker and
 * the track bar. The Play, Restart, speed and track-bar controls all share tempoPercorrido,
 * ultimoIndex and isPlaying, so GeraPosicoes must run for a test before playback or seeking uses
 * those lists. The analysis-type button switches a test between automatic ("A") and manual ("M")
 * calculation and refreshes the results panel; Finalizar raises ExameFinalizado and closes the
 * form.
 */
using TelreVex.Controller;
using TelreVex.Model;
using static TelreVex.Model.RastreioPendular;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TelreVex.View
{
    public class FormAnalise : Form
    {
        /// <summary>
        /// Signature of the ExameFinalizado event; OnExameFinalizado passes this form as source.
        /// </summary>
        public delegate void FinalizaExame(object source, EventArgs e);

        private GraphAnalise graphAnalise1;
        private ComboBox comboBoxProvas;
        private Rodape rodape1;
        
        private Botao botaoPlay;
        private Botao botaoRestart;
        private TrackBarAnalise trackBarAnalise1;
        private Botao btVelocidade;
        private Botao botaoTipoAnalise;
        private Botao btFinalizar;
        private Resultados resultados1;
        private ViewAnaliseAldara viewAnaliseAldara1;
        private ToolTip myToolTip;
        private Botao botaoHelp;

        /// <summary>
        /// Name of the test shown; it is the key into ProvasFinalizadasAldara and selects which
        /// per-test routine the analysis-type button clears.
        /// </summary>
        private string prova = "";
        /// <summary>
        /// True while the AtualizaControles loop should keep running; ResetPlayerAnalise and the
        /// combo-box handler do nothing while it is set.
        /// </summary>
        private bool isPlaying = false;

        private string instrucaoAtual = "";

        /// <summary>
        /// Playback clock in milliseconds, compared with times[i] * 1000.
        /// </summary>
        private float tempoPercorrido = 0;
        /// <summary>
        /// Index where GetIndexAtual resumes its forward scan; it must be zeroed before any
        /// backward jump.
        /// </summary>
        private int ultimoIndex = 0;
        /// <summary>
        /// Length of the current test in milliseconds once GeraPosicoes has run; the 20 only
        /// applies before that.
        /// </summary>
        private float tempoTotal = 20;

        private List<double> times = new List<double>();
        private List<PointF> posicoesOlhoEsquerdo = new List<PointF>();
        private List<PointF> posicoesOlhoDireito = new List<PointF>();
        private List<PointF> posicoesReferencia = new List<PointF>();

        private List<Double> canal1 = new List<Double>();
        private List<Double> canal2 = new List<Double>();
        private List<Double> canal3 = new List<Double>();
        private List<Double> canalReferencia = new List<Double>();

        ConfiguracoesCalculosAldara configuracoes = new ConfiguracoesCalculosAldara();

        /// <summary>
        /// Playback speed multiplier; btVelocidade_Click cycles it through 3, 2, 1, 0.75 and 0.5.
        /// </summary>
        private float alteraVelocidade = 3;

        private IContainer components = null;

        public FormAnalise()
        {
            InitializeComponent();

            Text = "Análise";

            // Lets the form see key events before the focused child control, so Shift and Escape
            // reach the graph.
            KeyPreview = true;

            graphAnalise1.ClickDetect += GraphAnalise1_ClickDetect;
            graphAnalise1.Calculo_Finalizado += GraphAnalise1_Calculo_Finalizado;
            trackBarAnalise1.TrackBarDragged += TrackBarAnalise1_TrackBarDragged;
            KeyDown += FormAnalise_KeyDown;
            KeyUp += FormAnalise_KeyUp;
        }

        /// <summary>
        /// Holding Shift tells the graph a modifier is down; FormAnalise_KeyUp clears it when Shift
        /// is released.
        /// </summary>
        private void FormAnalise_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                graphAnalise1.SetShiftPress(true);
            }
        }

        private void FormAnalise_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape cancels a marking in progress on the graph.
            if (e.KeyCode == Keys.Escape)
            {
                graphAnalise1.CancelaMarcacao();
            }
            else if(e.KeyCode == Keys.ShiftKey)
            {
                graphAnalise1.SetShiftPress(false);
            }
        }

        /// <summary>
        /// Raised by the graph after it recalculates, so the panel shows the stored test's updated
        /// Resultados.
        /// </summary>
        private void GraphAnalise1_Calculo_Finalizado(object source, EventArgs e)
        {
            resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);
        }

        public event FormAnalise.FinalizaExame ExameFinalizado;

        private void FormAnalise_Load(object sender, EventArgs e)
        {
            LoadTheme();

            trackBarAnalise1.Initialize();

            // "Calórica Gelada" is not in the designer list; it is added only when recorded data
            // exists for it, and only once across repeated loads.
            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey("Calórica Gelada") && !comboBoxProvas.Items.Contains("Calórica Gelada"))
                comboBoxProvas.Items.Add("Calórica Gelada");

            // Starts on the test currently selected in FormMonitoramento. Assigning SelectedItem
            // can fire ComboBoxProvas_SelectedIndexChanged, which loads the same test again.
            prova = FormMonitoramento.provaAtual.Text;
            comboBoxProvas.SelectedItem = prova;

            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
                GeraPosicoes();

            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
            {
                // Any stored TipoAnalise other than "A" is loaded as manual.
                if (string.Equals(Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise, "A"))
                {
                    graphAnalise1.SetProvaAnalise(prova, "A", Model.Exame.ProvasFinalizadasAldara[prova].Canal1, Model.Exame.ProvasFinalizadasAldara[prova].Canal2, Model.Exame.ProvasFinalizadasAldara[prova].Canal3, Model.Exame.ProvasFinalizadasAldara[prova].CanalReferencia, Model.Exame.ProvasFinalizadasAldara[prova].Times);
                    resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);

                    botaoTipoAnalise.text = "Automático";
                }
                else
                {
                    graphAnalise1.SetProvaAnalise(prova, "M", Model.Exame.ProvasFinalizadasAldara[prova].Canal1, Model.Exame.ProvasFinalizadasAldara[prova].Canal2, Model.Exame.ProvasFinalizadasAldara[prova].Canal3, Model.Exame.ProvasFinalizadasAldara[prova].CanalReferencia, Model.Exame.ProvasFinalizadasAldara[prova].Times);
                    resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);

                    botaoTipoAnalise.text = "Manual";
                }
            }
            else
            {
                // With no recorded data, the graph is given empty lists so it draws nothing.
                graphAnalise1.SetProvaAnalise("", "", new List<double>(), new List<double>(), new List<double>(), new List<double>(), new List<double>());

                botaoTipoAnalise.text = "Automático";
            }
            botaoTipoAnalise.Invalidate();
            // Takes focus so the KeyDown and KeyUp handlers receive keys straight away.
            Focus();
        }

        private void LoadTheme()
        {
            botaoHelp.text = "?";
            botaoHelp.MainColor = ThemeColor.PrimaryColor;

            viewAnaliseAldara1.MainColor = ThemeColor.PrimaryColor;

            comboBoxProvas.BackColor = Color.FromArgb(78, 78, 98);

            rodape1.color = ThemeColor.PrimaryColor;

            btFinalizar.MainColor = ThemeColor.PrimaryColor;
            btFinalizar.BackColor = Color.FromArgb(78, 78, 98);
            btFinalizar.text = "Finalizar";

            botaoPlay.MainColor = ThemeColor.PrimaryColor;
            botaoPlay.BackColor = Color.FromArgb(78, 78, 98);
            botaoPlay.text = "Play";

            botaoRestart.MainColor = ThemeColor.PrimaryColor;
            botaoRestart.BackColor = Color.FromArgb(78, 78, 98);
            botaoRestart.text = "Restart";

            trackBarAnalise1.MainColor = ThemeColor.PrimaryColor;

            btVelocidade.MainColor = ThemeColor.PrimaryColor;
            btVelocidade.BackColor = Color.FromArgb(78, 78, 98);
            btVelocidade.text = "3x";

            botaoTipoAnalise.MainColor = ThemeColor.PrimaryColor;
            botaoTipoAnalise.BackColor = Color.FromArgb(78, 78, 98);
            botaoTipoAnalise.text = "Automático";
        }

        private void ComboBoxProvas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes are ignored during playback; PlayAnalise also disables the combo box then.
            if (!isPlaying)
            {
                prova = comboBoxProvas.Text;
                // Writes the choice back to FormMonitoramento so both forms point at the same
                // test.
                FormMonitoramento.provaAtual.Text = prova;

                if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
                {
                    GeraPosicoes();

                    // A TipoAnalise that is neither "M" nor "A" leaves the button label as it was.
                    if (string.Equals(Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise, "M"))
                    {
                        botaoTipoAnalise.text = "Manual";
                        botaoTipoAnalise.Invalidate();
                    }
                    else if (string.Equals(Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise, "A"))
                    {
                        botaoTipoAnalise.text = "Automático";
                        botaoTipoAnalise.Invalidate();
                    }

                    graphAnalise1.SetProvaAnalise(prova, Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise, Model.Exame.ProvasFinalizadasAldara[prova].Canal1, Model.Exame.ProvasFinalizadasAldara[prova].Canal2, Model.Exame.ProvasFinalizadasAldara[prova].Canal3, Model.Exame.ProvasFinalizadasAldara[prova].CanalReferencia, Model.Exame.ProvasFinalizadasAldara[prova].Times);
                    resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);
                }
                else
                {
                    graphAnalise1.SetProvaAnalise("", "", new List<double>(), new List<double>(), new List<double>(), new List<double>(), new List<double>());
                    resultados1.SetText("");
                }
                // Rewinds playback to the start of the newly selected test.
                ResetPlayerAnalise();
            }
        }

        private void btVelocidade_Click(object sender, EventArgs e)
        {
            // Each click moves one step along 3 → 2 → 1 → 0.75 → 0.5 and then back to 3. Any other
            // value also returns to 3. The float comparisons are exact because only these literals
            // are ever assigned.
            if (alteraVelocidade == 3)
            {
                alteraVelocidade = 2;
                btVelocidade.text = "2x";
            }
            else if (alteraVelocidade == 2)
            {
                alteraVelocidade = 1;
                btVelocidade.text = "1x";
            }
            else if (alteraVelocidade == 1)
            {
                alteraVelocidade = 0.75f;
                btVelocidade.text = "0.75x";
            }
            else if (alteraVelocidade == 0.75f)
            {
                alteraVelocidade = 0.5f;
                btVelocidade.text = "0.5x";
            }
            else
            {
                alteraVelocidade = 3;
                btVelocidade.text = "3x";
            }
            btVelocidade.Invalidate();
        }

        private void BotaoPlay_Click(object sender, EventArgs e)
        {
            // The button's label is the play/pause state: "Play" means playback is stopped.
            if (string.Equals(botaoPlay.text, "Play"))
                PlayAnalise();
            else
                PauseAnalise();
        }

        private void BotaoRestart_Click(object sender, EventArgs e)
        {
            ResetPlayerAnalise();
        }

        private void BotaoTipoAnalise_Click(object sender, EventArgs e)
        {
            // The button text, not the stored TipoAnalise, decides which way the toggle goes.
            if (string.Equals(botaoTipoAnalise.text, "Automático"))
            {
                botaoTipoAnalise.text = "Manual";
                graphAnalise1.SetAnalise("M");

                // Switching to manual clears the static points kept by the routine of the current
                // test; tests not listed here, such as "Prpd", have nothing cleared.
                if (string.Equals(prova, "Rastreio Pendular"))
                    Model.RastreioPendular.Rotina.ClearPontosStatic();
                else if (string.Equals(prova, "Nistagmo Espontâneo"))
                    Model.NistagmoEspontaneo.Rotina.ClearPontosStatic();
                else if (string.Equals(prova, "Nistagmo Semi-Espontâneo"))
                    Model.NistagmoSemiEspontaneo.Rotina.ClearPontosStatic();
                else if (string.Equals(prova, "Rastreio Optocinético"))
                    Model.RastreioOptocinetico.Rotina.ClearPontosPacienteStatic();
                else if (string.Equals(prova, "Calórica"))
                    Model.Calorica.Rotina.ClearPontosStatic();
                else if (string.Equals(prova, "Calórica Gelada"))
                    Model.CaloricaGelada.Rotina.ClearPontosStatic();
                else if (string.Equals(prova, "Movimentos Sacádicos"))
                    Model.MovimentosSacadicos.Rotina.ClearPontosStatic();

                FormMonitoramento.provaAtual.Resultados = "";
                resultados1.SetText("");

                if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
                {
                    Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise = "M";
                    // Recalculates from manual marks after TipoAnalise is set, so Resultados
                    // reflects the manual mode.
                    Model.Exame.ProvasFinalizadasAldara[prova].CalculoManual();
                    resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);
                }
            }
            else
            {
                // "Prpd" has no automatic analysis, so the label and mode stay manual.
                if (!string.Equals(prova, "Prpd"))
                {
                    botaoTipoAnalise.text = "Automático";
                    graphAnalise1.SetAnalise("A");

                    if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
                    {
                        Model.Exame.ProvasFinalizadasAldara[prova].TipoAnalise = "A";

                        // These five tests take a fresh default ConfiguracoesCalculosAldara. Any
                        // parameters tuned through the configuration dialog are therefore replaced
                        // by defaults when the test returns to automatic mode.
                        if (string.Equals(prova, "Nistagmo Espontâneo") || string.Equals(prova, "Nistagmo Semi-Espontâneo") || string.Equals(prova, "Rastreio Optocinético") || string.Equals(prova, "Calórica") || string.Equals(prova, "Calórica Gelada"))
                        {
                            configuracoes = new ConfiguracoesCalculosAldara();
                            Model.Exame.ProvasFinalizadasAldara[prova].Calculo(configuracoes);
                        }
                        else
                            Model.Exame.ProvasFinalizadasAldara[prova].Calculo();

                        resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);
                    }
                }
                else
                {
                    MessageBox.Show("A análise automática não está disponível para essa prova.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            botaoTipoAnalise.Invalidate();
            graphAnalise1.Invalidate();
        }

        /// <summary>
        /// Rebuilds the per-sample points for the current test. The test must exist in
        /// ProvasFinalizadasAldara, and Canal2, Canal3 and CanalReferencia must each be at least as
        /// long as Canal1, or the loop goes out of range.
        /// </summary>
        private void GeraPosicoes()
        {
            posicoesOlhoEsquerdo = new List<PointF>();
            posicoesOlhoDireito = new List<PointF>();
            posicoesReferencia = new List<PointF>();

            // The channel lists are referenced from the stored test, not copied.
            canal1 = Model.Exame.ProvasFinalizadasAldara[prova].Canal1;
            canal2 = Model.Exame.ProvasFinalizadasAldara[prova].Canal2;
            canal3 = Model.Exame.ProvasFinalizadasAldara[prova].Canal3;
            canalReferencia = Model.Exame.ProvasFinalizadasAldara[prova].CanalReferencia;

            for(int i = 0; i < canal1.Count; i++)
            {
                PointF pontoOe = new PointF(0, 0);
                // Both X values reduce to canal1 * 0.5. For example, canal1 = 4, canal2 = 10 and
                // canal3 = 6 give left (2, 8) and right (2, 8). The reference point keeps Y = 0.
                pontoOe.X = (float)(canal1[i] - canal1[i] * 0.5);
                pontoOe.Y = (float)(canal2[i] - canal1[i] * 0.5);

                PointF pontoOd = new PointF(0, 0);
                pontoOd.X = (float)(canal1[i] - canal1[i] * 0.5);
                pontoOd.Y = (float)(canal3[i] + canal1[i] * 0.5);

                PointF pontoRef = new PointF(0,0);

                pontoRef.X = (float)(canalReferencia[i]);
                
                posicoesOlhoEsquerdo.Add(pontoOe);
                posicoesOlhoDireito.Add(pontoOd);
                posicoesReferencia.Add(pontoRef);
            }

            // times holds seconds. Last() throws on an empty list, so a test with no samples stops
            // loading here.
            times = Model.Exame.ProvasFinalizadasAldara[prova].Times;
            tempoTotal = (float)times.Last() * 1000;
        }

        /// <summary>
        /// The async void loop runs on the UI thread. Each 50 ms wait advances the clock by 50 ×
        /// alteraVelocidade, so at 3x the clock moves 150 ms per tick. It ends when isPlaying is
        /// found false at the top of an iteration.
        /// </summary>
        private async void AtualizaControles()
        {
            int delay = 50;

            while (true)
            {
                if (isPlaying == false)
                    break;

                try
                {
                    tempoPercorrido += delay * alteraVelocidade;
                    // The percent is truncated to an int. With tempoTotal 20000 and 150 ms
                    // elapsed, 0.75 % becomes 0.
                    int percent = (int)((tempoPercorrido / tempoTotal) * 100);
                    
                    trackBarAnalise1.SetValue(percent);

                    int index = GetIndexAtual();

                    viewAnaliseAldara1.SetNewPoints(posicoesOlhoEsquerdo[index], posicoesOlhoDireito[index], posicoesReferencia[index]);

                    graphAnalise1.SetIndexMarcador(index); 

                    // PauseAnalise must come first: it clears isPlaying, and ResetPlayerAnalise
                    // does nothing while isPlaying is true.
                    if (tempoPercorrido >= tempoTotal)
                    {
                        PauseAnalise();
                        ResetPlayerAnalise();
                    }
                    else
                        await Task.Delay(delay);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    PauseAnalise();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the first sample whose time in milliseconds is past the clock. For times [0,
        /// 0.5, 1.0] and 600 ms, it returns 2. The scan starts at ultimoIndex, so a rewind only
        /// works after ultimoIndex is zeroed. Past the end, it returns the last index, which is -1
        /// for empty lists.
        /// </summary>
        private int GetIndexAtual()
        {
            for(int i = ultimoIndex; i < times.Count; i++)
            {
                if(times[i] * 1000 > tempoPercorrido)
                {
                    ultimoIndex = i;

                    return ultimoIndex;
                }
            }

            return posicoesOlhoEsquerdo.Count - 1;
        }

        /// <summary>
        /// Playback only starts for a test with recorded data; the combo box is locked so prova
        /// cannot change underneath the loop.
        /// </summary>
        private void PlayAnalise()
        {
            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
            {
                comboBoxProvas.Enabled = false;
                isPlaying = true;

                botaoPlay.text = "Pause";

                botaoPlay.Invalidate();

                AtualizaControles();
            }
            else
            {
                MessageBox.Show("Não foi gravado nenhum sinal para a prova selecionada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void PauseAnalise()
        {
            if (isPlaying == true)
            {
                // Marshals the Enabled change onto the UI thread when called from another thread.
                if (comboBoxProvas.InvokeRequired)
                    this.Invoke((MethodInvoker)(() => comboBoxProvas.Enabled = true));
                else
                    comboBoxProvas.Enabled = true;
                isPlaying = false;

                botaoPlay.text = "Play";

                botaoPlay.Invalidate();
            }
        }

        private void ResetPlayerAnalise()
        {
            // Only resets while stopped. Otherwise a running loop would immediately overwrite the
            // zeroed clock and marker.
            if(isPlaying == false)
            {
                ultimoIndex = 0;
                tempoPercorrido = 0;

                trackBarAnalise1.SetValue(0);
                graphAnalise1.SetIndexMarcador(0);

                graphAnalise1.Invalidate();

                // Puts all three markers in the view back at the origin.
                viewAnaliseAldara1.SetNewPoints(new PointF(0, 0), new PointF(0, 0), new PointF(0, 0));

            }
        }

        /// <summary>
        /// value is a percentage of the test. For example, 50 with tempoTotal 20000 puts the clock
        /// at 10000 ms. ultimoIndex is zeroed first so the scan can move backwards.
        /// </summary>
        private void TrackBarAnalise1_TrackBarDragged(object source, EventArgs e, int value)
        {
            ultimoIndex = 0;
            tempoPercorrido = (value / 100f) * tempoTotal;
            int index = GetIndexAtual();

            // While playing, only the clock is moved and the loop redraws at the new position. The
            // index >= 0 check skips the update when no positions are loaded.
            if (isPlaying == false && index >= 0)
            {
                viewAnaliseAldara1.SetNewPoints(posicoesOlhoEsquerdo[index], posicoesOlhoDireito[index], posicoesReferencia[index]);

                graphAnalise1.SetIndexMarcador(index);
            }
        }

        /// <summary>
        /// instrucao identifies what was clicked on the graph. It is kept in instrucaoAtual so the
        /// dialog's ParametrosAlterados handler knows which instruction to recalculate.
        /// </summary>
        private void GraphAnalise1_ClickDetect(object source, EventArgs e, string instrucao)
        {
            if (string.Equals(botaoTipoAnalise.text, "Automático"))
            {
                if (string.Equals(prova, "Nistagmo Espontâneo") || string.Equals(prova, "Nistagmo Semi-Espontâneo") || string.Equals(prova, "Rastreio Optocinético") || string.Equals(prova, "Calórica") || string.Equals(prova, "Calórica Gelada"))
                {
                    instrucaoAtual = instrucao;
                    FormConfiguracoesCalculosModoAutomatico config = new FormConfiguracoesCalculosModoAutomatico();

                    config.ParametrosAlterados += FormConfiguracoes_ParametrosAlterados;
                    config.FormClosing += FormConfiguracoes_FormClosing;

                    // Modal: the dialog's events fire while this call is blocked, and
                    // FormConfiguracoes_FormClosing clears the instruction afterwards.
                    config.ShowDialog();
                }
                else
                {
                    instrucaoAtual = "";
                    graphAnalise1.instrucao = "";
                    graphAnalise1.Invalidate();
                    MessageBox.Show("Não há configurações de cálculos para essa prova.");
                }
            }
            else
            {
                instrucaoAtual = "";
                graphAnalise1.instrucao = "";
                graphAnalise1.Invalidate();
                MessageBox.Show("Não há configurações para cálculo manual.");
            }
        }

        private void FormConfiguracoes_ParametrosAlterados(object source, EventArgs e, ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(prova))
            {
                // Recalculates only the instruction chosen on the graph, using the parameters the
                // dialog sent.
                Model.Exame.ProvasFinalizadasAldara[prova].CalculoSomenteUmaInstrucao(configuracoesCalculos, instrucaoAtual);
                resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[prova].Resultados);
                graphAnalise1.Invalidate();
            }
        }

        /// <summary>
        /// Clears the chosen instruction, in instrucaoAtual and on the graph, so the next graph
        /// click starts fresh.
        /// </summary>
        private void FormConfiguracoes_FormClosing(object sender, FormClosingEventArgs e)
        {
            instrucaoAtual = "";
            graphAnalise1.instrucao = "";
            graphAnalise1.Invalidate();
        }

        public virtual void OnExameFinalizado(EventArgs e)
        {
            // The null check covers the case where nobody has subscribed.
            if (this.ExameFinalizado != null)
                this.ExameFinalizado(this, e);
        }

        private void btFinalizar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("O exame será finalizado. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                // Subscribers run before the form closes and is disposed.
                OnExameFinalizado(new EventArgs());

                Close();
                Dispose();
            }
        }

        private void botaoHelp_Click(object sender, EventArgs e)
        {
            ExibeManual();
        }

        private void ExibeManual()
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

            string absolutePath = System.Windows.Forms.Application.StartupPath;

            // Looks for the manual PDF in the application's startup folder. The arguments string
            // is plain, not interpolated, so the braces are passed to the viewer as written.
            startInfo.FileName = $@"{absolutePath}\ManualFenledor.pdf";
            p.StartInfo = startInfo;
            p.StartInfo.Arguments = "/A \"page={31}\"";
            p.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns myToolTip, then lets the base form
            // dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo box starts with a fixed list of test names, and "Calórica
        /// Gelada" is added in FormAnalise_Load. The event handlers wired here sit alongside those
        /// attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.comboBoxProvas = new ComboBox();
            this.botaoTipoAnalise = new Botao();
            this.btVelocidade = new Botao();
            this.botaoRestart = new Botao();
            this.botaoPlay = new Botao();
            this.trackBarAnalise1 = new TrackBarAnalise();
            this.viewAnaliseAldara1 = new ViewAnaliseAldara();
            this.resultados1 = new Resultados();
            this.btFinalizar = new Botao();
            this.graphAnalise1 = new GraphAnalise();
            this.rodape1 = new Rodape();
            this.myToolTip = new ToolTip(this.components);
            this.botaoHelp = new Botao();
            this.SuspendLayout();
            // 
            // comboBoxProvas
            // 
            this.comboBoxProvas.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxProvas.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProvas.FlatStyle = FlatStyle.Popup;
            this.comboBoxProvas.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxProvas.ForeColor = Color.White;
            this.comboBoxProvas.FormattingEnabled = true;
            this.comboBoxProvas.Items.AddRange(new object[] {
            "Nistagmo Espontâneo",
            "Nistagmo Semi-Espontâneo",
            "Movimentos Sacádicos",
            "Rastreio Pendular",
            "Rastreio Optocinético",
            "Prpd",
            "Calórica"});
            this.comboBoxProvas.Location = new Point(554, 328);
            this.comboBoxProvas.Name = "comboBoxProvas";
            this.comboBoxProvas.Size = new Size(310, 22);
            this.comboBoxProvas.TabIndex = 5;
            this.comboBoxProvas.SelectedIndexChanged += new EventHandler(this.ComboBoxProvas_SelectedIndexChanged);
            // 
            // botaoTipoAnalise
            // 
            this.botaoTipoAnalise.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoTipoAnalise.Cursor = Cursors.Hand;
            this.botaoTipoAnalise.Location = new Point(754, 272);
            this.botaoTipoAnalise.Name = "botaoTipoAnalise";
            this.botaoTipoAnalise.Size = new Size(35, 35);
            this.botaoTipoAnalise.TabIndex = 3;
            this.botaoTipoAnalise.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoTipoAnalise, "Altera tipo de análise. (Automática/Manual)");
            this.botaoTipoAnalise.Click += new EventHandler(this.BotaoTipoAnalise_Click);
            // 
            // btVelocidade
            // 
            this.btVelocidade.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btVelocidade.Cursor = Cursors.Hand;
            this.btVelocidade.Location = new Point(713, 272);
            this.btVelocidade.Name = "btVelocidade";
            this.btVelocidade.Size = new Size(35, 35);
            this.btVelocidade.TabIndex = 2;
            this.myToolTip.SetToolTip(this.btVelocidade, "Altera a velocidade de reprodução. ");
            this.btVelocidade.Click += new EventHandler(this.btVelocidade_Click);
            // 
            // botaoRestart
            // 
            this.botaoRestart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoRestart.Cursor = Cursors.Hand;
            this.botaoRestart.Location = new Point(672, 272);
            this.botaoRestart.Name = "botaoRestart";
            this.botaoRestart.Size = new Size(35, 35);
            this.botaoRestart.TabIndex = 1;
            this.botaoRestart.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoRestart, "Volta a reprodução ao início.");
            this.botaoRestart.Click += new EventHandler(this.BotaoRestart_Click);
            // 
            // botaoPlay
            // 
            this.botaoPlay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoPlay.Cursor = Cursors.Hand;
            this.botaoPlay.Location = new Point(631, 272);
            this.botaoPlay.Name = "botaoPlay";
            this.botaoPlay.Size = new Size(35, 35);
            this.botaoPlay.TabIndex = 0;
            this.botaoPlay.Text = "Inicia/Pausa/Retoma a reprodução.";
            this.botaoPlay.Click += new EventHandler(this.BotaoPlay_Click);
            // 
            // trackBarAnalise1
            // 
            this.trackBarAnalise1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.trackBarAnalise1.Location = new Point(12, 501);
            this.trackBarAnalise1.Name = "trackBarAnalise1";
            this.trackBarAnalise1.Size = new Size(536, 21);
            this.trackBarAnalise1.TabIndex = 3;
            this.trackBarAnalise1.Text = "trackBarAnalise1";
            this.trackBarAnalise1.TrackBarDragged += new TrackBar_Scroll(this.TrackBarAnalise1_TrackBarDragged);
            // 
            // viewAnaliseAldara1
            // 
            this.viewAnaliseAldara1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.viewAnaliseAldara1.Location = new Point(554, 12);
            this.viewAnaliseAldara1.MainColor = Color.White;
            this.viewAnaliseAldara1.Name = "viewAnaliseAldara1";
            this.viewAnaliseAldara1.Size = new Size(310, 310);
            this.viewAnaliseAldara1.TabIndex = 10;
            this.viewAnaliseAldara1.Text = "viewAnaliseAldara1";
            // 
            // resultados1
            // 
            this.resultados1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.resultados1.Location = new Point(554, 356);
            this.resultados1.Name = "resultados1";
            this.resultados1.Size = new Size(310, 249);
            this.resultados1.TabIndex = 1;
            this.resultados1.Text = "resultados1";
            // 
            // btFinalizar
            // 
            this.btFinalizar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btFinalizar.Cursor = Cursors.Hand;
            this.btFinalizar.Location = new Point(430, 549);
            this.btFinalizar.Name = "btFinalizar";
            this.btFinalizar.Size = new Size(100, 35);
            this.btFinalizar.TabIndex = 4;
            this.myToolTip.SetToolTip(this.btFinalizar, "Finaliza o exame e exibe o relatório final.");
            this.btFinalizar.Click += new EventHandler(this.btFinalizar_Click);
            // 
            // graphAnalise1
            // 
            this.graphAnalise1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.graphAnalise1.Location = new Point(12, 12);
            this.graphAnalise1.Name = "graphAnalise1";
            this.graphAnalise1.Size = new Size(536, 483);
            this.graphAnalise1.TabIndex = 0;
            this.graphAnalise1.Text = "graphAnalise1";
            // 
            // rodape1
            // 
            this.rodape1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rodape1.Location = new Point(12, 527);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new Size(536, 78);
            this.rodape1.TabIndex = 6;
            this.rodape1.Text = "rodape1";
            // 
            // botaoHelp
            // 
            this.botaoHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoHelp.BackColor = Color.FromArgb(78, 78, 98);
            this.botaoHelp.Cursor = Cursors.Hand;
            this.botaoHelp.Location = new Point(829, 22);
            this.botaoHelp.Name = "botaoHelp";
            this.botaoHelp.Size = new Size(25, 25);
            this.botaoHelp.TabIndex = 60;
            this.botaoHelp.Text = "botao1";
            this.botaoHelp.Click += new EventHandler(this.botaoHelp_Click);
            // 
            // FormAnalise
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(70, 70, 90);
            this.ClientSize = new Size(876, 617);
            this.Controls.Add(this.botaoHelp);
            this.Controls.Add(this.botaoTipoAnalise);
            this.Controls.Add(this.btVelocidade);
            this.Controls.Add(this.botaoRestart);
            this.Controls.Add(this.botaoPlay);
            this.Controls.Add(this.trackBarAnalise1);
            this.Controls.Add(this.viewAnaliseAldara1);
            this.Controls.Add(this.resultados1);
            this.Controls.Add(this.btFinalizar);
            this.Controls.Add(this.graphAnalise1);
            this.Controls.Add(this.rodape1);
            this.Controls.Add(this.comboBoxProvas);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormAnalise";
            this.Text = " ";
            this.Load += new EventHandler(this.FormAnalise_Load);
            this.ResumeLayout(false);
        }
    }
}
