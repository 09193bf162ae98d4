/*
 * Data holders for a test made of several signals. Each signal keeps per-sample eye and head
 * velocity series, times and peak or corrective indices, plus its gain. The test keeps the signal
 * list and aggregate averages. No logic is shown here, and every field starts empty or zero.
 */
using System.Collections.Generic;

namespace TelreVex.Model
{
    public class ProvaHit
    {
        public string Text = string.Empty;
        public List<SinalHit> hits = new List<SinalHit>();
        public double velocidadeMediaResultante = 0;
        public double velocidadeMediaHead = 0;
        public double ganhoMedio = 0;
        public double assimetriaMedia = 0;
        public double desvioPadrao = 0;
        public double latenciaMediaSacadas = 0;
        public double velocidadeMediaSacadas = 0;
        public int quantidadeSacadas = 0;
    }

    public class SinalHit
    {
        public List<double> velocidadesOlhoEsquerdo = new List<double>();
        public List<double> velocidadesOlhoDireito = new List<double>();
        public List<double> velocidadesResultante = new List<double>();
        public List<double> velocidadesHead = new List<double>();

        /// <summary>
        /// Times here are integers, unlike the double-valued Times list on Prova.
        /// </summary>
        public List<int> times = new List<int>();

        /// <summary>
        /// Indices default to 0, which is also a valid sample position.
        /// </summary>
        public int indexMaxHead = 0;
        public int indexMaxOlhos = 0;
        public int indexCorretivaResultante = 0;
        public int indexCorretivasOlhoEsq = 0;
        public int indexCorretivasOlhoDir = 0;

        public double ganho = 0;
    }

}
