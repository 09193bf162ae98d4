/*
 * Splits three recorded channels into consecutive routines, finds peaks and valleys in each
 * routine's samples, and uses them to locate the best beat sequence per channel. The channel with
 * the highest first-pass velocity supplies the sequence window, frequency and beat count, and the
 * velocities of all three channels are then measured in that window. Each pass builds a text
 * report over every routine and stores it through ExamesDAO. All routine data lives in the static
 * rotinas list, which every instance shares, and each routine's samples run from its indexInit to
 * the next routine's indexInit. Calculo and both CalculoSomenteUmaInstrucao overloads rebuild the
 * peak and valley lists themselves. CalculoManual reuses whatever is already in channel 1's lists,
 * so those lists must be filled before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelreVex.Controller;

namespace TelreVex.Model
{
    /// <summary>
    /// Canal1, Canal2, Canal3, Times, Resultados and ProvaAlterada are used here but not declared
    /// here, so they come from the base Prova. All per-routine results go into the static rotinas
    /// list, not into fields of this instance.
    /// </summary>
    public class NistagmoEspontaneo : Prova
    {
        /// <summary>
        /// Exam key passed to EditarResultadoProva at the end of every calculation method. Only the
        /// constructor sets it.
        /// </summary>
        private int idExame;
        /// <summary>
        /// Patient key, stored and used in the same way as idExame.
        /// </summary>
        private int idPaciente;

        /// <summary>
        /// Each instance creates its own DAO. It is used only to save the finished report at the
        /// end of each calculation method.
        /// </summary>
        private TelreVex.DAO.ExamesDAO examesDAO = new TelreVex.DAO.ExamesDAO();

        /// <summary>
        /// Static, so every NistagmoEspontaneo instance reads and writes the same routines, and
        /// creating a new instance does not reset them; only ClearGeral and the clear helpers do.
        /// Entries are expected in ascending indexInit order, because each routine's slice ends at
        /// the next entry's indexInit. If a later entry starts earlier, the copy loop adds nothing
        /// for that routine.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// Starts at -1, and ClearGeral puts it back to -1. No method in this class reads it.
        /// </summary>
        public static int rotinaAtual = -1;

        /// <summary>
        /// One segment of the recording. It holds where the segment starts in the channel data, the
        /// valley and peak positions found per channel, and the velocities, frequency, beat count,
        /// window and direction derived from them.
        /// </summary>
        public class Rotina
        {
            /// <summary>
            /// Routine label. CalculoSomenteUmaInstrucao matches its instrucao argument against
            /// this text by exact string equality, and every report block begins with it.
            /// </summary>
            public string Text { get; set; } = String.Empty;
            /// <summary>
            /// Not read or written by any method in this class.
            /// </summary>
            public float Duracao { get; set; } = 0f;
            /// <summary>
            /// Sample index in the channel lists where the routine begins. The routine's slice ends
            /// at the next routine's indexInit, with that sample included, or at the last sample of
            /// Canal1 for the final routine.
            /// </summary>
            public int indexInit = 0;
            /// <summary>
            /// ClearGeral resets it to false. Nothing in this class sets it to true.
            /// </summary>
            public bool completa = false;
            
            /// <summary>
            /// Valley (min) and peak (max) sample positions for channel 1, filled by
            /// FindPeaksAndValleys through ref. After any calculation the three channels' fields
            /// may point at one shared list, so adding to one channel's list changes the others as
            /// well.
            /// </summary>
            public List<int> minListCanal1 = new List<int>();
            public List<int> maxListCanal1 = new List<int>();

            /// <summary>
            /// Channel 2 positions. The calculation methods may reassign these fields to channel
            /// 1's or channel 3's lists.
            /// </summary>
            public List<int> minListCanal2 = new List<int>();
            public List<int> maxListCanal2 = new List<int>();

            /// <summary>
            /// Channel 3 positions, subject to the same reassignment as channel 2.
            /// </summary>
            public List<int> minListCanal3 = new List<int>();
            public List<int> maxListCanal3 = new List<int>();

            /// <summary>
            /// Largest and mean velocity for channel 1, as returned by CalculaVACLNistagmus or
            /// CalculaVACLManual. The report rounds both to whole numbers and labels them °/s.
            /// </summary>
            public double maiorVelocidadeCanal1 = 0;
            public double mediaVelocidadeCanal1 = 0;

            /// <summary>
            /// Same pair for channel 2, measured at the shared point positions.
            /// </summary>
            public double maiorVelocidadeCanal2 = 0;
            public double mediaVelocidadeCanal2 = 0;

            /// <summary>
            /// Same pair for channel 3, measured at the shared point positions.
            /// </summary>
            public double maiorVelocidadeCanal3 = 0;
            public double mediaVelocidadeCanal3 = 0;
            
            /// <summary>
            /// Start of the sample window around the chosen sequence: its first point minus 20
            /// samples, clamped to 0.
            /// </summary>
            public int posicaoInicioMelhorBatimento = 0;
            /// <summary>
            /// End of the window: the last point of the sequence plus 20 samples, clamped to the
            /// last index of the channel.
            /// </summary>
            public int posicaoFimMelhorBatimento = 0;
            /// <summary>
            /// Number of beats in the chosen sequence. A value above zero is the single test that
            /// every calculation method uses to decide between a full report block and "Valores não
            /// encontrados.".
            /// </summary>
            public int contadorMelhorBatimento = 0;
            /// <summary>
            /// Frequency of the chosen sequence, printed rounded to one decimal with an Hz suffix.
            /// </summary>
            public double frequencia = 0;

            /// <summary>
            /// Final direction label. It is channel 1's direction when that is usable, otherwise
            /// "Baixo" or "Cima" derived from channels 2 and 3, otherwise left empty.
            /// </summary>
            public string direcao = String.Empty;

            /// <summary>
            /// Resets only the computed results. The point lists, indexInit, completa, Text and
            /// Duracao are kept, which lets CalculoManual rerun the velocities on existing points.
            /// </summary>
            public void ClearValores()
            {
                maiorVelocidadeCanal1 = 0;
                mediaVelocidadeCanal1 = 0;

                maiorVelocidadeCanal2 = 0;
                mediaVelocidadeCanal2 = 0;

                maiorVelocidadeCanal3 = 0;
                mediaVelocidadeCanal3 = 0;

                posicaoInicioMelhorBatimento = 0;
                posicaoFimMelhorBatimento = 0;
                contadorMelhorBatimento = 0;
                frequencia = 0;
                direcao = String.Empty;
            }

            /// <summary>
            /// Gives each channel a new empty list instead of calling Clear. A list still
            /// referenced elsewhere therefore keeps its contents, and channels that a calculation
            /// made share one list get separate lists again.
            /// </summary>
            public void ClearPontos()
            {
                //Canal1
                minListCanal1 = new List<int>();
                maxListCanal1 = new List<int>();

                //Canal2
                minListCanal2 = new List<int>();
                maxListCanal2 = new List<int>();

                //Canal3
                minListCanal3 = new List<int>();
                maxListCanal3 = new List<int>();
            }

            /// <summary>
            /// Clears the points of every routine in the static list. Does nothing when the list is
            /// empty.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    NistagmoEspontaneo.rotinas[i].ClearPontos();
                }
            }

            /// <summary>
            /// Clears the computed values of every routine in the static list, leaving their points
            /// in place.
            /// </summary>
            public static void ClearValoresStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    NistagmoEspontaneo.rotinas[i].ClearValores();
                }
            }
        }

        /// <summary>
        /// Only stores the two keys. The routines are static and the channel data belongs to Prova,
        /// so neither is touched here.
        /// </summary>
        public NistagmoEspontaneo(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            
        }

        /// <summary>
        /// Returns every routine to its starting state but keeps the routines themselves, with
        /// their Text and Duracao. Afterwards every indexInit is 0, so if a calculation ran before
        /// new starts were set, each routine except the last would slice only sample 0 and the last
        /// would get the whole recording.
        /// </summary>
        public override void ClearGeral()
        {
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                NistagmoEspontaneo.rotinas[i].ClearValores();
                NistagmoEspontaneo.rotinas[i].ClearPontos();
                // Marks the routine as not complete again, alongside clearing its values and
                // points.
                NistagmoEspontaneo.rotinas[i].completa = false;
                // Start positions are reset too, so they must be assigned again before the slices
                // mean anything.
                NistagmoEspontaneo.rotinas[i].indexInit = 0;
            }
            // -1 is the value this field starts with.
            NistagmoEspontaneo.rotinaAtual = -1;
        }

        /// <summary>
        /// Full automatic pass over every routine. For each one it slices the samples, finds points
        /// per channel, searches each channel for its best beat sequence and keeps the channel with
        /// the highest velocity. It then recomputes the velocities of all three channels in that
        /// sequence's window, sets the direction and appends a report block. The results are saved
        /// once, after the loop. Routines are handled independently, so one without a result does
        /// not affect the others.
        /// </summary>
        public override void Calculo(TelreVex.Controller.ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            // ProvaAlterada turns true again only if at least one routine ends with a beat count
            // above zero.
            ProvaAlterada = false;
            // The report is rebuilt from scratch on each run.
            this.Resultados = "";
            //Laco verificar cada instrução
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                // Points are rebuilt here, so any points set before, including those CalculoManual
                // works from, are replaced.
                NistagmoEspontaneo.rotinas[i].ClearPontos();
                NistagmoEspontaneo.rotinas[i].ClearValores();

                //Extrair coletas de cada rotina
                List<double> alvoFiltroCanal1 = new List<double>(); //Armazena os dados da rotina i do Canal1
                List<double> alvoFiltroCanal2 = new List<double>(); //Armazena os dados da rotina i do Canal2
                List<double> alvoFiltroCanal3 = new List<double>(); //Armazena os dados da rotina i do Canal3

                // Inclusive end of the slice. Example: with routines starting at 0, 500 and 1200
                // and 2000 samples, routine 0 copies samples 0..500 (501 values, sharing sample
                // 500 with routine 1) and routine 2 copies 1200..1999.
                int maxList = Canal1.Count-1;
                if ((i + 1) < NistagmoEspontaneo.rotinas.Count) maxList = NistagmoEspontaneo.rotinas[i + 1].indexInit; //Pega fim da sequencia ou pega final da coleta

                //Extrai valores da posição X até N
                for (int j = NistagmoEspontaneo.rotinas[i].indexInit; j <= maxList; j++) 
                {
                    // Channels 2 and 3 are read with the same j, so they must be at least as long
                    // as Canal1 over this range. Times is not sliced because the later calls take
                    // the full Times list.
                    alvoFiltroCanal1.Add(Canal1[j]);
                    alvoFiltroCanal2.Add(Canal2[j]);
                    alvoFiltroCanal3.Add(Canal3[j]);
                }

                //Extrai e passa máximos e mínimos para a Rotina current
                double sensitive=0.99;
                // The slice is passed together with indexInit. The positions stored in the lists
                // are later used as indexes into the full channels: they are compared with
                // Canal1.Count and passed with the whole channel lists. They are therefore
                // positions in the recording, not in the slice. The sensitivity 0.99 and
                // IntervaloDiscreto from the settings are forwarded unchanged to all three calls.
                TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal1, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, sensitive, configuracoesCalculos.IntervaloDiscreto);
                TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal2, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, sensitive, configuracoesCalculos.IntervaloDiscreto);
                TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal3, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, sensitive, configuracoesCalculos.IntervaloDiscreto);

                //Extração do nistagmo

                //Pior caso
                int contadorMelhorBatimentoEncontradoCanal1 = 0, contadorMelhorBatimentoEncontradoCanal2 = 0, contadorMelhorBatimentoEncontradoCanal3 = 0;
                
                // Direction strings returned by each channel's search. They stay empty when a
                // search leaves them untouched, and are later compared with "Esquerda", "Direita"
                // and "NA".
                string canal1Direction = "", canal2Direction = "", canal3Direction = "";
                // Start index into the point lists of each channel's best sequence. It is paired
                // with the beat count to read the first and last points of the window.
                int indexBestSequenceFoundCanal1 = 0, indexBestSequenceFoundCanal2 = 0, indexBestSequenceFoundCanal3 = 0;
                // Per-channel frequencies, plus the threshold 2.5 that every search receives
                // alongside FiltroDesvio.
                double freqFound1 = 0, freqFound2 = 0, freqFound3 = 0, sensitiveNistagmus = 2.5;
                

                
                // First-pass velocities, used only to choose the winning channel. A channel whose
                // search fails keeps 0 and so cannot win against a positive value.
                double vaclFoundCanal1 = 0, mediaVaclFoundCanal1 = 0,
                        vaclFoundCanal2 = 0, mediaVaclFoundCanal2 = 0,
                        vaclFoundCanal3 = 0, mediaVaclFoundCanal3 = 0;
                
                // The point lists go by ref, so the search can replace the routine's list fields.
                // It reads the whole channel and Times, not the slice. On success it gives the
                // start index and beat count that the velocity call then uses, with its last flag
                // set to true.
                if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, ref canal1Direction, ref indexBestSequenceFoundCanal1, ref contadorMelhorBatimentoEncontradoCanal1, ref freqFound1, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                {
                    //Calcula VACL da melhor sequencia
                    vaclFoundCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref mediaVaclFoundCanal1, indexBestSequenceFoundCanal1, contadorMelhorBatimentoEncontradoCanal1, true);
                }
                // Same search and first-pass velocity for channel 2.
                if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, ref canal2Direction, ref indexBestSequenceFoundCanal2, ref contadorMelhorBatimentoEncontradoCanal2, ref freqFound2, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                {
                    //Calcula VACL da melhor sequencia
                    vaclFoundCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref mediaVaclFoundCanal2, indexBestSequenceFoundCanal2, contadorMelhorBatimentoEncontradoCanal2, true);
                }
                // Same search and first-pass velocity for channel 3.
                if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, ref canal3Direction, ref indexBestSequenceFoundCanal3, ref contadorMelhorBatimentoEncontradoCanal3, ref freqFound3, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                {
                    //Calcula VACL da melhor sequencia
                    vaclFoundCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref mediaVaclFoundCanal3,indexBestSequenceFoundCanal3, contadorMelhorBatimentoEncontradoCanal3, true);
                }

                // Picks the channel with the highest first-pass velocity. IndexOf returns the
                // first match, so ties go to the lower channel: velocities 40, 40 and 10 pick
                // channel 1.
                List<double> listaVaclsFounded = new List<double> { vaclFoundCanal1, vaclFoundCanal2, vaclFoundCanal3 };
                // -1 means no channel was chosen.
                int indexLista = -1;
                // When the largest value is 0, no branch runs and contadorMelhorBatimento stays 0
                // from ClearValores, so the routine is reported without values. Otherwise the
                // chosen count gates the second pass below, which recomputes max and mean velocity
                // for all three channels between posicaoInicio and posicaoFim, writing the mean
                // through ref.
                if (listaVaclsFounded.Max() != 0)
                {
                    indexLista = listaVaclsFounded.IndexOf(listaVaclsFounded.Max());

                    if (indexLista == 0)
                    {
                        // The winning channel's direction decides whether the window starts at a
                        // valley or at a peak.
                        string direction = canal1Direction;

                        if (direction == "Esquerda")
                        {
                            // For "Esquerda" the window runs from the valley at the sequence start
                            // to the peak of its last beat. Example: a valley at sample 150, 3
                            // beats and a peak at sample 400 for index + 2 give a window of 130 to
                            // 420. The index + count - 1 lookup relies on the search returning a
                            // sequence that fits inside both lists.
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexBestSequenceFoundCanal1] - 20;
                            // Clamps to the first sample when the valley lies within 20 samples of
                            // the recording start.
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            // count - 1 moves from the first beat to the last beat of the sequence
                            // in the max list.
                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexBestSequenceFoundCanal1 + (contadorMelhorBatimentoEncontradoCanal1 - 1)] + 20;
                            // Clamps to the last sample of the channel when the padding runs past
                            // the end.
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                        }
                        else if (direction == "Direita")
                        {
                            // For "Direita" peaks and valleys swap roles: the window starts at the
                            // first peak and ends at the last valley. With any other direction,
                            // such as "NA", both positions keep the 0 that ClearValores set.
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexBestSequenceFoundCanal1] - 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            // Same clamping rules as the "Esquerda" case apply to this end point.
                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexBestSequenceFoundCanal1 + (contadorMelhorBatimentoEncontradoCanal1 - 1)] + 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                        }

                        // These are reference assignments. Afterwards all three channel fields
                        // point to the same two List<int> objects as channel 1. The velocity
                        // recomputation below therefore measures every channel at channel 1's peak
                        // and valley positions, and a later change through any channel field shows
                        // in all three.
                        NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal1;
                        NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal1;

                        NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal1;
                        NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal1;

                        // Frequency and beat count come only from the winning channel. The other
                        // channels' search results are discarded.
                        NistagmoEspontaneo.rotinas[i].frequencia = freqFound1;
                        NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = contadorMelhorBatimentoEncontradoCanal1;
                    }
                    else if (indexLista == 1)
                    {
                        // Same steps as the channel 1 branch, using channel 2's outputs. Channel
                        // 2's lists become the shared ones.
                        string direction = canal2Direction;

                        if (direction == "Esquerda")
                        {
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexBestSequenceFoundCanal2] - 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexBestSequenceFoundCanal2 + (contadorMelhorBatimentoEncontradoCanal2 - 1)] + 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                        }
                        else if (direction == "Direita")
                        {
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexBestSequenceFoundCanal2] - 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexBestSequenceFoundCanal2 + (contadorMelhorBatimentoEncontradoCanal2 - 1)] + 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                        }

                        NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal2;
                        NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal2;

                        NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal2;
                        NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal2;

                        NistagmoEspontaneo.rotinas[i].frequencia = freqFound2;
                        NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = contadorMelhorBatimentoEncontradoCanal2;
                    }
                    else if (indexLista == 2)
                    {
                        // Same steps again for channel 3, whose lists become the shared ones.
                        string direction = canal3Direction;

                        if (direction == "Esquerda")
                        {
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexBestSequenceFoundCanal3] - 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexBestSequenceFoundCanal3 + (contadorMelhorBatimentoEncontradoCanal3 - 1)] + 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                        }
                        else if (direction == "Direita")
                        {
                            NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexBestSequenceFoundCanal3] - 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                            NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexBestSequenceFoundCanal3 + (contadorMelhorBatimentoEncontradoCanal3 - 1)] + 20;
                            if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                        }

                        NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal3;
                        NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal3;

                        NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal3;
                        NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal3;

                        NistagmoEspontaneo.rotinas[i].frequencia = freqFound3;
                        NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = contadorMelhorBatimentoEncontradoCanal3;
                    }
                }

                //Verificar se o melhor caso encontrado, atende as configurações do usuário
                //Se sim, realiza o calculo necessario do Vacl
                if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                {
                    //Canal1
                    NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                    //Canal2
                    NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                    //Canal3
                    NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                }

                #region Novo Cálculo Direções e Orelhas
                // Direction is decided from the three search results regardless of which channel
                // won the velocity comparison. Channel 1's label is used whenever it is neither
                // "NA" nor empty. Otherwise the outcome depends on channels 2 and 3.
                if (canal1Direction != "NA" && canal1Direction != String.Empty)
                {
                    NistagmoEspontaneo.rotinas[i].direcao = canal1Direction;
                }
                else
                {
                    if (canal2Direction != "NA" && canal2Direction != String.Empty)
                    {
                        // When channels 2 and 3 agree, "Esquerda" maps to "Baixo" and "Direita" to
                        // "Cima". Any other shared label, a disagreement, or an unusable channel 2
                        // leaves direcao empty.
                        if (canal2Direction == canal3Direction)
                        {
                            if (canal2Direction == "Esquerda") NistagmoEspontaneo.rotinas[i].direcao = "Baixo";
                            else if (canal2Direction == "Direita") NistagmoEspontaneo.rotinas[i].direcao = "Cima";
                        }
                    }
                }
                #endregion

                // Report block for this routine. Math.Round uses banker's rounding by default, so
                // a mean of 12.5 prints as 12 and 13.5 prints as 14. ToString follows the current
                // culture, which decides the decimal separator in the frequency.
                if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                {
                    // Set inside the loop, so one routine with a result is enough to mark the test
                    // as changed.
                    this.ProvaAlterada = true;
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    // The beat count is printed as n next to the frequency, which is rounded to
                    // one decimal.
                    this.Resultados += "Frequência = " + Math.Round(NistagmoEspontaneo.rotinas[i].frequencia, 1).ToString() + "Hz  |  n = " + NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento.ToString() + "\r\n";
                    this.Resultados += "Direção: " + NistagmoEspontaneo.rotinas[i].direcao + "\r\n\r\n";

                    // All three channels are printed even if only one channel's search succeeded,
                    // since they were all measured at the shared positions.
                    this.Resultados += "C1 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C2 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C3 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, 0).ToString() + "°/s" + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    // Routines without a beat count still get a block, so the report always lists
                    // every routine in list order.
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Valores não encontrados." + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the whole instance, including the new Resultados, under the stored exam and
            // patient keys once all routines are done. It runs even when no routine produced
            // values.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
            
        }

        /// <summary>
        /// Recomputes only the first routine whose Text equals instrucao, using the same steps as
        /// Calculo. It then rebuilds the report from every routine, so the others appear with
        /// whatever values they already hold. If no Text matches, nothing is recomputed, but the
        /// report is still rebuilt and saved.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(TelreVex.Controller.ConfiguracoesCalculosAldara configuracoesCalculos, String instrucao)
        {
            // Both are reset before the loop because the report at the end is regenerated for all
            // routines.
            ProvaAlterada = false;
            this.Resultados = "";
            //Laco verificar as instruções
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                //Somente a instrução escolhida
                if (instrucao == NistagmoEspontaneo.rotinas[i].Text)
                {
                    // Only the matched routine loses its points and values. The rest keep theirs
                    // for the report.
                    NistagmoEspontaneo.rotinas[i].ClearPontos();
                    NistagmoEspontaneo.rotinas[i].ClearValores();

                    //Extrair coletas de cada rotina
                    List<double> alvoFiltroCanal1 = new List<double>(); //Armazena os dados da rotina i do Canal1
                    List<double> alvoFiltroCanal2 = new List<double>(); //Armazena os dados da rotina i do Canal2
                    List<double> alvoFiltroCanal3 = new List<double>(); //Armazena os dados da rotina i do Canal3

                    // Same inclusive slice as in Calculo: up to the next routine's indexInit, or
                    // to the last sample for the final routine.
                    int maxList = Canal1.Count - 1;
                    if ((i + 1) < NistagmoEspontaneo.rotinas.Count) maxList = NistagmoEspontaneo.rotinas[i + 1].indexInit; //Pega fim da sequencia ou pega final da coleta

                    //Extrai valores da posição X até N
                    for (int j = NistagmoEspontaneo.rotinas[i].indexInit; j <= maxList; j++)
                    {
                        // Channels 2 and 3 must cover the same indexes as Canal1.
                        alvoFiltroCanal1.Add(Canal1[j]);
                        alvoFiltroCanal2.Add(Canal2[j]);
                        alvoFiltroCanal3.Add(Canal3[j]);
                    }


                    // From here to the direction choice the steps match Calculo: points per
                    // channel, a beat search per channel, a winner by highest first-pass velocity,
                    // shared point lists, then recomputed velocities.
                    double sensitive = 0.99;
                    //Extrai e passa máximos e mínimos para a Rotina current
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal1, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, sensitive, configuracoesCalculos.IntervaloDiscreto);
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal2, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, sensitive, configuracoesCalculos.IntervaloDiscreto);
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal3, NistagmoEspontaneo.rotinas[i].indexInit, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, sensitive, configuracoesCalculos.IntervaloDiscreto);

                    //Extração do nistagmo
                    string direction1 = "", direction2 = "", direction3 = "";
                    // Start index and beat count per channel, filled by the search through ref and
                    // left at 0 when a search does not set them.
                    int indexEncontrado1 = 0, indexEncontrado2 = 0, indexEncontrado3 = 0;
                    int melhorBatimentoEncontrado1 = 0, melhorBatimentoEncontrado2 = 0, melhorBatimentoEncontrado3 = 0;
                    double freqFound1 = 0, freqFound2 = 0, freqFound3 = 0, sensitiveNistagmus = 2.5;
                    double vaclFoundCanal1 = 0, mediaVaclFoundCanal1 = 0,
                            vaclFoundCanal2 = 0, mediaVaclFoundCanal2 = 0,
                            vaclFoundCanal3 = 0, mediaVaclFoundCanal3 = 0;

                    // The searches read the full channels and Times, as in Calculo.
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, ref direction1, ref indexEncontrado1, ref melhorBatimentoEncontrado1, ref freqFound1, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref mediaVaclFoundCanal1, indexEncontrado1, melhorBatimentoEncontrado1, true);
                    }
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, ref direction2, ref indexEncontrado2, ref melhorBatimentoEncontrado2, ref freqFound2, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref mediaVaclFoundCanal2, indexEncontrado2, melhorBatimentoEncontrado2, true);
                    }
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, ref direction3, ref indexEncontrado3, ref melhorBatimentoEncontrado3, ref freqFound3, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref mediaVaclFoundCanal3, indexEncontrado3, melhorBatimentoEncontrado3, true);
                    }

                    // A Max of 0 means no channel produced a sequence. Among equal maxima IndexOf
                    // picks the lowest channel.
                    List<double> listaVaclsFounded = new List<double> { vaclFoundCanal1, vaclFoundCanal2, vaclFoundCanal3 };
                    int indexLista = -1;
                    if (listaVaclsFounded.Max() != 0)
                    {
                        // The chosen index selects which channel's window, frequency and count the
                        // routine keeps.
                        indexLista = listaVaclsFounded.IndexOf(listaVaclsFounded.Max());

                        if (indexLista == 0)
                        {
                            string direction = direction1;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexEncontrado1] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexEncontrado1 + (melhorBatimentoEncontrado1 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexEncontrado1] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexEncontrado1 + (melhorBatimentoEncontrado1 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }

                            // Reference sharing as in Calculo: all channels now measure at channel
                            // 1's points.
                            NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal1;
                            NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal1;

                            NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal1;
                            NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal1;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound1;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado1;
                        }
                        else if (indexLista == 1)
                        {
                            string direction = direction2;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexEncontrado2] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexEncontrado2 + (melhorBatimentoEncontrado2 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexEncontrado2] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexEncontrado2 + (melhorBatimentoEncontrado2 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }

                            NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal2;
                            NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal2;

                            NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal2;
                            NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal2;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound2;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado2;
                        }
                        else if (indexLista == 2)
                        {
                            string direction = direction3;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexEncontrado3] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexEncontrado3 + (melhorBatimentoEncontrado3 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexEncontrado3] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexEncontrado3 + (melhorBatimentoEncontrado3 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }

                            NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal3;
                            NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal3;

                            NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal3;
                            NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal3;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound3;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado3;
                        }
                    }

                    //Verificar se o melhor caso encontrado, atende as configurações do usuário
                    //Se sim, realiza o calculo necessario do Vacl
                    if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                    {
                        //Canal1
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                        //Canal2
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                        //Canal3
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                    }
                    #region Novo Cálculo Direções e Orelhas
                    // Same direction rule as Calculo: channel 1's label first, otherwise agreeing
                    // channels 2 and 3 mapped to "Baixo" or "Cima".
                    if (direction1 != "NA" && direction1 != String.Empty)
                    {
                        NistagmoEspontaneo.rotinas[i].direcao = direction1;
                    }
                    else
                    {
                        if (direction2 != "NA" && direction2 != String.Empty)
                        {
                            if (direction2 == direction3)
                            {
                                if (direction2 == "Esquerda") NistagmoEspontaneo.rotinas[i].direcao = "Baixo";
                                else if (direction2 == "Direita") NistagmoEspontaneo.rotinas[i].direcao = "Cima";
                            }
                        }
                    }
                    #endregion


                    // Stops after the first match, so a second routine with the same Text is never
                    // recomputed by this method.
                    break;
                }
            }

            //Imprimindo relatorio em modo texto
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                // This loop covers all routines, not only the recomputed one, so ProvaAlterada
                // becomes true if any routine holds a count above zero, including one left from an
                // earlier run.
                if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                {
                    // Each routine's block is written from its stored fields, without any
                    // recalculation.
                    this.ProvaAlterada = true;
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Frequência = " + Math.Round(NistagmoEspontaneo.rotinas[i].frequencia, 1).ToString() + "Hz  |  n = " + NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento.ToString() + "\r\n";
                    this.Resultados += "Direção: " + NistagmoEspontaneo.rotinas[i].direcao + "\r\n\r\n";

                    this.Resultados += "C1 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C2 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C3 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, 0).ToString() + "°/s" + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Valores não encontrados." + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the regenerated report for all routines under the stored keys.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Same as the other overload, except that the samples come from the caller's range
        /// idInicioSelecao..idFimSelecao (both ends included) instead of the routine's own span,
        /// and idInicioSelecao is passed as the offset. Both bounds must be valid indexes into all
        /// three channels, or the List indexer throws ArgumentOutOfRangeException. When
        /// idFimSelecao is below idInicioSelecao the slices stay empty.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(TelreVex.Controller.ConfiguracoesCalculosAldara configuracoesCalculos, String instrucao, int idInicioSelecao,
            int idFimSelecao)
        {
            // The report is rebuilt from every routine after the selected one is recomputed.
            ProvaAlterada = false;
            this.Resultados = "";
            //Laco verificar as instruções
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                //Somente a instrução escolhida
                if (instrucao == NistagmoEspontaneo.rotinas[i].Text)
                {
                    // Only the matched routine is cleared before recalculation.
                    NistagmoEspontaneo.rotinas[i].ClearPontos();
                    NistagmoEspontaneo.rotinas[i].ClearValores();

                    //Extrair coletas de cada rotina
                    List<double> alvoFiltroCanal1 = new List<double>(); //Armazena os dados da rotina i do Canal1
                    List<double> alvoFiltroCanal2 = new List<double>(); //Armazena os dados da rotina i do Canal2
                    List<double> alvoFiltroCanal3 = new List<double>(); //Armazena os dados da rotina i do Canal3

                    int maxList = Canal1.Count - 1;
                    if ((i + 1) < NistagmoEspontaneo.rotinas.Count) maxList = NistagmoEspontaneo.rotinas[i + 1].indexInit; //Pega fim da sequencia ou pega final da coleta

                    //Extrai valores da posição X até N
                    for (int j = idInicioSelecao; j <= idFimSelecao; j++)
                    {
                        // The range is taken as given and is not limited to the routine's
                        // indexInit span.
                        alvoFiltroCanal1.Add(Canal1[j]);
                        alvoFiltroCanal2.Add(Canal2[j]);
                        alvoFiltroCanal3.Add(Canal3[j]);
                    }

                    // Points are searched only inside the selection, so the lists the beat search
                    // receives hold only positions within it.
                    double sensitive = 0.99;
                    //Extrai e passa máximos e mínimos para a Rotina current
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal1, idInicioSelecao, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, sensitive, configuracoesCalculos.IntervaloDiscreto);
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal2, idInicioSelecao, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, sensitive, configuracoesCalculos.IntervaloDiscreto);
                    TelreVex.Controller.Calculos.FindPeaksAndValleys(alvoFiltroCanal3, idInicioSelecao, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, sensitive, configuracoesCalculos.IntervaloDiscreto);

                    //Extração do nistagmo
                    string direction1 = "", direction2 = "", direction3 = "";
                    int indexEncontrado1 = 0, indexEncontrado2 = 0, indexEncontrado3 = 0;
                    int melhorBatimentoEncontrado1 = 0, melhorBatimentoEncontrado2 = 0, melhorBatimentoEncontrado3 = 0;
                    double freqFound1 = 0, freqFound2 = 0, freqFound3 = 0, sensitiveNistagmus = 2.5;
                    double vaclFoundCanal1 = 0, mediaVaclFoundCanal1 = 0,
                            vaclFoundCanal2 = 0, mediaVaclFoundCanal2 = 0,
                            vaclFoundCanal3 = 0, mediaVaclFoundCanal3 = 0;

                    // Beat search and first-pass velocity per channel, as in Calculo.
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal1, ref NistagmoEspontaneo.rotinas[i].maxListCanal1, ref direction1, ref indexEncontrado1, ref melhorBatimentoEncontrado1, ref freqFound1, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref mediaVaclFoundCanal1, indexEncontrado1, melhorBatimentoEncontrado1, true);
                    }
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal2, ref NistagmoEspontaneo.rotinas[i].maxListCanal2, ref direction2, ref indexEncontrado2, ref melhorBatimentoEncontrado2, ref freqFound2, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref mediaVaclFoundCanal2, indexEncontrado2, melhorBatimentoEncontrado2, true);
                    }
                    if (TelreVex.Controller.Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref NistagmoEspontaneo.rotinas[i].minListCanal3, ref NistagmoEspontaneo.rotinas[i].maxListCanal3, ref direction3, ref indexEncontrado3, ref melhorBatimentoEncontrado3, ref freqFound3, configuracoesCalculos.FiltroDesvio, sensitiveNistagmus))
                    {
                        vaclFoundCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref mediaVaclFoundCanal3, indexEncontrado3, melhorBatimentoEncontrado3, true);
                    }

                    // Winner selection as in Calculo. Ties go to the lowest channel, and an
                    // all-zero result keeps the count at 0.
                    List<double> listaVaclsFounded = new List<double> { vaclFoundCanal1, vaclFoundCanal2, vaclFoundCanal3 };
                    int indexLista = -1;
                    if (listaVaclsFounded.Max() != 0)
                    {
                        // The chosen channel's start index and count are read from its own lists
                        // before the lists are shared.
                        indexLista = listaVaclsFounded.IndexOf(listaVaclsFounded.Max());

                        if (indexLista == 0)
                        {
                            string direction = direction1;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexEncontrado1] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexEncontrado1 + (melhorBatimentoEncontrado1 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal1[indexEncontrado1] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal1[indexEncontrado1 + (melhorBatimentoEncontrado1 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }

                            // Reference sharing: the channels now use the winning lists for the
                            // recomputed velocities.
                            NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal1;
                            NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal1;

                            NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal1;
                            NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal1;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound1;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado1;
                        }
                        else if (indexLista == 1)
                        {
                            string direction = direction2;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexEncontrado2] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexEncontrado2 + (melhorBatimentoEncontrado2 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal2[indexEncontrado2] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal2[indexEncontrado2 + (melhorBatimentoEncontrado2 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal2.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }

                            NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal2;
                            NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal2;

                            NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal2;
                            NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal2;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound2;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado2;
                        }
                        else if (indexLista == 2)
                        {
                            string direction = direction3;

                            if (direction == "Esquerda")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexEncontrado3] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexEncontrado3 + (melhorBatimentoEncontrado3 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }
                            else if (direction == "Direita")
                            {
                                NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = NistagmoEspontaneo.rotinas[i].maxListCanal3[indexEncontrado3] - 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento < 0) NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento = 0;

                                NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = NistagmoEspontaneo.rotinas[i].minListCanal3[indexEncontrado3 + (melhorBatimentoEncontrado3 - 1)] + 20;
                                if (NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento >= Canal3.Count) NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }

                            NistagmoEspontaneo.rotinas[i].minListCanal1 = NistagmoEspontaneo.rotinas[i].minListCanal3;
                            NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal3;

                            NistagmoEspontaneo.rotinas[i].maxListCanal1 = NistagmoEspontaneo.rotinas[i].maxListCanal3;
                            NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal3;

                            NistagmoEspontaneo.rotinas[i].frequencia = freqFound3;
                            NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontrado3;
                        }
                    }

                    //Verificar se o melhor caso encontrado, atende as configurações do usuário
                    //Se sim, realiza o calculo necessario do Vacl
                    if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                    {
                        //Canal1
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal1, Times, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                        //Canal2
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal2, Times, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal2, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                        //Canal3
                        NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3 = TelreVex.Controller.Calculos.CalculaVACLNistagmus(Canal3, Times, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal3, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                    }

                    #region Novo Cálculo Direções e Orelhas
                    // Direction rule as in Calculo.
                    if (direction1 != "NA" && direction1 != String.Empty)
                    {
                        NistagmoEspontaneo.rotinas[i].direcao = direction1;
                    }
                    else
                    {
                        if (direction2 != "NA" && direction2 != String.Empty)
                        {
                            if (direction2 == direction3)
                            {
                                if (direction2 == "Esquerda") NistagmoEspontaneo.rotinas[i].direcao = "Baixo";
                                else if (direction2 == "Direita") NistagmoEspontaneo.rotinas[i].direcao = "Cima";
                            }
                        }
                    }
                    #endregion

                    // Only the first routine whose Text matches is recomputed.
                    break;
                }
            }

            //Imprimindo relatorio em modo texto
            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                // The report covers all routines, using the stored values of those not recomputed.
                if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                {
                    this.ProvaAlterada = true;
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Frequência = " + Math.Round(NistagmoEspontaneo.rotinas[i].frequencia, 1).ToString() + "Hz  |  n = " + NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento.ToString() + "\r\n";
                    this.Resultados += "Direção: " + NistagmoEspontaneo.rotinas[i].direcao + "\r\n\r\n";

                    this.Resultados += "C1 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C2 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C3 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, 0).ToString() + "°/s" + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Valores não encontrados." + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the regenerated report under the stored keys.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }


        /// <summary>
        /// Recomputes velocities for every routine from the positions already in minListCanal1 and
        /// maxListCanal1, without searching for peaks and valleys again. Frequency, beat count and
        /// window come back from CalculaVACLManual. Channel 1's lists must therefore be filled
        /// before this runs, for example by an earlier automatic calculation, which leaves them
        /// shared with the other channels.
        /// </summary>
        public override void CalculoManual()
        {
            // As in the other methods, the report is rebuilt and ProvaAlterada is recomputed from
            // scratch.
            ProvaAlterada = false;
            this.Resultados = "";

            for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
            {
                // Unlike Calculo, ClearPontos is not called, so the point lists survive into the
                // velocity calls below.
                NistagmoEspontaneo.rotinas[i].ClearValores(); //Zera as variaveis da rotina selecionada

                //Extrair coletas de cada rotina
                List<double> alvoFiltroCanal1 = new List<double>(); //Armazena os dados da rotina i do Canal1
                List<double> alvoFiltroCanal2 = new List<double>(); //Armazena os dados da rotina i do Canal2
                List<double> alvoFiltroCanal3 = new List<double>(); //Armazena os dados da rotina i do Canal3
                List<double> alvoFiltroTime = new List<double>(); //Armazena os dados da rotina i do Times

                // Same inclusive slice as in Calculo.
                int maxList = Canal1.Count - 1;
                if ((i + 1) < NistagmoEspontaneo.rotinas.Count) maxList = NistagmoEspontaneo.rotinas[i + 1].indexInit; //Pega fim da sequencia ou pega final da coleta

                //Extrai valores da posição X até N
                for (int j = NistagmoEspontaneo.rotinas[i].indexInit; j <= maxList; j++)
                {
                    alvoFiltroCanal1.Add(Canal1[j]);
                    alvoFiltroCanal2.Add(Canal2[j]);
                    alvoFiltroCanal3.Add(Canal3[j]);
                    // Times is sliced with the same range here because CalculaVACLManual receives
                    // the slices, not the full lists, together with indexInit as the offset.
                    alvoFiltroTime.Add(Times[j]);
                }

                //Importar mínimos e máximos já calculados
                NistagmoEspontaneo.rotinas[i].minListCanal2 = NistagmoEspontaneo.rotinas[i].minListCanal1;
                // Channels 2 and 3 are pointed at channel 1's lists by reference assignment, so
                // all three channels are measured at the same positions.
                NistagmoEspontaneo.rotinas[i].minListCanal3 = NistagmoEspontaneo.rotinas[i].minListCanal1;

                NistagmoEspontaneo.rotinas[i].maxListCanal2 = NistagmoEspontaneo.rotinas[i].maxListCanal1;
                NistagmoEspontaneo.rotinas[i].maxListCanal3 = NistagmoEspontaneo.rotinas[i].maxListCanal1;

                //Calculando VACl para nistagmo espontaneo
                int melhorBatimentoEncontradoCanal1 = 0, melhorBatimentoEncontradoCanal2 = 0, melhorBatimentoEncontradoCanal3 = 0;
                // Per-channel outputs of CalculaVACLManual. Only channel 1's count and frequency
                // are kept.
                double freqFoundCanal1 = 0, freqFoundCanal2 = 0, freqFoundCanal3 = 0;
                string direction1 = "", direction2 = "", direction3 = "";

                //Chamada para canais separados.
                NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3 = TelreVex.Controller.Calculos.CalculaVACLManual(alvoFiltroCanal3, alvoFiltroTime, NistagmoEspontaneo.rotinas[i].minListCanal3, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, ref direction3, NistagmoEspontaneo.rotinas[i].indexInit, ref freqFoundCanal3, ref melhorBatimentoEncontradoCanal3, ref NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, ref NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                // The three calls run in the order channel 3, 2, 1, and each writes
                // posicaoInicioMelhorBatimento and posicaoFimMelhorBatimento through ref, so the
                // window left in the routine is the one from the last call, channel 1. The channel
                // 3 and channel 2 calls pass maxListCanal1, which after the aliasing above is the
                // same list as their own max lists.
                NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2 = TelreVex.Controller.Calculos.CalculaVACLManual(alvoFiltroCanal2, alvoFiltroTime, NistagmoEspontaneo.rotinas[i].minListCanal2, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, ref direction2, NistagmoEspontaneo.rotinas[i].indexInit, ref freqFoundCanal2, ref melhorBatimentoEncontradoCanal2, ref NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, ref NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                // Channel 1 runs last, so its direction, frequency, count and window are the ones
                // that end up stored.
                NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1 = TelreVex.Controller.Calculos.CalculaVACLManual(alvoFiltroCanal1, alvoFiltroTime, NistagmoEspontaneo.rotinas[i].minListCanal1, NistagmoEspontaneo.rotinas[i].maxListCanal1, ref NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, ref direction1, NistagmoEspontaneo.rotinas[i].indexInit, ref freqFoundCanal1, ref melhorBatimentoEncontradoCanal1, ref NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento, ref NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);

                // Count and frequency come from channel 1 alone. A count of 0 there produces
                // "Valores não encontrados." even if channels 2 or 3 returned beats.
                NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento = melhorBatimentoEncontradoCanal1;
                NistagmoEspontaneo.rotinas[i].frequencia = freqFoundCanal1;

                #region Novo Cálculo Direções e Orelhas
                // Same direction rule as Calculo, applied to the directions that CalculaVACLManual
                // returned.
                if (direction1 != "NA" && direction1 != String.Empty)
                {
                    NistagmoEspontaneo.rotinas[i].direcao = direction1;
                }
                else
                {
                    if (direction2 != "NA" && direction2 != String.Empty)
                    {
                        if (direction2 == direction3)
                        {
                            if (direction2 == "Esquerda") NistagmoEspontaneo.rotinas[i].direcao = "Baixo";
                            else if (direction2 == "Direita") NistagmoEspontaneo.rotinas[i].direcao = "Cima";
                        }
                    }
                }
                #endregion

                // Report block built in the same format as Calculo.
                if (NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento > 0)
                {
                    this.ProvaAlterada = true;
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Frequência = " + Math.Round(NistagmoEspontaneo.rotinas[i].frequencia, 1).ToString() + "Hz  |  n = " + NistagmoEspontaneo.rotinas[i].contadorMelhorBatimento.ToString() + "\r\n";
                    this.Resultados += "Direção: " + NistagmoEspontaneo.rotinas[i].direcao + "\r\n\r\n";

                    this.Resultados += "C1 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C2 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    this.Resultados += "C3 -> Vacl Max = " + Math.Round(NistagmoEspontaneo.rotinas[i].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3, 0).ToString() + "°/s" + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    this.Resultados += "Rotina: " + NistagmoEspontaneo.rotinas[i].Text + "\r\n\r\n";
                    this.Resultados += "Valores não encontrados." + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the report under the stored exam and patient keys after every routine has been
            // processed.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

    }
}
