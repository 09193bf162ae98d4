/*
 * Runs one recording session over a list of tests (provas) chosen in a combo box. Picking a test
 * makes SelecionaProva build the static provaAtual and its shared routine lists. Play starts
 * serial acquisition, and each NewData sample is buffered into the parallel temp lists and drawn
 * on the graph. A 500 ms loop calls SpeakCommand, which uses the elapsed time to move through each
 * test's routines, speak instructions and, for caloric tests, open a modal stopwatch. When the
 * elapsed time reaches provaAtual.Tempo, FinalizaGravacao moves the buffers into the test, stores
 * it, calculates results and shows them. Two speech engines run in parallel: one listens for a
 * wake phrase and one for commands, and timerSpeaking puts the assistant back to sleep after a
 * silent spell.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using TelreVex.Model;
using System.Threading;
using Microsoft.Speech.Recognition;
using System.Speech.Synthesis;

namespace TelreVex.View
{
    public partial class FormMonitoramento : Form
    {
        /// <summary>
        /// Stimulus window shown on the second monitor. It stays null when only one screen exists,
        /// so every call on it is guarded by a null check.
        /// </summary>
        private TelaEstimulos telaSecundaria;
        /// <summary>
        /// Replaced by a fresh instance on every SelecionaProva, so durations and amplitudes are
        /// read again each time a test is chosen.
        /// </summary>
        private Controller.ConfiguracoesAldara configuracoes = new Controller.ConfiguracoesAldara();
        /// <summary>
        /// Passed to provaAtual.Calculo for every test except Prpd, Movimentos Sacádicos and
        /// Rastreio Pendular.
        /// </summary>
        private Controller.ConfiguracoesCalculosAldara configuracoesCalculosAldara = new Controller.ConfiguracoesCalculosAldara();
        private DAO.ExamesDAO examesDAO = new DAO.ExamesDAO();
        /// <summary>
        /// Static, so it outlives this form. LoadExame preselects its Text when it is already set
        /// on entry.
        /// </summary>
        public static Prova provaAtual;
        /// <summary>
        /// Given to every model constructor and to the DAO insert and delete calls.
        /// </summary>
        private int idExame, idPaciente;
        /// <summary>
        /// canal1Temp, canal2Temp, canal3Temp, referenciaTemp and timesTemp are parallel: index i
        /// in each belongs to the same sample. canal1Temp.Count is also used as the start index of
        /// each routine and tells Play whether a recording is fresh.
        /// </summary>
        private List<double> canal1Temp = new List<double>();
        private List<double> canal2Temp = new List<double>();
        private List<double> canal3Temp = new List<double>();
        private List<double> referenciaTemp = new List<double>();
        private List<double> timesTemp = new List<double>();
        /// <summary>
        /// Non-null only while a caloric stopwatch dialog is open. Voice commands check it to
        /// decide whether to control the stopwatch or the recording.
        /// </summary>
        private FormCronometroCalorica formCronometro;
        public delegate void FinalizaExame(object source, EventArgs e);
        public delegate void Gravacao_State_Changed(object source, EventArgs e, bool status);
        public event FinalizaExame ExameFinalizado;
        public event Gravacao_State_Changed Gravacao_Changed_Status;
        /// <summary>
        /// Set true by Play and false when time runs out, on restart or on closing. Pause leaves it
        /// true, so a paused recording still counts as in progress for ProximaProva and
        /// btFinalizar, and the progress loop keeps running.
        /// </summary>
        public static bool isRecording = false;
        /// <summary>
        /// Picks the paint mode of pcbAvine: a tinted image when true, centered text when false.
        /// </summary>
        private bool wakeAvine = true;
        /// <summary>
        /// Built in the Load handler and scaled to the picture box size, so pcbAvine_Paint can draw
        /// it at the origin without scaling.
        /// </summary>
        private Bitmap bitmapAvine;
        /// <summary>
        /// Only stores the ids and hides the TV reconnect button. All device, speech and test setup
        /// waits for the Load event.
        /// </summary>
        public FormMonitoramento(int idExame, int idPaciente)
        {
            InitializeComponent();
            this.Text = "Monitoramento";
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            // Shown again only by TelaSecundaria_FormClosing, when the stimulus window is closed.
            btReconectarTV.Visible = false;
        }

        #region Eventos
        // Windows events
        public virtual void OnPlayState_Changed(EventArgs e, bool status)
        {
            // Raised with true when recording starts and false on selection, finish and closing.
            // The null-conditional skips the call when nobody subscribed.
            Gravacao_Changed_Status?.Invoke(this, e, status);
        }
        public virtual void OnExameFinalizado(EventArgs e)
        {
            ExameFinalizado?.Invoke(this, e);
        }
        #endregion

        #region Telas Secundarias
        // Janelas secundarias
        private bool AbreSegundaTela()
        {
            // Needs at least two screens. With only one, the user is warned and false is returned,
            // so btReconectarTV_Click keeps its button visible.
            if (Screen.AllScreens.Length > 1)
            {
                telaSecundaria = new TelaEstimulos();
                Screen[] telas = Screen.AllScreens;
                int indiceTela = 0;
                // Takes screen 1 when screen 0 is primary, otherwise screen 0. With screens
                // [primary, other] the window goes to index 1. Only the first two entries are ever
                // considered.
                if (telas[0].Primary) indiceTela = 1;
                Rectangle bounderies = telas[indiceTela].Bounds;

                // Manual start position and bounds taken from the chosen screen place the
                // borderless maximized window on that monitor and not on the primary one.
                telaSecundaria.SetBounds(bounderies.X, bounderies.Y, bounderies.Width, bounderies.Height);
                telaSecundaria.StartPosition = FormStartPosition.Manual;
                telaSecundaria.FormBorderStyle = FormBorderStyle.None;
                telaSecundaria.WindowState = FormWindowState.Maximized;
                // Closing the stimulus window from outside shows the reconnect button, which
                // reopens it through AbreSegundaTela.
                telaSecundaria.FormClosing += new FormClosingEventHandler(TelaSecundaria_FormClosing);
                telaSecundaria.Show();

                return true;
            }
            else
            {
                MessageBox.Show("Não há uma tela secundária conectada!");
                return false;
            }
        }
        private void TelaSecundaria_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Lets the user reopen the stimulus window after it closes.
            btReconectarTV.Visible = true;
        }
        #endregion

        #region Comando por voz
        /// <summary>
        /// Speaks every reply and instruction. Its Speaking state is checked by the recognizer
        /// handlers, which ignore input while it talks.
        /// </summary>
        private readonly SpeechSynthesizer AvineSpeaker = new SpeechSynthesizer();
        /// <summary>
        /// Command engine: handles the full command set while the assistant is awake, through
        /// Reconhecedor_SpeechRecognized.
        /// </summary>
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine reconhecedor = new Microsoft.Speech.Recognition.SpeechRecognitionEngine(); //instanciar o speech recognition 
        /// <summary>
        /// Wake engine: listens only while the assistant sleeps and starts the command engine when
        /// it hears a wake phrase.
        /// </summary>
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine iniciaReconhecimento = new Microsoft.Speech.Recognition.SpeechRecognitionEngine(); //instanciar o speech recognition 
        private string pastaPrograma = Application.StartupPath;

        /// <summary>
        /// Counts timerSpeaking ticks since speech was last heard. Detected or recognized speech
        /// sets it back to zero, and 30 ticks put the assistant to sleep.
        /// </summary>
        private int recTimeOut = 0;
        #endregion

        #region Animação Avine
        /// <summary>
        /// Tint over the image. Its alpha follows the microphone level, and it switches to the
        /// theme color when speech output starts.
        /// </summary>
        Color colorAvine = Color.FromArgb(40, 255, 255, 255);

        /// <summary>
        /// Runs on each pcbAvine invalidation, which the graph loop triggers every 100 ms, so
        /// changes to colorAvine show up without any other repaint.
        /// </summary>
        private void pcbAvine_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (wakeAvine)
            {
                using (SolidBrush brush = new SolidBrush(colorAvine))
                {
                    // The rectangle uses the form's size, not the picture box's, and the drawing
                    // is clipped to the box, so the tint covers the whole control.
                    e.Graphics.FillRectangle(brush, new RectangleF(new Point(0, 0), new Size(this.Width, this.Height)));
                }
                e.Graphics.DrawImage(bitmapAvine, new Point(0, 0));
            }
            else
            {
                string texto = "AVINE";
                Font fonte = new Font("Arial", 12f, FontStyle.Bold);
                SizeF tamanho = e.Graphics.MeasureString(texto, fonte);
                // Centers the text: in the 102x74 box, a text 50 px wide and 19 px high starts at
                // (51 - 25, 37 - 9) = (26, 28).
                e.Graphics.DrawString(texto, fonte, Brushes.White, new Point(pcbAvine.Width / 2 - (int)tamanho.Width / 2, pcbAvine.Height / 2 - (int)tamanho.Height / 2));
            }
        }
        #endregion

        #region Graph Control
        /// <summary>
        /// Sets the plotted value range to -25..25 and keeps 2000 points. Called once from the Load
        /// handler.
        /// </summary>
        private void InitializeGraphControlAndThreadGraph()
        {
            graphControl1.minValue = -25;
            graphControl1.maxValue = 25;
            graphControl1.dataCount = 2000;
        }
        #endregion

        #region Botão arredondado
        //This is a helper function to create a rounded rectangle path.
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // A radius of 12 gives 24x24 arc boxes, one placed in each corner in turn.
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // With a zero radius the arcs would be empty, so a plain rectangle path is returned
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left
            path.AddArc(arc, 180, 90);

            // top right
            arc.X = bounds.Right - diameter;
            // For bounds (1,1,126,82) the right arc box starts at x = 127 - 24 = 103, and the
            // bottom ones at y = 83 - 24 = 59.
            path.AddArc(arc, 270, 90);

            // bottom right
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);
            // Closing the figure joins the last arc back to the first, which the fill needs.
            path.CloseFigure();

            return path;
        }
        private void panelParentAvine_Paint(object sender, PaintEventArgs e)
        {
            // Inset by one pixel on each side, so the rounded fill stays inside the 128x84 panel.
            Rectangle rect = new Rectangle(new Point(1, 1), new Size(panelParentAvine.Width - 2, panelParentAvine.Height - 2));
            // Paints the rounded background behind pcbAvine using the same color as the other
            // controls.
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(rect, 12));
        }
        #endregion

        #region Conecta/Desconecta dispositivo VG
        /// <summary>
        /// Closes any open port first so a reconnect starts clean, then opens the port at the
        /// static indexPort. Returns whether the connection succeeded.
        /// </summary>
        private bool LoadSerial()
        {
            if (aquisicaoSerialAldara1.isOpen) aquisicaoSerialAldara1.CloseSerial();
            if (!aquisicaoSerialAldara1.ConnectSerial(Controller.AquisicaoSerialAldara.indexPort))
            {
                // On failure the reconnect button stays available, so the user can retry once the
                // device is plugged in.
                btReconectar.Visible = true;
                MessageBox.Show("A porta selecionada não foi encontrada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion

        #region Tempo Real e Thread
        /// <summary>
        /// Elapsed recording time in seconds. NewData writes it; the progress loop and SpeakCommand
        /// read it.
        /// </summary>
        float tempoPercorrido = 0;
        int cont = 0;
        int contador = 0;
        /// <summary>
        /// Progress loop, started by Play for a fresh recording. Every 500 ms it calls
        /// SpeakCommand, and on every second pass, about once a second, it moves the progress bar.
        /// It exits at the first check after isRecording turns false.
        /// </summary>
        private async void ThreadAtualizaInterface()
        {
            contador = 0;
            while (true)
            {
                if (!isRecording)
                    return;
                contador++;
                // contador alternates 1, 2, so the progress bar updates at half the rate of the
                // routine checks.
                if (contador >= 2)
                {
                    circularProgressBar1.AttValue(tempoPercorrido);
                    contador = 0;
                }

                // SpeakCommand can block for a long time when it speaks or opens the modal
                // stopwatch. The next delay starts only after it returns.
                SpeakCommand();
                await Task.Delay(500);
            }
        }
        /// <summary>
        /// Redraws the acquisition view and graph every 50 ms, and pcbAvine on every second pass,
        /// about every 100 ms.
        /// </summary>
        private async void ThreadAtualizaInterfaceGrafica()
        {
            cont = 0;
            while (true)
            {
                if (aquisicaoSerialAldara1 == null)
                    return;
                aquisicaoSerialAldara1.Invalidate();
                graphControl1.Invalidate();
                cont++;
                if (cont >= 2)
                {
                    pcbAvine.Invalidate();
                    cont = 0;
                }
                await Task.Delay(50);
            }
        }
        #endregion

        #region Tema
        /// <summary>
        /// Sets colors and captions. The caption of botaoPlay is also the play/pause state read by
        /// BotaoPlay_Click, so it has to start as "Play".
        /// </summary>
        private void LoadTheme()
        {
            botaoHelp.text = "?";
            botaoHelp.MainColor = ThemeColor.PrimaryColor;
            btCaloricaGelada.MainColor = ThemeColor.PrimaryColor;
            btCaloricaGelada.text = "Calórica Gelada";
            btCaloricaGelada.BackColor = Color.FromArgb(78, 78, 98);
            btReconectarTV.MainColor = ThemeColor.PrimaryColor;
            btReconectarTV.text = "Reconectar TV";
            btReconectarTV.BackColor = Color.FromArgb(78, 78, 98);
            btReconectar.MainColor = ThemeColor.PrimaryColor;
            btReconectar.text = "Reconectar Fenledor";
            btReconectar.BackColor = Color.FromArgb(78, 78, 98);
            circularProgressBar1.BackColor = Color.FromArgb(78, 78, 98);
            circularProgressBar1.color = ThemeColor.PrimaryColor;
            graphControl1.MainColor = ThemeColor.PrimaryColor;
            aquisicaoSerialAldara1.mainColor = ThemeColor.PrimaryColor;
            rodape1.color = ThemeColor.PrimaryColor;
            comboBoxProvas.BackColor = Color.FromArgb(78, 78, 98);
            botaoPlay.BackColor = Color.FromArgb(78, 78, 98);
            botaoPlay.MainColor = ThemeColor.PrimaryColor;
            botaoPlay.text = "Play";
            botaoRestart.BackColor = Color.FromArgb(78, 78, 98);
            botaoRestart.MainColor = ThemeColor.PrimaryColor;
            botaoRestart.text = "Restart";
            botaoProximaProva.BackColor = Color.FromArgb(78, 78, 98);
            botaoProximaProva.MainColor = ThemeColor.PrimaryColor;
            botaoProximaProva.text = "Proxima Prova";
            btFinalizar.BackColor = Color.FromArgb(78, 78, 98);
            btFinalizar.text = "Finalizar";
            btFinalizar.MainColor = ThemeColor.PrimaryColor;
        }
        #endregion

        #region Usability
        /// <summary>
        /// Order matters. The speech output is set up first, because SelecionaProva speaks the test
        /// name. The stimulus window is opened before LoadExame, so the first SetProva reaches it.
        /// NewData is subscribed after the first selection.
        /// </summary>
        private void FormMonitoramento_Load(object sender, EventArgs e)
        {
            // Rate is in the synthesizer's -10..10 range, so 4 speaks faster than normal.
            AvineSpeaker.Rate = 4;        //Rapidez da fala
            AvineSpeaker.SpeakAsyncCancelAll();  //Faz ele parar de falar
            AvineSpeaker.SetOutputToDefaultAudioDevice();   //Seta a saida
            // The serial reconnect button is shown again only after a failed connect or a dropped
            // USB link.
            btReconectar.Visible = false;
            btCaloricaGelada.Visible = false;
            // Loaded from the imagens folder under the startup path and scaled once to the picture
            // box size.
            bitmapAvine = new Bitmap(Image.FromFile(System.IO.Path.Combine(pastaPrograma, "imagens", "AvineCinza2.png")), pcbAvine.Width, pcbAvine.Height);
            // Routines for Calórica Gelada are static, so they can survive from an earlier
            // session. If none exist, the setup button appears only once Calórica is finished. If
            // some exist, the test goes straight back into the combo list.
            if (TelreVex.Model.CaloricaGelada.rotinas.Count == 0)
            {
                if (Model.Exame.ProvasFinalizadasAldara != null)
                {
                    if (Model.Exame.ProvasFinalizadasAldara.ContainsKey("Calórica"))
                        btCaloricaGelada.Visible = true;
                }
            }
            else
                comboBoxProvas.Items.Add("Calórica Gelada");

            // Clears any recording flag left over from an earlier form, because the flag is
            // static.
            isRecording = false;
            LoadTheme();
            LoadSerial();
            InitializeGraphControlAndThreadGraph();
            // Marks calibration as done on the static flag of the acquisition class.
            Controller.AquisicaoSerialAldara.calibracaoFinalizada = true;

            // Its result is not checked here. Without a second screen telaSecundaria stays null
            // and the tests run with no stimulus window.
            AbreSegundaTela();
            // Selecting a test here raises SelectedIndexChanged, which calls SelecionaProva for
            // the first time.
            LoadExame();

            aquisicaoSerialAldara1.NewData += new Controller.AquisicaoSerialAldara.AquisicaoAldara_DataReceived(AquisicaoSerialAldara1_NewData);
            aquisicaoSerialAldara1.USB_Drop += new Controller.AquisicaoSerialAldara.USB_Down(AquisicaoSerialAldara1_USB_Drop);

            // Voice control starts only when both Avine checks pass. Otherwise the timer is
            // disabled and the sleep text is shown.
            if(Avine.GetAvineState() && Avine.GetAvineOnline() ) {
            
            try
            {
                reconhecedor.SetInputToDefaultAudioDevice();
                // Comandos.txt is a relative path, so it resolves against the current directory,
                // not the startup path used for the image. Each line becomes one phrase of a
                // Choices grammar.
                reconhecedor.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                reconhecedor.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(Reconhecedor_SpeechRecognized);
                reconhecedor.SpeechDetected += new EventHandler<SpeechDetectedEventArgs>(Reconhecedor_SpeechDetected);
                // Only the command engine starts listening, so the session begins awake. The wake
                // engine starts later, when the assistant goes to sleep.
                reconhecedor.RecognizeAsync(RecognizeMode.Multiple);

                iniciaReconhecimento.SetInputToDefaultAudioDevice();
                // Loads the same phrase list as the command engine. Its handler reacts only to the
                // three wake phrases.
                iniciaReconhecimento.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                iniciaReconhecimento.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(IniciaReconhecimento_SpeechRecognized);
                
                // The audio level drives the tint, and the start of speech output switches the
                // tint to the theme color.
                reconhecedor.AudioLevelUpdated += new EventHandler<AudioLevelUpdatedEventArgs>(Reconhecedor_AudioLevelUpdated);
                AvineSpeaker.SpeakStarted += new EventHandler<SpeakStartedEventArgs>(Avine_SpeakStarted);
            }
            catch (Exception exp)
            {
                // Any failure while setting up the engines leaves the form working without voice
                // control: the timeout timer is disabled and the sleep text is shown.
                Console.WriteLine("ERRO ao criar reconhecedor: " + exp.Message);
                timerSpeaking.Enabled = false;

                    wakeAvine = false;
            }
            }
            else
            {
                timerSpeaking.Enabled = false;

                    wakeAvine = false;
                }

            // The graph loop exits once FormClosing sets aquisicaoSerialAldara1 to null.
            Thread threadAtualizaInterfaceGrafica = new Thread(ThreadAtualizaInterfaceGrafica);   //Thread para atualizar o grafico, a aquisição e a animação da Avine
            // Above-normal priority and background status, so the redraw loop never keeps the
            // process alive after the form closes.
            threadAtualizaInterfaceGrafica.Priority = ThreadPriority.AboveNormal;
            threadAtualizaInterfaceGrafica.IsBackground = true;
            threadAtualizaInterfaceGrafica.Start();
        }
        #endregion

        #region Reconhecimento de Voz
        //Apenas animação da Avine RGB

        private void Avine_SpeakStarted(object sender, SpeakStartedEventArgs e)
        {
            // Colors the tint with the theme color while the synthesizer talks.
            // Reconhecedor_AudioLevelUpdated changes it back once speaking ends.
            colorAvine = ThemeColor.PrimaryColor;
        }

        private void Reconhecedor_AudioLevelUpdated(object sender, AudioLevelUpdatedEventArgs e)
        {
            // Skipped while speaking, so the assistant's own voice does not drive the tint.
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                // Maps an audio level of 0..100 to an alpha of 40..255. For a level of 50: 50/100
                // * 215 = 107.5, truncated to 107, plus 40 gives 147.
                int alpha = ((int)(40 + ((int)(((float)e.AudioLevel / 100.0f) * 215.0f))));
                colorAvine = Color.FromArgb(alpha, Color.White);
            }
        }

        //Método responsável por receber os dados reconhecidos e atribuir as ações referente aos comandos de voz

        private void IniciaReconhecimento_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            // Wake handler. It ignores input while the synthesizer speaks and results at or below
            // 0.50 confidence.
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                if (e.Result.Confidence > 0.50)
                {
                    string frase = e.Result.Text;   //Variável que guarda a frase reconhecida
                    if (frase == "avine" || frase == "eai avine" || frase == "ola avine")     //Se a frase for olá
                    {
                        // Resets the silence counter and restarts the timer, so the 30 tick
                        // countdown begins fresh with this wake-up.
                        recTimeOut = 0;

                        timerSpeaking.Start();

                        // Stops the wake engine before starting the command engine, so only one
                        // engine reacts from now on.
                        iniciaReconhecimento.RecognizeAsyncStop();

                        wakeAvine = true;

                        try
                        {
                            reconhecedor.RecognizeAsync(RecognizeMode.Multiple);
                        }
                        catch (Exception ex)
                        {
                            // If the command engine cannot start, the timer is stopped so it does
                            // not count toward a sleep that has no engine to switch from.
                            timerSpeaking.Stop();
                            Console.WriteLine(ex.ToString());
                        }

                        // Next(1, 5) returns 1 to 4, so each of the four replies can be chosen.
                        int randomNum = rdm.Next(1, 5);
                        if (randomNum == 1)
                            AvineSpeaker.SpeakAsync("Estou escutando");

                        else if (randomNum == 2)
                            AvineSpeaker.SpeakAsync("Estou de volta");

                        else if (randomNum == 3)
                            AvineSpeaker.SpeakAsync("Estou aqui");

                        else
                            AvineSpeaker.SpeakAsync("Estou pronta");
                    }
                }   //Fim do if que verificar se a frase foi assimilada corretamente.
            }   //Fim do if que verifica se a Avine está em fala
        }   //Fim do método

        /// <summary>
        /// Any detected speech, recognized or not, counts as activity and puts off the sleep
        /// timeout.
        /// </summary>
        private void Reconhecedor_SpeechDetected(object sender, SpeechDetectedEventArgs e)
        {
            recTimeOut = 0;
        }

        /// <summary>
        /// Shared by all handlers that pick a random reply.
        /// </summary>
        Random rdm = new Random();
        /// <summary>
        /// Command handler. It ignores input while the synthesizer speaks and results at or below
        /// 0.50 confidence. Recognized commands reset the silence counter, and many of them answer
        /// aloud only when the action succeeded.
        /// </summary>
        private void Reconhecedor_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                if (e.Result.Confidence > 0.50)
                {
                    recTimeOut = 0; //Zera o tempo para fazer a Avine ir embora
                    string frase = e.Result.Text;
                    int randomNum;
                    if (frase == "ola" || frase == "eai" || frase == "saudações")
                    {
                        // Next(1, 4) returns 1 to 3, so the last else takes the value 3.
                        randomNum = rdm.Next(1, 4);
                        if (randomNum == 1)
                            AvineSpeaker.SpeakAsync("Olá, estou aqui");

                        else if (randomNum == 2)
                            AvineSpeaker.SpeakAsync("Olá");

                        else
                            AvineSpeaker.SpeakAsync("Saudações");
                    }

                    else if (frase == "tudo bem" || frase == "como esta")
                    {
                        randomNum = rdm.Next(1, 4);
                        if (randomNum == 1)
                            AvineSpeaker.SpeakAsync("Estou bem");

                        else if (randomNum == 2)
                            AvineSpeaker.SpeakAsync("Que fase");

                        else
                            AvineSpeaker.SpeakAsync("Que dureza que dureza");
                    }

                    else if (frase == "tchau" || frase == "hibernar" || frase == "dormir" || frase == "descansar" || frase == "repousar")
                    {
                        randomNum = rdm.Next(1, 4);
                        if (randomNum == 1)
                            AvineSpeaker.SpeakAsync("Se precisar é só me chamar");

                        else if (randomNum == 2)
                            AvineSpeaker.SpeakAsync("Até breve");

                        else
                            AvineSpeaker.SpeakAsync("Tchau");


                        // Sleep command: the sleep text is shown, the timer stops, and listening
                        // moves from the command engine back to the wake engine.
                        wakeAvine = false;  //Tira Avine na tela

                        timerSpeaking.Stop();

                        recTimeOut = 0;

                        reconhecedor.RecognizeAsyncStop();  //Para com o reconhecimento

                        try     //Coloca o programa na disposição de escutar novamente caso ele tenha parado de escutar
                        {
                            // Restarts the wake engine. If it cannot start, the error is only
                            // logged and the assistant stays asleep with no engine listening.
                            iniciaReconhecimento.RecognizeAsync(RecognizeMode.Multiple);  //Começa a escutar de novo
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.ToString());
                        }
                    }

                    else if (frase == "iniciar" || frase == "gravar" || frase == "continuar" || frase == "prosseguir")
                    {
                        // While the caloric stopwatch is open, "iniciar" drives the stopwatch and
                        // not the recording. The call goes through the stopwatch form's Invoke so
                        // it runs on that form's thread.
                        if (formCronometro != null)
                        {
                            formCronometro.Invoke((MethodInvoker)delegate
                            {
                                if (formCronometro.Play())
                                {
                                    randomNum = rdm.Next(1, 4);
                                    if (randomNum == 1)
                                    {
                                        AvineSpeaker.SpeakAsync("Pronto");
                                    }
                                    else if (randomNum == 2)
                                    {
                                        AvineSpeaker.SpeakAsync("Feito");
                                    }
                                    else
                                    {
                                        AvineSpeaker.SpeakAsync("Tudo bem");
                                    }
                                }
                            });
                        }
                        else
                        {
                            // With no stopwatch open, starts the recording through the same Play
                            // used by the button. There is no reply when Play refuses.
                            if (Play())
                            {
                                // Next(1, 5) gives four replies, including one that names the
                                // start of recording.
                                randomNum = rdm.Next(1, 5);
                                if (randomNum == 1)
                                    AvineSpeaker.SpeakAsync("Pronto");

                                else if (randomNum == 2)
                                    AvineSpeaker.SpeakAsync("Feito");

                                else if (randomNum == 3)
                                    AvineSpeaker.SpeakAsync("Iniciando gravação");

                                else
                                    AvineSpeaker.SpeakAsync("Tudo bem");
                            }
                        }
                    }

                    else if (frase == "parar" || frase == "pausar")
                    {
                        // Same routing as "iniciar": the stopwatch when one is open, otherwise the
                        // recording. The reply is spoken only when Pause returns true.
                        if (formCronometro != null)
                        {
                            formCronometro.Invoke((MethodInvoker)delegate
                            {
                                if (formCronometro.Pause())
                                {
                                    randomNum = rdm.Next(1, 4);
                                    if (randomNum == 1)
                                    {
                                        AvineSpeaker.SpeakAsync("Pronto");
                                    }
                                    else if (randomNum == 2)
                                    {
                                        AvineSpeaker.SpeakAsync("Feito");
                                    }
                                    else
                                    {
                                        AvineSpeaker.SpeakAsync("Tudo bem");
                                    }
                                }
                            });
                        }
                        else
                        {
                            if (Pause())
                            {
                                randomNum = rdm.Next(1, 4);
                                if (randomNum == 1)
                                    AvineSpeaker.SpeakAsync("Pronto");

                                else if (randomNum == 2)
                                    AvineSpeaker.SpeakAsync("Feito");

                                else
                                    AvineSpeaker.SpeakAsync("Tudo bem");
                            }
                        }
                    }

                    else if (frase == "recomeçar" || frase == "refazer")
                    {
                        // Restarts the stopwatch when one is open. Otherwise RestartProva asks for
                        // confirmation, and the reply is spoken only when the user says yes.
                        if (formCronometro != null)
                        {
                            formCronometro.Invoke((MethodInvoker)delegate
                            {
                                formCronometro.Reiniciar();
                                randomNum = rdm.Next(1, 4);
                                if (randomNum == 1)
                                {
                                    AvineSpeaker.SpeakAsync("Pronto");
                                }
                                else if (randomNum == 2)
                                {
                                    AvineSpeaker.SpeakAsync("Feito");
                                }
                                else
                                {
                                    AvineSpeaker.SpeakAsync("Tudo bem");
                                }
                            });
                        }
                        else
                        {
                            if (RestartProva())
                            {
                                randomNum = rdm.Next(1, 4);
                                if (randomNum == 1)
                                    AvineSpeaker.SpeakAsync("Pronto");

                                else if (randomNum == 2)
                                    AvineSpeaker.SpeakAsync("Feito");

                                else
                                    AvineSpeaker.SpeakAsync("Tudo bem");
                            }
                        }
                    }
                    else if (frase == "finalizar" || frase == "fechar")
                    {
                        // Only closes an open stopwatch, pausing it first. With no stopwatch open
                        // this command does nothing.
                        if (formCronometro != null)
                        {
                            formCronometro.Invoke((MethodInvoker)delegate
                            {
                                formCronometro.Pause();
                                formCronometro.Close();
                            });
                        }
                    }
                    else if (frase == "proxima" || frase == "avançar")
                    {
                        // Ignored while a stopwatch is open. ProximaProva itself refuses while a
                        // recording is in progress.
                        if (formCronometro == null)
                            ProximaProva();
                    }

                    else if (frase == "Nistagmo Espontâneo" || frase == "Nistagmo Semi-Espontâneo" || frase == "Movimentos Sacádicos" || frase == "Rastreio Pendular" || frase == "Rastreio Optocinético" || frase == "Prpd" || frase == "Calórica")
                    {
                        // The combo is disabled during recording, so a spoken test name cannot
                        // switch tests mid-recording. Setting SelectedItem raises the same
                        // selection path as a click.
                        if (comboBoxProvas.Enabled)
                            comboBoxProvas.SelectedItem = frase;
                    }
                }   //Fim do if que verifica se a função foi assimilada corretamente.
            }   //Fim do if que verifica se a Avine está em fala
        }   //Fim do método


        /// <summary>
        /// Runs once a second. Thirty ticks without speech put the assistant to sleep, the same way
        /// the sleep command does, and turn listening back to the wake engine.
        /// </summary>
        private void timerSpeaking_Tick(object sender, EventArgs e)
        {
            recTimeOut++;
            // With the 1000 ms interval, 30 ticks make about 30 seconds of silence since the last
            // reset.
            if (recTimeOut >= 30)
            {
                reconhecedor.RecognizeAsyncStop();
                int randomNum = rdm.Next(1, 4);
                if (randomNum == 1)
                    AvineSpeaker.SpeakAsync("Se precisar é só me chamar");

                else if (randomNum == 2)
                    AvineSpeaker.SpeakAsync("Até breve");

                else
                    AvineSpeaker.SpeakAsync("Tchau");


                timerSpeaking.Stop();

                wakeAvine = false;

                recTimeOut = 0;
                try
                {
                    iniciaReconhecimento.RecognizeAsync(RecognizeMode.Multiple);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

            }
        }
        #endregion

        #region Aquisicao Serial
        /// <summary>
        /// On a USB drop, pauses the recording and shows the reconnect button. Invoke runs the
        /// visibility change on the form's thread, as the event may be raised elsewhere.
        /// </summary>
        private void AquisicaoSerialAldara1_USB_Drop(object source, EventArgs e)
        {
            Pause();
            this.Invoke((MethodInvoker)delegate { btReconectar.Visible = true; });
            MessageBox.Show("Conexão com o módulo Fenledor falhou. Certifique que o " +
                "equipamento está devidamente conectado e clique no botão 'Reconectar Serial'.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Handles each sample. now is in milliseconds, so now = 12500 gives 12.5 s. Samples are
        /// buffered only while the acquisition records and the time is below provaAtual.Tempo.
        /// Every sample is plotted either way.
        /// </summary>
        private async void AquisicaoSerialAldara1_NewData(object source, EventArgs e, double posicaoCanal1, double posicaoCanal2, double posicaoCanal3, long now)
        {
            try
            {
                tempoPercorrido = now / 1000f;
                if (aquisicaoSerialAldara1.isRecording)
                {
                    if (tempoPercorrido < provaAtual.Tempo)
                    {
                        // The stimulus window returns the reference point for this moment. Without
                        // the window, the last reference value is kept.
                        if (telaSecundaria != null)
                            referencia = telaSecundaria.SetTempoPercorrido(tempoPercorrido);
                        aquisicaoSerialAldara1.SetReferencia(referencia);
                        canal1Temp.Add(posicaoCanal1);
                        canal2Temp.Add(posicaoCanal2);
                        canal3Temp.Add(posicaoCanal3);
                        // Only the X coordinate of the reference is stored and plotted.
                        referenciaTemp.Add(referencia.X);
                        timesTemp.Add(tempoPercorrido);
                    }
                    else
                    {
                        // Time is up: pausing stops the buffering, clearing isRecording ends the
                        // progress loop, and the finishing work runs on a thread-pool task.
                        Pause();
                        isRecording = false;
                        await Task.Run(() => FinalizaGravacao());
                    }
                }
                // Also runs while not recording, so the graph keeps showing live signals between
                // recordings.
                graphControl1.AddValue((float)posicaoCanal1, (float)posicaoCanal2, (float)posicaoCanal3, referencia.X);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so all control updates at the end go through Invoke. Steps
        /// in order: reset the reference, fill the progress bar, append the buffered samples to the
        /// test's lists, clear the buffers, store the test, run its calculation, then show the
        /// results.
        /// </summary>
        private void FinalizaGravacao()
        {
            OnPlayState_Changed(new EventArgs(), false);
            AvineSpeaker.SpeakAsync("Gravação finalizada!");
            referencia = new PointF(0, 0);
            // Clears the reference in the acquisition view and the stimulus window, so the next
            // recording starts from (0,0).
            aquisicaoSerialAldara1.SetReferencia(new PointF(0, 0));
            if (telaSecundaria != null)
                telaSecundaria.SetReferencia(new PointF(0, 0));
            circularProgressBar1.AttValue(provaAtual.Tempo);
            // The five buffers have one entry per sample at the same index, so one loop over
            // canal1Temp.Count copies them all.
            for (int i = 0; i < canal1Temp.Count; i++)
            {
                provaAtual.Canal1.Add(canal1Temp[i]);
                provaAtual.Canal2.Add(canal2Temp[i]);
                provaAtual.Canal3.Add(canal3Temp[i]);
                provaAtual.CanalReferencia.Add(referenciaTemp[i]);
                provaAtual.Times.Add(timesTemp[i]);
            }
            // Clearing here keeps canal1Temp.Count at zero, so the next Play starts a new progress
            // loop.
            ClearVetoresTemporarios();
            // Storing happens before the calculation, so what is saved is the test with its
            // samples but before its results are computed.
            AdicionaProvaAoExame();
            // Prpd has analysis type "M" and uses the manual calculation. Saccades and pendular
            // tracking need no calculation settings. The others use configuracoesCalculosAldara.
            if (provaAtual.Text == "Prpd")
                provaAtual.CalculoManual();
            else if (provaAtual.Text == "Movimentos Sacádicos" || provaAtual.Text == "Rastreio Pendular")
                provaAtual.Calculo();
            else
                provaAtual.Calculo(configuracoesCalculosAldara);

            this.Invoke((MethodInvoker)delegate
            {
                resultados1.SetText(provaAtual.Resultados);
                // A finished Calórica shows the cold-caloric setup button, unless Calórica Gelada
                // is already finished.
                if (provaAtual.Text == "Calórica")
                {
                    if (!Model.Exame.ProvasFinalizadasAldara.ContainsKey("Calórica Gelada"))
                        btCaloricaGelada.Visible = true;
                }
                // Re-enabled here because Play disabled the combo for the whole recording.
                comboBoxProvas.Enabled = true;
                labelInstrucoes.Text = comboBoxProvas.Text;
                // Centers the label over the acquisition view: 554 + 310/2 - 92/2 = 663 for a 92
                // px label.
                labelInstrucoes.Left = aquisicaoSerialAldara1.Location.X + aquisicaoSerialAldara1.Width / 2 - labelInstrucoes.Width / 2;
                // A short-lived tray icon only to show a 3 second balloon. It is disposed when the
                // using block ends.
                using (NotifyIcon notificacao = new NotifyIcon())
                {
                    notificacao.Visible = true;
                    notificacao.Icon = SystemIcons.Information;
                    notificacao.BalloonTipText = "Gravação finalizada com sucesso!";
                    notificacao.BalloonTipTitle = "TelreVex";
                    notificacao.ShowBalloonTip(3000);
                }
            });
        }

        /// <summary>
        /// Empties all five buffers together so they stay parallel.
        /// </summary>
        private void ClearVetoresTemporarios()
        {
            canal1Temp.Clear();
            canal2Temp.Clear();
            canal3Temp.Clear();
            referenciaTemp.Clear();
            timesTemp.Clear();
        }
        #endregion

        #region Provas
        /// <summary>
        /// Setting the selection raises SelectedIndexChanged, which runs SelecionaProva. With no
        /// stored test the first entry is picked, and at form start the index goes from -1 to 0, so
        /// the event fires.
        /// </summary>
        private void LoadExame()
        {
            if (provaAtual != null)
                comboBoxProvas.SelectedItem = provaAtual.Text; //Exame de entrada, pegar nome da prova
            else
                comboBoxProvas.SelectedIndex = 0;
        }
        /// <summary>
        /// Ignored while the acquisition records. Otherwise any ongoing speech is cancelled, the
        /// acquisition is reset, the finished-tests dictionary is created when missing, the test is
        /// built and its name is spoken.
        /// </summary>
        private void ComboBoxProvas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!aquisicaoSerialAldara1.isRecording)
            {
                AvineSpeaker.SpeakAsyncCancelAll();
                aquisicaoSerialAldara1.Reset();
                if (Model.Exame.ProvasFinalizadasAldara == null) Model.Exame.ProvasFinalizadasAldara = new Dictionary<string, Prova>();
                SelecionaProva();
                AvineSpeaker.SpeakAsync(comboBoxProvas.SelectedItem.ToString());
            }
        }
        /// <summary>
        /// Last reference point. It is plotted with every sample and reset to (0,0) on selection
        /// and on finish.
        /// </summary>
        private PointF referencia = new PointF(0, 0);
        /// <summary>
        /// speaking is true while AtualizaInstrucoes runs, and Play and RestartProva refuse during
        /// that time. isSpeaking guards SpeakCommand against running twice at once.
        /// </summary>
        private bool speaking = false;
        private bool isSpeaking = false;
        /// <summary>
        /// Shows the instruction on the label, then speaks it, sometimes with clearer wording.
        /// Speak is synchronous, so the caller waits until the sentence ends. Callers pause the
        /// acquisition before calling and resume it after.
        /// </summary>
        private void AtualizaInstrucoes(string fala)
        {
            speaking = true;
            try
            {

                // Invoke blocks until the label has changed on the form's thread, since this
                // method runs on the loop's thread.
                this.Invoke((MethodInvoker)delegate
                    {
                        labelInstrucoes.Text = fala;
                        labelInstrucoes.Left = aquisicaoSerialAldara1.Location.X + aquisicaoSerialAldara1.Width / 2 - labelInstrucoes.Width / 2;
                    });


                if (provaAtual.Text == "Prpd")
                {
                    // During Prpd, the rotation routines are spoken as a single instruction, while
                    // the label keeps the routine name.
                    if (fala == "Canais laterais" || fala == "Cabeça para esquerda" || fala == "Cabeça para direita")
                        fala = "Rotacione a cadeira.";
                }
                else if (provaAtual.Text == "Nistagmo Espontâneo")
                {
                    if (fala == "Olhos Abertos")
                        fala = "Olhe fixamente para o objeto na tela.";
                }
                // Also runs when the label update fails, but not when an exception is thrown
                // before it.
                AvineSpeaker.Speak(fala);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            speaking = false;
        }

        /// <summary>
        /// BeginInvoke returns at once. Callers disable the buttons with it and then open the modal
        /// stopwatch on their own thread.
        /// </summary>
        private void BlockControls()
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                botaoPlay.Enabled = false;
                botaoRestart.Enabled = false;
                botaoProximaProva.Enabled = false;
            });
        }

        /// <summary>
        /// Called after the stopwatch closes, before the next routine is spoken and Play resumes.
        /// </summary>
        private void EnableControls()
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                botaoPlay.Enabled = true;
                botaoRestart.Enabled = true;
                botaoProximaProva.Enabled = true;
            });
        }

        /// <summary>
        /// Called by the progress loop every 500 ms. A rotinaAtual of -1 marks a test not yet
        /// started: the first call speaks the opening instruction and sets it to 0. Later calls
        /// compare tempoPercorrido with each routine's end time and move to the next routine,
        /// recording canal1Temp.Count as that routine's start index.
        /// </summary>
        private void SpeakCommand()
        {
            try
            {
                if (!isSpeaking)
                {
                    // Both the normal end and the catch clear the flag, so an exception does not
                    // block all later calls.
                    isSpeaking = true;
            if (provaAtual.Text == "Rastreio Pendular")
            {
                // Rastreio Pendular splits provaAtual.Tempo evenly across its routines.
                int rotAtual = RastreioPendular.rotinaAtual;
                if (rotAtual == -1)
                {
                    // The acquisition is paused while the instruction is spoken and restarted
                    // right after.
                    aquisicaoSerialAldara1.Pause();
                    String fala = "Persiga o objeto na tela.";
                    AtualizaInstrucoes(fala);    
                    RastreioPendular.rotinaAtual = 0;
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    if (!RastreioPendular.rotinas[rotAtual].completa)
                    {
                        int totalrotinas = RastreioPendular.rotinas.Count;
                        // With 2 routines and Tempo 30, routine 0 ends when (0+1)/2 * 30 = 15 s is
                        // reached. The float cast keeps the fraction from becoming an integer
                        // division.
                        if (tempoPercorrido >= (float)(rotAtual + 1) / totalrotinas * provaAtual.Tempo)
                        {
                            // Only moves on when a later routine exists. The last one runs until
                            // NewData stops the recording at Tempo.
                            if (rotAtual + 1 < RastreioPendular.rotinas.Count)
                            {
                                RastreioPendular.rotinas[rotAtual].completa = true;
                                // The routine's first sample is the next index to be written in
                                // the buffers, so the calculation can split the signal by routine.
                                RastreioPendular.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                RastreioPendular.rotinaAtual++;
                            }
                        }
                    }
                }
            }

            else if (provaAtual.Text == "Rastreio Optocinético")
            {
                // Same even split as the pendular test. With 4 routines and Tempo 40 the switches
                // fall at 10, 20 and 30 s. These routines carry no Duracao.
                int rotAtual = RastreioOptocinetico.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    String fala = "Olhe para as faixas brancas.";
                    AtualizaInstrucoes(fala);
                    RastreioOptocinetico.rotinaAtual = 0;
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    if (!RastreioOptocinetico.rotinas[rotAtual].completa)
                    {
                        int totalrotinas = RastreioOptocinetico.rotinas.Count;
                        if (tempoPercorrido >= (float)(rotAtual + 1) / totalrotinas * provaAtual.Tempo)
                        {
                            if (rotAtual + 1 < RastreioOptocinetico.rotinas.Count)
                            {
                                RastreioOptocinetico.rotinas[rotAtual].completa = true;
                                RastreioOptocinetico.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                RastreioOptocinetico.rotinaAtual++;
                            }
                        }
                    }
                }
            }
            else if (provaAtual.Text == "Movimentos Sacádicos")
            {
                // Has a single routine, so only the opening instruction is handled.
                int rotAtual = MovimentosSacadicos.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    MovimentosSacadicos.rotinaAtual = 0;
                    String fala = "Persiga o objeto na tela.";                    
                    AtualizaInstrucoes(fala);
                    aquisicaoSerialAldara1.Play();
                }
            }
            else if (provaAtual.Text == "Nistagmo Semi-Espontâneo")
            {
                // Same even split. SelecionaProva builds four routines, so Tempo 40 gives switches
                // at 10, 20 and 30 s.
                int rotAtual = NistagmoSemiEspontaneo.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    String fala = "Persiga o objeto na tela.";
                    AtualizaInstrucoes(fala);
                    NistagmoSemiEspontaneo.rotinaAtual = 0;
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    int totalrotinas = NistagmoSemiEspontaneo.rotinas.Count;
                    if (!NistagmoSemiEspontaneo.rotinas[rotAtual].completa)
                    {
                        if (tempoPercorrido >= (float)(rotAtual + 1) / totalrotinas * provaAtual.Tempo)
                        {
                            if (rotAtual + 1 < NistagmoSemiEspontaneo.rotinas.Count)
                            {
                                NistagmoSemiEspontaneo.rotinas[rotAtual].completa = true;
                                NistagmoSemiEspontaneo.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                NistagmoSemiEspontaneo.rotinaAtual++;
                            }
                        }
                    }
                }

            }
            else if (provaAtual.Text == "Nistagmo Espontâneo")
            {
                // Routines end at their own Duracao, compared with the total elapsed time. With 10
                // s open and 10 s closed, the switch comes at 10 s and the recording ends at Tempo
                // = 20 s.
                int rotAtual = NistagmoEspontaneo.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    NistagmoEspontaneo.rotinaAtual = 0;
                    // The first routine's text is spoken as the opening instruction, and the same
                    // happens at each switch.
                    String fala = NistagmoEspontaneo.rotinas[NistagmoEspontaneo.rotinaAtual].Text;
                    AtualizaInstrucoes(fala);
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    if (!NistagmoEspontaneo.rotinas[rotAtual].completa)
                    {
                        if (tempoPercorrido >= NistagmoEspontaneo.rotinas[rotAtual].Duracao)
                        {
                            if (rotAtual + 1 < NistagmoEspontaneo.rotinas.Count)
                            {
                                NistagmoEspontaneo.rotinas[rotAtual].completa = true;
                                NistagmoEspontaneo.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                NistagmoEspontaneo.rotinaAtual++;
                                aquisicaoSerialAldara1.Pause();
                                String fala = NistagmoEspontaneo.rotinas[NistagmoEspontaneo.rotinaAtual].Text;
                                AtualizaInstrucoes(fala);
                                aquisicaoSerialAldara1.Play();
                            }
                        }
                    }
                }
            }
            else if (provaAtual.Text == "Prpd")
            {
                // Six routines alternate pre and rotation phases. The thresholds add up: with Pre
                // 10 and Rotation 20, the switches fall at 10, 30, 40, 60 and 70 s, and Tempo is
                // 90.
                int rotAtual = Prpd.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    Prpd.rotinaAtual = 0;
                    String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                    AtualizaInstrucoes(fala);
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    if (rotAtual + 1 < Prpd.rotinas.Count)
                    {
                        // Each branch also checks the completa flag of a fixed routine index, so
                        // each threshold fires only once, in order.
                        if (tempoPercorrido >= configuracoes.TempoPrpdPre && !Prpd.rotinas[0].completa)
                        {
                            Prpd.rotinas[rotAtual].completa = true;
                            Prpd.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Prpd.rotinaAtual++;
                            aquisicaoSerialAldara1.Pause();
                            String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (tempoPercorrido >= configuracoes.TempoPrpdPre + configuracoes.TempoPrpdRotacao && !Prpd.rotinas[1].completa)
                        {
                            Prpd.rotinas[rotAtual].completa = true;
                            Prpd.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Prpd.rotinaAtual++;
                            // After a rotation phase, the full Pause also resets the Play button,
                            // so the operator must press Play to start the next pre phase.
                            Pause();
                            String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                        }
                        else if (tempoPercorrido >= 2 * configuracoes.TempoPrpdPre + configuracoes.TempoPrpdRotacao && !Prpd.rotinas[2].completa)
                        {
                            Prpd.rotinas[rotAtual].completa = true;
                            Prpd.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Prpd.rotinaAtual++;
                            aquisicaoSerialAldara1.Pause();
                            String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (tempoPercorrido >= 2 * configuracoes.TempoPrpdPre + 2 * configuracoes.TempoPrpdRotacao && !Prpd.rotinas[3].completa)
                        {
                            Prpd.rotinas[rotAtual].completa = true;
                            Prpd.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Prpd.rotinaAtual++;
                            Pause();
                            String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                        }
                        else if (tempoPercorrido >= 3 * configuracoes.TempoPrpdPre + 2 * configuracoes.TempoPrpdRotacao && !Prpd.rotinas[4].completa)
                        {
                            Prpd.rotinas[rotAtual].completa = true;
                            Prpd.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Prpd.rotinaAtual++;
                            aquisicaoSerialAldara1.Pause();
                            String fala = Prpd.rotinas[Prpd.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                    }
                }
            }
            else if (provaAtual.Text == "Calórica")
            {
                // Thirteen routines in four blocks: stimulation, post, fixation, with one pre
                // phase at the start. Stimulations are done during the modal stopwatch, while
                // recording is paused. With Pre 30, Post 60 and Fixation 10, the switches fall at
                // 30, 90, 100, 160, 170, 230 and 240 s, and Tempo is 310.
                int rotAtual = Calorica.rotinaAtual;
                if (rotAtual == -1)
                {
                    aquisicaoSerialAldara1.Pause();
                    Calorica.rotinaAtual = 0;
                    String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                    AtualizaInstrucoes(fala);
                    aquisicaoSerialAldara1.Play();
                }
                else
                {
                    if (rotAtual + 1 < Calorica.rotinas.Count)
                    {
                        // End of the pre phase: the stimulation routine is started and marked
                        // complete at once, and the next post routine gets its start index before
                        // the stopwatch opens.
                        if (!Calorica.rotinas[0].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre)
                        {
                            Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            rotAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);

                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            BlockControls();
                            formCronometro = new FormCronometroCalorica();
                            formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                            formCronometro.TopMost = true;
                            formCronometro.BringToFront();
                            // ShowDialog blocks this loop thread until the stopwatch closes, by
                            // its own time-out, by voice or by the user. The next instruction is
                            // then spoken and recording resumes.
                            formCronometro.ShowDialog();
                            formCronometro = null;
                            EnableControls();
                            fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            Play();
                        }
                        else if (!Calorica.rotinas[2].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + configuracoes.TempoCaloricaPos)
                        {
                            aquisicaoSerialAldara1.Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (!Calorica.rotinas[3].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao)
                        {
                            Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            rotAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);

                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            BlockControls();
                            formCronometro = new FormCronometroCalorica();
                            formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                            formCronometro.TopMost = true;
                            formCronometro.BringToFront();
                            formCronometro.ShowDialog();
                            formCronometro = null;
                            EnableControls();
                            fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            Play();
                        }
                        else if (!Calorica.rotinas[5].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 2 * configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao)
                        {
                            aquisicaoSerialAldara1.Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (!Calorica.rotinas[6].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 2 * configuracoes.TempoCaloricaPos + 2 * configuracoes.TempoCaloricaFixacao)
                        {
                            Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            rotAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);

                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            BlockControls();
                            formCronometro = new FormCronometroCalorica();
                            formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                            formCronometro.TopMost = true;
                            formCronometro.BringToFront();
                            formCronometro.ShowDialog();
                            formCronometro = null;
                            EnableControls();
                            fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            Play();
                        }
                        else if (!Calorica.rotinas[8].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 3 * configuracoes.TempoCaloricaPos + 2 * configuracoes.TempoCaloricaFixacao)
                        {
                            aquisicaoSerialAldara1.Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (!Calorica.rotinas[9].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 3 * configuracoes.TempoCaloricaPos + 3 * configuracoes.TempoCaloricaFixacao)
                        {
                            Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            rotAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);

                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            BlockControls();
                            formCronometro = new FormCronometroCalorica();
                            formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                            formCronometro.TopMost = true;
                            formCronometro.BringToFront();
                            formCronometro.ShowDialog();
                            formCronometro = null;
                            EnableControls();
                            fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            Play();
                        }
                        else if (!Calorica.rotinas[11].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 4 * configuracoes.TempoCaloricaPos + 3 * configuracoes.TempoCaloricaFixacao)
                        {
                            aquisicaoSerialAldara1.Pause();
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            Calorica.rotinaAtual++;
                            String fala = Calorica.rotinas[Calorica.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (!Calorica.rotinas[12].completa && tempoPercorrido >= configuracoes.TempoCaloricaPre + 4 * configuracoes.TempoCaloricaPos + 4 * configuracoes.TempoCaloricaFixacao)
                        {
                            Calorica.rotinas[rotAtual].completa = true;
                            Calorica.rotinaAtual++;
                        }
                    }
                }
            }
            else if (provaAtual.Text == "Calórica Gelada")
            {
                // Unlike Calórica, the first routine is a stimulation, so the stopwatch opens
                // right at start. Each selected ear adds stimulation, post and fixation. With Post
                // 60 and Fixation 10 and both ears, the switches fall at 60, 70 and 130 s, and
                // Tempo is 140.
                int rotAtual = CaloricaGelada.rotinaAtual;

                if (rotAtual == -1)
                {
                    Pause();
                    CaloricaGelada.rotinaAtual = 0;
                    rotAtual = 0;
                    String fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                    AtualizaInstrucoes(fala);
                    BlockControls();
                    formCronometro = new FormCronometroCalorica();
                    formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                    formCronometro.TopMost = true;
                    formCronometro.BringToFront();
                    formCronometro.ShowDialog();
                    formCronometro = null;
                    // The stimulation is marked complete after the stopwatch closes, and the post
                    // routine starts at the current buffer size.
                    CaloricaGelada.rotinas[rotAtual].completa = true;
                    CaloricaGelada.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                    CaloricaGelada.rotinaAtual++;
                    EnableControls();
                    fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                    AtualizaInstrucoes(fala);
                    Play();
                }
                else
                {
                    if (rotAtual + 1 < CaloricaGelada.rotinas.Count)
                    {
                        // End of the first post phase: switches to the fixation routine with only
                        // a short pause.
                        if (!CaloricaGelada.rotinas[1].completa && tempoPercorrido >= configuracoes.TempoCaloricaPos)
                        {
                            aquisicaoSerialAldara1.Pause();
                            CaloricaGelada.rotinas[rotAtual].completa = true;
                            CaloricaGelada.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                            CaloricaGelada.rotinaAtual++;
                            String fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                            AtualizaInstrucoes(fala);
                            aquisicaoSerialAldara1.Play();
                        }
                        else if (!CaloricaGelada.rotinas[2].completa && tempoPercorrido >= configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao)
                        {
                            // With one ear there are three routines, so the fixation end only
                            // marks the current routine complete. With two, the second ear's
                            // stimulation and stopwatch follow.
                            if (CaloricaGelada.rotinas.Count == 3)
                            {
                                CaloricaGelada.rotinas[rotAtual].completa = true;
                                CaloricaGelada.rotinaAtual++;
                            }
                            else
                            {
                                Pause();
                                CaloricaGelada.rotinas[rotAtual].completa = true;
                                CaloricaGelada.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                CaloricaGelada.rotinaAtual++;
                                rotAtual++;
                                String fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                                AtualizaInstrucoes(fala);

                                CaloricaGelada.rotinas[rotAtual].completa = true;
                                CaloricaGelada.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                CaloricaGelada.rotinaAtual++;
                                BlockControls();
                                formCronometro = new FormCronometroCalorica();
                                formCronometro.Tempo_Esgotado += FormCronometro_Tempo_Esgotado;
                                formCronometro.TopMost = true;
                                formCronometro.BringToFront();
                                formCronometro.ShowDialog();
                                formCronometro = null;
                                EnableControls();
                                fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                                AtualizaInstrucoes(fala);
                                Play();
                            }
                        }
                        else if (CaloricaGelada.rotinas.Count == 6)
                        {
                            // Only with both ears: the second post phase ends at 2 * Post +
                            // Fixation, and the final fixation ends at Tempo.
                            if (!CaloricaGelada.rotinas[4].completa && tempoPercorrido >= 2 * configuracoes.TempoCaloricaPos + configuracoes.TempoCaloricaFixacao)
                            {
                                aquisicaoSerialAldara1.Pause();
                                CaloricaGelada.rotinas[rotAtual].completa = true;
                                CaloricaGelada.rotinas[rotAtual + 1].indexInit = canal1Temp.Count;
                                CaloricaGelada.rotinaAtual++;
                                String fala = CaloricaGelada.rotinas[CaloricaGelada.rotinaAtual].Text;
                                AtualizaInstrucoes(fala);
                                aquisicaoSerialAldara1.Play();
                            }
                            else if (!CaloricaGelada.rotinas[5].completa && tempoPercorrido >= 2 * configuracoes.TempoCaloricaPos + 2 * configuracoes.TempoCaloricaFixacao)
                            {
                                CaloricaGelada.rotinas[rotAtual].completa = true;
                                CaloricaGelada.rotinaAtual++;
                            }
                        }
                    }
                }
            }
                    // Reached when every branch has returned normally, so the next 500 ms call may
                    // run.
                    isSpeaking = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                isSpeaking = false;
            }
        }

        /// <summary>
        /// Raised when the stopwatch runs out. Close goes through the stopwatch's own Invoke, which
        /// ends its ShowDialog and lets SpeakCommand go on.
        /// </summary>
        private void FormCronometro_Tempo_Esgotado(object source, EventArgs e)
        {
            if (formCronometro != null)
            {
                formCronometro.Invoke((MethodInvoker)delegate
                {
                    formCronometro.Close();
                });
            }
        }

        /// <summary>
        /// A test is saved only once per name. A repeated finish with the same name changes neither
        /// the dictionary nor the database. The user is told when the database does not take it.
        /// </summary>
        private void AdicionaProvaAoExame()
        {
            // A null dictionary means no test was ever selected, so nothing is stored.
            if (Model.Exame.ProvasFinalizadasAldara != null)
            {
                if (!Model.Exame.ProvasFinalizadasAldara.ContainsKey(provaAtual.Text))
                {
                    Model.Exame.ProvasFinalizadasAldara.Add(provaAtual.Text, provaAtual);
                    if (!examesDAO.InserirProvaAoExame(provaAtual, idExame, idPaciente))
                        MessageBox.Show("Não foi possível salvar a prova " + provaAtual.Text + " no banco de dados.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        /// <summary>
        /// Rebuilds provaAtual from a fresh settings object, with empty sample lists and no
        /// results. Routine lists are static and only filled when empty, so they keep their content
        /// from earlier selections. The test is then sent to the stimulus window, and the results
        /// and progress bar show either the stored finished test or a clean start.
        /// </summary>
        private void SelecionaProva()
        {
            // Rereading the settings each time picks up changes made since the last selection.
            configuracoes = new Controller.ConfiguracoesAldara();

            if (comboBoxProvas.Text == ("Nistagmo Espontâneo"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.NistagmoEspontaneo(idExame, idPaciente) { Tempo = configuracoes.TempoNistagmoOA + configuracoes.TempoNistagmoOF, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Nistagmo Espontâneo", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                // Two routines, open then closed, whose Duracao values add up to Tempo.
                if (NistagmoEspontaneo.rotinas.Count == 0)
                {
                    NistagmoEspontaneo.rotinas.Add(new NistagmoEspontaneo.Rotina() { Text = "Olhos Abertos", Duracao = configuracoes.TempoNistagmoOA });
                    NistagmoEspontaneo.rotinas.Add(new NistagmoEspontaneo.Rotina() { Text = "Olhos Fechados", Duracao = configuracoes.TempoNistagmoOF });
                }
            }
            else if (comboBoxProvas.Text == ("Nistagmo Semi-Espontâneo"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.NistagmoSemiEspontaneo(idExame, idPaciente) { Tempo = configuracoes.TempoNistagmoSemi, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Nistagmo Semi-Espontâneo", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                if (NistagmoSemiEspontaneo.rotinas.Count == 0)
                {
                    // Four equal quarters of Tempo: with Tempo 40, each routine lasts 10 s.
                    NistagmoSemiEspontaneo.rotinas.Add(new NistagmoSemiEspontaneo.Rotina() { Text = "Esquerda", Duracao = (float)(provaAtual.Tempo) / 4 });
                    NistagmoSemiEspontaneo.rotinas.Add(new NistagmoSemiEspontaneo.Rotina() { Text = "Direita", Duracao = (float)(provaAtual.Tempo) / 4 });
                    NistagmoSemiEspontaneo.rotinas.Add(new NistagmoSemiEspontaneo.Rotina() { Text = "Baixo", Duracao = (float)(provaAtual.Tempo) / 4 });
                    NistagmoSemiEspontaneo.rotinas.Add(new NistagmoSemiEspontaneo.Rotina() { Text = "Cima", Duracao = (float)(provaAtual.Tempo) / 4 });
                }
            }
            else if (comboBoxProvas.Text == ("Movimentos Sacádicos"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.MovimentosSacadicos(idExame, idPaciente) { Tempo = 12, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Movimentos Sacádicos", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                // Fixed 12 s test with one routine covering all of it.
                if (MovimentosSacadicos.rotinas.Count == 0)
                {
                    MovimentosSacadicos.rotinas.Add(new MovimentosSacadicos.Rotina() { Text = "Rotina única", Duracao = provaAtual.Tempo });
                }
            }
            else if (comboBoxProvas.Text == "Rastreio Pendular")
            {
                //Inicializando configurações da prova
                provaAtual = new Model.RastreioPendular(idExame, idPaciente) { Tempo = configuracoes.TempoPendular, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Rastreio Pendular", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                float duracao = provaAtual.Tempo;
                // When a second amplitude is enabled, each of the two routines takes half of
                // Tempo.
                if (configuracoes.Amplitude2PendularCheck) duracao = duracao / 2;

                if (RastreioPendular.rotinas.Count == 0)
                {
                    // The frequency setting is stored in tenths, so a setting of 5 becomes 0.5.
                    RastreioPendular.rotinas.Add(new RastreioPendular.Rotina()
                    { Text = "Amplitude " + configuracoes.Amplitude1Pendular.ToString(), Duracao = duracao, Amplitude = configuracoes.Amplitude1Pendular, Frequencia = ((float)(configuracoes.FrequenciaPendular) / 10f) });
                }
                // Adds the second amplitude only when exactly one routine exists, so selecting the
                // test again does not add it twice.
                if (configuracoes.Amplitude2PendularCheck && RastreioPendular.rotinas.Count == 1)
                {
                    RastreioPendular.rotinas.Add(new RastreioPendular.Rotina()
                    { Text = "Amplitude " + configuracoes.Amplitude2Pendular.ToString(), Duracao = duracao, Amplitude = configuracoes.Amplitude2Pendular, Frequencia = ((float)(configuracoes.FrequenciaPendular) / 10f) });
                }
            }
            else if (comboBoxProvas.Text == ("Rastreio Optocinético"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.RastreioOptocinetico(idExame, idPaciente) { Tempo = configuracoes.TempoOpto, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Rastreio Optocinético", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                if (RastreioOptocinetico.rotinas.Count == 0)
                {
                    // Left and right routines at the first amplitude. SpeakCommand gives each an
                    // equal share of Tempo.
                    RastreioOptocinetico.rotinas.Add(new RastreioOptocinetico.Rotina()
                    { Text = "Esquerda", Amplitude = configuracoes.Amplitude1Opto });
                    RastreioOptocinetico.rotinas.Add(new RastreioOptocinetico.Rotina()
                    { Text = "Direita ", Amplitude = configuracoes.Amplitude1Opto });
                }
                // Adds the second-amplitude pair only when exactly the first pair exists.
                if (configuracoes.Amplitude2OptoCheck && RastreioOptocinetico.rotinas.Count == 2)
                {
                    RastreioOptocinetico.rotinas.Add(new RastreioOptocinetico.Rotina()
                    { Text = "Esquerda 2", Amplitude = configuracoes.Amplitude2Opto });
                    RastreioOptocinetico.rotinas.Add(new RastreioOptocinetico.Rotina()
                    { Text = "Direita 2", Amplitude = configuracoes.Amplitude2Opto });
                }
            }
            else if (comboBoxProvas.Text == ("Prpd"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.Prpd(idExame, idPaciente) { Tempo = 3 * configuracoes.TempoPrpdPre + 3 * configuracoes.TempoPrpdRotacao, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Prpd", Resultados = "", ProvaAlterada = false, TipoAnalise = "M" };

                if (Prpd.rotinas.Count == 0)
                {
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Pré canais laterais", Duracao = configuracoes.TempoPrpdPre });
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Canais laterais", Duracao = configuracoes.TempoPrpdRotacao });
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Pré cabeça para esquerda", Duracao = configuracoes.TempoPrpdPre });
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Cabeça para esquerda", Duracao = configuracoes.TempoPrpdRotacao });
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Pré cabeça para direita", Duracao = configuracoes.TempoPrpdPre });
                    Prpd.rotinas.Add(new Prpd.Rotina() { Text = "Cabeça para direita", Duracao = configuracoes.TempoPrpdRotacao });
                }
            }
            else if (comboBoxProvas.Text == ("Calórica"))
            {
                //Inicializando configurações da prova
                provaAtual = new Model.Calorica(idExame, idPaciente) { Tempo = configuracoes.TempoCaloricaPre + 4 * configuracoes.TempoCaloricaPos + 4 * configuracoes.TempoCaloricaFixacao, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Calórica", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };

                if (Calorica.rotinas.Count == 0)
                {
                    // The setting picks whether the warm or the cold pair is recorded first. The
                    // ear order inside each pair follows the order shown.
                    if (configuracoes.PrimeiraCalorica == "Quente")
                    {
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pré Calórica", Duracao = configuracoes.TempoCaloricaPre });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Direita Quente" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Direita Quente", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Direita Quente", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Esquerda Quente" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Esquerda Quente", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Esquerda Quente", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Esquerda Fria" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Esquerda Fria", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Esquerda Fria", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Direita Fria" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Direita Fria", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Direita Fria", Duracao = configuracoes.TempoCaloricaFixacao });
                    }
                    else
                    {
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pré Calórica", Duracao = configuracoes.TempoCaloricaPre });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Direita Fria" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Direita Fria", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Direita Fria", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Esquerda Fria" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Esquerda Fria", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Esquerda Fria", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Esquerda Quente" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Esquerda Quente", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Esquerda Quente", Duracao = configuracoes.TempoCaloricaFixacao });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Estimulação Orelha Direita Quente" });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Pós Orelha Direita Quente", Duracao = configuracoes.TempoCaloricaPos });
                        Calorica.rotinas.Add(new Calorica.Rotina() { Text = "Fixação Orelha Direita Quente", Duracao = configuracoes.TempoCaloricaFixacao });
                    }
                }
            }
            else if (comboBoxProvas.Text == ("Calórica Gelada"))
            {
                // The number of ears is read from the routine count: 3 gives one and 6 gives two.
                // Any other count gives 0, and so a Tempo of 0.
                int stepsPergunta = 0;
                if (CaloricaGelada.rotinas.Count == 3)
                    stepsPergunta = 1;
                else if (CaloricaGelada.rotinas.Count == 6)
                    stepsPergunta = 2;

                //Inicializando configurações da prova
                provaAtual = new Model.CaloricaGelada(idExame, idPaciente) { Tempo = stepsPergunta * configuracoes.TempoCaloricaPos + stepsPergunta * configuracoes.TempoCaloricaFixacao, Canal1 = new List<double>(), Canal2 = new List<double>(), Canal3 = new List<double>(), CanalReferencia = new List<double>(), Times = new List<double>(), Text = "Calórica Gelada", Resultados = "", ProvaAlterada = false, TipoAnalise = "A" };
            }

            // Sends the name and duration to the stimulus window, which uses them to produce the
            // reference during recording.
            if (telaSecundaria != null)
                telaSecundaria.SetProva(provaAtual.Text, provaAtual.Tempo);
            labelInstrucoes.Text = provaAtual.Text;
            // Centers the label after its text changes, using the same formula as elsewhere.
            labelInstrucoes.Left = aquisicaoSerialAldara1.Location.X + aquisicaoSerialAldara1.Width / 2 - labelInstrucoes.Width / 2;
            // A finished test shows its stored results and a full progress bar. Play then refuses
            // to record it until it is restarted.
            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(provaAtual.Text))
            {
                resultados1.SetText(Model.Exame.ProvasFinalizadasAldara[provaAtual.Text].Resultados);
                circularProgressBar1.maxValue = provaAtual.Tempo;
                circularProgressBar1.AttValue(provaAtual.Tempo);
            }
            else
            {
                provaAtual.Resultados = "";
                resultados1.SetText("");
                circularProgressBar1.maxValue = provaAtual.Tempo;
                circularProgressBar1.AttValue(0);
            }
            referencia = new PointF(0, 0);
            // Tells subscribers that no recording is running for the newly selected test.
            OnPlayState_Changed(new EventArgs(), false);
        }
        #endregion

        #region Botões play, próxima prova, reiniciar prova
        /// <summary>
        /// The button caption is the state: "Play" starts or resumes, any other caption pauses.
        /// </summary>
        private void BotaoPlay_Click(object sender, EventArgs e)
        {
            if (botaoPlay.text == "Play")
                Play();
            else
                Pause();
        }
        /// <summary>
        /// Refuses, returning false, when the acquisition already records, the port is closed, the
        /// test is already finished, or an instruction is being spoken. Only the first refusal
        /// returns silently; the next two show a message, and while speaking no message is shown.
        /// </summary>
        private bool Play()
        {
            if (!aquisicaoSerialAldara1.isRecording)
            {
                if (aquisicaoSerialAldara1.isOpen)
                {
                    if (!Model.Exame.ProvasFinalizadasAldara.ContainsKey(provaAtual.Text) && !speaking)
                    {
                        // The combo stays disabled until the recording finishes or is restarted,
                        // so the test cannot change mid-recording.
                        comboBoxProvas.Enabled = false;
                        botaoPlay.text = "Pause";
                        botaoPlay.Invalidate();
                        isRecording = true;
                        aquisicaoSerialAldara1.Play();

                        // With empty buffers this is a fresh recording and a new progress loop
                        // starts. On resume the old loop is still running, because Pause left
                        // isRecording true.
                        if (canal1Temp.Count == 0)
                        {
                            Thread threadTempoReal = new Thread(ThreadAtualizaInterface);      //Thread para atualizar circularprogressbar(tempo) a cada 0.5s
                            threadTempoReal.IsBackground = true;
                            threadTempoReal.Start();
                        }
                        OnPlayState_Changed(new EventArgs(), true);
                        // The stimulus window resumes together with the acquisition, so reference
                        // and samples stay in step.
                        if (telaSecundaria != null)
                            telaSecundaria.Play();
                        return true;
                    }
                    else if (!speaking)
                    {
                        MessageBox.Show("Para executar essa operação, finalize ou reinicie a gravação atual.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    return false;
                }
                else
                {
                    MessageBox.Show("Reconecte o módulo Fenledor para iniciar uma gravação.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Stops only the acquisition and the stimulus window and resets the caption. isRecording
        /// stays true, so the progress loop and SpeakCommand keep running. Returns false when
        /// nothing was recording.
        /// </summary>
        private bool Pause()
        {
            if (aquisicaoSerialAldara1.isRecording)
            {
                aquisicaoSerialAldara1.Pause();
                if (telaSecundaria != null)
                    telaSecundaria.Pause();
                botaoPlay.text = "Play";
                botaoPlay.Invalidate();
                return true;
            }
            return false;
        }

        private void BotaoProximaProva_Click(object sender, EventArgs e)
        {
            ProximaProva();
        }
        /// <summary>
        /// Moves to the next combo entry, which triggers SelecionaProva. At the last entry it
        /// returns false with no message. While a recording is in progress, even paused, the user
        /// is told to finish or restart first.
        /// </summary>
        private bool ProximaProva()
        {
            if (!aquisicaoSerialAldara1.isRecording && !isRecording)
            {
                if (comboBoxProvas.SelectedIndex < comboBoxProvas.Items.Count - 1)
                {
                    // Changing the index raises SelectedIndexChanged, which builds the next test.
                    comboBoxProvas.SelectedIndex++;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (isRecording)
            {
                MessageBox.Show("Antes de avançar para a próxima prova, termine ou reinicie a gravação atual.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return false;
        }

        private void BotaoRestart_Click(object sender, EventArgs e)
        {
            RestartProva();
        }
        /// <summary>
        /// Only while the acquisition is stopped and nothing is being spoken. After a Yes, it
        /// clears the buffers, the test's data and any stored finished copy, then builds the test
        /// again from fresh settings.
        /// </summary>
        private bool RestartProva()
        {
            if (!aquisicaoSerialAldara1.isRecording && !speaking)
            {
                if (MessageBox.Show("Deseja realmente reiniciar a prova atual? Todos os dados gravados para a prova selecionada serão excluídos.", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    Pause();
                    // Clearing the flag also ends the progress loop, and the empty buffers make
                    // the next Play start a new one.
                    isRecording = false;
                    aquisicaoSerialAldara1.Reset();
                    comboBoxProvas.Enabled = true;
                    ClearVetoresTemporarios();
                    provaAtual.ClearGeral();
                    // Must run before SelecionaProva, which would otherwise find the test still
                    // finished and show its old results.
                    ApagaDados();
                    SelecionaProva();
                    aquisicaoSerialAldara1.SetReferencia(new PointF(0, 0));
                    return true;
                }
                else return false;
            }
            else
            {
                MessageBox.Show("Antes de reiniciar a prova, finalize ou pause a gravação.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
        /// <summary>
        /// Removes the finished test from the dictionary and from the database, only when it was
        /// stored.
        /// </summary>
        private void ApagaDados()
        {
            if (Model.Exame.ProvasFinalizadasAldara.ContainsKey(provaAtual.Text))
            {
                Model.Exame.ProvasFinalizadasAldara.Remove(provaAtual.Text);
                examesDAO.ExcluirProvaExame(provaAtual.Text, idExame, idPaciente);
            }
        }
        #endregion

        #region Botões Conectar Equipamento e Tela Secundaria
        /// <summary>
        /// aquisicaoSerialAldara1 is set to null so the graph loop ends on its next pass. The
        /// stimulus screen is closed here because it is a separate top-level window.
        /// </summary>
        private void FormMonitoramento_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the flag first lets the progress loop end. The speech engines stop before
            // the serial port closes.
            isRecording = false;
            reconhecedor.RecognizeAsyncStop();
            iniciaReconhecimento.RecognizeAsyncStop();
            OnPlayState_Changed(new EventArgs(), false);
            if (aquisicaoSerialAldara1.isOpen) aquisicaoSerialAldara1.CloseSerial();
            // Setting the field to null after disposing makes the redraw loop return on its next
            // pass.
            if (aquisicaoSerialAldara1 != null) aquisicaoSerialAldara1.Dispose();
            aquisicaoSerialAldara1 = null;
            if (telaSecundaria != null)
            {
                // Closing the window raises TelaSecundaria_FormClosing, which only shows a button
                // on this closing form.
                telaSecundaria.Close();
                telaSecundaria.Dispose();
            }
            telaSecundaria = null;

        }
        private void btReconectar_Click(object sender, EventArgs e)
        {
            ReconectarFenledor();
        }
        /// <summary>
        /// Pauses first, so no recording runs across the reconnect. LoadSerial closes and reopens
        /// the port, and the button is hidden only on success.
        /// </summary>
        private void ReconectarFenledor()
        {
            Pause();
            if (LoadSerial())
            {
                btReconectar.Visible = false;
                MessageBox.Show("Reconectado com sucesso ao módulo Fenledor.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Hides the button only when the stimulus window was opened again.
        /// </summary>
        private void btReconectarTV_Click(object sender, EventArgs e)
        {
            if (AbreSegundaTela())
                btReconectarTV.Visible = false;
        }
        #endregion

        #region Finaliza Exame
        /// <summary>
        /// Refused while isRecording is true, including a paused recording. After confirmation,
        /// ExameFinalizado is raised before the form closes.
        /// </summary>
        private void btFinalizar_Click(object sender, EventArgs e)
        {
            if (!isRecording)
            {
                if (MessageBox.Show("O exame será finalizado. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    OnExameFinalizado(new EventArgs());
                    Close();
                    Dispose();
                }
            }
            else
                MessageBox.Show("Finalize ou reinicie a gravação para continuar.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region Caloria Gelada
        /// <summary>
        /// The options dialog reports the chosen ears through SelecaoCompletaOpcoes, which builds
        /// the cold-caloric routines.
        /// </summary>
        private void btCaloricaGelada_Click(object sender, EventArgs e)
        {
            FormOpcoesCaloricaGelada form = new FormOpcoesCaloricaGelada();
            form.SelecaoCompletaOpcoes += FormOpcoesCaloricaGelada_SelecaoCompletaOpcoes;
            form.ShowDialog();
        }
        #endregion

        #region Manual
        private void botaoHelp_Click(object sender, EventArgs e)
        {
            ExibeManual();
        }

        /// <summary>
        /// Opens the manual PDF in the startup folder through the associated program. The arguments
        /// ask the viewer to open it at page 30.
        /// </summary>
        private void ExibeManual()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            string startupPath = Application.StartupPath;
            startInfo.FileName = startupPath + "\\ManualFenledor.pdf";
            process.StartInfo = startInfo;
            process.StartInfo.Arguments = "/A \"page=30\"";
            process.Start();
        }
        #endregion

        /// <summary>
        /// Acts only when at least one ear was chosen. It adds the test to the combo, and when no
        /// routines exist it builds three routines per ear, left first, then hides the setup
        /// button.
        /// </summary>
        private void FormOpcoesCaloricaGelada_SelecaoCompletaOpcoes(object source, EventArgs e, bool orelhaEsquerdaCheck, bool orelhaDireitaCheck)
        {
            if (orelhaEsquerdaCheck | orelhaDireitaCheck)
            {
                comboBoxProvas.Items.Add("Calórica Gelada");
                if (CaloricaGelada.rotinas.Count == 0)
                {
                    if (orelhaEsquerdaCheck)
                    {
                        // Each ear adds stimulation, post and fixation routines. SelecionaProva
                        // and SpeakCommand depend on these counts of 3 or 6.
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Estimulação Orelha Esquerda Gelada" });
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Pós Orelha Esquerda Gelada", Duracao = configuracoes.TempoCaloricaPos });
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Fixação Orelha Esquerda Gelada", Duracao = configuracoes.TempoCaloricaFixacao });
                    }
                    if (orelhaDireitaCheck)
                    {
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Estimulação Orelha Direita Gelada" });
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Pós Orelha Direita Gelada", Duracao = configuracoes.TempoCaloricaPos });
                        CaloricaGelada.rotinas.Add(new CaloricaGelada.Rotina() { Text = "Fixação Orelha Direita Gelada", Duracao = configuracoes.TempoCaloricaFixacao });
                    }

                    btCaloricaGelada.Visible = false;
                }
            }
        }
    }
}
