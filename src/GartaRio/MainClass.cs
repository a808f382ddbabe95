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

        private static void LoadTheme()
        {
            
            Application.Current.Resources["SeparatorBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SeparatorBrush);

            Application.Current.Resources["BackgroundBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.BackgroundBrush);

            Application.Current.Resources["BorderBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.BorderBrush);

            Application.Current.Resources["PopupBackgroundBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.PopupBackgroundBrush);

            Application.Current.Resources["ProgressBarBackground"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ProgressBarBackground);
            
            Application.Current.Resources["ProgressBarForeground"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ProgressBarForeground);

            Application.Current.Resources["MainStatusBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.MainStatusBrush);

            Application.Current.Resources["TooltipBackgroundBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.TooltipBackgroundBrush);

            Application.Current.Resources["FooterBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.FooterBrush);

            Application.Current.Resources["PreventedBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.PreventedBrush);

            Application.Current.Resources["NotificationBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.NotificationBrush);

            Application.Current.Resources["OperationSucceedBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.OperationSucceedBrush);

            Application.Current.Resources["InfoTextBrush"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.InfoTextBrush);

            Application.Current.Resources["InfoHeadlineBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.InfoHeadlineBrush);

            Application.Current.Resources["StaticTextBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.StaticTextBrush);

            Application.Current.Resources["DynamicTextBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.DynamicTextBrush);

            Application.Current.Resources["FooterText_Foreground"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.FooterText_Foreground);

            Application.Current.Resources["ButtonBackgroundOnHover"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ButtonBackgroundOnHover);

            Application.Current.Resources["SettingsButton_Foreground"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SettingsButton_Foreground);

            Application.Current.Resources["SettingsButton_PressedForeground"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.SettingsButton_PressedForeground);

            Application.Current.Resources["ComboBox_ForegroundBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_ForegroundBrush);

            Application.Current.Resources["ComboBox_HighlightedBrush"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_HighlightedBrush);

            Application.Current.Resources["ComboBox_Background"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_Background);
            Application.Current.Resources["ComboBox_BorderBackground"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_BorderBackground);
            Application.Current.Resources["ComboBox_ArrowBackground"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ComboBox_ArrowBackground);

            Application.Current.Resources["TabUnderline"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.TabUnderline);

            Application.Current.Resources["ConsoleButton_Foreground"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_Foreground);
            Application.Current.Resources["ConsoleButton_MouseOverForeground"] =
               new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_MouseOverForeground);
            Application.Current.Resources["ConsoleButton_IsFocus_Foreground"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsFocus_Foreground);
            Application.Current.Resources["ConsoleButton_IsNotFocus_Foreground"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.ConsoleButton_IsNotFocus_Foreground);

            Application.Current.Resources["UpToDateText_Foreground"] = 
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.UpToDateText_Foreground);
            
            Application.Current.Resources["UpdateFailed_Foreground"] =
                new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.UpdateFailed_Foreground);
            
            Application.Current.Resources["DownloadingUpdates_Foreground"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.DownloadingUpdates_Foreground);

            Application.Current.Resources["RoundButtonTemplate_Foreground"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_Foreground);
            Application.Current.Resources["RoundButtonTemplate_BorderBrush"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_BorderBrush);
            Application.Current.Resources["RoundButtonTemplate_IsPressed_BackgorundBrush"] =
              new BrushConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.RoundButtonTemplate_IsPressed_BackgorundBrush);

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
             new FontWeightConverter().ConvertFrom(ThemeSettingsManager.Instance.Settings.MainStatusFontWeight);

            Application.Current.Resources["ThemeName"] =
                 ThemeSettingsManager.Instance.Settings.Theme;

           
        }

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
