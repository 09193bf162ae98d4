/*
 * Builds a PDF exam report for one patient and one exam by drawing directly with PdfSharpCore,
 * saves it under the program folder and returns the saved file's path. Start first calls
 * CarregaDados, which fills the paciente, exame and provas fields; every later step reads those
 * fields and looks each test result up by its Text. Page one holds a clinic and patient header,
 * two gauges and two images driven by the "Calórica" result, a comment box, and summary tables
 * that AppendTables builds with MigraDocCore through CreateTable and paints onto page one's
 * XGraphics. Further pages are drawn only when at least one result exists and none of the checked
 * results has a null Rotina. Those pages plot each test's raw channel traces in a two-slot grid
 * and open a new page whenever the next row would pass the bottom margin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using TelreVex.DAO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using System.Windows.Forms;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing.Layout;
using System.Linq;
using TelreVex.Model;

namespace TelreVex.Controller
{
    /// <summary>
    /// Holds the state for one report: the ids given to the constructor, the data CarregaDados
    /// loads for them, and configuration objects built at construction. A second Start on the same
    /// instance throws once any result was loaded, because provas keeps the first run's keys and
    /// Dictionary.Add rejects repeats. The drawing code also writes computed sample ranges back
    /// into the result objects held in provas.
    /// </summary>
    class GeraRelatorioAldara
    {
        /// <summary>
        /// Patient and exam ids, set once by the constructor and read only by CarregaDados.
        /// </summary>
        private int idPaciente;
        private int idExame;
        /// <summary>
        /// Folder of the running executable. Every bundled image is read from its imagens
        /// subfolder, and the report is written under its Relatorios subfolder.
        /// </summary>
        private readonly string pastaPrograma = Application.StartupPath;

        /// <summary>
        /// Both stay null until CarregaDados runs. Start and AppendTables dereference them without
        /// checks, so CarregaDados must be called first.
        /// </summary>
        private Paciente paciente;
        private Exame exame;
        /// <summary>
        /// Data access objects created with the instance. CarregaDados uses them for the patient
        /// lookup, the exam lookup and the list of test results.
        /// </summary>
        private readonly PacientesDAO pacientesDAO = new PacientesDAO();
        private readonly ExamesDAO examesDAO = new ExamesDAO();
        /// <summary>
        /// Clinic details printed in every page header. Whatever the Consultorio constructor fills
        /// in is what gets printed, and its Logo path is drawn only when File.Exists finds the
        /// file.
        /// </summary>
        private Consultorio consultorio = new Consultorio();
        /// <summary>
        /// Test results keyed by their Text, such as "Calórica" or "Prpd". Every reader checks
        /// ContainsKey and then casts to the DAO type that matches the key. The object stored under
        /// a key must therefore be of that type, or the cast throws InvalidCastException.
        /// </summary>
        private Dictionary<string, TelreVex.Model.Prova> provas = new Dictionary<string, TelreVex.Model.Prova>();
        /// <summary>
        /// Read only for PrimeiraCalorica. That value decides which MediaVelocidades indices of the
        /// caloric result fill the Q and F columns of the summary table.
        /// </summary>
        private ConfiguracoesAldara configuracoes = new ConfiguracoesAldara();
        /// <summary>
        /// Only stores the ids. Nothing is loaded until Start calls CarregaDados.
        /// </summary>
        public GeraRelatorioAldara(int idPaciente, int idExame)
        {
            this.idPaciente = idPaciente;
            this.idExame = idExame;
        }
        /// <summary>
        /// Loads the patient, the exam and its test results. A result that is null or has an empty
        /// Text is dropped, because Text becomes the dictionary key and an empty key could never
        /// match the lookups in Start.
        /// </summary>
        private void CarregaDados()
        {
            paciente = pacientesDAO.GetPacientePorId(idPaciente);
            exame = examesDAO.GetExamePorId(idExame);

            // Each result arrives as a Prova. The drawing code later downcasts it by key to the
            // concrete DAO type it needs.
            List<Prova> listProvas = examesDAO.GetProvasAldaraIdExameIdPaciente(idExame, idPaciente);
            foreach (Prova prova in listProvas)
            {
                // Dictionary.Add throws ArgumentException if two results share the same Text. Only
                // the first of a repeated key could ever be stored, and the exception aborts the
                // whole report.
                if (prova != null)
                    if (!string.IsNullOrEmpty(prova.Text))
                        provas.Add(prova.Text, prova);
            }
        }


        /// <summary>
        /// Draws every page in one pass and returns the full path of the saved PDF. All positions
        /// are absolute points from the page's top-left corner, with y growing downward. The order
        /// is: the page one header and gauges, the tables from AppendTables, the optional trace
        /// pages, then the final footer and the save. gfx and tf always point at the page currently
        /// being drawn and are replaced at each AddPage.
        /// </summary>
        public string Start()
        {
            // Must run first, because every following line reads paciente, exame or provas.
            CarregaDados();

            DateTime birthday = paciente.DataNascimento;
            DateTime today = DateTime.Now;
            // Age in whole years starts as the difference of the calendar years.
            int age = today.Year - birthday.Year;

            // Takes one year off when this year's birthday is still ahead. Example: the years
            // differ by 30 but the birthday falls next month. today.AddYears(-30) then lands
            // before the birth date, so the comparison is true and age becomes 29.
            if (birthday > today.AddYears(-age)) age--;

            // Create a new PDF document
            using (PdfDocument document = new PdfDocument())
            {
                //Numeração de páginas
                int pagina = 1;
                // Create an empty page
                PdfPage page = document.AddPage();

                // Get an XGraphics object for drawing
                XGraphics gfx = XGraphics.FromPdfPage(page);
                // XTextFormatter lays text out inside a rectangle and breaks lines at the
                // rectangle's width. It is bound to one XGraphics, so it is rebuilt every time gfx
                // moves to a new page.
                XTextFormatter tf = new XTextFormatter(gfx);

                // Create a font
                XFont fontTituloHeader = new XFont("Arial", 15, XFontStyle.Bold);
                // Font sizes: 15 and 13 bold for titles, 12 for the page number, 10 for nearly all
                // body text and chart captions, and 7 for the time labels under the trace charts.
                XFont fontTituloPagina = new XFont("Arial", 13, XFontStyle.Bold);
                XFont fontNormalPagina = new XFont("Arial", 12);
                XFont fontNormalEnfatico = new XFont("Arial", 10);
                // The small font keeps the mm:ss labels under each 110-point chart box from
                // crowding the next row's caption, which sits 20 points above that row's box.
                XFont fontNormalPequena = new XFont("Arial", 7);

                
                // Page frame: a rounded border inset 20 points from every edge. It is redrawn on
                // each new page, so all pages share the same outline.
                gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));




                // Clinic header lines start at y 32 and step 15 points down (32, 47, 62, 77), all
                // at x 40. This block is copied verbatim wherever a new page opens, so keep the
                // copies in step when changing it.
                tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 32, page.Width, page.Height));
                tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 47, page.Width, page.Height));
                tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 62, page.Width, page.Height));
                tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 77, page.Width, page.Height));

                // File.Exists returns false for a missing file, so the logo is optional. When
                // present it is drawn at the top right, 145 by 65 points, starting at x 400.
                if (File.Exists(consultorio.Logo))
                {
                    // The empty-string check runs after File.Exists. A drawn logo therefore needs
                    // both a non-empty path and an existing file.
                    if (consultorio.Logo != "")
                    {
                        using (XImage image = XImage.FromFile(consultorio.Logo))
                        {
                            gfx.DrawImage(image, 400, 25, 145, 65);
                        }
                    }
                }


                //inicio da segunda parte


                gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                // Patient block between the separator lines at y 95 and y 150. The left column at
                // x 40 holds name, id and exam date; the right column at x 380 holds age,
                // requester and performer. Both use rows at 102, 117 and 132.
                tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 102, page.Width, page.Height));
                tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 117, page.Width, page.Height));
                // The quoted slashes in the custom format always print '/' as the separator,
                // whatever the current culture would use.
                tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                    , 132, page.Width, page.Height));

                // The age computed at the start of Start is reused unchanged on every page header.
                tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                    , 102, page.Width, page.Height));
                tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                    , 117, page.Width, page.Height));
                tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                    , 132, page.Width, page.Height));

                // The second separator closes the patient block. The report title is centered just
                // under it, at y 153.
                gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                //titulo
                XSize sizeT = gfx.MeasureString("Relatório Aldara-Eletronistagmografia Computadorizado", fontTituloPagina);
                // Centered by subtracting half the measured text width from the page center. The
                // rectangle's width is the whole page width, so the text is never wrapped.
                tf.DrawString("Relatório Aldara-Eletronistagmografia Computadorizado", fontTituloPagina, XBrushes.Black, new XRect(page.Width / 2 - sizeT.Width / 2
                    , 153, page.Width, page.Height));

                // Fixed size for the head illustration, 120 by 150 points.
                XSize sizeImagem = new XSize(120, 150);
                // Drawn centered horizontally at y 240. On a 595-point-wide page it spans x 237.5
                // to 357.5, which covers the spot where the two labirinto images are drawn at y
                // 300.
                using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\HeadRelatorio.png"))
                {
                    gfx.DrawImage(img, page.Width / 2 - sizeImagem.Width / 2, 240, sizeImagem.Width, sizeImagem.Height);
                }

                //desenhos dos círculos
                XBrush verde = new XSolidBrush(new XColor() { R = 0, G = 200, B = 0, A = 0.18 });
                // Translucent fills in the same colors as the first gauge's bands. These brushes
                // are used only for the legend squares further down.
                XBrush vermelho = new XSolidBrush(new XColor() { R = 200, G = 0, B = 0, A = 0.18 });
                XBrush azul = new XSolidBrush(new XColor() { R = 0, G = 0, B = 200, A = 0.18 });
                // Despite its name, black holds DarkGray. It fills the hub dot at each gauge
                // center.
                XBrush black = XBrushes.DarkGray;

                // First gauge geometry: the bounding square's corner is at (70, 520) and its side
                // is 125 points. Its center is therefore (132.5, 582.5) and its radius 62.5.
                float x = 70;
                float y = 520;
                float diameter = 125;
                float radio = diameter / 2;
                // Gauge captions sit 30 points above the square. They are centered by offsetting
                // half the measured width from the gauge center x + diameter / 2.
                XSize sizeTexto = gfx.MeasureString("Valores Absolutos", fontNormalEnfatico);
                tf.DrawString("Valores Absolutos", fontNormalEnfatico, XBrushes.Black, new XRect(x + diameter / 2 - sizeTexto.Width / 2
                    , y - 30, page.Width, page.Height));

                // Five arcs, each 20 points wide, tile the upper half circle from 180 (left) to
                // 360 (right), symmetric around 270 (straight up). The bands are red 180–200.25,
                // green 200.25–264.375, blue 264.375–275.625, green 275.625–339.75 and red
                // 339.75–360. Measured from 270, the band edges are 5.625 and 69.75 degrees. The
                // 9/8 scale below turns those into velocity sums of 5 and 62, the same limits that
                // pick the labirinto image colors.
                gfx.DrawArc(new XPen(new XColor() { R = 200, G = 0, B = 0, A = 0.18 }, 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 180, 20.25);
                gfx.DrawArc(new XPen(new XColor() { R = 0, G = 200, B = 0, A = 0.18 }, 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 200.25, 64.125);
                gfx.DrawArc(new XPen(new XColor() { R = 0, G = 0, B = 200, A = 0.18 }, 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 264.375, 11.25);
                gfx.DrawArc(new XPen(new XColor() { R = 0, G = 200, B = 0, A = 0.18 }, 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 275.625, 64.125);
                gfx.DrawArc(new XPen(new XColor() { R = 200, G = 0, B = 0, A = 0.18 }, 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 339.75, 20.25);

                //só vai variar o pointer
                double velocidllde1 = 0;
                // Both sums stay 0 when there is no "Calórica" result, which leaves both needles
                // pointing straight up.
                double velocidllde2 = 0;

                // The result is fetched again in several places below. Each access repeats the
                // ContainsKey check and the cast.
                if (provas.ContainsKey("Calórica"))
                {
                    CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                    // velocidllde1 adds MediaVelocidades[2] and [11], the pair the summary table
                    // sums for its OD row. velocidllde2 adds [5] and [8], the OE row pair. Both
                    // lists must have at least 12 entries.
                    velocidllde1 = cal.MediaVelocidades[2] + cal.MediaVelocidades[11];
                    velocidllde2 = cal.MediaVelocidades[5] + cal.MediaVelocidades[8];
                }
                // A scale of 9/8 turns a velocity sum into degrees from vertical. A sum of 40
                // gives 45 degrees; a sum of 80 reaches the 90-degree limit.
                double angulo = velocidllde1 * (9.0 / 8.0);
                double angulo2 = velocidllde2 * (9.0 / 8.0);

                // Clamping to ±90 keeps each needle from passing horizontal, so it stays on the
                // drawn half circle. A negative sum leans the needle to the opposite side.
                if (angulo > 90) angulo = 90;
                else if (angulo < -90) angulo = -90;

                if (angulo2 > 90) angulo2 = 90;
                else if (angulo2 < -90) angulo2 = -90;

                // Degrees are converted to radians because Math.Sin takes radians.
                double math = Math.PI * angulo / 180;
                // y1 and y2 are the x and y of the first needle's tip. The tip sits at center
                // minus r·sin(a) horizontally and center minus r·cos(a) vertically, since sin(90 −
                // a) equals cos a. Positive angles therefore lean left, toward the "D" label.
                // Example: a = 45 and r = 62.5 put the tip at (132.5 − 44.2, 582.5 − 44.2) =
                // (88.3, 538.3).
                float y1 = (float)(x + radio - Math.Sin(math) * radio);
                double math1 = Math.PI * ((90 - angulo) / 180);
                float y2 = (float)(y + radio - Math.Sin(math1) * radio);

                // The second needle uses the same conversion from degrees.
                double math2 = Math.PI * angulo2 / 180;
                // The second tip adds the horizontal offset instead of subtracting it, so positive
                // angulo2 leans right, toward the "E" label. y3 and y4 hold that tip's x and y.
                float y3 = (float)(x + radio + Math.Sin(math2) * radio);

                double math3 = Math.PI * ((90 - angulo2) / 180);
                float y4 = (float)(y + radio - Math.Sin(math3) * radio);

                // Both needles start at the gauge center. That point is built twice, as p1 and p3.
                XPoint p1 = new XPoint((x + radio), (y + radio));
                XPoint p2 = new XPoint(y1, y2);

                XPoint p3 = new XPoint((x + radio), (y + radio));
                XPoint p4 = new XPoint(y3, y4);
                // Needles are 1-point lines in translucent black, drawn over the colored bands.
                gfx.DrawLine(new XPen(XColor.FromArgb(60, 0, 0, 0), 1), p1, p2);
                gfx.DrawLine(new XPen(XColor.FromArgb(60, 0, 0, 0), 1), p3, p4);

                // A thin arc joins the two tips. It starts at 270 − angulo (the left tip) and
                // sweeps angulo + angulo2 clockwise to 270 + angulo2. Example: angles of 45 and 30
                // give a start of 225, a sweep of 75 and an end at 300. The arc is skipped when
                // both angles are 0, because the sweep would be zero.
                if (!(angulo == 0 && angulo2 == 0))
                gfx.DrawArc(new XPen(XColor.FromArgb(60, 0, 0, 0), 1), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter))
                    , 270 - angulo, angulo + angulo2);

                // An 8-point hub dot centered on the needles' common origin.
                gfx.DrawEllipse(black, new XRect(x + radio - 4, y + radio - 4, 8, 8));

                // Side labels sit 65 points below the square's top, near the gauge's horizontal
                // diameter: "D" at the left end (x − 2) and "E" at the right end.
                tf.DrawString("D", fontNormalEnfatico, XBrushes.Black, new XRect(x - 2, y + 65, page.Width, page.Height));
                tf.DrawString("E", fontNormalEnfatico, XBrushes.Black, new XRect(x - 2 + diameter, y + 65, page.Width, page.Height));

                // Without a caloric result nothing is printed under the first gauge.
                if (provas.ContainsKey("Calórica"))
                {
                    CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                    // Sugestao is centered under the gauge at y + 75. Its rectangle spans the
                    // whole page width, so a long text is not wrapped to the gauge width.
                    sizeTexto = gfx.MeasureString(cal.Sugestao, fontNormalEnfatico);
                    tf.DrawString(cal.Sugestao, fontNormalEnfatico, XBrushes.Black, new XRect(x + diameter / 2 - sizeTexto.Width / 2
                        , y + 75, page.Width, page.Height));
                }







                //calculo da assimetria

                x = 235;
                // The second gauge moves right to x 235 and keeps y, diameter and radio, so its
                // center is (297.5, 582.5).
                sizeTexto = gfx.MeasureString("Valores Relativos", fontNormalEnfatico);
                tf.DrawString("Valores Relativos", fontNormalEnfatico, XBrushes.Black, new XRect(x + diameter / 2 - sizeTexto.Width / 2
                    , y - 30, page.Width, page.Height));

                // Bands for the second gauge: grey 289–360, green 251–289, grey 180–251. The green
                // zone spans 19 degrees either side of straight up.
                gfx.DrawArc(new XPen(XColor.FromArgb(35, 0, 0, 0), 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 289, 71);
                gfx.DrawArc(new XPen(XColor.FromArgb(60, 0, 200, 0), 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 251, 38);
                gfx.DrawArc(new XPen(XColor.FromArgb(35, 0, 0, 0), 20), new RectangleF(new PointF(x, y), new SizeF(diameter, diameter)), 180, 71);

                // This array is replaced by Split's result when a caloric result exists; otherwise
                // it is never read.
                string[] valoresSplited = new string[4];
                float assimetria = 0;
                // With no caloric result, assimetria stays 0 and the needle below points straight
                // up.
                if (provas.ContainsKey("Calórica"))
                {
                    CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                    // The asymmetry value is the second space-separated token of cal.Assimetria. A
                    // string with a single token makes index 1 throw IndexOutOfRangeException,
                    // which the catch below turns into 0.
                    valoresSplited = cal.Assimetria.Split(' ');

                    try
                    {
                        bool converted = false;
                        float converted2 = 0;
                        // float.TryParse uses the current culture, so the token's decimal
                        // separator must match it. Otherwise parsing fails and the value becomes
                        // 0.
                        converted = float.TryParse(valoresSplited[1], out converted2);

                        // Rounded to one decimal: a token of 12.46 gives 12.5.
                        if (converted)
                            assimetria = (float)Math.Round(converted2, 1);
                        else
                            assimetria = 0;
                    }
                    catch
                    {
                        // Any exception while reading the token also leaves the needle straight
                        // up.
                        assimetria = 0;
                    }
                }
                // Holds one of the two side names below. It decides which way the second gauge's
                // needle leans.
                string assimetriaOlho = "";

                // The side is chosen by comparing the two sums. A tie picks "direita", and that
                // includes the no-caloric case where both sums are 0.
                if (velocidllde1 >= velocidllde2)
                {
                    assimetriaOlho = "direita";
                }
                else
                {
                    assimetriaOlho = "esquerda";
                }
                //Labirinto Esquerdo
                if (provas.ContainsKey("Calórica"))
                {
                    CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                    // The image at x 245 follows velocidllde1 and the one at x 326 follows
                    // velocidllde2; both are 25 points square at y 300. The color rule matches the
                    // first gauge's bands: below 5 blue, above 62 red, anything else green.
                    if (velocidllde1 < 5)
                    {
                        // Each image is loaded inside a using block, so the file handle is
                        // released as soon as it has been drawn.
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto1Azul.png"))
                        {
                            gfx.DrawImage(img, 235 + 10, 300, 25, 25);
                        }
                    }
                    else if (velocidllde1 > 62)
                    {
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto1Vermelho.png"))
                        {
                            gfx.DrawImage(img, 235 + 10, 300, 25, 25);
                        }
                    }
                    else
                    {
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto1Verde.png"))
                        {
                            gfx.DrawImage(img, 235 + 10, 300, 25, 25);
                        }
                    }
                    //Labirinto Direito
                    if (velocidllde2 < 5)
                    {
                        // Same three thresholds applied to velocidllde2 for the image at x 326
                        // (245 + 81).
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto2Azul.png"))
                        {
                            gfx.DrawImage(img, 235 + 10 + 81, 300, 25, 25);
                        }
                    }
                    else if (velocidllde2 > 62)
                    {
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto2Vermelho.png"))
                        {
                            gfx.DrawImage(img, 235 + 10 + 81, 300, 25, 25);
                        }
                    }
                    else
                    {
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto2Verde.png"))
                        {
                            gfx.DrawImage(img, 235 + 10 + 81, 300, 25, 25);
                        }
                    }
                }
                else
                {
                    // Without a caloric result, both images are drawn green.
                    using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto1Verde.png"))
                    {
                        gfx.DrawImage(img, 235 + 10, 300, 25, 25);
                    }
                    using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\labirinto2Verde.png"))
                    {
                        gfx.DrawImage(img, 235 + 10 + 81, 300, 25, 25);
                    }

                }


                // Scale of 0.9 degrees per asymmetry unit. An asymmetry of 20 gives 18 degrees,
                // inside the green band; about 21.1 reaches the band's 19-degree edge; 100 or more
                // is clamped to 90. The first gauge's angulo is overwritten here, but its needle
                // was already drawn.
                angulo = assimetria * (9.0 / 10.0);

                // Same ±90 clamp as the first gauge. A negative asymmetry leans the needle to the
                // side opposite the one assimetriaOlho names.
                if (angulo > 90) angulo = 90;
                else if (angulo < -90) angulo = -90;

                // These are the first gauge's tip formulas moved to the new center. "direita"
                // leans left toward D and "esquerda" leans right toward E. One of the two branches
                // always runs, because assimetriaOlho is only ever set to one of those strings.
                if (String.Equals(assimetriaOlho, "direita"))
                {
                    math = Math.PI * angulo / 180;
                    y1 = (float)(x + radio - Math.Sin(math) * radio);
                    math1 = Math.PI * ((90 - angulo) / 180);
                    y2 = (float)(y + radio - Math.Sin(math1) * radio);
                }
                else if (String.Equals(assimetriaOlho, "esquerda"))
                {
                    // Mirror of the branch above: the horizontal offset is added instead of
                    // subtracted.
                    math = Math.PI * angulo / 180;
                    y1 = (float)(x + radio + Math.Sin(math) * radio);
                    math1 = Math.PI * ((90 - angulo) / 180);
                    y2 = (float)(y + radio - Math.Sin(math1) * radio);
                }

                // y1 and y2 are reused from the first gauge and overwritten by the branch above
                // before this point.
                p1 = new XPoint((x + radio), (y + radio));
                p2 = new XPoint(y1, y2);
                // Only one needle here, with no joining arc.
                gfx.DrawLine(new XPen(XColor.FromArgb(60, 0, 0, 0), 1), p1, p2);
                gfx.DrawEllipse(black, new XRect(x + radio - 4, y + radio - 4, 8, 8));
                // The raw Assimetria text, not the parsed number, is printed under the gauge; an
                // empty string prints nothing.
                if (provas.ContainsKey("Calórica"))
                {
                    CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                    // The check is against "", so a whitespace-only string would still be measured
                    // and drawn.
                    if (cal.Assimetria != "")
                    {
                        sizeTexto = gfx.MeasureString(cal.Assimetria, fontNormalEnfatico);
                        tf.DrawString(cal.Assimetria, fontNormalEnfatico, XBrushes.Black, new XRect(x + diameter / 2 - sizeTexto.Width / 2
                            , y + 75, page.Width, page.Height));
                    }
                }
                else
                {
                    // Without a caloric result, the second gauge gets a fixed "not applicable"
                    // caption instead.
                    sizeTexto = gfx.MeasureString("Não aplicável", fontNormalEnfatico);
                    tf.DrawString("Não aplicável", fontNormalEnfatico, XBrushes.Black, new XRect(x + diameter / 2 - sizeTexto.Width / 2
                        , y + 75, page.Width, page.Height));
                }

                // Same D and E placement as the first gauge, relative to the new x.
                tf.DrawString("D", fontNormalEnfatico, XBrushes.Black, new XRect(x - 2, y + 65, page.Width, page.Height));
                tf.DrawString("E", fontNormalEnfatico, XBrushes.Black, new XRect(x - 2 + diameter, y + 65, page.Width, page.Height));


                // Legend squares at x 390, stepping 30 points down from y − 15: green, blue, red.
                // Their labels to the right match the first gauge's band colors: the green middle,
                // the blue center and the red ends.
                gfx.DrawRoundedRectangle(verde, new XRect(390, y - 15, 20, 20), new XSize(10, 10));
                gfx.DrawRoundedRectangle(azul, new XRect(390, y + 15, 20, 20), new XSize(10, 10));
                gfx.DrawRoundedRectangle(vermelho, new XRect(390, y + 45, 20, 20), new XSize(10, 10));


                // Legend text starts at x 417, just right of the squares, each 5 points lower than
                // its square's top.
                tf.DrawString("Normal", fontNormalEnfatico, XBrushes.Black, new XRect(417, y - 10, page.Width, page.Height));
                tf.DrawString("Hiporreflexia", fontNormalEnfatico, XBrushes.Black, new XRect(417, y + 20, page.Width, page.Height));
                tf.DrawString("Hiperreflexia", fontNormalEnfatico, XBrushes.Black, new XRect(417, y + 50, page.Width, page.Height));


                // Comment box from y 621, 149 points tall. It spans the page width minus 40 on
                // each side.
                gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XRect(40, 621, page.Width - 80, 149), new XSize(10,10));
                // The clinical history and the final comment share the box. A CRLF separates them
                // only when HistoriaClinica is non-empty. XTextFormatter wraps the text to the
                // rectangle width (page width minus 100), starting at x 55.
                tf.DrawString((!String.IsNullOrEmpty(paciente.HistoriaClinica)? paciente.HistoriaClinica + "\r\n" : "") + exame.ComentarioFinal, fontNormalEnfatico, XBrushes.Black, new XRect(55
                , 627, page.Width - 100, 143));


                // Page footer: a full logo at the bottom left, a centered image, a short rule over
                // the right third and the page number in the bottom-right corner. This block is
                // drawn before each AddPage and once more at the very end. When no trace pages
                // follow, page one receives it twice at the same spot.
                using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                {
                    gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                }

                // The centered image sits 70 points above the bottom edge, 100 by 50 points.
                using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                {
                    gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                }
                // The rule starts two thirds of the way across the inner width. For a 595-point
                // page that is 20 + 2 × 535 / 3 ≈ 376.7, and the rule ends at 555, 40 points above
                // the bottom.
                gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                // pagina starts at 1 and is incremented right before each AddPage, so this prints
                // the current page's number.
                tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));

                //Apenda Tabelas
                Document doc = new Document();
                // The section itself is not used here. AppendTables adds its tables to
                // doc.LastSection, which requires a section to exist.
                Section sections = doc.AddSection();
                // The tables land on page one because AppendTables renders them straight onto the
                // current gfx. This call must happen before any AddPage replaces gfx.
                AppendTables(doc, gfx);

                // Set when a checked result has a null Rotina. In that case no trace pages are
                // drawn, which keeps the chart code below from indexing Rotina on a null list.
                bool segundaPagina = false;

                // Only the keys named below are examined; other keys are ignored. The "Movimentos
                // Sacádicos" branch casts its result but never sets the flag, which fits the fact
                // that its chart never reads Rotina.
                foreach (var prova in provas)
                {
                    if (String.Equals(prova.Key, "Nistagmo Espontâneo"))
                    {
                        // Each cast also checks the stored type. A mismatch throws here, before
                        // any trace page is drawn.
                        NistagmoEspontaneoDAO nis = (NistagmoEspontaneoDAO)prova.Value;
                        if (nis.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Nistagmo Semi-Espontâneo"))
                    {
                        NistagmoSemiEspontaneoDAO nisSemi = (NistagmoSemiEspontaneoDAO)prova.Value;
                        if (nisSemi.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Movimentos Sacádicos"))
                    {
                        // Cast only; this result never blocks the trace pages.
                        MovimentosSacadicosDAO movSac = (MovimentosSacadicosDAO)prova.Value;
                    }
                    else if (String.Equals(prova.Key, "Rastreio Pendular"))
                    {
                        RastreioPendularDAO rastPend = (RastreioPendularDAO)prova.Value;
                        if (rastPend.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Rastreio Optocinético"))
                    {
                        RastreioOptocineticoDAO rastOpto = (RastreioOptocineticoDAO)prova.Value;
                        if (rastOpto.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Prpd"))
                    {
                        PrpdDAO Prpd = (PrpdDAO)prova.Value;
                        if (Prpd.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Calórica"))
                    {
                        CaloricaDAO cal = (CaloricaDAO)prova.Value;
                        if (cal.Rotina == null)
                            segundaPagina = true;
                    }
                    else if (String.Equals(prova.Key, "Calórica Gelada"))
                    {
                        CaloricaGeladaDAO fria = (CaloricaGeladaDAO)prova.Value;
                        if (fria.Rotina == null)
                            segundaPagina = true;
                    }
                }

                //Fim Apenda Tabelas

                if (provas.Count > 0 && !segundaPagina)
                {
                    // Trace pages start only when there is at least one result and no checked
                    // Rotina is null. Page two begins with the same frame, clinic header and
                    // patient block as page one.
                    pagina++;
                    page = document.AddPage();
                    // gfx and tf are replaced for the new page, and every later draw goes to it.
                    // Page one's graphics object is not used again.
                    gfx = XGraphics.FromPdfPage(page);
                    tf = new XTextFormatter(gfx);

                    // This block repeats the page one header: the frame, clinic lines, optional
                    // logo and patient block.
                    gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                    tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 32, page.Width, page.Height));
                    tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 47, page.Width, page.Height));
                    tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 62, page.Width, page.Height));
                    tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 77, page.Width, page.Height));

                    // The same two-step logo check as on page one.
                    if (File.Exists(consultorio.Logo))
                    {
                        if (consultorio.Logo != "")
                        {
                            using (XImage image = XImage.FromFile(consultorio.Logo))
                            {
                                gfx.DrawImage(image, 400, 25, 145, 65);
                            }
                        }
                    }


                    //inicio da segunda parte


                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                    // Patient fields are printed again on each page, at the same offsets as on
                    // page one.
                    tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 102, page.Width, page.Height));
                    tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 117, page.Width, page.Height));
                    tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                        , 132, page.Width, page.Height));

                    tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                        , 102, page.Width, page.Height));
                    tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                        , 117, page.Width, page.Height));
                    tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                        , 132, page.Width, page.Height));

                    // The closing separator at y 150 marks the top limit of the chart grid. The
                    // first chart row's caption goes at 170 and its box at 190.
                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));

                    // Chart grid: the left slot is at x 40 and each box is largura wide, with 20
                    // points between slots.
                    x = 40;
                    // y1 is reused from here on as the vertical cursor: the top edge of the
                    // current chart row. Each row takes 150 points, made of the 110-point box, the
                    // time labels and the next row's caption.
                    y1 = 190;
                    // largura is half of what remains after subtracting 100 from the page width,
                    // truncated to an int. For a 595-point page it is 247. After the first slot x
                    // is 287; after the second it is 554, and the wrap check then fails (554 + 267
                    // > 575), so two slots fit per row.
                    int largura = (int)((page.Width - 40 - 60) / 2);
                    // Box height shared by all channels of one chart.
                    float altura = 110;
                    // Step between plotted samples; 1 plots every sample.
                    int intervaloDados = 1;

                    // Fixed vertical range. Samples in [−25, 25] map onto each channel's band;
                    // values outside it are not clamped and draw past the band's edge.
                    float inMax = 25;
                    float inMin = -25;

                    // Spontaneous nystagmus section; it is skipped entirely when the key is
                    // absent.
                    if (provas.ContainsKey("Nistagmo Espontâneo"))
                    {
                        // The plotting loop below also writes the ranges it derives back into this
                        // object's position lists.
                        NistagmoEspontaneoDAO nis = (NistagmoEspontaneoDAO)provas["Nistagmo Espontâneo"];

                        // Three channels share the 110-point box, one third each. Each pen starts
                        // at its band's zero level: altura/6, altura/2 and 5·altura/6 below the
                        // top, which is exactly where a sample of 0 plots.
                        PointF p1Anterior = new PointF(x, y1 + altura / 6.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura / 2.0f);
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        PointF p;
                        // posIniFim lives outside the chart loop so the boundary found while
                        // drawing chart 0 carries into later charts. If chart 0 already had stored
                        // positions, posIniFim stays 0, and later charts then start at sample 0.
                        int posIniFim = 0;
                        // One chart per entry of MediaVelocidadesC1, each captioned with
                        // Rotina[i]. This loop never wraps to a new row, so all of its charts sit
                        // side by side on one row.
                        for (int i = 0; i < nis.MediaVelocidadesC1.Count; i++)
                        {
                            // The caption is drawn 20 points above the box, in a rectangle 110
                            // points tall.
                            tf.DrawString(nis.Text + " - " + nis.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                            // Chart box with 15-point rounded corners, drawn before the traces so
                            // the traces sit on top.
                            gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                            //BIN
                            if (nis.PosicaoFimNistagmo[i] == 0 && nis.PosicaoInicioNistagmo[i] == 0)
                            {
                                // Positions 0 and 0 mean nothing is stored, so a split is derived
                                // from time instead. Chart 0 runs from sample 0 up to the first
                                // sample whose time reaches TempoRotina[0]; later charts run from
                                // there to the end of Canal1.
                                if (i == 0)
                                {
                                    // Linear scan for the first Times entry at or past
                                    // TempoRotina[0]. If no entry qualifies, posIniFim stays 0 and
                                    // chart 0 gets an empty range.
                                    for (int j = 0; j < nis.Times.Count; j++)
                                    {
                                        if (nis.Times[j] >= nis.TempoRotina[0])
                                        {
                                            posIniFim = j;
                                            break;
                                        }
                                    }
                                    // The derived range is end-exclusive: samples posIniFim and
                                    // later belong to the next chart.
                                    nis.PosicaoInicioNistagmo[i] = 0;
                                    nis.PosicaoFimNistagmo[i] = posIniFim;
                                }
                                else
                                {
                                    // Later charts take every remaining sample, so with two charts
                                    // the recording is split at the single boundary.
                                    nis.PosicaoInicioNistagmo[i] = posIniFim;
                                    nis.PosicaoFimNistagmo[i] = nis.Canal1.Count;
                                }
                            }
                            //Fim BIN
                            int tamanhoEixoX = nis.PosicaoFimNistagmo[i] - nis.PosicaoInicioNistagmo[i];
                            // intervalo spreads the sample range over the box width: 500 samples
                            // across 247 points give about 0.49 points per sample. An empty range
                            // divides by zero in float arithmetic, which gives infinity rather
                            // than an exception, and the plotting loop then draws nothing.
                            float intervalo = (float)largura / tamanhoEixoX;
                            // Plots samples from start up to, but not including, end, drawing all
                            // three channels for each sample.
                            for (int j = nis.PosicaoInicioNistagmo[i]; j < nis.PosicaoFimNistagmo[i]; j += intervaloDados)
                            {
                                // Canal1, Canal2 and Canal3 are indexed with the same j, so all
                                // three must be at least as long as the range end.
                                float valor = (float)nis.Canal1[j];
                                // Normalizes the sample to 0..1: −25 gives 0, 0 gives 0.5 and 25
                                // gives 1.
                                float valor2 = (valor - inMin) / (inMax - inMin);

                                // Scales to a third of the box height: a normalized 1 lifts the
                                // point by about 36.7 points.
                                float valor3 = (valor2 * altura) / 3.0f;

                                // The channel 1 baseline is the bottom of the top third.
                                // Subtracting valor3 moves the point up, because y grows downward.
                                // The x offset starts 1 point inside the box and is measured from
                                // the range start, not from sample 0.
                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.333333f) - valor3);

                                // Each segment joins the previous point to this one. The first
                                // segment therefore starts at the zero-level pen position set
                                // before the loop.
                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                // The carried point is what makes the trace a continuous polyline,
                                // one segment per sample.
                                p1Anterior = p;

                                // Channel 2 reuses the same normalization, with its baseline at
                                // two thirds of the box height.
                                valor = (float)nis.Canal2[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                // 0.666666 stands for 2/3, placing this baseline at the bottom of
                                // the middle band.
                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.666666f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                p2Anterior = p;
                                // Channel 3 uses the bottom band, whose baseline is the box's
                                // bottom edge.
                                valor = (float)nis.Canal3[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                // Bottom band: its baseline is y1 + altura, the box's lower edge.
                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (1) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                p3Anterior = p;
                            }
                            // Start label as mm:ss from a Times value in seconds. Example: 125.4
                            // gives minutes (int)(125.4 / 60) % 60 = 2 and seconds (int)(125.4 %
                            // 60) = 5, so "02:05". Minutes wrap every hour, so 3725.4 also prints
                            // "02:05".
                            string s = string.Format("{0}:{1}", (((int)(nis.Times[nis.PosicaoInicioNistagmo[i]] / 60) % 60).ToString("00")),
                                ((int)(nis.Times[nis.PosicaoInicioNistagmo[i]] % 60)).ToString("00"));
                            tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                            // The end label uses the last plotted sample, index end − 1.
                            string s2 = string.Format("{0}:{1}", (((int)(nis.Times[nis.PosicaoFimNistagmo[i] - 1] / 60) % 60).ToString("00")),
                                ((int)(nis.Times[nis.PosicaoFimNistagmo[i] - 1] % 60)).ToString("00"));
                            // Right-aligned by subtracting the label's measured width from the
                            // box's right edge, x + largura.
                            XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                            tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                            // Moves to the next slot to the right, one box width plus a 20-point
                            // gap.
                            x += largura + 20;



                            // The three pens restart at the new slot's zero levels, so no line is
                            // drawn across the gap between charts.
                            p1Anterior = new PointF(x, y1 + altura / 6.0f);
                            p2Anterior = new PointF(x, y1 + altura / 2.0f);
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        }
                        // Advances one full row after the spontaneous charts.
                        y1 += 150;
                    }

                    // Each section resets x to the left slot; y1 keeps running down the page.
                    x = 40;
                    // Semi-spontaneous section. It plots the same three channels with the same
                    // scaling as the spontaneous charts, but with a different range split and with
                    // row wrapping.
                    if (provas.ContainsKey("Nistagmo Semi-Espontâneo"))
                    {
                        NistagmoSemiEspontaneoDAO nis = (NistagmoSemiEspontaneoDAO)provas["Nistagmo Semi-Espontâneo"];

                        // Pens start at the same thirds-based zero levels as above.
                        PointF p1Anterior = new PointF(x, y1 + altura / 6.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura / 2.0f);
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        PointF p;
                        // Charts here wrap: after each one x moves right, and the row closes when
                        // the next slot would cross page.Width − 20.
                        for (int i = 0; i < nis.MediaVelocidadesC1.Count; i++)
                        {
                            // Caption from Text and Rotina[i]; Rotina must have as many entries as
                            // MediaVelocidadesC1.
                            tf.DrawString(nis.Text + " - " + nis.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                            gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                            //BIN
                            if (nis.PosicaoFimNistagmo[i] == 0 && nis.PosicaoInicioNistagmo[i] == 0)
                            {
                                // Without stored positions, the recording is cut into quarters by
                                // sample count, using integer division. Example: 1000 samples give
                                // 0–250, 250–500, 500–750 and 750–1000. Charts after the fourth
                                // also get the last quarter.
                                if (i == 0)
                                {
                                    nis.PosicaoInicioNistagmo[i] = 0;
                                    // Count / 4 rounds down. For 1001 samples the first quarter
                                    // ends at 250 and the last one absorbs the extra sample.
                                    nis.PosicaoFimNistagmo[i] = nis.Canal1.Count / 4;
                                }
                                else if (i == 1)
                                {
                                    // 2 * Count / 4 multiplies before dividing, so rounding
                                    // happens once: for 1001 samples the result is 500.
                                    nis.PosicaoInicioNistagmo[i] = nis.Canal1.Count / 4;
                                    nis.PosicaoFimNistagmo[i] = 2 * nis.Canal1.Count / 4;
                                }
                                else if (i == 2)
                                {
                                    nis.PosicaoInicioNistagmo[i] = 2 * nis.Canal1.Count / 4;
                                    nis.PosicaoFimNistagmo[i] = 3 * nis.Canal1.Count / 4;
                                }
                                else
                                {
                                    nis.PosicaoInicioNistagmo[i] = 3 * nis.Canal1.Count / 4;
                                    nis.PosicaoFimNistagmo[i] = nis.Canal1.Count;
                                }
                            }
                            //Fim BIN
                            int tamanhoEixoX = nis.PosicaoFimNistagmo[i] - nis.PosicaoInicioNistagmo[i];
                            // Same spacing rule as the spontaneous section, based on this chart's
                            // own range.
                            float intervalo = (float)largura / tamanhoEixoX;
                            // Loop body identical to the spontaneous section's, with the same
                            // channel order and band positions.
                            for (int j = nis.PosicaoInicioNistagmo[i]; j < nis.PosicaoFimNistagmo[i]; j += intervaloDados)
                            {
                                float valor = (float)nis.Canal1[j];
                                float valor2 = (valor - inMin) / (inMax - inMin);

                                float valor3 = (valor2 * altura) / 3.0f;

                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.333333f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                p1Anterior = p;

                                valor = (float)nis.Canal2[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.666666f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                p2Anterior = p;
                                valor = (float)nis.Canal3[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                p = new PointF(x + 1 + ((j - nis.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (1) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                p3Anterior = p;

                            }

                            // Time labels use the same mm:ss rule and the same end − 1 convention.
                            string s = string.Format("{0}:{1}", (((int)(nis.Times[nis.PosicaoInicioNistagmo[i]] / 60) % 60).ToString("00")),
                                ((int)(nis.Times[nis.PosicaoInicioNistagmo[i]] % 60)).ToString("00"));
                            tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                            string s2 = string.Format("{0}:{1}", (((int)(nis.Times[nis.PosicaoFimNistagmo[i] - 1] / 60) % 60).ToString("00")),
                                ((int)(nis.Times[nis.PosicaoFimNistagmo[i] - 1] % 60)).ToString("00"));
                            XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                            tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                            // Steps to the next slot before the wrap check.
                            x += largura + 20;
                            // Wrap check: the slot after the current one must still end inside
                            // page.Width − 20. There is no page-break check inside this loop; the
                            // guard after the section handles that.
                            if (x + largura + 20 > page.Width - 20)
                            {
                                y1 += 150;
                                x = 40;
                            }

                            // Pens reset after the move, so after a wrap they start in the new
                            // row's left slot.
                            p1Anterior = new PointF(x, y1 + altura / 6.0f);
                            p2Anterior = new PointF(x, y1 + altura / 2.0f);
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        }

                       
                    }

                    // Every section from here on begins at the left slot.
                    x = 40;
                    // Page break before the saccade section. If a 110-point box at y1 would reach
                    // past page.Height − 20, the current page gets its footer and a new page gets
                    // the frame and both header blocks. For an 842-point page, rows fit at 190,
                    // 340, 490 and 640; a row at 790 triggers the break.
                    if (y1 + altura > page.Height - 20)
                    {
                        // The new page's first chart row starts at the same y as on page two.
                        y1 = 190;
                        // Footer for the page being closed, identical to the page one footer
                        // block.
                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        // Page number of the page being closed, printed before the counter moves
                        // on.
                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        // The counter moves on before the new page is added.
                        pagina++;
                        // AddPage appends to the same document; earlier pages are not touched
                        // again.
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        // Frame and header for the new page, identical to page one's.
                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));



                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));

                    }

                    // Saccade section: one chart showing the whole recording.
                    if (provas.ContainsKey("Movimentos Sacádicos"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        MovimentosSacadicosDAO movSac = (MovimentosSacadicosDAO)provas["Movimentos Sacádicos"];

                        // Four traces share this box, a quarter each. The pens start at the
                        // quarter bands' zero levels: 1/8, 3/8, 5/8 and 7/8 of the height.
                        PointF p1Anterior = new PointF(x, y1 + altura / 8.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura * (3.0f / 8.0f));
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 8.0f));
                        PointF p4Anterior = new PointF(x, y1 + altura * (7.0f / 8.0f));
                        PointF p;
                        // Caption is only Text, without a Rotina entry, since this section draws a
                        // single chart.
                        tf.DrawString(movSac.Text, fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                        // Same box size and style as every other chart.
                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                        // x spacing comes from Canal1.Count. Canal2, Canal3, CanalReferencia and
                        // Times are indexed with the same j, so they must be at least as long as
                        // Canal1.
                        int tamanhoEixoX = movSac.Canal1.Count;
                        // For a 247-point box and 2470 samples, each sample advances 0.1 points.
                        float intervalo = (float)largura / tamanhoEixoX;
                        // No start or end positions apply here: every sample from 0 is plotted.
                        for (int j = 0; j < tamanhoEixoX; j += intervaloDados)
                        {
                            // Same −25..25 normalization as the three-channel charts.
                            float valor = (float)movSac.Canal1[j];
                            float valor2 = (valor - inMin) / (inMax - inMin);

                            // A quarter of the box height per trace: a full-range sample lifts the
                            // point 27.5 points.
                            float valor3 = (valor2 * altura) / (4.0f);

                            // Top band baseline at a quarter of the height.
                            p = new PointF(x + 1 + (j) * intervalo, y1 + altura * (0.25f) - valor3);

                            gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                            p1Anterior = p;

                            // Second trace, with its baseline at the box's midline.
                            valor = (float)movSac.Canal2[j];
                            valor2 = (valor - inMin) / (inMax - inMin);


                            valor3 = (valor2 * altura) / (4.0f);

                            // 0.5 of the height is the bottom of the second quarter band.
                            p = new PointF(x + 1 + (j) * intervalo, y1 + altura * (0.5f) - valor3);

                            gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                            p2Anterior = p;
                            // Third trace, with its baseline at three quarters of the height.
                            valor = (float)movSac.Canal3[j];
                            valor2 = (valor - inMin) / (inMax - inMin);


                            valor3 = (valor2 * altura) / (4.0f);

                            // Bottom of the third quarter band.
                            p = new PointF(x + 1 + (j) * intervalo, y1 + altura * (0.75f) - valor3);

                            gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                            p3Anterior = p;

                            // The fourth trace is the reference channel, on the bottom band.
                            valor = (float)movSac.CanalReferencia[j];
                            valor2 = (valor - inMin) / (inMax - inMin);


                            valor3 = (valor2 * altura) / (4.0f);

                            // The reference channel's baseline is the box's lower edge.
                            p = new PointF(x + 1 + (j) * intervalo, y1 + altura * (1) - valor3);

                            gfx.DrawLine(new XPen(XColors.Black, 0.3), p4Anterior, p);

                            p4Anterior = p;

                        }

                        // Labels use the first and last Times entries of the whole recording.
                        string s = string.Format("{0}:{1}", (((int)(movSac.Times[0] / 60) % 60).ToString("00")),
                            ((int)(movSac.Times[0] % 60)).ToString("00"));
                        tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                        // The end label reads Times' own last entry, not Canal1's.
                        string s2 = string.Format("{0}:{1}", (((int)(movSac.Times[movSac.Times.Count - 1] / 60) % 60).ToString("00")),
                            ((int)(movSac.Times[movSac.Times.Count - 1] % 60)).ToString("00"));
                        XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                        tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                        // Moves to the row's second slot, which this section fills with a logo
                        // instead of a chart.
                        x += largura + 20;

                        // Image path for that slot: the clinic logo if its file exists, otherwise
                        // the bundled image.
                        string paht = "";

                        // Unlike the header, only File.Exists is checked here.
                        if (File.Exists(consultorio.Logo))
                            paht = consultorio.Logo;
                        else
                            paht = pastaPrograma + "\\imagens\\fenledorLogoPreta.png";

                        // The chosen image is loaded and released within this block.
                        using (XImage img = XImage.FromFile(paht))
                        {
                            // x + largura/4 with a width of largura/2 centers the image
                            // horizontally in the slot. It is drawn 27 points below the row top
                            // and is 55 points tall.
                            gfx.DrawImage(img, x + (largura / 4), y1 + 27, (largura / 2), 55);
                        }

                        // Back to the left slot after the logo.
                        x = 40;
                        // The saccade chart and its logo take one full row.
                        y1 += 150;
                    }

                    // Same page-break guard as above, before the pendular tracking section.
                    if (y1 + altura > page.Height - 20)
                    {
                        // The new page's first row resets to 190, as in the earlier guard.
                        y1 = 190;

                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        pagina++;
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));

                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));

                    }

                    // Pendular tracking section.
                    if (provas.ContainsKey("Rastreio Pendular"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        RastreioPendularDAO rastPend = (RastreioPendularDAO)provas["Rastreio Pendular"];

                        // Four-trace layout with quarter bands, the same as the saccade chart.
                        PointF p1Anterior = new PointF(x, y1 + altura / 8.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura * (3.0f / 8.0f));
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 8.0f));
                        PointF p4Anterior = new PointF(x, y1 + altura * (7.0f / 8.0f));
                        PointF p;

                        // One chart per AmplitudeEsq entry; Rotina needs an entry for each.
                        for (int i = 0; i < rastPend.AmplitudeEsq.Count; i++)
                        {
                            // Caption from Text and Rotina[i], placed 20 points above the box.
                            tf.DrawString(rastPend.Text + " - " + rastPend.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                            gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                            // With more than one entry, the channels are split in half by sample
                            // count. Chart 0 plots samples 0 to half − 1 and chart 1 plots half to
                            // the end. Example: 1000 samples give 0–499 and 500–999, the latter
                            // drawn from the box's left edge by subtracting 500.
                            int tamanhoEixoX = rastPend.Canal1.Count;

                            // Halving is integer division: 1001 samples give a first half of 500
                            // and a second half of 501.
                            if (rastPend.AmplitudeEsq.Count > 1)
                                tamanhoEixoX /= 2;
                            // Spacing uses the half length, so each chart fills the whole box
                            // width.
                            float intervalo = (float)largura / tamanhoEixoX;
                            // With a single entry, tamanhoEixoX is the full count, so chart 0
                            // covers the whole recording.
                            for (int j = (i == 0 ? 0 : tamanhoEixoX); j < (i == 0 ? tamanhoEixoX : rastPend.Canal1.Count); j += intervaloDados)
                            {
                                float valor = (float)rastPend.Canal1[j];
                                float valor2 = (valor - inMin) / (inMax - inMin);

                                float valor3 = (valor2 * altura) / 4.0f;

                                // The x offset subtracts the half length for the second chart, so
                                // it also starts at the box's left edge.
                                p = new PointF(x + 1 + (i == 0 ? j : (j - tamanhoEixoX)) * intervalo, y1 + altura * (0.25f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                p1Anterior = p;

                                valor = (float)rastPend.Canal2[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (i == 0 ? j : (j - tamanhoEixoX)) * intervalo, y1 + altura * (0.5f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                p2Anterior = p;
                                valor = (float)rastPend.Canal3[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (i == 0 ? j : (j - tamanhoEixoX)) * intervalo, y1 + altura * (0.75f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                p3Anterior = p;

                                valor = (float)rastPend.CanalReferencia[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (i == 0 ? j : (j - tamanhoEixoX)) * intervalo, y1 + altura * (1) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p4Anterior, p);

                                p4Anterior = p;
                            }
                            // Labels follow the same halves: chart 0 spans Times[0] to Times[half
                            // − 1], and chart 1 spans Times[half] to the last Times entry.
                            string s = string.Format("{0}:{1}", (((int)(rastPend.Times[(i == 0 ? 0 : tamanhoEixoX)] / 60) % 60).ToString("00")),
                                ((int)(rastPend.Times[(i == 0 ? 0 : tamanhoEixoX)] % 60)).ToString("00"));
                            tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                            // Chart 1's end label reads Times.Count − 1, while its plot stops at
                            // Canal1.Count − 1.
                            string s2 = string.Format("{0}:{1}", (((int)(rastPend.Times[(i == 0 ? tamanhoEixoX - 1 : rastPend.Times.Count - 1)] / 60) % 60).ToString("00")),
                                ((int)(rastPend.Times[(i == 0 ? tamanhoEixoX - 1 : rastPend.Times.Count - 1)] % 60)).ToString("00"));
                            XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                            tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                            // Steps to the next slot; this loop has no wrap check.
                            x += largura + 20;

                            p1Anterior = new PointF(x, y1 + altura / 8.0f);
                            p2Anterior = new PointF(x, y1 + altura * (3.0f / 8.0f));
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 8.0f));
                            p4Anterior = new PointF(x, y1 + altura * (7.0f / 8.0f));
                        }
                        // With a single chart, the row's second slot gets the logo, as in the
                        // saccade section.
                        if (rastPend.AmplitudeEsq.Count == 1)
                        {
                            // Path selection is the same as in the saccade section: the clinic
                            // logo if it exists, else the bundled image.
                            string paht = "";

                            if (File.Exists(consultorio.Logo))
                                paht = consultorio.Logo;
                            else
                                paht = pastaPrograma + "\\imagens\\fenledorLogoPreta.png";

                            using (XImage img = XImage.FromFile(paht))
                            {
                                gfx.DrawImage(img, x + (largura / 4), y1 + 27, (largura / 2), 55);
                            }
                        }
                        // Advances one row after the pendular charts.
                        y1 += 150;
                    }

                    // Every following section starts from the left slot.
                    x = 40;
                    // Same page-break guard, before the optokinetic section.
                    if (y1 + altura > page.Height - 20)
                    {
                        y1 = 190;

                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        pagina++;
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));

                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                    }
                    // Optokinetic section: four-trace charts with quarter bands and row wrapping.
                    if (provas.ContainsKey("Rastreio Optocinético"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        RastreioOptocineticoDAO rastOpto = (RastreioOptocineticoDAO)provas["Rastreio Optocinético"];

                        // Pens start at the quarter zero levels, as in the other four-trace
                        // charts.
                        PointF p1Anterior = new PointF(x, y1 + altura / 8.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura * (3.0f / 8.0f));
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 8.0f));
                        PointF p4Anterior = new PointF(x, y1 + altura * (7.0f / 8.0f));
                        PointF p;

                        // One chart per MediaVelocidades entry. When no positions are stored, the
                        // quarter split from the semi-spontaneous section applies, so with two
                        // charts only the first half of the recording is shown.
                        for (int i = 0; i < rastOpto.MediaVelocidades.Count; i++)
                        {
                            // Caption from Text and Rotina[i].
                            tf.DrawString(rastOpto.Text + " - " + rastOpto.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                            gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                            //BIN
                            if (rastOpto.PosicaoFimNistagmo[i] == 0 && rastOpto.PosicaoInicioNistagmo[i] == 0)
                            {
                                // Same quarter boundaries as the semi-spontaneous section,
                                // computed from Canal1.Count and written back into the object.
                                if (i == 0)
                                {
                                    rastOpto.PosicaoInicioNistagmo[i] = 0;
                                    // The first quarter ends at Count / 4, rounded down.
                                    rastOpto.PosicaoFimNistagmo[i] = rastOpto.Canal1.Count / 4;
                                }
                                else if (i == 1)
                                {
                                    rastOpto.PosicaoInicioNistagmo[i] = rastOpto.Canal1.Count / 4;
                                    rastOpto.PosicaoFimNistagmo[i] = 2 * rastOpto.Canal1.Count / 4;
                                }
                                else if (i == 2)
                                {
                                    rastOpto.PosicaoInicioNistagmo[i] = 2 * rastOpto.Canal1.Count / 4;
                                    rastOpto.PosicaoFimNistagmo[i] = 3 * rastOpto.Canal1.Count / 4;
                                }
                                else
                                {
                                    rastOpto.PosicaoInicioNistagmo[i] = 3 * rastOpto.Canal1.Count / 4;
                                    rastOpto.PosicaoFimNistagmo[i] = rastOpto.Canal1.Count;
                                }
                            }
                            //Fim BIN
                            int tamanhoEixoX = rastOpto.PosicaoFimNistagmo[i] - rastOpto.PosicaoInicioNistagmo[i];
                            // Spacing is based on the chart's own range.
                            float intervalo = (float)largura / tamanhoEixoX;
                            // Plots from the stored or derived start up to, but not including, the
                            // end.
                            for (int j = rastOpto.PosicaoInicioNistagmo[i]; j < rastOpto.PosicaoFimNistagmo[i]; j += intervaloDados)
                            {
                                float valor = (float)rastOpto.Canal1[j];
                                float valor2 = (valor - inMin) / (inMax - inMin);

                                // Quarter-height scaling, like the other four-trace charts.
                                float valor3 = (valor2 * altura) / 4.0f;

                                // The offset is measured from the range start, so every chart
                                // begins at the box's left edge.
                                p = new PointF(x + 1 + (j - rastOpto.PosicaoInicioNistagmo[i]) * intervalo, y1 + altura * (0.25f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                p1Anterior = p;

                                valor = (float)rastOpto.Canal2[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (j - rastOpto.PosicaoInicioNistagmo[i]) * intervalo, y1 + altura * (0.5f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                p2Anterior = p;
                                valor = (float)rastOpto.Canal3[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (j - rastOpto.PosicaoInicioNistagmo[i]) * intervalo, y1 + altura * (0.75f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                p3Anterior = p;

                                // The reference channel is plotted in the bottom band.
                                valor = (float)rastOpto.CanalReferencia[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 4.0f;

                                p = new PointF(x + 1 + (j - rastOpto.PosicaoInicioNistagmo[i]) * intervalo, y1 + altura * (1) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p4Anterior, p);

                                p4Anterior = p;

                            }

                            // mm:ss labels from the range start and from end − 1.
                            string s = string.Format("{0}:{1}", (((int)(rastOpto.Times[rastOpto.PosicaoInicioNistagmo[i]] / 60) % 60).ToString("00")),
                                ((int)(rastOpto.Times[rastOpto.PosicaoInicioNistagmo[i]] % 60)).ToString("00"));
                            tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                            string s2 = string.Format("{0}:{1}", (((int)(rastOpto.Times[rastOpto.PosicaoFimNistagmo[i] - 1] / 60) % 60).ToString("00")),
                                ((int)(rastOpto.Times[rastOpto.PosicaoFimNistagmo[i] - 1] % 60)).ToString("00"));
                            XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                            tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                            // Moves right by one slot width plus the gap.
                            x += largura + 20;
                            // Wrapping inside the loop advances y1 when a row fills, so this
                            // section adds no extra row step after the loop.
                            if (x + largura + 20 > page.Width - 20)
                            {
                                y1 += 150;
                                x = 40;

                            }

                            // Pens reset at the current slot, which may be in a new row.
                            p1Anterior = new PointF(x, y1 + altura / 8.0f);
                            p2Anterior = new PointF(x, y1 + altura * (3.0f / 8.0f));
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 8.0f));
                            p4Anterior = new PointF(x, y1 + altura * (7.0f / 8.0f));
                        }
                    }

                    // Every following section starts from the left slot.
                    x = 40;
                    // Same page-break guard, before the PRPD section.
                    if (y1 + altura > page.Height - 20)
                    {
                        y1 = 190;


                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        pagina++;
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));

                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                    }

                    // "Prpd" section: three-channel charts whose ranges come from cumulative
                    // routine times.
                    if (provas.ContainsKey("Prpd"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        PrpdDAO Prpd = (PrpdDAO)provas["Prpd"];

                        // Three-channel layout, with the same zero levels as the spontaneous
                        // charts.
                        PointF p1Anterior = new PointF(x, y1 + altura / 6.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura / 2.0f);
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        PointF p;
                        // Six boundary indices. Entries 0 to 4 are the first samples whose time
                        // reaches the running sums TempoRotina[0], [0]+[1], and so on up to
                        // [0]+…+[4]. Entry 5 is set separately below.
                        int[] posIniFim = new int[6];
                        // iaux makes each search resume at the previous hit, since the running
                        // sums only grow.
                        int iaux = 0;

                        // Fills boundaries 0 to 4. Example: with samples every 0.5 s from time 0,
                        // TempoRotina[0] = 10 and [1] = 20 give boundaries at samples 20 and 60. A
                        // boundary never reached stays 0.
                        for (int i = 0; i < posIniFim.Length - 1; i++)
                        {
                            // Each pass scans forward from iaux and stops at the first sample that
                            // satisfies the condition for the current i.
                            for (int j = iaux; j < Prpd.Times.Count; j++)
                            {
                                if (((Prpd.Times[j] >= Prpd.TempoRotina[0]) && i == 0) || ((Prpd.Times[j] >= Prpd.TempoRotina[0] + Prpd.TempoRotina[1]) && i == 1) ||
                                   ((Prpd.Times[j] >= Prpd.TempoRotina[0] + Prpd.TempoRotina[1] + Prpd.TempoRotina[2]) && i == 2) || ((Prpd.Times[j] >= Prpd.TempoRotina[0] + Prpd.TempoRotina[1] + Prpd.TempoRotina[2] + Prpd.TempoRotina[3]) && i == 3) ||
                                    ((Prpd.Times[j] >= Prpd.TempoRotina[0] + Prpd.TempoRotina[1] + Prpd.TempoRotina[2] + Prpd.TempoRotina[3] + Prpd.TempoRotina[4]) && i == 4))
                                {
                                    // Remembering the hit means the next boundary's scan starts at
                                    // it instead of at sample 0.
                                    iaux = j;
                                    posIniFim[i] = j;
                                    break;
                                }
                            }
                        }
                        // The last boundary is the final sample's index. Ranges are end-exclusive,
                        // so that final sample itself is not plotted.
                        posIniFim[5] = Prpd.Times.Count - 1;

                        // One chart per MediaVelocidadesEsq entry; Rotina needs at least as many
                        // entries.
                        for (int i = 0; i < Prpd.MediaVelocidadesEsq.Count; i++)
                        {
                            // Caption from Text and Rotina[i].
                            tf.DrawString(Prpd.Text + " - " + Prpd.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                , 110));
                            gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                            //BIN
                            if (Prpd.PosicaoFimNistagmoEsq[i] == 0 && Prpd.PosicaoInicioNistagmoEsq[i] == 0 &&
                                Prpd.PosicaoFimNistagmoDir[i] == 0 && Prpd.PosicaoInicioNistagmoDir[i] == 0)
                            {
                                // With no stored positions on either side, chart i runs between
                                // consecutive boundaries, and chart 0 starts at sample 0. The same
                                // range is written to both the Esq and Dir fields.
                                if (i == 0)
                                {
                                    Prpd.PosicaoInicioNistagmoEsq[i] = 0;
                                    Prpd.PosicaoFimNistagmoEsq[i] = posIniFim[i];
                                    Prpd.PosicaoInicioNistagmoDir[i] = 0;
                                    Prpd.PosicaoFimNistagmoDir[i] = posIniFim[i];
                                }
                                else
                                {
                                    // Chart i takes boundaries i − 1 to i, so a sixth chart would
                                    // use boundary 4 to the final sample.
                                    Prpd.PosicaoInicioNistagmoEsq[i] = posIniFim[i - 1];
                                    Prpd.PosicaoFimNistagmoEsq[i] = posIniFim[i];
                                    Prpd.PosicaoInicioNistagmoDir[i] = posIniFim[i - 1];
                                    Prpd.PosicaoFimNistagmoDir[i] = posIniFim[i];
                                }
                            }
                            else
                            {
                                // Stored positions exist, so the chart spans from the smallest to
                                // the largest positive position on either side. Example: Esq
                                // 120–300 and Dir 150–340 give 120–340.
                                List<int> listaIntervalo = new List<int>();
                                // Zero and negative positions are left out. Esq 0–300 with Dir 0–0
                                // therefore gives 300–300, an empty chart. If no value is
                                // positive, Min below throws InvalidOperationException.
                                if (Prpd.PosicaoInicioNistagmoEsq[i] > 0)
                                    listaIntervalo.Add(Prpd.PosicaoInicioNistagmoEsq[i]);
                                if (Prpd.PosicaoFimNistagmoEsq[i] > 0)
                                    listaIntervalo.Add(Prpd.PosicaoFimNistagmoEsq[i]);
                                if (Prpd.PosicaoInicioNistagmoDir[i] > 0)
                                    listaIntervalo.Add(Prpd.PosicaoInicioNistagmoDir[i]);
                                if (Prpd.PosicaoFimNistagmoDir[i] > 0)
                                    listaIntervalo.Add(Prpd.PosicaoFimNistagmoDir[i]);

                                // Min and Max of the collected positions become the shared range.
                                int min = listaIntervalo.Min();
                                int max = listaIntervalo.Max();

                                // Both sides are overwritten with the merged range, which stays in
                                // the object after this run.
                                Prpd.PosicaoInicioNistagmoEsq[i] = min;
                                Prpd.PosicaoFimNistagmoEsq[i] = max;
                                Prpd.PosicaoInicioNistagmoDir[i] = min;
                                Prpd.PosicaoFimNistagmoDir[i] = max;
                            }
                            //Fim BIN
                            int tamanhoEixoX = Prpd.PosicaoFimNistagmoEsq[i] - Prpd.PosicaoInicioNistagmoEsq[i];
                            // Spacing is based on the merged or derived range length.
                            float intervalo = (float)largura / tamanhoEixoX;
                            // The range is bounded by the Esq fields, which now match the Dir
                            // fields.
                            for (int j = Prpd.PosicaoInicioNistagmoEsq[i]; j < Prpd.PosicaoFimNistagmoEsq[i]; j += intervaloDados)
                            {
                                // Stored end positions can exceed the channel length; stopping
                                // here keeps the Canal indexing in range.
                                if (j >= Prpd.Canal1.Count)
                                {
                                    break;
                                }
                                float valor = (float)Prpd.Canal1[j];
                                float valor2 = (valor - inMin) / (inMax - inMin);

                                float valor3 = (valor2 * altura) / 3.0f;

                                // Same thirds-based scaling and band positions as the other
                                // three-channel charts.
                                p = new PointF(x + 1 + ((j - Prpd.PosicaoInicioNistagmoEsq[i]) * intervalo), y1 + altura * (0.333333f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                p1Anterior = p;

                                valor = (float)Prpd.Canal2[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                p = new PointF(x + 1 + ((j - Prpd.PosicaoInicioNistagmoEsq[i]) * intervalo), y1 + altura * (0.666666f) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                p2Anterior = p;
                                valor = (float)Prpd.Canal3[j];
                                valor2 = (valor - inMin) / (inMax - inMin);


                                valor3 = (valor2 * altura) / 3.0f;

                                p = new PointF(x + 1 + ((j - Prpd.PosicaoInicioNistagmoEsq[i]) * intervalo), y1 + altura * (1) - valor3);

                                gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                p3Anterior = p;

                            }

                            // mm:ss labels from Times at the range start and at end − 1.
                            string s = string.Format("{0}:{1}", (((int)(Prpd.Times[Prpd.PosicaoInicioNistagmoEsq[i]] / 60) % 60).ToString("00")),
                                ((int)(Prpd.Times[Prpd.PosicaoInicioNistagmoEsq[i]] % 60)).ToString("00"));
                            tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                            // The end label reads Times, which is not covered by the Canal1 length
                            // check in the loop above.
                            string s2 = string.Format("{0}:{1}", (((int)(Prpd.Times[Prpd.PosicaoFimNistagmoEsq[i] - 1] / 60) % 60).ToString("00")),
                                ((int)(Prpd.Times[Prpd.PosicaoFimNistagmoEsq[i] - 1] % 60)).ToString("00"));
                            XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                            tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                            // Moves one slot right after each chart.
                            x += largura + 20;
                            // In this loop a wrapped row can also start a new page. The new page
                            // is redrawn the same way as in the guards between sections, so a long
                            // series continues on the next page.
                            if (x + largura + 20 > page.Width - 20)
                            {
                                y1 += 150;
                                x = 40;

                                // Page check right after the wrap, so the next chart never starts
                                // below the margin.
                                if (y1 + altura > page.Height - 20)
                                {
                                    // The new page's grid starts at 190.
                                    y1 = 190;


                                    using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                                    {
                                        gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                                    }

                                    using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                                    {
                                        gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                                    }
                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                                    tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                                    // Footer and counter for the closed page are handled the same
                                    // way as in every other page break.
                                    pagina++;
                                    // The new page gets the full frame and header below.
                                    page = document.AddPage();
                                    gfx = XGraphics.FromPdfPage(page);
                                    tf = new XTextFormatter(gfx);

                                    gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                                    tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 32, page.Width, page.Height));
                                    tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 47, page.Width, page.Height));
                                    tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 62, page.Width, page.Height));
                                    tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 77, page.Width, page.Height));

                                    if (File.Exists(consultorio.Logo))
                                    {
                                        if (consultorio.Logo != "")
                                        {
                                            using (XImage image = XImage.FromFile(consultorio.Logo))
                                            {
                                                gfx.DrawImage(image, 400, 25, 145, 65);
                                            }
                                        }
                                    }


                                    //inicio da segunda parte


                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                                    tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 132, page.Width, page.Height));

                                    tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 132, page.Width, page.Height));

                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                                }
                            }

                            // Pens reset after any wrap or page break, so they start at the
                            // current slot.
                            p1Anterior = new PointF(x, y1 + altura / 6.0f);
                            p2Anterior = new PointF(x, y1 + altura / 2.0f);
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        }
                    }

                    // Back to the left slot for the caloric section.
                    x = 40;
                    // Same page-break guard, before the caloric section.
                    if (y1 + altura > page.Height - 20)
                    {
                        y1 = 190;
                        // x is reset again inside the guard, matching the reset just above it.
                        x = 40;

                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        pagina++;
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));

                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                    }

                    // Caloric section: three-channel charts whose ranges come from time
                    // boundaries, skipping stimulation routines.
                    if (provas.ContainsKey("Calórica"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];

                        // Thirds-based zero levels, as in the other three-channel charts.
                        PointF p1Anterior = new PointF(x, y1 + altura / 6.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura / 2.0f);
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        PointF p;
                        // Nine boundaries. Entries 0 to 7 are the first samples reaching running
                        // sums of TempoRotina that skip indices 1, 4, 7 and 10: [0], [0]+[2],
                        // [0]+[2]+[3], then adding [5], [6], [8], [9] and [11]. Entry 8 is the
                        // last sample.
                        int[] posIniFim = new int[9];
                        // As in the PRPD section, each scan resumes at the previous hit.
                        int iaux = 0;

                        // Runs for i 0 to 7 and leaves the last entry for the assignment below.
                        for (int i = 0; i < posIniFim.Length - 1; i++)
                        {
                            for (int j = iaux; j < cal.Times.Count; j++)
                            {
                                if (((cal.Times[j] >= cal.TempoRotina[0]) && i == 0) || ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2]) && i == 1) ||
                                   ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3]) && i == 2) || ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3] + cal.TempoRotina[5]) && i == 3) ||
                                    ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3] + cal.TempoRotina[5] + cal.TempoRotina[6]) && i == 4) || ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3] + cal.TempoRotina[5] + cal.TempoRotina[6] + cal.TempoRotina[8]) && i == 5) ||
                                    ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3] + cal.TempoRotina[5] + cal.TempoRotina[6] + cal.TempoRotina[8] + cal.TempoRotina[9]) && i == 6) ||
                                    ((cal.Times[j] >= cal.TempoRotina[0] + cal.TempoRotina[2] + cal.TempoRotina[3] + cal.TempoRotina[5] + cal.TempoRotina[6] + cal.TempoRotina[8] + cal.TempoRotina[9] + cal.TempoRotina[11]) && i == 7))
                                {
                                    iaux = j;
                                    posIniFim[i] = j;
                                    break;
                                }
                            }
                        }
                        // The final boundary is the last sample index; end-exclusive ranges leave
                        // that sample unplotted.
                        posIniFim[posIniFim.Length - 1] = cal.Times.Count - 1;
                        // diferenca counts the routines skipped so far, so the i-th routine maps
                        // to boundary i − diferenca. Example: if routine 1 contains "Estimulação",
                        // routine 2 uses boundaries 0 to 1 instead of 1 to 2.
                        int diferenca = 0;
                        // Iterates over every routine, including skipped ones, so Rotina and the
                        // position lists need an entry for each MediaVelocidades value.
                        for (int i = 0; i < cal.MediaVelocidades.Count; i++)
                        {
                            // A routine whose name contains "Estimulação" gets no chart and takes
                            // no slot, so x stays put.
                            if (!cal.Rotina[i].Contains("Estimulação"))
                            {
                                tf.DrawString(cal.Text + " - " + cal.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                                    , 110));
                                // Box drawn before the traces, as in the other sections.
                                gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                                //BIN
                                if (cal.PosicaoFimNistagmo[i] == 0 && cal.PosicaoInicioNistagmo[i] == 0)
                                {
                                    // Chart 0 starts at sample 0 and ends at boundary 0; diferenca
                                    // is still 0 at this point.
                                    if (i == 0)
                                    {
                                        cal.PosicaoInicioNistagmo[i] = 0;
                                        // Written back, so these positions count as stored on the
                                        // next read of this object.
                                        cal.PosicaoFimNistagmo[i] = posIniFim[i - diferenca];
                                    }
                                    else
                                    {
                                        // Later charts run from the previous mapped boundary to
                                        // the current one.
                                        cal.PosicaoInicioNistagmo[i] = posIniFim[i - 1 - diferenca];
                                        cal.PosicaoFimNistagmo[i] = posIniFim[i - diferenca];
                                    }
                                }
                                else
                                {
                                    // Stored positions are only put in order: the min and max of
                                    // the pair, so a start after its end is swapped. Example: 400
                                    // and 350 become 350–400.
                                    List<int> listaIntervalo = new List<int>();
                                    listaIntervalo.Add(cal.PosicaoInicioNistagmo[i]);
                                    listaIntervalo.Add(cal.PosicaoFimNistagmo[i]);


                                    // With two values, Min and Max simply order the pair.
                                    int min = listaIntervalo.Min();
                                    int max = listaIntervalo.Max();

                                    // The ordered pair is written back.
                                    cal.PosicaoInicioNistagmo[i] = min;
                                    cal.PosicaoFimNistagmo[i] = max;
                                }
                                //Fim BIN
                                int tamanhoEixoX = cal.PosicaoFimNistagmo[i] - cal.PosicaoInicioNistagmo[i];
                                // Spacing is based on this chart's range.
                                float intervalo = (float)largura / tamanhoEixoX;
                                // Plotting follows the same pattern as the PRPD loop, including
                                // the length guard below.
                                for (int j = cal.PosicaoInicioNistagmo[i]; j < cal.PosicaoFimNistagmo[i]; j += intervaloDados)
                                {
                                    // Keeps Canal indexing inside the recording when a stored end
                                    // runs past it.
                                    if (j >= cal.Canal1.Count)
                                    {
                                        break;
                                    }
                                    float valor = (float)cal.Canal1[j];
                                    float valor2 = (valor - inMin) / (inMax - inMin);

                                    float valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.333333f) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                    p1Anterior = p;

                                    valor = (float)cal.Canal2[j];
                                    valor2 = (valor - inMin) / (inMax - inMin);


                                    valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.666666f) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                    p2Anterior = p;
                                    valor = (float)cal.Canal3[j];
                                    valor2 = (valor - inMin) / (inMax - inMin);


                                    valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (1) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                    p3Anterior = p;

                                }

                                // mm:ss labels from the range start and end − 1.
                                string s = string.Format("{0}:{1}", (((int)(cal.Times[cal.PosicaoInicioNistagmo[i]] / 60) % 60).ToString("00")),
                                    ((int)(cal.Times[cal.PosicaoInicioNistagmo[i]] % 60)).ToString("00"));
                                tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                                string s2 = string.Format("{0}:{1}", (((int)(cal.Times[cal.PosicaoFimNistagmo[i] - 1] / 60) % 60).ToString("00")),
                                    ((int)(cal.Times[cal.PosicaoFimNistagmo[i] - 1] % 60)).ToString("00"));
                                XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                                tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                                // Only charted routines advance the slot.
                                x += largura + 20;
                            }
                            else
                            {
                                // A skipped routine shifts every later routine's boundary index
                                // down by one.
                                diferenca++;
                            }

                            // The wrap and page checks run for skipped routines too. Since x did
                            // not move, the previous pass already handled any wrap, so nothing
                            // changes then.
                            if (x + largura + 20 > page.Width - 20)
                            {
                                y1 += 150;
                                x = 40;

                                // A wrapped row past the bottom margin opens a new page
                                // mid-series.
                                if (y1 + altura > page.Height - 20)
                                {
                                    y1 = 190;
                                    x = 40;


                                    using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                                    {
                                        gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                                    }

                                    using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                                    {
                                        gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                                    }
                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                                    tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                                    pagina++;
                                    page = document.AddPage();
                                    gfx = XGraphics.FromPdfPage(page);
                                    tf = new XTextFormatter(gfx);

                                    gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                                    tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 32, page.Width, page.Height));
                                    tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 47, page.Width, page.Height));
                                    tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 62, page.Width, page.Height));
                                    tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 77, page.Width, page.Height));

                                    if (File.Exists(consultorio.Logo))
                                    {
                                        if (consultorio.Logo != "")
                                        {
                                            using (XImage image = XImage.FromFile(consultorio.Logo))
                                            {
                                                gfx.DrawImage(image, 400, 25, 145, 65);
                                            }
                                        }
                                    }


                                    //inicio da segunda parte


                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                                    tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 132, page.Width, page.Height));

                                    tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 132, page.Width, page.Height));

                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                                }
                            }

                            // Pens reset to the current slot after every routine.
                            p1Anterior = new PointF(x, y1 + altura / 6.0f);
                            p2Anterior = new PointF(x, y1 + altura / 2.0f);
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        }

                        // After the caloric charts, the next free slot gets a logo, as in the
                        // saccade section. If the row just wrapped, that slot is the left one of
                        // the new row.
                        string paht = "";

                        if (File.Exists(consultorio.Logo))
                            paht = consultorio.Logo;
                        else
                            paht = pastaPrograma + "\\imagens\\fenledorLogoPreta.png";

                        // The chosen image is loaded and released within this block.
                        using (XImage img = XImage.FromFile(paht))
                        {
                            // Centered in the slot, half the slot wide and 55 points tall.
                            gfx.DrawImage(img, x + (largura / 4), y1 + 27, (largura / 2), 55);
                        }

                        // Advances one row after the logo.
                        y1 += 150;
                    }

                    // Back to the left slot for the cold caloric section.
                    x = 40;
                    // Same page-break guard, before the cold caloric section.
                    if (y1 + altura > page.Height - 20)
                    {
                        y1 = 190;
                        x = 40;


                        using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                        {
                            gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                        }

                        using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                        {
                            gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                        }
                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                        tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                        pagina++;
                        page = document.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        tf = new XTextFormatter(gfx);

                        gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                        tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 32, page.Width, page.Height));
                        tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 47, page.Width, page.Height));
                        tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 62, page.Width, page.Height));
                        tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 77, page.Width, page.Height));

                        if (File.Exists(consultorio.Logo))
                        {
                            if (consultorio.Logo != "")
                            {
                                using (XImage image = XImage.FromFile(consultorio.Logo))
                                {
                                    gfx.DrawImage(image, 400, 25, 145, 65);
                                }
                            }
                        }


                        //inicio da segunda parte


                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                        tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 102, page.Width, page.Height));
                        tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 117, page.Width, page.Height));
                        tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                            , 132, page.Width, page.Height));

                        tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 102, page.Width, page.Height));
                        tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 117, page.Width, page.Height));
                        tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                            , 132, page.Width, page.Height));

                        gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                    }
                    // Cold caloric section. Routine 0 is never charted here.
                    if (provas.ContainsKey("Calórica Gelada"))
                    {
                        // Cast from the stored Prova; the key must hold this type.
                        CaloricaGeladaDAO cal = (CaloricaGeladaDAO)provas["Calórica Gelada"];

                        PointF p1Anterior = new PointF(x, y1 + altura / 6.0f);
                        PointF p2Anterior = new PointF(x, y1 + altura / 2.0f);
                        PointF p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        PointF p;
                        // Sized by routine count in the branches below.
                        int[] posIniFim;
                        int iaux = 0;
                        // aux and iaux both hold a scan resume point, one per branch below.
                        int aux = 0;
                        int k = 0;
                        // With three routines there is one boundary, the first sample reaching
                        // TempoRotina[1], plus the last sample. Otherwise there are three
                        // boundaries, at the running sums TempoRotina[1], [1]+[2] and [1]+[2]+[4],
                        // plus the last sample.
                        if (cal.Rotina.Count == 3)
                        {
                            // Two entries: one found boundary and the end.
                            posIniFim = new int[2];

                            // Runs once, for i = 0.
                            for (int i = 0; i < posIniFim.Length - 1; i++)
                            {
                                for (int j = aux; j < cal.Times.Count; j++)
                                {
                                    if (cal.Times[j] >= cal.TempoRotina[1] && i == 0)
                                    {
                                        aux = j;
                                        posIniFim[i] = j;
                                        break;
                                    }
                                }
                            }
                            // End of the recording as the final boundary.
                            posIniFim[1] = cal.Times.Count - 1;
                        }
                        else
                        {
                            // Four entries: three found boundaries and the end.
                            posIniFim = new int[4];

                            for (int i = 0; i < posIniFim.Length - 1; i++)
                            {
                                for (int j = iaux; j < cal.Times.Count; j++)
                                {
                                    // k counts the passes alongside i and selects which running
                                    // sum applies in the condition.
                                    if (cal.Times[j] >= cal.TempoRotina[1] && k == 0 || cal.Times[j] >= cal.TempoRotina[1] + cal.TempoRotina[2] && k == 1 ||
                                        cal.Times[j] >= cal.TempoRotina[1] + cal.TempoRotina[2] + cal.TempoRotina[4] && k == 2)
                                    {
                                        iaux = j;
                                        posIniFim[i] = j;
                                        break;
                                    }
                                }
                                // k is incremented after each pass, whether or not a sample was
                                // found.
                                k++;
                            }
                            // The final boundary is the last sample index.
                            posIniFim[3] = cal.Times.Count - 1;
                        }
                        // diferenca starts at 1 because the loop starts at routine 1, so routine 1
                        // maps to boundary 0.
                        int diferenca = 1;
                        // Starts at 1, so routine 0 never gets a chart here.
                        for (int i = 1; i < cal.MediaVelocidades.Count; i++)
                        {
                            // Stimulation routines are skipped, as in the caloric section.
                            if (!cal.Rotina[i].Contains("Estimulação"))
                            {
                                tf.DrawString(cal.Text + " - " + cal.Rotina[i], fontNormalEnfatico, XBrushes.Black, new XRect(x, y1 - 20, page.Width
                                                , 110));
                                gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), x, y1, largura, altura, 15, 15);
                                // Same rules as the caloric section: ranges between consecutive
                                // boundaries when no positions are stored, otherwise the stored
                                // pair put in order.
                                if (cal.PosicaoFimNistagmo[i] == 0 && cal.PosicaoInicioNistagmo[i] == 0)
                                {
                                    // Routine 1 runs from sample 0 to boundary 0.
                                    if (i == 1)
                                    {
                                        cal.PosicaoInicioNistagmo[i] = 0;
                                        // Written back into this object's position lists.
                                        cal.PosicaoFimNistagmo[i] = posIniFim[i - diferenca];
                                    }
                                    else
                                    {
                                        // Later routines use the previous and current mapped
                                        // boundaries.
                                        cal.PosicaoInicioNistagmo[i] = posIniFim[i - 1 - diferenca];
                                        cal.PosicaoFimNistagmo[i] = posIniFim[i - diferenca];
                                    }
                                }
                                else
                                {
                                    // Orders the stored pair, as in the caloric section.
                                    List<int> listaIntervalo = new List<int>();
                                    listaIntervalo.Add(cal.PosicaoInicioNistagmo[i]);
                                    listaIntervalo.Add(cal.PosicaoFimNistagmo[i]);


                                    int min = listaIntervalo.Min();
                                    int max = listaIntervalo.Max();

                                    cal.PosicaoInicioNistagmo[i] = min;
                                    cal.PosicaoFimNistagmo[i] = max;
                                }
                                // Range length used for the sample spacing.
                                int tamanhoEixoX = cal.PosicaoFimNistagmo[i] - cal.PosicaoInicioNistagmo[i];
                                float intervalo = (float)largura / tamanhoEixoX;
                                // Same plotting pattern as the caloric charts.
                                for (int j = cal.PosicaoInicioNistagmo[i]; j < cal.PosicaoFimNistagmo[i]; j += intervaloDados)
                                {
                                    // Same length guard as in the caloric loop.
                                    if (j >= cal.Canal1.Count)
                                    {
                                        break;
                                    }
                                    float valor = (float)cal.Canal1[j];
                                    float valor2 = (valor - inMin) / (inMax - inMin);

                                    float valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.333333f) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p1Anterior, p);

                                    p1Anterior = p;

                                    valor = (float)cal.Canal2[j];
                                    valor2 = (valor - inMin) / (inMax - inMin);


                                    valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (0.666666f) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p2Anterior, p);

                                    p2Anterior = p;
                                    valor = (float)cal.Canal3[j];
                                    valor2 = (valor - inMin) / (inMax - inMin);


                                    valor3 = (valor2 * altura) / 3.0f;

                                    p = new PointF(x + 1 + ((j - cal.PosicaoInicioNistagmo[i]) * intervalo), y1 + altura * (1) - valor3);

                                    gfx.DrawLine(new XPen(XColors.Black, 0.3), p3Anterior, p);

                                    p3Anterior = p;

                                }

                                string s = string.Format("{0}:{1}", (((int)(cal.Times[cal.PosicaoInicioNistagmo[i]] / 60) % 60).ToString("00")),
                                    ((int)(cal.Times[cal.PosicaoInicioNistagmo[i]] % 60)).ToString("00"));
                                tf.DrawString(s, fontNormalPequena, XBrushes.Black, new XRect(x, y1 + altura, page.Width, page.Height));

                                string s2 = string.Format("{0}:{1}", (((int)(cal.Times[cal.PosicaoFimNistagmo[i] - 1] / 60) % 60).ToString("00")),
                                    ((int)(cal.Times[cal.PosicaoFimNistagmo[i] - 1] % 60)).ToString("00"));
                                XSize sizeTex = gfx.MeasureString(s2, fontNormalPequena);
                                tf.DrawString(s2, fontNormalPequena, XBrushes.Black, new XRect(x + largura - sizeTex.Width, y1 + altura, page.Width, page.Height));

                                // Only charted routines move the slot.
                                x += largura + 20;
                            }
                            else
                            {
                                // A skipped routine shifts later routines' boundary indices down
                                // by one.
                                diferenca++;
                            }
                            // Wrap check after each routine.
                            if (x + largura + 20 > page.Width - 20)
                            {
                                y1 += 150;
                                x = 40;

                                // The page-break condition also requires i below the last index,
                                // so a row filled by the final routine does not open an empty
                                // page.
                                if (y1 + altura > page.Height - 20 && i < cal.MediaVelocidades.Count - 1)
                                {
                                    y1 = 190;
                                    x = 40;


                                    using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                                    {
                                        gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                                    }

                                    using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                                    {
                                        gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                                    }
                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));

                                    tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));
                                    pagina++;
                                    page = document.AddPage();
                                    gfx = XGraphics.FromPdfPage(page);
                                    tf = new XTextFormatter(gfx);

                                    gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(60, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));

                                    tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 32, page.Width, page.Height));
                                    tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 47, page.Width, page.Height));
                                    tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 62, page.Width, page.Height));
                                    tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 77, page.Width, page.Height));

                                    if (File.Exists(consultorio.Logo))
                                    {
                                        if (consultorio.Logo != "")
                                        {
                                            using (XImage image = XImage.FromFile(consultorio.Logo))
                                            {
                                                gfx.DrawImage(image, 400, 25, 145, 65);
                                            }
                                        }
                                    }


                                    //inicio da segunda parte


                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                                    tf.DrawString("Nome: " + paciente.Nome, fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Data Exame: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontNormalEnfatico, XBrushes.Black, new XRect(40
                                        , 132, page.Width, page.Height));

                                    tf.DrawString("Idade: " + age.ToString() + " anos", fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 102, page.Width, page.Height));
                                    tf.DrawString("Solicitado por: " + exame.Solicitante, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 117, page.Width, page.Height));
                                    tf.DrawString("Realizado por: " + exame.Realizador, fontNormalEnfatico, XBrushes.Black, new XRect(380
                                        , 132, page.Width, page.Height));

                                    gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                                }
                            }

                            // Pens reset to the current slot after each routine.
                            p1Anterior = new PointF(x, y1 + altura / 6.0f);
                            p2Anterior = new PointF(x, y1 + altura / 2.0f);
                            p3Anterior = new PointF(x, y1 + altura * (5.0f / 6.0f));
                        }
                    }
                }
                // Closing footer on whichever page is current: page one when no trace pages were
                // drawn, otherwise the last trace page.
                using (XImage img = XImage.FromFile(pastaPrograma + @"\imagens\LogoSelretorCompleto.png"))
                {
                    gfx.DrawImage(img, 40, page.Height - 60, 143, 30);
                }

                using (XImage img = XImage.FromFile(pastaPrograma + "\\imagens\\fenledorLogoPreta.png"))
                {
                    gfx.DrawImage(img, page.Width / 2 - 50, page.Height - 70, 100, 50);
                }
                gfx.DrawLine(new XPen(XColor.FromArgb(35, 0, 0, 0), 0.3), new XPoint(20 + 2 * ((page.Width - 60f) / 3), page.Height - 40), new XPoint(page.Width - 40, page.Height - 40));
                // Final page number; the counter is not incremented afterwards.
                tf.DrawString(pagina.ToString(), fontNormalPagina, XBrushes.Black, new XRect(page.Width - 34, page.Height - 38, 32, 32));

                // The relative folder is the fixed report subfolder followed by the patient name
                // with the Id appended directly, so for Id 12 the folder name ends in "12".
                var resolve = "\\Relatorios\\Aldara\\" + paciente.Nome + paciente.Id;

                // The full folder path sits under the executable's folder.
                string path = (pastaPrograma + resolve);

                try
                {

                    // The folder is created only when missing.
                    if (!Directory.Exists(path))
                    {

                        // CreateDirectory also creates any missing parent folders.
                        DirectoryInfo di = Directory.CreateDirectory(path);
                    }


                }
                catch (Exception e)
                {
                    // Creation failures are only written to the console. Execution still continues
                    // to the save below.
                    Console.WriteLine("The process failed: {0}", e.ToString());
                }
                // Save the document...

                string com = @"\RelatorioAldara";
                // The file name is the fixed prefix followed by the exam Id and this extension.
                string ext = ".pdf";
                // Example: exam Id 7 yields a file named with the prefix, then 7, then .pdf,
                // inside the patient folder.
                path = path + com + exame.Id + ext;
                // Writes the whole document, including pages whose graphics objects were replaced
                // earlier.
                document.Save(path);
                // Disposes only the current page's graphics; the document itself is disposed by
                // the using block.
                gfx.Dispose();
                // Callers receive the full file path.
                return path;
            }
        }

        /// <summary>
        /// Builds one summary table: a bold title row merged across all columns, then one row per
        /// first-dimension entry of valores, with every cell centered. The columns share 7 cm
        /// evenly, so the nested table fits the 7 cm outer column it is placed in.
        /// </summary>
        MigraDocCore.DocumentObjectModel.Tables.Table CreateTable(string title, string[,] valores)
        {
            MigraDocCore.DocumentObjectModel.Tables.Table table = new Table();

            // Applies the document's named "Table" style; the explicit settings below override
            // parts of it.
            table.Style = "Table";
            table.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.White;
            // Translucent body shading with white borders. The title cell gets a darker shade
            // below.
            table.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(25, 83, 170, 237);
            table.Borders.Width = 0.2;
            table.Format.Font = new MigraDocCore.DocumentObjectModel.Font("Arial", 8);
            table.BottomPadding = 2;
            table.TopPadding = 2;
            table.LeftPadding = 2;
            table.RightPadding = 2;
            
            // valores.GetLength(1) is the column count and GetLength(0) the number of rows after
            // the title. Example: 5 columns give 1.4 cm each.
            for (int i = 0; i < valores.GetLength(1); i++)
            {
                // Unit.FromCentimeter builds the width in centimeters, so the column widths always
                // add up to 7 cm.
                Column column = table.AddColumn(Unit.FromCentimeter(7.0f / valores.GetLength(1)));
                column.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            }

            Row row;
            Cell cell;
            // The title row is added before the value rows, so it is always the first row.
            row = table.AddRow();
            cell = row.Cells[0];
            cell.AddParagraph(title);
            cell.Format.Font.Bold = true;
            // Stronger shading marks the title cell apart from the body.
            cell.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(35, 0, 102, 255);
            cell.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            // MergeRight n − 1 spans the title across all n columns, for example 4 in a
            // five-column table.
            cell.MergeRight = valores.GetLength(1) - 1;
            // Each first-dimension entry becomes one row, with cells taken left to right from the
            // second dimension.
            for (int i = 0; i < valores.GetLength(0); i++)
            {
                row = table.AddRow();
                for (int j = 0; j < valores.GetLength(1); j++)
                {
                    cell = row.Cells[j];
                    cell.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
                    // Every table built in AppendTables fills all of its cells before calling
                    // here.
                    cell.AddParagraph(valores[i, j]);
                }
            }

            // The caller nests the returned table inside a cell of an outer column table.
            return table;
        }

        /// <summary>
        /// Builds the summary tables and paints them onto page one through graphics. Two
        /// single-column outer tables, each 7 cm wide, collect one nested CreateTable result per
        /// row, and which test goes left or right is fixed per test. The outer tables join doc's
        /// last section so MigraDocCore can lay them out, then RenderObject draws each one at a
        /// fixed position. This method reads exame, provas and configuracoes, so it must run after
        /// CarregaDados.
        /// </summary>
        void AppendTables(Document doc, XGraphics graphics)
        {
            //PAGINA 1

            Table esquerda = new Table();
            // Left column: calibration, spontaneous, optokinetic and both caloric tables, in the
            // order they are added below.
            esquerda.BottomPadding = 2;
            esquerda.TopPadding = 2;
            esquerda.LeftPadding = 2;
            esquerda.RightPadding = 2;

            // Right column: semi-spontaneous, pendular, saccade and "Prpd" tables.
            Table direita = new Table();
            direita.BottomPadding = 2;
            direita.TopPadding = 2;
            direita.LeftPadding = 2;
            direita.RightPadding = 2;
            // A single 7 cm column, matching the total width CreateTable gives each nested table.
            Column column = esquerda.AddColumn(Unit.FromCentimeter(7));
            column.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            column = direita.AddColumn(Unit.FromCentimeter(7));
            column.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            Row row;
            Cell cell;
            // Marker flags are reset after each test, so one test's markers never carry into the
            // next test's title.
            bool vestibulo = false;
            bool dixHallike = false;
            // The first title is fixed; later tests take their title from Text.
            string name = "Calibração Biológica";
            // The calibration row is always first in the left column and shows only
            // exame.Situacao.
            string[,] valores = { { "Situação", exame.Situacao } };
            // Each nested table gets its own outer row holding a single cell.
            row = esquerda.AddRow();
            cell = row.Cells[0];
            cell.Elements.Add(CreateTable(name, valores));


            // Spontaneous nystagmus table, placed in the left column.
            if (provas.ContainsKey("Nistagmo Espontâneo"))
            {
                // Cast from the stored Prova; the key must hold this type.
                NistagmoEspontaneoDAO nys = (NistagmoEspontaneoDAO)provas["Nistagmo Espontâneo"];
                name = nys.Text;
                // Title suffixes: "(M)" when TipoAnalise is exactly "M", and "(*)" when
                // ProvaAlterada is set.
                if (String.Equals(nys.TipoAnalise, "M"))
                    vestibulo = true;

                // ProvaAlterada adds the asterisk marker through the second flag.
                if (nys.ProvaAlterada)
                    dixHallike = true;

                // The M suffix is added first, so a title with both markers ends with "(M)" then
                // "(*)".
                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";

                // Reset so the next test starts with clear flags.
                vestibulo = false;
                dixHallike = false;

                string vactX = "";
                string direcaoX = "";
                string vactX2 = "";
                string direcaoX2 = "";
                // A mean of exactly 0 prints "AUS" with a blank direction. Otherwise the value is
                // rounded to whole degrees per second and paired with Direcao at the same index.
                // Math.Round defaults to banker's rounding, so 2.5 prints 2.
                if (nys.MediaVelocidadesC1[0] != 0)
                {
                    vactX = Math.Round(nys.MediaVelocidadesC1[0], 0).ToString() + "°/s";
                    direcaoX = nys.Direcao[0];
                }
                else
                {
                    vactX = "AUS";
                    direcaoX = "";
                }

                // The second entry fills the OF column under the same rule.
                if (nys.MediaVelocidadesC1[1] != 0)
                {
                    vactX2 = Math.Round(nys.MediaVelocidadesC1[1], 0).ToString() + "°/s";
                    direcaoX2 = nys.Direcao[1];
                }
                else
                {
                    vactX2 = "AUS";
                    direcaoX2 = "";
                }


                // Columns OA and OF read entries 0 and 1, so both lists need at least two entries.
                string[,] valores2 = { { "-", "OA", "OF" }, { "VACL", vactX, vactX2 }, { "Direção", direcaoX, direcaoX2 } };

                // Added to the left column.
                row = esquerda.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valores2));
            }

            // Semi-spontaneous table, placed in the right column.
            if (provas.ContainsKey("Nistagmo Semi-Espontâneo"))
            {
                // Cast from the stored Prova; the key must hold this type.
                NistagmoSemiEspontaneoDAO nyss = (NistagmoSemiEspontaneoDAO)provas["Nistagmo Semi-Espontâneo"];
                name = nyss.Text;
                // Same marker rules as the spontaneous table.
                if (String.Equals(nyss.TipoAnalise, "M"))
                    vestibulo = true;

                if (nyss.ProvaAlterada)
                    dixHallike = true;

                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";

                // Flags are reset after the title is built.
                vestibulo = false;
                dixHallike = false;

                string vactX = "";
                string direcaoX = "";
                string vactX2 = "";
                string direcaoX2 = "";

                string vactX3 = "";
                string direcaoX3 = "";
                string vactX4 = "";
                string direcaoX4 = "";

                // The four positions E, D, B and C read entries 0 to 3 of MediaVelocidadesC1 and
                // Direcao, so both need at least four entries. A zero still prints "AUS".
                if (nyss.MediaVelocidadesC1[0] != 0)
                {
                    vactX = Math.Round(nyss.MediaVelocidadesC1[0], 0).ToString() + "°/s";
                    direcaoX = nyss.Direcao[0];
                }
                else
                {
                    vactX = "AUS";
                    direcaoX = "";
                }

                if (nyss.MediaVelocidadesC1[1] != 0)
                {
                    vactX2 = Math.Round(nyss.MediaVelocidadesC1[1], 0).ToString() + "°/s";
                    direcaoX2 = nyss.Direcao[1];
                }
                else
                {
                    vactX2 = "AUS";
                    direcaoX2 = "";
                }

                if (nyss.MediaVelocidadesC1[2] != 0)
                {
                    vactX3 = Math.Round(nyss.MediaVelocidadesC1[2], 0).ToString() + "°/s";
                    direcaoX3 = nyss.Direcao[2];
                }
                else
                {
                    vactX3 = "AUS";
                    direcaoX3 = "";
                }

                if (nyss.MediaVelocidadesC1[3] != 0)
                {
                    vactX4 = Math.Round(nyss.MediaVelocidadesC1[3], 0).ToString() + "°/s";
                    direcaoX4 = nyss.Direcao[3];
                }
                else
                {
                    vactX4 = "AUS";
                    direcaoX4 = "";
                }


                // Header row, then the rounded velocities, then the directions, five columns in
                // all.
                string[,] valores2 = { { "-", "E", "D", "B", "C" }, { "VACL", vactX, vactX2, vactX3, vactX4 }, { "Direção", direcaoX, direcaoX2, direcaoX3, direcaoX4 } };

                // Added to the right column.
                row = direita.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valores2));
            }

            // Pendular tracking table, placed in the right column.
            if (provas.ContainsKey("Rastreio Pendular"))
            {
                RastreioPendularDAO rastPend = (RastreioPendularDAO)provas["Rastreio Pendular"];
                // Title from Text with the usual markers.
                name = rastPend.Text;
                if (String.Equals(rastPend.TipoAnalise, "M"))
                    vestibulo = true;

                if (rastPend.ProvaAlterada)
                    dixHallike = true;

                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";

                // Flags are reset after the title is built.
                vestibulo = false;
                dixHallike = false;

                // One amplitude entry gives E and D columns. More entries add E2 and D2 from index
                // 1; entries past index 1 are not shown.
                if (rastPend.AmplitudeEsq.Count == 1)
                {
                    // Three rows (header, amplitude, gain) by three columns.
                    string[,] valores2 = new string[3, 3];

                    valores2[0, 0] = "-";
                    valores2[0, 1] = "E";
                    valores2[0, 2] = "D";

                    valores2[1, 0] = "Amplitude";
                    // Amplitude is rounded to whole degrees.
                    valores2[1, 1] = Math.Round(rastPend.AmplitudeEsq[0], 0).ToString() + "°";
                    valores2[1, 2] = Math.Round(rastPend.AmplitudeDir[0], 0).ToString() + "°";

                    valores2[2, 0] = "Ganho (0,8<x<1,3)";
                    // Gain is rounded to one decimal. ToString uses the current culture, so the
                    // decimal separator may be a comma, which matches the header's printed range.
                    valores2[2, 1] = Math.Round(rastPend.GanhoEsq[0], 1).ToString();
                    valores2[2, 2] = Math.Round(rastPend.GanhoDir[0], 1).ToString();
                    row = direita.AddRow();
                    cell = row.Cells[0];
                    cell.Elements.Add(CreateTable(name, valores2));
                }
                else
                {
                    // Five columns when there are two or more amplitude entries.
                    string[,] valores2 = new string[3, 5];

                    valores2[0, 0] = "-";
                    valores2[0, 1] = "E";
                    valores2[0, 2] = "D";
                    valores2[0, 3] = "E2";
                    valores2[0, 4] = "D2";

                    valores2[1, 0] = "Amplitude";
                    valores2[1, 1] = Math.Round(rastPend.AmplitudeEsq[0], 0).ToString() + "°";
                    valores2[1, 2] = Math.Round(rastPend.AmplitudeDir[0], 0).ToString() + "°";
                    valores2[1, 3] = Math.Round(rastPend.AmplitudeEsq[1], 0).ToString() + "°";
                    valores2[1, 4] = Math.Round(rastPend.AmplitudeDir[1], 0).ToString() + "°";

                    valores2[2, 0] = "Ganho (0,8<x<1,3)";
                    valores2[2, 1] = Math.Round(rastPend.GanhoEsq[0], 1).ToString();
                    valores2[2, 2] = Math.Round(rastPend.GanhoDir[0], 1).ToString();
                    valores2[2, 3] = Math.Round(rastPend.GanhoEsq[1], 1).ToString();
                    valores2[2, 4] = Math.Round(rastPend.GanhoDir[1], 1).ToString();
                    // Added to the right column.
                    row = direita.AddRow();
                    cell = row.Cells[0];
                    cell.Elements.Add(CreateTable(name, valores2));
                }
            }

            // Optokinetic table, placed in the left column.
            if (provas.ContainsKey("Rastreio Optocinético"))
            {
                RastreioOptocineticoDAO rastOpto = (RastreioOptocineticoDAO)provas["Rastreio Optocinético"];
                name = rastOpto.Text;
                if (String.Equals(rastOpto.TipoAnalise, "M"))
                    vestibulo = true;

                if (rastOpto.ProvaAlterada)
                    dixHallike = true;

                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";

                vestibulo = false;
                dixHallike = false;

                // Exactly two velocities give a three-column table. Any other count reads entries
                // 0 to 3 of MediaVelocidades, Ganho and Assimetria.
                if (rastOpto.MediaVelocidades.Count == 2)
                {
                    // Four rows: header, velocity, gain and asymmetry.
                    string[,] valores2 = new string[4, 3];

                    valores2[0, 0] = "-";
                    valores2[0, 1] = "E";
                    valores2[0, 2] = "D";

                    valores2[1, 0] = "VACL";
                    valores2[1, 1] = Math.Round(rastOpto.MediaVelocidades[0], 0).ToString() + "°/s";
                    valores2[1, 2] = Math.Round(rastOpto.MediaVelocidades[1], 0).ToString() + "°/s";

                    valores2[2, 0] = "Ganho";
                    valores2[2, 1] = Math.Round(rastOpto.Ganho[0], 1).ToString();
                    valores2[2, 2] = Math.Round(rastOpto.Ganho[1], 1).ToString();

                    valores2[3, 0] = "Assimetria";
                    // Asymmetry is rounded to a whole percent.
                    valores2[3, 1] = Math.Round(rastOpto.Assimetria[0], 0).ToString() + "%";
                    valores2[3, 2] = Math.Round(rastOpto.Assimetria[1], 0).ToString() + "%";

                    // Added to the left column.
                    row = esquerda.AddRow();
                    cell = row.Cells[0];
                    cell.Elements.Add(CreateTable(name, valores2));
                }
                else
                {
                    // Five-column variant for more than two sides.
                    string[,] valores2 = new string[4, 5];

                    valores2[0, 0] = "-";
                    valores2[0, 1] = "E";
                    valores2[0, 2] = "D";
                    valores2[0, 3] = "E2";
                    valores2[0, 4] = "D2";

                    valores2[1, 0] = "VACL";
                    valores2[1, 1] = Math.Round(rastOpto.MediaVelocidades[0], 0).ToString() + "°/s";
                    valores2[1, 2] = Math.Round(rastOpto.MediaVelocidades[1], 0).ToString() + "°/s";
                    valores2[1, 3] = Math.Round(rastOpto.MediaVelocidades[2], 0).ToString() + "°/s";
                    valores2[1, 4] = Math.Round(rastOpto.MediaVelocidades[3], 0).ToString() + "°/s";

                    valores2[2, 0] = "Ganho";
                    valores2[2, 1] = Math.Round(rastOpto.Ganho[0], 1).ToString();
                    valores2[2, 2] = Math.Round(rastOpto.Ganho[1], 1).ToString();
                    valores2[2, 3] = Math.Round(rastOpto.Ganho[2], 1).ToString();
                    valores2[2, 4] = Math.Round(rastOpto.Ganho[3], 1).ToString();

                    valores2[3, 0] = "Assimetria";
                    valores2[3, 1] = Math.Round(rastOpto.Assimetria[0], 0).ToString() + "%";
                    valores2[3, 2] = Math.Round(rastOpto.Assimetria[1], 0).ToString() + "%";
                    valores2[3, 3] = Math.Round(rastOpto.Assimetria[2], 0).ToString() + "%";
                    valores2[3, 4] = Math.Round(rastOpto.Assimetria[3], 0).ToString() + "%";

                    // Added to the left column.
                    row = esquerda.AddRow();
                    cell = row.Cells[0];
                    cell.Elements.Add(CreateTable(name, valores2));
                }



            }
            // Saccade table, placed in the right column.
            if (provas.ContainsKey("Movimentos Sacádicos"))
            {
                MovimentosSacadicosDAO movSac = (MovimentosSacadicosDAO)provas["Movimentos Sacádicos"];
                name = movSac.Text;

                // Marker rules are the same as for the other tests.
                if (String.Equals(movSac.TipoAnalise, "M"))
                    vestibulo = true;

                if (movSac.ProvaAlterada)
                    dixHallike = true;

                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";
                vestibulo = false;
                dixHallike = false;

                // Three rows of left and right means; each row header carries its printed
                // reference range.
                string[,] valoresedk = new string[4, 3];

                valoresedk[0, 0] = "-";
                valoresedk[0, 1] = "E";
                valoresedk[0, 2] = "D";

                // Precision rounded to a whole percent.
                valoresedk[1, 0] = "Precisão (81<x<125)";
                valoresedk[1, 1] = Math.Round(movSac.PrecisaoMediaEsquerda, 0).ToString() + "%";
                valoresedk[1, 2] = Math.Round(movSac.PrecisaoMediaDireita, 0).ToString() + "%";

                valoresedk[2, 0] = "Latência (110<x<250)";
                valoresedk[2, 1] = Math.Round(movSac.LatenciaMediaEsquerda, 0).ToString() + "ms";
                valoresedk[2, 2] = Math.Round(movSac.LatenciaMediaDireita, 0).ToString() + "ms";

                valoresedk[3, 0] = "VACR   (61<x<240)";
                valoresedk[3, 1] = Math.Round(movSac.VacrMaxEsquerda, 0).ToString() + "°/s";
                valoresedk[3, 2] = Math.Round(movSac.VacrMaxDireita, 0).ToString() + "°/s";

                // Added to the right column.
                row = direita.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valoresedk));
            }

            // "Prpd" table, placed in the right column.
            if (provas.ContainsKey("Prpd"))
            {
                PrpdDAO Prpd = (PrpdDAO)provas["Prpd"];
                name = Prpd.Text;
                if (String.Equals(Prpd.TipoAnalise, "M"))
                    vestibulo = true;

                if (Prpd.ProvaAlterada)
                    dixHallike = true;

                if (vestibulo)
                    name += "   (M)";

                if (dixHallike)
                    name += "   (*)";

                vestibulo = false;
                dixHallike = false;

                // Text for the "Pré" column, one per velocity pair.
                string marcador1 = "";
                string marcador2 = "";
                string marcador3 = "";

                // The "Pré" column shows whichever side is larger at entries 0, 2 and 4, labeled
                // with that side. A tie goes to "Direita", and both at or below 0 prints "AUS".
                // Example: Esq 4.6 and Dir 3 give "5°/s-Esquerda".
                if (Prpd.MediaVelocidadesEsq[0] > 0 || Prpd.MediaVelocidadesDir[0] > 0)
                {
                    // Strict greater-than, so equal values fall to the Direita branch.
                    if (Prpd.MediaVelocidadesEsq[0] > Prpd.MediaVelocidadesDir[0])
                        marcador1 = Math.Round(Prpd.MediaVelocidadesEsq[0], 0).ToString() + "°/s-Esquerda";
                    else
                        marcador1 = Math.Round(Prpd.MediaVelocidadesDir[0], 0).ToString() + "°/s-Direita";
                }
                else
                    marcador1 = "AUS";

                // The same rule applied to entry 2.
                if (Prpd.MediaVelocidadesEsq[2] > 0 || Prpd.MediaVelocidadesDir[2] > 0)
                {
                    if (Prpd.MediaVelocidadesEsq[2] > Prpd.MediaVelocidadesDir[2])
                        marcador2 = Math.Round(Prpd.MediaVelocidadesEsq[2], 0).ToString() + "°/s-Esquerda";
                    else
                        marcador2 = Math.Round(Prpd.MediaVelocidadesDir[2], 0).ToString() + "°/s-Direita";
                }
                else
                    marcador2 = "AUS";

                if (Prpd.MediaVelocidadesEsq[4] > 0 || Prpd.MediaVelocidadesDir[4] > 0)
                {
                    if (Prpd.MediaVelocidadesEsq[4] > Prpd.MediaVelocidadesDir[4])
                        marcador3 = Math.Round(Prpd.MediaVelocidadesEsq[4], 0).ToString() + "°/s-Esquerda";
                    else
                        marcador3 = Math.Round(Prpd.MediaVelocidadesDir[4], 0).ToString() + "°/s-Direita";
                }
                else
                    marcador3 = "AUS";

                // Four rows by five columns: a header, then rows CL, CE and CD.
                string[,] valores2 = new string[4, 5];

                valores2[0, 0] = "-";
                valores2[0, 1] = "Pré";
                valores2[0, 2] = "E";
                valores2[0, 3] = "D";
                valores2[0, 4] = "PD";

                valores2[1, 0] = "CL";
                valores2[1, 1] = marcador1;
                // The E and D columns read the odd entries 1, 3 and 5.
                valores2[1, 2] = Math.Round(Prpd.MediaVelocidadesEsq[1], 0).ToString() + "°/s";
                valores2[1, 3] = Math.Round(Prpd.MediaVelocidadesDir[1], 0).ToString() + "°/s";
                // The last column prefixes Assimetria entries 0 to 2 with "L-", "S-" and "P-" and
                // adds a percent sign.
                valores2[1, 4] = "L-" + Math.Round(Prpd.Assimetria[0], 0).ToString() + "%";

                valores2[2, 0] = "CE";
                valores2[2, 1] = marcador2;
                valores2[2, 2] = Math.Round(Prpd.MediaVelocidadesEsq[3], 0).ToString() + "°/s";
                valores2[2, 3] = Math.Round(Prpd.MediaVelocidadesDir[3], 0).ToString() + "°/s";
                valores2[2, 4] = "S-" + Math.Round(Prpd.Assimetria[1], 0).ToString() + "%";

                valores2[3, 0] = "CD";
                valores2[3, 1] = marcador3;
                valores2[3, 2] = Math.Round(Prpd.MediaVelocidadesEsq[5], 0).ToString() + "°/s";
                valores2[3, 3] = Math.Round(Prpd.MediaVelocidadesDir[5], 0).ToString() + "°/s";
                valores2[3, 4] = "P-" + Math.Round(Prpd.Assimetria[2], 0).ToString() + "%";

                // Added to the right column.
                row = direita.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valores2));
            }

            // Caloric tables: velocities first, then fixation, both in the left column.
            if (provas.ContainsKey("Calórica"))
            {
                CaloricaDAO cal = (CaloricaDAO)provas["Calórica"];
                // The title is fixed text, not cal.Text.
                name = "Calórica - Vacl";
                // This title gets only the M marker; no asterisk is added here.
                if (String.Equals(cal.TipoAnalise, "M"))
                    name += "   (M)";
                // Warm and second-side cells. Each filled value ends in "°/s-" so its direction
                // text follows it directly.
                string vports1 = "";
                string direcaoVports1 = "";
                string vportt1 = "";
                string direcaoVportt1 = "";
                string vports11 = "";
                string direcaoVports11 = "";
                string vportt11 = "";
                string direcaoVportt11 = "";

                // Cold cells; they stay empty when no cold result applies.
                string friaVports1 = "";
                string direcaoFriaVports1 = "";
                string friaVportt1 = "";
                string direcaoFriaVportt1 = "";

                // When PrimeiraCalorica is "Quente", column Q takes entries 5 (OE) and 2 (OD) and
                // column F takes 8 and 11. Any other value swaps them, so Q takes 8 and 11 and F
                // takes 5 and 2.
                if (String.Equals(configuracoes.PrimeiraCalorica, "Quente"))
                {

                    // A zero mean prints "AUS" with no direction, as in the other tables.
                    if (cal.MediaVelocidades[5] != 0)
                    {
                        vports1 = Math.Round(cal.MediaVelocidades[5], 0).ToString() + "°/s-";
                        direcaoVports1 = cal.Direcao[5];
                    }
                    else
                    {
                        vports1 = "AUS";
                        direcaoVports1 = "";
                    }
                    if (cal.MediaVelocidades[8] != 0)
                    {
                        vportt1 = Math.Round(cal.MediaVelocidades[8], 0).ToString() + "°/s-";
                        direcaoVportt1 = cal.Direcao[8];
                    }
                    else
                    {
                        vportt1 = "AUS";
                        direcaoVportt1 = "";
                    }
                    if (cal.MediaVelocidades[2] != 0)
                    {
                        vports11 = Math.Round(cal.MediaVelocidades[2], 0).ToString() + "°/s-";
                        direcaoVports11 = cal.Direcao[2];
                    }
                    else
                    {
                        vports11 = "AUS";
                        direcaoVports11 = "";
                    }
                    if (cal.MediaVelocidades[11] != 0)
                    {
                        vportt11 = Math.Round(cal.MediaVelocidades[11], 0).ToString() + "°/s-";
                        direcaoVportt11 = cal.Direcao[11];
                    }
                    else
                    {
                        vportt11 = "AUS";
                        direcaoVportt11 = "";
                    }
                    // Cold column G needs a "Calórica Gelada" result with at least one velocity.
                    if (provas.ContainsKey("Calórica Gelada"))
                    {
                        CaloricaGeladaDAO frio = (CaloricaGeladaDAO)provas["Calórica Gelada"];
                        // An empty velocity list leaves both G cells empty.
                        if (frio.MediaVelocidades.Count > 0)
                        {
                            // With more than three velocities, OE reads entry 1 and OD reads entry
                            // 4.
                            if (frio.MediaVelocidades.Count > 3)
                            {
                                if (frio.MediaVelocidades[1] != 0)
                                {
                                    friaVports1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                    direcaoFriaVports1 = frio.Direcao[1];
                                }
                                else
                                {
                                    friaVports1 = "AUS";
                                    direcaoFriaVports1 = "";
                                }
                                if (frio.MediaVelocidades[4] != 0)
                                {
                                    friaVportt1 = Math.Round(frio.MediaVelocidades[4], 0).ToString() + "°/s-";
                                    direcaoFriaVportt1 = frio.Direcao[4];
                                }
                                else
                                {
                                    friaVportt1 = "AUS";
                                    direcaoFriaVportt1 = "";
                                }
                            }
                            else
                            {
                                // With three or fewer velocities, the seventh line of Resultados
                                // picks the side. "Direita" puts entry 1 in the OD cell and
                                // "Esquerda" puts it in the OE cell. If both words appear, Direita
                                // wins; with fewer than seven lines or neither word, both cells
                                // stay empty.
                                string[] opn = frio.Resultados.Split('\n');

                                // opn.Length > 6 guards the index, so a short Resultados string
                                // falls through without an exception.
                                if (opn.Length > 6 && opn[6].Contains("Direita"))
                                {
                                    if (frio.MediaVelocidades[1] != 0)
                                    {
                                        friaVportt1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                        direcaoFriaVportt1 = frio.Direcao[1];
                                    }
                                    else
                                    {
                                        friaVportt1 = "AUS";
                                        direcaoFriaVportt1 = "";
                                    }
                                }
                                else if (opn.Length > 6 && opn[6].Contains("Esquerda"))
                                {
                                    if (frio.MediaVelocidades[1] != 0)
                                    {
                                        friaVports1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                        direcaoFriaVports1 = frio.Direcao[1];
                                    }
                                    else
                                    {
                                        friaVports1 = "AUS";
                                        direcaoFriaVports1 = "";
                                    }
                                }
                            }
                        }
                    }

                }
                else
                {
                    // The swapped order. The cold-side logic below is the same as in the Quente
                    // branch.
                    if (cal.MediaVelocidades[8] != 0)
                    {
                        vports1 = Math.Round(cal.MediaVelocidades[8], 0).ToString() + "°/s-";
                        direcaoVports1 = cal.Direcao[8];
                    }
                    else
                    {
                        vports1 = "AUS";
                        direcaoVports1 = "";
                    }
                    if (cal.MediaVelocidades[5] != 0)
                    {
                        vportt1 = Math.Round(cal.MediaVelocidades[5], 0).ToString() + "°/s-";
                        direcaoVportt1 = cal.Direcao[5];
                    }
                    else
                    {
                        vportt1 = "AUS";
                        direcaoVportt1 = "";
                    }
                    if (cal.MediaVelocidades[11] != 0)
                    {
                        vports11 = Math.Round(cal.MediaVelocidades[11], 0).ToString() + "°/s-";
                        direcaoVports11 = cal.Direcao[11];
                    }
                    else
                    {
                        vports11 = "AUS";
                        direcaoVports11 = "";
                    }
                    if (cal.MediaVelocidades[2] != 0)
                    {
                        vportt11 = Math.Round(cal.MediaVelocidades[2], 0).ToString() + "°/s-";
                        direcaoVportt11 = cal.Direcao[2];
                    }
                    else
                    {
                        vportt11 = "AUS";
                        direcaoVportt11 = "";
                    }
                    // Same cold rules as in the Quente branch.
                    if (provas.ContainsKey("Calórica Gelada"))
                    {
                        CaloricaGeladaDAO frio = (CaloricaGeladaDAO)provas["Calórica Gelada"];
                        if (frio.MediaVelocidades.Count > 0)
                        {
                            if (frio.MediaVelocidades.Count > 3)
                            {
                                if (frio.MediaVelocidades[1] != 0)
                                {
                                    friaVports1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                    direcaoFriaVports1 = frio.Direcao[1];
                                }
                                else
                                {
                                    friaVports1 = "AUS";
                                    direcaoFriaVports1 = "";
                                }
                                if (frio.MediaVelocidades[4] != 0)
                                {
                                    friaVportt1 = Math.Round(frio.MediaVelocidades[4], 0).ToString() + "°/s-";
                                    direcaoFriaVportt1 = frio.Direcao[4];
                                }
                                else
                                {
                                    friaVportt1 = "AUS";
                                    direcaoFriaVportt1 = "";
                                }
                            }
                            else
                            {
                                // Same line-6 rule for choosing the side.
                                string[] opn = frio.Resultados.Split('\n');

                                if (opn.Length > 6 && opn[6].Contains("Direita"))
                                {
                                    if (frio.MediaVelocidades[1] != 0)
                                    {
                                        friaVportt1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                        direcaoFriaVportt1 = frio.Direcao[1];
                                    }
                                    else
                                    {
                                        friaVportt1 = "AUS";
                                        direcaoFriaVportt1 = "";
                                    }
                                }
                                else if (opn.Length > 6 && opn[6].Contains("Esquerda"))
                                {
                                    if (frio.MediaVelocidades[1] != 0)
                                    {
                                        friaVports1 = Math.Round(frio.MediaVelocidades[1], 0).ToString() + "°/s-";
                                        direcaoFriaVports1 = frio.Direcao[1];
                                    }
                                    else
                                    {
                                        friaVports1 = "AUS";
                                        direcaoFriaVports1 = "";
                                    }
                                }
                            }
                        }
                    }

                }

                // Rows OE and OD; the null cells are filled just below.
                string[,] valores2 = { { "-", "Q", "F", "G", "S" }, { "OE", vports1 + direcaoVports1, vportt1 + direcaoVportt1, friaVports1 + direcaoFriaVports1, null }, 
                    { null, null, null, null, null } };

                // Column S sums each row's two caloric entries ([5]+[8] for OE, [2]+[11] for OD)
                // regardless of PrimeiraCalorica. These are the same sums that drive the first
                // gauge.
                valores2[1, 4] = Math.Round(cal.MediaVelocidades[5] + cal.MediaVelocidades[8], 0).ToString() + "°/s";
                valores2[2, 0] = "OD";
                valores2[2, 1] = vports11 + direcaoVports11;
                valores2[2, 2] = vportt11 + direcaoVportt11;
                valores2[2, 3] = friaVportt1 + direcaoFriaVportt1;
                valores2[2, 4] = Math.Round(cal.MediaVelocidades[2] + cal.MediaVelocidades[11], 0).ToString() + "°/s";

                // Added to the left column.
                row = esquerda.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valores2));


                // The fixation title may gain "(*)" twice: once from the spontaneous result and
                // once from the caloric result.
                name = "Calórica - Fixação";
                if (String.Equals(cal.TipoAnalise, "M"))
                    name += "   (M)";
                // The spontaneous result is read only as a Prova, with no cast.
                if (provas.ContainsKey("Nistagmo Espontâneo"))
                {
                    Prova movSac = provas["Nistagmo Espontâneo"];
                    if (movSac.ProvaAlterada)
                        name += "   (*)";
                }

                // The caloric key is known to be present inside this block.
                if (provas.ContainsKey("Calórica"))
                    if (cal.ProvaAlterada)
                        name += "   (*)";

                // Pre-caloric velocity text, shared by both rows.
                string olhJS = "";
                string olhJS2 = "";
                // The "Pré" column shows MediaVelocidades[0] in both rows.
                if (cal.MediaVelocidades[0] != 0)
                {
                    olhJS = Math.Round(cal.MediaVelocidades[0], 0).ToString() + "°/s-";
                    olhJS2 = cal.Direcao[0];
                }
                else
                {
                    olhJS = "AUS";
                    olhJS2 = "";
                }

                // Fixation percentages: the OE row takes entries 1 (Q) and 2 (F), and the OD row
                // takes 0 (Q) and 3 (F).
                double fixPreCaloY1 = cal.PorcentagemFixacao[0];
                double fixPreCaloY2 = cal.PorcentagemFixacao[1];
                double fixPreCaloY3 = cal.PorcentagemFixacao[2];
                double fixPreCaloY4 = cal.PorcentagemFixacao[3];     
                // Cold fixation defaults to 0, printed as "0%", when there is no cold result or it
                // has no velocities.
                double quenteFY = 0;
                double quenteFY4 = 0;

                // Reads the cold fixation values only when velocities exist.
                if (provas.ContainsKey("Calórica Gelada"))
                {
                    CaloricaGeladaDAO frio = (CaloricaGeladaDAO)provas["Calórica Gelada"];
                    if (frio.MediaVelocidades.Count > 0)
                    {
                        // OE takes PorcentagemFixacao[0] and OD takes [1].
                        quenteFY = frio.PorcentagemFixacao[0];
                        quenteFY4 = frio.PorcentagemFixacao[1];
                    }
                }


                // Three rows by five columns.
                string[,] valoresedk = new string[3, 5];

                valoresedk[0, 0] = "-";
                valoresedk[0, 1] = "Pré";
                valoresedk[0, 2] = "Q";
                valoresedk[0, 3] = "F";
                valoresedk[0, 4] = "G";

                // OE row: Q from entry 1, F from entry 2, G from the cold entry 0.
                valoresedk[1, 0] = "OE";
                valoresedk[1, 1] = olhJS + olhJS2;
                valoresedk[1, 2] = Math.Round(fixPreCaloY2, 0).ToString() + "%";
                valoresedk[1, 3] = Math.Round(fixPreCaloY3, 0).ToString() + "%";
                valoresedk[1, 4] = Math.Round(quenteFY, 0).ToString() + "%";

                // OD row: Q from entry 0, F from entry 3, G from the cold entry 1.
                valoresedk[2, 0] = "OD";
                valoresedk[2, 1] = olhJS + olhJS2;
                valoresedk[2, 2] = Math.Round(fixPreCaloY1, 0).ToString() + "%";
                valoresedk[2, 3] = Math.Round(fixPreCaloY4, 0).ToString() + "%";
                valoresedk[2, 4] = Math.Round(quenteFY4, 0).ToString() + "%";

                // Added to the left column.
                row = esquerda.AddRow();
                cell = row.Cells[0];
                cell.Elements.Add(CreateTable(name, valoresedk));
            }
            // The outer tables must be in the document before PrepareDocument, so the renderer can
            // format them.
            doc.LastSection.Add(esquerda);
            doc.LastSection.Add(direita);
            // The renderer works on doc only to size the tables; the output goes to the graphics
            // passed in.
            MigraDocCore.Rendering.DocumentRenderer renderer = new MigraDocCore.Rendering.DocumentRenderer(doc);
            // Prepares the layout that RenderObject needs to draw the individual tables.
            renderer.PrepareDocument();
            // The left column is drawn 1.2 cm from the left and 6 cm from the top, about 170
            // points, just below the header rule at 150. The width argument is the document's
            // default page width.
            renderer.RenderObject(graphics,
              new XUnit(1.2, XGraphicsUnit.Centimeter), new XUnit(6, XGraphicsUnit.Centimeter), new XUnit(doc.DefaultPageSetup.PageWidth.Centimeter), esquerda);
            // The right column starts 12.6 cm from the left, about 357 points, at the same top.
            renderer.RenderObject(graphics,
              new XUnit(12.6, XGraphicsUnit.Centimeter), new XUnit(6, XGraphicsUnit.Centimeter), new XUnit(doc.DefaultPageSetup.PageWidth.Centimeter), direita);
        }
    }
}
