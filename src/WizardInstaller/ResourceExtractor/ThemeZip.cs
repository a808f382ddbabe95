using System.IO;
using System.IO.Compression;

namespace WizardInstaller.ResourceExtractor
{
    /// <summary>
    /// The installer's theme archive, read from the zip's bytes; entries are found by their full
    /// name inside the archive, such as "en.json".
    /// </summary>
    class ThemeZip
    {
        private ZipArchive m_archive;

        public ThemeZip(Stream zipStream)
        {
            m_archive = new ZipArchive(zipStream, ZipArchiveMode.Read);
        }

        public bool hasFile(string name)
        {
            return m_archive.GetEntry(name) != null;
        }

        public Stream getFile(string name)
        {
            return m_archive.GetEntry(name).Open();
        }
    }
}
