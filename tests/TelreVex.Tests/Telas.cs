using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TelreVex.Tests
{
    /// <summary>
    /// Drives screens the way the user would: private handlers and controls by reflection, and
    /// steps run by timers inside the modal loops of ShowDialog and MessageBox.
    /// </summary>
    static class Telas
    {
        const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Campo<T>(object tela, string nome) => (T)tela.GetType().GetField(nome, Privado).GetValue(tela);

        public static void Chama(object tela, string metodo, params object[] args) => tela.GetType().GetMethod(metodo, Privado).Invoke(tela, args);

        public static void Clica(object tela, string handler) => Chama(tela, handler, tela, EventArgs.Empty);

        /// <summary>
        /// Answers every message box the action shows and returns their titles, so no modal box
        /// blocks a test. Steps an earlier test left armed are dropped first.
        /// </summary>
        public static List<string> Responde(DialogResult resposta, Action acao)
        {
            armados.ForEach(t => t.Dispose());
            armados.Clear();
            var titulos = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                    {
                        titulos.Add(caixa.Text);
                        caixa.DialogResult = resposta;
                    }
                };
                timer.Start();
                acao();
            }
            return titulos;
        }

        /// <summary>
        /// Runs one step per timer tick. Each tick arms the next step before running its own, so a
        /// step that opens a modal box (and blocks) is followed by the next one inside that box's
        /// loop. A last step closes whatever modal window is still open, so a failed test cannot
        /// hang; steps left armed by an earlier test are dropped. Erro keeps the first exception a
        /// step threw.
        /// </summary>
        public static void Passos(params Action[] passos)
        {
            armados.ForEach(t => t.Dispose());
            armados.Clear();
            Erro = null;
            Passo(passos.Concat(new Action[] { () => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close()) }).ToArray(), 0);
        }

        public static Exception Erro;
        static readonly List<Timer> armados = new List<Timer>();

        static void Passo(Action[] passos, int i)
        {
            if (i == passos.Length) return;
            var timer = new Timer { Interval = 150 };
            armados.Add(timer);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Passo(passos, i + 1);
                try { passos[i](); } catch (Exception ex) { Erro = Erro ?? ex; }
            };
            timer.Start();
        }

        /// <summary>The message box open now, or null.</summary>
        public static Form Mensagem() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");

        public static T Aberta<T>() where T : Form => Application.OpenForms.OfType<T>().Last();
    }
}
