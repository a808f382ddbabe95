/*
 * Bundles one notification's kind, text, classification enums and popup lines. Both types are
 * structs, so an assignment copies every field.
 */
namespace GartaRio.Notifications
{
    internal struct NotificationWrapper
    {
        /// <summary>
        /// In a default instance each enum holds its 0 member: MalwarePrevented, Unknown, Brain,
        /// Ransomware and NoScriptType.
        /// </summary>
        public NotificationType type;
        public string text;
        public FileTypeIdentifier fileType;
        public DetectMetodType detectMethodType;
        public ThreatTypeIdentifier threatType;
        public ScriptTypeIdentifier scriptType;
        public PopupCustomizationInfo popupCustomizationInfo;
    }

    internal struct PopupCustomizationInfo
    {
        public bool shouldDisplayPopupCustomization;
        public string firstLine;
        public bool isFirstLineLink;
        public string secondLine;
        public bool isSecondLineLink;
    }
}
