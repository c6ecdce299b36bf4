using System.Configuration;

namespace JalvaTor.Framework.settings
{
    /// <summary>
    /// The program's settings from the appSettings section of its config file.
    /// </summary>
    public class AppSettings
    {
        private static AppSettings instance;

        public static AppSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppSettings();
                }
                return instance;
            }
        }

        /// <summary>Culture of texts and formats, e.g. ru-RU.</summary>
        public string Culture { get; private set; }

        /// <summary>Program type, e.g. CARNET: the certificate type of the key and the archive names.</summary>
        public string AppType { get; private set; }

        /// <summary>Code of the country that issues the certificates, e.g. RU.</summary>
        public string CountryIssued { get; private set; }

        private AppSettings()
        {
            Culture = Read("Culture", "ru-RU");
            AppType = Read("AppType", "CARNET");
            CountryIssued = Read("CountryIssued", "RU");
        }

        private static string Read(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
