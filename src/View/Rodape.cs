using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace TelreVex.View
{
    public class Rodape : Control
    {
        public Color color = ThemeColor.PrimaryColor;

        /// <summary>
        /// Static, so text set through one footer shows on every Rodape.
        /// </summary>
        static string TextoRodape { get; set; } = "";

        public Rodape()
        {
            // The rounded shape and the text position both depend on the size, so any resize has
            // to repaint.
            Resize += new EventHandler(Rodape_Resize);
        }

        private void Rodape_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Seta o texto do rodapé
        /// </summary>
        /// <param name="txt">string</param>
        public void SetTextoRodape(string txt)
        {
            TextoRodape = txt;
            Invalidate();
        }

        /// <summary>
        /// Cria um <see cref="GraphicsPath"/> de retângulo
        /// </summary>
        /// <param name="bounds">Local/Posição do retângulo</param>
        /// <param name="radius">Raio do canto</param>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Sobrepõe o método OnPaint
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // One pixel in from every edge, so the anti-aliased border is not clipped by the
            // control bounds.
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(Width - 2, Height - 2));
            using (SolidBrush rectbrush = new SolidBrush(Color.FromArgb(78, 78, 98))) // cor de fundo dos botões
            {
                e.Graphics.FillPath(rectbrush, RoundedRect(rec, 12));
            }

            // Integer division: a height of 40 puts the text top at y = 11, about centring a 9
            // point line.
            e.Graphics.DrawString(TextoRodape, new Font("Arial", 9), new SolidBrush(Color.White), new PointF(17, Height / 2 - 9));
        }
    }
}
