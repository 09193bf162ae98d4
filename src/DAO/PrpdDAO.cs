/*
 * Keeps the data of one Prpd test and turns it into tagged text: a '#Prpd' line, then one
 * '$Label_' line per section holding JSON. Channel, reference, time and result data come from
 * Prova. Left and right selection bounds and the routine lists come from this class, and whatever
 * they hold when ToString runs is what is written.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class PrpdDAO : Prova
    {
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }
        public List<double> MediaVelocidadesEsq { get; set; }
        public List<double> MediaVelocidadesDir { get; set; }
        public List<int> PosicaoInicioNistagmoEsq { get; set; }
        public List<int> PosicaoFimNistagmoEsq { get; set; }
        public List<int> PosicaoInicioNistagmoDir { get; set; }
        public List<int> PosicaoFimNistagmoDir { get; set; }
        public List<double> Assimetria { get; set; }
        public List<string> DirecaoAssimetria { get; set; }

        /// <summary>
        /// Each SerializeObject call uses Newtonsoft's default settings, which produce compact
        /// single-line JSON, so each AppendLine closes one section.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            txt.AppendLine("#Prpd");

            txt.Append("$Canal 1_");
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal1);
            txt.AppendLine(json);
            txt.Append("$Canal 2_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal2);
            txt.AppendLine(json);
            txt.Append("$Canal 3_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal3);
            txt.AppendLine(json);
            txt.Append("$Referência_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.CanalReferencia);
            txt.AppendLine(json);
            txt.Append("$Times_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Times);
            txt.AppendLine(json);
            // Left and right selections are kept apart, each as a pair of start and end lists.
            // This gives four selection lines in the order: esq start, esq end, dir start, dir
            // end.
            txt.Append("$Inicio seleção esq_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoInicioNistagmoEsq);
            txt.AppendLine(json);
            txt.Append("$Fim seleção esq_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoFimNistagmoEsq);
            txt.AppendLine(json);
            txt.Append("$Inicio seleção dir_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoInicioNistagmoDir);
            txt.AppendLine(json);
            txt.Append("$Fim seleção dir_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoFimNistagmoDir);
            txt.AppendLine(json);

            txt.Append("$Rotina_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Rotina);
            txt.AppendLine(json);
            txt.Append("$Duração_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.TempoRotina);
            txt.AppendLine(json);

            // Resultados is added through string concatenation, so its ToString output, not JSON,
            // is written, and a null gives an empty value.
            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }
}
