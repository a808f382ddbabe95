/*
 * Registers the font file under the application base directory's Fonts folder as the "UIFont"
 * resource, using the family name from theme settings.
 */
using System;
using System.Windows;
using System.IO;

namespace GartaRio.Console
{
    public sealed class Fonts
    {
        public static void LoadUIFont()
        {
            var fontPath = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts\\UIFont.ttf"), UriKind.Absolute);
            Application.Current.Resources["UIFont"] = new System.Windows.Media.FontFamily(fontPath, ThemeSettingsManager.Instance.Settings.FontName);
        }
    }
}
