namespace Drums4me.Classes;

/// <summary>A tempo guess, how strong the beat behind it is, and whether that is strong enough to rely on.</summary>
internal sealed record TempoEstimate(double Bpm, double Strength, bool IsSure);
