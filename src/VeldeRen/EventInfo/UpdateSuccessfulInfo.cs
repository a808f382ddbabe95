/*
 * Describes a successful update. The event type and details are resource strings fetched through
 * LanguagePicker.getLanguage each time a getter runs.
 */
using System.Text;

namespace VeldeRen.EventInfo
{
    class UpdateSuccessfulInfo : EventInfoInterface
    {
        public string getDetails()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateSuccessDetails");
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateSuccessful");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
