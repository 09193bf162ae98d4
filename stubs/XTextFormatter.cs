// Stand-in for PdfSharpCore.Drawing.Layout.XTextFormatter, compiled into TelreVex on this host (the compiler
// prefers it over PdfSharpCore's, warning CS0436). The formatter of PdfSharpCore 1.3.67, the only version
// served, throws on a line break, justifies every line and draws lines that do not fit onto the first one.
// The report code expects the formatter it was written for: lines left-aligned, wrapped at spaces within the
// rectangle's width, "\r\n" or "\n" starting a new line, from the top of the rectangle down, and a line that
// would fall below the rectangle not drawn. Written on PdfSharpCore's XGraphics; only the members the
// report code calls.
namespace PdfSharpCore.Drawing.Layout
{
    public class XTextFormatter
    {
        private readonly XGraphics gfx;

        public XTextFormatter(XGraphics gfx)
        {
            this.gfx = gfx;
        }

        public void DrawString(string text, XFont font, XBrush brush, XRect layoutRectangle)
        {
            double altura = font.GetHeight();
            double y = layoutRectangle.Top;
            foreach (string paragrafo in text.Replace("\r\n", "\n").Split('\n'))
            {
                string linha = "";
                foreach (string palavra in paragrafo.Split(' '))
                {
                    string junta = linha.Length == 0 ? palavra : linha + " " + palavra;
                    if (linha.Length > 0 && gfx.MeasureString(junta, font).Width > layoutRectangle.Width)
                    {
                        if (!DesenhaLinha(linha, font, brush, layoutRectangle, ref y, altura)) return;
                        linha = palavra;
                    }
                    else
                        linha = junta;
                }
                if (!DesenhaLinha(linha, font, brush, layoutRectangle, ref y, altura)) return;
            }
        }

        private bool DesenhaLinha(string linha, XFont font, XBrush brush, XRect layoutRectangle, ref double y, double altura)
        {
            if (y + altura > layoutRectangle.Bottom) return false;
            gfx.DrawString(linha, font, brush, new XRect(layoutRectangle.Left, y, layoutRectangle.Width, altura), XStringFormats.TopLeft);
            y += altura;
            return true;
        }
    }
}
