/*
 * Runs a test split into routines, each a stretch of Canal1 starting at its indexInit. The routine
 * list and the asymmetry results are static, so every Prpd instance shares them. CalculoManual
 * sorts each routine's marked min/max pairs into left and right beats. It computes velocities
 * through Calculos.CalculaVACLManual, marks the test altered on out-of-range values and writes the
 * report. It then derives three asymmetries from routines 1, 3 and 5 and passes the result to
 * ExamesDAO. ClearGeral resets all of this shared state.
 */
using TelreVex.Controller;
using TelreVex.DAO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreVex.Model
{
    public class Prpd : Prova
    {
        /// <summary>
        /// Both ids are kept only to be passed along when CalculoManual saves its result.
        /// </summary>
        private int idExame, idPaciente;
        private ExamesDAO examesDAO = new ExamesDAO();

        /// <summary>
        /// One routine's marks and results. It ends where the next routine's indexInit begins, or
        /// at the last sample for the final routine.
        /// </summary>
        public class Rotina
        {
            public string Text { get; set; } = string.Empty;
            public float Duracao { get; set; } = 0;
            public int indexInit = 0;
            public bool completa = false;

            public List<int> minListEsq = new List<int>();
            public List<int> maxListEsq = new List<int>();
            public List<int> minListDir = new List<int>();
            public List<int> maxListDir = new List<int>();

            /// <summary>
            /// Hand-marked min and max sample indices, paired by position. CalculoManual splits
            /// each pair into the Esq or Dir lists.
            /// </summary>
            public List<int> minList = new List<int>();
            public List<int> maxList = new List<int>();

            public double maiorVelocidadeEsq = 0;
            public double mediaVelocidadeEsq = 0;
            public double maiorVelocidadeDir = 0;
            public double mediaVelocidadeDir = 0;
            public double frequenciaEsq = 0;
            public double frequenciaDir = 0;

            public int posicaoInicioMelhorBatimentoEsq = 0;
            public int posicaoFimMelhorBatimentoEsq = 0;
            public int posicaoInicioMelhorBatimentoDir = 0;
            public int posicaoFimMelhorBatimentoDir = 0;
            public int contadorMelhorBatimentoEsq = 0;
            public int contadorMelhorBatimentoDir = 0;

            /// <summary>
            /// Assigning the asymmetry fields here reaches the outer class's static fields.
            /// Clearing any single routine therefore also wipes the shared asymmetry results.
            /// </summary>
            public void ClearValores()
            {
                maiorVelocidadeEsq = 0;
                mediaVelocidadeEsq = 0;
                maiorVelocidadeDir = 0;
                mediaVelocidadeDir = 0;
                frequenciaEsq = 0;
                frequenciaDir = 0;
                posicaoInicioMelhorBatimentoEsq = 0;
                posicaoFimMelhorBatimentoEsq = 0;
                posicaoInicioMelhorBatimentoDir = 0;
                posicaoFimMelhorBatimentoDir = 0;
                contadorMelhorBatimentoEsq = 0;
                contadorMelhorBatimentoDir = 0;

                assimetriaCL = 0;
                assimetriaCEEsqCDDir = 0;
                assimetriaCEDirCDEsq = 0;
                direcaoAssimetriaCL = string.Empty;
                direcaoAssimetriaCEEsqCDDir = string.Empty;
                direcaoAssimetriaCEDirCDEsq = string.Empty;
            }
            /// <summary>
            /// New list instances replace the old ones, so any reference to the previous lists
            /// keeps its old contents.
            /// </summary>
            public void ClearPontos()
            {
                minListEsq = new List<int>();
                maxListEsq = new List<int>();
                minListDir = new List<int>();
                maxListDir = new List<int>();
                minList = new List<int>();
                maxList = new List<int>();
            }

            /// <summary>
            /// Works on the static shared routine list, not on one instance.
            /// </summary>
            public static void ClearPontosStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearPontos();
                }
            }

            public static void ClearValoresStatic()
            {
                for (int i = 0; i < rotinas.Count; i++)
                {
                    rotinas[i].ClearValores();
                }
                assimetriaCL = 0;
                assimetriaCEEsqCDDir = 0;
                assimetriaCEDirCDEsq = 0;
                direcaoAssimetriaCL = string.Empty;
                direcaoAssimetriaCEEsqCDDir = string.Empty;
                direcaoAssimetriaCEDirCDEsq = string.Empty;
            }
        }
        /// <summary>
        /// Shared by all Prpd instances. CalculoManual reads entries 1, 3 and 5, so it needs at
        /// least six routines.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// -1 means no routine is selected, and ClearGeral restores that value.
        /// </summary>
        public static int rotinaAtual = -1;

        /// <summary>
        /// Results of the last CalculoManual run. The direction strings are filled by
        /// CalculaAssimetria through ref and set to "NA" below 1%.
        /// </summary>
        public static double assimetriaCL = 0;
        public static double assimetriaCEEsqCDDir = 0;
        public static double assimetriaCEDirCDEsq = 0;
        public static string direcaoAssimetriaCL = string.Empty;
        public static string direcaoAssimetriaCEEsqCDDir = string.Empty;
        public static string direcaoAssimetriaCEDirCDEsq = string.Empty;

        public Prpd(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// Keeps each routine's Text, Duracao and list entry, and resets its values, marks,
        /// completion flag and start index.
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
            assimetriaCL = 0;
            assimetriaCEEsqCDDir = 0;
            assimetriaCEDirCDEsq = 0;
            direcaoAssimetriaCL = string.Empty;
            direcaoAssimetriaCEEsqCDDir = string.Empty;
            direcaoAssimetriaCEDirCDEsq = string.Empty;
        }

        public override void CalculoManual()
        {
            // Reset before the loop, so the flag and the report reflect only this run.
            ProvaAlterada = false;
            Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                rotinas[i].ClearValores();
                List<double> Canal1Aux = new List<double>();
                List<double> TimesAux = new List<double>();
                // The end index is inclusive, so a boundary sample belongs to both neighbouring
                // routines. With starts at 0 and 500, routine 0 copies samples 0 to 500, which is
                // 501 values.
                int rotinaFim = Canal1.Count - 1;
                if (i + 1 < rotinas.Count)
                    rotinaFim = rotinas[i + 1].indexInit;
                // Canal1Aux and TimesAux are zero-based from indexInit, while the min/max marks
                // stay absolute. indexInit is passed to the velocity calculation alongside them.
                for (int j = rotinas[i].indexInit; j <= rotinaFim; j++)
                {
                    Canal1Aux.Add(Canal1[j]);
                    TimesAux.Add(Times[j]);
                }
                // The side lists are rebuilt from minList and maxList on every run, so edits to
                // them between runs are discarded.
                rotinas[i].minListEsq = new List<int>();
                rotinas[i].minListDir = new List<int>();
                rotinas[i].maxListEsq = new List<int>();
                rotinas[i].maxListDir = new List<int>();
                // Pairs are matched by position. Extra mins without a max are skipped by the check
                // below, and extra maxes are never reached.
                for (int j = 0; j < rotinas[i].minList.Count; j++)
                {
                    if (j < rotinas[i].maxList.Count)
                    {
                        // Both marks must lie strictly inside the routine. A mark on indexInit or
                        // on rotinaFim drops the whole pair.
                        if (rotinas[i].minList[j] > rotinas[i].indexInit && rotinas[i].minList[j] < rotinaFim
                            && rotinas[i].maxList[j] > rotinas[i].indexInit && rotinas[i].maxList[j] < rotinaFim)
                        {
                            // Order picks the side. A min before its max (for example 120 then
                            // 140) goes to Esq, and everything else, including equal indices, goes
                            // to Dir.
                            if (rotinas[i].minList[j] < rotinas[i].maxList[j])
                            {
                                rotinas[i].minListEsq.Add(rotinas[i].minList[j]);
                                rotinas[i].maxListEsq.Add(rotinas[i].maxList[j]);
                            }
                            else
                            {
                                rotinas[i].minListDir.Add(rotinas[i].minList[j]);
                                rotinas[i].maxListDir.Add(rotinas[i].maxList[j]);
                            }
                        }
                    }
                }

                // The text these two calls return through ref is not used afterwards.
                string textoCamposAuxEsq = "";
                string textoCamposAuxDir = "";
                // Returns the highest velocity for the side and fills its mean, frequency, beat
                // count and best-beat start and end positions through ref.
                rotinas[i].maiorVelocidadeEsq = Controller.Calculos.CalculaVACLManual(Canal1Aux, TimesAux, rotinas[i].minListEsq, rotinas[i].maxListEsq, ref rotinas[i].mediaVelocidadeEsq, ref textoCamposAuxEsq, rotinas[i].indexInit, ref rotinas[i].frequenciaEsq, ref rotinas[i].contadorMelhorBatimentoEsq, ref rotinas[i].posicaoInicioMelhorBatimentoEsq, ref rotinas[i].posicaoFimMelhorBatimentoEsq);
                rotinas[i].maiorVelocidadeDir = Controller.Calculos.CalculaVACLManual(Canal1Aux, TimesAux, rotinas[i].minListDir, rotinas[i].maxListDir, ref rotinas[i].mediaVelocidadeDir, ref textoCamposAuxDir, rotinas[i].indexInit, ref rotinas[i].frequenciaDir, ref rotinas[i].contadorMelhorBatimentoDir, ref rotinas[i].posicaoInicioMelhorBatimentoDir, ref rotinas[i].posicaoFimMelhorBatimentoDir);

                // Either side's mean below 7 or above 30 marks the test altered. The bounds are
                // strict, so exactly 7 or 30 passes.
                if (rotinas[i].mediaVelocidadeEsq < 7 || rotinas[i].mediaVelocidadeDir < 7
                    || rotinas[i].mediaVelocidadeEsq > 30 || rotinas[i].mediaVelocidadeDir > 30)
                    ProvaAlterada = true;

                // A routine gets values in the report when at least one side counted a beat.
                if (rotinas[i].contadorMelhorBatimentoEsq > 0 || rotinas[i].contadorMelhorBatimentoDir > 0)
                {
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\n";

                    // Odd-indexed routines (1, 3, 5…) report both sides. Even-indexed ones report
                    // only the side with the higher mean, and Dir when the means tie.
                    if (i % 2 == 1)
                    {
                        Resultados += "Esquerda: \r\n";
                        Resultados = Resultados + "Frequência = " + Math.Round(rotinas[i].frequenciaEsq, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimentoEsq + "\r\n";
                        Resultados = Resultados + "Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeEsq, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeEsq, 0) + "°/s\r\n\r\n";
                        Resultados += "Direita: \r\n";
                        Resultados = Resultados + "Frequência = " + Math.Round(rotinas[i].frequenciaDir, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimentoDir + "\r\n";
                        Resultados = Resultados + "Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeDir, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeDir, 0) + "°/s\r\n\r\n";
                    }
                    else
                    {
                        if (rotinas[i].mediaVelocidadeEsq > rotinas[i].mediaVelocidadeDir)
                        {
                            Resultados = Resultados + "Frequência = " + Math.Round(rotinas[i].frequenciaEsq, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimentoEsq + "\r\n";
                            Resultados = Resultados + "Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeEsq, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeEsq, 0) + "°/s\r\n\r\n";
                        }
                        else
                        {
                            Resultados = Resultados + "Frequência = " + Math.Round(rotinas[i].frequenciaDir, 1) + "Hz  |  n = " + rotinas[i].contadorMelhorBatimentoDir + "\r\n";
                            Resultados = Resultados + "Vacl Max = " + Math.Round(rotinas[i].maiorVelocidadeDir, 0) + "°/s  |  Media = " + Math.Round(rotinas[i].mediaVelocidadeDir, 0) + "°/s\r\n\r\n";
                        }
                    }
                    Resultados += "--------------------------------------------------------------------------\r\n\r\n";
                }
                else
                {
                    // Neither side counted a beat, so only a "not found" note is written.
                    Resultados = Resultados + "Rotina: " + rotinas[i].Text + "\r\n\r\nValores não encontrados.\r\n\r\n--------------------------------------------------------------------------\r\n\r\n";
                }
            }
            //Assimetria CL
            Resultados = Resultados + rotinas[1].Text + " (Esq) - " + rotinas[1].Text + " (Dir)\r\n";
            // CL asymmetry compares the left and right means of routine 1 and is computed only
            // when both are above zero.
            if (rotinas[1].mediaVelocidadeEsq > 0 && rotinas[1].mediaVelocidadeDir > 0)
            {
                assimetriaCL = Controller.Calculos.CalculaAssimetria(rotinas[1].mediaVelocidadeEsq, rotinas[1].mediaVelocidadeDir, ref direcaoAssimetriaCL);
                // Under 1% the direction becomes "NA", and over 25% marks the test altered. The
                // report shows the value rounded to a whole percent.
                if (assimetriaCL < 1)
                    direcaoAssimetriaCL = "NA";
                if (assimetriaCL > 25)
                    ProvaAlterada = true;
                Resultados = Resultados + "Assimetria = " + Math.Round(assimetriaCL, 0) + "%  |  Direção: " + direcaoAssimetriaCL + "\r\n\r\n";
            }
            else
                Resultados += "Assimetria não aplicável. \r\n\r\n";
            Resultados += "--------------------------------------------------------------------------\r\n\r\n";
            //Assimetria CE Esq - CD Dir
            Resultados = Resultados + rotinas[3].Text + " (Esq) - " + rotinas[5].Text + " (Dir)\r\n";
            // Compares routine 3's left mean against routine 5's right mean, under the same
            // positive-value condition.
            if (rotinas[3].mediaVelocidadeEsq > 0 && rotinas[5].mediaVelocidadeDir > 0)
            {
                assimetriaCEEsqCDDir = Controller.Calculos.CalculaAssimetria(rotinas[3].mediaVelocidadeEsq, rotinas[5].mediaVelocidadeDir, ref direcaoAssimetriaCEEsqCDDir);
                if (assimetriaCEEsqCDDir < 1)
                    direcaoAssimetriaCEEsqCDDir = "NA";
                if (assimetriaCEEsqCDDir > 25)
                    ProvaAlterada = true;
                Resultados = Resultados + "Assimetria = " + Math.Round(assimetriaCEEsqCDDir, 0) + "%  |  Direção: " + direcaoAssimetriaCEEsqCDDir + "\r\n\r\n";
            }
            else
                Resultados += "Assimetria não aplicável. \r\n\r\n";

            Resultados += "--------------------------------------------------------------------------\r\n\r\n";
            //Assimetria CE Dir - CD Esq
            Resultados = Resultados + rotinas[3].Text + " (Dir) - " + rotinas[5].Text + " (Esq)\r\n";
            if (rotinas[3].mediaVelocidadeDir > 0 && rotinas[5].mediaVelocidadeEsq > 0)
            {
                // Passes routine 5's left mean as the first argument and routine 3's right mean as
                // the second.
                assimetriaCEDirCDEsq = Controller.Calculos.CalculaAssimetria(rotinas[5].mediaVelocidadeEsq, rotinas[3].mediaVelocidadeDir, ref direcaoAssimetriaCEDirCDEsq);
                if (assimetriaCEDirCDEsq < 1)
                    direcaoAssimetriaCEDirCDEsq = "NA";
                if (assimetriaCEDirCDEsq > 25)
                    ProvaAlterada = true;
                Resultados = Resultados + "Assimetria = " + Math.Round(assimetriaCEDirCDEsq, 0) + "%  |  Direção: " + direcaoAssimetriaCEDirCDEsq + "\r\n\r\n";
            }
            else
                Resultados += "Assimetria não aplicável. \r\n\r\n";
            Resultados += "--------------------------------------------------------------------------\r\n\r\n";

            // The final step, after Resultados and ProvaAlterada are settled: this test and both
            // ids are handed to ExamesDAO.EditarResultadoProva.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

    }
}
