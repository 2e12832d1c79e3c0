using System.Text.Json;

namespace Drums4me.Classes;

/// <summary>
/// Liest die Projektdateien eines Ordners für den Projektbrowser.
/// </summary>
internal static class ProjectIndex
{
    /// <summary>
    /// Ein Eintrag für jede *.d4m-Datei im Ordner und seinen Unterordnern. Eine Datei, die sich
    /// nicht lesen lässt, bekommt einen Eintrag mit <see cref="ProjectEntry.Unreadable"/>.
    /// </summary>
    public static List<ProjectEntry> Scan(string folder, IEnumerable<string> kitNames)
    {
        var kits = new HashSet<string>(kitNames, StringComparer.OrdinalIgnoreCase);
        return FindProjects(folder).Select(path => Read(folder, path, kits)).ToList();
    }

    private static string[] FindProjects(string folder)
    {
        try
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.d4m", SearchOption.AllDirectories) : [];
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return [];
        }
    }

    private static ProjectEntry Read(string folder, string path, HashSet<string> kits)
    {
        string name = Path.GetFileNameWithoutExtension(path);
        // The folder column shows the path below the scanned folder, e.g. "Rock/Demos"; the
        // found paths start with the folder as it was given.
        string relative = path.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string subFolder = Path.GetDirectoryName(relative) ?? string.Empty;
        DateTime modified = File.GetLastWriteTime(path);

        Project project;
        try
        {
            project = Project.Load(path);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException or InvalidDataException)
        {
            return new ProjectEntry { FilePath = path, Name = name, Folder = subFolder, Modified = modified, Unreadable = true };
        }

        // A sequence may play patterns the file does not mark as used; their meters count too.
        project.PrepareSequencePatterns();
        return new ProjectEntry
        {
            FilePath = path,
            Name = name,
            Folder = subFolder,
            Modified = modified,
            Bpm = project.Bpm,
            Meters = Meter.All.Where(meter => project.Patterns.Any(pattern => pattern.Used && pattern.Meter == meter))
                              .Select(meter => meter.Name).ToList(),
            KitName = project.KitName,
            KitMissing = !kits.Contains(project.KitName),
        };
    }
}
