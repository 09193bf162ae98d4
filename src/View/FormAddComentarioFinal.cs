/*
 * Shows the titles of the predefined final comments kept by ConfiguracoesRelatorio, fills the two
 * text boxes from the title picked in the list, and saves or removes entries by title. On Load the
 * buttons and labels are themed and the list is read from the settings. After a save or a
 * confirmed removal the list is rebuilt from the settings, so it shows what was stored. The
 * background panel is painted as a rounded rectangle built by RoundedRect.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelreVex.Controller;

namespace TelreVex.View
{
    public partial class FormAddComentarioFinal : Form
    {
        /// <summary>
        /// Every read and write goes through this one object; the list holds only titles, and a
        /// title's text is looked up again each time it is selected.
        /// </summary>
        private readonly ConfiguracoesRelatorio configuracoes = new ConfiguracoesRelatorio();

        /// <summary>
        /// Manages the predefined final comments (title and text) offered by the report screen.
        /// Configuracao_Alterada is raised after every change so that screen reloads its list.
        /// </summary>
        public FormAddComentarioFinal()
        {
            InitializeComponent();
            this.Text = "Comentários predefinidos";
        }

        public delegate void Configuracao_Changed(object source, EventArgs e);
        public event Configuracao_Changed Configuracao_Alterada;
        public virtual void OnConfiguracaoAlterada(EventArgs e)
        {
            Configuracao_Alterada?.Invoke(this, e);
        }

        private void FormAddComentarioFinal_Load(object sender, EventArgs e)
        {
            LoadTheme();
            CarregaComentarios();
        }

        private void LoadTheme()
        {
            // These captions replace the placeholder texts "botao1" and "botao2" given in
            // InitializeComponent.
            btSalvar.text = "Salvar";
            btSalvar.MainColor = ThemeColor.PrimaryColor;
            btSalvar.BackColor = Color.FromArgb(78, 78, 98);
            btRemover.text = "Remover";
            btRemover.MainColor = ThemeColor.PrimaryColor;
            btRemover.BackColor = Color.FromArgb(78, 78, 98);
            // Same colour as the rounded panel fill in panelFundo_Paint, so the labels blend into
            // it.
            labelComentarios.BackColor = Color.FromArgb(78, 78, 98);
            labelTitulo.BackColor = Color.FromArgb(78, 78, 98);
            labelDescricao.BackColor = Color.FromArgb(78, 78, 98);
        }

        private void CarregaComentarios()
        {
            // Cleared first, so calling it again after each save or removal does not list a title
            // twice.
            listBoxComentarios.Items.Clear();
            foreach (var titulo in configuracoes.GetTituloComentariosFinais())
            {
                listBoxComentarios.Items.Add(titulo);
            }
        }

        private void listBoxComentarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the text boxes are left as they
            // are.
            if (listBoxComentarios.SelectedItem != null)
            {
                txtTitulo.Text = listBoxComentarios.SelectedItem.ToString();
                // Renaming the title in the box and saving adds a new comment; the old title stays
                // in the list.
                txtDescricao.Text = configuracoes.GetDescricaoComentario(txtTitulo.Text);
            }
        }

        private void btSalvar_Click(object sender, EventArgs e)
        {
            string titulo = txtTitulo.Text.Trim();
            string descricao = txtDescricao.Text.Trim();
            // ';' separates the comments and '$' the title from its text in the stored setting.
            if (titulo == "" || descricao == "" || (titulo + descricao).IndexOfAny(new[] { ';', '$' }) >= 0)
            {
                MessageBox.Show("Preencha o título e o comentário, sem os caracteres ';' e '$'.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A new title is added first; an existing one only gets its text replaced.
            if ((!listBoxComentarios.Items.Contains(titulo) && !configuracoes.SetNewTitulo(titulo)) || !configuracoes.SetNewComentarioAoTitulo(titulo, descricao))
            {
                MessageBox.Show("Não foi possível salvar o comentário.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            CarregaComentarios();
            OnConfiguracaoAlterada(new EventArgs());
        }

        private void btRemover_Click(object sender, EventArgs e)
        {
            if (listBoxComentarios.SelectedItem == null)
            {
                MessageBox.Show("Não há nenhum comentário selecionado.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Deseja realmente remover o comentário?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The text boxes are then emptied, so the removed title and text are not left
                // there to be saved again by mistake.
                configuracoes.RemoveComentario(listBoxComentarios.SelectedItem.ToString());
                txtTitulo.Text = "";
                txtDescricao.Text = "";
                CarregaComentarios();
                OnConfiguracaoAlterada(new EventArgs());
            }
        }

        private void panelFundo_Paint(object sender, PaintEventArgs e)
        {
            // Inset by one pixel on every side; the corners outside the path keep the panel's own
            // background.
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(panelFundo.Width - 2, panelFundo.Height - 2));
            using (SolidBrush rectbrush = new SolidBrush(Color.FromArgb(78, 78, 98)))
            {
                e.Graphics.FillPath(rectbrush, RoundedRect(rec, 12));
            }
        }

        /// <summary>
        /// Adds four quarter arcs clockwise from the top left, each in a square of side 2 × radius
        /// moved into a corner. For example, a 454×304 rectangle at (1,1) with radius 12 gives
        /// 24×24 squares at (1,1), (431,1), (431,281) and (1,281). A radius of 0 would give arcs of
        /// zero size, so the plain rectangle is used instead.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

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
            // AddArc links each arc to the one before it with a straight edge; closing the figure
            // adds the last edge, the left side.
            path.CloseFigure();
            return path;
        }
    }
}
