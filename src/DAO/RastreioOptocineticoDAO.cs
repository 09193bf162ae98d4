/*
 * Carries an optokinetic-tracking test and serializes it into tagged text: a '#' header followed
 * by '$Label_' lines whose payloads are JSON. The channel, reference, time and result members come
 * from Prova, while the selection bounds and routine lists are declared below.
 */
using TelreVex.Model;
using System.Collections.Generic;

namespace TelreVex.DAO
{
    class RastreioOptocineticoDAO : Prova
    {
        // Rotina, Tempo Rotina, Med. Velocidades, Posição Inicio Nist, Posição Fim Nist, Ganho, Assimetria, Dir assimetria
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }          
        public List<double> MediaVelocidades { get; set; }    
        public List<int> PosicaoInicioNistagmo { get; set; }
        public List<int> PosicaoFimNistagmo { get; set; }
        public List<double> Ganho { get; set; }
        public List<double> Assimetria { get; set; }       
        public List<string> DirecaoAssimetria { get; set; }

        /// <summary>
        /// The text is assembled in one StringBuilder and returned whole; nothing is written
        /// anywhere else here.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            txt.AppendLine("#Rastreio Optocinético");

            // No label contains an underscore, so the first '_' on each line separates the label
            // from its JSON.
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
            // Start and end positions go out as two parallel lists on consecutive lines.
            txt.Append("$Inicio seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoInicioNistagmo);
            txt.AppendLine(json);
            txt.Append("$Fim seleção_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.PosicaoFimNistagmo);
            txt.AppendLine(json);

            // Routine names and their int durations are written as two separate arrays, so their
            // pairing rests on matching list order.
            txt.Append("$Rotina_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.Rotina);
            txt.AppendLine(json);
            txt.Append("$Duração_");
            json = Newtonsoft.Json.JsonConvert.SerializeObject(this.TempoRotina);
            txt.AppendLine(json);

            // Resultados closes the block. It is concatenated, not serialized, so its string form
            // is used, and a null leaves the line empty after the label.
            txt.AppendLine("$Resultados_" + this.Resultados);
            str = txt.ToString();
            return str;
        }
    }
}
