/*
 * Main window of the program. The left menu buttons open child forms inside panelDesktop through
 * OpenChildForm. A family of ViewMenu methods sets which buttons are enabled at each stage: start,
 * patients, calibration, monitoring, report and viewer. Events raised by the child forms advance
 * that stage. idExame, idPaciente and tipoExame are filled in by the patient form's events and
 * read by every later button. Static state owned by other classes decides whether screens may
 * open: FormMonitoramento.isRecording, Exame.ProvasFinalizadasAldara and the rotinas lists. Load
 * runs configuration loading, a stored-address check, a serial-number prompt and an optional file
 * open, in that order.
 */
using PdfSharpCore.Drawing;
using TelreVex.Controller;
using TelreVex.Model;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace TelreVex.View
{
    public partial class TelaAldara : Form
    {
        /// <summary>
        /// The child form currently hosted in panelDesktop. OpenChildForm closes it before hosting
        /// the next one, and the return paths close it before calling Reset. It is null until the
        /// first screen opens.
        /// </summary>
        private Form activeForm;
        /// <summary>
        /// The highlighted menu button of the active screen. Click handlers compare against it so
        /// that clicking the screen already shown does nothing. Reset sets it back to null.
        /// </summary>
        private Button currentButton;
        /// <summary>
        /// Set only by the file constructor. Load opens it once the form handle exists; it stays
        /// null for the default constructor.
        /// </summary>
        private string fileNameToOpen;
        /// <summary>
        /// The exam and patient ids stay 0 until a FormPacientes event sets them. They are then
        /// passed to calibration, monitoring, analysis, report, viewer and configuration forms.
        /// </summary>
        private int idExame;
        private int idPaciente;
        /// <summary>
        /// An empty string means no exam is in progress. "Aldara" or "E-Hit" selects which forms
        /// the buttons open. Every comparison is an exact, case-sensitive string.Equals.
        /// </summary>
        private string tipoExame = "";

        /// <summary>
        /// Startup without a file. It runs the same steps as the other constructor, minus storing
        /// the file name.
        /// </summary>
        public TelaAldara()
        {
            InitializeComponent();
            this.btReturn.Visible = false; //Deixa invisivel o botão de retornar
            this.Text = "TELREVEX " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); //Pega a versão do sistema diretamente dos metadados.

            // Lets this form use a transparent BackColor. The logos in panelDesktop set BackColor
            // to Transparent over the painted gradient.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // panelDesktop is docked to Fill and its gradient depends on its width and height.
            // Invalidating it on each resize repaints the whole panel, not just the newly exposed
            // strips.
            Resize += TelaAldara_Resize;

            //Muda a cor do sistema
            SelectThemeColor();
        }

        /// <summary>
        /// Startup with a path, for example a file handed to the program when it is launched.
        /// </summary>
        public TelaAldara(string fileNameToOpen)
        {
            InitializeComponent();
            this.btReturn.Visible = false; //Deixa invisivel o botão de retornar
            this.Text = "TELREVEX " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); //Pega a versão do sistema diretamente dos metadados.

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Resize += TelaAldara_Resize;

            //Muda a cor do sistema
            SelectThemeColor();

            // Only stored here. Opening it calls Invoke inside ViewMenuIVDFromFile, and Invoke
            // needs the window handle, which Load already has.
            this.fileNameToOpen = fileNameToOpen;
        }

        private void TelaAldara_Resize(object sender, EventArgs e)
        {
            panelDesktop.Invalidate();
        }

        /// <summary>
        /// Steps run in a fixed order. All buttons except Abrir are disabled, then the stored
        /// address is checked and may enable the start menu. Next the serial number is checked,
        /// which may close the form. A file from the command line is opened last.
        /// </summary>
        private void TelaAldara_Load(object sender, EventArgs e)
        {
            this.labelTitulo.Text = "Início";
            // Centers the title in the bar. With a bar 876 wide and a label 57 wide, Left = 438 −
            // 28 = 410.
            this.labelTitulo.Left = (this.panelBarraTitulo.Width / 2) - (this.labelTitulo.Width / 2);

            //Desabilita os botões na barra
            BtPacientes.Enabled = false;
            BtTelaCalibracao.Enabled = false;
            btTelaMonitoramento.Enabled = false;
            btTelaAnalise.Enabled = false;
            btRelatorio.Enabled = false;
            btVisualizador.Enabled = false;
            btTelaConfiguracoes.Enabled = false;
            // Until the address check below calls ViewMenuInicio, "Abrir exame" is the only usable
            // menu button.
            btAbrir.Enabled = true;

            ConfiguracoesAvine ch = new ConfiguracoesAvine(); //abre as configurações do Avine
            ch.CarregaAvine(); //carrega as configurações do Avine
            // Source of the stored values read here and in SelectThemeColor: GetME, SetME,
            // GetMySerial and GetThemeColor.
            ConfiguracoesSistema cm = new ConfiguracoesSistema();
            // An exception while listing adapters propagates out of GetEnderecoMAC1 and out of
            // Load.
            string EMhardware = GetEnderecoMAC1();
            string ex = "";
            string em = "";

            //Verifica se é a primeira vez que o computador acessa o banco de dados
            if (!string.Equals(cm.GetME(), "") && cm != null)
            {
                ex = cm.GetME();

                // Reverses the encoding applied below. Each stored character has 1127 subtracted
                // from its code point. A stored code point of 1192 becomes 65, which is 'A'.
                // ConvertFromUtf32 throws for a result below zero or in the surrogate range.
                for (int i = 0; i < ex.Length; i++)
                {

                    int a = ex[i];
                    int o = (a - 1127);
                    em += char.ConvertFromUtf32(o);
                }
            }

            // No stored value yet counts as the first run. The current address is encoded, saved,
            // and the start menu is enabled without any comparison.
            if (string.Equals(ex, ""))
            {
                string enc = "";
                // Each character's code point is raised by 1127. '0' (48) becomes 1175 and 'A'
                // (65) becomes 1192. The shifted characters are concatenated in the same order.
                for (int i = 0; i < EMhardware.Length; i++)
                {
                    int a = EMhardware[i];
                    int o = (a + 1127);
                    enc += char.ConvertFromUtf32(o);
                }

                // Later launches decode this value and compare it with the address read at that
                // time.
                cm.SetME(enc);

                ViewMenuInicio();
            }
            else if (em != EMhardware)
            {
                // On a mismatch only this message appears. ViewMenuInicio is not called, so only
                // Abrir stays enabled. Load still goes on to the serial and file steps.
                MessageBox.Show("Alteração de hardware detectada. Entre em contato com a fabricante.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The decoded value equals the current address, so the normal start menu is
                // enabled.
                ViewMenuInicio();
            }
            // An empty serial forces the dialog. Any result other than DialogResult.Yes, including
            // closing the dialog, ends the application.
            if (string.Equals(cm.GetMySerial(), "") && cm != null)
            {
                FormSetSerialNumber form = new FormSetSerialNumber();
                if (form.ShowDialog() != DialogResult.Yes)
                {
                    MessageBox.Show("O cadastro do número de série é obrigatória. O aplicativo será encerrado", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Close raises FormClosing. TelaAldara_FormClosing handles it and terminates
                    // every process named TelreVex.
                    Close();
                    Dispose();
                }
            }

            // A file passed on the command line is opened only if its name ends in "FENLEDOR",
            // compared case-insensitively. Any other path is ignored without a message.
            if (fileNameToOpen != null)
            {
                if (fileNameToOpen.EndsWith("FENLEDOR", StringComparison.OrdinalIgnoreCase))
                {
                    // The viewer is built from the file path alone, with no exam or patient ids.
                    // ViewMenuIVDFromFile therefore leaves Relatório disabled.
                    OpenChildForm(new FormVisualizador(fileNameToOpen), btVisualizador);
                    ViewMenuIVDFromFile();
                }
            }

        }
        /// <summary>
        /// Returns the physical address text of the first adapter whose address string is not
        /// empty. Adapters are visited in the order GetAllNetworkInterfaces returns them. The
        /// result is an empty string when no adapter yields one.
        /// </summary>
        public string GetEnderecoMAC1()
        {
            try
            {
                NetworkInterface[] nicAdapters = NetworkInterface.GetAllNetworkInterfaces();

                String macAddresses = String.Empty;

                foreach (NetworkInterface adapter in nicAdapters)
                {
                    // Once macAddresses is filled, the remaining adapters are skipped. An adapter
                    // with an empty address leaves it empty, so the next adapter is tried.
                    if (macAddresses == String.Empty)
                    {
                        IPInterfaceProperties properties = adapter.GetIPProperties();
                        macAddresses = adapter.GetPhysicalAddress().ToString();
                    }
                }
                return macAddresses;
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Start-state menu: Pacientes, Configurações and Abrir exame are enabled, and everything
        /// else is disabled.
        /// </summary>
        private void ViewMenuInicio()
        {
            // Invoke runs the lambda on the thread that owns the form. The same pattern in every
            // ViewMenu and child-event handler makes them correct whichever thread raises them.
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = true;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = false;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = true;
                btAbrir.Enabled = true;
            }));
        }

        /// <summary>
        /// Reads the stored theme color. It is published through the static
        /// ThemeColor.PrimaryColor, and SecondaryColor is derived from it with
        /// ChangeColorBrightness and factor −0.25. ActivateButton reads both later. The title bar,
        /// logo panel and return button are recolored here.
        /// </summary>
        private void SelectThemeColor()
        {
            ConfiguracoesSistema config = new ConfiguracoesSistema();
            Color primaryColor = config.GetThemeColor();

            ThemeColor.PrimaryColor = primaryColor;
            ThemeColor.SecondaryColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.25);

            panelBarraTitulo.BackColor = primaryColor;
            panelLogo.BackColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.25);

            btReturn.text = "Esquerda";
            btReturn.MainColor = ThemeColor.SecondaryColor;
        }

        /// <summary>
        /// A null sender changes nothing, and so does clicking the button that is already current.
        /// Otherwise every menu button is restored to its default look first. Then the sender gets
        /// the theme color and a 10pt font, and the return button becomes visible.
        /// </summary>
        private void ActivateButton(Object btnSender)
        {
            if (btnSender != null)
            {
                if (currentButton != (Button)btnSender)
                {
                    DisableButton();
                    currentButton = (Button)btnSender;
                    currentButton.BackColor = ThemeColor.PrimaryColor;
                    currentButton.ForeColor = Color.White;
                    currentButton.Font = new System.Drawing.Font("Arial", 10F);
                    panelBarraTitulo.BackColor = ThemeColor.PrimaryColor;
                    panelLogo.BackColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.25);
                    btReturn.Visible = true;
                }
            }
        }

        /// <summary>
        /// Restores the designer look: background 58,58,78, Gainsboro text and Arial 8.75. The test
        /// is an exact type match, so panelLogo and any Button subclass inside panelMenu are left
        /// alone.
        /// </summary>
        private void DisableButton()
        {
            foreach (Control previousBtn in panelMenu.Controls)
            {
                if (previousBtn.GetType() == typeof(Button))
                {
                    previousBtn.BackColor = Color.FromArgb(58, 58, 78);
                    previousBtn.ForeColor = Color.Gainsboro;
                    previousBtn.Font = new System.Drawing.Font("Arial", 8.75F);
                }
            }
        }

        /// <summary>
        /// The order matters. The previous child is closed first, and its FormClosing handler may
        /// run Reset. Only then is the new button highlighted. TopLevel must be false before the
        /// form is added to panelDesktop.Controls, because WinForms rejects adding a top-level form
        /// as a child. The title then takes the child's Text and is re-centered.
        /// </summary>
        private void OpenChildForm(Form childForm, object btnSender)
        {
            if (activeForm != null)
                activeForm.Close();
            ActivateButton(btnSender);
            activeForm = childForm;
            childForm.TopLevel = false;
            childForm.FormBorderStyle = FormBorderStyle.None;
            childForm.Dock = DockStyle.Fill;
            panelDesktop.Controls.Add(childForm);
            panelDesktop.Tag = childForm;
            childForm.BringToFront();
            childForm.Show();
            labelTitulo.Text = childForm.Text;
            labelTitulo.Left = (panelBarraTitulo.Width / 2) - (labelTitulo.Width / 2);
        }

        ///////////////////////////////
        /// Abre a aba de Pacientes ///
        ///////////////////////////////
        ///
        private void BtPacientes_Click(object sender, EventArgs e)
        {
            // tipoExame is cleared after the patient form is open, so any exam type left from a
            // previous exam no longer steers the other buttons.
            AbreFormPacientes(sender);
            tipoExame = "";
        }
        private void AbreFormPacientes(object sender)
        {
            // Resets the static completion flags of both acquisition classes, so a new exam starts
            // uncalibrated.
            AquisicaoSerial.calibracaoFinalizada = false;
            AquisicaoSerialAldara.calibracaoFinalizada = false;
            FormPacientes telaPacientes = new FormPacientes();
            OpenChildForm(telaPacientes, sender);
            // Subscribing after OpenChildForm is enough, because these events fire only on later
            // user actions inside the patient form.
            telaPacientes.ExameIniciado += FormPacientes_ExameIniciado;
            telaPacientes.ViewIniciada += FormPacientes_AbreVisualizador;
            telaPacientes.AbreRelatorio += FormPacientes_AbreRelatorio;
            ViewMenuInicio();
        }
        /// <summary>
        /// Opens the report for a past exam chosen in the patient list. The ids come from the event
        /// arguments; this.idExame and this.idPaciente are not changed.
        /// </summary>
        private void FormPacientes_AbreRelatorio(object source, EventArgs e, string tipoExame, int idPaciente, int idExame)
        {
            FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
            OpenChildForm(relatorio, btRelatorio);
            ViewMenuRelatorio();
        }
        /// <summary>
        /// Report-state menu: only Pacientes and Relatório are enabled.
        /// </summary>
        private void ViewMenuRelatorio()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = true;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = true;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = false;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// The argument order here is (idExame, idPaciente), which differs from AbreRelatorio's
        /// (idPaciente, idExame). The ids are stored first, so later buttons reuse them.
        /// </summary>
        private void FormPacientes_ExameIniciado(object source, EventArgs e, int idExame, int idPaciente, string tipoExame)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            this.tipoExame = tipoExame;

            // tipoExame must match "Aldara" or "E-Hit" exactly, including case. Any other value
            // stores the ids but opens no screen.
            if (string.Equals(tipoExame, "Aldara"))
            {
                FormCalibracao formCalibracao = new FormCalibracao(idExame, idPaciente);
                formCalibracao.CalibracaoCompleta += FormCalibracaoAldara_CalibracaoCompleta;
                formCalibracao.CancelaCalib += FormCalibracaoAldara_CancelaCalib;
                OpenChildForm(formCalibracao, BtTelaCalibracao);
                ViewMenuCalibracaoAldara();
            }
            else if (string.Equals(tipoExame, "E-Hit"))
            {
                // The E-Hit calibration form receives only the patient id.
                FormCalibracaoHit formCalibracaoHit = new FormCalibracaoHit(idPaciente);
                formCalibracaoHit.CalibracaoCompleta += FormHit_CalibracaoCompleta;
                formCalibracaoHit.CalibracaoReset += FormHit_CalibracaoReset;
                OpenChildForm(formCalibracaoHit, BtTelaCalibracao);
                ViewMenuCalibracaoHit();
            }
        }
        /// <summary>
        /// Aldara calibration menu: Calibração and Configurações are enabled.
        /// </summary>
        private void ViewMenuCalibracaoAldara()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = true;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = false;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = true;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// E-Hit calibration menu: only Calibração is enabled.
        /// </summary>
        private void ViewMenuCalibracaoHit()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = true;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = false;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = false;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// Any tipoExame other than "Aldara" opens the E-Hit viewer, including an empty string.
        /// </summary>
        private void FormPacientes_AbreVisualizador(object source, EventArgs e, int idExame, int idPaciente, string tipoExame)
        {
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            this.tipoExame = tipoExame;

            if (string.Equals(tipoExame, "Aldara"))
            {
                OpenChildForm(new FormVisualizador(idExame, idPaciente), btVisualizador);
            }
            else
            {
                OpenChildForm(new FormVisualizadorHit(idExame, idPaciente), btVisualizador);
            }
            ViewMenuIVD();
        }

        /// <summary>
        /// Viewer menu for an exam from the database: Pacientes, Relatório and Visualizador are
        /// enabled.
        /// </summary>
        private void ViewMenuIVD()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = true;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = true;
                btVisualizador.Enabled = true;
                btTelaConfiguracoes.Enabled = false;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// Viewer menu for a file: the same as ViewMenuIVD but without Relatório, since no exam ids
        /// are known.
        /// </summary>
        private void ViewMenuIVDFromFile()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = true;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = false;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = false;
                btVisualizador.Enabled = true;
                btTelaConfiguracoes.Enabled = false;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// Only three buttons are changed. The rest keep whatever state the current ViewMenu call
        /// left.
        /// </summary>
        private void FormCalibracaoAldara_CancelaCalib(object source, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = true;
                btTelaMonitoramento.Enabled = false;
            }));
        }

        /// <summary>
        /// Completing calibration unlocks Monitoramento and locks Pacientes and Calibração.
        /// </summary>
        private void FormCalibracaoAldara_CalibracaoCompleta(object source, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = true;
            }));
        }
        /// <summary>
        /// Mirrors FormCalibracaoAldara_CancelaCalib for the E-Hit calibration form.
        /// </summary>
        private void FormHit_CalibracaoReset(object source, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = true;
                btTelaMonitoramento.Enabled = false;
            }));
        }

        /// <summary>
        /// Mirrors FormCalibracaoAldara_CalibracaoCompleta for the E-Hit calibration form.
        /// </summary>
        private void FormHit_CalibracaoCompleta(object source, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = true;
            }));
        }

        ////////////////////////////////
        /// Abre a tela de Calibração //
        ////////////////////////////////
        ///
        private void AbreCalibracaoAldara()
        {
            // Aldara calibration is allowed only with more than one monitor attached.
            Screen[] screens = Screen.AllScreens; //Verifica quantos monitores tem conectados
            if (screens.Length > 1)
            {
                FormCalibracao formCalibracao = new FormCalibracao(idExame, idPaciente);
                formCalibracao.CalibracaoCompleta += FormCalibracaoAldara_CalibracaoCompleta;
                formCalibracao.CancelaCalib += FormCalibracaoAldara_CancelaCalib;
                OpenChildForm(formCalibracao, BtTelaCalibracao);
                ViewMenuCalibracaoAldara();
            }
            else
            {
                MessageBox.Show("Antes de iniciar o exame você deve conectar uma tela secundária.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void BtTelaCalibracao_Click(object sender, EventArgs e)
        {
            // Reopening calibration while it is already the active screen is ignored. Only the
            // Aldara exam type reacts to this button.
            if (currentButton != BtTelaCalibracao)
            {
                if (string.Equals(tipoExame, "Aldara"))
                {
                    // With a null dictionary or zero finished tests, calibration opens directly.
                    // Only when Count > 0 does the user have to confirm discarding it.
                    if (Exame.ProvasFinalizadasAldara != null)
                    {
                        if (Exame.ProvasFinalizadasAldara.Count > 0)
                        {
                            if (MessageBox.Show("Ao iniciar uma nova calibração do sistema, a calibração antiga será perdida e o usuário deverá calibrar novamente. Deseja realmente continuar para uma nova calibração?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                AbreCalibracaoAldara();
                            }
                        }
                        else { AbreCalibracaoAldara(); }
                    }
                    else { AbreCalibracaoAldara(); }
                }
            }
        }

        //////////////////////////////////
        /// Abre a tela de Monitoramento //
        //////////////////////////////////
        private void BtTelaMonitoramento_Click(object sender, EventArgs e)
        {
            // Aldara monitoring requires a second screen, the same as Aldara calibration. E-Hit
            // monitoring opens with no screen check. Any other tipoExame does nothing.
            if (currentButton != btTelaMonitoramento)
            {
                if (string.Equals(tipoExame, "Aldara"))
                {
                    Screen[] screens = Screen.AllScreens; //Verifica quantos monitores tem conectados
                    if (screens.Length > 1)
                    {
                        FormMonitoramento formMonitoramento = new FormMonitoramento(idExame, idPaciente);
                        // ExameFinalizado leads to the report. Gravacao_Changed_Status toggles the
                        // menu while recording.
                        formMonitoramento.ExameFinalizado += FormMonitoramentoAldara_ExameFinalizado;
                        formMonitoramento.Gravacao_Changed_Status += FormMonitoramentoAldara_Gravacao_Changed_Status;
                        OpenChildForm(formMonitoramento, sender);
                        ViewMenuMonitoramentoAldara();
                    }
                    else
                    {
                        MessageBox.Show("Antes de iniciar o monitoramento você deve conectar uma tela secundária.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (string.Equals(tipoExame, "E-Hit"))
                {
                    FormMonitoramentoHit formMonitoramentoHit = new FormMonitoramentoHit(idExame, idPaciente);
                    formMonitoramentoHit.ExameFinalizado += FormHit_ExameFinalizado;
                    OpenChildForm(formMonitoramentoHit, sender);
                    ViewMenuMonitoramentoHit();
                }
            }
        }
        /// <summary>
        /// Aldara monitoring menu: everything except Pacientes, Visualizador and Abrir is enabled.
        /// </summary>
        private void ViewMenuMonitoramentoAldara()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = true;
                btTelaMonitoramento.Enabled = true;
                btTelaAnalise.Enabled = true;
                btRelatorio.Enabled = true;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = true;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// E-Hit monitoring menu: only Monitoramento is enabled.
        /// </summary>
        private void ViewMenuMonitoramentoHit()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                BtPacientes.Enabled = false;
                BtTelaCalibracao.Enabled = false;
                btTelaMonitoramento.Enabled = true;
                btTelaAnalise.Enabled = false;
                btRelatorio.Enabled = false;
                btVisualizador.Enabled = false;
                btTelaConfiguracoes.Enabled = false;
                btAbrir.Enabled = false;
            }));
        }
        /// <summary>
        /// While recording (true), Configurações, Calibração, Análise and Relatório are disabled.
        /// When recording stops (false), the same four are enabled again.
        /// </summary>
        private void FormMonitoramentoAldara_Gravacao_Changed_Status(object source, EventArgs e, bool status)
        {
            if (status == false)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btTelaConfiguracoes.Enabled = true;
                    BtTelaCalibracao.Enabled = true;
                    btTelaAnalise.Enabled = true;
                    btRelatorio.Enabled = true;
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btTelaConfiguracoes.Enabled = false;
                    BtTelaCalibracao.Enabled = false;
                    btTelaAnalise.Enabled = false;
                    btRelatorio.Enabled = false;
                }));
            }
        }

        /// <summary>
        /// Finishing a Aldara exam opens its report first and clears the test data afterwards. The
        /// report is built while the results are still present. tipoExame is cleared last so the
        /// report receives the exam type.
        /// </summary>
        private void FormMonitoramentoAldara_ExameFinalizado(object source, EventArgs e)
        {
            FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
            OpenChildForm(relatorio, btRelatorio);
            ViewMenuRelatorio();
            ClearProvasGeral();
            FormMonitoramento.provaAtual = null;
            tipoExame = "";
        }

        /// <summary>
        /// Reset does not close activeForm. The E-Hit monitoring form stays in panelDesktop until
        /// another screen replaces it.
        /// </summary>
        private void FormHit_ExameFinalizado(object source, EventArgs e)
        {
            Reset();
            ViewMenuInicio();
            tipoExame = "";
        }

        ///////////////////////////////////
        /// Abre a tela de Analíse de img //
        ///////////////////////////////////
        private void BtTelaAnalise_Click(object sender, EventArgs e)
        {
            // Analysis opens only for a Aldara exam that is not recording. A click in any other
            // state without recording does nothing.
            if (currentButton != btTelaAnalise && string.Equals(tipoExame, "Aldara") && FormMonitoramento.isRecording == false)
            {
                // FormAnalise takes no ids. Its ExameFinalizado leads to the same report-and-clear
                // sequence as monitoring.
                FormAnalise formAnalise = new FormAnalise();
                formAnalise.ExameFinalizado += FormAnaliseAldara_ExameFinalizado;
                OpenChildForm(formAnalise, sender);
            }
            else if (FormMonitoramento.isRecording == true)
            {
                MessageBox.Show("Termine ou reinicie a gravação atual para liberar a análise.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same sequence as FormMonitoramentoAldara_ExameFinalizado: the report is built before the
        /// test data and tipoExame are cleared.
        /// </summary>
        private void FormAnaliseAldara_ExameFinalizado(object source, EventArgs e)
        {
            FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
            OpenChildForm(relatorio, btRelatorio);
            ViewMenuRelatorio();
            ClearProvasGeral();
            FormMonitoramento.provaAtual = null;
            tipoExame = "";
        }


        /////////////////////////////////
        /// Abre a tela de Configurações /
        /////////////////////////////////
        private void BtTelaConfiguracoes_Click(object sender, EventArgs e)
        {
            // Opens in any state, with the current ids, which may still be 0.
            FormConfiguracoes formConfiguracoes = new FormConfiguracoes(idExame, idPaciente);
            formConfiguracoes.ThemeColor_Changed += FormConfiguracoes_ThemeColor_Changed;
            formConfiguracoes.FormClosing += FormConfiguracoes_FormClosing;
            OpenChildForm(formConfiguracoes, sender);
        }

        /// <summary>
        /// Runs whenever the settings form closes, including when OpenChildForm closes it to host
        /// another screen. With no exam, Reset and ViewMenuInicio run first. ActivateButton then
        /// highlights the new button because currentButton is now null. During an exam the menu is
        /// left untouched.
        /// </summary>
        private void FormConfiguracoes_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (string.Equals(tipoExame, ""))
            {
                Reset();
                ViewMenuInicio();
            }
        }

        /// <summary>
        /// Re-applies the new color to the shared ThemeColor and the chrome. The Configurações
        /// button is repainted with the new primary color because it stays the active button.
        /// </summary>
        private void FormConfiguracoes_ThemeColor_Changed(object source, EventArgs e)
        {
            SelectThemeColor();
            btTelaConfiguracoes.BackColor = ThemeColor.PrimaryColor;
            btTelaConfiguracoes.Invalidate();
            this.panelLogo.Invalidate();
            this.panelBarraTitulo.Invalidate();
        }

        /// <summary>
        /// Outside a Aldara exam, the report still opens whenever it is not already active and
        /// nothing is recording. This path serves reports opened from the patient list.
        /// </summary>
        private void btRelatorio_Click(object sender, EventArgs e)
        {
            // The first branch applies to Aldara when not recording. The third covers every other
            // tipoExame, as long as the report is not already showing.
            if (currentButton != btRelatorio && string.Equals(tipoExame, "Aldara") && FormMonitoramento.isRecording == false)
            {
                FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
                OpenChildForm(relatorio, btRelatorio);
            }
            else if (FormMonitoramento.isRecording == true)
            {
                MessageBox.Show("Termine ou reinicie a gravação atual para liberar o relatório.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (currentButton != btRelatorio)
            {
                FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
                OpenChildForm(relatorio, btRelatorio);
            }
        }

        /// <summary>
        /// Re-opens the viewer for the stored ids. The viewer type is chosen by tipoExame, as in
        /// FormPacientes_AbreVisualizador.
        /// </summary>
        private void btVisualizador_Click(object sender, EventArgs e)
        {
            if (currentButton != btVisualizador)
            {
                if (string.Equals(tipoExame, "Aldara"))
                    OpenChildForm(new FormVisualizador(idExame, idPaciente), btVisualizador);
                else
                    OpenChildForm(new FormVisualizadorHit(idExame, idPaciente), btVisualizador);

                ViewMenuIVD();
            }
        }

        /// <summary>
        /// The return button behaves according to tipoExame. An empty value resets immediately.
        /// "E-Hit" asks for confirmation. "Aldara" asks only when not recording, and is blocked
        /// while recording.
        /// </summary>
        private void btReturn_Click(object sender, EventArgs e)
        {
            //Garante que a página reset e vai para o inicio
            ///SE não tiver teste realizado apenas reseta a página
            if (string.Equals(tipoExame, ""))
            {

                // With no exam in progress, the hosted form is closed and the window returns to
                // the start state.
                if (activeForm != null)
                    activeForm.Close();

                Reset();
                ViewMenuInicio();
            }
            //Antes de finalizar o E-Hit o software verifica com o usuário
            else if (string.Equals(tipoExame, "E-Hit"))
            {

                if (MessageBox.Show("O exame será finalizado. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {

                    if (activeForm != null)
                        activeForm.Close();

                    Reset();
                    ViewMenuInicio();
                }
            }
            //Se o exame for o aldara pergunta se quer finalizar e se tiver algum teste feito completo redireciona para o relatório.
            else if (string.Equals(tipoExame, "Aldara") && FormMonitoramento.isRecording == false)
            {
                if (MessageBox.Show("O exame será finalizado. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Reset runs before the report opens, so currentButton is null and
                    // OpenChildForm highlights Relatório.
                    if (activeForm != null)
                        activeForm.Close();
                    Reset();

                    // A non-null dictionary, even an empty one, leads to the report and then to
                    // clearing. That null check is what ClearProvasGeral needs.
                    if (Exame.ProvasFinalizadasAldara != null)
                    {
                        FormRelatorio relatorio = new FormRelatorio(idPaciente, idExame, tipoExame);
                        OpenChildForm(relatorio, btRelatorio);
                        ViewMenuRelatorio();
                        ClearProvasGeral();
                        FormMonitoramento.provaAtual = null;
                        tipoExame = "";
                    }
                    else
                    {
                        ViewMenuInicio();
                    }

                }
            }
            else if (string.Equals(tipoExame, "Aldara") && FormMonitoramento.isRecording == true)
            {
                MessageBox.Show("Finalize ou reinicie a gravação para continuar.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            //setva todas as outras ações (Que são inecessárias) mas uma forma de proteger o código.
            else
            {
                // Any other tipoExame value is handled like an empty one.
                if (activeForm != null)
                    activeForm.Close();
                Reset();
                ViewMenuInicio();
            }
        }

        /// <summary>
        /// Restores only the visual start state: button colors, title, theme, highlight and
        /// return-button visibility. It does not close activeForm or change which buttons are
        /// enabled. Callers follow it with ViewMenuInicio.
        /// </summary>
        private void Reset()
        {
            DisableButton();
            labelTitulo.Text = "Início";
            labelTitulo.Left = (panelBarraTitulo.Width / 2) - (labelTitulo.Width / 2);
            SelectThemeColor();
            currentButton = null;
            btReturn.Visible = false;
        }

        /// <summary>
        /// Empties the static rotinas lists of the eight test classes. It then asks each finished
        /// Prova to clear itself and replaces the dictionary with a new empty one. Afterwards the
        /// Count &gt; 0 check in BtTelaCalibracao_Click sees zero.
        /// </summary>
        private void ClearProvasGeral()
        {
            NistagmoEspontaneo.rotinas.Clear();
            NistagmoSemiEspontaneo.rotinas.Clear();
            MovimentosSacadicos.rotinas.Clear();
            RastreioPendular.rotinas.Clear();
            RastreioOptocinetico.rotinas.Clear();
            Prpd.rotinas.Clear();
            Calorica.rotinas.Clear();
            CaloricaGelada.rotinas.Clear();
            // ProvasFinalizadasAldara must be non-null here, or the loop throws.
            foreach (var item in Exame.ProvasFinalizadasAldara)
            {
                item.Value.ClearGeral();
            }

            FormMonitoramento.provaAtual = null;
            Exame.ProvasFinalizadasAldara = new System.Collections.Generic.Dictionary<string, Prova>();
        }

        /// <summary>
        /// Paints two gradient halves. On a panel 876 wide, the left rectangle spans 0–438 with a
        /// forward diagonal. The right one starts at 438 with the full width as its size and a
        /// backward diagonal; the part past the edge is clipped. The second color has alpha 100, so
        /// it blends with the panel's BackColor.
        /// </summary>
        private void panelDesktop_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            LinearGradientBrush brush = new LinearGradientBrush(new RectangleF(new PointF(0, 0), new SizeF(panelDesktop.Width / 2f, panelDesktop.Height)),
                                                                                 Color.FromArgb(40, 40, 60), //Cor Preta
                                                                                 Color.FromArgb(100, 150, 150, 170), //Cor Branca
                                                                                 LinearGradientMode.ForwardDiagonal);

            e.Graphics.FillRectangle(brush, new RectangleF(new PointF(0, 0), new SizeF(panelDesktop.Width / 2f, panelDesktop.Height)));

            LinearGradientBrush brush2 = new LinearGradientBrush(new RectangleF(new PointF(panelDesktop.Width / 2f, 0), new SizeF(panelDesktop.Width, panelDesktop.Height)),
                                                                                Color.FromArgb(40, 40, 60), //Cor Preta
                                                                                Color.FromArgb(100, 150, 150, 170), //Cor Branca
                                                                                LinearGradientMode.BackwardDiagonal);

            e.Graphics.FillRectangle(brush2, new RectangleF(new PointF(panelDesktop.Width / 2f, 0), new SizeF(panelDesktop.Width, panelDesktop.Height)));
        }

        /// <summary>
        /// The filter lists only files with the FENLEDOR extension. Cancelling the dialog leaves
        /// the current screen and menu unchanged.
        /// </summary>
        private void BtAbrir_Click(object sender, EventArgs e)
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog
            {
                Filter = "FENLEDOR files(*.FENLEDOR) | *.FENLEDOR"
            };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The same path as a file given at startup: the viewer is built from the path and
                // the file-view menu is applied.
                OpenChildForm(new FormVisualizador(saveFileDialog.FileName), btVisualizador);
                ViewMenuIVDFromFile();
            }
        }

        private void TelaAldara_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Every process named "TelreVex" is terminated, this one included, so the closing
                // path ends here. Any background threads or other open instances end with it. Work
                // that must run on shutdown has to happen before this loop.
                Process[] process = Process.GetProcessesByName("TelreVex");
                foreach (var p in process)
                {
                    p.Kill();
                }
            }
            catch(Exception em)
            {
                // An exception from GetProcessesByName or Kill ends the loop at that point. The
                // remaining processes in the array are not terminated, and the message is shown
                // instead.
                MessageBox.Show(em.Message);
            }
        }
    }

}
