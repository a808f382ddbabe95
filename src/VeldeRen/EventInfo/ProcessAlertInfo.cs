using Newtonsoft.Json;
using System;

namespace VeldeRen.EventInfo
{
    /// <summary>
    /// Event for a process whose malicious behaviour was prevented or remediated; the process path
    /// arrives percent-encoded.
    /// </summary>
    class ProcessAlertInfo : EventInfoInterface
    {
        [JsonProperty("path")]
        public string Path { get; set; }

        public string getDetails()
        {
            return String.Format(GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_processPreventedDetails"), Uri.UnescapeDataString(Path));
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_processPrevented");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
