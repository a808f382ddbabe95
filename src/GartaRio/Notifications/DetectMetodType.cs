/*
 * Names the detection methods a notification can report.
 */
namespace GartaRio.Notifications
{
    internal enum DetectMetodType
    {
        Brain = 0,
        Ransomware,
        Injection,
        MaliciousPowershell,
        SuspiciousPowershell,
        SuspiciousScriptControl,
        KnownShellcode,
        ArbitraryShellcode,
        CredentialsDump,
        AutomaticHuntingRemediated,
        AmsiBypass,
        DotnetReflective,
        ReflectivePE,
        DirectSyscall,
        MaliciousJavascript,
        Memoryscanning,
        /// <summary>
        /// Implicit numbering from Brain at 0 makes this 16, so inserting a member above it shifts
        /// every later value.
        /// </summary>
        ProcessTampering,
    }
}
