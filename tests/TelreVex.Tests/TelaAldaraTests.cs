using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class TelaAldaraTests
    {
        [Fact]
        public void InicioComAsConfiguracoesEntreguesNaoPassaDasVerificacoes()
        {
            // The program as shipped: rental date past, no vendor server. The checks warn and end it.
            string pasta = AppDomain.CurrentDomain.BaseDirectory;
            string configuracoes = Path.Combine(pasta, "TelreVex.exe.config");
            string antes = File.ReadAllText(configuracoes);
            var inicio = new ProcessStartInfo("mono", "TelreVex.exe") { WorkingDirectory = pasta, UseShellExecute = false };

            using (Process programa = Process.Start(inicio))
            {
                bool terminou = programa.WaitForExit(30000);
                if (!terminou) programa.Kill();

                Assert.True(terminou);
            }
            // The main window records this machine's fingerprint (ME) when it loads: it never did.
            Assert.Equal(antes, File.ReadAllText(configuracoes));
        }

        [Fact]
        public void JanelaPrincipalAbrePacientesEDeleIniciaOExameEHit()
        {
            var config = new ConfiguracoesSistema();
            string serial = config.GetMySerial(), me = config.GetME();
            string nome = "Principal " + Guid.NewGuid().ToString("N");
            new PacientesDAO().InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1970, 1, 1), Sexo = 'M', DataCadastro = DateTime.Today });
            config.SetMySerial("SN-TESTE"); // otherwise Load asks for it in a modal dialog
            try
            {
                using (var tela = new TelaAldara())
                {
                    tela.Show();
                    Telas.Campo<Button>(tela, "BtPacientes").PerformClick();

                    var pacientes = Assert.IsType<FormPacientes>(Telas.Campo<Form>(tela, "activeForm"));
                    Assert.Equal("Pacientes", Telas.Campo<Label>(tela, "labelTitulo").Text);

                    Telas.Campo<TextBox>(pacientes, "txtBoxBusca").Text = nome;
                    Telas.Campo<ComboBox>(pacientes, "comboBoxTipoExame").Text = "E-Hit";
                    // No module is connected, so the calibration screen says so.
                    Telas.Responde(DialogResult.OK, () => Telas.Clica(pacientes, "btIniciarExame_Click"));

                    Assert.IsType<FormCalibracaoHit>(Telas.Campo<Form>(tela, "activeForm"));
                    Assert.True(pacientes.IsDisposed);
                }
            }
            finally
            {
                config.SetMySerial(serial);
                config.SetME(me);
            }
        }
    }
}
