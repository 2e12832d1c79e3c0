namespace Drums4me.Classes;

/// <summary>Die Regler einer Spur: Lautstärke, Panorama, Tonhöhe und stumm.</summary>
internal sealed class TrackSettings
{
    /// <summary>0 bis 1; 0,8 lässt Luft für Akzente.</summary>
    public float Volume { get; set; } = 0.8f;

    /// <summary>-1 ganz links, 0 Mitte, 1 ganz rechts.</summary>
    public float Pan { get; set; }

    /// <summary>Halbtöne von -12 bis +12.</summary>
    public int Pitch { get; set; }

    public bool Muted { get; set; }
}
