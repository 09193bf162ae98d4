namespace TelreVex.View
{
    partial class FormOpcoesCaloricaGelada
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
            this.panelFundo = new System.Windows.Forms.Panel();
            this.labelOpcao = new System.Windows.Forms.Label();
            this.btConfirmar = new TelreVex.Controller.Botao();
            this.checkBoxOD = new System.Windows.Forms.CheckBox();
            this.checkBoxOE = new System.Windows.Forms.CheckBox();
            this.panelFundo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFundo
            // 
            this.panelFundo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelFundo.Controls.Add(this.labelOpcao);
            this.panelFundo.Controls.Add(this.btConfirmar);
            this.panelFundo.Controls.Add(this.checkBoxOD);
            this.panelFundo.Controls.Add(this.checkBoxOE);
            this.panelFundo.Location = new System.Drawing.Point(12, 12);
            this.panelFundo.Name = "panelFundo";
            this.panelFundo.Size = new System.Drawing.Size(190, 165);
            this.panelFundo.TabIndex = 0;
            this.panelFundo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFundo_Paint);
            // 
            // labelOpcao
            // 
            this.labelOpcao.AutoSize = true;
            this.labelOpcao.Font = new System.Drawing.Font("Arial", 9F);
            this.labelOpcao.ForeColor = System.Drawing.Color.White;
            this.labelOpcao.Location = new System.Drawing.Point(24, 23);
            this.labelOpcao.Name = "labelOpcao";
            this.labelOpcao.Size = new System.Drawing.Size(143, 15);
            this.labelOpcao.TabIndex = 2;
            this.labelOpcao.Text = "Selecione a(s) orelha(s):";
            // 
            // btConfirmar
            // 
            this.btConfirmar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btConfirmar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btConfirmar.Location = new System.Drawing.Point(30, 110);
            this.btConfirmar.Name = "btConfirmar";
            this.btConfirmar.Size = new System.Drawing.Size(131, 37);
            this.btConfirmar.TabIndex = 1;
            this.btConfirmar.Text = "botao1";
            this.btConfirmar.Click += new System.EventHandler(this.btConfirmar_Click);
            // 
            // checkBoxOD
            // 
            this.checkBoxOD.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxOD.AutoSize = true;
            this.checkBoxOD.Font = new System.Drawing.Font("Arial", 9F);
            this.checkBoxOD.ForeColor = System.Drawing.Color.White;
            this.checkBoxOD.Location = new System.Drawing.Point(56, 76);
            this.checkBoxOD.Name = "checkBoxOD";
            this.checkBoxOD.Size = new System.Drawing.Size(62, 19);
            this.checkBoxOD.TabIndex = 0;
            this.checkBoxOD.Text = "Direita";
            this.checkBoxOD.UseVisualStyleBackColor = true;
            // 
            // checkBoxOE
            // 
            this.checkBoxOE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxOE.AutoSize = true;
            this.checkBoxOE.Font = new System.Drawing.Font("Arial", 9F);
            this.checkBoxOE.ForeColor = System.Drawing.Color.White;
            this.checkBoxOE.Location = new System.Drawing.Point(56, 53);
            this.checkBoxOE.Name = "checkBoxOE";
            this.checkBoxOE.Size = new System.Drawing.Size(80, 19);
            this.checkBoxOE.TabIndex = 0;
            this.checkBoxOE.Text = "Esquerda";
            this.checkBoxOE.UseVisualStyleBackColor = true;
            // 
            // FormOpcoesCaloricaGelada
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(214, 189);
            this.Controls.Add(this.panelFundo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOpcoesCaloricaGelada";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OpcoesCaloricaGelada";
            this.Load += new System.EventHandler(this.FormOpcoesCaloricaGelada_Load);
            this.panelFundo.ResumeLayout(false);
            this.panelFundo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFundo;
        private Controller.Botao btConfirmar;
        private System.Windows.Forms.CheckBox checkBoxOD;
        private System.Windows.Forms.CheckBox checkBoxOE;
        private System.Windows.Forms.Label labelOpcao;
    }
}
