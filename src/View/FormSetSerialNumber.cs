/*
 * Asks for the equipment's serial number. The Load handler gives the button and label the theme
 * colours, and the panel's Paint handler fills a rounded background built by RoundedRect.
 * Confirming saves the trimmed number through ConfiguracoesSistema and sets DialogResult. An empty
 * entry only shows a warning and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelreVex.Controller;

namespace TelreVex.View
{
    public partial class FormSetSerialNumber : Form
    {
        /// <summary>
        /// Asked at start-up while no serial number is stored. The caller reads only the
        /// DialogResult: Yes once the number is saved; closing the dialog any other way ends the
        /// program.
        /// </summary>
        public FormSetSerialNumber()
        {
            InitializeComponent();
            this.Text = "Número de série";
        }

        private void FormSetSerialNumber_Load(object sender, EventArgs e)
        {
            LoadTheme();
        }

        private void LoadTheme()
        {
            btConfirmar.text = "Confirmar";
            btConfirmar.MainColor = ThemeColor.PrimaryColor;
            btConfirmar.BackColor = Color.FromArgb(78, 78, 98);
            labelSerial.BackColor = Color.FromArgb(78, 78, 98);
        }

        private void panelFundo_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle is inset one pixel from each edge so the rounded fill stays inside the
            // panel's bounds.
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(panelFundo.Width - 2, panelFundo.Height - 2));
            using (SolidBrush rectbrush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(rectbrush, RoundedRect(rec, 12));
            }
        }

        /// <summary>
        /// Builds the outline clockwise from the top-left corner, with one 90° arc per corner. Each
        /// arc sits in a square of side 2 × radius that is moved to its corner, and CloseFigure
        /// joins the arcs with straight edges. For example, with radius 12 and bounds 200×100 at
        /// (1,1), the top-right square starts at x = 201 − 24 = 177.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius would give zero-size arc squares, so a plain rectangle is used
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            path.AddArc(arc, 180, 90);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }

        private void btConfirmar_Click(object sender, EventArgs e)
        {
            // Trimming means an entry of only spaces counts as empty, and the trimmed text is what
            // gets stored.
            string serial = txtSerial.Text.Trim();
            if (string.Equals(serial, ""))
            {
                MessageBox.Show("Informe o número de série do equipamento.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new ConfiguracoesSistema().SetMySerial(serial);
            // Botao is not an IButtonControl, so the result is set here; a modal form closes on it.
            this.DialogResult = DialogResult.Yes;
        }
    }
}
