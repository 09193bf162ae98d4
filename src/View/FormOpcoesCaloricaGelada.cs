/*
 * Dialog that asks which ear or ears to use for the cold caloric test and reports the choice
 * through SelecaoCompletaOpcoes. The button raises that event with the left (checkBoxOE) and right
 * (checkBoxOD) states and then closes the form, so subscribers must attach before the click. The
 * background panel is painted as a rounded rectangle whose fill matches the colors set on the
 * controls at load.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class FormOpcoesCaloricaGelada : Form
    {
        public FormOpcoesCaloricaGelada()
        {
            InitializeComponent();
            this.Text = "Opções Calórica";
        }

        /// <summary>
        /// Subscribers get the sender, the event args and both checkbox states, left ear first.
        /// </summary>
        public delegate void OpcoesEscolhidas(object source, EventArgs e, bool orelhaEsquerdaCheck, bool orelhaDireitaCheck);
        public event OpcoesEscolhidas SelecaoCompletaOpcoes; // evento para o click
        public virtual void OnSelecaoCompleta(EventArgs e)
        {
            // Copying to a local keeps the null check and the call on the same delegate even if
            // subscribers change in between.
            OpcoesEscolhidas handler = SelecaoCompletaOpcoes;
            if (handler != null)
            {
                handler(this, e, checkBoxOE.Checked, checkBoxOD.Checked);
            }
        }

        private void FormOpcoesCaloricaGelada_Load(object sender, EventArgs e)
        {
            LoadTheme();
        }

        private void LoadTheme()
        {
            btConfirmar.text = "Continuar";
            btConfirmar.MainColor = ThemeColor.PrimaryColor;
            btConfirmar.BackColor = Color.FromArgb(78, 78, 98);
            checkBoxOE.BackColor = Color.FromArgb(78, 78, 98);
            checkBoxOD.BackColor = Color.FromArgb(78, 78, 98);
            labelOpcao.BackColor = Color.FromArgb(78, 78, 98);
        }

        private void panelFundo_Paint(object sender, PaintEventArgs e)
        {
            // Inset by one pixel on each side, so the 190x165 panel yields a 188x163 shape at
            // (1,1).
            Rectangle rec = new Rectangle(new Point(1, 1), new Size(panelFundo.Width - 2, panelFundo.Height - 2));
            using (SolidBrush rectbrush = new SolidBrush(Color.FromArgb(78, 78, 98))) // cor de fundo dos botões
            {
                e.Graphics.FillPath(rectbrush, RoundedRect(rec, 12));
            }
        }
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // Radius 0 gives a plain rectangle; otherwise four quarter arcs of diameter 2r sit in
            // the corners, e.g. r=12 on that 188x163 shape puts the right arcs at x=165 and the
            // bottom arcs at y=140.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        private void btConfirmar_Click(object sender, EventArgs e)
        {
            // With no ear chosen, No keeps the dialog open, while Yes still raises the event with
            // both flags false.
            if (checkBoxOE.Checked == false && checkBoxOD.Checked == false)
            {
                if (MessageBox.Show("Não foi selecionada nenhuma orelha. Ao seguir a prova Calórica Gelada será cancelada. Deseja continuar?", "Informação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Confirmar();
                return;
            }
            Confirmar();
        }

        void Confirmar()
        {
            OnSelecaoCompleta(new EventArgs());
            Close();
        }
    }
}
