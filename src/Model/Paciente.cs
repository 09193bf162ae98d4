/*
 * Stores a patient's registration fields and turns a few of them into a short tagged text block.
 * The text holds age in whole years, sex and clinical history.
 */
using System;
using System.Linq;
using System.Text;

namespace TelreVex.Model
{
    public class Paciente
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public char Sexo { get; set; }
        public float Peso { get; set; }
        public float Altura { get; set; }
        public string Cpf { get; set; }
        public DateTime DataCadastro { get; set; }
        public string HistoriaClinica { get; set; }

        public override string ToString()
        {
            DateTime nasc = this.DataNascimento;
            DateTime today = DateTime.Now;
            // Age starts as the difference in calendar years and drops by one if this year's
            // birthday is still ahead. For example, someone born in October and checked in March,
            // 24 calendar years later, gets 24 - 1 = 23.
            int age = today.Year - nasc.Year;
            if (nasc > today.AddYears(-age)) age--;
            string s = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Each field line is a "$Label_" prefix plus its value. The clinical history goes last
            // with no line break after it.
            sb.AppendLine("#Paciente");
            sb.Append("$Idade_");
            sb.AppendLine(age.ToString() + " anos");
            sb.Append("$Gênero_");
            sb.AppendLine(this.Sexo.ToString());
            sb.Append("$História clínica_");
            sb.Append(this.HistoriaClinica);

            s = sb.ToString();
            return s;
        }
    }
}
