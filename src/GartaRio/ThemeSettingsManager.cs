/*
 * Reads settings.json from the executable's folder once per process through a lazily created
 * singleton and parses it into ThemeSettings with Json.NET. It then attaches ThemeIcons, which
 * loads the tray icons and the logo. MainClass.LoadTheme turns each brush string into a WPF brush
 * with BrushConverter and copies the values into application resources. Each brush value must
 * therefore be text BrushConverter accepts, such as "#FF202020" or "Red", or the conversion
 * throws.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace GartaRio
{
    public sealed class ThemeSettingsManager
    {
        public ThemeSettings Settings;

        /// <summary>
        /// Runs inside Nested's type initialiser. A missing file or bad JSON makes every access to
        /// Instance throw TypeInitializationException, and later accesses fail the same way.
        /// </summary>
        private ThemeSettingsManager()
        {
            var readJson = File.ReadAllText
                (Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json"));
            // The whole file is unescaped before parsing. For example, a value written as
            // "%23FF0000" reaches the parser as "#FF0000".
            this.Settings = JsonConvert.DeserializeObject<ThemeSettings>(Uri.UnescapeDataString(readJson));
            // Replaces any IconSettings value that came from the JSON.
            this.Settings.IconSettings = new ThemeIcons(this.Settings.Theme);
        }

        /// <summary>
        /// The first read creates the settings; later reads return the same object.
        /// </summary>
        public static ThemeSettingsManager Instance { get { return Nested.instance; } }
        /// <summary>
        /// The runtime runs a type's initialiser only once and guards it against concurrent
        /// threads, so the file is read at most once even if several threads call Instance at the
        /// same time.
        /// </summary>
        private class Nested
        {
            //Explicit static constructor to tell C# compiler
            //not to mark type as beforefieldinit
            static Nested() 
            { 
            }

            internal static readonly ThemeSettingsManager instance =
                new ThemeSettingsManager();
        }
    }

    /// <summary>
    /// Each property takes the JSON key named in its attribute. A key missing from the file leaves
    /// the property at its default, null for strings.
    /// </summary>
    public sealed class ThemeSettings
    {
        [JsonProperty("TrayHoverText")]
        public string TrayHoverText { set; get; }
        /// <summary>
        /// Converted by FontWeightConverter in LoadTheme, so it expects names such as "Bold" or
        /// "Normal".
        /// </summary>
        [JsonProperty("MainStatusFontWeight")]
        public string MainStatusFontWeight { set; get; }
        /// <summary>
        /// The only property whose name differs from its JSON key: "Font" fills FontName.
        /// </summary>
        [JsonProperty("Font")]
        public string FontName { set; get; }
        [JsonProperty("SeparatorBrush")]
        public string SeparatorBrush { set; get; }
        [JsonProperty("BackgroundBrush")]
        public string BackgroundBrush { set; get; }
        [JsonProperty("BorderBrush")]
        public string BorderBrush { set; get; }
        [JsonProperty("PopupBackgroundBrush")]
        public string PopupBackgroundBrush { set; get; }
        [JsonProperty("ProgressBarBackground")]
        public string ProgressBarBackground { set; get; }
        [JsonProperty("ProgressBarForeground")]
        public string ProgressBarForeground { set; get; }
        [JsonProperty("UpToDateText_Foreground")]
        public string UpToDateText_Foreground { set; get; }
        [JsonProperty("UpdateFailed_Foreground")]
        public string UpdateFailed_Foreground { set; get; }
        [JsonProperty("DownloadingUpdates_Foreground")]
        public string DownloadingUpdates_Foreground { set; get; }
        [JsonProperty("FooterBrush")]
        public string FooterBrush { set; get; }
        [JsonProperty("PreventedBrush")]
        public string PreventedBrush { set; get; }
        [JsonProperty("NotificationBrush")]
        public string NotificationBrush { set; get; }
        [JsonProperty("OperationSucceedBrush")]
        public string OperationSucceedBrush { set; get; }
        [JsonProperty("MainStatusBrush")]
        public string MainStatusBrush { set; get; }
        [JsonProperty("TooltipBackgroundBrush")]
        public string TooltipBackgroundBrush { set; get; }
        [JsonProperty("InfoTextBrush")]
        public string InfoTextBrush { set; get; }
        [JsonProperty("InfoHeadlineBrush")]
        public string InfoHeadlineBrush { set; get; }
        [JsonProperty("ButtonBackgroundOnHover")]
        public string ButtonBackgroundOnHover { set; get; }
        [JsonProperty("StaticTextBrush")]
        public string StaticTextBrush { set; get; }
        [JsonProperty("DynamicTextBrush")]
        public string DynamicTextBrush { set; get; }
        [JsonProperty("FooterText_Foreground")]
        public string FooterText_Foreground { set; get; }
        [JsonProperty("TabUnderline")]
        public string TabUnderline { set; get; }
        [JsonProperty("SettingsButton_Foreground")]
        public string SettingsButton_Foreground { set; get; }
        [JsonProperty("SettingsButton_PressedForeground")]
        public string SettingsButton_PressedForeground { set; get; }
        [JsonProperty("ComboBox_ForegroundBrush")]
        public string ComboBox_ForegroundBrush { set; get; }
        [JsonProperty("ComboBox_HighlightedBrush")]
        public string ComboBox_HighlightedBrush { set; get; }
        [JsonProperty("ComboBox_Background")]
        public string ComboBox_Background { set; get; }
        [JsonProperty("ComboBox_BorderBackground")]
        public string ComboBox_BorderBackground { set; get; }
        [JsonProperty("ComboBox_ArrowBackground")]
        public string ComboBox_ArrowBackground { set; get; }
       
        [JsonProperty("ConsoleButton_Foreground")]
        public string ConsoleButton_Foreground { set; get; }

        [JsonProperty("ConsoleButton_MouseOverForeground")]
        public string ConsoleButton_MouseOverForeground { set; get; }
        [JsonProperty("ConsoleButton_IsFocus_Foreground")]
        public string ConsoleButton_IsFocus_Foreground { set; get; }
        [JsonProperty("ConsoleButton_IsNotFocus_Foreground")]
        public string ConsoleButton_IsNotFocus_Foreground { set; get; }

        [JsonProperty("RoundButtonTemplate_Foreground")]
        public string RoundButtonTemplate_Foreground { set; get; }
        [JsonProperty("RoundButtonTemplate_BorderBrush")]
        public string RoundButtonTemplate_BorderBrush { set; get; }
        [JsonProperty("RoundButtonTemplate_IsPressed_BackgorundBrush")]
        public string RoundButtonTemplate_IsPressed_BackgorundBrush { set; get; }

        /// <summary>
        /// Copied into the "ThemeName" resource and passed to the ThemeIcons constructor.
        /// </summary>
        [JsonProperty("Theme")]
        public string Theme { set; get; }
        
        /// <summary>
        /// Stays false when the key is absent.
        /// </summary>
        [JsonProperty("PoweredByPrideVio")]
        public bool PoweredByPrideVio { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute; the manager's constructor sets it after parsing.
        /// </summary>
        public ThemeIcons IconSettings { set; get; }
    }

    /// <summary>
    /// Loads the four tray icons and the logo from files under the application's base directory.
    /// </summary>
    public sealed class ThemeIcons
    {
        public ThemeIcons(string theme)
        {
            // Loading stops at the first file that fails, and the catch leaves the rest null. For
            // example, if the enable icon is missing, DisableIcon is set but EnableIcon,
            // IsolatedIcon, SetupInProgressIcon and Logo stay null.
            try
            {
                this.DisableIcon = new Icon(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Consts.TRAY_DISABLE_ICON));
                this.EnableIcon = new Icon(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Consts.TRAY_ENABLE_ICON));
                this.IsolatedIcon = new Icon(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Consts.TRAY_ISOLATED_ICON));
                this.SetupInProgressIcon = new Icon(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Consts.TRAY_SETUP_INPROGRESS_ICON));
                var logoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Consts.LOGO);
                // An absolute path becomes a file URI, which BitmapImage loads.
                var logoUri = new Uri(logoPath);
                this.Logo = new BitmapImage(logoUri);
            }
            catch (Exception)
            {
            }
        }
        public Icon DisableIcon { set; get; }
        public Icon EnableIcon { set; get; }
        public Icon IsolatedIcon { set; get; }
        public Icon SetupInProgressIcon { set; get; }

        /// <summary>
        /// LoadTheme stores this in the "ThemeLogo" resource, so the resource is null whenever
        /// loading failed above.
        /// </summary>
        public BitmapImage Logo { set; get; }
    }

}
