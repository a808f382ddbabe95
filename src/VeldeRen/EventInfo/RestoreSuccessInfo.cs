/*
 * Gives the texts shown for a file restored from quarantine, decoding the path from extraData
 * before it goes into the localized details template.
 */
using Newtonsoft.Json;
using System;

namespace VeldeRen.EventInfo
{
    /// <summary>
    /// Event for a file restored from quarantine; the path arrives percent-encoded.
    /// </summary>
    class RestoreSuccessInfo : EventInfoInterface
    {
        [JsonProperty("path")]
        public string Path { get; set; }

        public string getDetails()
        {
            // For example, C%3A%5Crestored.doc becomes C:\restored.doc in the details.
            return String.Format(GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_restoreSuccessDetails"), Uri.UnescapeDataString(Path));
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_restoreSuccess");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
