namespace Drums4me.Classes;

/// <summary>Zuordnung eines Instruments zu einer Spur mit der Anzahl seiner Aufschläge.</summary>
internal sealed record MidiMapping(string Instrument, string? Track, int Hits);
