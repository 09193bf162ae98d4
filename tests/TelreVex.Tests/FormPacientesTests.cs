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
            var tela = new FormPacientes { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            var painel = new Form { ClientSize = new System.Drawing.Size(876, 617) };
            painel.Controls.Add(tela);
            painel.Show();
            tela.Show();
            tela.Disposed += (s, e) => painel.Dispose();
            Controle<TextBox>(tela, "txtBoxBusca").Text = busca;
            return tela;
        }

        static T Controle<T>(Form tela, string nome) => (T)tela.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tela);

        static void Chama(Form tela, string metodo, params object[] args) =>
            tela.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, args);

        static void Clica(Form tela, string handler) => Chama(tela, handler, null, EventArgs.Empty);

        // Answers every message box the action shows and returns their titles, so no modal box blocks a test.
        static List<string> Responde(DialogResult resposta, Action acao)
        {
            var titulos = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                    {
                        titulos.Add(caixa.Text);
                        caixa.DialogResult = resposta;
                    }
                };
                timer.Start();
                acao();
            }
            return titulos;
        }

        int NovoPaciente(string nome, DateTime cadastro)
        {
            pacientes.InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1970, 5, 20), Sexo = 'F', DataCadastro = cadastro });
            return (int)pacientes.GetPacientesComFiltro(nome).Rows[0]["idpaciente"];
        }

        int NovoExame(int idPaciente, string tipo)
        {
            exames.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = DateTime.Now, TipoExame = tipo });
            DataTable lista = exames.GetExamesPorIdPaciente(idPaciente);
            return (int)lista.Rows[lista.Rows.Count - 1]["idexame"];
        }

        [Fact]
        public void PacienteCadastradoBuscadoEditadoEExcluido()
        {
            string prefixo = "Tela " + Guid.NewGuid().ToString("N");
            int idAntigo = NovoPaciente(prefixo + " Antigo", new DateTime(2020, 1, 2));
            using (FormPacientes tela = AbreTela(""))
            {
                Controle<TextBox>(tela, "txtBoxNome").Text = prefixo + " Novo";
                Controle<DateTimePicker>(tela, "dateTimePickerNascimento").Value = new DateTime(1990, 7, 8);
                Controle<ComboBox>(tela, "comboBoxSexo").Text = "F";
                Controle<NumericUpDown>(tela, "numericUpDownPeso").Value = 70;
                Controle<TextBox>(tela, "txtBoxHistoriaClinica").Text = "Vertigem";
                Clica(tela, "btCadastrar_Click");
                Paciente novo = pacientes.GetPacientePorId((int)pacientes.GetPacientesComFiltro(prefixo + " Novo").Rows[0]["idpaciente"]);
                Assert.Equal((new DateTime(1990, 7, 8), 'F', 70f, "Vertigem", DateTime.Today), (novo.DataNascimento, novo.Sexo, novo.Peso, novo.HistoriaClinica, novo.DataCadastro));

                Controle<TextBox>(tela, "txtBoxBusca").Text = prefixo;
                var grade = Controle<DataGridView>(tela, "dataGridViewPacientes");
                Assert.Equal(new[] { idAntigo, novo.Id }, grade.Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells[0].Value));
                Assert.Equal(prefixo + " Antigo", Controle<TextBox>(tela, "txtBoxNome").Text);

                Controle<TextBox>(tela, "txtBoxTelefone").Text = "5551234";
                Clica(tela, "btSalvar_Click");
                Paciente editado = pacientes.GetPacientePorId(idAntigo);
                Assert.Equal(("5551234", new DateTime(2020, 1, 2)), (editado.Telefone, editado.DataCadastro));

                Assert.Equal(new[] { "Atenção" }, Responde(DialogResult.Yes, () => Clica(tela, "btExcluirPaciente_Click")));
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
                Controle<TextBox>(tela, "txtBoxNome").Text = "  ";
                Controle<TextBox>(tela, "txtBoxCpf").Text = nome;
                Assert.Equal(new[] { "Atenção" }, Responde(DialogResult.OK, () => Clica(tela, "btCadastrar_Click")));
                Assert.Equal(new[] { "Atenção" }, Responde(DialogResult.OK, () => Clica(tela, "btSalvar_Click")));
                Assert.DoesNotContain(pacientes.GetPacientes().Rows.Cast<DataRow>(), r => Equals(r["cpf"], nome));
                Assert.Equal(nome, pacientes.GetPacientePorId(id).Nome);

                Responde(DialogResult.No, () => Clica(tela, "btExcluirPaciente_Click"));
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
                var realizador = Controle<ComboBox>(tela, "comboBoxRealizador");
                realizador.Text = "Dr " + nome;
                Controle<ComboBox>(tela, "comboBoxTipoExame").Text = "E-Hit";
                var eventos = new List<(int, int, string)>();
                tela.ExameIniciado += (s, e, idExame, id, tipo) => eventos.Add((idExame, id, tipo));
                Clica(tela, "btAddRealizador_Click");
                bool naLista = realizador.Items.Contains("Dr " + nome) && new ConfiguracoesExame().GetRealizadores().Contains("Dr " + nome);
                try { Clica(tela, "btIniciarExame_Click"); }
                finally { Clica(tela, "btRemoveRealizador_Click"); } // puts the setting back
                Assert.True(naLista);
                Assert.DoesNotContain("Dr " + nome, realizador.Items.Cast<string>());
                Assert.DoesNotContain("Dr " + nome, new ConfiguracoesExame().GetRealizadores());

                DataRow linha = exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Last();
                Assert.Equal(new[] { ((int)linha["idexame"], idPaciente, "E-Hit") }, eventos);
                Assert.Equal(("E-Hit", "Dr " + nome), ((string)linha["tipoexame"], (string)linha["realizador"]));

                Chama(tela, "CarregaExames");
                Responde(DialogResult.Yes, () => Clica(tela, "btExcluirExame_Click"));
                Assert.Equal(new[] { linha["idexame"] }, exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Select(r => r["idexame"]));
            }
        }

        [Fact]
        public void ExameNaoGravadoNaoIniciaEHitNaoExportaExclusaoCancelada()
        {
            string nome = "Tela " + Guid.NewGuid().ToString("N");
            int idPaciente = NovoPaciente(nome, DateTime.Today);
            NovoExame(idPaciente, "E-Hit");
            using (FormPacientes tela = AbreTela(nome))
            {
                Assert.Equal(new[] { "Atenção" }, Responde(DialogResult.OK, () => Clica(tela, "btExportar_Click")));
                Responde(DialogResult.No, () => Clica(tela, "btExcluirExame_Click"));
                Assert.Equal(1, exames.GetExamesPorIdPaciente(idPaciente).Rows.Count);

                // The patient row is gone, so the exam insert fails.
                pacientes.DeletarPaciente(idPaciente);
                bool iniciado = false;
                tela.ExameIniciado += (s, e, idExame, id, tipo) => iniciado = true;
                Assert.Equal(new[] { "Atenção" }, Responde(DialogResult.OK, () => Clica(tela, "btIniciarExame_Click")));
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
            exames.InserirProvaAoExame(new MovimentosSacadicosDAO { Text = "Movimentos Sacádicos", Canal1 = canal, Canal2 = canal, Canal3 = canal, CanalReferencia = canal, Times = canal, TipoAnalise = "" }, idExame, idPaciente);
            string arquivo = Path.Combine(Path.GetTempPath(), nome + ".FENLEDOR");
            using (FormPacientes tela = AbreTela(nome))
            {
                var eventos = new List<object>();
                tela.ViewIniciada += (s, e, ie, ip, tipo) => eventos.Add((ie, ip, tipo));
                tela.AbreRelatorio += (s, e, tipo, ip, ie) => eventos.Add((tipo, ip, ie));
                Clica(tela, "btVisualizar_Click");
                Clica(tela, "btRelatorio_Click");
                Assert.Equal(new object[] { (idExame, idPaciente, "Aldara"), ("Aldara", idPaciente, idExame) }, eventos);

                Assert.Equal(new[] { "Informação" }, Responde(DialogResult.OK, () => Chama(tela, "ExportaExame", idExame, arquivo)));
            }
            using (var visualizador = new FormVisualizador(arquivo))
            {
                Responde(DialogResult.OK, () => Chama(visualizador, "LeituraExame"));
                var prova = ((IEnumerable)Controle<object>(visualizador, "provas")).Cast<Prova>().Single();
                Assert.Equal("Movimentos Sacádicos", prova.Text);
                Assert.Equal(canal, prova.Canal1);
                Assert.Contains("Gênero: F", Controle<string>(visualizador, "nome"));
            }
            File.Delete(arquivo);
        }
    }
}
