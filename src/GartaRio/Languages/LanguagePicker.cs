/*
 * Loads localized strings from a per-language XML file and serves them by key through one shared
 * instance. The language code comes from the number returned by DeepReg.getLanguage, mapped
 * through a static table, with "en" used for any unmapped number. The constructor builds the file
 * path from that code and fills a string dictionary. The static constructor creates the first
 * shared instance, reload replaces it so a changed language setting takes effect, and getLanguage
 * returns whichever instance is current.
 */
using GartaRio.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace GartaRio.Languages
{
    class LanguagePicker
    {
        /// <summary>
        /// Each short name is also the folder name under the language folder that holds that
        /// language's lang.xml.
        /// </summary>
        private static Dictionary<LanguageId, string> m_languageIdToShortName = new Dictionary<LanguageId, string>()
        {
            {LanguageId.English, "en"},
            {LanguageId.French, "fr"},
            {LanguageId.Spanish, "es"},
            {LanguageId.German, "de"},
            {LanguageId.Italian, "it"},
            {LanguageId.Japanese, "jp"},
            {LanguageId.Portuguese_Brazil, "pt-BR"},
            {LanguageId.Chinese_Simplified, "zh-HANS"},
            {LanguageId.Danish, "da"},
            {LanguageId.Finnish, "fi"},
            {LanguageId.Norwegian, "nb-NO"},
            {LanguageId.Dutch, "nl"},
            {LanguageId.Portuguese_Portugal, "pt-PT"},
            {LanguageId.Swedish, "sv"}
        };
        private static string getLanguageName(LanguageId languageNumber)
        {
            string name;
            if (m_languageIdToShortName.TryGetValue(languageNumber, out name))
            {
                return name;
            }
            return "en";
        }

        /// <summary>
        /// Field initializers run before the constructor body, so m_language is already set when
        /// the constructor builds the XML path from it.
        /// </summary>
        private string m_language = getLanguageSelectionName();
        private Dictionary<string, string> m_stringList = new Dictionary<string, string>();

        private static LanguagePicker m_currentView;

        static LanguagePicker()
        {
            m_currentView = new LanguagePicker();
        }

        public static LanguagePicker reload()
        {
            // Reads the language setting and the XML file again; callers holding the previous
            // instance keep its old strings.
            m_currentView = new LanguagePicker();
            return m_currentView;
        }

        public static LanguagePicker getLanguage()
        {
            return m_currentView;
        }

        public LanguageId getLanguageId()
        {
            // First throws when nothing matches, but m_language only ever holds a value from this
            // table or the "en" fallback, which is in it.
            return m_languageIdToShortName.First(x => x.Value == m_language).Key;
        }

        public LanguagePicker()
        {
            initStringList(getLanguageXmlPath());
        }

        private static string getLanguageSelectionName()
        {
            return getLanguageName((LanguageId)DeepReg.getLanguage());
        }

        public string GetString(string name)
        {
            if (m_stringList.ContainsKey(name))
            {
                return m_stringList[name];
            }
            // A missing key returns this placeholder instead of throwing.
            return "Unknown String";
        }

        public string getName()
        {
            return m_language;
        }

        public string getLanguageXmlPath()
        {
            // For example, French gives LANGUAGE_FOLDER\fr\lang.xml.
            return Paths.LANGUAGE_FOLDER + @"\" + m_language + @"\" + "lang.xml";
        }

        private void initStringList(string langFilePath)
        {
            m_stringList.Clear();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            using XmlReader xmlReader = XmlReader.Create(langFilePath, xmlReaderSettings);
            xmlReader.MoveToContent();
            while (xmlReader.Read())
            {
                // Only "data" elements become entries; when a name repeats, the first one read is
                // kept.
                if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == "data"))
                {
                    try
                    {
                        KeyValuePair<string, string> item = parseItem(xmlReader);
                        if (!m_stringList.ContainsKey(item.Key))
                        {
                            m_stringList.Add(item.Key, item.Value);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private KeyValuePair<string, string> parseItem(XmlReader reader)
        {
            // A missing name attribute gives a null key, which the dictionary rejects, so the
            // caller's catch drops that entry.
            string key = reader.GetAttribute("name");
            reader.ReadToDescendant("value");
            // Reads the text of the first "value" child found by ReadToDescendant.
            string value = reader.ReadElementContentAsString();
            return new KeyValuePair<string, string>(key, value);
        }

    }
}
