/*
 * Starts the application: applies the saved color mode and language, then takes a start file from
 * the command line and either passes it to an instance that is already running or opens the main
 * form with it. Once its form is shown, the first instance listens for paths sent by later
 * launches and opens them on the UI thread. After the form closes, a requested restart launches
 * the executable again.
 */
using System.Diagnostics;
using Drums4me.Classes;
using Drums4me.Forms;

namespace Drums4me;

internal static class Program
{
    internal const string AppName = AppSettings.AppName;

    [STAThread]
    static void Main(string[] args)
    {
        ApplicationConfiguration.Initialize();

        var settings = AppSettings.Load();
        Application.SetColorMode(settings.ColorMode);
        Lng.Initialize(settings.Language);

        string? startFile = StartFileFrom(args);

        FrmDrums4me form;
        using (var instance = new SingleInstance())
        {
            // A second instance exits only when the hand-off succeeds; otherwise it opens its own
            // window.
            if (!instance.IsFirst && SingleInstance.TrySendToFirst(startFile))
                return;

            form = new FrmDrums4me(startFile);
            Action<string>? pushOpen = null;
            if (instance.IsFirst)
                form.Shown += (_, _) =>
                {
                    pushOpen ??= path =>
                    {
                        // Paths that arrive before the window handle exists or after disposal are
                        // dropped.
                        if (form.IsHandleCreated && !form.IsDisposed)
                            form.BeginInvoke(() => form.HandleExternalOpen(path));
                    };
                    instance.Listen(pushOpen);
                };

            Application.Run(form);
        }

        if (form.RestartRequested)
            Restart(form.OpenFile);
    }

    private static void Restart(string? file)
    {
        // The program's own .exe: under Mono, Environment.ProcessPath is the mono binary, and Mono
        // runs a managed .exe handed to Process.Start.
        var psi = new ProcessStartInfo(Application.ExecutablePath) { UseShellExecute = false };
        // The open file is reopened only if it still exists.
        if (file != null && File.Exists(file))
            psi.ArgumentList.Add(file);

        Process.Start(psi);
    }

    /// <summary>
    /// Resolves the first command-line argument to an absolute path.
    /// </summary>
    private static string? StartFileFrom(string[] args)
    {
        if (args.Length == 0 || string.IsNullOrWhiteSpace(args[0]))
            return null;

        // An argument that cannot be resolved is returned unchanged.
        try { return Path.GetFullPath(args[0]); }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or PathTooLongException)
        { return args[0]; }
    }
}
