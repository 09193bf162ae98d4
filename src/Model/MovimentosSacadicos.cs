/*
 * Computes and saves the result of a saccade-movement test, and derives from Prova. Lists of
 * extremes and all computed metrics are static, so every instance reads and overwrites the same
 * values. Calculo rebuilds the lists from Canal1 and CanalReferencia, then computes the metrics
 * and checks their ranges. It then writes the Resultados text and saves it through examesDAO.
 * CalculoManual skips rebuilding and works from whatever is already in the static lists, so those
 * must be filled first.
 */
using System;
using System.Collections.Generic;

namespace TelreVex.Model
{
    public class MovimentosSacadicos : Prova
    {
        
        /// <summary>
        /// ClearPontosStatic replaces only the outer minList and maxList; the reference lists
        /// minListRef and maxListRef stay as they were.
        /// </summary>
        public class Rotina
        {
            public string Text { get; set; } = string.Empty;
            public float Duracao { get; set; } = 0;
            public int indexInit = 0;
            public bool completa = false;

            public static void ClearPontosStatic()
            {
                MovimentosSacadicos.minList = new List<int>();
                MovimentosSacadicos.maxList = new List<int>();
            }
        }

        /// <summary>
        /// These ids are only passed to EditarResultadoProva, selecting which stored result is
        /// updated.
        /// </summary>
        private int idExame;
        private int idPaciente;

        private DAO.ExamesDAO examesDAO = new DAO.ExamesDAO();

        
        /// <summary>
        /// These are passed by ref to the Calculos methods, so those calls may fill or replace
        /// them. Because they are static, two instances working at once overwrite each other.
        /// </summary>
        public static List<int> minList = new List<int>();
        public static List<int> maxList = new List<int>();
        public static List<int> minListRef = new List<int>();
        public static List<int> maxListRef = new List<int>();


        public static double latenciaMediaEsquerda = 0;
        public static double latenciaMediaDireita = 0;
        public static double precisaoMediaEsquerda = 0;
        public static double precisaoMediaDireita = 0;
        public static double vacrMediaEsquerda = 0;
        public static double vacrMediaDireita = 0;
        public static double vacrMaxEsquerda = 0;
        public static double vacrMaxDireita = 0;
        public static double acertividade = 0;

        public static List<Rotina> rotinas = new List<Rotina>();
        /// <summary>
        /// Starts at -1 and ClearGeral puts it back to -1.
        /// </summary>
        public static int rotinaAtual = -1;

        public MovimentosSacadicos(int idExame, int idPaciente)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            
        }

        /// <summary>
        /// Does the same reset as ClearTotal and also marks every routine incomplete with indexInit
        /// 0. It does not touch Resultados or ProvaAlterada.
        /// </summary>
        public override void ClearGeral()
        {
            rotinaAtual = -1;
            for(int i = 0; i < rotinas.Count; i++)
            {
                rotinas[i].completa = false;
                rotinas[i].indexInit = 0;
            }

            acertividade = 0;
            minList = new List<int>();
            maxList = new List<int>();
            minListRef = new List<int>();
            maxListRef = new List<int>();
            latenciaMediaEsquerda = 0;
            latenciaMediaDireita = 0;
            precisaoMediaEsquerda = 0;
            precisaoMediaDireita = 0;
            vacrMediaEsquerda = 0;
            vacrMediaDireita = 0;
            vacrMaxEsquerda = 0;
            vacrMaxDireita = 0;
        }

