using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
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

        /// <summary>Opens Pacientes from the main window and starts an E-Hit exam for a new patient there.</summary>
        static void IniciaExameEHit(TelaAldara tela)
        {
            string nome = "Principal " + Guid.NewGuid().ToString("N");
            new PacientesDAO().InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1970, 1, 1), Sexo = 'M', DataCadastro = DateTime.Today });
            tela.Show();
            Telas.Campo<Button>(tela, "BtPacientes").PerformClick();

            var pacientes = Assert.IsType<FormPacientes>(Telas.Campo<Form>(tela, "activeForm"));
            Assert.Equal("Pacientes", Telas.Campo<Label>(tela, "labelTitulo").Text);

            Telas.Campo<TextBox>(pacientes, "txtBoxBusca").Text = nome;
            Telas.Campo<ComboBox>(pacientes, "comboBoxTipoExame").Text = "E-Hit";
            // Without a module the calibration screen says so.
            Telas.Responde(DialogResult.OK, () => Telas.Clica(pacientes, "btIniciarExame_Click"));
            Assert.True(pacientes.IsDisposed);
        }

        /// <summary>The main window as the program opens it, with its serial number set so Load asks for none.</summary>
        static void NaJanelaPrincipal(Action<TelaAldara> acao)
        {
            var config = new ConfiguracoesSistema();
            string serial = config.GetMySerial(), me = config.GetME();
            config.SetMySerial("SN-TESTE");
            try
            {
                using (var tela = new TelaAldara())
                    acao(tela);
            }
            finally
            {
                config.SetMySerial(serial);
                config.SetME(me);
            }
        }

        [Fact]
        public void JanelaPrincipalAbrePacientesEDeleIniciaOExameEHit()
        {
            NaJanelaPrincipal(tela =>
            {
                IniciaExameEHit(tela);
                Assert.IsType<FormCalibracaoHit>(Telas.Campo<Form>(tela, "activeForm"));
            });
        }

        /// <summary>
        /// The module's frames from its port opening: head still for 6 s, then swinging 16° to the right at
        /// 0.5 Hz for 10 s with the eyes opposite (40 counts a degree on electrode 1, 20 on electrodes 2
        /// and 3), then 12 s the same upwards, then still.
        /// </summary>
        static string QuadrosDeCalibracao()
        {
            var quadros = new StringBuilder();
            void Trecho(double segundos, bool vertical)
            {
                for (int k = 0; k < segundos * 200; k++)
                {
                    double t = k * 0.005, angulo = 8 * (1 - Math.Cos(Math.PI * t)), giro = Math.Round(131 * 8 * Math.PI * Math.Sin(Math.PI * t));
                    double x = vertical ? 0 : angulo, y = vertical ? angulo : 0;
                    quadros.AppendFormat("{0},{1},{2},{3},{4},0,0,0,0\n", Math.Round(-40 * x), Math.Round(-20 * x - 20 * y), Math.Round(20 * x - 20 * y),
                        vertical ? 0 : giro, vertical ? giro : 0);
                }
            }
            quadros.Append(string.Concat(Enumerable.Repeat("0,0,0,0,0,0,0,0,0\n", 1200)));
            Trecho(10, false);
            Trecho(12, true);
            quadros.Append(string.Concat(Enumerable.Repeat("0,0,0,0,0,0,0,0,0\n", 400)));
            return quadros.ToString();
        }

        static void Espera(Func<bool> condicao, int ms)
        {
            var relogio = Stopwatch.StartNew();
            while (!condicao() && relogio.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condicao());
        }

        [Fact]
        public void CalibracaoEHitCompletaLiberaAGravacao()
        {
            string arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, QuadrosDeCalibracao());
            Environment.SetEnvironmentVariable("TELREVEX_PORTAS", arquivo + "|USB\\VID_0483&PID_5740\\1");
            try
            {
                NaJanelaPrincipal(tela =>
                {
                    IniciaExameEHit(tela);
                    var calibracao = Assert.IsType<FormCalibracaoHit>(Telas.Campo<Form>(tela, "activeForm"));
                    var aquisicao = Telas.Campo<AquisicaoSerial>(calibracao, "aquisicaoSerial1");
                    var relogio = Stopwatch.StartNew();
                    Func<bool> ocupado = () => Telas.Campo<bool>(aquisicao, "calibAcelerometroOn");

                    // The module answers and the electrodes' rest is read, then the sensor adjustment, head still.
                    Espera(() => aquisicao.isFenledor && ocupado(), 5000);
                    Espera(() => !ocupado(), 5000);
                    Telas.Clica(calibracao, "btCalibGyro_Click");
                    Espera(() => !ocupado(), 5000);
                    Assert.True(relogio.ElapsedMilliseconds < 5500, "ajuste do sensor fora do repouso");

                    // Horizontal stage, the head swinging from 6 s on: 5 s of countdown, then 5 s recorded.
                    Telas.Clica(calibracao, "btPlayPause_Click");
                    Espera(() => aquisicao.GetStatusCalibracaoHorizontal() || aquisicao.resultadoCalibracaoText != "", 15000);
                    Assert.Equal("", aquisicao.resultadoCalibracaoText);
                    Assert.False(Telas.Campo<Button>(tela, "btTelaMonitoramento").Enabled);

                    // Vertical stage, the head nodding from 16 s on.
                    Telas.Clica(calibracao, "btPlayPause_Click");
                    Espera(() => aquisicao.resultadoCalibracaoText != "", 15000);

                    Assert.StartsWith("Calibração finalizada com sucesso", aquisicao.resultadoCalibracaoText);
                    Assert.InRange(AquisicaoSerial.calibracao.bytesPorGrau1, 0.02, 0.03);
                    Assert.InRange(AquisicaoSerial.calibracao.bytesPorGrauResultanteVertical, 0.02, 0.03);
                    Application.DoEvents();
                    Assert.True(Telas.Campo<Button>(tela, "btTelaMonitoramento").Enabled);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("TELREVEX_PORTAS", null);
                AquisicaoSerial.calibracao.Reset();
                File.Delete(arquivo);
            }
        }
    }
}
