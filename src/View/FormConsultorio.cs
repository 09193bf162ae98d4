/*
 * Shows the clinic's stored fields in text boxes when the form loads, and lets the user pick or
 * clear a logo path. Salvar copies every box back into the same Consultorio instance, calls
 * SetConsultorio, confirms with a message and closes the form. The background panel is painted as
 * a rounded rectangle built by RoundedRect.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelreVex.Controller;

namespace TelreVex.View
{
    public partial class FormConsultorio : Form
    {
        /// <summary>
        /// One instance serves both directions: its properties fill the boxes on load, and the
        /// edited text is written back into it on save.
        /// </summary>
        private readonly Consultorio consultorio = new Consultorio();

        /// <summary>
        /// Edits the clinic's data printed in the report headers. The logo is an existing image
        /// file chosen with Procurar, or empty (Remover).
        /// </summary>
        public FormConsultorio()
        {
            InitializeComponent();
            this.Text = "Consultório";
        }

        private void FormConsultorio_Load(object sender, EventArgs e)
        {
            LoadTheme();
            txtNome.Text = consultorio.Nome;
            txtRua.Text = consultorio.Rua;
            txtNumero.Text = consultorio.Numero;
            txtBairro.Text = consultorio.Bairro;
            txtCep.Text = consultorio.Cep;
            txtCidade.Text = consultorio.Cidade;
            txtEstado.Text = consultorio.Estado;
            txtTelefone.Text = consultorio.Telefone;
            txtSite.Text = consultorio.Site;
            txtEmail.Text = consultorio.Email;
            txtLogo.Text = consultorio.Logo;
        }

        private void LoadTheme()
        {
            // Only direct children of panelFundo are checked; labels take the rounded fill's color
            // so they blend into it.
            foreach (Control control in panelFundo.Controls)
            {
                if (control is Label)
                    control.BackColor = Color.FromArgb(78, 78, 98);
            }
            btProcurarLogo.text = "Procurar";
            btProcurarLogo.MainColor = ThemeColor.PrimaryColor;
            btProcurarLogo.BackColor = Color.FromArgb(78, 78, 98);
            btRemoverLogo.text = "Remover";
            btRemoverLogo.MainColor = ThemeColor.PrimaryColor;
            btRemoverLogo.BackColor = Color.FromArgb(78, 78, 98);
            btSalvar.text = "Salvar";
            btSalvar.MainColor = ThemeColor.PrimaryColor;
            btSalvar.BackColor = Color.FromArgb(78, 78, 98);
        }

        private void btProcurarLogo_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Imagens (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp";
                // Cancelling the dialog leaves the current path in txtLogo unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                    txtLogo.Text = dialog.FileName;
            }
        }

        private void btRemoverLogo_Click(object sender, EventArgs e)
        {
            // An empty string is what Salvar stores as "no logo".
            txtLogo.Text = "";
        }

        private void btSalvar_Click(object sender, EventArgs e)
        {
            consultorio.Nome = txtNome.Text;
            consultorio.Rua = txtRua.Text;
            consultorio.Numero = txtNumero.Text;
            consultorio.Bairro = txtBairro.Text;
            consultorio.Cep = txtCep.Text;
            consultorio.Cidade = txtCidade.Text;
            consultorio.Estado = txtEstado.Text;
            consultorio.Telefone = txtTelefone.Text;
            consultorio.Site = txtSite.Text;
            consultorio.Email = txtEmail.Text;
            consultorio.Logo = txtLogo.Text;
            // All eleven properties are assigned before this call; the form closes only after the
            // message box is dismissed.
            consultorio.SetConsultorio();
            MessageBox.Show("Dados do consultório salvos com sucesso.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        private void panelFundo_Paint(object sender, PaintEventArgs e)
        {
            // Inset by one pixel on every side so the curve stays inside the panel; a 300x200
            // panel gives (1,1) with size 298x198.
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(panelFundo.Width - 2, panelFundo.Height - 2));
            using (SolidBrush rectbrush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(rectbrush, RoundedRect(rec, 12));
            }
        }

        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // Each corner arc sits in a square of side 2*radius; radius 12 gives 24x24 boxes.
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // With no radius the arcs would have zero size, so a plain rectangle is returned.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // The arcs are added clockwise from the top-left corner, moving the same box to each
            // corner; CloseFigure draws the straight edges between them.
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
    }
}
