/*
 * Shows the generated PDF report for one exam beside two editable boxes, the exam's final comment
 * and the patient's clinical history, plus a list of predefined comments. On load it reads the
 * stored comment and history, fills the predefined list and builds the report with the Aldara or
 * Hit generator, chosen by exam type, then opens the resulting file in the viewer. Each save
 * writes the edited text through the exam or patient DAO first and only then regenerates and
 * reopens the report, so the viewer shows the saved value. The predefined list is reloaded
 * whenever the add-comment dialog raises its change event.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using PdfiumViewer;
using TelreVex.Controller;
using TelreVex.DAO;

namespace TelreVex.View
{
    public partial class FormRelatorio : Form
    {
        /// <summary>
        /// Set once in the constructor; every DAO call and report generation in this form uses this
        /// exam and patient pair.
        /// </summary>
        private readonly int idExame;
        private readonly int idPaciente;
        private readonly string tipoExame;
        private readonly ExamesDAO examesDAO = new ExamesDAO();
        private readonly PacientesDAO pacientesDAO = new PacientesDAO();
        /// <summary>
        /// Supplies the titles shown in the predefined list and the description looked up by a
        /// selected title.
        /// </summary>
        private ConfiguracoesRelatorio configuracoes = new ConfiguracoesRelatorio();
        
        public FormRelatorio(int idPaciente, int idExame, string tipoExame)
        {
            InitializeComponent();
            this.Text = "Relatório";
            this.idPaciente = idPaciente;
            this.idExame = idExame;
            this.tipoExame = tipoExame;
            // Overrides the designer setting, which hides the toolbar.
            pdfViewer.ShowToolbar = true;
        }


        private async void FormRelatorio_Load(object sender, EventArgs e)
        {
            LoadTheme();
            string path = string.Empty;

            // All reads, control updates and report generation run inside Invoke, so they execute
            // on the UI thread, where controls may be touched. The background task only adds the
            // 100 ms delay before that work starts.
            await Task.Run(async () =>
            {
                await Task.Delay(100);
                this.Invoke((MethodInvoker)delegate
                {
                    string comentarioFinal = examesDAO.GetComentarioFinalExamePorIdExame(idExame);
                    txtBoxComentarios.Text = comentarioFinal;
                    // Fills the predefined comment list on first display.
                    CarregaComentariosFinais();

                    string historiaClinica = pacientesDAO.GetHistoriaClinicaPacientePorId(idPaciente);
                    txtBoxHistClinica.Text = historiaClinica;

                    // The comparison is ordinal and case-sensitive, so only the exact string
                    // "Aldara" picks the Aldara generator. Any other value, including null, builds
                    // the Hit report.
                    if (string.Equals(tipoExame, "Aldara"))
                        path = new GeraRelatorioAldara(idPaciente, idExame).Start();
                    else
                        path = new GeraRelatorioHit(idPaciente, idExame).Start();

                    Open(path);
                });                
            });
        }
        /// <summary>
        /// Replaces the designer placeholder text on each custom button and gives them all the
        /// theme's primary color.
        /// </summary>
        private void LoadTheme()
        {
            btSalvarHist.MainColor = ThemeColor.PrimaryColor;
            btSalvarHist.text = "Salvar alterações";

            btSalvar.MainColor = ThemeColor.PrimaryColor;
            btSalvar.text = "Salvar alterações";

            btAdicionarComentarios.MainColor = ThemeColor.PrimaryColor;
            btAdicionarComentarios.text = "+";

            btSetComentarioNoRelatorio.MainColor = ThemeColor.PrimaryColor;
            btSetComentarioNoRelatorio.text = "Inserir";            
        }

        /// <summary>
        /// An empty path or a missing file shows a generic warning, and any exception while reading
        /// or parsing shows "report not found". In both cases the viewer keeps whatever document it
        /// already had.
        /// </summary>
        private void Open(string path)
        {
            try
            {
                if (path != "" && File.Exists(path))
                {
                    // ReadAllBytes closes the file before returning, so the loaded document works
                    // from the in-memory copy rather than the file on disk.
                    byte[] fileBytes = File.ReadAllBytes(path); 
                    MemoryStream stream = new MemoryStream(fileBytes);
                    PdfDocument document = PdfDocument.Load(stream);
                    pdfViewer.Document = document;
                }
                else
                    MessageBox.Show("Algo deu errado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);                
            }
            catch
            {
                MessageBox.Show("Relatório não encontrado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Releases the loaded PDF document first, then the viewer, then the form itself.
        /// </summary>
        private void FormRelatorio_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (pdfViewer.Document != null)
            {
                pdfViewer.Document.Dispose();
            }
            pdfViewer.Dispose();
            Dispose();
        }

        private void btSalvar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente inserir/alterar o comentário no relatório?", "Atenção",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                EditarComentario();
        }

        private void btAdicionarComentarios_Click(object sender, EventArgs e)
        {            
            // The handler is attached before ShowDialog, so changes saved while the modal dialog
            // is open refresh this form's list.
            FormAddComentarioFinal formAddComentarioFinal = new FormAddComentarioFinal();
            formAddComentarioFinal.Configuracao_Alterada +=
               new FormAddComentarioFinal.Configuracao_Changed(Form_Configuracao_Alterada);
            formAddComentarioFinal.ShowDialog();
        }
        private void Form_Configuracao_Alterada(object source, EventArgs e)
        {
            CarregaComentariosFinais();
        }
        private void CarregaComentariosFinais()
        {
            // Clearing first means repeated reloads replace the entries instead of appending
            // duplicates.
            listBoxComentariosPredefinidos.Items.Clear();
            var comentarios = configuracoes.GetTituloComentariosFinais();
            foreach (var comentario in comentarios)
            {
                listBoxComentariosPredefinidos.Items.Add(comentario);
            }          
        }

        private void btSetComentarioNoRelatorio_Click(object sender, EventArgs e)
        {
            SetComentarioPredefinido();
        }

        private void SetComentarioPredefinido()
        {
            // Requires a selection with non-empty text; otherwise only a warning is shown and
            // nothing is saved.
            if (listBoxComentariosPredefinidos.SelectedItem != null && !string.Equals(listBoxComentariosPredefinidos.SelectedItem.ToString(),""))
            {
                if (MessageBox.Show("Deseja realmente inserir/alterar o comentário no relatório?", "Atenção",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Overwrites whatever the user typed in the comment box with the stored
                    // description for the selected title, then saves it through the same path as a
                    // manual edit.
                    txtBoxComentarios.Text = configuracoes.GetDescricaoComentario(listBoxComentariosPredefinidos.SelectedItem.ToString());
                    EditarComentario();
                }
            }
            else
                MessageBox.Show("Não há nenhum comentário selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Saves the comment before regenerating, so the new report includes it. The success
        /// message appears after Open even if Open showed its own warning.
        /// </summary>
        private void EditarComentario()
        {
            string path = "";
            string comentario = txtBoxComentarios.Text;
            examesDAO.InserirComentarioExame(idExame, idPaciente, comentario);

            // Same exam-type choice as on load, so the regenerated report matches the one first
            // shown.
            if (string.Equals(tipoExame, "Aldara"))
            {
                path = new GeraRelatorioAldara(idPaciente, idExame).Start();
                Open(path);
                System.Windows.Forms.MessageBox.Show("Comentário alterado com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                path = new GeraRelatorioHit(idPaciente, idExame).Start();
                Open(path);
                System.Windows.Forms.MessageBox.Show("Comentário alterado com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btSalvarHist_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente inserir/alterar a história clínica no relatório?", "Atenção",
              MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {            
                EditarHistoriaClinica();
            }
        }

        /// <summary>
        /// Same save, regenerate and reopen order as EditarComentario, but writes the history
        /// through the patient DAO, keyed only by patient id.
        /// </summary>
        private void EditarHistoriaClinica()
        {
            string path = "";
            string historiaClinica = txtBoxHistClinica.Text;
            pacientesDAO.EditarHistoriaClinicaPacientePorId(idPaciente, historiaClinica);

            if (string.Equals(tipoExame, "Aldara"))
            {
                path = new GeraRelatorioAldara(idPaciente, idExame).Start();
                Open(path);
                System.Windows.Forms.MessageBox.Show("História clínica alterada com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                path = new GeraRelatorioHit(idPaciente, idExame).Start();
                Open(path);
                System.Windows.Forms.MessageBox.Show("História clínica alterada com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
