using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TelreVex.Controller;

namespace TelreVex.View
{
    partial class FormCronometroCalorica
    {
        #region Var
        Botao btPlayPause;
        Botao btFinalizarEstimulacao;
        Botao btReiniciarCronometro;
        PictureBox pcbCronometro;
        #endregion

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pcbCronometro = new System.Windows.Forms.PictureBox();
            btPlayPause = new Botao();
            btReiniciarCronometro = new Botao();
            btFinalizarEstimulacao = new Botao();
            ((System.ComponentModel.ISupportInitialize)(this.pcbCronometro)).BeginInit();
            SuspendLayout();
            // 
            // pcbCronometro 
            //
            this.pcbCronometro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pcbCronometro.Location = new System.Drawing.Point(12, 12);
            this.pcbCronometro.Name = "pcbCronometro";
            this.pcbCronometro.Size = new System.Drawing.Size(191, 160);
            this.pcbCronometro.TabIndex = 1;
            this.pcbCronometro.TabStop = false;
            this.pcbCronometro.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbCronometro_Paint); 
            //
            // btPlayPause
            //
            btPlayPause.Anchor = AnchorStyles.Bottom;
            btPlayPause.Cursor = Cursors.Hand;
            btPlayPause.Location = new System.Drawing.Point(31, 179);
            btPlayPause.Name = "btPlayPause";
            btPlayPause.Size = new System.Drawing.Size(45, 45);
            btPlayPause.TabIndex = 0;
            btPlayPause.Text = "botao1";
            btPlayPause.Click += new System.EventHandler(this.btPlayPause_Click);
            //
            // btReiniciarCronometro
            //
            btReiniciarCronometro.Anchor = AnchorStyles.Bottom;
            btReiniciarCronometro.Cursor = Cursors.Hand;
            btReiniciarCronometro.Location = new System.Drawing.Point(82, 179);
            btReiniciarCronometro.Name = "btReiniciarCronometro";
            btReiniciarCronometro.Size = new System.Drawing.Size(45, 45);
            btReiniciarCronometro.TabIndex = 0;
            btReiniciarCronometro.Text = "botao1";
            btReiniciarCronometro.Click += new System.EventHandler(this.btReiniciarCronometro_Click);
            //
            // btFinalizarEstimulacao
            //
            btFinalizarEstimulacao.Anchor = AnchorStyles.Bottom;
            btFinalizarEstimulacao.Cursor = Cursors.Hand;
            btFinalizarEstimulacao.Location = new System.Drawing.Point(133, 179);
            btFinalizarEstimulacao.Name = "btFinalizarEstimulacao";
            btFinalizarEstimulacao.Size = new System.Drawing.Size(45, 45);
            btFinalizarEstimulacao.TabIndex = 0;
            btFinalizarEstimulacao.Text = "botao1";
            btFinalizarEstimulacao.Click += new System.EventHandler(this.btFinalizarEstimulacao_Click);
            //
            // FormCronometroCalorica
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(70, 70, 90);
            ClientSize = new Size(214, 236);
            Controls.Add(pcbCronometro);
            Controls.Add(btPlayPause);
            Controls.Add(btReiniciarCronometro);
            Controls.Add(btFinalizarEstimulacao);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCronometroCalorica";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormCronometroCalorica";
            Load += FormCronometroCalorica_Load;
            ((System.ComponentModel.ISupportInitialize)(this.pcbCronometro)).EndInit();
            this.ResumeLayout(false);
        }



        #endregion
    }
}
