/*
 * A borderless startup splash form that animates a loading indicator and then runs checks in a
 * fixed order: a ping for connectivity, then the rental limit check, then the update check. Both
 * remote steps run only when the ping succeeds. The limit date stored in ConfiguracoesSistema is
 * compared with today either way. An expired limit schedules a forced process exit and shows a
 * warning. Load and FormClosing share pendenciasCheck: it is set before Load calls Close, so only
 * a close from elsewhere makes FormClosing call Application.Exit. OnPaint draws whatever
 * SetLoadingText last stored, while a separate thread advances the loading control every 50 ms.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using TelreVex.Model;
using TelreVex.Controller;
using TelreVex.DAO;
using Npgsql;

namespace TelreVex.View
{
    public partial class FormChecks : Form
    {
        /// <summary>
        /// Created, positioned and added to Controls by InitializeComponent in the designer half of
        /// this partial class.
        /// </summary>
        private LoadingClass loadingClass1;
        private PictureBox pcbLogoSelretor;
        private PictureBox pictureBox1;
        /// <summary>
        /// Polled by AtualizaInterface; the animation loop keeps running only while this is true.
        /// </summary>
        private bool loading = false;
        /// <summary>
        /// Drawn centred by OnPaint; changed through SetLoadingText so that a repaint follows each
        /// change.
        /// </summary>
        private String loadingText = "";
        /// <summary>
        /// Folder of the running executable; the update zip, the updater exe and att.bat are all
        /// looked up here with backslash-joined paths.
        /// </summary>
        private String pastaPrograma = Application.StartupPath;
        /// <summary>
        /// Holds the serial number and the limit date; the date may be refreshed online before Load
        /// reads it, and offline the stored value is used.
        /// </summary>
        private ConfiguracoesSistema configuracoes = new ConfiguracoesSistema();
        private ExamesDAO examesDAO = new ExamesDAO();
        /// <summary>
        /// False means a close counts as quitting, so FormClosing exits the application; Load sets
        /// it to true before its own Close.
        /// </summary>
        private bool pendenciasCheck = false;

        public FormChecks()
        {
            InitializeComponent();
            // Double buffering keeps the frequent Invalidate-driven repaints of the gradient
            // background from flickering.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
            FormClosing += FormChecks_FormClosing;
            Load += FormChecks_Load;
        }

        private void FormChecks_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before exiting, so a second FormClosing during Application.Exit
            // skips this branch.
            if(!pendenciasCheck)
            {
                pendenciasCheck = true; // Mono's Application.Exit closes this form again, which would exit again
                Application.Exit();
            }
        }

        /// <summary>
        /// The awaits keep the UI thread pumping messages while requests run. CheckAluguel must
        /// finish before GetLimite so that a freshly fetched date is the one compared.
        /// </summary>
        private async void FormChecks_Load(object sender, EventArgs e)
        {
            StartLoadingDraw();
            SetLoadingText("Verificando conexão...");
            if (CheckForInternetConnection())
            {
                SetLoadingText("Iniciando serviços...");

                await CheckAluguel();
                SetLoadingText("Verificando arquivos do sistema...");

                await CheckUpdates();
            }

            DateTime myDateLimite = configuracoes.GetLimite();
            
            // Example: a limit of yesterday starts the exit task. Then, 4 seconds later, the
            // process ends even if the warning is still open.
            if (myDateLimite < DateTime.Today)
            {
                // Started before MessageBox.Show because Show blocks until the user presses OK,
                // and the exit must not depend on that.
                Task.Run(() => Exit());
                MessageBox.Show("Você tem pendências. Regularize sua situação imediatamente entrando em contato com o suporte. O aplicativo será encerrado em alguns segundos...", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            pendenciasCheck = true;
            Close();
        }

        /// <summary>
        /// Invalidate only queues a repaint, so the text appears the next time the form paints.
        /// </summary>
        private void SetLoadingText(String text)
        {
            loadingText = text;
            Invalidate();
        }

        private void StartLoadingDraw()
        {
            // Set before the thread starts, so the loop's first check already sees true.
            loading = true;
            loadingClass1.Init();
            Thread thread = new Thread(AtualizaInterface);
            thread.Start();
        }

        /// <summary>
        /// Runs as a thread start. The thread has no synchronization context, so the code after
        /// each await resumes on a thread-pool thread. Each pass calls Increment and then waits 50
        /// ms, giving about 20 steps a second until loading turns false.
        /// </summary>
        private async void AtualizaInterface()
        {
            while(true)
            {
                if (!loading)
                {
                    break;
                }
                else
                {
                    loadingClass1.Increment();
                    await Task.Delay(50);
                }
            }
        }

        /// <summary>
        /// Paints the background as two mirrored diagonal gradients, from dark to a
        /// half-transparent light grey.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            SuspendLayout();

            LinearGradientBrush lGBrush = new LinearGradientBrush(new System.Drawing.RectangleF(new System.Drawing.PointF(0, 0), new System.Drawing.SizeF((Width / 2f), Height)), Color.FromArgb(30, 30, 50), Color.FromArgb(100, 180, 180, 200), LinearGradientMode.ForwardDiagonal);
            // Left half: with the 513-wide client, this fills x from 0 to 256.5.
            e.Graphics.FillRectangle(lGBrush, new System.Drawing.RectangleF(new System.Drawing.PointF(0, 0), new System.Drawing.SizeF((Width / 2f), Height)));

            // The right rectangle starts at the middle but is a full Width wide, so it runs past
            // the right edge and the excess is clipped.
            LinearGradientBrush lGBrush2 = new LinearGradientBrush(new System.Drawing.RectangleF(new System.Drawing.PointF((Width / 2f), 0), new System.Drawing.SizeF(Width, Height)), Color.FromArgb(30, 30, 50), Color.FromArgb(100, 180, 180, 200), LinearGradientMode.BackwardDiagonal);
            e.Graphics.FillRectangle(lGBrush2, new System.Drawing.RectangleF(new System.Drawing.PointF((Width / 2f), 0), new System.Drawing.SizeF(Width, Height)));

            var textSize = e.Graphics.MeasureString(loadingText, new System.Drawing.Font("Arial", 12));
            // Centred horizontally; its top sits at half height, for example y = 155 when Height
            // is 310.
            e.Graphics.DrawString(loadingText, new System.Drawing.Font("Arial", 12), Brushes.White, new System.Drawing.PointF((Width / 2f) - (textSize.Width / 2f), Height / 2f));

            String textoAdicional = "Não feche o aplicativo enquanto o carregamento não for concluído.";
            textSize = e.Graphics.MeasureString(textoAdicional, new System.Drawing.Font("Arial", 10));
            // Its bottom sits at two thirds of the height, about y = 206.7 for a height of 310, so
            // it lies below the status line.
            e.Graphics.DrawString(textoAdicional, new System.Drawing.Font("Arial", 10), Brushes.White, new System.Drawing.PointF((Width / 2f) - (textSize.Width / 2f), (2f * Height / 3f) - textSize.Height));

            using (Pen pen = new Pen(Color.FromArgb(125, 255, 255, 255), 3))
            {
                // A 3-pixel half-transparent white frame inset 5 pixels from every edge.
                e.Graphics.DrawRectangle(pen, new System.Drawing.Rectangle(new System.Drawing.Point(5, 5), new System.Drawing.Size(Width - 10, Height - 10)));
            }

            ResumeLayout();
        }

        /// <summary>
        /// Sends one synchronous ping with a 32-byte buffer and a 1000 ms timeout, so the caller
        /// waits up to a second. True only on IPStatus.Success; a timeout, another status or any
        /// exception (logged) gives false.
        /// </summary>
        public bool CheckForInternetConnection()
        {
            try
            {
                Ping ping = new Ping();
                string host = "www.google.com"; // Use any publicly reachable website
                byte[] buffer = new byte[32];
                int timeout = 1000; // Timeout in milliseconds
                PingOptions pingOptions = new PingOptions();

                PingReply reply = ping.Send(host, timeout, buffer, pingOptions);

                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("Internet connection problem -> " + exception.ToString());
            }

            return false;
        }

        public async Task CheckAluguel()
        {
            String myId = configuracoes.GetMySerial();
            await GetDataLimiteAndSetExames(myId);
        }

        /// <summary>
        /// The exam count is read before any request, so the value reported is the one counted at
        /// the start. The second request is sent only when the first succeeds and its body parses
        /// as a date. Example payload for serial ABC with 12 exams: {"serialNumber": "ABC",
        /// "quantidadeExames": 12}.
        /// </summary>
        public async Task GetDataLimiteAndSetExames(String myId)
        {
            long quantidadeExames = examesDAO.GetCountExamesMes();

            String url = "https://www.vendor.example/_functions/RequestDataLimite";
            // The serial is concatenated into the JSON as is, without escaping.
            String jsonPayload = "{\"serialNumber\": \"" + myId + "\"}";
            using (HttpClient httpClient = new HttpClient())
            {
                var content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
                try
                {
                    HttpResponseMessage response = await httpClient.PostAsync(url, content);
                    string responseContent = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        try
                        {
                            // Parsed with the current culture. A body that is not a date throws
                            // here, the catch below logs it, and the stored limit is kept.
                            DateTime dataLimite = Convert.ToDateTime(responseContent);
                            configuracoes.SetLimite(dataLimite);
                            Console.WriteLine("GET dataLimite request successful: " + responseContent);

                            url = "https://www.vendor.example/_functions/ChangeQuantidadeExames";
                            jsonPayload = "{\"serialNumber\": \"" + myId + "\"" + ", " + "\"quantidadeExames\": " + quantidadeExames + "}";
                            content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");

                            response = await httpClient.PostAsync(url, content);
                            responseContent = await response.Content.ReadAsStringAsync();

                            if (response.IsSuccessStatusCode)
                            {
                                Console.WriteLine("POST quantidadeExames request successful: " + responseContent);
                            }
                            else
                            {
                                Console.WriteLine($"POST quantidadeExames request failed with status code: {response.StatusCode}");
                            }

                        }
                        catch
                        {
                            Console.WriteLine("Error sending POST or GET request: " + responseContent);
                        }
                    }
                    else
                    {
                        Console.WriteLine($"GET dataLimite request failed with status code: {response.StatusCode}");
                    }
                }
                catch (HttpRequestException ex)
                {
                    Console.WriteLine("Error sending POST or GET request: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Expects a body of the form version$notes$download-address. The version has four
        /// dot-separated integers, and anything after the third $-field is ignored. With fewer than
        /// three fields or fewer than four version parts no prompt appears. The body is parsed
        /// before the status code is checked.
        /// </summary>
        public async Task CheckUpdates()
        {
            String url = "https://www.vendor.example/_functions/RequestVersion";
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    // Qualified as Model.Version because System also defines a Version type.
                    Model.Version updateVersion = new Model.Version();
                    Model.Version myVersion = new Model.Version();

                    HttpResponseMessage response = await httpClient.GetAsync(url);
                    string responseContent = await response.Content.ReadAsStringAsync();

                    String[] responseSplit = responseContent.Split(new char[] { '$' });
                    if (responseSplit.Length > 2)
                    {
                        String updateUrl = responseSplit[2];
                        String notasAtualizacao = responseSplit[1];
                        String[] arrayVersao = responseSplit[0].Split(new char[] { '.' });

                        if (arrayVersao.Length > 3)
                        {
                            updateVersion.major = Convert.ToInt32(arrayVersao[0]);
                            updateVersion.minor = Convert.ToInt32(arrayVersao[1]);
                            updateVersion.build = Convert.ToInt32(arrayVersao[2]);
                            updateVersion.revision = Convert.ToInt32(arrayVersao[3]);

                            // An assembly version string always has four parts, so indexes 0 to 3
                            // exist.
                            string versaoTemp = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                            String[] versaoAtual = versaoTemp.Split(new char[] { '.' });
                            myVersion.major = Convert.ToInt32(versaoAtual[0]);
                            myVersion.minor = Convert.ToInt32(versaoAtual[1]);
                            myVersion.build = Convert.ToInt32(versaoAtual[2]);
                            myVersion.revision = Convert.ToInt32(versaoAtual[3]);

                            if (updateVersion.major > myVersion.major
                               || (updateVersion.major == myVersion.major && updateVersion.minor > myVersion.minor)
                               || (updateVersion.major == myVersion.major && updateVersion.minor == myVersion.minor && updateVersion.build > myVersion.build)
                               || (updateVersion.major == myVersion.major && updateVersion.minor == myVersion.minor && updateVersion.build == myVersion.build && updateVersion.revision > myVersion.revision))
                            {
                                DialogResult dialogResult = MessageBox.Show("Há uma atualização de versão disponível " + updateVersion.ToString() + "\n\n " + notasAtualizacao + "\n\nDeseja fazer o download e instalar agora?", "Informação", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    SetLoadingText("Baixando os arquivos necessários e iniciando instalação. O programá irá reiniciar automaticamente...");
                                    // Awaited before the status logging below, so that logging
                                    // runs only if the update did not end the application.
                                    await Atualiza(updateUrl);
                                }
                            }
                        }
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        try
                        {
                            Console.WriteLine("GET versao request successful: " + responseContent);
                        }
                        catch
                        {
                            Console.WriteLine("GET request failed with status code: " + responseContent);
                        }
                    }
                    else
                    {
                        Console.WriteLine($"GET request failed with status code: {response.StatusCode}");
                    }
                }
                catch (HttpRequestException ex)
                {
                    Console.WriteLine("Error sending POST request: " + ex.Message);
                }
            }
        }

        private async void Exit()
        {
            // The 4000 ms delay gives the warning time to be read before the process ends with
            // exit code 0.
            await Task.Delay(4000);
            Environment.Exit(0); // Mono ends no message loop when Application.Exit comes from another thread
        }

        /// <summary>
        /// Download and extraction failures are only logged, so whether the updater exe exists
        /// afterwards decides the outcome. att.bat is not written here and must already be in the
        /// program folder. Each of the three paths is quoted in the arguments so folders with
        /// spaces survive.
        /// </summary>
        private async Task Atualiza(String updateUrl)
        {
            Console.WriteLine("Connecting...");
            string zipFileName = pastaPrograma + "\\Atualizador.zip";
            string exePathInstaller = pastaPrograma + "\\AtualizadorTelreVex.exe";
            string exePath = pastaPrograma + "\\TelreVex.exe";
            await DownloadAtualizacao(updateUrl, zipFileName);
            ExtrairArquivo(zipFileName);

            if (File.Exists(exePathInstaller))
            {
                string batFilePath = pastaPrograma + "\\att.bat";
                string arguments = $"\"{exePathInstaller}\" \"{zipFileName}\" \"{exePath}\"";
                RunInstallerAndRestart(batFilePath, arguments);
                // Runs right after the batch file is started, since the process is not waited on.
                Application.Exit();
            }
            else
            {
                MessageBox.Show("Algo deu errado ao tentar atualizar seu aplicativo. Tente novamente mais tarde.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Removes only the zip and the updater exe; other files extracted from the zip
                // stay.
                DeleteFiles();
            }
        }

        private async Task DownloadAtualizacao(string url, string zipFileName)
        {
            try
            {
                HttpClient client = new HttpClient();
                using (Stream s = await client.GetStreamAsync(url))
                {
                    // CreateNew throws if Atualizador.zip already exists; the catch below logs it
                    // and the old zip is left as it was.
                    using (FileStream fs = new FileStream(zipFileName, FileMode.CreateNew))
                    {
                        Console.WriteLine("Downloading...");
                        await s.CopyToAsync(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Download file problem -> " + ex.ToString());
            }
        }

        private void ExtrairArquivo(String zipFileName)
        {
            Console.WriteLine("Extracting...");
            try
            {
                // This overload throws when an extracted file already exists in the folder. An
                // updater exe left from an earlier attempt would then still pass the existence
                // check in Atualiza.
                ZipFile.ExtractToDirectory(zipFileName, pastaPrograma);
            }
            catch (Exception e)
            {
                Console.WriteLine("Extract file problem -> " + e.ToString());
            }
        }

        /// <summary>
        /// Starts the batch file hidden and returns at once without waiting for it to finish.
        /// </summary>
        private void RunInstallerAndRestart(string batFilePath, string arguments)
        {
            Process process = new Process();
            process.StartInfo.FileName = batFilePath;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.Arguments = arguments;

            process.Start();
        }

        private void DeleteFiles()
        {
            // The first failing delete skips the rest, and the error is logged.
            try
            {
                Console.WriteLine("Deleting...");
                if (File.Exists(pastaPrograma + "\\Atualizador.zip"))
                {
                    File.Delete(pastaPrograma + "\\Atualizador.zip");
                }
                if (File.Exists(pastaPrograma + "\\AtualizadorTelreVex.exe"))
                {
                    File.Delete(pastaPrograma + "\\AtualizadorTelreVex.exe");
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("Delete files problem -> " + exception.ToString());
            }
        }
    }
}
