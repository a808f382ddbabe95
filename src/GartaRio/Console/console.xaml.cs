/*
 * Runs the agent's console window, with a Home page and a Settings page hosted in a frame and a
 * footer showing version, analyzed count and online state. Callers must run init after
 * construction: it builds the controls, creates both pages and starts two background polling
 * threads. The frequent thread reads the scan counter and the last scanned path, advances the
 * download-then-reload phases and picks the next status message. It then posts updateTexts to the
 * dispatcher, which draws everything. The non-frequent thread tracks language, display enablement,
 * firewall, enabled and full-scan flags and the settings values. These threads and the UI thread
 * share plain fields and the m_refreshMessages queue, while onNetWorkStatus turns network alerts
 * into setup-state writes and queued messages.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers; 
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GartaRio.Languages;
using GartaRio.Console.Tabs;
using GartaRio.Utils;
namespace GartaRio.Console
{
    /// <summary>
    /// Interaction logic for console.xaml
    /// </summary>
    public partial class Console : Window
    {
        /// <summary>
        /// Selects which page the frame shows; setActiveTab and applyTabLocatorSize both switch on
        /// it.
        /// </summary>
        public enum TabIds
        {
            HomeTab,
            SettingsTab
        }

        public enum UpdateState
        {
            CheckForUpdate,
            DownloadingUpdates,
            UpToDate,
            UpdateFailed
        }

        /// <summary>
        /// An agent counts as managed when DeepReg reports a non-empty appliance IP, and only then
        /// is online status tracked at all.
        /// </summary>
        public static bool IsManagedAgent { get { return !string.IsNullOrEmpty(DeepReg.getDApplianceIP()); } }

        /// <summary>
        /// Backing value for m_AgentIsOnline, read or written only while the agent is managed.
        /// </summary>
        private static bool _AgentIsOnline = false;
        /// <summary>
        /// Unmanaged agents always read as online and their writes are dropped, so the footer label
        /// and the check-for-updates button behave as if connected.
        /// </summary>
        public static bool m_AgentIsOnline
        {
            get
            {
                if (IsManagedAgent)
                {
                    return _AgentIsOnline;
                }
                else
                {
                    return true;
                }
            }

            set
            {
                if (IsManagedAgent)
                {
                    _AgentIsOnline = value;
                }
            }
        }

        // update threads functionality.
        private System.Threading.Thread m_updateThreadFrequant;
        /// <summary>
        /// Both are started in init and loop until the process ends; neither is joined or stopped
        /// anywhere.
        /// </summary>
        private System.Threading.Thread m_updateThreadNonFrequant;

        /// <summary>
        /// Language key of the status line last chosen by updateStatusMessage; while it is still
        /// empty, renderStatusMessage leaves the Home text unchanged.
        /// </summary>
        private string m_statusLanguagePickedMessage = "";

        /// <summary>
        /// Policy name passed to RpcClient.isEnabled when deciding whether the agent is enabled.
        /// </summary>
        const string m_policy = "protection";

        /// <summary>
        /// Tab currently shown; applyTabLocatorSize resizes only that tab's marker.
        /// </summary>
        private TabIds m_activeTab;

        /// <summary>
        /// Static so that the static helpers isStateProtected and isStateFullScan can read the Home
        /// page state; both pages are created in initTabsContainer.
        /// </summary>
        public static Home g_HomeTab;
        public static Settings g_SettingsTab;

        /// <summary>
        /// Pending status-line language keys: updateStatusMessage takes one per frequent tick, and
        /// a high-priority push empties it before adding its own key.
        /// </summary>
        private Utils.ConcurrentList<string> m_refreshMessages;

        /// <summary>
        /// Written by the frequent thread and formatted by renderAnalyzedText on the UI thread.
        /// </summary>
        private int m_AnalyzedCount;

        private string m_HomeTabStaticText;

        private string m_SettingsTabStaticText;

        private bool m_AgentIsUpdating = false;

        /// <summary>
        /// These initializers run their RPC and registry queries at construction, before init; the
        /// non-frequent thread refreshes them afterwards.
        /// </summary>
        private bool m_AgentIsEnabled = isAgentEnabled();

        /// <summary>
        /// Starts true, so a new console begins in the download phase;
        /// changeStateAccordingToAgentStatus clears it once the download percent reaches 100 and
        /// may then enter the reload phase.
        /// </summary>
        public bool m_isDownloadingFiles = true;

        public bool m_isReloadingFiles = false;

        /// <summary>
        /// Refreshed only while neither downloading nor reloading, so a running scan cannot take
        /// over the progress bar or Home state during those phases.
        /// </summary>
        private bool m_onFullScan = isOnFullScan();

        /// <summary>
        /// Reload progress as displayed, which moves toward the registry value by at most 5 points
        /// per frequent tick; for example, it goes 0, 5, 10 even if the registry already reads 100.
        /// </summary>
        private int m_lastReloadPercentValue = 0;

        /// <summary>
        /// Filled by RpcClient.getLastScanned each frequent tick; a non-empty value is also
        /// required before updateConsoleState marks setup as reloaded.
        /// </summary>
        private string m_LastPath = "";

        /// <summary>
        /// Last language value seen, compared by the non-frequent thread to detect a change.
        /// </summary>
        private int m_language;

        /// <summary>
        /// This field and the two below are filled by updateSettingsTexts on the background thread
        /// and pushed to the Settings page by renderSettingsTabTexts on the UI thread.
        /// </summary>
        private string m_deviceName;

        private string m_policyDetectPreventDesc;

        private string m_serverIP;

        /// <summary>
        /// Read from the firewall flag; among idle status messages it takes first place, and in
        /// renderAgentState it yields only to a full scan.
        /// </summary>
        private bool m_networkIsolationEnabled = DeepReg.isFirewallEnabled();

        /// <summary>
        /// Infinite sizes let Measure report each tab button's natural width, which
        /// applyTabLocatorSize copies into the active-tab marker.
        /// </summary>
        private Size m_TabButtonHomeSize;

        private Size m_TabButtonSettingsSize;

        /// <summary>
        /// Builds nothing; callers must run init before the window can be shown or updated.
        /// </summary>
        public Console()
        {
        }


        public void init()
        {
            // Must come first, because every later step touches named XAML elements.
            InitializeComponent();

            //reducing footer size if non poweredby label
            if (ThemeSettingsManager.Instance.Settings.PoweredByPrideVio)
            {
                // With the powered-by label, the four footer columns share 672 units
                // (168+168+130+206).
                FooterGrid.ColumnDefinitions[0].Width = new GridLength(168);
                FooterGrid.ColumnDefinitions[1].Width = new GridLength(168);
                FooterGrid.ColumnDefinitions[2].Width = new GridLength(130);
                FooterGrid.ColumnDefinitions[3].Width = new GridLength(206);

            }
            else
            {
                // Without the powered-by label, the same 672 units are split 336+224+112 and the
                // fourth column collapses to zero.
                FooterGrid.ColumnDefinitions[0].Width = new GridLength(336);
                FooterGrid.ColumnDefinitions[1].Width = new GridLength(224);
                FooterGrid.ColumnDefinitions[2].Width = new GridLength(112);
                FooterGrid.ColumnDefinitions[3].Width = new GridLength(0);
            }

            PoweredByPrideVio.Text = "Powered By";

            // The queue and the language must exist before initControls and the polling threads
            // use them.
            m_refreshMessages = new Utils.ConcurrentList<string>();
            m_language = DeepReg.getLanguage();

            m_TabButtonHomeSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
            m_TabButtonSettingsSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

            // Creates g_HomeTab and g_SettingsTab, which initControls and both threads use, so it
            // must run before them.
            initTabsContainer();
            initControls();

            // These are background threads that never exit. The window cancels its own closing, so
            // they live until the process ends.
            m_updateThreadFrequant = new System.Threading.Thread(updateRoutineFrequant);
            m_updateThreadFrequant.IsBackground = true;
            m_updateThreadFrequant.Start();

            m_updateThreadNonFrequant = new System.Threading.Thread(updateRoutineNonFrequant);
            m_updateThreadNonFrequant.IsBackground = true;
            m_updateThreadNonFrequant.Start();
        }

        /// <summary>
        /// Online means the last successful appliance response is no older than the threshold. With
        /// a 60-second threshold, for example, a response 45 seconds ago reads online and one 90
        /// seconds ago reads offline. For unmanaged agents the assignment is dropped and the label
        /// still shows online.
        /// </summary>
        public void updateAgentOnlineStatus()
        {
            m_AgentIsOnline = Time.UnixTimeStampToDateTime(DeepReg.getLastApplianceSuccessfulResponse()) >= DateTime.Now.Subtract(new TimeSpan(0, 0, DeepReg.getOnlineStatusThresholdSeconds()));
            renderOnlineStateText();
        }

        /// <summary>
        /// Both state checks read the setup state fresh from DeepReg on each call rather than using
        /// a cached value.
        /// </summary>
        private bool isCurrentStateSetupInProgress()
        {
            return SetupInProgressState.SetupInProgress == (SetupInProgressState)DeepReg.getInitialSetupInProgressStatus();
        }

        private bool isCurrentStateWaitingToValidateToken()
        {
            return SetupInProgressState.WaitingToValidateToken == (SetupInProgressState)DeepReg.getInitialSetupInProgressStatus();
        }
        /// <summary>
        /// Maps a network or reload alert to a setup-state write through RpcClient, a high-priority
        /// status message, or both. Most errors change the stored state only while setup is still
        /// in progress, or, for an invalid token, while waiting to validate it, so a set-up agent
        /// just shows the message. Registration errors always overwrite the state. It dereferences
        /// g_HomeTab, so init must have run.
        /// </summary>
        public void onNetWorkStatus(AlertTypes alertType)
        {
            switch (alertType)
            {
                case AlertTypes.NetworkStatusSuccess:
                    onNetWorkReady();
                    break;
                case AlertTypes.NetworkStatusErrorUpdateRequest:
                    if (isCurrentStateSetupInProgress())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorUpdateError);
                    }

                    // This message is shown whether or not the state was written, unlike the
                    // server-communication and token cases below, which do one or the other.
                    pushRotatingLanguagePickedStringHighPriority(g_HomeTab.getErrorMessageLanguageConst(SetupInProgressState.SetupErrorUpdateError));
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusErrorDownloadFileRequest:
                    if (isCurrentStateSetupInProgress())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorConfigDownload);
                    }
                    pushRotatingLanguagePickedStringHighPriority(g_HomeTab.getErrorMessageLanguageConst(SetupInProgressState.SetupErrorConfigDownload));
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusSetupErrorServerCommunication:
                    if (isCurrentStateSetupInProgress())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorServerCommunication);
                    }
                    else
                    {
                        pushRotatingLanguagePickedStringHighPriority(g_HomeTab.getErrorMessageLanguageConst(SetupInProgressState.SetupErrorServerCommunication));
                    }
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusWaitingToValidateToken:
                    if (isCurrentStateSetupInProgress())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.WaitingToValidateToken);
                    }
                    else
                    {
                        pushRotatingLanguagePickedStringHighPriority(g_HomeTab.getErrorMessageLanguageConst(SetupInProgressState.WaitingToValidateToken));
                    }
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusTokenIsInvalid:
                    if (isCurrentStateWaitingToValidateToken())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorTokenIsInvalid);
                    }
                    else
                    {
                        pushRotatingLanguagePickedStringHighPriority(g_HomeTab.getErrorMessageLanguageConst(SetupInProgressState.SetupErrorTokenIsInvalid));
                    }
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusErrorRegistrationRequest:
                    // Written regardless of the current setup state.
                    RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorRegistration);
                    onAgentUpdating(false);
                    break;
                case AlertTypes.NetworkStatusUpdateStarted:
                    onAgentUpdating(true);
                    break;
                case AlertTypes.FailedToReloadConfigurationsFiles:
                    if (isCurrentStateSetupInProgress())
                    {
                        RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupErrorUpdateError);
                    }
                    onAgentUpdating(false, true);
                    break;
                case AlertTypes.ReloadConfigurationsFilesSuccess:
                    // Success marks setup as reloaded even if setup had already finished.
                    onAgentUpdating(false, true);
                    RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupReloadedSuccess);
                    break;
                case AlertTypes.NetworkStatusUpdateSuccess:
                // These alerts change nothing here.
                case AlertTypes.ReloadConfigurationsFiles:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Once the network works again, any setup error or token-wait state is put back to
        /// SetupInProgress; every other state, including finished ones, is kept.
        /// </summary>
        private void onNetWorkReady()
        {
            switch ((SetupInProgressState)DeepReg.getInitialSetupInProgressStatus())
            {
                case SetupInProgressState.SetupErrorServerCommunication:
                case SetupInProgressState.SetupErrorConfigDownload:
                case SetupInProgressState.SetupErrorRegistration:
                case SetupInProgressState.SetupErrorUpdateError:
                case SetupInProgressState.SetupErrorTokenIsInvalid:
                case SetupInProgressState.WaitingToValidateToken:
                    RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupInProgress);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records whether an update is running in m_AgentIsUpdating; the value is written only
        /// when it differs.
        /// </summary>
        private void onAgentUpdating(bool update, bool isReloadFailed = false)
        {
            if (m_AgentIsUpdating != update)
            {
                m_AgentIsUpdating = update;
            }
        }

        /// <summary>
        /// Lets the window be dragged with the left button; DragMove throws if the button is no
        /// longer held, so any exception is swallowed.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (MouseButton.Left == e.ChangedButton)
                {
                    DragMove();
                }
            }
            catch { }
        }
        /// <summary>
        /// Falls back to an empty string when the RPC fails, so the settings refresh carries on
        /// with a blank name.
        /// </summary>
        private string getDeviceName()
        {
            try
            {
                return RpcClientLib.RpcClient.getDeviceName();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Turns the detection and prevention thresholds into a Settings language key. Either
        /// threshold at zero, or any exception, gives an empty key. A prevention level of 6, or the
        /// prevent-execution setting turned off, gives detect-only. Otherwise detection below
        /// prevention (3 and 5) gives detect-and-prevent, equal levels (4 and 4) give prevent-only,
        /// and detection above prevention matches neither and returns empty.
        /// </summary>
        private string getDetectPreventPolicy()
        {
            string retVal = "";

            try
            {
                var detectionThreshold = DeepReg.getDetectionLevel();
                // Disable 
                if (0 == detectionThreshold)
                {
                    return retVal;
                }
                var preventionThreshold = DeepReg.getPreventionLevel();
                if (0 == preventionThreshold)
                {
                    return retVal;
                }
                if (6 == preventionThreshold || (false == DeepReg.getPreventExecutionSetting()))
                {
                    retVal = "SettingsValueDetectOnly";
                }
                else
                {
                    if (detectionThreshold < preventionThreshold)
                    {
                        retVal = "SettingsValueDetectAndPrevent";
                    }
                    else if (detectionThreshold == preventionThreshold)
                    {
                        retVal = "SettingsValuePreventOnly";
                    }
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Runs on the UI thread each frequent tick. Setup is marked reloaded only when it is still
        /// in progress, both the download and reload percents are 100, and a scanned path is known;
        /// a running full scan then overwrites whatever was written.
        /// </summary>
        private void updateConsoleState()
        {
            renderAnalyzedText();

            if (DeepReg.getInitialSetupInProgressStatus() == (int)SetupInProgressState.SetupInProgress &&
                DeepReg.getConfigReloadPercent() == 100 &&
                DeepReg.getConfigDownloadPercent() == 100 &&
                m_LastPath.Length > 0)
            {
                RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.SetupReloadedSuccess);
            }

            // If full scan is running, have it override the status that was set.
            if (isOnFullScan())
            {
                RpcClientLib.RpcClient.setInitialSetupInProgress((int)SetupInProgressState.FullScan);
            }
        }

        /// <summary>
        /// Draws the Home page from fields the frequent thread just filled; the progress bar is
        /// passed force=false here, unlike loadScanPercent.
        /// </summary>
        private void renderHomeTabTexts()
        {
            renderAgentState();
            renderStatusMessage();
            updateProgressBarAccordingToState(false);
            g_HomeTab.onScannedFile(m_LastPath);
        }

        /// <summary>
        /// Exceptions from the Settings page are swallowed so updateTexts still reaches
        /// updateAgentOnlineStatus.
        /// </summary>
        private void renderSettingsTabTexts()
        {
            renderCheckForUpdatesEnabled();
            try
            {
                g_SettingsTab.updateControlsTexts(m_deviceName, m_policyDetectPreventDesc, m_serverIP);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Posted to the dispatcher on each frequent tick; the order matters, because
        /// updateConsoleState may write a setup state that renderAgentState then reads back.
        /// </summary>
        public void updateTexts()
        {
            updateConsoleState();
            renderHomeTabTexts();
            renderSettingsTabTexts();
            // Update agent online\offline identification. No effect on unmanaged agent.
            updateAgentOnlineStatus();
        }

        /// <summary>
        /// Chooses the progress source by phase: the download percent from DeepReg, then the
        /// smoothed reload value, then the full-scan percent; when no phase is active the bar is
        /// left untouched.
        /// </summary>
        private void updateProgressBarAccordingToState(bool force)
        {
            int percentValue;
            if (m_isDownloadingFiles)
            {
                percentValue = DeepReg.getConfigDownloadPercent();
            }
            else if (m_isReloadingFiles)
            {
                percentValue = m_lastReloadPercentValue;
            }
            else if (m_onFullScan)
            {
                percentValue = DeepReg.getFullScanPercent();
            }
            else
            {
                return;
            }
            g_HomeTab.updateProgressBarPercent(percentValue, force);
        }

        /// <summary>
        /// Re-runs initControls for the window's own labels and state, then each page's reload.
        /// </summary>
        public void reload()
        {
            initControls();
            g_HomeTab.reload();
            g_SettingsTab.reload();
        }

        /// <summary>
        /// Runs on the non-frequent thread; the values reach the Settings page on the next UI
        /// refresh via renderSettingsTabTexts.
        /// </summary>
        private void updateSettingsTexts()
        {
            m_deviceName = getDeviceName();
            m_policyDetectPreventDesc = getDetectPreventPolicy();
            m_serverIP = DeepReg.getDApplianceIP();
        }

        /// <summary>
        /// Each pass reads the counter and path, advances the phases, takes a status message, then
        /// posts the drawing to the UI thread. Exceptions are swallowed so the loop keeps going. It
        /// sleeps 100 ms while the window is visible and 1000 ms while hidden.
        /// </summary>
        private void updateRoutineFrequant()
        {
            while (true)
            {
                try
                {
                    m_AnalyzedCount = DeepReg.getScanCounter();
                    RpcClientLib.RpcClient.getLastScanned(out m_LastPath);

                    changeStateAccordingToAgentStatus();
                    updateStatusMessage();
                    // Controls may only be touched on the dispatcher thread, so drawing is posted;
                    // BeginInvoke does not wait for it.
                    MainWindow.g_Console.Dispatcher.BeginInvoke((Action)(() => MainWindow.g_Console.updateTexts()));
                }
                catch (Exception)
                {
                }

                System.Threading.Thread.Sleep(MainWindow.g_Console.IsVisible ? 100 : 1000);
            }
        }

        /// <summary>
        /// Handles slow-changing state, sleeping 1000 ms while visible and 2500 ms while hidden;
        /// exceptions are swallowed so polling continues.
        /// </summary>
        private void updateRoutineNonFrequant()
        {
            while (true)
            {
                try
                {
                    int newLanguagePickedValue = DeepReg.getLanguage();
                    // Negative values are ignored; m_language is updated right after posting, so
                    // each change triggers checkAndApplyLanguage once.
                    bool isNewLanguage = (0 <= newLanguagePickedValue) && (newLanguagePickedValue != m_language);

                    if (isNewLanguage)
                    {
                        MainWindow.g_Console.Dispatcher.BeginInvoke((Action)(() => MainWindow.g_mainWindow.checkAndApplyLanguage()));
                        m_language = newLanguagePickedValue;
                    }

                    // Unless the display flag reads exactly "true", the process terminates itself.
                    if (DeepReg.getIsDisplayEnabled() != "true")
                    {
                        Process.GetCurrentProcess().Kill();
                    }

                    m_networkIsolationEnabled = DeepReg.isFirewallEnabled();
                    m_AgentIsEnabled = isAgentEnabled();

                    // Full-scan state is held still during download and reload so those phases
                    // keep the progress bar and Home state.
                    if (false == m_isDownloadingFiles && false == m_isReloadingFiles)
                    {
                        m_onFullScan = isOnFullScan();
                    }

                    updateSettingsTexts(); // those won't be changing often, so constant update is not needed, but has minor cost
                   
                }
                catch (Exception)
                {
                }

                // optimize execution based on console visibility
                System.Threading.Thread.Sleep(MainWindow.g_Console.IsVisible ? 1000 : 2500);
            }
        }

        /// <summary>
        /// Empties the pending messages first, so this key is the one the next frequent tick takes.
        /// </summary>
        public void pushRotatingLanguagePickedStringHighPriority(string name)
        {
            m_refreshMessages.clear();
            m_refreshMessages.insert(name);
        }

        /// <summary>
        /// Adds a key without discarding the ones already pending.
        /// </summary>
        public void pushRotatingLanguagePickedString(string name)
        {
            m_refreshMessages.insert(name);
        }

        /// <summary>
        /// If the reload already reports 100, the reload phase is skipped and m_isReloadingFiles
        /// stays false.
        /// </summary>
        private void changeToReloadingState()
        {
            if (100 == DeepReg.getConfigReloadPercent())
            {
                return;
            }
            m_isReloadingFiles = true;
            pushRotatingLanguagePickedString("HomeSubtitleReloadingConfigurationFiles");
        }
        /// <summary>
        /// Advances the download-then-reload phases on the frequent thread. The download ends when
        /// DeepReg reports 100, and the reload block below then runs in the same pass.
        /// </summary>
        private void changeStateAccordingToAgentStatus()
        {
            if (m_isDownloadingFiles)
            {
                if (DeepReg.getConfigDownloadPercent() == 100) // download is done
                {
                    pushRotatingLanguagePickedString("HomeSubtitleDownloadConfigurationFileCompleted");
                    m_isDownloadingFiles = false;
                    changeToReloadingState();
                }
            }
            if (m_isReloadingFiles)
            {
                int newReloadPercent = DeepReg.getConfigReloadPercent();
                if (m_lastReloadPercentValue < newReloadPercent)
                {
                    // The displayed value climbs 5 points per tick toward the real one; from 0 to
                    // a real 100 that takes 20 ticks, about 2 seconds at the visible 100 ms rate.
                    // The reload phase ends only when the displayed value itself reaches 100.
                    m_lastReloadPercentValue = Math.Min(m_lastReloadPercentValue + 5, newReloadPercent);
                }

                if (m_lastReloadPercentValue == 100)
                {
                    pushRotatingLanguagePickedString("HomeSubtitleSuccessfullyReloadedConfiguration");
                    m_isReloadingFiles = false;
                }
            }
        }

        /// <summary>
        /// Queued keys come first. With an empty queue, the key is chosen by priority: network
        /// isolation, then a Protected or FullScan Home state, then a disabled agent, then a
        /// pending full scan. If none applies, the previous key stays in place.
        /// </summary>
        private void updateStatusMessage()
        {
            try
            {
                if (0 == m_refreshMessages.getSize())
                {
                    if (m_networkIsolationEnabled)
                    {
                        m_statusLanguagePickedMessage = "HomeSubtitleNetworkIsolationEnabled";
                    }
                    else if (isStateProtected() || isStateFullScan())
                    {
                        m_statusLanguagePickedMessage = "HomeSubtitleSystemIsProctectedAllGood";
                    }
                    else if (false == m_AgentIsEnabled)
                    {
                        m_statusLanguagePickedMessage = "HomeSubtitleSystemIsDisabled";
                    }
                    else if (DeepReg.getPendingFullScanStatus())
                    {
                        m_statusLanguagePickedMessage = "HomeTitlePending";
                    }
                }
                else
                {
                    m_statusLanguagePickedMessage = m_refreshMessages.remove();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Labels must be loaded before renderTabsTitle, and the buttons measured there before
        /// applyTabLocatorSize reads their DesiredSize.
        /// </summary>
        private void initControls()
        {
            initLabelsText();
            loadAgentStatus();

            renderTabsTitle();
            applyTabLocatorSize();
            renderOnlineStateText();
            displayVersion();
            loadAnalyzedCount();
            loadScanPercent();
        }

        private void initLabelsText()
        {
            m_HomeTabStaticText = LanguagePicker.getLanguage().GetString("MenuHome");
            m_SettingsTabStaticText = LanguagePicker.getLanguage().GetString("MenuSettings");
        }
        /// <summary>
        /// Same online test as updateAgentOnlineStatus but without drawing; on failure the previous
        /// value stays.
        /// </summary>
        private void loadAgentStatus()
        {
            try
            {
                m_AgentIsOnline = Time.UnixTimeStampToDateTime(DeepReg.getLastApplianceSuccessfulResponse()) >= DateTime.Now.Subtract(new TimeSpan(0, 0, DeepReg.getOnlineStatusThresholdSeconds()));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the Home page state, with a disabled agent taking precedence over everything.
        /// Setup and error states from DeepReg are shown as they are, except that SetupInProgress
        /// shows as DownloadingConfigFiles while downloading. Any other state depends on local
        /// flags.
        /// </summary>
        public void renderAgentState()
        {
            if (false == m_AgentIsEnabled)
            {
                g_HomeTab.setState(SetupInProgressState.Disabled, false);
                return;
            }

            var setupInProgressState = (SetupInProgressState)DeepReg.getInitialSetupInProgressStatus();
            switch (setupInProgressState)
            {
                case SetupInProgressState.SetupInProgress:
                    if (m_isDownloadingFiles)
                    {
                        g_HomeTab.setState(SetupInProgressState.DownloadingConfigFiles, false);
                    }
                    else
                    {
                        g_HomeTab.setState(SetupInProgressState.SetupInProgress, false);
                    }
                    return;
                case SetupInProgressState.SetupErrorConfigDownload:
                    g_HomeTab.setState(SetupInProgressState.SetupErrorConfigDownload, false);
                    return;
                case SetupInProgressState.SetupErrorRegistration:
                    g_HomeTab.setState(SetupInProgressState.SetupErrorRegistration, false);
                    return;
                case SetupInProgressState.SetupErrorServerCommunication:
                    g_HomeTab.setState(SetupInProgressState.SetupErrorServerCommunication, false);
                    return;
                case SetupInProgressState.SetupErrorTokenIsInvalid:
                    g_HomeTab.setState(SetupInProgressState.SetupErrorTokenIsInvalid, false);
                    return;
                case SetupInProgressState.WaitingToValidateToken:
                    g_HomeTab.setState(SetupInProgressState.WaitingToValidateToken, false);
                    return;
                case SetupInProgressState.SetupErrorUpdateError:
                    g_HomeTab.setState(SetupInProgressState.SetupErrorUpdateError, false);
                    return;
                case SetupInProgressState.UpdateError:
                    g_HomeTab.setState(SetupInProgressState.UpdateError, false);
                    return;
                case SetupInProgressState.ConfigDownloadError:
                    g_HomeTab.setState(SetupInProgressState.ConfigDownloadError, false);
                    return;
                case SetupInProgressState.Disabled:
                    g_HomeTab.setState(SetupInProgressState.Disabled, false);
                    return;
                default:
                    // During a reload the Home state is left as it was.
                    if (m_isReloadingFiles)
                    {
                        break;
                    }
                    if (m_onFullScan)
                    {
                        //If QUEUE is in Process...setState(Pending)
                        if (isPendingFullScan())
                        {
                            g_HomeTab.setState(SetupInProgressState.Pending, false);
                        }
                        else
                        {
                            g_HomeTab.setState(SetupInProgressState.FullScan, false);
                        }
                    }
                    else if (m_networkIsolationEnabled)
                    {
                        g_HomeTab.setState(SetupInProgressState.IsolatedFromNetwork, false);
                    }
                    else
                    {
                        g_HomeTab.setState(SetupInProgressState.Protected, false);
                    }
                    break;
            }
        }

        static bool isOnFullScan()
        {
            return DeepReg.IsScanRunning();
        }
        /// <summary>
        /// Any RPC failure reads as disabled.
        /// </summary>
        static bool isAgentEnabled()
        {
            bool isEnabled = false;
            try
            {
                isEnabled = RpcClientLib.RpcClient.isEnabled(m_policy, false);
            }
            catch
            {
            }
            return isEnabled;
        }
        /// <summary>
        /// This and isStateFullScan read back what renderAgentState last set; a failure, such as
        /// the page not existing yet, reads as false.
        /// </summary>
        static private bool isStateProtected()
        {
            bool val = false;
            try
            {
                if (g_HomeTab.getState() == SetupInProgressState.Protected)
                {
                    val = true;
                }
            }
            catch
            {
            }
            return val;
        }
        static private bool isStateFullScan()
        {
            bool val = false;
            try
            {
                if (g_HomeTab.getState() == SetupInProgressState.FullScan)
                {
                    val = true;
                }
            }
            catch
            {
            }
            return val;
        }
        /// <summary>
        /// A failed registry read counts as not pending.
        /// </summary>
        public static bool isPendingFullScan()
        {
            bool isOnPendingState = false;
            try
            {
                //Get status from reg instead of API
                isOnPendingState = DeepReg.getPendingFullScanStatus();
            }
            catch
            {
            }
            return isOnPendingState;
        }        

        /// <summary>
        /// Passes force=true on init and reload, unlike the per-tick draw.
        /// </summary>
        private void loadScanPercent()
        {
            updateProgressBarAccordingToState(true);
        }
        private void loadAnalyzedCount()
        {
            try
            {
                m_AnalyzedCount = DeepReg.getScanCounter();
            }
            catch
            {
            }
            renderAnalyzedText();
        }

        /// <summary>
        /// A failed read still shows the localized label, followed by an empty version.
        /// </summary>
        private void displayVersion()
        {
            string version = "";
            try
            {
                version = DeepReg.getClientVersion();
            }
            catch
            {
            }

            versionText.Text = $"{LanguagePicker.getLanguage().GetString("FooterVersion")} {version}";
        }

        private void OnClickHomeTab(object sender, RoutedEventArgs e)
        {
            //Focus to turn off the keyboard focus rectangle on the button
            TabButtonHome.Focus();
            setActiveTab(TabIds.HomeTab);
        }
        private void OnClickSettingsTab(object sender, RoutedEventArgs e)
        {
            //Focus to turn off the keyboard focus rectangle on the button
            TabButtonSettings.Focus();
            setActiveTab(TabIds.SettingsTab);
        }

        /// <summary>
        /// Closing only hides the window; together with Window_Closing, this keeps the same
        /// instance and its threads alive.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void renderAnalyzedText()
        {
            // {0:n0} adds group separators and drops decimals, so 1234567 becomes "1,234,567" in
            // an English culture.
            string numberFormattedWithComma = string.Format("{0:n0}", m_AnalyzedCount);
            AnalyzedText.Text = string.Format(LanguagePicker.getLanguage().GetString("FooterAnalyzed"), numberFormattedWithComma);
        }

        /// <summary>
        /// Nothing is drawn until a status key has been chosen.
        /// </summary>
        private void renderStatusMessage()
        {
            if ("" != m_statusLanguagePickedMessage)
            {
                g_HomeTab.setDetailsStatusText(LanguagePicker.getLanguage().GetString(m_statusLanguagePickedMessage));
            }
        }

        /// <summary>
        /// Managed agents make the label visible; nothing here hides it again.
        /// </summary>
        private void renderOnlineStateText()
        {
            if (IsManagedAgent)
            {
                OnlineStateText.Visibility = System.Windows.Visibility.Visible;
            }
            if (m_AgentIsOnline)
            {
                OnlineStateText.Text = LanguagePicker.getLanguage().GetString("FooterOnline");
                // Each brush is a new copy of the resource colour rather than the shared resource
                // brush.
                OnlineStateText.Foreground = new SolidColorBrush((Application.Current.Resources["FooterText_Foreground"] as SolidColorBrush).Color);
            }
            else
            {
                OnlineStateText.Text = LanguagePicker.getLanguage().GetString("FooterOffline");
                OnlineStateText.Foreground = new SolidColorBrush((Application.Current.Resources["NotificationBrush"] as SolidColorBrush).Color);
            }
        }

        /// <summary>
        /// When online, the button is enabled only while its content equals the localized
        /// check-for-updates label, and the tray entry is re-enabled with it. When offline, the
        /// button and tray entry are disabled and the button text uses StaticTextBrush.
        /// </summary>
        private void renderCheckForUpdatesEnabled()
        {
            if (m_AgentIsOnline)
            {
                if ((string)g_SettingsTab.buttonCheckForUpdates.Content == LanguagePicker.getLanguage().GetString("SettingsButtonCheckForUpdates"))
                {
                    g_SettingsTab.buttonCheckForUpdates.IsEnabled = true;
                    g_SettingsTab.buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["SettingsButton_Foreground"] as SolidColorBrush).Color);
                    MainWindow.g_tray.checkForUpdateTextEnabled();
                }
                else
                {
                    g_SettingsTab.buttonCheckForUpdates.IsEnabled = false;
                }
            }
            else
            {

                g_SettingsTab.buttonCheckForUpdates.IsEnabled = false;
                g_SettingsTab.buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["StaticTextBrush"] as SolidColorBrush).Color);
                MainWindow.g_tray.checkForUpdateTextDisabled();
            }
        }

        /// <summary>
        /// Creates both pages, titles the tab buttons and opens Home; it must run before anything
        /// that uses g_HomeTab or g_SettingsTab.
        /// </summary>
        private void initTabsContainer()
        {
            g_HomeTab = new Home(100, 100);
            g_SettingsTab = new Settings();
            initLabelsText();
            renderTabsTitle();
            setActiveTab(TabIds.HomeTab);
        }

        /// <summary>
        /// Navigates the frame, swaps the visible marker and the theme text colours, records the
        /// tab, then resizes the new marker.
        /// </summary>
        private void setActiveTab(TabIds id)
        {
            if (TabIds.HomeTab == id)
            {
                frameTabs.NavigationService.Navigate(g_HomeTab);
                SettingsActiveTabMarker.Visibility = Visibility.Hidden;
                HomeActiveTabMarker.Visibility = Visibility.Visible;
                TabButtonSettings.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_Foreground);
                TabButtonHome.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsFocus_Foreground);
            }
            else if (TabIds.SettingsTab == id)
            {
                frameTabs.NavigationService.Navigate(g_SettingsTab);
                HomeActiveTabMarker.Visibility = Visibility.Hidden;
                SettingsActiveTabMarker.Visibility = Visibility.Visible;
                TabButtonSettings.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsFocus_Foreground);
                TabButtonHome.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_Foreground);
            }
            m_activeTab = id;
            applyTabLocatorSize();
        }

        /// <summary>
        /// DesiredSize is valid only after the Measure calls in renderTabsTitle.
        /// </summary>
        public void applyTabLocatorSize()
        {
            if (m_activeTab == TabIds.HomeTab)
            {
                HomeActiveTabMarker.Width = TabButtonHome.DesiredSize.Width;
            }
            else if (m_activeTab == TabIds.SettingsTab)
            {
                SettingsActiveTabMarker.Width = TabButtonSettings.DesiredSize.Width;
            }
        }

        private void renderTabsTitle()
        {
            TabButtonHome.Content = m_HomeTabStaticText;
            //Keeps UI from throwing exceptions everytime checkAndApplyLanguage() is called
            TabButtonHome.Measure(m_TabButtonHomeSize);

            TabButtonSettings.Content = m_SettingsTabStaticText;
            TabButtonSettings.Measure(m_TabButtonSettingsSize);
        }

        /// <summary>
        /// Cancelling here keeps the window object and its polling threads alive after a close
        /// request.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            //prevents application closure (workaround)
            e.Cancel = true;
        }
    }
}
