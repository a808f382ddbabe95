/*
 * Follows an alert from the service's alert log to the UI. fetchAlerts writes a JSON array into
 * the AlertLog registry value, reads it back through getAlertLogUtc from a cursor, and
 * deserializes the result into AlertJson objects, whose EventInfo, EventType and Details the tests
 * inspect. The tests also cover which timestamps the cursor keeps and what AlertJson equality
 * compares.
 */
using System.Collections.Generic;
using GartaRio.Notifications;
using Microsoft.Win32;
using Newtonsoft.Json;
using RpcClientLib;
using VeldeRen.EventInfo;
using Xunit;

namespace GartaRio.Tests
{
    public class AlertTests : AgentTest
    {
        private static string alert(AlertTypes type, ulong utcTimestamp, string extraData)
        {
            // Both timestamps get the same number, and the hash is built from it, so an alert made
            // with 1 carries hash1.
            return JsonConvert.SerializeObject(new { type = (int)type, timestamp = utcTimestamp, utctimestamp = utcTimestamp, extraData = extraData, alertHash = "hash" + utcTimestamp });
        }

        /// <summary>
        /// Reads the service's alert log from the cursor on, as the alert watcher does.
        /// </summary>
        private static List<AlertJson> fetchAlerts(ulong cursor, params string[] log)
        {
            // Joining the pieces with commas inside brackets makes one JSON array; with no pieces
            // the value is "[]".
            Registry.SetValue(UI_KEY, "AlertLog", "[" + string.Join(",", log) + "]");
            string serializedAlertsLog;
            Assert.True(RpcClient.getAlertLogUtc(out serializedAlertsLog, cursor));
            return JsonConvert.DeserializeObject<List<AlertJson>>(serializedAlertsLog);
        }

        [Fact]
        public void EachAlertKindGivesItsEventInfoWithLocalizedTexts()
        {
            RpcClient.setLanguage((int)LanguageId.English);
            // The language is set before the reload so that the assertions below can compare
            // against English texts.
            Languages.LanguagePicker.reload();
            // A cursor of 1 keeps all nine alerts, whose utctimestamps run from 1 to 9, and they
            // come back in that order, so each index below matches its line.
            List<AlertJson> alerts = fetchAlerts(1,
                alert(AlertTypes.MalwarePrevented, 1, "{\"type\":\"PEFileType\",\"reason\":60,\"path\":\"C%3A%5Cmy%20file.exe\",\"malwareFamilyClassificationScores\":{\"Backdoor\":0.9}}"),
                alert(AlertTypes.RestoreSuccess, 2, "{\"path\":\"C%3A%5Crestored.doc\"}"),
                alert(AlertTypes.InjectionBlocked, 3, "{\"path\":\"C%3A%5Cevil.exe\"}"),
                alert(AlertTypes.MaliciousPowershellCommandExecution, 4, "{\"cmdLine\":\"powershell%20-enc%20AA%3D%3D\",\"scriptType\":34}"),
                alert(AlertTypes.NetworkIsolationOn, 5, ""),
                alert(AlertTypes.StaticFolderExclusionAdded, 6, "{\"path\":\"C%3A%5Cdata%5C\"}"),
                alert(AlertTypes.ThreatProtectionOff, 7, null),
                alert(AlertTypes.UpdateFailed, 8, null),
                alert(AlertTypes.FullScanStarted, 9, null));

            var malware = (MalwareAlertInfo)alerts[0].EventInfo;
            Assert.Equal("PEFileType", malware.Type);
            // Reason 60 from extraData is expected to equal the MALICIOUS_DDE classification
            // value.
            Assert.Equal((long)ClassificationReason.MALICIOUS_DDE, malware.Reason);
            Assert.Equal(0.9, malware.MalwareFamilyClassificationScores["Backdoor"]);
            Assert.Equal("hash1", malware.eventHash);
            Assert.Equal("Malware prevented", alerts[0].EventType);
            Assert.Equal(@"The malicious file C:\my file.exe was blocked", alerts[0].Details);

            Assert.IsType<RestoreSuccessInfo>(alerts[1].EventInfo);
            Assert.Equal(@"The file C:\restored.doc was restored from quarantine", alerts[1].Details);

            // The property stays percent-encoded; only the details text is decoded.
            Assert.Equal(@"C%3A%5Cevil.exe", ((ProcessAlertInfo)alerts[2].EventInfo).Path);
            Assert.Equal(@"Malicious behavior of the process C:\evil.exe was blocked", alerts[2].Details);

            var script = (ScriptBlockedAlertInfo)alerts[3].EventInfo;
            Assert.Equal("powershell -enc AA==", script.unescapedCmdLine);
            Assert.Equal(ScriptTypeIdentifier.Powershell, script.ScriptType);
            Assert.Equal("Script blocked", alerts[3].EventType);

            Assert.IsType<NetworkIsolationInfo>(alerts[4].EventInfo);
            Assert.Equal("The device was isolated from the network", alerts[4].Details);

            Assert.Equal(@"Folder C:\data\ was excluded from scanning", alerts[5].Details);
            Assert.Equal("User action", alerts[6].EventType);
            Assert.Equal("Protection was turned off", alerts[6].Details);
            Assert.Equal("The update could not be installed", alerts[7].Details);
            Assert.Null(alerts[8].EventInfo);
        }

        [Fact]
        public void TheAlertAtTheCursorComesBackAndOlderOnesDoNot()
        {
            // With cursor 2000, the alert at 1000 is dropped, the one at exactly 2000 is kept, and
            // the result is sorted, so 3000, written first, comes back second.
            List<AlertJson> alerts = fetchAlerts(2000,
                alert(AlertTypes.UpdateFailed, 3000, null),
                alert(AlertTypes.UpdateAvailable, 1000, null),
                alert(AlertTypes.UpdatedSuccessful, 2000, null));

            Assert.Equal(new ulong[] { 2000, 3000 }, alerts.ConvertAll(a => a.UtcTimestamp));
            Assert.Empty(fetchAlerts(3001, alert(AlertTypes.UpdateFailed, 3000, null)));
        }

        [Fact]
        public void AlertsAreEqualByTimestampExtraDataAndType()
        {
            var first = new AlertJson { Type = 2, Timestamp = 10, UtcTimestamp = 10, ExtraData = "{}", AlertHash = "a" };
            // This alert differs only in utctimestamp and hash, which equality and the hash code
            // are expected to ignore.
            var sameAlert = new AlertJson { Type = 2, Timestamp = 10, UtcTimestamp = 99, ExtraData = "{}", AlertHash = "b" };
            var otherType = new AlertJson { Type = 3, Timestamp = 10, ExtraData = "{}" };

            Assert.True(first.Equals(sameAlert));
            Assert.Equal(first.GetHashCode(), sameAlert.GetHashCode());
            Assert.False(first.Equals(otherType));
            Assert.False(first.Equals(null));
        }
    }
}
