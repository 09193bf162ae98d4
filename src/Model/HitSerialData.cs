using System.Drawing;

namespace TelreVex.Model
{
    // Estrutura enviada pela HIT Wear, Porta Serial
    // terá várias informações sobre os periféricos
    public class HitSerialData
    {
        /// <summary>
        /// All points start at the origin and all scalars at zero until a reading fills them.
        /// </summary>
        public PointF posicaoResultante = new PointF(0, 0);
        public PointF velocidadeResultante = new PointF(0, 0);

        public PointF posicaoCabeca = new PointF(0, 0);
        public PointF velocidadeCabeca = new PointF(0, 0);

        public float velocidadeCanal2 = 0;
        public float velocidadeCanal3 = 0;

        /// <summary>
        /// Left at zero until a reading sets it.
        /// </summary>
        public long now = 0;
    }
}
