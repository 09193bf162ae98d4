namespace TelreVex.View
{
    partial class FormMonitoramento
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelParentAvine = new System.Windows.Forms.Panel();
            this.pcbAvine = new System.Windows.Forms.PictureBox();
            this.botaoHelp = new TelreVex.Controller.Botao();
            this.btCaloricaGelada = new TelreVex.Controller.Botao();
            this.btReconectarTV = new TelreVex.Controller.Botao();
            this.btReconectar = new TelreVex.Controller.Botao();
            this.btFinalizar = new TelreVex.Controller.Botao();
            this.labelInstrucoes = new System.Windows.Forms.Label();
            this.circularProgressBar1 = new TelreVex.Controller.CircularProgressBar();
            this.botaoProximaProva = new TelreVex.Controller.Botao();
            this.botaoRestart = new TelreVex.Controller.Botao();
            this.botaoPlay = new TelreVex.Controller.Botao();
            this.aquisicaoSerialAldara1 = new TelreVex.Controller.AquisicaoSerialAldara();
            this.resultados1 = new TelreVex.Controller.Resultados();
            this.comboBoxProvas = new System.Windows.Forms.ComboBox();
            this.rodape1 = new TelreVex.View.Rodape();
            this.graphControl1 = new TelreVex.Controller.GraphControl();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerSpeaking = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panelParentAvine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelParentAvine);
            this.panel1.Controls.Add(this.botaoHelp);
            this.panel1.Controls.Add(this.btCaloricaGelada);
            this.panel1.Controls.Add(this.btReconectarTV);
            this.panel1.Controls.Add(this.btReconectar);
            this.panel1.Controls.Add(this.btFinalizar);
            this.panel1.Controls.Add(this.labelInstrucoes);
            this.panel1.Controls.Add(this.circularProgressBar1);
            this.panel1.Controls.Add(this.botaoProximaProva);
            this.panel1.Controls.Add(this.botaoRestart);
            this.panel1.Controls.Add(this.botaoPlay);
            this.panel1.Controls.Add(this.aquisicaoSerialAldara1);
            this.panel1.Controls.Add(this.resultados1);
            this.panel1.Controls.Add(this.comboBoxProvas);
            this.panel1.Controls.Add(this.rodape1);
            this.panel1.Controls.Add(this.graphControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(876, 617);
            this.panel1.TabIndex = 0;
            // 
            // panelParentAvine
            // 
            this.panelParentAvine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelParentAvine.Controls.Add(this.pcbAvine);
            this.panelParentAvine.Location = new System.Drawing.Point(420, 521);
            this.panelParentAvine.Name = "panelParentAvine";
            this.panelParentAvine.Size = new System.Drawing.Size(128, 84);
            this.panelParentAvine.TabIndex = 60;
            this.panelParentAvine.Paint += new System.Windows.Forms.PaintEventHandler(this.panelParentAvine_Paint);
            // 
            // pcbAvine
            // 
            this.pcbAvine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pcbAvine.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            this.pcbAvine.Location = new System.Drawing.Point(13, 5);
            this.pcbAvine.Name = "pcbAvine";
            this.pcbAvine.Size = new System.Drawing.Size(102, 74);
            this.pcbAvine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbAvine.TabIndex = 57;
            this.pcbAvine.TabStop = false;
            this.pcbAvine.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbAvine_Paint);
            // 
            // botaoHelp
            // 
            this.botaoHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.botaoHelp.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            this.botaoHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.botaoHelp.Location = new System.Drawing.Point(825, 23);
            this.botaoHelp.Name = "botaoHelp";
            this.botaoHelp.Size = new System.Drawing.Size(25, 25);
            this.botaoHelp.TabIndex = 59;
            this.botaoHelp.Text = "botao1";
            this.botaoHelp.Click += new System.EventHandler(this.botaoHelp_Click);
            // 
            // btCaloricaGelada
            // 
            this.btCaloricaGelada.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btCaloricaGelada.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCaloricaGelada.Location = new System.Drawing.Point(201, 412);
            this.btCaloricaGelada.Name = "btCaloricaGelada";
            this.btCaloricaGelada.Size = new System.Drawing.Size(157, 53);
            this.btCaloricaGelada.TabIndex = 58;
            this.btCaloricaGelada.Text = "botao1";
            this.btCaloricaGelada.Click += new System.EventHandler(this.btCaloricaGelada_Click);
            // 
            // btReconectarTV
            // 
            this.btReconectarTV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btReconectarTV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btReconectarTV.Location = new System.Drawing.Point(642, 550);
            this.btReconectarTV.Name = "btReconectarTV";
            this.btReconectarTV.Size = new System.Drawing.Size(135, 35);
            this.btReconectarTV.TabIndex = 57;
            this.btReconectarTV.Text = "botao1";
            this.myToolTip.SetToolTip(this.btReconectarTV, "Reconecta a TV. (Usar somente se estiver com a tela secundária conectada e estendida)");
            this.btReconectarTV.Click += new System.EventHandler(this.btReconectarTV_Click);
            // 
            // btReconectar
            // 
            this.btReconectar.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btReconectar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btReconectar.Location = new System.Drawing.Point(642, 197);
            this.btReconectar.Name = "btReconectar";
            this.btReconectar.Size = new System.Drawing.Size(135, 35);
            this.btReconectar.TabIndex = 57;
            this.btReconectar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btReconectar, "Reconecta a porta serial.");
            this.btReconectar.Click += new System.EventHandler(this.btReconectar_Click);
            // 
            // btFinalizar
            // 
            this.btFinalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btFinalizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btFinalizar.Location = new System.Drawing.Point(303, 550);
            this.btFinalizar.Name = "btFinalizar";
            this.btFinalizar.Size = new System.Drawing.Size(100, 35);
            this.btFinalizar.TabIndex = 3;
            this.btFinalizar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btFinalizar, "Finaliza o exame e exibe o relatório final.");
            this.btFinalizar.Click += new System.EventHandler(this.btFinalizar_Click);
            // 
            // labelInstrucoes
            // 
            this.labelInstrucoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInstrucoes.AutoSize = true;
            this.labelInstrucoes.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            this.labelInstrucoes.Font = new System.Drawing.Font("Arial", 9F);
            this.labelInstrucoes.ForeColor = System.Drawing.Color.White;
            this.labelInstrucoes.Location = new System.Drawing.Point(567, 23);
            this.labelInstrucoes.Name = "labelInstrucoes";
            this.labelInstrucoes.Size = new System.Drawing.Size(92, 15);
            this.labelInstrucoes.TabIndex = 9;
            this.labelInstrucoes.Text = "labelInstrucoes";
            // 
            // circularProgressBar1
            // 
            this.circularProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.circularProgressBar1.Location = new System.Drawing.Point(779, 262);
            this.circularProgressBar1.Name = "circularProgressBar1";
            this.circularProgressBar1.Size = new System.Drawing.Size(50, 50);
            this.circularProgressBar1.TabIndex = 1;
            this.circularProgressBar1.Text = "circularProgressBar1";
            this.myToolTip.SetToolTip(this.circularProgressBar1, "Progresso da gravação.");
            // 
            // botaoProximaProva
            // 
            this.botaoProximaProva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.botaoProximaProva.Cursor = System.Windows.Forms.Cursors.Hand;
            this.botaoProximaProva.Location = new System.Drawing.Point(655, 270);
            this.botaoProximaProva.Name = "botaoProximaProva";
            this.botaoProximaProva.Size = new System.Drawing.Size(35, 35);
            this.botaoProximaProva.TabIndex = 2;
            this.botaoProximaProva.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoProximaProva, "Avança para a próxima prova.");
            this.botaoProximaProva.Click += new System.EventHandler(this.BotaoProximaProva_Click);
            // 
            // botaoRestart
            // 
            this.botaoRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.botaoRestart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.botaoRestart.Location = new System.Drawing.Point(717, 270);
            this.botaoRestart.Name = "botaoRestart";
            this.botaoRestart.Size = new System.Drawing.Size(35, 35);
            this.botaoRestart.TabIndex = 1;
            this.botaoRestart.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoRestart, "Reinicia a gravação da prova atual.");
            this.botaoRestart.Click += new System.EventHandler(this.BotaoRestart_Click);
            // 
            // botaoPlay
            // 
            this.botaoPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.botaoPlay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.botaoPlay.Location = new System.Drawing.Point(593, 270);
            this.botaoPlay.Name = "botaoPlay";
            this.botaoPlay.Size = new System.Drawing.Size(35, 35);
            this.botaoPlay.TabIndex = 0;
            this.botaoPlay.Text = "botao1";
            this.myToolTip.SetToolTip(this.botaoPlay, "Inicia/Pausa/Retoma uma nova gravação.");
            this.botaoPlay.Click += new System.EventHandler(this.BotaoPlay_Click);
            // 
            // aquisicaoSerialAldara1
            // 
            this.aquisicaoSerialAldara1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.aquisicaoSerialAldara1.Location = new System.Drawing.Point(554, 12);
            this.aquisicaoSerialAldara1.Name = "aquisicaoSerialAldara1";
            this.aquisicaoSerialAldara1.Size = new System.Drawing.Size(310, 310);
            this.aquisicaoSerialAldara1.TabIndex = 8;
            this.aquisicaoSerialAldara1.Text = "aquisicaoSerialAldara1";
            // 
            // resultados1
            // 
            this.resultados1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.resultados1.Location = new System.Drawing.Point(554, 356);
            this.resultados1.Name = "resultados1";
            this.resultados1.Size = new System.Drawing.Size(310, 249);
            this.resultados1.TabIndex = 7;
            this.resultados1.Text = "resultados1";
            // 
            // comboBoxProvas
            // 
            this.comboBoxProvas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProvas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProvas.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxProvas.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxProvas.ForeColor = System.Drawing.Color.White;
            this.comboBoxProvas.FormattingEnabled = true;
            this.comboBoxProvas.Items.AddRange(new object[] {
            "Nistagmo Espontâneo",
            "Nistagmo Semi-Espontâneo",
            "Movimentos Sacádicos",
            "Rastreio Pendular",
            "Rastreio Optocinético",
            "Prpd",
            "Calórica"});
            this.comboBoxProvas.Location = new System.Drawing.Point(554, 328);
            this.comboBoxProvas.Name = "comboBoxProvas";
            this.comboBoxProvas.Size = new System.Drawing.Size(310, 22);
            this.comboBoxProvas.TabIndex = 4;
            this.comboBoxProvas.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProvas_SelectedIndexChanged);
            // 
            // rodape1
            // 
            this.rodape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rodape1.Location = new System.Drawing.Point(12, 521);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new System.Drawing.Size(402, 84);
            this.rodape1.TabIndex = 2;
            this.rodape1.Text = "rodape1";
            // 
            // graphControl1
            // 
            this.graphControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.graphControl1.Location = new System.Drawing.Point(12, 12);
            this.graphControl1.Name = "graphControl1";
            this.graphControl1.Size = new System.Drawing.Size(536, 503);
            this.graphControl1.TabIndex = 0;
            this.graphControl1.Text = "graphControl1";
            // 
            // timerSpeaking
            // 
            this.timerSpeaking.Enabled = true;
            this.timerSpeaking.Interval = 1000;
            this.timerSpeaking.Tick += new System.EventHandler(this.timerSpeaking_Tick);
            // 
            // FormMonitoramento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMonitoramento";
            this.Text = "FormMonitoramento";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMonitoramento_FormClosing);
            this.Load += new System.EventHandler(this.FormMonitoramento_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelParentAvine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private TelreVex.Controller.Botao btFinalizar;
        private System.Windows.Forms.Label labelInstrucoes;
        private TelreVex.Controller.CircularProgressBar circularProgressBar1;
        private TelreVex.Controller.Botao botaoProximaProva;
        private TelreVex.Controller.Botao botaoRestart;
        private TelreVex.Controller.Botao botaoPlay;
        private TelreVex.Controller.AquisicaoSerialAldara aquisicaoSerialAldara1;
        private TelreVex.Controller.Resultados resultados1;
        private System.Windows.Forms.ComboBox comboBoxProvas;
        private TelreVex.View.Rodape rodape1;
        private TelreVex.Controller.GraphControl graphControl1;
        private TelreVex.Controller.Botao btReconectar;
        private TelreVex.Controller.Botao btReconectarTV;
        private System.Windows.Forms.ToolTip myToolTip;
        private TelreVex.Controller.Botao btCaloricaGelada;
        private TelreVex.Controller.Botao botaoHelp;
        private System.Windows.Forms.Panel panelParentAvine;
        private System.Windows.Forms.PictureBox pcbAvine;
        private System.Windows.Forms.Timer timerSpeaking;
    }
}
