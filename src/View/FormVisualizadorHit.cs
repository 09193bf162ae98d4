/*
 * Replays the recorded hits of one exam and patient, showing moving eyes and velocity plots. On
 * Load, CarregaDados fetches every test among six fixed channels and stores per-channel averages
 * for the counter and the gain graph. It also integrates each hit's head and eye velocities into
 * cumulative position tracks. Navigation keeps two linked cursors: the channel (canalAtual with
 * its index canalAtualSuporte) and the hit inside it (indexSinalAtual). Every move resets the
 * playback clock and reloads the video player with that hit's lists. Play starts an async loop on
 * the UI thread that, every 50 ms, looks up the eye positions for the elapsed time, pushes them to
 * the eye view and the player, advances the clock by the speed factor, and rolls over to the next
 * hit and channel when a hit's samples run out.
 */
using TelreVex.Controller;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class FormVisualizadorHit : Form
    {
        /// <summary>
        /// Keyed by channel name. Each value holds one list per hit, in the order of
        /// provasHit[canal].hits, and each inner list holds one cumulative point per sample step.
        /// GeraCanalPosicoes fills it.
        /// </summary>
        private Dictionary<String, List<List<PointF>>> posicoesOlhoEsq = new Dictionary<String, List<List<PointF>>>();
        private Dictionary<String, List<List<PointF>>> posicoesOlhoDir = new Dictionary<String, List<List<PointF>>>();
        /// <summary>
        /// Same layout as the eye dictionaries, but for the head track. The playback loop never
        /// reads it; only GeraCanalPosicoes writes to it.
        /// </summary>
        private Dictionary<String, List<List<PointF>>> posicoesHead = new Dictionary<String, List<List<PointF>>>();
        /// <summary>
        /// Number of hits per channel that is present, passed to hitCounter1 in
        /// AtualizaInterfaceOnStart.
        /// </summary>
        private Dictionary<String, int> contaEstimulos = new Dictionary<String, int>();
        private Dictionary<String, double> velocidadesMediaResultante = new Dictionary<String, double>();
        private Dictionary<String, double> velocidadesMediaHead = new Dictionary<String, double>();
        private Dictionary<String, double> ganhosMedia = new Dictionary<String, double>();
        /// <summary>
        /// Unlike the other summary dictionaries, this one is keyed by side pair ("Lateral",
        /// "Anterior", "Posterior"), not by channel name, and holds one value per pair.
        /// </summary>
        private Dictionary<String, double> assimetriasMedia = new Dictionary<String, double>();
        private Dictionary<String, double> desviosPadraoMedia = new Dictionary<String, double>();
        private TelreVex.DAO.ExamesDAO examesDAO = new DAO.ExamesDAO();
        private TelreVex.DAO.PacientesDAO pacientesDAO = new DAO.PacientesDAO();
        private int idExame;
        private int idPaciente;
        /// <summary>
        /// Read by AtualizaControles at the top of each iteration. Clearing it stops the loop on
        /// its next tick, which can be up to 50 ms later.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// Must stay in step with canalAtualSuporte: the string is the provasHit key, and the
        /// integer is its position in the fixed channel order defined by the constants below. Both
        /// start on the first channel.
        /// </summary>
        private String canalAtual = "Lateral Esquerdo";
        private int canalAtualSuporte = LATERAL_ESQUERDO;
        /// <summary>
        /// Index of the current hit inside provasHit[canalAtual].hits. Every method that changes
        /// channel resets it to 0.
        /// </summary>
        private int indexSinalAtual = 0;
        /// <summary>
        /// Elapsed playback time, compared with the current hit's times values. It grows by 50 ×
        /// alteraVelocidade on each tick and returns to 0 on every hit or channel change.
        /// </summary>
        private float tempoPercorrido = 0;
        /// <summary>
        /// Index in times where the next scan in GetPosicaoOlhoEsquerdo starts. The clock only
        /// moves forward within a hit, so the scan resumes from here instead of from 0. It also
        /// becomes the index sent to the video player.
        /// </summary>
        private int ultimoIndex = 0;
        /// <summary>
        /// Speed multiplier applied to each 50 ms tick. The starting 3f matches the "3x" label that
        /// LoadTheme puts on btVelocidade.
        /// </summary>
        private float alteraVelocidade = 3f;
        /// <summary>
        /// Null until CarregaDados runs. Holds only the channels that exist for this exam and
        /// patient.
        /// </summary>
        private Dictionary<String, Model.ProvaHit> provasHit;
        /// <summary>
        /// The six indices follow the same order as the channel names in CarregaDados and the
        /// nomesCanais arrays. Changing one without the others breaks the mapping between
        /// canalAtualSuporte and canalAtual.
        /// </summary>
        private const int LATERAL_ESQUERDO = 0;
        private const int LATERAL_DIREITO = 1;
        private const int ANTERIOR_ESQUERDO = 2;
        private const int ANTERIOR_DIREITO = 3;
        private const int POSTERIOR_ESQUERDO = 4;
        private const int POSTERIOR_DIREITO = 5;
        

        /// <summary>
        /// Only stores the ids. Nothing is loaded until the Load event, because all queries happen
        /// in FormVisualizadorHit_Load.
        /// </summary>
        public FormVisualizadorHit(int idExame, int idPaciente)
        {
            InitializeComponent();
            this.Text = "Visualizador";
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }


        //########## Iniciadores ##########
        //###### Temas ########
        private void LoadTheme()
        {
            // Gives the custom controls the current theme's primary color and sets their initial
            // labels.
            graficoGanhos.color = ThemeColor.PrimaryColor;
            hitCounter1.MainColor = ThemeColor.PrimaryColor;
            videoPlayerHit1.MainColor = ThemeColor.PrimaryColor;
            btVelocidade.BackColor = Color.FromArgb(78, 78, 98);
            btVelocidade.MainColor = ThemeColor.PrimaryColor;
            // This label must match the initial value of alteraVelocidade, because
            // btVelocidade_Click cycles on the numeric value and overwrites the label to match.
            btVelocidade.text = "3x";
            btPlay.BackColor = Color.FromArgb(78, 78, 98);
            btPlay.MainColor = ThemeColor.PrimaryColor;
            // btPlay_Click compares against this exact string to decide between Play and Pause, so
            // the two must stay identical.
            btPlay.text = "Play";
            btRetrocederProva.BackColor = Color.FromArgb(78, 78, 98);
            btRetrocederProva.MainColor = ThemeColor.PrimaryColor;
            btRetrocederProva.text = "Anterior2";
            btRetrocederSinal.BackColor = Color.FromArgb(78, 78, 98);
            btRetrocederSinal.MainColor = ThemeColor.PrimaryColor;
            btRetrocederSinal.text = "Anterior";
            btAvancarSinal.BackColor = Color.FromArgb(78, 78, 98);
            btAvancarSinal.MainColor = ThemeColor.PrimaryColor;
            btAvancarSinal.text = "Proximo";
            btAvancarProva.BackColor = Color.FromArgb(78, 78, 98);
            btAvancarProva.MainColor = ThemeColor.PrimaryColor;
            btAvancarProva.text = "Proximo2";
       }


        //###### Carrega os dados dos estimulos ######
        private void FormVisualizadorHit_Load(object sender, EventArgs e)
        {
            // The order matters. CarregaDados must fill provasHit and the summary dictionaries
            // before AtualizaInterfaceOnStart reads them.
            LoadTheme();
            CarregaDados();
            String nomePaciente = pacientesDAO.GetNomePacientePorId(idPaciente);
            rodape1.SetTextoRodape("Nome: " + nomePaciente);
            // Runs last, after the data and the footer are in place.
            AtualizaInterfaceOnStart();
        }


        private void AtualizaInterfaceOnStart()
        {
            // Both controls receive the whole summary dictionaries at once, covering all channels
            // that are present.
            hitCounter1.SetValuesVisualizador(contaEstimulos, ganhosMedia, assimetriasMedia);
            graficoGanhos.SetValuesVisualizador(velocidadesMediaResultante, ganhosMedia, desviosPadraoMedia, assimetriasMedia);
            // Loads hit 0 of the starting channel into the player. This assumes each channel that
            // is present has at least one hit; an empty hits list would make hits[0] throw.
            if (provasHit.ContainsKey(canalAtual))
                videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                    provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
            else
            {
                // The starting channel is missing. canalAtualSuporte is still 0, so AvancarCanal
                // begins its search at index 1 and loads the first channel that exists. If none
                // exists, it falls into its wrap branch and pauses.
                AvancarCanal();
            }
        }


        //Carrega os dados da prova
        private void CarregaDados()
        {
            // Every later read of provasHit depends on this assignment.
            provasHit = examesDAO.GetProvasHitPorIdExameIdPaciente(idExame, idPaciente);
            float velocidadeMediaResultante = 0;
            float velocidadeMediaHead = 0;
            float ganhoMedia = 0;
            float desvioPadrao = 0;
            float asismetria = 0;

            int contaEstimulo = 0;
            // Walks the six channels in the fixed order of the constants. Channels missing from
            // provasHit get no entry in any dictionary.
            for (int i = 0; i < 6; i++)
            {
                //Pega o canal
                string canal = "";
                if (i == 0) canal = "Lateral Esquerdo";
                else if (i == 1) canal = "Lateral Direito";
                else if (i == 2) canal = "Anterior Esquerdo";
                else if (i == 3) canal = "Anterior Direito";
                else if (i == 4) canal = "Posterior Esquerdo";
                else if (i == 5) canal = "Posterior Direito";

                //Verifica se possui esse canal dentro do paciente
                if (provasHit.ContainsKey(canal))
                {
                    //Carrega os dado do canal/prova
                    velocidadeMediaResultante = (float)examesDAO.GetVelocidadeMediaResultantePorIdPacienteIdExameProvaHit(idPaciente, idExame, canal);
                    // Each average comes from its own DAO call and is narrowed to float here, then
                    // stored back into a double dictionary.
                    velocidadeMediaHead = (float)examesDAO.GetMediaVelocidadeHeadPorIdPacienteIdExameProvaHit(idPaciente, idExame, canal);
                    ganhoMedia = (float)examesDAO.GetMediaGanhoPorIdPacienteIdExameProvaHit(idPaciente, idExame, canal);
                    asismetria = (float)examesDAO.GetMediaAssimetriaPorIdPacienteIdExameProvaHit(idPaciente, idExame, canal);
                    desvioPadrao = (float)examesDAO.GetMediaDesvioPadraoPorIdPacienteIdExameProvaHit(idPaciente, idExame, canal);
                    // The count comes from the loaded hits, not from a query, so it always matches
                    // the lists that GeraCanalPosicoes builds.
                    contaEstimulo = provasHit[canal].hits.Count;

                    //Carrega as listas com os dado
                    contaEstimulos.Add(canal, contaEstimulo);
                    // Dictionary.Add throws on an existing key. CarregaDados and GeraCanalPosicoes
                    // must therefore run only once per form instance.
                    velocidadesMediaResultante.Add(canal, velocidadeMediaResultante);
                    velocidadesMediaHead.Add(canal, velocidadeMediaHead);
                    ganhosMedia.Add(canal, ganhoMedia);
                    desviosPadraoMedia.Add(canal, desvioPadrao);
                    // Only the first channel of each pair that exists supplies the pair's
                    // asymmetry. For example, with both lateral channels present, "Lateral" gets
                    // the Lateral Esquerdo value, and the ContainsKey check then skips Lateral
                    // Direito.
                    if ((String.Equals(canal, "Lateral Esquerdo") || String.Equals(canal, "Lateral Direito")) && !assimetriasMedia.ContainsKey("Lateral")) assimetriasMedia.Add("Lateral", asismetria);
                    else if ((String.Equals(canal, "Anterior Esquerdo") || String.Equals(canal, "Anterior Direito")) && !assimetriasMedia.ContainsKey("Anterior")) assimetriasMedia.Add("Anterior", asismetria);
                    else if ((String.Equals(canal, "Posterior Esquerdo") || String.Equals(canal, "Posterior Direito")) && !assimetriasMedia.ContainsKey("Posterior")) assimetriasMedia.Add("Posterior", asismetria);

                    // Builds the position tracks for this channel while its averages are being
                    // stored, so every channel in contaEstimulos also has tracks.
                    GeraCanalPosicoes(canal);
                }
            }
        }


        //Gera os canals de canal, cada posição no olho, head e ajustando as posições de cada estimulo.
        private void GeraCanalPosicoes(String canalAtual)
        {
            //Canais para não sobreescrever os canals
            List<List<PointF>> olhoCanalListEsq = new List<List<PointF>>();
            // The three per-channel lists are new for each call, so they are separate objects for
            // each channel key.
            List<List<PointF>> olhoCanalListDir = new List<List<PointF>>();
            List<List<PointF>> headCanalList = new List<List<PointF>>();
            //Percorre todos os hits de um determinado canal
            for (int i = 0; i < provasHit[canalAtual].hits.Count; i++)
            {
                //Pontuações dos objetos a serem desenhados dinamicamente na tela para cada estimulo
                List<PointF> headPontuacoes = new List<PointF>();
                List<PointF> olhoEsqPontuacoes = new List<PointF>();
                List<PointF> olhoDirPontuacoes = new List<PointF>();
                // Each hit starts from the origin. PointF is a struct, so every Add below stores a
                // snapshot of the running sum, not a shared reference.
                PointF pointHead = new PointF(0, 0);
                PointF pointOlhoEsq = new PointF(0, 0);
                PointF pointOlhoDir = new PointF(0, 0);
                // Runs velocidadesHead.Count - 1 steps, one point per step. The times list needs
                // at least velocidadesHead.Count entries, and both eye lists need at least Count -
                // 1. A hit with fewer than two head samples gets an empty track.
                for (int j = 0; j < provasHit[canalAtual].hits[i].velocidadesHead.Count - 1; j++)
                {
                    // Converts the gap between consecutive times to seconds by dividing by 1000,
                    // and takes the absolute value so the step is never negative. Example: times
                    // 120 and 130 give delta 0.01, so a velocity of 200 moves the point by 2.
                    double delta = Math.Abs(provasHit[canalAtual].hits[i].times[j + 1] - provasHit[canalAtual].hits[i].times[j]) / 1000.0;
                    if (String.Equals(canalAtual, "Lateral Esquerdo") || String.Equals(canalAtual, "Lateral Direito"))
                    {
                        // Lateral channels move along X with a fixed Y (head at -30, eyes at 30).
                        // The left-eye velocity is negated before integrating, while the head and
                        // right eye use their sign as stored.
                        pointHead.X += (float)(provasHit[canalAtual].hits[i].velocidadesHead[j] * delta);
                        pointHead.Y = -30;
                        headPontuacoes.Add(pointHead);
                        //Olho esquerdo
                        pointOlhoEsq.X += (float)(-provasHit[canalAtual].hits[i].velocidadesOlhoEsquerdo[j] * delta);
                        pointOlhoEsq.Y = 30;
                        olhoEsqPontuacoes.Add(pointOlhoEsq);
                        //Olho direito
                        pointOlhoDir.X += (float)(provasHit[canalAtual].hits[i].velocidadesOlhoDireito[j] * delta);
                        pointOlhoDir.Y = 30;
                        olhoDirPontuacoes.Add(pointOlhoDir);

                    }
                    else if (String.Equals(canalAtual, "Anterior Esquerdo") || String.Equals(canalAtual, "Posterior Direito"))
                    {
                        // Anterior Esquerdo and Posterior Direito move along Y. The head is fixed
                        // at X = 45 and both eyes at X = -45.
                        pointHead.X = 45;
                        pointHead.Y += (float)(provasHit[canalAtual].hits[i].velocidadesHead[j] * delta);
                        headPontuacoes.Add(pointHead);

                        pointOlhoEsq.X = -45;
                        pointOlhoEsq.Y += (float)(provasHit[canalAtual].hits[i].velocidadesOlhoEsquerdo[j] * delta);
                        olhoEsqPontuacoes.Add(pointOlhoEsq);

                        pointOlhoDir.X = -45;
                        pointOlhoDir.Y += (float)(provasHit[canalAtual].hits[i].velocidadesOlhoDireito[j] * delta);
                        olhoDirPontuacoes.Add(pointOlhoDir);
                    }
                    else if (String.Equals(canalAtual, "Anterior Direito") || String.Equals(canalAtual, "Posterior Esquerdo"))
                    {
                        // Anterior Direito and Posterior Esquerdo mirror the previous branch: head
                        // at X = -45, eyes at X = 45. Velocities are integrated along Y with their
                        // stored sign.
                        pointHead.X = -45;
                        pointHead.Y += (float)(provasHit[canalAtual].hits[i].velocidadesHead[j] * delta);
                        headPontuacoes.Add(pointHead);

                        pointOlhoEsq.X = 45;
                        pointOlhoEsq.Y += (float)(provasHit[canalAtual].hits[i].velocidadesOlhoEsquerdo[j] * delta);
                        olhoEsqPontuacoes.Add(pointOlhoEsq);

                        pointOlhoDir.X = 45;
                        pointOlhoDir.Y += (float)(provasHit[canalAtual].hits[i].velocidadesOlhoDireito[j] * delta);
                        olhoDirPontuacoes.Add(pointOlhoDir);
                    }
                }
                // One track per hit is appended even when it is empty. The outer index therefore
                // always equals the hit index used by indexSinalAtual.
                headCanalList.Add(headPontuacoes);
                olhoCanalListEsq.Add(olhoEsqPontuacoes);
                olhoCanalListDir.Add(olhoDirPontuacoes);
            }
            // These Adds throw if the channel was already processed, which is the once-per-form
            // rule noted in CarregaDados.
            posicoesHead.Add(canalAtual, headCanalList);
            posicoesOlhoEsq.Add(canalAtual, olhoCanalListEsq);
            posicoesOlhoDir.Add(canalAtual, olhoCanalListDir);
        }



        //##### Mudando do Botão Play pro Pause e vice versa ######
        private void btPlay_Click(object sender, EventArgs e)
        {
            // The button's label is the play state: "Play" means stopped.
            if (String.Equals(btPlay.text, "Play")) Play();
            else Pause();
        }

        //Dá play na reprodução
        private void Play()
        {
            // The flag is set before the loop starts, because AtualizaControles exits at once if
            // it sees false.
            isPlaying = true;
            btPlay.text = "Pause";
            btPlay.Invalidate();
            //Inicia a Coroutine
            AtualizaControles();
        }

        //Dá pause na reprodução
        private void Pause()
        {
            // Only clears the flag and the label. The running loop notices at its next check and
            // leaves tempoPercorrido, ultimoIndex and the current hit as they are, so a later Play
            // resumes from the same spot.
            isPlaying = false;
            btPlay.text = "Play";
            btPlay.Invalidate();
        }

        //Reseta a reprodução
        private void Reset()
        {
            // Goes back to hit 0 of whatever channel is current, with the clock and scan index at
            // 0. The channel cursor itself is not changed.
            indexSinalAtual = 0;
            ultimoIndex = 0;
            tempoPercorrido = 0;
            if (provasHit.ContainsKey(canalAtual))
                videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                    provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
        }

        //##### Altera a velocidade de reprodução ######
        private void btVelocidade_Click(object sender, EventArgs e)
        {
            // Cycles 3 → 2 → 1 → 0.75 → 0.5 → 3. The exact float comparisons hold because the
            // field is only ever assigned these literals.
            if (alteraVelocidade == 3f)
            {
                alteraVelocidade = 2f;
                btVelocidade.text = "2x";
            }
            else if (alteraVelocidade == 2f)
            {
                alteraVelocidade = 1f;
                btVelocidade.text = "1x";
            }
            else if (alteraVelocidade == 1f)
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
                // Reached from 0.5f, or from any value not listed above, and restarts the cycle at
                // 3x.
                alteraVelocidade = 3f;
                btVelocidade.text = "3x";
            }
            // Repaints the button so the new label shows. The new speed applies from the next tick
            // of a running loop.
            btVelocidade.Invalidate();
        }


        //###### Anda entre os canals ######
        //Retrocede o canal
        private void btRetrocederProva_Click(object sender, EventArgs e)
        {
            // Each navigation handler repaints the player after the move, because SetNewLists may
            // have swapped its data.
            RetrocederCanal();
            videoPlayerHit1.Invalidate();
        }

        //Avança o canal
        private void btAvancarProva_Click(object sender, EventArgs e)
        {
            AvancarCanal();
            videoPlayerHit1.Invalidate();
        }

        //Retrocede o estimulo
        private void btRetrocederSinal_Click(object sender, EventArgs e)
        {
            RetrocederSinal();
            videoPlayerHit1.Invalidate();
        }

        //Avança o estimulo
        private void btAvancarSinal_Click(object sender, EventArgs e)
        {
            AvancarSinal();
            videoPlayerHit1.Invalidate();
        }

        //Retrocede o canal
        private bool RetrocederCanal()
        {
            // Clears the clock and cursors before moving. A channel change therefore always starts
            // at hit 0, including when it is reached from RetrocederSinal.
            ultimoIndex = 0;
            tempoPercorrido = 0;
            indexSinalAtual = 0;
            // Stepping back past LATERAL_ESQUERDO makes the value -1, which falls to the else
            // branch. That branch resets to the first existing test and returns false. Missing tests are
            // skipped by recursing, and each step moves one more index down until a test is found
            // or the index leaves the range.
            canalAtualSuporte--;
            // Each branch sets canalAtual to the name for the new index. If that channel exists,
            // it updates the graph's channel and loads hit 0 into the player.
            if (canalAtualSuporte == LATERAL_ESQUERDO)
            {
                canalAtual = "Lateral Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }

            else if (canalAtualSuporte == LATERAL_DIREITO)
            {
                canalAtual = "Lateral Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }

            else if (canalAtualSuporte == ANTERIOR_ESQUERDO)
            {
                canalAtual = "Anterior Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }

            else if (canalAtualSuporte == ANTERIOR_DIREITO)
            {
                canalAtual = "Anterior Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }

            else if (canalAtualSuporte == POSTERIOR_ESQUERDO)
            {
                canalAtual = "Posterior Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }

            else if (canalAtualSuporte == POSTERIOR_DIREITO)
            {
                canalAtual = "Posterior Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return RetrocederCanal();
                }
            }
            else
            {
                String[] nomesCanais = { "Lateral Esquerdo", "Lateral Direito", "Anterior Esquerdo", "Anterior Direito", "Posterior Esquerdo", "Posterior Direito" };
                // Searches forward from index 0 for the first channel that exists. The loop stops
                // at index 5 even if that channel is also missing, which is why the ContainsKey
                // check follows.
                canalAtualSuporte = LATERAL_ESQUERDO;
                while (canalAtualSuporte < nomesCanais.Length - 1 && !provasHit.ContainsKey(nomesCanais[canalAtualSuporte])) canalAtualSuporte++;
                canalAtual = nomesCanais[canalAtualSuporte];
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                }
                // False tells the caller that no earlier channel existed and the cursor went back
                // to the first one.
                return false;
            }

        }

        //Avança o canal
        private bool AvancarCanal()
        {
            // Same reset as RetrocederCanal: the new channel always starts at hit 0 with a zero
            // clock.
            ultimoIndex = 0;
            tempoPercorrido = 0;
            indexSinalAtual = 0;
            // Going past POSTERIOR_DIREITO wraps to the first existing test and pauses playback. The
            // recursion for missing tests always ends at that wrap, so it cannot loop forever.
            canalAtualSuporte++;
            // Index 0 is only reached here when canalAtualSuporte was -1, which the shown code
            // never sets. From the start position the first branch taken is LATERAL_DIREITO.
            if (canalAtualSuporte == LATERAL_ESQUERDO)
            {
                canalAtual = "Lateral Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }

            else if (canalAtualSuporte == LATERAL_DIREITO)
            {
                canalAtual = "Lateral Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }

            else if (canalAtualSuporte == ANTERIOR_ESQUERDO)
            {
                canalAtual = "Anterior Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }

            else if (canalAtualSuporte == ANTERIOR_DIREITO)
            {
                canalAtual = "Anterior Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }

            else if (canalAtualSuporte == POSTERIOR_ESQUERDO)
            {
                canalAtual = "Posterior Esquerdo";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }

            else if (canalAtualSuporte == POSTERIOR_DIREITO)
            {
                canalAtual = "Posterior Direito";
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
                else
                {
                    return AvancarCanal();
                }
            }
            else
            {
                String[] nomesCanais = { "Lateral Esquerdo", "Lateral Direito", "Anterior Esquerdo", "Anterior Direito", "Posterior Esquerdo", "Posterior Direito" };
                // Restarts at the first existing channel, using the same search as in
                // RetrocederCanal.
                canalAtualSuporte = LATERAL_ESQUERDO;
                while (canalAtualSuporte < nomesCanais.Length - 1 && !provasHit.ContainsKey(nomesCanais[canalAtualSuporte])) canalAtualSuporte++;
                canalAtual = nomesCanais[canalAtualSuporte];
                if (provasHit.ContainsKey(canalAtual))
                {
                    graficoGanhos.SetStatusRelatorio(canalAtual);
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                }
                // Ends any running playback once the last channel is passed, so a replay stops
                // after one full pass instead of looping.
                Pause();
                return false;
            }
        }


        //###### Anda entre os sinais ######
        //Retrocede o estimulo
        private bool RetrocederSinal()
        {
            // With the current channel missing (for example, no data at all), the hit cursor does
            // not move.
            if (provasHit.ContainsKey(canalAtual))
            {
                // The clock and the scan index are cleared together with the move, so the new hit
                // plays from its start.
                indexSinalAtual--;
                ultimoIndex = 0;
                tempoPercorrido = 0;
                if (indexSinalAtual < 0)
                {
                    // Going below hit 0 moves to the previous channel, landing on its hit 0
                    // because RetrocederCanal resets the index. It does not land on that channel's
                    // last hit.
                    if (!RetrocederCanal())
                    {
                        // No earlier channel exists. RetrocederCanal has already moved to the
                        // first existing channel, and Reset reloads its hit 0.
                        Reset();
                        return false;
                    }
                    else
                        return true;
                }
                else
                {
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
            }
            else return false;
        }

        //Avança o estimulo
        private bool AvancarSinal()
        {
            // Mirror of RetrocederSinal, moving one hit forward.
            if (provasHit.ContainsKey(canalAtual))
            {
                indexSinalAtual++;
                ultimoIndex = 0;
                tempoPercorrido = 0;
                // Passing the last hit of the channel hands over to AvancarCanal. During playback,
                // this is how the loop moves from one channel to the next.
                if (indexSinalAtual >= provasHit[canalAtual].hits.Count)
                {
                    if (!AvancarCanal())
                    {
                        // The last channel has been passed. AvancarCanal has already paused and
                        // moved to the first existing channel; Reset makes sure the player shows
                        // its hit 0.
                        Reset();
                        return false;
                    }
                    else
                        return true;
                }
                else
                {
                    videoPlayerHit1.SetNewLists(provasHit[canalAtual].hits[indexSinalAtual].velocidadesResultante, provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoEsquerdo,
                        provasHit[canalAtual].hits[indexSinalAtual].velocidadesOlhoDireito, provasHit[canalAtual].hits[indexSinalAtual].velocidadesHead, provasHit[canalAtual].hits[indexSinalAtual].times, canalAtual, indexSinalAtual);
                    return true;
                }
            }
            else return false;
        }


        //###### Pega o posição atual em tempo de execução ######
        //Pegar a posição em X e Y do olho esquerdo
        private PointF GetPosicaoOlhoEsquerdo()
        {
            // Finds the first sample whose time is later than the elapsed clock, starting at
            // ultimoIndex. Example: with times {0, 10, 20, 30} and tempoPercorrido 15, the scan
            // stops at i = 2 and stores 2 in ultimoIndex.
            for (int i = ultimoIndex; i < provasHit[canalAtual].hits[indexSinalAtual].times.Count; i++)
            {
                // The comparison is strict, so with a clock of 0 a sample at time 0 is skipped and
                // the scan moves to the next one.
                if (provasHit[canalAtual].hits[indexSinalAtual].times[i] > tempoPercorrido)
                {
                    // This is the only place the scan position is stored. The right-eye lookup and
                    // the player both read it afterwards in the same tick.
                    ultimoIndex = i;
                    // The position lists hold one point fewer than times, because
                    // GeraCanalPosicoes stops at velocidadesHead.Count - 1. When i is the last
                    // time index, the last position of the list is used.
                    return posicoesOlhoEsq[canalAtual][indexSinalAtual][Math.Min(i, posicoesOlhoEsq[canalAtual][indexSinalAtual].Count - 1)];
                }
            }
            // The clock has passed every sample of this hit. AvancarSinal moves to the next hit
            // (or channel) and zeroes the clock, and the recursive call repeats the search there.
            AvancarSinal();
            // Any exception raised along this path, such as a missing key or an out-of-range
            // index, reaches the catch in AtualizaControles and ends the loop.
            return GetPosicaoOlhoEsquerdo();
        }

        //Pegar a posição em X e Y do olho direito
        private PointF GetPosicaoOlhoDireito()
        {
            // Repeats the left-eye scan without storing ultimoIndex or advancing the hit. It must
            // run after GetPosicaoOlhoEsquerdo in the same tick, so that the hit and the scan
            // start already match the clock.
            for (int i = ultimoIndex; i < provasHit[canalAtual].hits[indexSinalAtual].times.Count; i++)
            {
                if (provasHit[canalAtual].hits[indexSinalAtual].times[i] > tempoPercorrido)
                {
                    // Same index rule as the left eye, so both eyes show the same sample step.
                    return posicoesOlhoDir[canalAtual][indexSinalAtual][Math.Min(i, posicoesOlhoDir[canalAtual][indexSinalAtual].Count - 1)];
                }
            }
            // Reached only if the clock is past every sample of the current hit. Returns the
            // origin instead of advancing.
            return new PointF(0, 0);
        }

        //Corrotina, atualzia os botoes
        async private void AtualizaControles()
        {
            // Tick length in milliseconds. It is used both for the wait and as the base for
            // advancing the clock.
            const int delay = 50;
            while (true)
            {
                // The flag is checked once per tick. Pause, or the wrap in AvancarCanal, ends the
                // loop here.
                if (!isPlaying)
                {
                    break;
                }

                try
                {
                    // The left eye comes first because its lookup may advance the hit and updates
                    // ultimoIndex, which the following calls depend on.
                    PointF posicaoOlhoEsquerdo = GetPosicaoOlhoEsquerdo();
                    PointF posicaoOlhoDireito = GetPosicaoOlhoDireito();
                    // Moves the player's marker to the sample found for the current clock.
                    videoPlayerHit1.SetIndexAtual(ultimoIndex);
                    viewOlhos.SetPosicaoOlhos(posicaoOlhoEsquerdo, posicaoOlhoDireito);
                    // At 3x the recording advances 150 time units per 50 ms tick; at 0.5x it
                    // advances 25.
                    tempoPercorrido += delay * alteraVelocidade;


                    //Pausa a corrotina  
                    await System.Threading.Tasks.Task.Delay(delay);

                }
                catch (Exception ex)
                {
                    // Logs the error and leaves the loop. The isPlaying flag and the button label
                    // are left as they were.
                    Console.WriteLine(ex.ToString());
                    break;
                }
            }
        }

        private void FormVisualizadorHit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears isPlaying so any running loop exits at its next check before the form is
            // disposed.
            Pause();
            this.Dispose();
        }
    }
}
