using Microsoft.Win32;
using System;

namespace GartaRio.Utils
{
    public class DeepReg
    {
        public static int getLanguage()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings", "Language", -1);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getOnlineStatusThresholdSeconds()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "OnlineStatusThreshold", 1800);
            }
            catch (Exception)
            {
                return 1800;
            }
        }

        public static int getInitialSetupInProgressStatus()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "InitialSetupInProgress", 1);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getDetectionLevel()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "detectionLevel", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getPreventionLevel()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "preventionLevel", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getConfigReloadPercent()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "ConfigReloadPercent", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getConfigDownloadPercent()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "ConfigDownloadPercent", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getFullScanPercent()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "ScanPercent", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string getIsDisplayEnabled()
        {
            try
            {
                return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "icdisplay", "false");
            }
            catch (Exception)
            {
                return "false";
            }
        }

        public static int getScanCounter()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "Analyzed", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getPrevented()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "Prevented", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static long getLastApplianceSuccessfulResponse()
        {
            try
            {
                return (long)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Network", "LastApplianceSuccessfulResponse", 0L);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int getScanStatus()
        {
            try
            {
                return (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio", "scanStatus", 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool IsScanRunning()
        {
            try
            {
                int status = (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "IsScanRunning", 0);
                return status != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string getClientVersion()
        {
            try
            {
                return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio", "Version", "0.0.0.0");
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static long getScanCompleteTime()
        {
            try
            {
                return (long)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI", "ScanCompleteTime", 0L);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool isAgentEnabled()
        {
            try
            {
                int enable = (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings", "State", 1);
                return (enable == 1);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool isFirewallEnabled()
        {
            if (!isAgentEnabled())
            {
                return false;
            }

            try
            {
                int firewall_enabled = (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Management\\Firewall\\Enable", "Enable", 0);
                return (firewall_enabled != 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool getIsolationStatus()
        {
            return isFirewallEnabled();
        }

        public static long getLastAlertTime()
        {
            try
            {
                return (long)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "lastAlertTime", 0L);
            }
            catch (Exception)
            {
                return 0L;
            }
        }

        public static string[] getActionMalicious()
        {
            try
            {
                return (string[])Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "actionMalicious", new string[0]) ?? new string[0];
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        public static bool getPreventExecutionSetting()
        {
            string[] actionMaliciousSettings = DeepReg.getActionMalicious();

            foreach (var action in actionMaliciousSettings)
            {
                if (action.Contains("PREVENT_EXECUTION"))
                {
                    return true;
                }
            }
            return false;
        }

        public static string getDApplianceIP()
        {
            try
            {
                return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Network", "DApplianceIP", "-");
            }
            catch (Exception)
            {
                return "0.0.0.0";
            }
        }

        public static bool getPendingFullScanStatus()
        {
            try
            {
                return ((int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio", "isPendingFullScan", 0) == 1);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool getBooleanValueFromRegistry(string keyName, string valueName, bool defaultValue)
        {
            var defValue = (defaultValue ? "true" : "false");

            try
            {
                return (string)Registry.GetValue(keyName, valueName, defValue) == "true";
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool getShouldDisplayPopupCustomization()
        {
            return getBooleanValueFromRegistry("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static", "shouldDisplayAgentPopupCustomization", false);
        }

        public static string getPopupCustomizationFirstLine()
        {
            try
            {
                return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static",
                    "agentPopupCustomizationFirstLine", string.Empty);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static bool getPopupCustomizationFirstLineIsLink()
        {
            return getBooleanValueFromRegistry("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static",
                    "agentPopupCustomizationFirstLineIsLink", false);
        }

        public static string getPopupCustomizationSecondLine()
        {
            try
            {
                return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static",
                    "agentPopupCustomizationSecondLine", string.Empty);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static bool getPopupCustomizationSecondLineIsLink()
        {
            return getBooleanValueFromRegistry("HKEY_LOCAL_MACHINE\\Software\\PrideVio\\Settings\\Static",
                    "agentPopupCustomizationSecondLineIsLink", false);
        }
    }
}
