/*
 * Loads a set of recorded exam tests and replays one test at a time. Tests come from the exams DAO
 * by exam and patient id, or from a file whose name ends in FENLEDOR that is decoded and parsed
 * into Prova objects. Choosing a test in the combo box turns its channel samples into three
 * parallel point lists and passes the test to the graph. Play then starts an async loop on the UI
 * thread that advances a millisecond clock, maps it to a sample index through the Times list, and
 * moves the point view, graph marker and track bar together. The track bar drag, restart and pause
 * handlers write the same playback fields (tempoPercorrido, ultimoIndex, tempoTotal, isPlaying).
 * GeraPosicoes must therefore run before any playback or seek reads the point lists.
 */
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TelreVex.View
{
    /// <summary>
    /// Holds one playback session at a time. Its fields are changed by UI event handlers and by the
    /// playback loop, which resumes on the UI thread after each await, and the shown code uses no
    /// locking.
    /// </summary>
    public class FormVisualizador : Form
    {
        /// <summary>
        /// Test currently selected in the combo box. It is null when no entry in provas has a
        /// matching Text, and then Play shows a warning and the drag handler returns early.
        /// </summary>
        Prova provaAtual;
        readonly ExamesDAO examesDAO = new ExamesDAO();
        readonly PacientesDAO pacientesDAO = new PacientesDAO();
        /// <summary>
        /// Tests available for selection. The DAO replaces the whole list in database mode, while
        /// ProcessaLeitura appends to it in file mode.
        /// </summary>
        List<Prova> provas = new List<Prova>();
        /// <summary>
        /// Path of the exam file. A null value makes FormVisualizador_Load use database mode.
        /// </summary>
        private string fileToRead;
        /// <summary>
        /// Tells the playback loop whether to keep running. The loop checks it once per tick, so
        /// clearing it stops playback on the next iteration rather than at once.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// These three lists are parallel: entry i of each comes from sample i of the selected
        /// test, and the index from GetIndexAtual is used on all three.
        /// </summary>
        private List<PointF> posicoesOlhoEsquerdo = new List<PointF>();
        private List<PointF> posicoesOlhoDireito = new List<PointF>();
        private List<PointF> posicoesReferencia = new List<PointF>();
        /// <summary>
        /// Elapsed playback time in milliseconds, on the same scale as a Times value multiplied by
        /// 1000.
        /// </summary>
        private float tempoPercorrido = 0;
        /// <summary>
        /// Index where GetIndexAtual starts its forward scan. It must be set back to 0 before any
        /// backward seek, or the scan would skip earlier samples.
        /// </summary>
        private int ultimoIndex = 0;
        /// <summary>
        /// GeraPosicoes overwrites this with the last Times value in milliseconds each time a test
        /// is selected.
        /// </summary>
        private float tempoTotal = 20; // Default. Pode ser calculado da prova
        private int idPaciente;
        private int idExame;
        /// <summary>
        /// Footer text source: the patient's name in database mode, or an age and gender line built
        /// from the file's Paciente record in file mode.
        /// </summary>
        private string nome = "";
        /// <summary>
        /// Multiplier applied to each tick's 50 ms step. btVelocidade_Click cycles it, and its
        /// starting value must match the "3x" caption set in LoadTheme.
        /// </summary>
        private float alteraVelocidade = 3;

        private GraphVisualizador graphVisualizador1;
        private Rodape rodape1;
        private TrackBarAnalise trackBarAnalise1;
        private Resultados resultados1;
        private ViewAnaliseAldara viewAnaliseAldara1;
        private Botao btVelocidade;
        private Botao botaoRestart;
        private Botao botaoPlay;
        private ComboBox comboBoxProvas;
        private ToolTip myToolTip;
        private IContainer components = null;

        /// <summary>
        /// Database mode: Load passes these ids to the exams DAO and the patients DAO. The drag
        /// handler is attached after InitializeComponent because the track bar is created there.
        /// </summary>
        public FormVisualizador(int idExame, int idPaciente)
        {
            InitializeComponent();
            this.Text = "Visualizador";
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            this.trackBarAnalise1.TrackBarDragged += TrackBarAnalise1_TrackBarDragged;
        }

        /// <summary>
        /// File mode: fileToRead stays set, so Load decodes the file instead of querying the DAOs.
        /// </summary>
        public FormVisualizador(string fileToRead)
        {
            InitializeComponent();
            this.Text = "Visualizador";
            this.fileToRead = fileToRead;
            this.trackBarAnalise1.TrackBarDragged += TrackBarAnalise1_TrackBarDragged;
        }

        #region Leitura Exame

        /// <summary>
        /// Reads the selected file, then decodes and parses it into provas. Nothing is parsed when
        /// the reader returns no lines.
        /// </summary>
        private void LeituraExame()
        {
            List<string> dados = ReadFenledorFile();

            if (dados.Count > 0)
                ProcessaLeitura(dados);
            else
            {
                MessageBox.Show("O arquivo selecionado não é compatível com o sistema.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns the file's lines, or an empty list when no file is set, the name does not end in
        /// "FENLEDOR" (case-insensitive), or reading throws. An empty list makes LeituraExame report
        /// the file as incompatible.
        /// </summary>
        private List<string> ReadFenledorFile()
        {
            try
            {
                var dados = new List<string>();
                if (fileToRead != null)
                {
                    // Only the ending of the name is checked, not the contents, so a file that
                    // passes here can still fail later in decoding or parsing.
                    if (fileToRead.EndsWith("FENLEDOR", StringComparison.OrdinalIgnoreCase))
                    {
                        string fileText;
                        // The whole file is read into memory first. ReadLine drops the line breaks
                        // and they are not restored, so Descriptografar receives the lines as one
                        // unbroken run of characters.
                        StreamReader reader = new StreamReader(fileToRead);
                        while ((fileText = reader.ReadLine()) != null)
                        {
                            dados.Add(fileText);
                        }
                        reader.Close();
                    }
                    else
                    {
                        MessageBox.Show("O arquivo selecionado não é compatível com o sistema.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return dados;
            }
            catch
            {
                // Any read error is turned into an empty list, which the caller reports as an
                // incompatible file.
                return new List<string>();
            }
        }

        /// <summary>
        /// Splits the decoded text into records on '#' and each record into fields on '$'. Each
        /// field is a key and a value joined by '_', and only the part between the first and second
        /// underscore is kept, so a value containing '_' is cut short. Field 0 names the record and
        /// decides the branch. The remaining fields are read by fixed position, so their order and
        /// count must match each branch below. Records whose name matches no branch are skipped.
        /// </summary>
        private void ProcessaLeitura(List<string> leituraCriptografada)
        {
            var leitura = Descriptografar(leituraCriptografada);
            var dados = leitura.Split('#');
            for (int i = 0; i < dados.Length; i++)
            {
                var linha = dados[i].Split('$');
                if (linha.Length > 0)
                {
                    if (linha[0].Contains("Paciente"))
                    {
                        // The first space-separated word of field 1's value must parse as an
                        // integer age; for example, the value "34 x" gives "Idade: 34". Field 2's
                        // value is the gender.
                        nome = "Idade: " + Convert.ToInt32(linha[1].Split('_')[1].Split(' ')[0]).ToString() + "            Gênero: " + linha[2].Split('_')[1];
                    }
                    else if (linha[0].Contains("Nistagmo Espontâneo"))
                    {
                        // This test has no reference channel, so Times sits at field 4 and every
                        // later field is one position earlier than in the Semi-Espontâneo record.
                        var prova = new NistagmoEspontaneoDAO
                        {
                            Text = "Nistagmo Espontâneo",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            PosicaoInicioNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[5].Split('_')[1]),
                            PosicaoFimNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[7].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[8].Split('_')[1]),
                            Resultados = linha[9].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Nistagmo Semi-Espontâneo"))
                    {
                        var prova = new NistagmoSemiEspontaneoDAO
                        {
                            Text = "Nistagmo Semi-Espontâneo",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            PosicaoInicioNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            PosicaoFimNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[8].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[9].Split('_')[1]),
                            Resultados = linha[10].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Movimentos Sacádicos"))
                    {
                        // Only channels, times and results are read here. The start and end
                        // position lists and the routine lists are left unset for this test.
                        var prova = new MovimentosSacadicosDAO
                        {
                            Text = "Movimentos Sacádicos",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            Resultados = linha[6].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Rastreio Pendular"))
                    {
                        var prova = new RastreioPendularDAO
                        {
                            Text = "Rastreio Pendular",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[6].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            Resultados = linha[8].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Rastreio Optocinético"))
                    {
                        var prova = new RastreioOptocineticoDAO
                        {
                            Text = "Rastreio Optocinético",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            PosicaoInicioNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            PosicaoFimNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[8].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[9].Split('_')[1]),
                            Resultados = linha[10].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Prpd"))
                    {
                        // Start and end positions are read separately for Esq and Dir, so the
                        // routine, routine times and results come two fields later than in the
                        // Calórica records.
                        var prova = new PrpdDAO
                        {
                            Text = "Prpd",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            PosicaoInicioNistagmoEsq = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            PosicaoFimNistagmoEsq = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            PosicaoInicioNistagmoDir = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[8].Split('_')[1]),
                            PosicaoFimNistagmoDir = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[9].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[10].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[11].Split('_')[1]),
                            Resultados = linha[12].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Calórica Gelada"))
                    {
                        // This branch must stay before the plain Calórica branch below.
                        // Contains("Calórica") also matches "Calórica Gelada" and would otherwise
                        // build the wrong type.
                        var prova = new CaloricaGeladaDAO
                        {
                            Text = "Calórica Gelada",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            PosicaoInicioNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            PosicaoFimNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[8].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[9].Split('_')[1]),
                            Resultados = linha[10].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                    else if (linha[0].Contains("Calórica"))
                    {
                        // Two extra fields follow the results: an overall result at field 11 and a
                        // suggestion at field 12.
                        var prova = new CaloricaDAO
                        {
                            Text = "Calórica",
                            Canal1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[1].Split('_')[1]),
                            Canal2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[2].Split('_')[1]),
                            Canal3 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[3].Split('_')[1]),
                            CanalReferencia = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[4].Split('_')[1]),
                            Times = Newtonsoft.Json.JsonConvert.DeserializeObject<List<double>>(linha[5].Split('_')[1]),
                            PosicaoInicioNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[6].Split('_')[1]),
                            PosicaoFimNistagmo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[7].Split('_')[1]),
                            Rotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(linha[8].Split('_')[1]),
                            TempoRotina = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(linha[9].Split('_')[1]),
                            Resultados = linha[10].Split('_')[1],
                            ResultadoGeral = linha[11].Split('_')[1],
                            Sugestao = linha[12].Split('_')[1]
                        };
                        provas.Add(prova);
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts 401 from each UTF-16 code unit of every line and appends the resulting code
        /// point, keeping line order. For example, a unit of value 501 becomes code point 100.
        /// </summary>
        private String Descriptografar(List<string> leituraCripotografada)
        {
            StringBuilder criptografado = new StringBuilder();
            for (int i = 0; i < leituraCripotografada.Count; i++)
            {
                for (int aux = 0; aux < leituraCripotografada[i].Length; aux++)
                {
                    int numeroint = leituraCripotografada[i][aux];
                    int numeroint2 = numeroint - 401;
                    criptografado.Append(Char.ConvertFromUtf32(numeroint2));
                }
            }
            return criptografado.ToString();
        }

        #endregion

        /// <summary>
        /// Order matters here. The theme and track bar are set up first, then provas is filled from
        /// the chosen source. Only then is SelectedIndex set to 0, which raises
        /// SelectedIndexChanged and selects the first test from the filled list.
        /// </summary>
        private void FormVisualizador_Load(object sender, EventArgs e)
        {
            LoadTheme();

            trackBarAnalise1.Initialize();

            // Database mode: the footer shows the patient's name fetched by id.
            if (fileToRead == null)
            {
                BuscaProvas();
                nome = pacientesDAO.GetNomePacientePorId(idPaciente);
                rodape1.SetTextoRodape("Nome: " + nome);
            }
            else
            {
                // File mode: nome was set by ProcessaLeitura from the Paciente record, or stays
                // empty if the file had no such record.
                LeituraExame();
                rodape1.SetTextoRodape(nome);
            }

            comboBoxProvas.SelectedIndex = 0;
            trackBarAnalise1.SetValue(0);
        }

        private void BuscaProvas()
        {
            // Replaces provas with the tests stored for this exam and patient.
            provas = examesDAO.GetProvasAldaraIdExameIdPaciente(idExame, idPaciente);
        }

        /// <summary>
        /// Applies the shared primary color and a fixed dark background to the controls and sets
        /// the first button captions. botaoPlay's caption also serves as the play state that
        /// botaoPlay_Click reads.
        /// </summary>
        private void LoadTheme()
        {
            viewAnaliseAldara1.MainColor = ThemeColor.PrimaryColor;
            comboBoxProvas.BackColor = Color.FromArgb(78, 78, 98);

            rodape1.color = ThemeColor.PrimaryColor;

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
        }

        private void botaoPlay_Click(object sender, EventArgs e)
        {
            // The caption, not isPlaying, decides the action, so PlayAnalise and PauseAnalise must
            // keep it in step.
            if (string.Equals(botaoPlay.text, "Play"))
            {
                PlayAnalise();
            }
            else
            {
                PauseAnalise();
            }
        }

        private void botaoRestart_Click(object sender, EventArgs e)
        {
            ResetPlayerAnalise();
        }

        /// <summary>
        /// Cycles the speed through 3, 2, 1, 0.75 and 0.5, then back to 3. Exact float comparison
        /// works because only these literal values are ever assigned, and any other value also
        /// falls back to 3.
        /// </summary>
        private void btVelocidade_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Builds one entry per Canal1 sample, so Canal2, Canal3 and a non-empty CanalReferencia
        /// must have at least as many entries. Both X values are half of Canal1. The
        /// posicoesOlhoEsquerdo Y is Canal2 minus that half, and the posicoesOlhoDireito Y is
        /// Canal3 plus it. With Canal1 = 10, Canal2 = 4 and Canal3 = 6, the points are (5, -1) and
        /// (5, 11).
        /// </summary>
        private void GeraPosicoes()
        {
            posicoesOlhoEsquerdo = new List<PointF>();
            posicoesOlhoDireito = new List<PointF>();
            posicoesReferencia = new List<PointF>();

            for (int i = 0; i < provaAtual.Canal1.Count; i++)
            {
                PointF posicaoOlhoEspecifico1 = new PointF(0f, 0f);
                posicaoOlhoEspecifico1.X = (float)(provaAtual.Canal1[i] - provaAtual.Canal1[i] * 0.5);
                posicaoOlhoEspecifico1.Y = (float)(provaAtual.Canal2[i] - provaAtual.Canal1[i] * 0.5);

                PointF posicaoOlhoEspecifico2 = new PointF(0f, 0f);
                posicaoOlhoEspecifico2.X = (float)(provaAtual.Canal1[i] - provaAtual.Canal1[i] * 0.5);
                posicaoOlhoEspecifico2.Y = (float)(provaAtual.Canal3[i] + provaAtual.Canal1[i] * 0.5);

                // Only X comes from CanalReferencia and Y stays 0. The point stays at the origin
                // for tests without a reference channel.
                PointF posicaoReferencia = new PointF(0f, 0f);
                if (provaAtual.CanalReferencia != null && provaAtual.CanalReferencia.Count > 0)
                    posicaoReferencia.X = (float)provaAtual.CanalReferencia[i];

                posicoesOlhoEsquerdo.Add(posicaoOlhoEspecifico1);
                posicoesOlhoDireito.Add(posicaoOlhoEspecifico2);
                posicoesReferencia.Add(posicaoReferencia);
            }

            // Times must be non-empty. A last Times value of 12.5 gives 12500 ms, which at 1x
            // takes 250 ticks of 50 ms.
            tempoTotal = (float)provaAtual.Times.Last() * 1000;
        }

        /// <summary>
        /// An async void loop started by PlayAnalise. Because each await returns to the UI thread,
        /// the control updates here need no Invoke. Each tick adds 50 ms times the speed to the
        /// clock, updates the track bar, points and graph marker, and then waits 50 real
        /// milliseconds. At 3x the clock moves 150 per tick, so a 12500 ms test finishes in about
        /// 84 ticks.
        /// </summary>
        private async void AtualizaControles()
        {
            int delay = 50;
            graphVisualizador1.IsPlaying(true);
            while (true)
            {
                if (!isPlaying)
                {
                    graphVisualizador1.IsPlaying(false);
                    break;
                }
                try
                {
                    // Atualiza barra de progresso (trackBarAnalise)
                    tempoPercorrido += delay * alteraVelocidade;
                    // Truncated percentage of the test played; for example, 5000 of 20000 gives
                    // 25. On the last tick the clock can pass the total, so the value can exceed
                    // 100.
                    int percent = (int)(tempoPercorrido / tempoTotal * 100);
                    trackBarAnalise1.SetValue(percent);

                    // Atualiza posições da bola (viewAnaliseAldara)
                    int index = GetIndexAtual(); // Identifica qual a posição atual de acordo com o tempo percorrido
                    // GetIndexAtual returns 0 once the clock is past the last sample, so the final
                    // tick draws the first sample before the reset below.
                    viewAnaliseAldara1.SetNewPoints(posicoesOlhoEsquerdo[index], posicoesOlhoDireito[index], posicoesReferencia[index]);

                    // Atualiza marcador vermelho
                    graphVisualizador1.SetIndexMarcador(index);

                    // Pause must run before reset because ResetPlayerAnalise does nothing while
                    // isPlaying is true. The loop then exits on its next check.
                    if (tempoPercorrido >= tempoTotal)
                    {
                        PauseAnalise();
                        ResetPlayerAnalise();
                        graphVisualizador1.IsPlaying(false);
                    }
                    else
                        await Task.Delay(delay); // Delay para atualizar controles
                }
                catch (Exception ex)
                {
                    // Any exception stops playback, and it is only written to the console.
                    Console.WriteLine(ex.ToString());
                    PauseAnalise();
                    graphVisualizador1.IsPlaying(false);

                    break;
                }
            }
        }

        /// <summary>
        /// Scans Times forward from ultimoIndex for the first sample whose time in milliseconds is
        /// later than the clock, then caches and returns that index. With Times 0, 0.1, 0.2 and a
        /// clock of 150, index 2 is returned. If no later sample is found, 0 is returned and
        /// ultimoIndex is left unchanged.
        /// </summary>
        private int GetIndexAtual()
        {
            // Identifica qual a posição atual de acordo com o tempo percorrido
            for (int i = ultimoIndex; i < provaAtual.Times.Count; i++)
            {
                if (provaAtual.Times[i] * 1000 > tempoPercorrido)
                {
                    ultimoIndex = i;
                    return ultimoIndex;
                }
            }
            return 0;
        }

        /// <summary>
        /// Disables the combo box so the selected test and its point lists cannot change during
        /// playback. It then starts the loop without awaiting it and switches the caption to Pause
        /// at once, so the next click pauses.
        /// </summary>
        private void PlayAnalise()
        {
            if (provaAtual != null)
            {
                comboBoxProvas.Enabled = false;
                isPlaying = true;
                // Laço assíncrono na thread principal - os awaits liberam a interface para não travar aplicação
                AtualizaControles(); // Roda o método AtualizaControles() na thread da interface
                botaoPlay.text = "Pause";
                botaoPlay.Invalidate();
            }
            else
            {
                MessageBox.Show("Não foi gravado nenhum sinal para a prova selecionada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void PauseAnalise()
        {
            if (isPlaying)
            {
                // Invoke moves the change to the UI thread when called from another thread. From
                // the playback loop and the button handlers this is already the UI thread.
                if (comboBoxProvas.InvokeRequired) // Operação em outra thread
                    Invoke(new MethodInvoker(() => comboBoxProvas.Enabled = true));
                else // Operação na mesma thread, sem invoke
                    comboBoxProvas.Enabled = true;
                // The running loop sees this on its next iteration and stops.
                isPlaying = false;
                botaoPlay.text = "Play";
                botaoPlay.Invalidate();
            }
        }

        /// <summary>
        /// Returns the clock, scan index, track bar, graph marker and view points to the start. It
        /// is ignored while playing, so Restart only acts on a paused or stopped replay.
        /// </summary>
        private void ResetPlayerAnalise()
        {
            if (!isPlaying)
            {
                ultimoIndex = 0;
                tempoPercorrido = 0;
                trackBarAnalise1.SetValue(0);
                graphVisualizador1.SetIndexMarcador(0);
                graphVisualizador1.Invalidate();
                viewAnaliseAldara1.SetNewPoints(new PointF(0f, 0f), new PointF(0f, 0f), new PointF(0f, 0f));
            }
        }

        /// <summary>
        /// Seeks to the dragged percentage; for example, 50 with a total of 20000 ms puts the clock
        /// at 10000. ultimoIndex is reset first because the target may lie before the current
        /// position. While playing, only the clock changes and the loop draws the new position on
        /// its next tick. When paused, the points and marker are updated here.
        /// </summary>
        private void TrackBarAnalise1_TrackBarDragged(object source, EventArgs e, int value)
        {
            if (provaAtual == null)
                return;
            ultimoIndex = 0; // Volta pra o inicio para refazer o processo de encontrar o index atual
            tempoPercorrido = (value / 100f) * tempoTotal;
            int index = GetIndexAtual();
            if (!isPlaying) {
                viewAnaliseAldara1.SetNewPoints(posicoesOlhoEsquerdo[index], posicoesOlhoDireito[index], posicoesReferencia[index]);
                graphVisualizador1.SetIndexMarcador(index);
            }
        }

        /// <summary>
        /// Does nothing during playback. Otherwise it finds the first test whose Text exactly
        /// equals the combo box text, rebuilds its points and shows it with its results, or clears
        /// the graph and results when nothing matches. In both cases playback is rewound so the
        /// clock and index start fresh for the new selection.
        /// </summary>
        private void comboBoxProvas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isPlaying)
            {
                provaAtual = null;
                // Busca prova selecionada
                foreach (Prova prova in provas)
                {
                    if (string.Equals(prova.Text, comboBoxProvas.Text)) // Nome da prova na lista = titulo da prova no combobox
                    {
                        provaAtual = prova;
                        break;
                    }
                }
                // Atualiza tela com valores da prova selecionada, se existirem
                if (provaAtual != null)
                {
                    GeraPosicoes();
                    graphVisualizador1.SetProva(provaAtual);
                    this.resultados1.SetText(provaAtual.Resultados);
                }
                else // Limpa
                {
                    graphVisualizador1.SetProva(null);
                    this.resultados1.SetText("   ");
                }
                ResetPlayerAnalise();
            }
        }

        /// <summary>
        /// The container owning the tooltip is disposed only when called through Dispose, not from
        /// a finalizer.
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
        /// Creates and lays out the controls: the graph on the left with the track bar and footer
        /// below it, and the point view, playback buttons, test selector and results on the right.
        /// The combo box items must match the Text values that ProcessaLeitura assigns, because
        /// selection uses exact string equality.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.trackBarAnalise1 = new TrackBarAnalise();
            this.rodape1 = new Rodape();
            this.graphVisualizador1 = new GraphVisualizador();
            this.resultados1 = new Resultados();
            this.viewAnaliseAldara1 = new ViewAnaliseAldara();
            this.btVelocidade = new Botao();
            this.botaoRestart = new Botao();
            this.botaoPlay = new Botao();
            this.comboBoxProvas = new ComboBox();
            this.myToolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // trackBarAnalise1
            // 
            this.trackBarAnalise1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.trackBarAnalise1.Cursor = Cursors.Hand;
            this.trackBarAnalise1.Location = new Point(12, 500);
            this.trackBarAnalise1.Name = "trackBarAnalise1";
            this.trackBarAnalise1.Size = new Size(536, 21);
            this.trackBarAnalise1.TabIndex = 4;
            this.trackBarAnalise1.Text = "trackBarAnalise1";
            // 
            // rodape1
            // 
            this.rodape1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rodape1.Location = new Point(12, 527);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new Size(536, 78);
            this.rodape1.TabIndex = 1;
            this.rodape1.Text = "rodape1";
            // 
            // graphVisualizador1
            // 
            this.graphVisualizador1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.graphVisualizador1.Location = new Point(12, 12);
            this.graphVisualizador1.Name = "graphVisualizador1";
            this.graphVisualizador1.Size = new Size(536, 482);
            this.graphVisualizador1.TabIndex = 0;
            this.graphVisualizador1.Text = "graphVisualizador1";
            // 
            // resultados1
            // 
            this.resultados1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.resultados1.Location = new Point(554, 356);
            this.resultados1.Name = "resultados1";
            this.resultados1.Size = new Size(310, 249);
            this.resultados1.TabIndex = 6;
            this.resultados1.Text = "resultados1";
            // 
            // viewAnaliseAldara1
            // 
            this.viewAnaliseAldara1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.viewAnaliseAldara1.Location = new Point(554, 12);
            this.viewAnaliseAldara1.MainColor = Color.White;
            this.viewAnaliseAldara1.Name = "viewAnaliseAldara1";
            this.viewAnaliseAldara1.Size = new Size(310, 310);
            this.viewAnaliseAldara1.TabIndex = 7;
            this.viewAnaliseAldara1.Text = "viewAnaliseAldara1";
            // 
            // btVelocidade
            // 
            this.btVelocidade.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btVelocidade.Cursor = Cursors.Hand;
            this.btVelocidade.Location = new Point(735, 270);
            this.btVelocidade.Name = "btVelocidade";
            this.btVelocidade.Size = new Size(35, 35);
            this.btVelocidade.TabIndex = 2;
            this.myToolTip.SetToolTip(this.btVelocidade, "Altera a velocidade de reprodução.");
            this.btVelocidade.Click += new EventHandler(this.btVelocidade_Click);
            // 
            // botaoRestart
            // 
            this.botaoRestart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoRestart.Cursor = Cursors.Hand;
            this.botaoRestart.Location = new Point(694, 270);
            this.botaoRestart.Name = "botaoRestart";
            this.botaoRestart.Size = new Size(35, 35);
            this.botaoRestart.TabIndex = 1;
            this.botaoRestart.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoRestart, "Volta ao início da reprodução.");
            this.botaoRestart.Click += new EventHandler(this.botaoRestart_Click);
            // 
            // botaoPlay
            // 
            this.botaoPlay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.botaoPlay.Cursor = Cursors.Hand;
            this.botaoPlay.Location = new Point(653, 270);
            this.botaoPlay.Name = "botaoPlay";
            this.botaoPlay.Size = new Size(35, 35);
            this.botaoPlay.TabIndex = 0;
            this.botaoPlay.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoPlay, "Inicia/Pausa/Resume a reprodução.");
            this.botaoPlay.Click += new EventHandler(this.botaoPlay_Click);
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
            "Calórica",
            "Calórica Gelada"});
            this.comboBoxProvas.Location = new Point(554, 328);
            this.comboBoxProvas.Name = "comboBoxProvas";
            this.comboBoxProvas.Size = new Size(310, 22);
            this.comboBoxProvas.TabIndex = 3;
            this.comboBoxProvas.SelectedIndexChanged += new EventHandler(this.comboBoxProvas_SelectedIndexChanged);
            // 
            // FormVisualizador
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(70, 70, 90);
            this.ClientSize = new Size(876, 617);
            this.Controls.Add(this.comboBoxProvas);
            this.Controls.Add(this.btVelocidade);
            this.Controls.Add(this.botaoRestart);
            this.Controls.Add(this.botaoPlay);
            this.Controls.Add(this.trackBarAnalise1);
            this.Controls.Add(this.resultados1);
            this.Controls.Add(this.rodape1);
            this.Controls.Add(this.graphVisualizador1);
            this.Controls.Add(this.viewAnaliseAldara1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormVisualizador";
            this.Text = "FormVisualizador";
            this.Load += new EventHandler(this.FormVisualizador_Load);
            this.ResumeLayout(false);
        }
    }
}
