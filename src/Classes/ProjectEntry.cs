namespace Drums4me.Classes;

/// <summary>
/// Eine Projektdatei, wie der Projektbrowser sie zeigt, sortiert und filtert.
/// </summary>
internal sealed class ProjectEntry
{
    public required string FilePath { get; init; }

    /// <summary>Der Dateiname ohne Endung.</summary>
    public required string Name { get; init; }

    /// <summary>Der Unterordner im durchsuchten Ordner, leer für Projekte direkt darin.</summary>
    public required string Folder { get; init; }

    public required DateTime Modified { get; init; }

    public int Bpm { get; init; }

    /// <summary>Die Namen der Taktarten der Patterns in Gebrauch, in der Reihenfolge von <see cref="Meter.All"/>.</summary>
    public IReadOnlyList<string> Meters { get; init; } = [];

    public string MeterText => string.Join(", ", Meters);

    public string KitName { get; init; } = string.Empty;

    /// <summary>Das Kit des Projekts ist nicht unter den vorhandenen.</summary>
    public bool KitMissing { get; init; }

    /// <summary>Die Datei ließ sich nicht als Projekt lesen; sie steht trotzdem in der Liste.</summary>
    public bool Unreadable { get; init; }
}
