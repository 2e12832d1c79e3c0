// Stand-in for the .NET 10 Windows Forms members that net48 and Mono's System.Windows.Forms lack:
// SystemColorMode and Application.SetColorMode/IsDarkModeEnabled, VisualStylesMode and
// Control.VisualStylesMode, Appearance.ToggleSwitch, TextBox.PlaceholderText,
// FolderBrowserDialog.InitialDirectory/UseDescriptionForTitle, Graphics.FillRoundedRectangle/
// DrawRoundedRectangle and the generated ApplicationConfiguration.Initialize; and for the
// .NET Framework 4.7 members Mono 6.8 lacks: Control.DeviceDpi and Control.LogicalToDeviceUnits.
// C# 14 extension members let the callers keep their .NET 10 spelling; properties with a setter
// keep their values in a ConditionalWeakTable. A control's own LogicalToDeviceUnits(4), a simple
// name that extension members are not found by, reaches DpiUnits through the global using static.

global using static System.Windows.Forms.DpiUnits;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Windows.Forms
{
    /// <summary>The color mode an application asks for.</summary>
    public enum SystemColorMode
    {
        Classic,
        System,
        Dark,
    }

    /// <summary>How a control draws itself; Mono draws every control the same way.</summary>
    public enum VisualStylesMode
    {
        Classic,
        Net10,
    }

    /// <summary>96-DPI pixels to the screen's pixels, as Mono scales its windows.</summary>
    public static class DpiUnits
    {
        private static int _screenDpi;

        /// <summary>The DPI Mono's AutoScaleMode.Dpi scales by, read once.</summary>
        internal static int ScreenDpi
        {
            get
            {
                if (_screenDpi == 0)
                {
                    using var probe = new ContainerControl { AutoScaleMode = AutoScaleMode.Dpi };
                    _screenDpi = (int)probe.CurrentAutoScaleDimensions.Width;
                }
                return _screenDpi;
            }
        }

        public static int LogicalToDeviceUnits(int value) => (int)Math.Round(value * ScreenDpi / 96.0);
    }

    public static class WinFormsExtensions
    {
        /// <summary>Values that .NET 10 keeps on the control or dialog itself.</summary>
        private sealed class Extra
        {
            public VisualStylesMode VisualStylesMode;
            public string PlaceholderText = string.Empty;
            public string InitialDirectory = string.Empty;
            public bool UseDescriptionForTitle;
        }

        private static readonly ConditionalWeakTable<object, Extra> Extras = new();

        private static SystemColorMode _colorMode = SystemColorMode.Classic;

        private static Extra ExtraOf(object owner) => Extras.GetOrCreateValue(owner);

        extension(Application)
        {
            /// <summary>Sets the color mode for the windows the application opens afterwards.</summary>
            public static void SetColorMode(SystemColorMode mode) => _colorMode = mode;

            /// <summary>
            /// True once Dark was set. This host has no system dark mode, so System counts as light.
            /// </summary>
            public static bool IsDarkModeEnabled => _colorMode == SystemColorMode.Dark;
        }

        extension(Appearance)
        {
            /// <summary>A check box drawn as a switch; Mono draws it as a plain check box.</summary>
            public static Appearance ToggleSwitch => Appearance.Normal;
        }

        extension(Control control)
        {
            public VisualStylesMode VisualStylesMode
            {
                get => ExtraOf(control).VisualStylesMode;
                set => ExtraOf(control).VisualStylesMode = value;
            }

            /// <summary>Mono scales all windows alike, by the screen's DPI.</summary>
            public int DeviceDpi => DpiUnits.ScreenDpi;

            public int LogicalToDeviceUnits(int value) => DpiUnits.LogicalToDeviceUnits(value);
        }

        extension(TextBox box)
        {
            /// <summary>
            /// The hint .NET shows while the box is empty. Only kept: Mono's TextBox paints itself
            /// without raising Paint, so there is no cheap way to draw it.
            /// </summary>
            public string PlaceholderText
            {
                get => ExtraOf(box).PlaceholderText;
                set => ExtraOf(box).PlaceholderText = value;
            }
        }

        extension(FolderBrowserDialog dialog)
        {
            /// <summary>
            /// The folder the dialog opens in. Mono's dialog opens at SelectedPath, so the folder is
            /// handed on to it.
            /// </summary>
            public string InitialDirectory
            {
                get => ExtraOf(dialog).InitialDirectory;
                set
                {
                    ExtraOf(dialog).InitialDirectory = value;
                    dialog.SelectedPath = value;
                }
            }

            /// <summary>
            /// Shows the description as the window title. Mono's dialog keeps its window in the
            /// CommonDialog field "form"; the title is set each time that window appears, so a later
            /// change of the description (the translation) is shown too.
            /// </summary>
            public bool UseDescriptionForTitle
            {
                get => ExtraOf(dialog).UseDescriptionForTitle;
                set
                {
                    var extra = ExtraOf(dialog);
                    if (value && !extra.UseDescriptionForTitle
                        && typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) is Form form)
                    {
                        form.VisibleChanged += (_, _) =>
                        {
                            if (extra.UseDescriptionForTitle && form.Visible)
                                form.Text = dialog.Description;
                        };
                    }
                    extra.UseDescriptionForTitle = value;
                }
            }
        }
    }
}

namespace System.Drawing
{
    public static class GraphicsExtensions
    {
        extension(Graphics graphics)
        {
            public void FillRoundedRectangle(Brush brush, RectangleF rect, SizeF radius)
            {
                using var path = RoundedRectangle(rect, radius);
                graphics.FillPath(brush, path);
            }

            public void DrawRoundedRectangle(Pen pen, RectangleF rect, SizeF radius)
            {
                using var path = RoundedRectangle(rect, radius);
                graphics.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// The outline of a rectangle whose corners are quarter ellipses with the given radii,
        /// at most half the rectangle's width and height.
        /// </summary>
        private static GraphicsPath RoundedRectangle(RectangleF rect, SizeF radius)
        {
            float width = Math.Min(radius.Width * 2, rect.Width);
            float height = Math.Min(radius.Height * 2, rect.Height);
            var path = new GraphicsPath();
            if (width <= 0 || height <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }
            path.AddArc(rect.Left, rect.Top, width, height, 180, 90);
            path.AddArc(rect.Right - width, rect.Top, width, height, 270, 90);
            path.AddArc(rect.Right - width, rect.Bottom - height, width, height, 0, 90);
            path.AddArc(rect.Left, rect.Bottom - height, width, height, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}

namespace Drums4me
{
    /// <summary>What the .NET WinForms build generates from the project's application settings.</summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
