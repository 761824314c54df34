// Stand-in for the settings of Quatevia.Commun.ParametrageRepertoire (real): user-scoped folders.
using System.Configuration;

namespace Quatevia.Commun.ParametrageRepertoire.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RepertoireTravail { get { return (string)this["RepertoireTravail"]; } set { this["RepertoireTravail"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RepertoireSauvegarde { get { return (string)this["RepertoireSauvegarde"]; } set { this["RepertoireSauvegarde"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RepertoireLog { get { return (string)this["RepertoireLog"]; } set { this["RepertoireLog"] = value; } }
    }
}
