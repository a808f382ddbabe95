/*
 * Describes an available update. The event-type and details texts are looked up by resource key
 * through LanguagePicker.getLanguage on each call.
 */
namespace VeldeRen.EventInfo
{
    class UpdateAvailableInfo : EventInfoInterface
    {
        public string getDetails()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateAvailableDetails");
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_updateAvailable");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
