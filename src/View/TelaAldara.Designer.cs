namespace TelreVex.View
{
    partial class TelaAldara
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelaAldara));
            this.panelMenu = new System.Windows.Forms.Panel();
            this.BtPacientes = new System.Windows.Forms.Button();
            this.BtTelaCalibracao = new System.Windows.Forms.Button();
            this.btRelatorio = new System.Windows.Forms.Button();
            this.btVisualizador = new System.Windows.Forms.Button();
            this.btTelaConfiguracoes = new System.Windows.Forms.Button();
            this.btTelaAnalise = new System.Windows.Forms.Button();
            this.btTelaMonitoramento = new System.Windows.Forms.Button();
            this.panelLogo = new System.Windows.Forms.Panel();
            this.panelBarraTitulo = new System.Windows.Forms.Panel();
            this.btReturn = new TelreVex.Controller.Botao();
            this.labelTitulo = new System.Windows.Forms.Label();
            this.panelDesktop = new System.Windows.Forms.Panel();
            this.pcbLogoFenledor = new System.Windows.Forms.PictureBox();
            this.pcbLogoNeuro = new System.Windows.Forms.PictureBox();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btAbrir = new System.Windows.Forms.Button();
            this.panelMenu.SuspendLayout();
            this.panelBarraTitulo.SuspendLayout();
            this.panelDesktop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogoFenledor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogoNeuro)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(78)))));
            this.panelMenu.Controls.Add(this.BtPacientes);
            this.panelMenu.Controls.Add(this.BtTelaCalibracao);
            this.panelMenu.Controls.Add(this.btRelatorio);
            this.panelMenu.Controls.Add(this.btVisualizador);
            this.panelMenu.Controls.Add(this.btAbrir);
            this.panelMenu.Controls.Add(this.btTelaConfiguracoes);
            this.panelMenu.Controls.Add(this.btTelaAnalise);
            this.panelMenu.Controls.Add(this.btTelaMonitoramento);
            this.panelMenu.Controls.Add(this.panelLogo);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(132, 661);
            this.panelMenu.TabIndex = 0;
            // 
            // BtPacientes
            // 
            this.BtPacientes.FlatAppearance.BorderSize = 0;
            this.BtPacientes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtPacientes.Font = new System.Drawing.Font("Arial", 8.75F);
            this.BtPacientes.ForeColor = System.Drawing.Color.Gainsboro;
            this.BtPacientes.Location = new System.Drawing.Point(1, 44);
            this.BtPacientes.Name = "BtPacientes";
            this.BtPacientes.Padding = new System.Windows.Forms.Padding(10);
            this.BtPacientes.Size = new System.Drawing.Size(131, 65);
            this.BtPacientes.TabIndex = 0;
            this.BtPacientes.Text = "Pacientes";
            this.BtPacientes.UseVisualStyleBackColor = true;
            this.BtPacientes.Click += new System.EventHandler(this.BtPacientes_Click);
            // 
            // BtTelaCalibracao
            // 
            this.BtTelaCalibracao.FlatAppearance.BorderSize = 0;
            this.BtTelaCalibracao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtTelaCalibracao.Font = new System.Drawing.Font("Arial", 8.75F);
            this.BtTelaCalibracao.ForeColor = System.Drawing.Color.Gainsboro;
            this.BtTelaCalibracao.Location = new System.Drawing.Point(1, 115);
            this.BtTelaCalibracao.Name = "BtTelaCalibracao";
            this.BtTelaCalibracao.Padding = new System.Windows.Forms.Padding(10);
            this.BtTelaCalibracao.Size = new System.Drawing.Size(131, 65);
            this.BtTelaCalibracao.TabIndex = 1;
            this.BtTelaCalibracao.Text = "Calibração";
            this.BtTelaCalibracao.UseVisualStyleBackColor = true;
            this.BtTelaCalibracao.Click += new System.EventHandler(this.BtTelaCalibracao_Click);
            // 
            // btRelatorio
            // 
            this.btRelatorio.FlatAppearance.BorderSize = 0;
            this.btRelatorio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRelatorio.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btRelatorio.ForeColor = System.Drawing.Color.Gainsboro;
            this.btRelatorio.Location = new System.Drawing.Point(1, 328);
            this.btRelatorio.Name = "btRelatorio";
            this.btRelatorio.Padding = new System.Windows.Forms.Padding(10);
            this.btRelatorio.Size = new System.Drawing.Size(131, 65);
            this.btRelatorio.TabIndex = 4;
            this.btRelatorio.Text = "Relatório";
            this.btRelatorio.UseVisualStyleBackColor = true;
            this.btRelatorio.Click += new System.EventHandler(this.btRelatorio_Click);
            // 
            // btVisualizador
            // 
            this.btVisualizador.FlatAppearance.BorderSize = 0;
            this.btVisualizador.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btVisualizador.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btVisualizador.ForeColor = System.Drawing.Color.Gainsboro;
            this.btVisualizador.Location = new System.Drawing.Point(1, 399);
            this.btVisualizador.Name = "btVisualizador";
            this.btVisualizador.Padding = new System.Windows.Forms.Padding(10);
            this.btVisualizador.Size = new System.Drawing.Size(131, 65);
            this.btVisualizador.TabIndex = 5;
            this.btVisualizador.Text = "Visualizador";
            this.btVisualizador.UseVisualStyleBackColor = true;
            this.btVisualizador.Click += new System.EventHandler(this.btVisualizador_Click);
            // 
            // btTelaConfiguracoes
            // 
            this.btTelaConfiguracoes.FlatAppearance.BorderSize = 0;
            this.btTelaConfiguracoes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btTelaConfiguracoes.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btTelaConfiguracoes.ForeColor = System.Drawing.Color.Gainsboro;
            this.btTelaConfiguracoes.Location = new System.Drawing.Point(1, 470);
            this.btTelaConfiguracoes.Name = "btTelaConfiguracoes";
            this.btTelaConfiguracoes.Padding = new System.Windows.Forms.Padding(10);
            this.btTelaConfiguracoes.Size = new System.Drawing.Size(131, 65);
            this.btTelaConfiguracoes.TabIndex = 6;
            this.btTelaConfiguracoes.Text = "Configurações";
            this.btTelaConfiguracoes.UseVisualStyleBackColor = true;
            this.btTelaConfiguracoes.Click += new System.EventHandler(this.BtTelaConfiguracoes_Click);
            // 
            // btTelaAnalise
            // 
            this.btTelaAnalise.FlatAppearance.BorderSize = 0;
            this.btTelaAnalise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btTelaAnalise.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btTelaAnalise.ForeColor = System.Drawing.Color.Gainsboro;
            this.btTelaAnalise.Location = new System.Drawing.Point(1, 257);
            this.btTelaAnalise.Name = "btTelaAnalise";
            this.btTelaAnalise.Padding = new System.Windows.Forms.Padding(10);
            this.btTelaAnalise.Size = new System.Drawing.Size(131, 65);
            this.btTelaAnalise.TabIndex = 3;
            this.btTelaAnalise.Text = "Análise";
            this.btTelaAnalise.UseVisualStyleBackColor = true;
            this.btTelaAnalise.Click += new System.EventHandler(this.BtTelaAnalise_Click);
            // 
            // btTelaMonitoramento
            // 
            this.btTelaMonitoramento.FlatAppearance.BorderSize = 0;
            this.btTelaMonitoramento.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btTelaMonitoramento.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btTelaMonitoramento.ForeColor = System.Drawing.Color.Gainsboro;
            this.btTelaMonitoramento.Location = new System.Drawing.Point(1, 186);
            this.btTelaMonitoramento.Name = "btTelaMonitoramento";
            this.btTelaMonitoramento.Padding = new System.Windows.Forms.Padding(10);
            this.btTelaMonitoramento.Size = new System.Drawing.Size(131, 65);
            this.btTelaMonitoramento.TabIndex = 2;
            this.btTelaMonitoramento.Text = "Monitoramento";
            this.btTelaMonitoramento.UseVisualStyleBackColor = true;
            this.btTelaMonitoramento.Click += new System.EventHandler(this.BtTelaMonitoramento_Click);
            // 
            // panelLogo
            // 
            this.panelLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.panelLogo.BackgroundImage = global::TelreVex.Properties.Resources.fenledor_logo1;
            this.panelLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLogo.Location = new System.Drawing.Point(0, 0);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new System.Drawing.Size(132, 44);
            this.panelLogo.TabIndex = 1;
            // 
            // panelBarraTitulo
            // 
            this.panelBarraTitulo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.panelBarraTitulo.Controls.Add(this.btReturn);
            this.panelBarraTitulo.Controls.Add(this.labelTitulo);
            this.panelBarraTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBarraTitulo.Location = new System.Drawing.Point(132, 0);
            this.panelBarraTitulo.Name = "panelBarraTitulo";
            this.panelBarraTitulo.Size = new System.Drawing.Size(876, 44);
            this.panelBarraTitulo.TabIndex = 1;
            // 
            // btReturn
            // 
            this.btReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btReturn.Location = new System.Drawing.Point(15, 4);
            this.btReturn.Name = "btReturn";
            this.btReturn.Size = new System.Drawing.Size(54, 34);
            this.btReturn.TabIndex = 2;
            this.btReturn.Text = "botao1";
            this.myToolTip.SetToolTip(this.btReturn, "Voltar a tela inicial.");
            this.btReturn.Click += new System.EventHandler(this.btReturn_Click);
            // 
            // labelTitulo
            // 
            this.labelTitulo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitulo.ForeColor = System.Drawing.Color.White;
            this.labelTitulo.Location = new System.Drawing.Point(384, 9);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(57, 23);
            this.labelTitulo.TabIndex = 0;
            this.labelTitulo.Text = "Início";
            // 
            // panelDesktop
            // 
            this.panelDesktop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.panelDesktop.Controls.Add(this.pcbLogoFenledor);
            this.panelDesktop.Controls.Add(this.pcbLogoNeuro);
            this.panelDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDesktop.Location = new System.Drawing.Point(132, 44);
            this.panelDesktop.Name = "panelDesktop";
            this.panelDesktop.Size = new System.Drawing.Size(876, 617);
            this.panelDesktop.TabIndex = 2;
            this.panelDesktop.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDesktop_Paint);
            // 
            // pcbLogoFenledor
            // 
            this.pcbLogoFenledor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pcbLogoFenledor.BackColor = System.Drawing.Color.Transparent;
            this.pcbLogoFenledor.Image = ((System.Drawing.Image)(resources.GetObject("pcbLogoFenledor.Image")));
            this.pcbLogoFenledor.Location = new System.Drawing.Point(202, 140);
            this.pcbLogoFenledor.Name = "pcbLogoFenledor";
            this.pcbLogoFenledor.Size = new System.Drawing.Size(458, 284);
            this.pcbLogoFenledor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbLogoFenledor.TabIndex = 0;
            this.pcbLogoFenledor.TabStop = false;
            // 
            // pcbLogoNeuro
            // 
            this.pcbLogoNeuro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pcbLogoNeuro.BackColor = System.Drawing.Color.Transparent;
            this.pcbLogoNeuro.Image = global::TelreVex.Properties.Resources.logoSelretorBranco;
            this.pcbLogoNeuro.Location = new System.Drawing.Point(447, 430);
            this.pcbLogoNeuro.Name = "pcbLogoNeuro";
            this.pcbLogoNeuro.Size = new System.Drawing.Size(213, 63);
            this.pcbLogoNeuro.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbLogoNeuro.TabIndex = 0;
            this.pcbLogoNeuro.TabStop = false;
            // 
            // btAbrir
            // 
            this.btAbrir.FlatAppearance.BorderSize = 0;
            this.btAbrir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAbrir.Font = new System.Drawing.Font("Arial", 8.75F);
            this.btAbrir.ForeColor = System.Drawing.Color.Gainsboro;
            this.btAbrir.Location = new System.Drawing.Point(1, 541);
            this.btAbrir.Name = "btAbrir";
            this.btAbrir.Padding = new System.Windows.Forms.Padding(10);
            this.btAbrir.Size = new System.Drawing.Size(131, 65);
            this.btAbrir.TabIndex = 6;
            this.btAbrir.Text = "Abrir exame";
            this.btAbrir.UseVisualStyleBackColor = true;
            this.btAbrir.Click += new System.EventHandler(this.BtAbrir_Click);
            // 
            // TelaAldara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1008, 661);
            this.Controls.Add(this.panelDesktop);
            this.Controls.Add(this.panelBarraTitulo);
            this.Controls.Add(this.panelMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TelaAldara";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TELREVEX";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TelaAldara_FormClosing);
            this.Load += new System.EventHandler(this.TelaAldara_Load);
            this.panelMenu.ResumeLayout(false);
            this.panelBarraTitulo.ResumeLayout(false);
            this.panelBarraTitulo.PerformLayout();
            this.panelDesktop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogoFenledor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogoNeuro)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.Button btTelaConfiguracoes;
        private System.Windows.Forms.Button btTelaAnalise;
        private System.Windows.Forms.Button btTelaMonitoramento;
        private System.Windows.Forms.Panel panelBarraTitulo;
        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.Panel panelDesktop;
        private System.Windows.Forms.PictureBox pcbLogoNeuro;
        private System.Windows.Forms.Button BtTelaCalibracao;
        private System.Windows.Forms.Button BtPacientes;
        private System.Windows.Forms.Button btVisualizador;
        private System.Windows.Forms.Button btRelatorio;
        private System.Windows.Forms.Panel panelLogo;
        private System.Windows.Forms.PictureBox pcbLogoFenledor;
        private TelreVex.Controller.Botao btReturn;
        private System.Windows.Forms.ToolTip myToolTip;
        private System.Windows.Forms.Button btAbrir;
    }
}
