/*
 * Holds one caloric test's data on top of the shared Prova fields and turns it into a text block.
 * ToString writes a "#Calórica" header, then one line per field: a "$label_" prefix followed by
 * that field's JSON from Newtonsoft.Json. The lines come in a fixed order, and anything that reads
 * this format must follow the same order. The last three lines carry plain strings rather than
 * JSON.
 */
namespace TelreVex.DAO
{
    using TelreVex.Model;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class CaloricaDAO : Prova
    {
        /// <summary>
        /// Of the per-routine lists, only Rotina, TempoRotina and the two nystagmus position lists
        /// are written by ToString. MediaVelocidades, Direcao and PorcentagemFixacao are not.
        /// </summary>
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }
        public List<double> MediaVelocidades { get; set; }
        public List<int> PosicaoInicioNistagmo { get; set; }
        public List<int> PosicaoFimNistagmo { get; set; }
        public List<string> Direcao { get; set; }
        public List<double> PorcentagemFixacao { get; set; }
        /// <summary>
        /// ResultadoGeral and Sugestao get a line in ToString; Assimetria does not.
        /// </summary>
        public string ResultadoGeral { get; set; }
        public string Assimetria { get; set; }
		public string Sugestao { get; set; }

        /// <summary>
        /// A null list serializes as the JSON literal null, so an unset field still produces its
        /// labelled line, for example "$Rotina_null".
        /// </summary>
        public override string ToString()
        {
            string temp = string.Empty;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("#Calórica");
            builder.Append("$Canal 1_");
            string jsonString;
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Canal1);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Canal 2_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Canal2);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Canal 3_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Canal3);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Referência_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(CanalReferencia);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Times_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Times);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Inicio seleção_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(PosicaoInicioNistagmo);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Fim seleção_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(PosicaoFimNistagmo);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Rotina_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Rotina);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Duração_");
            {
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(TempoRotina);
            }

            builder.AppendLine(jsonString);

            // These three values are concatenated as raw text, not JSON, so a null value leaves
            // only the label, for example "$Sugestão_".
            builder.AppendLine("$Resultados_" + Resultados);

            builder.AppendLine("$Resultado geral_" + ResultadoGeral);

            builder.AppendLine("$Sugestão_" + Sugestao);

            temp = builder.ToString();
            return temp;
        }
    }
}
