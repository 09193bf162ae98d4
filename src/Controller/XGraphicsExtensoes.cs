using PdfSharpCore.Drawing;
using System.Drawing;

namespace TelreVex.Controller
{
    /// <summary>
    /// The report code passes System.Drawing points and rectangles to XGraphics, as the GDI build of
    /// PDFsharp took them; PdfSharpCore takes XPoint and XRect. These overloads hand them on.
    /// </summary>
    internal static class XGraphicsExtensoes
    {
        public static void DrawLine(this XGraphics gfx, XPen pen, PointF pt1, PointF pt2)
        {
            gfx.DrawLine(pen, new XPoint(pt1.X, pt1.Y), new XPoint(pt2.X, pt2.Y));
        }

        public static void DrawArc(this XGraphics gfx, XPen pen, RectangleF rect, double startAngle, double sweepAngle)
        {
            gfx.DrawArc(pen, new XRect(rect.X, rect.Y, rect.Width, rect.Height), startAngle, sweepAngle);
        }

        public static void DrawRectangle(this XGraphics gfx, XBrush brush, RectangleF rect)
        {
            gfx.DrawRectangle(brush, new XRect(rect.X, rect.Y, rect.Width, rect.Height));
        }

        public static void DrawString(this XGraphics gfx, string s, XFont font, XBrush brush, PointF point)
        {
            gfx.DrawString(s, font, brush, new XPoint(point.X, point.Y));
        }
    }
}
