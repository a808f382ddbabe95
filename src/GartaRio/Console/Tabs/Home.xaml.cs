/*
 * Shows the console's home status page. It turns a SetupInProgressState into a title, shield and
 * status icons, details text and either the icons or a percent progress bar. setState picks the
 * look for a state and skips repeated calls unless forced. reload re-reads the localized setup
 * title and forces setState again, so the current state is redrawn in the new language.
 * updateProgressBarPercent and onScannedFile feed the progress bar and the sub-details line while
 * a state that shows them is active.
 */
using GartaRio.Languages;
using GartaRio.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GartaRio.Console.Tabs
{
    public partial class Home : Page
    {
        /// <summary>
        /// These images are shared by every Home instance. Each constructor call loads all seven
        /// again and replaces the previous ones.
        /// </summary>
        static private BitmapImage m_imageV = null;
        static private BitmapImage m_imageAlert = null;
        static private BitmapImage m_imageSetup = null;
        static private BitmapImage m_imgDisabled = null;
        static private BitmapImage m_imgOrangeShield = null;
        static private BitmapImage m_imgRedShield = null;
        static private BitmapImage m_imgBlueShield = null;
        /// <summary>
        /// This localized title serves both DownloadingConfigFiles and SetupInProgress.
        /// initLabelsText refreshes it.
        /// </summary>
        private string m_setupInProgressStaticText = null;

        /// <summary>
        /// -1 means nothing has been drawn yet, so a first updateProgressBarPercent(0) is not
        /// skipped by the equality check.
        /// </summary>
        private int m_progressBarPercent = -1;
        /// <summary>
        /// This field starts at the enum's default value. setState compares against it, so a first
        /// call with that same value and forceUpdate false only returns.
        /// </summary>
        private SetupInProgressState m_currentStateType;

        public Home(int width, int height)
        {
            InitializeComponent();
            // The setup title is filled here, before any setState can hand it to
            // setMainStatusText.
            initLabelsText();

            Background = Brushes.Transparent;
            m_imgRedShield = new BitmapImage(new Uri(Consts.RED_SHIELD_ICON));
            m_imgOrangeShield = new BitmapImage(new Uri(Consts.ORANGE_SHIELD_ICON));
            m_imgBlueShield = new BitmapImage(new Uri(Consts.BLUE_SHIELD_ICON));
            // The alert and setup images use relative pack URIs. The other five come from Consts
            // URI strings.
            m_imageAlert = new BitmapImage(new Uri("/GartaRio;component/Resources/alert.png", UriKind.Relative));
            m_imageSetup = new BitmapImage(new Uri("/GartaRio;component/Resources/setup.png", UriKind.Relative));
            m_imageV = new BitmapImage(new Uri(Consts.V_ICON));
            m_imgDisabled = new BitmapImage(new Uri(Consts.WARNING_ICON));
        }

        /// <summary>
        /// The language is read again first so that the forced setState below fetches every string
        /// in it. Without forceUpdate the unchanged state would return early.
        /// </summary>
        public void reload()
        {
            initLabelsText();
            setState(m_currentStateType, true);
        }

        public SetupInProgressState getState()
        {
            return m_currentStateType;
        }
         
        /// <summary>
        /// Each case sets only the controls it names; anything it leaves out keeps what an earlier
        /// state put there. A state with no case only updates m_currentStateType.
        /// </summary>
        public void setState(SetupInProgressState stateType, bool forceUpdate = false)
        {
            if (!forceUpdate && m_currentStateType == stateType)
                return;

            m_currentStateType = stateType;

            switch (stateType)
            {
                // DownloadingConfigFiles and SetupInProgress differ only in whether the
                // sub-details line is visible.
                case SetupInProgressState.DownloadingConfigFiles:
                    {
                        setMainStatusText(m_setupInProgressStaticText);
                        displayProgressBar(true);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
                case SetupInProgressState.SetupInProgress:
                    {
                        setMainStatusText(m_setupInProgressStaticText);
                        displayProgressBar(true);
                        subDetailsStatusText.Visibility = Visibility.Collapsed;
                        break;
                    }
                // These four setup errors share one look. Their details text comes from
                // getErrorMessageString; for example, SetupErrorRegistration gives the key
                // HomeSubtitleDeviceRegistrationError.
                case SetupInProgressState.SetupErrorServerCommunication:
                case SetupInProgressState.SetupErrorRegistration:
                case SetupInProgressState.SetupErrorConfigDownload:
                case SetupInProgressState.SetupErrorUpdateError:
                    {
                        string errorTitle = LanguagePicker.getLanguage().GetString("HomeTitleSetupError");
                        setMainStatusText(errorTitle);
                        shieldIcon.Source = m_imgOrangeShield;
                        statusImg.Source = m_imgDisabled;
                        detailsStatusText.Text = getErrorMessageString(stateType);
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Collapsed;
                        break;
                    }
                case SetupInProgressState.SetupErrorTokenIsInvalid:
                    {
                        string errorTitle = LanguagePicker.getLanguage().GetString("HomeTitleSetupError");
                        setMainStatusText(errorTitle);
                        shieldIcon.Source = m_imgOrangeShield;
                        statusImg.Source = m_imgDisabled;
                        detailsStatusText.Text = getErrorMessageString(stateType);
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Collapsed;
                        break;
                    }
                // getErrorMessageLanguageConst has no key for WaitingToValidateToken, so its
                // details text becomes the empty string.
                case SetupInProgressState.WaitingToValidateToken:
                    {
                        string errorTitle = LanguagePicker.getLanguage().GetString("HomeTitleWaitingToValidateToken");
                        setMainStatusText(errorTitle);
                        shieldIcon.Source = m_imgOrangeShield;
                        statusImg.Source = m_imgDisabled;
                        detailsStatusText.Text = getErrorMessageString(stateType);
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Collapsed;
                        break;
                    }
                // Only the details text and the sub-details line change here. The title, icons and
                // progress bar stay as the previous state left them.
                case SetupInProgressState.ConfigDownloadError:
                case SetupInProgressState.UpdateError:
                    {
                        detailsStatusText.Text = getErrorMessageString(stateType);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
                case SetupInProgressState.Protected:
                    {
                        string generalStatusSubtitleText = LanguagePicker.getLanguage().GetString("HomeTitleSystemIsProtected");
                        setMainStatusText(generalStatusSubtitleText);
                        shieldIcon.Source = m_imgBlueShield;
                        statusImg.Source = m_imageV;
                        // The subtitle goes through the console's rotating string and is not
                        // written to detailsStatusText.
                        MainWindow.g_Console.pushRotatingLanguagePickedString("HomeSubtitleSystemIsProctectedAllGood");
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
                case SetupInProgressState.Disabled:
                    {
                        string title = LanguagePicker.getLanguage().GetString("HomeTitleSystemIsDisabled");
                        setMainStatusText(title);
                        shieldIcon.Source = m_imgRedShield;
                        statusImg.Source = m_imgDisabled;
                        detailsStatusText.Text = LanguagePicker.getLanguage().GetString("HomeSubtitleSystemIsDisabled");
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Collapsed;
                        break;
                    }
                // FullScan and Pending set no icons. displayProgressBar(true) collapses both icons
                // anyway.
                case SetupInProgressState.FullScan:
                    {
                        string generalStatusSubtitleText = LanguagePicker.getLanguage().GetString("HomeTitleSystemIsBeingScanned");
                        setMainStatusText(generalStatusSubtitleText);
                        MainWindow.g_Console.pushRotatingLanguagePickedString("HomeSubtitleSystemIsProctectedAllGood");
                        displayProgressBar(true);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
                case SetupInProgressState.Pending:
                    {
                        string generalStatusSubtitleText = LanguagePicker.getLanguage().GetString("HomeTitlePending");
                        setMainStatusText(generalStatusSubtitleText);
                        MainWindow.g_Console.pushRotatingLanguagePickedString("HomeSubtitleSystemIsProctectedAllGood");
                        displayProgressBar(true);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
                // The subtitle goes to the sub-details line. detailsStatusText keeps whatever text
                // it held before.
                case SetupInProgressState.IsolatedFromNetwork:
                    {
                        string subTitle = LanguagePicker.getLanguage().GetString("HomeSubsubtitleNetworkIsolationEnabled");
                        string title = LanguagePicker.getLanguage().GetString("HomeTitleNetworkIsolationEnabled");
                        setMainStatusText(title);
                        shieldIcon.Source = m_imgOrangeShield;
                        statusImg.Source = m_imgDisabled;
                        subDetailsStatusText.Text = subTitle;
                        displayProgressBar(false);
                        subDetailsStatusText.Visibility = Visibility.Visible;
                        break;
                    }
            }

        }

        /// <summary>
        /// Maps a state to a language key. The setup-time and runtime forms of config-download and
        /// update errors share one key, and every other state gives "".
        /// </summary>
        public string getErrorMessageLanguageConst(SetupInProgressState stateType)
        {
            switch (stateType)
            {
                case SetupInProgressState.SetupErrorConfigDownload:
                case SetupInProgressState.ConfigDownloadError:
                    return "HomeSubtitleConfigFileDownloadError";

                case SetupInProgressState.SetupErrorRegistration:
                    return "HomeSubtitleDeviceRegistrationError";

                case SetupInProgressState.SetupErrorServerCommunication:
                    return "HomeSubtitleServerCommunicationError";

                case SetupInProgressState.SetupErrorUpdateError:
                case SetupInProgressState.UpdateError:
                    return "HomeSubtitleDeviceUpdateError";

                case SetupInProgressState.SetupErrorTokenIsInvalid:
                    return "HomeSubtitleTokenInvalid";

                default:
                    return "";
            }

        }
        /// <summary>
        /// Only a non-empty key is looked up. For example, UpdateError becomes the localized
        /// "HomeSubtitleDeviceUpdateError", while Protected returns "" unchanged.
        /// </summary>
        public string getErrorMessageString(SetupInProgressState stateType)
        {
            string message = getErrorMessageLanguageConst(stateType);
            if (message != "")
            {
                message = LanguagePicker.getLanguage().GetString(message);
            }
            return message;
        }

        /// <summary>
        /// The assignment is skipped when the text is already shown.
        /// </summary>
        public void setDetailsStatusText(string text)
        {
            if (text == detailsStatusText.Text)
            {
                return;
            }
            detailsStatusText.Text = text;
        }

        private void clearSubDetailsStatusText()
        {
            subDetailsStatusText.Text = "";
        }
        public void onScannedFile(string filePath)
        {
            // The path goes through Utils.Utils.formatFilePath with 70, and the result replaces
            // the sub-details text.
            string detailsText = Utils.Utils.formatFilePath(filePath, 70);
            subDetailsStatusText.Text = detailsText;
        }
        /// <summary>
        /// The check compares the long argument against the stored int. The value is cast to int
        /// before it is stored and before it is shown in the text and on the bar.
        /// </summary>
        public void updateProgressBarPercent(long progressValue, bool force = false)
        {
            if (!force && progressValue == m_progressBarPercent)
                return;

            m_progressBarPercent = (int)progressValue;

            renderProgressBarPercentText();
            percentProgressBar.Value = (int)progressValue;
        }

        /// <summary>
        /// Moves the percent label and the indicator to the fill edge. For example, with a bar
        /// Width of 300 and 40%, percentToPixel is 120. The label's Left is bar left + 120 - label
        /// width / 2, which centres it, and the indicator's Left is bar left + 119.
        /// </summary>
        private void renderProgressBarPercentText()
        {
            progressBarPercentText.Text = m_progressBarPercent.ToString() + "% ";
            Thickness newMarginValuesForProgressText = progressBarPercentText.Margin;
            Thickness newMarginValuesForIndicatorText = progressBarPercentIndicator.Margin;
            double percentToPixel = (percentProgressBar.Width * m_progressBarPercent) / 100.0;
            newMarginValuesForProgressText.Left = percentProgressBar.Margin.Left + percentToPixel - progressBarPercentText.Width / 2.0;
            newMarginValuesForIndicatorText.Left = percentProgressBar.Margin.Left + percentToPixel - 1;
            progressBarPercentIndicator.Margin = newMarginValuesForIndicatorText;
            // The indicator brush is rebuilt from the ProgressBarForeground resource colour on
            // every render.
            progressBarPercentIndicator.Fill = new SolidColorBrush((Application.Current.Resources["ProgressBarForeground"] as SolidColorBrush).Color);
            progressBarPercentText.Margin = newMarginValuesForProgressText;
        }

        private void setMainStatusText(string text)
        {
            if (mainStatusText.Text != text)
            {
                mainStatusText.Text = text;
            }
        }

        /// <summary>
        /// The progress bar and the two icons are shown in turn: showing one group collapses the
        /// other.
        /// </summary>
        private void displayProgressBar(bool show)
        {
            if (show)
            {
                progressBarPercentText.Visibility = Visibility.Visible;
                progressBarPercentIndicator.Visibility = Visibility.Visible;
                percentProgressBar.Visibility = Visibility.Visible;
                statusImg.Visibility = Visibility.Collapsed;
                shieldIcon.Visibility = Visibility.Collapsed;
            }
            else
            {
                progressBarPercentText.Visibility = Visibility.Collapsed;
                progressBarPercentIndicator.Visibility = Visibility.Collapsed;
                percentProgressBar.Visibility = Visibility.Collapsed;
                statusImg.Visibility = Visibility.Visible;
                shieldIcon.Visibility = Visibility.Visible;
            }


        }

        /// <summary>
        /// Fetches the localized setup title. The constructor and reload call it.
        /// </summary>
        private void initLabelsText()
        {
            m_setupInProgressStaticText = LanguagePicker.getLanguage().GetString("HomeTitleSetupInProgress");
        }
    }
}
