/*
 * Records a spontaneous-nystagmus test and writes it out as tagged text: one '#' header, then
 * '$Label_' lines that each carry a JSON value. ToString mixes channel and time data inherited
 * from Prova with the selection and routine lists declared here.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class NistagmoEspontaneoDAO : Prova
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
        /// Sections come out in a fixed order: three channels, Times, selection start and end,
        /// Rotina, Duração, then Resultados. No $Referência_ line is written for this test.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            txt.AppendLine("#Nistagmo Espontâneo");

            txt.Append("$Canal 1_");
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal1);
            txt.AppendLine(json);
            txt.Append("$Canal 2_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal2);
            txt.AppendLine(json);
            txt.Append("$Canal 3_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Canal3);
            txt.AppendLine(json);
            txt.Append("$Times_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Times);
            txt.AppendLine(json);
            // Start and end positions are serialized as two separate lists. Entry i of one pairs
            // with entry i of the other only if both lists were filled in step.
            txt.Append("$Inicio seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoInicioNistagmo);
            txt.AppendLine(json);
            txt.Append("$Fim seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoFimNistagmo);
            txt.AppendLine(json);

            txt.Append("$Rotina_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Rotina);
            txt.AppendLine(json);
            txt.Append("$Duração_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.TempoRotina);
            txt.AppendLine(json);

            // Resultados is concatenated as its string form rather than serialized, so a null
            // yields an empty value after the label.
            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }    
}
