/*
 * Polls for new alerts on a background thread and turns each one into a UI update. The constructor
 * starts the thread. threadStart compares the time from DeepReg.getLastAlertTime with the time it
 * has already consumed, and sleeps a second when nothing is newer. Otherwise it fetches the
 * serialized alert log through RpcClient.getAlertLogUtc, starting at the timestamp of the last
 * alert handled. Each deserialized alert is routed by its numeric type to a method that reads the
 * event info and queues a call on a window's Dispatcher with BeginInvoke. Detection alerts are
 * dropped when MainWindow.g_displayUI is false; status and update alerts go to the console
 * subtitle, the settings tab and the tray.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using GartaRio.Utils;

using RpcClientLib;
using VeldeRen.EventInfo;
using System.Windows;

namespace GartaRio.Notifications
{
    /// <summary>
    /// Owns a single polling thread; the state that tracks which alerts were already handled lives
    /// in locals of threadStart, not in fields.
    /// </summary>
    internal class AlertWatcher
    {        
        /// <summary>
        /// Reference to the polling thread that the constructor creates and starts.
        /// </summary>
        private Thread m_alertWatchingThread = null;

        public AlertWatcher()
        {
            // The thread is started from the constructor and is marked as background. Creating
            // the object starts polling that ends with the process.
            m_alertWatchingThread = new Thread(threadStart);
            m_alertWatchingThread.IsBackground = true;
            m_alertWatchingThread.Start();
        }

        /// <summary>
        /// Runs forever on the background thread with two cursors. utcTimestampAlert is the last
        /// signal time already acted on and decides whether to fetch at all. topUtcTimestampAlert
        /// is the UtcTimestamp of the last alert handled and is the starting point of the next log
        /// request.
        /// </summary>
        private void threadStart()
        {
            // Milliseconds since the Unix epoch at start-up, used as the start point of the first
            // log request; for example 90.5 seconds past the epoch gives TotalMilliseconds
            // 90500.0, truncated to 90500 by the cast.
            ulong topUtcTimestampAlert = (ulong)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
            // Signed copy of the same start time for comparing with the long from
            // DeepReg.getLastAlertTime, so both cursors begin equal.
            long utcTimestampAlert = (long)topUtcTimestampAlert;
            long lastReceivedAlertEventTime = 0;
            // Hash of the most recently handled alert; it is the empty string until the first
            // alert is handled.
            string lastReceivedAlertHash = "";

            while (true)
            {
                // Re-read on every pass, including after a sleep or a failed fetch. Example: with
                // utcTimestampAlert at 5000, a value of 5000 leads to a sleep, while 7200 leads to
                // a fetch.
                lastReceivedAlertEventTime = DeepReg.getLastAlertTime();
                // True means nothing newer than what has already been fetched, so the branch below
                // is the idle case.
                bool b_noNewNotification = lastReceivedAlertEventTime <= utcTimestampAlert;
                if (b_noNewNotification)
                {
                    /* No notification in the watching, sleeping for 1 seconds before checking if any new notifications. */
                    Thread.Sleep(1000);
                    // Skips the fetch and leaves both cursors as they are, so while idle each pass
                    // costs one getLastAlertTime call per second.
                    continue;
                }

                // Receives the serialized log through the out parameter; it is parsed only when
                // the call reports success.
                string serializedAlertsLog = "";
                 // Requests alerts from topUtcTimestampAlert, which after the first batch is the
                 // UtcTimestamp of the last alert handled, not the signal time.
                 bool b_successfulOpWithServices = RpcClient.getAlertLogUtc(out serializedAlertsLog, topUtcTimestampAlert);
                // On failure no cursor changes, so the next pass sees the same newer signal time
                // and requests the same range again without the one-second sleep.
                if (!b_successfulOpWithServices) { continue; }
                // Marks the signal time as consumed only after a successful fetch; continuing the
                // 7200 example, later passes sleep until the value rises above 7200.
                utcTimestampAlert = lastReceivedAlertEventTime;

                // The log is a JSON array; the Type of each AlertJson selects both the branch
                // below and the concrete class that EventInfo is cast to.
                List<AlertJson> alerts = JsonConvert.DeserializeObject<List<AlertJson>>(serializedAlertsLog);
                // Alerts are handled in list order, each one fully before the next; the handle
                // methods only queue UI work, so the batch is not held up waiting for the UI
                // thread.
                foreach(AlertJson apiAlert in alerts)
                {
                    
                    // Only the single previous hash is kept, so this skips only a repeat of the
                    // alert handled immediately before; a repeat of an older alert is handled
                    // again.
                    if(apiAlert.AlertHash == lastReceivedAlertHash) { continue; }
                    lastReceivedAlertHash = apiAlert.AlertHash;
                    // Advances the request cursor alert by alert, so after the batch it holds the
                    // timestamp of the last alert not skipped, in list order rather than the
                    // largest value.
                    topUtcTimestampAlert = apiAlert.UtcTimestamp;
                    // The cast does not check that the value is defined. An unknown type number
                    // matches no branch and is ignored.
                    AlertTypes type = (AlertTypes)apiAlert.Type;

                    // Each detection branch casts EventInfo to the class that fits its type:
                    // MalwareAlertInfo, RestoreSuccessInfo, ProcessAlertInfo,
                    // ScriptBlockedAlertInfo or NetworkIsolationInfo. The configuration and
                    // network status branches do not read EventInfo.
                    if (type == AlertTypes.MalwarePrevented)
                    {
                        handleMalwareNotification((MalwareAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.RestoreSuccess)
                    {
                        handleRestoreNotification((RestoreSuccessInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.RansomwareBlocked)
                    {
                        handleRansomNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.InjectionBlocked)
                    {
                        handleInjectionNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.AutomaticHuntingThreatRemediated)
                    {
                        // Unlike the other process alerts, this one has its detection method
                        // passed in from here rather than fixed inside the handler.
                        handleAutomaticHuntingNotification((ProcessAlertInfo)apiAlert.EventInfo, DetectMetodType.AutomaticHuntingRemediated);
                    }
                    else if (type == AlertTypes.CredentialsDumpPrevented)
                    {
                        handleCredentialsDumpNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.AmsiBypassPrevented)
                    {
                        handleAmsiBypassNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.DotnetReflectivePrevented)
                    {
                        handleDotnetReflectiveNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.ReflectivePEPrevented)
                    {
                        handleReflectivePENotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.DirectSyscallPrevented)
                    {
                        handleDirectSyscallNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.KnownShellcodeDetected)
                    {
                        handleKnownShellcodeNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.ArbitraryShellcodePrevented)
                    {
                        handleArbitraryShellcodeNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.MemoryScanningPrevented)
                    {
                        handleMemoryScanningNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.ProcessTamperingPrevented)
                    {
                        handleProcessTamperingNotification((ProcessAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.ScriptBlocked)
                    {
                        // ScriptBlocked goes to a separate script notification that also carries
                        // the script type, while the four command-execution types below share the
                        // behavioural notification with different method values.
                        handleScriptNotification((ScriptBlockedAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.MaliciousPowershellCommandExecution)
                    {
                        handleMaliciousPowershellNotification((ScriptBlockedAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.SuspiciousPowershellCommandExecution)
                    {
                        handleSuspiciousPowershellNotification((ScriptBlockedAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.MaliciousJavascriptCommandExecution)
                    {
                        handleMaliciousJavascriptNotification((ScriptBlockedAlertInfo)apiAlert.EventInfo);
                    }
                    else if (type == AlertTypes.SuspiciousScriptControlExecution)
                    {
                        handleSuspiciousScriptControlNotification((ScriptBlockedAlertInfo)apiAlert.EventInfo);
                    }
                     else if (type == AlertTypes.DownloadingNewConfigurationsFiles)
                    {
                        // The subtitle is pushed directly on this thread before the settings and
                        // tray updates are queued.
                        MainWindow.g_Console.pushRotatingLanguagePickedString("HomeSubtitleDownloadingNewConfigurationFiles");
                        updateCheckForUpdateInterfaces(type);
                    }
                    else if (type == AlertTypes.DownloadingConfigurationFileCompleted)
                    {
                        updateCheckForUpdateInterfaces(type);
                    }
                    else if (type == AlertTypes.ConnectingWithDAppliance)
                    {
                        displayNetworkStatus(AlertTypes.ConnectingWithDAppliance);
                    }
                    else if (type == AlertTypes.RegistrationSucceeded)
                    {
                        displayNetworkStatus(AlertTypes.RegistrationSucceeded);
                    }
                    else if (type == AlertTypes.NetworkStatusUpdateSuccess)
                    {
                        // A successful update also shows the protected subtitle, in addition to
                        // the update text.
                        displayProtected();
                        updateCheckForUpdateInterfaces(type);
                    }
                    else if (type == AlertTypes.NetworkStatusUpToDate)
                    {
                        updateCheckForUpdateInterfaces(type);
                    }
                    else if(type == AlertTypes.NetworkStatusSuccess || type == AlertTypes.NetworkStatusErrorUpdateRequest || type == AlertTypes.NetworkStatusErrorDownloadFileRequest || type == AlertTypes.NetworkStatusErrorRegistrationRequest
                        || type == AlertTypes.NetworkStatusUpdateStarted || type == AlertTypes.NetworkStatusSetupErrorServerCommunication || type == AlertTypes.NetworkStatusTokenIsInvalid || type == AlertTypes.NetworkStatusWaitingToValidateToken )
                    {
                        // For these eight status types the settings tab, the tray and then the
                        // console are updated; all three calls are queued on the console
                        // dispatcher in that order, so the UI thread runs them in that order.
                        updateCheckForUpdateInterfaces(type);
                        MainWindow.g_Console.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            MainWindow.g_Console.onNetWorkStatus(type);
                        }));
                    }
                    else if (type == AlertTypes.ReloadConfigurationsFiles)
                    {
                        // Only the subtitle changes here; onNetWorkStatus is not called when a
                        // reload starts.
                        displayReloadConfigurationsStatus(type);
                    }
                    else if (type == AlertTypes.FailedToReloadConfigurationsFiles || type == AlertTypes.ReloadConfigurationsFilesSuccess)
                    {
                        // The console status call is queued, while the subtitle below is pushed at
                        // once on this thread, so the subtitle can change before onNetWorkStatus
                        // runs.
                        MainWindow.g_Console.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            MainWindow.g_Console.onNetWorkStatus(type);
                        }));
                        displayReloadConfigurationsStatus(type);
                    }
                    else if(type == AlertTypes.NetworkIsolationOn || type == AlertTypes.NetworkIsolationOff)
                    {
                        // True for NetworkIsolationOn and false for NetworkIsolationOff; no other
                        // type reaches this line.
                        bool enabled = type == AlertTypes.NetworkIsolationOn;
                        handleNetworkIsolationNotification(enabled, (NetworkIsolationInfo)apiAlert.EventInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the URL-escaped path, for example "C%3A%5Ctool.exe" becomes "C:\tool.exe", then
        /// queues a suspicious-activity notification with the method value cast to uint, but only
        /// when the UI is displayed.
        /// </summary>
        public void handleAutomaticHuntingNotification(ProcessAlertInfo alert, DetectMetodType methodType)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            // When the UI is hidden the alert is dropped, not stored, and it is not fetched again
            // because the cursors have already moved past it.
            if (!MainWindow.g_displayUI) { return; }
            // BeginInvoke returns immediately; the lambda captures path and methodType and runs
            // later on the notification window's thread.
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addSuspiciousActivityNotification(path, (uint)methodType);
            }));
        }

        /// <summary>
        /// Picks the file type to show: the alert's own Type, unless Reason equals MALICIOUS_DDE,
        /// in which case the name of FileType.DDEFileType is used.
        /// </summary>
        public void handleMalwareNotification(MalwareAlertInfo alert)
        {
            string fileType = alert.Type;
            
            if (alert.Reason == (Int64)ClassificationReason.MALICIOUS_DDE)
            {
                // ToString on an enum value gives its member name, so the window receives the name
                // text.
                fileType = FileType.DDEFileType.ToString();
            }

            // Takes the already decoded unescapedPath from the alert instead of calling
            // Uri.UnescapeDataString here.
            string filePath = alert.unescapedPath;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // The lambda captures alert itself, so the scores and the reason are read from it
                // when the UI thread runs the call.
                MainWindow.g_notificationWindow.addMalwareNotification(filePath, fileType, alert.MalwareFamilyClassificationScores, alert.Reason);
            }));
        }

        /// <summary>
        /// Decodes the restored file's path and queues a file-restore notification.
        /// </summary>
        public void handleRestoreNotification(RestoreSuccessInfo alert)
        {
            string filePath = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addFileRestoreNotification(filePath);
            }));
        }

        /// <summary>
        /// Ransomware alerts use the behavioural notification with DetectMetodType.Ransomware; the
        /// process handlers below follow the same steps and differ only in the method value.
        /// </summary>
        public void handleRansomNotification(ProcessAlertInfo alert)
        {  
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.Ransomware);
            }));
        }

        /// <summary>
        /// The command-execution handlers show the command line from unescapedCmdLine instead of a
        /// path.
        /// </summary>
        public void handleMaliciousPowershellNotification(ScriptBlockedAlertInfo alert)
        {
            string cmdLine = alert.unescapedCmdLine;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(cmdLine, (uint)DetectMetodType.MaliciousPowershell);
            }));
        }

        public void handleMaliciousJavascriptNotification(ScriptBlockedAlertInfo alert)
        {
            string cmdLine = alert.unescapedCmdLine;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(cmdLine, (uint)DetectMetodType.MaliciousJavascript);
            }));
        }

        public void handleSuspiciousPowershellNotification(ScriptBlockedAlertInfo alert)
        {
            string cmdLine = alert.unescapedCmdLine;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(cmdLine, (uint)DetectMetodType.SuspiciousPowershell);
            }));
        }

        public void handleSuspiciousScriptControlNotification(ScriptBlockedAlertInfo alert)
        {
            string cmdLine = alert.unescapedCmdLine;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(cmdLine, (uint)DetectMetodType.SuspiciousScriptControl);
            }));
        }

        public void handleInjectionNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.Injection);
            }));
        }

        public void handleCredentialsDumpNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.CredentialsDump);
            }));
        }

        public void handleAmsiBypassNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.AmsiBypass);
            }));
        }

        public void handleDotnetReflectiveNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.DotnetReflective);
            }));
        }

        public void handleReflectivePENotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.ReflectivePE);
            }));
        }

        public void handleDirectSyscallNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.DirectSyscall);
            }));
        }

        public void handleKnownShellcodeNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.KnownShellcode);
            }));
        }

        public void handleArbitraryShellcodeNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.ArbitraryShellcode);
            }));
        }

        public void handleMemoryScanningNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.Memoryscanning);
            }));
        }

        public void handleProcessTamperingNotification(ProcessAlertInfo alert)
        {
            string path = Uri.UnescapeDataString(alert.Path);
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addBehaviouralAnalysisNotification(path, (uint)DetectMetodType.ProcessTampering);
            }));
        }

        /// <summary>
        /// Passes the command line together with ScriptType to the dedicated script notification
        /// rather than the behavioural one.
        /// </summary>
        public void handleScriptNotification(ScriptBlockedAlertInfo alert)
        {
            string cmdLine = alert.unescapedCmdLine;
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_notificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_notificationWindow.addScriptNotification(cmdLine, alert.ScriptType);
            }));
        }

        /// <summary>
        /// Shows a fixed "Network Isolation" title with the on or off state, queued on the
        /// isolation window's own dispatcher.
        /// </summary>
        public void handleNetworkIsolationNotification(bool enabled, NetworkIsolationInfo alert)
        {
            if (!MainWindow.g_displayUI) { return; }
            MainWindow.g_networkIsolationNotificationWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_networkIsolationNotificationWindow.setNetworkIsolationNotification("Network Isolation", enabled);
            }));
        }

        /// <summary>
        /// Maps the two connection types to subtitle keys; threadStart calls this only with those
        /// two types, so message is set before it is pushed.
        /// </summary>
        private void displayNetworkStatus(AlertTypes alertType)
        {
            string message = "";
           if(alertType == AlertTypes.ConnectingWithDAppliance)
            {
                message = "HomeSubtitleConnectingWithDAppliance";
            }
            else if (alertType == AlertTypes.RegistrationSucceeded)
            {
                message = "HomeSubtitleRegistrationSucceeded";
            }
            MainWindow.g_Console.pushRotatingLanguagePickedString(message);
        }

        /// <summary>
        /// Called only after NetworkStatusUpdateSuccess, to show the protected subtitle key.
        /// </summary>
        private void displayProtected()
        {
            MainWindow.g_Console.pushRotatingLanguagePickedString("HomeSubtitleSystemIsProctectedAllGood");
        }

        /// <summary>
        /// Maps each reload type to a subtitle key; the three cases cover every type that
        /// threadStart passes in.
        /// </summary>
        private void displayReloadConfigurationsStatus(AlertTypes alertType)
        {
            string message = "";
            switch (alertType)
            {
                case AlertTypes.ReloadConfigurationsFiles:
                    message = "HomeSubtitleReloadingConfigurationFiles";
                    break;
                case AlertTypes.FailedToReloadConfigurationsFiles:
                    message = "HomeSubtitleFailedToReloadConfigurationFiles";
                    break;
                case AlertTypes.ReloadConfigurationsFilesSuccess:
                    message = "HomeSubtitleSuccessfullyReloadedConfiguration";
                    break;
            }
            MainWindow.g_Console.pushRotatingLanguagePickedString(message);
        }

        /// <summary>
        /// Updates the settings tab first and then the tray; both are queued on the console
        /// dispatcher, so the UI thread applies them in this order.
        /// </summary>
        private void updateCheckForUpdateInterfaces(AlertTypes alertType)
        {
            updateCheckForUpdateText(alertType);
            updateTrayCheckForUpdateText(alertType);
        }

        private void updateCheckForUpdateText(AlertTypes alertType)
        {
            // The static settings tab reference is read on the watcher thread when the alert is
            // handled, and the queued call uses that captured value.
            GartaRio.Console.Tabs.Settings settings = GartaRio.Console.Console.g_SettingsTab;
            MainWindow.g_Console.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                settings.onUpdate(alertType);
            }));
        }

        /// <summary>
        /// Uses the console's dispatcher rather than one belonging to the tray.
        /// </summary>
        private void updateTrayCheckForUpdateText(AlertTypes alertType)
        {
            // Called on the watcher thread; the tray's menu is changed on the UI thread.
            MainWindow.g_Console.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MainWindow.g_tray.onUpdate(alertType);
            }));
        }

    }
}
