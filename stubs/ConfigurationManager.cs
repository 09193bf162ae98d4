// Stand-in for System.Configuration.ConfigurationManager (System.Configuration.dll) as Mono has it, compiled
// into TelreVex on this host. Mono's RefreshSection does nothing, so a setting the program saves was not seen
// again until the program restarted. This class hands each call on to Mono's own ConfigurationManager and
// reads appSettings again from the program's configuration file after RefreshSection.
// Only the members the program uses: AppSettings, OpenExeConfiguration and RefreshSection.
extern alias SysConfig;

using System.Collections.Specialized;

namespace System.Configuration
{
    public static class ConfigurationManager
    {
        private static NameValueCollection appSettings;

        public static NameValueCollection AppSettings
        {
            get
            {
                if (appSettings == null)
                {
                    var lidos = new NameValueCollection();
                    foreach (KeyValueConfigurationElement setting in OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings)
                    {
                        lidos[setting.Key] = setting.Value;
                    }
                    appSettings = lidos;
                }
                return appSettings;
            }
        }

        public static Configuration OpenExeConfiguration(ConfigurationUserLevel userLevel)
        {
            return SysConfig::System.Configuration.ConfigurationManager.OpenExeConfiguration(userLevel);
        }

        public static void RefreshSection(string sectionName)
        {
            SysConfig::System.Configuration.ConfigurationManager.RefreshSection(sectionName);
            appSettings = null;
        }
    }
}
