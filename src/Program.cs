using System;
using System.Windows.Forms;
using TelreVex.Controller;
using TelreVex.View;

namespace TelreVex
{
    static class Program
    {
        /// <summary>
        /// The checks run first; the main window opens only when they let the program go on. A
        /// .FENLEDOR file given on the command line is opened by the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new FormChecks());

            // FormChecks warns and ends the program when the rental date is past.
            if (new ConfiguracoesSistema().GetLimite() < DateTime.Today) return;

            Application.Run(args.Length > 0 ? new TelaAldara(args[0]) : new TelaAldara());
        }

        public static class FlashWindow
        {
            /// <summary>
            /// Asks for the user's attention. Mono has no FlashWindowEx, so the window is brought
            /// to the front instead of flashing count times.
            /// </summary>
            public static bool Flash(Form form, uint count)
            {
                form.Activate();
                return true;
            }
        }
    }
}
