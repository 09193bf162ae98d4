/*
 * Analyses the recorded Canal1 signal one routine at a time, using a static list of Rotina objects
 * that every instance shares. For each routine that is not a stimulation routine, the code copies
 * a window of samples and finds its minima and maxima. It then locates the best run of beats,
 * measures velocities in °/s and stores the results on the Rotina. After that pass, each
 * calculation method derives fixation percentages from the routine pairs at indices 1–2 and, with
 * six routines, 4–5. It builds a text report into Resultados and saves it through ExamesDAO with
 * the exam and patient ids given to the constructor. The single-routine methods recompute only one
 * routine but still report all of them from whatever values earlier runs left in the shared state.
 */
using System;
using System.Collections.Generic;

using TelreVex.Controller;
using TelreVex.DAO;

namespace TelreVex.Model
{
    /// <summary>
    /// An instance only carries the exam and patient ids used when saving. All routine data lives
    /// in static members, so a second instance works on the same routines and percentages as the
    /// first.
    /// </summary>
    public class CaloricaGelada : Prova
    {
        /// <summary>
        /// Routines in list order. Positions matter: the window code treats index 2 specially, and
        /// the fixation code reads indices 0, 1, 2, 4 and 5 by position. Nothing in this class adds
        /// or removes entries.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();

        /// <summary>
        /// Starts at -1 and is set back to -1 by ClearGeral. Nothing else in this class reads or
        /// changes it.
        /// </summary>
        public static int rotinaAtual = -1;
        /// <summary>
        /// Shared fixation percentages, recomputed near the end of every calculation method and
        /// never left below 0. Any routine's ClearValores resets both to 0.
        /// </summary>
        public static double porcentagemFixacaoODG = 0;
        public static double porcentagemFixacaoOEG = 0;

        /// <summary>
        /// Passed unchanged to EditarResultadoProva when the report is saved.
        /// </summary>
        private int idExame;
        private int idPaciente;

        /// <summary>
        /// One DAO per instance, used only for the final save in each calculation method.
        /// </summary>
        ExamesDAO examesDAO = new ExamesDAO();

        public CaloricaGelada(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// Returns every routine and both percentages to their starting state. It also sets
        /// indexInit to 0 and completa to false, which the calculation methods never reset. Until
        /// indexInit is set again, every routine window begins at sample 0.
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

            porcentagemFixacaoODG = 0;
            porcentagemFixacaoOEG = 0;
        }

        /// <summary>
        /// State for one routine. It holds where the routine starts in Canal1, the detected minima
        /// and maxima, and the best beat run with its measurements that the report prints.
        /// </summary>
        public class Rotina
        {
            /// <summary>
            /// Compared with the two stimulation labels to exclude a routine from analysis and
            /// reporting. The single-routine methods also compare it with the requested
            /// instruction; only exact matches count.
            /// </summary>
            public string Text { get; set; } = string.Empty;

            public float Duracao { get; set; } = 0;

            /// <summary>
            /// Sample index in Canal1 where this routine starts. It opens the routine's analysis
            /// window, and the next routine's value closes the previous window, inclusive.
            /// </summary>
            public int indexInit = 0;

            public bool completa = false;

            /// <summary>
            /// Sample positions of minima and maxima. Values derived from them are clamped against
            /// Canal1.Count and measured on the whole Canal1, so they are positions in the full
            /// signal, not in the copied slice.
            /// </summary>
            public List<int> minListCanal1 = new List<int>();
            public List<int> maxListCanal1 = new List<int>();

            /// <summary>
            /// Both velocities are printed in °/s rounded to whole numbers. mediaVelocidade also
            /// feeds the fixation percentages.
            /// </summary>
            public double maiorVelocidade = 0;
            public double mediaVelocidade = 0;
            /// <summary>
            /// Sample range of the best run, padded by 20 samples on each side and clamped to
            /// 0..Canal1.Count - 1. Both stay 0 when no direction is found.
            /// </summary>
            public int posicaoInicioMelhorBatimento = 0;
            public int posicaoFimMelhorBatimento = 0;

