using System;
using System.IO;
using GartaRio;
using Microsoft.Win32;
using Xunit;

// The tests share the agent's registry and the current language, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GartaRio.Tests
{
    /// <summary>
    /// Each test starts with no agent values in the run's registry and with the language files
    /// that the build copies beside the tests.
    /// </summary>
    public abstract class AgentTest
    {
        protected const string ROOT_KEY = @"HKEY_LOCAL_MACHINE\Software\PrideVio";
        protected const string SETTINGS_KEY = ROOT_KEY + @"\Settings";
        protected const string UI_KEY = ROOT_KEY + @"\UI";

        protected AgentTest()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\PrideVio", false);
            Paths.LANGUAGE_FOLDER = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
        }
    }
}
