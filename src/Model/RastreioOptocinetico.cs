/*
 * Measures beat velocities on a first channel (Canal1) and a reference channel (CanalReferencia)
 * of a recording held by the Prova base, split into routines that start at successive indexInit
 * sample positions. For each routine the code slices the segment, finds peaks and valleys, and
 * locates the best beat. It then measures velocities over a padded window around that beat, and
 * gain is the ratio of the two mean velocities. Routines are then taken in consecutive pairs for
 * asymmetry, a text report is built in Resultados, and ProvaAlterada is set from gain and
 * asymmetry ranges before the object is saved through ExamesDAO. All routine state lives in the
 * static rotinas list, so it is shared by every instance and persists between calls; the partial
 * recalculations reuse reference-side values left there by an earlier run.
 */
using TelreVex.Controller;
using TelreVex.DAO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreVex.Model
{
    public class RastreioOptocinetico : Prova
    {
        /// <summary>
        /// Holds one routine's segment start, its detected peak and valley indices and its computed
        /// results; the static helpers at the bottom walk the outer class's shared rotinas list, so
        /// they act on every routine, not on one instance.
        /// </summary>
        public class Rotina
        {
            /// <summary>
            /// Printed in the report and compared for exact equality with the instrucao argument to
            /// pick the routine to recalculate.
            /// </summary>
            public string Text { get; set; } = string.Empty;
            public int Amplitude { get; set; } = 0;
            public float Duracao { get; set; } = 0;
            /// <summary>
            /// Sample index in the full recording where this routine's segment begins; the segment
            /// runs up to and including the next routine's indexInit, or to the last sample for the
            /// final routine, and when the next indexInit is lower the copy loop adds nothing and
            /// the slice is empty.
            /// </summary>
            public int indexInit = 0;
            /// <summary>
            /// Reset to false by ClearGeral; the calculations in this class do not read it.
            /// </summary>
            public bool completa = false;

            public List<int> minListCanal1 = new List<int>();       //lista de indices dos vales do canal 1
            public List<int> maxListCanal1 = new List<int>();       //lista de indices dos picos do canal 1

            public List<int> minListReferencia = new List<int>();       //lista de indices dos vales do canal de referencia
            public List<int> maxListReferencia = new List<int>();       //lista de indices dos picos do canal de referencia

            public double maiorVelocidade = 0;     //Maior velocidade do melhor batimento no canal 1
            public double mediaVelocidade = 0;     //Velocidade media do melhor batimento no canal 1
            public double maiorVelocidadeCanalReferencia = 0;     //Maior velocidade do melhor batimento no canal de referencia
            public double mediaVelocidadeCanalReferencia = 0;     //Velocidade media do melhor batimento no canal de referencia
            public double frequencia = 0;     //Frequencia do nystagmus no canal 1
            public double frequenciaReferencia = 0;     //Frequencia do nystagmus no canal de referencia
            public int posicaoInicioMelhorBatimento = 0;    //indice do ponto inicial do melhor batimento no canal 1
            public int posicaoFimMelhorBatimento = 0;   //indice do ponto em que termina o melhor batimento no canal 1
            public int contadorMelhorBatimento = 0; //quantidade de picos e vales que fazem parte do melhor batimento em canal 1
            public int posicaoInicioMelhorBatimentoRef = 0;    //indice do ponto inicial do melhor batimento no canal de referencia
            public int posicaoFimMelhorBatimentoRef = 0;   //indice do ponto em que termina o melhor batimento no canal de referencia
            public int contadorMelhorBatimentoReferencia = 0; //quantidade de picos e vales que fazem parte do melhor batimento em canal de referencia
            public double ganho = 0;     //Ganho do olho
            public double assimetria = 0;     //Assimetria do movimento
            public string direcaoAssimetria = "";     //Direcao da assimetria

            /// <summary>
            /// Resets every computed result for both channels, gain and asymmetry included, but
            /// leaves the four index lists, indexInit and completa untouched; ClearPontos handles
            /// the lists.
            /// </summary>
            public void ClearValores()
            {
                this.maiorVelocidade = 0;
                this.mediaVelocidade = 0;
                this.maiorVelocidadeCanalReferencia = 0;
                this.mediaVelocidadeCanalReferencia = 0;
                this.posicaoInicioMelhorBatimento = 0;
                this.posicaoFimMelhorBatimento = 0;
                this.contadorMelhorBatimento = 0;
                this.posicaoInicioMelhorBatimentoRef = 0;
                this.posicaoFimMelhorBatimentoRef = 0;
                this.contadorMelhorBatimentoReferencia = 0;
                this.frequencia = 0;
                this.frequenciaReferencia = 0;
                this.ganho = 0;
                this.assimetria = 0;
                this.direcaoAssimetria = "";
            }

            /// <summary>
            /// Resets only the first-channel results plus gain and asymmetry; the reference
            /// velocities, counter, window and frequenciaReferencia are kept, which is what lets
            /// the selection and manual paths divide by a reference mean from an earlier run.
            /// </summary>
            public void ClearValoresPaciente()
            {
                this.maiorVelocidade = 0;
                this.mediaVelocidade = 0;
                this.posicaoInicioMelhorBatimento = 0;
                this.posicaoFimMelhorBatimento = 0;
                this.contadorMelhorBatimento = 0;
                this.frequencia = 0;
                this.ganho = 0;
                this.assimetria = 0;
                this.direcaoAssimetria = "";
            }

            /// <summary>
            /// Replaces the four lists with new empty lists rather than clearing them in place, so
            /// any list object obtained before this call keeps its old contents.
            /// </summary>
            public void ClearPontos()
            {
                this.minListCanal1 = new List<int>();
                this.maxListCanal1 = new List<int>();

                this.minListReferencia = new List<int>();
                this.maxListReferencia = new List<int>();
            }

            /// <summary>
            /// First-channel counterpart of ClearPontos; the reference lists stay as they are.
            /// </summary>
            public void ClearPontosPaciente()
            {
                this.minListCanal1 = new List<int>();
                this.maxListCanal1 = new List<int>();
            }

            /// <summary>
            /// Applies ClearPontos to each routine in the outer static list; with an empty list it
            /// does nothing.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearPontos();
                }
            }

            /// <summary>
            /// Clears only the first-channel point lists of every routine.
            /// </summary>
            public static void ClearPontosPacienteStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearPontosPaciente();
                }
            }

            /// <summary>
            /// Clears results of every routine on both channels; point lists, indexInit and
            /// completa are left.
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
        /// Shared by all instances and read and written by every calculation method, so its order
        /// matters: indexInit values set segment boundaries and routines are paired as (0,1), (2,3)
        /// and so on for asymmetry.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// Set back to -1 by ClearGeral; the calculations below do not use it.
        /// </summary>
        public static int rotinaAtual = -1;
        private int idExame;
        private int idPaciente;

        /// <summary>
        /// Each calculation ends by handing this object, with idExame and idPaciente, to
        /// EditarResultadoProva.
        /// </summary>
        ExamesDAO examesDAO = new ExamesDAO();

        /// <summary>
        /// Only stores the two ids; the routines themselves come from the static list, not from
        /// this constructor.
        /// </summary>
        public RastreioOptocinetico(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// Returns every routine to its pre-calculation state and rotinaAtual to -1. Because
        /// indexInit becomes 0 everywhere, a Calculo run before new start positions are set would
        /// give every routine but the last a one-sample slice (0..0) and the last one the whole
        /// recording.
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
        /// Full recalculation of every routine on both channels, then report, pairing, flag and
        /// save; it fills the reference-channel fields for all routines, which the selection and
        /// manual entry points later reuse unchanged.
        /// </summary>
        public override void Calculo(ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            // Flag and report start empty and are rebuilt completely by the loops below.
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                // The window positions below are written only when a direction string matches, so
                // without this reset a routine with no detected beat would keep the previous run's
                // positions and velocities.
                rotinas[i].ClearPontos();
                rotinas[i].ClearValores();

                List<double> canal1 = new List<double>();
                List<double> referencia = new List<double>();

                // Segment end is the last sample for the final routine, otherwise the next
                // routine's indexInit, included by the <= below; e.g. indexInit 0 and next
                // indexInit 500 copy samples 0..500, 501 values.
                int endIndex = Canal1.Count - 1;

                if (i + 1 < rotinas.Count)
                    endIndex = rotinas[i + 1].indexInit;

                // The reference channel is copied at the same positions, so CanalReferencia must
                // be at least as long as the end index used for Canal1.
                for (int j = rotinas[i].indexInit; j <= endIndex; j++)
                {
                    canal1.Add(Canal1[j]);
                    referencia.Add(CanalReferencia[j]);
                }

                double percentualIdentificador = 0.99;

                // The slice starts at position 0 but indexInit is passed with it; later code
                // indexes the full Canal1 with these list entries and clamps against Canal1.Count,
                // so the lists hold positions in the full recording.
                Calculos.FindPeaksAndValleys(canal1, rotinas[i].indexInit, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, percentualIdentificador, configuracoesCalculos.IntervaloDiscreto);
                Calculos.FindPeaksAndValleys(referencia, rotinas[i].indexInit, ref rotinas[i].minListReferencia, ref rotinas[i].maxListReferencia, percentualIdentificador, configuracoesCalculos.IntervaloDiscreto);

                int indMelhorBatimentoCanal1 = 0;
                int indMelhorBatimentoReferencia = 0;
                string direcaoLadoCanal1 = "";
                string direcaoLadoCanalReferencia = "";
                double filtroDesvio = 2.5;
                double frequencia = 0;
                double maiorVelocidade = 0;
                double frequenciaReferencia = 0;
                double maiorVelocidadeReferencia = 0;

                // Searches the full Canal1 using this routine's lists and fills, through its ref
                // arguments, the side string, the best-beat start index within the lists, the
                // point counter and the frequency. The follow-up call's results go to locals; the
                // stored velocities come from the window-based call further down.
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcaoLadoCanal1, ref indMelhorBatimentoCanal1, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, filtroDesvio))
                {
                    maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref frequencia, indMelhorBatimentoCanal1, rotinas[i].contadorMelhorBatimento, true);
                }

                // Same search on the reference channel with its own lists, counter and frequency
                // field.
                if (Calculos.FindNistagmusOnPeaksAndValleys(CanalReferencia, Times, ref rotinas[i].minListReferencia, ref rotinas[i].maxListReferencia, ref direcaoLadoCanalReferencia, ref indMelhorBatimentoReferencia, ref rotinas[i].contadorMelhorBatimentoReferencia, ref rotinas[i].frequenciaReferencia, configuracoesCalculos.FiltroDesvio, filtroDesvio))
                {
                    maiorVelocidadeReferencia = Calculos.CalculaVACLNistagmus(CanalReferencia, Times, rotinas[i].minListReferencia, rotinas[i].maxListReferencia, ref frequenciaReferencia, indMelhorBatimentoReferencia, rotinas[i].contadorMelhorBatimentoReferencia, true);
                }

                // Esquerda: the window opens 20 samples before the valley at the best-beat index
                // and closes 20 samples after the peak at index + counter - 1, clamped to 0 and
                // Canal1.Count - 1. Example: valley at 130, counter 4 and peak at 410 give
                // 110..430; a valley at 12 would start the window at 0.
                if (direcaoLadoCanal1 == "Esquerda")
                {
                    rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1] - 20;
                    if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                    rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                    if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                }
                else if (direcaoLadoCanal1 == "Direita")
                {
                    // Direita mirrors the case above, starting at a peak and ending at a valley;
                    // when neither string matched, both positions stay 0 from the reset.
                    rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1] - 20;
                    if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                    rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                    if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                }

                // Same window rule on the reference lists, clamped against CanalReferencia.Count.
                if (direcaoLadoCanalReferencia == "Esquerda")
                {
                    rotinas[i].posicaoInicioMelhorBatimentoRef = rotinas[i].minListReferencia[indMelhorBatimentoReferencia] - 20;
                    if (rotinas[i].posicaoInicioMelhorBatimentoRef < 0) rotinas[i].posicaoInicioMelhorBatimentoRef = 0;

                    rotinas[i].posicaoFimMelhorBatimentoRef = rotinas[i].maxListReferencia[indMelhorBatimentoReferencia + rotinas[i].contadorMelhorBatimentoReferencia - 1] + 20;
                    if (rotinas[i].posicaoFimMelhorBatimentoRef >= this.CanalReferencia.Count) rotinas[i].posicaoFimMelhorBatimentoRef = this.CanalReferencia.Count - 1;
                }
                else if (direcaoLadoCanalReferencia == "Direita")
                {
                    rotinas[i].posicaoInicioMelhorBatimentoRef = rotinas[i].maxListReferencia[indMelhorBatimentoReferencia] - 20;
                    if (rotinas[i].posicaoInicioMelhorBatimentoRef < 0) rotinas[i].posicaoInicioMelhorBatimentoRef = 0;

                    rotinas[i].posicaoFimMelhorBatimentoRef = rotinas[i].minListReferencia[indMelhorBatimentoReferencia + rotinas[i].contadorMelhorBatimentoReferencia - 1] + 20;
                    if (rotinas[i].posicaoFimMelhorBatimentoRef >= this.CanalReferencia.Count) rotinas[i].posicaoFimMelhorBatimentoRef = this.CanalReferencia.Count - 1;
                }

                // A positive counter means a beat was found; the velocity call then works over the
                // padded window, returning the maximum and writing the mean through ref.
                if (rotinas[i].contadorMelhorBatimento > 0)
                {
                    rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                }

                // Reference-side maximum and mean over the reference window, under the same
                // counter condition.
                if (rotinas[i].contadorMelhorBatimentoReferencia > 0)
                {
                    rotinas[i].maiorVelocidadeCanalReferencia = Calculos.CalculaVACLNistagmus(CanalReferencia, Times, rotinas[i].minListReferencia, rotinas[i].maxListReferencia, ref rotinas[i].mediaVelocidadeCanalReferencia, rotinas[i].posicaoInicioMelhorBatimentoRef, rotinas[i].posicaoFimMelhorBatimentoRef);
                }

                // Gain is the first-channel mean divided by the reference mean, set only when both
                // are positive; e.g. 30 / 40 gives 0.75. Otherwise it stays 0, which the range
                // check later counts as outside 0.6–1.2.
                if (rotinas[i].mediaVelocidade > 0 && rotinas[i].mediaVelocidadeCanalReferencia > 0)
                    rotinas[i].ganho = rotinas[i].mediaVelocidade / rotinas[i].mediaVelocidadeCanalReferencia;

                // Numbers are printed only when both channels found a beat; otherwise the block
                // says no values were found, though the routine's zero gain still enters the
                // checks below.
                if (rotinas[i].contadorMelhorBatimento > 0 && rotinas[i].contadorMelhorBatimentoReferencia > 0)
                {
                    Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                    // Frequency is shown with one decimal, velocities rounded to whole degrees per
                    // second and gain to one decimal.
                    Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s\r\n";
                    Resultados += "Ref -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeCanalReferencia, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeCanalReferencia, 0) + "°/s\r\n";
                    Resultados += "Ganho = " + Math.Round(rotinas[i].ganho, 1) + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\nValores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Routines are taken in pairs (0,1), (2,3) and so on; rotinas[i + 1] is read for every
            // even i, so the list must hold an even number of routines.
            for (int i = 0; i < rotinas.Count; i += 2)
            {
                Resultados = Resultados + rotinas[i].Text + " - " + rotinas[i + 1].Text + "\r\n";
                // Asymmetry needs both means nonzero; CalculaAssimetria returns the value and
                // writes the direction through ref. Below 1 the direction is replaced by NE, and
                // the second routine of the pair receives copies of both, so each holds the pair's
                // result.
                if (rotinas[i].mediaVelocidade != 0 && rotinas[i + 1].mediaVelocidade != 0)
                {
                    rotinas[i].assimetria = Calculos.CalculaAssimetria(rotinas[i].mediaVelocidade, rotinas[i + 1].mediaVelocidade, ref rotinas[i].direcaoAssimetria);
                    if (rotinas[i].assimetria < 1)
                        rotinas[i].direcaoAssimetria = "NE";

                    rotinas[i + 1].assimetria = rotinas[i].assimetria;
                    rotinas[i + 1].direcaoAssimetria = rotinas[i].direcaoAssimetria;
                    Resultados = Resultados + "PDN = " + Math.Round(rotinas[i].assimetria, 0) + "%  |  Direção: " + rotinas[i].direcaoAssimetria + "\r\n\r\n";
                }
                else
                    Resultados = Resultados + "Assimetria não aplicável\r\n\r\n";
                Resultados = Resultados + "--------------------------------------------------------------------------\r\n\r\n";

                // Only the first routine of each pair is checked for gain. An out-of-range gain,
                // rounded to one decimal, sets the flag only if the first routine of the next pair
                // is also out of range; the last pair sets it alone. Example: 50 / 40 = 1.25
                // rounds to 1.2 under the default to-even rounding and passes, while 20 / 40 = 0.5
                // fails.
                if (Math.Round(rotinas[i].ganho, 1) < 0.6 || Math.Round(rotinas[i].ganho, 1) > 1.2)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].ganho, 1) < 0.6 || Math.Round(rotinas[i + 2].ganho, 1) > 1.2)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }

                // Asymmetry is rounded to a whole number and accepted from 0 to 13 inclusive, with
                // the same look-ahead to the next pair; e.g. 13.4 rounds to 13 and passes, 13.6
                // rounds to 14 and fails. A pair without asymmetry keeps the 0 from the reset and
                // passes.
                if (Math.Round(rotinas[i].assimetria, 0) < 0 || Math.Round(rotinas[i].assimetria, 0) > 13)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].assimetria, 0) < 0 || Math.Round(rotinas[i + 2].assimetria, 0) > 13)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }
            }

            // Saving happens only after the report and flag are final, since the whole object is
            // passed to the DAO.
            this.examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Recalculates only the first routine whose Text equals instrucao, on both channels, then
        /// rebuilds the report, pairing and flag from the values all routines hold. Routines not
        /// matched keep the results of the previous run. If no Text matches, nothing is
        /// recalculated, but the report is still rebuilt and saved.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao)
        {
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                // Exact, case-sensitive comparison; with repeated labels only the first match is
                // recalculated because of the break below.
                if (instrucao == rotinas[i].Text)
                {
                    // Only this routine is reset; the others keep their numbers, which still
                    // appear in the report below.
                    rotinas[i].ClearPontos();
                    rotinas[i].ClearValores();

                    List<double> canal1 = new List<double>();
                    List<double> referencia = new List<double>();

                    // Same segment boundaries as in Calculo, the next indexInit included.
                    int endIndex = Canal1.Count - 1;

                    if (i + 1 < rotinas.Count)
                        endIndex = rotinas[i + 1].indexInit;

                    for (int j = rotinas[i].indexInit; j <= endIndex; j++)
                    {
                        canal1.Add(Canal1[j]);
                        referencia.Add(CanalReferencia[j]);
                    }

                    double percentualIdentificador = 0.99;

                    // As in Calculo, indexInit is passed as the offset so the lists refer to the
                    // full recording.
                    Calculos.FindPeaksAndValleys(canal1, rotinas[i].indexInit, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, percentualIdentificador, configuracoesCalculos.IntervaloDiscreto);
                    Calculos.FindPeaksAndValleys(referencia, rotinas[i].indexInit, ref rotinas[i].minListReferencia, ref rotinas[i].maxListReferencia, percentualIdentificador, configuracoesCalculos.IntervaloDiscreto);

                    int indMelhorBatimentoCanal1 = 0;
                    int indMelhorBatimentoReferencia = 0;
                    string direcaoLadoCanal1 = "";
                    string direcaoLadoCanalReferencia = "";
                    double filtroDesvio = 2.5;
                    double frequencia = 0;
                    double maiorVelocidade = 0;
                    double frequenciaReferencia = 0;
                    double maiorVelocidadeReferencia = 0;

                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcaoLadoCanal1, ref indMelhorBatimentoCanal1, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, filtroDesvio))
                    {
                        maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref frequencia, indMelhorBatimentoCanal1, rotinas[i].contadorMelhorBatimento, true);
                    }

                    if (Calculos.FindNistagmusOnPeaksAndValleys(CanalReferencia, Times, ref rotinas[i].minListReferencia, ref rotinas[i].maxListReferencia, ref direcaoLadoCanalReferencia, ref indMelhorBatimentoReferencia, ref rotinas[i].contadorMelhorBatimentoReferencia, ref rotinas[i].frequenciaReferencia, configuracoesCalculos.FiltroDesvio, filtroDesvio))
                    {
                        maiorVelocidadeReferencia = Calculos.CalculaVACLNistagmus(CanalReferencia, Times, rotinas[i].minListReferencia, rotinas[i].maxListReferencia, ref frequenciaReferencia, indMelhorBatimentoReferencia, rotinas[i].contadorMelhorBatimentoReferencia, true);
                    }

                    // Window rules match Calculo: Esquerda runs valley to peak, Direita peak to
                    // valley, each padded by 20 samples and clamped to the channel.
                    if (direcaoLadoCanal1 == "Esquerda")
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                    }
                    else if (direcaoLadoCanal1 == "Direita")
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                    }

                    if (direcaoLadoCanalReferencia == "Esquerda")
                    {
                        rotinas[i].posicaoInicioMelhorBatimentoRef = rotinas[i].minListReferencia[indMelhorBatimentoReferencia] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimentoRef < 0) rotinas[i].posicaoInicioMelhorBatimentoRef = 0;

                        rotinas[i].posicaoFimMelhorBatimentoRef = rotinas[i].maxListReferencia[indMelhorBatimentoReferencia + rotinas[i].contadorMelhorBatimentoReferencia - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimentoRef >= this.CanalReferencia.Count) rotinas[i].posicaoFimMelhorBatimentoRef = this.CanalReferencia.Count - 1;
                    }
                    else if (direcaoLadoCanalReferencia == "Direita")
                    {
                        rotinas[i].posicaoInicioMelhorBatimentoRef = rotinas[i].maxListReferencia[indMelhorBatimentoReferencia] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimentoRef < 0) rotinas[i].posicaoInicioMelhorBatimentoRef = 0;

                        rotinas[i].posicaoFimMelhorBatimentoRef = rotinas[i].minListReferencia[indMelhorBatimentoReferencia + rotinas[i].contadorMelhorBatimentoReferencia - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimentoRef >= this.CanalReferencia.Count) rotinas[i].posicaoFimMelhorBatimentoRef = this.CanalReferencia.Count - 1;
                    }

                    // Velocities are computed only for a side whose counter shows a found beat.
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                    }

                    if (rotinas[i].contadorMelhorBatimentoReferencia > 0)
                    {
                        rotinas[i].maiorVelocidadeCanalReferencia = Calculos.CalculaVACLNistagmus(CanalReferencia, Times, rotinas[i].minListReferencia, rotinas[i].maxListReferencia, ref rotinas[i].mediaVelocidadeCanalReferencia, rotinas[i].posicaoInicioMelhorBatimentoRef, rotinas[i].posicaoFimMelhorBatimentoRef);
                    }

                    // Gain uses the freshly computed means of this routine only.
                    if (rotinas[i].mediaVelocidade > 0 && rotinas[i].mediaVelocidadeCanalReferencia > 0)
                        rotinas[i].ganho = rotinas[i].mediaVelocidade / rotinas[i].mediaVelocidadeCanalReferencia;

                    // Leaving the loop here stops the search after the first matching routine.
                    break;
                }
            }

            // The report covers every routine, not just the recalculated one, because Resultados
            // was emptied at the top.
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].contadorMelhorBatimento > 0 && rotinas[i].contadorMelhorBatimentoReferencia > 0)
                {
                    Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                    Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s\r\n";
                    Resultados += "Ref -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeCanalReferencia, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeCanalReferencia, 0) + "°/s\r\n";
                    Resultados += "Ganho = " + Math.Round(rotinas[i].ganho, 1) + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\nValores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            for (int i = 0; i < rotinas.Count; i += 2)
            {
                Resultados = Resultados + rotinas[i].Text + " - " + rotinas[i + 1].Text + "\r\n";
                // For pairs whose stored means are both nonzero, asymmetry is recomputed even when
                // neither routine was recalculated; otherwise the stored asymmetry stays as it was
                // and still enters the range check.
                if (rotinas[i].mediaVelocidade != 0 && rotinas[i + 1].mediaVelocidade != 0)
                {
                    rotinas[i].assimetria = Calculos.CalculaAssimetria(rotinas[i].mediaVelocidade, rotinas[i + 1].mediaVelocidade, ref rotinas[i].direcaoAssimetria);
                    if (rotinas[i].assimetria < 1)
                        rotinas[i].direcaoAssimetria = "NE";

                    rotinas[i + 1].assimetria = rotinas[i].assimetria;
                    rotinas[i + 1].direcaoAssimetria = rotinas[i].direcaoAssimetria;
                    Resultados = Resultados + "PDN = " + Math.Round(rotinas[i].assimetria, 0) + "%  |  Direção: " + rotinas[i].direcaoAssimetria + "\r\n\r\n";
                }
                else
                    Resultados = Resultados + "Assimetria não aplicável\r\n\r\n";
                Resultados = Resultados + "--------------------------------------------------------------------------\r\n\r\n";

                // Same gain and asymmetry look-ahead rules as in Calculo, applied to stored and
                // new values alike.
                if (Math.Round(rotinas[i].ganho, 1) < 0.6 || Math.Round(rotinas[i].ganho, 1) > 1.2)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].ganho, 1) < 0.6 || Math.Round(rotinas[i + 2].ganho, 1) > 1.2)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }

                if (Math.Round(rotinas[i].assimetria, 0) < 0 || Math.Round(rotinas[i].assimetria, 0) > 13)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].assimetria, 0) < 0 || Math.Round(rotinas[i + 2].assimetria, 0) > 13)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }
            }

            // The rebuilt report and flag are saved for the same exam and patient.
            this.examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Recalculates only the first channel of the matched routine, using the sample range
        /// idInicioSelecao..idFimSelecao (both inclusive, positions in the full recording) in place
        /// of the routine's segment. Reference lists, velocities and counter stay from the previous
        /// run, and the gain is recomputed against that stored reference mean.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao, int idInicioSelecao, int idFimSelecao)
        {
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (instrucao == rotinas[i].Text)
                {
                    // These two clears keep the reference side, which this method does not
                    // recompute.
                    rotinas[i].ClearValoresPaciente();
                    rotinas[i].ClearPontosPaciente();

                    List<double> canal1 = new List<double>();

                    int endIndex = Canal1.Count - 1;

                    if (i + 1 < rotinas.Count)
                        endIndex = rotinas[i + 1].indexInit;

                    // Only the selected range is copied; e.g. 1200..1500 gives 301 samples. Both
                    // bounds must lie inside Canal1, and an end below the start gives an empty
                    // slice.
                    for (int j = idInicioSelecao; j <= idFimSelecao; j++)
                    {
                        canal1.Add(Canal1[j]);
                    }

                    double percentualIdentificador = 0.99;

                    // The selection start is passed as the offset, so the found indices refer to
                    // the full recording, as indexInit does elsewhere.
                    Calculos.FindPeaksAndValleys(canal1, idInicioSelecao, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, percentualIdentificador, configuracoesCalculos.IntervaloDiscreto);

                    int indMelhorBatimentoCanal1 = 0;
                    string direcaoLadoCanal1 = "";
                    double filtroDesvio = 2.5;
                    double frequencia = 0;
                    double maiorVelocidade = 0;

                    // Beat search on the full Canal1 with the lists just found in the selection;
                    // only first-channel fields are written.
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcaoLadoCanal1, ref indMelhorBatimentoCanal1, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, filtroDesvio))
                    {
                        maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref frequencia, indMelhorBatimentoCanal1, rotinas[i].contadorMelhorBatimento, true);
                    }

                    // Same padded window as the other paths, built from the selection's lists and
                    // clamped to Canal1.
                    if (direcaoLadoCanal1 == "Esquerda")
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                    }
                    else if (direcaoLadoCanal1 == "Direita")
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[indMelhorBatimentoCanal1] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0) rotinas[i].posicaoInicioMelhorBatimento = 0;

                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[indMelhorBatimentoCanal1 + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= this.Canal1.Count) rotinas[i].posicaoFimMelhorBatimento = this.Canal1.Count - 1;
                    }

                    // The first-channel maximum and mean are replaced only if a beat was found;
                    // otherwise they stay 0 from ClearValoresPaciente.
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                    }

                    // mediaVelocidadeCanalReferencia was not cleared, so the new gain divides the
                    // selection's mean by the reference mean from the last full calculation; if
                    // that mean is 0 the gain stays 0.
                    if (rotinas[i].mediaVelocidade > 0 && rotinas[i].mediaVelocidadeCanalReferencia > 0)
                        rotinas[i].ganho = rotinas[i].mediaVelocidade / rotinas[i].mediaVelocidadeCanalReferencia;

                    break;
                }
            }

            // Printing numbers still needs contadorMelhorBatimentoReferencia > 0, which only an
            // earlier calculation of this routine can have set.
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].contadorMelhorBatimento > 0 && rotinas[i].contadorMelhorBatimentoReferencia > 0)
                {
                    Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                    Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s\r\n";
                    Resultados += "Ref -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeCanalReferencia, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeCanalReferencia, 0) + "°/s\r\n";
                    Resultados += "Ganho = " + Math.Round(rotinas[i].ganho, 1) + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\nValores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Pairing and asymmetry run over all routines from their stored means, as in the other
            // paths.
            for (int i = 0; i < rotinas.Count; i += 2)
            {
                Resultados = Resultados + rotinas[i].Text + " - " + rotinas[i + 1].Text + "\r\n";
                if (rotinas[i].mediaVelocidade != 0 && rotinas[i + 1].mediaVelocidade != 0)
                {
                    rotinas[i].assimetria = Calculos.CalculaAssimetria(rotinas[i].mediaVelocidade, rotinas[i + 1].mediaVelocidade, ref rotinas[i].direcaoAssimetria);
                    if (rotinas[i].assimetria < 1)
                        rotinas[i].direcaoAssimetria = "NE";

                    rotinas[i + 1].assimetria = rotinas[i].assimetria;
                    rotinas[i + 1].direcaoAssimetria = rotinas[i].direcaoAssimetria;
                    Resultados = Resultados + "PDN = " + Math.Round(rotinas[i].assimetria, 0) + "%  |  Direção: " + rotinas[i].direcaoAssimetria + "\r\n\r\n";
                }
                else
                    Resultados = Resultados + "Assimetria não aplicável\r\n\r\n";
                Resultados = Resultados + "--------------------------------------------------------------------------\r\n\r\n";

                // Range checks mix the new gain of the matched routine with the stored gains of
                // all others.
                if (Math.Round(rotinas[i].ganho, 1) < 0.6 || Math.Round(rotinas[i].ganho, 1) > 1.2)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].ganho, 1) < 0.6 || Math.Round(rotinas[i + 2].ganho, 1) > 1.2)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }

                if (Math.Round(rotinas[i].assimetria, 0) < 0 || Math.Round(rotinas[i].assimetria, 0) > 13)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].assimetria, 0) < 0 || Math.Round(rotinas[i + 2].assimetria, 0) > 13)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }
            }

            // The rebuilt report and flag are saved for the same exam and patient.
            this.examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Recomputes first-channel results for every routine from the minListCanal1 and
        /// maxListCanal1 already stored on each routine; they are not cleared or searched here, so
        /// they must have been filled before this call. Gain, report, asymmetry and flag are then
        /// rebuilt as in the automatic paths.
        /// </summary>
        public override void CalculoManual()
        {
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                // Only first-channel values are reset; reference results and all four point lists
                // stay.
                rotinas[i].ClearValoresPaciente();

                List<double> canal1 = new List<double>();
                // Unlike the automatic paths, the time stamps are sliced too, so CalculaVACLManual
                // receives time and signal for the same segment.
                List<double> times = new List<double>();

                int endIndex = Canal1.Count - 1;

                if (i + 1 < rotinas.Count)
                    endIndex = rotinas[i + 1].indexInit;

                for (int j = rotinas[i].indexInit; j <= endIndex; j++)
                {
                    canal1.Add(Canal1[j]);
                    times.Add(Times[j]);
                }

                string direcao = "";

                // CalculaVACLManual returns the maximum velocity and fills, through ref, the mean,
                // frequency, best-beat counter and window positions directly on the routine, with
                // indexInit as the segment offset; the direction string stays local.
                rotinas[i].maiorVelocidade = Calculos.CalculaVACLManual(canal1, times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, ref direcao, rotinas[i].indexInit, ref rotinas[i].frequencia, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].posicaoInicioMelhorBatimento, ref rotinas[i].posicaoFimMelhorBatimento);

                // The reference mean comes from an earlier automatic calculation; if none was done
                // it is 0 and the gain stays 0.
                if (rotinas[i].mediaVelocidade > 0 && rotinas[i].mediaVelocidadeCanalReferencia > 0)
                    rotinas[i].ganho = rotinas[i].mediaVelocidade / rotinas[i].mediaVelocidadeCanalReferencia;

                // As in the selection path, numbers are printed only if the stored reference
                // counter is positive.
                if (rotinas[i].contadorMelhorBatimento > 0 && rotinas[i].contadorMelhorBatimentoReferencia > 0)
                {
                    Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                    Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                    Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s\r\n";
                    Resultados += "Ref -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeCanalReferencia, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeCanalReferencia, 0) + "°/s\r\n";
                    Resultados += "Ganho = " + Math.Round(rotinas[i].ganho, 1) + "\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\nValores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Pairs, asymmetry and direction copies follow the same rules as in Calculo.
            for (int i = 0; i < rotinas.Count; i += 2)
            {
                Resultados = Resultados + rotinas[i].Text + " - " + rotinas[i + 1].Text + "\r\n";
                if (rotinas[i].mediaVelocidade != 0 && rotinas[i + 1].mediaVelocidade != 0)
                {
                    rotinas[i].assimetria = Calculos.CalculaAssimetria(rotinas[i].mediaVelocidade, rotinas[i + 1].mediaVelocidade, ref rotinas[i].direcaoAssimetria);
                    if (rotinas[i].assimetria < 1)
                        rotinas[i].direcaoAssimetria = "NE";

                    rotinas[i + 1].assimetria = rotinas[i].assimetria;
                    rotinas[i + 1].direcaoAssimetria = rotinas[i].direcaoAssimetria;
                    Resultados = Resultados + "PDN = " + Math.Round(rotinas[i].assimetria, 0) + "%  |  Direção: " + rotinas[i].direcaoAssimetria + "\r\n\r\n";
                }
                else
                    Resultados = Resultados + "Assimetria não aplicável\r\n\r\n";
                Resultados = Resultados + "--------------------------------------------------------------------------\r\n\r\n";

                // Gain and asymmetry thresholds and the look-ahead to the next pair are the same
                // as in the other calculation methods.
                if (Math.Round(rotinas[i].ganho, 1) < 0.6 || Math.Round(rotinas[i].ganho, 1) > 1.2)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].ganho, 1) < 0.6 || Math.Round(rotinas[i + 2].ganho, 1) > 1.2)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }

                if (Math.Round(rotinas[i].assimetria, 0) < 0 || Math.Round(rotinas[i].assimetria, 0) > 13)
                {
                    if (i + 2 < rotinas.Count)
                    {
                        if (Math.Round(rotinas[i + 2].assimetria, 0) < 0 || Math.Round(rotinas[i + 2].assimetria, 0) > 13)
                        {
                            this.ProvaAlterada = true;
                        }
                    }
                    else
                        this.ProvaAlterada = true;
                }
            }

            // The manual results are saved through the same DAO call as the automatic ones.
            this.examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }
    }
}
