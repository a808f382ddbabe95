/*
 * Wraps UI actions as calls on RpcClientLib.RpcClient, each inside a try with an empty catch so a
 * failed call never reaches the caller.
 */
using GartaRio.Languages;
using System;
using System.Windows;

namespace GartaRio.Utils
{
    class Commands
    {
        public const int CmdUpdateLanguageToEnglish = 10000;
        public const int CmdUpdateLanguageToJapanese = 10001;
        public const int CmdUpdateLanguageToFrench = 10002;

        public static void collectLogs()
        {
            try
            {
                RpcClientLib.RpcClient.setCollectLogsCommand();
            }
            catch { }
            // Outside the try, so the logs folder opens whether or not the RPC call threw.
            System.Diagnostics.Process.Start(Paths.PROGRAM_DATA_FOLDER + @"\logs");
        }

        public static void checkForUpdates()
        {
            try
            {
                RpcClientLib.RpcClient.setCheckForUpdatesCommand();
            }
            catch { }
        }
        
        public static void updateAgentLanguage(LanguageId languageIndex)
        {
            try
            {
                RpcClientLib.RpcClient.setLanguage((int) languageIndex);
                // Runs only if setLanguage did not throw. BeginInvoke queues the refresh on the
                // console's UI thread and returns at once.
                MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MainWindow.g_mainWindow.checkAndApplyLanguage();
                }));
            }
            catch { }
        }
    }
}
