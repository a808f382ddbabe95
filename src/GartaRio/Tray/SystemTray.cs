/*
 * Owns the tray icon and its four-item context menu, with every label taken from LanguagePicker. A
 * background thread refreshes the icon, the disabled status item and the hover text every second
 * from protection and registry state. onUpdate reacts to update alerts by disabling the
 * check-for-updates item and relabelling it. For the up-to-date and failure alerts, a one-shot
 * five-second timer later restores it through the console window's dispatcher. The label fields
 * hold resource keys rather than text, so reload can translate them again. Menu and mouse actions
 * show, hide or focus MainWindow.g_Console and hand work to Commands.
 */
using GartaRio.Languages;
using GartaRio.Utils;
using DeepUIUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Timers;
using RpcClientLib;
using System.Threading;

namespace GartaRio.Tray
{

    public class SystemTray
    {
        /// <summary>
        /// Holds the last computed status, which is shared by the status menu item and the hover
        /// text.
        /// </summary>
        private string m_statusText;

        private System.Windows.Forms.NotifyIcon m_tray;
        private System.Windows.Forms.ContextMenu m_menu;

        /// <summary>
        /// Holds the key of the label currently shown on the update item, not the text, so reload
        /// can translate it again in the new language.
        /// </summary>
        private string m_checkForUpdateText = "SettingsButtonCheckForUpdates";
        private string m_collectLogsText = "SettingsButtonCollectLogs";

        private System.Windows.Forms.MenuItem showConsole;
        private System.Windows.Forms.MenuItem collectLogs;
        private System.Windows.Forms.MenuItem agentStatus;
        private System.Windows.Forms.MenuItem checkForUpdate;

        /// <summary>
        /// Runs as a background thread so it doesn't keep the process alive on exit.
        /// </summary>
        private Thread m_updateThread;

        /// <summary>
        /// Static, so all instances share one pending reset timer.
        /// </summary>
        private static System.Timers.Timer checkForUpdateTimer;

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        public object Dispatcher { get; private set; }

        public SystemTray()
        {
            // The menu and the icon must exist before the thread starts, because
            // setTrayIconAndText writes to m_tray and agentStatus.
            init();
            m_updateThread = new Thread(updateThread);
            m_updateThread.IsBackground = true;
            m_updateThread.Start();
        }

        public void onUpdate(AlertTypes alertType)
        {
            switch (alertType)
            {
                case AlertTypes.DownloadingNewConfigurationsFiles:
                case AlertTypes.NetworkStatusUpdateStarted:
                    checkForUpdate.Enabled = false;
                    // Setting the key as well as the text keeps a later reload showing the same
                    // state.
                    checkForUpdate.Text = LanguagePicker.getLanguage().GetString("TrayDownloadingUpdates");
                    m_checkForUpdateText = "TrayDownloadingUpdates";
                    break;
                case AlertTypes.NetworkStatusUpToDate:
                    checkForUpdate.Enabled = false;
                    string title = ThemeSettingsManager.Instance.Settings.TrayHoverText;
                    // The TrayUpdatedClient string gets the tray hover text as its {0} argument.
                    checkForUpdate.Text = string.Format(LanguagePicker.getLanguage().GetString("TrayUpdatedClient"), title);
                    m_checkForUpdateText = "TrayUpdatedClient";
                    SetTimerForTrayCheckForUpdateTextReset();
                    break;
                case AlertTypes.NetworkStatusErrorUpdateRequest:
                case AlertTypes.NetworkStatusErrorDownloadFileRequest:
                case AlertTypes.FailedToReloadConfigurationsFiles:
                    checkForUpdate.Enabled = false;
                    checkForUpdate.Text = LanguagePicker.getLanguage().GetString("TrayUpdateFailed");
                    m_checkForUpdateText = "TrayUpdateFailed";
                    SetTimerForTrayCheckForUpdateTextReset();
                    break;
                case AlertTypes.DownloadingConfigurationFileCompleted:
                case AlertTypes.NetworkStatusUpdateSuccess:
                // Completion and success alerts leave the menu as it is; the up-to-date or failure
                // alert that follows drives the label.
                default:
                    break;
            }
        }

