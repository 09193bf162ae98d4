/*
 * Holds one exam's record fields and prints only the final comment as text. The static dictionary
 * belongs to the class, so every Exame shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelreVex.Model
{
    public class Exame
    {
        public int Id { get; set; }
        public int IdPaciente { get; set; }
        public DateTime DataExame { get; set; }
        public string TipoExame { get; set; }
        public string Realizador { get; set; }
        public string Responsavel { get; set; }
        public string Solicitante { get; set; }
        public string ComentarioFinal { get; set; }
        public string Situacao { get; set; }
        public static Dictionary<string, Model.Prova> ProvasFinalizadasAldara { get; set; }

        /// <summary>
        /// Builds a header line and then the comment, so "ok" gives "#Exame", a newline, then
        /// "$Comentários_ok". A null ComentarioFinal leaves only "$Comentários_" after the header.
        /// </summary>
        public override string ToString()
        {
            string retorno = string.Empty;
            StringBuilder valores = new StringBuilder();

            valores.AppendLine("#Exame");
            valores.Append("$Comentários_");
            valores.Append(ComentarioFinal);
            retorno = valores.ToString();

            return retorno;
        }
    }
}
