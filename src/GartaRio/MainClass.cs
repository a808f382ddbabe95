using GartaRio.Notifications;
using GartaRio.Utils;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GartaRio
{
    public class MainClass
    {
        private Uri StartupUri;

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        private static void LoadTheme()
        {
            
            Application.Current.Resources["SeparatorBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SeparatorBrush);

            Application.Current.Resources["BackgroundBrush"] = 
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.BackgroundBrush);

            Application.Current.Resources["BorderBrush"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.BorderBrush);

            Application.Current.Resources["PopupBackgroundBrush"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.PopupBackgroundBrush);

            Application.Current.Resources["ProgressBarBackground"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ProgressBarBackground);
            
            Application.Current.Resources["ProgressBarForeground"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ProgressBarForeground);

            Application.Current.Resources["MainStatusBrush"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.MainStatusBrush);

            Application.Current.Resources["TooltipBackgroundBrush"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.TooltipBackgroundBrush);

            Application.Current.Resources["FooterBrush"] =
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.FooterBrush);

            Application.Current.Resources["PreventedBrush"] =
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.PreventedBrush);

            Application.Current.Resources["NotificationBrush"] =
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.NotificationBrush);

            Application.Current.Resources["OperationSucceedBrush"] =
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.OperationSucceedBrush);

            Application.Current.Resources["InfoTextBrush"] =
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.InfoTextBrush);

            Application.Current.Resources["InfoHeadlineBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.InfoHeadlineBrush);

            Application.Current.Resources["StaticTextBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.StaticTextBrush);

            Application.Current.Resources["DynamicTextBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.DynamicTextBrush);

            Application.Current.Resources["FooterText_Foreground"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.FooterText_Foreground);

            Application.Current.Resources["ButtonBackgroundOnHover"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ButtonBackgroundOnHover);

            Application.Current.Resources["SettingsButton_Foreground"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SettingsButton_Foreground);

            Application.Current.Resources["SettingsButton_PressedForeground"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SettingsButton_PressedForeground);

            Application.Current.Resources["ComboBox_ForegroundBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_ForegroundBrush);

            Application.Current.Resources["ComboBox_HighlightedBrush"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_HighlightedBrush);

            Application.Current.Resources["ComboBox_Background"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_Background);
            Application.Current.Resources["ComboBox_BorderBackground"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_BorderBackground);
            Application.Current.Resources["ComboBox_ArrowBackground"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_ArrowBackground);

            Application.Current.Resources["TabUnderline"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.TabUnderline);

            Application.Current.Resources["ConsoleButton_Foreground"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_Foreground);
            Application.Current.Resources["ConsoleButton_MouseOverForeground"] =
               (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_MouseOverForeground);
            Application.Current.Resources["ConsoleButton_IsFocus_Foreground"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsFocus_Foreground);
            Application.Current.Resources["ConsoleButton_IsNotFocus_Foreground"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsNotFocus_Foreground);

            Application.Current.Resources["UpToDateText_Foreground"] = 
                (SolidColorBrush) new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.UpToDateText_Foreground);
            
            Application.Current.Resources["UpdateFailed_Foreground"] =
                (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.UpdateFailed_Foreground);
            
            Application.Current.Resources["DownloadingUpdates_Foreground"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.DownloadingUpdates_Foreground);

            Application.Current.Resources["RoundButtonTemplate_Foreground"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_Foreground);
            Application.Current.Resources["RoundButtonTemplate_BorderBrush"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_BorderBrush);
            Application.Current.Resources["RoundButtonTemplate_IsPressed_BackgorundBrush"] =
              (SolidColorBrush)new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_IsPressed_BackgorundBrush);

            Application.Current.Resources["ThemeLogo"] =
                 ThemeSettingsManager.Instance.Settings.IconSettings.Logo;

            Application.Current.Resources["PopupIndexArrowRightImage"] = 
                new BitmapImage(new System.Uri(Consts.POPUP_RIGHT_ARROW_ICON));

            Application.Current.Resources["PopupIndexArrowRightImageHover"] = 
                new BitmapImage(new System.Uri(Consts.POPUP_RIGHT_ARROW_HOVER_ICON));

            Application.Current.Resources["PopupIndexArrowLeftImage"] = 
                new BitmapImage(new System.Uri(Consts.POPUP_LEFT_ARROW_ICON));

            Application.Current.Resources["PopupIndexArrowLeftImageHover"] = 
                new BitmapImage(new System.Uri(Consts.POPUP_LEFT_ARROW_HOVER_ICON));

            Application.Current.Resources["CopyToClipboardImage"] =
                new BitmapImage(new System.Uri(Consts.COPY_TO_CLIPBOARD_ICON));
            Application.Current.Resources["CopyToClipboardImageHover"] =
                new BitmapImage(new System.Uri(Consts.COPY_TO_CLIPBOARD_HOVER_ICON));
            Application.Current.Resources["CopyToClipboardImageClick"] =
                new BitmapImage(new System.Uri(Consts.COPY_TO_CLIPBOARD_CLICK_ICON));
            Application.Current.Resources["CloseButtonImage"] =
                new BitmapImage(new System.Uri(Consts.X_ICON));
            Application.Current.Resources["CloseButtonImageHover"] =
                new BitmapImage(new System.Uri(Consts.X_HOVER_ICON));
            
            Application.Current.Resources["MainStatusFontWeight"] = 
             (System.Windows.FontWeight)new FontWeightConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.MainStatusFontWeight);

            Application.Current.Resources["ThemeName"] =
                 ThemeSettingsManager.Instance.Settings.Theme;

           
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        private static void CreateTerminationThread()
        {
            var terminationThread = new Thread(() =>
            { 
                EventWaitHandleAccessRule EveryoneAccessRule =
                    new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                    EventWaitHandleRights.FullControl, AccessControlType.Allow);


                EventWaitHandleSecurity eveWaitsec = new EventWaitHandleSecurity();
                eveWaitsec.AddAccessRule(EveryoneAccessRule);
                Boolean eveWaitCreated;

                var uiStopEvent = new EventWaitHandle(false,   // initial state
                                     EventResetMode.ManualReset,    // mode
                                     Consts.UI_STOP_EVENT_NAME,     // event name
                                     out eveWaitCreated,            // result: indicates that the named 
                                                                    //         event was created, not opened.
                                     eveWaitsec                     // security setting
                                     );
                if (eveWaitCreated)
                {
                    Environment.Exit(0);
                    //Event was not open - (GartaRioService was closed before it has a chance to create the event by iteslf)
                    //We exit to not have an open GartaRio that don't have the termination thread.
                }
                
                //Event was successfully opened
                uiStopEvent.WaitOne();

                Environment.Exit(0);
            });
            
            terminationThread.IsBackground = true;
            terminationThread.Start();
        }

        private static void handleExternalCommand(string[] args)
        {
            try
            {
                if (args[0].ToLower() == "/cl")
                {
                    RpcClientLib.RpcClient.setCollectLogsCommand();
                }
                else if (args[0].ToLower() == "/cu")
                {
                    RpcClientLib.RpcClient.setCheckForUpdatesCommand();
                }
                else if (args[0].ToLower() == "/tcs")
                {
                    RpcClientLib.RpcClient.setTriggerManualRepetitiveEventsStatisticsReporterCommand();
                }
            }
            catch { }
        }


        [STAThread()]
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main(string[] args)
        {

            if (args.Length > 0)
            {
                handleExternalCommand(args);
                return;
            }

            CreateTerminationThread();

            var app = new App();
            app.InitializeComponent();

            LoadTheme();

            Console.Fonts.LoadUIFont();

            app.Run();
        }
    }
}