        public override void Calculo()
        {
            // The flag starts false so that only the checks below can raise it.
            ProvaAlterada = false;

            // The lists are replaced with empty ones before the extremes search fills them.
            ClearTotal();

            // The signal and reference channels are searched with different argument pairs (5, 40
            // and 50, 3). Changing one pair does not affect the other channel.
            Controller.Calculos.FindMaxsMinsOndaQuadrada(Canal1, ref minList, ref maxList, 5, 40);
            Controller.Calculos.FindMaxsMinsOndaQuadrada(CanalReferencia, ref minListRef, ref maxListRef, 50, 3);

            double frequencia = 5;

            // Filled by ref during the calculation and shown as "n" in the report.
            int numRealizadoEsquerdo = 0;
            int numRealizadoDireito = 0;

            // The return value decides the low-hit-rate branch below. Every metric is written
            // straight into the static fields through ref.
            bool acert = Controller.Calculos.CalculaVelocidadesEPrecisaoELatencia(
                Canal1, ref minList, ref maxList, 
                CanalReferencia, minListRef, maxListRef,
                ref vacrMaxEsquerda, ref vacrMaxDireita,
                ref vacrMediaEsquerda, ref vacrMediaDireita,
                ref precisaoMediaEsquerda, ref precisaoMediaDireita,
                ref latenciaMediaEsquerda, ref latenciaMediaDireita,
                ref acertividade, Times, frequencia, ref numRealizadoEsquerdo, ref numRealizadoDireito);

            // Each metric has an accepted range whose bounds pass. A left latency of 100 is below
            // 110 and sets the flag, while exactly 110 or 250 does not. Any single failure marks
            // the test as altered.
            if ((latenciaMediaEsquerda < 110) || (latenciaMediaEsquerda > 250)) ProvaAlterada = true;
            if ((latenciaMediaDireita < 110) || (latenciaMediaDireita > 250)) ProvaAlterada = true;
            if ((vacrMaxEsquerda < 61) || (vacrMaxEsquerda > 240)) ProvaAlterada = true;
            if ((vacrMaxDireita < 61) || (vacrMaxDireita > 240)) ProvaAlterada = true;
            if ((precisaoMediaEsquerda < 81) || (precisaoMediaEsquerda > 125)) ProvaAlterada = true;
            if ((precisaoMediaDireita < 81) || (precisaoMediaDireita > 125)) ProvaAlterada = true;

            // Math.Round(x, 0) rounds half to even by default, so 2.5 shows as 2 and 3.5 as 4.
            Resultados = "Acertividade = " + Math.Round(acertividade, 0).ToString() + 
                "%\r\n\r\nEsquerda:" +
                "\r\nVACR Max = " + Math.Round(vacrMaxEsquerda, 0).ToString() + "°/s  |  Média = " + Math.Round(vacrMediaEsquerda, 0).ToString() + 
                "°/s  |  n = " + numRealizadoEsquerdo.ToString() + "\r\nPrecisão = " + Math.Round(precisaoMediaEsquerda, 0).ToString() + 
                "%\r\nLatência = " + Math.Round(latenciaMediaEsquerda, 0).ToString() + "ms" +
                "\r\n\r\nDireita:" +
                "\r\nVACR Max = " + Math.Round(vacrMaxDireita, 0).ToString() + "°/s  |  Média = " + Math.Round(vacrMediaDireita, 0).ToString() +
                "°/s  |  n = " + numRealizadoDireito.ToString() + "\r\nPrecisão = " + Math.Round(precisaoMediaDireita, 0).ToString() + 
                "%\r\nLatência = " + Math.Round(latenciaMediaDireita, 0).ToString() + "ms";

            // A false result both flags the test and appends the redo notice, even when every
            // range check passed.
            if(!acert)
            {
                ProvaAlterada = true;
                Resultados += "\r\n\r\nBaixa acertividade. Refazer estímulo.";
            }

            // Saving comes last, so the stored record carries the final Resultados text and flag.
            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Unlike Calculo, this calls Clear rather than ClearTotal and skips the extremes search.
        /// The lists already in the static fields are used as they stand.
        /// </summary>
        public override void CalculoManual()
        {
            Clear();
            ProvaAlterada = false;

            int numRealizadoEsquerdo = 0;
            int numRealizadoDireito = 0;

            double frequencia = 5;

            bool acert = Controller.Calculos.CalculaVelocidadesEPrecisaoELatencia(
                Canal1, ref minList, ref maxList,
                CanalReferencia, minListRef, maxListRef,
                ref vacrMaxEsquerda, ref vacrMaxDireita,
                ref vacrMediaEsquerda, ref vacrMediaDireita,
                ref precisaoMediaEsquerda, ref precisaoMediaDireita,
                ref latenciaMediaEsquerda, ref latenciaMediaDireita,
                ref acertividade, Times, frequencia, ref numRealizadoEsquerdo, ref numRealizadoDireito);

            if ((latenciaMediaEsquerda < 110) || (latenciaMediaEsquerda > 250)) ProvaAlterada = true;
            if ((latenciaMediaDireita < 110) || (latenciaMediaDireita > 250)) ProvaAlterada = true;
            if ((vacrMaxEsquerda < 61) || (vacrMaxEsquerda > 240)) ProvaAlterada = true;
            if ((vacrMaxDireita < 61) || (vacrMaxDireita > 240)) ProvaAlterada = true;
            if ((precisaoMediaEsquerda < 81) || (precisaoMediaEsquerda > 125)) ProvaAlterada = true;
            if ((precisaoMediaDireita < 81) || (precisaoMediaDireita > 125)) ProvaAlterada = true;

            Resultados = "Acertividade = " + Math.Round(acertividade, 0).ToString() +
                "%\r\n\r\nEsquerda:" +
                "\r\nVACR Max = " + Math.Round(vacrMaxEsquerda, 0).ToString() + "°/s  |  Média = " + Math.Round(vacrMediaEsquerda, 0).ToString() +
                "°/s  |  n = " + numRealizadoEsquerdo.ToString() + "\r\nPrecisão = " + Math.Round(precisaoMediaEsquerda, 0).ToString() +
                "%\r\nLatência = " + Math.Round(latenciaMediaEsquerda, 0).ToString() + "ms" +
                "\r\n\r\nDireita:" +
                "\r\nVACR Max = " + Math.Round(vacrMaxDireita, 0).ToString() + "°/s  |  Média = " + Math.Round(vacrMediaDireita, 0).ToString() +
                "°/s  |  n = " + numRealizadoDireito.ToString() + "\r\nPrecisão = " + Math.Round(precisaoMediaDireita, 0).ToString() +
                "%\r\nLatência = " + Math.Round(latenciaMediaDireita, 0).ToString() + "ms";

            if (!acert)
            {
                ProvaAlterada = true;
                Resultados += "\r\n\r\nBaixa acertividade. Refazer estímulo.";
            }

            examesDAO.EditarResultadoProva(this, idExame, idPaciente);
        }

        /// <summary>
        /// Zeros only the metrics and keeps all four lists, which CalculoManual depends on.
        /// </summary>
        public void Clear()
        {
            acertividade = 0;
            latenciaMediaEsquerda = 0;
            latenciaMediaDireita = 0;
            precisaoMediaEsquerda = 0;
            precisaoMediaDireita = 0;
            vacrMediaEsquerda = 0;
            vacrMediaDireita = 0;
            vacrMaxEsquerda = 0;
            vacrMaxDireita = 0;
        }

        /// <summary>
        /// Zeros the metrics and replaces all four lists but leaves the routines alone; ClearGeral
        /// also resets the routines.
        /// </summary>
        public void ClearTotal()
        {
            acertividade = 0;
            minList = new List<int>();
            maxList = new List<int>();
            minListRef = new List<int>();
            maxListRef = new List<int>();
            latenciaMediaEsquerda = 0;
            latenciaMediaDireita = 0;
            precisaoMediaEsquerda = 0;
            precisaoMediaDireita = 0;
            vacrMediaEsquerda = 0;
            vacrMediaDireita = 0;
            vacrMaxEsquerda = 0;
            vacrMaxDireita = 0;
        }
    }
}
