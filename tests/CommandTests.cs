/*
 * Checks that each service command leaves a RequestTime value of type long under its own key below
 * UI\Cmd, whether the command starts from the UI's Commands or from a command-line argument.
 */
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace GartaRio.Tests
{
    public class CommandTests : AgentTest
    {
        [Fact]
        public void CheckForUpdatesLeavesTheRequestWhereTheServiceReadsIt()
        {
            Utils.Commands.checkForUpdates();
            Assert.IsType<long>(Registry.GetValue(UI_KEY + @"\Cmd\CheckForUpdates", "RequestTime", null));
        }

        [Theory]
        [InlineData("/cl", "CollectLogs")]
        [InlineData("/CU", "CheckForUpdates")]
        [InlineData("/tcs", "TriggerManualRepetitiveEventsStatisticsReporter")]
        public void AnExternalCommandIsPassedToTheServiceWithoutTheUi(string argument, string command)
        {
            // Main names the WPF application, which Mono can't load, so its command branch is called alone.
            typeof(MainClass).GetMethod("handleExternalCommand", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { argument } });
            // A QWord value reads back as a long, which this type check relies on.
            Assert.IsType<long>(Registry.GetValue(UI_KEY + @"\Cmd\" + command, "RequestTime", null));
        }
    }
}
