/*
 * A WinForms control that plots per-sample velocity traces for the recorded events of one selected
 * channel. It also draws translucent reference bands, an axis scale, a colour legend and four
 * checkboxes. Callers store event lists per channel key with SetSinais and may adjust the
 * acceptable-range limits; each setter sets the shown channel and calls Invalidate. OnPaint then
 * does all drawing from the shared fields: mode, channel, limits, checkbox flags and the hits
 * dictionary. The checkboxes exist only after AtivaCheckBox runs. Their handlers write those flags
 * and trigger a repaint.
 */
using TelreVex.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    public sealed class GraphsHit : Control
    {
        /// <summary>
        /// Left margin in pixels. Every trace and band starts at this X, and the scale ticks are
        /// drawn from 18 to 22 around it.
        /// </summary>
        private const int DESLOCAMENTO_GRAFICO = 20;
        /// <summary>
        /// Drives the head trace, the head legend swatch, the translucent limit bands and the
        /// checkbox backgrounds. The backgrounds are taken from it only inside AtivaCheckBox, so
        /// set it before that call.
        /// </summary>
        public Color color = Color.White;
        /// <summary>
        /// Only the value "vel" draws the bands, traces and scale. Any other value leaves just the
        /// legend.
        /// </summary>
        private string modo = "vel";
        /// <summary>
        /// Key into hits for the channel being shown. It also picks the limit pair and the
        /// mirroring rules in OnPaint; the empty string falls under the lateral limits.
        /// </summary>
        private string canal = "";
        /// <summary>
        /// Traces map minValue..maxValue onto the full control height. With ±250 the span is 500,
        /// so 0 lands at mid-height.
        /// </summary>
        private float maxValue = 250;
        private float minValue = -250;
        private bool canalResultanteAtivo = true;
        private bool canal2Ativo = false;
        private bool canal3Ativo = false;
        /// <summary>
        /// Half-height of the white band drawn around zero. With 60 the band covers -60..+60.
        /// </summary>
        private float valorBeep = 60;
        /// <summary>
        /// Defaults until SetNewMaxMinVelocidadeAceitavel replaces both pairs.
        /// </summary>
        private float valorMinAceitavelLat = 130;
        private float valorMaxAceitavelLat = 250;
        private float valorMinAceitavelAntPos = 100;
        private float valorMaxAceitavelAntPos = 200;
        /// <summary>
        /// The band rectangles use the same 500-unit mapping as minValue/maxValue, written as an
        /// offset over a total and measured up from the bottom edge.
        /// </summary>
        private float linhaDebase = 250;
        private float valorTotal = 500;
        /// <summary>
        /// Set from the Espelhar box. When true, OnPaint flips traces vertically for certain
        /// channel names.
        /// </summary>
        private bool espelho = false;
        /// <summary>
        /// Per channel key, the list of events whose traces are overlaid. Each event is redrawn
        /// from the left margin.
        /// </summary>
        private Dictionary<string, List<SinalHit>> hits = new Dictionary<string, List<SinalHit>>();

        /// <summary>
        /// These boxes are created with the control but only added, positioned and wired in
        /// AtivaCheckBox.
        /// </summary>
        CheckBox checkBoxResultante = new CheckBox()
        {
            ForeColor = Color.White,
            Text = "Resultante",
            Font = new Font("Arial", 8),
            Checked = true
        };

        CheckBox checkBoxOlhoEsquerdo = new CheckBox()
        {
            ForeColor = Color.White,
            Text = "Olho Esquerdo",
            Font = new Font("Arial", 8),
            Checked = false
        };

        CheckBox checkBoxOlhoDireito = new CheckBox()
        {
            ForeColor = Color.White,
            Text = "Olho Direito",
            Font = new Font("Arial", 8),
            Checked = false
        };

        CheckBox checkBoxEspelho = new CheckBox()
        {
            ForeColor = Color.White,
            Text = "Espelhar",
            Font = new Font("Arial", 8),
            Checked = false
        };

        public GraphsHit()
        {
            // Double buffering, plus the repaint on every resize, keeps the proportional drawing
            // matched to the current size.
            SetStyle(ControlStyles.DoubleBuffer, true);
            this.Resize += GraphsHit_Resize;
        }

        private void GraphsHit_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public void AtivaCheckBox()
        {
            // Alpha 30 gives the boxes the same faint tint as the limit bands.
            checkBoxEspelho.BackColor = Color.FromArgb(30, color);
            checkBoxResultante.BackColor = Color.FromArgb(30, color);
            checkBoxOlhoEsquerdo.BackColor = Color.FromArgb(30, color);
            checkBoxOlhoDireito.BackColor = Color.FromArgb(30, color);

            // Positions come from the current Width and Height, so the control should already be
            // sized. The Bottom|Right anchor then keeps the boxes at the same distance from that
            // corner as it resizes.
            checkBoxEspelho.Location = new Point(this.Width - 90, this.Height - 120);
            checkBoxResultante.Location = new Point(this.Width - 90, this.Height - 80);
            checkBoxOlhoEsquerdo.Location = new Point(this.Width - 90, this.Height - 60);
            checkBoxOlhoDireito.Location = new Point(this.Width - 90, this.Height - 40);

            // Every call subscribes these handlers again.
            checkBoxEspelho.CheckedChanged += CheckBoxEspelho_CheckedChanged;
            checkBoxResultante.CheckedChanged += CheckBoxResultante_CheckedChanged;
            checkBoxOlhoEsquerdo.CheckedChanged += CheckBoxOlhoEsquerdo_CheckedChanged;
            checkBoxOlhoDireito.CheckedChanged += CheckBoxOlhoDireito_CheckedChanged;

            checkBoxEspelho.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBoxResultante.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBoxOlhoEsquerdo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBoxOlhoDireito.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.Controls.Add(checkBoxEspelho);
            this.Controls.Add(checkBoxResultante);
            this.Controls.Add(checkBoxOlhoEsquerdo);
            this.Controls.Add(checkBoxOlhoDireito);

            // Matches the Resultante box, which starts checked.
            canalResultanteAtivo = true;
            this.Invalidate();
        }

        /// <summary>
        /// Each of the four handlers copies its box state into the flag OnPaint reads and repaints.
        /// </summary>
        private void CheckBoxEspelho_CheckedChanged(object sender, EventArgs e)
        {
            espelho = checkBoxEspelho.Checked;
            this.Invalidate();
        }

        private void CheckBoxResultante_CheckedChanged(object sender, EventArgs e)
        {
            canalResultanteAtivo = checkBoxResultante.Checked;
            this.Invalidate();
        }

        private void CheckBoxOlhoEsquerdo_CheckedChanged(object sender, EventArgs e)
        {
            canal2Ativo = checkBoxOlhoEsquerdo.Checked;
            this.Invalidate();
        }
        private void CheckBoxOlhoDireito_CheckedChanged(object sender, EventArgs e)
        {
            canal3Ativo = checkBoxOlhoDireito.Checked;
            this.Invalidate();
        }

        /// <summary>
        /// Stores both limit pairs at once. OnPaint later chooses the lateral pair or the
        /// anterior/posterior pair from the channel name.
        /// </summary>
        public void SetNewMaxMinVelocidadeAceitavel(ConfiguracoesHit configuracoesHit, string canal)
        {
            this.valorMinAceitavelLat = configuracoesHit.VelocidadeMinLateral;
            this.valorMaxAceitavelLat = configuracoesHit.VelocidadeMaxLateral;
            this.valorMinAceitavelAntPos = configuracoesHit.VelocidadeMinAntPos;
            this.valorMaxAceitavelAntPos = configuracoesHit.VelocidadeMaxAntPos;
            this.canal = canal;
            this.Invalidate();
        }
        /// <summary>
        /// Switching channel only changes which stored list and limits are drawn. Stored data is
        /// kept.
        /// </summary>
        public void SetCanal(string canal)
        {
            this.canal = canal;
            this.Invalidate();
        }

        /// <summary>
        /// Replaces any earlier list for the same key rather than merging. The list reference
        /// itself is kept, so later changes to it show on the next repaint.
        /// </summary>
        public void SetSinais(List<SinalHit> sinais, string canalEstimulado)
        {
            if (hits.ContainsKey(canalEstimulado))
            {
                hits[canalEstimulado] = sinais;
            }
            else
            {
                hits.Add(canalEstimulado, sinais);
            }

            // The channel just given data becomes the one on screen.
            this.canal = canalEstimulado;
            this.Invalidate();
        }

        /// <summary>
        /// Builds a closed outline with rounded corners. The radius is not limited to half the
        /// bounds' width or height.
        /// </summary>
        public GraphicsPath RoundedRect(RectangleF bounds, int radius)
        {
            // The arc box is a diameter-sized square moved to each corner in turn. For bounds
            // (20,0,480,120) and radius 12, the squares are 24×24 at the four corners.
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            RectangleF arc = new RectangleF(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius would give zero-sized arcs, so a plain rectangle is used.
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
            // CloseFigure joins the four clockwise quarter arcs with straight edges.
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The whole paint is wrapped in try/catch, and any exception is only written to the
            // console. A failure partway leaves whatever was already drawn.
            this.SuspendLayout();
            try
            {
                if (string.Equals(modo, "vel"))
                {
                    float valorMaxAceitavelAtual;
                    float valorMinAceitavelAtual;
                    // The two lateral names and the empty channel use the lateral limits; every
                    // other name uses the anterior/posterior ones.
                    if ((string.Equals(canal, "Lateral Esquerdo")) ||
                        (string.Equals(canal, "Lateral Direito")) ||
                        (string.Equals(canal, "")))
                    {
                        valorMaxAceitavelAtual = valorMaxAceitavelLat;
                        valorMinAceitavelAtual = valorMinAceitavelLat;
                    }
                    else
                    {
                        valorMaxAceitavelAtual = valorMaxAceitavelAntPos;
                        valorMinAceitavelAtual = valorMinAceitavelAntPos;
                    }

                    // linha +beep
                    RectangleF beepRectPos = new RectangleF(new PointF(DESLOCAMENTO_GRAFICO, Height - ((valorBeep + linhaDebase) / valorTotal) * Height), new SizeF(Width - DESLOCAMENTO_GRAFICO, ((Height - ((-valorBeep + linhaDebase) / valorTotal) * Height) - (Height - ((valorBeep + linhaDebase) / valorTotal) * Height))));
                    // The rectangle above spans from Height-((60+250)/500)·H to
                    // Height-((-60+250)/500)·H. On a 500-pixel control that is y 190 to 310, a
                    // band around the zero line.
                    using (SolidBrush beepBrush = new SolidBrush(Color.FromArgb(30, Color.White)))
                    {
                        e.Graphics.FillPath(beepBrush, RoundedRect(beepRectPos, 12));
                    }

                    // linha acima do que é aceitável
                    RectangleF acimaRectPreto = new RectangleF(new PointF(DESLOCAMENTO_GRAFICO, Height - ((valorMaxAceitavelAtual + linhaDebase) / valorTotal) * Height), new SizeF(Width - DESLOCAMENTO_GRAFICO, (((valorMaxAceitavelAtual + linhaDebase) / valorTotal) - ((valorMinAceitavelAtual + linhaDebase) / valorTotal)) * Height));
                    // The band above runs from value max down to min. With lateral defaults
                    // 250/130 on a 500-pixel control, it starts at y 0 and is (120/500)·500 = 120
                    // pixels tall.
                    using (SolidBrush brushAcimaPreto = new SolidBrush(Color.FromArgb(30, color)))
                    {
                        e.Graphics.FillPath(brushAcimaPreto, RoundedRect(acimaRectPreto, 12));
                    }

                    // linha abaixo do que é aceitável
                    RectangleF abaixoRectPreto = new RectangleF(new PointF(DESLOCAMENTO_GRAFICO, Height - ((-valorMinAceitavelAtual + linhaDebase) / valorTotal) * Height), new SizeF(Width - DESLOCAMENTO_GRAFICO, (((valorMaxAceitavelAtual + linhaDebase) / valorTotal) - ((valorMinAceitavelAtual + linhaDebase) / valorTotal)) * Height));
                    // Mirror of the upper band below zero. Its top is at the screen position of
                    // value -min, with the same height, so with 130/250 it spans y 380 to 500.
                    using (SolidBrush abaixoBrushPreto = new SolidBrush(Color.FromArgb(30, color)))
                    {
                        e.Graphics.FillPath(abaixoBrushPreto, RoundedRect(abaixoRectPreto, 12));
                    }

                    PointF ponto = new PointF();
                    // Every trace begins its first segment from the left margin at mid-height.
                    // Integer Height/2 gives the zero line, so each event appears to start from
                    // zero.
                    PointF ultimoPonto = new PointF(DESLOCAMENTO_GRAFICO, (Height / 2));
                    // Span of the vertical scale, 500 with the defaults. All traces and ticks
                    // divide by it.
                    float variacao = maxValue - minValue;

                    // Without stored data for the channel, only the bands, scale and legend are
                    // drawn.
                    if (hits.ContainsKey(canal))
                    {
                        // Draw order is left eye, right eye, head, then resultant, so the
                        // resultant is drawn on top.
                        if (canal2Ativo)
                        {
                            for (int a = 0; a < hits[canal].Count; a++)
                            {
                                for (int i = 0; i < hits[canal][a].velocidadesOlhoEsquerdo.Count; i++)
                                {
                                    // Samples past the end of times are skipped, so a trace stops
                                    // at the shorter of its two lists.
                                    if (i < hits[canal][a].times.Count)
                                    {
                                        float velAtual = (float)hits[canal][a].velocidadesOlhoEsquerdo[i];
                                        // Normalises the value into 0..1 of the scale. Example:
                                        // 100 gives (100+250)/500 = 0.7, which is 0.7·H pixels up.
                                        float percVelAtual = (velAtual - minValue) / variacao;
                                        float valorAjustado = (percVelAtual * Height);

                                        // A time of 600 lands at the right edge and 0 at the
                                        // margin. Later times fall past the right edge.
                                        ponto.X = (float)(DESLOCAMENTO_GRAFICO + (float)(hits[canal][a].times[i] / 600f) * (Width - DESLOCAMENTO_GRAFICO));
                                        // Without mirroring Y = Height - value, so positive values
                                        // plot upward. Mirroring uses the value directly, flipping
                                        // the trace about mid-height. For the eyes and the
                                        // resultant this applies to Lateral Direito and both
                                        // Posterior channels.
                                        if (((string.Equals(canal, "Lateral Direito")) || (string.Equals(canal, "Posterior Direito")) || (string.Equals(canal, "Posterior Esquerdo"))) && espelho)
                                            ponto.Y = (valorAjustado);
                                        else
                                            ponto.Y = (Height - valorAjustado);

                                        // Segments within 21 samples either side of the corrective
                                        // index are red. An index of 100 reddens samples 79
                                        // through 121, and an index of 0 or below disables the
                                        // highlight.
                                        if ((hits[canal][a].indexCorretivasOlhoEsq > 0) &&
                                            (i > hits[canal][a].indexCorretivasOlhoEsq - 22) &&
                                            (i < hits[canal][a].indexCorretivasOlhoEsq + 22))
                                            e.Graphics.DrawLine(Pens.Red, ultimoPonto, ponto);
                                        else
                                            e.Graphics.DrawLine(Pens.Orange, ultimoPonto, ponto);

                                        // PointF is a struct, so this copies the point and the
                                        // next segment starts where this one ended.
                                        ultimoPonto = ponto;
                                    }
                                }
                                // Resetting between events makes each event's trace start again
                                // from the left margin.
                                ponto = new PointF();
                                ultimoPonto = new PointF(DESLOCAMENTO_GRAFICO, (Height / 2));
                            }
                        }
                        if (canal3Ativo)
                        {
                            for (int a = 0; a < hits[canal].Count; a++)
                            {
                                for (int i = 0; i < hits[canal][a].velocidadesOlhoDireito.Count; i++)
                                {
                                    if (i < hits[canal][a].times.Count)
                                    {
                                        float velAtual = 0;
                                        // For the two lateral channels the right-eye values are
                                        // negated before scaling. Other channels plot them as
                                        // stored.
                                        if ((string.Equals(canal, "Lateral Esquerdo")) || (string.Equals(canal, "Lateral Direito")))
                                            velAtual = (float)-hits[canal][a].velocidadesOlhoDireito[i];
                                        else
                                            velAtual = (float)hits[canal][a].velocidadesOlhoDireito[i];

                                        float percVelAtual = (velAtual - minValue) / variacao;
                                        float valorAjustado = (percVelAtual * Height);

                                        ponto.X = DESLOCAMENTO_GRAFICO + (float)((hits[canal][a].times[i]) / 600f) * (Width - DESLOCAMENTO_GRAFICO);
                                        if (((string.Equals(canal, "Lateral Direito")) || (string.Equals(canal, "Posterior Direito")) || (string.Equals(canal, "Posterior Esquerdo"))) && espelho)
                                            ponto.Y = (valorAjustado);
                                        else
                                            ponto.Y = (Height - valorAjustado);

                                        if ((hits[canal][a].indexCorretivasOlhoDir > 0) &&
                                           (i > hits[canal][a].indexCorretivasOlhoDir - 22) &&
                                           (i < hits[canal][a].indexCorretivasOlhoDir + 22))
                                            e.Graphics.DrawLine(Pens.Red, ultimoPonto, ponto);
                                        else
                                            e.Graphics.DrawLine(Pens.OrangeRed, ultimoPonto, ponto);

                                        ultimoPonto = ponto;
                                    }
                                }
                                ponto = new PointF();
                                ultimoPonto = new PointF(DESLOCAMENTO_GRAFICO, (Height / 2));
                            }
                        }                       

                        // The head trace is drawn on every paint; no checkbox controls it.
                        for (int a = 0; a < hits[canal].Count; a++)
                        {
                            for (int i = 0; i < hits[canal][a].velocidadesHead.Count; i++)
                            {
                                if (i < hits[canal][a].times.Count)
                                {
                                    float velAtual = (float)hits[canal][a].velocidadesHead[i];
                                    float percVelAtual = (velAtual - minValue) / variacao;
                                    float valorAjustado = (percVelAtual * Height);

                                    // Uses the literal 20, which is the same value as the margin
                                    // constant.
                                    ponto.X = 20 + (float)((hits[canal][a].times[i]) / 600f) * (Width - DESLOCAMENTO_GRAFICO);
                                    // Head mirroring uses a different set of names than the eye
                                    // and resultant traces: Lateral Esquerdo and both Anterior
                                    // channels.
                                    if (((string.Equals(canal, "Lateral Esquerdo")) || (string.Equals(canal, "Anterior Direito")) || (string.Equals(canal, "Anterior Esquerdo"))) && espelho)
                                        ponto.Y = (valorAjustado);
                                    else
                                        ponto.Y = (Height - valorAjustado);

                                    // A new pen in the current colour is created and disposed for
                                    // every segment.
                                    using (Pen cor2 = new Pen(color, 1))
                                    {
                                        e.Graphics.DrawLine(cor2, ultimoPonto, ponto);
                                    }

                                    ultimoPonto = ponto;
                                }
                            }
                            ponto = new PointF();
                            ultimoPonto = new PointF(DESLOCAMENTO_GRAFICO, (Height / 2));
                        }

                        if (canalResultanteAtivo)
                        {
                            for (int a = 0; a < hits[canal].Count; a++)
                            {
                                for (int i = 0; i < hits[canal][a].velocidadesResultante.Count; i++)
                                {
                                    if (i < hits[canal][a].times.Count)
                                    {
                                        float velAtual = (float)hits[canal][a].velocidadesResultante[i];
                                        float percVelAtual = (velAtual - minValue) / variacao;
                                        float valorAjustado = (percVelAtual * Height);

                                        ponto.X = (float)(DESLOCAMENTO_GRAFICO + (float)(hits[canal][a].times[i] / 600f) * (Width - DESLOCAMENTO_GRAFICO));
                                        if (((string.Equals(canal, "Lateral Direito")) || (string.Equals(canal, "Posterior Direito")) || (string.Equals(canal, "Posterior Esquerdo"))) && espelho)
                                            ponto.Y = (valorAjustado);
                                        else
                                            ponto.Y = (Height - valorAjustado);

                                        // The same ±21-sample red window as the eye traces, keyed
                                        // on the resultant's own index. Outside it the resultant
                                        // is white.
                                        if ((hits[canal][a].indexCorretivaResultante > 0) &&
                                           (i > hits[canal][a].indexCorretivaResultante - 22) &&
                                           (i < hits[canal][a].indexCorretivaResultante + 22))
                                            e.Graphics.DrawLine(Pens.Red, ultimoPonto, ponto);
                                        else
                                            e.Graphics.DrawLine(Pens.White, ultimoPonto, ponto);

                                        ultimoPonto = ponto;
                                    }
                                }
                                ponto = new PointF();
                                ultimoPonto = new PointF(DESLOCAMENTO_GRAFICO, (Height / 2));
                            }
                        }
                    }

                    // Tick positions use the scale without the Height- inversion used for traces.
                    // The mark at ((max+250)/500)·H therefore sits where -max plots, which is why
                    // it is labelled "-max". With max 250 on 500 pixels, it sits at y 498.
                    e.Graphics.DrawLine(Pens.White, new PointF(18, ((valorMaxAceitavelAtual - minValue) / variacao) * Height - 2), new PointF(22, ((valorMaxAceitavelAtual - minValue) / variacao) * Height - 2));
                    e.Graphics.DrawString("-" + valorMaxAceitavelAtual.ToString(), new Font("Arial", 6), Brushes.White, new PointF(1, ((valorMaxAceitavelAtual - minValue) / variacao) * Height - 8));
                    e.Graphics.DrawLine(Pens.White, new PointF(18, ((-valorMaxAceitavelAtual - minValue) / variacao) * Height), new PointF(22, ((-valorMaxAceitavelAtual - minValue) / variacao) * Height));
                    e.Graphics.DrawString((valorMaxAceitavelAtual).ToString(), new Font("Arial", 6), Brushes.White, new PointF(1, ((-valorMaxAceitavelAtual - minValue) / variacao) * Height - 2));

                    // Same pairing for the minimum. With min 130 on 500 pixels, the "-130" tick
                    // sits at y 380 and the "130" tick at y 120, matching the band edges.
                    e.Graphics.DrawLine(Pens.White, new PointF(18, ((valorMinAceitavelAtual - minValue) / variacao) * Height), new PointF(22, ((valorMinAceitavelAtual - minValue) / variacao) * Height));
                    e.Graphics.DrawString("-" + valorMinAceitavelAtual.ToString(), new Font("Arial", 6), Brushes.White, new PointF(1, ((valorMinAceitavelAtual - minValue) / variacao) * Height - 2));
                    e.Graphics.DrawLine(Pens.White, new PointF(18, ((-valorMinAceitavelAtual - minValue) / variacao) * Height), new PointF(22, ((-valorMinAceitavelAtual - minValue) / variacao) * Height));
                    e.Graphics.DrawString((valorMinAceitavelAtual).ToString(), new Font("Arial", 6), Brushes.White, new PointF(1, ((-valorMinAceitavelAtual - minValue) / variacao) * Height - 2));

                    // linha zero
                    e.Graphics.DrawLine(Pens.White, new PointF(18, ((0 - minValue) / variacao) * Height), new PointF(22, ((0 - minValue) / variacao) * Height));
                    // The zero tick sits at (250/500)·H, the same mid-height the traces start
                    // from.
                    e.Graphics.DrawString("0", new Font("Arial", 6), Brushes.White, new PointF(1, ((0 - minValue) / variacao) * Height - 2));
                }

                SolidBrush velocityBrush;

                // The legend is fixed text in the top-right corner and is drawn whatever the mode,
                // data or checkbox state.
                e.Graphics.FillRectangle(Brushes.White, new Rectangle(new Point(Width - 90, 10), new Size(8, 8)));
                e.Graphics.DrawString("Resultante", new Font("Arial", 8), Brushes.White, new Point(Width - 79, 7));

                e.Graphics.FillRectangle(Brushes.Orange, new Rectangle(new Point(Width - 90, 22), new Size(8, 8)));
                e.Graphics.DrawString("Olho Esquerdo", new Font("Arial", 8), Brushes.Orange, new Point(Width - 79, 19));
                e.Graphics.FillRectangle(Brushes.OrangeRed, new Rectangle(new Point(Width - 90, 32), new Size(8, 8)));
                e.Graphics.DrawString("Olho Direito", new Font("Arial", 8), Brushes.OrangeRed, new Point(Width - 79, 31));

                // The head swatch uses the configurable colour so it matches the head trace.
                using (velocityBrush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(velocityBrush, new Rectangle(new Point(Width - 90, 44), new Size(8, 8)));
                    e.Graphics.DrawString("Cabeça", new Font("Arial", 8), velocityBrush, new Point(Width - 79, 43));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            // Runs after both the normal path and the catch, so the SuspendLayout above is always
            // paired.
            this.ResumeLayout();
        }

    }
}
