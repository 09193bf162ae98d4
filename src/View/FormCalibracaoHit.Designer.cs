namespace TelreVex.View
{
    partial class FormCalibracaoHit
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btReconnect = new TelreVex.Controller.Botao();
            this.btRefazer = new TelreVex.Controller.Botao();
            this.btSetZero = new TelreVex.Controller.Botao();
            this.btLiberaCalibracao = new TelreVex.Controller.Botao();
            this.btCalibGyro = new TelreVex.Controller.Botao();
            this.btPlayPause = new TelreVex.Controller.Botao();
            this.timerSpeaking = new System.Windows.Forms.Timer(this.components);
            this.pcbAvine = new System.Windows.Forms.PictureBox();
            this.panelParentAvine = new System.Windows.Forms.Panel();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.graphControlCalib1 = new TelreVex.Controller.GraphControlCalib();
            this.graficoOndasCalib1 = new TelreVex.Controller.GraficoOndasCalib();
            this.aquisicaoSerial1 = new TelreVex.Controller.AquisicaoSerial();
            this.rodape1 = new Rodape();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).BeginInit();
            this.panelParentAvine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // btReconnect
            // 
            this.btReconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btReconnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btReconnect.Location = new System.Drawing.Point(554, 12);
            this.btReconnect.Name = "btReconnect";
            this.btReconnect.Size = new System.Drawing.Size(310, 28);
            this.btReconnect.TabIndex = 12;
            this.btReconnect.Text = "Refazer";
            this.myToolTip.SetToolTip(this.btReconnect, "Atualiza as portas seriais disponíveis.");
            this.btReconnect.Click += new System.EventHandler(this.btReconnect_Click);
            // 
            // btRefazer
            // 
            this.btRefazer.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btRefazer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRefazer.Location = new System.Drawing.Point(145, 459);
            this.btRefazer.Name = "btRefazer";
            this.btRefazer.Size = new System.Drawing.Size(40, 40);
            this.btRefazer.TabIndex = 3;
            this.btRefazer.Text = "Refazer";
            this.myToolTip.SetToolTip(this.btRefazer, "Reinicia a calibração.");
            this.btRefazer.Click += new System.EventHandler(this.btRefazer_Click);
            // 
            // btSetZero
            // 
            this.btSetZero.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btSetZero.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSetZero.Location = new System.Drawing.Point(96, 459);
            this.btSetZero.Name = "btSetZero";
            this.btSetZero.Size = new System.Drawing.Size(40, 40);
            this.btSetZero.TabIndex = 2;
            this.btSetZero.Text = "Set Zero";
            this.myToolTip.SetToolTip(this.btSetZero, "Define a posição da cabeça para o ponto central.");
            this.btSetZero.Click += new System.EventHandler(this.btSetZero_Click);
            // 
            // btLiberaCalibracao
            // 
            this.btLiberaCalibracao.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btLiberaCalibracao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btLiberaCalibracao.Location = new System.Drawing.Point(335, 459);
            this.btLiberaCalibracao.Name = "btLiberaCalibracao";
            this.btLiberaCalibracao.Size = new System.Drawing.Size(105, 40);
            this.btLiberaCalibracao.TabIndex = 4;
            this.btLiberaCalibracao.Text = "botao";
            this.myToolTip.SetToolTip(this.btLiberaCalibracao, "Calibração automática. Libera o monitoramento com valores padrão.");
            this.btLiberaCalibracao.Click += new System.EventHandler(this.btLiberaCalibracao_Click);
            // 
            // btCalibGyro
            // 
            this.btCalibGyro.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btCalibGyro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCalibGyro.Location = new System.Drawing.Point(446, 459);
            this.btCalibGyro.Name = "btCalibGyro";
            this.btCalibGyro.Size = new System.Drawing.Size(90, 40);
            this.btCalibGyro.TabIndex = 4;
            this.btCalibGyro.Text = "botao";
            this.myToolTip.SetToolTip(this.btCalibGyro, "Configura o sensor da cabeça. (Somente usar com a máscara completamente parada)");
            this.btCalibGyro.Click += new System.EventHandler(this.btCalibGyro_Click);
            // 
            // btPlayPause
            // 
            this.btPlayPause.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btPlayPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btPlayPause.Location = new System.Drawing.Point(47, 459);
            this.btPlayPause.Name = "btPlayPause";
            this.btPlayPause.Size = new System.Drawing.Size(40, 40);
            this.btPlayPause.TabIndex = 1;
            this.btPlayPause.Text = "botao";
            this.myToolTip.SetToolTip(this.btPlayPause, "Inicia/Pausa//Resume a calibração.");
            this.btPlayPause.Click += new System.EventHandler(this.btPlayPause_Click);
            // 
            // timerSpeaking
            // 
            this.timerSpeaking.Enabled = true;
            this.timerSpeaking.Interval = 1000;
            this.timerSpeaking.Tick += new System.EventHandler(this.timerSpeaking_Tick);
            // 
            // pcbAvine
            // 
            this.pcbAvine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pcbAvine.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            this.pcbAvine.Location = new System.Drawing.Point(104, 5);
            this.pcbAvine.Name = "pcbAvine";
            this.pcbAvine.Size = new System.Drawing.Size(102, 74);
            this.pcbAvine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbAvine.TabIndex = 17;
            this.pcbAvine.TabStop = false;
            this.pcbAvine.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbAvine_Paint);
            // 
            // panelParentAvine
            // 
            this.panelParentAvine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelParentAvine.Controls.Add(this.pcbAvine);
            this.panelParentAvine.Location = new System.Drawing.Point(554, 521);
            this.panelParentAvine.Name = "panelParentAvine";
            this.panelParentAvine.Size = new System.Drawing.Size(310, 84);
            this.panelParentAvine.TabIndex = 18;
            this.panelParentAvine.Paint += new System.Windows.Forms.PaintEventHandler(this.panelParentAvine_Paint);
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.LargeChange = 10;
            this.trackBar1.Location = new System.Drawing.Point(69, 26);
            this.trackBar1.Maximum = 500;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(425, 45);
            this.trackBar1.SmallChange = 5;
            this.trackBar1.TabIndex = 21;
            this.trackBar1.TickFrequency = 5;
            this.trackBar1.Value = 20;
            this.trackBar1.Visible = false;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // graphControlCalib1
            // 
            this.graphControlCalib1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.graphControlCalib1.Location = new System.Drawing.Point(554, 46);
            this.graphControlCalib1.Name = "graphControlCalib1";
            this.graphControlCalib1.Size = new System.Drawing.Size(310, 150);
            this.graphControlCalib1.TabIndex = 19;
            this.graphControlCalib1.Text = "graphControlCalib1";
            // 
            // graficoOndasCalib1
            // 
            this.graficoOndasCalib1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.graficoOndasCalib1.Location = new System.Drawing.Point(554, 202);
            this.graficoOndasCalib1.Name = "graficoOndasCalib1";
            this.graficoOndasCalib1.Size = new System.Drawing.Size(310, 313);
            this.graficoOndasCalib1.TabIndex = 14;
            this.graficoOndasCalib1.Text = "graficoOndasCalib1";
            // 
            // aquisicaoSerial1
            // 
            this.aquisicaoSerial1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.aquisicaoSerial1.Location = new System.Drawing.Point(12, 12);
            this.aquisicaoSerial1.MainColor = System.Drawing.Color.White;
            this.aquisicaoSerial1.Name = "aquisicaoSerial1";
            this.aquisicaoSerial1.Size = new System.Drawing.Size(536, 503);
            this.aquisicaoSerial1.TabIndex = 9;
            this.aquisicaoSerial1.Text = "aquisicaoSerial1";
            // 
            // rodape1
            // 
            this.rodape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rodape1.Location = new System.Drawing.Point(12, 521);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new System.Drawing.Size(536, 84);
            this.rodape1.TabIndex = 6;
            this.rodape1.Text = "rodape1";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(501, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 15);
            this.label1.TabIndex = 22;
            this.label1.Text = "20%";
            this.label1.Visible = false;
            // 
            // FormCalibracaoHit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.graphControlCalib1);
            this.Controls.Add(this.panelParentAvine);
            this.Controls.Add(this.btReconnect);
            this.Controls.Add(this.btRefazer);
            this.Controls.Add(this.btSetZero);
            this.Controls.Add(this.btLiberaCalibracao);
            this.Controls.Add(this.btCalibGyro);
            this.Controls.Add(this.btPlayPause);
            this.Controls.Add(this.graficoOndasCalib1);
            this.Controls.Add(this.aquisicaoSerial1);
            this.Controls.Add(this.rodape1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormCalibracaoHit";
            this.Text = "FormCalibracaoHit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalibracaoHit_FormClosing);
            this.Load += new System.EventHandler(this.FormCalibracaoHit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).EndInit();
            this.panelParentAvine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Rodape rodape1;
        private TelreVex.Controller.AquisicaoSerial aquisicaoSerial1;
        private TelreVex.Controller.Botao btSetZero;
        private TelreVex.Controller.Botao btPlayPause;
        private TelreVex.Controller.Botao btCalibGyro;
        private TelreVex.Controller.GraficoOndasCalib graficoOndasCalib1;
        private TelreVex.Controller.Botao btRefazer;
        private TelreVex.Controller.Botao btReconnect;
        private TelreVex.Controller.Botao btLiberaCalibracao;
        private System.Windows.Forms.ToolTip myToolTip;
        private System.Windows.Forms.Timer timerSpeaking;
        private System.Windows.Forms.PictureBox pcbAvine;
        private System.Windows.Forms.Panel panelParentAvine;
        private TelreVex.Controller.GraphControlCalib graphControlCalib1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label label1;
    }
}
