/*
 * Draws a six-panel summary of stimulus counts for the channels Anterior, Lateral and Posterior,
 * each with an Esquerdo and a Direito side, laid out as three rows with the Esquerdo channel in
 * the left column and the Direito channel in the right. State lives in three dictionaries:
 * per-channel counts, per-channel mean gains, and per-group asymmetries keyed Lateral, Anterior or
 * Posterior. Callers either swap in whole dictionaries with SetValuesVisualizador or push one
 * result at a time with AlteraContadorEstimulos; both call Invalidate, and OnPaint reads the
 * dictionaries on the next repaint. Each panel shows the channel name and count, plus a bar sized
 * by the gain once the count is positive and a gain is stored. The group's asymmetry percentage
 * sits between the two panels of a row and tints both bars orange or red as it grows.
 */
namespace TelreVex.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public sealed class HitCounter : Control
    {
        /// <summary>
        /// Base tint for gain bars. OnPaint uses it for a row unless that row's percentage is shown
        /// and above 15, which turns it orange, or above 20, which turns it red.
        /// </summary>
        public Color MainColor = Color.White;
        /// <summary>
        /// Counts per channel, pre-seeded with the six names OnPaint looks up. A channel missing
        /// here gets no panel text, and AlteraContadorEstimulos will not count it.
        /// </summary>
        private Dictionary<string,int> contaEstimulos = new Dictionary<string, int>();
        /// <summary>
        /// Mean gain per channel. It starts empty, so no bars are drawn until a gain has been set
        /// for a channel.
        /// </summary>
        private Dictionary<string,double> mediaGanhos = new Dictionary<string, double>();
        /// <summary>
        /// Asymmetry per group, keyed Lateral, Anterior or Posterior rather than by channel, so
        /// both sides of a row share one value.
        /// </summary>
        private Dictionary<string,double> assimetrias = new Dictionary<string, double>();
        
        public HitCounter()
        {
            // Double buffering lets each full redraw of all six panels appear at once instead of
            // in visible steps.
            SetStyle(ControlStyles.DoubleBuffer, true);
            // These keys must match the strings OnPaint and AlteraContadorEstimulos compare
            // against exactly, including case and spacing, because both the dictionary and
            // string.Equals compare ordinally here.
            contaEstimulos.Add("Lateral Esquerdo", 0);
            contaEstimulos.Add("Lateral Direito", 0);
            contaEstimulos.Add("Anterior Esquerdo", 0);
            contaEstimulos.Add("Anterior Direito", 0);
            contaEstimulos.Add("Posterior Esquerdo", 0);
            contaEstimulos.Add("Posterior Direito", 0);
        }

        /// <summary>
        /// Builds a closed path of four quarter-circle corners, each of the given radius, joined by
        /// straight edges. It is used for both the panel backgrounds and the gain bars. Example:
        /// bounds at (1,1) of size 100x50 with radius 12 give a 24x24 arc box placed in turn at
        /// (1,1), (77,1), (77,27) and (1,27).
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            var diameter = radius * 2;
            var size = new Size(diameter, diameter);
            var arc = new Rectangle(bounds.Location, size);
            var path = new GraphicsPath();

            // With radius 0 the corner boxes would have no size, so the plain rectangle is
            // returned instead.
            if (radius == 0)
            {
               path.AddRectangle(bounds);
               return path;
            }
            
            // Arcs are added clockwise, starting with the top-left corner (180° to 270°). The box
            // then moves to top-right, bottom-right and bottom-left, and each move changes only
            // one coordinate, so these steps must stay in this order.
            path.AddArc(arc, 180, 90);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);
            // CloseFigure adds the last straight edge from the bottom-left arc back up to the
            // top-left arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Replaces all three dictionaries by reference, not by copy. Later AlteraContadorEstimulos
        /// calls write into the caller's instances, and changes the caller makes appear on the next
        /// repaint. A dictionary without the six channel keys leaves those panels without text.
        /// </summary>
        public void SetValuesVisualizador(Dictionary<string, int> contaEstimulos, Dictionary<string, double> mediaGanhos, Dictionary<string, double> assimetrias)
        {
            this.contaEstimulos = contaEstimulos;
            this.mediaGanhos = mediaGanhos;
            this.assimetrias = assimetrias;
            // Invalidate only schedules a repaint; OnPaint does the drawing later on the UI
            // thread.
            Invalidate();
        }

        /// <summary>
        /// Records one result for canalEstimulado: it stores the channel's mean gain and stores
        /// assimetriaMedia under the channel's group. It then adds one to the channel's count when
        /// aumenta is true and subtracts one otherwise. Example: 'Anterior Direito' with aumenta
        /// true and a count of 2 sets mediaGanhos['Anterior Direito'] and assimetrias['Anterior'],
        /// and leaves the count at 3.
        /// </summary>
        public void AlteraContadorEstimulos(double ganhoMedio, double assimetriaMedia, bool aumenta, string canalEstimulado)
        {
            // Both branches end with the same gain and asymmetry written. The split only decides
            // between overwriting an existing channel entry and adding a missing one.
            if (mediaGanhos.ContainsKey(canalEstimulado))
            {
                mediaGanhos[canalEstimulado] = ganhoMedio;
                var id = "";
                // Maps the channel to its group by exact name. Any name that is neither a Lateral
                // nor an Anterior channel, including an unknown one, falls through to Posterior.
                if (string.Equals(canalEstimulado, "Lateral Esquerdo") || string.Equals(canalEstimulado, "Lateral Direito")) id = "Lateral";
                else if (string.Equals(canalEstimulado, "Anterior Esquerdo") || string.Equals(canalEstimulado, "Anterior Direito")) id = "Anterior";
                else id = "Posterior";
                assimetrias[id] = assimetriaMedia;
            }
            else
            {
                mediaGanhos.Add(canalEstimulado, ganhoMedio);
                var id = "";
                if (string.Equals(canalEstimulado, "Lateral Esquerdo") || string.Equals(canalEstimulado, "Lateral Direito")) id = "Lateral";
                else if (string.Equals(canalEstimulado, "Anterior Esquerdo") || string.Equals(canalEstimulado, "Anterior Direito")) id = "Anterior";
                else id = "Posterior";
                // The group key may already exist from the other side's channel, so it is checked
                // before Add, which throws on a duplicate key.
                if (!assimetrias.ContainsKey(id)) assimetrias.Add(id, assimetriaMedia);
                else assimetrias[id] = assimetriaMedia;
            }
            
            // Only channels present in contaEstimulos are counted; an unknown channel still gets
            // its gain and group asymmetry stored. Decrementing has no floor, so a count can go
            // below zero. A count of zero or less hides that panel's bar and the group's
            // percentage, while the number itself is still drawn.
            if (contaEstimulos.ContainsKey(canalEstimulado))
            {
                if (aumenta) contaEstimulos[canalEstimulado]++;
                else contaEstimulos[canalEstimulado]--;
            }
            
            Invalidate();
        }

        /// <summary>
        /// Repaints the whole grid from the three dictionaries on every call. Within each row the
        /// percentage step runs first, then the left panel, then the right, because both bars read
        /// the tint the percentage step chose.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // ResumeLayout is placed after the catch so it still runs when drawing throws.
            SuspendLayout();
            try
            {
                
                // Width minus the 30 px column gap, halved; height minus two 10 px row gaps,
                // divided by three. Example: a 330x320 control gives 150x100 panels, with columns
                // at x 1 and 180 and rows at y 1, 110 and 220.
                var rectSize = new Size((Width - 30) / 2, (Height - 20) / 3);
                var rectLocation = new Rectangle(new Point(1, 1), rectSize);
                // Alpha 10 gives a faint backdrop for all six panels. It is drawn before any bar
                // or text so those appear on top.
                using (var brush = new SolidBrush(Color.FromArgb(10, Color.White)))
                {
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                    rectLocation = new Rectangle(new Point(rectSize.Width + 30, 1), rectSize);
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                    
                    rectLocation = new Rectangle(new Point(1, rectSize.Height + 10), rectSize);
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                    rectLocation = new Rectangle(new Point(rectSize.Width + 30, rectSize.Height + 10), rectSize);
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                    
                    rectLocation = new Rectangle(new Point(1, 2* rectSize.Height + 20), rectSize);
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                    rectLocation = new Rectangle(new Point(rectSize.Width + 30, 2*rectSize.Height + 20), rectSize);
                    e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                }
                
                // Anterior
                var cor = MainColor;
                // The percentage appears only when the group has an asymmetry and both of its
                // channels have a count above zero.
                if (assimetrias.ContainsKey("Anterior") && contaEstimulos.ContainsKey("Anterior Esquerdo") && contaEstimulos.ContainsKey("Anterior Direito"))
                {
                    if (contaEstimulos["Anterior Esquerdo"] > 0 && contaEstimulos["Anterior Direito"] > 0)
                    {

                        // The int cast truncates the percentage for display, while the colour test
                        // below uses the full value. For example, 17.8 shows as 17% and turns
                        // orange, and exactly 20 stays orange because the test is strictly
                        // greater.
                        var sizeText = e.Graphics.MeasureString(((int)assimetrias["Anterior"])
                            .ToString() + "%", new Font("Arial", 8));
                        // x = rectSize.Width + 15 is the centre of the 30 px gap between columns;
                        // y centres the text on the row's middle.
                        e.Graphics.DrawString(((int)assimetrias["Anterior"])
                                .ToString() + "%", new Font("Arial", 8), Brushes.White,
                            new Point(rectSize.Width + 15 - (int)sizeText.Width / 2, rectSize.Height / 2 - (int)sizeText.Height / 2));

                        if (assimetrias["Anterior"] > 20)
                            cor = Color.Red;
                        else if (assimetrias["Anterior"] > 15)
                            cor = Color.Orange;
                    }
                }
                
                
                // Label and count are drawn whenever the channel exists, even at zero; only the
                // bar needs a positive count and a stored gain.
                if(contaEstimulos.ContainsKey("Anterior Esquerdo"))
                {
                    if (mediaGanhos.ContainsKey("Anterior Esquerdo") && contaEstimulos["Anterior Esquerdo"] > 0)
                    {
                        // The gain sets the bar width as a fraction of the panel width, clamped to
                        // 1 so a gain above 1 fills the panel exactly.
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Anterior Esquerdo"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Anterior Esquerdo"];

                        // The left bar is right-aligned: it starts at rectSize.Width minus its own
                        // width, so it grows leftward from the inner edge. Example: panel width
                        // 150 and gain 0.6 give a bar 90 wide starting at x 60.
                        rectLocation = new Rectangle(
                            new Point((int)(rectSize.Width - tamMultiplicador * rectSize.Width), 1),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        // Alpha 90 lets the backdrop show through the bar. cor is whatever the
                        // percentage step left for this row.
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    // The 8 pt label is centred horizontally and placed 5 px below the panel top.
                    var sizeTextCanal = e.Graphics.MeasureString("Anterior Esquerdo", new Font("Arial", 8));
                    e.Graphics.DrawString("Anterior Esquerdo", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width / 2 - (int)sizeTextCanal.Width / 2, 5));

                    // The count is drawn at 28 pt, centred in the panel and pushed 10 px down to
                    // clear the label.
                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Anterior Esquerdo"]
                        .ToString(), new Font("Arial", 28));
                    e.Graphics.DrawString(contaEstimulos["Anterior Esquerdo"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width / 2 - (int)sizeText.Width / 2,
                            rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }
                
                // The right panel repeats the left panel's steps with x shifted to the right
                // column.
                if(contaEstimulos.ContainsKey("Anterior Direito"))
                {
                    if (mediaGanhos.ContainsKey("Anterior Direito") && contaEstimulos["Anterior Direito"] > 0)
                    {
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Anterior Direito"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Anterior Direito"];

                        // The right bar starts at the right column's left edge, rectSize.Width +
                        // 30, and grows rightward, mirroring the left bar across the gap.
                        rectLocation = new Rectangle(new Point(rectSize.Width + 30, 1),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    var sizeTextCanal = e.Graphics.MeasureString("Anterior Direito", new Font("Arial", 8));
                    // The centre of the right panel is its left edge plus half its width.
                    e.Graphics.DrawString("Anterior Direito", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)sizeTextCanal.Width / 2, 5));

                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Anterior Direito"]
                        .ToString(), new Font("Arial", 28));
                    e.Graphics.DrawString(contaEstimulos["Anterior Direito"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)sizeText.Width / 2,
                            rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }
                

                
                // Lateral
                cor = MainColor;
                // cor is reset to MainColor before each row so one row's orange or red does not
                // carry into the next.
                if (assimetrias.ContainsKey("Lateral") && contaEstimulos.ContainsKey("Lateral Esquerdo") && contaEstimulos.ContainsKey("Lateral Direito"))
                {
                    if (contaEstimulos["Lateral Esquerdo"] > 0 && contaEstimulos["Lateral Direito"] > 0)
                    {
                        var sizeText = e.Graphics.MeasureString(((int)assimetrias["Lateral"])
                            .ToString() + "%", new Font("Arial", 8));
                        // Same placement as the Anterior percentage, moved down one row by
                        // rectSize.Height + 10.
                        e.Graphics.DrawString(((int)assimetrias["Lateral"])
                                .ToString() + "%", new Font("Arial", 8), Brushes.White,
                            new Point(rectSize.Width + 15 - (int)sizeText.Width / 2, rectSize.Height + 10 + rectSize.Height / 2 - (int)sizeText.Height / 2));
                        
                        if (assimetrias["Lateral"] > 20)
                            cor = Color.Red;
                        else if (assimetrias["Lateral"] > 15)
                            cor = Color.Orange;
                    }
                }
                
                
                if(contaEstimulos.ContainsKey("Lateral Esquerdo"))
                {
                    if (mediaGanhos.ContainsKey("Lateral Esquerdo") && contaEstimulos["Lateral Esquerdo"] > 0)
                    {
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Lateral Esquerdo"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Lateral Esquerdo"];

                        // Same right-aligned bar as Anterior Esquerdo, moved down one row.
                        rectLocation = new Rectangle(
                            new Point((int)(rectSize.Width - tamMultiplicador * rectSize.Width), rectSize.Height + 10),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    var sizeTextCanal = e.Graphics.MeasureString("Lateral Esquerdo", new Font("Arial", 8));
                    e.Graphics.DrawString("Lateral Esquerdo", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width / 2 - (int)sizeTextCanal.Width / 2, rectSize.Height + 10 + 5));

                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Lateral Esquerdo"]
                        .ToString(), new Font("Arial", 28));
                    // The vertical position adds the row offset rectSize.Height + 10 to the
                    // in-panel centring used for the top row.
                    e.Graphics.DrawString(contaEstimulos["Lateral Esquerdo"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width / 2 - (int)sizeText.Width / 2,
                            rectSize.Height + 10 + rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }

                
                if(contaEstimulos.ContainsKey("Lateral Direito"))
                {
                    if (mediaGanhos.ContainsKey("Lateral Direito") && contaEstimulos["Lateral Direito"] > 0)
                    {
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Lateral Direito"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Lateral Direito"];

                        // Same left-aligned growth as the Anterior Direito bar, one row lower.
                        rectLocation = new Rectangle(new Point(rectSize.Width + 30, rectSize.Height + 10),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    var tamRectText = e.Graphics.MeasureString("Lateral Direito", new Font("Arial", 8));
                    e.Graphics.DrawString("Lateral Direito", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)tamRectText.Width / 2, rectSize.Height + 10 + 5));

                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Lateral Direito"]
                        .ToString(), new Font("Arial", 28));
                    e.Graphics.DrawString(contaEstimulos["Lateral Direito"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)sizeText.Width / 2,
                            rectSize.Height + 10 + rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }
                
                // Posterior
                cor = MainColor;
                // The bottom row repeats the Lateral logic with the row offset 2 * rectSize.Height
                // + 20.
                if (assimetrias.ContainsKey("Posterior") && contaEstimulos.ContainsKey("Posterior Esquerdo") && contaEstimulos.ContainsKey("Posterior Direito"))
                {
                    if (contaEstimulos["Posterior Esquerdo"] > 0 && contaEstimulos["Posterior Direito"] > 0)
                    {
                        var sizeText = e.Graphics.MeasureString(((int)assimetrias["Posterior"])
                            .ToString() + "%", new Font("Arial", 8));
                        e.Graphics.DrawString(((int)assimetrias["Posterior"])
                                .ToString() + "%", new Font("Arial", 8), Brushes.White,
                            new Point(rectSize.Width + 15 - (int)sizeText.Width / 2, 2*rectSize.Height + 20 + rectSize.Height / 2- (int)sizeText.Height / 2));

                        if (assimetrias["Posterior"] > 20)
                            cor = Color.Red;
                        else if (assimetrias["Posterior"] > 15)
                            cor = Color.Orange;
                    }
                }
                
                
                if(contaEstimulos.ContainsKey("Posterior Esquerdo"))
                {
                    if (mediaGanhos.ContainsKey("Posterior Esquerdo") && contaEstimulos["Posterior Esquerdo"] > 0)
                    {
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Posterior Esquerdo"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Posterior Esquerdo"];

                        // Right-aligned like the other Esquerdo bars, at the bottom row's offset.
                        rectLocation = new Rectangle(
                            new Point((int)(rectSize.Width - tamMultiplicador * rectSize.Width), 2 * rectSize.Height + 20),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    var tamRectText = e.Graphics.MeasureString("Posterior Esquerdo", new Font("Arial", 8));
                    e.Graphics.DrawString("Posterior Esquerdo", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width / 2 - (int)tamRectText.Width / 2, 2*rectSize.Height + 20 + 5));

                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Posterior Esquerdo"]
                        .ToString(), new Font("Arial", 28));
                    e.Graphics.DrawString(contaEstimulos["Posterior Esquerdo"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width / 2 - (int)sizeText.Width / 2,
                            2*rectSize.Height + 20 + rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }
                
                
                if(contaEstimulos.ContainsKey("Posterior Direito"))
                {
                    if (mediaGanhos.ContainsKey("Posterior Direito") && contaEstimulos["Posterior Direito"] > 0)
                    {
                        var tamMultiplicador = 1.0;
                        if (mediaGanhos["Posterior Direito"] > 1)
                            tamMultiplicador = 1;
                        else
                            tamMultiplicador = mediaGanhos["Posterior Direito"];

                        // Grows rightward from the right column's edge, at the bottom row's
                        // offset.
                        rectLocation = new Rectangle(new Point(rectSize.Width + 30, 2*rectSize.Height + 20),
                            new Size((int)(tamMultiplicador * rectSize.Width), rectSize.Height));
                        using (var brush = new SolidBrush(Color.FromArgb(90, cor)))
                        {
                            e.Graphics.FillPath(brush, RoundedRect(rectLocation, 12));
                        }
                    }

                    var tamRectText = e.Graphics.MeasureString("Posterior Direito", new Font("Arial", 8));
                    e.Graphics.DrawString("Posterior Direito", new Font("Arial", 8), Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)tamRectText.Width / 2, 2*rectSize.Height + 20 + 5));

                    var sizeText = e.Graphics.MeasureString(contaEstimulos["Posterior Direito"]
                        .ToString(), new Font("Arial", 28));
                    e.Graphics.DrawString(contaEstimulos["Posterior Direito"].ToString(), new Font("Arial", 28),
                        Brushes.White,
                        new Point(rectSize.Width + 30 + rectSize.Width / 2 - (int)sizeText.Width / 2,
                            2*rectSize.Height + 20 + rectSize.Height / 2 - (int)sizeText.Height / 2 + 10));
                }
            }
            catch (Exception exception)
            {
                // Any exception from drawing is written to the console and swallowed, so the paint
                // ends early and whatever was already drawn stays on screen.
                Console.WriteLine(exception);
            }
            ResumeLayout();


        }
    }
}
