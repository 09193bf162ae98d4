// Stand-in for PdfiumViewer (a PDFium renderer; no package served), compiled into TelreVex on this host
// (DESIGN.md, "Stand-ins" 5). PdfViewer is a plain control that only holds the document it is given, and
// PdfDocument only holds the stream it was loaded from: nothing is rendered. The report itself is the PDF
// file the program saves. Only the members FormRelatorio and its Designer use.
using System;
using System.IO;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly Stream stream;

        private PdfDocument(Stream stream)
        {
            this.stream = stream;
        }

        public static PdfDocument Load(Stream stream)
        {
            return new PdfDocument(stream);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    public class PdfViewer : UserControl
    {
        public bool ShowToolbar { get; set; }
        public PdfDocument Document { get; set; }
    }
}
