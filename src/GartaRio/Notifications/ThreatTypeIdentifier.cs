/*
 * Threat categories numbered implicitly, from Ransomware at 0 to ProcessTampering at 23.
 */
namespace GartaRio.Notifications
{
    internal enum ThreatTypeIdentifier
    {
        Ransomware = 0,
        Backdoor,
        Dropper,
        PUA,
        Spyware,
        Virus,
        Worm,
        CodeInjection,
        nonPE,
        /// <summary>
        /// Names shared with DetectMetodType have different numbers: this one is 9 here, but
        /// MaliciousPowershell is 3 there.
        /// </summary>
        MaliciousPowershell,
        SuspiciousPowershell,
        SuspiciousScriptControl,
        KnownShellcode,
        ArbitraryShellcode,
        CredentialsDump,
        AutomaticHunting,
        AmsiBypass,
        DotnetReflective,
        ReflectivePE,
        DirectSyscall,
        MaliciousJavascript,
        DualUse,
        MemoryScanning,
        ProcessTampering,
    }

}
