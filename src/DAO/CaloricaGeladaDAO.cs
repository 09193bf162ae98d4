/*
 * Holds one cold caloric test's data on top of the shared Prova fields and serializes it as a text
 * block headed "#Calórica Gelada". ToString emits the same "$label_JSON" lines as the caloric
 * class, in the same order, up to "$Resultados_". This class has no general-result or suggestion
 * fields, so its block ends there.
 */
namespace TelreVex.DAO
{
    using Model;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class CaloricaGeladaDAO : Prova
    {
        /// <summary>
        /// Of these lists, MediaVelocidades, Direcao and PorcentagemFixacao are never written by
        /// ToString; each of the others gets one labelled line.
        /// </summary>
        public List<string> Rotina { get; set; }
        public List<int> TempoRotina { get; set; }
        public List<double> MediaVelocidades { get; set; }
        public List<int> PosicaoInicioNistagmo { get; set; }
        public List<int> PosicaoFimNistagmo { get; set; }
        public List<string> Direcao { get; set; }
        public List<double> PorcentagemFixacao { get; set; }

        /// <summary>
        /// Each label and its JSON value share one line, through Append followed by AppendLine.
        /// Null lists serialize as "null", so every label is always present.
        /// </summary>
        public override string ToString()
        {
            string temp = string.Empty;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("#Calórica Gelada");
            builder.Append("$Canal 1_");
            string jsonString;
            {
                jsonString = JsonConvert.SerializeObject(Canal1);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Canal 2_");
            {
                jsonString = JsonConvert.SerializeObject(Canal2);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Canal 3_");
            {
                jsonString = JsonConvert.SerializeObject(Canal3);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Referência_");
            {
                jsonString = JsonConvert.SerializeObject(CanalReferencia);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Times_");
            {
                jsonString = JsonConvert.SerializeObject(Times);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Inicio seleção_");
            {
                jsonString = JsonConvert.SerializeObject(PosicaoInicioNistagmo);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Fim seleção_");
            {
                jsonString = JsonConvert.SerializeObject(PosicaoFimNistagmo);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Rotina_");
            {
                jsonString = JsonConvert.SerializeObject(Rotina);
            }

            builder.AppendLine(jsonString);

            builder.Append("$Duração_");
            {
                jsonString = JsonConvert.SerializeObject(TempoRotina);
            }

            builder.AppendLine(jsonString);

            // Resultados is concatenated as plain text, not JSON, so a null value yields only the
            // label.
            builder.AppendLine("$Resultados_" + Resultados);

            temp = builder.ToString();
            return temp;
        }
    }
}
