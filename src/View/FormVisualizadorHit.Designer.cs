namespace TelreVex.View
{
    partial class FormVisualizadorHit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btVelocidade = new TelreVex.Controller.Botao();
            this.btAvancarProva = new TelreVex.Controller.Botao();
            this.btAvancarSinal = new TelreVex.Controller.Botao();
            this.btPlay = new TelreVex.Controller.Botao();
            this.btRetrocederProva = new TelreVex.Controller.Botao();
            this.btRetrocederSinal = new TelreVex.Controller.Botao();
            this.rodape1 = new TelreVex.View.Rodape();
            this.videoPlayerHit1 = new TelreVex.Controller.VideoPlayerHit();
            this.graficoGanhos = new TelreVex.Controller.GraficoAnalise();
            this.hitCounter1 = new TelreVex.Controller.HitCounter();
            this.viewOlhos = new TelreVex.Controller.ViewOlhosVisualizador();
            this.SuspendLayout();
            // 
            // btVelocidade
            // 
            this.btVelocidade.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btVelocidade.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btVelocidade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btVelocidade.Location = new System.Drawing.Point(316, 36);
            this.btVelocidade.Name = "btVelocidade";
            this.btVelocidade.Size = new System.Drawing.Size(30, 30);
            this.btVelocidade.TabIndex = 5;
            this.btVelocidade.Text = "botao1";
            this.myToolTip.SetToolTip(this.btVelocidade, "Altera a velocidade de reprodução.");
            this.btVelocidade.Click += new System.EventHandler(this.btVelocidade_Click);
            // 
            // btAvancarProva
            // 
            this.btAvancarProva.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btAvancarProva.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btAvancarProva.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAvancarProva.Location = new System.Drawing.Point(280, 36);
            this.btAvancarProva.Name = "btAvancarProva";
            this.btAvancarProva.Size = new System.Drawing.Size(30, 30);
            this.btAvancarProva.TabIndex = 4;
            this.btAvancarProva.Text = "botao1";
            this.myToolTip.SetToolTip(this.btAvancarProva, "Avança para a próxima prova.");
            this.btAvancarProva.Click += new System.EventHandler(this.btAvancarProva_Click);
            // 
            // btAvancarSinal
            // 
            this.btAvancarSinal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btAvancarSinal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btAvancarSinal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAvancarSinal.Location = new System.Drawing.Point(244, 36);
            this.btAvancarSinal.Name = "btAvancarSinal";
            this.btAvancarSinal.Size = new System.Drawing.Size(30, 30);
            this.btAvancarSinal.TabIndex = 3;
            this.btAvancarSinal.Text = "botao1";
            this.myToolTip.SetToolTip(this.btAvancarSinal, "Avança um estímulo na prova atual.");
            this.btAvancarSinal.Click += new System.EventHandler(this.btAvancarSinal_Click);
            // 
            // btPlay
            // 
            this.btPlay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btPlay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btPlay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btPlay.Location = new System.Drawing.Point(208, 36);
            this.btPlay.Name = "btPlay";
            this.btPlay.Size = new System.Drawing.Size(30, 30);
            this.btPlay.TabIndex = 2;
            this.btPlay.Text = "botao1";
            this.myToolTip.SetToolTip(this.btPlay, "Inicia/Pausa/Resume a reprodução.");
            this.btPlay.Click += new System.EventHandler(this.btPlay_Click);
            // 
            // btRetrocederProva
            // 
            this.btRetrocederProva.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btRetrocederProva.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btRetrocederProva.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRetrocederProva.Location = new System.Drawing.Point(136, 36);
            this.btRetrocederProva.Name = "btRetrocederProva";
            this.btRetrocederProva.Size = new System.Drawing.Size(30, 30);
            this.btRetrocederProva.TabIndex = 0;
            this.btRetrocederProva.Text = "botao1";
            this.myToolTip.SetToolTip(this.btRetrocederProva, "Retrocede para a prova anterior.");
            this.btRetrocederProva.Click += new System.EventHandler(this.btRetrocederProva_Click);
            // 
            // btRetrocederSinal
            // 
            this.btRetrocederSinal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btRetrocederSinal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.btRetrocederSinal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRetrocederSinal.Location = new System.Drawing.Point(172, 36);
            this.btRetrocederSinal.Name = "btRetrocederSinal";
            this.btRetrocederSinal.Size = new System.Drawing.Size(30, 30);
            this.btRetrocederSinal.TabIndex = 1;
            this.btRetrocederSinal.Text = "botao1";
            this.myToolTip.SetToolTip(this.btRetrocederSinal, "Retrocede um estímulo na prova atual.");
            this.btRetrocederSinal.Click += new System.EventHandler(this.btRetrocederSinal_Click);
            // 
            // rodape1
            // 
            this.rodape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rodape1.Location = new System.Drawing.Point(12, 530);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new System.Drawing.Size(852, 75);
            this.rodape1.TabIndex = 6;
            this.rodape1.Text = "rodape1";
            // 
            // videoPlayerHit1
            // 
            this.videoPlayerHit1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.videoPlayerHit1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(98)))));
            this.videoPlayerHit1.Location = new System.Drawing.Point(176, 400);
            this.videoPlayerHit1.Name = "videoPlayerHit1";
            this.videoPlayerHit1.Size = new System.Drawing.Size(130, 110);
            this.videoPlayerHit1.TabIndex = 34;
            this.videoPlayerHit1.Text = "videoPlayerHit1";
            // 
            // graficoGanhos
            // 
            this.graficoGanhos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graficoGanhos.Location = new System.Drawing.Point(477, 12);
            this.graficoGanhos.Name = "graficoGanhos";
            this.graficoGanhos.Size = new System.Drawing.Size(387, 292);
            this.graficoGanhos.TabIndex = 11;
            this.graficoGanhos.Text = "graficoAnalise1";
            // 
            // hitCounter1
            // 
            this.hitCounter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.hitCounter1.Location = new System.Drawing.Point(514, 314);
            this.hitCounter1.Name = "hitCounter1";
            this.hitCounter1.Size = new System.Drawing.Size(339, 200);
            this.hitCounter1.TabIndex = 32;
            this.hitCounter1.Text = "hitCounter1";
            // 
            // viewOlhos
            // 
            this.viewOlhos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewOlhos.Location = new System.Drawing.Point(12, 12);
            this.viewOlhos.Name = "viewOlhos";
            this.viewOlhos.Size = new System.Drawing.Size(459, 512);
            this.viewOlhos.TabIndex = 33;
            this.viewOlhos.Text = "viewOlhosVisualizador1";
            // 
            // FormVisualizadorHit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.rodape1);
            this.Controls.Add(this.videoPlayerHit1);
            this.Controls.Add(this.btVelocidade);
            this.Controls.Add(this.graficoGanhos);
            this.Controls.Add(this.btAvancarProva);
            this.Controls.Add(this.hitCounter1);
            this.Controls.Add(this.btAvancarSinal);
            this.Controls.Add(this.btPlay);
            this.Controls.Add(this.btRetrocederProva);
            this.Controls.Add(this.btRetrocederSinal);
            this.Controls.Add(this.viewOlhos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormVisualizadorHit";
            this.Text = "FormVisualizadorHit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormVisualizadorHit_FormClosing);
            this.Load += new System.EventHandler(this.FormVisualizadorHit_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.ToolTip myToolTip;
        private TelreVex.Controller.VideoPlayerHit videoPlayerHit1;
        private TelreVex.Controller.Botao btVelocidade;
        private TelreVex.Controller.Botao btAvancarProva;
        private TelreVex.Controller.Botao btAvancarSinal;
        private TelreVex.Controller.Botao btPlay;
        private TelreVex.Controller.Botao btRetrocederSinal;
        private TelreVex.Controller.Botao btRetrocederProva;
        private TelreVex.Controller.ViewOlhosVisualizador viewOlhos;
        private TelreVex.Controller.GraficoAnalise graficoGanhos;
        private TelreVex.Controller.HitCounter hitCounter1;
        private Rodape rodape1;
    }
}
