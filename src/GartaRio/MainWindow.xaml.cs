/*
 * Builds the main window and keeps one copy per logon session through a named mutex, ending its
 * own process if another copy holds it. It then publishes the shared console, tray and popup
 * windows as static fields so other classes can reach them. The console is created and initialised
 * before the display check, while the tray and the two watchers are built only once both checks
 * pass. checkAndApplyLanguage reloads every shared component after a language change.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using GartaRio.Languages;
using GartaRio.Utils;
using static GartaRio.Utils.DeepReg;

namespace GartaRio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Set in the constructor; Commands.updateAgentLanguage uses it to call
        /// checkAndApplyLanguage.
        /// </summary>
        public static MainWindow g_mainWindow;
        /// <summary>
        /// The three popups are created when the class's static fields initialise, before any
        /// constructor runs, so they exist even in a process that later kills itself.
        /// </summary>
        public static Notifications.PopupNotification g_notificationWindow = new Notifications.PopupNotification();
        public static Notifications.PopupNotification g_RestoreQuarantineNotificationWindow = new Notifications.PopupNotification();
        public static Notifications.PopupNotification g_networkIsolationNotificationWindow = new Notifications.PopupNotification();
        public static Console.Console g_Console;
        public static Tray.SystemTray g_tray;
        public static bool g_displayUI = true;

        Notifications.AlertWatcher m_alertWatcher;
        Notifications.DisplayUIWatcher m_displayUI;

        private Mutex m_mutex;

        public MainWindow()
        {
            InitializeComponent();
            g_mainWindow = this;

            Boolean createdNew;
            // The "Local\" prefix limits the mutex to the current session, so a second copy in the
            // same session gets createdNew false. The field keeps the mutex referenced for as long
            // as the window exists.
            m_mutex = new Mutex(false, "Local\\GartaRioMutex" , out createdNew);
            if(!createdNew)
            {
                Process.GetCurrentProcess().Kill();
            }

            g_Console = new Console.Console();
            g_Console.init();

            // The process ends unless the display flag reads exactly "true".
            if (getIsDisplayEnabled() != "true")
            {
                Process.GetCurrentProcess().Kill();
            }

            g_tray = new Tray.SystemTray();
            m_alertWatcher = new Notifications.AlertWatcher();
            m_displayUI = new Notifications.DisplayUIWatcher();

        }

        /// <summary>
        /// Must run on the UI thread; Commands posts it through the console's Dispatcher.
        /// LanguagePicker reloads before the components do.
        /// </summary>
        public void checkAndApplyLanguage()
        {
            LanguagePicker.reload();
            g_Console.reload();
            g_tray.reload();
            g_notificationWindow.reload();
            g_RestoreQuarantineNotificationWindow.reload();
            g_networkIsolationNotificationWindow.reload();
        }
    }
}
