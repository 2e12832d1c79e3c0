namespace Drums4me.Classes;

/// <summary>
/// One bar pattern that may repeat Count times. Hits counts every non-Off step across all rows of
/// a single bar, not multiplied by Count.
/// </summary>
internal sealed class MidiBar
{
    /// <summary>
    /// Anzahl aufeinanderfolgender Takte mit diesem Muster.
    /// </summary>
    public int Count { get; set; } = 1;

    public required int Number { get; init; }

    public required Meter Meter { get; init; }

    /// <summary>Aufschlagstärke je Zeile und Schritt, <c>StepLevel.Off</c> ist einer ohne Aufschlag.</summary>
    public required StepLevel[][] Steps { get; init; }

    /// <summary>Anzahl belegter Schritte über alle Zeilen.</summary>
    public int Hits => Steps.Sum(row =>
        row.Count(level => level != StepLevel.Off));
}
