/*
 * A custom WinForms button that paints itself as a translucent rounded panel, tinted by MainColor,
 * with a white glyph chosen by exact match of the `text` field against a fixed set of names. Names
 * that match nothing are drawn as centred text. Mouse down and up play a short beep off the UI
 * thread, then set or clear the pressed flag and repaint. Leaving the control clears the flag, and
 * resizing repaints it. SetAtivo and GetAtivo let other code drive or read the same flag that
 * OnPaint uses for the brighter pressed overlay.
 */
namespace TelreVex.Controller {

	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Threading.Tasks;

	public sealed class Botao : Control {

		/// <summary>
		/// The fill uses this colour at alpha 70. The trash-can stripes use it at full opacity, so
		/// they read as cuts in the white body.
		/// </summary>
		public Color MainColor = Color.White;
		/// <summary>
		/// Picks the glyph by exact, case-sensitive comparison in OnPaint. This is a plain field,
		/// so assigning it does not repaint; the new value shows only after the next Invalidate,
		/// resize or mouse press.
		/// </summary>
		public string text = string.Empty;
		/// <summary>
		/// Pressed or highlighted state. OnPaint draws the white overlay whenever it is true,
		/// whether it was set by the mouse or by SetAtivo.
		/// </summary>
		private bool ativo = false;
		/// <summary>
		/// SupportsTransparentBackColor lets the control accept a BackColor with an alpha below
		/// 255, so the translucent panel can sit over a parent background.
		/// </summary>
		public Botao() {

			Cursor = Cursors.Hand;
			MouseMove += Botao_MouseMove;
			MouseLeave += Botao_MouseLeave;
			MouseDown += Botao_MouseDown;
			MouseUp += Botao_MouseUp;
			Resize += Botao_Resize;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>
		/// Console.Beep blocks for its duration, so it runs on the thread pool. The continuation
		/// after await resumes on the UI context, where the flag is cleared and a repaint is
		/// queued. The visual release therefore lags the beep by about 10 ms.
		/// </summary>
		private async void Botao_MouseUp(Object sender, MouseEventArgs e) {
			await Task.Run(() => Console.Beep(800, 10));
			this.ativo = false;
			this.Invalidate();

		}

		/// <summary>
		/// Higher and shorter beep than release. The pressed look appears only after the beep task
		/// completes.
		/// </summary>
		private async void Botao_MouseDown(Object sender, MouseEventArgs e) {
			await Task.Run(() => Console.Beep(1600, 7));
			this.ativo = true;
			this.Invalidate();

		}

		private void Botao_Resize(Object sender, EventArgs e) {
			this.Invalidate();
		}

		/// <summary>
		/// Repaints only if the flag was set, which avoids needless invalidation on every exit.
		/// This also clears a highlight set through SetAtivo.
		/// </summary>
		private void Botao_MouseLeave(Object sender, EventArgs e) {
			if (this.ativo) {
				this.ativo = false;
				this.Invalidate();
			}
		}

		private void Botao_MouseMove(Object sender, MouseEventArgs e) {
		}

		/// <summary>
		/// Lets outside code show the button as pressed, for example as a toggle. The next mouse
		/// down, mouse up or mouse leave overwrites the value.
		/// </summary>
		public void SetAtivo(Boolean temp) {
			this.ativo = temp;
			this.Invalidate();
		}

		public Boolean GetAtivo() {
			return this.ativo;
		}

		/// <summary>
		/// Builds the outline from four quarter arcs. Each arc sits in a square of side 2*radius
		/// moved to one corner, and GraphicsPath joins consecutive arcs with straight edges. For
		/// bounds (1,1,98,38) and radius 12, the squares sit at (1,1), (75,1), (75,15) and (1,15).
		/// The caller receives a new path each call.
		/// </summary>
		public GraphicsPath RoundedRect(Rectangle bounds, Int32 radius) {
			Int32 diameter = radius * 2;
			Size size = new Size(diameter, diameter);
			Rectangle arc = new Rectangle(bounds.Location, size);
			GraphicsPath path = new GraphicsPath();

			// With a zero radius the arcs would have zero size, so a plain rectangle is returned
			// instead.
			if (radius == 0) {
				path.AddRectangle(bounds);
				return path;
			}

			//Top left arc  
			path.AddArc(arc, 180, 90);

			//Top right arc  
			arc.X = bounds.Right - diameter;
			path.AddArc(arc, 270, 90);

			//Bottom right arc  
			arc.Y = bounds.Bottom - diameter;
			path.AddArc(arc, 0, 90);

			//Bottom left arc 
			arc.X = bounds.Left;
			path.AddArc(arc, 90, 90);

			path.CloseFigure();
			return path;
		}
		/// <summary>
		/// Paints in layers: outline, tinted fill, optional pressed overlay, then the glyph. The
		/// order matters because each layer is translucent over the previous one.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			SuspendLayout();
			// Insets by one pixel on every side so the 1-px outline is not clipped at the control
			// edge. A 100x40 control gives (1,1,98,38).
			Rectangle r = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));

