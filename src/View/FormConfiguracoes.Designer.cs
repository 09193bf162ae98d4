namespace TelreVex.View
{
    partial class FormConfiguracoes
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
            this.comboBoxTempoNistagmoOA = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxTempoNistagmoOF = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxTempoNistagmoSemi = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxAmplitude1Pendular = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxTempoPendular = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxFrequenciaPendular = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxAmplitude1Opto = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxTempoPrpdPre = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxTempoPrpdCL = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxTempoCaloricaPre = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxTempoCaloricaPos = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxTempoCaloricaFixacao = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panelConfig = new System.Windows.Forms.Panel();
            this.checkBoxAmplitude2Pendular = new System.Windows.Forms.CheckBox();
            this.checkBoxAmplitude2Opto = new System.Windows.Forms.CheckBox();
            this.textBoxCor = new System.Windows.Forms.TextBox();
            this.listBoxOrdemCalorica = new System.Windows.Forms.ListBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxTempoOpto = new System.Windows.Forms.ComboBox();
            this.comboBoxAmplitude2Pendular = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBoxAmplitude2Opto = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.comboBoxTamanhoTela = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxAvine = new System.Windows.Forms.CheckBox();
            this.pcbAvine = new System.Windows.Forms.PictureBox();
            this.btAlterarCor = new TelreVex.Controller.Botao();
            this.btAlterarCabecalho = new TelreVex.Controller.Botao();
            this.btCancelar = new TelreVex.Controller.Botao();
            this.btSalvar = new TelreVex.Controller.Botao();
            this.panelConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxTempoNistagmoOA
            // 
            this.comboBoxTempoNistagmoOA.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoNistagmoOA.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoNistagmoOA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoNistagmoOA.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoNistagmoOA.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoNistagmoOA.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoNistagmoOA.FormattingEnabled = true;
            this.comboBoxTempoNistagmoOA.Items.AddRange(new object[] { "10", "20", "30", "40" });
            this.comboBoxTempoNistagmoOA.Location = new System.Drawing.Point(188, 60);
            this.comboBoxTempoNistagmoOA.Name = "comboBoxTempoNistagmoOA";
            this.comboBoxTempoNistagmoOA.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoNistagmoOA.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(70, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Tempo OA:";
            // 
            // comboBoxTempoNistagmoOF
            // 
            this.comboBoxTempoNistagmoOF.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoNistagmoOF.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoNistagmoOF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoNistagmoOF.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoNistagmoOF.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoNistagmoOF.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoNistagmoOF.FormattingEnabled = true;
            this.comboBoxTempoNistagmoOF.Items.AddRange(new object[] { "10", "20", "30", "40" });
            this.comboBoxTempoNistagmoOF.Location = new System.Drawing.Point(188, 87);
            this.comboBoxTempoNistagmoOF.Name = "comboBoxTempoNistagmoOF";
            this.comboBoxTempoNistagmoOF.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoNistagmoOF.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(70, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Tempo OF:";
            // 
            // comboBoxTempoNistagmoSemi
            // 
            this.comboBoxTempoNistagmoSemi.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoNistagmoSemi.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoNistagmoSemi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoNistagmoSemi.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoNistagmoSemi.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoNistagmoSemi.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoNistagmoSemi.FormattingEnabled = true;
            this.comboBoxTempoNistagmoSemi.Items.AddRange(new object[] { "40", "60" });
            this.comboBoxTempoNistagmoSemi.Location = new System.Drawing.Point(525, 65);
            this.comboBoxTempoNistagmoSemi.Name = "comboBoxTempoNistagmoSemi";
            this.comboBoxTempoNistagmoSemi.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoNistagmoSemi.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(383, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "Tempo:";
            // 
            // comboBoxAmplitude1Pendular
            // 
            this.comboBoxAmplitude1Pendular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxAmplitude1Pendular.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxAmplitude1Pendular.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmplitude1Pendular.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxAmplitude1Pendular.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxAmplitude1Pendular.ForeColor = System.Drawing.Color.White;
            this.comboBoxAmplitude1Pendular.FormattingEnabled = true;
            this.comboBoxAmplitude1Pendular.Items.AddRange(new object[] { "10", "15", "20", "30" });
            this.comboBoxAmplitude1Pendular.Location = new System.Drawing.Point(188, 180);
            this.comboBoxAmplitude1Pendular.Name = "comboBoxAmplitude1Pendular";
            this.comboBoxAmplitude1Pendular.Size = new System.Drawing.Size(121, 22);
            this.comboBoxAmplitude1Pendular.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(70, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "Amplitude 1:";
            // 
            // comboBoxTempoPendular
            // 
            this.comboBoxTempoPendular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoPendular.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoPendular.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoPendular.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoPendular.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoPendular.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoPendular.FormattingEnabled = true;
            this.comboBoxTempoPendular.Items.AddRange(new object[] { "20", "30", "40" });
            this.comboBoxTempoPendular.Location = new System.Drawing.Point(188, 236);
            this.comboBoxTempoPendular.Name = "comboBoxTempoPendular";
            this.comboBoxTempoPendular.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoPendular.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(70, 238);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 15);
            this.label5.TabIndex = 1;
            this.label5.Text = "Tempo:";
            // 
            // comboBoxFrequenciaPendular
            // 
            this.comboBoxFrequenciaPendular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxFrequenciaPendular.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxFrequenciaPendular.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrequenciaPendular.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxFrequenciaPendular.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxFrequenciaPendular.ForeColor = System.Drawing.Color.White;
            this.comboBoxFrequenciaPendular.FormattingEnabled = true;
            this.comboBoxFrequenciaPendular.Items.AddRange(new object[] { "0.3", "0.4", "0.5" });
            this.comboBoxFrequenciaPendular.Location = new System.Drawing.Point(188, 263);
            this.comboBoxFrequenciaPendular.Name = "comboBoxFrequenciaPendular";
            this.comboBoxFrequenciaPendular.Size = new System.Drawing.Size(121, 22);
            this.comboBoxFrequenciaPendular.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(70, 265);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 15);
            this.label6.TabIndex = 1;
            this.label6.Text = "Frequência:";
            // 
            // comboBoxAmplitude1Opto
            // 
            this.comboBoxAmplitude1Opto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxAmplitude1Opto.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxAmplitude1Opto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmplitude1Opto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxAmplitude1Opto.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxAmplitude1Opto.ForeColor = System.Drawing.Color.White;
            this.comboBoxAmplitude1Opto.FormattingEnabled = true;
            this.comboBoxAmplitude1Opto.Items.AddRange(new object[] { "10", "15", "20" });
            this.comboBoxAmplitude1Opto.Location = new System.Drawing.Point(525, 156);
            this.comboBoxAmplitude1Opto.Name = "comboBoxAmplitude1Opto";
            this.comboBoxAmplitude1Opto.Size = new System.Drawing.Size(121, 22);
            this.comboBoxAmplitude1Opto.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(383, 158);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 15);
            this.label7.TabIndex = 1;
            this.label7.Text = "Amplitude 1:";
            // 
            // comboBoxTempoPrpdPre
            // 
            this.comboBoxTempoPrpdPre.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoPrpdPre.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoPrpdPre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoPrpdPre.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoPrpdPre.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoPrpdPre.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoPrpdPre.FormattingEnabled = true;
            this.comboBoxTempoPrpdPre.Items.AddRange(new object[] { "10", "15", "20" });
            this.comboBoxTempoPrpdPre.Location = new System.Drawing.Point(188, 357);
            this.comboBoxTempoPrpdPre.Name = "comboBoxTempoPrpdPre";
            this.comboBoxTempoPrpdPre.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoPrpdPre.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(70, 359);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 15);
            this.label8.TabIndex = 1;
            this.label8.Text = "Tempo Pré:";
            // 
            // comboBoxTempoPrpdCL
            // 
            this.comboBoxTempoPrpdCL.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoPrpdCL.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoPrpdCL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoPrpdCL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoPrpdCL.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoPrpdCL.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoPrpdCL.FormattingEnabled = true;
            this.comboBoxTempoPrpdCL.Items.AddRange(new object[] { "10", "20", "30", "40" });
            this.comboBoxTempoPrpdCL.Location = new System.Drawing.Point(188, 384);
            this.comboBoxTempoPrpdCL.Name = "comboBoxTempoPrpdCL";
            this.comboBoxTempoPrpdCL.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoPrpdCL.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(70, 386);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(97, 15);
            this.label9.TabIndex = 1;
            this.label9.Text = "Tempo Rotação:";
            // 
            // comboBoxTempoCaloricaPre
            // 
            this.comboBoxTempoCaloricaPre.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoCaloricaPre.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoCaloricaPre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoCaloricaPre.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoCaloricaPre.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoCaloricaPre.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoCaloricaPre.FormattingEnabled = true;
            this.comboBoxTempoCaloricaPre.Items.AddRange(new object[] { "10", "15", "20" });
            this.comboBoxTempoCaloricaPre.Location = new System.Drawing.Point(525, 295);
            this.comboBoxTempoCaloricaPre.Name = "comboBoxTempoCaloricaPre";
            this.comboBoxTempoCaloricaPre.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoCaloricaPre.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(383, 297);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 15);
            this.label10.TabIndex = 1;
            this.label10.Text = "Tempo Pré:";
            // 
            // comboBoxTempoCaloricaPos
            // 
            this.comboBoxTempoCaloricaPos.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoCaloricaPos.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoCaloricaPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoCaloricaPos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoCaloricaPos.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoCaloricaPos.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoCaloricaPos.FormattingEnabled = true;
            this.comboBoxTempoCaloricaPos.Items.AddRange(new object[] { "20", "30", "40" });
            this.comboBoxTempoCaloricaPos.Location = new System.Drawing.Point(525, 323);
            this.comboBoxTempoCaloricaPos.Name = "comboBoxTempoCaloricaPos";
            this.comboBoxTempoCaloricaPos.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoCaloricaPos.TabIndex = 0;
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(383, 325);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(73, 15);
            this.label11.TabIndex = 1;
            this.label11.Text = "Tempo Pós:";
            // 
            // comboBoxTempoCaloricaFixacao
            // 
            this.comboBoxTempoCaloricaFixacao.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoCaloricaFixacao.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoCaloricaFixacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoCaloricaFixacao.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoCaloricaFixacao.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoCaloricaFixacao.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoCaloricaFixacao.FormattingEnabled = true;
            this.comboBoxTempoCaloricaFixacao.Items.AddRange(new object[] { "10", "15", "20" });
            this.comboBoxTempoCaloricaFixacao.Location = new System.Drawing.Point(525, 350);
            this.comboBoxTempoCaloricaFixacao.Name = "comboBoxTempoCaloricaFixacao";
            this.comboBoxTempoCaloricaFixacao.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoCaloricaFixacao.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(383, 352);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(93, 15);
            this.label12.TabIndex = 1;
            this.label12.Text = "Tempo Fixação:";
            // 
            // panelConfig
            // 
            this.panelConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelConfig.Controls.Add(this.pcbAvine);
            this.panelConfig.Controls.Add(this.checkBoxAvine);
            this.panelConfig.Controls.Add(this.checkBoxAmplitude2Pendular);
            this.panelConfig.Controls.Add(this.checkBoxAmplitude2Opto);
            this.panelConfig.Controls.Add(this.btAlterarCor);
            this.panelConfig.Controls.Add(this.btAlterarCabecalho);
            this.panelConfig.Controls.Add(this.textBoxCor);
            this.panelConfig.Controls.Add(this.listBoxOrdemCalorica);
            this.panelConfig.Controls.Add(this.label16);
            this.panelConfig.Controls.Add(this.label21);
            this.panelConfig.Controls.Add(this.label20);
            this.panelConfig.Controls.Add(this.label23);
            this.panelConfig.Controls.Add(this.label24);
            this.panelConfig.Controls.Add(this.label19);
            this.panelConfig.Controls.Add(this.label18);
            this.panelConfig.Controls.Add(this.label17);
            this.panelConfig.Controls.Add(this.label15);
            this.panelConfig.Controls.Add(this.label1);
            this.panelConfig.Controls.Add(this.btCancelar);
            this.panelConfig.Controls.Add(this.comboBoxTempoNistagmoOA);
            this.panelConfig.Controls.Add(this.btSalvar);
            this.panelConfig.Controls.Add(this.comboBoxTempoNistagmoOF);
            this.panelConfig.Controls.Add(this.label13);
            this.panelConfig.Controls.Add(this.label12);
            this.panelConfig.Controls.Add(this.comboBoxTempoOpto);
            this.panelConfig.Controls.Add(this.comboBoxTempoNistagmoSemi);
            this.panelConfig.Controls.Add(this.label11);
            this.panelConfig.Controls.Add(this.comboBoxAmplitude2Pendular);
            this.panelConfig.Controls.Add(this.comboBoxAmplitude1Pendular);
            this.panelConfig.Controls.Add(this.label10);
            this.panelConfig.Controls.Add(this.comboBoxTempoPendular);
            this.panelConfig.Controls.Add(this.label9);
            this.panelConfig.Controls.Add(this.label22);
            this.panelConfig.Controls.Add(this.comboBoxFrequenciaPendular);
            this.panelConfig.Controls.Add(this.label25);
            this.panelConfig.Controls.Add(this.label8);
            this.panelConfig.Controls.Add(this.comboBoxAmplitude2Opto);
            this.panelConfig.Controls.Add(this.comboBoxAmplitude1Opto);
            this.panelConfig.Controls.Add(this.label26);
            this.panelConfig.Controls.Add(this.label7);
            this.panelConfig.Controls.Add(this.comboBoxTamanhoTela);
            this.panelConfig.Controls.Add(this.comboBoxTempoPrpdPre);
            this.panelConfig.Controls.Add(this.label6);
            this.panelConfig.Controls.Add(this.comboBoxTempoPrpdCL);
            this.panelConfig.Controls.Add(this.label5);
            this.panelConfig.Controls.Add(this.comboBoxTempoCaloricaPre);
            this.panelConfig.Controls.Add(this.label27);
            this.panelConfig.Controls.Add(this.label4);
            this.panelConfig.Controls.Add(this.comboBoxTempoCaloricaPos);
            this.panelConfig.Controls.Add(this.label28);
            this.panelConfig.Controls.Add(this.label3);
            this.panelConfig.Controls.Add(this.comboBoxTempoCaloricaFixacao);
            this.panelConfig.Controls.Add(this.label2);
            this.panelConfig.Location = new System.Drawing.Point(12, 12);
            this.panelConfig.Name = "panelConfig";
            this.panelConfig.Size = new System.Drawing.Size(852, 593);
            this.panelConfig.TabIndex = 3;
            this.panelConfig.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelConfig_Paint);
            // 
            // checkBoxAmplitude2Pendular
            // 
            this.checkBoxAmplitude2Pendular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxAmplitude2Pendular.AutoSize = true;
            this.checkBoxAmplitude2Pendular.Location = new System.Drawing.Point(167, 211);
            this.checkBoxAmplitude2Pendular.Name = "checkBoxAmplitude2Pendular";
            this.checkBoxAmplitude2Pendular.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAmplitude2Pendular.TabIndex = 9;
            this.checkBoxAmplitude2Pendular.UseVisualStyleBackColor = true;
            this.checkBoxAmplitude2Pendular.CheckedChanged += new System.EventHandler(this.checkBoxAmplitude2Pendular_CheckedChanged);
            // 
            // checkBoxAmplitude2Opto
            // 
            this.checkBoxAmplitude2Opto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxAmplitude2Opto.AutoSize = true;
            this.checkBoxAmplitude2Opto.Location = new System.Drawing.Point(504, 187);
            this.checkBoxAmplitude2Opto.Name = "checkBoxAmplitude2Opto";
            this.checkBoxAmplitude2Opto.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAmplitude2Opto.TabIndex = 8;
            this.checkBoxAmplitude2Opto.UseVisualStyleBackColor = true;
            this.checkBoxAmplitude2Opto.CheckedChanged += new System.EventHandler(this.checkBoxAmplitude2Opto_CheckedChanged);
            // 
            // textBoxCor
            // 
            this.textBoxCor.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBoxCor.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            this.textBoxCor.Enabled = false;
            this.textBoxCor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.textBoxCor.ForeColor = System.Drawing.Color.White;
            this.textBoxCor.Location = new System.Drawing.Point(369, 469);
            this.textBoxCor.Name = "textBoxCor";
            this.textBoxCor.ReadOnly = true;
            this.textBoxCor.Size = new System.Drawing.Size(134, 20);
            this.textBoxCor.TabIndex = 4;
            // 
            // listBoxOrdemCalorica
            // 
            this.listBoxOrdemCalorica.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listBoxOrdemCalorica.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.listBoxOrdemCalorica.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxOrdemCalorica.ForeColor = System.Drawing.Color.White;
            this.listBoxOrdemCalorica.FormattingEnabled = true;
            this.listBoxOrdemCalorica.ItemHeight = 14;
            this.listBoxOrdemCalorica.Items.AddRange(new object[] { "Quente", "Fria" });
            this.listBoxOrdemCalorica.Location = new System.Drawing.Point(525, 377);
            this.listBoxOrdemCalorica.Name = "listBoxOrdemCalorica";
            this.listBoxOrdemCalorica.Size = new System.Drawing.Size(121, 32);
            this.listBoxOrdemCalorica.TabIndex = 3;
            this.listBoxOrdemCalorica.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBoxOrdemCalorica_MouseDown);
            this.listBoxOrdemCalorica.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListBoxOrdemCalorica_MouseUp);
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(366, 25);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(203, 18);
            this.label16.TabIndex = 1;
            this.label16.Text = "Nistagmo Semi-Espontâneo";
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(366, 435);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(96, 18);
            this.label21.TabIndex = 1;
            this.label21.Text = "Cor Primária";
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(366, 262);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(66, 18);
            this.label20.TabIndex = 1;
            this.label20.Text = "Calórica";
            // 
            // label23
            // 
            this.label23.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(60, 518);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 18);
            this.label23.TabIndex = 1;
            this.label23.Text = "Relatório:";
            // 
            // label24
            // 
            this.label24.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(60, 435);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(127, 18);
            this.label24.TabIndex = 1;
            this.label24.Text = "Tamanho da tela:";
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(60, 320);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(42, 18);
            this.label19.TabIndex = 1;
            this.label19.Text = "Prpd";
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(366, 115);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(163, 18);
            this.label18.TabIndex = 1;
            this.label18.Text = "Rastreio Optocinético";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(60, 144);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(136, 18);
            this.label17.TabIndex = 1;
            this.label17.Text = "Rastreio Pendular";
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(60, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(163, 18);
            this.label15.TabIndex = 1;
            this.label15.Text = "Nistagmo Espontâneo";
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(383, 377);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 15);
            this.label13.TabIndex = 1;
            this.label13.Text = "Ordem:";
            // 
            // comboBoxTempoOpto
            // 
            this.comboBoxTempoOpto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTempoOpto.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTempoOpto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTempoOpto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTempoOpto.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTempoOpto.ForeColor = System.Drawing.Color.White;
            this.comboBoxTempoOpto.FormattingEnabled = true;
            this.comboBoxTempoOpto.Items.AddRange(new object[] { "20", "40", "60" });
            this.comboBoxTempoOpto.Location = new System.Drawing.Point(525, 212);
            this.comboBoxTempoOpto.Name = "comboBoxTempoOpto";
            this.comboBoxTempoOpto.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTempoOpto.TabIndex = 0;
            // 
            // comboBoxAmplitude2Pendular
            // 
            this.comboBoxAmplitude2Pendular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxAmplitude2Pendular.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxAmplitude2Pendular.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmplitude2Pendular.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxAmplitude2Pendular.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxAmplitude2Pendular.ForeColor = System.Drawing.Color.White;
            this.comboBoxAmplitude2Pendular.FormattingEnabled = true;
            this.comboBoxAmplitude2Pendular.Items.AddRange(new object[] { "10", "15", "20", "30" });
            this.comboBoxAmplitude2Pendular.Location = new System.Drawing.Point(188, 208);
            this.comboBoxAmplitude2Pendular.Name = "comboBoxAmplitude2Pendular";
            this.comboBoxAmplitude2Pendular.Size = new System.Drawing.Size(121, 22);
            this.comboBoxAmplitude2Pendular.TabIndex = 0;
            // 
            // label22
            // 
            this.label22.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(70, 551);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(70, 15);
            this.label22.TabIndex = 1;
            this.label22.Text = "Cabeçalho:";
            // 
            // label25
            // 
            this.label25.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.Color.White;
            this.label25.Location = new System.Drawing.Point(70, 468);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(70, 15);
            this.label25.TabIndex = 1;
            this.label25.Text = "Polegadas:";
            // 
            // comboBoxAmplitude2Opto
            // 
            this.comboBoxAmplitude2Opto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxAmplitude2Opto.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxAmplitude2Opto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmplitude2Opto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxAmplitude2Opto.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxAmplitude2Opto.ForeColor = System.Drawing.Color.White;
            this.comboBoxAmplitude2Opto.FormattingEnabled = true;
            this.comboBoxAmplitude2Opto.Items.AddRange(new object[] { "10", "15", "20" });
            this.comboBoxAmplitude2Opto.Location = new System.Drawing.Point(525, 184);
            this.comboBoxAmplitude2Opto.Name = "comboBoxAmplitude2Opto";
            this.comboBoxAmplitude2Opto.Size = new System.Drawing.Size(121, 22);
            this.comboBoxAmplitude2Opto.TabIndex = 0;
            // 
            // label26
            // 
            this.label26.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.White;
            this.label26.Location = new System.Drawing.Point(383, 186);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(75, 15);
            this.label26.TabIndex = 1;
            this.label26.Text = "Amplitude 2:";
            // 
            // comboBoxTamanhoTela
            // 
            this.comboBoxTamanhoTela.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxTamanhoTela.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.comboBoxTamanhoTela.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTamanhoTela.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTamanhoTela.Font = new System.Drawing.Font("Arial", 8.25F);
            this.comboBoxTamanhoTela.ForeColor = System.Drawing.Color.White;
            this.comboBoxTamanhoTela.FormattingEnabled = true;
            this.comboBoxTamanhoTela.Items.AddRange(new object[] { "32", "40", "43", "46", "49", "50" });
            this.comboBoxTamanhoTela.Location = new System.Drawing.Point(188, 466);
            this.comboBoxTamanhoTela.Name = "comboBoxTamanhoTela";
            this.comboBoxTamanhoTela.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTamanhoTela.TabIndex = 0;
            // 
            // label27
            // 
            this.label27.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.White;
            this.label27.Location = new System.Drawing.Point(70, 210);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(75, 15);
            this.label27.TabIndex = 1;
            this.label27.Text = "Amplitude 2:";
            // 
            // label28
            // 
            this.label28.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.White;
            this.label28.Location = new System.Drawing.Point(383, 214);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(48, 15);
            this.label28.TabIndex = 1;
            this.label28.Text = "Tempo:";
            // 
            // checkBoxAvine
            // 
            this.checkBoxAvine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxAvine.AutoSize = true;
            this.checkBoxAvine.Font = new System.Drawing.Font("Arial", 9F);
            this.checkBoxAvine.ForeColor = System.Drawing.Color.White;
            this.checkBoxAvine.Location = new System.Drawing.Point(744, 139);
            this.checkBoxAvine.Name = "checkBoxAvine";
            this.checkBoxAvine.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAvine.TabIndex = 10;
            this.checkBoxAvine.UseVisualStyleBackColor = true;
            // 
            // pcbAvine
            // 
            this.pcbAvine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pcbAvine.Location = new System.Drawing.Point(701, 59);
            this.pcbAvine.Name = "pcbAvine";
            this.pcbAvine.Size = new System.Drawing.Size(102, 74);
            this.pcbAvine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbAvine.TabIndex = 11;
            this.pcbAvine.TabStop = false;
            this.pcbAvine.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbAvine_Paint);
            // 
            // btAlterarCor
            // 
            this.btAlterarCor.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btAlterarCor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAlterarCor.Location = new System.Drawing.Point(521, 459);
            this.btAlterarCor.Name = "btAlterarCor";
            this.btAlterarCor.Size = new System.Drawing.Size(125, 40);
            this.btAlterarCor.TabIndex = 7;
            this.btAlterarCor.Text = "botao1";
            this.myToolTip.SetToolTip(this.btAlterarCor, "Altera a cor principal do aplicativo. (Aplica efeito em todos os formulários)");
            this.btAlterarCor.Click += new System.EventHandler(this.btAlterarCor_Click);
            // 
            // btAlterarCabecalho
            // 
            this.btAlterarCabecalho.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btAlterarCabecalho.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAlterarCabecalho.Location = new System.Drawing.Point(184, 535);
            this.btAlterarCabecalho.Name = "btAlterarCabecalho";
            this.btAlterarCabecalho.Size = new System.Drawing.Size(125, 40);
            this.btAlterarCabecalho.TabIndex = 6;
            this.btAlterarCabecalho.Text = "botao1";
            this.myToolTip.SetToolTip(this.btAlterarCabecalho, "Altera as informações da clínica que serão inseridas nos relatórios.");
            this.btAlterarCabecalho.Click += new System.EventHandler(this.btAlterarCabecalho_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btCancelar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCancelar.Location = new System.Drawing.Point(521, 535);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(125, 40);
            this.btCancelar.TabIndex = 2;
            this.btCancelar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btCancelar, "Cancela a operação e fecha o formulário.");
            this.btCancelar.Click += new System.EventHandler(this.BtCancelar_Click);
            // 
            // btSalvar
            // 
            this.btSalvar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvar.Location = new System.Drawing.Point(369, 535);
            this.btSalvar.Name = "btSalvar";
            this.btSalvar.Size = new System.Drawing.Size(125, 40);
            this.btSalvar.TabIndex = 2;
            this.btSalvar.Text = "botao1";
            this.myToolTip.SetToolTip(this.btSalvar, "Salva as configurações.");
            this.btSalvar.Click += new System.EventHandler(this.BtSalvar_Click);
            // 
            // FormConfiguracoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.panelConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormConfiguracoes";
            this.Text = "FormConfiguracoes";
            this.Load += new System.EventHandler(this.FormConfiguracoes_Load);
            this.panelConfig.ResumeLayout(false);
            this.panelConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbAvine)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxTempoNistagmoOA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxTempoNistagmoOF;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxTempoNistagmoSemi;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxAmplitude1Pendular;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxTempoPendular;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxFrequenciaPendular;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxAmplitude1Opto;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxTempoPrpdPre;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxTempoPrpdCL;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxTempoCaloricaPre;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBoxTempoCaloricaPos;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBoxTempoCaloricaFixacao;
        private System.Windows.Forms.Label label12;
        private TelreVex.Controller.Botao btSalvar;
        private TelreVex.Controller.Botao btCancelar;
        private System.Windows.Forms.Panel panelConfig;
        private System.Windows.Forms.ListBox listBoxOrdemCalorica;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxCor;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBoxTamanhoTela;
        private TelreVex.Controller.Botao btAlterarCabecalho;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private TelreVex.Controller.Botao btAlterarCor;
        private System.Windows.Forms.ToolTip myToolTip;
        private System.Windows.Forms.ComboBox comboBoxAmplitude2Opto;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox checkBoxAmplitude2Opto;
        private System.Windows.Forms.ComboBox comboBoxAmplitude2Pendular;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.CheckBox checkBoxAmplitude2Pendular;
        private System.Windows.Forms.ComboBox comboBoxTempoOpto;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.CheckBox checkBoxAvine;
        private System.Windows.Forms.PictureBox pcbAvine;
    }
}
