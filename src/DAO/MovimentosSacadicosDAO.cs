/*
 * Builds a text record of a saccadic-movement test. The record is a '#' header line followed by
 * one '$Label_' line per section, filled from the channel, reference, time and result members
 * inherited from Prova, so those hold whatever was set before ToString is called.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class MovimentosSacadicosDAO : Prova
    {
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }   
        public double VacrMaxEsquerda { get; set; }
        public double VacrMediaEsquerda { get; set; }
        public double PrecisaoMediaEsquerda { get; set; }
        public double LatenciaMediaEsquerda { get; set; }
        public double VacrMaxDireita { get; set; }
        public double VacrMediaDireita { get; set; }
        public double PrecisaoMediaDireita { get; set; }
        public double LatenciaMediaDireita { get; set; }
        public double Acertividade { get; set; }

        /// <summary>
        /// Each section's JSON comes from JsonConvert.SerializeObject with default settings, which
        /// produces a single line, so no section spans lines. A null member is written as the text
        /// null.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();            

            txt.AppendLine("#Movimentos Sacádicos");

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

            // Resultados goes in by string concatenation, not JSON, so its own string form is
            // written and a null leaves the line ending at the underscore.
            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }
}
