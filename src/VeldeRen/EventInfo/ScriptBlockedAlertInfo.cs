using GartaRio.Notifications;
using Newtonsoft.Json;
using System;

namespace VeldeRen.EventInfo
{
    /// <summary>
    /// Event for a blocked script; the command line arrives percent-encoded.
    /// </summary>
    class ScriptBlockedAlertInfo : EventInfoInterface
    {
        [JsonProperty("cmdLine")]
        public string CmdLine { get; set; }

        /// <summary>
        /// Its numbers are the ClassificationReason script values, such as 34 for Powershell.
        /// </summary>
        [JsonProperty("scriptType")]
        public ScriptTypeIdentifier ScriptType { get; set; }

        public string unescapedCmdLine
        {
            get
            {
                return Uri.UnescapeDataString(CmdLine);
            }
        }

        public string getDetails()
        {
            return String.Format(GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_scriptBlockedDetails"), unescapedCmdLine);
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_scriptBlocked");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
