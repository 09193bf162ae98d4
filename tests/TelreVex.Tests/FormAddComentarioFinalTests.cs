/*
 * Exercises FormAddComentarioFinal, the dialog that saves and removes final comments. It checks
 * the dialog against ConfiguracoesRelatorio, the store the dialog writes, and against
 * FormRelatorio's list, which must follow that store. Each title carries eight hex digits from a
 * new GUID so it cannot match a comment already stored. A finally block removes what the test
 * saved, since the store outlives the test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormAddComentarioFinalTests
    {
        /// <summary>Saves through the dialog; a message box it opens is closed by the steps, or by the last one.</summary>
        static void Salva(Form form, string titulo, string texto, params Action[] passos)
        {
            Telas.Passos(passos);
            Telas.Campo<TextBox>(form, "txtTitulo").Text = titulo;
            Telas.Campo<TextBox>(form, "txtDescricao").Text = texto;
            Telas.Clica(form, "btSalvar_Click");
        }

        [Fact]
        public void ComentarioSalvoERemovidoNoDialogoAtualizaAListaDoRelatorio()
        {
            string titulo = "Normal " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The report is only constructed: its Load would build a PDF from a database exam.
            var relatorio = new FormRelatorio(0, 0, "E-Hit");
            var lista = Telas.Campo<ListBox>(relatorio, "listBoxComentariosPredefinidos");
            bool apareceu = false;
            string texto = null;
            try
            {
                // The steps are queued before the click that opens the dialog. The first step
                // saves, then checks the report's list and the stored text while the dialog is
                // still open, then removes the comment. The second answers the removal's question
                // with Yes, and the third closes the dialog so the click returns.
                Telas.Passos(
                    () =>
                    {
                        var form = Telas.Aberta<FormAddComentarioFinal>();
                        Telas.Campo<TextBox>(form, "txtTitulo").Text = titulo;
                        Telas.Campo<TextBox>(form, "txtDescricao").Text = "Exame dentro da normalidade.";
                        Telas.Clica(form, "btSalvar_Click");
                        apareceu = lista.Items.Contains(titulo);
                        texto = new ConfiguracoesRelatorio().GetDescricaoComentario(titulo);
                        Telas.Campo<ListBox>(form, "listBoxComentarios").SelectedItem = titulo;
                        Telas.Clica(form, "btRemover_Click");
                    },
                    () => Telas.Mensagem().DialogResult = DialogResult.Yes,
                    () => Telas.Aberta<FormAddComentarioFinal>().Close());
                Telas.Clica(relatorio, "btAdicionarComentarios_Click");

                Assert.Null(Telas.Erro);
                Assert.True(apareceu);
                Assert.Equal("Exame dentro da normalidade.", texto);
                // After removal, the title must be gone from both the report's list and the store.
                Assert.DoesNotContain(titulo, lista.Items.Cast<string>());
                Assert.DoesNotContain(titulo, new ConfiguracoesRelatorio().GetTituloComentariosFinais());
            }
            finally
            {
                new ConfiguracoesRelatorio().RemoveComentario(titulo);
            }
        }

        [Fact]
        public void TitulosParecidosFicamSeparadosETextoComSeparadorERecusado()
        {
            string titulo = "Normal " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var form = new FormAddComentarioFinal();
            form.Show();
            try
            {
                // The first title begins with the second, so saving the shorter title must neither
                // match nor overwrite the longer one.
                Salva(form, titulo + " com ressalvas", "Ganho limítrofe.");
                Salva(form, titulo, "Ganhos normais.");
                // Saving the same title again must replace its text rather than add a second
                // entry; the two-element assertion below checks this.
                Salva(form, titulo, "Ganhos normais bilateralmente.");
                bool recusado = false;
                // A description holding ';' must be refused with a message box. This step records
                // whether one appeared and closes it, with ?. covering the case of none.
                Salva(form, titulo + " B", "Lateral; anterior", () => { recusado = Telas.Mensagem() != null; Telas.Mensagem()?.Close(); });

                var config = new ConfiguracoesRelatorio();
                Assert.True(recusado);
                // Exactly these two titles, in save order, so neither the repeated save nor the
                // refused "B" title added an entry.
                Assert.Equal(new[] { titulo + " com ressalvas", titulo }, config.GetTituloComentariosFinais().Where(t => t.StartsWith(titulo)));
                Assert.Equal("Ganho limítrofe.", config.GetDescricaoComentario(titulo + " com ressalvas"));
                Assert.Equal("Ganhos normais bilateralmente.", config.GetDescricaoComentario(titulo));
            }
            finally
            {
                form.Close();
                new ConfiguracoesRelatorio().RemoveComentario(titulo + " com ressalvas");
                new ConfiguracoesRelatorio().RemoveComentario(titulo);
            }
        }
    }
}
