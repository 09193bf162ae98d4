/*
 * Holds a semi-spontaneous nystagmus test and renders it as tagged text: a '#' title line, then
 * sections written as '$Label_' plus one line of JSON. The data comes mostly from members
 * inherited from Prova, plus the selection and routine lists declared here.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class NistagmoSemiEspontaneoDAO : Prova
    {
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }
        public List<double> MediaVelocidadesC1 { get; set; }
        public List<double> MediaVelocidadesC2 { get; set; }
        public List<double> MediaVelocidadesC3 { get; set; }
        public List<int> PosicaoInicioNistagmo { get; set; }
        public List<int> PosicaoFimNistagmo { get; set; }
        public List<string> Direcao { get; set; }

        /// <summary>
        /// A null list or channel is written as the JSON text null rather than skipped, so every
        /// label line is always present in the output.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            txt.AppendLine("#Nistagmo Semi-Espontâneo");

            txt.Append("$Canal 1_");
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal1);
            txt.AppendLine(json);
            txt.Append("$Canal 2_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal2);
            txt.AppendLine(json);
            txt.Append("$Canal 3_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal3);
            txt.AppendLine(json);
            // The reference channel is written after the three measurement channels and before
            // Times, the same place it takes in the other test records here that include it.
            txt.Append("$Referência_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.CanalReferencia);
            txt.AppendLine(json);
            txt.Append("$Times_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Times);
            txt.AppendLine(json);
            txt.Append("$Inicio seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoInicioNistagmo);
            txt.AppendLine(json);
            txt.Append("$Fim seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoFimNistagmo);
            txt.AppendLine(json);

            txt.Append("$Rotina_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Rotina);
            txt.AppendLine(json);
            // Duração carries TempoRotina, a list of ints, while Rotina above is a list of
            // strings. The two are written as separate arrays, so their pairing rests on matching
            // list order.
            txt.Append("$Duração_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.TempoRotina);
            txt.AppendLine(json);

            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }
}
