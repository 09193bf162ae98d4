namespace TelreVex.View
{
    partial class FormRelatorio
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
            this.pdfViewer = new PdfiumViewer.PdfViewer();
            this.txtBoxComentarios = new System.Windows.Forms.TextBox();
            this.labelComentarios = new System.Windows.Forms.Label();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btSalvarHist = new TelreVex.Controller.Botao();
            this.btSalvar = new TelreVex.Controller.Botao();
            this.labelComentariosPredefinidos = new System.Windows.Forms.Label();
            this.listBoxComentariosPredefinidos = new System.Windows.Forms.ListBox();
            this.labelHistClinica = new System.Windows.Forms.Label();
            this.txtBoxHistClinica = new System.Windows.Forms.TextBox();
            this.btSetComentarioNoRelatorio = new TelreVex.Controller.Botao();
            this.btAdicionarComentarios = new TelreVex.Controller.Botao();
            this.SuspendLayout();
            // 
            // pdfViewer
            // 
            this.pdfViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(78)))));
            this.pdfViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pdfViewer.Location = new System.Drawing.Point(12, 12);
            this.pdfViewer.Name = "pdfViewer";
            this.pdfViewer.ShowToolbar = false;
            this.pdfViewer.Size = new System.Drawing.Size(388, 593);
            this.pdfViewer.TabIndex = 0;
            // 
            // txtBoxComentarios
            // 
            this.txtBoxComentarios.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxComentarios.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtBoxComentarios.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxComentarios.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxComentarios.ForeColor = System.Drawing.Color.White;
            this.txtBoxComentarios.Location = new System.Drawing.Point(638, 38);
            this.txtBoxComentarios.MaxLength = 1950;
            this.txtBoxComentarios.Multiline = true;
            this.txtBoxComentarios.Name = "txtBoxComentarios";
            this.txtBoxComentarios.Size = new System.Drawing.Size(226, 531);
            this.txtBoxComentarios.TabIndex = 0;
            this.txtBoxComentarios.Text = " ";
            // 
            // labelComentarios
            // 
            this.labelComentarios.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelComentarios.AutoSize = true;
            this.labelComentarios.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComentarios.ForeColor = System.Drawing.Color.White;
            this.labelComentarios.Location = new System.Drawing.Point(638, 12);
            this.labelComentarios.Name = "labelComentarios";
            this.labelComentarios.Size = new System.Drawing.Size(92, 17);
            this.labelComentarios.TabIndex = 3;
            this.labelComentarios.Text = "Comentários";
            // 
            // btSalvarHist
            // 
            this.btSalvarHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSalvarHist.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvarHist.Location = new System.Drawing.Point(406, 575);
            this.btSalvarHist.Name = "btSalvarHist";
            this.btSalvarHist.Size = new System.Drawing.Size(226, 30);
            this.btSalvarHist.TabIndex = 8;
            this.btSalvarHist.Text = "botao1";
            this.myToolTip.SetToolTip(this.btSalvarHist, "Insere/Altera comentário no relatório final.");
            this.btSalvarHist.Click += new System.EventHandler(this.btSalvarHist_Click);
            // 
            // btSalvar
            // 
            this.btSalvar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvar.Location = new System.Drawing.Point(638, 575);
            this.btSalvar.Name = "btSalvar";
            this.btSalvar.Size = new System.Drawing.Size(226, 30);
            this.btSalvar.TabIndex = 1;
            this.btSalvar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btSalvar, "Insere/Altera comentário no relatório final.");
            this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
            // 
            // labelComentariosPredefinidos
            // 
            this.labelComentariosPredefinidos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelComentariosPredefinidos.AutoSize = true;
            this.labelComentariosPredefinidos.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComentariosPredefinidos.ForeColor = System.Drawing.Color.White;
            this.labelComentariosPredefinidos.Location = new System.Drawing.Point(406, 12);
            this.labelComentariosPredefinidos.Name = "labelComentariosPredefinidos";
            this.labelComentariosPredefinidos.Size = new System.Drawing.Size(175, 17);
            this.labelComentariosPredefinidos.TabIndex = 4;
            this.labelComentariosPredefinidos.Text = "Comentários predefinidos";
            // 
            // listBoxComentariosPredefinidos
            // 
            this.listBoxComentariosPredefinidos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxComentariosPredefinidos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(78)))));
            this.listBoxComentariosPredefinidos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxComentariosPredefinidos.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxComentariosPredefinidos.ForeColor = System.Drawing.Color.White;
            this.listBoxComentariosPredefinidos.FormattingEnabled = true;
            this.listBoxComentariosPredefinidos.ItemHeight = 15;
            this.listBoxComentariosPredefinidos.Location = new System.Drawing.Point(406, 38);
            this.listBoxComentariosPredefinidos.Name = "listBoxComentariosPredefinidos";
            this.listBoxComentariosPredefinidos.Size = new System.Drawing.Size(226, 135);
            this.listBoxComentariosPredefinidos.TabIndex = 5;
            // 
            // labelHistClinica
            // 
            this.labelHistClinica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHistClinica.AutoSize = true;
            this.labelHistClinica.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHistClinica.ForeColor = System.Drawing.Color.White;
            this.labelHistClinica.Location = new System.Drawing.Point(406, 225);
            this.labelHistClinica.Name = "labelHistClinica";
            this.labelHistClinica.Size = new System.Drawing.Size(105, 17);
            this.labelHistClinica.TabIndex = 9;
            this.labelHistClinica.Text = "História Clínica";
            // 
            // txtBoxHistClinica
            // 
            this.txtBoxHistClinica.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxHistClinica.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtBoxHistClinica.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxHistClinica.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxHistClinica.ForeColor = System.Drawing.Color.White;
            this.txtBoxHistClinica.Location = new System.Drawing.Point(406, 252);
            this.txtBoxHistClinica.MaxLength = 1950;
            this.txtBoxHistClinica.Multiline = true;
            this.txtBoxHistClinica.Name = "txtBoxHistClinica";
            this.txtBoxHistClinica.Size = new System.Drawing.Size(226, 317);
            this.txtBoxHistClinica.TabIndex = 7;
            // 
            // btSetComentarioNoRelatorio
            // 
            this.btSetComentarioNoRelatorio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetComentarioNoRelatorio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSetComentarioNoRelatorio.Location = new System.Drawing.Point(522, 181);
            this.btSetComentarioNoRelatorio.Name = "btSetComentarioNoRelatorio";
            this.btSetComentarioNoRelatorio.Size = new System.Drawing.Size(110, 30);
            this.btSetComentarioNoRelatorio.TabIndex = 6;
            this.btSetComentarioNoRelatorio.Text = "botao1";
            this.btSetComentarioNoRelatorio.Click += new System.EventHandler(this.btSetComentarioNoRelatorio_Click);
            // 
            // btAdicionarComentarios
            // 
            this.btAdicionarComentarios.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btAdicionarComentarios.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAdicionarComentarios.Location = new System.Drawing.Point(406, 181);
            this.btAdicionarComentarios.Name = "btAdicionarComentarios";
            this.btAdicionarComentarios.Size = new System.Drawing.Size(110, 30);
            this.btAdicionarComentarios.TabIndex = 6;
            this.btAdicionarComentarios.Text = "botao1";
            this.btAdicionarComentarios.Click += new System.EventHandler(this.btAdicionarComentarios_Click);
            // 
            // FormRelatorio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.labelHistClinica);
            this.Controls.Add(this.btSalvarHist);
            this.Controls.Add(this.txtBoxHistClinica);
            this.Controls.Add(this.btSetComentarioNoRelatorio);
            this.Controls.Add(this.btAdicionarComentarios);
            this.Controls.Add(this.listBoxComentariosPredefinidos);
            this.Controls.Add(this.labelComentariosPredefinidos);
            this.Controls.Add(this.labelComentarios);
            this.Controls.Add(this.btSalvar);
            this.Controls.Add(this.txtBoxComentarios);
            this.Controls.Add(this.pdfViewer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRelatorio";
            this.Text = "FormRelatorio";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRelatorio_FormClosing);
            this.Load += new System.EventHandler(this.FormRelatorio_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private PdfiumViewer.PdfViewer pdfViewer;
        private System.Windows.Forms.TextBox txtBoxComentarios;
        private TelreVex.Controller.Botao btSalvar;
        private System.Windows.Forms.Label labelComentarios;
        private System.Windows.Forms.ToolTip myToolTip;
        private System.Windows.Forms.Label labelComentariosPredefinidos;
        private System.Windows.Forms.ListBox listBoxComentariosPredefinidos;
        private TelreVex.Controller.Botao btAdicionarComentarios;
        private TelreVex.Controller.Botao btSetComentarioNoRelatorio;
        private System.Windows.Forms.Label labelHistClinica;
        private TelreVex.Controller.Botao btSalvarHist;
        private System.Windows.Forms.TextBox txtBoxHistClinica;
    }
}
