/*
 * Script kinds with explicit values 0, 34, 48, 49 and 50.
 */
namespace GartaRio.Notifications
{
    internal enum ScriptTypeIdentifier
    {
        NoScriptType = 0,
        Powershell = 34,
        PowershellInteractive = 48,
        ActiveScript = 49,
        MSHTAScript = 50,
    }
}
