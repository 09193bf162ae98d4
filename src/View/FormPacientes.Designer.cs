namespace TelreVex.View
{
    partial class FormPacientes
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labelBusca = new System.Windows.Forms.Label();
            this.txtBoxBusca = new System.Windows.Forms.TextBox();
            this.dataGridViewPacientes = new System.Windows.Forms.DataGridView();
            this.colIdPaciente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataNascimento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCpf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTelefone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelNome = new System.Windows.Forms.Label();
            this.txtBoxNome = new System.Windows.Forms.TextBox();
            this.labelDataNascimento = new System.Windows.Forms.Label();
            this.dateTimePickerNascimento = new System.Windows.Forms.DateTimePicker();
            this.labelSexo = new System.Windows.Forms.Label();
            this.comboBoxSexo = new System.Windows.Forms.ComboBox();
            this.labelCpf = new System.Windows.Forms.Label();
            this.txtBoxCpf = new System.Windows.Forms.TextBox();
            this.labelTelefone = new System.Windows.Forms.Label();
            this.txtBoxTelefone = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.txtBoxEmail = new System.Windows.Forms.TextBox();
            this.labelCidade = new System.Windows.Forms.Label();
            this.txtBoxCidade = new System.Windows.Forms.TextBox();
            this.labelEstado = new System.Windows.Forms.Label();
            this.txtBoxEstado = new System.Windows.Forms.TextBox();
            this.labelPeso = new System.Windows.Forms.Label();
            this.numericUpDownPeso = new System.Windows.Forms.NumericUpDown();
            this.labelAltura = new System.Windows.Forms.Label();
            this.numericUpDownAltura = new System.Windows.Forms.NumericUpDown();
            this.labelHistoriaClinica = new System.Windows.Forms.Label();
            this.txtBoxHistoriaClinica = new System.Windows.Forms.TextBox();
            this.btCadastrar = new TelreVex.Controller.Botao();
            this.btSalvar = new TelreVex.Controller.Botao();
            this.btExcluirPaciente = new TelreVex.Controller.Botao();
            this.labelExames = new System.Windows.Forms.Label();
            this.dataGridViewExames = new System.Windows.Forms.DataGridView();
            this.colIdExame = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTipoExame = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataExame = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRealizador = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolicitante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btVisualizar = new TelreVex.Controller.Botao();
            this.btRelatorio = new TelreVex.Controller.Botao();
            this.btExportar = new TelreVex.Controller.Botao();
            this.btExcluirExame = new TelreVex.Controller.Botao();
            this.labelNovoExame = new System.Windows.Forms.Label();
            this.labelTipoExame = new System.Windows.Forms.Label();
            this.comboBoxTipoExame = new System.Windows.Forms.ComboBox();
            this.labelRealizador = new System.Windows.Forms.Label();
            this.comboBoxRealizador = new System.Windows.Forms.ComboBox();
            this.btAddRealizador = new TelreVex.Controller.Botao();
            this.btRemoveRealizador = new TelreVex.Controller.Botao();
            this.labelSolicitante = new System.Windows.Forms.Label();
            this.comboBoxSolicitante = new System.Windows.Forms.ComboBox();
            this.btAddSolicitante = new TelreVex.Controller.Botao();
            this.btRemoveSolicitante = new TelreVex.Controller.Botao();
            this.btIniciarExame = new TelreVex.Controller.Botao();
            this.rodape1 = new TelreVex.View.Rodape();
            this.myToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPacientes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAltura)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExames)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewCellStyle1 (linhas das duas listas)
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            // 
            // dataGridViewCellStyle2 (cabeçalhos das duas listas)
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(78, 78, 98);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            // 
            // labelBusca
            // 
            this.labelBusca.AutoSize = true;
            this.labelBusca.Font = new System.Drawing.Font("Arial", 9F);
            this.labelBusca.ForeColor = System.Drawing.Color.White;
            this.labelBusca.Location = new System.Drawing.Point(12, 12);
            this.labelBusca.Name = "labelBusca";
            this.labelBusca.Text = "Buscar paciente pelo nome";
            // 
            // txtBoxBusca
            // 
            this.txtBoxBusca.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxBusca.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxBusca.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxBusca.ForeColor = System.Drawing.Color.White;
            this.txtBoxBusca.Location = new System.Drawing.Point(12, 32);
            this.txtBoxBusca.Name = "txtBoxBusca";
            this.txtBoxBusca.Size = new System.Drawing.Size(420, 21);
            this.txtBoxBusca.TabIndex = 0;
            this.myToolTip.SetToolTip(this.txtBoxBusca, "Busca pelo nome; maiúsculas e minúsculas são diferenciadas.");
            this.txtBoxBusca.TextChanged += new System.EventHandler(this.txtBoxBusca_TextChanged);
            // 
            // dataGridViewPacientes
            // 
            this.dataGridViewPacientes.AllowUserToAddRows = false;
            this.dataGridViewPacientes.AllowUserToDeleteRows = false;
            this.dataGridViewPacientes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPacientes.BackgroundColor = System.Drawing.Color.FromArgb(58, 58, 78);
            this.dataGridViewPacientes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewPacientes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewPacientes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIdPaciente,
            this.colNome,
            this.colDataNascimento,
            this.colCpf,
            this.colTelefone});
            this.dataGridViewPacientes.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPacientes.EnableHeadersVisualStyles = false;
            this.dataGridViewPacientes.Location = new System.Drawing.Point(12, 62);
            this.dataGridViewPacientes.MultiSelect = false;
            this.dataGridViewPacientes.Name = "dataGridViewPacientes";
            this.dataGridViewPacientes.ReadOnly = true;
            this.dataGridViewPacientes.RowHeadersVisible = false;
            this.dataGridViewPacientes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPacientes.Size = new System.Drawing.Size(420, 170);
            this.dataGridViewPacientes.TabIndex = 1;
            this.dataGridViewPacientes.SelectionChanged += new System.EventHandler(this.dataGridViewPacientes_SelectionChanged);
            // 
            // colIdPaciente
            // 
            this.colIdPaciente.DataPropertyName = "idpaciente";
            this.colIdPaciente.FillWeight = 30F;
            this.colIdPaciente.HeaderText = "Id";
            this.colIdPaciente.Name = "colIdPaciente";
            this.colIdPaciente.ReadOnly = true;
            // 
            // colNome
            // 
            this.colNome.DataPropertyName = "nome";
            this.colNome.FillWeight = 150F;
            this.colNome.HeaderText = "Nome";
            this.colNome.Name = "colNome";
            this.colNome.ReadOnly = true;
            // 
            // colDataNascimento
            // 
            this.colDataNascimento.DataPropertyName = "datanascimento";
            this.colDataNascimento.DefaultCellStyle.Format = "d";
            this.colDataNascimento.FillWeight = 70F;
            this.colDataNascimento.HeaderText = "Nascimento";
            this.colDataNascimento.Name = "colDataNascimento";
            this.colDataNascimento.ReadOnly = true;
            // 
            // colCpf
            // 
            this.colCpf.DataPropertyName = "cpf";
            this.colCpf.FillWeight = 70F;
            this.colCpf.HeaderText = "CPF";
            this.colCpf.Name = "colCpf";
            this.colCpf.ReadOnly = true;
            // 
            // colTelefone
            // 
            this.colTelefone.DataPropertyName = "telefone";
            this.colTelefone.FillWeight = 70F;
            this.colTelefone.HeaderText = "Telefone";
            this.colTelefone.Name = "colTelefone";
            this.colTelefone.ReadOnly = true;
            // 
            // labelNome
            // 
            this.labelNome.AutoSize = true;
            this.labelNome.Font = new System.Drawing.Font("Arial", 9F);
            this.labelNome.ForeColor = System.Drawing.Color.White;
            this.labelNome.Location = new System.Drawing.Point(12, 240);
            this.labelNome.Name = "labelNome";
            this.labelNome.Text = "Nome";
            // 
            // txtBoxNome
            // 
            this.txtBoxNome.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxNome.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxNome.ForeColor = System.Drawing.Color.White;
            this.txtBoxNome.Location = new System.Drawing.Point(12, 258);
            this.txtBoxNome.Name = "txtBoxNome";
            this.txtBoxNome.Size = new System.Drawing.Size(420, 21);
            this.txtBoxNome.TabIndex = 2;
            // 
            // labelDataNascimento
            // 
            this.labelDataNascimento.AutoSize = true;
            this.labelDataNascimento.Font = new System.Drawing.Font("Arial", 9F);
            this.labelDataNascimento.ForeColor = System.Drawing.Color.White;
            this.labelDataNascimento.Location = new System.Drawing.Point(12, 288);
            this.labelDataNascimento.Name = "labelDataNascimento";
            this.labelDataNascimento.Text = "Nascimento";
            // 
            // dateTimePickerNascimento
            // 
            this.dateTimePickerNascimento.Font = new System.Drawing.Font("Arial", 9F);
            this.dateTimePickerNascimento.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerNascimento.Location = new System.Drawing.Point(12, 306);
            this.dateTimePickerNascimento.Name = "dateTimePickerNascimento";
            this.dateTimePickerNascimento.Size = new System.Drawing.Size(130, 21);
            this.dateTimePickerNascimento.TabIndex = 3;
            // 
            // labelSexo
            // 
            this.labelSexo.AutoSize = true;
            this.labelSexo.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSexo.ForeColor = System.Drawing.Color.White;
            this.labelSexo.Location = new System.Drawing.Point(152, 288);
            this.labelSexo.Name = "labelSexo";
            this.labelSexo.Text = "Sexo";
            // 
            // comboBoxSexo
            // 
            this.comboBoxSexo.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.comboBoxSexo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSexo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxSexo.Font = new System.Drawing.Font("Arial", 9F);
            this.comboBoxSexo.ForeColor = System.Drawing.Color.White;
            this.comboBoxSexo.Items.AddRange(new object[] { "M", "F" });
            this.comboBoxSexo.Location = new System.Drawing.Point(152, 306);
            this.comboBoxSexo.Name = "comboBoxSexo";
            this.comboBoxSexo.Size = new System.Drawing.Size(60, 23);
            this.comboBoxSexo.TabIndex = 4;
            // 
            // labelCpf
            // 
            this.labelCpf.AutoSize = true;
            this.labelCpf.Font = new System.Drawing.Font("Arial", 9F);
            this.labelCpf.ForeColor = System.Drawing.Color.White;
            this.labelCpf.Location = new System.Drawing.Point(222, 288);
            this.labelCpf.Name = "labelCpf";
            this.labelCpf.Text = "CPF";
            // 
            // txtBoxCpf
            // 
            this.txtBoxCpf.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxCpf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxCpf.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxCpf.ForeColor = System.Drawing.Color.White;
            this.txtBoxCpf.Location = new System.Drawing.Point(222, 306);
            this.txtBoxCpf.Name = "txtBoxCpf";
            this.txtBoxCpf.Size = new System.Drawing.Size(210, 21);
            this.txtBoxCpf.TabIndex = 5;
            // 
            // labelTelefone
            // 
            this.labelTelefone.AutoSize = true;
            this.labelTelefone.Font = new System.Drawing.Font("Arial", 9F);
            this.labelTelefone.ForeColor = System.Drawing.Color.White;
            this.labelTelefone.Location = new System.Drawing.Point(12, 336);
            this.labelTelefone.Name = "labelTelefone";
            this.labelTelefone.Text = "Telefone";
            // 
            // txtBoxTelefone
            // 
            this.txtBoxTelefone.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxTelefone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxTelefone.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxTelefone.ForeColor = System.Drawing.Color.White;
            this.txtBoxTelefone.Location = new System.Drawing.Point(12, 354);
            this.txtBoxTelefone.Name = "txtBoxTelefone";
            this.txtBoxTelefone.Size = new System.Drawing.Size(130, 21);
            this.txtBoxTelefone.TabIndex = 6;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Font = new System.Drawing.Font("Arial", 9F);
            this.labelEmail.ForeColor = System.Drawing.Color.White;
            this.labelEmail.Location = new System.Drawing.Point(152, 336);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Text = "E-mail";
            // 
            // txtBoxEmail
            // 
            this.txtBoxEmail.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxEmail.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxEmail.ForeColor = System.Drawing.Color.White;
            this.txtBoxEmail.Location = new System.Drawing.Point(152, 354);
            this.txtBoxEmail.Name = "txtBoxEmail";
            this.txtBoxEmail.Size = new System.Drawing.Size(280, 21);
            this.txtBoxEmail.TabIndex = 7;
            // 
            // labelCidade
            // 
            this.labelCidade.AutoSize = true;
            this.labelCidade.Font = new System.Drawing.Font("Arial", 9F);
            this.labelCidade.ForeColor = System.Drawing.Color.White;
            this.labelCidade.Location = new System.Drawing.Point(12, 384);
            this.labelCidade.Name = "labelCidade";
            this.labelCidade.Text = "Cidade";
            // 
            // txtBoxCidade
            // 
            this.txtBoxCidade.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxCidade.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxCidade.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxCidade.ForeColor = System.Drawing.Color.White;
            this.txtBoxCidade.Location = new System.Drawing.Point(12, 402);
            this.txtBoxCidade.Name = "txtBoxCidade";
            this.txtBoxCidade.Size = new System.Drawing.Size(130, 21);
            this.txtBoxCidade.TabIndex = 8;
            // 
            // labelEstado
            // 
            this.labelEstado.AutoSize = true;
            this.labelEstado.Font = new System.Drawing.Font("Arial", 9F);
            this.labelEstado.ForeColor = System.Drawing.Color.White;
            this.labelEstado.Location = new System.Drawing.Point(152, 384);
            this.labelEstado.Name = "labelEstado";
            this.labelEstado.Text = "Estado";
            // 
            // txtBoxEstado
            // 
            this.txtBoxEstado.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxEstado.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxEstado.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxEstado.ForeColor = System.Drawing.Color.White;
            this.txtBoxEstado.Location = new System.Drawing.Point(152, 402);
            this.txtBoxEstado.Name = "txtBoxEstado";
            this.txtBoxEstado.Size = new System.Drawing.Size(60, 21);
            this.txtBoxEstado.TabIndex = 9;
            // 
            // labelPeso
            // 
            this.labelPeso.AutoSize = true;
            this.labelPeso.Font = new System.Drawing.Font("Arial", 9F);
            this.labelPeso.ForeColor = System.Drawing.Color.White;
            this.labelPeso.Location = new System.Drawing.Point(222, 384);
            this.labelPeso.Name = "labelPeso";
            this.labelPeso.Text = "Peso (kg)";
            // 
            // numericUpDownPeso
            // 
            this.numericUpDownPeso.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.numericUpDownPeso.Font = new System.Drawing.Font("Arial", 9F);
            this.numericUpDownPeso.ForeColor = System.Drawing.Color.White;
            this.numericUpDownPeso.Location = new System.Drawing.Point(222, 402);
            this.numericUpDownPeso.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.numericUpDownPeso.Name = "numericUpDownPeso";
            this.numericUpDownPeso.Size = new System.Drawing.Size(100, 21);
            this.numericUpDownPeso.TabIndex = 10;
            // 
            // labelAltura
            // 
            this.labelAltura.AutoSize = true;
            this.labelAltura.Font = new System.Drawing.Font("Arial", 9F);
            this.labelAltura.ForeColor = System.Drawing.Color.White;
            this.labelAltura.Location = new System.Drawing.Point(332, 384);
            this.labelAltura.Name = "labelAltura";
            this.labelAltura.Text = "Altura (cm)";
            // 
            // numericUpDownAltura
            // 
            this.numericUpDownAltura.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.numericUpDownAltura.Font = new System.Drawing.Font("Arial", 9F);
            this.numericUpDownAltura.ForeColor = System.Drawing.Color.White;
            this.numericUpDownAltura.Location = new System.Drawing.Point(332, 402);
            this.numericUpDownAltura.Maximum = new decimal(new int[] { 250, 0, 0, 0 });
            this.numericUpDownAltura.Name = "numericUpDownAltura";
            this.numericUpDownAltura.Size = new System.Drawing.Size(100, 21);
            this.numericUpDownAltura.TabIndex = 11;
            // 
            // labelHistoriaClinica
            // 
            this.labelHistoriaClinica.AutoSize = true;
            this.labelHistoriaClinica.Font = new System.Drawing.Font("Arial", 9F);
            this.labelHistoriaClinica.ForeColor = System.Drawing.Color.White;
            this.labelHistoriaClinica.Location = new System.Drawing.Point(12, 432);
            this.labelHistoriaClinica.Name = "labelHistoriaClinica";
            this.labelHistoriaClinica.Text = "História Clínica";
            // 
            // txtBoxHistoriaClinica
            // 
            this.txtBoxHistoriaClinica.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.txtBoxHistoriaClinica.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxHistoriaClinica.Font = new System.Drawing.Font("Arial", 9F);
            this.txtBoxHistoriaClinica.ForeColor = System.Drawing.Color.White;
            this.txtBoxHistoriaClinica.Location = new System.Drawing.Point(12, 450);
            this.txtBoxHistoriaClinica.MaxLength = 1950;
            this.txtBoxHistoriaClinica.Multiline = true;
            this.txtBoxHistoriaClinica.Name = "txtBoxHistoriaClinica";
            this.txtBoxHistoriaClinica.Size = new System.Drawing.Size(420, 72);
            this.txtBoxHistoriaClinica.TabIndex = 12;
            // 
            // btCadastrar
            // 
            this.btCadastrar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCadastrar.Location = new System.Drawing.Point(12, 530);
            this.btCadastrar.Name = "btCadastrar";
            this.btCadastrar.Size = new System.Drawing.Size(136, 30);
            this.btCadastrar.TabIndex = 13;
            this.myToolTip.SetToolTip(this.btCadastrar, "Cadastra um novo paciente com os dados acima.");
            this.btCadastrar.Click += new System.EventHandler(this.btCadastrar_Click);
            // 
            // btSalvar
            // 
            this.btSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalvar.Location = new System.Drawing.Point(154, 530);
            this.btSalvar.Name = "btSalvar";
            this.btSalvar.Size = new System.Drawing.Size(136, 30);
            this.btSalvar.TabIndex = 14;
            this.myToolTip.SetToolTip(this.btSalvar, "Salva os dados acima no paciente selecionado.");
            this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
            // 
            // btExcluirPaciente
            // 
            this.btExcluirPaciente.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btExcluirPaciente.Location = new System.Drawing.Point(296, 530);
            this.btExcluirPaciente.Name = "btExcluirPaciente";
            this.btExcluirPaciente.Size = new System.Drawing.Size(136, 30);
            this.btExcluirPaciente.TabIndex = 15;
            this.myToolTip.SetToolTip(this.btExcluirPaciente, "Exclui o paciente selecionado e os seus exames.");
            this.btExcluirPaciente.Click += new System.EventHandler(this.btExcluirPaciente_Click);
            // 
            // labelExames
            // 
            this.labelExames.AutoSize = true;
            this.labelExames.Font = new System.Drawing.Font("Arial", 9F);
            this.labelExames.ForeColor = System.Drawing.Color.White;
            this.labelExames.Location = new System.Drawing.Point(446, 12);
            this.labelExames.Name = "labelExames";
            this.labelExames.Text = "Exames do paciente";
            // 
            // dataGridViewExames
            // 
            this.dataGridViewExames.AllowUserToAddRows = false;
            this.dataGridViewExames.AllowUserToDeleteRows = false;
            this.dataGridViewExames.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewExames.BackgroundColor = System.Drawing.Color.FromArgb(58, 58, 78);
            this.dataGridViewExames.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewExames.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewExames.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIdExame,
            this.colTipoExame,
            this.colDataExame,
            this.colRealizador,
            this.colSolicitante});
            this.dataGridViewExames.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewExames.EnableHeadersVisualStyles = false;
            this.dataGridViewExames.Location = new System.Drawing.Point(446, 32);
            this.dataGridViewExames.MultiSelect = false;
            this.dataGridViewExames.Name = "dataGridViewExames";
            this.dataGridViewExames.ReadOnly = true;
            this.dataGridViewExames.RowHeadersVisible = false;
            this.dataGridViewExames.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewExames.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewExames.Size = new System.Drawing.Size(418, 200);
            this.dataGridViewExames.TabIndex = 16;
            // 
            // colIdExame
            // 
            this.colIdExame.DataPropertyName = "idexame";
            this.colIdExame.FillWeight = 30F;
            this.colIdExame.HeaderText = "Id";
            this.colIdExame.Name = "colIdExame";
            this.colIdExame.ReadOnly = true;
            // 
            // colTipoExame
            // 
            this.colTipoExame.DataPropertyName = "tipoexame";
            this.colTipoExame.FillWeight = 50F;
            this.colTipoExame.HeaderText = "Tipo";
            this.colTipoExame.Name = "colTipoExame";
            this.colTipoExame.ReadOnly = true;
            // 
            // colDataExame
            // 
            this.colDataExame.DataPropertyName = "dataexame";
            this.colDataExame.DefaultCellStyle.Format = "d";
            this.colDataExame.FillWeight = 60F;
            this.colDataExame.HeaderText = "Data";
            this.colDataExame.Name = "colDataExame";
            this.colDataExame.ReadOnly = true;
            // 
            // colRealizador
            // 
            this.colRealizador.DataPropertyName = "realizador";
            this.colRealizador.HeaderText = "Realizador";
            this.colRealizador.Name = "colRealizador";
            this.colRealizador.ReadOnly = true;
            // 
            // colSolicitante
            // 
            this.colSolicitante.DataPropertyName = "solicitante";
            this.colSolicitante.HeaderText = "Solicitante";
            this.colSolicitante.Name = "colSolicitante";
            this.colSolicitante.ReadOnly = true;
            // 
            // btVisualizar
            // 
            this.btVisualizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btVisualizar.Location = new System.Drawing.Point(446, 240);
            this.btVisualizar.Name = "btVisualizar";
            this.btVisualizar.Size = new System.Drawing.Size(100, 30);
            this.btVisualizar.TabIndex = 17;
            this.myToolTip.SetToolTip(this.btVisualizar, "Abre o exame selecionado no visualizador.");
            this.btVisualizar.Click += new System.EventHandler(this.btVisualizar_Click);
            // 
            // btRelatorio
            // 
            this.btRelatorio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRelatorio.Location = new System.Drawing.Point(552, 240);
            this.btRelatorio.Name = "btRelatorio";
            this.btRelatorio.Size = new System.Drawing.Size(100, 30);
            this.btRelatorio.TabIndex = 18;
            this.myToolTip.SetToolTip(this.btRelatorio, "Abre o relatório do exame selecionado.");
            this.btRelatorio.Click += new System.EventHandler(this.btRelatorio_Click);
            // 
            // btExportar
            // 
            this.btExportar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btExportar.Location = new System.Drawing.Point(658, 240);
            this.btExportar.Name = "btExportar";
            this.btExportar.Size = new System.Drawing.Size(100, 30);
            this.btExportar.TabIndex = 19;
            this.myToolTip.SetToolTip(this.btExportar, "Exporta o exame Aldara selecionado para um arquivo .FENLEDOR.");
            this.btExportar.Click += new System.EventHandler(this.btExportar_Click);
            // 
            // btExcluirExame
            // 
            this.btExcluirExame.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btExcluirExame.Location = new System.Drawing.Point(764, 240);
            this.btExcluirExame.Name = "btExcluirExame";
            this.btExcluirExame.Size = new System.Drawing.Size(100, 30);
            this.btExcluirExame.TabIndex = 20;
            this.myToolTip.SetToolTip(this.btExcluirExame, "Exclui o exame selecionado.");
            this.btExcluirExame.Click += new System.EventHandler(this.btExcluirExame_Click);
            // 
            // labelNovoExame
            // 
            this.labelNovoExame.AutoSize = true;
            this.labelNovoExame.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelNovoExame.ForeColor = System.Drawing.Color.White;
            this.labelNovoExame.Location = new System.Drawing.Point(446, 288);
            this.labelNovoExame.Name = "labelNovoExame";
            this.labelNovoExame.Text = "Novo exame";
            // 
            // labelTipoExame
            // 
            this.labelTipoExame.AutoSize = true;
            this.labelTipoExame.Font = new System.Drawing.Font("Arial", 9F);
            this.labelTipoExame.ForeColor = System.Drawing.Color.White;
            this.labelTipoExame.Location = new System.Drawing.Point(446, 325);
            this.labelTipoExame.Name = "labelTipoExame";
            this.labelTipoExame.Text = "Tipo";
            // 
            // comboBoxTipoExame
            // 
            this.comboBoxTipoExame.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.comboBoxTipoExame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipoExame.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxTipoExame.Font = new System.Drawing.Font("Arial", 9F);
            this.comboBoxTipoExame.ForeColor = System.Drawing.Color.White;
            this.comboBoxTipoExame.Items.AddRange(new object[] { "Aldara", "E-Hit" });
            this.comboBoxTipoExame.Location = new System.Drawing.Point(546, 321);
            this.comboBoxTipoExame.Name = "comboBoxTipoExame";
            this.comboBoxTipoExame.Size = new System.Drawing.Size(240, 23);
            this.comboBoxTipoExame.TabIndex = 21;
            // 
            // labelRealizador
            // 
            this.labelRealizador.AutoSize = true;
            this.labelRealizador.Font = new System.Drawing.Font("Arial", 9F);
            this.labelRealizador.ForeColor = System.Drawing.Color.White;
            this.labelRealizador.Location = new System.Drawing.Point(446, 361);
            this.labelRealizador.Name = "labelRealizador";
            this.labelRealizador.Text = "Realizador";
            // 
            // comboBoxRealizador
            // 
            this.comboBoxRealizador.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.comboBoxRealizador.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxRealizador.Font = new System.Drawing.Font("Arial", 9F);
            this.comboBoxRealizador.ForeColor = System.Drawing.Color.White;
            this.comboBoxRealizador.Location = new System.Drawing.Point(546, 357);
            this.comboBoxRealizador.Name = "comboBoxRealizador";
            this.comboBoxRealizador.Size = new System.Drawing.Size(240, 23);
            this.comboBoxRealizador.TabIndex = 22;
            this.myToolTip.SetToolTip(this.comboBoxRealizador, "Escolha um nome da lista ou digite um novo e clique em +.");
            // 
            // btAddRealizador
            // 
            this.btAddRealizador.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAddRealizador.Location = new System.Drawing.Point(794, 353);
            this.btAddRealizador.Name = "btAddRealizador";
            this.btAddRealizador.Size = new System.Drawing.Size(30, 30);
            this.btAddRealizador.TabIndex = 23;
            this.myToolTip.SetToolTip(this.btAddRealizador, "Adiciona o nome digitado à lista.");
            this.btAddRealizador.Click += new System.EventHandler(this.btAddRealizador_Click);
            // 
            // btRemoveRealizador
            // 
            this.btRemoveRealizador.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRemoveRealizador.Location = new System.Drawing.Point(830, 353);
            this.btRemoveRealizador.Name = "btRemoveRealizador";
            this.btRemoveRealizador.Size = new System.Drawing.Size(30, 30);
            this.btRemoveRealizador.TabIndex = 24;
            this.myToolTip.SetToolTip(this.btRemoveRealizador, "Remove o nome escolhido da lista.");
            this.btRemoveRealizador.Click += new System.EventHandler(this.btRemoveRealizador_Click);
            // 
            // labelSolicitante
            // 
            this.labelSolicitante.AutoSize = true;
            this.labelSolicitante.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSolicitante.ForeColor = System.Drawing.Color.White;
            this.labelSolicitante.Location = new System.Drawing.Point(446, 397);
            this.labelSolicitante.Name = "labelSolicitante";
            this.labelSolicitante.Text = "Solicitante";
            // 
            // comboBoxSolicitante
            // 
            this.comboBoxSolicitante.BackColor = System.Drawing.Color.FromArgb(60, 60, 80);
            this.comboBoxSolicitante.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxSolicitante.Font = new System.Drawing.Font("Arial", 9F);
            this.comboBoxSolicitante.ForeColor = System.Drawing.Color.White;
            this.comboBoxSolicitante.Location = new System.Drawing.Point(546, 393);
            this.comboBoxSolicitante.Name = "comboBoxSolicitante";
            this.comboBoxSolicitante.Size = new System.Drawing.Size(240, 23);
            this.comboBoxSolicitante.TabIndex = 25;
            this.myToolTip.SetToolTip(this.comboBoxSolicitante, "Escolha um nome da lista ou digite um novo e clique em +.");
            // 
            // btAddSolicitante
            // 
            this.btAddSolicitante.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAddSolicitante.Location = new System.Drawing.Point(794, 389);
            this.btAddSolicitante.Name = "btAddSolicitante";
            this.btAddSolicitante.Size = new System.Drawing.Size(30, 30);
            this.btAddSolicitante.TabIndex = 26;
            this.myToolTip.SetToolTip(this.btAddSolicitante, "Adiciona o nome digitado à lista.");
            this.btAddSolicitante.Click += new System.EventHandler(this.btAddSolicitante_Click);
            // 
            // btRemoveSolicitante
            // 
            this.btRemoveSolicitante.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRemoveSolicitante.Location = new System.Drawing.Point(830, 389);
            this.btRemoveSolicitante.Name = "btRemoveSolicitante";
            this.btRemoveSolicitante.Size = new System.Drawing.Size(30, 30);
            this.btRemoveSolicitante.TabIndex = 27;
            this.myToolTip.SetToolTip(this.btRemoveSolicitante, "Remove o nome escolhido da lista.");
            this.btRemoveSolicitante.Click += new System.EventHandler(this.btRemoveSolicitante_Click);
            // 
            // btIniciarExame
            // 
            this.btIniciarExame.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btIniciarExame.Location = new System.Drawing.Point(446, 434);
            this.btIniciarExame.Name = "btIniciarExame";
            this.btIniciarExame.Size = new System.Drawing.Size(418, 36);
            this.btIniciarExame.TabIndex = 28;
            this.myToolTip.SetToolTip(this.btIniciarExame, "Cria o exame para o paciente selecionado e inicia a calibração.");
            this.btIniciarExame.Click += new System.EventHandler(this.btIniciarExame_Click);
            // 
            // rodape1
            // 
            this.rodape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rodape1.Location = new System.Drawing.Point(12, 568);
            this.rodape1.Name = "rodape1";
            this.rodape1.Size = new System.Drawing.Size(852, 37);
            this.rodape1.TabIndex = 29;
            // 
            // FormPacientes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 90);
            this.ClientSize = new System.Drawing.Size(876, 617);
            this.Controls.Add(this.labelBusca);
            this.Controls.Add(this.txtBoxBusca);
            this.Controls.Add(this.dataGridViewPacientes);
            this.Controls.Add(this.labelNome);
            this.Controls.Add(this.txtBoxNome);
            this.Controls.Add(this.labelDataNascimento);
            this.Controls.Add(this.dateTimePickerNascimento);
            this.Controls.Add(this.labelSexo);
            this.Controls.Add(this.comboBoxSexo);
            this.Controls.Add(this.labelCpf);
            this.Controls.Add(this.txtBoxCpf);
            this.Controls.Add(this.labelTelefone);
            this.Controls.Add(this.txtBoxTelefone);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.txtBoxEmail);
            this.Controls.Add(this.labelCidade);
            this.Controls.Add(this.txtBoxCidade);
            this.Controls.Add(this.labelEstado);
            this.Controls.Add(this.txtBoxEstado);
            this.Controls.Add(this.labelPeso);
            this.Controls.Add(this.numericUpDownPeso);
            this.Controls.Add(this.labelAltura);
            this.Controls.Add(this.numericUpDownAltura);
            this.Controls.Add(this.labelHistoriaClinica);
            this.Controls.Add(this.txtBoxHistoriaClinica);
            this.Controls.Add(this.btCadastrar);
            this.Controls.Add(this.btSalvar);
            this.Controls.Add(this.btExcluirPaciente);
            this.Controls.Add(this.labelExames);
            this.Controls.Add(this.dataGridViewExames);
            this.Controls.Add(this.btVisualizar);
            this.Controls.Add(this.btRelatorio);
            this.Controls.Add(this.btExportar);
            this.Controls.Add(this.btExcluirExame);
            this.Controls.Add(this.labelNovoExame);
            this.Controls.Add(this.labelTipoExame);
            this.Controls.Add(this.comboBoxTipoExame);
            this.Controls.Add(this.labelRealizador);
            this.Controls.Add(this.comboBoxRealizador);
            this.Controls.Add(this.btAddRealizador);
            this.Controls.Add(this.btRemoveRealizador);
            this.Controls.Add(this.labelSolicitante);
            this.Controls.Add(this.comboBoxSolicitante);
            this.Controls.Add(this.btAddSolicitante);
            this.Controls.Add(this.btRemoveSolicitante);
            this.Controls.Add(this.btIniciarExame);
            this.Controls.Add(this.rodape1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormPacientes";
            this.Text = "FormPacientes";
            this.Load += new System.EventHandler(this.FormPacientes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPacientes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAltura)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExames)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelBusca;
        private System.Windows.Forms.TextBox txtBoxBusca;
        private System.Windows.Forms.DataGridView dataGridViewPacientes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdPaciente;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNome;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataNascimento;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCpf;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTelefone;
        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.TextBox txtBoxNome;
        private System.Windows.Forms.Label labelDataNascimento;
        private System.Windows.Forms.DateTimePicker dateTimePickerNascimento;
        private System.Windows.Forms.Label labelSexo;
        private System.Windows.Forms.ComboBox comboBoxSexo;
        private System.Windows.Forms.Label labelCpf;
        private System.Windows.Forms.TextBox txtBoxCpf;
        private System.Windows.Forms.Label labelTelefone;
        private System.Windows.Forms.TextBox txtBoxTelefone;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox txtBoxEmail;
        private System.Windows.Forms.Label labelCidade;
        private System.Windows.Forms.TextBox txtBoxCidade;
        private System.Windows.Forms.Label labelEstado;
        private System.Windows.Forms.TextBox txtBoxEstado;
        private System.Windows.Forms.Label labelPeso;
        private System.Windows.Forms.NumericUpDown numericUpDownPeso;
        private System.Windows.Forms.Label labelAltura;
        private System.Windows.Forms.NumericUpDown numericUpDownAltura;
        private System.Windows.Forms.Label labelHistoriaClinica;
        private System.Windows.Forms.TextBox txtBoxHistoriaClinica;
        private TelreVex.Controller.Botao btCadastrar;
        private TelreVex.Controller.Botao btSalvar;
        private TelreVex.Controller.Botao btExcluirPaciente;
        private System.Windows.Forms.Label labelExames;
        private System.Windows.Forms.DataGridView dataGridViewExames;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdExame;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTipoExame;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataExame;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRealizador;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSolicitante;
        private TelreVex.Controller.Botao btVisualizar;
        private TelreVex.Controller.Botao btRelatorio;
        private TelreVex.Controller.Botao btExportar;
        private TelreVex.Controller.Botao btExcluirExame;
        private System.Windows.Forms.Label labelNovoExame;
        private System.Windows.Forms.Label labelTipoExame;
        private System.Windows.Forms.ComboBox comboBoxTipoExame;
        private System.Windows.Forms.Label labelRealizador;
        private System.Windows.Forms.ComboBox comboBoxRealizador;
        private TelreVex.Controller.Botao btAddRealizador;
        private TelreVex.Controller.Botao btRemoveRealizador;
        private System.Windows.Forms.Label labelSolicitante;
        private System.Windows.Forms.ComboBox comboBoxSolicitante;
        private TelreVex.Controller.Botao btAddSolicitante;
        private TelreVex.Controller.Botao btRemoveSolicitante;
        private TelreVex.Controller.Botao btIniciarExame;
        private Rodape rodape1;
        private System.Windows.Forms.ToolTip myToolTip;
    }
}
