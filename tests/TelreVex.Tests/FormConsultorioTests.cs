/*
 * Checks the settings screen's header button, which opens the clinic form. A name typed there and
 * a removed logo must be stored, while fields left untouched keep their stored values. A known
 * phone and logo are stored first, so kept fields can be told apart from cleared ones. The clinic
 * data read at the start is written back in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormConsultorioTests
    {
        [Fact]
        public void DadosSalvosPeloBotaoDasConfiguracoesVaoParaOProximoConsultorio()
        {
            var original = new Consultorio();
            string nome = "Clínica " + Guid.NewGuid().ToString("N");
            try
            {
                var antes = new Consultorio { Telefone = "11 5555-0000", Logo = "logo.png" };
                antes.SetConsultorio();
                string mensagem = null;
                // The steps are handed over before the click below that opens the clinic form, so
                // they act on that form once it is up. The second step records the message text
                // and closes the message.
                Telas.Passos(
                    () =>
                    {
                        var form = Telas.Aberta<FormConsultorio>();
                        Telas.Campo<TextBox>(form, "txtNome").Text = nome;
                        Telas.Clica(form, "btRemoverLogo_Click");
                        Telas.Clica(form, "btSalvar_Click");
                    },
                    () => { mensagem = Telas.Mensagem()?.Text; Telas.Mensagem()?.Close(); });
                Telas.Clica(new FormConfiguracoes(0, 0), "btAlterarCabecalho_Click");

                Assert.Null(Telas.Erro);
                Assert.NotNull(mensagem);
                Assert.Empty(Application.OpenForms.OfType<FormConsultorio>());
                var salvo = new Consultorio();
                Assert.Equal(nome, salvo.Nome);
                // Fields left untouched keep what was stored; the removed logo is stored empty.
                Assert.Equal("11 5555-0000", salvo.Telefone);
                Assert.Equal("", salvo.Logo);
            }
            finally
            {
                original.SetConsultorio();
            }
        }
    }
}
