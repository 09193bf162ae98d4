/*
 * A Windows Forms dialog for tuning two calculation settings, an interval and a deviation filter,
 * with two track bars. On load it reads the stored values from a new ConfiguracoesCalculosAldara
 * and mirrors them into fields, bars and labels. Each scroll updates its field and label, copies
 * both fields into the settings object and raises ParametrosAlterados so listeners react while the
 * user drags. Saving writes the fields and closes; restoring sets fixed defaults, notifies and
 * writes without closing; exiting only closes. The panel is painted as a rounded rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelreVex.Controller;

namespace TelreVex.View
{
    public class FormConfiguracoesCalculosModoAutomatico : Form
    {
        /// <summary>
        /// Filled from the two fields before every notification and every write.
        /// </summary>
        private ConfiguracoesCalculosAldara configuracoesCalculos = new ConfiguracoesCalculosAldara();

        /// <summary>
        /// Carries the settings next to the usual sender and event arguments.
        /// </summary>
        public delegate void ParametrosCalculosAlterados(object source, EventArgs e, ConfiguracoesCalculosAldara configuracoes);
        public event ParametrosCalculosAlterados ParametrosAlterados;

        /// <summary>
        /// Working values; they change only on load, on restore or when a bar is scrolled.
        /// </summary>
        private double filtroDesvio;
        private int intervaloDiscreto;

        private System.ComponentModel.IContainer components = null;
        private TrackBar trackBarFiltroDesvioc1;
        private Label label4;
        private Label labelDesvioc1;
        private Label labelIntervalo;
        private Label label12;
        private TrackBar trackBarIntervalo;
        private Botao btSalvarNovoPadrao;
        private Botao btRetornarPadraoOriginal;
        private Botao btSairSemSalvar;
        private Panel panelConfig;
        private ToolTip myToolTip;

        public FormConfiguracoesCalculosModoAutomatico()
        {
            InitializeComponent();

            Text = "Ajustes cálculos";
        }

        /// <summary>
        /// Copies the fields first so receivers get current values; the null check skips raising
        /// when nobody subscribed.
        /// </summary>
        public virtual void OnParametrosAlterados(EventArgs e)
        {
            configuracoesCalculos.FiltroDesvio = filtroDesvio;
            configuracoesCalculos.IntervaloDiscreto = intervaloDiscreto;

            // Se o evento tiver algum receptor então chama mensageria
            if (ParametrosAlterados != null)
                ParametrosAlterados(this, e, configuracoesCalculos);
        }

        /// <summary>
        /// Defaults are set before writing, so the stored values become 20 and 10.0; the form stays
        /// open.
        /// </summary>
        private void btRetornarPadraoOriginal_Click(object sender, EventArgs e)
        {
            CarregaFiltrosPadrao();
            AlteraArquivoConfiguracoes();
        }

        private void btSalvarNovoPadrao_Click(object sender, EventArgs e)
        {
            // Writes whatever the fields hold, which may come from scrolls not yet saved.
            AlteraArquivoConfiguracoes();
            Close();
        }

        private void FormConfiguracoesCalculosModoAutomatico_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void AlteraArquivoConfiguracoes()
        {
            configuracoesCalculos.FiltroDesvio = filtroDesvio;
            configuracoesCalculos.IntervaloDiscreto = intervaloDiscreto;
            // Both fields are copied just before this call so it works on current values.
            configuracoesCalculos.SetConfiguracoesCalculosAldara();
        }

        private void FormConfiguracoesCalculosModoAutomatico_Load(object sender, EventArgs e)
        {
            LoadTheme();
            CarregaFiltrosCalculos();
        }

        private void LoadTheme()
        {

            btRetornarPadraoOriginal.MainColor = ThemeColor.PrimaryColor;
            btRetornarPadraoOriginal.text = "Restaurar";
            btSalvarNovoPadrao.MainColor = ThemeColor.PrimaryColor;
            btSalvarNovoPadrao.text = "Salvar Pré-definição";
            btSairSemSalvar.MainColor = ThemeColor.PrimaryColor;
            btSairSemSalvar.text = "Sair sem salvar";

        }

        private void CarregaFiltrosCalculos()
        {
            // This local shadows the field, so the values are read from a fresh instance and the
            // field is untouched. Setting Value in code does not raise Scroll, so listeners are
            // not notified on load.
            ConfiguracoesCalculosAldara configuracoesCalculos = new ConfiguracoesCalculosAldara();


            intervaloDiscreto = configuracoesCalculos.IntervaloDiscreto;
            trackBarIntervalo.Value = intervaloDiscreto;
            labelIntervalo.Text = intervaloDiscreto.ToString();

            filtroDesvio = configuracoesCalculos.FiltroDesvio;
            // A value outside 1–40 makes the TrackBar throw. The cast truncates: 7.9 puts the bar
            // at 7 while the label shows 7.9.
            trackBarFiltroDesvioc1.Value = (int)filtroDesvio;
            labelDesvioc1.Text = filtroDesvio.ToString();
        }

        private void CarregaFiltrosPadrao()
        {
            // Both defaults lie inside the bar ranges (5–60 and 1–40), so setting Value cannot
            // throw.
            intervaloDiscreto = 20;
            trackBarIntervalo.Value = intervaloDiscreto;
            labelIntervalo.Text = intervaloDiscreto.ToString();

            filtroDesvio = 10.0;
            trackBarFiltroDesvioc1.Value = (int)filtroDesvio;
            labelDesvioc1.Text = filtroDesvio.ToString();

            // Listeners get the defaults here; the restore click then writes them.
            OnParametrosAlterados(new EventArgs());
        }

        private void trackBarIntervaloDiscreto_Scroll(object sender, EventArgs e)
        {
            intervaloDiscreto = trackBarIntervalo.Value;
            labelIntervalo.Text = intervaloDiscreto.ToString();

            OnParametrosAlterados(new EventArgs());
        }

        private void btSairSemSalvar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void trackBarFiltroDesvioc1_Scroll(object sender, EventArgs e)
        {
            // Bar values are integers, so deviations set by scrolling are always whole numbers.
            filtroDesvio = trackBarFiltroDesvioc1.Value;
            labelDesvioc1.Text = filtroDesvio.ToString();

            OnParametrosAlterados(new EventArgs());
        }

        public System.Drawing.Drawing2D.GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // With radius 12 each corner arc is drawn in a 24×24 box.
            int diameter = radius * 2;
            Size sizeCorner = new Size(diameter, diameter);
            Rectangle cornerArc = new Rectangle(bounds.Location, sizeCorner);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // A zero radius would give zero-size arc boxes, so a plain rectangle is used.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(cornerArc, 180, 90);

            // top right arc  
            cornerArc.X = bounds.Right - diameter;
            path.AddArc(cornerArc, 270, 90);

            // bottom right arc  
            cornerArc.Y = bounds.Bottom - diameter;
            // Each corner moves only X or Y from the previous one, so the box walks clockwise
            // around the bounds.
            path.AddArc(cornerArc, 0, 90);

            // bottom left arc 
            cornerArc.X = bounds.Left;
            path.AddArc(cornerArc, 90, 90);

            path.CloseFigure();
            return path;
        }

        private void panelConfig_Paint(object sender, PaintEventArgs e)
        {
            // Get the bounds of the control.
            Rectangle bounds = new Rectangle(
                new Point(1, 1),
                new Size(panelConfig.Width - 2, panelConfig.Height - 2));

            // For the 421×221 panel the shape is 419×219 at (1,1), inset one pixel, with 12-pixel
            // corners.
            e.Graphics.FillPath(
                new SolidBrush(Color.FromArgb(78, 78, 98)),
                RoundedRect(bounds, 12));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bar ranges set here (interval 5–60 in steps of 5, deviation 1–40) limit every scroll
        /// value; the initial Values 3 and 10 are replaced on load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBarFiltroDesvioc1 = new TrackBar();
            this.label4 = new Label();
            this.labelDesvioc1 = new Label();
            this.labelIntervalo = new Label();
            this.label12 = new Label();
            this.trackBarIntervalo = new TrackBar();
            this.panelConfig = new Panel();
            this.btSairSemSalvar = new Botao();
            this.btRetornarPadraoOriginal = new Botao();
            this.btSalvarNovoPadrao = new Botao();
            this.myToolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarFiltroDesvioc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIntervalo)).BeginInit();
            this.panelConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // trackBarFiltroDesvioc1
            // 
            this.trackBarFiltroDesvioc1.BackColor = Color.FromArgb(78, 78, 98);
            this.trackBarFiltroDesvioc1.Location = new Point(51, 92);
            this.trackBarFiltroDesvioc1.Maximum = 40;
            this.trackBarFiltroDesvioc1.Minimum = 1;
            this.trackBarFiltroDesvioc1.Name = "trackBarFiltroDesvioc1";
            this.trackBarFiltroDesvioc1.Size = new Size(343, 45);
            this.trackBarFiltroDesvioc1.TabIndex = 11;
            this.trackBarFiltroDesvioc1.Value = 3;
            this.trackBarFiltroDesvioc1.Scroll += new EventHandler(this.trackBarFiltroDesvioc1_Scroll);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.FromArgb(78, 78, 98);
            this.label4.Font = new Font("Arial", 6F);
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(12, 101);
            this.label4.Name = "label4";
            this.label4.Size = new Size(28, 10);
            this.label4.TabIndex = 12;
            this.label4.Text = "Desvio";
            // 
            // labelDesvioc1
            // 
            this.labelDesvioc1.AutoSize = true;
            this.labelDesvioc1.BackColor = Color.FromArgb(78, 78, 98);
            this.labelDesvioc1.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelDesvioc1.ForeColor = Color.White;
            this.labelDesvioc1.Location = new Point(400, 101);
            this.labelDesvioc1.Name = "labelDesvioc1";
            this.labelDesvioc1.Size = new Size(9, 10);
            this.labelDesvioc1.TabIndex = 12;
            this.labelDesvioc1.Text = "0";
            // 
            // labelIntervalo
            // 
            this.labelIntervalo.AutoSize = true;
            this.labelIntervalo.BackColor = Color.FromArgb(78, 78, 98);
            this.labelIntervalo.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelIntervalo.ForeColor = Color.White;
            this.labelIntervalo.Location = new Point(400, 39);
            this.labelIntervalo.Name = "labelIntervalo";
            this.labelIntervalo.Size = new Size(9, 10);
            this.labelIntervalo.TabIndex = 12;
            this.labelIntervalo.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = Color.FromArgb(78, 78, 98);
            this.label12.Font = new Font("Arial", 6F);
            this.label12.ForeColor = Color.White;
            this.label12.Location = new Point(7, 39);
            this.label12.Name = "label12";
            this.label12.Size = new Size(33, 10);
            this.label12.TabIndex = 12;
            this.label12.Text = "Intervalo";
            // 
            // trackBarIntervalo
            // 
            this.trackBarIntervalo.BackColor = Color.FromArgb(78, 78, 98);
            this.trackBarIntervalo.LargeChange = 10;
            this.trackBarIntervalo.Location = new Point(51, 30);
            this.trackBarIntervalo.Maximum = 60;
            this.trackBarIntervalo.Minimum = 5;
            this.trackBarIntervalo.Name = "trackBarIntervalo";
            this.trackBarIntervalo.Size = new Size(343, 45);
            this.trackBarIntervalo.SmallChange = 5;
            this.trackBarIntervalo.TabIndex = 11;
            this.trackBarIntervalo.TickFrequency = 5;
            this.trackBarIntervalo.Value = 10;
            this.trackBarIntervalo.Scroll += new EventHandler(this.trackBarIntervaloDiscreto_Scroll);
            // 
            // panelConfig
            // 
            this.panelConfig.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panelConfig.Controls.Add(this.label12);
            this.panelConfig.Controls.Add(this.btSairSemSalvar);
            this.panelConfig.Controls.Add(this.label4);
            this.panelConfig.Controls.Add(this.btRetornarPadraoOriginal);
            this.panelConfig.Controls.Add(this.labelIntervalo);
            this.panelConfig.Controls.Add(this.btSalvarNovoPadrao);
            this.panelConfig.Controls.Add(this.labelDesvioc1);
            this.panelConfig.Controls.Add(this.trackBarIntervalo);
            this.panelConfig.Controls.Add(this.trackBarFiltroDesvioc1);
            this.panelConfig.Location = new Point(12, 12);
            this.panelConfig.Name = "panelConfig";
            this.panelConfig.Size = new Size(421, 221);
            this.panelConfig.TabIndex = 14;
            this.panelConfig.Paint += new PaintEventHandler(this.panelConfig_Paint);
            // 
            // btSairSemSalvar
            // 
            this.btSairSemSalvar.BackColor = Color.FromArgb(78, 78, 98);
            this.btSairSemSalvar.Cursor = Cursors.Hand;
            this.btSairSemSalvar.Location = new Point(281, 159);
            this.btSairSemSalvar.Name = "btSairSemSalvar";
            this.btSairSemSalvar.Size = new Size(128, 42);
            this.btSairSemSalvar.TabIndex = 13;
            this.btSairSemSalvar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btSairSemSalvar, "Fecha o formulário sem salvar.");
            this.btSairSemSalvar.Click += new EventHandler(this.btSairSemSalvar_Click);
            // 
            // btRetornarPadraoOriginal
            // 
            this.btRetornarPadraoOriginal.BackColor = Color.FromArgb(78, 78, 98);
            this.btRetornarPadraoOriginal.Cursor = Cursors.Hand;
            this.btRetornarPadraoOriginal.Location = new Point(147, 159);
            this.btRetornarPadraoOriginal.Name = "btRetornarPadraoOriginal";
            this.btRetornarPadraoOriginal.Size = new Size(128, 42);
            this.btRetornarPadraoOriginal.TabIndex = 13;
            this.btRetornarPadraoOriginal.Text = "botao1";
            this.myToolTip.SetToolTip(this.btRetornarPadraoOriginal, "Define as configurações para valores de fábrica.");
            this.btRetornarPadraoOriginal.Click += new EventHandler(this.btRetornarPadraoOriginal_Click);
            // 
            // btSalvarNovoPadrao
            // 
            this.btSalvarNovoPadrao.BackColor = Color.FromArgb(78, 78, 98);
            this.btSalvarNovoPadrao.Cursor = Cursors.Hand;
            this.btSalvarNovoPadrao.Location = new Point(13, 159);
            this.btSalvarNovoPadrao.Name = "btSalvarNovoPadrao";
            this.btSalvarNovoPadrao.Size = new Size(128, 42);
            this.btSalvarNovoPadrao.TabIndex = 13;
            this.btSalvarNovoPadrao.Text = "botao1";
            this.myToolTip.SetToolTip(this.btSalvarNovoPadrao, "Salva as configurações.");
            this.btSalvarNovoPadrao.Click += new EventHandler(this.btSalvarNovoPadrao_Click);
            // 
            // FormConfiguracoesCalculosModoAutomatico
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(70, 70, 90);
            this.ClientSize = new Size(445, 246);
            this.Controls.Add(this.panelConfig);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(461, 285);
            this.MinimizeBox = false;
            this.Name = "FormConfiguracoesCalculosModoAutomatico";
            this.Opacity = 0.75D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormConfiguracoesCalculosModoAutomatico";
            this.FormClosing += new FormClosingEventHandler(this.FormConfiguracoesCalculosModoAutomatico_FormClosing);
            this.Load += new EventHandler(this.FormConfiguracoesCalculosModoAutomatico_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarFiltroDesvioc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIntervalo)).EndInit();
            this.panelConfig.ResumeLayout(false);
            this.panelConfig.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
