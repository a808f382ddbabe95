using System;
using System.Windows;
using System.Threading;
using GartaRio.Console.Tabs;
using GartaRio.Utils;

namespace GartaRio.Notifications
{
    /// <summary>
    /// Waits for a named event that another process signals, and shows the main console when that
    /// happens.
    /// </summary>
    class DisplayUIWatcher
    {
        private Thread m_displayUIWatchingThread = null;

        public DisplayUIWatcher()
        {
            m_displayUIWatchingThread = new Thread(threadStart);
            m_displayUIWatchingThread.IsBackground = true;
            m_displayUIWatchingThread.Start();
        }       

        private void threadStart()
        {
            while (true)
            {
                try
                {
                    // The event is opened again on each pass and closed once it is reset. If it
                    // does not exist yet, this throws and the loop waits a second before trying
                    // again.
                    EventWaitHandle displayEventHandle = EventWaitHandle.OpenExisting(Consts.UI_DISPLAY_EVENT_NAME);
                    displayEventHandle.WaitOne();
                    // Resetting clears the event, in case it was created as manual-reset, so one
                    // signal shows the window only once.
                    displayEventHandle.Reset();
                    displayEventHandle.Dispose();

                    // IsVisible is read off the UI thread here.
                    if (!MainWindow.g_Console.IsVisible)
                    {
                        MainWindow.g_Console.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MainWindow.g_Console.Show();
                        }));
                    }
                }
                catch (WaitHandleCannotBeOpenedException) /* handling the case where the global event have not yet created. */
                {
                    Thread.Sleep(1000);
                    continue;
                }
                catch(Exception) /* Do nothing. */ { }
            }
        }
    }
}
