/*
 * Builds synthetic E-Hit results and checks the E-Hit viewer against them. Prova makes a canal of
 * three identical impulses: the head velocity is a half sine and the eye velocities are the head's
 * times the gain. ExameHit stores such canals under a new patient and exam and returns their ids.
 * One test renders the gains chart to a bitmap and samples a pixel; the other plays the replay to
 * its end and checks where it stops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;
using TelreVex.View;
using Xunit;

namespace TelreVex.Tests
{
    public class FormVisualizadorHitTests
    {
        /// <summary>A canal with three impulses (100 samples 4 ms apart unless told) whose eyes follow the head at the given gain.</summary>
        internal static ProvaHit Prova(string canal, double ganho, double velocidade, double desvio, int amostras = 100, int passo = 4)
        {
            // The canal-level mean values, and an asymmetry fixed at 12, are set directly rather
            // than computed from the impulses.
            var prova = new ProvaHit { Text = canal, ganhoMedio = ganho, velocidadeMediaResultante = velocidade, velocidadeMediaHead = velocidade, desvioPadrao = desvio, assimetriaMedia = 12 };
            for (int h = 0; h < 3; h++)
            {
                // Index 50 is the peak only with the default 100 samples, where sin(π·50/100) = 1.
                // With 400 samples, sample 50 lies well before the peak.
                var sinal = new SinalHit { ganho = ganho, indexMaxHead = 50, indexMaxOlhos = 50 };
                for (int i = 0; i < amostras; i++)
                {
                    // The head velocity rises from 0 to the given peak at the middle sample and
                    // falls back toward 0. For example, 150·sin(π·25/100) ≈ 106 at sample 25.
                    double cabeca = velocidade * Math.Sin(Math.PI * i / amostras);
                    sinal.times.Add(i * passo);
                    sinal.velocidadesHead.Add(cabeca);
                    sinal.velocidadesResultante.Add(ganho * cabeca);
                    sinal.velocidadesOlhoEsquerdo.Add(ganho * cabeca);
                    sinal.velocidadesOlhoDireito.Add(ganho * cabeca);
                }
                prova.hits.Add(sinal);
            }
            return prova;
        }

        internal static int[] ExameHit(params ProvaHit[] provas)
        {
            var pacientes = new PacientesDAO();
            string nome = "Paciente Hit " + Guid.NewGuid().ToString("N");
            pacientes.InserirPaciente(new Paciente { Nome = nome, DataNascimento = new DateTime(1975, 5, 20), Sexo = 'M', DataCadastro = DateTime.Today });
            int idPaciente = (int)pacientes.GetPacientesComFiltro(nome).Rows[0]["idpaciente"];
            var exames = new ExamesDAO();
            exames.InserirExame(new Exame { IdPaciente = idPaciente, DataExame = DateTime.Now, TipoExame = "E-Hit" });
            // The largest id for this new patient is the exam just inserted.
            int idExame = exames.GetExamesPorIdPaciente(idPaciente).Rows.Cast<DataRow>().Max(r => (int)r["idexame"]);
            foreach (var prova in provas)
                exames.InserirProvaAoExame(prova, idExame, idPaciente);
            // The ids are returned as {idExame, idPaciente}, the order FormVisualizadorHit's
            // constructor takes them.
            return new[] { idExame, idPaciente };
        }

        [Fact]
        public void GraficoMostraOsCanaisNaCaixaSemAlterarOsDadosDoVisualizador()
        {
            // Lateral Esquerdo lies outside the chart (400 °/s, gain 1.5): its dot is drawn
            // clamped at the box's top right corner, while the viewer's data, which its
            // HitCounter shares, keeps the values read.
            int[] ids = ExameHit(Prova("Lateral Esquerdo", 1.5, 400, 0.1), Prova("Lateral Direito", 0.6, 150, 0.05));
            var form = new FormVisualizadorHit(ids[0], ids[1]);
            try
            {
                form.Show();
                var grafico = Telas.Campo<GraficoAnalise>(form, "graficoGanhos");
                var imagem = new Bitmap(grafico.Width, grafico.Height);
                grafico.DrawToBitmap(imagem, new Rectangle(Point.Empty, grafico.Size));

                // The pixel 20 px in from the right edge and 50 px down must be mostly green (G >
                // 200, R and B < 180), where the clamped Lateral Esquerdo dot is drawn.
                Color canto = imagem.GetPixel(grafico.Width - 20, 50);
                Assert.True(canto.G > 200 && canto.R < 180 && canto.B < 180, "LE fora do canto: " + canto);
                // Compared to three decimals, the dictionaries still hold 1.5 and 400, so the
                // clamping changed only the drawing.
                Assert.Equal(1.5, Telas.Campo<Dictionary<string, double>>(form, "ganhosMedia")["Lateral Esquerdo"], 3);
                Assert.Equal(400, Telas.Campo<Dictionary<string, double>>(form, "velocidadesMediaResultante")["Lateral Esquerdo"], 3);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void ReproducaoSemLateralEsquerdoVaiAteOFimEVoltaAoPrimeiroCanal()
        {
            // Full 400-sample impulses, 5 ms apart from 10 ms: at 2x the replay clock (100 ms a
            // step) stops at 2000 ms, between the last two samples of each impulse.
            ProvaHit prova = Prova("Lateral Direito", 0.9, 150, 0.05, 400, 5);
            // The 10 ms shift puts the samples at 10, 15, … 2005 ms, so 2000 ms falls between the
            // last two.
            prova.hits.ForEach(h => h.times = h.times.Select(t => t + 10).ToList());
            int[] ids = ExameHit(prova);
            var form = new FormVisualizadorHit(ids[0], ids[1]);
            try
            {
                form.Show();
                Telas.Clica(form, "btVelocidade_Click");
                Telas.Clica(form, "btPlay_Click");
                var relogio = System.Diagnostics.Stopwatch.StartNew();
                // The loop polls for up to 10 s and pumps messages so the replay timer can fire,
                // stopping once isPlaying turns false.
                while (Telas.Campo<bool>(form, "isPlaying") && relogio.ElapsedMilliseconds < 10000)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                Assert.False(Telas.Campo<bool>(form, "isPlaying"));
                // After finishing, the replay is expected back at the first canal and its first
                // impulse, index 0.
                Assert.Equal("Lateral Direito", Telas.Campo<string>(form, "canalAtual"));
                Assert.Equal(0, Telas.Campo<int>(form, "indexSinalAtual"));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
