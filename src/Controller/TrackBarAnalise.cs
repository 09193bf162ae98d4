/*
 * Implements a horizontal slider drawn as a gray line with a round thumb, spanning the width less
 * a 12 px margin on each side. Pressing and moving the mouse maps the pointer x to a value in
 * 0..Maximum, stores it, repaints and raises TrackBarDragged with that value. SetValue moves the
 * thumb from code without raising the event. The line length is recomputed on Resize and by
 * Initialize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelreVex.Controller
{
    public class TrackBarAnalise : Control
    {

        public TrackBarAnalise()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);

            MouseDown += new MouseEventHandler(this.TrackBarAnalise_MouseDown);
            MouseMove += new MouseEventHandler(this.TrackBarAnalise_MouseMove);
            MouseUp += new MouseEventHandler(this.TrackBarAnalise_MouseUp);

            Resize += new EventHandler(this.TrackBarAnalise_Resize);
        }
        private void TrackBarAnalise_Resize(object sender, System.EventArgs e)
        {
            // The track runs between the two margins; for example, a width of 224 gives 200 px.
            tamanhoLinhaDoTempo = this.Width - 2 * margemDesenho;
            this.Invalidate();
        }

        /// <summary>
        /// Raised from OnTrackBar_Scroll with the sender, the event args and the current Value.
        /// </summary>
        public event TrackBar_Scroll TrackBarDragged;

        private bool isDragging = false;
        private readonly int margemDesenho = 12;
        private readonly int tamanhoEllipse = 12;

        public Color MainColor = ThemeColor.PrimaryColor;

        private readonly Color colorLinhaTempo = Color.FromArgb(120, 120, 135);

        private float tamanhoLinhaDoTempo = 100f;

        private int Minimum { get; set; } = 0;
        private int Maximum { get; set; } = 100;
        private int Value = 0;

        public void Initialize()
        {
            tamanhoLinhaDoTempo = this.Width - 2 * margemDesenho;
            SetValue(0);
        }

        public void SetMaximum(int max)
        {
            Maximum = max;
        }
        public int GetValue()
        {
            return Value;
        }
        public void SetValue(int value)
        {
            this.Value = value;
            this.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The thumb offset from the left margin is Value/Maximum times the track length; for
            // example, Value 25, Maximum 100 and length 200 give 50 px.
            float medidorXAtual = ((float)Value / (float)Maximum) * tamanhoLinhaDoTempo;

            using (Pen p = new Pen(new SolidBrush(colorLinhaTempo), 3))
            {
                e.Graphics.DrawLine(p,
                new PointF(margemDesenho, this.Height / 2f),
                new PointF(margemDesenho + tamanhoLinhaDoTempo, this.Height / 2f));
            }

            using (SolidBrush brush = new SolidBrush(MainColor))
            {
                // Half the thumb size is subtracted on both axes so the circle is centred on the
                // point on the line.
                e.Graphics.FillEllipse(brush,
                new RectangleF(new PointF(margemDesenho + medidorXAtual - tamanhoEllipse / 2f, this.Height / 2f - tamanhoEllipse / 2f),
                    new SizeF(tamanhoEllipse, tamanhoEllipse)));
            }

            e.Graphics.DrawEllipse(Pens.White,
                new RectangleF(new PointF(margemDesenho + medidorXAtual - tamanhoEllipse / 2f, this.Height / 2f - tamanhoEllipse / 2f),
                    new SizeF(tamanhoEllipse, tamanhoEllipse)));
        }

        /// <summary>
        /// A press anywhere starts a drag, but the value changes only on the next mouse move.
        /// </summary>
        private void TrackBarAnalise_MouseDown(object sender, MouseEventArgs e)
        {
            if (!isDragging)
                isDragging = true;
        }

        private void TrackBarAnalise_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (isDragging)
                {
                    // This reverses the paint mapping: X = 112 with margin 12, length 200 and
                    // Maximum 100 gives 50. The result is clamped to 0..Maximum and then truncated
                    // to int.
                    float value = ((float)(e.Location.X - margemDesenho) / tamanhoLinhaDoTempo) * Maximum;

                    if (value > Maximum)
                        value = Maximum;
                    else if (value < 0)
                        value = 0;

                    SetValue((int)value);

                    OnTrackBar_Scroll(new EventArgs());
                }

            }
            catch (Exception ve)
            {
                Console.WriteLine(ve.ToString());
                // A failed move also ends the drag, so later moves are ignored until the next
                // press.
                isDragging = false;
            }
        }

        private void TrackBarAnalise_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDragging)
                isDragging = false;
        }

        public virtual void OnTrackBar_Scroll(EventArgs e)
        {
            // The null check skips raising the event when nothing has subscribed.
            if (TrackBarDragged != null)
                TrackBarDragged(this, e, Value);
        }
    }
}
