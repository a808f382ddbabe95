/*
 * Shows the console's settings page: device details, the language combo and the check-for-updates
 * and collect-logs buttons. reload only sets a flag, and the next updateControlsTexts call
 * re-renders the localized labels before filling in the values. onUpdate reacts to alerts by
 * changing the update button's text and colour. The failure and up-to-date alerts also start a
 * static five-second one-shot timer, which puts the button back through the console's UI
 * dispatcher.
 */
using GartaRio.Languages;
using GartaRio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GartaRio.Console.Tabs
{
    public partial class Settings : Page
    {
        /// <summary>
        /// reload sets this flag and updateControlsTexts clears it. The labels are then rebuilt
        /// once, on the next value refresh.
        /// </summary>
        private bool m_languageChanged;
        /// <summary>
        /// This static field holds the latest reset timer. A new alert disposes the previous one
        /// first.
        /// </summary>
        static System.Timers.Timer checkForUpdateTimer;

        public Settings()
        {
            InitializeComponent();
            Background = Brushes.Transparent;
            initControls();
        }

        public void reload()
        {
            m_languageChanged = true;
        }

        /// <summary>
        /// Sets the button captions, then selects the current language in the combo, then sets the
        /// field labels.
        /// </summary>
        private void initControls()
        {
            buttonCheckForUpdates.Content = LanguagePicker.getLanguage().GetString("SettingsButtonCheckForUpdates");
            buttonCollectLogs.Content = LanguagePicker.getLanguage().GetString("SettingsButtonCollectLogs");

            initLanguageCombo();
            renderControls();
        }

        private void initLanguageCombo()
        {
            LanguageId currentLangId = LanguagePicker.getLanguage().getLanguageId();
            // Reverse lookup from language to combo index. First throws InvalidOperationException
            // if the current language is not in the map.
            comboLanguages.SelectedIndex = m_comboboxIndexToLangId.Where(x => x.Value == currentLangId).First().Key;
        }
        private void renderControls()
        {
            deviceNameText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleDeviceName");
            lastFullScanText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleLastFullScan");
            policyDetectPreventText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleDeepStaticAnalysis");
            ServerIPText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleManagementServerAddress");
            policyLanguageText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleLanguage");
            lastConnectionWithServerText.Text = LanguagePicker.getLanguage().GetString("SettingsTitleLastCommunication");
        }

        public void updateControlsTexts(string deviceName, string policyDetectPreventDesc, string serverIP)
        {
            // Re-renders all labels once after a language change, before the values below are
            // written.
            if (m_languageChanged)
            {
                initControls();
                m_languageChanged = false;
            }

            deviceNameValueText.Text = deviceName;
            // An empty description shows "-". Any other value is used as a language key, not as
            // display text.
            if (policyDetectPreventDesc == "")
            {
                policyDetectPreventValueText.Text = "-";
            }
            else
            {
                policyDetectPreventValueText.Text = LanguagePicker.getLanguage().GetString(policyDetectPreventDesc);
            }
            // The value shown goes through formatFilePath with 60, while the tooltip always holds
            // the full serverIP.
            string truncatedServerIP = Utils.Utils.formatFilePath(serverIP, 60);
            ServerIPValueText.Text = truncatedServerIP;
            ServerIPValueTextToolTip.Visibility = Visibility.Visible;
            ServerIPValueTextToolTip.Content = serverIP;

            // 0 means no time is recorded. The field is then left as it was, not cleared.
            long scanCompleteTime = DeepReg.getScanCompleteTime();
            if (scanCompleteTime != 0)
            {
                DateTime dt = Time.UnixTimeStampToDateTime(scanCompleteTime);
                lastFullScanValueText.Text = dt.ToString();
            }
            long lastApplianceSuccessfulResponse = DeepReg.getLastApplianceSuccessfulResponse();
            if (lastApplianceSuccessfulResponse != 0)
            {
                DateTime dt = Time.UnixTimeStampToDateTime(lastApplianceSuccessfulResponse);
                lastConnectionWithServerValueText.Text = dt.ToString();
            }
        }

        private void buttonCollectLogs_Click(object sender, RoutedEventArgs e)
        {
            Utils.Commands.collectLogs();
        }

        private void buttonCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until resetTextButtonCheckForUpdate runs while the agent
            // is online. The tray item is disabled as well before the command is sent.
            buttonCheckForUpdates.IsEnabled = false;
            MainWindow.g_tray.checkForUpdateTextDisabled();
            Utils.Commands.checkForUpdates();
        }
        /// <summary>
        /// Only the button is disabled. The tray and the update command are left to the caller.
        /// </summary>
        public void buttonCheckForUpdatesFromTray()
        {
            buttonCheckForUpdates.IsEnabled = false;
        }
        /// <summary>
        /// Each key is the combo item's position, so the combo's items must be in the same order.
        /// </summary>
        private static Dictionary<int, LanguageId> m_comboboxIndexToLangId = new Dictionary<int, LanguageId>()
        {
            { 0, LanguageId.Chinese_Simplified },
            { 1, LanguageId.Danish },
            { 2, LanguageId.Dutch },
            { 3, LanguageId.English },
            { 4, LanguageId.Finnish },
            { 5, LanguageId.French },
            { 6, LanguageId.German },
            { 7, LanguageId.Italian },
            { 8, LanguageId.Japanese },
            { 9, LanguageId.Norwegian },
            { 10, LanguageId.Portuguese_Brazil },
            { 11, LanguageId.Portuguese_Portugal },
            { 12, LanguageId.Spanish },
            { 13, LanguageId.Swedish }
        };

        private void comboLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected index is looked up directly in m_comboboxIndexToLangId.
            int languageSelected = (sender as ComboBox).SelectedIndex;
            Utils.Commands.updateAgentLanguage(m_comboboxIndexToLangId[languageSelected]);
        }

        public void onUpdate(AlertTypes alertType)
        {
            switch (alertType)
            {
                // These alerts leave the button unchanged.
                case AlertTypes.NetworkStatusSuccess:
                case AlertTypes.ConnectingWithDAppliance:
                case AlertTypes.RegistrationSucceeded:
                case AlertTypes.NetworkStatusErrorRegistrationRequest:
                case AlertTypes.ReloadConfigurationsFiles:
                    {
                        break;
                    }
                // For failures the caption and colour change, and the reset timer starts.
                case AlertTypes.NetworkStatusErrorUpdateRequest:
                case AlertTypes.NetworkStatusErrorDownloadFileRequest:
                case AlertTypes.FailedToReloadConfigurationsFiles:
                    {
                        buttonCheckForUpdates.Content = LanguagePicker.getLanguage().GetString("TrayUpdateFailed");
                        buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["UpdateFailed_Foreground"] as SolidColorBrush).Color);
                        SetTimerForUpdateButtonTextReset();
                        break;
                    }
                // Downloading alerts start no timer, so this caption stays until a later alert
                // changes it.
                case AlertTypes.DownloadingNewConfigurationsFiles:
                case AlertTypes.NetworkStatusUpdateStarted:
                    {
                        buttonCheckForUpdates.Content = LanguagePicker.getLanguage().GetString("TrayDownloadingUpdates");
                        buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["DownloadingUpdates_Foreground"] as SolidColorBrush).Color);
                        break;
                    }
                case AlertTypes.DownloadingConfigurationFileCompleted:
                case AlertTypes.NetworkStatusUpdateSuccess:
                case AlertTypes.NetworkStatusUpToDate:
                    {
                        // TrayHoverText fills the format placeholder in the TrayUpdatedClient
                        // string.
                        string clientName = ThemeSettingsManager.Instance.Settings.TrayHoverText;
                        buttonCheckForUpdates.Content = string.Format(LanguagePicker.getLanguage().GetString("TrayUpdatedClient"), clientName);
                        buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["UpToDateText_Foreground"] as SolidColorBrush).Color);
                        SetTimerForUpdateButtonTextReset();
                        break;
                    }
            }
        }

        private void SetTimerForUpdateButtonTextReset()
        {
            // Disposing the previous timer means that, after a burst of alerts, the button is
            // reset five seconds after the last one.
            checkForUpdateTimer?.Dispose();
            checkForUpdateTimer = new System.Timers.Timer(5000);
            
            checkForUpdateTimer.Elapsed += OnTimedEvent;
            
            // With AutoReset off the timer fires once, and setting Enabled to true starts it.
            checkForUpdateTimer.AutoReset = false;
            checkForUpdateTimer.Enabled = true;
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so the button reset is marshalled to the UI
        /// thread. Stop and Dispose act on the timer that fired, not on the static field.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // BeginInvoke queues the reset and returns at once, so the Stop and Dispose below can
            // run before the reset itself.
            MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
            {
                resetTextButtonCheckForUpdate();
            }));

            ((System.Timers.Timer)source).Stop();
            ((System.Timers.Timer)source).Dispose();
        }

        /// <summary>
        /// This works through Console.g_SettingsTab, not this instance. If the agent is offline,
        /// the caption and colour are still restored but the button stays disabled.
        /// </summary>
        private void resetTextButtonCheckForUpdate()
        {
            if (Console.m_AgentIsOnline)
            {
                Console.g_SettingsTab.buttonCheckForUpdates.IsEnabled = true;
            }
            Console.g_SettingsTab.buttonCheckForUpdates.Content = LanguagePicker.getLanguage().GetString("SettingsButtonCheckForUpdates");
            Console.g_SettingsTab.buttonCheckForUpdates.Foreground = new SolidColorBrush((Application.Current.Resources["RoundButtonTemplate_Foreground"] as SolidColorBrush).Color);
        }
    }
}
