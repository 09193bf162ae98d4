namespace TelreVex.View
{
    partial class FormSetSerialNumber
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
            this.labelSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.btConfirmar = new TelreVex.Controller.Botao();
            this.panelFundo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFundo
            // 
            this.panelFundo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelFundo.Controls.Add(this.labelSerial);
            this.panelFundo.Controls.Add(this.txtSerial);
            this.panelFundo.Controls.Add(this.btConfirmar);
            this.panelFundo.Location = new System.Drawing.Point(12, 12);
            this.panelFundo.Name = "panelFundo";
            this.panelFundo.Size = new System.Drawing.Size(290, 150);
            this.panelFundo.TabIndex = 0;
            this.panelFundo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFundo_Paint);
            // 
            // labelSerial
            // 
            this.labelSerial.AutoSize = true;
            this.labelSerial.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSerial.ForeColor = System.Drawing.Color.White;
            this.labelSerial.Location = new System.Drawing.Point(24, 23);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new System.Drawing.Size(240, 15);
            this.labelSerial.TabIndex = 2;
            this.labelSerial.Text = "Informe o número de série do equipamento:";
            // 
            // txtSerial
            // 
            this.txtSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(80)))));
            this.txtSerial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSerial.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSerial.ForeColor = System.Drawing.Color.White;
            this.txtSerial.Location = new System.Drawing.Point(27, 50);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(236, 21);
            this.txtSerial.TabIndex = 0;
            // 
            // btConfirmar
            // 
            this.btConfirmar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btConfirmar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btConfirmar.Location = new System.Drawing.Point(80, 95);
            this.btConfirmar.Name = "btConfirmar";
            this.btConfirmar.Size = new System.Drawing.Size(131, 37);
            this.btConfirmar.TabIndex = 1;
            this.btConfirmar.Text = "botao1";
            this.btConfirmar.Click += new System.EventHandler(this.btConfirmar_Click);
            // 
            // FormSetSerialNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(90)))));
            this.ClientSize = new System.Drawing.Size(314, 174);
            this.Controls.Add(this.panelFundo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetSerialNumber";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSetSerialNumber";
            this.Load += new System.EventHandler(this.FormSetSerialNumber_Load);
            this.panelFundo.ResumeLayout(false);
            this.panelFundo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFundo;
        private System.Windows.Forms.Label labelSerial;
        private System.Windows.Forms.TextBox txtSerial;
        private Controller.Botao btConfirmar;
    }
}
