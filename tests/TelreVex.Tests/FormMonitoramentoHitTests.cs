using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Speech.Recognition;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    /// <summary>
    /// The E-Hit recording screen fed by the serial stand-in: the test writes the module's frames (one every
    /// 5 ms), with the head first held in a plane's window for the 2 s the module needs to choose it. The
    /// screen's velocities come from the host's clock in whole ms, so a gain read from the frames is within
    /// about 0.1 of the gain written in them (more with the machine busy).
    /// </summary>
    public class FormMonitoramentoHitTests : IDisposable
    {
        readonly string arquivoQuadros = Path.GetTempFileName();
        readonly string portaOriginal = AquisicaoSerial.indexPort;
        readonly ExamesDAO examesDAO = new ExamesDAO();
        readonly StringBuilder quadros = new StringBuilder();
        double olhoX, olhoY; //Posição dos olhos em graus

        public void Dispose()
        {
            File.Delete(arquivoQuadros);
            AquisicaoSerial.indexPort = portaOriginal;
            AquisicaoSerial.calibracaoFinalizada = false;
            AquisicaoSerial.calibracao.Reset();
            Avine.SetAvineState(false);
            Avine.SetAvineOnline(false);
        }

        // Frames with the calibration model of the module at 0.025°/count: electrode 1 = 40·eyeX,
        // electrodes 2 and 3 = ±20·eyeX + 20·eyeY, gyro = 131·head velocity. The eyes move against the head
        // with the given gain, plus a saccade of the given degrees a line.
        void Linhas(int n, Func<int, double> velocidade, bool vertical, double ganho, double sacada = 0)
        {
            for (int k = 0; k < n; k++)
            {
                double vx = vertical ? 0 : velocidade(k), vy = vertical ? velocidade(k) : 0;
                olhoX -= ganho * vx * 0.005 + (vertical ? 0 : sacada);
                olhoY -= ganho * vy * 0.005 + (vertical ? sacada : 0);
                quadros.AppendFormat("{0},{1},{2},{3},{4},0,0,0,0\n", Math.Round(40 * olhoX), Math.Round(20 * olhoX + 20 * olhoY),
                    Math.Round(-20 * olhoX + 20 * olhoY), Math.Round(131 * vx), Math.Round(131 * vy));
            }
        }

        // A head impulse of the given peak (°/s, signed), then a slow return below the trigger, 0.8 s in all;
        // a corrective saccade of the given degrees starts 100 ms after the impulse, lasting 40 ms.
        void Impulso(double pico, bool vertical, double ganho, double sacada = 0)
        {
            Linhas(20, k => 0, vertical, ganho);
            Linhas(30, k => pico * Math.Sin(Math.PI * (k + 1) / 31), vertical, ganho);
            double retorno = -Enumerable.Range(1, 30).Sum(j => pico * Math.Sin(Math.PI * j / 31)) / 100;
            Linhas(20, k => retorno, vertical, ganho);
            Linhas(8, k => retorno, vertical, ganho, Math.Sign(pico) * sacada / 8);
            Linhas(72, k => retorno, vertical, ganho);
            Linhas(10, k => 0, vertical, ganho);
        }

        // Records the frames with the calibration of "Calibração Auto", as the screen is opened after it.
        FormMonitoramentoHit Grava(int idExame, int idPaciente, int impulsos)
        {
            File.WriteAllText(arquivoQuadros, quadros.ToString());
            AquisicaoSerial.indexPort = arquivoQuadros;
            AquisicaoSerial.calibracao.SetPadrao();

            var form = new FormMonitoramentoHit(idExame, idPaciente);
            form.Show();
            Telas.Clica(form, "btPlayPause_Click");
            var relogio = Stopwatch.StartNew();
            while (Telas.Campo<Dictionary<string, ProvaHit>>(form, "provasHit").Values.Sum(p => p.hits.Count) < impulsos && relogio.ElapsedMilliseconds < 15000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Telas.Clica(form, "btPlayPause_Click");
            return form;
        }

        // A patient and an E-Hit exam of its own.
        (int, int) NovoExame()
        {
            var pacientes = new PacientesDAO();
            string nome = "Paciente E-Hit " + Guid.NewGuid().ToString("N");
            pacientes.InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1970, 1, 1), Sexo = 'M', DataCadastro = DateTime.Today });
            int idPaciente = (int)pacientes.GetPacientesComFiltro(nome).Rows[0]["idpaciente"];
            examesDAO.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = DateTime.Today, TipoExame = "E-Hit" });
            return ((int)examesDAO.GetExamesPorIdPaciente(idPaciente).Rows[0]["idexame"], idPaciente);
        }

        [Fact]
        public void ImpulsosLateraisSaoClassificadosFiltradosESalvos()
        {
            var (idExame, idPaciente) = NovoExame();
            Linhas(50, k => -108, true, 0);  //cabeça inclinada 27° para baixo: janela Lateral
            Linhas(530, k => 0, true, 0);
            Impulso(200, false, 1.0);        //Lateral Direito
            Impulso(-200, false, 0.8);       //Lateral Esquerdo
            Impulso(-180, false, 0.6);
            Impulso(100, false, 1.0);        //abaixo da faixa lateral (130 a 250): rejeitado
            Impulso(-150, false, 0.5);
            Linhas(50, k => 108, true, 0);

            var form = Grava(idExame, idPaciente, 4);
            var salvos = examesDAO.GetProvasHitPorIdExameIdPaciente(idExame, idPaciente);
            Telas.Clica(form, "btRejeitarUltimo_Click");
            form.Close();
            var finais = examesDAO.GetProvasHitPorIdExameIdPaciente(idExame, idPaciente);

            // Saved on Pause, one row a canal; each impulse in its window, the head peak about 75 ms after the onset at 70 ms.
            Assert.Equal(new[] { "Lateral Direito", "Lateral Esquerdo" }, salvos.Keys.OrderBy(k => k));
            Assert.Single(salvos["Lateral Direito"].hits);
            Assert.Equal(3, salvos["Lateral Esquerdo"].hits.Count);
            Assert.InRange(salvos["Lateral Esquerdo"].ganhoMedio, 0.53, 0.73);
            SinalHit hit = salvos["Lateral Esquerdo"].hits[0];
            Assert.InRange(hit.velocidadesHead[hit.indexMaxHead], -200, -190);
            Assert.InRange(hit.times[hit.indexMaxHead], 135, 165);
            Assert.Equal(0, hit.indexCorretivaResultante);

            // The last impulse rejected: its row replaced at closing, the new asymmetry also written to the other side's row.
            double esquerdo = finais["Lateral Esquerdo"].ganhoMedio, direito = finais["Lateral Direito"].ganhoMedio;
            Assert.Equal(2, finais["Lateral Esquerdo"].hits.Count);
            Assert.InRange(esquerdo, 0.6, 0.8);
            Assert.InRange(direito, 0.85, 1.15);
            Assert.InRange(finais["Lateral Esquerdo"].assimetriaMedia, 98 - 100 * esquerdo / direito, 102 - 100 * esquerdo / direito);
            Assert.Equal(finais["Lateral Esquerdo"].assimetriaMedia, finais["Lateral Direito"].assimetriaMedia);
        }

        [Fact]
        public void ImpulsosVerticaisUsamOEixoEAFaixaDoPlano()
        {
            var (idExame, idPaciente) = NovoExame();
            Linhas(50, k => 168, false, 0);  //cabeça virada 42° à direita: janela AePd
            Linhas(530, k => 0, false, 0);
            Impulso(-120, true, 0.9);        //Anterior Esquerdo, na faixa anterior/posterior (100 a 200)
            Impulso(230, true, 0.9);         //Posterior Direito acima da faixa: rejeitado
            Impulso(180, true, 0.7, 5);      //com sácada corretiva de 5° (pico a ~270 ms do início)
            Linhas(50, k => -168, false, 0);

            var form = Grava(idExame, idPaciente, 2);
            form.Close();
            var salvos = examesDAO.GetProvasHitPorIdExameIdPaciente(idExame, idPaciente);

            Assert.Equal(new[] { "Anterior Esquerdo", "Posterior Direito" }, salvos.Keys.OrderBy(k => k));
            Assert.Single(salvos["Posterior Direito"].hits);
            Assert.InRange(salvos["Anterior Esquerdo"].ganhoMedio, 0.78, 1.02);
            Assert.InRange(salvos["Posterior Direito"].ganhoMedio, 0.58, 0.82);
            Assert.Equal(0, salvos["Anterior Esquerdo"].quantidadeSacadas);
            Assert.Equal(1, salvos["Posterior Direito"].quantidadeSacadas);
            Assert.InRange(salvos["Posterior Direito"].latenciaMediaSacadas, 245, 295);
            Assert.InRange(salvos["Posterior Direito"].velocidadeMediaSacadas, 75, 125);
        }

        [Fact]
        public void AssistenteRejeitaOUltimoImpulsoPorVoz()
        {
            var (idExame, idPaciente) = NovoExame();
            Avine.SetAvineState(true);
            Avine.SetAvineOnline(true);
            Linhas(50, k => -108, true, 0);
            Linhas(530, k => 0, true, 0);
            Impulso(-200, false, 0.8);
            Impulso(-180, false, 0.6);
            Linhas(50, k => 108, true, 0);

            var form = Grava(idExame, idPaciente, 2);
            SpeechRecognitionEngine.Ouve("rejeitar última"); //dito ao microfone, como um comando de Comandos.txt
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            Assert.Single(Telas.Campo<Dictionary<string, ProvaHit>>(form, "provasHit")["Lateral Esquerdo"].hits);
            form.Close();
        }

        [Fact]
        public void GraficoDoUltimoImpulsoVoltaAUmCanalSemImpulsos()
        {
            var grafico = new GraficoUltimaOndaHit();
            grafico.AddSinal(FormVisualizadorHitTests.Prova("Lateral Esquerdo", 1, 150, 0).hits[0], "Lateral Esquerdo");
            grafico.RmvSinal();
            grafico.SetCanal("Lateral Direito");
            grafico.SetCanal("Lateral Esquerdo");

            grafico.RmvSinal();

            Assert.Equal(0, grafico.GetCountSinais());
        }
    }
}
