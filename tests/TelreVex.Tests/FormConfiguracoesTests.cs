/*
 * Checks that saving the settings screen after changing one exam timing stores the new value and
 * leaves the pendulum frequency as it was. The stored settings are read first and written back in
 * the finally block, so the shared configuration is put back even when an assertion fails.
 */
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormConfiguracoesTests
    {
        [Fact]
        public void ConfiguracoesDasProvasSalvasMantemAFrequenciaPendular()
        {
            var original = new ConfiguracoesAldara();
            try
            {
                using (var tela = new FormConfiguracoes(0, 0))
                {
                    tela.Show();
                    Telas.Campo<ComboBox>(tela, "comboBoxTempoNistagmoOA").Text = "30";
                    // Confirms the change, then closes the notice of success.
                    Assert.Equal(new[] { "Atenção", "Sucesso" }, Telas.Responde(DialogResult.Yes, () => Telas.Clica(tela, "BtSalvar_Click")));
                }

                // A fresh ConfiguracoesAldara reads what the screen saved, so the asserts check
                // stored values rather than the screen's own fields.
                var salvas = new ConfiguracoesAldara();
                Assert.Equal(30, salvas.TempoNistagmoOA);
                Assert.Equal(original.FrequenciaPendular, salvas.FrequenciaPendular);
            }
            finally
            {
                original.SetConfiguracoesAldara();
            }
        }
    }
}
