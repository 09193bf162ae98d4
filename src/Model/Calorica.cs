/*
 * Analyses recorded samples routine by routine, skipping the stimulation steps, and turns the
 * results into a classification, fixation percentages and a text report that is saved through
 * ExamesDAO. The routines and the exam-wide results are static, so every Calorica instance reads
 * and overwrites the same state, and any ClearValores call also clears the exam-wide fields. Each
 * calculation method first derives per-routine mean and maximum velocities through Calculos. It
 * then compares the means of routines 2, 5, 8 and 11 against fixed thresholds, derives fixation
 * percentages from the pairs 2/3, 5/6, 8/9 and 11/12, rebuilds Resultados and saves it last. The
 * methods differ only in the per-routine step: every routine from its stored boundaries, one named
 * routine, one named routine over a given sample range, or peak lists already held by each
 * routine.
 */
using TelreVex.Controller;
using TelreVex.DAO;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using static TelreVex.Model.Calorica;

namespace TelreVex.Model
{
    /// <summary>
    /// Canal1, Times, Resultados and ProvaAlterada are not declared here and are reached through
    /// the base class Prova. Every calculation method reads rotinas[2] through rotinas[12] by fixed
    /// position. The shared list must therefore already hold at least 13 routines in the expected
    /// order. With fewer routines, an ArgumentOutOfRangeException is thrown once the classification
    /// step is reached.
    /// </summary>
    public class Calorica : Prova
    {
        /// <summary>
        /// Routines of the exam in recording order. The list is static, so a second Calorica does
        /// not get its own routines; every instance reads and rewrites the same entries. A
        /// routine's segment runs from its indexInit to the start of a later routine, so the list
        /// order must match the order of the samples in Canal1.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// Set to -1 by ClearGeral; none of the methods of this class read it.
        /// </summary>
        public static int rotinaAtual = -1;
        /// <summary>
        /// Exam-wide fixation percentages shared by all instances. Which routine pair feeds which
        /// field depends on PrimeiraCalorica, as the two branches of each calculation method show.
        /// Any ClearValores call resets them to 0, and they are raised to at least 0 before they
        /// are written into Resultados.
        /// </summary>
        public static double porcentagemFixacaoODQ = 0;
        public static double porcentagemFixacaoOEQ = 0;
        public static double porcentagemFixacaoOEF = 0;
        public static double porcentagemFixacaoODF = 0;

        /// <summary>
        /// Classification text. It holds a 'Valores Absolutos' line and, when at least one of the
        /// four compared means is nonzero, a 'Valores Relativos' line, and it forms the head of
        /// Resultados. sugestao receives only the classification label, and assimetria only the PL
        /// or PDN figure.
        /// </summary>
        public static string resultadoGeral = "";
        public static string assimetria = "";
        public static string sugestao = "";

        /// <summary>
        /// Passed unchanged to ExamesDAO.EditarResultadoProva at the end of every calculation
        /// method, so the stored result goes to the exam and patient given to the constructor.
        /// </summary>
        private int idExame;
        private int idPaciente;

        /// <summary>
        /// Created once per instance and used only for the final save of each calculation.
        /// </summary>
        private ExamesDAO examesDAO = new ExamesDAO();

