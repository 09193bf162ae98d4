namespace TelreVex.View
{
    partial class FormAddComentarioFinal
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
            this.labelComentarios = new System.Windows.Forms.Label();
            this.listBoxComentarios = new System.Windows.Forms.ListBox();
            this.labelTitulo = new System.Windows.Forms.Label();
            this.txtTitulo = new System.Windows.Forms.TextBox();
            this.labelDescricao = new System.Windows.Forms.Label();
            this.txtDescricao = new System.Windows.Forms.TextBox();
            this.btRemover = new TelreVex.Controller.Botao();
            this.btSalvar = new TelreVex.Controller.Botao();
            this.panelFundo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFundo
            // 
            this.panelFundo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelFundo.Controls.Add(this.labelComentarios);
            this.panelFundo.Controls.Add(this.listBoxComentarios);
            this.panelFundo.Controls.Add(this.labelTitulo);
            this.panelFundo.Controls.Add(this.txtTitulo);
            this.panelFundo.Controls.Add(this.labelDescricao);
            this.panelFundo.Controls.Add(this.txtDescricao);
            this.panelFundo.Controls.Add(this.btRemover);
            this.panelFundo.Controls.Add(this.btSalvar);
            this.panelFundo.Location = new System.Drawing.Point(12, 12);
            this.panelFundo.Name = "panelFundo";
            this.panelFundo.Size = new System.Drawing.Size(456, 306);
            this.panelFundo.TabIndex = 0;
            this.panelFundo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFundo_Paint);
            // 
            // labelComentarios
            // 
            this.labelComentarios.AutoSize = true;
            this.labelComentarios.Font = new System.Drawing.Font("Arial", 9F);
            this.labelComentarios.ForeColor = System.Drawing.Color.White;
            this.labelComentarios.Location = new System.Drawing.Point(20, 15);
            this.labelComentarios.Name = "labelComentarios";
            this.labelComentarios.Size = new System.Drawing.Size(145, 15);
            this.labelComentarios.TabIndex = 5;
            this.labelComentarios.Text = "Comentários predefinidos";
            // 
            // listBoxComentarios
            // 
            this.listBoxComentarios.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(78)))));
            this.listBoxComentarios.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxComentarios.Font = new System.Drawing.Font("Arial", 9F);
            this.listBoxComentarios.ForeColor = System.Drawing.Color.White;
            this.listBoxComentarios.FormattingEnabled = true;
            this.listBoxComentarios.ItemHeight = 15;
            this.listBoxComentarios.Location = new System.Drawing.Point(20, 38);
            this.listBoxComentarios.Name = "listBoxComentarios";
            this.listBoxComentarios.Size = new System.Drawing.Size(150, 210);
            this.listBoxComentarios.TabIndex = 0;
            this.listBoxComentarios.SelectedIndexChanged += new System.EventHandler(this.listBoxComentarios_SelectedIndexChanged);
            // 
            // labelTitulo
            // 
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.Font = new System.Drawing.Font("Arial", 9F);
            this.labelTitulo.ForeColor = System.Drawing.Color.White;
            this.labelTitulo.Location = new System.Drawing.Point(190, 15);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(40, 15);
            this.labelTitulo.TabIndex = 6;
            this.labelTitulo.Text = "Título:";
            // 
            // txtTitulo
            // 
            this.txtTitulo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtTitulo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTitulo.Font = new System.Drawing.Font("Arial", 9F);
            this.txtTitulo.ForeColor = System.Drawing.Color.White;
            this.txtTitulo.Location = new System.Drawing.Point(190, 38);
            this.txtTitulo.Name = "txtTitulo";
            this.txtTitulo.Size = new System.Drawing.Size(246, 21);
            this.txtTitulo.TabIndex = 1;
            // 
            // labelDescricao
            // 
            this.labelDescricao.AutoSize = true;
            this.labelDescricao.Font = new System.Drawing.Font("Arial", 9F);
            this.labelDescricao.ForeColor = System.Drawing.Color.White;
            this.labelDescricao.Location = new System.Drawing.Point(190, 68);
            this.labelDescricao.Name = "labelDescricao";
            this.labelDescricao.Size = new System.Drawing.Size(72, 15);
            this.labelDescricao.TabIndex = 7;
            this.labelDescricao.Text = "Comentário:";
            // 
            // txtDescricao
            // 
            this.txtDescricao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtDescricao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescricao.Font = new System.Drawing.Font("Arial", 9F);
            this.txtDescricao.ForeColor = System.Drawing.Color.White;
            this.txtDescricao.Location = new System.Drawing.Point(190, 90);
            this.txtDescricao.MaxLength = 1950;
            this.txtDescricao.Multiline = true;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new System.Drawing.Size(246, 158);
            this.txtDescricao.TabIndex = 2;
            // 
            // btRemover
            // 
            this.btRemover.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRemover.Location = new System.Drawing.Point(20, 258);
            this.btRemover.Name = "btRemover";
            this.btRemover.Size = new System.Drawing.Size(150, 35);
            this.btRemover.TabIndex = 4;
            this.btRemover.Text = "botao1";
            this.btRemover.Click += new System.EventHandler(this.btRemover_Click);
            // 
            // btSalvar
            // 
            this.btSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvar.Location = new System.Drawing.Point(190, 258);
            this.btSalvar.Name = "btSalvar";
            this.btSalvar.Size = new System.Drawing.Size(246, 35);
            this.btSalvar.TabIndex = 3;
            this.btSalvar.Text = "botao2";
            this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
            // 
            // FormAddComentarioFinal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.panelFundo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddComentarioFinal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormAddComentarioFinal";
            this.Load += new System.EventHandler(this.FormAddComentarioFinal_Load);
            this.panelFundo.ResumeLayout(false);
            this.panelFundo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFundo;
        private System.Windows.Forms.Label labelComentarios;
        private System.Windows.Forms.ListBox listBoxComentarios;
        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.TextBox txtTitulo;
        private System.Windows.Forms.Label labelDescricao;
        private System.Windows.Forms.TextBox txtDescricao;
        private Controller.Botao btRemover;
        private Controller.Botao btSalvar;
    }
}
