/*
 * Describes a failed update. The event type and details are resource strings fetched through
 * LanguagePicker.getLanguage each time they are requested.
 */
using System.Text;

namespace VeldeRen.EventInfo
{
    class UpdateFailedInfo : EventInfoInterface
    {
        public string getDetails()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateFailedDetails");
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateFailed");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