        private void SetTimerForTrayCheckForUpdateTextReset()
        {
            // Disposing the earlier timer means a second alert within five seconds restarts the
            // countdown instead of queuing two resets.
            checkForUpdateTimer?.Dispose();
            checkForUpdateTimer = new System.Timers.Timer(5000); // reset the menu text after 5 seconds
            checkForUpdateTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            checkForUpdateTimer.AutoReset = false; // fire only once
            checkForUpdateTimer.Enabled = true;
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so the menu changes are posted to the console
            // window's dispatcher rather than made here.
            MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
            {
                checkForUpdateTextEnabled();
                checkForUpdate.Text = LanguagePicker.getLanguage().GetString("SettingsButtonCheckForUpdates");
                m_checkForUpdateText = "SettingsButtonCheckForUpdates";
            }));
            ((System.Timers.Timer)source).Stop();
            ((System.Timers.Timer)source).Dispose();
        }

        public void reload()
        {
            // Re-resolves the stored keys, so an update item in the middle of a download keeps its
            // state after a language change.
            checkForUpdate.Text = LanguagePicker.getLanguage().GetString(m_checkForUpdateText);
            collectLogs.Text = LanguagePicker.getLanguage().GetString(m_collectLogsText);
            setTrayIconAndText();
        }

        private void init()
        {
            initMenu();
            initTray();
        }

        private void initMenu()
        {
            // The console-toggle item starts as "hide"; Notify_MouseDown corrects it from the
            // console's visibility on each right click.
            string showConsoleStr = LanguagePicker.getLanguage().GetString("TrayHideConsole");
            string collectLogsStr = LanguagePicker.getLanguage().GetString(m_collectLogsText);
            string checkForUpdateStr = LanguagePicker.getLanguage().GetString("SettingsButtonCheckForUpdates");

            showConsole = new System.Windows.Forms.MenuItem(showConsoleStr);
            showConsole.Click += ShowConsole_Click;

            collectLogs = new System.Windows.Forms.MenuItem(collectLogsStr);
            collectLogs.Click += CollectLogs_Click;

            checkForUpdate = new System.Windows.Forms.MenuItem(checkForUpdateStr);
            checkForUpdate.Click += CheckForUpdates_Click;

            // Disabled, so the item only shows the status; setTrayIconAndText overwrites its text
            // on every refresh.
            agentStatus = new System.Windows.Forms.MenuItem(LanguagePicker.getLanguage().GetString("HomeTitleSystemIsProtected"));
            agentStatus.Enabled = false;

            m_menu = new System.Windows.Forms.ContextMenu();
            m_menu.MenuItems.Add(showConsole);
            m_menu.MenuItems.Add(collectLogs);
            m_menu.MenuItems.Add(checkForUpdate);
            m_menu.MenuItems.Add(agentStatus);
        }

        private void initTray()
        {
            m_tray = new System.Windows.Forms.NotifyIcon();
            m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.EnableIcon;
            m_tray.Visible = true;
            m_tray.ContextMenu = m_menu;
            m_tray.MouseDown += Notify_MouseDown;
            m_tray.DoubleClick += M_tray_DoubleClick;
        }

        private void M_tray_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click only ever shows the console, so the toggle label is set to "hide"
                // first.
                showConsole.Text = LanguagePicker.getLanguage().GetString("TrayHideConsole");
                if (!MainWindow.g_Console.IsVisible)
                {
                    MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MainWindow.g_Console.Show();
                    }));
                }
            }
            catch
            {
            }
        }

        private void Notify_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Sets the toggle label from the console's current visibility, which
                // ShowConsole_Click relies on to pick its action.
                if (MainWindow.g_Console.IsVisible)
                {
                    showConsole.Text = LanguagePicker.getLanguage().GetString("TrayHideConsole");
                }
                else
                {
                    showConsole.Text = LanguagePicker.getLanguage().GetString("TrayShowConsole");
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // A left click brings the console window to the front through its native handle.
                WindowInteropHelper helper = new WindowInteropHelper(MainWindow.g_Console);
                SetForegroundWindow(helper.Handle);
            }
        }

        private void CollectLogs_Click(object sender, EventArgs e)
        {
            Commands.collectLogs();
        }

        private void ShowConsole_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem)sender;

            try
            {
                // Picks show or hide by comparing the item's label with the translated "show"
                // text, so the label and the language must be current.
                if (item.Text == LanguagePicker.getLanguage().GetString("TrayShowConsole"))
                {
                    MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MainWindow.g_Console.Show();
                    }));
                }
                else
                {
                    MainWindow.g_Console.Hide();
                }
            }
            catch
            {

            }
        }

        private void CheckForUpdates_Click(object sender, EventArgs e)
        {
            // Disables the item first, then updates the settings tab on the console's dispatcher
            // and starts the check; onUpdate relabels the item as alerts arrive.
            checkForUpdateTextDisabled();
            Console.Tabs.Settings settingsTab = Console.Console.g_SettingsTab;
            MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
            {
                settingsTab.buttonCheckForUpdatesFromTray();
            }));
            Commands.checkForUpdates();
        }

        /// <summary>
        /// Locks on the instance, so the refresh thread and reload never change the icon and status
        /// text at the same time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void setTrayIconAndText()
        {
            int initialSetupInProgressStatus = DeepReg.getInitialSetupInProgressStatus();

            // Checks run in priority order: protection off, then isolation, setup errors, waiting
            // for a token, setup in progress, and finally protected. For example, a machine that
            // is isolated with protection off shows as disabled.
            if(!RpcClient.isEnabled("protection", true))
            {
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleSystemIsDisabled");
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.DisableIcon;
            }
            else if (DeepReg.getIsolationStatus())
            {
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.IsolatedIcon;
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleNetworkIsolationEnabled");
            }
            else if (initialSetupInProgressStatus == (int)StateDeploy.ERROR ||
                     initialSetupInProgressStatus == (int)StateDeploy.ERROR_CFG ||
                     initialSetupInProgressStatus == (int)StateDeploy.ERROR_EULA ||
                     initialSetupInProgressStatus == (int)StateDeploy.ERROR_COMPONENT ||
                     initialSetupInProgressStatus == (int)StateDeploy.ERROR_INSTALL_WSC_SUCCESSFULLY_REMOVED)
            {
                // Setup errors and waiting for a token reuse the isolated icon, each with its own
                // text.
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.IsolatedIcon;
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleSetupError");
            }
            else if (initialSetupInProgressStatus == (int)StateDeploy.WAIT_FOR_TOKEN)
            {
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.IsolatedIcon;
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleWaitingToValidateToken");
            }
            else if (initialSetupInProgressStatus == (int)StateDeploy.IN_PROGRESS)
            {
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.SetupInProgressIcon;
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleSetupInProgress");
            }
            else
            {
                m_tray.Icon = ThemeSettingsManager.Instance.Settings.IconSettings.EnableIcon;
                m_statusText = LanguagePicker.getLanguage().GetString("HomeTitleSystemIsProtected");
            }

            agentStatus.Text = m_statusText;
            string displayName = ThemeSettingsManager.Instance.Settings.TrayHoverText;
            // The hover text has the form "name version | status" before it is cut to length.
            string trayText = String.Format("{0} {1} | {2}", displayName, DeepReg.getClientVersion(), m_statusText);
            // The notify icon takes at most 63 characters.
            m_tray.Text = trayText.Length > 63 ? trayText.Substring(0, 63) : trayText;
        }

        public void checkForUpdateTextDisabled()
        {
            checkForUpdate.Enabled = false;
        }

        public void checkForUpdateTextEnabled()
        {
            checkForUpdate.Enabled = true;
        }

        private void updateThread()
        {
            // Errors are swallowed so that one failed refresh doesn't end the loop; the state is
            // polled again one second later.
            while (true)
            {
                try
                {
                    setTrayIconAndText();
                }
                catch (Exception)
                {
                }

                Thread.Sleep(1000);
            }
        }
    }
}
