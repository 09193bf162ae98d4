/*
 * Exercises the patient screen through the DAOs: registering, searching, editing and deleting
 * patients, and starting, viewing, reporting, exporting and deleting exams. Each test names its
 * patients from a fresh GUID, so its searches match only its own rows and runs don't collide.
 * AbreTela hosts the screen as a docked child of a plain form and types the search text.
 * NovoPaciente and NovoExame insert rows and read back the generated ids. Confirmations and
 * warnings are answered through Telas.Responde, and the tests compare the captions it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormPacientesTests
    {
        readonly PacientesDAO pacientes = new PacientesDAO();
        readonly ExamesDAO exames = new ExamesDAO();

        // Shown as TelaAldara hosts it, with the search narrowed to the given name.
        static FormPacientes AbreTela(string busca)
        {
            // TopLevel must be false before a Form can be added to another control's Controls.
            // Docked Fill, the screen takes the host's whole 876×617 client area.
            var tela = new FormPacientes { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            var painel = new Form { ClientSize = new System.Drawing.Size(876, 617) };
            painel.Controls.Add(tela);
            painel.Show();
            tela.Show();
            // Disposing the screen at the end of each using block also disposes the host form, so
            // no parent window stays open between tests.
            tela.Disposed += (s, e) => painel.Dispose();
            // The search text is set after Show, so the grid the later asserts read is already
            // narrowed to this name.
            Telas.Campo<TextBox>(tela, "txtBoxBusca").Text = busca;
            return tela;
        }

        int NovoPaciente(string nome, DateTime cadastro)
        {
            pacientes.InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1970, 5, 20), Sexo = 'F', DataCadastro = cadastro });
            // Rows[0] is this patient only because the GUID-based name matches no other row.
            return (int)pacientes.GetPacientesComFiltro(nome).Rows[0]["idpaciente"];
        }

        int NovoExame(int idPaciente, string tipo)
        {
            exames.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = DateTime.Now, TipoExame = tipo });
            DataTable lista = exames.GetExamesPorIdPaciente(idPaciente);
            // The newest exam is taken as the last row returned, which relies on
            // GetExamesPorIdPaciente listing exams in insertion order.
            return (int)lista.Rows[lista.Rows.Count - 1]["idexame"];
        }

        [Fact]
        public void PacienteCadastradoBuscadoEditadoEExcluido()
        {
            // Both patients of this test share this unique stem, so searching for it returns
            // exactly these two.
            string prefixo = "Tela " + Guid.NewGuid().ToString("N");
            // The older patient is dated 2020, so the later edit can be checked to keep that
            // registration date and not reset it to today.
            int idAntigo = NovoPaciente(prefixo + " Antigo", new DateTime(2020, 1, 2));
            using (FormPacientes tela = AbreTela(""))
            {
                Telas.Campo<TextBox>(tela, "txtBoxNome").Text = prefixo + " Novo";
                Telas.Campo<DateTimePicker>(tela, "dateTimePickerNascimento").Value = new DateTime(1990, 7, 8);
                Telas.Campo<ComboBox>(tela, "comboBoxSexo").Text = "F";
                Telas.Campo<NumericUpDown>(tela, "numericUpDownPeso").Value = 70;
                Telas.Campo<TextBox>(tela, "txtBoxHistoriaClinica").Text = "Vertigem";
                Telas.Clica(tela, "btCadastrar_Click");
                Paciente novo = pacientes.GetPacientePorId((int)pacientes.GetPacientesComFiltro(prefixo + " Novo").Rows[0]["idpaciente"]);
                // One tuple compare checks all five stored fields at once. DataCadastro must be
                // today even though the screen sets no registration date.
                Assert.Equal((new DateTime(1990, 7, 8), 'F', 70f, "Vertigem", DateTime.Today), (novo.DataNascimento, novo.Sexo, novo.Peso, novo.HistoriaClinica, novo.DataCadastro));

                Telas.Campo<TextBox>(tela, "txtBoxBusca").Text = prefixo;
                var grade = Telas.Campo<DataGridView>(tela, "dataGridViewPacientes");
                // Column 0 holds the id. The older patient, inserted first, is expected first,
                // then the one just registered.
                Assert.Equal(new[] { idAntigo, novo.Id }, grade.Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells[0].Value));
                // After the search the older patient's name is in the edit fields, so the
                // following save edits that patient and not the new one.
                Assert.Equal(prefixo + " Antigo", Telas.Campo<TextBox>(tela, "txtBoxNome").Text);

                Telas.Campo<TextBox>(tela, "txtBoxTelefone").Text = "5551234";
                Telas.Clica(tela, "btSalvar_Click");
                Paciente editado = pacientes.GetPacientePorId(idAntigo);
                // The edit must change the phone while keeping the original 2 January 2020
                // registration date.
                Assert.Equal(("5551234", new DateTime(2020, 1, 2)), (editado.Telefone, editado.DataCadastro));

                // Yes to the single "Atenção" confirmation deletes the older patient. The grid,
                // still filtered by the prefix, then holds only the new one.
                Assert.Equal(new[] { "Atenção" }, Telas.Responde(DialogResult.Yes, () => Telas.Clica(tela, "btExcluirPaciente_Click")));
                Assert.Equal(0, pacientes.GetPacientesComFiltro(prefixo + " Antigo").Rows.Count);
                Assert.Equal(1, grade.Rows.Count);
            }
        }

        [Fact]
        public void PacienteSemNomeRecusadoEExclusaoCancelada()
        {
            string nome = "Tela " + Guid.NewGuid().ToString("N");
            int id = NovoPaciente(nome, DateTime.Today);
            using (FormPacientes tela = AbreTela(nome))
            {
                // A name of only spaces must be refused by both register and save, each with one
                // warning answered OK.
                Telas.Campo<TextBox>(tela, "txtBoxNome").Text = "  ";
                // The CPF box gets the unique name, so a row wrongly inserted by the refused
                // register could be found by its cpf column.
                Telas.Campo<TextBox>(tela, "txtBoxCpf").Text = nome;
                Assert.Equal(new[] { "Atenção" }, Telas.Responde(DialogResult.OK, () => Telas.Clica(tela, "btCadastrar_Click")));
                Assert.Equal(new[] { "Atenção" }, Telas.Responde(DialogResult.OK, () => Telas.Clica(tela, "btSalvar_Click")));
                Assert.DoesNotContain(pacientes.GetPacientes().Rows.Cast<DataRow>(), r => Equals(r["cpf"], nome));
                // The stored name is unchanged, so the refused save wrote nothing over it.
                Assert.Equal(nome, pacientes.GetPacientePorId(id).Nome);

                // No to the delete confirmation must leave the patient in place.
                Telas.Responde(DialogResult.No, () => Telas.Clica(tela, "btExcluirPaciente_Click"));
                Assert.Equal(1, pacientes.GetPacientesComFiltro(nome).Rows.Count);
            }
        }

        [Fact]
        public void ExameIniciadoComOIdDaLinhaGravadaEExcluido()
        {
            string nome = "Tela " + Guid.NewGuid().ToString("N");
            int idPaciente = NovoPaciente(nome, DateTime.Today);
            NovoExame(idPaciente, "Aldara");
            using (FormPacientes tela = AbreTela(nome))
            {
                var realizador = Telas.Campo<ComboBox>(tela, "comboBoxRealizador");
                // A per-run examiner name can be added to and removed from the shared examiner
                // list without disturbing other entries.
                realizador.Text = "Dr " + nome;
                Telas.Campo<ComboBox>(tela, "comboBoxTipoExame").Text = "E-Hit";
                var eventos = new List<(int, int, string)>();
                // The handler records the exam id, patient id and type the event is raised with,
                // for comparison with the row actually written.
                tela.ExameIniciado += (s, e, idExame, id, tipo) => eventos.Add((idExame, id, tipo));
                Telas.Clica(tela, "btAddRealizador_Click");
                // Membership is captured here because the asserts run after the finally block has
                // already removed the examiner again.
                bool naLista = realizador.Items.Contains("Dr " + nome) && new ConfiguracoesExame().GetRealizadores().Contains("Dr " + nome);
                // Removal sits in finally, so the stored examiner list is put back even if
                // starting the exam throws.
                try { Telas.Clica(tela, "btIniciarExame_Click"); }
                finally { Telas.Clica(tela, "btRemoveRealizador_Click"); } // puts the setting back
                Assert.True(naLista);
                Assert.DoesNotContain("Dr " + nome, realizador.Items.Cast<string>());
                Assert.DoesNotContain("Dr " + nome, new ConfiguracoesExame().GetRealizadores());

                DataRow linha = exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Last();
                // The started exam is the patient's last row. Exactly one event must have been
                // raised, and it must carry that row's id.
                Assert.Equal(new[] { ((int)linha["idexame"], idPaciente, "E-Hit") }, eventos);
                Assert.Equal(("E-Hit", "Dr " + nome), ((string)linha["tipoexame"], (string)linha["realizador"]));

                // Reloading the list lets the delete act on the screen's current rows. Only the
                // started exam's id survives, so the exam deleted was the earlier Aldara one.
                Telas.Chama(tela, "CarregaExames");
                Telas.Responde(DialogResult.Yes, () => Telas.Clica(tela, "btExcluirExame_Click"));
                Assert.Equal(new[] { linha["idexame"] }, exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Select(r => r["idexame"]));
            }
        }

        [Fact]
        public void ExameGravadoComADataCertaNumaCulturaQueComecaPeloMes()
        {
            int idPaciente = NovoPaciente("Tela " + Guid.NewGuid().ToString("N"), DateTime.Today);
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            // en-US reads dates month first, so 14 December written as day-first text would have
            // no month 14. The original culture is restored in finally even if the insert throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try { exames.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = new DateTime(2026, 12, 14, 10, 30, 0), TipoExame = "Aldara" }); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }

            DataRow linha = exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Single();
            // The read-back date is expected at midnight of 14 December 2026, without the 10:30
            // time of day.
            Assert.Equal(new DateTime(2026, 12, 14), exames.GetExamePorId((int)linha["idexame"]).DataExame);
        }

        [Fact]
        public void ExameNaoGravadoNaoIniciaEHitNaoExportaExclusaoCancelada()
        {
            string nome = "Tela " + Guid.NewGuid().ToString("N");
            int idPaciente = NovoPaciente(nome, DateTime.Today);
            NovoExame(idPaciente, "E-Hit");
            using (FormPacientes tela = AbreTela(nome))
            {
                // Export of this E-Hit exam must be refused with exactly one warning.
                Assert.Equal(new[] { "Atenção" }, Telas.Responde(DialogResult.OK, () => Telas.Clica(tela, "btExportar_Click")));
                // No to the delete confirmation keeps the exam, which the count of one confirms.
                Telas.Responde(DialogResult.No, () => Telas.Clica(tela, "btExcluirExame_Click"));
                Assert.Equal(1, exames.GetExamesPorIdPaciente(idPaciente).Rows.Count);

                // The patient row is gone, so the exam insert fails.
                pacientes.DeletarPaciente(idPaciente);
                bool iniciado = false;
                tela.ExameIniciado += (s, e, idExame, id, tipo) => iniciado = true;
                // Start must show one warning and must not raise ExameIniciado, since no exam row
                // could be written.
                Assert.Equal(new[] { "Atenção" }, Telas.Responde(DialogResult.OK, () => Telas.Clica(tela, "btIniciarExame_Click")));
                Assert.False(iniciado);
            }
        }

        [Fact]
        public void ExameAldaraVisualizadoRelatadoEExportadoParaOVisualizador()
        {
            string nome = "Tela " + Guid.NewGuid().ToString("N");
            int idPaciente = NovoPaciente(nome, DateTime.Today);
            int idExame = NovoExame(idPaciente, "Aldara");
            var canal = new List<double> { 1.5, 2.5, 3.5 };
            // One saccade test with three-sample channels gives the export exactly one test to
            // read back.
            exames.InserirProvaAoExame(new MovimentosSacadicosDAO { Text = "Movimentos Sacádicos", Canal1 = canal, Canal2 = canal, Canal3 = canal, CanalReferencia = canal, Times = canal, TipoAnalise = "" }, idExame, idPaciente);
            // The export target is a temp file named after the patient with the .FENLEDOR
            // extension.
            string arquivo = Path.Combine(Path.GetTempPath(), nome + ".FENLEDOR");
            using (FormPacientes tela = AbreTela(nome))
            {
                var eventos = new List<object>();
                tela.ViewIniciada += (s, e, ie, ip, tipo) => eventos.Add((ie, ip, tipo));
                tela.AbreRelatorio += (s, e, tipo, ip, ie) => eventos.Add((tipo, ip, ie));
                Telas.Clica(tela, "btVisualizar_Click");
                Telas.Clica(tela, "btRelatorio_Click");
                // The two events take their arguments in different orders (exam, patient, type and
                // type, patient, exam), and each expected tuple mirrors its event's order.
                Assert.Equal(new object[] { (idExame, idPaciente, "Aldara"), ("Aldara", idPaciente, idExame) }, eventos);

                // ExportaExame is called with the target path and must report through a single
                // "Informação" box.
                Assert.Equal(new[] { "Informação" }, Telas.Responde(DialogResult.OK, () => Telas.Chama(tela, "ExportaExame", idExame, arquivo)));
            }
            using (var visualizador = new FormVisualizador(arquivo))
            {
                // The viewer reads the exported file back. The one test, its channel values and
                // the patient's sex in the header text must survive the round trip.
                Telas.Responde(DialogResult.OK, () => Telas.Chama(visualizador, "LeituraExame"));
                var prova = ((IEnumerable)Telas.Campo<object>(visualizador, "provas")).Cast<Prova>().Single();
                Assert.Equal("Movimentos Sacádicos", prova.Text);
                Assert.Equal(canal, prova.Canal1);
                Assert.Contains("Gênero: F", Telas.Campo<string>(visualizador, "nome"));
            }
            // The file is deleted only after both forms have been disposed.
            File.Delete(arquivo);
        }
    }
}
