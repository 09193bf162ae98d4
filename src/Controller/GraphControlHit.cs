/*
 * Draws two traces over the full height of a rounded dark panel, the head series in MainColor and
 * the resultant in white. AddValue appends a sample to each series and trims old ones, and OnPaint
 * scales values from minValue..maxValue to the height, with the range limits labelled on the
 * right.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace TelreVex.Controller
{
	public class GraphControlHit : Control
	{
		/// <summary>
		/// Range mapped to the whole height: minValue at the bottom edge and maxValue at the top.
		/// </summary>
		public float minValue, maxValue;
		public int dataCount;
		public Color MainColor = Color.White;
		private readonly List<float> valuesPosicaoResultante = new();
		private readonly List<float> valuesPosicaoCabeca = new();

		public GraphControlHit()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			Resize += GraphControl_Resize;
		}

		private void GraphControl_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		public void AddValue(float posicaoResultante, float posicaoCabeca)
		{
			valuesPosicaoResultante.Add(posicaoResultante);
			valuesPosicaoCabeca.Add(posicaoCabeca);
			// Beyond dataCount + 3 entries, 3 are removed from the front of each list, so with
			// dataCount 50 the 54th sample leaves 51.
			if (valuesPosicaoResultante.Count > dataCount + 3 && valuesPosicaoCabeca.Count > dataCount + 3)
			{
				valuesPosicaoResultante.RemoveRange(0, 3);
				valuesPosicaoCabeca.RemoveRange(0, 3);
			}
		}

		/// <summary>
		/// Outline with quarter-circle corners of diameter 2 * radius, or a plain rectangle when
		/// the radius is 0.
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
			using (SolidBrush b = new(Color.FromArgb(70, 70, 90)))
			{
				e.Graphics.FillPath(b, RoundedRect(borda, 12));
			}
			float distanceX = (float)Width / (float)dataCount;
			float height = maxValue - minValue;

			PointF pontoNew1 = new();
			PointF pontoNew2 = new();
			// Both traces start at the right edge, halfway down the control.
			PointF pontoOld6 = new(Width, Height / 2);
			PointF pontoOld7 = new(Width, Height / 2);
			try
			{
				// The head list bounds the loop, and a resultant index it lacks reads as 0;
				// drawing runs from newest to oldest and stops before index 0.
				for (int i = valuesPosicaoCabeca.Count - 1, d = 0; i > 0; i--, d++)
				{
					var posicaoCanal = valuesPosicaoCabeca.Count > i ? valuesPosicaoCabeca[i] : 0;
					float posicaoNormalized = (posicaoCanal - minValue) / height;
					// With Height 200 and range -10..10, a value of 5 normalizes to 0.75, so the
					// point is 150 px up, at y = 50.
					float posicaoPixel = posicaoNormalized * Height;
					pontoNew2.X = (dataCount - d + 1) * distanceX;
					pontoNew2.Y = Height - posicaoPixel;
					using (Pen pen = new(MainColor, 1))
					{
						e.Graphics.DrawLine(pen, pontoOld7, pontoNew2);
					}
					pontoOld7 = pontoNew2;

					posicaoCanal = valuesPosicaoResultante.Count > i ? valuesPosicaoResultante[i] : 0;
					posicaoNormalized = (posicaoCanal - minValue) / height;
					posicaoPixel = posicaoNormalized * Height;
					pontoNew1.X = (dataCount - d + 1) * distanceX;
					pontoNew1.Y = Height - posicaoPixel;
					e.Graphics.DrawLine(Pens.White, pontoOld6, pontoNew1);
					pontoOld6 = pontoNew1;
				}
				// Labels print the limits with their full float text rather than whole numbers,
				// right-aligned 10 px from the right side.
				string maxValueTexto = maxValue.ToString() + " -";
				Font connectedFont = new Font("Arial", 6);
				SizeF sizeMaxValue = e.Graphics.MeasureString(maxValueTexto, connectedFont);
				e.Graphics.DrawString(maxValueTexto, connectedFont, Brushes.White, new PointF(Width - sizeMaxValue.Width - 10, 1));

				string minValueTexto = minValue.ToString() + " -";
				SizeF sizeMinValue = e.Graphics.MeasureString(minValueTexto, connectedFont);
				e.Graphics.DrawString(minValueTexto, connectedFont, Brushes.White, new PointF(Width - sizeMinValue.Width - 10, Height - sizeMinValue.Height - 1));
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
