/*
 * Runs an eye-tracking calibration screen on Windows Forms. On load it scans the machine's serial
 * ports for a matching device, probes each candidate until one answers through IsFenledor, and
 * opens a stimulus window on a second monitor when there is one. While a recording runs, NewData
 * sends the stimulus position to the acquisition control. When the elapsed time reaches ten, it
 * pauses and asks that control to compute the calibration, then reports through CalibracaoCompleta
 * or CancelaCalib. Two speech engines take turns for wake-word and command listening, a one-second
 * timer puts the command engine to sleep, and a background loop repaints the live controls.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.DAO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Speech.Synthesis;
using Microsoft.Speech.Recognition;
using System.Threading.Tasks;

namespace TelreVex.View
{
    public class FormCalibracao : Form
    {
        /// <summary>
        /// Signature of the CalibracaoCompleta event, raised after a computed calibration succeeds
        /// or after default values are applied.
        /// </summary>
        public delegate void CalibracaoFim(object source, EventArgs e);
        /// <summary>
        /// Signature of the CancelaCalib event, raised each time ResetCalibracao clears the
        /// calibration.
        /// </summary>
        public delegate void CancelaCalibracao(object source, EventArgs e);
        /// <summary>
        /// Used once in Load to fetch the patient's name for the footer.
        /// </summary>
        private readonly PacientesDAO pacientesDAO = new PacientesDAO();
        /// <summary>
        /// Used once in FormClosing to store situacaoCalib for this exam and patient.
        /// </summary>
        private readonly ExamesDAO examesDAO = new ExamesDAO();
        private int idPaciente;
        private int idExame;
        /// <summary>
        /// Set to "Regular" after a computed calibration succeeds and to "Automática" after default
        /// values are applied. It is cleared by a reset or an invalid result, and the closing
        /// handler writes whatever value it holds at that point.
        /// </summary>
        private string situacaoCalib = string.Empty;
        /// <summary>
        /// Stays null when only one monitor is connected, so every use of it is guarded by a null
        /// check.
        /// </summary>
        private TelaCalibracaoEstimulador telaSecundaria;
        /// <summary>
        /// True while the command engine is listening. pcbAvine_Paint draws the image with the
        /// glowing background when true and the plain text label when false.
        /// </summary>
        private bool wakeAvine = true;
        private string pastaPrograma = Application.StartupPath;
        private Bitmap bitmapAvine;
        /// <summary>
        /// Translucent white whose alpha follows the microphone level. It is switched to the theme
        /// colour when speech output starts.
        /// </summary>
        private Color colorAvine = Color.FromArgb(40, 255, 255, 255);
        private readonly SpeechSynthesizer AvineSpeaker = new SpeechSynthesizer();
        /// <summary>
        /// Picks among the canned spoken replies.
        /// </summary>
        private Random rdm = new Random();
        /// <summary>
        /// Counts timerSpeaking ticks since the last detected speech or accepted command. At 30 the
        /// command engine goes back to sleep.
        /// </summary>
        private int recTimeOut = 0;
        /// <summary>
        /// Command engine, started in Load; its handler acts on the full set of commands.
        /// </summary>
        private SpeechRecognitionEngine reconhecedor = new SpeechRecognitionEngine();
        /// <summary>
        /// Wake-word engine. It loads the same grammar, but its handler reacts only to the three
        /// wake phrases, and it runs only while the command engine is stopped.
        /// </summary>
        private SpeechRecognitionEngine iniciaReconhecimento = new SpeechRecognitionEngine();
        /// <summary>
        /// Index into dispositivos of the port currently being probed.
        /// </summary>
        private int indexFenledor = 0;
        /// <summary>
        /// DeviceIDs of the serial ports whose PNP identifier matches the expected device; rebuilt
        /// on every LoadSerial.
        /// </summary>
        private List<string> dispositivos = new List<string>();
        /// <summary>
        /// True while LoadSerial or the IsFenledor handler is running; btReconnect refuses to start
        /// another scan meanwhile.
        /// </summary>
        private bool loading = false;

        // Construtor
        public FormCalibracao(int idExame, int idPaciente)
        {
            // Must run first, because Load and the rest of the class use the controls it creates.
            InitializeComponent();
            // Container principal
            Text = "Calibração";
            this.idPaciente = idPaciente;
            this.idExame = idExame;
        }
        /// <summary>
        /// Raised through OnCalibracaoCompleta from NewData on success and from LiberaCalibracao.
        /// </summary>
        public event CalibracaoFim CalibracaoCompleta;
        public event CancelaCalibracao CancelaCalib;

        // Esta função abre a tela de visualização do exame na segunda tela
        private bool AbreSegundaTela()
        {
            // Se houver uma segunda tela carrega
            if (Screen.AllScreens.Length > 1)
            {
                // Cria a nova tela
                telaSecundaria = new TelaCalibracaoEstimulador();

                // Indexa a tela
                int selectedScreen = 0;
                // Picks the first non-primary screen of the first two. If screen 0 is primary it
                // uses 1; if screen 1 is primary it uses 0; if neither is primary, selectedScreen
                // stays 0.
                if (Screen.AllScreens[0].Primary) selectedScreen = 1;
                else if (Screen.AllScreens[1].Primary) selectedScreen = 0;
                Rectangle bounds = Screen.AllScreens[selectedScreen].Bounds;

                // Manual start position lets the explicit bounds place the window on the chosen
                // monitor before it is maximized there without a border.
                telaSecundaria.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                telaSecundaria.StartPosition = FormStartPosition.Manual;
                telaSecundaria.FormBorderStyle = FormBorderStyle.None;
                telaSecundaria.WindowState = FormWindowState.Maximized;
                telaSecundaria.Show();
                return true;
            }
            else
            {
                // Ou essa do contrário
                MessageBox.Show("Não há uma tela secundária conectada!");
                // Load ignores this result. Calibration can still run, but NewData then skips the
                // reference updates because telaSecundaria is null.
                return false;
            }

        }
        /// <summary>
        /// Builds a closed path from four quarter arcs, clockwise from the top-left corner. For
        /// bounds (0,0,100,50) and radius 12 the diameter is 24, and the arc boxes sit at (0,0),
        /// (76,0), (76,26) and (0,26). CloseFigure and the arc joins supply the straight edges.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // Caso o raio seja zero imprima um retângulo
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            else
            {
                // Retornar um versão arredondada do retângulo
                path.AddArc(arc, 180, 90);

                // Each step moves the same arc box to the next corner, so the order X, Y, X traces
                // top-right, bottom-right and then bottom-left.
                arc.X = bounds.Right - diameter;
                path.AddArc(arc, 270, 90);

                arc.Y = bounds.Bottom - diameter;
                path.AddArc(arc, 0, 90);

                arc.X = bounds.Left;
                path.AddArc(arc, 90, 90);

                path.CloseFigure();
                return path;
            }
        }
        private void panelParentAvine_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle is inset by one pixel on each side and filled with the same colour as
            // the picture box background, so the inner box blends into the rounded panel.
            Rectangle bounds = new Rectangle(new Point(1, 1), new Size(panelParentAvine.Width - 2, panelParentAvine.Height - 2));
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(bounds, 12));
        }
        private void pcbAvine_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Awake state: the whole area is filled with colorAvine, whose alpha changes with the
            // microphone level, and then the pre-scaled bitmap is drawn on top.
            if (wakeAvine)
            {
                using (SolidBrush sb = new SolidBrush(colorAvine))
                {
                    e.Graphics.FillRectangle(sb, new RectangleF(new Point(0, 0), new Size(Width, Height)));
                }
                e.Graphics.DrawImage(bitmapAvine, new Point(0, 0));
            }
            else
            {
                // Asleep state: the label is centred by subtracting half its measured size from
                // the box centre; for a 102x74 box the centre point is (51,37).
                string text = "AVINE";
                Font txt = new Font("Arial", 12, FontStyle.Bold);
                SizeF tamtxt = e.Graphics.MeasureString(text, txt);
                e.Graphics.DrawString(text, txt, System.Drawing.Brushes.White, new Point(pcbAvine.Width / 2 - (int)tamtxt.Width / 2, pcbAvine.Height / 2 - (int)tamtxt.Height / 2));
            }
        }
        /// <summary>
        /// Order matters. Theme and bitmap come before the first paint, acquisition events are
        /// wired before LoadSerial so the probe result reaches IsFenledor, and the refresh thread
        /// starts last, after the controls are configured.
        /// </summary>
        private void FormCalibracao_Load(object sender, EventArgs e)
        {

            // Configurações do avine
            AvineSpeaker.Rate = 4;
            // Cancels any queued speech and routes output to the default device before anything is
            // spoken.
            AvineSpeaker.SpeakAsyncCancelAll();
            AvineSpeaker.SetOutputToDefaultAudioDevice();

            LoadTheme();
            // The image comes from the imagens folder under the startup path and is resized once
            // to the picture box size. A missing file makes Image.FromFile throw inside Load.
            bitmapAvine = new Bitmap(Image.FromFile(System.IO.Path.Combine(pastaPrograma, "imagens", "AvineCinza2.png")), pcbAvine.Width, pcbAvine.Height);
            // Configurações do rodapé
            string nomePaciente = pacientesDAO.GetNomePacientePorId(idPaciente);
            rodape1.SetTextoRodape("Nome: " + nomePaciente);


            // Abre a segunda Tela
            if (telaSecundaria == null) AbreSegundaTela();

            // Puts the acquisition control into calibration mode before its events are wired.
            aquisicaoSerialAldara1.isCalibracao = true;
            aquisicaoSerialAldara1.IsFenledor += new AquisicaoSerialAldara.TestFenledor(AquisicaoSerialAldara1_IsFenledor);
            aquisicaoSerialAldara1.NewData += new AquisicaoSerialAldara.AquisicaoAldara_DataReceived(AquisicaoSerialAldara1_NewData);

            aquisicaoSerialAldara1.AttGraph += new AquisicaoSerialAldara.AtualizaGraficoAldara(AquisicaoSerialAldara1_AttGraph);
            aquisicaoSerialAldara1.USB_Drop += new AquisicaoSerialAldara.USB_Down(AquisicaoSerialAldara1_USB_Drop);
            LoadSerial();
            // Inicia thread do reconhecimento de voz
            if (Avine.GetAvineState() && Avine.GetAvineOnline())
            {
                try
                {
                    // Comandos.txt is read relative to the current directory, not pastaPrograma,
                    // and each line becomes one accepted phrase.
                    reconhecedor.SetInputToDefaultAudioDevice();
                    reconhecedor.LoadGrammarAsync(new Grammar(new GrammarBuilder(new Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    reconhecedor.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(Reconhecedor_SpeechRecognized);
                    reconhecedor.SpeechDetected += new EventHandler<SpeechDetectedEventArgs>(Reconhecedor_SpeechDetected);

                    // Multiple mode keeps recognising phrases until RecognizeAsyncStop is called.
                    reconhecedor.RecognizeAsync(RecognizeMode.Multiple);

                    iniciaReconhecimento.SetInputToDefaultAudioDevice();
                    iniciaReconhecimento.LoadGrammarAsync(new Grammar(new GrammarBuilder(new Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    iniciaReconhecimento.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(IniciaReconhecimento_SpeechRecognized);

                    //Evento
                    reconhecedor.AudioLevelUpdated += new EventHandler<AudioLevelUpdatedEventArgs>(Reconhecedor_AudioLevelUpdated);
                    AvineSpeaker.SpeakStarted += new EventHandler<SpeakStartedEventArgs>(Avine_SpeakStarted);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ERRO ao criar reconhecedor: " + ex.Message);
                    // Any failure while setting up the engines leaves voice control off: the timer
                    // is stopped and the asleep label is drawn.
                    timerSpeaking.Enabled = false;
                    wakeAvine = false;
                }
            }
            else
            {
                // timerSpeaking is enabled in InitializeComponent, so it has to be switched off
                // here when voice control is unavailable.
                timerSpeaking.Enabled = false;
                wakeAvine = false;
            }
            InitializeGraphControl();
            // The refresh loop runs as a background thread, so it does not keep the process alive
            // after the form closes.
            Thread threadInterface = new Thread(ThreadAtualizaInterfaceGrafica);
            threadInterface.IsBackground = true;
            threadInterface.Start();

        }
        private void Avine_SpeakStarted(object sender, SpeakStartedEventArgs e)
        {
            // Marks speaking with the theme colour. The next audio-level update received while not
            // speaking restores the white glow.
            colorAvine = ThemeColor.PrimaryColor;
        }
        private void Reconhecedor_AudioLevelUpdated(object sender, AudioLevelUpdatedEventArgs e)
        {
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                // Maps AudioLevel 0..100 linearly onto alpha 40..255. For example, a level of 50
                // gives 40 + 0.5 × 215 = 147.5, truncated to 147.
                int alpha = (int)(40 + ((float)e.AudioLevel / 100f) * (255 - 40));
                colorAvine = Color.FromArgb(alpha, Color.White);
            }
        }
        private void IniciaReconhecimento_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            // Phrases heard while the synthesizer is speaking are dropped, and results with
            // confidence of 0.5 or less are ignored.
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                // Confiança, retorna o quão assertivo o sistema foi
                if (e.Result.Confidence > 0.5f)
                {
                    string nome = e.Result.Text;
                    if ((string.Equals(nome, "avine") || string.Equals(nome, "eai avine") || string.Equals(nome, "ola avine")))
                    {
                        // Resets the idle count and restarts the timer. The wake engine is stopped
                        // before the command engine is started, so only one engine listens at a
                        // time.
                        recTimeOut = 0;
                        timerSpeaking.Start();
                        iniciaReconhecimento.RecognizeAsyncStop();
                        this.wakeAvine = true;
                        try
                        {
                            reconhecedor.RecognizeAsync(RecognizeMode.Multiple);
                        }
                        catch (Exception exp)
                        {
                            timerSpeaking.Stop();
                            System.Console.WriteLine(exp.ToString());
                        }

                        // Next(1, 5) returns 1 to 4, so a value of 4 falls through to the last
                        // reply.
                        int i = rdm.Next(1, 5);
                        if (i == 1) AvineSpeaker.SpeakAsync("Estou escutando");
                        else if (i == 2) AvineSpeaker.SpeakAsync("Estou de volta");
                        else if (i == 3) AvineSpeaker.SpeakAsync("Estou aqui");
                        else AvineSpeaker.SpeakAsync("Estou pronta");
                    }
                }
            }
        }
        private void Reconhecedor_SpeechDetected(object sender, SpeechDetectedEventArgs e)
        {
            // Any detected speech, even if not recognised, restarts the 30-tick idle countdown.
            recTimeOut = 0;
        }

        /// <summary>
        /// Dispatches on exact text equality with lines from Comandos.txt, so each literal here
        /// must match the grammar's spelling and accents.
        /// </summary>
        private void Reconhecedor_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            if (AvineSpeaker.State != SynthesizerState.Speaking)
            {
                // Confiança, retorna o quão assertivo o sistema foi
                if (e.Result.Confidence > 0.5f)
                {
                    recTimeOut = 0;
                    string nome = e.Result.Text;
                    if (string.Equals(nome, "ola") || string.Equals(nome, "eai") || string.Equals(nome, "saudações"))
                    {
                        // Next(1, 4) returns 1 to 3, one value per reply.
                        int i = rdm.Next(1, 4);
                        if (i == 1) AvineSpeaker.SpeakAsync("Olá, estou aqui");
                        else if (i == 2) AvineSpeaker.SpeakAsync("Olá");
                        else AvineSpeaker.SpeakAsync("Saudações");
                        return;
                    }
                    else if (string.Equals(nome, "tudo bem") || string.Equals(nome, "como esta"))
                    {
                        int i = rdm.Next(1, 4);
                        if (i == 1) AvineSpeaker.SpeakAsync("Estou bem");
                        else if (i == 2) AvineSpeaker.SpeakAsync("Que fase");
                        else AvineSpeaker.SpeakAsync("Que dureza que dureza");
                        return;
                    }
                    else if (string.Equals(nome, "tchau") || string.Equals(nome, "hibernar") || string.Equals(nome, "dormir") || string.Equals(nome, "descansar") || string.Equals(nome, "repousar"))
                    {
                        int i = rdm.Next(1, 4);
                        if (i == 1) AvineSpeaker.SpeakAsync("Se precisar é só me chamar");
                        else if (i == 2) AvineSpeaker.SpeakAsync("Até breve");
                        else AvineSpeaker.SpeakAsync("Tchau");
                        // Same sleep sequence as the timeout in timerSpeaking_Tick: clear wake
                        // state, stop the timer, stop the command engine, then start the wake
                        // engine.
                        this.wakeAvine = false;
                        timerSpeaking.Stop();
                        recTimeOut = 0;
                        this.reconhecedor.RecognizeAsyncStop();
                        try
                        {
                            this.iniciaReconhecimento.RecognizeAsync(RecognizeMode.Multiple);
                        }
                        catch (Exception exp)
                        {
                            Console.WriteLine(exp.ToString());
                        }

                    }
                    else if (string.Equals(nome, "iniciar") || string.Equals(nome, "gravar") || string.Equals(nome, "continuar") || string.Equals(nome, "prosseguir"))
                    {
                        // The result of Play is not used; Play shows its own messages when it
                        // cannot start.
                        this.Play();
                    }
                    else if (string.Equals(nome, "parar") || string.Equals(nome, "pausar"))
                    {
                        // Pause(true) also resets the calibration, so recorded data is discarded.
                        // A reply is spoken only if a recording was actually running.
                        if (Pause(true))
                        {
                            int i = rdm.Next(1, 4);
                            if (i == 1) AvineSpeaker.SpeakAsync("Pronto");
                            else if (i == 2) AvineSpeaker.SpeakAsync("Feito");
                            else AvineSpeaker.SpeakAsync("Tudo bem");
                        }
                    }
                    else if (string.Equals(nome, "recomeçar") || string.Equals(nome, "refazer"))
                    {
                        if (MessageBox.Show("Deseja realmente reiniciar? Todos os dados gravados da calibração serão excluídos.", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // ResetCalibracao returns false and shows a message while a recording
                            // is active, so no reply is spoken in that case.
                            if (ResetCalibracao())
                            {
                                int i = rdm.Next(1, 4);
                                if (i == 1) AvineSpeaker.SpeakAsync("Pronto");
                                else if (i == 2) AvineSpeaker.SpeakAsync("Feito");
                                else AvineSpeaker.SpeakAsync("Tudo bem");
                            }
                        }
                    }
                    else if (string.Equals(nome, "calibraçao automatica"))
                    {
                        // Same path as the Calibração Auto button.
                        CalibracaoAutomatica();
                    }

                }
            }
        }
        /// <summary>
        /// Applies default calibration values only when a port is open, no recording is running and
        /// the user confirms.
        /// </summary>
        private void CalibracaoAutomatica()
        {
            if (this.aquisicaoSerialAldara1.isOpen)
            {
                if (!this.aquisicaoSerialAldara1.isRecording)
                {
                    if (MessageBox.Show("Deseja realmente liberar a calibração com valores padrão?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        LiberaCalibracao();
                }
                else
                {
                    MessageBox.Show("Antes de continuar, finalize a gravação em progresso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
                MessageBox.Show("Antes de liberar a calibração você deve selecionar uma porta de comunicação válida.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// With the 1000 ms interval, 30 ticks means about thirty seconds without detected speech
        /// or an accepted command before the command engine is put to sleep.
        /// </summary>
        private void timerSpeaking_Tick(object sender, EventArgs e)
        {
            recTimeOut++;
            if (recTimeOut >= 30)
            {
                this.reconhecedor.RecognizeAsyncStop();
                int i = rdm.Next(1, 4);
                if (i == 1) AvineSpeaker.SpeakAsync("Se precisar é só me chamar");
                else if (i == 2) AvineSpeaker.SpeakAsync("Até breve");
                else AvineSpeaker.SpeakAsync("Tchau");
                timerSpeaking.Stop();
                this.wakeAvine = false;
                recTimeOut = 0;
                try
                {
                    this.iniciaReconhecimento.RecognizeAsync(RecognizeMode.Multiple);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.ToString());
                }
            }
        }
        private void InitializeGraphControl()
        {
            // Sets the live chart range to -1000..1000 and its window to 500 samples; NewData
            // feeds it three channels per sample.
            graphControlCalib1.minValue = -1000;
            graphControlCalib1.maxValue = 1000;
            graphControlCalib1.dataCount = 500;
        }

        /// <summary>
        /// On device loss it stops and resets any recording, then rescans the ports. LoadSerial is
        /// marshalled to the UI thread through Invoke.
        /// </summary>
        private void AquisicaoSerialAldara1_USB_Drop(object source, System.EventArgs e)
        {
            MessageBox.Show("Conexão com o módulo Fenledor falhou. Reiniciando calibração. Selecione novamente a porta serial onde está conectada o módulo Fenledor.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Pause(true);
            this.aquisicaoSerialAldara1.Invalidate();
            Invoke(new MethodInvoker(() => LoadSerial()));
        }
        /// <summary>
        /// Queries Win32_SerialPort through WMI and keeps the ports whose second
        /// backslash-separated segment of PNPDeviceID equals the fixed vendor/product string. A
        /// port whose PNPDeviceID has fewer segments throws inside the try and is skipped after
        /// logging.
        /// </summary>
        private void LoadSerial()
        {
            loading = true;
            // Cleared so the device is treated as unconfirmed until the new probe answers.
            aquisicaoSerialAldara1.isFenledor = false;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort");
            ManagementObjectCollection ports = searcher.Get();

            // A fresh list and index mean each rescan probes candidates from the first one again.
            dispositivos = new List<string>();
            indexFenledor = 0;
            foreach (ManagementObject port in ports)
            {
                try
                {
                    string DeviceID = (string)port.GetPropertyValue("DeviceID");
                    string PNPDeviceID = (string)port.GetPropertyValue("PNPDeviceID");
                    string[] wordList = PNPDeviceID.Split('\\');
                    string wordNeed = wordList[1];
                    if (string.Equals(wordNeed, "VID_0483&PID_5740"))
                        dispositivos.Add(DeviceID);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            // Any open port is closed first, because the probe reuses the same acquisition
            // control.
            if (dispositivos.Count > 0)
            {
                if (aquisicaoSerialAldara1.isOpen)
                    aquisicaoSerialAldara1.CloseSerial();
                // Only the first matching port is tried here. TestaSerial runs on the thread pool
                // and reports back through IsFenledor. A negative answer moves on to the next port in
                // dispositivos.
                if (aquisicaoSerialAldara1.ConnectSerial(dispositivos[indexFenledor]))
                    Task.Run(() => aquisicaoSerialAldara1.TestaSerial());
                else
                {
                    AquisicaoSerialAldara1_IsFenledor(this, new EventArgs(), false);
                }
            }
            else
            {
                MessageBox.Show("Nenhum fenledor encontrado no computador. Verifique a conexão USB e clique em reconectar", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // loading is cleared when this method returns, even though the probe started above may
            // still be running on the thread pool.
            loading = false;
        }
        /// <summary>
        /// Receives the probe answer for the current port. A positive answer resets the calibration
        /// and runs the electrode check.
        /// </summary>
        private void AquisicaoSerialAldara1_IsFenledor(object source, System.EventArgs e, bool isFenledor)
        {
            loading = true;
            if (!isFenledor)
            {
                // Tries the next candidate port. A port that fails to open recurses straight into
                // this handler. The search ends with a message once indexFenledor reaches the last
                // entry.
                if (dispositivos.Count > (indexFenledor + 1))
                {
                    // For two candidates, a failed probe of index 0 moves to index 1. A failed
                    // probe of index 1 then reaches the message, because 2 is not greater than 2.
                    indexFenledor++;
                    if (aquisicaoSerialAldara1.isOpen)
                        aquisicaoSerialAldara1.CloseSerial();
                    if (aquisicaoSerialAldara1.ConnectSerial(dispositivos[indexFenledor]))
                        Task.Run(() => aquisicaoSerialAldara1.TestaSerial());
                    else
                        AquisicaoSerialAldara1_IsFenledor(this, new EventArgs(), false);
                }
                else
                {
                    MessageBox.Show("Nenhum fenledor encontrado no computador. Verifique a conexão USB e clique em reconectar", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                ResetCalibracao();
                CalibracaoEletrodos();
            }
            loading = false;
        }
        /// <summary>
        /// Applies the theme colour to the controls and sets button labels. btPlayPause must start
        /// with "Play" because btPlay_Click compares against that text.
        /// </summary>
        private void LoadTheme()
        {
            this.graphControlCalib1.MainColor = ThemeColor.PrimaryColor;

            this.graficoOndasCalibAldara1.MainColor = ThemeColor.PrimaryColor;

            this.botaoHelp.text = "?";
            this.botaoHelp.MainColor = ThemeColor.PrimaryColor;

            this.btPlayPause.text = "Play";
            this.btPlayPause.MainColor = ThemeColor.PrimaryColor;
            this.btPlayPause.BackColor = Color.FromArgb(78, 78, 98);

            this.aquisicaoSerialAldara1.mainColor = ThemeColor.PrimaryColor;

            this.rodape1.color = ThemeColor.PrimaryColor;

            this.btRefazer.MainColor = ThemeColor.PrimaryColor;
            this.btRefazer.BackColor = Color.FromArgb(78, 78, 98);
            this.btRefazer.text = "Restart";

            this.btReconnect.MainColor = ThemeColor.PrimaryColor;
            this.btReconnect.text = "Reconectar";

            this.btCalibracaoPadrao.text = "Calibração Auto";
            this.btCalibracaoPadrao.MainColor = ThemeColor.PrimaryColor;
            this.btCalibracaoPadrao.BackColor = Color.FromArgb(78, 78, 98);
        }
        /// <summary>
        /// Stops both engines before saving, stores situacaoCalib, then releases the charts, the
        /// serial port and the second screen. Setting aquisicaoSerialAldara1 to null makes the
        /// refresh loop return on its next pass.
        /// </summary>
        private void FormCalibracao_FormClosing(object sender, FormClosingEventArgs e)
        {
            reconhecedor.RecognizeAsyncStop();
            iniciaReconhecimento.RecognizeAsyncStop();
            examesDAO.InserirSituacaoCalibracao(idExame, idPaciente, situacaoCalib);
            graficoOndasCalibAldara1.Clear();
            graficoOndasCalibAldara1.Dispose();
            graficoOndasCalibAldara1 = null;
            if (aquisicaoSerialAldara1.isOpen)
                aquisicaoSerialAldara1.CloseSerial();
            if (aquisicaoSerialAldara1 != null)
                aquisicaoSerialAldara1.Dispose();
            aquisicaoSerialAldara1 = null;
            if (telaSecundaria != null)
            {
                telaSecundaria.Close();
                telaSecundaria.Dispose();
                telaSecundaria = null;
            }
            Dispose();
        }

        /// <summary>
        /// Invokes CalibracaoCompleta only when at least one handler is attached.
        /// </summary>
        public virtual void OnCalibracaoCompleta(EventArgs e)
        {
            if (CalibracaoCompleta != null)
                CalibracaoCompleta(this, e);
        }
        public virtual void OnCancelCalib(EventArgs e)
        {
            if (CancelaCalib != null)
                CancelaCalib(this, e);
        }
        /// <summary>
        /// Forwards the reference and the per-channel positions and peaks to the calibration wave
        /// chart unchanged.
        /// </summary>
        private void AquisicaoSerialAldara1_AttGraph(object source, EventArgs e, TelreVex.Model.AldaraClass.Picos picosRef, List<double> posicoesCanal1Bytes, List<double> posicoesRefCanal1Graus, TelreVex.Model.AldaraClass.Picos picosCanal1, List<double> posicoesCanal2Bytes, List<double> posicoesRefCanal2Graus, TelreVex.Model.AldaraClass.Picos picosCanal2, List<double> posicoesCanal3Bytes, List<double> posicoesRefCanal3Graus, TelreVex.Model.AldaraClass.Picos picosCanal3)
        {
            graficoOndasCalibAldara1.SetSinalAtual(picosRef, posicoesCanal1Bytes, posicoesRefCanal1Graus, picosCanal1, posicoesCanal2Bytes, posicoesRefCanal2Graus, picosCanal2, posicoesCanal3Bytes, posicoesRefCanal3Graus, picosCanal3);
        }
        /// <summary>
        /// Pass counter for the refresh loop; it alternates between 0 and 1.
        /// </summary>
        int contador = 0;
        /// <summary>
        /// Repaints the acquisition control on every pass, about every 50 ms, and the live chart
        /// and assistant picture on every second pass, about every 100 ms. Because the method is
        /// async void, the code after the first await continues on thread-pool threads rather than
        /// on the thread created in Load.
        /// </summary>
        private async void ThreadAtualizaInterfaceGrafica()
        {
            contador = 0;
            while (true)
            {
                if (aquisicaoSerialAldara1 == null) return;
                this.aquisicaoSerialAldara1.Invalidate();
                contador++;
                if (contador >= 2)
                {
                    this.graphControlCalib1.Invalidate();
                    this.pcbAvine.Invalidate();
                    contador = 0;
                }
                await Task.Delay(50);
            }
        }
        private void AquisicaoSerialAldara1_NewData(object source, System.EventArgs e, double posicaoCanal1, double posicaoCanal2, double posicaoCanal3, long now)
        {
            // now / 1000 is compared against 10, so now = 10000 gives 10.0 and triggers the
            // calculation branch.
            double tempo = now / 1000.0;
            if (aquisicaoSerialAldara1.isRecording)
            {
                // Se for menor preenche o repositório
                if (tempo < 10)
                {
                    if (telaSecundaria != null)
                    {
                        // While recording, the stimulus screen turns the elapsed time into its x
                        // position, and that x becomes the reference point for the acquisition
                        // control.
                        float xReference = telaSecundaria.SetTempoPercorrido(tempo);
                        aquisicaoSerialAldara1.SetReferencia(new PointF(xReference, 0));
                    }
                }
                // Se não chama o cálculo
                else
                {
                    // Pauses without reset so the recorded data stays available for
                    // CalculaCalibracao.
                    Pause(false);
                    if (aquisicaoSerialAldara1.CalculaCalibracao())
                    {
                        AvineSpeaker.SpeakAsync("Calibração realizada com sucesso.");
                        OnCalibracaoCompleta(new EventArgs());
                        // situacaoCalib is assigned after CalibracaoCompleta has been raised, so
                        // handlers of that event still see the previous value.
                        situacaoCalib = "Regular";
                    }
                    else
                    {
                        AvineSpeaker.SpeakAsync("Calibração inválida. Reiniciar.");
                        situacaoCalib = string.Empty;

                    }
                }
            }
            // Every sample reaches the live chart, whether or not a recording is running.
            this.graphControlCalib1.AddValue((float)posicaoCanal1, (float)posicaoCanal2, (float)posicaoCanal3);
        }
        /// <summary>
        /// Does nothing during a recording; otherwise it announces the check and delegates it to
        /// the acquisition control.
        /// </summary>
        private void CalibracaoEletrodos()
        {
            if (!this.aquisicaoSerialAldara1.isRecording)
            {
                this.AvineSpeaker.SpeakAsync("Verificando eletrodos.");
                this.aquisicaoSerialAldara1.CalibracaoEletrodos();
            }
        }
        private void btCalibSystem_Click(object sender, EventArgs e)
        {
            CalibracaoEletrodos();
        }
        private void btRefazer_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente reiniciar? Todos os dados gravados da calibração serão excluídos.", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                ResetCalibracao();
        }
        /// <summary>
        /// Refuses while recording. Otherwise it clears the result text that Play checks, the
        /// stored status, the wave chart and the acquisition state, puts both references back at
        /// the origin, and raises CancelaCalib.
        /// </summary>
        private bool ResetCalibracao()
        {
            if (!this.aquisicaoSerialAldara1.isRecording)
            {
                this.aquisicaoSerialAldara1.resultadoCalibracaoText = "";
                situacaoCalib = string.Empty;
                this.graficoOndasCalibAldara1.Clear();
                this.aquisicaoSerialAldara1.ResetCalibracao();
                this.aquisicaoSerialAldara1.Reset();
                if (this.telaSecundaria != null)
                {
                    this.telaSecundaria.SetReferencia(new PointF(0f, 0f));
                }
                this.aquisicaoSerialAldara1.SetReferencia(new PointF(0f, 0f));
                this.OnCancelCalib(new EventArgs());
                return true;
            }
            else
            {
                MessageBox.Show("Para executar essa ação você precisa finalizar a gravação em progresso.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        private void btPlay_Click(object sender, EventArgs e)
        {
            // The button label is the mode flag: "Play" starts a recording and any other text
            // pauses and resets it.
            if (string.Equals(btPlayPause.text, "Play"))
            {
                this.Play();
            }
            else
            {
                this.Pause(true);
            }
        }
        /// <summary>
        /// True while the start prompt is being spoken on a background task; Play returns false
        /// meanwhile so repeated requests do not start another recording.
        /// </summary>
        bool falando = false;
        /// <summary>
        /// Speak blocks inside Task.Run, so recording starts only after the prompt ends, and the
        /// control changes are marshalled back through Invoke. The return value means the start was
        /// queued, not that recording has begun. A non-empty result text means a calibration
        /// already exists, so a confirmed reset is required first.
        /// </summary>
        private bool Play()
        {
            if (!falando)
            {
                if (string.Equals(this.aquisicaoSerialAldara1.resultadoCalibracaoText, ""))
                {
                    if (this.aquisicaoSerialAldara1.isOpen)
                    {
                        if (!this.aquisicaoSerialAldara1.isRecording)
                        {
                            Task.Run(() =>
                            {
                                falando = true;
                                this.AvineSpeaker.Speak("Persiga o objeto na tela.");
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    this.aquisicaoSerialAldara1.Play();
                                    if (this.telaSecundaria != null) this.telaSecundaria.Play();
                                    this.btPlayPause.text = "Pause";
                                    this.btPlayPause.Invalidate();
                                }));
                                falando = false;
                            });
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        MessageBox.Show("Antes de iniciar a calibração você deve selecionar uma porta de comunicação válida.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else
                {
                    // After a confirmed reset it queues the same start sequence as the first
                    // branch; if a recording is still active, it falls through and returns false.
                    if (MessageBox.Show("Antes de tentar novamente você deve reiniciar a calibração. Deseja reiniciar e iniciar uma nova calibração?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ResetCalibracao();
                        if (!this.aquisicaoSerialAldara1.isRecording)
                        {
                            Task.Run(() =>
                            {
                                falando = true;
                                this.AvineSpeaker.Speak("Persiga o objeto na tela.");
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    this.aquisicaoSerialAldara1.Play();
                                    if (this.telaSecundaria != null) this.telaSecundaria.Play();
                                    this.btPlayPause.text = "Pause";
                                    this.btPlayPause.Invalidate();
                                }));
                                falando = false;
                            });
                            return true;
                        }
                    }
                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Returns false when nothing is recording. Otherwise it stops the stimulus screen and the
        /// acquisition, clears the reference and sets the button back to "Play". restart = true
        /// also clears the data through ResetCalibracao.
        /// </summary>
        private bool Pause(bool restart)
        {
            if (this.aquisicaoSerialAldara1.isRecording)
            {
                if (this.telaSecundaria != null) this.telaSecundaria.Pause();
                this.aquisicaoSerialAldara1.Pause();
                this.aquisicaoSerialAldara1.SetReferencia(new PointF(0, 0));
                this.btPlayPause.text = "Play";
                this.btPlayPause.Invalidate();
                if (restart) this.ResetCalibracao();
                return true;
            }
            else
            {
                return false;
            }
        }
        private void btReconnect_Click(object sender, EventArgs e)
        {
            // A rescan is blocked during a recording and while a previous scan or probe handler
            // still has loading set.
            if (!this.aquisicaoSerialAldara1.isRecording && !this.loading)
            {
                LoadSerial();
            }
            else
                MessageBox.Show("Para executar essa ação você deve finalizar a gravação.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Resets first, which raises CancelaCalib, then applies the default values and raises
        /// CalibracaoCompleta, so listeners receive cancel before complete. The non-empty result
        /// text later makes Play ask for a reset.
        /// </summary>
        private void LiberaCalibracao()
        {
            this.ResetCalibracao();
            this.aquisicaoSerialAldara1.SetValoresPadraoCalibracao();
            this.aquisicaoSerialAldara1.resultadoCalibracaoText = "Calibração automática realizada com sucesso!";
            AvineSpeaker.SpeakAsync("Calibração automática realizada com sucesso.");
            situacaoCalib = "Automática";
            this.OnCalibracaoCompleta(new EventArgs());
        }

        private void botaoHelp_Click(object sender, EventArgs e)
        {
            ExibeManual();
        }
        // Visualiza o manual do Fenledor em pdf no navegador
        private void ExibeManual()
        {
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                string pathManual = Application.StartupPath;
                startInfo.FileName = "msedge.exe";
                // The PDF path is quoted so a startup folder containing spaces is passed as a
                // single argument.
                startInfo.Arguments = "/A \"#page=29\" \"" + pathManual + @"\ManualFenledor.pdf" + "\"";
                p.StartInfo = startInfo;
                p.Start();
            }
            catch
            {
                // Any failure to launch the browser, including a missing executable, ends here
                // with a message instead of an exception.
                MessageBox.Show("Este computador não possui os recursos necessários para realizar essa ação. Se necessário, entre em contato com o suporte.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btCalibracaoPadrao_Click(object sender, EventArgs e)
        {
            CalibracaoAutomatica();
        }

        /// <summary>
        /// Owns the tooltip and timer so that Dispose releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Rodape rodape1;
        private AquisicaoSerialAldara aquisicaoSerialAldara1;
        private Botao btPlayPause;
        private GraficoOndasCalibAldara graficoOndasCalibAldara1;
        private Botao btRefazer;
        private Botao btReconnect;
        private Botao btCalibracaoPadrao;
        private ToolTip myToolTip;
        private Botao botaoHelp;
        private GraphControlCalib graphControlCalib1;
        private Panel panelParentAvine;
        private PictureBox pcbAvine;
        private System.Windows.Forms.Timer timerSpeaking;

        /// <summary>
        /// Releases the designer container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, positions and anchors them, wires the click,
        /// paint, load and closing handlers, and enables timerSpeaking at a 1000 ms interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myToolTip = new ToolTip(this.components);
            this.btCalibracaoPadrao = new Botao();
            this.btPlayPause = new Botao();
            this.btReconnect = new Botao();
            this.btRefazer = new Botao();
            this.botaoHelp = new Botao();
            this.graficoOndasCalibAldara1 = new GraficoOndasCalibAldara();
            this.aquisicaoSerialAldara1 = new AquisicaoSerialAldara();
            this.rodape1 = new Rodape();
            this.graphControlCalib1 = new GraphControlCalib();
            this.panelParentAvine = new Panel();
            this.pcbAvine = new PictureBox();
            this.timerSpeaking = new System.Windows.Forms.Timer(this.components);
            this.panelParentAvine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).BeginInit();
            this.SuspendLayout();
            // 
            // btCalibracaoPadrao
            // 
            this.btCalibracaoPadrao.Anchor = AnchorStyles.Bottom;
            this.btCalibracaoPadrao.Cursor = Cursors.Hand;
            this.btCalibracaoPadrao.Location = new Point(277, 459);
            this.btCalibracaoPadrao.Name = "btCalibracaoPadrao";
            this.btCalibracaoPadrao.Size = new Size(105, 35);
            this.btCalibracaoPadrao.TabIndex = 3;
            this.btCalibracaoPadrao.Text = "botao1";
            this.myToolTip.SetToolTip(this.btCalibracaoPadrao, "Calibração automática. Libera o monitoramento com valores padrão.");
            this.btCalibracaoPadrao.Click += new EventHandler(this.btCalibracaoPadrao_Click);
            // 
            // btPlayPause
            // 
            this.btPlayPause.Anchor = AnchorStyles.Bottom;
            this.btPlayPause.Cursor = Cursors.Hand;
            this.btPlayPause.Location = new Point(195, 459);
            this.btPlayPause.Name = "btPlayPause";
            this.btPlayPause.Size = new Size(35, 35);
            this.btPlayPause.TabIndex = 1;
            this.btPlayPause.Text = "botao1";
            this.myToolTip.SetToolTip(this.btPlayPause, "Inicia/Pausa/Resume a calibração.");
            this.btPlayPause.Click += new EventHandler(this.btPlay_Click);
            // 
            // btReconnect
            // 
            this.btReconnect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btReconnect.Cursor = Cursors.Hand;
            this.btReconnect.Location = new Point(554, 12);
            this.btReconnect.Name = "btReconnect";
            this.btReconnect.Size = new Size(310, 30);
            this.btReconnect.TabIndex = 5;
            this.btReconnect.Text = "botao1";
            this.myToolTip.SetToolTip(this.btReconnect, "Atualiza as portas seriais disponíveis.");
            this.btReconnect.Click += new EventHandler(this.btReconnect_Click);
            // 
            // btRefazer
            // 
            this.btRefazer.Anchor = AnchorStyles.Bottom;
            this.btRefazer.Cursor = Cursors.Hand;
            this.btRefazer.Location = new Point(236, 459);
            this.btRefazer.Name = "btRefazer";
            this.btRefazer.Size = new Size(35, 35);
            this.btRefazer.TabIndex = 2;
            this.btRefazer.Text = "botao1";
            this.myToolTip.SetToolTip(this.btRefazer, "Reinicia a calibração.");
            this.btRefazer.Click += new EventHandler(this.btRefazer_Click);
            // 
            // botaoHelp
            // 
            this.botaoHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoHelp.BackColor = Color.FromArgb(78, 78, 98);
            this.botaoHelp.Cursor = Cursors.Hand;
            this.botaoHelp.Location = new Point(512, 22);
            this.botaoHelp.Name = "botaoHelp";
            this.botaoHelp.Size = new Size(25, 25);
            this.botaoHelp.TabIndex = 8;
            this.botaoHelp.Text = "botao1";
            this.botaoHelp.Click += new EventHandler(this.botaoHelp_Click);
            // 
            // graficoOndasCalibAldara1
            // 
            this.graficoOndasCalibAldara1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.graficoOndasCalibAldara1.Location = new Point(554, 204);
            this.graficoOndasCalibAldara1.MaxValueOlhos = 614D;
            this.graficoOndasCalibAldara1.MaxValueReferencia = 20D;
            this.graficoOndasCalibAldara1.MinValueOlhos = -614D;
            this.graficoOndasCalibAldara1.MinValueReferencia = -20D;
            this.graficoOndasCalibAldara1.Name = "graficoOndasCalibAldara1";
            this.graficoOndasCalibAldara1.Size = new Size(310, 401);
            this.graficoOndasCalibAldara1.TabIndex = 7;
            this.graficoOndasCalibAldara1.Text = "graficoOndasCalibAldara1";
            // 
            // aquisicaoSerialAldara1
            // 
            this.aquisicaoSerialAldara1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.aquisicaoSerialAldara1.Location = new Point(12, 12);
            this.aquisicaoSerialAldara1.Name = "aquisicaoSerialAldara1";
            this.aquisicaoSerialAldara1.Size = new Size(536, 503);
            this.aquisicaoSerialAldara1.TabIndex = 6;
            this.aquisicaoSerialAldara1.Text = "aquisicaoSerialAldara1";
            // 
            // rodape1
            // 
            this.rodape1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rodape1.Location = new Point(12, 521);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new Size(402, 84);
            this.rodape1.TabIndex = 3;
            this.rodape1.Text = "rodape1";
            // 
            // graphControlCalib1
            // 
            this.graphControlCalib1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.graphControlCalib1.Location = new Point(554, 48);
            this.graphControlCalib1.Name = "graphControlCalib1";
            this.graphControlCalib1.Size = new Size(310, 150);
            this.graphControlCalib1.TabIndex = 9;
            this.graphControlCalib1.Text = "graphControlCalib1";
            // 
            // panelParentAvine
            // 
            this.panelParentAvine.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panelParentAvine.Controls.Add(this.pcbAvine);
            this.panelParentAvine.Location = new Point(420, 521);
            this.panelParentAvine.Name = "panelParentAvine";
            this.panelParentAvine.Size = new Size(128, 84);
            this.panelParentAvine.TabIndex = 61;
            this.panelParentAvine.Paint += new PaintEventHandler(this.panelParentAvine_Paint);
            // 
            // pcbAvine
            // 
            this.pcbAvine.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pcbAvine.BackColor = Color.FromArgb(78, 78, 98);
            this.pcbAvine.Location = new Point(13, 5);
            this.pcbAvine.Name = "pcbAvine";
            this.pcbAvine.Size = new Size(102, 74);
            this.pcbAvine.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pcbAvine.TabIndex = 57;
            this.pcbAvine.TabStop = false;
            this.pcbAvine.Paint += new PaintEventHandler(this.pcbAvine_Paint);
            // 
            // timerSpeaking
            // 
            this.timerSpeaking.Enabled = true;
            this.timerSpeaking.Interval = 1000;
            this.timerSpeaking.Tick += new EventHandler(this.timerSpeaking_Tick);
            // 
            // FormCalibracao
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(70, 70, 90);
            this.ClientSize = new Size(876, 617);
            this.Controls.Add(this.panelParentAvine);
            this.Controls.Add(this.graphControlCalib1);
            this.Controls.Add(this.botaoHelp);
            this.Controls.Add(this.btCalibracaoPadrao);
            this.Controls.Add(this.btPlayPause);
            this.Controls.Add(this.btReconnect);
            this.Controls.Add(this.btRefazer);
            this.Controls.Add(this.graficoOndasCalibAldara1);
            this.Controls.Add(this.aquisicaoSerialAldara1);
            this.Controls.Add(this.rodape1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormCalibracao";
            this.Text = "FormCalibracao";
            this.FormClosing += new FormClosingEventHandler(this.FormCalibracao_FormClosing);
            this.Load += new EventHandler(this.FormCalibracao_Load);
            this.panelParentAvine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
