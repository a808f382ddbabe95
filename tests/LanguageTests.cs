/*
 * Checks the localisation lookup: a language id set through RpcClient is read by
 * LanguagePicker.reload, which returns a picker that getLanguage then also returns. So each test
 * calls setLanguage before reload. The tests cover a changed setting, an earlier picker keeping
 * its strings, an unmapped id falling back to English, the "Unknown String" text for missing keys,
 * and duplicate keys. A last test walks every LanguageId. Paths.LANGUAGE_FOLDER is static state,
 * and the duplicate-key test points it at a temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GartaRio.Languages;
using Newtonsoft.Json.Linq;
using RpcClientLib;
using Xunit;

namespace GartaRio.Tests
{
    public class LanguageTests : AgentTest
    {
        [Fact]
        public void TheRegistryLanguageIsLoadedAndReloadFollowsAChange()
        {
            RpcClient.setLanguage((int)LanguageId.Japanese);
            LanguagePicker japanese = LanguagePicker.reload();
            Assert.Equal(LanguageId.Japanese, japanese.getLanguageId());
            Assert.Equal("設定", LanguagePicker.getLanguage().GetString("MenuSettings"));

            RpcClient.setLanguage((int)LanguageId.French);
            LanguagePicker.reload();
            Assert.Equal("Paramètres", LanguagePicker.getLanguage().GetString("MenuSettings"));
            // The picker from the first reload still gives Japanese after the second reload, so
            // keep earlier pickers independent of later reloads.
            Assert.Equal("設定", japanese.GetString("MenuSettings"));
        }

        [Fact]
        public void AnUnmappedLanguageFallsBackToEnglishAndAnUnknownKeyIsShownAsSuch()
        {
            RpcClient.setLanguage((int)LanguageId.Korean);
            LanguagePicker.reload();
            // Korean has no mapped folder, so the picker's name is "en".
            Assert.Equal("en", LanguagePicker.getLanguage().getName());
            Assert.Equal("Settings", LanguagePicker.getLanguage().GetString("MenuSettings"));
            Assert.Equal("Unknown String", LanguagePicker.getLanguage().GetString("NoSuchKey"));
        }

        [Fact]
        public void TheFirstOfTwoDuplicateKeysWins()
        {
            // A Guid in "N" format gives a fresh folder name, so no earlier file is read.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "en"));
            File.WriteAllText(Path.Combine(folder, "en", "lang.xml"),
                "<root><data name=\"MenuHome\"><value>First</value></data><data name=\"MenuHome\"><value>Second</value></data></root>");
            Paths.LANGUAGE_FOLDER = folder;

            // Both entries are named MenuHome, and GetString must return the first one's value.
            Assert.Equal("First", LanguagePicker.reload().GetString("MenuHome"));
        }

        /// <summary>
        /// Every language of the picker's table loads every English key, and keeps each {0}. Each
        /// status the tray shows fits NotifyIcon's 63 characters with a version of 15.
        /// </summary>
        [Fact]
        public void EveryLanguageHoldsEveryEnglishKey()
        {
            // The English file is the reference, mapping each data name to its value.
            var englishKeys = XDocument.Load(Path.Combine(Paths.LANGUAGE_FOLDER, "en", "lang.xml")).Root.Elements("data")
                .ToDictionary(data => data.Attribute("name").Value, data => data.Element("value").Value);
            string trayHoverText = (string)JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json")))["TrayHoverText"];
            string[] trayStatuses = { "HomeTitleSystemIsDisabled", "HomeTitleNetworkIsolationEnabled", "HomeTitleSetupError",
                                      "HomeTitleWaitingToValidateToken", "HomeTitleSetupInProgress", "HomeTitleSystemIsProtected" };

            foreach (LanguageId language in Enum.GetValues(typeof(LanguageId)))
            {
                RpcClient.setLanguage((int)language);
                LanguagePicker picker = LanguagePicker.reload();
                foreach (var key in englishKeys)
                {
                    string text = picker.GetString(key.Key);
                    Assert.True(text != "Unknown String", picker.getName() + " lacks " + key.Key);
                    Assert.Equal(key.Value.Contains("{0}"), String.Format(text, "\u0001").Contains("\u0001"));
                }
                foreach (string status in trayStatuses)
                {
                    string trayText = String.Format("{0} {1} | {2}", trayHoverText, "255.255.255.255", picker.GetString(status));
                    // For hover text of length H, the formatted line is H + 1 + 15 + 3 + status
                    // length, so H + status length must stay at or under 44.
                    Assert.True(trayText.Length <= 63, picker.getName() + "'s tray text is too long: " + trayText);
                }
            }
        }
    }
}
