/*
 * Keeps one patient, the row selected in the patient grid and re-read from the database, and
 * drives the rest of the screen from it. Load applies the theme, fills the option lists and binds
 * the patient grid, and each binding raises SelectionChanged, which fills the fields and the
 * footer and reloads that patient's exams. Insert, save and delete each rebind the grid, so they
 * go back through that same path. Exam buttons read the current exam row and either act here
 * (delete, export) or raise one of three events with the ids and exam type. Performers and
 * requesters are kept in step between configuracoesExame and the combo items.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;

namespace TelreVex.View
{
    /// <summary>
    /// Tela de pacientes: cadastro, busca, edição e exclusão de pacientes e, para o paciente
    /// selecionado, a lista dos seus exames, o início de um exame novo, o visualizador, o relatório
    /// e a exportação de um exame Aldara.
    /// </summary>
    public partial class FormPacientes : Form
    {
        private readonly PacientesDAO pacientesDAO = new PacientesDAO();
        private readonly ExamesDAO examesDAO = new ExamesDAO();
        /// <summary>
        /// Holds the performer and requester lists; each add or remove handler updates both this
        /// object and the matching combo.
        /// </summary>
        private readonly ConfiguracoesExame configuracoesExame = new ConfiguracoesExame();
        /// <summary>
        /// Paciente da linha selecionada da lista, lido do banco; null quando nenhuma está.
        /// </summary>
        private Paciente paciente;

        /// <summary>
        /// A TelaAldara troca esta tela por outra dentro de cada handler, então cada evento é a
        /// última coisa que um handler daqui faz.
        /// </summary>
        public delegate void IniciaExame(object source, EventArgs e, int idExame, int idPaciente, string tipoExame);
        /// <summary>
        /// The argument order differs from IniciaExame: exam type first, then patient id, then exam
        /// id. Subscribers must follow it.
        /// </summary>
        public delegate void IniciaRelatorio(object source, EventArgs e, string tipoExame, int idPaciente, int idExame);
        /// <summary>
        /// Raised only after a new exam row has been written and found again. ViewIniciada uses the
        /// same signature for an exam that already exists.
        /// </summary>
        public event IniciaExame ExameIniciado;
        public event IniciaExame ViewIniciada;
        public event IniciaRelatorio AbreRelatorio;

        public FormPacientes()
        {
            InitializeComponent();
            // Set after InitializeComponent so it replaces the title written by the designer.
            this.Text = "Pacientes";
        }

        private void FormPacientes_Load(object sender, EventArgs e)
        {
            LoadTheme();
            // Index 0 gives comboBoxSexo a non-empty Text. LePaciente reads Text[0], which throws
            // on an empty string.
            comboBoxSexo.SelectedIndex = 0;
            comboBoxTipoExame.SelectedIndex = 0;
            comboBoxRealizador.Items.AddRange(configuracoesExame.GetRealizadores().ToArray());
            comboBoxSolicitante.Items.AddRange(configuracoesExame.GetSolicitantes().ToArray());
            // Runs last, so the combos already have values when SelectionChanged writes into them.
            CarregaPacientes();
        }

        private void LoadTheme()
        {
            rodape1.color = ThemeColor.PrimaryColor;
            // Both grids use the same shade derived from the primary color, so their selections
            // look alike.
            dataGridViewPacientes.DefaultCellStyle.SelectionBackColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.5);
            dataGridViewExames.DefaultCellStyle.SelectionBackColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.5);

            // Every themed button is listed here so one loop can set the color. A button left out
            // keeps its designer color.
            Botao[] botoes = { btCadastrar, btSalvar, btExcluirPaciente, btVisualizar, btRelatorio, btExportar, btExcluirExame,
                btAddRealizador, btRemoveRealizador, btAddSolicitante, btRemoveSolicitante, btIniciarExame };
            foreach (Botao botao in botoes)
                botao.MainColor = ThemeColor.PrimaryColor;
            btCadastrar.text = "Cadastrar";
            btSalvar.text = "Salvar alterações";
            btExcluirPaciente.text = "Excluir";
            btVisualizar.text = "Visualizar";
            btRelatorio.text = "Relatorio2";
            btExportar.text = "Exportar";
            btExcluirExame.text = "Excluir";
            btAddRealizador.text = "Mais";
            btRemoveRealizador.text = "Lixeira";
            btAddSolicitante.text = "Mais";
            btRemoveSolicitante.text = "Lixeira";
            btIniciarExame.text = "Iniciar exame";
        }

        #region Pacientes

        /// <summary>
        /// Recarrega a lista com a busca atual; a primeira linha fica selecionada, e
        /// SelectionChanged carrega o paciente e os seus exames.
        /// </summary>
        private void CarregaPacientes()
        {
            // Only an exactly empty box lists everyone; any other text, even spaces, goes through
            // the filter.
            if (txtBoxBusca.Text == "")
                dataGridViewPacientes.DataSource = pacientesDAO.GetPacientes();
            else
                dataGridViewPacientes.DataSource = pacientesDAO.GetPacientesComFiltro(txtBoxBusca.Text);
        }

        private void txtBoxBusca_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke queries the database again and, through SelectionChanged, replaces
            // the fields on screen.
            CarregaPacientes();
        }

        /// <summary>
        /// Lê a linha selecionada, não a atual: ao fechar a tela o Mono limpa a seleção da lista,
        /// e então nenhum paciente é lido.
        /// </summary>
        private void dataGridViewPacientes_SelectionChanged(object sender, EventArgs e)
        {
            // Cleared first, so with no selected row the handlers that check paciente refuse to
            // act and the footer is emptied.
            paciente = null;
            if (dataGridViewPacientes.SelectedRows.Count > 0 && dataGridViewPacientes.SelectedRows[0].DataBoundItem is DataRowView linha)
            {
                // The cell is unboxed, so idpaciente must hold an int or the cast throws.
                paciente = pacientesDAO.GetPacientePorId((int)linha["idpaciente"]);
                txtBoxNome.Text = paciente.Nome;
                dateTimePickerNascimento.Value = paciente.DataNascimento;
                comboBoxSexo.Text = paciente.Sexo.ToString();
                txtBoxCpf.Text = paciente.Cpf;
                txtBoxTelefone.Text = paciente.Telefone;
                txtBoxEmail.Text = paciente.Email;
                txtBoxCidade.Text = paciente.Cidade;
                txtBoxEstado.Text = paciente.Estado;
                // NumericUpDown throws if the value falls outside its Minimum..Maximum range, so
                // stored weight and height must fit the control's limits.
                numericUpDownPeso.Value = (decimal)paciente.Peso;
                numericUpDownAltura.Value = (decimal)paciente.Altura;
                txtBoxHistoriaClinica.Text = paciente.HistoriaClinica;
            }
            rodape1.SetTextoRodape(paciente == null ? "" : "Nome: " + paciente.Nome);
            CarregaExames();
        }

        /// <summary>
        /// Lê os campos da tela; sem nome o paciente é recusado e volta null.
        /// </summary>
        private Paciente LePaciente()
        {
            // Trimming rejects a name of only spaces, and the trimmed name is also the one saved.
            if (txtBoxNome.Text.Trim() == "")
            {
                MessageBox.Show("Informe o nome do paciente.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return new Paciente
            {
                Nome = txtBoxNome.Text.Trim(),
                DataNascimento = dateTimePickerNascimento.Value.Date,
                Sexo = comboBoxSexo.Text[0],
                Cpf = txtBoxCpf.Text,
                Telefone = txtBoxTelefone.Text,
                Email = txtBoxEmail.Text,
                Cidade = txtBoxCidade.Text,
                Estado = txtBoxEstado.Text,
                Peso = (float)numericUpDownPeso.Value,
                Altura = (float)numericUpDownAltura.Value,
                HistoriaClinica = txtBoxHistoriaClinica.Text
            };
        }

        private void btCadastrar_Click(object sender, EventArgs e)
        {
            Paciente novo = LePaciente();
            if (novo == null)
                return;
            // Only a new record gets the current time. btSalvar copies the stored one instead.
            novo.DataCadastro = DateTime.Now;
            pacientesDAO.InserirPaciente(novo);
            CarregaPacientes();
        }

        private void btSalvar_Click(object sender, EventArgs e)
        {
            if (paciente == null)
            {
                MessageBox.Show("Não há nenhum paciente selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Paciente editado = LePaciente();
            if (editado == null)
                return;
            // EditarPaciente grava todas as colunas, a data de cadastro também: mantém a original.
            editado.Id = paciente.Id;
            editado.DataCadastro = paciente.DataCadastro;
            pacientesDAO.EditarPaciente(editado);
            CarregaPacientes();
        }

        private void btExcluirPaciente_Click(object sender, EventArgs e)
        {
            if (paciente == null)
            {
                MessageBox.Show("Não há nenhum paciente selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Deseja realmente excluir o paciente " + paciente.Nome + " e os seus exames?", "Atenção",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                pacientesDAO.DeletarPaciente(paciente.Id);
                CarregaPacientes();
            }
        }

        #endregion

        #region Exames

        private void CarregaExames()
        {
            // With no patient the query uses id 0.
            dataGridViewExames.DataSource = examesDAO.GetExamesPorIdPaciente(paciente == null ? 0 : paciente.Id);
        }

        /// <summary>
        /// Linha atual da lista de exames; avisa e volta null quando não há nenhuma.
        /// </summary>
        private DataRowView ExameSelecionado()
        {
            // Uses the current row, not SelectedRows. With no row, ?. gives null, the pattern
            // fails and the warning is shown.
            if (dataGridViewExames.CurrentRow?.DataBoundItem is DataRowView linha)
                return linha;
            MessageBox.Show("Não há nenhum exame selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return null;
        }

        private void btAddRealizador_Click(object sender, EventArgs e)
        {
            // The combo gets the name only when SetNewRealizador returns true, which keeps both
            // lists in step.
            string nome = comboBoxRealizador.Text.Trim();
            if (configuracoesExame.SetNewRealizador(nome))
                comboBoxRealizador.Items.Add(nome);
            else
                MessageBox.Show("Nome vazio ou já cadastrado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btRemoveRealizador_Click(object sender, EventArgs e)
        {
            string nome = comboBoxRealizador.Text;
            configuracoesExame.RemoveRealizador(nome);
            // Items.Remove does nothing when the text matches no item; the box is then cleared
            // either way.
            comboBoxRealizador.Items.Remove(nome);
            comboBoxRealizador.Text = "";
        }

        private void btAddSolicitante_Click(object sender, EventArgs e)
        {
            string nome = comboBoxSolicitante.Text.Trim();
            if (configuracoesExame.SetNewSolicitante(nome))
                comboBoxSolicitante.Items.Add(nome);
            else
                MessageBox.Show("Nome vazio ou já cadastrado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btRemoveSolicitante_Click(object sender, EventArgs e)
        {
            string nome = comboBoxSolicitante.Text;
            configuracoesExame.RemoveSolicitante(nome);
            comboBoxSolicitante.Items.Remove(nome);
            comboBoxSolicitante.Text = "";
        }

        /// <summary>
        /// Grava o exame antes do evento, porque a calibração e as provas escrevem nele pelo id.
        /// InserirExame não devolve o id: o exame novo é o último (maior id) do paciente, e a lista
        /// que não cresceu quer dizer que a gravação falhou.
        /// </summary>
        private void btIniciarExame_Click(object sender, EventArgs e)
        {
            if (paciente == null)
            {
                MessageBox.Show("Não há nenhum paciente selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Read once and used for both the insert and the event, so the two always agree.
            string tipoExame = comboBoxTipoExame.Text;
            // Count taken before the insert. For example, 3 before and 3 after means the write
            // failed; 4 means the new row is present.
            int totalExames = examesDAO.GetExamesPorIdPaciente(paciente.Id).Rows.Count;
            // Performer and requester are taken as typed, so they may be empty or not in the
            // lists.
            examesDAO.InserirExame(new Exame
            {
                IdPaciente = paciente.Id,
                DataExame = DateTime.Now,
                TipoExame = tipoExame,
                Realizador = comboBoxRealizador.Text,
                Solicitante = comboBoxSolicitante.Text
            });
            DataTable exames = examesDAO.GetExamesPorIdPaciente(paciente.Id);
            if (exames.Rows.Count == totalExames)
            {
                MessageBox.Show("Não foi possível iniciar o exame.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int idExame = (int)exames.Rows[exames.Rows.Count - 1]["idexame"];
            ExameIniciado?.Invoke(this, new EventArgs(), idExame, paciente.Id, tipoExame);
        }

        private void btVisualizar_Click(object sender, EventArgs e)
        {
            DataRowView exame = ExameSelecionado();
            // The patient id comes from paciente, because the exam grid only lists exams of the
            // selected patient.
            if (exame != null)
                ViewIniciada?.Invoke(this, new EventArgs(), (int)exame["idexame"], paciente.Id, exame["tipoexame"].ToString());
        }

        private void btRelatorio_Click(object sender, EventArgs e)
        {
            DataRowView exame = ExameSelecionado();
            if (exame != null)
                AbreRelatorio?.Invoke(this, new EventArgs(), exame["tipoexame"].ToString(), paciente.Id, (int)exame["idexame"]);
        }

        private void btExportar_Click(object sender, EventArgs e)
        {
            DataRowView exame = ExameSelecionado();
            if (exame == null)
                return;
            // O arquivo .FENLEDOR guarda só as provas do Aldara.
            if (!string.Equals(exame["tipoexame"].ToString(), "Aldara"))
            {
                MessageBox.Show("Somente exames Aldara podem ser exportados.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // Filter takes the form "description|pattern"; DefaultExt adds the extension when
                // the user leaves it off.
                saveFileDialog.Filter = "FENLEDOR files(*.FENLEDOR) | *.FENLEDOR";
                saveFileDialog.DefaultExt = "FENLEDOR";
                // Cancelling the dialog exports nothing.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    ExportaExame((int)exame["idexame"], saveFileDialog.FileName);
            }
        }

        private void ExportaExame(int idExame, string path)
        {
            // Save reports success as a bool, which picks the message shown.
            if (new ExameIVD(paciente.Id, idExame).Save(path))
                MessageBox.Show("Exame exportado com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Não foi possível exportar o exame.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btExcluirExame_Click(object sender, EventArgs e)
        {
            DataRowView exame = ExameSelecionado();
            // && short-circuits, so without an exam no confirmation is asked.
            if (exame != null && MessageBox.Show("Deseja realmente excluir o exame " + exame["idexame"] + "?", "Atenção",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                examesDAO.ExcluirExame((int)exame["idexame"]);
                // Only the exam grid is reloaded; the patient and its fields stay as they are.
                CarregaExames();
            }
        }

        #endregion
    }
}
