/*
 * Checks how DeepReg reads the agent's settings from the registry. The tests cover the defaults
 * returned when the keys exist but hold no values, which entry of a multi-string action list
 * matters, how the firewall reading depends on the agent's State, and that a boolean counts as
 * true only for the exact string "true".
 */
using GartaRio.Utils;
using Microsoft.Win32;
using Xunit;

namespace GartaRio.Tests
{
    public class DeepRegTests : AgentTest
    {
        private const string STATIC_KEY = SETTINGS_KEY + @"\Static";

        [Fact]
        public void DefaultsApplyWhenTheServiceSetNothing()
        {
            foreach (string key in new[] { STATIC_KEY, SETTINGS_KEY + @"\Network", UI_KEY })
            {
                // Substring strips the hive prefix, because CreateSubKey on LocalMachine takes a
                // path relative to that hive. The keys are created empty, so the getters find no
                // values.
                Registry.LocalMachine.CreateSubKey(key.Substring("HKEY_LOCAL_MACHINE\\".Length)).Dispose();
            }

            Assert.Equal(-1, DeepReg.getLanguage());
            Assert.Equal(1800, DeepReg.getOnlineStatusThresholdSeconds());
            Assert.Equal((int)SetupInProgressState.SetupInProgress, DeepReg.getInitialSetupInProgressStatus());
            Assert.Equal("false", DeepReg.getIsDisplayEnabled());
            Assert.Equal("-", DeepReg.getDApplianceIP());
            Assert.Equal("0.0.0.0", DeepReg.getClientVersion());
            // With no State value the agent is expected to count as enabled, while the firewall
            // and the other flags default to off.
            Assert.True(DeepReg.isAgentEnabled());
            Assert.False(DeepReg.isFirewallEnabled());
            Assert.False(DeepReg.getPreventExecutionSetting());
            Assert.False(DeepReg.getPendingFullScanStatus());
            Assert.False(DeepReg.getShouldDisplayPopupCustomization());
            Assert.Equal(0L, DeepReg.getLastAlertTime());
        }

        [Fact]
        public void PreventExecutionCountsOnlyWhenAnActionNamesIt()
        {
            // PREVENT_EXECUTION anywhere in the list is enough; a list without it reads as false.
            Registry.SetValue(STATIC_KEY, "actionMalicious", new[] { "QUARANTINE", "PREVENT_EXECUTION" }, RegistryValueKind.MultiString);
            Assert.True(DeepReg.getPreventExecutionSetting());

            Registry.SetValue(STATIC_KEY, "actionMalicious", new[] { "QUARANTINE" }, RegistryValueKind.MultiString);
            Assert.False(DeepReg.getPreventExecutionSetting());
        }

        [Fact]
        public void TheFirewallCountsAsEnabledOnlyWhileTheAgentIs()
        {
            Registry.SetValue(SETTINGS_KEY + @"\Management\Firewall\Enable", "Enable", 1, RegistryValueKind.DWord);
            Registry.SetValue(SETTINGS_KEY, "State", 1, RegistryValueKind.DWord);
            Assert.True(DeepReg.getIsolationStatus());

            // Only State changes here, yet the firewall must then read as disabled.
            Registry.SetValue(SETTINGS_KEY, "State", 0, RegistryValueKind.DWord);
            Assert.False(DeepReg.isFirewallEnabled());
        }

        [Fact]
        public void OnlyTheStringTrueReadsAsTrue()
        {
            Registry.SetValue(STATIC_KEY, "shouldDisplayAgentPopupCustomization", "true");
            // Both "True" with a capital letter and the DWord 1 below are expected to read as
            // false.
            Registry.SetValue(STATIC_KEY, "agentPopupCustomizationFirstLineIsLink", "True");
            Registry.SetValue(STATIC_KEY, "agentPopupCustomizationSecondLineIsLink", 1, RegistryValueKind.DWord);

            Assert.True(DeepReg.getShouldDisplayPopupCustomization());
            Assert.False(DeepReg.getPopupCustomizationFirstLineIsLink());
            Assert.False(DeepReg.getPopupCustomizationSecondLineIsLink());
            // A DWord is not a string, so the default passed here comes back, while the getter
            // above is expected to give false for the same value.
            Assert.True(DeepReg.getBooleanValueFromRegistry(STATIC_KEY, "agentPopupCustomizationSecondLineIsLink", true));
        }
    }
}