        /// <summary>
        /// Stores only the two identifiers; the routines and the channel samples must be set up
        /// elsewhere before a calculation is run.
        /// </summary>
        public Calorica(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// Returns every routine and all shared results to their initial state. Besides clearing
        /// values and peak lists, it sets indexInit to 0, so the routine boundaries are lost. A
        /// calculation run in that state reads sample 0 alone for every routine that has a later
        /// boundary, because both the segment's start and end are 0.
        /// </summary>
        public override void ClearGeral()
        {
            for (int i = 0; i < rotinas.Count; i++)
            {
                // ClearValores also resets resultadoGeral, assimetria, sugestao and the four
                // fixation percentages on each call. The explicit resets after the loop are
                // therefore what clear those fields when rotinas is empty.
                rotinas[i].ClearValores();
                rotinas[i].ClearPontos();
                rotinas[i].completa = false;
                rotinas[i].indexInit = 0;
            }

            rotinaAtual = -1;

            resultadoGeral = "";
            assimetria = "";
            sugestao = "";
            porcentagemFixacaoODQ = 0;
            porcentagemFixacaoOEQ = 0;
            porcentagemFixacaoOEF = 0;
            porcentagemFixacaoODF = 0;

        }

        /// <summary>
        /// Reanalyses every routine that is not a stimulation step from its stored indexInit
        /// boundaries, then rebuilds the classification, fixation percentages and report, and saves
        /// them. From configuracoesCalculos, only IntervaloDiscreto, used for the peak search, and
        /// FiltroDesvio, used for the beat search, are read.
        /// </summary>
        public override void Calculo(ConfiguracoesCalculosAldara configuracoesCalculos)
        {
            // A new ConfiguracoesAldara is read on every call, so a change to PrimeiraCalorica
            // takes effect on the next calculation.
            ConfiguracoesAldara configuracoesAldara = new ConfiguracoesAldara();

            // ProvaAlterada is cleared and Resultados emptied first, so if a later step throws,
            // the report is left empty rather than holding text from the previous run.
            ProvaAlterada = false;
            Resultados = "";

            // First pass: per-routine analysis. Routines with one of the four stimulation labels
            // are skipped here and again in the report loop, so their fields keep whatever values
            // they already had and are never printed.
            for (int i = 0; i < rotinas.Count; i++)
            {
                // The comparison is exact and case-sensitive; a routine whose Text differs from
                // these labels in any character is analysed like any other routine.
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    // ClearPontos runs before FindPeaksAndValleys so the peak lists start empty
                    // for this run. ClearValores zeroes the routine's results, so any field the
                    // later calls leave untouched reads as zero rather than as a previous run's
                    // value.
                    rotinas[i].ClearPontos();
                    rotinas[i].ClearValores();

                    List<double> listOrdenacao = new List<double>();
                    // End of the sample segment, inclusive. It defaults to the last sample of
                    // Canal1, which is kept for the final routine. For i equal to 0, 3, 6 or 9,
                    // the segment runs through routine i+1 and stops at the start of routine i+2;
                    // any other routine stops at the start of the next one. Example: with i = 3,
                    // rotinas[3].indexInit = 800 and rotinas[5].indexInit = 1400, samples 800 to
                    // 1400 are read. If i+2 is past the end of the list, the default is kept.
                    int uniaoIndex = Canal1.Count - 1;
                    if (i + 1 < rotinas.Count)
                    {
                        if (i == 0 || i == 3 || i == 6 || i == 9)
                        {
                            if (i + 2 < rotinas.Count)
                                uniaoIndex = rotinas[i + 2].indexInit;
                        }
                        else
                        {
                            uniaoIndex = rotinas[i + 1].indexInit;
                        }
                    }

                    // Copies Canal1 from the routine start to uniaoIndex inclusive, so the first
                    // sample of the following boundary is also included. If uniaoIndex is below
                    // indexInit, the list stays empty.
                    for (int j = rotinas[i].indexInit; j <= uniaoIndex; j++)
                    {
                        listOrdenacao.Add(Canal1[j]);
                    }

                    // Passed unchanged to FindPeaksAndValleys; the automatic methods all use this
                    // same value.
                    double parametroVariacao = 0.99;

                    // The segment is passed together with its starting index. The peak lists it
                    // fills are later used as positions in Canal1 itself: they are compared with
                    // Canal1.Count and handed with Canal1 to CalculaVACLNistagmus. That start
                    // value is what places them on the full channel.
                    Calculos.FindPeaksAndValleys(listOrdenacao, rotinas[i].indexInit, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, parametroVariacao, configuracoesCalculos.IntervaloDiscreto);

                    int index = 0;
                    string direcao = "";
                    double FiltroFrequencia = 2.5; // Velocidade mínima de frequencia para exibir resultado. Colocar 0 para exibir qualquer frequencia.
                    double maiorVelocidade = 0;
                    double mediaVelocidade = 0;
                    // The routine's peak lists, beat count and frequency are passed by ref, so the
                    // beat search writes them straight into the routine. It also sets direcao and
                    // index, the position of the best run inside the peak lists, which the window
                    // code below reads.
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcao, ref index, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, FiltroFrequencia))
                    {
                        maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref mediaVelocidade, index, rotinas[i].contadorMelhorBatimento, true);
                    }

                    // Builds a sample window around the best run, padded by 20 samples on each
                    // side. For 'Esquerda', the run starts at minListCanal1[index] and ends at
                    // maxListCanal1[index + count - 1]; 'Direita' swaps the two lists. Example:
                    // direcao 'Esquerda', index 2, count 4, minListCanal1[2] = 500 and
                    // maxListCanal1[5] = 900 give a window of 480 to 920. Any other direcao,
                    // including the empty string, leaves both positions at the 0 set by
                    // ClearValores.
                    if (String.Equals(direcao, "Esquerda"))
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[index] - 20;
                        // A run starting at sample 15 gives 15 - 20 = -5, which is stored as 0.
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        // Raised past the end, the window is cut back to the last valid index of
                        // Canal1; a run ending at Count - 5 would otherwise reach Count + 15.
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    else if (String.Equals(direcao, "Direita"))
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[index] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    // Stored as found; the report prints it only when the beat count is positive.
                    rotinas[i].direcao = direcao;

