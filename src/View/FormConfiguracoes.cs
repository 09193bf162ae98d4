/*
 * Lets the user view and change exam settings, the screen size, the theme color and an Avine
 * on/off flag. On Load the form scales the Avine image, applies the theme colors and copies the
 * stored values from the three settings objects into the controls. Salvar compares every control
 * with the stored values and, after a confirmation, deletes the recorded results and clears the
 * in-memory routines of each test whose settings changed before writing the new values. The
 * caloric order is set by dragging one list item onto the other, which swaps them. The color
 * button and the Avine checkbox write their settings immediately, outside Salvar, and the color
 * change is announced to other forms through ThemeColor_Changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.DAO;
using TelreVex.Model;

namespace TelreVex.View
{
    public partial class FormConfiguracoes : Form
    {
        /// <summary>
        /// Used only to pick which stored test results ExcluirProvaExame deletes when a test's
        /// settings change.
        /// </summary>
        private int idExame;
        private int idPaciente;
        /// <summary>
        /// Drag state for the caloric order list: MouseDown sets _dragging and index1, MouseUp
        /// reads index2 and swaps the items, and all three are reset after every mouse release.
        /// </summary>
        private bool _dragging = false;
        private int index1 = 0, index2 = 0;
        /// <summary>
        /// Created together with the form. CarregaDados reads them into the controls, and Salvar
        /// and the event handlers write back through them.
        /// </summary>
        private ConfiguracoesAldara configuracoesAldara = new ConfiguracoesAldara();
        private ConfiguracoesSistema configuracoesSistema = new ConfiguracoesSistema();
        private ConfiguracoesAvine configuracoesAvine = new ConfiguracoesAvine();
        /// <summary>
        /// Built once on Load at the picture box size, then drawn by pcbAvine_Paint on every
        /// repaint.
        /// </summary>
        private Bitmap bitmapAvine;

        public delegate void CorAlterada(object source, EventArgs e);
        /// <summary>
        /// Raised after the primary color changes so that forms holding this instance can re-theme
        /// themselves.
        /// </summary>
        public event CorAlterada ThemeColor_Changed;

        /// <summary>
        /// Raises the event only when a handler is subscribed, passing this form as the source. The
        /// null check avoids a NullReferenceException when nothing is subscribed.
        /// </summary>
        public virtual void OnThemeColorChanged(EventArgs e)
        {
            if (ThemeColor_Changed != null)
                ThemeColor_Changed(this, e);
        }

        public FormConfiguracoes (int idExame, int idPaciente)
        {
            InitializeComponent();
            this.Text = "Configurações";
            this.idExame = idExame;
            this.idPaciente = idPaciente;
            // The panel is anchored on all four sides, so it grows with the form, but its rounded
            // background exists only in PanelConfig_Paint. Invalidating it on resize redraws that
            // shape at the new size.
            this.Resize += FormConfiguracoes_Resize;
        }

        private void FormConfiguracoes_Resize(object sender, EventArgs e)
        {
            panelConfig.Invalidate();
        }

        private void FormConfiguracoes_Load(object sender, EventArgs e)
        {
            // The Bitmap(Image, width, height) constructor scales the file to the 102x74 picture
            // box, so pcbAvine_Paint can draw it at the origin without any scaling.
            bitmapAvine = new Bitmap(Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "imagens", "AvineCinza2.png")), pcbAvine.Width, pcbAvine.Height);

            LoadTheme();
            CarregaDados();
        }
        private void LoadTheme()
        {
            // 78,78,98 is the same color PanelConfig_Paint fills the rounded panel with, so the
            // labels blend into it. The form's own 70,70,90 stays visible only around the panel's
            // corners.
            label1.BackColor = Color.FromArgb(78, 78, 98);
            label2.BackColor = Color.FromArgb(78, 78, 98);
            label3.BackColor = Color.FromArgb(78, 78, 98);
            label4.BackColor = Color.FromArgb(78, 78, 98);
            label5.BackColor = Color.FromArgb(78, 78, 98);
            label6.BackColor = Color.FromArgb(78, 78, 98);
            label7.BackColor = Color.FromArgb(78, 78, 98);
            label8.BackColor = Color.FromArgb(78, 78, 98);
            label9.BackColor = Color.FromArgb(78, 78, 98);
            label10.BackColor = Color.FromArgb(78, 78, 98);
            label11.BackColor = Color.FromArgb(78, 78, 98);
            label12.BackColor = Color.FromArgb(78, 78, 98);
            label13.BackColor = Color.FromArgb(78, 78, 98);
            label15.BackColor = Color.FromArgb(78, 78, 98);
            label16.BackColor = Color.FromArgb(78, 78, 98);
            label17.BackColor = Color.FromArgb(78, 78, 98);
            label18.BackColor = Color.FromArgb(78, 78, 98);
            label19.BackColor = Color.FromArgb(78, 78, 98);
            label20.BackColor = Color.FromArgb(78, 78, 98);
            label21.BackColor = Color.FromArgb(78, 78, 98);
            label22.BackColor = Color.FromArgb(78, 78, 98);
            label23.BackColor = Color.FromArgb(78, 78, 98);
            label24.BackColor = Color.FromArgb(78, 78, 98);
            label25.BackColor = Color.FromArgb(78, 78, 98);
            label26.BackColor = Color.FromArgb(78, 78, 98);
            label27.BackColor = Color.FromArgb(78, 78, 98);
            label28.BackColor = Color.FromArgb(78, 78, 98);

            checkBoxAmplitude2Opto.BackColor = Color.FromArgb(78, 78, 98);
            checkBoxAmplitude2Pendular.BackColor = Color.FromArgb(78, 78, 98);

            btSalvar.BackColor = Color.FromArgb(78, 78, 98);
            // Each button reads MainColor from ThemeColor.PrimaryColor here. Because
            // btAlterarCor_Click calls LoadTheme again after changing that color, the buttons pick
            // up the new one.
            btSalvar.MainColor = ThemeColor.PrimaryColor;
            btSalvar.text = "Salvar";

            btCancelar.BackColor = Color.FromArgb(78, 78, 98);
            btCancelar.MainColor = ThemeColor.PrimaryColor;
            btCancelar.text = "Cancelar";

            btAlterarCor.BackColor = Color.FromArgb(78, 78, 98);
            btAlterarCor.MainColor = ThemeColor.PrimaryColor;
            btAlterarCor.text = "Alterar Cor";

            btAlterarCabecalho.BackColor = Color.FromArgb(78, 78, 98);
            btAlterarCabecalho.text = "Alterar";
            btAlterarCabecalho.MainColor = ThemeColor.PrimaryColor;

            // The Invalidate calls queue repaints so that controls already on screen show the new
            // colors.
            panelConfig.Invalidate();

            btSalvar.Invalidate();
            btCancelar.Invalidate();
            btAlterarCor.Invalidate();
            btAlterarCabecalho.Invalidate();

        }

        private void CarregaDados()
        {
            // Disabled by default. It is enabled below only when GetAvineState returns true.
            checkBoxAvine.Enabled = false;

            comboBoxTempoNistagmoOA.Text = configuracoesAldara.TempoNistagmoOA.ToString();
            comboBoxTempoNistagmoOF.Text = configuracoesAldara.TempoNistagmoOF.ToString();
            comboBoxTempoNistagmoSemi.Text = configuracoesAldara.TempoNistagmoSemi.ToString();
            comboBoxAmplitude1Pendular.Text = configuracoesAldara.Amplitude1Pendular.ToString();
            comboBoxAmplitude2Pendular.Text = configuracoesAldara.Amplitude2Pendular.ToString();
            checkBoxAmplitude2Pendular.Checked = configuracoesAldara.Amplitude2PendularCheck;
            comboBoxTempoPendular.Text = configuracoesAldara.TempoPendular.ToString();
            if (configuracoesAldara.FrequenciaPendular == 3.0f)
                comboBoxFrequenciaPendular.Text = "0.3";
            else if (configuracoesAldara.FrequenciaPendular == 4.0f)
                comboBoxFrequenciaPendular.Text = "0.4";
            else if (configuracoesAldara.FrequenciaPendular == 5.0f)
                comboBoxFrequenciaPendular.Text = "0.5";

            comboBoxFrequenciaPendular.Text = configuracoesAldara.FrequenciaPendular.ToString();
            comboBoxAmplitude1Opto.Text = configuracoesAldara.Amplitude1Opto.ToString();
            comboBoxAmplitude2Opto.Text = configuracoesAldara.Amplitude2Opto.ToString();
            checkBoxAmplitude2Opto.Checked = configuracoesAldara.Amplitude2OptoCheck;
            comboBoxTempoOpto.Text = configuracoesAldara.TempoOpto.ToString();
            comboBoxTempoPrpdPre.Text = configuracoesAldara.TempoPrpdPre.ToString();
            comboBoxTempoPrpdCL.Text = configuracoesAldara.TempoPrpdRotacao.ToString();
            comboBoxTempoCaloricaPre.Text = configuracoesAldara.TempoCaloricaPre.ToString();
            comboBoxTempoCaloricaPos.Text = configuracoesAldara.TempoCaloricaPos.ToString();
            comboBoxTempoCaloricaFixacao.Text = configuracoesAldara.TempoCaloricaFixacao.ToString();
            // Shows the stored theme color as read-only text. btAlterarCor_Click later overwrites
            // it in A,R,G,B form.
            textBoxCor.Text = configuracoesSistema.GetThemeColor().ToString();
            comboBoxTamanhoTela.Text = configuracoesSistema.GetTamanhoTela().ToString();

            if (configuracoesAvine.GetAvineState())
            {
                checkBoxAvine.Enabled = true;
                checkBoxAvine.Checked = configuracoesAvine.GetAvineOnline();
                // The handler is attached only after Checked is set, so loading the stored value
                // does not call SetAvineOnline. When GetAvineState is false, the handler is never
                // attached and the box stays disabled.
                checkBoxAvine.CheckedChanged += CheckBoxAvine_CheckedChanged;
            }

            // Rebuilds the list from PrimeiraCalorica. "Quente" puts Quente first, and any other
            // value, null included, puts Fria first. Salvar treats Items[0] as the first caloric
            // test.
            listBoxOrdemCalorica.Items.Clear();
            if (string.Equals(configuracoesAldara.PrimeiraCalorica, "Quente"))
            {
                listBoxOrdemCalorica.Items.Add("Quente");
                listBoxOrdemCalorica.Items.Add("Fria");
            }
            else
            {
                listBoxOrdemCalorica.Items.Add("Fria");
                listBoxOrdemCalorica.Items.Add("Quente");
            }

            // Setting Checked above raises CheckedChanged only when the value actually changes.
            // These explicit lines also set the enabled state when the box stays unchecked.
            if (checkBoxAmplitude2Opto.Checked)
                comboBoxAmplitude2Opto.Enabled = true;
            else
                comboBoxAmplitude2Opto.Enabled = false;

            if (checkBoxAmplitude2Pendular.Checked)
                comboBoxAmplitude2Pendular.Enabled = true;
            else
                comboBoxAmplitude2Pendular.Enabled = false;
        }

        private void CheckBoxAvine_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the online flag at once, whatever Save or Cancel does later, then repaints
            // the picture box so its background follows the new state.
            configuracoesAvine.SetAvineOnline(checkBoxAvine.Checked);
            pcbAvine.Invalidate();
        }

        private void BtSalvar_Click(object sender, EventArgs e)
        {
            Salvar();
        }

        private void Salvar()
        {
            // The no-change branch is taken only when all 18 exam values and the screen size match
            // the stored ones. The theme color and the Avine flag are not compared because their
            // handlers save them immediately.
            if (!(configuracoesAldara.TempoNistagmoOA == Convert.ToInt32(comboBoxTempoNistagmoOA.Text) &&
                configuracoesAldara.TempoNistagmoOF == Convert.ToInt32(comboBoxTempoNistagmoOF.Text) &&
                configuracoesAldara.TempoNistagmoSemi == Convert.ToInt32(comboBoxTempoNistagmoSemi.Text) &&
                configuracoesAldara.Amplitude1Pendular == Convert.ToInt32(comboBoxAmplitude1Pendular.Text) &&
                configuracoesAldara.Amplitude2Pendular == Convert.ToInt32(comboBoxAmplitude2Pendular.Text) &&
                configuracoesAldara.Amplitude2PendularCheck == checkBoxAmplitude2Pendular.Checked &&
                configuracoesAldara.TempoPendular == Convert.ToInt32(comboBoxTempoPendular.Text) &&
                configuracoesAldara.FrequenciaPendular == Convert.ToSingle(comboBoxFrequenciaPendular.Text) &&
                configuracoesAldara.Amplitude1Opto == Convert.ToInt32(comboBoxAmplitude1Opto.Text) &&
                configuracoesAldara.Amplitude2Opto == Convert.ToInt32(comboBoxAmplitude2Opto.Text) &&
                configuracoesAldara.Amplitude2OptoCheck == checkBoxAmplitude2Opto.Checked &&
                configuracoesAldara.TempoOpto == Convert.ToInt32(comboBoxTempoOpto.Text) &&
                configuracoesAldara.TempoPrpdPre == Convert.ToInt32(comboBoxTempoPrpdPre.Text) &&
                configuracoesAldara.TempoPrpdRotacao == Convert.ToInt32(comboBoxTempoPrpdCL.Text) &&
                configuracoesAldara.TempoCaloricaPre == Convert.ToInt32(comboBoxTempoCaloricaPre.Text) &&
                configuracoesAldara.TempoCaloricaPos == Convert.ToInt32(comboBoxTempoCaloricaPos.Text) &&
                configuracoesAldara.TempoCaloricaFixacao == Convert.ToInt32(comboBoxTempoCaloricaFixacao.Text) &&
                configuracoesAldara.PrimeiraCalorica == listBoxOrdemCalorica.Items[0].ToString()) ||
                !(configuracoesSistema.GetTamanhoTela() == Convert.ToInt32(comboBoxTamanhoTela.Text)))
            {
                // Answering No leaves the form open and writes nothing.
                if (MessageBox.Show("Ao alterar as configurações de prova, se foram gravados, todos os dados gravados da prova que foi alterada serão perdidos.", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Each block below checks only its own test's settings. For example, changing
                    // only TempoOpto from 20 to 40 clears just Rastreio Optocinético, and the
                    // other tests keep their recorded data. A change of screen size alone raises
                    // the warning but clears no test.
                    var examesDAO = new ExamesDAO();

                    //------------------ Nistagmo Espontâneo ------------------
                    if (configuracoesAldara.TempoNistagmoOA != Convert.ToInt32(comboBoxTempoNistagmoOA.Text) ||
                        !(configuracoesAldara.TempoNistagmoOF == Convert.ToInt32(comboBoxTempoNistagmoOF.Text)))
                    {
                        // Stored results are deleted only for a test already in
                        // ProvasFinalizadasAldara, and the entry is removed so the exam no longer
                        // lists it as finished. The in-memory routines are cleared either way, and
                        // rotinaAtual = -1 marks that no routine is selected.
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Nistagmo Espontâneo"))
                        {
                            examesDAO.ExcluirProvaExame("Nistagmo Espontâneo", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Nistagmo Espontâneo");
                        }
                        NistagmoEspontaneo.rotinas.Clear();
                        NistagmoEspontaneo.rotinaAtual = -1;
                    }
                    //------------------ Nistagmo Semi-Espontâneo ------------------
                    if (!(configuracoesAldara.TempoNistagmoSemi == Convert.ToInt32(comboBoxTempoNistagmoSemi.Text)))
                    {
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Nistagmo Semi-Espontâneo"))
                        {
                            examesDAO.ExcluirProvaExame("Nistagmo Semi-Espontâneo", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Nistagmo Semi-Espontâneo");
                        }
                        NistagmoSemiEspontaneo.rotinas.Clear();
                        NistagmoSemiEspontaneo.rotinaAtual = -1;
                    }
                    //------------------ Pendular ------------------
                    if (!(configuracoesAldara.Amplitude1Pendular == Convert.ToInt32(comboBoxAmplitude1Pendular.Text) &&
                        configuracoesAldara.Amplitude2Pendular == Convert.ToInt32(comboBoxAmplitude2Pendular.Text) &&
                        configuracoesAldara.Amplitude2PendularCheck == checkBoxAmplitude2Pendular.Checked &&
                        configuracoesAldara.TempoPendular == Convert.ToInt32(comboBoxTempoPendular.Text)) ||
                        !(configuracoesAldara.FrequenciaPendular == Convert.ToSingle(comboBoxFrequenciaPendular.Text)))
                    {
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Rastreio Pendular"))
                        {
                            examesDAO.ExcluirProvaExame("Rastreio Pendular", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Rastreio Pendular");
                        }
                        RastreioPendular.rotinas.Clear();
                        RastreioPendular.rotinaAtual = -1;
                    }
                    //------------------ Optocinético ------------------
                    if (!(configuracoesAldara.Amplitude1Opto == Convert.ToInt32(comboBoxAmplitude1Opto.Text) &&
                        configuracoesAldara.Amplitude2Opto == Convert.ToInt32(comboBoxAmplitude2Opto.Text) &&
                        configuracoesAldara.Amplitude2OptoCheck == checkBoxAmplitude2Opto.Checked) ||
                        !(configuracoesAldara.TempoOpto == Convert.ToInt32(comboBoxTempoOpto.Text)))
                    {
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Rastreio Optocinético"))
                        {
                            examesDAO.ExcluirProvaExame("Rastreio Optocinético", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Rastreio Optocinético");
                        }
                        RastreioOptocinetico.rotinas.Clear();
                        RastreioOptocinetico.rotinaAtual = -1;
                    }
                    //------------------ Prova Rotatória ------------------
                    if (configuracoesAldara.TempoPrpdPre != Convert.ToInt32(comboBoxTempoPrpdPre.Text) ||
                        !(configuracoesAldara.TempoPrpdRotacao == Convert.ToInt32(comboBoxTempoPrpdCL.Text)))
                    {
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Prpd"))
                        {
                            examesDAO.ExcluirProvaExame("Prpd", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Prpd");
                        }
                        // Prpd and Calórica also clear the static values held in their Rotina
                        // types, besides emptying the rotinas list.
                        Prpd.Rotina.ClearValoresStatic();
                        Prpd.rotinas.Clear();
                        Prpd.rotinaAtual = -1;
                    }
                    //------------------ Calorica ------------------
                    if (!(configuracoesAldara.TempoCaloricaPre == Convert.ToInt32(comboBoxTempoCaloricaPre.Text) &&
                        configuracoesAldara.TempoCaloricaPos == Convert.ToInt32(comboBoxTempoCaloricaPos.Text) &&
                        configuracoesAldara.TempoCaloricaFixacao == Convert.ToInt32(comboBoxTempoCaloricaFixacao.Text)) ||
                        configuracoesAldara.PrimeiraCalorica != listBoxOrdemCalorica.Items[0].ToString())
                    {
                        if (Exame.ProvasFinalizadasAldara != null && Exame.ProvasFinalizadasAldara.ContainsKey("Calórica"))
                        {
                            examesDAO.ExcluirProvaExame("Calórica", idExame, idPaciente);
                            Exame.ProvasFinalizadasAldara.Remove("Calórica");
                        }
                        Calorica.Rotina.ClearValoresStatic();
                        Calorica.rotinas.Clear();
                        Calorica.rotinaAtual = -1;
                    }

                    //------------------ Saving ------------------
                    configuracoesAldara.TempoNistagmoOA = Convert.ToInt32(comboBoxTempoNistagmoOA.Text);
                    configuracoesAldara.TempoNistagmoOF = Convert.ToInt32(comboBoxTempoNistagmoOF.Text);
                    configuracoesAldara.TempoNistagmoSemi = Convert.ToInt32(comboBoxTempoNistagmoSemi.Text);
                    configuracoesAldara.Amplitude1Pendular = Convert.ToInt32(comboBoxAmplitude1Pendular.Text);
                    configuracoesAldara.Amplitude2Pendular = Convert.ToInt32(comboBoxAmplitude2Pendular.Text);
                    configuracoesAldara.Amplitude2PendularCheck = checkBoxAmplitude2Pendular.Checked;
                    configuracoesAldara.TempoPendular = Convert.ToInt32(comboBoxTempoPendular.Text);
                    configuracoesAldara.FrequenciaPendular = Convert.ToSingle(comboBoxFrequenciaPendular.Text);
                    configuracoesAldara.Amplitude1Opto = Convert.ToInt32(comboBoxAmplitude1Opto.Text);
                    configuracoesAldara.Amplitude2Opto = Convert.ToInt32(comboBoxAmplitude2Opto.Text);
                    configuracoesAldara.Amplitude2OptoCheck = checkBoxAmplitude2Opto.Checked;
                    configuracoesAldara.TempoOpto = Convert.ToInt32(comboBoxTempoOpto.Text);
                    configuracoesAldara.TempoPrpdPre = Convert.ToInt32(comboBoxTempoPrpdPre.Text);
                    configuracoesAldara.TempoPrpdRotacao = Convert.ToInt32(comboBoxTempoPrpdCL.Text);
                    configuracoesAldara.TempoCaloricaPre = Convert.ToInt32(comboBoxTempoCaloricaPre.Text);
                    configuracoesAldara.TempoCaloricaPos = Convert.ToInt32(comboBoxTempoCaloricaPos.Text);
                    configuracoesAldara.TempoCaloricaFixacao = Convert.ToInt32(comboBoxTempoCaloricaFixacao.Text);
                    configuracoesAldara.PrimeiraCalorica = listBoxOrdemCalorica.Items[0].ToString();
                    // The screen size is written through configuracoesSistema before
                    // SetConfiguracoesAldara is called. The success or failure message depends
                    // only on SetConfiguracoesAldara's return value.
                    configuracoesSistema.SetTamanhoTela(Convert.ToInt32(comboBoxTamanhoTela.Text));
                    if (configuracoesAldara.SetConfiguracoesAldara())
                        MessageBox.Show("Configurações alteradas com sucesso.", "Sucesso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show("Houve algum problema ao salvar as configurações.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Closes and disposes the form whether or not saving succeeded.
                    Close();
                    Dispose();
                }
            }
            else
            {
                // This branch writes nothing to any settings object.
                MessageBox.Show("Nenhuma alteração detectada.", "Sucesso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                Dispose();
            }
        }
        /// <summary>
        /// Drops combo and list edits that were not saved. Color and Avine changes were already
        /// stored by their own handlers.
        /// </summary>
        private void BtCancelar_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }
        /// <summary>
        /// Traces four 90° corner arcs, and GraphicsPath joins consecutive arcs with straight
        /// edges. For the panel's 850x591 rectangle at (1,1) with radius 12, the diameter is 24.
        /// The arcs are 24x24 boxes at (1,1), then (827,1), then (827,568), then (1,568), starting
        /// at 180°, 270°, 0° and 90°. CloseFigure adds the final left edge.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // With radius 0 the arc box would have zero size, so a plain rectangle is returned
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        private void PanelConfig_Paint(object sender, PaintEventArgs e)
        {
            // Insetting by 1 px on each side leaves a thin ring of the form's background around
            // the filled shape.
            Rectangle rectBorda = new Rectangle(new Point(1, 1), new Size(panelConfig.Width - 2, panelConfig.Height - 2));
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(78, 78, 98)), RoundedRect(rectBorda, 12));
        }

        private void ListBoxOrdemCalorica_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                _dragging = true;
                // IndexFromPoint returns ListBox.NoMatches (-1) when the press misses every item.
                // The later Items[-1] lookup in MouseUp then throws, and its catch handles that
                // case.
                index1 = listBoxOrdemCalorica.IndexFromPoint(e.X, e.Y);
            }
            catch
            {
                _dragging = false;
            }

        }

        private void ListBoxOrdemCalorica_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (_dragging)
                {
                    // With two items, dragging from index 0 to 1 gives item1 = "Quente" and item2
                    // = "Fria". The list goes from [Quente, Fria] to [Fria, Fria] after the first
                    // replace, then to [Fria, Quente]. When both indexes are equal, the list ends
                    // unchanged.
                    index2 = listBoxOrdemCalorica.IndexFromPoint(e.X, e.Y);

                    string item1 = listBoxOrdemCalorica.Items[index1].ToString();
                    string item2 = listBoxOrdemCalorica.Items[index2].ToString();

                    // Index1 is replaced before index2. Each RemoveAt is followed by an Insert at
                    // the same position, so the list keeps two items between steps and both
                    // indexes stay valid.
                    listBoxOrdemCalorica.Items.RemoveAt(index1);
                    listBoxOrdemCalorica.Items.Insert(index1, item2);

                    listBoxOrdemCalorica.Items.RemoveAt(index2);
                    listBoxOrdemCalorica.Items.Insert(index2, item1);
                }
            }
            catch
            {
                _dragging = false;
            }
            finally
            {
                // Always runs, even after an exception, so a failed drag cannot leave stale
                // indexes behind. Selecting IndexFromPoint's result highlights the item under the
                // pointer, and a result of -1 clears the selection.
                _dragging = false;
                index1 = 0;
                index2 = 0;

                int index = listBoxOrdemCalorica.IndexFromPoint(e.X, e.Y);
                listBoxOrdemCalorica.SelectedIndex = index;
            }

        }

        private void btAlterarCabecalho_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks this form until the clinic form is closed.
            var consultorioForm = new FormConsultorio();
            consultorioForm.ShowDialog();
        }

        private void checkBoxAmplitude2Opto_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAmplitude2Opto.Checked)
                comboBoxAmplitude2Opto.Enabled = true;
            else
                comboBoxAmplitude2Opto.Enabled = false;

            if (!checkBoxAmplitude2Opto.Checked)
            {
                // With the second amplitude enabled the test holds 4 routines. Unchecking removes
                // the ones at index 3 and then index 2, highest first, so index 2 is still valid.
                // Any other count leaves the list alone.
                if (RastreioOptocinetico.rotinas.Count == 4)
                {
                    RastreioOptocinetico.rotinas.RemoveAt(3);
                    RastreioOptocinetico.rotinas.RemoveAt(2);
                }
            }
        }

        private void pcbAvine_Paint(object sender, PaintEventArgs e)
        {
            // Anti-aliasing smooths the image edges drawn below.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Unchecked paints a dark background and checked paints white. The scaled Avine image
            // is drawn on top in both cases.
            if (!checkBoxAvine.Checked)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, 60, 80)))
                {
                    e.Graphics.FillRectangle(brush, new RectangleF(new Point(0, 0), new Size(Width, Height)));
                }

                e.Graphics.DrawImage((Bitmap)bitmapAvine.Clone(), new Point(0, 0));
            }

            else
            {
                e.Graphics.FillRectangle(Brushes.White, new RectangleF(new Point(0, 0), new Size(Width, Height)));
                e.Graphics.DrawImage((Bitmap)bitmapAvine.Clone(), new Point(0, 0));
            }
        }

        private void checkBoxAmplitude2Pendular_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAmplitude2Pendular.Checked)
                comboBoxAmplitude2Pendular.Enabled = true;
            else
                comboBoxAmplitude2Pendular.Enabled = false;

            if (!checkBoxAmplitude2Pendular.Checked)
            {
                // With the second amplitude enabled there are 2 routines. Unchecking removes the
                // second one, and any other count leaves the list alone.
                if (RastreioPendular.rotinas.Count == 2)
                {
                    RastreioPendular.rotinas.RemoveAt(1);
                }
            }
        }

        private void btAlterarCor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = ThemeColor.PrimaryColor;
            colorDialog.AnyColor = true;
            // The dialog result is not checked. If the dialog is closed without a choice, Color
            // keeps the PrimaryColor assigned above, so the current color is applied again.
            colorDialog.ShowDialog();

            // Written as A,R,G,B, for example "255,0,120,215".
            textBoxCor.Text = colorDialog.Color.A.ToString() + "," + colorDialog.Color.R.ToString() + "," + colorDialog.Color.G.ToString() + "," + colorDialog.Color.B.ToString();

            ThemeColor.PrimaryColor = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            // The secondary color is always derived from the new primary color with factor -0.25,
            // so the two stay in step.
            ThemeColor.SecondaryColor = ThemeColor.ChangeColorBrightness(ThemeColor.PrimaryColor, -0.25);

            // The color is stored immediately, so Salvar does not save it and BtCancelar_Click
            // does not undo it.
            configuracoesSistema.SetThemeColor(ThemeColor.PrimaryColor);

            // LoadTheme repaints this form's buttons with the new color. The event then lets
            // subscribed forms update their own controls.
            LoadTheme();
            OnThemeColorChanged(new EventArgs());
        }
    }
}
