/*
 * Tests of the pendular tracking test. One feeds a synthetic target and eye trace to Calculo and
 * checks the gains it writes into the static routine list. The other checks that a save the
 * database refuses leaves nothing listed for the exam. Both clear that shared list first, since
 * Calculo and the save both read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelreVex.DAO;
using TelreVex.Model;
using Xunit;

namespace TelreVex.Tests
{
    public class RastreioPendularTests
    {
        [Fact]
        public void MeiaOndaForaDoPadraoNaoEntraNoGanho()
        {
            // 20 s at 60 samples/s of the configured 0.4 Hz target, 10° each side; the eyes follow at 8°,
            // but one swing to the right reaches 16° (a blink), unlike the target.
            int amostras = 1200;
            // The target has sin(2π·i/150), so one cycle takes 150 samples and each half-wave 75.
            // Over 1200 samples that makes 8 cycles.
            var referencia = Enumerable.Range(0, amostras).Select(i => 10 * Math.Sin(2 * Math.PI * 0.4 * i / 60)).ToList();
            // Samples 317 to 357 lie inside the positive half-wave running from 300 to 375, whose
            // peak is near 337. Doubling the gain there gives 1.6 × 10 = 16°.
            var canal = referencia.Select((v, i) => (i > 316 && i < 358 ? 1.6 : 0.8) * v).ToList();
            var prova = new RastreioPendular(0, 0) { Canal1 = canal, CanalReferencia = referencia, Times = Enumerable.Range(0, amostras).Select(i => i / 60.0).ToList() };
            RastreioPendular.rotinas.Clear();
            RastreioPendular.rotinas.Add(new RastreioPendular.Rotina { Text = "Rotina única", Duracao = 20 });

            prova.Calculo();

            // Both sides round to the 0.8 the normal half-waves carry, so the 16° swing entered
            // neither gain.
            Assert.Equal(0.8, Math.Round(RastreioPendular.rotinas[0].ganhoEsq, 1));
            Assert.Equal(0.8, Math.Round(RastreioPendular.rotinas[0].ganhoDir, 1));
        }

        [Fact]
        public void ProvaQueOBancoRecusaNaoFicaPelaMetade()
        {
            int[] ids = RelatoriosTests.Exame("Aldara");
            // With no routine the detail row's arrays are empty, which the database refuses.
            RastreioPendular.rotinas.Clear();
            var sinal = new List<double> { 0, 1, 2 };
            var prova = new RastreioPendular(0, 0) { Text = "Rastreio Pendular", Resultados = "", TipoAnalise = "A", Canal1 = sinal, Canal2 = sinal, Canal3 = sinal, CanalReferencia = sinal, Times = sinal };

            Assert.False(new ExamesDAO().InserirProvaAoExame(prova, ids[0], ids[1]));
            var provas = new List<string>();
            var resultados = new List<string>();
            var alteracoes = new List<bool>();
            var tipos = new List<string>();
            new ExamesDAO().GetExameAldaraSemSinalPorIdExameIdPacienteTodasProvas(ids[0], ids[1], ref provas, ref resultados, ref alteracoes, ref tipos);
            // An empty list means the refused save left no test recorded for this exam.
            Assert.Empty(provas);
        }
    }
}
