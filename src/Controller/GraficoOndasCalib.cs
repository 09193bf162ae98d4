/*
 * Draws calibration waveforms in a Windows Forms control. Eight sample series are stored, each
 * paired with a set of peak indices, and OnPaint redraws them all every time the control paints.
 * The upper half of the control shows the horizontal series and the lower half shows the vertical
 * series. Each series is scaled by one of two static value ranges that every instance shares.
 * SetSinalAtual, Clear and ApagaCanaisVerticais replace the stored series and then call
 * Invalidate, and a resize also repaints, because every coordinate comes from the current Width
 * and Height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static TelreVex.Model.HitClass;

namespace TelreVex.Controller
{
    /// <summary>
    /// Each series becomes a polyline: sample i of n goes to X = Width*i/n, and its Y is scaled
    /// into the half of the control that belongs to the series. Peak samples get round 8-pixel
    /// dots.
    /// </summary>
    public sealed class GraficoOndasCalib : Control
    {
        /// <summary>
        /// Upper band series. Each list holds samples, and the Picos after it holds the sample
        /// indices marked as minima and maxima. A list and its Picos must describe the same series,
        /// because OnPaint matches each peak index against positions in that list.
        /// </summary>
        List<double> posicoesCanal1Bytes = new List<double>();
        Picos picosCanal1 = new Picos();
        List<double> posicoesCanal2BytesH = new List<double>();
        Picos picosCanal2Horizontal = new Picos();
        List<double> posicoesCanal3BytesH = new List<double>();
        Picos picosCanal3Horizontal = new Picos();
        List<double> posicoesCabecaHorizontalGraus = new List<double>();
        Picos picosHeadHorizontal = new Picos();

        /// <summary>
        /// Lower band series. These four pairs are the only ones that ApagaCanaisVerticais empties.
        /// </summary>
        List<double> posicoesCanal2BytesV = new List<double>();
        Picos picosCanal2Vertical = new Picos();
        List<double> posicoesCanal3BytesV = new List<double>();
        Picos picosCanal3Vertical = new Picos();
        List<double> posicoesResultanteBytes = new List<double>();
        Picos picosResultanteVertical = new Picos();
        List<double> posicoesCabecaVerticalGraus = new List<double>();
        Picos picosHeadVertical = new Picos();

        /// <summary>
        /// Pen and brush color for the two head traces and for the peak dots of canal 1 and the
        /// resultant. All other lines and dots use fixed White, Orange or Red.
        /// </summary>
        public Color color = Color.White;

        /// <summary>
        /// Static, so every instance of the control shares it. Setting it does not call Invalidate,
        /// so a new range shows only at the next repaint. This range scales every series except the
        /// two head series.
        /// </summary>
        public static double MinValueOlhos { get; set; } = -1024;
        public static double MaxValueOlhos { get; set; } = 1024;

        /// <summary>
        /// Range for the two head series only. With the defaults, 0 maps to the middle of its band:
        /// (0 - -25) / 50 = 0.5.
        /// </summary>
        public static double MinValueReferencia { get; set; } = -25;
        public static double MaxValueReferencia { get; set; } = 25;

        /// <summary>
        /// Double buffering draws off screen and then shows the finished frame, which cuts flicker
        /// from the many DrawLine and FillEllipse calls in each paint.
        /// </summary>
        public GraficoOndasCalib()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.Resize += GraficoOndasCalib_Resize;
        }

        /// <summary>
        /// Every X and Y depends on Width and Height, so after a resize the whole drawing must be
        /// redone at the new scale.
        /// </summary>
        private void GraficoOndasCalib_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Assigns fresh empty lists and Picos instead of clearing the stored ones. The stored
        /// lists are the caller's own objects from SetSinalAtual, so they stay unchanged.
        /// </summary>
        public void Clear()
        {
            posicoesCanal1Bytes = new List<double>();
            picosCanal1 = new Picos();
            posicoesCanal2BytesH = new List<double>();
            picosCanal2Horizontal = new Picos();
            posicoesCanal3BytesH = new List<double>();
            picosCanal3Horizontal = new Picos();
            posicoesCabecaHorizontalGraus = new List<double>();
            picosHeadHorizontal = new Picos();

            posicoesCanal2BytesV = new List<double>();
            picosCanal2Vertical = new Picos();
            posicoesCanal3BytesV = new List<double>();
            picosCanal3Vertical = new Picos();
            posicoesResultanteBytes = new List<double>();
            picosResultanteVertical = new Picos();
            posicoesCabecaVerticalGraus = new List<double>();
            picosHeadVertical = new Picos();
            Invalidate();
        }

        /// <summary>
        /// Stores references to the caller's lists and Picos, not copies. If the caller changes a
        /// list afterwards, the next paint shows the change. All sixteen values are replaced
        /// together with one Invalidate. A list may be null, since OnPaint skips null or empty
        /// lists; passing an empty list hides that series.
        /// </summary>
        public void SetSinalAtual(List<double> posicoesCanal1Bytes, Picos picosCanal1,
            List<double> posicoesCanal2BytesH, Picos picosCanal2Horizontal,
            List<double> posicoesCanal3BytesH, Picos picosCanal3Horizontal,
            List<double> posicoesCabecaHorizontalGraus, Picos picosHeadHorizontal,
            List<double> posicoesCanal2BytesV, Picos picosCanal2Vertical,
            List<double> posicoesCanal3BytesV, Picos picosCanal3Vertical,
            List<double> posicoesResultanteBytes, Picos picosResultanteVertical,
            List<double> posicoesCabecaVerticalGraus, Picos picosHeadVertical)

        {
            this.posicoesCanal1Bytes = posicoesCanal1Bytes;
            this.picosCanal1 = picosCanal1;

            this.posicoesCanal2BytesH = posicoesCanal2BytesH;
            this.picosCanal2Horizontal = picosCanal2Horizontal;

            this.posicoesCanal3BytesH = posicoesCanal3BytesH;
            this.picosCanal3Horizontal = picosCanal3Horizontal;

            this.posicoesCabecaHorizontalGraus = posicoesCabecaHorizontalGraus;
            this.picosHeadHorizontal = picosHeadHorizontal;


            this.posicoesCanal2BytesV = posicoesCanal2BytesV;
            this.picosCanal2Vertical = picosCanal2Vertical;

            this.posicoesCanal3BytesV = posicoesCanal3BytesV;
            this.picosCanal3Vertical = picosCanal3Vertical;

            this.posicoesResultanteBytes = posicoesResultanteBytes;
            this.picosResultanteVertical = picosResultanteVertical;

            this.posicoesCabecaVerticalGraus = posicoesCabecaVerticalGraus;
            this.picosHeadVertical = picosHeadVertical;

            Invalidate();
        }

        /// <summary>
        /// Empties only the four lower band series and repaints. The upper band keeps its canal 1,
        /// canal 2, canal 3 and head horizontal data.
        /// </summary>
        public void ApagaCanaisVerticais()
        {
            posicoesCanal2BytesV = new List<double>();
            picosCanal2Vertical = new Picos();
            posicoesCanal3BytesV = new List<double>();
            picosCanal3Vertical = new Picos();
            posicoesResultanteBytes = new List<double>();
            picosResultanteVertical = new Picos();
            posicoesCabecaVerticalGraus = new List<double>();
            picosHeadVertical = new Picos();
            Invalidate();
        }
        /// <summary>
        /// Builds a closed path from four quarter-circle arcs. Each arc sits in a diameter-sized
        /// square placed in one corner of bounds, and GraphicsPath joins consecutive arcs with
        /// straight edges. Example: bounds (1,1,98,48) and radius 12 give diameter 24, so the arc
        /// boxes sit at X 1 or 75 and Y 1 or 25. The returned GraphicsPath is new and belongs to
        /// the caller.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A radius of 0 would give a zero-sized arc box, so a plain rectangle path is returned
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            // Only X moves, so the box keeps the top Y from the first arc. The arc starts at 270
            // degrees, which is the top edge.
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            // Y moves down while X stays at the right, giving the bottom-right box.
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            // Only X is reset, and Y stays at the bottom from the previous step.
            path.AddArc(arc, 90, 90);

            // Closing the figure adds the left edge, from the end of the bottom-left arc back to
            // the start of the top-left arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Draws the background, then head horizontal, canal 1, canal 2 H, canal 3 H, head
        /// vertical, resultant, canal 2 V and canal 3 V, in that order. Later series overdraw
        /// earlier ones where they cross.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Antialiasing smooths the rounded background, the polylines and the peak dots.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Paired with ResumeLayout after the try/catch, so layout of this control is suspended
            // while the series are drawn.
            this.SuspendLayout();

            try
            {
                // Inset by one pixel on every side, hence the size Width-2 by Height-2.
                Rectangle rectangle = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));
                using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(78, 78, 98)))
                {
                    // Fills the rounded background before any trace, so every line is drawn on top
                    // of it.
                    e.Graphics.FillPath(solidBrush, RoundedRect(rectangle, 12));
                }

                // Scaling used by every series: (v - Min) / range gives 0..1, times Height/2 gives
                // pixels, and Y = band bottom minus pixels. The band bottom is Height/2 for the
                // upper band and Height for the lower band. Example: Height 200 with range
                // -1024..1024 maps v=0 to 50 pixels, so Y=50 above and Y=150 below, and v=1024
                // maps to Y=0. Values outside the range are not clamped and land outside their
                // band.
                double variacaoOlhos = MaxValueOlhos - MinValueOlhos;
                double variacaoReferencia = MaxValueReferencia - MinValueReferencia;


                // Head horizontal trace, in the upper band with the reference range and the color
                // field.
                if (this.posicoesCabecaHorizontalGraus != null && this.posicoesCabecaHorizontalGraus.Count > 0)
                {
                    PointF pointFCabecaHorizontal = new PointF();
                    // The start point is the middle of the upper band, where a mid-range value
                    // lands. Sample 0 has X=0, so the first segment is a vertical stroke on the
                    // left edge from that middle to the first sample.
                    PointF pointFCabecaHorizontalAnterior = new PointF(0, this.Height / 4);
                    for (int iCabeca = 0; iCabeca < posicoesCabecaHorizontalGraus.Count; iCabeca++)
                    {
                        double valorCanalReferenciaCabecaH = posicoesCabecaHorizontalGraus[iCabeca];
                        double valorCanalLogCabecaH = ((valorCanalReferenciaCabecaH - MinValueReferencia) / (variacaoReferencia));
                        double valorCanalPixelCabecaH = (valorCanalLogCabecaH * this.Height) / 2;

                        // Width is cast to float before multiplying, so no integer truncation
                        // happens. Example: Width 200 and 4 samples give X 0, 50, 100 and 150. The
                        // last sample sits at Width*(n-1)/n, short of the right edge.
                        pointFCabecaHorizontal.X = (float)this.Width * iCabeca / posicoesCabecaHorizontalGraus.Count;
                        // Height / (2) is integer division, so for an odd Height the band bottom
                        // rounds down (201 gives 100).
                        pointFCabecaHorizontal.Y = (float)(this.Height / (2) - valorCanalPixelCabecaH);

                        // A new pen is created and disposed for every segment.
                        using (Pen pen = new Pen(this.color, 1f))
                        {
                            e.Graphics.DrawLine(pen, pointFCabecaHorizontalAnterior, pointFCabecaHorizontal);
                        }

                        // PointF is a struct, so this copies the value. Changing
                        // pointFCabecaHorizontal in the next iteration leaves the previous point
                        // intact.
                        pointFCabecaHorizontalAnterior = pointFCabecaHorizontal;

                        // For each sample, every minimum index is scanned. A match draws an 8x8
                        // dot whose top-left is offset by 4, centering it on the sample point. A
                        // duplicate index draws the same dot again, and an index outside
                        // 0..Count-1 never matches. Work grows as samples times peaks.
                        for (int iMinMax = 0; iMinMax < picosHeadHorizontal.GetMin().Count; iMinMax++)
                        {
                            if (picosHeadHorizontal.GetMin()[iMinMax] == iCabeca)
                            {
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    iCabeca / (float)posicoesCabecaHorizontalGraus.Count * this.Width - 4,
                                    this.Height / 2f - (float)(((posicoesCabecaHorizontalGraus[iCabeca] - MinValueReferencia) / (variacaoReferencia)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                            }
                        }
                        // Maxima get the same white dot as minima, so the two look alike on
                        // screen.
                        for (int iMinMax = 0; iMinMax < picosHeadHorizontal.GetMax().Count; iMinMax++)
                        {
                            if (picosHeadHorizontal.GetMax()[iMinMax] == iCabeca)
                            {
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    iCabeca / (float)posicoesCabecaHorizontalGraus.Count * this.Width - 4,
                                    this.Height / 2f - (float)(((posicoesCabecaHorizontalGraus[iCabeca] - MinValueReferencia) / (variacaoReferencia)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                            }
                        }

                    }
                }


                // Canal 1, in the upper band with the Olhos range: a white line with peak dots in
                // the color field.
                if (this.posicoesCanal1Bytes != null && this.posicoesCanal1Bytes.Count > 0)
                {
                    PointF pointF1 = new PointF();
                    // Same start point as the head trace: the middle of the upper band at the left
                    // edge.
                    PointF pointFAnterior = new PointF(0, this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesCanal1Bytes.Count; bytesIndex++)
                    {
                        double valorPalpebraLinear = posicoesCanal1Bytes[bytesIndex];
                        double valorPalpebraLogaritmo = ((valorPalpebraLinear - MinValueOlhos) / (variacaoOlhos));
                        double valorPalpebraPixel = (valorPalpebraLogaritmo * this.Height) / 2;

                        pointF1.X = (float)this.Width * bytesIndex / posicoesCanal1Bytes.Count;
                        pointF1.Y = (float)(this.Height / 2 - valorPalpebraPixel);

                        e.Graphics.DrawLine(Pens.White, pointFAnterior, pointF1);

                        pointFAnterior = pointF1;


                        // A new solid brush in the color field is created and disposed for each
                        // matched dot.
                        for (int iMinMax = 0; iMinMax < picosCanal1.GetMin().Count; iMinMax++)
                        {
                            if (picosCanal1.GetMin()[iMinMax] == bytesIndex)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(this.color))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal1Bytes.Count * this.Width - 4,
                                    this.Height / 2f - (float)(((posicoesCanal1Bytes[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                                }
                            }
                        }
                        // Maxima use the same brush color and size as minima.
                        for (int iMinMax = 0; iMinMax < picosCanal1.GetMax().Count; iMinMax++)
                        {
                            if (picosCanal1.GetMax()[iMinMax] == bytesIndex)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(this.color))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal1Bytes.Count * this.Width - 4,
                                    this.Height / 2f - (float)(((posicoesCanal1Bytes[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                                }
                            }
                        }

                    }
                }

                // Canal 2 H: an orange line in the upper band with the Olhos range and white peak
                // dots.
                if (this.posicoesCanal2BytesH != null && this.posicoesCanal2BytesH.Count > 0)
                {
                    PointF pointF2EnvelopeH = new PointF();
                    PointF pointF2EnvelopeHAnterior = new PointF(0, this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesCanal2BytesH.Count; bytesIndex++)
                    {
                        double valorHitEnvelopeLinear = posicoesCanal2BytesH[bytesIndex];
                        double valorHitEnvelopeLogaritmo = ((valorHitEnvelopeLinear - MinValueOlhos) / (variacaoOlhos));
                        double valorHitEnvelopePixel = (valorHitEnvelopeLogaritmo * this.Height) / 2;

                        pointF2EnvelopeH.X = (float)this.Width * bytesIndex / posicoesCanal2BytesH.Count;
                        pointF2EnvelopeH.Y = (float)(this.Height / 2 - valorHitEnvelopePixel);

                        e.Graphics.DrawLine(Pens.Orange, pointF2EnvelopeHAnterior, pointF2EnvelopeH);

                        pointF2EnvelopeHAnterior = pointF2EnvelopeH;

                        // The dot Y repeats the line's scaling, so each dot sits on the orange
                        // trace.
                        for (int iMinMax = 0; iMinMax < picosCanal2Horizontal.GetMin().Count; iMinMax++)
                        {
                            if (picosCanal2Horizontal.GetMin()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal2BytesH.Count * this.Width - 4,
                                    this.Height / 2 - (float)(((posicoesCanal2BytesH[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                        }
                        // Maxima of canal 2 H, drawn the same way as the minima.
                        for (int iMinMax = 0; iMinMax < picosCanal2Horizontal.GetMax().Count; iMinMax++)
                        {
                            if (picosCanal2Horizontal.GetMax()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal2BytesH.Count * this.Width - 4,
                                    this.Height / 2 - (float)(((posicoesCanal2BytesH[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                        }
                    }
                }

                // Canal 3 H: a red line in the upper band, drawn from the negated sample, which
                // mirrors it about the middle of the range. Example: Height 200 and range
                // -1024..1024 take 512 to -512, then 0.25, then 25 pixels, giving Y=75; without
                // negation it would be Y=25.
                if (this.posicoesCanal3BytesH != null && this.posicoesCanal3BytesH.Count > 0)
                {
                    PointF pointF3EnvelopeH = new PointF();
                    PointF pointF3EnvelopeHAnterior = new PointF(0, this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesCanal3BytesH.Count; bytesIndex++)
                    {
                        double valorPalpebraLinearNegativo = -posicoesCanal3BytesH[bytesIndex];
                        double valorHitEnvelopeLogaritmo = ((valorPalpebraLinearNegativo - MinValueOlhos) / (variacaoOlhos));
                        double valorHitEnvelopePixel = (valorHitEnvelopeLogaritmo * this.Height) / 2;

                        pointF3EnvelopeH.X = (float)this.Width * bytesIndex / posicoesCanal3BytesH.Count;
                        pointF3EnvelopeH.Y = (float)(this.Height / 2 - valorHitEnvelopePixel);

                        e.Graphics.DrawLine(Pens.Red, pointF3EnvelopeHAnterior, pointF3EnvelopeH);
                        pointF3EnvelopeHAnterior = pointF3EnvelopeH;

                        for (int iMinMax = 0; iMinMax < picosCanal3Horizontal.GetMin().Count; iMinMax++)
                        {
                            // The dot uses the negated sample too, so it lands on the mirrored red
                            // trace and not where the raw value would be.
                            if (picosCanal3Horizontal.GetMin()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal3BytesH.Count * this.Width - 4,
                                    this.Height / 2 - (float)(((-posicoesCanal3BytesH[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4//Invertido nas verticais
                                    ), new SizeF(8, 8)));
                        }
                        // Maxima indices come from the raw series but are drawn at the mirrored
                        // position, so on screen a maximum can appear as a low point.
                        for (int iMinMax = 0; iMinMax < picosCanal3Horizontal.GetMax().Count; iMinMax++)
                        {
                            if (picosCanal3Horizontal.GetMax()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal3BytesH.Count * this.Width - 4,
                                    this.Height / 2 - (float)(((-posicoesCanal3BytesH[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4//Invertido nas verticais
                                    ), new SizeF(8, 8)));
                        }
                    }
                }

                // Head vertical trace, in the lower band: same reference range and color as the
                // head horizontal trace, but Y is measured up from Height.
                if (this.posicoesCabecaVerticalGraus != null && this.posicoesCabecaVerticalGraus.Count > 0)
                {
                    PointF pointFCabecaVertical = new PointF();
                    // 3*Height/4 is integer arithmetic (Height 200 gives 150). It is the middle of
                    // the lower band, where a mid-range value lands.
                    PointF pointFCabecaVerticalAnterior = new PointF(0, 3 * this.Height / 4);
                    for (int iCabeca = 0; iCabeca < posicoesCabecaVerticalGraus.Count; iCabeca++)
                    {
                        double valorCanalReferenciaCabecaV = posicoesCabecaVerticalGraus[iCabeca];
                        double valorCanalLogCabecaV = ((valorCanalReferenciaCabecaV - MinValueReferencia) / variacaoReferencia);
                        double valorCanalPixelzCabecaV = (valorCanalLogCabecaV * this.Height) / 2;

                        pointFCabecaVertical.X = (float)this.Width * iCabeca / posicoesCabecaVerticalGraus.Count;
                        // Subtracting from Height puts the minimum of the range on the bottom edge
                        // and the maximum at Height/2.
                        pointFCabecaVertical.Y = (float)(this.Height - valorCanalPixelzCabecaV);

                        using (Pen pen = new Pen(this.color, 1f))
                        {
                            e.Graphics.DrawLine(pen, pointFCabecaVerticalAnterior, pointFCabecaVertical);
                        }
                        pointFCabecaVerticalAnterior = pointFCabecaVertical;

                        // Minima dots for the head vertical trace, placed with the lower band
                        // formula.
                        for (int iMinMax = 0; iMinMax < picosHeadVertical.GetMin().Count; iMinMax++)
                        {
                            if (picosHeadVertical.GetMin()[iMinMax] == iCabeca)
                            {
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    iCabeca / (float)posicoesCabecaVerticalGraus.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesCabecaVerticalGraus[iCabeca] - MinValueReferencia) / (variacaoReferencia)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                            }
                        }
                        // Maxima dots, same white 8-pixel dot as the minima.
                        for (int iMinMax = 0; iMinMax < picosHeadVertical.GetMax().Count; iMinMax++)
                        {
                            if (picosHeadVertical.GetMax()[iMinMax] == iCabeca)
                            {
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    iCabeca / (float)posicoesCabecaVerticalGraus.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesCabecaVerticalGraus[iCabeca] - MinValueReferencia) / (variacaoReferencia)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                            }
                        }
                    }
                }

                // Resultant: a white line in the lower band with the Olhos range. Its peak dots
                // use the color field, like canal 1 does in the upper band.
                if (this.posicoesResultanteBytes != null && this.posicoesResultanteBytes.Count > 0)
                {
                    PointF pointFResultanteBytes = new PointF();
                    // Starts from the middle of the lower band at the left edge.
                    PointF pointFResultanteBytesAnterior = new PointF(0, 3 * this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesResultanteBytes.Count; bytesIndex++)
                    {
                        double valorResultanteVertical = posicoesResultanteBytes[bytesIndex];
                        double valorResultanteVerticalLog = ((valorResultanteVertical - MinValueOlhos) / (variacaoOlhos));
                        double valorResultanteVerticalPixel = (valorResultanteVerticalLog * this.Height) / 2;


                        pointFResultanteBytes.X = (float)this.Width * bytesIndex / posicoesResultanteBytes.Count;
                        pointFResultanteBytes.Y = (float)(this.Height - valorResultanteVerticalPixel);

                        e.Graphics.DrawLine(Pens.White, pointFResultanteBytesAnterior, pointFResultanteBytes);

                        pointFResultanteBytesAnterior = pointFResultanteBytes;


                        // A new brush in the color field is created and disposed for each matched
                        // minimum.
                        for (int iMinMax = 0; iMinMax < picosResultanteVertical.GetMin().Count; iMinMax++)
                        {
                            if (picosResultanteVertical.GetMin()[iMinMax] == bytesIndex)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(this.color))
                                {
                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesResultanteBytes.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesResultanteBytes[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                                }
                            }
                        }
                        // Maxima are drawn identically to minima.
                        for (int iMinMax = 0; iMinMax < picosResultanteVertical.GetMax().Count; iMinMax++)
                        {
                            if (picosResultanteVertical.GetMax()[iMinMax] == bytesIndex)
                            {
                                using (SolidBrush solidBrush = new SolidBrush(this.color))
                                {

                                    e.Graphics.FillEllipse(solidBrush, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesResultanteBytes.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesResultanteBytes[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                                }
                            }
                        }

                    }
                }

                // Canal 2 V: an orange line in the lower band with the Olhos range and white dots.
                if (this.posicoesCanal2BytesV != null && this.posicoesCanal2BytesV.Count > 0)
                {
                    PointF pointF2EnvelopeV = new PointF();
                    PointF pointF2EnvelopeVAnterior = new PointF(0, 3 * this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesCanal2BytesV.Count; bytesIndex++)
                    {
                        double valorHitEnvelopeLinear = posicoesCanal2BytesV[bytesIndex];
                        double valorHitEnvelopeLogaritmo = ((valorHitEnvelopeLinear - MinValueOlhos) / (variacaoOlhos));
                        double valorHitEnvelopePixel = (valorHitEnvelopeLogaritmo * this.Height) / 2;

                        pointF2EnvelopeV.X = (float)this.Width * bytesIndex / posicoesCanal2BytesV.Count;
                        pointF2EnvelopeV.Y = (float)(this.Height - valorHitEnvelopePixel);

                        e.Graphics.DrawLine(Pens.Orange, pointF2EnvelopeVAnterior, pointF2EnvelopeV);

                        pointF2EnvelopeVAnterior = pointF2EnvelopeV;

                        // Each dot's Y repeats the lower band scaling of the line point.
                        for (int iMinMax = 0; iMinMax < picosCanal2Vertical.GetMin().Count; iMinMax++)
                        {
                            if (picosCanal2Vertical.GetMin()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal2BytesV.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesCanal2BytesV[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                        }
                        // Maxima use the same white dot.
                        for (int iMinMax = 0; iMinMax < picosCanal2Vertical.GetMax().Count; iMinMax++)
                        {
                            if (picosCanal2Vertical.GetMax()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal2BytesV.Count * this.Width - 4,
                                    this.Height - (float)(((posicoesCanal2BytesV[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4
                                    ), new SizeF(8, 8)));
                        }
                    }
                }


                // Canal 3 V: a red line in the lower band, drawn from the negated sample, which
                // mirrors it about the middle of the range, like canal 3 H.
                if (this.posicoesCanal3BytesV != null && this.posicoesCanal3BytesV.Count > 0)
                {
                    PointF pointF3EnvelopeV = new PointF();
                    PointF pointF3EnvelopeVAnterior = new PointF(0, 3 * this.Height / 4);
                    for (int bytesIndex = 0; bytesIndex < posicoesCanal3BytesV.Count; bytesIndex++)
                    {
                        // Negation happens before scaling. With the default symmetric range, a
                        // sample of 0 still maps to the middle of the band.
                        double valorPalpebraLinear = -posicoesCanal3BytesV[bytesIndex];
                        double valorHitEnvelopeLogaritmo = ((valorPalpebraLinear - MinValueOlhos) / (variacaoOlhos));
                        double valorHitEnvelopePixel = (valorHitEnvelopeLogaritmo * this.Height) / 2;

                        pointF3EnvelopeV.X = (float)this.Width * bytesIndex / posicoesCanal3BytesV.Count;
                        pointF3EnvelopeV.Y = (float)(this.Height - valorHitEnvelopePixel);

                        e.Graphics.DrawLine(Pens.Red, pointF3EnvelopeVAnterior, pointF3EnvelopeV);

                        pointF3EnvelopeVAnterior = pointF3EnvelopeV;

                        // Minima dots use the negated value, so they sit on the red trace.
                        for (int iMinMax = 0; iMinMax < picosCanal3Vertical.GetMin().Count; iMinMax++)
                        {
                            if (picosCanal3Vertical.GetMin()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal3BytesV.Count * this.Width - 4,
                                    this.Height - (float)(((-posicoesCanal3BytesV[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4 //Invertido nas verticais
                                    ), new SizeF(8, 8)));
                        }
                        // Maxima dots are mirrored the same way.
                        for (int iMinMax = 0; iMinMax < picosCanal3Vertical.GetMax().Count; iMinMax++)
                        {
                            if (picosCanal3Vertical.GetMax()[iMinMax] == bytesIndex)
                                e.Graphics.FillEllipse(Brushes.White, new RectangleF(
                                    new PointF(
                                    bytesIndex / (float)posicoesCanal3BytesV.Count * this.Width - 4,
                                    this.Height - (float)(((-posicoesCanal3BytesV[bytesIndex] - MinValueOlhos) / (variacaoOlhos)) * this.Height / 2) - 4 //Invertido nas verticais
                                    ), new SizeF(8, 8)));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception while drawing is written to the console and swallowed. Series
                // drawn before the failure stay on screen, and the rest are skipped for this paint
                // only. The next Invalidate tries all of them again.
                Console.WriteLine("GraficoUltimaOndaHit OnPaint -> " + exception.ToString());
            }
            // Reached after a normal finish and after a caught exception, so the SuspendLayout
            // from the start of OnPaint is always matched.
            this.ResumeLayout();
        }
    }
}
