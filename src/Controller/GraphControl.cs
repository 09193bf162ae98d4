/*
 * Draws a scrolling strip chart of three channels plus a reference trace, stacked in three
 * horizontal bands on a rounded dark panel. Callers push one sample per channel through AddValue,
 * which appends to four parallel lists and trims them to a window sized by dataCount. AddValue
 * does not repaint, so new samples appear on the next invalidation. OnPaint walks the lists from
 * newest to oldest and maps each value from the shared minValue..maxValue range into its band. The
 * mouse wheel narrows or widens that range and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelreVex.Controller
{
	public class GraphControl : Control
	{
		/// <summary>
		/// Value range shared by every band: minValue maps to a band's bottom edge and maxValue to
		/// its top, and values outside it draw past the band.
		/// </summary>
		public float minValue, maxValue;
		/// <summary>
		/// Number of horizontal steps across the control; it sets both the pixel spacing in OnPaint
		/// and how many samples AddValue keeps.
		/// </summary>
		public int dataCount;
		public Color MainColor = Color.White;
		private readonly List<float> valuesPosicaoCanal1 = new();
		private readonly List<float> valuesPosicaoCanal2 = new();
		private readonly List<float> valuesPosicaoCanal3 = new();
		private readonly List<float> valuesPosicaoReferencia = new();

		public GraphControl()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			Resize += GraphControl_Resize;
			MouseWheel += GraphControl_MouseWheel;
		}

		/// <summary>
		/// Each wheel notch (Delta 120) moves both limits inward by 2, zooming in, and scrolling
		/// the other way widens the range; for example 0..100 becomes 2..98. The step is skipped
		/// when maxValue would no longer exceed minValue, but the control still repaints.
		/// </summary>
		private void GraphControl_MouseWheel(object sender, MouseEventArgs e)
		{
			if (maxValue - (e.Delta / 60f) > minValue + (e.Delta / 60f))
			{
				maxValue -= (e.Delta / 60f);
				minValue += (e.Delta / 60f);
			}
			Invalidate();
		}

		private void GraphControl_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		public void AddValue(float posicaoCanal1, float posicaoCanal2, float posicaoCanal3, float referencia)
		{
			valuesPosicaoCanal1.Add(posicaoCanal1);
			valuesPosicaoCanal2.Add(posicaoCanal2);
			valuesPosicaoCanal3.Add(posicaoCanal3);
			valuesPosicaoReferencia.Add(referencia);
			// Once the lists exceed dataCount + 3 entries, the oldest are dropped so that
			// dataCount + 1 remain; with dataCount 100, the 104th sample trims 3 and leaves 101.
			if (valuesPosicaoCanal1.Count > dataCount + 3 && valuesPosicaoCanal2.Count > dataCount + 3 && valuesPosicaoCanal3.Count > dataCount + 3 && valuesPosicaoReferencia.Count > dataCount + 3)
			{
				int val = valuesPosicaoCanal1.Count;
				valuesPosicaoCanal1.RemoveRange(0, val - dataCount - 1);
				val = valuesPosicaoCanal2.Count;
				valuesPosicaoCanal2.RemoveRange(0, val - dataCount - 1);
				val = valuesPosicaoCanal3.Count;
				valuesPosicaoCanal3.RemoveRange(0, val - dataCount - 1);
				val = valuesPosicaoReferencia.Count;
				valuesPosicaoReferencia.RemoveRange(0, val - dataCount - 1);
			}
		}

		/// <summary>
		/// Builds the outline of bounds with quarter-circle corners of diameter 2 * radius, and
		/// CloseFigure joins the arcs with straight edges; a radius of 0 returns a plain rectangle.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath RoundedRect(Rectangle bounds, int radius)
		{
			int diameter = radius * 2;
			Size size = new(diameter, diameter);
			Rectangle arc = new(bounds.Location, size);
			System.Drawing.Drawing2D.GraphicsPath path = new();

			if (radius == 0)
			{
				path.AddRectangle(bounds);
				return path;
			}

			path.AddArc(arc, 180, 90);               // top left arc  
			arc.X = bounds.Right - diameter;
			path.AddArc(arc, 270, 90);               // top right arc  
			arc.Y = bounds.Bottom - diameter;
			path.AddArc(arc, 0, 90);                 // bottom right arc  
			arc.X = bounds.Left;
			path.AddArc(arc, 90, 90);                // bottom left arc 

			path.CloseFigure();
			return path;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			SuspendLayout();
			Rectangle borda = new(new Point(1, 1), new Size(Width - 2, Height - 2));
			using (SolidBrush b = new(Color.FromArgb(78, 78, 98)))
			{
				e.Graphics.FillPath(b, RoundedRect(borda, 12));
			}
			float distanceX = (float)Width / (float)dataCount;
			float height = maxValue - minValue;
			float[] pattern = { 1, 2 };
			Pen p = new(Color.FromArgb(30, 255, 255, 255), 1) { DashPattern = pattern };
			e.Graphics.DrawLine(p, 0, Height / 3, Width, Height / 3);
			e.Graphics.DrawLine(p, 0, 2 * Height / 3, Width, 2 * Height / 3);
			p.Dispose();
			PointF pontoNew1 = new();
			PointF pontoNew2 = new();
			PointF pontoNew3 = new();
			// Each trace starts at the right edge halfway down its band (1/6, 3/6 and 5/6 of the
			// height), and the reference starts with channel 1.
			PointF pontoOld4 = new(Width, Height / 6);
			PointF pontoOld5 = new(Width, 3 * Height / 6);
			PointF pontoOld6 = new(Width, 5 * Height / 6);
			PointF pontoNew6 = new();
			PointF pontoOld7 = new(Width, Height / 6);
			try
			{
				// Walks from the newest sample (d = 0) back toward the start of the lists,
				// stopping before index 0; d counts steps leftwards.
				for (int i = valuesPosicaoReferencia.Count - 1, d = 0; i > 0; i--, d++)
				{
					var posicaoCanal = valuesPosicaoCanal2.Count > i ? valuesPosicaoCanal2[i] : 0;
					// With Height 300 and range 0..100, a value of 50 normalizes to 0.5 of the 100
					// px band, so channel 2 sits at y = 200 - 50 = 150.
					float posicaoNormalized = (posicaoCanal - minValue) / height;
					float posicaoPixel = posicaoNormalized * (Height / 3);
					// The newest sample lands at (dataCount + 1) * distanceX, one step past the
					// right edge, and each older sample lands one step further left.
					pontoNew2.X = (float)(dataCount - d + 1) * distanceX;
					pontoNew2.Y = 2 * Height / 3 - (posicaoPixel);
					e.Graphics.DrawLine(Pens.White, pontoOld5, pontoNew2);
					pontoOld5 = pontoNew2;

					posicaoCanal = valuesPosicaoCanal3.Count > i ? valuesPosicaoCanal3[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * (Height / 3);
					pontoNew3.X = (float)(dataCount - d + 1) * distanceX;
					pontoNew3.Y = Height - (posicaoPixel);
					e.Graphics.DrawLine(Pens.White, pontoOld6, pontoNew3);
					pontoOld6 = pontoNew3;

					// The reference shares the top band with channel 1 but is drawn in MainColor,
					// while the channels use white.
					posicaoCanal = valuesPosicaoReferencia.Count > i ? valuesPosicaoReferencia[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * (Height / 3);
					pontoNew6.X = (dataCount - d + 1) * distanceX;
					pontoNew6.Y = Height / 3 - (posicaoPixel);
					using (Pen pen = new(MainColor))
					{
						e.Graphics.DrawLine(pen, pontoOld7, pontoNew6);
					}
					pontoOld7 = pontoNew6;

					posicaoCanal = valuesPosicaoCanal1.Count > i ? valuesPosicaoCanal1[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * (Height / 3);
					pontoNew1.X = (float)(dataCount - d + 1) * distanceX;
					pontoNew1.Y = Height / 3 - (posicaoPixel);
					e.Graphics.DrawLine(Pens.White, pontoOld4, pontoNew1);
					pontoOld4 = pontoNew1;
				}
				e.Graphics.DrawString("CH (1-2)", new Font("Arial", 8), Brushes.White, new PointF(15, Height / 3 - 17));
				e.Graphics.DrawString("OE (6-2)", new Font("Arial", 8), Brushes.White, new PointF(15, 2 * Height / 3 - 17));
				e.Graphics.DrawString("OD (6-1)", new Font("Arial", 8), Brushes.White, new PointF(15, Height - 17));
				using (SolidBrush d = new(MainColor))
				{
					e.Graphics.DrawString("REF", new Font("Arial", 8), d, new PointF(15, 5));
				}
				string maxValueTexto = ((int)maxValue).ToString();
				string minValueTexto = ((int)minValue).ToString();
				Font connectedFont = new Font("Arial", 10);
				Font indicadoresFont = new("Arial", 7);

				SizeF sizeMaxValue = e.Graphics.MeasureString(maxValueTexto, indicadoresFont);
				SizeF sizeMinValue = e.Graphics.MeasureString(minValueTexto, indicadoresFont);

				// Each band gets the max label at its top edge and the min label just above its
				// bottom edge, with both limits truncated to whole numbers.
				e.Graphics.DrawString(maxValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMaxValue.Width - 10, 1));
				e.Graphics.DrawString(minValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMinValue.Width - 10, Height / 3f - sizeMinValue.Height));

				e.Graphics.DrawString(maxValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMaxValue.Width - 10, Height / 3f + 1));
				e.Graphics.DrawString(minValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMinValue.Width - 10, 2f * Height / 3f - sizeMinValue.Height));

				e.Graphics.DrawString(maxValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMaxValue.Width - 10, 2f * Height / 3f + 1));
				e.Graphics.DrawString(minValueTexto + " -", indicadoresFont, Brushes.White, new PointF(Width - sizeMinValue.Width - 10, Height - sizeMinValue.Height));
			}
			catch (Exception ex)
			{
				// An exception ends the remaining drawing and is written to the console, leaving
				// whatever was already painted.
				Console.WriteLine(ex.ToString());
			}
			ResumeLayout();
		}
	}
}
