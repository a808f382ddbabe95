/*
 * Kinds of notification, numbered from MalwarePrevented at 0 to SuspiciousActivity at 6.
 */
namespace GartaRio.Notifications
{
    internal enum NotificationType
    {
        MalwarePrevented = 0,
        ScriptBlocked,
        BehavioralAnalysisBlocked,
        FileRestore,
        NetworkIsolationEnabled,
        NetworkIsolationDisabled,
        SuspiciousActivity
    }
}