            /// <summary>
            /// Number of beats in the best run. Above 0, the report prints measurements; at 0 it
            /// prints "Valores não encontrados.".
            /// </summary>
            public int contadorMelhorBatimento = 0;
            /// <summary>
            /// frequencia is printed with one decimal and "Hz". direcao is "Esquerda", "Direita" or
            /// empty.
            /// </summary>
            public double frequencia = 0;
            public string direcao = string.Empty;

            /// <summary>
            /// Resets the measurement fields but not the point lists, indexInit or completa. It
            /// also zeroes both static percentages, so clearing any single routine wipes the
            /// fixation results for all of them.
            /// </summary>
            public void ClearValores()
            {
                maiorVelocidade = 0;
                mediaVelocidade = 0;
                posicaoInicioMelhorBatimento = 0;
                posicaoFimMelhorBatimento = 0;

                contadorMelhorBatimento = 0;
                frequencia = 0;
                direcao = string.Empty;

                CaloricaGelada.porcentagemFixacaoODG = 0;
                CaloricaGelada.porcentagemFixacaoOEG = 0;
            }

            /// <summary>
            /// Assigns new empty lists instead of clearing the old ones, so any reference taken
            /// earlier still sees the old points.
            /// </summary>
            public void ClearPontos()
            {
                minListCanal1 = new List<int>();
                maxListCanal1 = new List<int>();
            }

            /// <summary>
            /// Clears the points of every routine but leaves measurements and percentages
            /// untouched.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                {
                    CaloricaGelada.rotinas[i].ClearPontos();
                }
            }

