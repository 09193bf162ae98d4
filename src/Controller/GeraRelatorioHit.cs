/*
 * Builds a one-page PDF report for one patient and one exam, saves it under the program's startup
 * folder, and returns the saved file's full path. The constructor only stores the two ids; Start
 * first calls CarregaDados to fill the patient, exam, clinic and per-test dictionary fields, then
 * draws everything with fixed page coordinates. The dictionary is keyed by six side names
 * (Lateral, Anterior, Posterior, each Esquerdo or Direito), and every panel, table cell and chart
 * first checks for its key, so a missing test leaves its area blank. The page has a results table,
 * saccade statistics, six velocity-trace panels, a gain-versus-velocity scatter, a gain sector
 * chart, free-text comments and footer images. The scatter step clamps the stored averages in
 * place, so anything drawn after it sees the clamped values.
 */
using System;
using System.Collections.Generic;
using PdfSharpCore;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using System.Windows;
using TelreVex.Model;

using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace TelreVex.Controller
{
    /// <summary>
    /// Holds the two ids given at construction and the data loaded for them; each instance is meant
    /// to produce one report through Start, and it keeps its loaded data in fields between the
    /// loading step and the drawing step.
    /// </summary>
    public sealed class GeraRelatorioHit
    {
        /// <summary>
        /// Patient and exam identifiers, set once by the constructor and used by CarregaDados for
        /// every lookup, and indirectly in the output path through the loaded objects.
        /// </summary>
        int idPaciente;
        int idExame;
        /// <summary>
        /// Folder the running executable was started from; both the footer image paths and the
        /// report output folder are built from it, so moving the program moves where reports are
        /// written.
        /// </summary>
        private readonly string pasta_programa = System.Windows.Forms.Application.StartupPath;

        /// <summary>
        /// Each report instance creates its own DAO objects; they are only used inside
        /// CarregaDados.
        /// </summary>
        TelreVex.DAO.PacientesDAO pacientesDAO = new TelreVex.DAO.PacientesDAO();
        TelreVex.DAO.ExamesDAO examesDAO = new TelreVex.DAO.ExamesDAO();

        /// <summary>
        /// These four fields are null until CarregaDados runs; Start reads them right after calling
        /// it, so drawing code must never run before that call.
        /// </summary>
        private Paciente paciente;
        private Exame exame;
        private Consultorio consultorio;
        /// <summary>
        /// Maps a side name such as "Lateral Esquerdo" to that side's test results; lookups
        /// elsewhere use these exact strings, so a key spelled differently would simply be treated
        /// as absent.
        /// </summary>
        private Dictionary<string, ProvaHit> provasHit;


        /// <summary>
        /// Only records the ids; no database access happens until Start is called.
        /// </summary>
        public GeraRelatorioHit(int idPaciente, int idExame)
        {
            this.idPaciente = idPaciente;
            this.idExame = idExame;
        }

        /// <summary>
        /// Fills the patient, exam, clinic and test-result fields from the stored ids; Start calls
        /// it first, so every report uses data read at generation time.
        /// </summary>
        private void CarregaDados()
        {
            paciente = pacientesDAO.GetPacientePorId(idPaciente);
            exame = examesDAO.GetExamePorId(idExame);
            // The clinic object is created with its parameterless constructor instead of being
            // looked up by id; whatever that constructor sets is what the header block prints.
            consultorio = new Consultorio();
            // Both ids are passed so the returned results belong to this exam and this patient;
            // the dictionary is later mutated by the scatter-chart clamping.
            provasHit = examesDAO.GetProvasHitPorIdExameIdPaciente(idExame, idPaciente);
        }

        /// <summary>
        /// Generates the whole report synchronously and returns the saved PDF's path. Drawing order
        /// matters: the results table is drawn before the scatter chart clamps the averages, so the
        /// table shows raw values while the scatter and sector charts show clamped ones.
        /// </summary>
        public string Start()
        {
            // Must come first: every later statement dereferences paciente, exame and provasHit.
            CarregaDados();

            DateTime nascimento = paciente.DataNascimento;
            DateTime today = DateTime.Now;
            // Starts from the year difference and subtracts one when this year's birthday has not
            // yet arrived. Example: a year difference of 24 with the birthday later in the
            // calendar than today means today minus 24 years is still before the birth date, so
            // the age becomes 23.
            int age = today.Year - nascimento.Year;
            if (nascimento > today.AddYears(-age)) age--;

            // The document is disposed when the block exits, after Save has written it and the
            // path has been returned.
            using (PdfDocument document = new PdfDocument())
            {
                // A single page is added and all coordinates below are absolute points on it;
                // nothing flows onto a second page, so anything placed past page.Height is simply
                // off the page.
                PdfPage page = document.AddPage();
                XGraphics gfx = XGraphics.FromPdfPage(page);
                // gfx draws shapes, images and single-line strings; tf lays text out inside a
                // rectangle and is used for most labels. Both write to the same page, so their
                // output interleaves in call order.
                XTextFormatter tf = new XTextFormatter(gfx);

                //DESENHO PÁGINA 1
                XFont fontTitulo = new XFont("Arial", 15, XFontStyle.Bold);
                // Subtitle is used only for the centered report title; fontMenorTitulo for
                // headers, patient data and axis titles; fontMenorDados for table cells and tick
                // labels.
                XFont fontSubtitulo = new XFont("Arial", 13, XFontStyle.Bold);
                XFont fontTexto = new XFont("Arial", 12, XFontStyle.Regular);
                XFont fontMenorTitulo = new XFont("Arial", 8, XFontStyle.Regular);
                XFont fontMenorDados = new XFont("Arial", 7, XFontStyle.Regular);
                // Antialiasing is set before any drawing so every line and curve below uses it.
                gfx.SmoothingMode = XSmoothingMode.AntiAlias;
                //BORDA
                gfx.DrawRoundedRectangle(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XRect(20, 20, page.Width - 40, page.Height - 40), new XSize(10, 10));
                //TEXTO CABEÇALHO ESQUERDO
                tf.DrawString(consultorio.Nome + ", " + consultorio.Telefone, fontMenorTitulo, XBrushes.Black, new XRect(40, 32, page.Width, page.Height));
                // Header lines are stacked 15 points apart starting at y 32, so the four lines sit
                // at 32, 47, 62 and 77, above the divider at y 95.
                tf.DrawString(consultorio.Rua + ", " + consultorio.Numero + ", " + consultorio.Bairro, fontMenorTitulo, XBrushes.Black, new XRect(40, 32 + 15, page.Width, page.Height));
                tf.DrawString(consultorio.Cidade + ", " + consultorio.Estado + ", " + consultorio.Cep, fontMenorTitulo, XBrushes.Black, new XRect(40, 32 + 15 * 2, page.Width, page.Height));
                tf.DrawString(consultorio.Email + " / " + consultorio.Site, fontMenorTitulo, XBrushes.Black, new XRect(40, 32 + 15 * 3, page.Width, page.Height));
                //TEXTO PARA CABEÇALHO DIREITO
                if (consultorio.Logo != "" && System.IO.File.Exists(consultorio.Logo))
                {
                    // The clinic logo is drawn only when a path is set and the file exists;
                    // File.Exists returns false for a null path, so a null Logo is also skipped.
                    using (XImage logo = XImage.FromFile(consultorio.Logo))
                    {
                        // The logo is stretched into a fixed 145 x 65 box at the top right
                        // regardless of its own aspect ratio.
                        gfx.DrawImage(logo, 400, 25, 145, 65);
                    }
                }
                //MARCA № na página para facilitar divisão de seção
                gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(20, 95), new XPoint(page.Width - 20, 95));
                //TEXTO PARA PACIENTE
                tf.DrawString("Nome: " + paciente.Nome, fontMenorTitulo, XBrushes.Black, new XRect(40, 95 + 7, page.Width, page.Height));
                // Patient fields go in a left column at x 40 and exam fields in a right column at
                // x 380, each three rows 15 points apart starting 7 points below the divider at y
                // 95.
                tf.DrawString("Identificação: " + Convert.ToString(paciente.Id), fontMenorTitulo, XBrushes.Black, new XRect(40, 95 + 15 + 7, page.Width, page.Height));
                tf.DrawString("Data Nascimento: " + paciente.DataNascimento.ToString("dd'/'MM'/'yyyy"), fontMenorTitulo, XBrushes.Black, new XRect(40, 95 + 15 * 2 + 7, page.Width, page.Height));
                // Uses the age computed at the start of Start, not a stored value, so the same
                // exam printed later may show a higher age.
                tf.DrawString("Idade: " + age.ToString() + " anos", fontMenorTitulo, XBrushes.Black, new XRect(380, 95 + 7, page.Width, page.Height));
                tf.DrawString("Solicitado por: " + exame.Solicitante, fontMenorTitulo, XBrushes.Black, new XRect(380, 95 + 15 + 7, page.Width, page.Height));
                tf.DrawString("Realizado por: " + exame.Realizador, fontMenorTitulo, XBrushes.Black, new XRect(380, 95 + 15 * 2 + 7, page.Width, page.Height));
                //MARCA № na página para facilitar divisão de seção
                gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(20, 150), new XPoint(page.Width - 20, 150));
                //TEXTO TITULO
                XSize tamanhotexto = gfx.MeasureString("Relatório E-Hit Computadorizado", fontSubtitulo);
                // Centers the title by placing its left edge at half the page width minus half the
                // measured text width; for a 595-point-wide page and a 200-point title that is x
                // 197.5.
                tf.DrawString("Relatório E-Hit Computadorizado", fontSubtitulo, XBrushes.Black, new XRect(page.Width / 2 - tamanhotexto.Width / 2, 160, page.Width, page.Height));

                //LEGENDAS HEAD
                gfx.DrawRectangle(XBrushes.Black, new System.Drawing.RectangleF(new System.Drawing.PointF(50f, 162f), (System.Drawing.SizeF)new System.Drawing.Size(5, 5)));
                // Legend for the trace colors: black squares label "Olhos" and the blue (20, 150,
                // 255) squares label "Cabeça", matching the pens used below for the
                // velocidadesResultante and velocidadesHead traces.
                tf.DrawString("Olhos", fontMenorTitulo, XBrushes.Black, new XRect(50 + 7 + 3, 160, page.Width, page.Height));
                gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(20, 150, 255)), new System.Drawing.RectangleF(new System.Drawing.PointF(50f, 162f + 10), (System.Drawing.SizeF)new System.Drawing.Size(5, 5)));
                tf.DrawString("Cabeça", fontMenorTitulo, XBrushes.Black, new XRect(50 + 7 + 3, 160 + 10, page.Width, page.Height));

                //CAIXAS GRANDES
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)50, (int)190, (int)158, (int)110);
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)238, (int)190, (int)158, (int)110);

                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)50, (int)310, (int)158, (int)110);
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)238, (int)310, (int)158, (int)110);

                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)50, (int)430, (int)158, (int)110);
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)238, (int)430, (int)158, (int)110);

                // Horizontal scale for the trace panels, about 0.2133 points per time unit. A time
                // of 468.75 maps to 100 points, and the largest tick at 520 lands about 111 points
                // right of the panel origin.
                float conversao24s = 100f / 468.75f;

                // Each vertical label rotates the drawing state 270 degrees about its anchor,
                // draws, then rotates 90 more degrees about the same point; the two add up to 360,
                // restoring the orientation so later drawing is unaffected. Dropping either call
                // would tilt everything drawn afterwards.
                gfx.RotateAtTransform(270, new XPoint(40, 190 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(40, 190 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(40, 190 + 105));
                gfx.RotateAtTransform(270, new XPoint(238 - 10, 190 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(238 - 10, 190 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(238 - 10, 190 + 105));

                gfx.RotateAtTransform(270, new XPoint(40, 310 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(40, 310 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(40, 310 + 105));
                gfx.RotateAtTransform(270, new XPoint(238 - 10, 310 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(238 - 10, 310 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(238 - 10, 310 + 105));

                gfx.RotateAtTransform(270, new XPoint(40, 430 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(40, 430 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(40, 430 + 105));
                gfx.RotateAtTransform(270, new XPoint(238 - 10, 430 + 105));
                tf.DrawString("Velocidade cabeça/olhos(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(238 - 10, 430 + 105, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(238 - 10, 430 + 105));

                // Same rotate-draw-restore pattern, placing "Ganhos" beside the gain scatter chart
                // box that starts at y 565.
                gfx.RotateAtTransform(270, new XPoint(40, 430 + 225));
                tf.DrawString("Ganhos", fontMenorTitulo, XBrushes.Black, new XRect(40, 430 + 225, page.Width, page.Height));
                gfx.RotateAtTransform(90, new XPoint(40, 430 + 225));

                //CAIXA RESULTADO
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), (int)(238 + 180), (int)190, (int)146, (int)505);
                // Results column box spans x 418 to 564 and y 190 to 695; 491 is its horizontal
                // center, used to center every heading in it.
                XSize tamanhotexto1 = gfx.MeasureString("Resultados", fontMenorTitulo);
                tf.DrawString("Resultados", fontMenorTitulo, XBrushes.Black, new XRect(491 - tamanhotexto1.Width / 2, 190 + 5, page.Width, page.Height));
                // Table layout: row labels at x 428, left-side values at x 493, right-side values
                // at x 533, and the asymmetry value at x 513, between the two columns.
                tf.DrawString("LE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 25, page.Width, page.Height));
                tf.DrawString("LD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 25, page.Width, page.Height));
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 40, page.Width, page.Height));
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 50, page.Width, page.Height));
                tf.DrawString("Ganho", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 60, page.Width, page.Height));
                tf.DrawString("Desvio Padrão", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 70, page.Width, page.Height));
                tf.DrawString("Assimetria", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 80, page.Width, page.Height));

                // Left-side cells are filled only when this key exists; when it is absent the
                // cells stay empty rather than showing "NE".
                if (provasHit.ContainsKey("Lateral Esquerdo"))
                {
                    string qtdstring = Convert.ToString(provasHit["Lateral Esquerdo"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 40, page.Width, page.Height));
                    // A zero average velocity is treated as not evaluated and printed as "NE";
                    // otherwise it is rounded to a whole number with the °/s suffix, formatted
                    // with the current culture.
                    if (provasHit["Lateral Esquerdo"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Lateral Esquerdo"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 50, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 50, page.Width, page.Height));
                    // Gain is shown with two decimals, again with zero meaning "NE"; a real gain
                    // of exactly zero would therefore also print as "NE".
                    if (provasHit["Lateral Esquerdo"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Lateral Esquerdo"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 60, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 60, page.Width, page.Height));
                    string desviopstring;
                    // Standard deviation is tested by hit count rather than by value, so a
                    // recorded zero deviation with at least one hit prints as 0.
                    if (provasHit["Lateral Esquerdo"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Lateral Esquerdo"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 70, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 70, page.Width, page.Height));
                }
                // Same rules as the left side, written to the right column 40 points further
                // right.
                if (provasHit.ContainsKey("Lateral Direito"))
                {
                    string qtdstring = Convert.ToString(provasHit["Lateral Direito"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 40, page.Width, page.Height));
                    if (provasHit["Lateral Direito"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Lateral Direito"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 50, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 50, page.Width, page.Height));
                    if (provasHit["Lateral Direito"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Lateral Direito"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 60, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 60, page.Width, page.Height));
                    string desviopstring;
                    if (provasHit["Lateral Direito"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Lateral Direito"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 70, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 70, page.Width, page.Height));
                }
                // Asymmetry needs both sides present, and shows "NE" unless both have at least one
                // hit. Only the left-side assimetriaMedia is printed, so that field is expected to
                // hold the value for the pair.
                if (provasHit.ContainsKey("Lateral Esquerdo") && provasHit.ContainsKey("Lateral Direito"))
                {
                    if (provasHit["Lateral Esquerdo"].hits.Count > 0 && provasHit["Lateral Direito"].hits.Count > 0)
                    {
                        string lassimetria = Math.Round(provasHit["Lateral Esquerdo"].assimetriaMedia, 0).ToString() + "%";
                        tf.DrawString(lassimetria, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 80, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 80, page.Width, page.Height));
                }

                ///ANTERIOR
                tf.DrawString("AE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 100, page.Width, page.Height));
                tf.DrawString("AD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 100, page.Width, page.Height));
                // Anterior block repeats the lateral table 75 points lower: header at y 290 and
                // data rows at 305 through 345.
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 115, page.Width, page.Height));
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 125, page.Width, page.Height));
                tf.DrawString("Ganho", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 135, page.Width, page.Height));
                tf.DrawString("Desvio Padrão", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 145, page.Width, page.Height));
                tf.DrawString("Assimetria", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 155, page.Width, page.Height));
                // Same cell rules as the lateral left side: "NE" for zero velocity or gain, and
                // for deviation when there are no hits.
                if (provasHit.ContainsKey("Anterior Esquerdo"))
                {
                    string qtdstring = Convert.ToString(provasHit["Anterior Esquerdo"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 115, page.Width, page.Height));
                    if (provasHit["Anterior Esquerdo"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Anterior Esquerdo"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 125, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 125, page.Width, page.Height));
                    if (provasHit["Anterior Esquerdo"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Anterior Esquerdo"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 135, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 135, page.Width, page.Height));
                    string desviopstring;
                    if (provasHit["Anterior Esquerdo"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Anterior Esquerdo"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 145, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 145, page.Width, page.Height));
                }
                // Right anterior column, same rules as above.
                if (provasHit.ContainsKey("Anterior Direito"))
                {
                    string qtdstring = Convert.ToString(provasHit["Anterior Direito"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 115, page.Width, page.Height));
                    if (provasHit["Anterior Direito"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Anterior Direito"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 125, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 125, page.Width, page.Height));
                    if (provasHit["Anterior Direito"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Anterior Direito"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 135, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 135, page.Width, page.Height));
                    string desviopstring;
                    if (provasHit["Anterior Direito"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Anterior Direito"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 145, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 145, page.Width, page.Height));
                }
                // Anterior asymmetry, again taken only from the left-side object and requiring
                // hits on both sides.
                if (provasHit.ContainsKey("Anterior Esquerdo") && provasHit.ContainsKey("Anterior Direito"))
                {
                    if (provasHit["Anterior Esquerdo"].hits.Count > 0 && provasHit["Anterior Direito"].hits.Count > 0)
                    {
                        string lassimetria = Math.Round(provasHit["Anterior Esquerdo"].assimetriaMedia, 0).ToString() + "%";
                        tf.DrawString(lassimetria, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 155, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 155, page.Width, page.Height));
                }

                ///POSTERIOR
                tf.DrawString("PE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 175, page.Width, page.Height));
                tf.DrawString("PD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 175, page.Width, page.Height));
                // Posterior block is another 75 points lower: header at y 365 and rows at 380
                // through 420.
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 190, page.Width, page.Height));
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 200, page.Width, page.Height));
                tf.DrawString("Ganho", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 210, page.Width, page.Height));
                tf.DrawString("Desvio Padrão", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 220, page.Width, page.Height));
                tf.DrawString("Assimetria", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 230, page.Width, page.Height));
                // Same cell rules as the other left-side blocks.
                if (provasHit.ContainsKey("Posterior Esquerdo"))
                {
                    string qtdstring = Convert.ToString(provasHit["Posterior Esquerdo"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 190, page.Width, page.Height));
                    if (provasHit["Posterior Esquerdo"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Posterior Esquerdo"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 200, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 200, page.Width, page.Height));
                    if (provasHit["Posterior Esquerdo"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Posterior Esquerdo"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 210, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 210, page.Width, page.Height));
                    string desviopstring;
                    if (provasHit["Posterior Esquerdo"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Posterior Esquerdo"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 220, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 220, page.Width, page.Height));
                }
                // Right posterior column, same rules.
                if (provasHit.ContainsKey("Posterior Direito"))
                {
                    string qtdstring = Convert.ToString(provasHit["Posterior Direito"].hits.Count);
                    tf.DrawString(qtdstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 190, page.Width, page.Height));
                    if (provasHit["Posterior Direito"].velocidadeMediaResultante != 0)
                    {
                        string velstring = Math.Round(provasHit["Posterior Direito"].velocidadeMediaResultante, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 200, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 200, page.Width, page.Height));
                    if (provasHit["Posterior Direito"].ganhoMedio != 0)
                    {
                        string gainstring = Math.Round(provasHit["Posterior Direito"].ganhoMedio, 2).ToString();
                        tf.DrawString(gainstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 210, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 210, page.Width, page.Height));
                    string desviopstring;
                    if (provasHit["Posterior Direito"].hits.Count > 0)
                    {
                        desviopstring = Math.Round(provasHit["Posterior Direito"].desvioPadrao, 2).ToString();
                        tf.DrawString(desviopstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 220, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 220, page.Width, page.Height));
                }
                // Posterior asymmetry, same two-sided requirement and left-side source.
                if (provasHit.ContainsKey("Posterior Esquerdo") && provasHit.ContainsKey("Posterior Direito"))
                {
                    if (provasHit["Posterior Esquerdo"].hits.Count > 0 && provasHit["Posterior Direito"].hits.Count > 0)
                    {
                        string lassimetria = Math.Round(provasHit["Posterior Esquerdo"].assimetriaMedia, 0).ToString() + "%";
                        tf.DrawString(lassimetria, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 230, page.Width, page.Height));
                    }
                    else
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40 - 20, 190 + 230, page.Width, page.Height));
                }

                //VOR
                XSize tamanhotexto3 = gfx.MeasureString("Análise sácadas de acompanhamento", fontMenorTitulo);
                // Saccade section heading at y 465, centered on x 491 in the results box like the
                // table heading.
                tf.DrawString("Análise sácadas de acompanhamento", fontMenorTitulo, XBrushes.Black, new XRect(491 - tamanhotexto3.Width / 2, 190 + 5 + 270, page.Width, page.Height));
                //LEGENDAS
                tf.DrawString("LE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 25 + 270, page.Width, page.Height));
                // The y offsets in this section mix a base row offset with 270, 250 and 230, which
                // places the three blocks at headers y 485, 540 and 595 with rows 15, 25 and 35
                // points below each header.
                tf.DrawString("LD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 25 + 270, page.Width, page.Height));
                // Row labels for the saccade table: mean velocity, latency and count.
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 40 + 270, page.Width, page.Height));
                tf.DrawString("Latência", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 50 + 270, page.Width, page.Height));
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 60 + 270, page.Width, page.Height));
                //Lateral
                if (provasHit.ContainsKey("Lateral Esquerdo"))
                {
                    // Velocity and latency are printed only when the saccade count is nonzero;
                    // with zero saccades both read "NE" even if the averages hold other values.
                    if (provasHit["Lateral Esquerdo"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Lateral Esquerdo"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 40 + 270, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Lateral Esquerdo"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 50 + 270, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 40 + 270, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 50 + 270, page.Width, page.Height));
                    }
                    // The count is printed in every case, including zero, so the table always
                    // shows how many saccades were found for a present side.
                    tf.DrawString(provasHit["Lateral Esquerdo"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 60 + 270, page.Width, page.Height));
                }
                // Right lateral saccade column, same rules.
                if (provasHit.ContainsKey("Lateral Direito"))
                {
                    if (provasHit["Lateral Direito"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Lateral Direito"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 40 + 270, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Lateral Direito"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 50 + 270, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 40 + 270, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 50 + 270, page.Width, page.Height));
                    }
                    tf.DrawString(provasHit["Lateral Direito"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 60 + 270, page.Width, page.Height));
                }
                //ANTERIOR
                tf.DrawString("AE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 100 + 250, page.Width, page.Height));
                // Anterior saccade block: header at y 540, rows at 555, 565 and 575.
                tf.DrawString("AD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 100 + 250, page.Width, page.Height));
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 115 + 250, page.Width, page.Height));
                tf.DrawString("Latência", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 125 + 250, page.Width, page.Height));
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 135 + 250, page.Width, page.Height));
                // Same nonzero-count rule as the lateral block.
                if (provasHit.ContainsKey("Anterior Esquerdo"))
                {
                    if (provasHit["Anterior Esquerdo"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Anterior Esquerdo"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 115 + 250, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Anterior Esquerdo"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 125 + 250, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 115 + 250, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 125 + 250, page.Width, page.Height));
                    }
                    tf.DrawString(provasHit["Anterior Esquerdo"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 135 + 250, page.Width, page.Height));
                }
                // Right anterior saccade column.
                if (provasHit.ContainsKey("Anterior Direito"))
                {
                    if (provasHit["Anterior Direito"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Anterior Direito"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 115 + 250, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Anterior Direito"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 125 + 250, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 115 + 250, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 125 + 250, page.Width, page.Height));
                    }
                    tf.DrawString(provasHit["Anterior Direito"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 135 + 250, page.Width, page.Height));
                }
                //POSTERIOR
                tf.DrawString("PE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 175 + 230, page.Width, page.Height));
                // Posterior saccade block: header at y 595, rows at 610, 620 and 630.
                tf.DrawString("PD", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 175 + 230, page.Width, page.Height));
                tf.DrawString("Vel Média", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 190 + 230, page.Width, page.Height));
                tf.DrawString("Latência", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 200 + 230, page.Width, page.Height));
                tf.DrawString("Quantidade", fontMenorDados, XBrushes.Black, new XRect(428, 190 + 210 + 230, page.Width, page.Height));
                // Same nonzero-count rule.
                if (provasHit.ContainsKey("Posterior Esquerdo"))
                {
                    if (provasHit["Posterior Esquerdo"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Posterior Esquerdo"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 190 + 230, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Posterior Esquerdo"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 200 + 230, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 190 + 230, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 200 + 230, page.Width, page.Height));
                    }
                    tf.DrawString(provasHit["Posterior Esquerdo"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65, 190 + 210 + 230, page.Width, page.Height));
                }
                // Right posterior saccade column.
                if (provasHit.ContainsKey("Posterior Direito"))
                {
                    if (provasHit["Posterior Direito"].quantidadeSacadas != 0)
                    {
                        string velstring = Math.Round(provasHit["Posterior Direito"].velocidadeMediaSacadas, 0).ToString() + "°/s";
                        tf.DrawString(velstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 190 + 230, page.Width, page.Height));
                        string latsstring = Math.Round(provasHit["Posterior Direito"].latenciaMediaSacadas, 0).ToString() + "ms";
                        tf.DrawString(latsstring, fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 200 + 230, page.Width, page.Height));
                    }
                    else
                    {
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 190 + 230, page.Width, page.Height));
                        tf.DrawString("NE", fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 200 + 230, page.Width, page.Height));
                    }
                    tf.DrawString(provasHit["Posterior Direito"].quantidadeSacadas.ToString(), fontMenorDados, XBrushes.Black, new XRect(428 + 65 + 40, 190 + 210 + 230, page.Width, page.Height));
                }

                //DATA EXAME
                XSize tamanhotexto4 = gfx.MeasureString("Data de realização: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontMenorTitulo);
                // Exam date is centered near the bottom of the results box at y 670, formatted
                // with literal slashes so the separator does not depend on culture.
                tf.DrawString("Data de realização: " + exame.DataExame.ToString("dd'/'MM'/'yyyy"), fontMenorTitulo, XBrushes.Black, new XRect(491 - tamanhotexto4.Width / 2, 190 + 15 + 305 + 160, page.Width, page.Height));

                //TEXTOS PARA GRAFICO DE POSIÇÃO INICIAL DOS OLHOS X CABEÇA

                //LADO ESQUERDO
                tf.DrawString("Lateral Esquerdo", fontMenorTitulo, XBrushes.Black, new XRect(129, 190 + 5, page.Width, page.Height));

                // Vertical axis ticks for the upper-left panel are 22 points apart, matching the
                // trace scale of 22 points per 100 units; the "0" tick at y 265 is the baseline
                // both traces start from.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 190 + 9), new XPoint(76, 190 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(55, 190 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 190 + 31), new XPoint(76, 190 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(55, 190 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 190 + 53), new XPoint(76, 190 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(55, 190 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 190 + 75), new XPoint(76, 190 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(62, 190 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 190 + 97), new XPoint(76, 190 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(54, 190 + 93, page.Width, page.Height));

                // Time axis ticks sit just under the panel at y 287 to 290. The label at the
                // origin reads -70 and the tick 70 time units to its right reads 0, so each label
                // equals the stored time minus 70.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80, 190 + 97), new XPoint(80, 190 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(72, 190 + 102, page.Width, page.Height));
                // Tick position is the panel's x origin plus time times conversao24s plus one
                // point; for time 70 that is 80 + 14.93 + 1, about 95.9.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 70 * conversao24s + 1, 190 + 97), new XPoint(80 + 70 * conversao24s + 1, 190 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(80 + 70 * conversao24s + 1 - 2, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 220 * conversao24s + 1, 190 + 97), new XPoint(80 + 220 * conversao24s + 1, 190 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(80 + 220 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 370 * conversao24s + 1, 190 + 97), new XPoint(80 + 370 * conversao24s + 1, 190 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(80 + 370 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 520 * conversao24s + 1, 190 + 97), new XPoint(80 + 520 * conversao24s + 1, 190 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(80 + 520 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));

                //Plotagem do gráfico LE
                if (provasHit.ContainsKey("Lateral Esquerdo"))
                {
                    // Both traces start each hit at (80, 265), the panel's left edge at the
                    // zero-velocity baseline, so the first segment of every hit runs from that
                    // point to the first sample.
                    XPoint anterior = new XPoint(80, 265);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(80, 265);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    // First pass draws the velocidadesHead trace of every hit in blue; the second
                    // pass below draws the resultant traces on top, so black and red lines cover
                    // blue where they overlap.
                    for (int hit = 0; hit < provasHit["Lateral Esquerdo"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Lateral Esquerdo"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            // A zero time after the first 50 samples ends the hit's trace, so
                            // trailing zero timestamps are not plotted back to the left edge. The
                            // times list is indexed with the velocity list's index, so it must be
                            // at least as long.
                            if (hold > 50 && provasHit["Lateral Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            // Maps a velocity from -250..250 onto 0..1; for example 100 becomes
                            // (100 + 250) / 500 = 0.7. Values outside that range map outside 0..1
                            // and are drawn beyond the panel.
                            Yval = (float)(provasHit["Lateral Esquerdo"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            // Horizontal position comes from the sample's stored time, not its
                            // index, so unevenly spaced samples keep their true spacing.
                            atual.X = 80 + (provasHit["Lateral Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // In this panel the head trace grows downward: velocity 0 gives y 265,
                            // velocity 100 gives 210 + 77 = 287, mirroring the resultant trace
                            // about the baseline.
                            atual.Y = 190 + Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        // Resetting the previous point keeps the next hit from being joined to the
                        // last sample of this one.
                        anterior = new XPoint(80, 265);
                    }
                    // Second pass draws each hit's resultant trace, coloring the part around the
                    // detected index red.
                    for (int hit = 0; hit < provasHit["Lateral Esquerdo"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Lateral Esquerdo"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Lateral Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Lateral Esquerdo"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = 80 + (provasHit["Lateral Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = (Yval) * 110;
                            // The resultant trace grows upward, matching the axis labels: velocity
                            // 100 gives 320 - 77 = 243, the "100" tick.
                            atual1.Y = 300 - Ycalculado + 20;
                            // A positive indexCorretivaResultante marks a detected sample; zero or
                            // negative means none, and the whole trace stays black.
                            if (provasHit["Lateral Esquerdo"].hits[hit].indexCorretivaResultante > 0)
                            {
                                // Segments whose current sample index is strictly within 22 of the
                                // marked index turn red; for index 100 that is samples 79 through
                                // 121, 43 segments in all.
                                if (hold > (provasHit["Lateral Esquerdo"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Lateral Esquerdo"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Resets to the baseline start point before the next hit, for the same
                        // reason as the head pass.
                        anterior1 = new XPoint(80, 265);
                    }
                }

                //LADO DIREITO
                tf.DrawString("Lateral Direito", fontMenorTitulo, XBrushes.Black, new XRect(317, 190 + 5, page.Width, page.Height));

                // The right-column panels reuse the left-column layout shifted 188 points to the
                // right: ticks at x 261 to 264 and the time origin at x 268.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 190 + 9), new XPoint(264, 190 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(243, 190 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 190 + 31), new XPoint(264, 190 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(243, 190 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 190 + 53), new XPoint(264, 190 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(243, 190 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 190 + 75), new XPoint(264, 190 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(250, 190 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 190 + 97), new XPoint(264, 190 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(242, 190 + 93, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268, 190 + 97), new XPoint(268, 190 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(260, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 70 * conversao24s + 1, 190 + 97), new XPoint(268 + 70 * conversao24s + 1, 190 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(268 + 70 * conversao24s + 1 - 2, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 220 * conversao24s + 1, 190 + 97), new XPoint(268 + 220 * conversao24s + 1, 190 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(268 + 220 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 370 * conversao24s + 1, 190 + 97), new XPoint(268 + 370 * conversao24s + 1, 190 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(268 + 370 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 520 * conversao24s + 1, 190 + 97), new XPoint(268 + 520 * conversao24s + 1, 190 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(268 + 520 * conversao24s + 1 - 6, 190 + 102, page.Width, page.Height));

                if (provasHit.ContainsKey("Lateral Direito"))
                {
                    // Same baseline start point, shifted to this panel's time origin at x 268.
                    XPoint anterior = new XPoint(268, 265);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(268, 265);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    for (int hit = 0; hit < provasHit["Lateral Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Lateral Direito"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Lateral Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Lateral Direito"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            atual.X = (268) + (provasHit["Lateral Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // On this side the head trace grows upward, the opposite of the left
                            // lateral panel, while the resultant below grows downward; velocity 0
                            // still lands on y 265.
                            atual.Y = 300 - Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        anterior = new XPoint(268, 265);
                    }
                    for (int hit = 0; hit < provasHit["Lateral Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Lateral Direito"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Lateral Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Lateral Direito"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = (268) + (provasHit["Lateral Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = (Yval) * 110;
                            // Resultant grows downward here, so positive velocities fall below the
                            // baseline, unlike the left lateral panel.
                            atual1.Y = 190 + Ycalculado + 20;
                            if (provasHit["Lateral Direito"].hits[hit].indexCorretivaResultante > 0)
                            {
                                // Same red window rule: samples strictly within 22 indices of the
                                // marked index.
                                if (hold > (provasHit["Lateral Direito"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Lateral Direito"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Reset before the next hit so traces of separate hits are not connected.
                        anterior1 = new XPoint(268, 265);
                    }
                }

                //ANTERIOR ESQUERDO
                tf.DrawString("Anterior Esquerdo", fontMenorTitulo, XBrushes.Black, new XRect(129, 310 + 5, page.Width, page.Height));

                // Middle-row panels repeat the top-row axes 120 points lower, so the zero tick is
                // at y 385.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 310 + 9), new XPoint(76, 310 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(55, 310 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 310 + 31), new XPoint(76, 310 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(55, 310 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 310 + 53), new XPoint(76, 310 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(55, 310 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 310 + 75), new XPoint(76, 310 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(62, 310 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 310 + 97), new XPoint(76, 310 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(54, 310 + 93, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80, 310 + 97), new XPoint(80, 310 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(72, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 70 * conversao24s + 1, 310 + 97), new XPoint(80 + 70 * conversao24s + 1, 310 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(80 + 70 * conversao24s + 1 - 2, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 220 * conversao24s + 1, 310 + 97), new XPoint(80 + 220 * conversao24s + 1, 310 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(80 + 220 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 370 * conversao24s + 1, 310 + 97), new XPoint(80 + 370 * conversao24s + 1, 310 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(80 + 370 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 520 * conversao24s + 1, 310 + 97), new XPoint(80 + 520 * conversao24s + 1, 310 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(80 + 520 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));

                //Plotagem do gráfico ANTERIOR
                if (provasHit.ContainsKey("Anterior Esquerdo"))
                {
                    // Baseline start for the anterior-left panel: velocity 0 maps to y 385 for
                    // both traces.
                    XPoint anterior = new XPoint(80, 385);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(80, 385);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    for (int hit = 0; hit < provasHit["Anterior Esquerdo"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Anterior Esquerdo"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Anterior Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Anterior Esquerdo"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            atual.X = 80 + (provasHit["Anterior Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // Head trace grows downward as in the lateral-left panel: velocity 0
                            // gives 330 + 55 = 385.
                            atual.Y = 310 + Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        anterior = new XPoint(80, 385);
                    }
                    for (int hit = 0; hit < provasHit["Anterior Esquerdo"].hits.Count; hit++)
                    {
                        // This loop is bounded by velocidadesResultante.Count, the same list it
                        // reads with velocidadesResultante[hold].
                        for (int hold = 0; hold < provasHit["Anterior Esquerdo"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Anterior Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Anterior Esquerdo"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = 80 + (provasHit["Anterior Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = Yval * 110;
                            // Resultant grows upward: 440 - 55 = 385 for velocity 0, and 100 gives
                            // 440 - 77 = 363, the "100" tick.
                            atual1.Y = 420 - Ycalculado + 20;
                            if (provasHit["Anterior Esquerdo"].hits[hit].indexCorretivaResultante > 0)
                            {
                                if (hold > (provasHit["Anterior Esquerdo"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Anterior Esquerdo"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Both start points are reset here before the next hit.
                        anterior1 = new XPoint(80, 385);
                        anterior = new XPoint(80, 385);
                    }
                }

                //ANTERIOR DIREITO
                tf.DrawString("Anterior Direito", fontMenorTitulo, XBrushes.Black, new XRect(317, 310 + 5, page.Width, page.Height));

                // Anterior-right axes, shifted to x 261 and 268 as for the lateral-right panel.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 310 + 9), new XPoint(264, 310 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(243, 310 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 310 + 31), new XPoint(264, 310 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(243, 310 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 310 + 53), new XPoint(264, 310 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(243, 310 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 310 + 75), new XPoint(264, 310 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(250, 310 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 310 + 97), new XPoint(264, 310 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(242, 310 + 93, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268, 310 + 97), new XPoint(268, 310 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(260, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 70 * conversao24s + 1, 310 + 97), new XPoint(268 + 70 * conversao24s + 1, 310 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(268 + 70 * conversao24s + 1 - 2, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 220 * conversao24s + 1, 310 + 97), new XPoint(268 + 220 * conversao24s + 1, 310 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(268 + 220 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 370 * conversao24s + 1, 310 + 97), new XPoint(268 + 370 * conversao24s + 1, 310 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(268 + 370 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 520 * conversao24s + 1, 310 + 97), new XPoint(268 + 520 * conversao24s + 1, 310 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(268 + 520 * conversao24s + 1 - 6, 310 + 102, page.Width, page.Height));

                if (provasHit.ContainsKey("Anterior Direito"))
                {
                    // Baseline start at y 385 for this panel.
                    XPoint anterior = new XPoint(268, 385);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(268, 385);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    for (int hit = 0; hit < provasHit["Anterior Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Anterior Direito"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Anterior Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Anterior Direito"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            atual.X = (268) + (provasHit["Anterior Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // Unlike the lateral-right panel, the anterior-right head trace grows
                            // downward, the same orientation as anterior-left.
                            atual.Y = 310 + Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        anterior = new XPoint(268, 385);
                    }
                    for (int hit = 0; hit < provasHit["Anterior Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Anterior Direito"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Anterior Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Anterior Direito"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = (268) + (provasHit["Anterior Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = Yval * 110;
                            // Resultant grows upward, as in the anterior-left panel.
                            atual1.Y = 420 - Ycalculado + 20;
                            if (provasHit["Anterior Direito"].hits[hit].indexCorretivaResultante > 0)
                            {
                                if (hold > (provasHit["Anterior Direito"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Anterior Direito"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Reset before the next hit.
                        anterior1 = new XPoint(268, 385);
                    }
                }

                //POSTERIOR ESQUERDO
                tf.DrawString("Posterior Esquerdo", fontMenorTitulo, XBrushes.Black, new XRect(129, 430 + 5, page.Width, page.Height));

                // Bottom-row panel axes, 240 points below the top row, with the zero tick at y
                // 505.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 430 + 9), new XPoint(76, 430 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(55, 430 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 430 + 31), new XPoint(76, 430 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(55, 430 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 430 + 53), new XPoint(76, 430 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(55, 430 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 430 + 75), new XPoint(76, 430 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(62, 430 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(73, 430 + 97), new XPoint(76, 430 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(54, 430 + 93, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80, 430 + 97), new XPoint(80, 430 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(72, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 70 * conversao24s + 1, 430 + 97), new XPoint(80 + 70 * conversao24s + 1, 430 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(80 + 70 * conversao24s + 1 - 2, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 220 * conversao24s + 1, 430 + 97), new XPoint(80 + 220 * conversao24s + 1, 430 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(80 + 220 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 370 * conversao24s + 1, 430 + 97), new XPoint(80 + 370 * conversao24s + 1, 430 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(80 + 370 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(80 + 520 * conversao24s + 1, 430 + 97), new XPoint(80 + 520 * conversao24s + 1, 430 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(80 + 520 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));
                if (provasHit.ContainsKey("Posterior Esquerdo"))
                {
                    // Baseline start at y 505 for the posterior-left panel.
                    XPoint anterior = new XPoint(80, 505);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(80, 505);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    for (int hit = 0; hit < provasHit["Posterior Esquerdo"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Posterior Esquerdo"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Posterior Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Posterior Esquerdo"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            atual.X = 80 + (provasHit["Posterior Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // Posterior head traces grow upward: velocity 0 gives 560 - 55 = 505.
                            atual.Y = 540 - Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        anterior = new XPoint(80, 505);
                    }
                    for (int hit = 0; hit < provasHit["Posterior Esquerdo"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Posterior Esquerdo"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Posterior Esquerdo"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Posterior Esquerdo"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = 80 + (provasHit["Posterior Esquerdo"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = Yval * 110;
                            // Resultant grows downward: velocity 0 gives 450 + 55 = 505 and 100
                            // gives 527.
                            atual1.Y = 430 + Ycalculado + 20;
                            if (provasHit["Posterior Esquerdo"].hits[hit].indexCorretivaResultante > 0)
                            {
                                if (hold > (provasHit["Posterior Esquerdo"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Posterior Esquerdo"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Reset before the next hit.
                        anterior1 = new XPoint(80, 505);
                    }
                }

                //POSTERIOR DIREITO
                tf.DrawString("Posterior Direito", fontMenorTitulo, XBrushes.Black, new XRect(317, 430 + 5, page.Width, page.Height));

                // Posterior-right axes, shifted right like the other right-column panels.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 430 + 9), new XPoint(264, 430 + 9));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(243, 430 + 5, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 430 + 31), new XPoint(264, 430 + 31));
                tf.DrawString("200", fontMenorDados, XBrushes.Black, new XRect(243, 430 + 27, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 430 + 53), new XPoint(264, 430 + 53));
                tf.DrawString("100", fontMenorDados, XBrushes.Black, new XRect(243, 430 + 49, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 430 + 75), new XPoint(264, 430 + 75));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(250, 430 + 71, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(261, 430 + 97), new XPoint(264, 430 + 97));
                tf.DrawString("-100", fontMenorDados, XBrushes.Black, new XRect(242, 430 + 93, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268, 430 + 97), new XPoint(268, 430 + 100));
                tf.DrawString("-70", fontMenorDados, XBrushes.Black, new XRect(260, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 70 * conversao24s + 1, 430 + 97), new XPoint(268 + 70 * conversao24s + 1, 430 + 100));
                tf.DrawString("0", fontMenorDados, XBrushes.Black, new XRect(268 + 70 * conversao24s + 1 - 2, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 220 * conversao24s + 1, 430 + 97), new XPoint(268 + 220 * conversao24s + 1, 430 + 100));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(268 + 220 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 370 * conversao24s + 1, 430 + 97), new XPoint(268 + 370 * conversao24s + 1, 430 + 100));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(268 + 370 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(268 + 520 * conversao24s + 1, 430 + 97), new XPoint(268 + 520 * conversao24s + 1, 430 + 100));
                tf.DrawString("450ms", fontMenorDados, XBrushes.Black, new XRect(268 + 520 * conversao24s + 1 - 6, 430 + 102, page.Width, page.Height));

                if (provasHit.ContainsKey("Posterior Direito"))
                {
                    // Baseline start at y 505 for the last panel.
                    XPoint anterior = new XPoint(268, 505);
                    XPoint atual = new XPoint();
                    XPoint anterior1 = new XPoint(268, 505);
                    XPoint atual1 = new XPoint();
                    float Yval;
                    float Ycalculado;
                    float Ycalc;
                    for (int hit = 0; hit < provasHit["Posterior Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Posterior Direito"].hits[hit].velocidadesHead.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Posterior Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Posterior Direito"].hits[hit].velocidadesHead[hold] + 250) / 500;
                            atual.X = (268) + (provasHit["Posterior Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalc = Yval * 110;
                            // Head trace grows upward here as in posterior-left.
                            atual.Y = 540 - Ycalc + 20;
                            gfx.DrawLine(new XPen(XColor.FromArgb(20, 150, 255), 0.3), anterior, atual);
                            anterior = atual;
                        }
                        anterior = new XPoint(268, 505);
                    }
                    for (int hit = 0; hit < provasHit["Posterior Direito"].hits.Count; hit++)
                    {
                        for (int hold = 0; hold < provasHit["Posterior Direito"].hits[hit].velocidadesResultante.Count; hold++)
                        {
                            if (hold > 50 && provasHit["Posterior Direito"].hits[hit].times[hold] == 0) { break; }
                            Yval = (float)(provasHit["Posterior Direito"].hits[hit].velocidadesResultante[hold] + 250) / 500;
                            atual1.X = (268) + (provasHit["Posterior Direito"].hits[hit].times[hold] * conversao24s);
                            Ycalculado = Yval * 110;
                            // Resultant grows downward, same orientation as posterior-left.
                            atual1.Y = 430 + Ycalculado + 20;
                            if (provasHit["Posterior Direito"].hits[hit].indexCorretivaResultante > 0)
                            {
                                // The added nonzero test is always true inside the positive
                                // branch, so the red window is the same 22-index rule as the other
                                // panels.
                                if (provasHit["Posterior Direito"].hits[hit].indexCorretivaResultante != 0 && hold > (provasHit["Posterior Direito"].hits[hit].indexCorretivaResultante - 22) && hold < (provasHit["Posterior Direito"].hits[hit].indexCorretivaResultante + 22))
                                    gfx.DrawLine(new XPen(XColors.Red, 0.3), anterior1, atual1);
                                else
                                    gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            }
                            else
                                gfx.DrawLine(new XPen(XColor.FromArgb(0, 0, 0), 0.3), anterior1, atual1);
                            anterior1 = atual1;
                        }
                        // Reset before the next hit.
                        anterior1 = new XPoint(268, 505);
                    }
                }

                //CAIXA CONCLUSÃO
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), 30, 710, page.Width - 60, 75);

                //CAIXA GRAFICO
                gfx.DrawRectangle(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), 50, 565, (page.Width - 70) / 2 - 25, 120);

                // Measures the spaced text but draws the unspaced one; the measurement is only
                // used for its height, to place the title 3 points above the chart box.
                XSize tamanhotexto8 = gfx.MeasureString("Velocidades (°/s)", fontMenorTitulo);
                // Title sits just above the scatter box whose top is at y 565.
                tf.DrawString("Velocidades(°/s)", fontMenorTitulo, XBrushes.Black, new XRect(139 - 10, 565f - tamanhotexto8.Height - 3, page.Width, page.Height));

                // Vertical gain scale: 120 points cover 0.0 to 1.2, so each 0.1 is 10 points; 1.2
                // is at y 565, 1.0 at 585, 0.8 at 605 and 0.0 at 685.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(48, 565), new XPoint(52, 565));
                tf.DrawString("1.2", fontMenorDados, XBrushes.Black, new XRect(35, 561, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(48, 565 + 20), new XPoint(52, 565 + 20));
                tf.DrawString("1.0", fontMenorDados, XBrushes.Black, new XRect(35, 561 + 20, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(48, 565 + 40), new XPoint(52, 565 + 40));
                tf.DrawString("0.8", fontMenorDados, XBrushes.Black, new XRect(35, 561 + 40, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(48, 565 + 120), new XPoint(52, 565 + 120));
                tf.DrawString("0.0", fontMenorDados, XBrushes.Black, new XRect(35, 561 + 120, page.Width, page.Height));

                //Linhas vel
                gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + 50), new XPoint(50 + ((page.Width - 70) / 2 - 25), 565 + 50));

                // Horizontal velocity ticks start at 30 on the box's left edge; each step of
                // 0.5/4.5 of the box width adds 30 units, ending at 300 on the right edge.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50, 565 + 100 + 18), new XPoint(50, 565 + 100 + 18 + 4));
                tf.DrawString("30", fontMenorDados, XBrushes.Black, new XRect(50 - 4, 565 + 100 + 18 + 6, page.Width, page.Height));

                // For a 595-point-wide page the box is (525 / 2) - 25 = 237.5 points wide, so the
                // "60" tick is about 26.4 points right of x 50.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 0.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 0.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("60", fontMenorDados, XBrushes.Black, new XRect(50 + 0.5f / 4.5f * ((page.Width - 70) / 2 - 25) - 4, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 1f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 1f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("90", fontMenorDados, XBrushes.Black, new XRect(50 + 1f / 4.5f * ((page.Width - 70) / 2 - 25) - 4, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 1.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 1.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("120", fontMenorDados, XBrushes.Black, new XRect(50 + 1.5f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 2f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 2f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("150", fontMenorDados, XBrushes.Black, new XRect(50 + 2f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 2.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 2.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("180", fontMenorDados, XBrushes.Black, new XRect(50 + 2.5f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 3f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 3f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("210", fontMenorDados, XBrushes.Black, new XRect(50 + 3f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 3.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 3.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("240", fontMenorDados, XBrushes.Black, new XRect(50 + 3.5f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 4f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 4f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("270", fontMenorDados, XBrushes.Black, new XRect(50 + 4f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(50 + 4.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18), new XPoint(50 + 4.5f / 4.5f * ((page.Width - 70) / 2 - 25), 565 + 100 + 18 + 4));
                tf.DrawString("300", fontMenorDados, XBrushes.Black, new XRect(50 + 4.5f / 4.5f * ((page.Width - 70) / 2 - 25) - 7, 565 + 100 + 18 + 6, page.Width, page.Height));

                //Plotagem do gráfico
                if (provasHit.ContainsKey("Lateral Esquerdo"))
                {
                    // A side is plotted only when it exists and has at least one hit, so an empty
                    // test leaves no marker.
                    if (provasHit["Lateral Esquerdo"].hits.Count > 0)
                    {
                        // Clamps the stored average velocity to 30..300 in place so the marker
                        // stays within the horizontal axis. This writes into the dictionary
                        // object, so every later use of this field in Start sees the clamped
                        // value.
                        if (provasHit["Lateral Esquerdo"].velocidadeMediaResultante > 300)
                            provasHit["Lateral Esquerdo"].velocidadeMediaResultante = 300;
                        else if (provasHit["Lateral Esquerdo"].velocidadeMediaResultante < 30)
                            provasHit["Lateral Esquerdo"].velocidadeMediaResultante = 30;
                        // Clamps gain to 0..1.2 in place, which also bounds the radius of the
                        // sector chart drawn later from the same field.
                        if (provasHit["Lateral Esquerdo"].ganhoMedio > 1.2f)
                            provasHit["Lateral Esquerdo"].ganhoMedio = 1.2f;
                        else if (provasHit["Lateral Esquerdo"].ganhoMedio < 0)
                            provasHit["Lateral Esquerdo"].ganhoMedio = 0;
                        // Centers an 8-point dot on the (velocity, gain) position. Example for a
                        // 595-point page: velocity 165 and gain 0.9 give x = 50 + 135 / 270 *
                        // 237.5 = 168.75 and y = 565 + 0.3 / 1.2 * 120 = 595.
                        gfx.DrawEllipse(XBrushes.LightGreen, new XRect(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        // Faint drop line from the marker to the box bottom at y 685, followed by
                        // a line from the left edge across to the marker.
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120));
                        string leText = "LE";
                        // A smaller 6-point font is used only for the short marker tags.
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        // The tag is drawn 5 points right of the marker and offset down by a
                        // quarter of its measured height.
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        // Circle centered on the marker with a radius of the standard deviation on
                        // the gain scale, desvioPadrao / 1.2 * 120, which is 100 points per unit;
                        // a deviation of 0.1 gives a 10-point radius.
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Lateral Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Lateral Esquerdo"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 120 - provasHit["Lateral Esquerdo"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Lateral Esquerdo"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Lateral Esquerdo"].desvioPadrao / 1.2) * 120));
                    }
                }
                // Same plotting and clamping as the left side, in the same green with the "LD"
                // tag.
                if (provasHit.ContainsKey("Lateral Direito"))
                {
                    if (provasHit["Lateral Direito"].hits.Count > 0)
                    {
                        if (provasHit["Lateral Direito"].velocidadeMediaResultante > 300)
                            provasHit["Lateral Direito"].velocidadeMediaResultante = 300;
                        else if (provasHit["Lateral Direito"].velocidadeMediaResultante < 30)
                            provasHit["Lateral Direito"].velocidadeMediaResultante = 30;
                        if (provasHit["Lateral Direito"].ganhoMedio > 1.2f)
                            provasHit["Lateral Direito"].ganhoMedio = 1.2f;
                        else if (provasHit["Lateral Direito"].ganhoMedio < 0)
                            provasHit["Lateral Direito"].ganhoMedio = 0;
                        gfx.DrawEllipse(XBrushes.LightGreen, new XRect(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120));
                        string leText = "LD";
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Lateral Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Lateral Direito"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 120 - provasHit["Lateral Direito"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Lateral Direito"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Lateral Direito"].desvioPadrao / 1.2) * 120));
                    }
                }
                // Anterior sides use light blue markers, lateral light green and posterior orange;
                // the sector chart and its legend use the same colors.
                if (provasHit.ContainsKey("Anterior Esquerdo"))
                {
                    if (provasHit["Anterior Esquerdo"].hits.Count > 0)
                    {
                        if (provasHit["Anterior Esquerdo"].velocidadeMediaResultante > 300)
                            provasHit["Anterior Esquerdo"].velocidadeMediaResultante = 300;
                        else if (provasHit["Anterior Esquerdo"].velocidadeMediaResultante < 30)
                            provasHit["Anterior Esquerdo"].velocidadeMediaResultante = 30;
                        if (provasHit["Anterior Esquerdo"].ganhoMedio > 1.2f)
                            provasHit["Anterior Esquerdo"].ganhoMedio = 1.2f;
                        else if (provasHit["Anterior Esquerdo"].ganhoMedio < 0)
                            provasHit["Anterior Esquerdo"].ganhoMedio = 0;
                        gfx.DrawEllipse(XBrushes.LightBlue, new XRect(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120));
                        string leText = "AE";
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Anterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Anterior Esquerdo"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 120 - provasHit["Anterior Esquerdo"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Anterior Esquerdo"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Anterior Esquerdo"].desvioPadrao / 1.2) * 120));
                    }
                }
                // Right anterior marker, same clamping and geometry.
                if (provasHit.ContainsKey("Anterior Direito"))
                {
                    if (provasHit["Anterior Direito"].hits.Count > 0)
                    {
                        if (provasHit["Anterior Direito"].velocidadeMediaResultante > 300)
                            provasHit["Anterior Direito"].velocidadeMediaResultante = 300;
                        else if (provasHit["Anterior Direito"].velocidadeMediaResultante < 30)
                            provasHit["Anterior Direito"].velocidadeMediaResultante = 30;
                        if (provasHit["Anterior Direito"].ganhoMedio > 1.2f)
                            provasHit["Anterior Direito"].ganhoMedio = 1.2f;
                        else if (provasHit["Anterior Direito"].ganhoMedio < 0)
                            provasHit["Anterior Direito"].ganhoMedio = 0;
                        gfx.DrawEllipse(XBrushes.LightBlue, new XRect(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120));
                        string leText = "AD";
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Anterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Anterior Direito"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 120 - provasHit["Anterior Direito"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Anterior Direito"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Anterior Direito"].desvioPadrao / 1.2) * 120));
                    }
                }
                // Posterior markers in orange, same clamping and geometry.
                if (provasHit.ContainsKey("Posterior Esquerdo"))
                {
                    if (provasHit["Posterior Esquerdo"].hits.Count > 0)
                    {
                        if (provasHit["Posterior Esquerdo"].velocidadeMediaResultante > 300)
                            provasHit["Posterior Esquerdo"].velocidadeMediaResultante = 300;
                        else if (provasHit["Posterior Esquerdo"].velocidadeMediaResultante < 30)
                            provasHit["Posterior Esquerdo"].velocidadeMediaResultante = 30;
                        if (provasHit["Posterior Esquerdo"].ganhoMedio > 1.2f)
                            provasHit["Posterior Esquerdo"].ganhoMedio = 1.2f;
                        else if (provasHit["Posterior Esquerdo"].ganhoMedio < 0)
                            provasHit["Posterior Esquerdo"].ganhoMedio = 0;
                        gfx.DrawEllipse(XBrushes.Orange, new XRect(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120));
                        string leText = "PE";
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Posterior Esquerdo"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Posterior Esquerdo"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 120 - provasHit["Posterior Esquerdo"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Posterior Esquerdo"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Posterior Esquerdo"].desvioPadrao / 1.2) * 120));
                    }
                }
                // Right posterior marker, same rules.
                if (provasHit.ContainsKey("Posterior Direito"))
                {
                    if (provasHit["Posterior Direito"].hits.Count > 0)
                    {
                        if (provasHit["Posterior Direito"].velocidadeMediaResultante > 300)
                            provasHit["Posterior Direito"].velocidadeMediaResultante = 300;
                        else if (provasHit["Posterior Direito"].velocidadeMediaResultante < 30)
                            provasHit["Posterior Direito"].velocidadeMediaResultante = 30;
                        if (provasHit["Posterior Direito"].ganhoMedio > 1.2f)
                            provasHit["Posterior Direito"].ganhoMedio = 1.2f;
                        else if (provasHit["Posterior Direito"].ganhoMedio < 0)
                            provasHit["Posterior Direito"].ganhoMedio = 0;
                        gfx.DrawEllipse(XBrushes.Orange, new XRect(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - 4, 565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120 - 4, 8, 8));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 685));
                        gfx.DrawLine(new XPen(XColor.FromArgb(30, 0, 0, 0), 0.5), new XPoint(50, 565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120), new XPoint(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25), 565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120));
                        string leText = "PD";
                        XFont lefont = new XFont("Arial", 6);
                        XSize size = gfx.MeasureString(leText, lefont);
                        gfx.DrawString(leText, lefont, XBrushes.Black, new System.Drawing.PointF((float)(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25)) + 5, (float)(565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120) + (float)size.Height / 4));
                        gfx.DrawEllipse(new XPen(XColor.FromArgb(50, 0, 0, 0), 0.5), new XRect(50 + (provasHit["Posterior Direito"].velocidadeMediaResultante - 30) / 270 * ((page.Width - 70) / 2 - 25) - provasHit["Posterior Direito"].desvioPadrao / 1.2 * 120, 565 + (1.2 - provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 120 - provasHit["Posterior Direito"].desvioPadrao / 1.2 * 120, 2 * (provasHit["Posterior Direito"].desvioPadrao / 1.2) * 120, 2 * (provasHit["Posterior Direito"].desvioPadrao / 1.2) * 120));
                    }
                }

                // Title for the sector chart whose center lies a quarter of the half-page width
                // right of the scatter chart area.
                XSize tamanhotexto7 = gfx.MeasureString("Assimetria", fontMenorTitulo);
                tf.DrawString("Assimetria", fontMenorTitulo, XBrushes.Black, new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - 20, 565 - tamanhotexto7.Height - 3, page.Width, page.Height));

                if (provasHit.ContainsKey("Lateral Esquerdo"))
                {
                    // Draws a 60-degree sector whose radius is gain / 1.2 * 50, so gain 1.2
                    // reaches the outer 50-point ring. For a 595-point page the center is x
                    // 353.125, y 625; gain 0.9 gives radius 37.5. Gain was already clamped to
                    // 0..1.2 above under the same hit-count condition.
                    if (provasHit["Lateral Esquerdo"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.LightGreen, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Lateral Esquerdo"].ganhoMedio) / 1.2) * 50, 150, 60);
                }
                if (provasHit.ContainsKey("Lateral Direito"))
                {
                    // Each side gets its own 60-degree slot; this one starts at 330 degrees,
                    // opposite the left lateral slot at 150, on the side labeled "D".
                    if (provasHit["Lateral Direito"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.LightGreen, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Lateral Direito"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Lateral Direito"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Lateral Direito"].ganhoMedio) / 1.2) * 50, 330, 60);
                }
                if (provasHit.ContainsKey("Anterior Esquerdo"))
                {
                    // Anterior slots start at 210 and 270 degrees and posterior ones at 90 and 30;
                    // the six slots together cover the full circle without overlapping.
                    if (provasHit["Anterior Esquerdo"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.LightBlue, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Anterior Esquerdo"].ganhoMedio) / 1.2) * 50, 210, 60);
                }
                if (provasHit.ContainsKey("Anterior Direito"))
                {
                    if (provasHit["Anterior Direito"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.LightBlue, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Anterior Direito"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Anterior Direito"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Anterior Direito"].ganhoMedio) / 1.2) * 50, 270, 60);
                }
                if (provasHit.ContainsKey("Posterior Esquerdo"))
                {
                    // Posterior-left slot starting at 90 degrees.
                    if (provasHit["Posterior Esquerdo"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.Orange, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Posterior Esquerdo"].ganhoMedio) / 1.2) * 50, 90, 60);
                }
                if (provasHit.ContainsKey("Posterior Direito"))
                {
                    if (provasHit["Posterior Direito"].hits.Count > 0)
                        gfx.DrawPie(XBrushes.Orange, 15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - ((provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 50), 625f - ((provasHit["Posterior Direito"].ganhoMedio) / 1.2 * 50), 2 * ((provasHit["Posterior Direito"].ganhoMedio) / 1.2) * 50, 2 * ((provasHit["Posterior Direito"].ganhoMedio) / 1.2) * 50, 30, 60);
                }

                // Ring labels sit just right of the center at y 576, 586 and 599, next to where
                // the 1.2, 1.0 and 0.7 rings cross the vertical spoke (radii 50, about 41.7 and
                // about 29.2).
                tf.DrawString("1.2", fontMenorDados, XBrushes.Black, new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + 1, 576, page.Width, page.Height));
                tf.DrawString("1.0", fontMenorDados, XBrushes.Black, new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + 1, 586, page.Width, page.Height));
                tf.DrawString("0.7", fontMenorDados, XBrushes.Black, new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + 1, 599, page.Width, page.Height));

                // Three 50-point-long diameters at 30/210, 90/270 and 150/330 degrees, computed
                // with cos and sin from the same center; they lie on the boundaries between the
                // six sector slots.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(30 * (Math.PI / 180)) * 50, 625f + Math.Sin(30 * (Math.PI / 180)) * 50), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(210 * (Math.PI / 180)) * 50, 625f + Math.Sin(210 * (Math.PI / 180)) * 50));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(90 * (Math.PI / 180)) * 50, 625f + Math.Sin(90 * (Math.PI / 180)) * 50), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(270 * (Math.PI / 180)) * 50, 625f + Math.Sin(270 * (Math.PI / 180)) * 50));
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(150 * (Math.PI / 180)) * 50, 625f + Math.Sin(150 * (Math.PI / 180)) * 50), new XPoint(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 + Math.Cos(330 * (Math.PI / 180)) * 50, 625f + Math.Sin(330 * (Math.PI / 180)) * 50));
                // Reference rings at gains 0.7, 1.0 and 1.2 use the same gain / 1.2 * 50 radius
                // formula as the sectors, so a sector edge touching a ring shows that gain value.
                gfx.DrawEllipse(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - 0.7 / 1.2 * 50, 625f - 0.7 / 1.2 * 50, 2 * (0.7 / 1.2) * 50, 2 * (0.7 / 1.2) * 50));
                gfx.DrawEllipse(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - 1.0 / 1.2 * 50, 625f - 1.0 / 1.2 * 50, 2 * (1.0 / 1.2) * 50, 2 * (1.0 / 1.2) * 50));
                gfx.DrawEllipse(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.5), new XRect(15 + (page.Width - 70) / 2 + 10f + ((page.Width - 70) / 2) / 4 - 1.2 / 1.2 * 50, 625f - 1.2 / 1.2 * 50, 2 * (1.2 / 1.2) * 50, 2 * (1.2 / 1.2) * 50));
                // "E" and "D" flank the chart horizontally; for a 595-point page they sit at x
                // 295.5 and 405.5, just outside the 50-point outer ring around x 353.
                tf.DrawString("E", fontMenorDados, XBrushes.Black, new XRect((float)((page.Width - 70) / 2 + 33), 622, page.Width, page.Height));
                tf.DrawString("D", fontMenorDados, XBrushes.Black, new XRect((float)((page.Width - 70) / 2 + 143), 622, page.Width, page.Height));

                // Legend squares at y 690 in the three test colors, each followed by that pair's
                // asymmetry percentage.
                gfx.DrawRectangle(XBrushes.LightBlue, new System.Drawing.RectangleF(new System.Drawing.PointF((float)((page.Width - 70) / 2 + 33), 690f), (System.Drawing.SizeF)new System.Drawing.Size(5, 5)));
                // Shows the left-side assimetriaMedia when both keys exist, otherwise an empty
                // value after the label. Unlike the results table this does not check hit counts,
                // so a present side with zero hits still prints a number.
                tf.DrawString("Ant: " + ((provasHit.ContainsKey("Anterior Esquerdo") && provasHit.ContainsKey("Anterior Direito")) ? Math.Round(provasHit["Anterior Esquerdo"].assimetriaMedia, 0).ToString() + "%" : ""), fontMenorDados, XBrushes.Black, new XRect(25 + (page.Width - 70) / 2 + 10 + 5, 689, page.Width, page.Height));
                gfx.DrawRectangle(XBrushes.LightGreen, new System.Drawing.RectangleF(new System.Drawing.PointF((float)((page.Width - 70) / 2 + 33 + 39.5), 690f), (System.Drawing.SizeF)new System.Drawing.Size(5, 5)));
                tf.DrawString("Lat: " + ((provasHit.ContainsKey("Lateral Esquerdo") && provasHit.ContainsKey("Lateral Direito")) ? Math.Round(provasHit["Lateral Esquerdo"].assimetriaMedia, 0).ToString() + "%" : ""), fontMenorDados, XBrushes.Black, new XRect(22.5 + (page.Width - 70) / 2 + 10 + 47, 689, page.Width, page.Height));
                gfx.DrawRectangle(XBrushes.Orange, new System.Drawing.RectangleF(new System.Drawing.PointF((float)((page.Width - 70) / 2 + 110), 690f), (System.Drawing.SizeF)new System.Drawing.Size(5, 5)));
                tf.DrawString("Pos: " + ((provasHit.ContainsKey("Posterior Esquerdo") && provasHit.ContainsKey("Posterior Direito")) ? Math.Round(provasHit["Posterior Esquerdo"].assimetriaMedia, 0).ToString() + "%" : ""), fontMenorDados, XBrushes.Black, new XRect(20 + (page.Width - 70) / 2 + 10 + 87, 689, page.Width, page.Height));

                //COMENTÁRIOS DO TÉCNICO
                tf.DrawString((!string.IsNullOrEmpty(paciente.HistoriaClinica) ? paciente.HistoriaClinica + "\r\n" : "") + exame.ComentarioFinal, fontMenorTitulo, XBrushes.Black, new XRect(35, 710 + 5, page.Width - 65, 70));

                //LOGOS DO RODAPÉ
                using (XImage eMasterKidLogo = XImage.FromFile(pasta_programa + "\\imagens\\fenledorLogoPreta.png"))
                {
                    // Footer images are loaded from fixed relative paths under the startup folder
                    // with no existence check, so a missing file makes FromFile throw and the
                    // report is not saved.
                    gfx.DrawImage(eMasterKidLogo, 220, page.Height - 59, 95, 40);
                }

                // Second footer image, drawn at the bottom-left with a fixed 143 x 30 size.
                using (XImage selretorLogo = XImage.FromFile(pasta_programa + "\\imagens\\LogoSelretorCompleto.png"))
                {
                    gfx.DrawImage(selretorLogo, 40, page.Height - 53, 143, 30);
                }
                // Short line at the lower right, from two thirds of the inner width to 40 points
                // from the right edge.
                gfx.DrawLine(new XPen(XColor.FromArgb(80, 0, 0, 0), 0.3), new XPoint(20 + 2 * (page.Width - 60) / 3, page.Height - 33), new XPoint(page.Width - 40, page.Height - 33));

                // Output folder is the patient name followed directly by the id with no separator;
                // a name of "ABC" with id 12 gives Relatorios\Hit\ABC12. Characters not allowed in
                // paths inside the name would make directory creation fail.
                string relativo = pasta_programa + @"\Relatorios\Hit\" + paciente.Nome + paciente.Id.ToString();
                try
                {
                    // Determine whether the directory exists.
                    if (Directory.Exists(relativo))
                    {
                    }
                    else
                    {
                        // CreateDirectory also creates missing parent folders such as Relatorios
                        // and Hit.
                        DirectoryInfo di = Directory.CreateDirectory(relativo);
                    }
                }
                catch (Exception e)
                {
                    // A failure here is only written to the console; execution continues to Save,
                    // which then fails if the folder is still missing.
                    Console.WriteLine("The process failed: {0}", e.ToString());
                }
                // File name uses the exam id, so generating the same exam again targets the same
                // path; exam id 7 gives RelatorioHit7.pdf in that folder.
                relativo = relativo + @"\RelatorioHit" + exame.Id.ToString() + ".pdf";

                // Writes the finished page to disk; everything drawn through gfx and tf before
                // this call is included.
                document.Save(relativo);
                // The graphics object is released after saving; the document itself is disposed
                // when the using block ends.
                gfx.Dispose();

                // Returns the full path of the saved PDF so the caller can open or reference it.
                return relativo;
            }
        }
    }
}
