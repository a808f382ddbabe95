/*
 * Queues notifications of several kinds and shows them one at a time in a window docked to the
 * bottom-right corner. Each add method classifies its event into a threat type, and for some kinds
 * a file or script type. addNotification then attaches the registry's customization lines, makes
 * the new entry the shown one, renders it and positions the window. render draws only the entry at
 * m_shownIndex. The pager buttons move that index in a circle, and closing hides the window and
 * empties the queue. reload redraws in the current language only while something is queued.
 */
using GartaRio.Languages;
using GartaRio.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace GartaRio.Notifications
{
    /// <summary>
    /// Pop-up at the bottom right of the screen that shows the queued notifications one at a time,
    /// with arrows to page through them; closing it empties the queue.
    /// </summary>
    public partial class PopupNotification : Window
    {
        /// <summary>
        /// Entries are kept in arrival order, and m_shownIndex must point inside this list whenever
        /// render runs.
        /// </summary>
        private List<NotificationWrapper> m_notifications = new List<NotificationWrapper>();
        private int m_shownIndex;

        /// <summary>
        /// Detect methods whose threat type has another name; the others share their name.
        /// </summary>
        private static Dictionary<DetectMetodType, ThreatTypeIdentifier> m_detectMethodToThreatType = new Dictionary<DetectMetodType, ThreatTypeIdentifier>()
        {
            {DetectMetodType.Injection, ThreatTypeIdentifier.CodeInjection},
            {DetectMetodType.AutomaticHuntingRemediated, ThreatTypeIdentifier.AutomaticHunting}
        };

        /// <summary>
        /// Threat types missing from this table get the warning icon in render.
        /// </summary>
        private static Dictionary<ThreatTypeIdentifier, string> m_threatTypeToIcon = new Dictionary<ThreatTypeIdentifier, string>()
        {
            {ThreatTypeIdentifier.Ransomware, Consts.RASNOMWARE_ICON},
            {ThreatTypeIdentifier.Backdoor, Consts.BACKDOOR_ICON},
            {ThreatTypeIdentifier.Dropper, Consts.DROPPER_ICON},
            {ThreatTypeIdentifier.PUA, Consts.PUA_ICON},
            {ThreatTypeIdentifier.Spyware, Consts.SPYWARE_ICON},
            {ThreatTypeIdentifier.Virus, Consts.VIRUS_ICON},
            {ThreatTypeIdentifier.Worm, Consts.WORM_ICON},
            {ThreatTypeIdentifier.nonPE, Consts.NONPE_ICON},
            {ThreatTypeIdentifier.DualUse, Consts.DUALUSE_ICON}
        };

        public PopupNotification()
        {
            InitializeComponent();
        }

        public void reload()
        {
            // render reads m_notifications[m_shownIndex], so nothing is drawn while the queue is
            // empty, for example after the window was closed.
            if (m_notifications.Count > 0)
            {
                render();
            }
        }

        /// <summary>
        /// The threat type is the family with the highest score among the ThreatTypeIdentifier
        /// names, PUA or DualUse for those cloud verdicts, and nonPE for a file that is not a PE.
        /// </summary>
        public void addMalwareNotification(string filePath, string fileType, Dictionary<string, double> malwareFamilyClassificationScores, Int64 reason)
        {
            FileTypeIdentifier fileTypeIdentifier = getFileTypeIdentifier(fileType);
            ThreatTypeIdentifier threatType = ThreatTypeIdentifier.Virus;
            ThreatTypeIdentifier family;
            // The order of the checks sets priority: a PUA or dual-use verdict wins over the file
            // type, and the file type wins over the family scores. A PUA cloud verdict on a non-PE
            // file therefore still shows as PUA.
            if (reason == (Int64)ClassificationReason.PUA_CLOUD_VERDICT || reason == (Int64)ClassificationReason.PUA_MC_VERDICT)
            {
                threatType = ThreatTypeIdentifier.PUA;
            }
            else if (reason == (Int64)ClassificationReason.DUAL_USE_CLOUD_VERDICT)
            {
                threatType = ThreatTypeIdentifier.DualUse;
            }
            else if (fileTypeIdentifier != FileTypeIdentifier.PE && fileTypeIdentifier != FileTypeIdentifier.PE32 && fileTypeIdentifier != FileTypeIdentifier.PE64)
            {
                threatType = ThreatTypeIdentifier.nonPE;
            }
            else if (malwareFamilyClassificationScores != null)
            {
                // Scores are tried from highest to lowest, and the first key that parses as a
                // ThreatTypeIdentifier name, ignoring case, wins. If the top key is not such a
                // name, the next one that is takes its place. If none parse, or the scores are
                // null, Virus stays.
                foreach (var score in malwareFamilyClassificationScores.OrderByDescending(x => x.Value))
                {
                    if (Enum.TryParse(score.Key, true, out family))
                    {
                        threatType = family;
                        break;
                    }
                }
            }
            addNotification(new NotificationWrapper { type = NotificationType.MalwarePrevented, text = filePath, fileType = fileTypeIdentifier, threatType = threatType });
        }

        public void addFileRestoreNotification(string path)
        {
            addNotification(new NotificationWrapper { type = NotificationType.FileRestore, text = path });
        }

        public void addBehaviouralAnalysisNotification(string text, uint detectMethod)
        {
            // The raw detect method number is cast without a range check; getThreatType turns it
            // into a threat type.
            addNotification(new NotificationWrapper { type = NotificationType.BehavioralAnalysisBlocked, text = text,
                detectMethodType = (DetectMetodType)detectMethod, threatType = getThreatType((DetectMetodType)detectMethod) });
        }

        public void addSuspiciousActivityNotification(string path, uint detectMethod)
        {
            addNotification(new NotificationWrapper { type = NotificationType.SuspiciousActivity, text = path,
                detectMethodType = (DetectMetodType)detectMethod, threatType = getThreatType((DetectMetodType)detectMethod) });
        }

        /// <summary>
        /// PowerShell scripts show as malicious PowerShell, the other script hosts as script control.
        /// </summary>
        internal void addScriptNotification(string cmdLine, ScriptTypeIdentifier scriptType)
        {
            // Script notifications never get a file type, so render picks their icon from this
            // threat type.
            ThreatTypeIdentifier threatType = (scriptType == ScriptTypeIdentifier.Powershell || scriptType == ScriptTypeIdentifier.PowershellInteractive) ?
                ThreatTypeIdentifier.MaliciousPowershell : ThreatTypeIdentifier.SuspiciousScriptControl;
            addNotification(new NotificationWrapper { type = NotificationType.ScriptBlocked, text = cmdLine, threatType = threatType, scriptType = scriptType });
        }

        public void setNetworkIsolationNotification(string title, bool enabled)
        {
            // The title text is stored in the text field, which becomes the details line.
            addNotification(new NotificationWrapper { type = enabled ? NotificationType.NetworkIsolationEnabled : NotificationType.NetworkIsolationDisabled, text = title });
        }

        /// <summary>
        /// Numbers up to 23 are shared with FileType; DDE and LNK match by name; the rest are Unknown.
        /// </summary>
        private static FileTypeIdentifier getFileTypeIdentifier(string fileTypeName)
        {
            FileType fileType;
            // Parsing is case-sensitive here, and a numeric string also parses as a FileType
            // value.
            if (!Enum.TryParse(fileTypeName, out fileType))
            {
                return FileTypeIdentifier.Unknown;
            }
            if (fileType == FileType.DDEFileType)
            {
                return FileTypeIdentifier.DDE;
            }
            if (fileType == FileType.LNKFileType)
            {
                return FileTypeIdentifier.LNK;
            }
            // Values up to OOXML are cast by number, so this depends on the two enums sharing
            // numbers in that range; gaps in FileTypeIdentifier fall to Unknown.
            if ((int)fileType <= (int)FileTypeIdentifier.OOXML && Enum.IsDefined(typeof(FileTypeIdentifier), (int)fileType))
            {
                return (FileTypeIdentifier)(int)fileType;
            }
            return FileTypeIdentifier.Unknown;
        }

        private static ThreatTypeIdentifier getThreatType(DetectMetodType detectMethod)
        {
            ThreatTypeIdentifier threatType;
            // Methods missing from the table are matched by name, ignoring case. If that match
            // fails, TryParse leaves threatType at the enum's zero value.
            if (!m_detectMethodToThreatType.TryGetValue(detectMethod, out threatType))
            {
                Enum.TryParse(detectMethod.ToString(), true, out threatType);
            }
            return threatType;
        }

        private void addNotification(NotificationWrapper notification)
        {
            // The customization is read when the notification is added, so registry changes made
            // later don't alter entries already queued.
            notification.popupCustomizationInfo = new PopupCustomizationInfo
            {
                shouldDisplayPopupCustomization = DeepReg.getShouldDisplayPopupCustomization(),
                firstLine = DeepReg.getPopupCustomizationFirstLine(),
                isFirstLineLink = DeepReg.getPopupCustomizationFirstLineIsLink(),
                secondLine = DeepReg.getPopupCustomizationSecondLine(),
                isSecondLineLink = DeepReg.getPopupCustomizationSecondLineIsLink()
            };
            m_notifications.Add(notification);
            // A new arrival always becomes the shown entry, even while the user is paging through
            // older ones.
            m_shownIndex = m_notifications.Count - 1;
            render();

            // Show and UpdateLayout must run before positioning, because ActualWidth and
            // ActualHeight are only measured once the window is laid out.
            Show();
            Topmost = true;
            UpdateLayout();
            // Aligns the window's right and bottom edges with the work area, which leaves out the
            // taskbar.
            Left = SystemParameters.WorkArea.Right - ActualWidth;
            Top = SystemParameters.WorkArea.Bottom - ActualHeight;
        }

        private void render()
        {
            NotificationWrapper notification = m_notifications[m_shownIndex];
            // The title key is "PopupTitle" followed by the enum name, for example
            // "PopupTitleFileRestore".
            titleText.Text = LanguagePicker.getLanguage().GetString("PopupTitle" + notification.type);
            // Restores use the success brush, disabling network isolation the neutral brush, and
            // every other kind the prevented brush.
            titleText.SetResourceReference(TextBlock.ForegroundProperty, notification.type == NotificationType.FileRestore ? "OperationSucceedBrush" :
                notification.type == NotificationType.NetworkIsolationDisabled ? "NotificationBrush" : "PreventedBrush");
            detailsText.Text = Utils.Utils.formatFilePath(notification.text, 100);

            // A restore shows the check mark, network isolation and threats with no image of
            // their own the warning sign.
            string icon = Consts.WARNING_ICON;
            if (notification.type == NotificationType.FileRestore)
            {
                icon = Consts.V_ICON;
            }
            else if (notification.type != NotificationType.NetworkIsolationEnabled && notification.type != NotificationType.NetworkIsolationDisabled &&
                     m_threatTypeToIcon.ContainsKey(notification.threatType))
            {
                icon = m_threatTypeToIcon[notification.threatType];
            }
            // Each icon constant is used directly as a URI string.
            threatIcon.Source = new BitmapImage(new Uri(icon));

            PopupCustomizationInfo customization = notification.popupCustomizationInfo;
            // When customization is off, an empty string is passed, which collapses both lines.
            renderCustomizationLine(customizationFirstLine, customization.shouldDisplayPopupCustomization ? customization.firstLine : "", customization.isFirstLineLink);
            renderCustomizationLine(customizationSecondLine, customization.shouldDisplayPopupCustomization ? customization.secondLine : "", customization.isSecondLineLink);

            // The counter is one-based: index 0 of 3 entries shows "1 / 3".
            pager.Visibility = m_notifications.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            indexText.Text = String.Format("{0} / {1}", m_shownIndex + 1, m_notifications.Count);
        }

        private static void renderCustomizationLine(TextBlock line, string text, bool isLink)
        {
            line.Text = text;
            line.Visibility = String.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
            // The link flag is kept in Tag so the click handler can read it back.
            line.Tag = isLink;
            line.Cursor = isLink ? Cursors.Hand : null;
            line.TextDecorations = isLink ? TextDecorations.Underline : null;
        }

        private void customizationLine_Click(object sender, MouseButtonEventArgs e)
        {
            TextBlock line = (TextBlock)sender;
            // Only lines rendered as links are opened; Process.Start is handed the line's text.
            if ((bool)line.Tag)
            {
                Process.Start(line.Text);
            }
        }

        private void previousButton_Click(object sender, RoutedEventArgs e)
        {
            // Count is added before subtracting so the value never goes negative: with index 0 and
            // 3 entries, (0 + 3 - 1) % 3 = 2 wraps to the last entry.
            m_shownIndex = (m_shownIndex + m_notifications.Count - 1) % m_notifications.Count;
            render();
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // With 3 entries, index 2 wraps to (2 + 1) % 3 = 0.
            m_shownIndex = (m_shownIndex + 1) % m_notifications.Count;
            render();
        }

        private void copyButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the stored text, not the formatted details line.
            Clipboard.SetText(m_notifications[m_shownIndex].text);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Hide();
            // Once cleared, the next add starts again at index 0.
            m_notifications.Clear();
        }

        /// <summary>
        /// Each image button names its image resource in its Tag; the hover image is that name
        /// with "Hover", the pressed one with "Click".
        /// </summary>
        private void imageButton_MouseEnter(object sender, MouseEventArgs e)
        {
            setButtonImage((Button)sender, "Hover");
        }

        private void imageButton_MouseLeave(object sender, MouseEventArgs e)
        {
            setButtonImage((Button)sender, "");
        }

        private void copyButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            setButtonImage((Button)sender, "Click");
        }

        /// <summary>
        /// The image is looked up as a resource named by the Tag plus the state, so a Tag of "X"
        /// uses "XHover", "XClick" or "X" itself.
        /// </summary>
        private static void setButtonImage(Button button, string state)
        {
            ((Image)button.Content).SetResourceReference(Image.SourceProperty, (string)button.Tag + state);
        }
    }
}
