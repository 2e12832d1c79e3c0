using System.Drawing;

namespace Drums4me.Controls;

/// <summary>
/// Ereignis zu einem Schlag: der Schlag, sein Ziel und die Stelle.
/// </summary>
public sealed class BeatEventArgs : EventArgs {
    /// <summary>
    /// Immutable snapshot of one beat event; target and location are passed through unchanged to
    /// handlers.
    /// </summary>
    public BeatEventArgs(int beat, int target, Point location) {
        Beat = beat;
        Target = target;
        Location = location;
    }

    public int Beat { get; }
    public int Target { get; }
    public Point Location { get; }
}
