namespace Drums4me.Classes;

/// <summary>
/// Eine Spur, wie der Sequencer sie spielt: die Samples des Kits (schon in der Tonhöhe der Spur),
/// die Verstärkung je Kanal nach Lautstärke und Panorama, die Rolle als Hi-Hat und ob sie stumm ist.
/// </summary>
internal sealed record EngineTrack(float[] Samples, float GainLeft, float GainRight, HatRole Hat, bool Muted);
