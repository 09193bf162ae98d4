namespace TelreVex.View
{
    partial class FormConsultorio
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
            this.labelNome = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.labelRua = new System.Windows.Forms.Label();
            this.txtRua = new System.Windows.Forms.TextBox();
            this.labelNumero = new System.Windows.Forms.Label();
            this.txtNumero = new System.Windows.Forms.TextBox();
            this.labelBairro = new System.Windows.Forms.Label();
            this.txtBairro = new System.Windows.Forms.TextBox();
            this.labelCep = new System.Windows.Forms.Label();
            this.txtCep = new System.Windows.Forms.TextBox();
            this.labelCidade = new System.Windows.Forms.Label();
            this.txtCidade = new System.Windows.Forms.TextBox();
            this.labelEstado = new System.Windows.Forms.Label();
            this.txtEstado = new System.Windows.Forms.TextBox();
            this.labelTelefone = new System.Windows.Forms.Label();
            this.txtTelefone = new System.Windows.Forms.TextBox();
            this.labelSite = new System.Windows.Forms.Label();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.labelLogo = new System.Windows.Forms.Label();
            this.txtLogo = new System.Windows.Forms.TextBox();
            this.btProcurarLogo = new TelreVex.Controller.Botao();
            this.btRemoverLogo = new TelreVex.Controller.Botao();
            this.btSalvar = new TelreVex.Controller.Botao();
            this.panelFundo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFundo
            // 
            this.panelFundo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelFundo.Controls.Add(this.labelNome);
            this.panelFundo.Controls.Add(this.txtNome);
            this.panelFundo.Controls.Add(this.labelRua);
            this.panelFundo.Controls.Add(this.txtRua);
            this.panelFundo.Controls.Add(this.labelNumero);
            this.panelFundo.Controls.Add(this.txtNumero);
            this.panelFundo.Controls.Add(this.labelBairro);
            this.panelFundo.Controls.Add(this.txtBairro);
            this.panelFundo.Controls.Add(this.labelCep);
            this.panelFundo.Controls.Add(this.txtCep);
            this.panelFundo.Controls.Add(this.labelCidade);
            this.panelFundo.Controls.Add(this.txtCidade);
            this.panelFundo.Controls.Add(this.labelEstado);
            this.panelFundo.Controls.Add(this.txtEstado);
            this.panelFundo.Controls.Add(this.labelTelefone);
            this.panelFundo.Controls.Add(this.txtTelefone);
            this.panelFundo.Controls.Add(this.labelSite);
            this.panelFundo.Controls.Add(this.txtSite);
            this.panelFundo.Controls.Add(this.labelEmail);
            this.panelFundo.Controls.Add(this.txtEmail);
            this.panelFundo.Controls.Add(this.labelLogo);
            this.panelFundo.Controls.Add(this.txtLogo);
            this.panelFundo.Controls.Add(this.btProcurarLogo);
            this.panelFundo.Controls.Add(this.btRemoverLogo);
            this.panelFundo.Controls.Add(this.btSalvar);
            this.panelFundo.Location = new System.Drawing.Point(12, 12);
            this.panelFundo.Name = "panelFundo";
            this.panelFundo.Size = new System.Drawing.Size(456, 330);
            this.panelFundo.TabIndex = 0;
            this.panelFundo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFundo_Paint);
            // 
            // labelNome
            // 
            this.labelNome.AutoSize = true;
            this.labelNome.Font = new System.Drawing.Font("Arial", 9F);
            this.labelNome.ForeColor = System.Drawing.Color.White;
            this.labelNome.Location = new System.Drawing.Point(20, 23);
            this.labelNome.Name = "labelNome";
            this.labelNome.Text = "Nome:";
            // 
            // txtNome
            // 
            this.txtNome.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.Font = new System.Drawing.Font("Arial", 9F);
            this.txtNome.ForeColor = System.Drawing.Color.White;
            this.txtNome.Location = new System.Drawing.Point(95, 20);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(340, 21);
            this.txtNome.TabIndex = 0;
            // 
            // labelRua
            // 
            this.labelRua.AutoSize = true;
            this.labelRua.Font = new System.Drawing.Font("Arial", 9F);
            this.labelRua.ForeColor = System.Drawing.Color.White;
            this.labelRua.Location = new System.Drawing.Point(20, 53);
            this.labelRua.Name = "labelRua";
            this.labelRua.Text = "Rua:";
            // 
            // txtRua
            // 
            this.txtRua.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtRua.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRua.Font = new System.Drawing.Font("Arial", 9F);
            this.txtRua.ForeColor = System.Drawing.Color.White;
            this.txtRua.Location = new System.Drawing.Point(95, 50);
            this.txtRua.Name = "txtRua";
            this.txtRua.Size = new System.Drawing.Size(190, 21);
            this.txtRua.TabIndex = 1;
            // 
            // labelNumero
            // 
            this.labelNumero.AutoSize = true;
            this.labelNumero.Font = new System.Drawing.Font("Arial", 9F);
            this.labelNumero.ForeColor = System.Drawing.Color.White;
            this.labelNumero.Location = new System.Drawing.Point(300, 53);
            this.labelNumero.Name = "labelNumero";
            this.labelNumero.Text = "Número:";
            // 
            // txtNumero
            // 
            this.txtNumero.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtNumero.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNumero.Font = new System.Drawing.Font("Arial", 9F);
            this.txtNumero.ForeColor = System.Drawing.Color.White;
            this.txtNumero.Location = new System.Drawing.Point(365, 50);
            this.txtNumero.Name = "txtNumero";
            this.txtNumero.Size = new System.Drawing.Size(70, 21);
            this.txtNumero.TabIndex = 2;
            // 
            // labelBairro
            // 
            this.labelBairro.AutoSize = true;
            this.labelBairro.Font = new System.Drawing.Font("Arial", 9F);
            this.labelBairro.ForeColor = System.Drawing.Color.White;
            this.labelBairro.Location = new System.Drawing.Point(20, 83);
            this.labelBairro.Name = "labelBairro";
            this.labelBairro.Text = "Bairro:";
            // 
            // txtBairro
            // 
            this.txtBairro.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtBairro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBairro.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBairro.ForeColor = System.Drawing.Color.White;
            this.txtBairro.Location = new System.Drawing.Point(95, 80);
            this.txtBairro.Name = "txtBairro";
            this.txtBairro.Size = new System.Drawing.Size(190, 21);
            this.txtBairro.TabIndex = 3;
            // 
            // labelCep
            // 
            this.labelCep.AutoSize = true;
            this.labelCep.Font = new System.Drawing.Font("Arial", 9F);
            this.labelCep.ForeColor = System.Drawing.Color.White;
            this.labelCep.Location = new System.Drawing.Point(300, 83);
            this.labelCep.Name = "labelCep";
            this.labelCep.Text = "CEP:";
            // 
            // txtCep
            // 
            this.txtCep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtCep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCep.Font = new System.Drawing.Font("Arial", 9F);
            this.txtCep.ForeColor = System.Drawing.Color.White;
            this.txtCep.Location = new System.Drawing.Point(365, 80);
            this.txtCep.Name = "txtCep";
            this.txtCep.Size = new System.Drawing.Size(70, 21);
            this.txtCep.TabIndex = 4;
            // 
            // labelCidade
            // 
            this.labelCidade.AutoSize = true;
            this.labelCidade.Font = new System.Drawing.Font("Arial", 9F);
            this.labelCidade.ForeColor = System.Drawing.Color.White;
            this.labelCidade.Location = new System.Drawing.Point(20, 113);
            this.labelCidade.Name = "labelCidade";
            this.labelCidade.Text = "Cidade:";
            // 
            // txtCidade
            // 
            this.txtCidade.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtCidade.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCidade.Font = new System.Drawing.Font("Arial", 9F);
            this.txtCidade.ForeColor = System.Drawing.Color.White;
            this.txtCidade.Location = new System.Drawing.Point(95, 110);
            this.txtCidade.Name = "txtCidade";
            this.txtCidade.Size = new System.Drawing.Size(190, 21);
            this.txtCidade.TabIndex = 5;
            // 
            // labelEstado
            // 
            this.labelEstado.AutoSize = true;
            this.labelEstado.Font = new System.Drawing.Font("Arial", 9F);
            this.labelEstado.ForeColor = System.Drawing.Color.White;
            this.labelEstado.Location = new System.Drawing.Point(300, 113);
            this.labelEstado.Name = "labelEstado";
            this.labelEstado.Text = "Estado:";
            // 
            // txtEstado
            // 
            this.txtEstado.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtEstado.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEstado.Font = new System.Drawing.Font("Arial", 9F);
            this.txtEstado.ForeColor = System.Drawing.Color.White;
            this.txtEstado.Location = new System.Drawing.Point(365, 110);
            this.txtEstado.Name = "txtEstado";
            this.txtEstado.Size = new System.Drawing.Size(70, 21);
            this.txtEstado.TabIndex = 6;
            // 
            // labelTelefone
            // 
            this.labelTelefone.AutoSize = true;
            this.labelTelefone.Font = new System.Drawing.Font("Arial", 9F);
            this.labelTelefone.ForeColor = System.Drawing.Color.White;
            this.labelTelefone.Location = new System.Drawing.Point(20, 143);
            this.labelTelefone.Name = "labelTelefone";
            this.labelTelefone.Text = "Telefone:";
            // 
            // txtTelefone
            // 
            this.txtTelefone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtTelefone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTelefone.Font = new System.Drawing.Font("Arial", 9F);
            this.txtTelefone.ForeColor = System.Drawing.Color.White;
            this.txtTelefone.Location = new System.Drawing.Point(95, 140);
            this.txtTelefone.Name = "txtTelefone";
            this.txtTelefone.Size = new System.Drawing.Size(340, 21);
            this.txtTelefone.TabIndex = 7;
            // 
            // labelSite
            // 
            this.labelSite.AutoSize = true;
            this.labelSite.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSite.ForeColor = System.Drawing.Color.White;
            this.labelSite.Location = new System.Drawing.Point(20, 173);
            this.labelSite.Name = "labelSite";
            this.labelSite.Text = "Site:";
            // 
            // txtSite
            // 
            this.txtSite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSite.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSite.ForeColor = System.Drawing.Color.White;
            this.txtSite.Location = new System.Drawing.Point(95, 170);
            this.txtSite.Name = "txtSite";
            this.txtSite.Size = new System.Drawing.Size(340, 21);
            this.txtSite.TabIndex = 8;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Font = new System.Drawing.Font("Arial", 9F);
            this.labelEmail.ForeColor = System.Drawing.Color.White;
            this.labelEmail.Location = new System.Drawing.Point(20, 203);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Text = "E-mail:";
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.Font = new System.Drawing.Font("Arial", 9F);
            this.txtEmail.ForeColor = System.Drawing.Color.White;
            this.txtEmail.Location = new System.Drawing.Point(95, 200);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(340, 21);
            this.txtEmail.TabIndex = 9;
            // 
            // labelLogo
            // 
            this.labelLogo.AutoSize = true;
            this.labelLogo.Font = new System.Drawing.Font("Arial", 9F);
            this.labelLogo.ForeColor = System.Drawing.Color.White;
            this.labelLogo.Location = new System.Drawing.Point(20, 233);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Text = "Logo:";
            // 
            // txtLogo
            // 
            this.txtLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLogo.Font = new System.Drawing.Font("Arial", 9F);
            this.txtLogo.ForeColor = System.Drawing.Color.White;
            this.txtLogo.Location = new System.Drawing.Point(95, 230);
            this.txtLogo.Name = "txtLogo";
            this.txtLogo.ReadOnly = true;
            this.txtLogo.Size = new System.Drawing.Size(180, 21);
            this.txtLogo.TabIndex = 10;
            // 
            // btProcurarLogo
            // 
            this.btProcurarLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btProcurarLogo.Location = new System.Drawing.Point(280, 226);
            this.btProcurarLogo.Name = "btProcurarLogo";
            this.btProcurarLogo.Size = new System.Drawing.Size(75, 28);
            this.btProcurarLogo.TabIndex = 11;
            this.btProcurarLogo.Click += new System.EventHandler(this.btProcurarLogo_Click);
            // 
            // btRemoverLogo
            // 
            this.btRemoverLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRemoverLogo.Location = new System.Drawing.Point(360, 226);
            this.btRemoverLogo.Name = "btRemoverLogo";
            this.btRemoverLogo.Size = new System.Drawing.Size(75, 28);
            this.btRemoverLogo.TabIndex = 12;
            this.btRemoverLogo.Click += new System.EventHandler(this.btRemoverLogo_Click);
            // 
            // btSalvar
            // 
            this.btSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvar.Location = new System.Drawing.Point(150, 275);
            this.btSalvar.Name = "btSalvar";
            this.btSalvar.Size = new System.Drawing.Size(150, 37);
            this.btSalvar.TabIndex = 13;
            this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
            // 
            // FormConsultorio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(480, 354);
            this.Controls.Add(this.panelFundo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConsultorio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormConsultorio";
            this.Load += new System.EventHandler(this.FormConsultorio_Load);
            this.panelFundo.ResumeLayout(false);
            this.panelFundo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFundo;
        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label labelRua;
        private System.Windows.Forms.TextBox txtRua;
        private System.Windows.Forms.Label labelNumero;
        private System.Windows.Forms.TextBox txtNumero;
        private System.Windows.Forms.Label labelBairro;
        private System.Windows.Forms.TextBox txtBairro;
        private System.Windows.Forms.Label labelCep;
        private System.Windows.Forms.TextBox txtCep;
        private System.Windows.Forms.Label labelCidade;
        private System.Windows.Forms.TextBox txtCidade;
        private System.Windows.Forms.Label labelEstado;
        private System.Windows.Forms.TextBox txtEstado;
        private System.Windows.Forms.Label labelTelefone;
        private System.Windows.Forms.TextBox txtTelefone;
        private System.Windows.Forms.Label labelSite;
        private System.Windows.Forms.TextBox txtSite;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label labelLogo;
        private System.Windows.Forms.TextBox txtLogo;
        private Controller.Botao btProcurarLogo;
        private Controller.Botao btRemoverLogo;
        private Controller.Botao btSalvar;
    }
}
