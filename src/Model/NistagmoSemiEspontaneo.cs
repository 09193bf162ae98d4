/*
 * Computes beat measures for each labelled routine over three recorded channels of a test:
 * frequency, beat count, direction, and maximum and mean VACL per channel. It then writes them as
 * a text report that is saved through ExamesDAO. Routines sit in a static list shared by every
 * instance, and each one marks where its stretch of samples starts; a stretch runs to the next
 * routine's start or to the last sample. The automatic paths find peaks and valleys per channel,
 * keep the channel with the highest VACL, pad a window around its beats and reuse that channel's
 * points for all three channels before measuring. The manual path measures from points already
 * stored on each routine. Every path rebuilds Resultados, sets ProvaAlterada when any routine has
 * a beat count, and finally calls EditarResultadoProva.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TelreVex.DAO;
using TelreVex.Controller;

namespace TelreVex.Model
{
    /// <summary>
    /// Specialises Prova: ClearGeral, Calculo, both CalculoSomenteUmaInstrucao overloads and
    /// CalculoManual override base members, and all of them read Canal1, Canal2, Canal3, Times,
    /// Resultados and ProvaAlterada, which are not declared in this class.
    /// </summary>
    public class NistagmoSemiEspontaneo : Prova
    {
        /// <summary>
        /// Static, so every NistagmoSemiEspontaneo instance and Rotina's static helpers work on the
        /// same routines. Order matters: each routine's stretch ends at the next entry's indexInit,
        /// so if a later entry starts before an earlier one, the earlier routine's copy loop runs
        /// zero times and its slice is empty.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();

        /// <summary>
        /// Static like rotinas; ClearGeral puts it back to -1 together with the per-routine reset.
        /// </summary>
        public static int rotinaAtual = -1;

        /// <summary>
        /// Set once by the constructor and only passed on to EditarResultadoProva at the end of
        /// every calculation path, so results are saved against these two ids.
        /// </summary>
        private int idExame, idPaciente;

        /// <summary>
        /// Each instance creates its own DAO; it is used only for the final save in each
        /// calculation method.
        /// </summary>
        ExamesDAO examesDAO = new ExamesDAO();



        /// <summary>
        /// Stores the exam and patient ids for the later save; routines are not created here and
        /// come from the static rotinas list.
        /// </summary>
        public NistagmoSemiEspontaneo(int idExame, int idPaciente)
            : base()
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// One labelled stretch of the recording: where it starts, the peak and valley positions
        /// found for each channel, and the results derived from them. Calculo and its variants
        /// overwrite these fields in place.
        /// </summary>
        public class Rotina
        {
            /// <summary>
            /// Matched with == against the instrucao argument of CalculoSomenteUmaInstrucao, so the
            /// match is exact and case-sensitive. It is also the header of the routine's block in
            /// Resultados.
            /// </summary>
            public string Text { get; set; } = string.Empty;

            public float Duracao { get; set; } = 0;
            /// <summary>
            /// Sample index in Canal1, Canal2, Canal3 and Times where this routine begins. The
            /// previous routine uses it as its inclusive end, so one sample belongs to both
            /// neighbouring stretches.
            /// </summary>
            public int indexInit = 0;
            /// <summary>
            /// Only ClearGeral touches it in this class, resetting it to false.
            /// </summary>
            public bool completa = false;
            /// <summary>
            /// Sample positions of valleys (min) and peaks (max) per channel, filled by
            /// FindPeaksAndValleys through ref. After a channel is chosen as best, all six fields
            /// point at that channel's two List objects rather than copies.
            /// </summary>
            public List<int> minListCanal1 = new List<int>();
            public List<int> maxListCanal1 = new List<int>();
            public List<int> minListCanal2 = new List<int>();
            public List<int> maxListCanal2 = new List<int>();
            public List<int> minListCanal3 = new List<int>();
            public List<int> maxListCanal3 = new List<int>();
            /// <summary>
            /// Per channel, the maximum and mean VACL over the best-beat window. The report rounds
            /// them to whole units.
            /// </summary>
            public double maiorVelocidadeCanal1 = 0;
            public double mediaVelocidadeCanal1 = 0;
            public double maiorVelocidadeCanal2 = 0;
            public double mediaVelocidadeCanal2 = 0;
            public double maiorVelocidadeCanal3 = 0;
            public double mediaVelocidadeCanal3 = 0;
            /// <summary>
            /// Inclusive sample window around the best run of beats, padded by 20 samples each side
            /// and clamped to the channel length. Both stay 0 when no channel is chosen.
            /// </summary>
            public int posicaoInicioMelhorBatimento = 0;
            public int posicaoFimMelhorBatimento = 0;
            /// <summary>
            /// Number of beats in the chosen run. A value above zero is the single test every path
            /// uses to decide between a full report block and "Valores não encontrados."
            /// </summary>
            public int contadorMelhorBatimento = 0;
            /// <summary>
            /// Frequency from the chosen channel, shown rounded to one decimal place in the report.
            /// </summary>
            public double frequencia = 0;
            /// <summary>
            /// Text label for the direction: a channel direction string, or "Baixo"/"Cima" derived
            /// from channels 2 and 3. It stays empty when no rule in the direction checks applies.
            /// </summary>
            public string direcao = string.Empty;

            /// <summary>
            /// Resets only derived results. Point lists, indexInit and completa are kept, which
            /// lets CalculoManual rerun measurements over points that are already stored.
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
                direcao = string.Empty;
            }

            /// <summary>
            /// Assigns fresh lists instead of calling Clear because, after a best channel is
            /// chosen, the six fields can share the same two lists. New instances give each channel
            /// its own lists again, so the next FindPeaksAndValleys for one channel cannot write
            /// into another channel's points.
            /// </summary>
            public void ClearPontos()
            {
                minListCanal1 = new List<int>();
                maxListCanal1 = new List<int>();

                minListCanal2 = new List<int>();
                maxListCanal2 = new List<int>();

                minListCanal3 = new List<int>();
                maxListCanal3 = new List<int>();
            }

            /// <summary>
            /// Calls ClearPontos on every routine in the shared static list. This affects every
            /// instance, because rotinas is static.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearPontos();
                }
            }

            /// <summary>
            /// Same walk as ClearPontosStatic but for ClearValores, leaving every routine's point
            /// lists in place.
            /// </summary>
            public static void ClearValoresStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearValores();
                }
            }
        }

        /// <summary>
        /// Returns every routine to its pre-calculation state (results, points, completa flag,
        /// indexInit back to 0) and resets rotinaAtual. With indexInit at 0 for all, a later
        /// Calculo gives each routine the stretch from sample 0 to sample 0 except the last, which
        /// spans the whole channel.
        /// </summary>
        public override void ClearGeral()
        {
            for (int i = 0; i < rotinas.Count; i++)
            {
                rotinas[i].ClearValores();
                rotinas[i].ClearPontos();
                rotinas[i].completa = false;
                rotinas[i].indexInit = 0;
            }

            rotinaAtual = -1;
        }

        /// <summary>
        /// Recomputes every routine automatically, then saves. Per routine, it slices the three
        /// channels to the routine's stretch, finds peaks and valleys per channel, and tests each
        /// channel for a run of beats. It keeps the channel whose VACL is largest, builds a padded
        /// window around that run, shares its points with the other channels and remeasures all
        /// three inside the window. It then sets the direction and appends a report block.
        /// </summary>
        public override void Calculo(ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            // Resets the outputs first so they reflect only this run; ProvaAlterada becomes true
            // again only if some routine ends with a beat count.
            ProvaAlterada = false;
            Resultados = "";

            for (int r = 0; r < rotinas.Count; r++)
            {
                // Points and results are wiped before detection so that nothing from an earlier
                // run, including list aliasing between channels, carries into this routine.
                rotinas[r].ClearPontos();
                rotinas[r].ClearValores();

                List<double> canalValues1 = new List<double>();
                List<double> canalValues2 = new List<double>();
                List<double> canalValues3 = new List<double>();

                // Example: with 1200 samples and routines starting at 0 and 500, routine 0 copies
                // samples 0..500 (501 values) and routine 1 copies 500..1199. The last routine
                // always runs to Count - 1.
                int endIndex = Canal1.Count - 1;

                if (r + 1 < rotinas.Count)
                    endIndex = rotinas[r + 1].indexInit;

                // Inclusive bounds; indexInit and endIndex must both be valid indices into all
                // three channels, or the indexer throws.
                for (int i = rotinas[r].indexInit; i <= endIndex; i++)
                {
                    canalValues1.Add(Canal1[i]);
                    canalValues2.Add(Canal2[i]);
                    canalValues3.Add(Canal3[i]);
                }

                double minDeslocamento = 0.99;

                // Each call gets only the routine's slice plus indexInit, and fills that channel's
                // min and max lists by ref. minDeslocamento and IntervaloDiscreto are passed
                // unchanged to all three channels.
                Calculos.FindPeaksAndValleys(canalValues1, rotinas[r].indexInit, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                Calculos.FindPeaksAndValleys(canalValues2, rotinas[r].indexInit, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                Calculos.FindPeaksAndValleys(canalValues3, rotinas[r].indexInit, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);


                //CALCULOS DE LOCALIZACAO DO MELHOR BATIMENTO E DIRECAO
                int indexC1 = 0, indexC2 = 0, indexC3 = 0;
                // Per-channel outputs of FindNistagmusOnPeaksAndValleys, filled by ref: direction
                // text, start position within the point lists, beat count and frequency. They keep
                // these defaults when detection fails.
                string direC1 = "", direC2 = "", direC3 = "";
                int countC1 = 0, countC2 = 0, countC3 = 0;
                double freqC1 = 0, freqC2 = 0, freqC3 = 0;
                double limiteDesvioPadrao = 2.5; // Relaxar o nistagmo espontaneo, porque a coleta nesse caso nao eh tao precisa

                //VACLs e Médias
                double maiorVaclC1 = 0, mediaC1 = 0;
                double maiorVaclC2 = 0, mediaC2 = 0;
                double maiorVaclC3 = 0, mediaC3 = 0;


                //VERIFICA PICOS DO C1
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, ref direC1, ref indexC1, ref countC1, ref freqC1, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                {
                    // Runs only when detection succeeds on C1, so a failed channel keeps a VACL of
                    // 0 and cannot win the comparison below. Detection and this call receive the
                    // full Canal1 and Times, not the slice, together with the possibly adjusted
                    // point lists.
                    maiorVaclC1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref mediaC1, indexC1, countC1, true);
                }

                //VERIFICA PICOS DO C2
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, ref direC2, ref indexC2, ref countC2, ref freqC2, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                {
                    maiorVaclC2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref mediaC2, indexC2, countC2, true);
                }

                //VERIFICA PICOS DO C3
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, ref direC3, ref indexC3, ref countC3, ref freqC3, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                {
                    maiorVaclC3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref mediaC3, indexC3, countC3, true);
                }


                // Example: C1 = 12.3, C2 = 30.1, C3 = 0 gives a maximum of 30.1 at position 1, so
                // channel 2 supplies the window, count and frequency.
                var listaMaiorBatimento = new List<double> { maiorVaclC1, maiorVaclC2, maiorVaclC3 };

                int indexListaMaiorBatimento = -1;

                // When every channel's VACL is exactly 0, no channel is chosen. The cleared
                // contadorMelhorBatimento stays 0 and the routine is reported as having no values.
                if (listaMaiorBatimento.Max() != 0)
                {
                    // IndexOf returns the first match, so on a tie the lower-numbered channel
                    // wins.
                    indexListaMaiorBatimento = listaMaiorBatimento.IndexOf(listaMaiorBatimento.Max());

                    if (indexListaMaiorBatimento == 0) //Maior Batimento C1
                    {
                        // Only "Esquerda" and "Direita" build a window; any other direction leaves
                        // both positions at 0 while the count, frequency and shared points below
                        // are still taken from this channel.
                        if (direC1 == "Esquerda")
                        {
                            // Example: the first valley of the run at sample 15 gives 15 - 20 =
                            // -5, which the next check raises to 0.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal1[indexC1] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            // indexC1 + countC1 - 1 picks the last point of the run. Example:
                            // indexC1 = 3 and countC1 = 5 read maxListCanal1[7], and 20 samples
                            // are added after it.
                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal1[indexC1 + countC1 - 1] + 20;

                            // Example: with 1000 samples, an end of 995 + 20 = 1015 is lowered to
                            // 999, so the window never passes the last sample.
                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                        }
                        else if (direC1 == "Direita")
                        {
                            // For "Direita" the run is framed the other way round: it starts at a
                            // peak and ends at a valley, with the same 20-sample padding and
                            // clamping.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal1[indexC1] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal1[indexC1 + countC1 - 1] + 20;

                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                        }

                        // Plain reference assignments: from here channels 2 and 3 use the very
                        // same List objects as channel 1, so the remeasurement below evaluates
                        // every channel on C1's beat points.
                        rotinas[r].minListCanal2 = rotinas[r].minListCanal1;
                        rotinas[r].minListCanal3 = rotinas[r].minListCanal1;
                        rotinas[r].maxListCanal2 = rotinas[r].maxListCanal1;
                        rotinas[r].maxListCanal3 = rotinas[r].maxListCanal1;

                        // Frequency and beat count come only from the winning channel. The other
                        // channels' detection results are dropped except for their direction
                        // strings.
                        rotinas[r].frequencia = freqC1;
                        rotinas[r].contadorMelhorBatimento = countC1;
                    }
                    else if (indexListaMaiorBatimento == 1) //Maior Batimento C2
                    {
                        if (direC2 == "Esquerda")
                        {
                            // Same framing as for C1, but from channel 2's points, indexC2 and
                            // countC2; "Esquerda" starts at a valley and ends at a peak.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal2[indexC2] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            // Example: indexC2 = 0 and countC2 = 4 read maxListCanal2[3] as the
                            // last point of the run.
                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal2[indexC2 + countC2 - 1] + 20;

                            // Clamped against Canal2.Count, the length of the channel that
                            // supplied the positions.
                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                        }
                        else if (direC2 == "Direita")
                        {
                            // "Direita" on channel 2 starts at a peak and ends at a valley, as
                            // with channel 1.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal2[indexC2] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal2[indexC2 + countC2 - 1] + 20;

                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                        }

                        // Channels 1 and 3 now share channel 2's point lists, replacing their own
                        // detection results.
                        rotinas[r].minListCanal1 = rotinas[r].minListCanal2;
                        rotinas[r].minListCanal3 = rotinas[r].minListCanal2;
                        rotinas[r].maxListCanal1 = rotinas[r].maxListCanal2;
                        rotinas[r].maxListCanal3 = rotinas[r].maxListCanal2;

                        // The reported frequency and n now describe channel 2's run.
                        rotinas[r].frequencia = freqC2;
                        rotinas[r].contadorMelhorBatimento = countC2;

                    }
                    else if (indexListaMaiorBatimento == 2) //Maior Batimento C3
                    {
                        if (direC3 == "Esquerda")
                        {
                            // Channel 3 wins only when its VACL is strictly larger than both
                            // others, because ties go to the lower channel.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal3[indexC3] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            // Example: indexC3 = 2 and countC3 = 6 read maxListCanal3[7]; 20
                            // samples are added after it, then clamped.
                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal3[indexC3 + countC3 - 1] + 20;

                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                        }
                        else if (direC3 == "Direita")
                        {
                            // "Direita" on channel 3: window from a peak to a valley, padded by 20
                            // samples.
                            rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal3[indexC3] - 20;

                            if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                rotinas[r].posicaoInicioMelhorBatimento = 0;

                            rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal3[indexC3 + countC3 - 1] + 20;

                            if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                        }

                        // Channels 1 and 2 take channel 3's point lists by reference.
                        rotinas[r].minListCanal1 = rotinas[r].minListCanal3;
                        rotinas[r].minListCanal2 = rotinas[r].minListCanal3;
                        rotinas[r].maxListCanal1 = rotinas[r].maxListCanal3;
                        rotinas[r].maxListCanal2 = rotinas[r].maxListCanal3;

                        // Frequency and count come from channel 3's detection.
                        rotinas[r].frequencia = freqC3;
                        rotinas[r].contadorMelhorBatimento = countC3;

                    }
                }

                // Skipped when no run was found, leaving the speeds at the zeros set by
                // ClearValores. Otherwise each channel is measured between the padded start and
                // end positions, using the points shared from the winning channel.
                if (rotinas[r].contadorMelhorBatimento > 0)
                {
                    rotinas[r].maiorVelocidadeCanal1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal1, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                    rotinas[r].maiorVelocidadeCanal2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref rotinas[r].mediaVelocidadeCanal2, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                    rotinas[r].maiorVelocidadeCanal3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref rotinas[r].mediaVelocidadeCanal3, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                }

                //VERIFICA DIRECAO
                if (direC1 != "NA" && direC1 != string.Empty)
                {
                    // Direction follows this fixed precedence: C1's direction string wins whenever
                    // it is neither "NA" nor empty, even if another channel supplied the window.
                    rotinas[r].direcao = direC1;
                }
                else if (direC2 != "NA" && direC2 != string.Empty)
                {
                    // Without a C1 direction, a label is set only when C2 and C3 agree. Both
                    // "Esquerda" gives "Baixo", both "Direita" gives "Cima", and any disagreement
                    // leaves direcao empty.
                    if (direC2 == direC3)
                    {
                        if (direC2 == "Esquerda")
                        {
                            rotinas[r].direcao = "Baixo";
                        }
                        else if (direC2 == "Direita")
                        {
                            rotinas[r].direcao = "Cima";
                        }
                    }
                }

                // Routines with a beat count get the full block; the rest get a short "not found"
                // block. Either way, every routine appears in the report in list order.
                if (rotinas[r].contadorMelhorBatimento > 0)
                {
                    ProvaAlterada = true;

                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    // Math.Round defaults to rounding halves to even, so 2.25 shows as 2.2.
                    // ToString follows the current culture, so the decimal separator may be a
                    // comma.
                    Resultados += "Frequência = " + Math.Round(rotinas[r].frequencia, 1).ToString() + "Hz  |  n = " + rotinas[r].contadorMelhorBatimento.ToString() + "\r\n";
                    Resultados += "Direção: " + rotinas[r].direcao + "\r\n\r\n";
                    // Speeds are rounded to whole numbers. All three channels are printed even
                    // when only one of them supplied the window.
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    Resultados += "C2 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    Resultados += "C3 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal3, 0).ToString() + "°/s\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    // Same header as the full block so that every routine is listed, followed by
                    // the not-found text and the separator.
                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves after all routines are processed. The DAO receives this instance, whose
            // Resultados and ProvaAlterada now hold the new report.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        //Rotuina padrao mas apenas calcula uma determinada parte do resultado.
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao)
        {
            // Recomputes only the routine whose Text equals instrucao, using the same steps as
            // Calculo, then rebuilds the report for all routines. The others are reported from
            // whatever values they already hold. If no Text matches, nothing is recomputed but the
            // report and save still happen.
            ProvaAlterada = false;
            Resultados = "";

            for (int r = 0; r < rotinas.Count; r++)
            {
                // Exact string comparison; only the first routine with this Text is processed,
                // because of the break at the end of the block.
                if (instrucao == rotinas[r].Text)
                {
                    // Clearing happens only for the matching routine, so the other routines keep
                    // their earlier points and results for the report below.
                    rotinas[r].ClearPontos();
                    rotinas[r].ClearValores();

                    List<double> canalValues1 = new List<double>();
                    List<double> canalValues2 = new List<double>();
                    List<double> canalValues3 = new List<double>();

                    // The routine's stretch is chosen exactly as in Calculo, running to the next
                    // routine's indexInit or to the last sample.
                    int endIndex = Canal1.Count - 1;

                    if (r + 1 < rotinas.Count)
                        endIndex = rotinas[r + 1].indexInit;

                    for (int i = rotinas[r].indexInit; i <= endIndex; i++)
                    {
                        canalValues1.Add(Canal1[i]);
                        canalValues2.Add(Canal2[i]);
                        canalValues3.Add(Canal3[i]);
                    }

                    double minDeslocamento = 0.99;

                    // Detection on the slice, offset by indexInit, as in Calculo.
                    Calculos.FindPeaksAndValleys(canalValues1, rotinas[r].indexInit, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                    Calculos.FindPeaksAndValleys(canalValues2, rotinas[r].indexInit, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                    Calculos.FindPeaksAndValleys(canalValues3, rotinas[r].indexInit, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);


                    //CALCULOS DE LOCALIZACAO DO MELHOR BATIMENTO E DIRECAO
                    int indexC1 = 0, indexC2 = 0, indexC3 = 0;
                    // Per-channel detection outputs, reset for the single routine being
                    // recomputed.
                    string direC1 = "", direC2 = "", direC3 = "";
                    int countC1 = 0, countC2 = 0, countC3 = 0;
                    double freqC1 = 0, freqC2 = 0, freqC3 = 0;
                    double limiteDesvioPadrao = 2.5; // Relaxar o nistagmo espontaneo, porque a coleta nesse caso nao eh tao precisa

                    //VACLs e Médias
                    double maiorVaclC1 = 0, mediaC1 = 0;
                    double maiorVaclC2 = 0, mediaC2 = 0;
                    double maiorVaclC3 = 0, mediaC3 = 0;


                    //VERIFICA PICOS DO C1
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, ref direC1, ref indexC1, ref countC1, ref freqC1, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        // Computed only when detection succeeds, so a failing channel stays at 0
                        // in the comparison.
                        maiorVaclC1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref mediaC1, indexC1, countC1, true);
                    }

                    //VERIFICA PICOS DO C2
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, ref direC2, ref indexC2, ref countC2, ref freqC2, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        maiorVaclC2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref mediaC2, indexC2, countC2, true);
                    }

                    //VERIFICA PICOS DO C3
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, ref direC3, ref indexC3, ref countC3, ref freqC3, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        maiorVaclC3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref mediaC3, indexC3, countC3, true);
                    }


                    // The channel with the largest VACL is chosen, with ties going to the lower
                    // channel, exactly as in Calculo.
                    var listaMaiorBatimento = new List<double> { maiorVaclC1, maiorVaclC2, maiorVaclC3 };

                    int indexListaMaiorBatimento = -1;

                    // All zeros means no channel supplies a window, and the count stays at the 0
                    // set by ClearValores.
                    if (listaMaiorBatimento.Max() != 0)
                    {
                        indexListaMaiorBatimento = listaMaiorBatimento.IndexOf(listaMaiorBatimento.Max());

                        if (indexListaMaiorBatimento == 0) //Maior Batimento C1
                        {
                            if (direC1 == "Esquerda")
                            {
                                // Window start 20 samples before the run's first valley, raised to
                                // 0 if negative.
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal1[indexC1] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                // Window end 20 samples after the last peak of the run, lowered to
                                // Count - 1 if it passes the end.
                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal1[indexC1 + countC1 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }
                            else if (direC1 == "Direita")
                            {
                                // Reverse framing for "Direita": first peak to last valley.
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal1[indexC1] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal1[indexC1 + countC1 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }

                            // After this, all channels share channel 1's point lists by reference.
                            rotinas[r].minListCanal2 = rotinas[r].minListCanal1;
                            rotinas[r].minListCanal3 = rotinas[r].minListCanal1;
                            rotinas[r].maxListCanal2 = rotinas[r].maxListCanal1;
                            rotinas[r].maxListCanal3 = rotinas[r].maxListCanal1;

                            rotinas[r].frequencia = freqC1;
                            rotinas[r].contadorMelhorBatimento = countC1;
                        }
                        else if (indexListaMaiorBatimento == 1) //Maior Batimento C2
                        {
                            // Channel 2 framing, mirroring the channel 1 rules.
                            if (direC2 == "Esquerda")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal2[indexC2] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal2[indexC2 + countC2 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }
                            else if (direC2 == "Direita")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal2[indexC2] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal2[indexC2 + countC2 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }

                            // Channels 1 and 3 share channel 2's point lists from here.
                            rotinas[r].minListCanal1 = rotinas[r].minListCanal2;
                            rotinas[r].minListCanal3 = rotinas[r].minListCanal2;
                            rotinas[r].maxListCanal1 = rotinas[r].maxListCanal2;
                            rotinas[r].maxListCanal3 = rotinas[r].maxListCanal2;

                            rotinas[r].frequencia = freqC2;
                            rotinas[r].contadorMelhorBatimento = countC2;

                        }
                        else if (indexListaMaiorBatimento == 2) //Maior Batimento C3
                        {
                            // Channel 3 framing, reached only when it strictly beats channels 1
                            // and 2.
                            if (direC3 == "Esquerda")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal3[indexC3] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal3[indexC3 + countC3 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }
                            else if (direC3 == "Direita")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal3[indexC3] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal3[indexC3 + countC3 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }

                            // Channels 1 and 2 share channel 3's point lists from here.
                            rotinas[r].minListCanal1 = rotinas[r].minListCanal3;
                            rotinas[r].minListCanal2 = rotinas[r].minListCanal3;
                            rotinas[r].maxListCanal1 = rotinas[r].maxListCanal3;
                            rotinas[r].maxListCanal2 = rotinas[r].maxListCanal3;

                            rotinas[r].frequencia = freqC3;
                            rotinas[r].contadorMelhorBatimento = countC3;

                        }
                    }

                    // Remeasures each channel inside the padded window, only when a run was found.
                    if (rotinas[r].contadorMelhorBatimento > 0)
                    {
                        rotinas[r].maiorVelocidadeCanal1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal1, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                        rotinas[r].maiorVelocidadeCanal2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref rotinas[r].mediaVelocidadeCanal2, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                        rotinas[r].maiorVelocidadeCanal3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref rotinas[r].mediaVelocidadeCanal3, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                    }

                    //VERIFICA DIRECAO
                    if (direC1 != "NA" && direC1 != string.Empty)
                    {
                        // Direction uses the same precedence as Calculo: C1 first, otherwise
                        // agreement of C2 and C3.
                        rotinas[r].direcao = direC1;
                    }
                    else if (direC2 != "NA" && direC2 != string.Empty)
                    {
                        if (direC2 == direC3)
                        {
                            if (direC2 == "Esquerda")
                            {
                                rotinas[r].direcao = "Baixo";
                            }
                            else if (direC2 == "Direita")
                            {
                                rotinas[r].direcao = "Cima";
                            }
                        }
                    }

                    // Stops at the first matching routine, so routines that share a Text are not
                    // recomputed here.
                    break;
                }
            }

            // Writes every routine, not only the recomputed one. Routines that were never
            // calculated, or were reset by ClearGeral, show "Valores não encontrados."
            for (int r = 0; r < rotinas.Count; r++)
                {
                if (rotinas[r].contadorMelhorBatimento > 0)
                {
                    // Any routine with a stored count marks the test as altered, including
                    // routines left over from an earlier run.
                    ProvaAlterada = true;

                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Frequência = " + Math.Round(rotinas[r].frequencia, 1).ToString() + "Hz  |  n = " + rotinas[r].contadorMelhorBatimento.ToString() + "\r\n";
                    Resultados += "Direção: " + rotinas[r].direcao + "\r\n\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    Resultados += "C2 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    Resultados += "C3 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal3, 0).ToString() + "°/s\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }


            // The whole rebuilt report is saved, not just the recomputed routine's block.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Like the single-routine overload, but detection runs on the caller's inclusive sample
        /// range idInicioSelecao..idFimSelecao instead of the routine's own stretch. Both must be
        /// valid indices into all three channels; if the end is below the start, the slice is
        /// empty.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao, int idInicioSelecao, int idFimSelecao)
        {
            ProvaAlterada = false;
            Resultados = "";

            for (int r = 0; r < rotinas.Count; r++)
            {
                if (instrucao == rotinas[r].Text)
                {
                    // Only the matching routine is cleared; the others keep their previous values
                    // for the report.
                    rotinas[r].ClearPontos();
                    rotinas[r].ClearValores();

                    List<double> canalValues1 = new List<double>();
                    List<double> canalValues2 = new List<double>();
                    List<double> canalValues3 = new List<double>();

                    int endIndex = Canal1.Count - 1;

                    if (r + 1 < rotinas.Count)
                        endIndex = rotinas[r + 1].indexInit;

                    // Example: a selection of 300..450 copies 151 samples per channel, whatever
                    // the routine's own bounds are.
                    for (int i = idInicioSelecao; i <= idFimSelecao; i++)
                    {
                        canalValues1.Add(Canal1[i]);
                        canalValues2.Add(Canal2[i]);
                        canalValues3.Add(Canal3[i]);
                    }

                    double minDeslocamento = 0.99;

                    // The selection start is passed as the offset, matching the slice copied above
                    // rather than the routine's indexInit.
                    Calculos.FindPeaksAndValleys(canalValues1, idInicioSelecao, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                    Calculos.FindPeaksAndValleys(canalValues2, idInicioSelecao, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);
                    Calculos.FindPeaksAndValleys(canalValues3, idInicioSelecao, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, minDeslocamento, configuracoesCalculos.IntervaloDiscreto);


                    //CALCULOS DE LOCALIZACAO DO MELHOR BATIMENTO E DIRECAO
                    int indexC1 = 0, indexC2 = 0, indexC3 = 0;
                    // Detection outputs for the selected range, reset before each run.
                    string direC1 = "", direC2 = "", direC3 = "";
                    int countC1 = 0, countC2 = 0, countC3 = 0;
                    double freqC1 = 0, freqC2 = 0, freqC3 = 0;
                    double limiteDesvioPadrao = 2.5; // Relaxar o nistagmo espontaneo, porque a coleta nesse caso nao eh tao precisa

                    //VACLs e Médias
                    double maiorVaclC1 = 0, mediaC1 = 0;
                    double maiorVaclC2 = 0, mediaC2 = 0;
                    double maiorVaclC3 = 0, mediaC3 = 0;


                    //VERIFICA PICOS DO C1
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[r].minListCanal1, ref rotinas[r].maxListCanal1, ref direC1, ref indexC1, ref countC1, ref freqC1, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        // A VACL is computed only for channels whose detection succeeds on the
                        // selection's points.
                        maiorVaclC1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref mediaC1, indexC1, countC1, true);
                    }

                    //VERIFICA PICOS DO C2
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal2, Times, ref rotinas[r].minListCanal2, ref rotinas[r].maxListCanal2, ref direC2, ref indexC2, ref countC2, ref freqC2, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        maiorVaclC2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref mediaC2, indexC2, countC2, true);
                    }

                    //VERIFICA PICOS DO C3
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal3, Times, ref rotinas[r].minListCanal3, ref rotinas[r].maxListCanal3, ref direC3, ref indexC3, ref countC3, ref freqC3, configuracoesCalculos.FiltroDesvio, limiteDesvioPadrao))
                    {
                        maiorVaclC3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref mediaC3, indexC3, countC3, true);
                    }


                    // The selection's best channel is chosen by largest VACL, with ties going to
                    // the lower channel.
                    var listaMaiorBatimento = new List<double> { maiorVaclC1, maiorVaclC2, maiorVaclC3 };

                    int indexListaMaiorBatimento = -1;

                    // With all VACLs at 0, the routine is reported as not found even though a
                    // selection was given.
                    if (listaMaiorBatimento.Max() != 0)
                    {
                        indexListaMaiorBatimento = listaMaiorBatimento.IndexOf(listaMaiorBatimento.Max());

                        if (indexListaMaiorBatimento == 0) //Maior Batimento C1
                        {
                            if (direC1 == "Esquerda")
                            {
                                // Window built from the selection's detected points and clamped to
                                // the full channel, not to the selection bounds.
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal1[indexC1] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                // The end uses the last point of the run plus 20 samples, so it
                                // can extend past idFimSelecao, up to the channel's last sample.
                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal1[indexC1 + countC1 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }
                            else if (direC1 == "Direita")
                            {
                                // "Direita" framing from a peak to a valley, as in the other
                                // paths.
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal1[indexC1] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal1[indexC1 + countC1 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal1.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal1.Count - 1;
                            }

                            // Channels 2 and 3 take channel 1's point lists by reference.
                            rotinas[r].minListCanal2 = rotinas[r].minListCanal1;
                            rotinas[r].minListCanal3 = rotinas[r].minListCanal1;
                            rotinas[r].maxListCanal2 = rotinas[r].maxListCanal1;
                            rotinas[r].maxListCanal3 = rotinas[r].maxListCanal1;

                            rotinas[r].frequencia = freqC1;
                            rotinas[r].contadorMelhorBatimento = countC1;
                        }
                        else if (indexListaMaiorBatimento == 1) //Maior Batimento C2
                        {
                            // Channel 2 framing, same rules as channel 1.
                            if (direC2 == "Esquerda")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal2[indexC2] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal2[indexC2 + countC2 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }
                            else if (direC2 == "Direita")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal2[indexC2] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal2[indexC2 + countC2 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal2.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal2.Count - 1;
                            }

                            // Channels 1 and 3 take channel 2's point lists by reference.
                            rotinas[r].minListCanal1 = rotinas[r].minListCanal2;
                            rotinas[r].minListCanal3 = rotinas[r].minListCanal2;
                            rotinas[r].maxListCanal1 = rotinas[r].maxListCanal2;
                            rotinas[r].maxListCanal3 = rotinas[r].maxListCanal2;

                            rotinas[r].frequencia = freqC2;
                            rotinas[r].contadorMelhorBatimento = countC2;

                        }
                        else if (indexListaMaiorBatimento == 2) //Maior Batimento C3
                        {
                            // Channel 3 framing, reached only on a strict maximum.
                            if (direC3 == "Esquerda")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].minListCanal3[indexC3] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].maxListCanal3[indexC3 + countC3 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }
                            else if (direC3 == "Direita")
                            {
                                rotinas[r].posicaoInicioMelhorBatimento = rotinas[r].maxListCanal3[indexC3] - 20;

                                if (rotinas[r].posicaoInicioMelhorBatimento < 0)
                                    rotinas[r].posicaoInicioMelhorBatimento = 0;

                                rotinas[r].posicaoFimMelhorBatimento = rotinas[r].minListCanal3[indexC3 + countC3 - 1] + 20;

                                if (rotinas[r].posicaoFimMelhorBatimento >= Canal3.Count)
                                    rotinas[r].posicaoFimMelhorBatimento = Canal3.Count - 1;
                            }

                            // Channels 1 and 2 take channel 3's point lists by reference.
                            rotinas[r].minListCanal1 = rotinas[r].minListCanal3;
                            rotinas[r].minListCanal2 = rotinas[r].minListCanal3;
                            rotinas[r].maxListCanal1 = rotinas[r].maxListCanal3;
                            rotinas[r].maxListCanal2 = rotinas[r].maxListCanal3;

                            rotinas[r].frequencia = freqC3;
                            rotinas[r].contadorMelhorBatimento = countC3;

                        }
                    }

                    // Remeasurement over the padded window, run only when a beat count was set.
                    if (rotinas[r].contadorMelhorBatimento > 0)
                    {
                        rotinas[r].maiorVelocidadeCanal1 = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal1, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                        rotinas[r].maiorVelocidadeCanal2 = Calculos.CalculaVACLNistagmus(Canal2, Times, rotinas[r].minListCanal2, rotinas[r].maxListCanal2, ref rotinas[r].mediaVelocidadeCanal2, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                        rotinas[r].maiorVelocidadeCanal3 = Calculos.CalculaVACLNistagmus(Canal3, Times, rotinas[r].minListCanal3, rotinas[r].maxListCanal3, ref rotinas[r].mediaVelocidadeCanal3, rotinas[r].posicaoInicioMelhorBatimento, rotinas[r].posicaoFimMelhorBatimento);
                    }

                    //VERIFICA DIRECAO
                    if (direC1 != "NA" && direC1 != string.Empty)
                    {
                        // C1 direction first, otherwise the C2/C3 agreement rule.
                        rotinas[r].direcao = direC1;
                    }
                    else if (direC2 != "NA" && direC2 != string.Empty)
                    {
                        if (direC2 == direC3)
                        {
                            if (direC2 == "Esquerda")
                            {
                                rotinas[r].direcao = "Baixo";
                            }
                            else if (direC2 == "Direita")
                            {
                                rotinas[r].direcao = "Cima";
                            }
                        }
                    }

                    // Only the first routine with a matching Text uses the selection.
                    break;
                }
            }

            // Full report over all routines, as in the other single-routine overload.
            for (int r = 0; r < rotinas.Count; r++)
            {
                if (rotinas[r].contadorMelhorBatimento > 0)
                {
                    // Set when any routine, recomputed or not, holds a beat count.
                    ProvaAlterada = true;

                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Frequência = " + Math.Round(rotinas[r].frequencia, 1).ToString() + "Hz  |  n = " + rotinas[r].contadorMelhorBatimento.ToString() + "\r\n";
                    Resultados += "Direção: " + rotinas[r].direcao + "\r\n\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    Resultados += "C2 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    Resultados += "C3 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal3, 0).ToString() + "°/s\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the rebuilt report for this exam and patient.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }


        /// <summary>
        /// Recomputes results for every routine from the point lists already stored on it, without
        /// running detection. ClearPontos is not called, so minListCanal1 and maxListCanal1 must
        /// already hold the wanted positions. Each channel is measured by CalculaVACLManual on the
        /// routine's slice and times. Count and frequency come from channel 1, and direction
        /// follows the same precedence as the automatic paths.
        /// </summary>
        public override void CalculoManual()
        {
            ProvaAlterada = false;
            Resultados = "";

            for (int r = 0; r < rotinas.Count; r++)
            {
                // Only results are cleared; the stored points are the input of this method.
                rotinas[r].ClearValores();

                List<double> canalValues1 = new List<double>();
                List<double> canalValues2 = new List<double>();
                List<double> canalValues3 = new List<double>();
                // Unlike the automatic paths, the time values are sliced too, so CalculaVACLManual
                // gets values and times over the same range, along with indexInit.
                List<double> times = new List<double>();

                // Same stretch bounds as Calculo: to the next routine's indexInit, or to the last
                // sample for the final routine.
                int endIndex = Canal1.Count - 1;

                if (r + 1 < rotinas.Count)
                    endIndex = rotinas[r + 1].indexInit;

                for (int i = rotinas[r].indexInit; i <= endIndex; i++)
                {
                    canalValues1.Add(Canal1[i]);
                    canalValues2.Add(Canal2[i]);
                    canalValues3.Add(Canal3[i]);
                    times.Add(Times[i]);
                }

                // All channels are pointed at channel 1's stored lists by reference before
                // measuring, so every channel is evaluated on the same positions.
                rotinas[r].minListCanal2 = rotinas[r].minListCanal1;
                rotinas[r].minListCanal3 = rotinas[r].minListCanal1;
                rotinas[r].maxListCanal2 = rotinas[r].maxListCanal1;
                rotinas[r].maxListCanal3 = rotinas[r].maxListCanal1;


                //CALCULOS DE LOCALIZACAO DO MELHOR BATIMENTO E DIRECAO
                int countC1 = 0, countC2 = 0, countC3 = 0;
                double freqC1 = 0, freqC2 = 0, freqC3 = 0;
                string direC1 = "", direC2 = "", direC3 = "";

                //VACLs e Médias

                rotinas[r].maiorVelocidadeCanal3 = Calculos.CalculaVACLManual(canalValues3, times, rotinas[r].minListCanal3, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal3, ref direC3, rotinas[r].indexInit, ref freqC3, ref countC3, ref rotinas[r].posicaoInicioMelhorBatimento, ref rotinas[r].posicaoFimMelhorBatimento);
                // The calls run C3, then C2, then C1, and all three pass the same
                // posicaoInicioMelhorBatimento and posicaoFimMelhorBatimento by ref. Whatever the
                // C1 call leaves in them is what the routine keeps.
                rotinas[r].maiorVelocidadeCanal2 = Calculos.CalculaVACLManual(canalValues2, times, rotinas[r].minListCanal2, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal2, ref direC2, rotinas[r].indexInit, ref freqC2, ref countC2, ref rotinas[r].posicaoInicioMelhorBatimento, ref rotinas[r].posicaoFimMelhorBatimento);
                rotinas[r].maiorVelocidadeCanal1 = Calculos.CalculaVACLManual(canalValues1, times, rotinas[r].minListCanal1, rotinas[r].maxListCanal1, ref rotinas[r].mediaVelocidadeCanal1, ref direC1, rotinas[r].indexInit, ref freqC1, ref countC1, ref rotinas[r].posicaoInicioMelhorBatimento, ref rotinas[r].posicaoFimMelhorBatimento);

                // Beat count and frequency are taken from channel 1 alone. If C1 yields a count of
                // 0, the routine is reported as not found even when other channels produced
                // speeds.
                rotinas[r].contadorMelhorBatimento = countC1;
                rotinas[r].frequencia = freqC1;


                //VERIFICA DIRECAO
                if (direC1 != "NA" && direC1 != string.Empty)
                {
                    // Direction precedence matches the automatic paths: C1's string unless it is
                    // "NA" or empty.
                    rotinas[r].direcao = direC1;
                }
                else if (direC2 != "NA" && direC2 != string.Empty)
                {
                    // Otherwise "Baixo" or "Cima" only when C2 and C3 report the same direction.
                    if (direC2 == direC3)
                    {
                        if (direC2 == "Esquerda")
                        {
                            rotinas[r].direcao = "Baixo";
                        }
                        else if (direC2 == "Direita")
                        {
                            rotinas[r].direcao = "Cima";
                        }
                    }
                }

                // Same report rule as Calculo: a full block when channel 1 produced a count,
                // otherwise the not-found block.
                if (rotinas[r].contadorMelhorBatimento > 0)
                {
                    ProvaAlterada = true;

                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    // Frequency rounds to one decimal place, with halves going to even, and is
                    // formatted with the current culture.
                    Resultados += "Frequência = " + Math.Round(rotinas[r].frequencia, 1).ToString() + "Hz  |  n = " + rotinas[r].contadorMelhorBatimento.ToString() + "\r\n";
                    Resultados += "Direção: " + rotinas[r].direcao + "\r\n\r\n";
                    // Speeds rounded to whole units for each channel.
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal1, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal1, 0).ToString() + "°/s\r\n";
                    Resultados += "C2 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal2, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal2, 0).ToString() + "°/s\r\n";
                    Resultados += "C3 -> Vacl Max = " + Math.Round(rotinas[r].maiorVelocidadeCanal3, 0).ToString() + "°/s  |  Media = " + Math.Round(rotinas[r].mediaVelocidadeCanal3, 0).ToString() + "°/s\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else 
                {
                    // Routines without a count are still listed by Text.
                    Resultados += "Rotina: " + rotinas[r].Text + "\r\n\r\n";
                    Resultados += "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Saves the manually recomputed report for this exam and patient.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }
    }
}
