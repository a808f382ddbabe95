// Stand-in for the protection service's RPC client (RpcClientLib), which can't be had here. It does
// the service's side of each call on the registry under HKEY_LOCAL_MACHINE\Software\PrideVio, in
// the values that GartaRio's DeepReg reads back, so what it writes is what the UI later shows. The
// service stand-in (stubs/Service) fills the alert log that getAlertLogUtc reads.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RpcClientLib
{
    public static class RpcClient
    {
        // Copies of GartaRio's SharedConsts, which is internal to GartaRio.
        public const string SETTINGS_KEY = @"HKEY_LOCAL_MACHINE\Software\PrideVio\Settings";
        public const string UI_KEY = @"HKEY_LOCAL_MACHINE\Software\PrideVio\UI";
        public const string UI_COMMAND = UI_KEY + @"\Cmd";
        public const string UI_COLLECT_LOGS_COMMAND = UI_COMMAND + @"\CollectLogs";
        public const string UI_CHECK_FOR_UPDATES_COMMAND = UI_COMMAND + @"\CheckForUpdates";
        public const string UI_STATISTICS_REPORT_COMMAND = UI_COMMAND + @"\TriggerManualRepetitiveEventsStatisticsReporter";
        /// <summary>
        /// Value under each command key: the request's time in ms since the Unix epoch, UTC.
        /// </summary>
        public const string COMMAND_REQUEST_TIME_VALUE = "RequestTime";
        /// <summary>
        /// The service's alert log under UI_KEY: a JSON array of alerts in AlertJson's shape.
        /// </summary>
        public const string ALERT_LOG_VALUE = "AlertLog";
        /// <summary>
        /// Where the service collects its logs: GartaRio's Paths.PROGRAM_DATA_FOLDER\logs, which its
        /// collect logs command opens.
        /// </summary>
        public const string LOGS_FOLDER = @"C:\ProgramData\Pridevio\logs";

        /// <summary>
        /// Records the request and collects the log this stand-in holds, the alert log, into LOGS_FOLDER.
        /// </summary>
        public static void setCollectLogsCommand()
        {
            setCommand(UI_COLLECT_LOGS_COMMAND);
            Directory.CreateDirectory(LOGS_FOLDER);
            File.WriteAllText(Path.Combine(LOGS_FOLDER, ALERT_LOG_VALUE + ".json"), Registry.GetValue(UI_KEY, ALERT_LOG_VALUE, null) as string ?? "[]");
        }

        public static void setCheckForUpdatesCommand()
        {
            setCommand(UI_CHECK_FOR_UPDATES_COMMAND);
        }

        public static void setTriggerManualRepetitiveEventsStatisticsReporterCommand()
        {
            setCommand(UI_STATISTICS_REPORT_COMMAND);
        }

        private static void setCommand(string commandKey)
        {
            Registry.SetValue(commandKey, COMMAND_REQUEST_TIME_VALUE, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), RegistryValueKind.QWord);
        }

        public static void setLanguage(int language)
        {
            Registry.SetValue(SETTINGS_KEY, "Language", language, RegistryValueKind.DWord);
        }

        public static void setInitialSetupInProgress(int state)
        {
            Registry.SetValue(UI_KEY, "InitialSetupInProgress", state, RegistryValueKind.DWord);
        }

        /// <summary>
        /// The agent's State value is 1 while it is enabled; defaultValue when the state is not set.
        /// </summary>
        public static bool isEnabled(string policy, bool defaultValue)
        {
            object state = Registry.GetValue(SETTINGS_KEY, "State", null);
            return state is int ? (int)state == 1 : defaultValue;
        }

        public static string getDeviceName()
        {
            return Environment.MachineName;
        }

        public static void getLastScanned(out string path)
        {
            path = Registry.GetValue(UI_KEY, "LastScanned", null) as string ?? "";
        }

        /// <summary>
        /// The alerts whose utctimestamp is at or after utcTimestamp, oldest first, as a JSON array.
        /// </summary>
        public static bool getAlertLogUtc(out string json, ulong utcTimestamp)
        {
            string log = Registry.GetValue(UI_KEY, ALERT_LOG_VALUE, null) as string;
            JArray alerts = string.IsNullOrEmpty(log) ? new JArray() : JArray.Parse(log);
            json = new JArray(alerts.Where(alert => (ulong)alert["utctimestamp"] >= utcTimestamp)
                                    .OrderBy(alert => (ulong)alert["utctimestamp"])).ToString(Formatting.None);
            return true;
        }
    }
}
