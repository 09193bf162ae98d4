/*
 * Checks the serial-number prompt as a modal dialog. A blank serial is refused with a message and
 * the dialog stays open; a real serial is then stored and the dialog returns Yes. The stored
 * serial is read first and restored in finally.
 */
using System;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormSetSerialNumberTests
    {
        [Fact]
        public void SerialEmBrancoERecusadoEDepoisSalvoComYes()
        {
            var config = new ConfiguracoesSistema();
            string anterior = config.GetMySerial();
            string serial = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            bool recusado = false, continuouAberto = false;
            // As TelaAldara_Load opens it: modal, only Yes counts.
            var form = new FormSetSerialNumber();
            try
            {
                // ShowDialog blocks, so these steps are queued first and run in order inside its
                // message loop. The second step records and closes the refusal message before the
                // third enters the real serial.
                Telas.Passos(
                    () => { Telas.Campo<TextBox>(form, "txtSerial").Text = "   "; Telas.Clica(form, "btConfirmar_Click"); },
                    () => { recusado = Telas.Mensagem() != null; Telas.Mensagem()?.Close(); },
                    () => { continuouAberto = form.Visible; Telas.Campo<TextBox>(form, "txtSerial").Text = serial; Telas.Clica(form, "btConfirmar_Click"); });
                DialogResult resultado = form.ShowDialog();

                Assert.Null(Telas.Erro);
                Assert.True(recusado);
                Assert.True(continuouAberto);
                Assert.Equal(DialogResult.Yes, resultado);
                Assert.Equal(serial, config.GetMySerial());
            }
            finally
            {
                config.SetMySerial(anterior);
            }
        }
    }
}
