/*
 * Feeds NistagmoEspontaneo a synthetic sawtooth nystagmus and checks what its calculation reports.
 * Calcula builds 2000 samples at 200 Hz, with channel 1 at the given scale and channels 2 and 3 at
 * half of it. Before Calculo it clears the shared static routine list down to one "Olhos Abertos"
 * entry, so results don't depend on what other tests left there.
 */
using System.Collections.Generic;
using System.Linq;
using TelreVex.Controller;
using TelreVex.Model;
using Xunit;

namespace TelreVex.Tests
{
    public class NistagmoEspontaneoTests
    {
        // A sawtooth sampled at 200 Hz: a slow phase rising at 10 °/s for 0.5 s, then a fast return in 0.05 s.
        private static List<double> DenteDeSerra(int amostras, double fator)
        {
            var sinal = new List<double>();
            for (int i = 0; i < amostras; i++)
            {
                // One beat is 110 samples. Phases 0–99 climb by 0.05 per sample up to 4.95. Phase
                // 100 gives 5, and the fall steps down by 0.5 to 0.5, so a beat lasts 0.55 s at
                // fator 1.
                int fase = i % 110;
                sinal.Add(fator * (fase < 100 ? fase * 0.05 : (110 - fase) * 0.5));
            }
            return sinal;
        }

        internal static NistagmoEspontaneo Calcula(double fator)
        {
            int amostras = 2000;
            var prova = new NistagmoEspontaneo(0, 0)
            {
                Canal1 = DenteDeSerra(amostras, fator), Canal2 = DenteDeSerra(amostras, fator / 2), Canal3 = DenteDeSerra(amostras, fator / 2),
                Times = Enumerable.Range(0, amostras).Select(i => i / 200.0).ToList()
            };
            NistagmoEspontaneo.rotinas.Clear();
            NistagmoEspontaneo.rotinas.Add(new NistagmoEspontaneo.Rotina { Text = "Olhos Abertos" });
            prova.Calculo(new ConfiguracoesCalculosAldara());
            return prova;
        }

        [Fact]
        public void CalculoEncontraNistagmoNoSinal()
        {
            NistagmoEspontaneo prova = Calcula(1);

            Assert.True(prova.ProvaAlterada);
            Assert.Contains("Direção: Esquerda", prova.Resultados);
            Assert.Contains("C1 -> Vacl Max = 10°/s  |  Media = 10°/s", prova.Resultados);
            Assert.Contains("C2 -> Vacl Max = 5°/s", prova.Resultados);
        }

        [Fact]
        public void SinalSemBatimentosNaoDaResultado()
        {
            // Beats of 0.5° stay under the 2.5° the search asks for.
            NistagmoEspontaneo prova = Calcula(0.1);

            Assert.False(prova.ProvaAlterada);
            Assert.Contains("Valores não encontrados.", prova.Resultados);
        }
    }
}
