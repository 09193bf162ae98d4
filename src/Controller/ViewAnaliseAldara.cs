/*
 * Draws a custom control showing two eyes and a small reference marker on a rounded dark panel.
 * SetNewPoints stores the left-eye, right-eye and reference positions and calls Invalidate, which
 * leads to OnPaint redrawing everything from those fields and the current Height. Each eye is
 * three stacked circles: globe, iris and pupil. Each layer moves by its own scale, so inner layers
 * shift further for the same input. RoundedRect builds the panel outline that OnPaint fills.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.Controller
{
  public class ViewAnaliseAldara : Control
  {
    public Color MainColor { get; set; } = Color.White;
    PointF posicaoOlhoEsquerdo = new PointF(0, 0);
    PointF posicaoOlhoDireito = new PointF(0, 0);
    PointF referencia = new PointF(0, 0);
    /// <summary>
    /// These starting sizes are replaced from Height on every paint, so they only matter before the
    /// first OnPaint.
    /// </summary>
    int tamanhoEllipseGlobo = 23;
    int tamanhoEllipseIris = 14;
    int tamanhoEllipsePupila = 6;

    public ViewAnaliseAldara()
    {
      // Double buffering draws each frame off-screen first, so the many fills that SetNewPoints
      // triggers do not flicker.
      SetStyle(ControlStyles.DoubleBuffer, true);
    }

    public void SetNewPoints(PointF posicaoOlhoEsquerdo, PointF posicaoOlhoDireito, PointF referencia)
    {
      this.posicaoOlhoEsquerdo = posicaoOlhoEsquerdo;
      this.posicaoOlhoDireito = posicaoOlhoDireito;
      this.referencia = referencia;

      // Only marks the control for repainting; the drawing happens in OnPaint from the fields set
      // above.
      Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
      this.SuspendLayout();

      try
      {
        // The panel is inset 1 px on every side; for a 400 x 280 control it spans (1,1) to
        // (399,279).
        var rect = new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2));
        e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(rect, 12));
        // Horizontal distance of each eye centre from the middle: the left eye subtracts it and
        // the right eye adds it.
        int ajusteMargens = this.Height / 5;
        // Per-unit movement grows from globe (Height/950) to iris (Height/300) to pupil
        // (Height/230). The same input therefore slides the pupil about four times as far as the
        // globe.
        float distanceScalar = Height / 950F;
        float distanceBigScalar = Height / 300F;
        float distanceBigestScalar = Height / 230F;
        float distanceRefBigScalar = Height / 180F;
        float refScalar = Height / 40F;

        // Integer division: at Height 280 the globe is 40, the iris 20 and the pupil 10 px.
        // Halving these in the position maths also truncates, so odd sizes sit half a pixel off
        // centre.
        tamanhoEllipseGlobo = Height / 7;
        tamanhoEllipseIris = Height / 14;
        tamanhoEllipsePupila = Height / 28;

        // Y is subtracted, so a positive Y moves the eye up. At Width 400 and Height 280 with the
        // point at (0,0), this globe's box starts at (124,120).
        e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2F + posicaoOlhoEsquerdo.X * distanceScalar - ajusteMargens - (tamanhoEllipseGlobo / 2), Height / 2F - posicaoOlhoEsquerdo.Y * distanceScalar - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));

        using (SolidBrush brush = new SolidBrush(MainColor))
        {
          e.Graphics.FillEllipse(brush, new RectangleF(new PointF(Width / 2F + posicaoOlhoEsquerdo.X * distanceBigScalar - ajusteMargens - (tamanhoEllipseIris / 2), Height / 2F - posicaoOlhoEsquerdo.Y * distanceBigScalar - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
        }
        using (Pen penCentroEsq = new Pen(Color.FromArgb(100, Color.Black)))
        {
          e.Graphics.DrawEllipse(penCentroEsq, new RectangleF(new PointF(Width / 2F + posicaoOlhoEsquerdo.X * distanceBigScalar - ajusteMargens - (tamanhoEllipseIris / 2), Height / 2F - posicaoOlhoEsquerdo.Y * distanceBigScalar - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
        }

        e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2F + posicaoOlhoEsquerdo.X * distanceBigestScalar - ajusteMargens - (tamanhoEllipsePupila / 2), Height / 2F - posicaoOlhoEsquerdo.Y * distanceBigestScalar - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));

        e.Graphics.FillEllipse(Brushes.Gainsboro, new RectangleF(new PointF(Width / 2F + posicaoOlhoDireito.X * distanceScalar + ajusteMargens - (tamanhoEllipseGlobo / 2), Height / 2F - posicaoOlhoDireito.Y * distanceScalar - (tamanhoEllipseGlobo / 2)), new Size(tamanhoEllipseGlobo, tamanhoEllipseGlobo)));

        using (SolidBrush brush = new SolidBrush(MainColor))
        {
          e.Graphics.FillEllipse(brush, new RectangleF(new PointF(Width / 2F + posicaoOlhoDireito.X * distanceBigScalar + ajusteMargens - (tamanhoEllipseIris / 2), Height / 2F - posicaoOlhoDireito.Y * distanceBigScalar - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
        }
        using (Pen penCentroDir = new Pen(Color.FromArgb(100, Color.Black)))
        {
          e.Graphics.DrawEllipse(penCentroDir, new RectangleF(new PointF(Width / 2F + posicaoOlhoDireito.X * distanceBigScalar + ajusteMargens - (tamanhoEllipseIris / 2), Height / 2F - posicaoOlhoDireito.Y * distanceBigScalar - (tamanhoEllipseIris / 2)), new Size(tamanhoEllipseIris, tamanhoEllipseIris)));
        }

        e.Graphics.FillEllipse(Brushes.Black, new RectangleF(new PointF(Width / 2F + posicaoOlhoDireito.X * distanceBigestScalar + ajusteMargens - (tamanhoEllipsePupila / 2), Height / 2F - posicaoOlhoDireito.Y * distanceBigestScalar - (tamanhoEllipsePupila / 2)), new Size(tamanhoEllipsePupila, tamanhoEllipsePupila)));


        using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, Color.Red)))
        {
          // The vertical position is measured from Height / 2F, the same centre line as the eyes;
          // the 14 x 40 box stays a fixed pixel size while refScalar
          // grows with height.
          e.Graphics.FillRectangle(brush, new Rectangle(new Point((int)(Width / 2F + referencia.X * refScalar - 7), (int)(Height / 2F + referencia.Y * refScalar - 20)), new Size(14, 40)));
        }
        using (Pen penReferencia = new Pen(Color.FromArgb(100, Color.White)))
        {
          e.Graphics.DrawRectangle(penReferencia, new Rectangle(new Point((int)(Width / 2F + referencia.X * refScalar - 7), (int)(Height / 2F + referencia.Y * refScalar - 20)), new Size(14, 40)));
        }
      }
      catch (Exception ex)
      {
        // Any drawing exception is written to the console and painting goes on to ResumeLayout.
        Console.WriteLine(ex.ToString());
      }

      ResumeLayout();
    }

    /// <summary>
    /// Traces the outline clockwise from the top-left corner. It moves one diameter-sized arc box
    /// to each corner in turn.
    /// </summary>
    public GraphicsPath RoundedRect(Rectangle bounds, int radius)
    {
      int diameter = radius * 2;
      Size size = new Size(diameter, diameter);
      Rectangle arc = new Rectangle(bounds.Location, size);
      GraphicsPath path = new GraphicsPath();

      // A zero radius would give zero-sized arc boxes, so a plain rectangle is returned instead.
      if (radius == 0)
      {
        path.AddRectangle(bounds);
        return path;
      }

      // top left arc  
      path.AddArc(arc, 180, 90);

      // top right arc  
      arc.X = bounds.Right - diameter;
      // For bounds (1,1,398,278) and radius 12, the diameter is 24, so this arc box starts at X =
      // 399 - 24 = 375.
      path.AddArc(arc, 270, 90);

      // bottom right arc  
      arc.Y = bounds.Bottom - diameter;
      // Bottom corners use Y = Bottom - diameter, for example 279 - 24 = 255.
      path.AddArc(arc, 0, 90);

      // bottom left arc 
      arc.X = bounds.Left;
      path.AddArc(arc, 90, 90);

      // Closing the figure joins the last arc back to the first, which adds the left edge.
      path.CloseFigure();
      return path;
    }
  }

  /// <summary>
  /// Delegate signature that passes an int value together with the usual source and EventArgs.
  /// </summary>
  public delegate void TrackBar_Scroll(object source, EventArgs e, int value);
}
