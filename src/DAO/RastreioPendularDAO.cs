/*
 * Stores a pendular-tracking test and renders it as tagged text: a '#' header, then '$Label_'
 * lines carrying JSON. These lines hold the inherited channel, reference and time data and the
 * routine lists, and the block ends with Resultados.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class RastreioPendularDAO : Prova
    {
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }        
        public List<double> AmplitudeEsq { get; set; }
        public List<double> AmplitudeDir { get; set; }
        public List<double> GanhoEsq { get; set; }
        public List<double> GanhoDir { get; set; }
        public List<double> Frequencia { get; set; }
        /// <summary>
        /// Each label is appended without a line break and its JSON with one. Because default
        /// SerializeObject output has no line breaks, every section occupies exactly one line.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            txt.AppendLine("#Rastreio Pendular");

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

            // Rotina and TempoRotina go out as two separate arrays, names first and int durations
            // second, matched only by their order.
            txt.Append("$Rotina_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Rotina);
            txt.AppendLine(json);
            txt.Append("$Duração_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.TempoRotina);
            txt.AppendLine(json);

            // Resultados is appended as its string form through concatenation; a null adds nothing
            // after the underscore.
            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }
}
