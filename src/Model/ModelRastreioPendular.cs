/*
 * Evaluates a pendular tracking test. The recording is split into routines, and for each routine
 * the patient channel (Canal1) is compared with CanalReferencia to get left and right amplitudes
 * and gains. These go into a text report that is then persisted through examesDAO. The routines
 * live in a static list shared by every instance, so setup, Calculo, CalculoManual and ClearGeral
 * all act on the same data. Calculo detects peaks on both channels; CalculoManual keeps the
 * patient peaks already stored on each routine and re-detects only the reference ones.
 */
namespace TelreVex.Model
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RastreioPendular : Prova
    {
        /// <summary>
        /// Static, so every RastreioPendular instance and the Rotina static helpers see one list.
        /// Each routine's indexInit marks where its segment of the channels starts.
        /// </summary>
        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// -1 means no routine is current; ClearGeral restores this value.
        /// </summary>
        public static int rotinaAtual = -1;
        TelreVex.DAO.ExamesDAO examesDAO = new DAO.ExamesDAO();
        private int idExame;
        private int idPaciente;

        /// <summary>
        /// The exam and patient ids are used only to save results at the end of Calculo and
        /// CalculoManual.
        /// </summary>
        public RastreioPendular(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
        }

        /// <summary>
        /// Returns every routine to an uncomputed state: results, peak lists, the completa flag and
        /// the start index all go back to their defaults.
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
        /// Automatic evaluation. ProvaAlterada and Resultados are reset first and then built up
        /// across all routines of this run.
        /// </summary>
        public override void Calculo()
        {
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                rotinas[i].ClearPontos();
				rotinas[i].ClearValores();
                List<double> curva1 = new List<double>();
                List<double> curva2 = new List<double>();

                // The segment runs from this routine's indexInit through the next routine's
                // indexInit inclusive, so the boundary sample belongs to both; the last routine
                // runs to the end of Canal1. For example, starts 0 and 300 with 600 samples give
                // segments 0..300 and 300..599. CanalReferencia must hold every index read here.
                int last = Canal1.Count - 1;
                if ((i + 1) < rotinas.Count) last = rotinas[i + 1].indexInit;

                for (int j = rotinas[i].indexInit ; j <= last; j++)
                {
                    curva1.Add(Canal1[j]);
                    curva2.Add(CanalReferencia[j]);
                }

                Controller.ConfiguracoesAldara configuracoesAldara = new TelreVex.Controller.ConfiguracoesAldara();
                // freq is the configured pendular frequency divided by 10. The period 1/freq,
                // combined with the segment's samples per second, gives distancia, a sixth of a
                // period in samples. For example, a setting of 5 gives 0.5 Hz and a 2 s period;
                // 601 samples over Duracao 20 truncate to fps 30; distancia = (int)(2 * 30 / 6) =
                // 10.
                double freq = configuracoesAldara.FrequenciaPendular/10d;
                var fps = (int)(curva2.Count / rotinas[i].Duracao);
                var samplingInterval = 1 / freq;
                var distancia = (int)(samplingInterval * fps / 6);

                // Both frequencies are set to the configured value rather than measured from the
                // signal, and the report prints this value.
                rotinas[i].frequenciaDominanteRef = freq;
                rotinas[i].frequenciaDominante = freq;

                AldaraClass.Picos max1 = new AldaraClass.Picos();
                AldaraClass.Picos max2 = new AldaraClass.Picos();

                max1 = Controller.Calculos.EncontraPicosSenoide(curva1, rotinas[i].indexInit, distancia);
                max2 = Controller.Calculos.EncontraPicosSenoide(curva2, rotinas[i].indexInit, distancia);

                // Receives the full channels rather than the segments, and fills the routine's
                // four amplitude fields through ref.
                Controller.Calculos.CalculoComparacaoSenoides(Canal1, ref max1, CanalReferencia, ref max2, ref rotinas[i].amplitudeEsq, ref rotinas[i].amplitudeDir, ref rotinas[i].amplitudeEsqRef, ref rotinas[i].amplitudeDirRef, distancia);

                rotinas[i].minList = max1.GetMin();
                rotinas[i].maxList = max1.GetMax();
                rotinas[i].minListRef = max2.GetMin();
                rotinas[i].maxListRef = max2.GetMax();

                // Gains are computed only when both patient amplitudes are positive. Otherwise the
                // routine reports that no values were found and the test is marked altered.
                if (rotinas[i].amplitudeEsq > 0 && rotinas[i].amplitudeDir > 0)
                {
                    rotinas[i].ganhoEsq = Controller.Calculos.CalculaGanho(rotinas[i].amplitudeEsq, rotinas[i].amplitudeEsqRef);
                    rotinas[i].ganhoDir = Controller.Calculos.CalculaGanho(rotinas[i].amplitudeDir, rotinas[i].amplitudeDirRef);

                    // Gains are rounded to one decimal before the check. So 0.76 counts as 0.8 and
                    // stays normal, while 0.74 becomes 0.7 and marks the test altered. The upper
                    // bound works the same way: 1.34 passes and 1.36 does not.
                    if(Math.Round(rotinas[i].ganhoEsq,1) < 0.8 || Math.Round(rotinas[i].ganhoEsq, 1) > 1.3) this.ProvaAlterada = true;
                    if (Math.Round(rotinas[i].ganhoDir, 1) < 0.8 || Math.Round(rotinas[i].ganhoDir, 1) > 1.3) this.ProvaAlterada = true;

                    this.Resultados += ("Rotina: " + rotinas[i].Text + "\r\n" +
                    "\r\n" +
                    "Frequência = " + Math.Round(rotinas[i].frequenciaDominante, 1) + " Hz\r\n" +
                    "\r\n" +
                    "Esquerda:\r\n" +
                    "Paciente -> Amplitude = " + Math.Round(rotinas[i].amplitudeEsq, 0) + "°\r\n" +
                    "Referência -> Amplitude = " + Math.Round(rotinas[i].amplitudeEsqRef, 0) + "°\r\n" +
                    "Ganho = " + Math.Round(rotinas[i].ganhoEsq, 1) + "\r\n\r\n" +
                    "Direita:\r\n" +
                    "Paciente -> Amplitude = " + Math.Round(rotinas[i].amplitudeDir, 0) + "°\r\n" +
                    "Referência -> Amplitude = " + Math.Round(rotinas[i].amplitudeDirRef, 0) + "°\r\n" +
                    "Ganho = " + Math.Round(rotinas[i].ganhoDir, 1) + "\r\n" +
                    "\r\n--------------------------------------------------------------------------\r\n\r\n");
                }
                else
                {
                    this.ProvaAlterada = true;
                    this.Resultados += ("Rotina: " + rotinas[i].Text + "\r\n" +
                    "\r\n" +
                    "Valores não encontrados.\r\n" +
                    "\r\n--------------------------------------------------------------------------\r\n\r\n");
                }
            }
            // Saves the whole object, including Resultados and ProvaAlterada, once all routines
            // are processed.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Re-evaluation using the stored patient peaks. Unlike Calculo, it does not clear the peak
        /// lists, so each routine's existing minList and maxList serve as the patient peaks.
        /// </summary>
        public override void CalculoManual()
        {
            this.ProvaAlterada = false;
            this.Resultados = "";
            for (int i = 0; i < rotinas.Count; i++)
            {
                rotinas[i].ClearValores();
                List<double> curva1 = new List<double>();
                List<double> curva2 = new List<double>();

                int last = Canal1.Count - 1;
                if ((i + 1) < rotinas.Count) last = rotinas[i + 1].indexInit;

                for (int j = rotinas[i].indexInit; j <= last; j++)
                {
                    curva1.Add(Canal1[j]);
                    curva2.Add(CanalReferencia[j]);
                }

                Controller.ConfiguracoesAldara configuracoesAldara = new TelreVex.Controller.ConfiguracoesAldara();
                double freq = configuracoesAldara.FrequenciaPendular / 10d;
                var fps = (int)(curva2.Count / rotinas[i].Duracao);
                var samplingInterval = 1 / freq;
                var distancia = (int)(samplingInterval * fps / 6);

                rotinas[i].frequenciaDominanteRef = freq;
                rotinas[i].frequenciaDominante = freq;

                AldaraClass.Picos max1 = new AldaraClass.Picos();
                AldaraClass.Picos max2 = new AldaraClass.Picos();

                // SetPicos keeps the routine's own list objects rather than copies.
                max1.SetPicos(rotinas[i].minList, rotinas[i].maxList);
                max2 = Controller.Calculos.EncontraPicosSenoide(curva2, rotinas[i].indexInit, distancia);

                Controller.Calculos.CalculoComparacaoSenoidesManual(Canal1, ref max1, CanalReferencia, ref max2, ref rotinas[i].amplitudeEsq, ref rotinas[i].amplitudeDir, ref rotinas[i].amplitudeEsqRef, ref rotinas[i].amplitudeDirRef, distancia);

                rotinas[i].minList = max1.GetMin();
                rotinas[i].maxList = max1.GetMax();
                rotinas[i].minListRef = max2.GetMin();
                rotinas[i].maxListRef = max2.GetMax();

                // Here a routine without positive amplitudes is reported as not found but does not
                // by itself mark the test altered, unlike in Calculo.
                if (rotinas[i].amplitudeEsq > 0 && rotinas[i].amplitudeDir > 0)
                {
                    rotinas[i].ganhoEsq = Controller.Calculos.CalculaGanho(rotinas[i].amplitudeEsq, rotinas[i].amplitudeEsqRef);
                    rotinas[i].ganhoDir = Controller.Calculos.CalculaGanho(rotinas[i].amplitudeDir, rotinas[i].amplitudeDirRef);

                    if (Math.Round(rotinas[i].ganhoEsq, 1) < 0.8 || Math.Round(rotinas[i].ganhoEsq, 1) > 1.3) this.ProvaAlterada = true;
                    if (Math.Round(rotinas[i].ganhoDir, 1) < 0.8 || Math.Round(rotinas[i].ganhoDir, 1) > 1.3) this.ProvaAlterada = true;

                    this.Resultados += ("Rotina: " + rotinas[i].Text + "\r\n" +
                    "\r\n" +
                    "Frequência = " + Math.Round(rotinas[i].frequenciaDominante, 1) + " Hz\r\n" +
                    "\r\n" +
                    "Esquerda:\r\n" +
                    "Paciente -> Amplitude = " + Math.Round(rotinas[i].amplitudeEsq, 0) + "°\r\n" +
                    "Referência -> Amplitude = " + Math.Round(rotinas[i].amplitudeEsqRef, 0) + "°\r\n" +
                    "Ganho = " + Math.Round(rotinas[i].ganhoEsq, 1) + "\r\n\r\n" +
                    "Direita:\r\n" +
                    "Paciente -> Amplitude = " + Math.Round(rotinas[i].amplitudeDir, 0) + "°\r\n" +
                    "Referência -> Amplitude = " + Math.Round(rotinas[i].amplitudeDirRef, 0) + "°\r\n" +
                    "Ganho = " + Math.Round(rotinas[i].ganhoDir, 1) + "\r\n" +
                    "\r\n--------------------------------------------------------------------------\r\n\r\n");
                }
                else
                {
                    this.Resultados += ("Rotina: " + rotinas[i].Text + "\r\n" +
                    "\r\n" +
                    "Valores não encontrados.\r\n" +
                    "\r\n--------------------------------------------------------------------------\r\n\r\n");
                }
            }
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Holds per-routine settings (Text, Duracao) plus the peak lists and the amplitudes,
        /// frequencies and gains that Calculo and CalculoManual fill in.
        /// </summary>
        public class Rotina
        {
            public string Text { get; set; } = string.Empty;
            public int Amplitude { get; set; } = 0;
            public float Frequencia { get; set; } = 0;
            public float Duracao { get; set; } = 0;
            public int indexInit = 0;
            public bool completa = false;
            public List<int> minList = new List<int>();
            public List<int> maxList = new List<int>();
            public List<int> minListRef = new List<int>();
            public List<int> maxListRef = new List<int>();
            public double amplitudeEsq = 0;
            public double amplitudeDir = 0;
            public double amplitudeEsqRef = 0;
            public double amplitudeDirRef = 0;
            public double frequenciaDominante = 0;
            public double frequenciaDominanteRef = 0;
            public double ganhoEsq = 0;
            public double ganhoDir = 0;

            /// <summary>
            /// Zeros only the computed numbers and leaves the peak lists as they are.
            /// </summary>
            public void ClearValores()
            {
                amplitudeEsq = 0;
                amplitudeDir = 0;
                amplitudeEsqRef = 0;
                amplitudeDirRef = 0;
                frequenciaDominante = 0;
                frequenciaDominanteRef = 0;
                ganhoEsq = 0;
                ganhoDir = 0;
            }

            /// <summary>
            /// Replaces the lists with new empty ones instead of clearing them, so a Picos or other
            /// holder of the old lists keeps their contents.
            /// </summary>
            public void ClearPontos()
            {
                minList = new List<int>();
                maxList = new List<int>();
                minListRef = new List<int>();
                maxListRef = new List<int>();
            }

            /// <summary>
            /// These apply the instance clears to every routine in the shared static list.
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
            }
        }
    }

    /// <summary>
    /// Wraps the nested Picos type and has no members of its own.
    /// </summary>
    public class AldaraClass
    {
        public AldaraClass()
        {}

        /// <summary>
        /// Holds one min list and one max list of peaks, passed between the peak finder and the
        /// routines.
        /// </summary>
        public class Picos
        {
            public void SetPicos(List<int> minList, List<int> maxList)
            {
                this.minList = minList;
                this.maxList = maxList;
            }

            /// <summary>
            /// SetPicoMin and SetPicoMax copy the elements into a fresh list, so later changes to
            /// the argument do not reach this object; SetPicos, by contrast, stores the caller's
            /// lists.
            /// </summary>
            public void SetPicoMin(List<int> minList)
            {
                this.minList = new List<int>();
                for(int i = 0; i < minList.Count; i++)
                {
                    this.minList.Add(minList[i]);
                }
            }

            public void SetPicoMax(List<int> maxList)
            {
                this.maxList = new List<int>();
                for (int i = 0; i < maxList.Count; i++)
                {
                    this.maxList.Add(maxList[i]);
                }
            }

            private List<int> minList = new List<int>();
            private List<int> maxList = new List<int>();

            /// <summary>
            /// The getters return the internal lists themselves, so callers that modify them change
            /// this object.
            /// </summary>
            public List<int> GetMin()
            {
                return minList;
            }

            public List<int> GetMax()
            {
                return maxList;
            }

            /// <summary>
            /// True only when both lists have at least one entry.
            /// </summary>
            public bool GetStatus()
            {
                return minList.Count > 0 && maxList.Count > 0;
            }
        }
    }
}
