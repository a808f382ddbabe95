/*
 * Serves localized UI strings from a theme archive embedded in the running executable. The static
 * constructor builds one shared instance, which getLanguage returns. Its constructor picks a JSON
 * language file for the current UI culture and loads it into a key-to-text dictionary that
 * GetString reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using WizardInstaller;
using System.IO;
using WizardInstaller.ResourceExtractor;

namespace WizardInstaller.Languages
{
    class LanguagePicker
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the culture name is already set
        /// when the constructor picks the file.
        /// </summary>
        private string m_language = getOSLanguageName();
        private Dictionary<string, string> m_stringList = new Dictionary<string, string>();

        private static LanguagePicker m_currentView;
        private const string DEFAULT_LANG_FILE = "en.json";

        static LanguagePicker()
        {
            m_currentView = new LanguagePicker();
        }
        public static LanguagePicker getLanguage()
        {
            return m_currentView;
        }

        /// <summary>
        /// Fallback order, for example "fr-CA": fr-CA.json, then fr.json, then en.json; a name
        /// without a hyphen goes straight to en.json if its exact file is absent.
        /// </summary>
        private string getLanguageFileName(string osLanguage, ThemeZip themeZip)
        {
            if (themeZip.hasFile(osLanguage + ".json"))
                return osLanguage + ".json";

            if (!osLanguage.Contains('-'))
                return DEFAULT_LANG_FILE;

            string trimmedOsLanguage = osLanguage.Split('-')[0];
            if (themeZip.hasFile(trimmedOsLanguage + ".json"))
                return trimmedOsLanguage + ".json";

            return DEFAULT_LANG_FILE;
        }

        public LanguagePicker()
        {
            // Reads the embedded resource into memory and opens it as the theme archive.
            var themeZip = new ThemeZip(new MemoryStream(ResourceManager.GetResourceFromCurrentExecutable(new IntPtr(26))));
            initStringList(themeZip.getFile(getLanguageFileName(m_language, themeZip)));
        }

        private static string getOSLanguageName()
        {
            return CultureInfo.CurrentUICulture.Name;
        }

        public string GetString(string name)
        {
            if (m_stringList.ContainsKey(name))
            {
                return m_stringList[name];
            }

            // A missing key yields a fixed placeholder instead of throwing.
            return "Unknown String";
        }

        private void initStringList(Stream langFileStream)
        {
            m_stringList.Clear();

            // read file and convert from json to object
            string content;
            using (StreamReader reader = new StreamReader(langFileStream))
            {
                content = reader.ReadToEnd();
            }
            // Expects a flat JSON object whose values are all strings.
            m_stringList = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(content);
        }
    }
}
