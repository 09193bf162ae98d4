/*
 * A Windows Forms control that draws up to three stacked waveform bands, each a third of its
 * height, over a rounded dark background. Callers hand over the data through SetSinalAtual. That
 * data is three channel sample lists, three matching reference lists and peak index sets. Clear
 * resets it all, and both calls invalidate the control so OnPaint redraws. For every channel
 * sample, OnPaint draws a line segment from the previous point. It puts a dot on any index listed
 * by that channel's Picos. It then does the same for the reference sample at the same index, using
 * the shared reference Picos.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static TelreVex.Model.AldaraClass;

namespace TelreVex.Controller
{
    /// <summary>
    /// Sealed custom control; all drawing happens in OnPaint from the fields below, so changing any
    /// of them needs an Invalidate to become visible.
    /// </summary>
    public sealed class GraficoOndasCalibAldara : Control
    {
        /// <summary>
        /// Lower end of the value span used to scale channel samples into a band; a sample equal to
        /// this lands on the band's bottom edge.
        /// </summary>
        public double MinValueOlhos { get; set; } = -614.0;

        /// <summary>
        /// Upper end of the channel span; a sample equal to this lands on the band's top edge, and
        /// values outside the span draw outside their band.
        /// </summary>
        public double MaxValueOlhos { get; set; } = 614.0;

        /// <summary>
        /// Lower end of the span that scales the reference lists, kept separate so the reference
        /// trace can use a different unit from the channel traces.
        /// </summary>
        public double MinValueReferencia { get; set; } = -20.0;

        /// <summary>
        /// Upper end of the reference span; with the defaults a reference of 0 sits on the band's
        /// centre line.
        /// </summary>
        public double MaxValueReferencia { get; set; } = 20.0;

        /// <summary>
        /// Channel 1 samples, one per horizontal step; the count of this list decides how many
        /// points band 1 draws.
        /// </summary>
        private List<double> posicoesCanal1Bytes = new List<double>();

        /// <summary>
        /// Reference samples drawn over band 1, read only at indexes that also exist in the channel
        /// 1 list.
        /// </summary>
        private List<double> posicoesRefCanal1Graus = new List<double>();

        private List<double> posicoesCanal2Bytes = new List<double>();

        private List<double> posicoesRefCanal2Graus = new List<double>();

        private List<double> posicoesCanal3Bytes = new List<double>();

        private List<double> posicoesRefCanal3Graus = new List<double>();

        /// <summary>
        /// Peak indexes for channel 1; OnPaint compares each entry of GetMin and GetMax with the
        /// sample index to decide where to place dots.
        /// </summary>
        private Picos picosCanal1 = new Picos();

        private Picos picosCanal2 = new Picos();

        private Picos picosCanal3 = new Picos();

        /// <summary>
        /// A single reference peak set used for the reference traces of all three bands.
        /// </summary>
        private Picos picosRef = new Picos();

        /// <summary>
        /// Colour of the reference traces and of the channel peak dots; reference peak dots are
        /// always white regardless of this value.
        /// </summary>
        public Color MainColor = Color.White;

        public GraficoOndasCalibAldara()
        {
            // Requests double buffering so the many line and ellipse calls per paint are not drawn
            // straight to the screen piece by piece.
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Every coordinate scales with Width and Height, so a resize must trigger a full
            // redraw.
            Resize += new EventHandler(GraficoOndasCalibAldara_Resize);
        }

        private void GraficoOndasCalibAldara_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Empties every list and replaces every peak set with a new Picos, then repaints, leaving
        /// only the background. Lists given through SetSinalAtual are the caller's own objects, so
        /// this clears them for the caller too.
        /// </summary>
        public void Clear()
        {
            picosRef = new Picos();
            // The null-conditional lets Clear run even after SetSinalAtual stored a null list.
            posicoesCanal1Bytes?.Clear();
            posicoesRefCanal1Graus?.Clear();
            picosCanal1 = new Picos();

            posicoesCanal2Bytes?.Clear();
            posicoesRefCanal2Graus?.Clear();
            picosCanal2 = new Picos();

            posicoesCanal3Bytes?.Clear();
            posicoesRefCanal3Graus?.Clear();
            picosCanal3 = new Picos();

            Invalidate();
        }

        /// <summary>
        /// Stores the given lists and Picos objects by reference without copying. Later changes the
        /// caller makes to them show up on the next repaint. Passing a null channel list hides that
        /// band, because OnPaint skips null or empty channel lists.
        /// </summary>
        public void SetSinalAtual(
            Picos picosRef,
            List<double> posicoesCanal1Bytes,
            List<double> posicoesRefCanal1Graus,
            Picos picosCanal1,
            List<double> posicoesCanal2Bytes,
            List<double> posicoesRefCanal2Graus,
            Picos picosCanal2,
            List<double> posicoesCanal3Bytes,
            List<double> posicoesRefCanal3Graus,
            Picos picosCanal3)
        {
            this.picosRef = picosRef;
            this.posicoesCanal1Bytes = posicoesCanal1Bytes;
            this.posicoesRefCanal1Graus = posicoesRefCanal1Graus;
            this.picosCanal1 = picosCanal1;

            this.posicoesCanal2Bytes = posicoesCanal2Bytes;
            this.posicoesRefCanal2Graus = posicoesRefCanal2Graus;
            this.picosCanal2 = picosCanal2;

            this.posicoesCanal3Bytes = posicoesCanal3Bytes;
            this.posicoesRefCanal3Graus = posicoesRefCanal3Graus;
            this.picosCanal3 = picosCanal3;

            // Schedules one repaint after all ten fields are replaced, so a paint never mixes old
            // and new data from this call.
            Invalidate();
        }

        /// <summary>
        /// Builds a rounded rectangle path from four quarter arcs, clockwise from the top-left
        /// corner. Example: bounds at (1,1) sized 100x50 with radius 12 give diameter 24 and arc
        /// boxes at (1,1), (77,1), (77,27) and (1,27).
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius would give zero-sized arc boxes, so a plain rectangle is returned
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);

                return path;
            }

            // The same arc box is moved corner to corner; each AddArc also adds the straight edge
            // joining it to the previous arc.
            path.AddArc(arc, 180f, 90f);

            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270f, 90f);

            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0f, 90f);

            arc.X = bounds.Left;
            path.AddArc(arc, 90f, 90f);

            // Closing the figure adds the left edge from the last arc back to the first.
            path.CloseFigure();

            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Layout is suspended while painting and resumed after the try block, so ResumeLayout
            // runs even when drawing throws.
            SuspendLayout();

            try
            {
                // Inset by one pixel on each side so the anti-aliased rounded edge is not clipped
                // by the control bounds.
                Rectangle rectangle = new Rectangle(new Point(1, 1), new Size(Width - 2, Height - 2));

                using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(78, 78, 98)))
                {
                    e.Graphics.FillPath(solidBrush, RoundedRect(rectangle, 12));
                }

                // Spans used as divisors in the normalisation below; with double arithmetic a zero
                // span gives infinity or NaN rather than an exception.
                double diffOlhos = MaxValueOlhos - MinValueOlhos;
                double diffRef = MaxValueReferencia - MinValueReferencia;

                // Band 1 covers the top third, from Y 0 to Height/3; its centre line is Height/6.
                if (posicoesCanal1Bytes != null && posicoesCanal1Bytes.Count > 0)
                {
                    PointF point = new PointF();
                    // Both traces start at the left edge on the band centre (integer Height/6), so
                    // the first segment runs from there to sample 0.
                    PointF point2 = new PointF(0f, Height / 6);
                    PointF point3 = new PointF(0f, Height / 6);

                    for (int i = 0; i < posicoesCanal1Bytes.Count; i++)
                    {
                        double toReturn = posicoesCanal1Bytes[i];

                        // Normalises the sample to 0..1 over the channel span and scales it to a
                        // third of the height. Example: Height 300, sample 307 gives
                        // (307+614)/1228 = 0.75, then 75 pixels, so Y = 100 - 75 = 25.
                        double num = (toReturn - MinValueOlhos) / diffOlhos;
                        double num3 = num * Height / 3.0;

                        // Samples are spread evenly and the last one stops one step short of the
                        // right edge; Width 400 with 4 samples gives X 0, 100, 200, 300.
                        point.X = (float)Width * i / posicoesCanal1Bytes.Count;
                        point.Y = (float)(Height / 3 - num3);

                        // The previous point is carried across iterations, so the samples join
                        // into one continuous polyline in list order.
                        e.Graphics.DrawLine(Pens.White, point2, point);
                        point2 = point;

                        // Every sample index scans the whole min list; an index that appears twice
                        // gets its dot drawn twice.
                        var minList = picosCanal1.GetMin();
                        for (int j = 0; j < minList.Count; j++)
                        {
                            if (minList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    // The dot is placed from the raw value around the band centre,
                                    // not from num. It matches the trace point while the span is
                                    // centred on zero, as the defaults are. The 4-pixel offset
                                    // centres the 8x8 ellipse on that point.
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal1Bytes.Count * Width - 4f,
                                            Height / 6f - (float)(posicoesCanal1Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        var maxList = picosCanal1.GetMax();
                        for (int j = 0; j < maxList.Count; j++)
                        {
                            if (maxList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal1Bytes.Count * Width - 4f,
                                            Height / 6f - (float)(posicoesCanal1Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        // The reference trace is drawn only while its list still has an entry at
                        // the channel's index. A reference list longer than the channel list is
                        // cut off at the channel's count.
                        if (i < posicoesRefCanal1Graus.Count)
                        {
                            double refValue = posicoesRefCanal1Graus[i];

                            // Reuses num and num3 with the reference span. Example: Height 300,
                            // reference 10 gives (10+20)/40 = 0.75, then 75, so Y = 25.
                            num = (refValue - MinValueReferencia) / diffRef;
                            num3 = num * Height / 3.0;

                            // X divides by the reference list's own count, so a reference list of
                            // a different length is spaced differently from the channel trace
                            // above it.
                            point.X = (float)Width * i / posicoesRefCanal1Graus.Count;
                            point.Y = (float)(Height / 3 - num3);

                            using (Pen pen = new Pen(MainColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, point3, point);
                            }

                            point3 = point;

                            // Reference dots come from the shared picosRef, so the same indexes
                            // are marked in every band that has reference data.
                            var refMin = picosRef.GetMin();
                            for (int j = 0; j < refMin.Count; j++)
                            {
                                if (refMin[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal1Graus.Count * Width - 4f,
                                            Height / 6f - (float)(posicoesRefCanal1Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }

                            var refMax = picosRef.GetMax();
                            for (int j = 0; j < refMax.Count; j++)
                            {
                                if (refMax[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal1Graus.Count * Width - 4f,
                                            Height / 6f - (float)(posicoesRefCanal1Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }
                        }
                    }
                }

                // Band 2 covers the middle third, from Height/3 to 2*Height/3, centred on
                // 3*Height/6.
                if (posicoesCanal2Bytes != null && posicoesCanal2Bytes.Count > 0)
                {
                    PointF point4 = new PointF();
                    PointF point5 = new PointF(0f, 3 * Height / 6);
                    PointF point6 = new PointF(0f, 3 * Height / 6);

                    for (int i = 0; i < posicoesCanal2Bytes.Count; i++)
                    {
                        double toReturn = posicoesCanal2Bytes[i];

                        double num = (toReturn - MinValueOlhos) / diffOlhos;
                        double num3 = num * Height / 3.0;

                        point4.X = (float)Width * i / posicoesCanal2Bytes.Count;
                        // Same scaling as band 1 with the baseline moved down to the bottom of the
                        // middle third.
                        point4.Y = (float)(2 * Height / 3 - num3);

                        // Channel 2 is drawn in orange so it can be told apart from channel 1
                        // (white) and channel 3 (red).
                        e.Graphics.DrawLine(Pens.Orange, point5, point4);
                        point5 = point4;

                        var minList = picosCanal2.GetMin();
                        for (int j = 0; j < minList.Count; j++)
                        {
                            if (minList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    // Dot centre uses 3*Height/6 as the band-2 zero line,
                                    // mirroring band 1 with a one-third downward shift.
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal2Bytes.Count * Width - 4f,
                                            3 * Height / 6f - (float)(posicoesCanal2Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        var maxList = picosCanal2.GetMax();
                        for (int j = 0; j < maxList.Count; j++)
                        {
                            if (maxList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal2Bytes.Count * Width - 4f,
                                            3 * Height / 6f - (float)(posicoesCanal2Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        // Same guard as band 1: reference points stop when the reference list for
                        // channel 2 runs out.
                        if (i < posicoesRefCanal2Graus.Count)
                        {
                            double refValue = posicoesRefCanal2Graus[i];

                            num = (refValue - MinValueReferencia) / diffRef;
                            num3 = num * Height / 3.0;

                            point4.X = (float)Width * i / posicoesRefCanal2Graus.Count;
                            // Reference Y for band 2 is measured up from 2*Height/3, the bottom of
                            // the middle third.
                            point4.Y = (float)(2 * Height / 3 - num3);

                            using (Pen pen = new Pen(MainColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, point6, point4);
                            }

                            point6 = point4;

                            // Still picosRef, so these dots fall on the same indexes as in bands 1
                            // and 3.
                            var refMin = picosRef.GetMin();
                            for (int j = 0; j < refMin.Count; j++)
                            {
                                if (refMin[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal2Graus.Count * Width - 4f,
                                            3 * Height / 6f - (float)(posicoesRefCanal2Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }

                            var refMax = picosRef.GetMax();
                            for (int j = 0; j < refMax.Count; j++)
                            {
                                if (refMax[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal2Graus.Count * Width - 4f,
                                            3 * Height / 6f - (float)(posicoesRefCanal2Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }
                        }
                    }
                }

                // Band 3 covers the bottom third, from 2*Height/3 to Height, centred on
                // 5*Height/6.
                if (posicoesCanal3Bytes != null && posicoesCanal3Bytes.Count > 0)
                {
                    PointF point7 = new PointF();
                    PointF point8 = new PointF(0f, 5 * Height / 6);
                    PointF point9 = new PointF(0f, 5 * Height / 6);

                    for (int i = 0; i < posicoesCanal3Bytes.Count; i++)
                    {
                        double toReturn = posicoesCanal3Bytes[i];

                        double num = (toReturn - MinValueOlhos) / diffOlhos;
                        double num3 = num * Height / 3.0;

                        point7.X = (float)Width * i / posicoesCanal3Bytes.Count;
                        // The baseline is the control's bottom edge; a sample at MinValueOlhos is
                        // drawn at Y = Height, on the outer edge of the background.
                        point7.Y = (float)(Height - num3);

                        // Channel 3 uses a red pen; the reference trace over it still uses
                        // MainColor.
                        e.Graphics.DrawLine(Pens.Red, point8, point7);
                        point8 = point7;

                        var minList = picosCanal3.GetMin();
                        for (int j = 0; j < minList.Count; j++)
                        {
                            if (minList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    // Zero line for band 3 dots is 5*Height/6; with Height 300 a
                                    // sample of 307 sits at 250 - 75 = 175 before the 4-pixel
                                    // centring offset.
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal3Bytes.Count * Width - 4f,
                                            5 * Height / 6f - (float)(posicoesCanal3Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        var maxList = picosCanal3.GetMax();
                        for (int j = 0; j < maxList.Count; j++)
                        {
                            if (maxList[j] == i)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(MainColor))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesCanal3Bytes.Count * Width - 4f,
                                            5 * Height / 6f - (float)(posicoesCanal3Bytes[i] / diffOlhos * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                                }
                            }
                        }

                        // Reference points for band 3 are drawn only for indexes the third
                        // reference list actually holds.
                        if (i < posicoesRefCanal3Graus.Count)
                        {
                            double refValue = posicoesRefCanal3Graus[i];

                            num = (refValue - MinValueReferencia) / diffRef;
                            num3 = num * Height / 3.0;

                            point7.X = (float)Width * i / posicoesRefCanal3Graus.Count;
                            // Same bottom-edge baseline as the channel 3 trace, scaled with the
                            // reference span instead.
                            point7.Y = (float)(Height - num3);

                            using (Pen pen = new Pen(MainColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, point9, point7);
                            }

                            point9 = point7;

                            // The third use of the shared reference peaks; changing picosRef
                            // affects all three bands at once.
                            var refMin = picosRef.GetMin();
                            for (int j = 0; j < refMin.Count; j++)
                            {
                                if (refMin[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal3Graus.Count * Width - 4f,
                                            5 * Height / 6f - (float)(posicoesRefCanal3Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }

                            var refMax = picosRef.GetMax();
                            for (int j = 0; j < refMax.Count; j++)
                            {
                                if (refMax[j] == i)
                                    e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                        new PointF(
                                            (float)i / (float)posicoesRefCanal3Graus.Count * Width - 4f,
                                            5 * Height / 6f - (float)(posicoesRefCanal3Graus[i] / diffRef * Height / 3.0) - 4f
                                        ),
                                        new Size(8, 8)
                                    ));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during drawing is written to the console and swallowed. The rest
                // of that paint is skipped, while the background and anything drawn before the
                // failure stay on screen.
                Console.WriteLine("GraficoUltimaOndaHit OnPaint -> " + ex.ToString());
            }

            // Paired with the SuspendLayout above and placed after the try/catch so it is reached
            // on both the normal and the failing path.
            ResumeLayout();
        }
    }
}
