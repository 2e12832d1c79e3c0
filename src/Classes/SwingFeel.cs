namespace Drums4me.Classes;

/// <summary>Which notes, if any, are played with swing.</summary>
internal enum SwingFeel { Straight, Eighths, Sixteenths }