            /// <summary>
            /// Clears the measurements of every routine. Each ClearValores already zeroes the
            /// percentages; the two lines after the loop matter when the list is empty and the loop
            /// never runs.
            /// </summary>
            public static void ClearValoresStatic()
            {
                for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                {
                    CaloricaGelada.rotinas[i].ClearValores();
                }

                CaloricaGelada.porcentagemFixacaoODG = 0;
                CaloricaGelada.porcentagemFixacaoOEG = 0;
            }
        }

        /// <summary>
        /// Full recalculation: detects points in every analysis routine, derives the best run and
        /// velocities, then the percentages and the report. Indices 0, 1 and 2 are read without a
        /// count check, so rotinas must hold at least one entry, and at least three when the first
        /// is a stimulation routine.
        /// </summary>
        public override void Calculo(ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            string resultados = "";

            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                // Right-ear and left-ear stimulation routines are not analysed and get no report
                // section.
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                // Earlier points and values are dropped first. A routine where nothing is found
                // then ends with empty lists, a zero count and an empty direction, not a previous
                // run's results.
                CaloricaGelada.rotinas[i].ClearPontos();
                CaloricaGelada.rotinas[i].ClearValores();

                List<double> lstCanal1Temp = new List<double>();

                // The window ends at the next routine's indexInit, or at the last sample for the
                // final routine. For index 2 it ends at index 4's start, or at the last sample if
                // index 4 is absent. Example with starts 0, 100, 700, 1300, 1400, 2000 and 2600
                // samples: routine 1 copies 100..700, routine 2 copies 700..1400 and routine 5
                // copies 2000..2599.
                int lastIndexInitRotinas = Canal1.Count - 1;
                if (i + 1 < CaloricaGelada.rotinas.Count)
                {
                    if (i == 2)
                    {
                        if (i + 2 < CaloricaGelada.rotinas.Count)
                            lastIndexInitRotinas = CaloricaGelada.rotinas[i + 2].indexInit;
                    }
                    else
                        lastIndexInitRotinas = CaloricaGelada.rotinas[i + 1].indexInit;
                }

                // Both bounds are inclusive, so the next routine's first sample is also part of
                // this slice.
                for (int j = CaloricaGelada.rotinas[i].indexInit; j <= lastIndexInitRotinas; j++)
                {
                    lstCanal1Temp.Add(Canal1[j]);
                }

                // Fixed values passed to the detection calls, while the interval and deviation
                // filter come from configuracoesCalculos.
                double valorDiscretoBatimentoForte = 0.99;

                // indexInit is passed as the slice's offset within Canal1, alongside the slice
                // itself.
                Calculos.FindPeaksAndValleys(lstCanal1Temp, CaloricaGelada.rotinas[i].indexInit, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, valorDiscretoBatimentoForte, configuracoesCalculos.IntervaloDiscreto);

                int melhorBatimentoIndex = 0;

                string melhorBatimentoDirecao = string.Empty;

                double melhorBatimentoIntervalo = 2.5;
                double _recoveryTime = 0;

                double _maxVelocidade = 0;

                // Works on the full Canal1 and Times with this routine's extremes. It fills the
                // direction, best starting index, beat count and frequency through ref arguments.
                // The lists are also passed by ref, so the call can replace them.
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, ref melhorBatimentoDirecao, ref melhorBatimentoIndex, ref CaloricaGelada.rotinas[i].contadorMelhorBatimento, ref CaloricaGelada.rotinas[i].frequencia,
                    configuracoesCalculos.FiltroDesvio, melhorBatimentoIntervalo))
                {
                    _maxVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref _recoveryTime, melhorBatimentoIndex, CaloricaGelada.rotinas[i].contadorMelhorBatimento, true);
                }

                // For "Esquerda" the run starts at the minimum of its first beat and ends at the
                // maximum of its last. Example: best index 3 with 4 beats gives minListCanal1[3] =
                // 1500 → start 1480 and maxListCanal1[6] = 1890 → end 1910.
                if (melhorBatimentoDirecao == "Esquerda")
                {
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex] - 20);
                    // A start within 20 samples of the signal's beginning is clamped, e.g. 12 - 20
                    // = -8 becomes 0.
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    // The lists must hold an entry at melhorBatimentoIndex +
                    // contadorMelhorBatimento - 1, the last beat of the run.
                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }
                else if (melhorBatimentoDirecao == "Direita")
                {
                    // The "Direita" case mirrors the left case: it starts at a maximum and ends at
                    // a minimum, with the same padding and clamping.
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex] - 20);
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }

                // Empty when neither branch matched; the positions then keep the 0 set by
                // ClearValores.
                CaloricaGelada.rotinas[i].direcao = melhorBatimentoDirecao;

                // Velocities are measured over the padded range. mediaVelocidade is written
                // through ref and is the value the fixation step reads next.
                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);
                }
            }

            resultados += "Fixações: \r\n\r\n";

            // The label of routine 0 decides which ear routines 1–2 describe. A left-ear first
            // routine gives OEG from 1–2 and, with six routines, ODG from 4–5; a right-ear one
            // swaps them. With neither label, no percentage line is written.
            if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Esquerda Gelada")
            {
                // Percentage = 100 − (second media / first media × 100); media 20 and 5 give 75. A
                // zero first media skips the division and keeps the earlier value, normally 0
                // after ClearValores.
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100d);

                // A second media larger than the first, e.g. 30 over 20, gives −50, which is
                // raised to 0.
                if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 0;

                // Math.Round without a mode rounds halves to even, so 72.5 prints as 72.
                resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";

                // The second pair is read only with exactly six routines; any other count reports
                // one ear only.
                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoODG < 0)
                        CaloricaGelada.porcentagemFixacaoODG = 0;

                    resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";
                }
            }
            else if(CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Direita Gelada")
            {
                // Mirror of the left-ear branch: ODG comes from routines 1–2 and OEG from 4–5.
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100);

                if (CaloricaGelada.porcentagemFixacaoODG < 0)
                    CaloricaGelada.porcentagemFixacaoODG = 0;

                resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 0;

                    resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";
                }
            }

            resultados += "\r\n";

            // The same dashed line also closes each routine section below.
            resultados += "--------------------------------------------------------------------------\r\n\r\n";

            // Report pass over the routines in list order; skipped stimulation routines print
            // nothing.
            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    // Velocities are measured again from the stored lists and positions right
                    // before printing, overwriting what the fixation step read.
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);

                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n";

                    // n is the beat count of the best run.
                    resultados += "Frequência = " + Math.Round(CaloricaGelada.rotinas[i].frequencia, 1) + "Hz  |  n = " + CaloricaGelada.rotinas[i].contadorMelhorBatimento + "\r\n";
                    resultados += "Direção: " + CaloricaGelada.rotinas[i].direcao + "\r\n\r\n";

                    resultados += "C1 -> Vacl Max = " + Math.Round(CaloricaGelada.rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(CaloricaGelada.rotinas[i].mediaVelocidade, 0) + "°/s\r\n\r\n";

                    resultados += "--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // The report replaces Resultados entirely. The save comes last so the stored text is
            // the one just built.
            Resultados = resultados;

            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Same steps as Calculo, but only the routine whose Text equals instrucao is recalculated.
        /// Fixation and report still cover every routine, so the others show whatever earlier runs
        /// stored on them. If nothing matches, no routine is recalculated and the percentages are
        /// not reset first.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao)
        {
            string resultados = "";

            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                // A stimulation label is skipped even when it equals instrucao.
                if (instrucao != CaloricaGelada.rotinas[i].Text || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                // Only the selected routine is cleared, yet its ClearValores still zeroes both
                // shared percentages for all routines.
                CaloricaGelada.rotinas[i].ClearPontos();

                CaloricaGelada.rotinas[i].ClearValores();

                List<double> lstCanal1Temp = new List<double>();

                // Window rules are the same as in Calculo, including index 2 ending at index 4's
                // start.
                int lastIndexInitRotinas = Canal1.Count - 1;
                if (i + 1 < CaloricaGelada.rotinas.Count)
                {
                    if (i == 2)
                    {
                        if (i + 2 < CaloricaGelada.rotinas.Count)
                            lastIndexInitRotinas = CaloricaGelada.rotinas[i + 2].indexInit;
                    }
                    else
                        lastIndexInitRotinas = CaloricaGelada.rotinas[i + 1].indexInit;
                }

                // Inclusive bounds, as in Calculo.
                for (int j = CaloricaGelada.rotinas[i].indexInit; j <= lastIndexInitRotinas; j++)
                {
                    lstCanal1Temp.Add(Canal1[j]);
                }

                double valorDiscretoBatimentoForte = 0.99;

                // The routine's indexInit is the slice offset, as in the full calculation.
                Calculos.FindPeaksAndValleys(lstCanal1Temp, CaloricaGelada.rotinas[i].indexInit, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, valorDiscretoBatimentoForte, configuracoesCalculos.IntervaloDiscreto);

                int melhorBatimentoIndex = 0;

                string melhorBatimentoDirecao = string.Empty;

                double melhorBatimentoIntervalo = 2.5;
                double _recoveryTime = 0;

                double _maxVelocidade = 0;

                // Fills direction, best index, count and frequency for this routine only.
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, ref melhorBatimentoDirecao, ref melhorBatimentoIndex, ref CaloricaGelada.rotinas[i].contadorMelhorBatimento, ref CaloricaGelada.rotinas[i].frequencia, 
                    configuracoesCalculos.FiltroDesvio, melhorBatimentoIntervalo))
                {
                    _maxVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref _recoveryTime, melhorBatimentoIndex, CaloricaGelada.rotinas[i].contadorMelhorBatimento, true);
                }

                // Same padding by 20 samples and clamping as in Calculo.
                if (melhorBatimentoDirecao == "Esquerda")
                {
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex] - 20);
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }
                else if (melhorBatimentoDirecao == "Direita")
                {
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex] - 20);
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }

                // Stays empty when no run was found.
                CaloricaGelada.rotinas[i].direcao = melhorBatimentoDirecao;

                // Velocities are skipped when the count is 0, leaving them at 0 from ClearValores.
                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);
                }
            }

            // Percentages are recomputed for every pair, so the selected routine's new media
            // changes the percentage of the pair it belongs to.
            resultados += "Fixações: \r\n\r\n";

            if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Esquerda Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100d);

                if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 0;

                resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoODG < 0)
                        CaloricaGelada.porcentagemFixacaoODG = 0;

                    resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";
                }
            }
            else if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Direita Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100);

                if (CaloricaGelada.porcentagemFixacaoODG < 0)
                    CaloricaGelada.porcentagemFixacaoODG = 0;

                resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 0;

                    resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";
                }
            }

            resultados += "\r\n";

            resultados += "--------------------------------------------------------------------------\r\n\r\n";

            // Every analysis routine is printed, not just the recalculated one.
            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    // Measured again from each routine's stored lists and positions, including
                    // routines this call did not touch.
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);

                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n";

                    resultados += "Frequência = " + Math.Round(CaloricaGelada.rotinas[i].frequencia, 1) + "Hz  |  n = " + CaloricaGelada.rotinas[i].contadorMelhorBatimento + "\r\n";
                    resultados += "Direção: " + CaloricaGelada.rotinas[i].direcao + "\r\n\r\n";

                    resultados += "C1 -> Vacl Max = " + Math.Round(CaloricaGelada.rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(CaloricaGelada.rotinas[i].mediaVelocidade, 0) + "°/s\r\n\r\n";

                    resultados += "--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Report text replaces Resultados in full.
            Resultados = resultados;

            // Saved with the ids from the constructor.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Like the other single-routine overload, but the slice comes from
        /// idInicioSelecao..idFimSelecao instead of the routine's own window. Both are inclusive
        /// sample positions that must lie within Canal1. Example: a selection of 850..1100 copies
        /// 251 samples and passes 850 as the offset.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao, int idInicioSelecao, int idFimSelecao)
        {
            string resultados = "";

            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                // Only the routine named by instrucao is processed, and stimulation labels never
                // are.
                if (instrucao != CaloricaGelada.rotinas[i].Text || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                CaloricaGelada.rotinas[i].ClearPontos();

                CaloricaGelada.rotinas[i].ClearValores();

                List<double> lstCanal1Temp = new List<double>();

                int lastIndexInitRotinas = Canal1.Count - 1;
                if (i + 1 < CaloricaGelada.rotinas.Count)
                {
                    if (i == 2)
                    {
                        if (i + 2 < CaloricaGelada.rotinas.Count)
                            lastIndexInitRotinas = CaloricaGelada.rotinas[i + 2].indexInit;
                    }
                    else
                        lastIndexInitRotinas = CaloricaGelada.rotinas[i + 1].indexInit;
                }

                // The caller's selection is not limited by the routine's indexInit or the next
                // routine's start.
                for (int j = idInicioSelecao; j <= idFimSelecao; j++)
                {
                    lstCanal1Temp.Add(Canal1[j]);
                }

                double valorDiscretoBatimentoForte = 0.99;

                // The offset is idInicioSelecao, matching the first copied sample.
                Calculos.FindPeaksAndValleys(lstCanal1Temp, idInicioSelecao, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, valorDiscretoBatimentoForte, configuracoesCalculos.IntervaloDiscreto);

                int melhorBatimentoIndex = 0;

                string melhorBatimentoDirecao = string.Empty;

                double melhorBatimentoIntervalo = 2.5;
                double _recoveryTime = 0;

                double _maxVelocidade = 0;

                // Runs over the full Canal1 and Times with the extremes found inside the
                // selection.
                if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref CaloricaGelada.rotinas[i].minListCanal1, ref CaloricaGelada.rotinas[i].maxListCanal1, ref melhorBatimentoDirecao, ref melhorBatimentoIndex, ref CaloricaGelada.rotinas[i].contadorMelhorBatimento, ref CaloricaGelada.rotinas[i].frequencia, 
                    configuracoesCalculos.FiltroDesvio, melhorBatimentoIntervalo))
                {
                    _maxVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref _recoveryTime, melhorBatimentoIndex, CaloricaGelada.rotinas[i].contadorMelhorBatimento, true);
                }

                // Positions come from the selection's extremes with the same 20-sample padding and
                // clamping, so they can fall outside the routine's usual window.
                if (melhorBatimentoDirecao == "Esquerda")
                {
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex] - 20);
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }
                else if (melhorBatimentoDirecao == "Direita")
                {
                    CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = (CaloricaGelada.rotinas[i].maxListCanal1[melhorBatimentoIndex] - 20);
                    if (CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento < 0)
                        CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento = 0;

                    CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = (CaloricaGelada.rotinas[i].minListCanal1[melhorBatimentoIndex + CaloricaGelada.rotinas[i].contadorMelhorBatimento - 1] + 20);
                    if (CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                        CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                }

                CaloricaGelada.rotinas[i].direcao = melhorBatimentoDirecao;

                // Velocities are computed only when at least one beat was found.
                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);
                }
            }

            // Fixation covers every pair, using the selection-based media for the selected
            // routine.
            resultados += "Fixações: \r\n\r\n";

            if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Esquerda Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100d);

                if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 0;

                resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoODG < 0)
                        CaloricaGelada.porcentagemFixacaoODG = 0;

                    resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";
                }
            }
            else if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Direita Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100);

                if (CaloricaGelada.porcentagemFixacaoODG < 0)
                    CaloricaGelada.porcentagemFixacaoODG = 0;

                resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 0;

                    resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";
                }
            }

            resultados += "\r\n";

            resultados += "--------------------------------------------------------------------------\r\n\r\n";

            // All routines are reported, as in the other overloads.
            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);

                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n";

                    resultados += "Frequência = " + Math.Round(CaloricaGelada.rotinas[i].frequencia, 1) + "Hz  |  n = " + CaloricaGelada.rotinas[i].contadorMelhorBatimento + "\r\n";
                    resultados += "Direção: " + CaloricaGelada.rotinas[i].direcao + "\r\n\r\n";

                    resultados += "C1 -> Vacl Max = " + Math.Round(CaloricaGelada.rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(CaloricaGelada.rotinas[i].mediaVelocidade, 0) + "°/s\r\n\r\n";

                    resultados += "--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Report text replaces Resultados in full.
            Resultados = resultados;

            // Saved with the ids from the constructor.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Recomputes measurements from the min and max lists already on each routine instead of
        /// detecting them. ClearPontos is never called, so the existing points are kept. Afterwards
        /// it runs the same fixation and report steps as Calculo over every analysis routine.
        /// </summary>
        public override void CalculoManual()
        {
            string resultados = "";

            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                // Only values are cleared; clearing points too would hand CalculaVACLManual empty
                // lists.
                CaloricaGelada.rotinas[i].ClearValores();

                List<double> lstCanal1Temp = new List<double>();
                // Times is sliced alongside Canal1 because the manual routine receives slices
                // rather than the whole signal.
                List<double> lstTempoTemp = new List<double>();

                // Window rules are the same as in Calculo, including index 2 ending at index 4's
                // start.
                int lastIndexInitRotinas = Canal1.Count - 1;
                if (i + 1 < CaloricaGelada.rotinas.Count)
                {
                    if (i == 2)
                    {
                        if (i + 2 < CaloricaGelada.rotinas.Count)
                            lastIndexInitRotinas = CaloricaGelada.rotinas[i + 2].indexInit;
                    }
                    else
                        lastIndexInitRotinas = CaloricaGelada.rotinas[i + 1].indexInit;
                }

                // Inclusive bounds, so both lists get the same count of samples.
                for (int j = CaloricaGelada.rotinas[i].indexInit; j <= lastIndexInitRotinas; j++)
                {
                    lstCanal1Temp.Add(Canal1[j]);
                    lstTempoTemp.Add(Times[j]);
                }

                string melhorBatimentoDirecao = string.Empty;

                // Receives the slices with indexInit as offset, plus the stored lists. It fills
                // media, direction, frequency, beat count and both positions by ref; its return
                // value becomes maiorVelocidade.
                CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLManual(lstCanal1Temp, lstTempoTemp, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, ref melhorBatimentoDirecao, CaloricaGelada.rotinas[i].indexInit, ref CaloricaGelada.rotinas[i].frequencia, ref CaloricaGelada.rotinas[i].contadorMelhorBatimento, ref CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, ref CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);

                // Copied so the report prints the direction the manual routine chose.
                CaloricaGelada.rotinas[i].direcao = melhorBatimentoDirecao;
            }

            // The percentages here use the media produced by CalculaVACLManual.
            resultados += "Fixações: \r\n\r\n";

            if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Esquerda Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100d);

                if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                    CaloricaGelada.porcentagemFixacaoOEG = 0;

                resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoODG < 0)
                        CaloricaGelada.porcentagemFixacaoODG = 0;

                    resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";
                }
            }
            else if (CaloricaGelada.rotinas[0].Text == "Estimulação Orelha Direita Gelada")
            {
                if (CaloricaGelada.rotinas[1].mediaVelocidade != 0)
                    CaloricaGelada.porcentagemFixacaoODG = 100 - ((CaloricaGelada.rotinas[2].mediaVelocidade / CaloricaGelada.rotinas[1].mediaVelocidade) * 100);

                if (CaloricaGelada.porcentagemFixacaoODG < 0)
                    CaloricaGelada.porcentagemFixacaoODG = 0;

                resultados += "ODG = " + Math.Round(CaloricaGelada.porcentagemFixacaoODG, 0) + "%\r\n";

                if (CaloricaGelada.rotinas.Count == 6)
                {
                    if (CaloricaGelada.rotinas[4].mediaVelocidade != 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 100 - ((CaloricaGelada.rotinas[5].mediaVelocidade / CaloricaGelada.rotinas[4].mediaVelocidade) * 100d);

                    if (CaloricaGelada.porcentagemFixacaoOEG < 0)
                        CaloricaGelada.porcentagemFixacaoOEG = 0;

                    resultados += "OEG = " + Math.Round(CaloricaGelada.porcentagemFixacaoOEG, 0) + "%\r\n";
                }
            }

            resultados += "\r\n";

            resultados += "--------------------------------------------------------------------------\r\n\r\n";

            // Report pass over the routines in list order; stimulation routines print nothing.
            for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
            {
                if (CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Direita Gelada" || CaloricaGelada.rotinas[i].Text == "Estimulação Orelha Esquerda Gelada")
                    continue;

                if (CaloricaGelada.rotinas[i].contadorMelhorBatimento > 0)
                {
                    // The report measures again with CalculaVACLNistagmus over the full Canal1,
                    // using the positions the manual step set. It overwrites both velocities after
                    // the percentages were taken from the manual values.
                    CaloricaGelada.rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, CaloricaGelada.rotinas[i].minListCanal1, CaloricaGelada.rotinas[i].maxListCanal1, ref CaloricaGelada.rotinas[i].mediaVelocidade, CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento, CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);

                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n";

                    resultados += "Frequência = " + Math.Round(CaloricaGelada.rotinas[i].frequencia, 1) + "Hz  |  n = " + CaloricaGelada.rotinas[i].contadorMelhorBatimento + "\r\n";
                    resultados += "Direção: " + CaloricaGelada.rotinas[i].direcao + "\r\n\r\n";

                    resultados += "C1 -> Vacl Max = " + Math.Round(CaloricaGelada.rotinas[i].maiorVelocidade, 0) + "°/s  |  Media = " + Math.Round(CaloricaGelada.rotinas[i].mediaVelocidade, 0) + "°/s\r\n\r\n";

                    resultados += "--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    // Printed when the manual step left the beat count at 0.
                    resultados += "Rotina: " + CaloricaGelada.rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }

            // Report text replaces Resultados in full.
            Resultados = resultados;

            // Saved last, with the ids from the constructor.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }
    }
}
