namespace Drums4me.Classes;

/// <summary>
/// Tempo from a row of taps — the average of the middle intervals, so one mistimed
/// tap barely moves the result. UI-thread only; the caller passes the clock in.
/// </summary>
internal sealed class TapTempo
{
    /// <summary>Silence longer than this starts a new tempo of its own, and small hesitations under it are left alone.</summary>
    public const double ResetSeconds = 3.5;

    /// <summary>Intervals kept for the average — a long stretch settles on the current feel.</summary>
    private const int MaxIntervals = 16;

    private readonly List<double> _intervals = [];
    private double? _lastTap;

    /// <summary>Taps in the current tempo.</summary>
    public int TapCount { get; private set; }

    /// <summary>True once two taps call out an interval.</summary>
    public bool HasTempo => _intervals.Count > 0;

    /// <summary>The tempo the taps call for, 0 with no interval yet. The extremes are left out before averaging.</summary>
    public double Bpm
    {
        get
        {
            if (!HasTempo) return 0;

            // Only the middle of the range counts — one double tap or one stumble
            // would otherwise drag the result off by several BPM.
            var sorted = _intervals.Order().ToArray();
            // A quarter is dropped from each end; with fewer than four intervals nothing is
            // dropped.
            int drop = sorted.Length / 4;
            var middle = sorted.Skip(drop).Take(sorted.Length - 2 * drop);
            // Intervals are in seconds: a 0.5 s average gives 60 / 0.5 = 120 BPM.
            return 60 / middle.Average();
        }
    }

    /// <summary>Whether the silence since the last tap is long enough to start a new tempo.</summary>
    public bool IsExpired(double now) =>
        _lastTap is double last && now - last > ResetSeconds;

    /// <summary>Records a tap. A long silence starts a fresh tempo before it counts.</summary>
    public void Tap(double now)
    {
        // The reset comes first, so a tap after a long silence becomes the first tap of a new
        // tempo.
        if (IsExpired(now)) Reset();

        if (_lastTap is double last)
        {
            _intervals.Add(now - last);
            // The oldest interval is dropped, so the average follows the latest 16 taps.
            if (_intervals.Count > MaxIntervals) _intervals.RemoveAt(0);
        }

        _lastTap = now;
        TapCount++;
    }

    /// <summary>Forgets the measured tempo.</summary>
    public void Reset()
    {
        _intervals.Clear();
        _lastTap = null;
        TapCount = 0;
    }
}
