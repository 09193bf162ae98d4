/*
 * Draws a three-band strip chart of three channels in white on a rounded dark panel, with no
 * reference trace, wheel zoom or range labels. AddValue appends one sample per channel and trims
 * old ones, while OnPaint maps each value from minValue..maxValue into its band, from the right
 * edge leftwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace TelreVex.Controller
{
	public class GraphControlCalib : Control
	{
		/// <summary>
		/// Range mapped onto each band: minValue reaches the band's bottom edge and maxValue its
		/// top.
		/// </summary>
		public float minValue, maxValue;
		public int dataCount;
		public Color MainColor = Color.White;
		private readonly List<float> valuesPosicaoCanal1 = new();
		private readonly List<float> valuesPosicaoCanal2 = new();
		private readonly List<float> valuesPosicaoCanal3 = new();

		public GraphControlCalib()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			Resize += GraphControl_Resize;
		}

		private void GraphControl_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		public void AddValue(float posicaoCanal1, float posicaoCanal2, float posicaoCanal3)
		{
			valuesPosicaoCanal1.Add(posicaoCanal1);
			valuesPosicaoCanal2.Add(posicaoCanal2);
			valuesPosicaoCanal3.Add(posicaoCanal3);
			// Once more than dataCount + 3 samples are held, exactly 3 are removed from the front
			// of each list; with dataCount 100, the 104th sample brings the count back to 101.
			if (valuesPosicaoCanal1.Count > dataCount + 3 && valuesPosicaoCanal2.Count > dataCount + 3 && valuesPosicaoCanal3.Count > dataCount + 3)
			{
				valuesPosicaoCanal1.RemoveRange(0, 3);
				valuesPosicaoCanal2.RemoveRange(0, 3);
				valuesPosicaoCanal3.RemoveRange(0, 3);
			}
		}

		/// <summary>
		/// Outline with quarter-circle corners of diameter 2 * radius; a radius of 0 gives a plain
		/// rectangle.
		/// </summary>
		private GraphicsPath RoundedRect(Rectangle bounds, int radius)
		{
			int diameter = radius * 2;
			Size size = new(diameter, diameter);
			Rectangle arc = new(bounds.Location, size);
			GraphicsPath path = new();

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
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			SuspendLayout();
			Rectangle borda = new(new Point(1, 1), new Size(Width - 2, Height - 2));
			using (SolidBrush b = new(Color.FromArgb(78, 78, 98)))
			{
				e.Graphics.FillPath(b, RoundedRect(borda, 12));
			}
			// Horizontal pixel gap between consecutive samples, so that dataCount steps span the
			// width.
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
			// Traces for channels 1, 2 and 3 start at the right edge, halfway down the top, middle
			// and bottom band.
			PointF pontoOld4 = new(Width, Height / 6);
			PointF pontoOld5 = new(Width, 3 * Height / 6);
			PointF pontoOld6 = new(Width, 5 * Height / 6);
			try
			{
				// Channel 1's count bounds the loop, and the other lists fall back to 0 at an
				// index they lack; drawing stops before index 0.
				for (int i = valuesPosicaoCanal1.Count - 1, d = 0; i > 0; i--, d++)
				{
					var posicaoCanal = valuesPosicaoCanal2.Count > i ? valuesPosicaoCanal2[i] : 0;
					float posicaoNormalized = (posicaoCanal - minValue) / height;
					float posicaoPixel = posicaoNormalized * (Height / 3);
					// The newest sample (d = 0) lands one step past the right edge, and each older
					// sample lands one step further left.
					pontoNew2.X = (dataCount - d + 1) * distanceX;
					pontoNew2.Y = 2 * Height / 3 - (posicaoPixel);
					e.Graphics.DrawLine(Pens.White, pontoOld5, pontoNew2);
					pontoOld5 = pontoNew2;

					posicaoCanal = valuesPosicaoCanal3.Count > i ? valuesPosicaoCanal3[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * (Height / 3);
					pontoNew3.X = (dataCount - d + 1) * distanceX;
					pontoNew3.Y = Height - (posicaoPixel);
					e.Graphics.DrawLine(Pens.White, pontoOld6, pontoNew3);
					pontoOld6 = pontoNew3;

					posicaoCanal = valuesPosicaoCanal1.Count > i ? valuesPosicaoCanal1[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * (Height / 3);
					pontoNew1.X = (dataCount - d + 1) * distanceX;
					// Channel 1 is drawn in the top band: a value at minValue sits on the first
					// separator at Height / 3, and a value at maxValue sits at the top.
					pontoNew1.Y = Height / 3 - posicaoPixel;
					e.Graphics.DrawLine(Pens.White, pontoOld4, pontoNew1);
					pontoOld4 = pontoNew1;
				}
				e.Graphics.DrawString("CH (1-2)", new Font("Arial", 8), Brushes.White, new PointF(15, Height / 3 - 17));
				e.Graphics.DrawString("OE (6-2)", new Font("Arial", 8), Brushes.White, new PointF(15, 2 * Height / 3 - 17));
				e.Graphics.DrawString("OD (6-1)", new Font("Arial", 8), Brushes.White, new PointF(15, Height - 17));
			}
			catch (Exception ex)
			{
				// An exception ends the remaining drawing and is written to the console.
				Console.WriteLine(ex.ToString());
			}
			ResumeLayout();
		}
	}
}
