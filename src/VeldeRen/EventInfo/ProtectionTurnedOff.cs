/*
 * Reports that protection was turned off, as a user action. Both texts are looked up by resource
 * key from LanguagePicker.getLanguage again on every call.
 */
using System;

namespace VeldeRen.EventInfo
{
    class ProtectionTurnedOff : EventInfoInterface
    {
        public string getDetails()
        {
            return String.Format(GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_protectionOff"));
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
