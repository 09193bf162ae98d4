/*
 * Runs a calibration screen for one patient. It finds the acquisition module among the serial
 * ports, drives the calibration through the AquisicaoSerial control, and reports results to its
 * owner through the CalibracaoCompleta and CalibracaoReset events. Port discovery is a chain:
 * LoadSerial lists matching ports and opens the first one, and each probe answer that reaches
 * AquisicaoSerial1_IsFenledor either moves to the next port or starts the electrode check. Play,
 * Pause and ReiniciarCalibracao set isPlaying and reset the horizontal or vertical part, while
 * AquisicaoSerial1_ChangeState_Play reacts to each stage the control reports. An optional voice
 * assistant switches between a wake-word engine and a command engine on a 30 s inactivity timeout,
 * and its wakeAvine and colorAvine state decide how pcbAvine is painted.
 */
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class FormCalibracaoHit : Form
    {
        /// <summary>
        /// Stores only the patient id here. The name lookup, serial search and voice setup all wait
        /// for the Load event.
        /// </summary>
        public FormCalibracaoHit(int idPaciente)
        {
            InitializeComponent();

            this.idPaciente = idPaciente;
            
            this.Text = "Calibração";
        }

        /// <summary>
        /// Patient whose name is fetched in FormCalibracaoHit_Load and shown in the footer.
        /// </summary>
        private int idPaciente;
        /// <summary>
        /// Assistant picture, scaled once on load to the size of pcbAvine and drawn in
        /// pcbAvine_Paint while the assistant is awake.
        /// </summary>
        private Bitmap bitmapAvine;

        /// <summary>
        /// Raised when a calibration is accepted, either when the acquisition control reports
        /// ParteCalibracao.Valida or when LiberaCalibracao applies default values.
        /// </summary>
        public event CalibracaoFim CalibracaoCompleta;
        public delegate void CalibracaoFim(object source, EventArgs e);

        /// <summary>
        /// Raised after each reset of calibration data: on pause, on restart, on a USB drop, and
        /// each time a port answers as a Fenledor.
        /// </summary>
        public event CalibracaoRestart CalibracaoReset;
        public delegate void CalibracaoRestart(object source, EventArgs e);

        private readonly PacientesDAO pacientesDAO = new PacientesDAO(); //Objeto que executa consultas SQL relacionadas aos pacientes

        private readonly System.Speech.Synthesis.SpeechSynthesizer AvineSpeaker = new System.Speech.Synthesis.SpeechSynthesizer(); //Sintetizador de fala. Propriedade que faz a avine falar

        /// <summary>
        /// Command engine: listens for the command phrases while the assistant is awake.
        /// </summary>
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine reconhecedor = new Microsoft.Speech.Recognition.SpeechRecognitionEngine(); //Inicializa o objeto do tipo reconhecedor de fala offline
        /// <summary>
        /// Wake-word engine: started only when the assistant goes to sleep and stopped again once a
        /// wake phrase is heard, so the code hands listening from one engine to the other.
        /// </summary>
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine iniciaReconhecimento = new Microsoft.Speech.Recognition.SpeechRecognitionEngine(); //Inicializa o objeto do tipo reconhecedor de fala offline que inicia o reconhecedor para os comandos

        /// <summary>
        /// Number of invalid calibrations reported by the acquisition control. At 3 the
        /// auto-calibration button is shown. It is reset on load and on closing, but not on
        /// success.
        /// </summary>
        private int contadorErros = 0;

        private Random rdm = new Random(); //Variável para gerar número aleatório

        /// <summary>
        /// timerSpeaking ticks every 1000 ms, so a value of 30 means about 30 s without detected
        /// speech.
        /// </summary>
        private int recTimeOut = 0; //Contador de inatividade do reconhecedor de voz em segundos

        private string pastaPrograma = Application.StartupPath; //Pasta onde o programa se encontra

        /// <summary>
        /// Alpha 40 of 255 keeps the white fill faint. Reconhecedor_AudioLevelUpdated raises it
        /// with the microphone level, and Avine_SpeakStarted replaces it with the theme color.
        /// </summary>
        private Color colorAvine = Color.FromArgb(40, 255, 255, 255); //Cor da avine enquanto a mesma está passiva. (Branco com transparência)

        /// <summary>
        /// Starts true to match timerSpeaking, which the designer enables. Both are turned off on
        /// load when voice support is not available.
        /// </summary>
        private bool wakeAvine = true; //Se a Avine está acordada ou dormindo

        /// <summary>
        /// Pass counter of the refresh loop. It limits repainting of the graph and the assistant to
        /// every second pass.
        /// </summary>
        private int contador = 0; //Contador para redesenho da interface grafica

        /// <summary>
        /// Position in dispositivos of the port being probed. LoadSerial resets it to 0 and
        /// AquisicaoSerial1_IsFenledor advances it after a failed probe.
        /// </summary>
        private int indexFenledor = 0;

        private List<string> dispositivos = new List<string>(); //Lista que armazena os dispositivos seriais de usb encontrados

        /// <summary>
        /// Blocks btReconnect while discovery code runs. It is set only during the synchronous part
        /// of LoadSerial and AquisicaoSerial1_IsFenledor, not while a probe task is running.
        /// </summary>
        bool loading = false; //Variável para dizer se os dispositivos seriais estão sendo carregados atualmente

        private void FormCalibracaoHit_Load(object sender, EventArgs e)
        {
            // SpeechSynthesizer.Rate ranges from -10 to 10, so 6 speaks noticeably faster than the
            // default of 0.
            AvineSpeaker.Rate = 6;

            // Drops any speech still queued before routing output to the default device.
            AvineSpeaker.SpeakAsyncCancelAll();
            AvineSpeaker.SetOutputToDefaultAudioDevice();

            contadorErros = 0;

            // Loads the image from the imagens folder next to the executable and scales it to the
            // picture box, which the designer sets to 102 by 74 pixels.
            bitmapAvine = new Bitmap(Image.FromFile(System.IO.Path.Combine(pastaPrograma, "imagens", "AvineCinza2.png")), pcbAvine.Width, pcbAvine.Height);

            LoadTheme(); //Aplica o tema no form

            string nomePaciente = pacientesDAO.GetNomePacientePorId(idPaciente);

            rodape1.SetTextoRodape("Nome: " + nomePaciente);


            aquisicaoSerial1.isCalibracao = true;

            // Receives the probe result for each candidate port; see AquisicaoSerial1_IsFenledor.
            aquisicaoSerial1.IsFenledor += AquisicaoSerial1_IsFenledor;

            // Delivers the processed calibration curves and their peaks to the wave graph.
            aquisicaoSerial1.AttGraph += AquisicaoSerial1_AttGraph;

            // Raised when the connection drops. The handler resets the calibration and asks the
            // user to choose the port again.
            aquisicaoSerial1.USB_Drop += AquisicaoSerial1_USB_Drop;

            // Each incoming sample feeds the live position graph.
            aquisicaoSerial1.NewData += AquisicaoSerial1_NewData;

            // Searches for the module and opens the first candidate port. The answer to whether it
            // really is a Fenledor arrives later through the IsFenledor event subscribed above.
            LoadSerial();

            // Voice commands are set up only when the assistant is both enabled and reported
            // online. Otherwise the timer is disabled and the picture shows the sleeping text.
            if (Avine.GetAvineState() && Avine.GetAvineOnline())
            {
                try
                {
                    // Both engines read the default microphone and build their grammar from
                    // Comandos.txt, one phrase per line. That path is relative to the current
                    // directory, unlike the image path, which is built from StartupPath.
                    reconhecedor.SetInputToDefaultAudioDevice();
                    reconhecedor.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    reconhecedor.SpeechRecognized += Reconhecedor_SpeechRecognized;
                    reconhecedor.SpeechDetected += Reconhecedor_SpeechDetected;
                    // Only the command engine starts listening here, because the assistant starts
                    // awake.
                    reconhecedor.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);

                    iniciaReconhecimento.SetInputToDefaultAudioDevice();
                    iniciaReconhecimento.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    iniciaReconhecimento.SpeechRecognized += IniciaReconhecimento_SpeechRecognized;

                    // Level updates set the brightness of the assistant fill, and SpeakStarted
                    // switches the fill to the theme color.
                    reconhecedor.AudioLevelUpdated += Reconhecedor_AudioLevelUpdated;
                    AvineSpeaker.SpeakStarted += Avine_SpeakStarted;
                }
                catch (Exception er)
                {
                    // Any failure here, such as a missing Comandos.txt or no microphone, leaves
                    // the form usable with the assistant asleep and not listening for commands.
                    Console.WriteLine("ERRO ao criar reconhecedor: " + er.Message);

                    timerSpeaking.Enabled = false;
                    wakeAvine = false;
                }
            }
            else
            {
                timerSpeaking.Enabled = false;
                wakeAvine = false;
            }

            InitializeGraphControl();

            // Starts the repaint loop. IsBackground lets the process exit without waiting for this
            // thread.
            Thread m = new Thread(ThreadAtualizaInterfaceGrafica);
            m.IsBackground = true;
            m.Start();

            // Stage changes are subscribed last, after the graph settings and the refresh loop are
            // in place.
            aquisicaoSerial1.ChangeState_Play += AquisicaoSerial1_ChangeState_Play;
        }

        /// <summary>
        /// Plots the resultant position X and Y and the X component of the resultant velocity,
        /// narrowing the doubles to float for the graph.
        /// </summary>
        private void AquisicaoSerial1_NewData(object source, EventArgs e, HitSerialData dataHit)
        {
            graphControlCalib1.AddValue((float)dataHit.posicaoResultante.X, (float)dataHit.posicaoResultante.Y, (float)dataHit.velocidadeResultante.X);
        }

        private void InitializeGraphControl()
        {
            // Sets a fixed vertical range of -1000 to 1000 and a sample count of 500 on the
            // position graph.
            graphControlCalib1.minValue = -1000;
            graphControlCalib1.maxValue = 1000;
            graphControlCalib1.dataCount = 500;
        }

        #region avine
        //Função que atualiza a cor da Avine quando a mesma está falando
        private void Avine_SpeakStarted(object sender, System.Speech.Synthesis.SpeakStartedEventArgs e)
        {
            // The theme color stays until the next audio level update arrives while the
            // synthesizer is not speaking.
            colorAvine = ThemeColor.PrimaryColor;
        }

        /// <summary>
        /// Runs once per second on the UI thread while the timer is enabled. After 30 ticks without
        /// detected speech it stops the command engine, says one of three goodbyes, stops itself
        /// and hands listening to the wake-word engine.
        /// </summary>
        private void timerSpeaking_Tick(object sender, EventArgs e)
        {
            recTimeOut++; //Incrementa o timer de inatividade a cada segundo

            if (recTimeOut >= 30)
            {
                reconhecedor.RecognizeAsyncStop();

                // Next(1, 4) returns 1, 2 or 3, giving each of the three lines the same chance; 3
                // falls to default.
                int numSpeak = rdm.Next(1, 4);

                switch (numSpeak)
                {
                    case 1:
                        AvineSpeaker.SpeakAsync("Se precisar é só me chamar");
                        break;

                    case 2:
                        AvineSpeaker.SpeakAsync("Até breve");
                        break;

                    default:
                        AvineSpeaker.SpeakAsync("Tchau");
                        break;
                }

                // Stopping the timer and zeroing the counter makes the next wake start a fresh 30
                // s window.
                timerSpeaking.Stop();
                wakeAvine = false;
                recTimeOut = 0;

                // An error starting the wake-word engine is only written to the console.
                try
                {
                    iniciaReconhecimento.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.ToString());
                }
            }
        }

        //Função que realiza a ativação da Avine através de comandos de voz
        private void IniciaReconhecimento_SpeechRecognized(object sender, Microsoft.Speech.Recognition.SpeechRecognizedEventArgs e)
        {
            // Ignores phrases while the synthesizer is speaking, so the assistant's own voice is
            // not taken as a wake word. A phrase also needs confidence above 0.50.
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking)
            {
                if (e.Result.Confidence > 0.50)
                {
                    string comando = e.Result.Text; //Comando de voz recebido


                    // Only these three phrases wake the assistant. Any other phrase heard while
                    // asleep is ignored.
                    if (string.Equals(comando, "avine") || string.Equals(comando, "eai avine") || string.Equals(comando, "ola avine")) //Se o comando for algum desses
                    {
                        // The counter is reset before the timer starts, so the next automatic
                        // sleep comes after a full 30 s.
                        recTimeOut = 0;

                        timerSpeaking.Start();

                        // The wake-word engine is stopped before the command engine is started.
                        iniciaReconhecimento.RecognizeAsyncStop();

                        wakeAvine = true;

                        try
                        {
                            reconhecedor.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);
                        }
                        catch (Exception er)
                        {
                            // Stopping the timer keeps the tick handler from running the sleep
                            // sequence for an engine that did not start.
                            timerSpeaking.Stop();
                            Console.WriteLine(er.ToString());
                        }

                        // Next(1, 5) yields 1 to 4, one value per reply.
                        int nSpeak = rdm.Next(1, 5);

                        //Número aleatório para ver qual será a fala da Avine. Para isso reduz a repetição
                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Estou escutando");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Estou de volta");
                                break;

                            case 3:
                                AvineSpeaker.SpeakAsync("Estou aqui");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Estou pronta");
                                break;
                        }
                    }
                }
            }
        }

        //Função para resetar o timer de inatividade
        private void Reconhecedor_SpeechDetected(object sender, Microsoft.Speech.Recognition.SpeechDetectedEventArgs e)
        {
            // Fires when the engine detects the start of speech, even speech that is not then
            // recognized, so talking keeps the assistant awake.
            recTimeOut = 0;
        }

        //Função que identifica os comandos de voz usados para realizar ações no sistema
        private void Reconhecedor_SpeechRecognized(object sender, Microsoft.Speech.Recognition.SpeechRecognizedEventArgs e)
        {
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking) //Impede de reconhecer os comandos quando a Avine já estiver falando alguma coisa
            {
                if (e.Result.Confidence > 0.50) //Reconhecimento é real
                {
                    // Any confident recognition keeps the assistant awake, whether or not it
                    // matches a command below.
                    recTimeOut = 0;

                    string comando = e.Result.Text; //Comando de voz recebido

                    // Commands are exact, case-sensitive matches against the recognized text, so
                    // each phrase here must appear the same way in Comandos.txt.
                    if (string.Equals(comando, "ola") || string.Equals(comando, "eai") || string.Equals(comando, "saudações")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 4);

                        //Número aleatório para ver qual será a fala da Avine. Para isso reduz a repetição
                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Olá, estou aqui");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Olá");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Saudações");
                                break;
                        }

                    }
                    else if (string.Equals(comando, "tudo bem") || string.Equals(comando, "como esta")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 4);

                        //Número aleatório para ver qual será a fala da Avine. Para isso reduz a repetição
                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Estou bem");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Que fase");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Que dureza que dureza");
                                break;
                        }
                    }
                    else if (string.Equals(comando, "tchau") || string.Equals(comando, "hibernar") || string.Equals(comando, "dormir") || string.Equals(comando, "descansar") || string.Equals(comando, "repousar")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 4);

                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Se precisar é só me chamar");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Até breve");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Tchau");
                                break;
                        }

                        // Runs the same sleep sequence as the 30 s timeout in timerSpeaking_Tick,
                        // but on request.
                        wakeAvine = false;

                        timerSpeaking.Stop();
                        recTimeOut = 0;

                        reconhecedor.RecognizeAsyncStop();

                        try
                        {
                            iniciaReconhecimento.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);
                        }
                        catch (Exception er)
                        {
                            Console.WriteLine(er.ToString());
                        }

                    }
                    else if (string.Equals(comando, "iniciar") || string.Equals(comando, "gravar") || string.Equals(comando, "continuar") || string.Equals(comando, "prosseguir")) //Se o comando for algum desses
                    {
                        // Starting is ignored while acquisition is running. The accelerometer is
                        // zeroed first, as the btSetZero tooltip describes, so recording starts
                        // from the current position.
                        if (!aquisicaoSerial1.isPlaying)
                        {
                            AvineSpeaker.SpeakAsync("Iniciando gravação");

                            CentralizarAcelerometro();

                            Play();
                        }
                    }
                    else if (string.Equals(comando, "parar") || string.Equals(comando, "pausar")) //Se o comando for algum desses
                    {
                        // Only a running acquisition is paused. Pause then resets either the
                        // vertical part or the whole calibration.
                        if (aquisicaoSerial1.isPlaying)
                        {
                            int nSpeak = rdm.Next(1, 5);

                            switch (nSpeak)
                            {
                                case 1:
                                    AvineSpeaker.SpeakAsync("Pausando");
                                    break;

                                case 2:
                                    AvineSpeaker.SpeakAsync("Pronto");
                                    break;

                                case 3:
                                    AvineSpeaker.SpeakAsync("Feito");
                                    break;

                                default:
                                    AvineSpeaker.SpeakAsync("Tudo bem");
                                    break;
                            }

                            Pause();
                        }
                    }
                    else if (string.Equals(comando, "centralizar") || string.Equals(comando, "centro") || string.Equals(comando, "ajustar posição")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 6);

                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Centralizado");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Pronto");
                                break;

                            case 3:
                                AvineSpeaker.SpeakAsync("Tudo bem");
                                break;

                            case 4:
                                AvineSpeaker.SpeakAsync("Feito");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Ajustado");
                                break;
                        }

                        // Same action as btSetZero.
                        CentralizarAcelerometro();
                    }
                    else if (string.Equals(comando, "rejeitar última") || string.Equals(comando, "descartar última") || string.Equals(comando, "refazer última") || string.Equals(comando, "apagar última")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 4);

                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Pronto");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Feito");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Tudo bem");
                                break;
                        }

                        // A single restart: if the vertical part is recorded, only that part is
                        // dropped; otherwise everything is cleared. See ReiniciarCalibracao.
                        ReiniciarCalibracao();
                    }
                    else if (string.Equals(comando, "rejeitar tudo") || string.Equals(comando, "refazer tudo") || string.Equals(comando, "descartar tudo") || string.Equals(comando, "apagar tudo")) //Se o comando for algum desses
                    {
                        int nSpeak = rdm.Next(1, 4);

                        switch (nSpeak)
                        {
                            case 1:
                                AvineSpeaker.SpeakAsync("Pronto");
                                break;

                            case 2:
                                AvineSpeaker.SpeakAsync("Feito");
                                break;

                            default:
                                AvineSpeaker.SpeakAsync("Tudo bem");
                                break;
                        }

                        // Two restarts in a row. The second rechecks the vertical status against
                        // the state the first one left, so a recorded vertical part and then the
                        // rest can both be cleared.
                        ReiniciarCalibracao();
                        ReiniciarCalibracao();

                    }
                    else if (string.Equals(comando, "ajustar sensor") || string.Equals(comando, "configurar sensor")) //Se o comando for algum desses
                    {
                        // Same guard as btCalibGyro_Click: the sensor setup needs an open port.
                        if (aquisicaoSerial1.isOpen)
                        {
                            CalibracaoAcelerometro();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Para executar essa ação selecione uma porta serial válida.", "Atenção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
        }

        //Mexe com a cor da avine que se torna mais intensa enquanto o usuário fala.
        private void Reconhecedor_AudioLevelUpdated(object sender, Microsoft.Speech.Recognition.AudioLevelUpdatedEventArgs e)
        {
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking)
            {
                // AudioLevel runs from 0 to 100 and is mapped onto alpha 40 to 255. Level 0 gives
                // 40, the passive value; level 50 gives 40 + 107 = 147; level 100 gives 255.
                int newValue = 40 + (int)(e.AudioLevel / 100f * 215); //Calculo padrão para realizar a transformação em percentual
                colorAvine = Color.FromArgb(newValue, Color.White); //Atualiza a cor da Avine para ela ficar mais intensa
            }
        }

        /// <summary>
        /// When awake, paints a translucent fill in colorAvine with the picture on top. When
        /// asleep, paints the name centered in the box using its measured text size.
        /// </summary>
        private void pcbAvine_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (wakeAvine)
            {
                using (SolidBrush newBrush = new SolidBrush(colorAvine))
                {
                    e.Graphics.FillRectangle(newBrush, new RectangleF(new Point(0, 0), new Size(Width, Height)));
                }

                e.Graphics.DrawImage(bitmapAvine, new Point(0, 0));
            }
            else
            {
                string text = "Avine";
                Font font = new Font("Arial", 12, FontStyle.Bold);
                SizeF fontSize = e.Graphics.MeasureString(text, font);

                // Centering example: in the 102 by 74 box, a text measuring 60 by 19 pixels starts
                // at (51 - 30, 37 - 9) = (21, 28).
                e.Graphics.DrawString("AVINE", font, Brushes.White, new Point(pcbAvine.Width / 2 - (int)fontSize.Width / 2, pcbAvine.Height / 2 - (int)fontSize.Height / 2));
            }


        }
        #endregion

        //THREAD QUE ATUALIZA A INTERFACE GRÁFICA
        private async void ThreadAtualizaInterfaceGrafica()
        {
            contador = 0;

            // Runs until the acquisition control field becomes null. Each pass invalidates the
            // acquisition view, and every second pass also invalidates the position graph and the
            // assistant picture, so at 50 ms per pass they repaint about every 50 ms and every 100
            // ms.
            while (true)
            {

                if (aquisicaoSerial1 == null)
                    break;

                aquisicaoSerial1.Invalidate();

                contador++;

                if (contador >= 2)
                {
                    graphControlCalib1.Invalidate();
                    pcbAvine.Invalidate();
                    contador = 0;
                }

                // The method is async, so the thread started in FormCalibracaoHit_Load returns at
                // the first await. Later passes continue on thread pool threads.
                await Task.Delay(50);
            }
        }

        /// <summary>
        /// Raised by the acquisition control when the USB link fails. After the warning it stops
        /// acquisition, clears the wave graph and tells the owner to reset.
        /// </summary>
        private void AquisicaoSerial1_USB_Drop(object source, EventArgs e)
        {
            MessageBox.Show("Conexão com o módulo Fenledor falhou. Reiniciando calibração. Selecione novamente a porta serial onde está conectada o módulo Fenledor.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.Pause();
            graficoOndasCalib1.Clear();
            OnCalibracaoReset(new EventArgs());
        }

        //Carrega as portas seriais características do Fenledor
        private void LoadSerial()
        {
            // Blocks btReconnect during the search and clears the module's verified flag until a
            // probe confirms it again.
            loading = true;

            this.aquisicaoSerial1.isFenledor = false;

            // The WMI class Win32_SerialPort lists the serial ports Windows knows, with the COM
            // name in DeviceID and the Plug and Play path in PNPDeviceID.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort");
            ManagementObjectCollection minhasPortasSeriais = searcher.Get();

            // A new list and index 0 restart the candidate chain from the beginning on every
            // reconnect.
            dispositivos = new List<string>();
            indexFenledor = 0;

            foreach (ManagementObject obj in minhasPortasSeriais)
            {
                try
                {
                    string s = (string)obj.GetPropertyValue("DeviceID");
                    string PNPDeviceID = (string)obj.GetPropertyValue("PNPDeviceID");

                    // A PNP id of the form USB\ids\instance splits into three parts, and part 1
                    // holds the ids compared below. A value with no backslash throws on index 1
                    // and a null value throws on Split; both are caught and that port is skipped.
                    var dadosDevice = PNPDeviceID.Split('\\');

                    string idDevice = dadosDevice[1];

                    // Only ports whose id equals this fixed value become candidates, in the order
                    // WMI returns them.
                    if (string.Equals(idDevice, "VID_0483&PID_5740")) //Código identificador padrão do dispositivo
                    {

                        dispositivos.Add(s);
                    }

                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                }

            }

            // When there are candidates, any open port is closed first, so ConnectSerial starts
            // from a closed control.
            if (dispositivos.Count > 0)//Se alguma porta for encontrada
            {
                if (this.aquisicaoSerial1.isOpen)
                {
                    this.aquisicaoSerial1.CloseSerial();
                }

                // indexFenledor was reset to 0 above, so the search always starts from the first
                // matching port.
                if (this.aquisicaoSerial1.ConnectSerial(dispositivos[indexFenledor]))
                {
                    // The probe runs off the UI thread. Its result comes back through
                    // AquisicaoSerial1_IsFenledor, which moves on to the next candidate on failure.
                    Task.Run(() => this.aquisicaoSerial1.TestaSerial());
                }
                else
                {
                    // A port that cannot be opened is treated like a failed probe, which moves on
                    // to the next candidate.
                    AquisicaoSerial1_IsFenledor(this, new EventArgs(), false);
                }
            }
            else
            {
                // No matching port at all: the user has to connect the module and press
                // btReconnect.
                System.Windows.Forms.MessageBox.Show("Nenhum fenledor encontrado no computador. Verifique a conexão USB e clique em reconectar", "Informação", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }

            loading = false;
        }

        /// <summary>
        /// Continues the search after each probe. Example with three candidates COM3, COM5 and
        /// COM7: COM3 fails and 3 &gt; 1, so index 1 tries COM5; COM5 fails and 3 &gt; 2, so COM7
        /// is tried; COM7 fails and 3 &gt; 3 is false, so the user is told none was found. A port
        /// that will not open recurses straight into the next step.
        /// </summary>
        private void AquisicaoSerial1_IsFenledor(object source, EventArgs e, bool isFenledor)
        {
            loading = true;

            if (!isFenledor)
            {
                if (dispositivos.Count > indexFenledor + 1)
                {
                    indexFenledor++;
                    if (this.aquisicaoSerial1.isOpen)
                    {
                        this.aquisicaoSerial1.CloseSerial();
                    }

                    if (this.aquisicaoSerial1.ConnectSerial(dispositivos[indexFenledor])) //LOOP PARA ENCONTRAR O DISPOSITIVO SEM SELECIONAR MANUALMENTE
                    {
                        // The probe runs off the UI thread, and its answer comes back through this
                        // same handler.
                        Task.Run(() => this.aquisicaoSerial1.TestaSerial());
                    }
                    else
                    {
                        AquisicaoSerial1_IsFenledor(this, new EventArgs(), false);
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Nenhum fenledor encontrado no computador. Verifique a conexão USB e clique em reconectar", "Informação", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // On success it clears the wave graph, starts the electrode check in the
                // background, resets the calibration data and notifies the owner, so each newly
                // found module begins a fresh calibration.
                graficoOndasCalib1.Clear();
                CalibracaoEletrodos();
                this.aquisicaoSerial1.ResetCalibracao();
                OnCalibracaoReset(new EventArgs());
            }

            loading = false;
        }

        /// <summary>
        /// The electrode check runs only when no recording is in progress. The control's call runs
        /// on a pool thread while the form carries on.
        /// </summary>
        private async void CalibracaoEletrodos()
        {
            if (!this.aquisicaoSerial1.isPlaying)
            {
                AvineSpeaker.SpeakAsync("Verificando eletrodos");

                await Task.Run(() => this.aquisicaoSerial1.CalibracaoEletrodos());
            }
        }

        /// <summary>
        /// Same pattern for the sensor setup, except that a running recording gets a message
        /// instead of being skipped silently.
        /// </summary>
        private async void CalibracaoAcelerometro()
        {
            if (!this.aquisicaoSerial1.isPlaying)
            {
                AvineSpeaker.SpeakAsync("Configurando sensor");
                await Task.Run(() => this.aquisicaoSerial1.CalibracaoAcelerometro());
            }
            else
            {
                MessageBox.Show("Antes de continuar, finalize a gravação em progresso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Passes all of the curves and peaks straight to the wave graph in the order it expects:
        /// channel 1, channels 2 and 3 horizontal and vertical, the head signals and the vertical
        /// resultant.
        /// </summary>
        private void AquisicaoSerial1_AttGraph(object source, EventArgs e, List<double> listCalibCanal1, HitClass.Picos picosCanal1, List<double> listCalibCanal2H, HitClass.Picos picosCanal2Horizontal, List<double> listCalibCanal3H, HitClass.Picos picosCanal3Horizontal, List<double> listCalibCabecaHorizontal, HitClass.Picos picosHeadHorizontal, List<double> listCalibCanal2V, HitClass.Picos picosCanal2Vertical, List<double> listCalibCanal3V, HitClass.Picos picosCanal3Vertical, List<double> listCalibResultanteVertical, HitClass.Picos picosResultanteVertical, List<double> listCalibCabecaVertical, HitClass.Picos picosHeadVertical)
        {
            graficoOndasCalib1.SetSinalAtual(
                listCalibCanal1,
                picosCanal1,
                listCalibCanal2H,
                picosCanal2Horizontal,
                listCalibCanal3H,
                picosCanal3Horizontal,
                listCalibCabecaHorizontal,
                picosHeadHorizontal,
                listCalibCanal2V,
                picosCanal2Vertical,
                listCalibCanal3V,
                picosCanal3Vertical,
                listCalibResultanteVertical,
                picosResultanteVertical,
                listCalibCabecaVertical,
                picosHeadVertical
                );
        }

        /// <summary>
        /// Called by the acquisition control with the calibration stage it reached. The button
        /// label goes back to Play, then parteAtual chooses the spoken instruction.
        /// </summary>
        private void AquisicaoSerial1_ChangeState_Play(object source, EventArgs e, int parteAtual)
        {
            btPlayPause.text = "Play";
            btPlayPause.Invalidate();

            if (parteAtual == (int)ParteCalibracao.PrimeiraParte)
            {
                AvineSpeaker.SpeakAsync("Faça movimentos horizontais.");
            }
            else if (parteAtual == (int)ParteCalibracao.Invalida)
            {
                // Invalid results add up across attempts, and from the third one on the
                // default-value button is shown. Invoke performs the Visible change on the UI
                // thread in case this handler runs off it.
                contadorErros++;

                if (contadorErros >= 3)
                {
                    this.Invoke(new MethodInvoker(() => this.btLiberaCalibracao.Visible = true));
                }

                AvineSpeaker.SpeakAsync("Calibração inválida. Tente novamente.");
            }
            else if (parteAtual == (int)ParteCalibracao.Valida)
            {
                // The owner is notified before the success message is queued for speech.
                this.OnCalibracaoCompleta(new EventArgs());
                AvineSpeaker.SpeakAsync("Calibração finalizada com sucesso.");
            }
            else if (parteAtual == (int)ParteCalibracao.SegundaParte)
            {
                AvineSpeaker.SpeakAsync("Faça movimentos verticais.");
            }
            else if (parteAtual == (int)ParteCalibracao.SensorCalibrado)
            {
                AvineSpeaker.SpeakAsync("Calibração dos sensores completa.");
            }
        }

        /// <summary>
        /// Sets the button captions and colors. The lower-case text field holds the caption that
        /// btPlayPause_Click compares.
        /// </summary>
        private void LoadTheme()
        {
            graphControlCalib1.MainColor = ThemeColor.PrimaryColor;

            btLiberaCalibracao.text = "Calibração Auto";
            btLiberaCalibracao.MainColor = ThemeColor.PrimaryColor;
            btLiberaCalibracao.BackColor = Color.FromArgb(78, 78, 98);

            btCalibGyro.text = "Ajuste sensor";
            btCalibGyro.MainColor = ThemeColor.PrimaryColor;
            btCalibGyro.BackColor = Color.FromArgb(78, 78, 98);

            aquisicaoSerial1.MainColor = ThemeColor.PrimaryColor;

            btSetZero.text = "Mais";
            btSetZero.MainColor = ThemeColor.PrimaryColor;
            btSetZero.BackColor = Color.FromArgb(78, 78, 98);

            // btPlayPause_Click compares this caption with "Play" to choose between starting and
            // pausing, so the caption also serves as the button's state.
            btPlayPause.text = "Play";
            btPlayPause.MainColor = ThemeColor.PrimaryColor;
            btPlayPause.BackColor = Color.FromArgb(78, 78, 98);

            btRefazer.text = "Restart";
            btRefazer.MainColor = ThemeColor.PrimaryColor;
            btRefazer.BackColor = Color.FromArgb(78, 78, 98);

            graficoOndasCalib1.color = ThemeColor.PrimaryColor;

            this.btReconnect.text = "Reconectar";
            this.btReconnect.MainColor = ThemeColor.PrimaryColor;
        }

        /// <summary>
        /// The null check skips raising the event when no owner has subscribed.
        /// </summary>
        private void OnCalibracaoCompleta(EventArgs e)
        {
            if (CalibracaoCompleta != null)
                CalibracaoCompleta(this, e);
        }

        private void OnCalibracaoReset(EventArgs e)
        {
            if (CalibracaoReset != null)
                CalibracaoReset(this, e);
        }

        /// <summary>
        /// Shutdown order: both recognizers stop, isPlaying is cleared, the port is closed, and the
        /// acquisition control and the form are disposed.
        /// </summary>
        private void FormCalibracaoHit_FormClosing(object sender, FormClosingEventArgs e)
        {
            reconhecedor.RecognizeAsyncStop();
            iniciaReconhecimento.RecognizeAsyncStop();

            contadorErros = 0;
            // This also makes ThreadTocaBeep leave its loop at its next check.
            this.aquisicaoSerial1.isPlaying = false;

            if (this.aquisicaoSerial1.isOpen)
            {
                this.aquisicaoSerial1.CloseSerial();
            }

            if (this.aquisicaoSerial1 != null)
            {
                this.aquisicaoSerial1.Dispose();
            }

            this.Dispose();
        }

        /// <summary>
        /// The caption "Play" means idle. Any other caption means a recording is running, and the
        /// click pauses it.
        /// </summary>
        private void btPlayPause_Click(object sender, EventArgs e)
        {
            if (string.Equals(this.btPlayPause.text, "Play"))
            {
                // Play needs an open port; Pause does not.
                if (this.aquisicaoSerial1.isOpen)
                {
                    Play();
                }
                else
                {
                    MessageBox.Show("A porta selecionada não foi encontrada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                Pause();
            }
        }

        /// <summary>
        /// Starts acquisition only while resultadoCalibracaoText is empty. Once a result text is
        /// set, for example by LiberaCalibracao, the user is told to restart instead.
        /// </summary>
        private void Play()
        {
            if (string.Equals(this.aquisicaoSerial1.resultadoCalibracaoText, ""))
            {
                this.btPlayPause.text = "Pause";
                this.btPlayPause.Invalidate();

                this.aquisicaoSerial1.isPlaying = true;

                // Beeps run on their own background thread and stop by themselves when isPlaying
                // goes false.
                Thread beep = new Thread(ThreadTocaBeep);
                beep.IsBackground = true;
                beep.Start();
            }
            else
            {
                MessageBox.Show("Clique em reiniciar para tentar novamente.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Stops acquisition and decides how much to discard. If the horizontal part is done and
        /// the vertical is not, only the vertical part is reset and the horizontal curves stay on
        /// the graph. In every other case, including both done or neither, the graph is cleared and
        /// all calibration data are reset.
        /// </summary>
        private void Pause()
        {
            this.btPlayPause.text = "Play";
            this.btPlayPause.Invalidate();

            this.aquisicaoSerial1.isPlaying = false;
            if (!this.aquisicaoSerial1.GetStatusCalibracaoVertical() && this.aquisicaoSerial1.GetStatusCalibracaoHorizontal())
            {
                this.aquisicaoSerial1.ResetCalibracaoVertical(false);
                OnCalibracaoReset(new EventArgs());
            }
            else
            {
                graficoOndasCalib1.Clear();
                this.aquisicaoSerial1.ResetCalibracao();
                OnCalibracaoReset(new EventArgs());
            }
        }

        /// <summary>
        /// After a 1.6 s lead-in, beeps at 650 Hz for 80 ms, one beep about every 480 ms (a 400 ms
        /// wait plus the beep), until isPlaying is false. The flag is read before each wait, so one
        /// more beep can follow a stop.
        /// </summary>
        private async void ThreadTocaBeep()
        {
            await Task.Delay(1600);

            while (true)
            {
                if (!this.aquisicaoSerial1.isPlaying)
                {
                    break;
                }

                await Task.Delay(400);

                Console.Beep(650, 80);
            }
        }

        private void btSetZero_Click(object sender, EventArgs e)
        {
            CentralizarAcelerometro();
        }

        /// <summary>
        /// Zeroing is passed straight to the control; the port and recording state are not checked
        /// here.
        /// </summary>
        private void CentralizarAcelerometro()
        {
            this.aquisicaoSerial1.SetZero();
        }

        private void btCalibGyro_Click(object sender, EventArgs e)
        {
            if (aquisicaoSerial1.isOpen)
            {
                CalibracaoAcelerometro();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Para executar essa ação selecione uma porta serial válida.", "Atenção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Rescans only when nothing is recording and no search step is running.
        /// </summary>
        private void btReconnect_Click(object sender, EventArgs e)
        {
            if (!aquisicaoSerial1.isPlaying && !loading)
            {
                LoadSerial();
            }
            else
            {
                MessageBox.Show("Antes de continuar, finalize a gravação em progresso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btRefazer_Click(object sender, EventArgs e)
        {
            ReiniciarCalibracao();
        }

        /// <summary>
        /// Does nothing without an open port. If the vertical part is recorded, only the vertical
        /// channels are erased and reset, so the horizontal part is kept. Otherwise the graph and
        /// all calibration data are cleared. In both cases the owner gets CalibracaoReset.
        /// </summary>
        private void ReiniciarCalibracao()
        {
            if (this.aquisicaoSerial1.isOpen)
            {
                if (this.aquisicaoSerial1.GetStatusCalibracaoVertical())
                {
                    this.graficoOndasCalib1.ApagaCanaisVerticais();

                    this.aquisicaoSerial1.ResetCalibracaoVertical(false);
                    OnCalibracaoReset(new EventArgs());
                }
                else
                {
                    this.graficoOndasCalib1.Clear();
                    this.aquisicaoSerial1.ResetCalibracao();
                    OnCalibracaoReset(new EventArgs());
                }
            }
        }

        //Gera um retângulo com as bordas arredondadas
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // Each corner arc is a quarter circle drawn in a square of side 2 × radius placed in
            // that corner.
            int diametro = radius * 2;
            Size tamanho = new Size(diametro, diametro);
            Rectangle arco = new Rectangle(bounds.Location, tamanho);
            GraphicsPath path = new GraphicsPath();

            // Radius 0 would give empty arc squares, so a plain rectangle is returned instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            path.AddArc(arco, 180, 90); //Canto superior esquerdo

            // Moving arco across and then down visits the corners clockwise. For bounds (1, 1,
            // 308, 82) and radius 12, the square sits at x 1, then 309 - 24 = 285, and at y 1,
            // then 83 - 24 = 59.
            arco.X = bounds.Right - diametro;
            path.AddArc(arco, 270, 90); //Canto superior direito

            arco.Y = bounds.Bottom - diametro;
            path.AddArc(arco, 0, 90); //Canto inferior direito

            arco.X = bounds.Left;
            path.AddArc(arco, 90, 90); //Canto inferior esquerdo

            // CloseFigure adds the straight edges between the arcs.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Default values are applied only with an open port, no recording in progress and the
        /// user's confirmation.
        /// </summary>
        private void btLiberaCalibracao_Click(object sender, EventArgs e)
        {
            if (this.aquisicaoSerial1.isOpen)
            {
                if (!this.aquisicaoSerial1.isPlaying)
                {
                    if (MessageBox.Show("Deseja realmente liberar a calibração com valores padrão?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        LiberaCalibracao();
                    }
                }
                else
                {
                    MessageBox.Show("Antes de continuar, finalize a gravação em progresso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Antes de liberar a calibração você deve selecionar uma porta de comunicação válida.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Clears the stored vectors and the wave graph, loads default calibration values, sets the
        /// result text that Play then treats as a finished calibration, and reports completion to
        /// the owner.
        /// </summary>
        private void LiberaCalibracao()
        {
            this.aquisicaoSerial1.ClearVetores();
            graficoOndasCalib1.Clear();
            this.aquisicaoSerial1.SetValoresPadraoCalibracao();
            this.aquisicaoSerial1.resultadoCalibracaoText = "Calibração automática realizada com sucesso!";
            this.OnCalibracaoCompleta(new EventArgs());
            this.AvineSpeaker.SpeakAsync("Calibração automática realizada com sucesso.");
        }

        private void panelParentAvine_Paint(object sender, PaintEventArgs e)
        {
            // A 1-pixel inset keeps the rounded shape inside the panel edges. At 310 by 84, the
            // path spans 308 by 82 with 12-pixel corners.
            Rectangle bounds = new Rectangle(new Point(1, 1), new Size(panelParentAvine.Width - 2, panelParentAvine.Height - 2));
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(bounds, 12));
        }

        /// <summary>
        /// The trackbar is hidden in the designer, with a range of 1 to 500 and a starting value of
        /// 20. Its value goes to both the horizontal and vertical calculations and is shown as a
        /// percent, so 35 shows "35%".
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            int valor = trackBar1.Value;
            this.aquisicaoSerial1.CalculaCalibracaoHorizontal(valor);
            this.aquisicaoSerial1.CalculaCalibracaoVertical(valor);

            label1.Text = valor.ToString() + "%";
        }
    }
}
