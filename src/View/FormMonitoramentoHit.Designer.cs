namespace TelreVex.View
{
    partial class FormMonitoramentoHit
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
            this.btPlayPause = new TelreVex.Controller.Botao();
            this.btSetZero = new TelreVex.Controller.Botao();
            this.btRejeitarUltimo = new TelreVex.Controller.Botao();
            this.btRejeitarTodos = new TelreVex.Controller.Botao();
            this.btReconectar = new TelreVex.Controller.Botao();
            this.btFinalizar = new TelreVex.Controller.Botao();
            this.timerSpeaking = new System.Windows.Forms.Timer(this.components);
            this.timerInterface = new System.Windows.Forms.Timer(this.components);
            this.pcbAvine = new System.Windows.Forms.PictureBox();
            this.panelParentAvine = new System.Windows.Forms.Panel();
            this.aquisicaoSerial1 = new TelreVex.Controller.AquisicaoSerial();
            this.hitCounter1 = new TelreVex.Controller.HitCounter();
            this.graphControlHit1 = new TelreVex.Controller.GraphControlHit();
            this.graficoUltimaOndaHit1 = new TelreVex.Controller.GraficoUltimaOndaHit();
            this.graphsHit1 = new TelreVex.Controller.GraphsHit();
            this.identificadorDinamicoHit1 = new TelreVex.Controller.IdentificadorDinamicoHit();
            this.rodape1 = new Rodape();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).BeginInit();
            this.panelParentAvine.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPlayPause
            // 
            this.btPlayPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btPlayPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btPlayPause.Location = new System.Drawing.Point(358, 460);
            this.btPlayPause.Name = "btPlayPause";
            this.btPlayPause.Size = new System.Drawing.Size(40, 40);
            this.btPlayPause.TabIndex = 1;
            this.btPlayPause.Text = "botao";
            this.myToolTip.SetToolTip(this.btPlayPause, "Inicia/Pausa a gravação dos impulsos.");
            this.btPlayPause.Click += new System.EventHandler(this.btPlayPause_Click);
            // 
            // btSetZero
            // 
            this.btSetZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSetZero.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSetZero.Location = new System.Drawing.Point(404, 460);
            this.btSetZero.Name = "btSetZero";
            this.btSetZero.Size = new System.Drawing.Size(40, 40);
            this.btSetZero.TabIndex = 2;
            this.btSetZero.Text = "Set Zero";
            this.myToolTip.SetToolTip(this.btSetZero, "Define a posição da cabeça para o ponto central e libera a escolha de outro plano.");
            this.btSetZero.Click += new System.EventHandler(this.btSetZero_Click);
            // 
            // btRejeitarUltimo
            // 
            this.btRejeitarUltimo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRejeitarUltimo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRejeitarUltimo.Location = new System.Drawing.Point(450, 460);
            this.btRejeitarUltimo.Name = "btRejeitarUltimo";
            this.btRejeitarUltimo.Size = new System.Drawing.Size(40, 40);
            this.btRejeitarUltimo.TabIndex = 3;
            this.btRejeitarUltimo.Text = "botao";
            this.myToolTip.SetToolTip(this.btRejeitarUltimo, "Rejeita o último impulso do canal.");
            this.btRejeitarUltimo.Click += new System.EventHandler(this.btRejeitarUltimo_Click);
            // 
            // btRejeitarTodos
            // 
            this.btRejeitarTodos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRejeitarTodos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRejeitarTodos.Location = new System.Drawing.Point(496, 460);
            this.btRejeitarTodos.Name = "btRejeitarTodos";
            this.btRejeitarTodos.Size = new System.Drawing.Size(40, 40);
            this.btRejeitarTodos.TabIndex = 4;
            this.btRejeitarTodos.Text = "botao";
            this.myToolTip.SetToolTip(this.btRejeitarTodos, "Rejeita todos os impulsos do canal.");
            this.btRejeitarTodos.Click += new System.EventHandler(this.btRejeitarTodos_Click);
            // 
            // btReconectar
            // 
            this.btReconectar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btReconectar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btReconectar.Location = new System.Drawing.Point(542, 460);
            this.btReconectar.Name = "btReconectar";
            this.btReconectar.Size = new System.Drawing.Size(135, 40);
            this.btReconectar.TabIndex = 5;
            this.btReconectar.Text = "botao";
            this.myToolTip.SetToolTip(this.btReconectar, "Reconecta ao módulo Fenledor.");
            this.btReconectar.Click += new System.EventHandler(this.btReconectar_Click);
            // 
            // btFinalizar
            // 
            this.btFinalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btFinalizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btFinalizar.Location = new System.Drawing.Point(759, 460);
            this.btFinalizar.Name = "btFinalizar";
            this.btFinalizar.Size = new System.Drawing.Size(105, 40);
            this.btFinalizar.TabIndex = 6;
            this.btFinalizar.Text = "botao";
            this.myToolTip.SetToolTip(this.btFinalizar, "Salva os impulsos e finaliza o exame.");
            this.btFinalizar.Click += new System.EventHandler(this.btFinalizar_Click);
            // 
            // timerSpeaking
            // 
            this.timerSpeaking.Enabled = true;
            this.timerSpeaking.Interval = 1000;
            this.timerSpeaking.Tick += new System.EventHandler(this.timerSpeaking_Tick);
            // 
            // timerInterface
            // 
            this.timerInterface.Interval = 50;
            this.timerInterface.Tick += new System.EventHandler(this.timerInterface_Tick);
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
            // aquisicaoSerial1
            // 
            this.aquisicaoSerial1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.aquisicaoSerial1.Location = new System.Drawing.Point(12, 12);
            this.aquisicaoSerial1.MainColor = System.Drawing.Color.White;
            this.aquisicaoSerial1.Name = "aquisicaoSerial1";
            this.aquisicaoSerial1.Size = new System.Drawing.Size(340, 300);
            this.aquisicaoSerial1.TabIndex = 9;
            this.aquisicaoSerial1.Text = "aquisicaoSerial1";
            // 
            // hitCounter1
            // 
            this.hitCounter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hitCounter1.Location = new System.Drawing.Point(12, 318);
            this.hitCounter1.Name = "hitCounter1";
            this.hitCounter1.Size = new System.Drawing.Size(340, 197);
            this.hitCounter1.TabIndex = 10;
            this.hitCounter1.Text = "hitCounter1";
            // 
            // graphControlHit1
            // 
            this.graphControlHit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.graphControlHit1.Location = new System.Drawing.Point(358, 12);
            this.graphControlHit1.Name = "graphControlHit1";
            this.graphControlHit1.Size = new System.Drawing.Size(506, 90);
            this.graphControlHit1.TabIndex = 11;
            this.graphControlHit1.Text = "graphControlHit1";
            // 
            // graficoUltimaOndaHit1
            // 
            this.graficoUltimaOndaHit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.graficoUltimaOndaHit1.Location = new System.Drawing.Point(358, 108);
            this.graficoUltimaOndaHit1.Name = "graficoUltimaOndaHit1";
            this.graficoUltimaOndaHit1.Size = new System.Drawing.Size(250, 210);
            this.graficoUltimaOndaHit1.TabIndex = 12;
            this.graficoUltimaOndaHit1.Text = "graficoUltimaOndaHit1";
            // 
            // graphsHit1
            // 
            this.graphsHit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.graphsHit1.Location = new System.Drawing.Point(614, 108);
            this.graphsHit1.Name = "graphsHit1";
            this.graphsHit1.Size = new System.Drawing.Size(250, 210);
            this.graphsHit1.TabIndex = 13;
            this.graphsHit1.Text = "graphsHit1";
            // 
            // identificadorDinamicoHit1
            // 
            this.identificadorDinamicoHit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.identificadorDinamicoHit1.Location = new System.Drawing.Point(358, 324);
            this.identificadorDinamicoHit1.Name = "identificadorDinamicoHit1";
            this.identificadorDinamicoHit1.Size = new System.Drawing.Size(506, 110);
            this.identificadorDinamicoHit1.TabIndex = 14;
            this.identificadorDinamicoHit1.Text = "identificadorDinamicoHit1";
            // 
            // rodape1
            // 
            this.rodape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rodape1.Location = new System.Drawing.Point(12, 521);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new System.Drawing.Size(536, 84);
            this.rodape1.TabIndex = 7;
            this.rodape1.Text = "rodape1";
            // 
            // FormMonitoramentoHit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.panelParentAvine);
            this.Controls.Add(this.btPlayPause);
            this.Controls.Add(this.btSetZero);
            this.Controls.Add(this.btRejeitarUltimo);
            this.Controls.Add(this.btRejeitarTodos);
            this.Controls.Add(this.btReconectar);
            this.Controls.Add(this.btFinalizar);
            this.Controls.Add(this.identificadorDinamicoHit1);
            this.Controls.Add(this.graphsHit1);
            this.Controls.Add(this.graficoUltimaOndaHit1);
            this.Controls.Add(this.graphControlHit1);
            this.Controls.Add(this.hitCounter1);
            this.Controls.Add(this.aquisicaoSerial1);
            this.Controls.Add(this.rodape1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMonitoramentoHit";
            this.Text = "FormMonitoramentoHit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMonitoramentoHit_FormClosing);
            this.Load += new System.EventHandler(this.FormMonitoramentoHit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).EndInit();
            this.panelParentAvine.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Rodape rodape1;
        private TelreVex.Controller.AquisicaoSerial aquisicaoSerial1;
        private TelreVex.Controller.HitCounter hitCounter1;
        private TelreVex.Controller.GraphControlHit graphControlHit1;
        private TelreVex.Controller.GraficoUltimaOndaHit graficoUltimaOndaHit1;
        private TelreVex.Controller.GraphsHit graphsHit1;
        private TelreVex.Controller.IdentificadorDinamicoHit identificadorDinamicoHit1;
        private TelreVex.Controller.Botao btPlayPause;
        private TelreVex.Controller.Botao btSetZero;
        private TelreVex.Controller.Botao btRejeitarUltimo;
        private TelreVex.Controller.Botao btRejeitarTodos;
        private TelreVex.Controller.Botao btReconectar;
        private TelreVex.Controller.Botao btFinalizar;
        private System.Windows.Forms.ToolTip myToolTip;
        private System.Windows.Forms.Timer timerSpeaking;
        private System.Windows.Forms.Timer timerInterface;
        private System.Windows.Forms.PictureBox pcbAvine;
        private System.Windows.Forms.Panel panelParentAvine;
    }
}
