using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic.FileIO;

namespace Drums4me.Classes;

/// <summary>
/// Dateibefehle des Projektbrowsers: Umbenennen, Duplizieren, Papierkorb und die Windows-Shell
/// (Explorer, Editor, Eigenschaften).
/// </summary>
internal static class ProjectFiles
{
    /// <summary>
    /// Der neue Pfad neben dem alten. Falsch mit einer Begründung bei leerem Namen, bei Zeichen, die
    /// kein Dateiname enthalten darf, und bei einem Namen, den schon eine andere Datei trägt. Der
    /// unveränderte Name liefert den Pfad selbst.
    /// </summary>
    public static bool TryGetRenameTarget(string path, string newName, out string target, out string why)
    {
        // Blanks around the name are dropped, so "Beat " names the same file as "Beat".
        string name = newName.Trim();
        target = path;
        why = string.Empty;
        if (name.Length == 0)
        {
            why = Lng.T("Gib einen Namen ein.");
            return false;
        }
        if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
        {
            why = Lng.T("Der Name enthält Zeichen, die in Dateinamen nicht erlaubt sind.");
            return false;
        }

        string newPath = Path.Combine(Path.GetDirectoryName(path)!, name + Path.GetExtension(path));
        if (newPath == path)
            return true;
        // A change of case only names the same file on Windows and is no clash.
        if (!string.Equals(newPath, path, StringComparison.OrdinalIgnoreCase) && File.Exists(newPath))
        {
            why = Lng.T("Diesen Namen hat schon ein anderes Projekt.");
            return false;
        }
        target = newPath;
        return true;
    }

    /// <summary>
    /// Ein freier Dateiname neben dem Original für die Kopie, wie der Explorer ihn vergibt:
    /// „Name - Kopie“, dann „Name - Kopie (2)“ und so weiter.
    /// </summary>
    public static string DuplicateTarget(string path)
    {
        string folder = Path.GetDirectoryName(path)!;
        string name = Path.GetFileNameWithoutExtension(path);
        string extension = Path.GetExtension(path);
        string target = Path.Combine(folder, string.Format(Lng.T("{0} - Kopie"), name) + extension);
        for (int number = 2; File.Exists(target); number++)
            target = Path.Combine(folder, string.Format(Lng.T("{0} - Kopie ({1})"), name, number) + extension);
        return target;
    }

    /// <summary>
    /// Legt die Datei in den Papierkorb. Wirft OperationCanceledException, wenn der Benutzer im
    /// Fehlerdialog abbricht, und IOException, wenn es nicht gelingt.
    /// </summary>
    public static void MoveToRecycleBin(IWin32Window owner, string path)
    {
        // The program asked before, so the shell shows only its error dialogs.
        FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
    }

    /// <summary>Öffnet den Ordner der Datei im Explorer, mit der Datei ausgewählt.</summary>
    public static void ShowInFileManager(string path)
    {
        Process.Start("explorer.exe", $"/select,\"{path}\"")?.Dispose();
    }

    /// <summary>Öffnet die Datei im Editor von Windows. Wirft Win32Exception, wenn er sich nicht starten lässt.</summary>
    public static void OpenInTextEditor(IWin32Window owner, string path)
    {
        Process.Start("notepad.exe", $"\"{path}\"")?.Dispose();
    }

    /// <summary>Zeigt das Eigenschaftenfenster der Shell für die Datei.</summary>
    public static void ShowProperties(IWin32Window owner, string path)
    {
        var info = new ProcessStartInfo(path)
        {
            UseShellExecute = true,
            Verb = "properties",
            ErrorDialog = true,
            ErrorDialogParentHandle = owner.Handle,
        };
        try
        {
            Process.Start(info)?.Dispose();
        }
        catch (Win32Exception)
        {
            // With ErrorDialog the shell has told the user already.
        }
    }
}
