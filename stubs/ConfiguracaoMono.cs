// Host glue for Mono, compiled into TelreVex on this host (not a stand-in for a missing library). Mono's
// client configuration system ignores ConfigurationManager.RefreshSection (its RefreshConfig is empty), so a
// setting the program saves through OpenExeConfiguration is never read back by ConfigurationManager.AppSettings
// until the program restarts, and the next change, made from the stale values, overwrites the first (the
// report's predefined comments, the clinic's data, the serial number, the theme colour...). When TelreVex
// loads on Mono, this wraps that configuration system so that RefreshSection drops its cached file, as .NET
// Framework does.
using System;
using System.Configuration;
using System.Configuration.Internal;
using System.Reflection;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace TelreVex
{
    internal sealed class ConfiguracaoMono : IInternalConfigSystem
    {
        private readonly IInternalConfigSystem mono;

        private ConfiguracaoMono(IInternalConfigSystem mono)
        {
            this.mono = mono;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Instala()
        {
            FieldInfo campo = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (Type.GetType("Mono.Runtime") != null && campo != null && campo.GetValue(null) is IInternalConfigSystem sistema)
                campo.SetValue(null, new ConfiguracaoMono(sistema));
        }

        public object GetSection(string configKey) => mono.GetSection(configKey);

        public void RefreshConfig(string sectionName) => mono.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(mono, null);

        public bool SupportsUserConfig => mono.SupportsUserConfig;
    }
}
