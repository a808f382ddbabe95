namespace VeldeRen.EventInfo
{
    /// <summary>
    /// Event for the device being isolated from the network or released; it carries no data of its
    /// own, only which of the two it was.
    /// </summary>
    class NetworkIsolationInfo : EventInfoInterface
    {
        private bool m_enabled;

        public NetworkIsolationInfo(bool enabled)
        {
            m_enabled = enabled;
        }

        public string getDetails()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString(m_enabled ? "Alert_networkIsolationOn" : "Alert_networkIsolationOff");
        }

        public string getEventType()
        {
            return GartaRio.Languages.LanguagePicker.getLanguage().GetString("Alert_networkIsolation");
        }

        public string eventHash
        {
            get;
            set;
        }
    }
}
