/*
 * Turns a stream of serial samples into recorded head impulses and per-channel results, while
 * buttons and voice commands drive the recording. AquisicaoSerial1_NewData runs for each sample
 * and keeps a short history. When head speed passes the trigger it opens a window. When the window
 * is full it builds a SinalHit with MontaSinal and queues RegistraSinal on the screen thread.
 * RegistraSinal keeps only impulses in the configured speed band, files them in provasHit by
 * channel and recomputes averages and asymmetry. Channels listed in canaisAlterados are written to
 * the database on pause, on finishing and on closing.
 */
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class FormMonitoramentoHit : Form
    {
        /// <summary>
        /// Keeps the exam and patient ids used by the footer name lookup and by every database call
        /// in Salvar.
        /// </summary>
        public FormMonitoramentoHit(int idExame, int idPaciente)
        {
            InitializeComponent();

            this.idExame = idExame;
            this.idPaciente = idPaciente;

            this.Text = "Monitoramento";
        }

        private int idExame, idPaciente;
        /// <summary>
        /// Loaded once in Load and scaled to the picture box size, so painting draws it at the
        /// origin without resizing.
        /// </summary>
        private Bitmap bitmapAvine;

        public delegate void FinalizaExame(object source, EventArgs e);
        /// <summary>
        /// Raised in this form only from btFinalizar_Click, after the changed channels have been
        /// saved and before the form closes.
        /// </summary>
        public event FinalizaExame ExameFinalizado;

        private readonly PacientesDAO pacientesDAO = new PacientesDAO();
        private readonly ExamesDAO examesDAO = new ExamesDAO();
        private readonly ConfiguracoesHit configuracoesHit = new ConfiguracoesHit(); //Faixas de velocidade da cabeça aceitas por plano

        private readonly System.Speech.Synthesis.SpeechSynthesizer AvineSpeaker = new System.Speech.Synthesis.SpeechSynthesizer();
        /// <summary>
        /// reconhecedor listens for commands while awake; iniciaReconhecimento runs only while
        /// asleep, waiting for a wake phrase. Both load the same grammar from Comandos.txt, and
        /// Dormir and IniciaReconhecimento_SpeechRecognized switch which one is running.
        /// </summary>
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine reconhecedor = new Microsoft.Speech.Recognition.SpeechRecognitionEngine();
        private Microsoft.Speech.Recognition.SpeechRecognitionEngine iniciaReconhecimento = new Microsoft.Speech.Recognition.SpeechRecognitionEngine();

        private Random rdm = new Random();
        /// <summary>
        /// Counts timerSpeaking ticks with no speech; detected or recognized speech puts it back to
        /// 0, and at 30 Dormir is called.
        /// </summary>
        private int recTimeOut = 0;
        private string pastaPrograma = Application.StartupPath;
        /// <summary>
        /// Starts at alpha 40, the same value Reconhecedor_AudioLevelUpdated gives for a silent
        /// level.
        /// </summary>
        private Color colorAvine = Color.FromArgb(40, 255, 255, 255);
        /// <summary>
        /// pcbAvine_Paint draws the image while this is true and the plain label while it is false.
        /// </summary>
        private bool wakeAvine = true;
        /// <summary>
        /// Tick counter that lets timerInterface_Tick repaint the slower controls on every second
        /// tick.
        /// </summary>
        private int contador = 0;

        private const float VELOCIDADE_DISPARO = 60; //°/s, a faixa "linha +beep" dos gráficos: acima dela a cabeça está em um impulso
        private const int TEMPO_JANELA = 600; //ms de cada impulso gravado, o eixo dos gráficos
        private const int TEMPO_INICIO = 70; //ms da janela antes do início do impulso
        private const int MAX_AMOSTRAS = 400; //Amostras que o banco guarda por impulso

        private Dictionary<string, ProvaHit> provasHit = new Dictionary<string, ProvaHit>(); //Impulsos aceitos por canal
        private HashSet<string> canaisAlterados = new HashSet<string>(); //Canais ainda não salvos
        private string canalAtual = ""; //Canal do último impulso aceito, exibido nos gráficos

        //Amostras recentes no eixo da prova (serial)
        private List<long> tempos = new List<long>();
        /// <summary>
        /// These five lists stay index-aligned: each sample appends once to every list and trimming
        /// removes index 0 from all of them, so index i is the same sample in each.
        /// </summary>
        private List<double> velocidadesCabeca = new List<double>();
        private List<double> velocidadesResultante = new List<double>();
        private List<double> velocidadesOlhoEsquerdo = new List<double>();
        private List<double> velocidadesOlhoDireito = new List<double>();
        private long inicioJanela = -1; //Tempo do início da janela do impulso em andamento, -1 sem impulso
        /// <summary>
        /// Sign of the head speed at the trigger, +1 or -1, since a trigger needs an absolute speed
        /// of at least 60; MontaSinal looks for the head peak in this direction and the eye peak in
        /// the opposite one.
        /// </summary>
        private int sentidoImpulso = 0;
        /// <summary>
        /// Set at the trigger and kept until the next one, so every sample of a window is tagged
        /// with the channel of its impulse.
        /// </summary>
        private string canalImpulso = "";
        /// <summary>
        /// Rearms only after head speed drops below VELOCIDADE_DISPARO, so one sustained movement
        /// opens a single window instead of one per sample above the threshold.
        /// </summary>
        private bool disparoLiberado = true;

        public virtual void OnExameFinalizado(EventArgs e)
        {
            ExameFinalizado?.Invoke(this, e);
        }

        private void FormMonitoramentoHit_Load(object sender, EventArgs e)
        {
            AvineSpeaker.Rate = 6;
            AvineSpeaker.SpeakAsyncCancelAll();
            AvineSpeaker.SetOutputToDefaultAudioDevice();

            btReconectar.Visible = false;
            // The image is read from the imagens folder beside the executable, while Comandos.txt
            // below is opened by a relative path.
            bitmapAvine = new Bitmap(Image.FromFile(System.IO.Path.Combine(pastaPrograma, "imagens", "AvineCinza2.png")), pcbAvine.Width, pcbAvine.Height);

            LoadTheme();

            rodape1.SetTextoRodape("Nome: " + pacientesDAO.GetNomePacientePorId(idPaciente));

            InitializeGraphControl();

            // A calibração feita na tela anterior fica nos fatores estáticos: daqui em diante os dados vêm em graus
            AquisicaoSerial.calibracaoFinalizada = true;

            // Handlers are attached before LoadSerial opens the port, so samples that arrive right
            // after connection already reach them.
            aquisicaoSerial1.NewData += AquisicaoSerial1_NewData;
            aquisicaoSerial1.USB_Drop += AquisicaoSerial1_USB_Drop;

            LoadSerial();

            // The voice setup runs only when both GetAvineState and GetAvineOnline return true.
            // Otherwise, or if a setup step throws, timerSpeaking is disabled and wakeAvine is
            // false, so the panel shows the plain label.
            if (Avine.GetAvineState() && Avine.GetAvineOnline())
            {
                try
                {
                    reconhecedor.SetInputToDefaultAudioDevice();
                    // Multiple mode keeps listening after each phrase instead of stopping at the
                    // first result.
                    reconhecedor.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    reconhecedor.SpeechRecognized += Reconhecedor_SpeechRecognized;
                    reconhecedor.SpeechDetected += Reconhecedor_SpeechDetected;
                    reconhecedor.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);

                    iniciaReconhecimento.SetInputToDefaultAudioDevice();
                    // Loaded but not started here; Dormir starts it when the assistant goes to
                    // sleep.
                    iniciaReconhecimento.LoadGrammarAsync(new Microsoft.Speech.Recognition.Grammar(new Microsoft.Speech.Recognition.GrammarBuilder(new Microsoft.Speech.Recognition.Choices(System.IO.File.ReadAllLines("Comandos.txt")))));
                    iniciaReconhecimento.SpeechRecognized += IniciaReconhecimento_SpeechRecognized;

                    // The microphone level from reconhecedor sets the panel's transparency, and
                    // the start of any speech switches it to the theme color.
                    reconhecedor.AudioLevelUpdated += Reconhecedor_AudioLevelUpdated;
                    AvineSpeaker.SpeakStarted += Avine_SpeakStarted;
                }
                catch (Exception er)
                {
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

            // Repainting starts only after all setup, including the serial connection attempt.
            timerInterface.Start();
        }

        private void InitializeGraphControl()
        {
            // The live trace spans -50 to 50 with 500 points; NewData feeds it the resultant and
            // head positions on the axis of the selected plane.
            graphControlHit1.minValue = -50;
            graphControlHit1.maxValue = 50;
            graphControlHit1.dataCount = 500;

            // canalAtual is still the empty string at this point; RegistraSinal sets it when the
            // first impulse is accepted.
            graficoUltimaOndaHit1.SetNewMaxMinVelocidadeAceitavel(configuracoesHit, canalAtual);
            graphsHit1.SetNewMaxMinVelocidadeAceitavel(configuracoesHit, canalAtual);
            graphsHit1.AtivaCheckBox();
        }

        //Reconecta à porta usada na calibração
        private bool LoadSerial()
        {
            // Closing first lets the same method serve both the first connection and btReconectar.
            // The port index is the static AquisicaoSerial.indexPort.
            if (aquisicaoSerial1.isOpen) aquisicaoSerial1.CloseSerial();
            if (!aquisicaoSerial1.ConnectSerial(AquisicaoSerial.indexPort))
            {
                btReconectar.Visible = true;
                MessageBox.Show("A porta selecionada não foi encontrada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        //Canal estimulado: o plano escolhido pela posição da cabeça e o sentido do impulso
        private static string Canal(HitClass.Regiao regiao, double velocidadeCabeca)
        {
            // A negative head speed picks the Esquerdo or Anterior name of the plane, a positive
            // one the Direito or Posterior name; Nenhuma gives an empty string, which NewData
            // never assigns because it only triggers with a plane selected.
            if (regiao == HitClass.Regiao.Lateral) return velocidadeCabeca < 0 ? "Lateral Esquerdo" : "Lateral Direito";
            if (regiao == HitClass.Regiao.AePd) return velocidadeCabeca < 0 ? "Anterior Esquerdo" : "Posterior Direito";
            if (regiao == HitClass.Regiao.PeAd) return velocidadeCabeca < 0 ? "Anterior Direito" : "Posterior Esquerdo";
            return "";
        }

        private static string CanalPar(string canal)
        {
            // Swaps only the side word: "Lateral Esquerdo" gives "Lateral Direito" and "Posterior
            // Direito" gives "Posterior Esquerdo".
            return canal.EndsWith("Esquerdo") ? canal.Replace("Esquerdo", "Direito") : canal.Replace("Direito", "Esquerdo");
        }

        //Recebe cada amostra na thread da serial e separa os impulsos da cabeça
        private void AquisicaoSerial1_NewData(object source, EventArgs e, HitSerialData dataHit)
        {
            // AePd and PeAd read the Y components; every other plane, including Nenhuma, reads X.
            bool vertical = aquisicaoSerial1.provaSelected == HitClass.Regiao.AePd || aquisicaoSerial1.provaSelected == HitClass.Regiao.PeAd;
            float cabeca = vertical ? dataHit.velocidadeCabeca.Y : dataHit.velocidadeCabeca.X;
            float olhos = vertical ? dataHit.velocidadeResultante.Y : dataHit.velocidadeResultante.X;

            // Copied before the trigger below can change canalImpulso, so the queued lambdas see
            // the channel of the window this sample belongs to.
            string canal = canalImpulso;

            // Os controles são redesenhados na thread da tela
            graphControlHit1.AddValue(vertical ? dataHit.posicaoResultante.Y : dataHit.posicaoResultante.X, vertical ? dataHit.posicaoCabeca.Y : dataHit.posicaoCabeca.X);
            // BeginInvoke queues without waiting, so a slow repaint does not hold up the next
            // sample.
            this.BeginInvoke(new MethodInvoker(() => identificadorDinamicoHit1.AddValores(olhos, cabeca, canal)));

            tempos.Add(dataHit.now);
            velocidadesCabeca.Add(cabeca);
            velocidadesResultante.Add(olhos);
            velocidadesOlhoEsquerdo.Add(dataHit.velocidadeCanal2);
            velocidadesOlhoDireito.Add(dataHit.velocidadeCanal3);

            // With no window open, only the last 600 ms are kept, enough for the backtracking and
            // the 70 ms before onset. While a window is open nothing is trimmed, so its early
            // samples survive until MontaSinal.
            if (inicioJanela < 0)
            {
                // The loop always stops, because the sample just added has time now, which is not
                // older than now - 600.
                while (tempos[0] < dataHit.now - TEMPO_JANELA)
                {
                    tempos.RemoveAt(0);
                    velocidadesCabeca.RemoveAt(0);
                    velocidadesResultante.RemoveAt(0);
                    velocidadesOlhoEsquerdo.RemoveAt(0);
                    velocidadesOlhoDireito.RemoveAt(0);
                }

                // Below the trigger speed the detector rearms. At or above it, a window opens only
                // if armed, recording is on, the position test is complete and a plane is
                // selected.
                if (Math.Abs(cabeca) < VELOCIDADE_DISPARO)
                {
                    disparoLiberado = true;
                }
                else if (disparoLiberado && aquisicaoSerial1.isPlaying && aquisicaoSerial1.testPositionComplete && aquisicaoSerial1.provaSelected != HitClass.Regiao.Nenhuma)
                {
                    // O impulso começa onde a velocidade da cabeça deixou de crescer, voltando a partir do disparo
                    int inicio = tempos.Count - 1;
                    // Walks back from the trigger sample while each earlier sample has a smaller
                    // absolute head speed. Example: absolute speeds 12, 8, 15, 35, 62 stop at the
                    // 8.
                    while (inicio > 0 && Math.Abs(velocidadesCabeca[inicio - 1]) < Math.Abs(velocidadesCabeca[inicio]))
                        inicio--;

                    disparoLiberado = false;
                    // Example: an onset sample at 1000 ms gives a window start of 930, and the
                    // window closes at the first sample at 1530 or later.
                    inicioJanela = tempos[inicio] - TEMPO_INICIO;
                    sentidoImpulso = Math.Sign(cabeca);
                    canalImpulso = Canal(aquisicaoSerial1.provaSelected, cabeca);
                    // Queued on the screen thread after this sample's AddValores call.
                    this.BeginInvoke(new MethodInvoker(identificadorDinamicoHit1.ResetaSinal));
                }
            }
            else if (dataHit.now - inicioJanela >= TEMPO_JANELA)
            {
                // MontaSinal reads inicioJanela and sentidoImpulso, so it must run before
                // inicioJanela goes back to -1. The signal and the channel copied at the top then
                // go to RegistraSinal on the screen thread.
                SinalHit sinal = MontaSinal();
                inicioJanela = -1;
                this.BeginInvoke(new MethodInvoker(() => RegistraSinal(sinal, canal)));
            }
        }

        //Monta o impulso com as amostras da janela: tempos em ms do início da janela, o impulso começa em TEMPO_INICIO
        private SinalHit MontaSinal()
        {
            SinalHit sinal = new SinalHit();
            // Keeps samples in [inicioJanela, inicioJanela + 600) and stops at 400, so with fast
            // sampling the end of the window is cut rather than thinned. Times become ms from the
            // window start, which puts the onset at 70.
            for (int i = 0; i < tempos.Count && sinal.times.Count < MAX_AMOSTRAS; i++)
            {
                if (tempos[i] >= inicioJanela && tempos[i] < inicioJanela + TEMPO_JANELA)
                {
                    sinal.times.Add((int)(tempos[i] - inicioJanela));
                    sinal.velocidadesHead.Add(velocidadesCabeca[i]);
                    sinal.velocidadesResultante.Add(velocidadesResultante[i]);
                    sinal.velocidadesOlhoEsquerdo.Add(velocidadesOlhoEsquerdo[i]);
                    sinal.velocidadesOlhoDireito.Add(velocidadesOlhoDireito[i]);
                }
            }

            // inicio is the first sample at or after the onset; the head peak is searched from
            // there to the end of the window.
            int inicio = sinal.times.FindIndex(t => t >= TEMPO_INICIO);
            sinal.indexMaxHead = IndexPico(sinal.velocidadesHead, sinal.times, inicio, sinal.times.Count, sentidoImpulso);

            // O impulso dura enquanto a cabeça segue no seu sentido mais rápido do que no início
            int fim = sinal.indexMaxHead;
            // Example: with an onset head speed of 20 and direction +1, fim moves forward from the
            // peak while the next sample is above 20, stopping before the head slows to 20 or
            // reverses.
            while (fim < sinal.times.Count - 1 && sinal.velocidadesHead[fim + 1] * sentidoImpulso > Math.Abs(sinal.velocidadesHead[inicio]))
                fim++;

            // Os olhos compensam no sentido contrário ao da cabeça: pico durante o impulso, sácada corretiva depois dele
            sinal.indexMaxOlhos = IndexPico(sinal.velocidadesResultante, sinal.times, inicio, fim + 1, -sentidoImpulso);
            // Saccades are searched from the sample after fim. The resultant uses the direction
            // opposite the head; each single eye uses the sign of its own raw speed at the
            // resultant's peak index.
            sinal.indexCorretivaResultante = IndexSacada(sinal.velocidadesResultante, sinal.times, fim + 1, -sentidoImpulso);
            sinal.indexCorretivasOlhoEsq = IndexSacada(sinal.velocidadesOlhoEsquerdo, sinal.times, fim + 1, Math.Sign(sinal.velocidadesOlhoEsquerdo[sinal.indexMaxOlhos]));
            sinal.indexCorretivasOlhoDir = IndexSacada(sinal.velocidadesOlhoDireito, sinal.times, fim + 1, Math.Sign(sinal.velocidadesOlhoDireito[sinal.indexMaxOlhos]));

            // Gain receives the smoothed eye speed at the eye peak and the smoothed head speed at
            // the head peak, both absolute, in that argument order.
            sinal.ganho = Calculos.CalculaGanho(Math.Abs(Velocidade(sinal.velocidadesResultante, sinal.times, sinal.indexMaxOlhos)), Math.Abs(Velocidade(sinal.velocidadesHead, sinal.times, sinal.indexMaxHead)));
            return sinal;
        }

        //Velocidade em uma amostra: o deslocamento sobre o tempo das amostras a até 15 ms dela, porque a velocidade de
        //cada amostra vem dividida pelo intervalo do relógio em ms inteiros e varia até 20% a mais ou a menos entre amostras
        private static double Velocidade(List<double> valores, List<int> times, int index)
        {
            // Each sample's speed is weighted by the gap to the previous sample, so the result is
            // displacement over elapsed time; the loop starts at 1 at least because it reads
            // times[i - 1]. Example: samples every 5 ms with index 5 at 25 ms take samples 2 to 8
            // (10 to 40 ms), each weighted 5, which is the plain mean of those seven speeds.
            double deslocamento = 0, tempo = 0;
            for (int i = Math.Max(index - 10, 1); i < valores.Count && i <= index + 10; i++)
            {
                if (Math.Abs(times[i] - times[index]) <= 15)
                {
                    deslocamento += valores[i] * (times[i] - times[i - 1]);
                    tempo += times[i] - times[i - 1];
                }
            }
            return deslocamento / tempo;
        }

        //Índice do pico no sentido pedido, entre inicio e fim
        private static int IndexPico(List<double> valores, List<int> times, int inicio, int fim, int sentido)
        {
            int index = inicio;
            // Multiplying by sentido turns a search for the most negative speed into a max search;
            // ties keep the earliest index, and fim itself is excluded.
            double maior = Velocidade(valores, times, inicio) * sentido;
            for (int i = inicio + 1; i < fim; i++)
            {
                double valor = Velocidade(valores, times, i) * sentido;
                if (valor > maior)
                {
                    maior = valor;
                    index = i;
                }
            }
            return index;
        }

        //Sácada corretiva: pico no sentido dos olhos, após o impulso, acima da faixa do disparo. 0 quando não há
        private static int IndexSacada(List<double> valores, List<int> times, int inicio, int sentido)
        {
            // A window that ends at or before inicio has no samples after the impulse to search.
            if (inicio >= valores.Count) return 0;
            int index = IndexPico(valores, times, inicio, valores.Count, sentido);
            // The same 60 °/s threshold that opens windows decides whether the peak counts as a
            // saccade; CalculaResultados treats any index above 0 as a saccade.
            return Velocidade(valores, times, index) * sentido > VELOCIDADE_DISPARO ? index : 0;
        }

        //Aceita o impulso cuja velocidade da cabeça está na faixa configurada para o plano
        private void RegistraSinal(SinalHit sinal, string canal)
        {
            // Acceptance uses the raw head speed at the peak index, not the smoothed value that
            // goes into the gain.
            double velocidadeCabeca = Math.Abs(sinal.velocidadesHead[sinal.indexMaxHead]);
            bool aceito;
            // Lateral channels use the lateral band; any other channel name uses the
            // anterior/posterior band.
            if (canal.StartsWith("Lateral"))
                aceito = velocidadeCabeca >= configuracoesHit.VelocidadeMinLateral && velocidadeCabeca <= configuracoesHit.VelocidadeMaxLateral;
            else
                aceito = velocidadeCabeca >= configuracoesHit.VelocidadeMinAntPos && velocidadeCabeca <= configuracoesHit.VelocidadeMaxAntPos;

            // The last-wave graph shows the verdict for rejected impulses too, but only accepted
            // ones change stored data.
            graficoUltimaOndaHit1.SetHitCorreto(aceito);
            if (!aceito) return;

            // Each channel's ProvaHit is created on its first accepted impulse, before the name is
            // added to canaisAlterados, so every name in that set has an entry in provasHit.
            if (!provasHit.ContainsKey(canal)) provasHit.Add(canal, new ProvaHit() { Text = canal });
            provasHit[canal].hits.Add(sinal);
            canaisAlterados.Add(canal);
            canalAtual = canal;

            graficoUltimaOndaHit1.AddSinal(sinal, canal);
            graphsHit1.SetSinais(provasHit[canal].hits, canal);
            CalculaResultados(canal);
            hitCounter1.AlteraContadorEstimulos(provasHit[canal].ganhoMedio, provasHit[canal].assimetriaMedia, true, canal);
        }

        //Médias do canal e a assimetria entre os dois lados do plano
        private void CalculaResultados(string canal)
        {
            ProvaHit prova = provasHit[canal];
            List<SinalHit> hits = prova.hits;
            List<SinalHit> comSacada = hits.Where(h => h.indexCorretivaResultante > 0).ToList();

            // Each average falls back to 0 for an empty channel, which happens once all its
            // impulses have been rejected.
            prova.ganhoMedio = hits.Count > 0 ? hits.Average(h => h.ganho) : 0;
            // Population deviation divides by n, so a single impulse gives 0.
            prova.desvioPadrao = hits.Count > 0 ? hits.Select(h => h.ganho).PopulationStandardDeviation() : 0;
            prova.velocidadeMediaHead = hits.Count > 0 ? hits.Average(h => Math.Abs(Velocidade(h.velocidadesHead, h.times, h.indexMaxHead))) : 0;
            prova.velocidadeMediaResultante = hits.Count > 0 ? hits.Average(h => Math.Abs(Velocidade(h.velocidadesResultante, h.times, h.indexMaxOlhos))) : 0;
            prova.quantidadeSacadas = comSacada.Count;
            prova.velocidadeMediaSacadas = comSacada.Count > 0 ? comSacada.Average(h => Math.Abs(Velocidade(h.velocidadesResultante, h.times, h.indexCorretivaResultante))) : 0;

            // Latência: do início do impulso ao pico da sácada, com os tempos de todos os impulsos em sequência
            List<double> temposSacadas = new List<double>();
            // The times of all saccade impulses go into one list, and each onset and peak index is
            // shifted by the count already there. Example: if the first impulse has 150 samples,
            // onset 14 and saccade 100, and the second has onset 15 and saccade 90, the lists are
            // 14, 165 and 100, 240.
            List<int> inicios = new List<int>();
            List<int> picos = new List<int>();
            foreach (SinalHit h in comSacada)
            {
                inicios.Add(temposSacadas.Count + h.times.FindIndex(t => t >= TEMPO_INICIO));
                picos.Add(temposSacadas.Count + h.indexCorretivaResultante);
                temposSacadas.AddRange(h.times.Select(t => (double)t));
            }
            prova.latenciaMediaSacadas = Calculos.CalculaLatencia(inicios, picos, temposSacadas);

            // Both side names come from replacing the side word of this channel, and both entries
            // receive the same asymmetry. The pair therefore changes even when it was not touched,
            // which is why Salvar also writes the pair's asymmetry.
            string esquerdo = canal.Replace("Direito", "Esquerdo");
            string direito = canal.Replace("Esquerdo", "Direito");
            if (provasHit.ContainsKey(esquerdo) && provasHit.ContainsKey(direito))
            {
                string sentido = "";
                double assimetria = Calculos.CalculaAssimetria(provasHit[esquerdo].ganhoMedio, provasHit[direito].ganhoMedio, ref sentido);
                provasHit[esquerdo].assimetriaMedia = assimetria;
                provasHit[direito].assimetriaMedia = assimetria;
            }
        }

        private void RejeitarUltimo()
        {
            // The removed index is whatever GetIndexSinal returns, and RmvSinal then drops the
            // graph's own entry. The channel is marked for saving even if it ends up empty.
            if (provasHit.ContainsKey(canalAtual) && provasHit[canalAtual].hits.Count > 0)
            {
                provasHit[canalAtual].hits.RemoveAt(graficoUltimaOndaHit1.GetIndexSinal());
                graficoUltimaOndaHit1.RmvSinal();
                graphsHit1.Invalidate();
                canaisAlterados.Add(canalAtual);
                CalculaResultados(canalAtual);
                hitCounter1.AlteraContadorEstimulos(provasHit[canalAtual].ganhoMedio, provasHit[canalAtual].assimetriaMedia, false, canalAtual);
            }
        }

        private void RejeitarTodos()
        {
            // Each RejeitarUltimo call removes one impulse from canalAtual, so this loops until
            // that channel is empty and leaves other channels alone.
            while (provasHit.ContainsKey(canalAtual) && provasHit[canalAtual].hits.Count > 0)
                RejeitarUltimo();
        }

        //Grava os canais alterados, uma linha por canal, e a assimetria no canal do outro lado
        private void Salvar()
        {
            // Rows of each changed channel are deleted first and reinserted only if impulses
            // remain, so a channel emptied by rejection leaves the exam.
            foreach (string canal in canaisAlterados)
            {
                examesDAO.ExcluirProvaExameHit(canal, idExame, idPaciente);
                if (provasHit[canal].hits.Count > 0)
                    examesDAO.InserirProvaAoExame(provasHit[canal], idExame, idPaciente);
            }
            // A pair channel not changed itself still holds an asymmetry recomputed by
            // CalculaResultados, so only that value is written, not its impulses.
            foreach (string canal in canaisAlterados)
            {
                string par = CanalPar(canal);
                if (!canaisAlterados.Contains(par) && provasHit.ContainsKey(par) && provasHit[par].hits.Count > 0)
                    examesDAO.EditarResultadoAssimetria(par, idExame, idPaciente, provasHit[par].assimetriaMedia);
            }
            // Later calls write nothing until new changes arrive; after btFinalizar saves and
            // closes, the Salvar in FormClosing finds the set empty.
            canaisAlterados.Clear();
        }

        private void btPlayPause_Click(object sender, EventArgs e)
        {
            // The button's own text holds the play state, starting from the "Play" set in
            // LoadTheme.
            if (string.Equals(this.btPlayPause.text, "Play"))
            {
                if (this.aquisicaoSerial1.isOpen)
                    Play();
                else
                    MessageBox.Show("A porta selecionada não foi encontrada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Pause();
            }
        }

        private void Play()
        {
            this.btPlayPause.text = "Pause";
            this.btPlayPause.Invalidate();
            // isPlaying is one of the conditions NewData checks before opening a window; a window
            // already open still completes after a pause.
            this.aquisicaoSerial1.isPlaying = true;
        }

        //Ao pausar, os impulsos gravados até aqui vão para o banco
        private void Pause()
        {
            this.btPlayPause.text = "Play";
            this.btPlayPause.Invalidate();
            this.aquisicaoSerial1.isPlaying = false;
            // Every pause writes each changed channel before recording can continue.
            Salvar();
        }

        //Zera a posição da cabeça; o plano volta a ser escolhido pela posição
        private void btSetZero_Click(object sender, EventArgs e)
        {
            this.aquisicaoSerial1.SetZero();
        }

        private void btRejeitarUltimo_Click(object sender, EventArgs e)
        {
            RejeitarUltimo();
        }

        private void btRejeitarTodos_Click(object sender, EventArgs e)
        {
            RejeitarTodos();
        }

        private void btReconectar_Click(object sender, EventArgs e)
        {
            // Pausing first saves pending impulses before the port is closed and reopened.
            Pause();
            if (LoadSerial())
            {
                btReconectar.Visible = false;
                MessageBox.Show("Reconectado com sucesso ao módulo Fenledor.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void AquisicaoSerial1_USB_Drop(object source, EventArgs e)
        {
            // Invoke waits for the screen thread to pause and save; the message box then shows on
            // the thread that raised the event.
            this.Invoke(new MethodInvoker(() =>
            {
                Pause();
                btReconectar.Visible = true;
            }));
            MessageBox.Show("Conexão com o módulo Fenledor falhou. Certifique que o equipamento está devidamente conectado e clique no botão 'Reconectar Fenledor'.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btFinalizar_Click(object sender, EventArgs e)
        {
            // Finishing requires a pause. After Yes, changes are saved, ExameFinalizado is raised
            // and the form closes.
            if (!this.aquisicaoSerial1.isPlaying)
            {
                if (MessageBox.Show("O exame será finalizado. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    Salvar();
                    OnExameFinalizado(new EventArgs());
                    Close();
                    Dispose();
                }
            }
            else
                MessageBox.Show("Pause a gravação para finalizar o exame.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        //A tela principal também fecha esta tela sem finalizar: os impulsos são salvos aqui
        private void FormMonitoramentoHit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both recognition engines are stopped first; the port is closed only after the save
            // and after the repaint timer stops.
            reconhecedor.RecognizeAsyncStop();
            iniciaReconhecimento.RecognizeAsyncStop();

            Salvar();

            timerInterface.Stop();
            if (aquisicaoSerial1.isOpen) aquisicaoSerial1.CloseSerial();
            aquisicaoSerial1.Dispose();
        }

        private void LoadTheme()
        {
            // Every custom control and button takes the theme's primary color.
            aquisicaoSerial1.MainColor = ThemeColor.PrimaryColor;
            graphControlHit1.MainColor = ThemeColor.PrimaryColor;
            hitCounter1.MainColor = ThemeColor.PrimaryColor;
            graficoUltimaOndaHit1.color = ThemeColor.PrimaryColor;
            graphsHit1.color = ThemeColor.PrimaryColor;
            identificadorDinamicoHit1.color = ThemeColor.PrimaryColor;
            rodape1.color = ThemeColor.PrimaryColor;

            btPlayPause.text = "Play";
            btPlayPause.MainColor = ThemeColor.PrimaryColor;
            btPlayPause.BackColor = Color.FromArgb(78, 78, 98);

            btSetZero.text = "Mais";
            btSetZero.MainColor = ThemeColor.PrimaryColor;
            btSetZero.BackColor = Color.FromArgb(78, 78, 98);

            btRejeitarUltimo.text = "Lixeira";
            btRejeitarUltimo.MainColor = ThemeColor.PrimaryColor;
            btRejeitarUltimo.BackColor = Color.FromArgb(78, 78, 98);

            btRejeitarTodos.text = "Restart";
            btRejeitarTodos.MainColor = ThemeColor.PrimaryColor;
            btRejeitarTodos.BackColor = Color.FromArgb(78, 78, 98);

            btReconectar.text = "Reconectar Fenledor";
            btReconectar.MainColor = ThemeColor.PrimaryColor;
            btReconectar.BackColor = Color.FromArgb(78, 78, 98);

            btFinalizar.text = "Finalizar";
            btFinalizar.MainColor = ThemeColor.PrimaryColor;
            btFinalizar.BackColor = Color.FromArgb(78, 78, 98);
        }

        //Redesenha a aquisição a cada 50 ms e os gráficos e a Avine a cada 100 ms, na thread da tela
        private void timerInterface_Tick(object sender, EventArgs e)
        {
            aquisicaoSerial1.Invalidate();

            contador++;
            if (contador >= 2)
            {
                graphControlHit1.Invalidate();
                pcbAvine.Invalidate();
                contador = 0;
            }
        }

        #region avine
        private void Avine_SpeakStarted(object sender, System.Speech.Synthesis.SpeakStartedEventArgs e)
        {
            // The theme color stays while speaking, because Reconhecedor_AudioLevelUpdated skips
            // updates during speech.
            colorAvine = ThemeColor.PrimaryColor;
        }

        //Uma das respostas curtas da Avine
        private void Responde()
        {
            string[] respostas = { "Pronto", "Feito", "Tudo bem" };
            // The upper bound of Next is exclusive, so any of the three phrases can be picked.
            AvineSpeaker.SpeakAsync(respostas[rdm.Next(0, respostas.Length)]);
        }

        //Dorme após 30 segundos sem comandos; só as frases de despertar são ouvidas
        private void Dormir()
        {
            // The idle counter is reset so the next wake starts a full count; command recognition
            // stops and only wake phrases are heard. A failure to start the wake engine is only
            // written to the console.
            timerSpeaking.Stop();
            wakeAvine = false;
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

        private void timerSpeaking_Tick(object sender, EventArgs e)
        {
            // Speech detected by reconhecedor resets the counter, so only 30 silent ticks in a row
            // put the assistant to sleep.
            recTimeOut++;
            if (recTimeOut >= 30)
            {
                AvineSpeaker.SpeakAsync("Se precisar é só me chamar");
                Dormir();
            }
        }

        private void IniciaReconhecimento_SpeechRecognized(object sender, Microsoft.Speech.Recognition.SpeechRecognizedEventArgs e)
        {
            // Phrases are ignored while the synthesizer speaks or when confidence is 0.50 or
            // lower; only the three wake phrases act here.
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking && e.Result.Confidence > 0.50)
            {
                string comando = e.Result.Text;
                if (string.Equals(comando, "avine") || string.Equals(comando, "eai avine") || string.Equals(comando, "ola avine"))
                {
                    recTimeOut = 0;
                    timerSpeaking.Start();
                    // The wake engine is stopped before the command engine restarts, so only one
                    // engine listens at a time.
                    iniciaReconhecimento.RecognizeAsyncStop();
                    wakeAvine = true;

                    try
                    {
                        // If the command engine cannot start, the idle timer is stopped again
                        // while wakeAvine stays true.
                        reconhecedor.RecognizeAsync(Microsoft.Speech.Recognition.RecognizeMode.Multiple);
                    }
                    catch (Exception er)
                    {
                        timerSpeaking.Stop();
                        Console.WriteLine(er.ToString());
                    }

                    AvineSpeaker.SpeakAsync("Estou escutando");
                }
            }
        }

        private void Reconhecedor_SpeechDetected(object sender, Microsoft.Speech.Recognition.SpeechDetectedEventArgs e)
        {
            recTimeOut = 0;
        }

        //Comandos de voz da gravação dos impulsos
        private void Reconhecedor_SpeechRecognized(object sender, Microsoft.Speech.Recognition.SpeechRecognizedEventArgs e)
        {
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking && e.Result.Confidence > 0.50)
            {
                // Any recognized command restarts the idle count.
                recTimeOut = 0;
                string comando = e.Result.Text;

                if (string.Equals(comando, "tchau") || string.Equals(comando, "hibernar") || string.Equals(comando, "dormir") || string.Equals(comando, "descansar") || string.Equals(comando, "repousar"))
                {
                    AvineSpeaker.SpeakAsync("Até breve");
                    Dormir();
                }
                else if (string.Equals(comando, "iniciar") || string.Equals(comando, "gravar") || string.Equals(comando, "continuar") || string.Equals(comando, "prosseguir"))
                {
                    // Starts only when idle with an open port, and the stop branch acts only while
                    // recording, so a repeated command does nothing.
                    if (!aquisicaoSerial1.isPlaying && aquisicaoSerial1.isOpen)
                    {
                        AvineSpeaker.SpeakAsync("Iniciando gravação");
                        Play();
                    }
                }
                else if (string.Equals(comando, "parar") || string.Equals(comando, "pausar"))
                {
                    if (aquisicaoSerial1.isPlaying)
                    {
                        Responde();
                        Pause();
                    }
                }
                else if (string.Equals(comando, "centralizar") || string.Equals(comando, "centro") || string.Equals(comando, "ajustar posição"))
                {
                    // Runs the same SetZero as the button, always with a spoken reply.
                    Responde();
                    aquisicaoSerial1.SetZero();
                }
                else if (string.Equals(comando, "rejeitar última") || string.Equals(comando, "descartar última") || string.Equals(comando, "refazer última") || string.Equals(comando, "apagar última"))
                {
                    Responde();
                    RejeitarUltimo();
                }
                else if (string.Equals(comando, "rejeitar tudo") || string.Equals(comando, "refazer tudo") || string.Equals(comando, "descartar tudo") || string.Equals(comando, "apagar tudo"))
                {
                    Responde();
                    RejeitarTodos();
                }
            }
        }

        private void Reconhecedor_AudioLevelUpdated(object sender, Microsoft.Speech.Recognition.AudioLevelUpdatedEventArgs e)
        {
            if (AvineSpeaker.State != System.Speech.Synthesis.SynthesizerState.Speaking)
            {
                // AudioLevel runs from 0 to 100 and maps to alpha 40 to 255. Example: level 50
                // gives 40 + (int)107.5 = 147.
                int newValue = 40 + (int)(e.AudioLevel / 100f * 215);
                colorAvine = Color.FromArgb(newValue, Color.White);
            }
        }

        private void pcbAvine_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Awake: the level-tinted fill with the image on top. Asleep: the word AVINE centered
            // in white.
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
                Font font = new Font("Arial", 12, FontStyle.Bold);
                SizeF fontSize = e.Graphics.MeasureString("AVINE", font);
                // Centering subtracts half the measured text size from half the box size.
                e.Graphics.DrawString("AVINE", font, Brushes.White, new Point(pcbAvine.Width / 2 - (int)fontSize.Width / 2, pcbAvine.Height / 2 - (int)fontSize.Height / 2));
            }
        }
        #endregion

        private void panelParentAvine_Paint(object sender, PaintEventArgs e)
        {
            // Inset by 1 pixel on each side so the rounded outline of radius 12 stays inside the
            // panel edge.
            Rectangle bounds = new Rectangle(new Point(1, 1), new Size(panelParentAvine.Width - 2, panelParentAvine.Height - 2));
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), hitCounter1.RoundedRect(bounds, 12));
        }
    }
}
