/*
 * Builds absolute paths to the image and icon files of the tray and pop-up interface, and holds
 * the two names used to signal that interface. Each path joins
 * AppDomain.CurrentDomain.BaseDirectory with a relative Icons\ file name, so the files are found
 * beside the application whatever the current working directory is. The fields are computed once,
 * when the class is first used, and no file is opened or checked here.
 */
using System;
using System.IO;


namespace GartaRio
{
    /// <summary>
    /// With no access modifier the class is internal, and every member is static, so callers use
    /// the type name.
    /// </summary>
    class Consts
    {
        /// <summary>
        /// BaseDirectory is an absolute folder, so an application under C:\App\ gets
        /// C:\App\Icons\logo.png here; a missing file shows up only when a caller loads it.
        /// </summary>
        public static string LOGO = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\logo.png");
        /// <summary>
        /// The four tray images are .ico files, one per state named after them, while the pop-up
        /// images are .png files.
        /// </summary>
        public static string TRAY_DISABLE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\tray_disabled.ico");
        public static string TRAY_ENABLE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\tray_enable.ico");
        public static string TRAY_ISOLATED_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\tray_isolated.ico");
        public static string TRAY_SETUP_INPROGRESS_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\tray_setup_in_progress.ico");
        /// <summary>
        /// Arrow and close images come in pairs, a normal file and a Hover file, so a caller can
        /// swap paths on mouse enter and leave.
        /// </summary>
        public static string POPUP_LEFT_ARROW_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\PopupLeftArrow.png");
        public static string POPUP_LEFT_ARROW_HOVER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\PopupLeftArrowHover.png");
        public static string POPUP_RIGHT_ARROW_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\PopupRightArrow.png");
        public static string POPUP_RIGHT_ARROW_HOVER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\PopupRightArrowHover.png");
        public static string X_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\x.png");
        public static string X_HOVER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\x-hover.png");

        /// <summary>
        /// Status images in four shield colours, plus a check mark and a warning sign; nothing here
        /// ties a colour to a state.
        /// </summary>
        public static string RED_SHIELD_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\redShield.png");
        public static string ORANGE_SHIELD_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\orangeShield.png");
        public static string BLUE_SHIELD_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\blueShield.png");
        public static string GREEN_SHIELD_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\greenShield.png");
        public static string V_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\v.png");
        public static string WARNING_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\warning.png");

        /// <summary>
        /// One image per threat category, differing only in file name, so a new category needs a
        /// field here and a matching file in Icons.
        /// </summary>
        public static string BACKDOOR_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\backdoor.png");
        public static string DROPPER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\dropper.png");
        public static string SPYWARE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\spyware.png");
        public static string VIRUS_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\virus.png");
        public static string WORM_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\worm.png");
        public static string COINMINER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\coinminer.png");
        public static string FAKEAPP_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\fakeApp.png");
        public static string TOOLBAR_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\toolBar.png");
        public static string HACKTOOL_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\hackTool.png");
        public static string ADWARE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\adware.png");
        public static string PUA_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\pua.png");
        public static string DUALUSE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\dualuse.png");
        public static string NONPE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\nonPE.png");
        public static string RASNOMWARE_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\ransomware.png");
        /// <summary>
        /// Three images for the copy button: resting, hover and pressed.
        /// </summary>
        public static string COPY_TO_CLIPBOARD_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\copyToClipboard.png");
        public static string COPY_TO_CLIPBOARD_HOVER_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\copyToClipboardHover.png");
        public static string COPY_TO_CLIPBOARD_CLICK_ICON = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Icons\copyToClipboardClick.png");

        /// <summary>
        /// The Local\ prefix puts a named Windows kernel object in the session namespace, so each
        /// logged-on session has its own object under this name.
        /// </summary>
        public static string UI_DISPLAY_EVENT_NAME = "Local\\DalteRen";

        /// <summary>
        /// The Global\ prefix puts the object in the namespace shared by all sessions, so one
        /// object under this name is visible from every session.
        /// </summary>
        public static string UI_STOP_EVENT_NAME    = "Global\\eec18760-0c26-4bd0-aa4c-1d6b83d5ca8d";
    }
}
