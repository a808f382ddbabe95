/*
 * Reports a folder exclusion added by the user. Path is filled from the JSON key path, and the
 * details text shows a short name derived from it.
 */
using Newtonsoft.Json;
using System;

namespace VeldeRen.EventInfo
{
    class StaticFolderExclusionAdded : EventInfoInterface
    {
        [JsonProperty("path")]
        public string Path { get; set; }
        public string FileName
        {
            get
            {
                // Percent escapes are decoded first, so /data/My%20Logs gives My Logs. For
                // /data/My%20Logs/ there is no file name, so the whole decoded path is returned.
                string unescapedPath = Uri.UnescapeDataString(Path);
                string filename = System.IO.Path.GetFileName(unescapedPath);
                if (filename == String.Empty)
                {
                    return unescapedPath;
                }
                return filename;
            }

            set
            {

            }
        }

        public string getDetails()
        {
            return String.Format(GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_addFolderExclusion"), FileName);
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_userAction");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
