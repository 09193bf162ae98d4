using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Internal;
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

        public static void Clica(object tela, string handler) => tela.GetType().GetMethod(handler, Privado).Invoke(tela, new object[] { tela, EventArgs.Empty });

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

    /// <summary>
    /// Mono's client configuration system ignores ConfigurationManager.RefreshSection (its
    /// RefreshConfig is empty), so a setting the program saves is never read back until restart.
    /// Installed by the tests that read settings back, this wrapper makes RefreshSection drop
    /// Mono's cached file, as .NET Framework does.
    /// </summary>
    sealed class ConfiguracaoRecarregavel : IInternalConfigSystem
    {
        readonly IInternalConfigSystem mono;

        ConfiguracaoRecarregavel(IInternalConfigSystem mono) { this.mono = mono; }

        public static void Instala()
        {
            var campo = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (campo != null && !(campo.GetValue(null) is ConfiguracaoRecarregavel))
                campo.SetValue(null, new ConfiguracaoRecarregavel((IInternalConfigSystem)campo.GetValue(null)));
        }

        public object GetSection(string configKey) => mono.GetSection(configKey);

        public void RefreshConfig(string sectionName) => mono.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(mono, null);

        public bool SupportsUserConfig => mono.SupportsUserConfig;
    }
}
