using System.Drawing;
using System.Windows.Forms;

namespace Drums4me.Controls;

/// <summary>
/// Klick auf den Namen einer Spur: welche Spur, welche Maustaste und wo.
/// </summary>
public sealed class TrackNameEventArgs : EventArgs {
    /// <summary>
    /// Carries only the values it was given; the receiver decides what the button and location mean
    /// for that track.
    /// </summary>
    public TrackNameEventArgs(int track, MouseButtons button, Point location) {
        Track = track;
        Button = button;
        Location = location;
    }

    public int Track { get; }
    public MouseButtons Button { get; }
    public Point Location { get; }
}
