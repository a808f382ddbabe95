/*
 * Builds a temporary theme zip holding en.json, pt.json and fr-FR.json, sets the UI culture to
 * pt-BR, and checks that the wizard's string table holds the pt.json text and answers an unknown
 * key with its placeholder.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace GartaRio.Tests.Installer
{
    public class InstallerLanguageTests
    {
        private static void addFile(ZipArchive zip, string name, string json)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), Encoding.UTF8))
            {
                writer.Write(json);
            }
        }

        /// <summary>
        /// The executable's theme zip has no pt-BR.json, so a Brazilian Portuguese system gets the
        /// language part's pt.json rather than en.json.
        /// </summary>
        [Fact]
        public void TheWizardReadsTheLanguagePartOfTheOsCultureFromTheThemeZip()
        {
            string themeZip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            using (var zip = new ZipArchive(File.Create(themeZip), ZipArchiveMode.Create))
            {
                addFile(zip, "en.json", "{\"Next\":\"Next\"}");
                addFile(zip, "pt.json", "{\"Next\":\"Seguinte\"}");
                addFile(zip, "fr-FR.json", "{\"Next\":\"Suivant\"}");
            }
            Environment.SetEnvironmentVariable("THEME_ZIP", themeZip);
            // The culture must be set before the first getLanguage call, because the shared
            // instance reads the culture only once, when the class is first used.
            CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");

            var wizardStrings = WizardInstaller.Languages.LanguagePicker.getLanguage();
            Assert.Equal("Seguinte", wizardStrings.GetString("Next"));
            // Neither file defines Back, so the lookup is expected to return the placeholder
            // rather than throw.
            Assert.Equal("Unknown String", wizardStrings.GetString("Back"));
        }
    }
}
