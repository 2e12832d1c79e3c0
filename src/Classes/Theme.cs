using Microsoft.Win32;

namespace Drums4me.Classes;

/// <summary>
/// Colors this app draws itself that are not in <see cref="SystemColors"/>, which already
/// follows a dark theme on its own.
/// </summary>
internal static class Theme
{
    /// <summary>The color of error text: red in a light theme, lighter red in a dark one.</summary>
    internal static Color Error => Application.IsDarkModeEnabled ?
            Color.FromArgb(255, 150, 140) :
            Color.Firebrick;

    /// <summary>
    /// The Windows accent color. Where it cannot be read, the system highlight color.
    /// </summary>
    internal static Color Accent
    {
        get
        {
            try
            {
                // AccentColor is read as a DWORD; any other type or a missing value falls through
                // to the highlight color.
                if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\DWM", "AccentColor", null) is int abgr)
                {
                    // Stored with red in the lowest byte, then green, then blue
                    return Color.FromArgb(abgr & 0xff, (abgr >> 8) & 0xff, (abgr >> 16) & 0xff);
                }
            }
            catch (Exception ex) when (ex is System.Security.SecurityException or IOException or UnauthorizedAccessException)
            {
                // Not found or unreadable - fall back to the highlight color
            }

            return SystemColors.Highlight;
        }
    }
}
