/*
 * Plots the velocity traces of recorded hits in a Windows Forms control. Hits are kept in one list
 * per channel name, shown over a 600 ms time axis and a vertical range of −250 to +250 by default.
 * Hits come in through AddSinal; SetCanal, SetIndexSinal and RmvSinal choose the channel and the
 * hit that are shown, and each one calls Invalidate so that OnPaint redraws. OnPaint draws, in
 * order, the channel's acceptance zones, a band built from curves made by
 * SetNewMaxMinVelocidadeAceitavel, every hit of the channel with the selected one highlighted,
 * peak markers and a counter for that hit, a legend, and the short pass/fail dot set by
 * SetHitCorreto. The band arrays exist only after SetNewMaxMinVelocidadeAceitavel has run, so it
 * must be called before a hit of a named channel is painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MathNet.Numerics;
using System.Threading.Tasks;
using MathNet.Numerics.LinearAlgebra;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.Model;
using System.Linq;
using System.Drawing.Drawing2D;

namespace TelreVex.Controller
{
    /// <summary>
    /// All drawing happens in OnPaint from the fields below; the setters only store values and ask
    /// for a repaint.
    /// </summary>
    public sealed class GraficoUltimaOndaHit : System.Windows.Forms.Control
    {
        /// <summary>
        /// Static, so changing it rescales every instance at once. With MaxValue it sets the scale
        /// of the hit traces: a value v is drawn at Height − (v − MinValue)/(MaxValue −
        /// MinValue)·Height. The zones use linhaDebase and valorTotal, and the band uses MinValue
        /// with valorTotal. All three agree only while −MinValue equals linhaDebase and MaxValue −
        /// MinValue equals valorTotal, as they do with the defaults.
        /// </summary>
        public static float MinValue { get; set; } = -250;
        public static float MaxValue { get; set; } = 250;
        /// <summary>
        /// Upper and lower edge curves of the lateral band, 30 samples each, filled by
        /// SetNewMaxMinVelocidadeAceitavel and null until then.
        /// </summary>
        private float[] senoideMaxLat;
        private float[] senoideMinLat;
        /// <summary>
        /// The same pair of curves for the anterior and posterior channels.
        /// </summary>
        private float[] senoideMaxAntPos;
        private float[] senoideMinAntPos;

        /// <summary>
        /// Hits per channel name, in arrival order. A channel's list is created on its first
        /// AddSinal and is not removed from the dictionary here, so Clear and SetCanal keep earlier
        /// data.
        /// </summary>
        private Dictionary<string, List<SinalHit>> hits = new Dictionary<string, List<SinalHit>>();
        /// <summary>
        /// Position of the highlighted hit in the current channel's list. SetIndexSinal stores it
        /// without a range check; OnPaint skips the markers and the counter when it is past the
        /// end.
        /// </summary>
        private int indexSinal = 0;
        string canal = "";
        /// <summary>
        /// Half-height of the neutral white zone around zero; with the defaults it spans −60 to
        /// +60.
        /// </summary>
        private float valorBeep = 60;
        /// <summary>
        /// Default lateral acceptance range. OnPaint draws it once above zero and once mirrored
        /// below zero.
        /// </summary>
        private float valorMinAceitavelLat = 130;
        private float valorMaxAceitavelLat = 250;
        private float valorMinAceitavelAntPos = 100;
        private float valorMaxAceitavelAntPos = 200;
        /// <summary>
        /// Offset that moves zero to mid-height when zones are drawn; valorTotal is the span that
        /// maps to Height. Example with Height 200: the value 130 lands at 200 − (130 +
        /// 250)/500·200 = 48 px from the top.
        /// </summary>
        private float linhaDebase = 250;
        private float valorTotal = 500;
        /// <summary>
        /// Length of the time axis in ms. A sample at time t is drawn at x = t/600·Width, so with
        /// Width 600 one pixel is one ms.
        /// </summary>
        private float tempoMs = 600;
        /// <summary>
        /// Colour of the head trace, its legend entry and both acceptance zones; the neutral zone
        /// is always white.
        /// </summary>
        public Color color = Color.White;
        /// <summary>
        /// Held true for about 550 ms by MostraVerificacaoTeste; while it is true OnPaint draws the
        /// pass/fail dot.
        /// </summary>
        public bool showVerificacaoTeste = false;
        /// <summary>
        /// Selects green (true) or red (false) for that dot.
        /// </summary>
        bool aceito = false;
        public GraficoUltimaOndaHit()
        {
            // With double buffering the whole frame, which OnPaint rebuilds from scratch each
            // time, is composed off screen and then shown in one step.
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        public void SetCanal(string canal)
        {
            this.canal = canal;
            // Selects the newest hit of the new channel, or 0 when the channel has none yet; for
            // example, 4 stored hits give index 3.
            indexSinal = hits.ContainsKey(canal) && hits[canal].Count > 0 ? hits[canal].Count - 1 : 0;
            this.Invalidate();
        }
        public void SetIndexSinal(int index)
        {
            this.indexSinal = index;
            this.Invalidate();
        }
        public int GetIndexSinal()
        {
            return this.indexSinal;
        }
        public int GetCountSinais()
        {
            // Counts hits for the current channel only; an unknown or empty channel name gives 0.
            return hits.ContainsKey(canal) ? hits[canal].Count : 0;
        }

        public void SetNewMaxMinVelocidadeAceitavel(ConfiguracoesHit configuracoesHit, string canal)
        {
            double periodo = 300;
            int sampleRate = (int)(periodo * 0.1);
            double amplitude = 6.25;
            valorMinAceitavelLat = configuracoesHit.VelocidadeMinLateral;
            valorMaxAceitavelLat = configuracoesHit.VelocidadeMaxLateral;
            double offset = configuracoesHit.VelocidadeMaxLateral / 2;
            // MathNet's Sinusoidal takes length, sampling rate, frequency, amplitude, mean, phase
            // and delay, in that order. So these locals give 30 samples, a sampling rate of 300, a
            // frequency of 6.25 and an amplitude of offset, whatever their names say.
            double[] senoides = MathNet.Numerics.Generate.Sinusoidal(sampleRate, periodo, amplitude, offset, 0, (3 * Math.PI) / 2, 0);
            senoideMaxLat = new float[senoides.Length];
            for (int i = 0; i < senoides.Length; i++)
            {
                // Each sample is offset·sin(2π·6.25·i/300 + 3π/2) + offset = offset·(1 −
                // cos(2π·i/48)). The curve starts at 0, reaches twice offset (the configured
                // limit) at i = 24, and falls slightly by i = 29. With a maximum of 250, offset is
                // 125, and samples 0, 12, 24 and 29 are 0, 125, 250 and about 224.
                senoideMaxLat[i] = (float)(senoides[i] + offset);
            }
            // The lower edge has the same shape scaled to the minimum, so the gap between the two
            // curves is largest at i = 24, where it equals max − min.
            offset = configuracoesHit.VelocidadeMinLateral / 2;
            senoides = MathNet.Numerics.Generate.Sinusoidal(sampleRate, periodo, amplitude, offset, 0, (3 * Math.PI) / 2, 0);
            senoideMinLat = new float[senoides.Length];
            for (int i = 0; i < senoides.Length; i++)
            {
                senoideMinLat[i] = (float)(senoides[i] + offset);
            }
            // The anterior/posterior pair is built the same way from its own limits. All four
            // arrays have 30 entries because they share sampleRate.
            valorMinAceitavelAntPos = configuracoesHit.VelocidadeMinAntPos;
            valorMaxAceitavelAntPos = configuracoesHit.VelocidadeMaxAntPos;
            offset = configuracoesHit.VelocidadeMaxAntPos / 2;
            senoides = MathNet.Numerics.Generate.Sinusoidal(sampleRate, periodo, amplitude, offset, 0, (3 * Math.PI) / 2, 0);
            senoideMaxAntPos = new float[senoides.Length];
            for (int i = 0; i < senoides.Length; i++)
            {
                senoideMaxAntPos[i] = (float)(senoides[i] + offset);
            }
            offset = configuracoesHit.VelocidadeMinAntPos / 2;
            senoides = MathNet.Numerics.Generate.Sinusoidal(sampleRate, periodo, amplitude, offset, 0, (3 * Math.PI) / 2, 0);
            senoideMinAntPos = new float[senoides.Length];
            for (int i = 0; i < senoides.Length; i++)
            {
                senoideMinAntPos[i] = (float)(senoides[i] + offset);
            }
            // Also switches the display to the given channel, so the new limits are shown at once.
            this.canal = canal;

            this.Invalidate();
        }

        public void Clear()
        {
            // Only the channel name is reset and the stored hits stay. OnPaint then draws no
            // traces but still draws the lateral zones, which are the ones used for an empty name.
            this.canal = "";
            this.Invalidate();
        }

        public void AddSinal(SinalHit sinalHit, string canal)
        {
            this.canal = canal;
            if (!hits.ContainsKey(canal)) hits.Add(canal, new List<SinalHit>());
            hits[canal].Add(sinalHit);
            // Switches to the hit's channel and selects the new hit, so the counter reads n/n.
            indexSinal = hits[canal].Count - 1;
            this.Invalidate();
        }
        public void RmvSinal()
        {
            if (hits.ContainsKey(canal))
            {
                // Removes the selected hit only when the index is inside the list; otherwise the
                // call only repaints.
                if (hits[canal].Count > indexSinal)
                {
                    hits[canal].RemoveAt(indexSinal);
                    // The selection steps back one so it stays in range. For example, three hits
                    // at index 2 leave two hits at index 1, while index 0 stays 0 and now points
                    // at the former second hit. An emptied list makes OnPaint skip all traces
                    // through its Count check.
                    if (indexSinal > 0) indexSinal--;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// The dot stays visible about 550 ms. Overlapping calls share the flag, so the earlier
        /// timer also clears it for the later call.
        /// </summary>
        public async void SetHitCorreto(bool aceito)
        {
            this.aceito = aceito;
            // MostraVerificacaoTeste returns void, so Task.Run receives an Action that ends at the
            // method's first await. This await therefore completes almost at once, and the flag
            // reset runs later on its own.
            await Task.Run(() => MostraVerificacaoTeste());
        }
        async void MostraVerificacaoTeste()
        {
            this.showVerificacaoTeste = true;
            this.Invalidate();
            // The dot is painted while the flag is set; after the delay the flag drops and a
            // second repaint erases it.
            await Task.Delay(550);
            this.showVerificacaoTeste = false;
            this.Invalidate();
        }

        /// <summary>
        /// Builds a closed outline with quarter-circle corners of the given radius. The arcs go
        /// clockwise from the top-left corner, each inside a diameter-sized square moved to the
        /// corner it rounds. Callers pass 12, so each corner box is 24 by 24 px.
        /// </summary>
        public GraphicsPath RoundedRect(RectangleF bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            RectangleF arc = new RectangleF(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius would give empty arc boxes, so a plain rectangle is returned instead.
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

            // AddArc joins each arc to the previous one with a straight edge; CloseFigure adds the
            // last edge, from the bottom-left arc back to the start of the first arc.
            path.CloseFigure();
            return path;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Each layer is drawn over the ones before it: zones, then band, traces, markers,
            // legend and dot.
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Any exception in the drawing below is logged and the rest of the frame is skipped,
            // but ResumeLayout after the handler still runs.
            this.SuspendLayout();
            try
            {
                //indicativos de zonas de velocidades aceitaveis
                if ((string.Equals(canal, "Lateral Esquerdo") || string.Equals(canal, "Lateral Direito")) || string.Equals(canal, ""))
                {
                    // Neutral zone from +valorBeep to −valorBeep. With Height 200 its top is 200 −
                    // 310/500·200 = 76 and its height is 200 − 76 − 76 = 48, so it covers 76 to
                    // 124 px around the middle line.
                    RectangleF area3 = new RectangleF(new PointF(0, Height - (valorBeep + linhaDebase) / valorTotal * Height), new SizeF(Width, Height - ((-valorBeep + linhaDebase) / valorTotal) * Height - (Height - (valorBeep + linhaDebase) / valorTotal * Height)));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, Color.White)))
                    {
                        e.Graphics.FillPath(brush, RoundedRect(area3, 12));
                    }
                    // Upper acceptance zone, from the maximum down to the minimum. With the
                    // defaults 130 and 250 and Height 200, its top is at 0 and its height is
                    // 120/500·200 = 48 px.
                    RectangleF area = new RectangleF(new PointF(0, Height - (valorMaxAceitavelLat + linhaDebase) / valorTotal * Height), new SizeF(Width, ((valorMaxAceitavelLat + linhaDebase) / valorTotal - (valorMinAceitavelLat + linhaDebase) / valorTotal) * Height));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, this.color)))
                    {
                        e.Graphics.FillPath(brush, RoundedRect(area, 12));
                    }
                    // Mirrored zone below zero: its top sits at −minimum and it reaches down by
                    // the same height to −maximum, which is 152 to 200 px with the numbers above.
                    RectangleF area2 = new RectangleF(new PointF(0, Height - (-valorMinAceitavelLat + linhaDebase) / valorTotal * Height), new SizeF(Width, ((valorMaxAceitavelLat + linhaDebase) / valorTotal - (valorMinAceitavelLat + linhaDebase) / valorTotal) * Height));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, this.color)))
                    {                     
                        e.Graphics.FillPath(brush, RoundedRect(area2, 12));
                    }
                }
                else if (((string.Equals(canal, "Anterior Esquerdo") || string.Equals(canal, "Anterior Direito")) || string.Equals(canal, "Posterior Esquerdo")) || string.Equals(canal, "Posterior Direito"))
                {
                    // The same three zones as the lateral branch, using the anterior/posterior
                    // limits (100 to 200 by default).
                    RectangleF area3 = new RectangleF(new PointF(0, Height - (valorBeep + linhaDebase) / valorTotal * Height), new SizeF(Width, Height - ((-valorBeep + linhaDebase) / valorTotal) * Height - (Height - (valorBeep + linhaDebase) / valorTotal * Height)));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, Color.White)))
                    {                       
                        e.Graphics.FillPath(brush, RoundedRect(area3,12));
                    }
                    RectangleF area = new RectangleF(new PointF(0, Height - (valorMaxAceitavelAntPos + linhaDebase) / valorTotal * Height), new SizeF(Width, ((valorMaxAceitavelAntPos + linhaDebase) / valorTotal - (valorMinAceitavelAntPos + linhaDebase) / valorTotal) * Height));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, this.color)))
                    {                        
                        e.Graphics.FillPath(brush, RoundedRect(area, 12));
                    }
                    RectangleF area2 = new RectangleF(new PointF(0, Height - (-valorMinAceitavelAntPos + linhaDebase) / valorTotal * Height), new SizeF(Width, ((valorMaxAceitavelAntPos + linhaDebase) / valorTotal - (valorMinAceitavelAntPos + linhaDebase) / valorTotal) * Height));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(30, this.color)))
                    {
                        e.Graphics.FillPath(brush, RoundedRect(area2, 12));
                    }
                }

                //grafico da senoide
                PointF[] points = new PointF[1];
                // The first upper-edge point is kept so the outline can be closed back onto it.
                PointF first = new PointF(0, 0);
                // The band and traces are drawn only for a named channel that has at least one
                // hit.
                if (!(string.Equals(canal, "") || !hits.ContainsKey(canal) || hits[canal].Count <= 0))
                {
                    if (string.Equals(canal, "Lateral Direito"))
                    {
                        // Room for both edge curves plus one closing point: 61 points with 30
                        // samples.
                        points = new PointF[senoideMaxLat.Length + senoideMaxLat.Length + 1];
                        for (int i = 0; i < senoideMaxLat.Length; i++)
                        {
                            PointF curr = new PointF();
                            float aux = senoideMaxLat[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            // Index i maps to 50 ms + i/30·100 ms, so the band runs from x =
                            // Width/12 at i = 0 to about 147 ms (x ≈ 0.244·Width) at i = 29.
                            // Vertically, (value + 250)/500 of Height is measured up from the
                            // bottom, so 0 lands at mid-height and 250 at the top.
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMaxLat.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[i] = curr;
                            if (i == 0) first = curr;
                        }
                        // The lower edge is walked backwards so the outline returns right to left.
                        // Sample i = 29 goes to slot 30 and i = 0 to slot 59, leaving slot 60 for
                        // the closing point.
                        for (int i = senoideMinLat.Length - 1; i >= 0; i--)
                        {
                            PointF curr = new PointF();
                            float aux = senoideMinLat[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMinLat.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[senoideMaxLat.Length + senoideMinLat.Length - i - 1] = curr;
                        }
                    }
                    else if (string.Equals(canal, "Lateral Esquerdo"))
                    {
                        points = new PointF[senoideMaxLat.Length + senoideMaxLat.Length + 1];
                        for (int i = 0; i < senoideMaxLat.Length; i++)
                        {
                            PointF curr = new PointF();
                            // Left lateral uses the negated curves, so its band lies below the
                            // middle line; right lateral lies above.
                            float aux = -senoideMaxLat[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMaxLat.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[i] = curr;
                            if (i == 0) first = curr;
                        }
                        for (int i = senoideMinLat.Length - 1; i >= 0; i--)
                        {
                            PointF curr = new PointF();
                            float aux = -senoideMinLat[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMinLat.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[senoideMaxLat.Length + senoideMinLat.Length - i - 1] = curr;
                        }
                    }
                    else if (string.Equals(canal, "Posterior Esquerdo") || string.Equals(canal, "Posterior Direito"))
                    {
                        // Posterior channels use the anterior/posterior curves unchanged, so their
                        // band lies above the middle line.
                        points = new PointF[senoideMaxAntPos.Length + senoideMinAntPos.Length + 1];
                        for (int i = 0; i < senoideMaxAntPos.Length; i++)
                        {
                            PointF curr = new PointF();
                            float aux = senoideMaxAntPos[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMaxAntPos.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[i] = curr;
                            if (i == 0) first = curr;
                        }
                        for (int i = senoideMinAntPos.Length - 1; i >= 0; i--)
                        {
                            PointF curr = new PointF();
                            float aux = senoideMinAntPos[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMinAntPos.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[senoideMaxAntPos.Length + senoideMinAntPos.Length - i - 1] = curr;
                        }
                    }
                    else if (string.Equals(canal, "Anterior Esquerdo") || string.Equals(canal, "Anterior Direito"))
                    {
                        points = new PointF[senoideMaxAntPos.Length + senoideMinAntPos.Length + 1];
                        for (int i = 0; i < senoideMaxAntPos.Length; i++)
                        {
                            PointF curr = new PointF();
                            // Anterior channels negate the curves, placing their band below the
                            // middle line.
                            float aux = -senoideMaxAntPos[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMaxAntPos.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[i] = curr;
                            if (i == 0) first = curr;
                        }
                        for (int i = senoideMinAntPos.Length - 1; i >= 0; i--)
                        {
                            PointF curr = new PointF();
                            float aux = -senoideMinAntPos[i];
                            float porc = (aux - MinValue) / valorTotal;
                            float ressize = porc * Height;
                            curr.X = 50 / tempoMs * Width + ((float)i / (float)senoideMinAntPos.Length) * 100 / tempoMs * Width;
                            curr.Y = Height - ressize;
                            points[senoideMaxAntPos.Length + senoideMinAntPos.Length - i - 1] = curr;
                        }
                    }
                    // Repeating the first point closes the outline.
                    points[points.Length - 1] = first;
                    // The fill fades from transparent at the 50 ms edge to faint green at the 150
                    // ms edge, matching the x range of the band.
                    using (LinearGradientBrush br = new LinearGradientBrush(new PointF(50 * Width / tempoMs, Height / 2), new PointF(50 * Width / tempoMs + 100 * Width / tempoMs, Height / 2), Color.FromArgb(0, Color.White), Color.FromArgb(60, Color.LimeGreen)))//a cor da traçado do gráfico apresentado
                    {
                        e.Graphics.FillPolygon(br, points);
                    }
                    // The outline fades across the same range, ending in a faint white.
                    using (Pen pn = new Pen(new LinearGradientBrush(new PointF(50 * Width / tempoMs, Height / 2), new PointF(50 * Width / tempoMs + 100 * Width / tempoMs, Height / 2), Color.FromArgb(0, Color.White), Color.FromArgb(45, Color.White))))
                    {
                        e.Graphics.DrawPolygon(pn, points);
                    }

                    //grafico 
                    if (hits.ContainsKey(canal))
                    {
                        if (hits[canal].Count > 0)
                        {
                            // Hit traces scale by MaxValue − MinValue, 500 by default. With Height
                            // 200, a value of 100 lands at 200 − 350/500·200 = 60 px.
                            float size = MaxValue - MinValue;

                            for (int i = 0; i < hits[canal].Count; i++)
                            {
                                PointF point1 = new PointF();
                                // Each curve keeps its own previous point, starting at the left
                                // edge at mid-height, so the first segment of every trace runs
                                // from (0, Height/2) to its first sample.
                                PointF point3 = new PointF(0, Height / 2f);
                                PointF point7 = new PointF(0, Height / 2f);
                                PointF point8 = new PointF(0, Height / 2f);
                                PointF point6 = new PointF(0, Height / 2f);
                                // The loop length comes from velocidadesResultante, so a hit's
                                // eye, head and time lists need at least that many entries.
                                for (int j = 0; j < hits[canal][i].velocidadesResultante.Count; j++)
                                {
                                    float valorOlhoEsq = 0;
                                    valorOlhoEsq = (float)hits[canal][i].velocidadesOlhoEsquerdo[j];
                                    float porcOlhoEsq = (valorOlhoEsq - MinValue) / size;
                                    float sizeOlhoEsq = porcOlhoEsq * Height;
                                    // x is the sample time over tempoMs; for example, 300 ms is
                                    // mid-width.
                                    point1.X = (float)hits[canal][i].times[j] / tempoMs * (this.Width);
                                    point1.Y = Height - sizeOlhoEsq;
                                    if (i == indexSinal)
                                    {
                                        // Eye traces are drawn for the selected hit only. Left-eye
                                        // segments within 21 samples either side of
                                        // indexCorretivasOlhoEsq are red and the rest orange; an
                                        // index of 0 means none is marked. For example, index 100
                                        // colours j = 79 to 121 red.
                                        if (!(hits[canal][i].indexCorretivasOlhoEsq != 0 && j > (hits[canal][i].indexCorretivasOlhoEsq - 22) && j < (hits[canal][i].indexCorretivasOlhoEsq + 22)))
                                        {
                                            e.Graphics.DrawLine(Pens.Orange, point7, point1);
                                        }
                                        else
                                        {
                                            e.Graphics.DrawLine(Pens.Red, point7, point1);
                                        }
                                    }
                                    // PointF is a struct, so this copies the point, and later
                                    // writes to point1 leave point7 unchanged.
                                    point7 = point1;

                                    // The right eye is negated on lateral channels only; the left
                                    // eye above never is.
                                    if (string.Equals(canal, "Lateral Esquerdo") || string.Equals(canal, "Lateral Direito"))
                                        valorOlhoEsq = (float)-hits[canal][i].velocidadesOlhoDireito[j];
                                    else
                                        valorOlhoEsq = (float)hits[canal][i].velocidadesOlhoDireito[j];
                                    porcOlhoEsq = (valorOlhoEsq - MinValue) / size;
                                    sizeOlhoEsq = porcOlhoEsq * Height;
                                    point1.X = (float)hits[canal][i].times[j] / tempoMs * (this.Width);
                                    point1.Y = Height - sizeOlhoEsq;
                                    if (i == indexSinal)
                                    {
                                        // The same red-window rule applies, using
                                        // indexCorretivasOlhoDir, with orange-red elsewhere.
                                        if (!(hits[canal][i].indexCorretivasOlhoDir != 0 && j > (hits[canal][i].indexCorretivasOlhoDir - 22) && j < (hits[canal][i].indexCorretivasOlhoDir + 22)))
                                        {                                           
                                            e.Graphics.DrawLine(Pens.OrangeRed, point8, point1);
                                        }
                                        else
                                        {
                                            e.Graphics.DrawLine(Pens.Red, point8, point1);
                                        }                                        
                                    }
                                    point8 = point1;

                                    //para head
                                    valorOlhoEsq = (float)hits[canal][i].velocidadesHead[j];
                                    porcOlhoEsq = (valorOlhoEsq - MinValue) / size;
                                    sizeOlhoEsq = porcOlhoEsq * Height;
                                    point1.X = (float)hits[canal][i].times[j] / tempoMs * (this.Width);
                                    point1.Y = Height - sizeOlhoEsq;
                                    // The head is drawn for every hit: full colour for the
                                    // selected one and alpha 60 for the others, so earlier hits
                                    // remain as faint traces.
                                    if (i == indexSinal)
                                    {
                                        using (Pen blackPen2 = new Pen(color, 1))
                                        {
                                            e.Graphics.DrawLine(blackPen2, point6, point1);
                                        }
                                    }
                                    else
                                    {
                                        using (Pen clrPen = new Pen(Color.FromArgb(60, color), 1))
                                        {
                                            e.Graphics.DrawLine(clrPen, point6, point1);
                                        }
                                    }
                                    point6 = point1;

                                    //para resultante
                                    valorOlhoEsq = (float)hits[canal][i].velocidadesResultante[j];
                                    porcOlhoEsq = (valorOlhoEsq - MinValue) / size;
                                    sizeOlhoEsq = porcOlhoEsq * Height;
                                    point1.X = (float)hits[canal][i].times[j] / tempoMs * (this.Width);
                                    point1.Y = Height - sizeOlhoEsq;
                                    // The resultante follows the same pattern: white or red by
                                    // indexCorretivaResultante for the selected hit, and alpha 50
                                    // white for the others.
                                    if (i == indexSinal)
                                    {
                                        if (!(hits[canal][i].indexCorretivaResultante != 0 && j > (hits[canal][i].indexCorretivaResultante - 22) && j < (hits[canal][i].indexCorretivaResultante + 22)))
                                        {
                                            e.Graphics.DrawLine(Pens.White, point3, point1);
                                        }
                                        else
                                        {
                                            e.Graphics.DrawLine(Pens.Red, point3, point1);
                                        }
                                    }
                                    else
                                    {
                                        using (Pen clrPen2 = new Pen(Color.FromArgb(50, Color.White)))
                                        {
                                            e.Graphics.DrawLine(clrPen2, point3, point1);
                                        }
                                    }                                   
                                    point3 = point1;
                                }
                            }

                            // Markers and the counter need the selected index to be inside the
                            // list.
                            if (hits[canal].Count > indexSinal)
                            {
                                // A dash of half a pen width followed by a gap of one width gives
                                // a dotted line.
                                float[] dashValues = { 0.5f, 1 };
                                Pen blackPen = new Pen(Color.White);
                                blackPen.DashPattern = dashValues;
                                // Index 0 counts as no peak, and the bound check keeps the lookup
                                // inside the head list.
                                if (hits[canal][indexSinal].indexMaxHead > 0 && hits[canal][indexSinal].indexMaxHead < hits[canal][indexSinal].velocidadesHead.Count)
                                {
                                    // Dashed line across the full width at the peak head velocity,
                                    // using the same y formula as the traces.
                                    e.Graphics.DrawLine(blackPen, new PointF(0, (float)(Height - (hits[canal][indexSinal].velocidadesHead[hits[canal][indexSinal].indexMaxHead] - MinValue) / size * Height)),
                                    new PointF(Width, (float)(Height - (hits[canal][indexSinal].velocidadesHead[hits[canal][indexSinal].indexMaxHead] - MinValue) / size * Height)));
                                    // A 6 px red dot centred on the peak; the −3 offsets move the
                                    // box's corner back by half its size.
                                    e.Graphics.FillEllipse(Brushes.Red, new RectangleF(new PointF((float)(hits[canal][indexSinal].times[hits[canal][indexSinal].indexMaxHead] / tempoMs * Width) - 3, (float)(Height - ((hits[canal][indexSinal].velocidadesHead[hits[canal][indexSinal].indexMaxHead] - MinValue) / size * Height) - 3)), new Size(6, 6)));
                                    // The label shows the peak as a whole number without sign, so
                                    // −187.6 becomes "187°/s", placed at x = 4 and 5 px below the
                                    // dashed line.
                                    e.Graphics.DrawString(((int)Math.Abs(hits[canal][indexSinal].velocidadesHead[hits[canal][indexSinal].indexMaxHead])).ToString() + "°/s", new Font("Arial", 8), Brushes.White, new PointF(4, (float)(Height - ((hits[canal][indexSinal].velocidadesHead[hits[canal][indexSinal].indexMaxHead] - MinValue) / size * Height - 5))));
                                }

                                // The same marker for the resultante peak, located by
                                // indexMaxOlhos.
                                if (hits[canal][indexSinal].indexMaxOlhos > 0 && hits[canal][indexSinal].indexMaxOlhos < hits[canal][indexSinal].velocidadesResultante.Count)
                                {
                                    e.Graphics.DrawLine(blackPen, new PointF(0, (float)(Height - (hits[canal][indexSinal].velocidadesResultante[hits[canal][indexSinal].indexMaxOlhos] - MinValue) / size * Height)),
                                    new PointF(Width, (float)(Height - (hits[canal][indexSinal].velocidadesResultante[hits[canal][indexSinal].indexMaxOlhos] - MinValue) / size * Height)));
                                    e.Graphics.FillEllipse(Brushes.Red, new RectangleF(new PointF((float)(hits[canal][indexSinal].times[hits[canal][indexSinal].indexMaxOlhos] / tempoMs * Width) - 3, (float)(Height - ((hits[canal][indexSinal].velocidadesResultante[hits[canal][indexSinal].indexMaxOlhos] - MinValue) / size * Height) - 3)), new Size(6, 6)));
                                    e.Graphics.DrawString(((int)Math.Abs(hits[canal][indexSinal].velocidadesResultante[hits[canal][indexSinal].indexMaxOlhos])).ToString() + "°/s", new Font("Arial", 8), Brushes.White, new PointF(4, (float)(Height - ((hits[canal][indexSinal].velocidadesResultante[hits[canal][indexSinal].indexMaxOlhos] - MinValue) / size * Height - 5))));
                                }

                                blackPen.Dispose();

                                // The counter is 1-based: index 2 of 5 hits reads "3/5".
                                string texto = ((indexSinal) + 1).ToString() + "/" + hits[canal].Count.ToString();
                                Font fonte = new Font("Arial", 7);
                                SizeF size2 = e.Graphics.MeasureString(texto, fonte);
                                // Right-aligned by measuring the text, 10 px from the right edge
                                // and 2 px from the bottom.
                                e.Graphics.DrawString(texto, fonte, Brushes.White, new PointF(Width - size2.Width - 2 - 8, Height - size2.Height - 2));
                            }
                        }
                    }
                }                                

                // Legend for every channel: four 8 px swatches 12 px apart at the top right, each
                // matching its trace colour (white, orange, orange-red and the head colour).
                e.Graphics.FillRectangle(Brushes.White, new RectangleF(new PointF(Width - 90, 8),new SizeF(8, 8)));
                e.Graphics.DrawString("Resultante", new Font("Arial", 7), Brushes.White, new Point(Width - 79, 7));
                e.Graphics.FillRectangle(Brushes.Orange, new RectangleF(new PointF(Width - 90, 20), new SizeF(8, 8)));
                e.Graphics.DrawString("Olho Esquerdo", new Font("Arial", 7), Brushes.Orange, new Point(Width - 79, 19));
                e.Graphics.FillRectangle(Brushes.OrangeRed, new RectangleF(new PointF(Width - 90, 32), new SizeF(8, 8)));
                e.Graphics.DrawString("Olho Direito", new Font("Arial", 7), Brushes.OrangeRed, new Point(Width - 79, 31));
                using (SolidBrush br = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(br, new RectangleF(new PointF(Width - 90, 44), new SizeF(8, 8)));
                    e.Graphics.DrawString("Cabeça", new Font("Arial", 7), br, new Point(Width - 79, 43));
                }
                // A 15 px dot at the top left, green when the hit was accepted and red otherwise,
                // with a white ring.
                if (showVerificacaoTeste)
                {
                    if (aceito)
                        e.Graphics.FillEllipse(Brushes.LimeGreen, new Rectangle(new Point(5, 5), new Size(15, 15)));
                    else
                        e.Graphics.FillEllipse(Brushes.Red, new Rectangle(new Point(5, 5), new Size(15, 15)));

                    e.Graphics.DrawEllipse(Pens.White, new Rectangle(new Point(5, 5), new Size(15, 15)));
                }
            }
            catch (Exception err)
            {
                // The error is only written to the console; the partly drawn frame stays until the
                // next repaint.
                Console.WriteLine("GraficoUltimaOndaHit OnPaint -> " + err.ToString());
            }

            this.ResumeLayout();
        }
    }
}
