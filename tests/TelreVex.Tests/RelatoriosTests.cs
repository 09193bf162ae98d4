/*
 * Checks that each generated report PDF contains the patient's name, every history line and the
 * exam comment. Exame builds a patient and exam holding those texts, and each test saves one test
 * record into it. Start returns the PDF's path, and TextoDoRelatorio extracts its text with
 * pdftotext and asserts on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using Xunit;

namespace TelreVex.Tests
{
    public class RelatoriosTests
    {
        /// <summary>
        /// The history has a "\r\n" break, so the report must draw two lines. TextoDoRelatorio
        /// looks for each line on its own.
        /// </summary>
        const string Historia = "Tontura rotatória há dois meses.\r\nPiora ao deitar do lado direito.";
        const string Comentario = "Exame compatível com hipofunção vestibular.";

        /// <summary>An exam of the given type for a new patient, with the history and comment the report screen saves.</summary>
        internal static int[] Exame(string tipo)
        {
            var pacientes = new PacientesDAO();
            // The random suffix makes the name unique, so the first row of the filtered lookup is
            // the patient just inserted.
            string nome = "Maria Aparecida dos Santos " + Guid.NewGuid().ToString("N").Substring(0, 6);
            pacientes.InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1960, 3, 15), Sexo = 'F', DataCadastro = DateTime.Today });
            int idPaciente = (int)pacientes.GetPacientesComFiltro(nome).Rows[0]["idpaciente"];
            pacientes.EditarHistoriaClinicaPacientePorId(idPaciente, Historia);
            var exames = new ExamesDAO();
            exames.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = DateTime.Now, TipoExame = tipo });
            // The highest id is the exam just inserted for this patient.
            int idExame = exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Max(r => (int)r["idexame"]);
            exames.InserirComentarioExame(idExame, idPaciente, Comentario);
            return new[] { idExame, idPaciente };
        }

        static void TextoDoRelatorio(string caminho, int idPaciente)
        {
            // The "-" argument sends the text to standard output. It is read as UTF-8 so accented
            // words match.
            var pdftotext = new ProcessStartInfo("pdftotext", "\"" + caminho.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            string texto;
            using (Process processo = Process.Start(pdftotext))
            {
                // Reading the output to the end before waiting keeps a full pipe from blocking the
                // child process.
                texto = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
            }
            Assert.Contains(new PacientesDAO().GetNomePacientePorId(idPaciente), texto);
            foreach (string linha in Historia.Split(new[] { "\r\n" }, StringSplitOptions.None))
                Assert.Contains(linha, texto);
            Assert.Contains(Comentario, texto);
        }

        [Fact]
        public void RelatorioHitTrazNomeHistoriaEComentario()
        {
            int[] ids = Exame("E-Hit");
            new ExamesDAO().InserirProvaAoExame(FormVisualizadorHitTests.Prova("Lateral Esquerdo", 0.9, 150, 0.05), ids[0], ids[1]);

            TextoDoRelatorio(new GeraRelatorioHit(ids[1], ids[0]).Start(), ids[1]);
        }

        [Fact]
        public void RelatorioAldaraTrazNomeHistoriaEComentario()
        {
            int[] ids = Exame("Aldara");
            // Saved as FormMonitoramento saves a finished test.
            NistagmoEspontaneo prova = NistagmoEspontaneoTests.Calcula(1);
            prova.CanalReferencia = prova.Canal1;
            new ExamesDAO().InserirProvaAoExame(prova, ids[0], ids[1]);

            TextoDoRelatorio(new GeraRelatorioAldara(ids[1], ids[0]).Start(), ids[1]);
        }

        [Fact]
        public void RelatorioAldaraSaiComOLogoDaClinicaApagado()
        {
            int[] ids = Exame("Aldara");
            // A saccade test, whose chart row holds the clinic's logo: a square wave the eyes follow.
            List<double> onda = Enumerable.Range(0, 2000).Select(i => i / 200 % 2 == 0 ? -10.0 : 10.0).ToList();
            // The integer division flips the wave every 200 samples. With these times that is
            // every 1 s, over 10 s.
            var prova = new MovimentosSacadicos(0, 0) { Text = "Movimentos Sacádicos", Resultados = "", TipoAnalise = "A", Canal1 = onda, Canal2 = onda, Canal3 = onda, CanalReferencia = onda, Times = Enumerable.Range(0, 2000).Select(i => i / 200.0).ToList() };
            new ExamesDAO().InserirProvaAoExame(prova, ids[0], ids[1]);
            var original = new Consultorio();
            string logo = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(logo); // chosen in the clinic's settings, then deleted
            try
            {
                // The logo now points to a missing file, and the report must still be generated
                // with all its texts.
                new Consultorio { Logo = logo }.SetConsultorio();
                TextoDoRelatorio(new GeraRelatorioAldara(ids[1], ids[0]).Start(), ids[1]);
            }
            finally
            {
                // The clinic settings captured before the change are written back, even if the
                // report fails, so later tests see them unchanged.
                original.SetConsultorio();
            }
        }
    }
}
