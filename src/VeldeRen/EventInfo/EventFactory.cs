/*
 * Maps an alert's type to a new event info object, fills that object's JSON-mapped properties from
 * the alert's extraData string, and stamps it with the alert's hash. The switch picks the class.
 * Several types share ProcessAlertInfo or ScriptBlockedAlertInfo, and both network isolation types
 * build NetworkIsolationInfo with a flag telling which one it was. Types not listed return before
 * any JSON is read.
 */
using Newtonsoft.Json;
using System;

namespace VeldeRen.EventInfo
{
    /// <summary>
    /// Builds the event info of an alert from its type and the JSON of its extraData.
    /// </summary>
    class EventFactory
    {
        /// <summary>
        /// Types with no event info class give null; empty extraData gives an info with no data.
        /// </summary>
        public static EventInfoInterface getEventInfo(AlertTypes type, string extraData, string alertHash)
        {
            EventInfoInterface eventInfo;
            switch (type)
            {
                case AlertTypes.ThreatProtectionOn:
                    eventInfo = new ProtectionTurnedOn();
                    break;
                case AlertTypes.ThreatProtectionOff:
                    eventInfo = new ProtectionTurnedOff();
                    break;
                case AlertTypes.StaticFolderExclusionAdded:
                    eventInfo = new StaticFolderExclusionAdded();
                    break;
                case AlertTypes.StaticFolderExclusionRemoved:
                    eventInfo = new StaticFolderExclusionRemoved();
                    break;
                case AlertTypes.UpdateAvailable:
                    eventInfo = new UpdateAvailableInfo();
                    break;
                case AlertTypes.UpdateFailed:
                    eventInfo = new UpdateFailedInfo();
                    break;
                case AlertTypes.UpdatedSuccessful:
                    eventInfo = new UpdateSuccessfulInfo();
                    break;
                case AlertTypes.MalwarePrevented:
                    eventInfo = new MalwareAlertInfo();
                    break;
                case AlertTypes.RestoreSuccess:
                    eventInfo = new RestoreSuccessInfo();
                    break;
                // Each of these twelve prevention and remediation types yields the same process
                // info, whose only mapped field is the percent-encoded path.
                case AlertTypes.RansomwareBlocked:
                case AlertTypes.InjectionBlocked:
                case AlertTypes.AutomaticHuntingThreatRemediated:
                case AlertTypes.CredentialsDumpPrevented:
                case AlertTypes.AmsiBypassPrevented:
                case AlertTypes.DotnetReflectivePrevented:
                case AlertTypes.ReflectivePEPrevented:
                case AlertTypes.DirectSyscallPrevented:
                case AlertTypes.KnownShellcodeDetected:
                case AlertTypes.ArbitraryShellcodePrevented:
                case AlertTypes.MemoryScanningPrevented:
                case AlertTypes.ProcessTamperingPrevented:
                    eventInfo = new ProcessAlertInfo();
                    break;
                // All five script types share one class; which script ran comes from the
                // scriptType field of extraData, not from the alert type.
                case AlertTypes.ScriptBlocked:
                case AlertTypes.MaliciousPowershellCommandExecution:
                case AlertTypes.SuspiciousPowershellCommandExecution:
                case AlertTypes.MaliciousJavascriptCommandExecution:
                case AlertTypes.SuspiciousScriptControlExecution:
                    eventInfo = new ScriptBlockedAlertInfo();
                    break;
                case AlertTypes.NetworkIsolationOn:
                case AlertTypes.NetworkIsolationOff:
                    // The flag is set here from the type, because this class has no public
                    // property for PopulateObject to fill.
                    eventInfo = new NetworkIsolationInfo(type == AlertTypes.NetworkIsolationOn);
                    break;
                default:
                    // Returning here skips both the JSON step and the hash, so an unlisted type,
                    // such as FullScanStarted in the tests, gets no event info at all.
                    return null;
            }

            if (!String.IsNullOrEmpty(extraData))
            {
                // PopulateObject writes into the instance built above instead of creating one, so
                // the chosen class and its constructor state, such as the isolation flag, are
                // kept.
                JsonConvert.PopulateObject(extraData, eventInfo);
            }
            // The hash is set after populating, so the alert's hash wins even if extraData carries
            // an eventHash key.
            eventInfo.eventHash = alertHash;
            return eventInfo;
        }
    }
}
