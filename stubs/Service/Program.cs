// Stand-in for the protection service's part at GartaRio's start, which can't be had here (a small
// console program, run on Windows as administrator before GartaRio.exe). At its start it sets the
// agent's state to enabled (State = 1 under Settings) and the display setting to "true" (icdisplay
// under Settings\Static, without which GartaRio ends), and it creates the two named events that
// GartaRio waits on and keeps them while it runs:
// - an empty line signals the display event, so GartaRio shows its console;
// - a line holding one alert as JSON, such as {"type":0,"extraData":"{\"path\":\"C%3A%5Ca.exe\"}"},
//   appends it to the alert log with the current time and sets lastAlertTime, so GartaRio's alert
//   watcher fetches it;
// - "quit", or the end of the input, signals the stop event, so GartaRio exits.
using System;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using RpcClientLib;

namespace ServiceStandIn
{
    class Program
    {
        // GartaRio's Consts.UI_STOP_EVENT_NAME and Consts.UI_DISPLAY_EVENT_NAME.
        const string UI_STOP_EVENT_NAME = "Global\\eec18760-0c26-4bd0-aa4c-1d6b83d5ca8d";
        const string UI_DISPLAY_EVENT_NAME = "Local\\DalteRen";
        const string STATIC_SETTINGS_KEY = RpcClient.SETTINGS_KEY + "\\Static";

        static void Main()
        {
            Registry.SetValue(RpcClient.SETTINGS_KEY, "State", 1, RegistryValueKind.DWord);
            Registry.SetValue(STATIC_SETTINGS_KEY, "icdisplay", "true");
            var stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, UI_STOP_EVENT_NAME);
            var displayEvent = new EventWaitHandle(false, EventResetMode.ManualReset, UI_DISPLAY_EVENT_NAME);
            System.Console.WriteLine("Empty line: show the console; a JSON line: raise that alert; quit: stop.");

            string line;
            while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() == "")
                {
                    displayEvent.Set();
                }
                else
                {
                    raiseAlert(JObject.Parse(line));
                }
            }
            stopEvent.Set();
        }

        static void raiseAlert(JObject alert)
        {
            long utcNow = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            alert["timestamp"] = utcNow + (long)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMilliseconds;
            alert["utctimestamp"] = utcNow;
            if (alert["alertHash"] == null)
            {
                alert["alertHash"] = Guid.NewGuid().ToString("N");
            }
            string log = Registry.GetValue(RpcClient.UI_KEY, RpcClient.ALERT_LOG_VALUE, null) as string;
            JArray alerts = string.IsNullOrEmpty(log) ? new JArray() : JArray.Parse(log);
            alerts.Add(alert);
            Registry.SetValue(RpcClient.UI_KEY, RpcClient.ALERT_LOG_VALUE, alerts.ToString(Newtonsoft.Json.Formatting.None));
            Registry.SetValue(STATIC_SETTINGS_KEY, "lastAlertTime", utcNow, RegistryValueKind.QWord);
        }
    }
}