			using (var p = new Pen(Color.FromArgb(80, Color.White))) {
				e.Graphics.DrawPath(p, RoundedRect(r, 12));
			}

			using (var b = new SolidBrush(Color.FromArgb(70, this.MainColor))) {
				e.Graphics.FillPath(b, RoundedRect(r, 12));
			}
			if (this.ativo) e.Graphics.FillPath(new SolidBrush(Color.FromArgb(80, Color.White)), RoundedRect(r, 12));


			// One 8-px pen is shared by the four arrow glyphs. StartCap puts the arrowhead at the
			// first point, so "Esquerda" draws from W/4 to 3W/4 with the head at the left.
			var pen = new Pen(Color.White, 8);
			pen.StartCap = LineCap.ArrowAnchor;
			if (string.Equals(this.text, "Esquerda")) e.Graphics.DrawLine(pen, Width / 4.0f, Height / 2.0f, 3 * Width / 4.0f, Height / 2.0f);
			else if (string.Equals(this.text, "Direita")) e.Graphics.DrawLine(pen, 3 * Width / 4.0f, Height / 2.0f, Width / 4.0f, Height / 2.0f);
			else if (string.Equals(this.text, "Cima")) e.Graphics.DrawLine(pen, Width / 2.0f, Height / 4.0f, Width / 2.0f, 3 * Height / 4.0f);
			else if (string.Equals(this.text, "Baixo")) e.Graphics.DrawLine(pen, Width / 2.0f, 3 * Height / 4.0f, Width / 2.0f, Height / 4.0f);
			else if (string.Equals(this.text, "Play")) {

				// Play triangle with vertices at (W/4,H/5), (W/4,4H/5) and (3W/4,H/2). Other
				// glyphs below reuse this shape.
				PointF[] trianglePoints = { new PointF(Width / 4.0f, Height / 5.0f), new PointF(Width / 4.0f, (Height / 5.0f) * 4), new PointF(3 * Width / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
			} else if (string.Equals(this.text, "Pause")) {
				// Two bars, each W/7 wide, at 2W/7 and 4W/7, leaving a W/7 gap. For W=70 the bars
				// span x 20–30 and 40–50.
				RectangleF leftRect = new RectangleF(new PointF(2 * Width / 7.0f, Height / 5.0f), new SizeF(Width / 7.0f, (3 * Height) / 5.0f));
				RectangleF rightRect = new RectangleF(new PointF(4 * Width / 7.0f, Height / 5.0f), new SizeF(Width / 7.0f, (3 * Height) / 5.0f));


				e.Graphics.FillRectangle(Brushes.White, leftRect);
				e.Graphics.FillRectangle(Brushes.White, rightRect);
			} else if (string.Equals(this.text, "Restart")) {


				Pen customPen = new Pen(Color.White, 6);

				customPen.StartCap = LineCap.ArrowAnchor;

				// The arc starts at the left (180°) and sweeps 320°, leaving a 40° gap. The arrow
				// cap sits at the starting point.
				e.Graphics.DrawArc(customPen,
					new RectangleF(new PointF(Width / 4.0f, Height / 5.0f), new SizeF((2 * Width) / 4.0f, (3 * Height) / 5.0f)),
					180,
					320
				);
				customPen.Dispose();
			} else if (string.Equals(this.text, "Proxima Prova")) {

				PointF[] trianglePoints = { new PointF(Width / 4.0f, Height / 5.0f), new PointF(Width / 4.0f, (Height / 5.0f) * 4), new PointF((3 * Width) / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
				// The bar starts at 7.5W/12 (0.625W), so it overlaps the right part of the
				// triangle.
				RectangleF rightRect = new RectangleF(new PointF((7.5f * Width) / 12.0f, Height / 5.0f), new SizeF(Width / 7.0f, (3 * Height) / 5.0f));
				e.Graphics.FillRectangle(Brushes.White, rightRect);
			} else if (string.Equals(this.text, "SalvarImg")) {
				// EndCap points the arrow downward. The -2/+2 offsets keep a small gap between the
				// arrowhead and the baseline at 3H/4.
				Pen pen2 = new Pen(Color.White, 8) { EndCap = LineCap.ArrowAnchor };

				e.Graphics.DrawLine(pen2, Width / 2.0f, Height / 5.0f - 2, Width / 2.0f, (3 * Height) / 4.0f - 2);
				using (var p = new Pen(Color.White, 5)) {
					e.Graphics.DrawLine(p, Width / 4.0f, (3 * Height) / 4.0f + 2, 3 * Width / 4.0f, 3 * Height / 4f + 2);

				}
				pen2.Dispose();
			} else if (string.Equals(this.text, "Lixeira")) {
				var g = e.Graphics;


				RectangleF trash = new RectangleF(Width / 3.0f, Height / 4.0f, Width / 3.0f, Height / 2.0f);
				g.FillRectangle(Brushes.White, trash);
				RectangleF top = new RectangleF(Width / 4.0f, Height / 4.0f - Height / 20.0f, Width / 2.0f, Height / 8.0f);
				g.FillRectangle(Brushes.White, top);

				// Vertical stripes at W/2, 7W/12 and 5W/12 (for W=120: 60, 70 and 50), each from
				// H/3 to 2H/3 inside the body that spans H/4 to 3H/4.
				using (var p = new Pen(this.MainColor)) {

					g.DrawLine(p, new PointF(Width / 2.0f, Height / 3.0f), new PointF(Width / 2.0f, Height / 1.5f));


					g.DrawLine(p, new PointF(Width / 3.0f + Width / 4.0f, Height / 3.0f), new PointF(Width / 3.0f + Width / 4.0f, Height / 1.5f));


					g.DrawLine(p, new PointF((2 * Width) / 3.0f - Width / 4.0f, Height / 3.0f), new PointF((2 * Width) / 3.0f - Width / 4.0f, Height / 1.5f));
				}

			} else if (string.Equals(this.text, "Automático")) {


				// Integer division is used throughout this glyph, so on small controls points can
				// shift by up to a pixel from the exact fractions.
				using (var p1 = new Pen(Color.White, 4)) {
					e.Graphics.DrawRectangle(p1, new Rectangle(new Point(Width / 4, Height / 4), new Size(Width / 2, Height / 3)));
				}


				// Three thin segments form a zigzag inside the framed rectangle. Each segment
				// starts where the previous one ends.
				e.Graphics.DrawLine(Pens.White,
				new Point((Width / 4) + ((Width / 2) / 5), (Height / 4) + (2 * Height / 3 / 3)),
				new Point((Width / 4) + (Width / 2) / 3, (Height / 4) + (2 * Height / 3 / 6))
			);
				e.Graphics.DrawLine(Pens.White,
					new Point((Width / 4) + (Width / 2) / 3, (Height / 4) + (2 * Height / 3 / 6)),
					new Point((Width / 4) + (Width / 2) / 3 + (Width / 12), (Height / 4) + (2 * Height / 3 / 3))
				);

				e.Graphics.DrawLine(Pens.White,
					new Point((Width / 4) + (Width / 2) / 3 + (Width / 12), (Height / 4) + (2 * Height / 3 / 3)),
					new Point((Width / 4) + (Width / 2) / 3 + (Width / 4), (Height / 4) + (2 * Height / 3 / 4))
				);


				// A thick vertical stroke below the frame, then a round-capped horizontal stroke
				// at its lower end.
				using (var p1 = new Pen(Color.White, 6)) {

					e.Graphics.DrawLine(p1,
						new Point(Width / 2, (Height / 4) + Height / 3),
						new Point(Width / 2, (Height / 4) + Height / 3 + (Height / 5))
					);
				}

				var p2 = new Pen(Color.White, 4);
				p2.StartCap = LineCap.Round;
				p2.EndCap = LineCap.Round;
				e.Graphics.DrawLine(p2, new Point(Width / 3, (Height / 4) + Height / 3 + Height / 5), new Point(2 * Width / 3, (Height / 4) + Height / 3 + Height / 5));

				p2.Dispose();
			} else if (string.Equals(this.text, "Manual")) {

				// A thick stroke with a triangular start and round end runs from the lower middle
				// toward the upper right. Three thin connected segments are drawn to its left.
				var p1 = new Pen(Color.White, 10);
				p1.StartCap = LineCap.Triangle;
				p1.EndCap = LineCap.Round;
				e.Graphics.DrawLine(p1, new Point(3 * Width / 5, 3 * Height / 5), new Point(5 * Width / 6, Height / 4));
				p1.Dispose();

				e.Graphics.DrawLine(Pens.White, new Point(Width / 6, (4 * Height) / 5), new Point((2 * Width) / 6, Height / 5));
				e.Graphics.DrawLine(Pens.White, new Point((2 * Width) / 6, Height / 5), new Point(3 * Width / 7, (5 * Height) / 7));
				e.Graphics.DrawLine(Pens.White, new Point(3 * Width / 7, (5 * Height) / 7), new Point(3 * Width / 5, (5 * Height) / 7));

			} else if (string.Equals(this.text, "Mais")) {
				// Vertical bar centred on W/2 (width W/7) and horizontal bar centred on H/2
				// (height H/7) cross to form a plus.
				RectangleF leftRect = new RectangleF(new PointF(Width / 2.0f - Width / 14.0f, Height / 5.0f), new SizeF(Width / 7.0f, (3 * Height) / 5.0f));
				RectangleF rightRect = new RectangleF(new PointF(Width / 5.0f, Height / 2.0f - Height / 14.0f), new SizeF((3 * Width) / 5.0f, Height / 7.0f));
				e.Graphics.FillRectangle(Brushes.White, leftRect);
				e.Graphics.FillRectangle(Brushes.White, rightRect);
			} else if (string.Equals(this.text, "FinalizarImg")) {
				using (var p = new Pen(Color.White, 6)) {
					// The two strokes overlap between 2.5W/6 and 2.9W/6 along the bottom, so the
					// check mark's joint looks closed.
					e.Graphics.DrawLine(p, new PointF((1 * Width) / 6.0f, (1.2f * Height) / 2.0f), new PointF((2.9f * Width) / 6.0f, (4 * Height) / 5.0f));
					e.Graphics.DrawLine(p, new PointF(2.5f * Width / 6.0f, (4 * Height) / 5.0f), new PointF(4 * Width / 5.0f, Height / 5.0f));
				}
			} else if (string.Equals(this.text, "Proximo")) {
				PointF[] trianglePoints = { new PointF(Width / 4.0f, Height / 5.0f), new PointF(Width / 4.0f, (Height / 5.0f) * 4), new PointF((3 * Width) / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
				using (var p = new Pen(Color.White, 6)) {
					// The bar's centre is 3 px left of the tip. With a 6-px pen its right edge
					// lands exactly on 3W/4.
					e.Graphics.DrawLine(p, new PointF(3 * Width / 4.0f - 3, Height / 5.0f), new PointF(3 * Width / 4.0f - 3, (4 * Height) / 5.0f));
				}
			} else if (string.Equals(this.text, "Proximo2")) {
				PointF[] trianglePoints = { new PointF(Width / 4.0f, Height / 5.0f), new PointF(Width / 4.0f, (Height / 5.0f) * 4), new PointF((3 * Width) / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
				// A second triangle shifted right by W/6, so its tip reaches 11W/12.
				PointF[] trianglePoints2 = { new PointF(Width / 4.0f + Width / 6.0f, Height / 5.0f), new PointF(Width / 4.0f + Width / 6.0f, (Height / 5.0f) * 4), new PointF((3 * Width) / 4.0f + Width / 6.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints2);
			} else if (string.Equals(this.text, "Anterior")) {
				PointF[] trianglePoints = { new PointF((3 * Width) / 4.0f, Height / 5.0f), new PointF((3 * Width) / 4.0f, (Height / 5.0f) * 4), new PointF(Width / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
				using (var p = new Pen(Color.White, 6)) {

					// Mirror of "Proximo": the bar centre at W/4+3 puts its left edge on the tip
					// at W/4.
					e.Graphics.DrawLine(p, new PointF(Width / 4.0f + 3, Height / 5.0f), new PointF(Width / 4.0f + 3, (4 * Height) / 5.0f));
				}

			} else if (string.Equals(this.text, "Anterior2")) {
				PointF[] trianglePoints = { new PointF((3 * Width) / 4.0f, Height / 5.0f), new PointF((3 * Width) / 4.0f, (Height / 5.0f) * 4), new PointF(Width / 4.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints);
				// A second triangle shifted left by W/6, so its tip reaches W/12.
				PointF[] trianglePoints2 = { new PointF((3 * Width) / 4.0f - Width / 6.0f, Height / 5.0f), new PointF((3 * Width) / 4.0f - Width / 6.0f, (Height / 5.0f) * 4), new PointF(Width / 4.0f - Width / 6.0f, Height / 2.0f) };
				e.Graphics.FillPolygon(Brushes.White, trianglePoints2);
			} else if (string.Equals(this.text, "Configuraçao")) {

				// GDI+ scales dash lengths by pen width, so {1,2} with a 5-px pen gives 5 px on
				// and 10 px off. This forms a broken outer ring around the solid ring and disc.
				float[] dashValues = { 1, 2 };
				Pen configurationPen = new Pen(Color.White, 5);

				configurationPen.DashPattern = dashValues;

				e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF(Width / 3.0f, Height / 3.0f), new SizeF(Width / 3.0f, Height / 3.0f)));


				using (var p = new Pen(Color.White, 3)) {

					e.Graphics.DrawEllipse(p, new RectangleF(new PointF(Width / 4.0f, Height / 4.0f), new SizeF((2 * Width) / 4.0f, (2 * Height) / 4.0f)));
				}


				e.Graphics.DrawEllipse(configurationPen, new RectangleF(new PointF(Width / 5.0f, Height / 5.0f), new SizeF((3 * Width) / 5.0f, (3 * Height) / 5.0f)));
				configurationPen.Dispose();
			} else if (string.Equals(this.text, "Gravar")) {


				using (var p = new Pen(Color.White, 4)) {

					e.Graphics.DrawEllipse(p, new RectangleF(new PointF(Width / 5.0f, Height / 5.0f), new SizeF((3 * Width) / 5.0f, (3 * Height) / 5.0f)));
				}


				// The disc starts at 1.5/5 of the size and is 2/5 wide, so its centre is W/2, H/2,
				// matching the ring.
				e.Graphics.FillEllipse(Brushes.White, new RectangleF(new PointF((1.5f * Width) / 5.0f, (1.5f * Height) / 5.0f), new SizeF((2 * Width) / 5.0f, (2 * Height) / 5.0f)));
			} else if (string.Equals(this.text, "Rebater")) {


				// {1,1} on a 3-px pen gives 3-px dashes and gaps. The dashed right half mirrors
				// the solid left half across the axis at W/2, which extends from H/8 to 7H/8.
				float[] dashValues = { 1, 1 };
				Pen dashPen = new Pen(Color.White, 3);

				dashPen.DashPattern = dashValues;

				e.Graphics.DrawRectangle(dashPen, Width / 2.0f, Height / 4.0f, Width / 4.0f, (2 * Height) / 4.0f);


				using (var p = new Pen(Color.White, 3)) {

					e.Graphics.DrawRectangle(p, Width / 4.0f, Height / 4.0f, Width / 4.0f, (2 * Height) / 4.0f);

					e.Graphics.DrawLine(p, Width / 2.0f, Height / 8.0f, Width / 2.0f, (7 * Height) / 8.0f);
				}

				dashPen.Dispose();
			} else if (string.Equals(this.text, "Relatorio")) {
				using (var p = new Pen(Color.White, 3)) {

					// Float results are cast to int, truncating toward zero. The three lines are
					// at H/3, H/2 and 2H/3.
					e.Graphics.DrawRectangle(p, new Rectangle(new Point((int)(Width / 5.0f), (int)(Height / 5.0f)), new Size((int)((3 * Width) / 5.0f), (int)((3 * Height) / 5.0f))));
				}


				e.Graphics.DrawLine(Pens.White, new Point((int)(Width / 3.0f), (int)(Height / 3.0f)), new Point((int)(2 * Width / 3.0f), (int)(Height / 3.0f)));


				e.Graphics.DrawLine(Pens.White, new Point((int)(Width / 3.0f), (int)(Height / 2.0f)), new Point((int)(2 * Width / 3.0f), (int)(Height / 2.0f)));


				e.Graphics.DrawLine(Pens.White, new Point((int)(Width / 3.0f), (int)(2 * Height / 3.0f)), new Point((int)(2 * Width / 3.0f), (int)(2 * Height / 3.0f)));

			} else {
				string temp = this.text;
				// "Relatorio2" is shown with its accent; every other unmatched value is drawn as
				// given.
				if (string.Equals(this.text, "Relatorio2")) temp = "Relatório";
				// The string is measured so it can be centred. With a 40x16 measurement in a
				// 100x40 control, it is drawn at (30,12).
				SizeF size = e.Graphics.MeasureString(temp, new Font("Arial", 10));
				e.Graphics.DrawString(temp, new Font("Arial", 10), Brushes.White, new PointF(Width / 2.0f - size.Width / 2.0f, Height / 2.0f - size.Height / 2.0f));
			}


			// The shared arrow pen is disposed after the branch because it is created before any
			// glyph is chosen.
			pen.Dispose();
			ResumeLayout();
		}
	}
}