                    // Mean and maximum velocity over the padded window. The mean is what the
                    // fixation and classification steps read. A routine with a zero count keeps
                    // mediaVelocidade at 0 from ClearValores, which those steps treat as no
                    // response.
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                    }
                }
            }

            // Second pass: exam-wide results from the stored means. The comparison is exact, so
            // any value other than 'Quente' takes the cold-first branch. Routines 2 and 11 carry
            // the 'orelha_direita' label and routines 5 and 8 the 'orelha_esquerda' label,
            // matching the ear named in the unilateral messages.
            if (string.Equals(configuracoesAldara.PrimeiraCalorica, "Quente"))
            {
                // Fixation is 100 minus the second routine's mean expressed as a percentage of the
                // first's. Example: rotinas[2] mean 20 and rotinas[3] mean 5 give 100 - 25 = 75. A
                // zero first mean skips the assignment, leaving the field at the 0 set by
                // ClearValores. A second mean above the first gives a negative value, which is
                // raised to 0 further down.
                if(rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                // Taken only when at least one of the four compared means is nonzero. Otherwise
                // the final else reports 'Hiporreflexia Bilateral' and leaves assimetria
                // untouched.
                if ((rotinas[2].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0) || rotinas[11].mediaVelocidade != 0) 
                {
                    // Absolute thresholds on summed means, checked in a fixed order: the 5+8 sum
                    // below 5, then the 2+11 sum below 5, then 5+8 above 62, then 2+11 above 62,
                    // else normal. Because the low checks come first, a 5+8 sum of 70 with a 2+11
                    // sum of 3 gives 'Hiporreflexia Unilateral - Orelha Direita' and never reaches
                    // the high test. A sum of exactly 5 or exactly 62 counts as within range.
                    if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade < 5)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade > 62)
                    {
                        // Reached only when both sums are at least 5; a 5+8 sum above 62 is then
                        // split by whether the 2+11 sum is also above 62.
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    // Pairs each mean with its position label: vacs holds routines 2 and 5, and
                    // vacs2 holds 8 and 11, with the labels in matching order. The label lists
                    // decide between PL and PDN below.
                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    // IndexOf returns the first match, so when both entries of a list are equal,
                    // index 0 wins: 'orelha_direita' in vacs and 'orelha_esquerda' in vacs2.
                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    // outroValor and outroValor2 are simply the other index of each two-entry
                    // list.
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    // Difference between the two larger means and the two smaller means, as a
                    // percentage of all four, rounded to one decimal. Example: vacs 30 and 20 with
                    // vacs2 25 and 10 give (55 - 30) * 100 / 85 = 29.41, stored as 29.4. Equal
                    // pairs give 0. Math.Round with a digit count rounds exact halves to the even
                    // digit.
                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    // 'PL' is written when both larger means carry the same label, and 'PDN' when
                    // their labels differ. In the example above, 30 is 'orelha_direita' and 25 is
                    // 'orelha_esquerda', so PDN is written. relativos.ToString uses the current
                    // culture, so the decimal separator follows the machine settings.
                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    // With all four means at zero, the relative figure is not computed, which also
                    // keeps the formula above from dividing 0 by 0.
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }
            else   // Frio como Primeiro estimulo
            {
                // Cold-first branch: the same formulas on the same routine positions, but the
                // results go to the opposite temperature fields, so rotinas[2] and [3] feed ODF
                // here and ODQ in the hot-first branch. The classification below tests the same
                // sums with operands in a different order, so both branches give the same label
                // for the same means.
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[11].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0) || rotinas[2].mediaVelocidade != 0)
                {
                    if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade < 5)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade > 62)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    // Same routine positions and labels as in the hot-first branch, so each mean's
                    // label does not depend on PrimeiraCalorica, even though its fixation field
                    // does.
                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    // Tie example: means 18 and 18 in vacs give maiorValorIndex 0 and outroValor
                    // 1, so the larger mean is labelled 'orelha_direita' by position alone.
                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    // Second example: vacs 12 and 40 with vacs2 35 and 15 give larger means 40 and
                    // 35, both 'orelha_esquerda', and smaller means 12 and 15. (75 - 27) * 100 /
                    // 102 = 47.06, which is stored as 47.1 and written as PL.
                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    // Same fallback as in the hot-first branch, for all four means at zero.
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }

            // Only negative values are clamped. This runs after both branches, so a second mean
            // larger than the first shows as 0% instead of a negative fixation; values are not
            // capped above.
            if (porcentagemFixacaoODQ < 0)
                porcentagemFixacaoODQ = 0;
            if (porcentagemFixacaoOEQ < 0)
                porcentagemFixacaoOEQ = 0;
            if (porcentagemFixacaoOEF < 0)
                porcentagemFixacaoOEF = 0;
            if (porcentagemFixacaoODF < 0)
                porcentagemFixacaoODF = 0;

            // Resultados is rebuilt from resultadoGeral here, so nothing written to it earlier in
            // the method survives.
            Resultados = resultadoGeral + "\r\n\r\n";

            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
            Resultados += "Fixações: " + "\r\n\r\n";
            // Percentages are printed as whole numbers; Math.Round with 0 decimals rounds halves
            // to the even value, so 72.5 prints as 72 and 73.5 as 74.
            Resultados += "ODQ = " + Math.Round(porcentagemFixacaoODQ, 0) + "%" + "\r\n";
            Resultados += "OEQ = " + Math.Round(porcentagemFixacaoOEQ, 0) + "%" + "\r\n";
            Resultados += "OEF = " + Math.Round(porcentagemFixacaoOEF, 0) + "%" + "\r\n";
            Resultados += "ODF = " + Math.Round(porcentagemFixacaoODF, 0) + "%" + "\r\n\r\n";
            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";

            // Report pass over the same non-stimulation routines, in list order. It runs after the
            // fixation and classification steps, so values recomputed in this loop reach only the
            // per-routine lines, not those figures.
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        // Recomputes maximum and mean velocity from the stored window and peak
                        // lists and writes them back to the routine before printing. The printed
                        // values, and the fields left on the routine after this method, therefore
                        // come from this call.
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                        // n is the beat count of the best run; frequency is printed with one
                        // decimal.
                        Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz" + "  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                        Resultados += "Direção: " + rotinas[i].direcao + "\r\n\r\n";
                        Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s" + "  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s" + "\r\n\r\n";
                        Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                    else
                    {
                        // A zero beat count prints a fixed not-found block and leaves the
                        // routine's fields as they are.
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados." + "\r\n\r\n" + "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                }
            }

            // Saves this instance, including the finished Resultados, under the exam and patient
            // identifiers. This call comes last so the stored report is complete.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);

        }

        /// <summary>
        /// Same path as Calculo, but only routines whose Text equals instrucao are reanalysed,
        /// every one of them if several share that text. The others keep their earlier peak lists,
        /// windows and means, and those old means still enter the fixation, classification and
        /// report steps. If instrucao matches no routine, nothing is reanalysed and the shared
        /// results are rebuilt from the stored values.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao)
        {
            ConfiguracoesAldara configuracoesAldara = new ConfiguracoesAldara();
            ProvaAlterada = false;
            Resultados = "";

            for (int i = 0; i < rotinas.Count; i++)
            {
                // instrucao is compared exactly; passing a stimulation label matches nothing,
                // because those routines are excluded by the other conditions.
                if (instrucao == rotinas[i].Text && rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    // ClearValores on the selected routine also resets the shared fixation
                    // percentages and result strings, so the previous run's figures are cleared
                    // even though the other routines are not reanalysed. A percentage whose first
                    // mean is zero then stays at 0.
                    rotinas[i].ClearPontos();
                    rotinas[i].ClearValores();

                    List<double> listOrdenacao = new List<double>();
                    int uniaoIndex = Canal1.Count - 1;
                    if (i + 1 < rotinas.Count)
                    {
                        if (i == 0 || i == 3 || i == 6 || i == 9)
                        {
                            if (i + 2 < rotinas.Count)
                                uniaoIndex = rotinas[i + 2].indexInit;
                        }
                        else
                        {
                            uniaoIndex = rotinas[i + 1].indexInit;
                        }
                    }

                    for (int j = rotinas[i].indexInit; j <= uniaoIndex; j++)
                    {
                        listOrdenacao.Add(Canal1[j]);
                    }

                    double parametroVariacao = 0.99;

                    // Same peak search as in Calculo, applied only to the selected routine's
                    // segment.
                    Calculos.FindPeaksAndValleys(listOrdenacao, rotinas[i].indexInit, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, parametroVariacao, configuracoesCalculos.IntervaloDiscreto);

                    int index = 0;
                    string direcao = "";
                    double FiltroFrequencia = 2.5; // Velocidade mínima de frequencia para exibir resultado. Colocar 0 para exibir qualquer frequencia.
                    double maiorVelocidade = 0;
                    double mediaVelocidade = 0;
                    // Same beat search as in Calculo; the count and frequency go straight into the
                    // selected routine through ref.
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcao, ref index, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, FiltroFrequencia))
                    {
                        maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref mediaVelocidade, index, rotinas[i].contadorMelhorBatimento, true);
                    }

                    if (String.Equals(direcao, "Esquerda"))
                    {
                        // index comes from the beat search and addresses the peak lists, while
                        // count - 1 steps to the last beat of the run. Example: index 0 with count
                        // 1 uses the same beat for both ends of the window, which then spans that
                        // beat plus 20 samples either side.
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[index] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    else if (String.Equals(direcao, "Direita"))
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[index] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    rotinas[i].direcao = direcao;

                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        // The mean written here is what the fixation step reads for this routine.
                        // The other routines contribute the means left by earlier runs.
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                    }
                }
            }

            // From here on, the method matches Calculo step for step. A change to the thresholds,
            // formulas or report layout has to be made in all four calculation methods for their
            // output to stay consistent.
            if (string.Equals(configuracoesAldara.PrimeiraCalorica, "Quente"))
            {
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[2].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0) || rotinas[11].mediaVelocidade != 0)
                {
                    if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade < 5)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade > 62)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    // Example with equal responses: all four means at 20 give (40 - 40) * 100 / 80
                    // = 0. With every entry tied, both larger means take index 0, labelled
                    // 'orelha_direita' and 'orelha_esquerda', so 'PDN = 0 %' is written.
                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }
            else   // Frio como Primeiro estimulo
            {
                // Cold-first assignments: rotinas[5] and [6] feed OEF here. Example: rotinas[5]
                // mean 16 and rotinas[6] mean 20 give 100 - 125 = -25, which is later raised to 0.
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[11].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0) || rotinas[2].mediaVelocidade != 0)
                {
                    if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade < 5)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade > 62)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }

            if (porcentagemFixacaoODQ < 0)
                porcentagemFixacaoODQ = 0;
            if (porcentagemFixacaoOEQ < 0)
                porcentagemFixacaoOEQ = 0;
            if (porcentagemFixacaoOEF < 0)
                porcentagemFixacaoOEF = 0;
            if (porcentagemFixacaoODF < 0)
                porcentagemFixacaoODF = 0;

            // Built after the clamp, so the printed fixations are not negative.
            Resultados = resultadoGeral + "\r\n\r\n";

            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
            Resultados += "Fixações: " + "\r\n\r\n";
            Resultados += "ODQ = " + Math.Round(porcentagemFixacaoODQ, 0) + "%" + "\r\n";
            Resultados += "OEQ = " + Math.Round(porcentagemFixacaoOEQ, 0) + "%" + "\r\n";
            Resultados += "OEF = " + Math.Round(porcentagemFixacaoOEF, 0) + "%" + "\r\n";
            Resultados += "ODF = " + Math.Round(porcentagemFixacaoODF, 0) + "%" + "\r\n\r\n";
            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";

            // Every non-stimulation routine is listed and recomputed here, not only the one named
            // by instrucao, so the report covers the whole exam.
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                        Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz" + "  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                        Resultados += "Direção: " + rotinas[i].direcao + "\r\n\r\n";
                        Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s" + "  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s" + "\r\n\r\n";
                        Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                    else
                    {
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados." + "\r\n\r\n" + "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                }
            }

            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Reanalyses the routine named by instrucao on a caller-chosen sample range instead of its
        /// stored boundaries. The range idInicioSelecao to idFimSelecao is read inclusively from
        /// Canal1, so both must be valid indices into it. A start after the end gives an empty
        /// segment. The rest of the method matches the single-routine overload.
        /// </summary>
        public override void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoesCalculos, string instrucao, int idInicioSelecao, int idFimSelecao)
        {
            ConfiguracoesAldara configuracoesAldara = new ConfiguracoesAldara();
            ProvaAlterada = false;
            Resultados = "";

            for (int i = 0; i < rotinas.Count; i++)
            {
                if (instrucao == rotinas[i].Text && rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    rotinas[i].ClearPontos();
                    rotinas[i].ClearValores();

                    List<double> listOrdenacao = new List<double>();
                    int uniaoIndex = Canal1.Count - 1;
                    if (i + 1 < rotinas.Count)
                    {
                        if (i == 0 || i == 3 || i == 6 || i == 9)
                        {
                            if (i + 2 < rotinas.Count)
                                uniaoIndex = rotinas[i + 2].indexInit;
                        }
                        else
                        {
                            uniaoIndex = rotinas[i + 1].indexInit;
                        }
                    }

                    // Only the selected samples are copied, wherever the routine's stored
                    // boundaries lie.
                    for (int j = idInicioSelecao; j <= idFimSelecao; j++)
                    {
                        listOrdenacao.Add(Canal1[j]);
                    }

                    double parametroVariacao = 0.99;

                    // idInicioSelecao is passed as the offset, so the peak positions refer to
                    // Canal1, as the window code below expects.
                    Calculos.FindPeaksAndValleys(listOrdenacao, idInicioSelecao, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, parametroVariacao, configuracoesCalculos.IntervaloDiscreto);

                    int index = 0;
                    string direcao = "";
                    double FiltroFrequencia = 2.5; // Velocidade mínima de frequencia para exibir resultado. Colocar 0 para exibir qualquer frequencia.
                    double maiorVelocidade = 0;
                    double mediaVelocidade = 0;
                    // The beat search runs on the full Canal1 but with peak lists taken from the
                    // selection, so only extremes found in the selected range take part.
                    if (Calculos.FindNistagmusOnPeaksAndValleys(Canal1, Times, ref rotinas[i].minListCanal1, ref rotinas[i].maxListCanal1, ref direcao, ref index, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].frequencia, configuracoesCalculos.FiltroDesvio, FiltroFrequencia))
                    {
                        maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref mediaVelocidade, index, rotinas[i].contadorMelhorBatimento, true);
                    }

                    if (String.Equals(direcao, "Esquerda"))
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].minListCanal1[index] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].maxListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    else if (String.Equals(direcao, "Direita"))
                    {
                        rotinas[i].posicaoInicioMelhorBatimento = rotinas[i].maxListCanal1[index] - 20;
                        if (rotinas[i].posicaoInicioMelhorBatimento < 0)
                            rotinas[i].posicaoInicioMelhorBatimento = 0;
                        rotinas[i].posicaoFimMelhorBatimento = rotinas[i].minListCanal1[(index) + rotinas[i].contadorMelhorBatimento - 1] + 20;
                        if (rotinas[i].posicaoFimMelhorBatimento >= Canal1.Count)
                            rotinas[i].posicaoFimMelhorBatimento = Canal1.Count - 1;
                    }
                    rotinas[i].direcao = direcao;

                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        // For a selection, the window can reach up to 20 samples past either end
                        // of the selected range, clamped to Canal1.
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                    }
                }
            }

            if (string.Equals(configuracoesAldara.PrimeiraCalorica, "Quente"))
            {
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[2].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0) || rotinas[11].mediaVelocidade != 0)
                {
                    if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade < 5)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade > 62)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    // Example with one silent side: vacs 0 and 30 with vacs2 25 and 0 give larger
                    // means 30 and 25, both 'orelha_esquerda'. (55 - 0) * 100 / 55 = 100, written
                    // as PL = 100 %. The absolute step above gives 'Hiporreflexia Unilateral -
                    // Orelha Direita' for the same means.
                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }
            else   // Frio como Primeiro estimulo
            {
                // Same cold-first mapping as in Calculo: rotinas[8] and [9] feed OEQ, and
                // rotinas[11] and [12] feed ODQ.
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[11].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0) || rotinas[2].mediaVelocidade != 0)
                {
                    if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade < 5)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade > 62)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }

            if (porcentagemFixacaoODQ < 0)
                porcentagemFixacaoODQ = 0;
            if (porcentagemFixacaoOEQ < 0)
                porcentagemFixacaoOEQ = 0;
            if (porcentagemFixacaoOEF < 0)
                porcentagemFixacaoOEF = 0;
            if (porcentagemFixacaoODF < 0)
                porcentagemFixacaoODF = 0;

            Resultados = resultadoGeral + "\r\n\r\n";

            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
            Resultados += "Fixações: " + "\r\n\r\n";
            Resultados += "ODQ = " + Math.Round(porcentagemFixacaoODQ, 0) + "%" + "\r\n";
            Resultados += "OEQ = " + Math.Round(porcentagemFixacaoOEQ, 0) + "%" + "\r\n";
            Resultados += "OEF = " + Math.Round(porcentagemFixacaoOEF, 0) + "%" + "\r\n";
            Resultados += "ODF = " + Math.Round(porcentagemFixacaoODF, 0) + "%" + "\r\n\r\n";
            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";

            // As in the other overloads, the report recomputes and lists every routine from its
            // stored window.
            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                        Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz" + "  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                        Resultados += "Direção: " + rotinas[i].direcao + "\r\n\r\n";
                        Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s" + "  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s" + "\r\n\r\n";
                        Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                    else
                    {
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados." + "\r\n\r\n" + "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                }
            }

            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Recomputes results from the peak lists already held by each routine instead of searching
        /// for peaks. ClearPontos is not called, so minListCanal1 and maxListCanal1 keep whatever
        /// was placed in them before this call. Everything from the fixation percentages onwards
        /// matches Calculo.
        /// </summary>
        public override void CalculoManual()
        {
            ConfiguracoesAldara configuracoesAldara = new ConfiguracoesAldara();
            ProvaAlterada = false;
            Resultados = "";

            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    // Only the values are cleared; clearing the points here would empty the peak
                    // lists that CalculaVACLManual reads.
                    rotinas[i].ClearValores();

                    // Unlike the automatic path, both channel values and their times are copied,
                    // using the same segment boundaries as Calculo.
                    List<double> listCanal1 = new List<double>();
                    List<double> listTimes = new List<double>();
                    int uniaoIndex = Canal1.Count - 1;
                    if (i + 1 < rotinas.Count)
                    {
                        if (i == 0 || i == 3 || i == 6 || i == 9)
                        {
                            if (i + 2 < rotinas.Count)
                                uniaoIndex = rotinas[i + 2].indexInit;
                        }
                        else
                        {
                            uniaoIndex = rotinas[i + 1].indexInit;
                        }
                    }

                    // Same inclusive bounds as Calculo. Times is read at each j too, so it must
                    // reach at least to uniaoIndex.
                    for (int j = rotinas[i].indexInit; j <= uniaoIndex; j++)
                    {
                        listCanal1.Add(Canal1[j]);
                        listTimes.Add(Times[j]);
                    }

                    string direcao = "";

                    // Returns the maximum velocity and writes the mean, direction, frequency, beat
                    // count and window bounds through ref. The copied segment and indexInit are
                    // passed together, and the window bounds written here are later used as Canal1
                    // positions by the report loop.
                    rotinas[i].maiorVelocidade = Calculos.CalculaVACLManual(listCanal1, listTimes, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, ref direcao, rotinas[i].indexInit, ref rotinas[i].frequencia, ref rotinas[i].contadorMelhorBatimento, ref rotinas[i].posicaoInicioMelhorBatimento, ref rotinas[i].posicaoFimMelhorBatimento);

                    rotinas[i].direcao = direcao;
                }
            }

            if (string.Equals(configuracoesAldara.PrimeiraCalorica, "Quente"))
            {
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[2].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0) || rotinas[11].mediaVelocidade != 0)
                {
                    if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade < 5)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[5].mediaVelocidade + rotinas[8].mediaVelocidade > 62)
                    {
                        if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[2].mediaVelocidade + rotinas[11].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    // Computed from the manual means, before the report pass replaces them.
                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }
            else   // Frio como Primeiro estimulo
            {
                // The manual means feed the same cold-first mapping; a routine whose manual call
                // leaves the mean at 0 skips its assignment.
                if (rotinas[2].mediaVelocidade != 0)
                    porcentagemFixacaoODF = 100 - (rotinas[3].mediaVelocidade / rotinas[2].mediaVelocidade) * 100;
                if (rotinas[5].mediaVelocidade != 0)
                    porcentagemFixacaoOEF = 100 - (rotinas[6].mediaVelocidade / rotinas[5].mediaVelocidade) * 100;
                if (rotinas[8].mediaVelocidade != 0)
                    porcentagemFixacaoOEQ = 100 - (rotinas[9].mediaVelocidade / rotinas[8].mediaVelocidade) * 100;
                if (rotinas[11].mediaVelocidade != 0)
                    porcentagemFixacaoODQ = 100 - (rotinas[12].mediaVelocidade / rotinas[11].mediaVelocidade) * 100;

                resultadoGeral = "";
                if ((rotinas[11].mediaVelocidade != 0 || rotinas[8].mediaVelocidade != 0 || rotinas[5].mediaVelocidade != 0) || rotinas[2].mediaVelocidade != 0)
                {
                    if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade < 5)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                            sugestao = "Hiporreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiporreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade < 5)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiporreflexia Unilateral - Orelha Direita";
                    }
                    else if (rotinas[8].mediaVelocidade + rotinas[5].mediaVelocidade > 62)
                    {
                        if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Bilateral";
                            sugestao = "Hiperreflexia Bilateral";
                        }
                        else
                        {
                            resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Esquerda";
                            sugestao = "Hiperreflexia Unilateral - Orelha Esquerda";
                        }
                    }
                    else if (rotinas[11].mediaVelocidade + rotinas[2].mediaVelocidade > 62)
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiperreflexia Unilateral - Orelha Direita";
                        sugestao = "Hiperreflexia Unilateral - Orelha Direita";
                    }
                    else
                    {
                        resultadoGeral = "Valores Absolutos:" + "\r\n" + "Resultados Normais";
                        sugestao = "Resultados Normais";
                    }

                    List<double> vacs = new List<double>();
                    List<string> posicoes = new List<string>();
                    List<double> vacs2 = new List<double>();
                    List<string> posicoes2 = new List<string>();
                    vacs.Add(rotinas[2].mediaVelocidade);
                    posicoes.Add("orelha_direita");
                    vacs.Add(rotinas[5].mediaVelocidade);
                    posicoes.Add("orelha_esquerda");
                    vacs2.Add(rotinas[8].mediaVelocidade);
                    posicoes2.Add("orelha_esquerda");
                    vacs2.Add(rotinas[11].mediaVelocidade);
                    posicoes2.Add("orelha_direita");

                    int maiorValorIndex = 0;
                    double maiorValor = 0;
                    int maiorValorIndex2 = 0;
                    double maiorValor2 = 0;
                    int outroValor = 0;
                    int outroValor2 = 0;

                    maiorValor = vacs.Max();
                    maiorValorIndex = vacs.IndexOf(vacs.Max());
                    maiorValor2 = vacs2.Max();
                    maiorValorIndex2 = vacs2.IndexOf(vacs2.Max());
                    if (maiorValorIndex == 0)
                        outroValor = 1;
                    else
                        outroValor = 0;
                    if (maiorValorIndex2 == 0)
                        outroValor2 = 1;
                    else
                        outroValor2 = 0;

                    float relativos = (float)Math.Round((((maiorValor + maiorValor2) - (vacs[outroValor] + vacs2[outroValor2])) * 100) / (maiorValor + maiorValor2 + vacs[outroValor] + vacs2[outroValor2]), 1);

                    if ((string.Equals(posicoes[maiorValorIndex], "orelha_esquerda") && string.Equals(posicoes2[maiorValorIndex2], "orelha_esquerda")) ||
                        (string.Equals(posicoes[maiorValorIndex], "orelha_direita") && string.Equals(posicoes2[maiorValorIndex2], "orelha_direita")))
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PL = " + relativos.ToString() + " %";
                        assimetria = "PL= " + relativos.ToString() + " %";
                    }
                    else
                    {
                        resultadoGeral += "\r\n\r\n" + "Valores Relativos: PDN = " + relativos.ToString() + " %";
                        assimetria = "PDN= " + relativos.ToString() + " %";
                    }
                }
                else
                {
                    resultadoGeral = "Valores Absolutos:" + "\r\n" + "Hiporreflexia Bilateral";
                    sugestao = "Hiporreflexia Bilateral";
                }
            }

            if (porcentagemFixacaoODQ < 0)
                porcentagemFixacaoODQ = 0;
            if (porcentagemFixacaoOEQ < 0)
                porcentagemFixacaoOEQ = 0;
            if (porcentagemFixacaoOEF < 0)
                porcentagemFixacaoOEF = 0;
            if (porcentagemFixacaoODF < 0)
                porcentagemFixacaoODF = 0;

            Resultados = resultadoGeral + "\r\n\r\n";

            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
            Resultados += "Fixações: " + "\r\n\r\n";
            Resultados += "ODQ = " + Math.Round(porcentagemFixacaoODQ, 0) + "%" + "\r\n";
            Resultados += "OEQ = " + Math.Round(porcentagemFixacaoOEQ, 0) + "%" + "\r\n";
            Resultados += "OEF = " + Math.Round(porcentagemFixacaoOEF, 0) + "%" + "\r\n";
            Resultados += "ODF = " + Math.Round(porcentagemFixacaoODF, 0) + "%" + "\r\n\r\n";
            Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";

            for (int i = 0; i < rotinas.Count; i++)
            {
                if (rotinas[i].Text != "Estimulação Orelha Direita Quente" &&
                     rotinas[i].Text != "Estimulação Orelha Esquerda Quente" &&
                      rotinas[i].Text != "Estimulação Orelha Direita Fria" &&
                       rotinas[i].Text != "Estimulação Orelha Esquerda Fria")
                {
                    if (rotinas[i].contadorMelhorBatimento > 0)
                    {
                        // For routines with a positive beat count, this overwrites the manually
                        // derived maximum and mean with CalculaVACLNistagmus over the stored
                        // window. The printed velocities and the values left on the routine come
                        // from that function, while the fixation and classification above used the
                        // manual ones.
                        rotinas[i].maiorVelocidade = Calculos.CalculaVACLNistagmus(Canal1, Times, rotinas[i].minListCanal1, rotinas[i].maxListCanal1, ref rotinas[i].mediaVelocidade, rotinas[i].posicaoInicioMelhorBatimento, rotinas[i].posicaoFimMelhorBatimento);
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n";
                        Resultados += "Frequência = " + Math.Round(rotinas[i].frequencia, 1) + "Hz" + "  |  n = " + rotinas[i].contadorMelhorBatimento + "\r\n";
                        Resultados += "Direção: " + rotinas[i].direcao + "\r\n\r\n";
                        Resultados += "C1 -> Vacl Max = " + Math.Round(rotinas[i].maiorVelocidade, 0) + "°/s" + "  |  Media = " + Math.Round(rotinas[i].mediaVelocidade, 0) + "°/s" + "\r\n\r\n";
                        Resultados += "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                    else
                    {
                        Resultados += "Rotina: " + rotinas[i].Text + "\r\n\r\n" + "Valores não encontrados." + "\r\n\r\n" + "--------------------------------------------------------------------------" + "\r\n\r\n";
                    }
                }
            }

            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// One step of the exam: its label, where its samples start in Canal1, the peak lists found
        /// in its segment and the best-run results derived from them. Nested in Calorica, it
        /// reaches Calorica's static fields directly, which is how ClearValores also clears
        /// exam-wide values.
        /// </summary>
        public class Rotina
        {
            /// <summary>
            /// Zeroes this routine's results. Because the shared result fields are static on
            /// Calorica, each routine's ClearValores call also wipes the exam-wide classification,
            /// asymmetry and fixation percentages. indexInit, completa and the peak lists are left
            /// untouched.
            /// </summary>
            public void ClearValores()
            {
                //Reset each routine variables
                maiorVelocidade = 0;
                mediaVelocidade = 0;
                posicaoInicioMelhorBatimento = 0;
                posicaoFimMelhorBatimento = 0;
                contadorMelhorBatimento = 0;
                frequencia = 0;
                direcao = string.Empty;

                //Reset general variables
                resultadoGeral = "";
                assimetria = "";
                sugestao = "";
                porcentagemFixacaoODQ = 0;
                porcentagemFixacaoOEQ = 0;
                porcentagemFixacaoOEF = 0;
                porcentagemFixacaoODF = 0;

            }

            /// <summary>
            /// Replaces both peak lists with new empty lists rather than clearing them in place. A
            /// list taken from the routine earlier keeps its old contents and is no longer the one
            /// the routine holds.
            /// </summary>
            public void ClearPontos()
            {
                //Reset each routine variables
                //Reafirmamos as variaveis para evitar erros
                minListCanal1 = new List<int>();
                maxListCanal1 = new List<int>();
            }

            /// <summary>
            /// Clears the peak lists of every routine in rotinas; values and boundaries are left as
            /// they are.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    //Reset each routine variables
                    //Reafirmamos as variaveis para evitar erros
                    rotinas[i].ClearPontos();
                }
            }

            /// <summary>
            /// Clears the values of every routine. The resets after the loop repeat what each
            /// ClearValores call already does, and they are the only reset of the shared fields
            /// when rotinas is empty.
            /// </summary>
            public static void ClearValoresStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    //Reset each routine variables
                    rotinas[i].ClearValores();
                }
                //Reset general variables
                resultadoGeral = "";
                assimetria = "";
                sugestao = "";
                porcentagemFixacaoODQ = 0;
                porcentagemFixacaoOEQ = 0;
                porcentagemFixacaoOEF = 0;
                porcentagemFixacaoODF = 0;

            }

            /// <summary>
            /// Printed in the report, and also the exact key that excludes the four stimulation
            /// steps and selects the routine in CalculoSomenteUmaInstrucao.
            /// </summary>
            public string Text { get; set; } = string.Empty;
            public float Duracao { get; set; } = (float)0;
            /// <summary>
            /// Index in Canal1 where this routine's samples start. It is the start of its own
            /// segment and the inclusive end of an earlier routine's segment; ClearGeral resets it
            /// to 0.
            /// </summary>
            public int indexInit = 0;
            public bool completa = false;
            /// <summary>
            /// Positions of extremes in Canal1. FindPeaksAndValleys fills them in the automatic
            /// methods, and CalculaVACLManual reads them unchanged. The best run's index addresses
            /// these lists, and the window is cut from their entries, so their values serve as
            /// Canal1 positions.
            /// </summary>
            public List<int> minListCanal1 = new List<int>();
            public List<int> maxListCanal1 = new List<int>();
            /// <summary>
            /// Best-run maximum and mean velocity. The means of routines 2, 3, 5, 6, 8, 9, 11 and
            /// 12 drive the fixation percentages and classification. The report prints both values
            /// rounded to whole °/s.
            /// </summary>
            public double maiorVelocidade = 0;
            public double mediaVelocidade = 0;
            /// <summary>
            /// Padded window around the best run. In the automatic methods it is clamped to Canal1,
            /// and it stays at 0 when no direction was set.
            /// </summary>
            public int posicaoInicioMelhorBatimento = 0;
            public int posicaoFimMelhorBatimento = 0;
            /// <summary>
            /// Beat count of the best run. A value above 0 makes the report recompute and print
            /// this routine; 0 prints the not-found block.
            /// </summary>
            public int contadorMelhorBatimento = 0;
            /// <summary>
            /// Frequency of the best run, printed with one decimal and 'Hz'.
            /// </summary>
            public double frequencia = 0;
            /// <summary>
            /// In the automatic methods, 'Esquerda' or 'Direita' selects which peak list opens the
            /// window and which closes it. Any other value leaves the window at 0 to 0.
            /// </summary>
            public string direcao = string.Empty;

        }

    }
}
