using System.Windows.Forms;

namespace TelreVex.View
{
    partial class FormChecks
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
            pcbLogoSelretor = new PictureBox();
            pictureBox1 = new PictureBox();
            loadingClass1 = new LoadingClass();
            ((System.ComponentModel.ISupportInitialize)pcbLogoSelretor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // pcbLogoSelretor
            // 
            pcbLogoSelretor.BackColor = System.Drawing.Color.Transparent;
            pcbLogoSelretor.Image = Properties.Resources.logoSelretorBranco;
            pcbLogoSelretor.Location = new System.Drawing.Point(188, 266);
            pcbLogoSelretor.Name = "pcbLogoSelretor";
            pcbLogoSelretor.Size = new System.Drawing.Size(137, 36);
            pcbLogoSelretor.SizeMode = PictureBoxSizeMode.StretchImage;
            pcbLogoSelretor.TabIndex = 2;
            pcbLogoSelretor.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.Transparent;
            pictureBox1.Image = Properties.Resources.fenledor_logo;
            pictureBox1.Location = new System.Drawing.Point(153, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(207, 126);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // loadingClass1
            // 
            loadingClass1.BackColor = System.Drawing.Color.Transparent;
            loadingClass1.Location = new System.Drawing.Point(417, 21);
            loadingClass1.Name = "loadingClass1";
            loadingClass1.Size = new System.Drawing.Size(90, 90);
            loadingClass1.TabIndex = 1;
            loadingClass1.Text = "loadingClass1";
            // 
            // FormChecks
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(40, 40, 60);
            ClientSize = new System.Drawing.Size(513, 310);
            Controls.Add(pictureBox1);
            Controls.Add(pcbLogoSelretor);
            Controls.Add(loadingClass1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormChecks";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormChecks";
            ((System.ComponentModel.ISupportInitialize)pcbLogoSelretor).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
