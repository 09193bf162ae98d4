using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TelreVex.Controller;
using Xunit;

namespace TelreVex.Tests
{
    /// <summary>
    /// The acquisition controls connected to a module whose frames come from a file (the port name is the
    /// file's path on this host).
    /// </summary>
    public class AquisicaoSerialTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file empty. The drop test writes nothing to it, so Open
        /// finds no frames and starts neither replay thread.
        /// </summary>
        private readonly string arquivoQuadros = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(arquivoQuadros);
        }

        /// <summary>
        /// Waits at most 5 s. If IsFenledor is not raised in that time, the test fails; otherwise
        /// the bool it carried is returned. The handlers use TrySetResult, so only the first raise
        /// counts.
        /// </summary>
        private static bool Resposta(TaskCompletionSource<bool> isFenledor)
        {
            Assert.True(isFenledor.Task.Wait(5000), "IsFenledor não foi levantado");
            return isFenledor.Task.Result;
        }

        [Fact]
        public void EHitIdentificaOModuloEDaAVelocidadeDaCabecaDosQuadros()
        {
            // The labelled second line carries twice the first line's values, except GY: -131
            // against -262. Each received frame can therefore be told apart by its first value.
            File.WriteAllText(arquivoQuadros, "100,-40,35,1310,-262,0,0,0,0\nE1:200,E2:-80,E3:70,GX:2620,GY:-131,A:0,B:0,C:0,D:0\n");
            // This field is static and shared by every instance, so it is set here rather than
            // left as an earlier test had it.
            AquisicaoSerial.calibracaoFinalizada = false;
            var aquisicao = new AquisicaoSerial();
            var recebidos = new ConcurrentQueue<float[]>();
            var isFenledor = new TaskCompletionSource<bool>();
            aquisicao.NewData += (s, e, d) => recebidos.Enqueue(new[] { d.posicaoResultante.X, d.posicaoResultante.Y, d.velocidadeResultante.X, d.velocidadeCabeca.X, d.velocidadeCabeca.Y });
            aquisicao.IsFenledor += (s, e, ok) => isFenledor.TrySetResult(ok);

            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            Task.Run(() => aquisicao.TestaSerial());
            bool identificado = Resposta(isFenledor);
            aquisicao.CloseSerial();

            Assert.True(identificado);
            Calibracao c = AquisicaoSerial.calibracao;
            foreach (int k in new[] { 1, 2 })
            {
                // Worked example: k = 1 matches the plain frame (X 100, GX 1310, GY -262 =
                // -131·2), and k = 2 matches the labelled one (X 200, GX 2620, GY -131 = -131·1).
                // Head speed is the reading less the calibration's variation, divided by 131,
                // compared to 3 digits.
                float[] quadro = recebidos.FirstOrDefault(d => d[0] == 100 * k - c.centroEletrodo1);
                Assert.NotNull(quadro);
                Assert.Equal(-40 * k - c.centroEletrodo2, quadro[1]);
                Assert.Equal(35 * k - c.centroEletrodo3, quadro[2]);
                Assert.Equal((1310 * k - c.variacaoXAcelerometro) / 131, quadro[3], 3);
                Assert.Equal((-131 * (3 - k) - c.variacaoYAcelerometro) / 131, quadro[4], 3);
            }
        }

        [Fact]
        public void AldaraIdentificaOModuloEDaOsEletrodosDosQuadros()
        {
            File.WriteAllText(arquivoQuadros, "412,205,-198,0,0,0,0,0,0\n-300,150,-75,1,2,3,4,5,6\n");
            AquisicaoSerialAldara.calibracaoFinalizada = false;
            var aquisicao = new AquisicaoSerialAldara();
            var recebidos = new ConcurrentQueue<double[]>();
            var isFenledor = new TaskCompletionSource<bool>();
            aquisicao.NewData += (s, e, c1, c2, c3, now) => recebidos.Enqueue(new[] { c1, c2, c3 });
            aquisicao.IsFenledor += (s, e, ok) => isFenledor.TrySetResult(ok);

            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            Task.Run(() => aquisicao.TestaSerial());
            bool identificado = Resposta(isFenledor);
            aquisicao.CloseSerial();

            Assert.True(identificado);
            var offsets = new ConfiguracoesSensores();
            // The expected channels subtract each offset truncated to int. Assert.All then checks
            // that every frame's first channel came from one of the two file lines.
            double o1 = (int)offsets.GetOffSetEletrodo1(), o2 = (int)offsets.GetOffSetEletrodo2(), o3 = (int)offsets.GetOffSetEletrodo3();
            Assert.Contains(recebidos, d => d.SequenceEqual(new[] { 412 - o1, 205 - o2, -198 - o3 }));
            Assert.Contains(recebidos, d => d.SequenceEqual(new[] { -300 - o1, 150 - o2, -75 - o3 }));
            Assert.All(recebidos, d => Assert.Contains(d[0], new[] { 412 - o1, -300 - o1 }));
        }

        [Fact]
        public void QuadrosComMenosDeNoveCamposNaoSaoDoModulo()
        {
            // This frame has only eight fields, so the module must not be identified and no
            // NewData may be raised.
            File.WriteAllText(arquivoQuadros, "100,-40,35,1310,-262,0,0,0\n");
            var aquisicao = new AquisicaoSerial();
            int recebidos = 0;
            var isFenledor = new TaskCompletionSource<bool>();
            aquisicao.NewData += (s, e, d) => recebidos++;
            aquisicao.IsFenledor += (s, e, ok) => isFenledor.TrySetResult(ok);

            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            Task.Run(() => aquisicao.TestaSerial());

            Assert.False(Resposta(isFenledor));
            Assert.Equal(0, recebidos);
        }

        [Fact]
        public void CadaQuedaDoCaboEAvisadaUmaVez()
        {
            var aquisicao = new AquisicaoSerial();
            int quedas = 0;
            // Interlocked is used because the event may arrive on a thread other than the test's.
            aquisicao.USB_Drop += (s, e) => System.Threading.Interlocked.Increment(ref quedas);
            Action puxaOCabo = () =>
            {
                object porta = Telas.Campo<object>(aquisicao, "serialCOM");
                porta.GetType().GetMethod("Close").Invoke(porta, null);
                System.Threading.Thread.Sleep(2500);
            };

            // A port search closes one port and opens the next at once; then the cable is pulled.
            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            aquisicao.CloseSerial();
            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            puxaOCabo();
            // Only the pull counts; the deliberate CloseSerial before the reconnect raised no
            // drop.
            Assert.Equal(1, quedas);

            // The screen closes the dropped port and connects again: the next drop is told too.
            aquisicao.CloseSerial();
            Assert.True(aquisicao.ConnectSerial(arquivoQuadros));
            puxaOCabo();
            // The second reconnect and pull add exactly one more drop, bringing the count to 2.
            Assert.Equal(2, quedas);
        }
    }
}
