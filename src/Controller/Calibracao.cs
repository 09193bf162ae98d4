/*
 * Holds calibration state as public fields: seven scale factors, eight lists of doubles, three
 * integer centres, two accelerometer values and an orientation enum. SetPadrao and Reset each
 * overwrite only the seven scale factors, leaving lists, centres and accelerometer values as they
 * were.
 */
using System.Collections.Generic;

namespace TelreVex.Controller
{
    public class Calibracao
    {
        /// <summary>
        /// Assigns 0.025 to each of the six bytesPorGrau fields and keeps razaoHVGeral at 1.
        /// </summary>
        public void SetPadrao()
        {
            bytesPorGrau1 = 0.025;
            bytesPorGrau2H = 0.025;
            bytesPorGrau3H = 0.025;
            bytesPorGrau2V = 0.025;
            bytesPorGrau3V = 0.025;
            bytesPorGrauResultanteVertical = 0.025;
            razaoHVGeral = 1;
        }

        /// <summary>
        /// Puts the seven scale factors back to 1, the values a new instance starts with.
        /// </summary>
        public void Reset()
        {
            bytesPorGrau1 = 1;
            bytesPorGrauResultanteVertical = 1;
            bytesPorGrau2H = 1;
            bytesPorGrau3H = 1;
            bytesPorGrau2V = 1;
            bytesPorGrau3V = 1;
            razaoHVGeral = 1;
        }
        /// <summary>
        /// Each list starts empty, and neither method here fills or clears it.
        /// </summary>
        public List<double> listCalibCanal1 = new List<double>();
        public List<double> listCalibHeadHorizontal = new List<double>();
        public List<double> listCalibResultanteVertical = new List<double>();
        public List<double> listCalibHeadVertical = new List<double>();
        public List<double> listCalibCanal2H = new List<double>();
        public List<double> listCalibCanal3H = new List<double>();
        public List<double> listCalibCanal2V = new List<double>();
        public List<double> listCalibCanal3V = new List<double>();

        public double bytesPorGrau1 = 1;
        public double bytesPorGrauResultanteVertical = 1;
        public double bytesPorGrau2H = 1;
        public double bytesPorGrau3H = 1;
        public double bytesPorGrau2V = 1;
        public double bytesPorGrau3V = 1;

        public double razaoHVGeral = 1;

        /// <summary>
        /// Centres start at 0 and neither method resets them.
        /// </summary>
        public int centroEletrodo1 = 0;
        public int centroEletrodo2 = 0;
        public int centroEletrodo3 = 0;

        public double variacaoXAcelerometro = 0;
        public double variacaoYAcelerometro = 0;

        public enum Orientacao
        {
            Nenhuma,
            Horizontal,
            Vertical
        }
    }
}
