/*
 * Exports one patient's exam to a text file: the constructor stores the ids, and Save loads the
 * patient, the exam and its provas through the DAOs, then writes them as lines with every
 * character shifted. CarregaDados must run before EscreveArquivo, which reads the fields it fills.
 * Any exception while loading or writing is printed and makes Save return false.
 */
using Newtonsoft.Json;
using TelreVex.DAO;
using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TelreVex.Controller
{
    public class ExameIVD
    {
        readonly PacientesDAO pacientesDAO = new PacientesDAO();
        readonly ExamesDAO examesDAO = new ExamesDAO();
        Paciente paciente = new Paciente();
        Exame exame = new Exame();
        /// <summary>
        /// Holds only the provas with non-empty Text, added by CarregaDados.
        /// </summary>
        List<Prova> provasList = new List<Prova>();
        int idPaciente;
        int idExame;

        string filePath = string.Empty;

        public ExameIVD(int idPaciente, int idExame)
        {
            this.idPaciente = idPaciente;
            this.idExame = idExame;
        }

        public bool Save(string filePath)
        {
            try
            {
                this.filePath = filePath;
                CarregaDados();
                EscreveArquivo();
                return true;
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
                return false;
            }
        }

        void CarregaDados()
        {
            paciente = pacientesDAO.GetPacientePorId(idPaciente);
            exame = examesDAO.GetExamePorId(idExame);
            // This local list shadows the field; null items and items with empty Text are skipped
            // and produce no line in the file.
            List<Prova> provasList = examesDAO.GetProvasAldaraIdExameIdPaciente(idExame, idPaciente);
            foreach (var prova in provasList)
            {
                if(prova != null && !string.IsNullOrEmpty(prova.Text))
                {
                    this.provasList.Add(prova);
                }
            }
        }

        /// <summary>
        /// Writes a fixed header line, then the patient, the exam and each kept prova, one per
        /// line, shifts the whole text and overwrites the file at filePath.
        /// </summary>
        void EscreveArquivo()
        {
            StringBuilder txt = new StringBuilder();
            
            txt.AppendLine("TELREVEX - ALDARA");
            txt.AppendLine(paciente.ToString());
            txt.AppendLine(exame.ToString());
            for (int i = 0; i < provasList.Count; i++)
            {
                txt.AppendLine(provasList[i].ToString());
            }
            string criptografado = Criptografar(txt);
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.Write(criptografado);
            }

            Console.WriteLine("Text archive created successfully.");
        }

        //criptografa deslocando o codigo de cada caractere em 401
        string Criptografar(StringBuilder txt)
        {
            StringBuilder stringBuilder = new StringBuilder();
        
            for (int i = 0; i < txt.Length; i++)
            {
                int c = (int)txt[i];
                // 'A' (code 65) becomes code 466, so every output character has a code of 401 or
                // more.
                int cc = c + 401;
                stringBuilder.Append(char.ConvertFromUtf32(cc));
            }
            return stringBuilder.ToString();
        }
    }
}
