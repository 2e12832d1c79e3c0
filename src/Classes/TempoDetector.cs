using System.Diagnostics;
using NAudio.Dsp;

namespace Drums4me.Classes;

/// <summary>
/// Estimates the tempo of live audio. The sound is cut into overlapping slices, and each one is
/// transformed and summed into mel-spaced bands. The positive change of the compressed band
/// levels from one slice to the next forms an onset envelope. The envelope's autocorrelation
/// gives the beat period, which is then chosen among its multiples with a preference for
/// moderate tempos.
/// </summary>
internal sealed class TempoDetector
{
    private const int FftOrder = 10;
    private const int FftSize = 1 << FftOrder;
    /// <summary>The seconds between two slices.</summary>
    private const double HopSeconds = 0.0058;
    /// <summary>The slowest tempo asked about.</summary>
    private const int MinBpm = 40;
    /// <summary>How much sound the envelope keeps at most; older slices are dropped from the front.</summary>
    private const double MaxSeconds = 45;
    /// <summary>How much sound the first estimate needs.</summary>
    private const double MinSeconds = 6;
    /// <summary>Anything below this is silence.</summary>
    private const float SilenceLevel = 0.0005f;
    /// <summary>The strength from which an estimate counts as sure.</summary>
    private const double SureStrength = 0.18;
    /// <summary>A longer silence, or a longer gap between two calls to <see cref="Add"/>, starts a new piece.</summary>
    private const double MaxPauseSeconds = 2.5;
    /// <summary>How much of the strongest peak a pulse candidate, and its double, must reach.</summary>
    private const double PulseShare = 0.4;
    /// <summary>How much of the strongest peak a dotted or triplet candidate must reach.</summary>
    private const double PeakShare = 0.3;
    /// <summary>The slowest tempo given back.</summary>
    private const double PreferredMin = 50;
    /// <summary>The fastest tempo given back.</summary>
    private const double PreferredMax = 210;
    private const int BandCount = 128;
    private const double BandMinHertz = 40;
    private const double BandMaxHertz = 16000;
    private const float Compression = 20000;

    private readonly int _hop;
    /// <summary>Slices per second.</summary>
    private readonly double _frameRate;
    /// <summary>How many values the envelope holds at most.</summary>
    private readonly int _maxFrames;
    private int _pendingCount;
    /// <summary>Silent slices in a row.</summary>
    private int _quietFrames;
    private long _heardSamples;
    private long _lastAdd;
    private readonly int _sampleRate;
    private readonly object _lock = new();
    private readonly float[] _window = new float[FftSize];
    private readonly Complex[] _fft = new Complex[FftSize];
    /// <summary>The compressed level of each band in the slice before.</summary>
    private readonly float[] _previous = new float[BandCount];
    private readonly int[] _bandStart = new int[BandCount + 1];
    private readonly float[] _pending = new float[FftSize];
    /// <summary>The onsets of the piece, oldest first.</summary>
    private readonly List<float> _envelope = new();

    public TempoDetector(int sampleRate)
    {
        double mel(double hertz) => 2595 * Math.Log10(1 + hertz / 700);
        double hertzAt(double m) => 700 * (Math.Pow(10, m / 2595) - 1);
        _sampleRate = sampleRate;
        // At 44100 Hz the hop is 255 samples and the frame rate about 172.9 slices per second; Max
        // keeps the hop at least one at very low rates.
        _hop = Math.Max(1, (int) (sampleRate * HopSeconds));
        _frameRate = sampleRate / (double) _hop;
        _maxFrames = (int) (MaxSeconds * _frameRate);
        for (int i = 0; i < _window.Length; i++)
        {
            // A Hann window, zero at both ends, so the slice edges add no false onsets.
            _window[i] = 0.5f - 0.5f * MathF.Cos(MathF.Tau * i / (_window.Length - 1));
        }
        // The top band stops at the Nyquist frequency when the sample rate is too low for 16 kHz.
        double lowest = mel(BandMinHertz), highest = mel(Math.Min(BandMaxHertz, sampleRate / 2d));
        double scale = sampleRate / (double) FftSize;
        for (int band = 0; band <= BandCount; band++)
        {
            int start = (int) Math.Round(hertzAt(lowest + (highest - lowest) * band / BandCount) / scale);
            // Each band starts at least one bin after the one before, so narrow low bands never
            // come out empty, and no band reaches past half the FFT size.
            _bandStart[band] = Math.Clamp(band == 0 ? Math.Max(1, start) : Math.Max(_bandStart[band - 1] + 1, start), 1, FftSize / 2);
        }
    }

    /// <summary>How many seconds of the current piece have been heard.</summary>
    public double HeardSeconds
    {
        get
        {
            lock (_lock)
                return _heardSamples / (double) _sampleRate;
        }
    }

    public void Reset()
    {
        lock (_lock)
            StartOver();
    }

    private void StartOver()
    {
        _envelope.Clear();
        _pendingCount = 0;
        _quietFrames = 0;
        _heardSamples = 0;
        Array.Clear(_previous);
    }

    /// <summary>Takes in the next mono samples; a long gap since the last call starts over.</summary>
    public void Add(ReadOnlySpan<float> mono)
    {
        lock (_lock)
        {
            long now = Stopwatch.GetTimestamp();
            // A zero timestamp means no call yet, so the first call never starts over.
            if (_lastAdd != 0 && now - _lastAdd > MaxPauseSeconds * Stopwatch.Frequency)
                StartOver();
            _lastAdd = now;
            int offset = 0;
            while (offset < mono.Length)
            {
                int count = Math.Min(FftSize - _pendingCount, mono.Length - offset);
                mono.Slice(offset, count).CopyTo(_pending.AsSpan(_pendingCount));
                _pendingCount += count;
                offset += count;
                if (_pendingCount == FftSize)
                {
                    ProcessFrame();
                    // The next slice starts one hop later, so the last FftSize minus hop samples
                    // are kept and only hop new samples are awaited.
                    Array.Copy(_pending, _hop, _pending, 0, FftSize - _hop);
                    _pendingCount = FftSize - _hop;
                }
            }
        }
    }

    private void ProcessFrame()
    {
        float peak = 0;
        for (int i = 0; i < FftSize; i++)
            peak = Math.Max(peak, MathF.Abs(_pending[i]));
        if (peak < SilenceLevel)
        {
            _quietFrames++;
            if (_envelope.Count > 0)
            {
                // A short pause is part of the piece; a long one ends it.
                if (_quietFrames < MaxPauseSeconds * _frameRate)
                {
                    _heardSamples += _hop;
                    AddFlux(0);
                    return;
                }
                // Silence before anything was heard adds nothing, so leading silence does not
                // delay the first estimate.
                ForgetPiece();
            }
            return;
        }

        _quietFrames = 0;
        _heardSamples += _hop;
        for (int i = 0; i < FftSize; i++)
        {
            _fft[i].X = _pending[i] * _window[i];
            _fft[i].Y = 0;
        }
        FastFourierTransform.FFT(true, FftOrder, _fft);
        float flux = 0;
        for (int band = 0; band < BandCount; band++)
        {
            float sum = 0;
            for (int bin = _bandStart[band]; bin < _bandStart[band + 1]; bin++)
                sum += MathF.Sqrt(_fft[bin].X * _fft[bin].X + _fft[bin].Y * _fft[bin].Y);
            // The log compresses loud and quiet bands alike, so the rise measures relative change
            // rather than raw loudness.
            float level = MathF.Log(1 + Compression * sum);
            float rise = level - _previous[band];
            // Only rises count: a note starting is an onset, a note fading is not.
            if (rise > 0)
                flux += rise;
            _previous[band] = level;
        }
        AddFlux(flux);
    }

    private void ForgetPiece()
    {
        _envelope.Clear();
        _heardSamples = 0;
        Array.Clear(_previous);
    }

    private void AddFlux(float flux)
    {
        _envelope.Add(flux);
        // Dropping from the front keeps the newest 45 seconds, so the estimate follows tempo
        // changes.
        if (_envelope.Count > _maxFrames)
            _envelope.RemoveRange(0, _envelope.Count - _maxFrames);
    }

    /// <summary>The tempo of the sound heard so far, or null while there is too little of it.</summary>
    public TempoEstimate Estimate()
    {
        float[] envelope;
        lock (_lock)
        {
            if (_envelope.Count < MinSeconds * _frameRate)
                return null;
            // The envelope is copied under the lock so the heavy work below runs without holding
            // up Add.
            envelope = _envelope.ToArray();
        }

        double[] flat = Flatten(envelope);
        // The slowest lag is 40 bpm, but no more than half the envelope, so each lag still has
        // enough pairs to average.
        int slowest = Math.Min((int) (60 * _frameRate / MinBpm), flat.Length / 2 - 1);
        int longest = Math.Min(slowest * 4, flat.Length - 2);
        double[] acf = Autocorrelate(flat, longest + 1);
        // A flat envelope has no variance, so no tempo can be read from it.
        if (acf[0] <= 0)
            return null;
        // 0.085 seconds is about 706 bpm, the shortest lag looked at.
        int shortest = (int) (0.085 * _frameRate);
        int last = Math.Min(slowest, longest);
        double strongest = 0;
        for (int lag = shortest; lag <= last; lag++)
            strongest = Math.Max(strongest, acf[lag]);
        double pulse = Refine(acf, FindPulse(acf, shortest, last, strongest), longest);
        double bestLag = pulse;
        double bestScore = double.MinValue;

        // Scores a beat period by its first four multiples, weighted towards 110 bpm.
        void consider(double lag)
        {
            double bpm = 60 * _frameRate / lag;
            if (bpm < PreferredMin || bpm > PreferredMax || lag * 2 > longest)
                return;
            double sum = 0;
            int count = 0;
            for (int multiple = 1; multiple <= 4 && (int) Math.Round(multiple * lag) <= longest; multiple++)
            {
                sum += acf[(int) Math.Round(multiple * lag)];
                count++;
            }
            double score = sum / count / acf[0];
            double octaves = Math.Log2(bpm / 110);
            // A Gaussian in octaves: a tempo one octave from 110 bpm keeps about 36 percent of its
            // score.
            score *= Math.Exp(-0.5 * octaves * octaves / (0.7 * 0.7));
            if (score > bestScore)
            {
                bestScore = score;
                bestLag = lag;
            }
        }

        // Dotted and triplet ratios are tried only when the pulse groups in twos; in threes the
        // multiples 3, 6 and 12 cover them.
        bool ternary = IsTernary(acf, pulse, longest);
        if (!ternary)
        {
            foreach (double factor in new[] { 2d / 3, 4d / 3, 8d / 3 })
            {
                if (IsPeak(acf, pulse * factor, longest, strongest))
                    consider(pulse * factor);
            }
        }
        foreach (int multiple in ternary ? new[] { 1, 3, 6, 12 } : new[] { 1, 2, 4, 8 })
            consider(pulse * multiple);
        // When no multiple of the pulse lies between 50 and 210 bpm, halves and quarters of it are
        // tried.
        if (bestScore == double.MinValue)
        {
            consider(pulse / 2);
            consider(pulse / 4);
        }

        int best = Math.Clamp((int) Math.Round(bestLag), 1, longest);
        double refined = Refine(acf, best, longest);
        // Strength is the autocorrelation at the chosen lag as a share of the total, so 0.18 or
        // more counts as sure.
        double strength = Math.Clamp(acf[best] / acf[0], 0, 1);
        return new TempoEstimate(60 * _frameRate / refined, strength, strength >= SureStrength);
    }

    /// <summary>The first local peak that, like its double, is strong enough - the shortest pulse the music has.</summary>
    private static int FindPulse(double[] acf, int from, int to, double strongest)
    {
        for (int lag = from + 1; lag < to; lag++)
        {
            if (acf[lag] >= strongest * PulseShare && acf[lag] >= acf[lag - 1] && acf[lag] >= acf[lag + 1] &&
                lag * 2 + 1 < acf.Length &&
                Math.Max(acf[lag * 2], Math.Max(acf[lag * 2 - 1], acf[lag * 2 + 1])) >= strongest * PulseShare)
                return lag;
        }
        // With no qualifying peak, the shortest lag looked at stands in for the pulse.
        return Math.Max(from, 1);
    }

    /// <summary>Whether there is a strong enough local peak within two slices of <paramref name="lag"/>.</summary>
    private static bool IsPeak(double[] acf, double lag, int longest, double strongest)
    {
        int center = (int) Math.Round(lag);
        if (center < 3 || center + 3 > longest)
            return false;
        int best = center;
        for (int i = center - 2; i <= center + 2; i++)
        {
            if (acf[i] > acf[best])
                best = i;
        }
        return acf[best] >= strongest * PeakShare && acf[best] >= acf[best - 1] && acf[best] >= acf[best + 1];
    }

    /// <summary>Whether the pulse groups in threes rather than twos.</summary>
    private static bool IsTernary(double[] acf, double pulse, int longest)
    {
        double at(double lag)
        {
            int index = (int) Math.Round(lag);
            return Math.Max(acf[index], Math.Max(acf[index - 1], acf[index + 1]));
        }

        int step = (int) Math.Round(pulse);
        // Threes win only when lags 3 and 6 together beat lags 2 and 4 by a quarter; too short an
        // envelope means twos.
        if (step * 6 > longest || acf[step * 3] + acf[step * 6] <= 1.25 * (acf[step * 2] + acf[step * 4]))
            return false;
        if ((int) Math.Round(pulse * 16) + 1 > longest)
            return true;
        // A bar of 12 pulses must outweigh bars of 8 and 16, so a plain sixteenth feel is not
        // taken as triplets.
        return at(pulse * 12) > at(pulse * 16) && at(pulse * 12) > at(pulse * 8);
    }

    /// <summary>What each value rises above the mean of the quarter second around it.</summary>
    private double[] Flatten(float[] envelope)
    {
        int radius = (int) (0.25 * _frameRate);
        double[] flat = new double[envelope.Length];
        double sum = 0;
        int start = 0;
        int end = -1;
        for (int i = 0; i < envelope.Length; i++)
        {
            while (end < Math.Min(envelope.Length - 1, i + radius))
                sum += envelope[++end];
            while (start < i - radius)
                sum -= envelope[start++];
            // Subtracting the local mean removes slow loudness swells; values below the mean are
            // set to zero.
            flat[i] = Math.Max(0, envelope[i] - sum / (end - start + 1));
        }
        return flat;
    }

    private static double[] Autocorrelate(double[] signal, int lags)
    {
        double mean = signal.Average();
        double[] centered = signal.Select(value => value - mean).ToArray();
        double[] result = new double[lags];
        for (int lag = 0; lag < lags; lag++)
        {
            double sum = 0;
            for (int i = lag; i < centered.Length; i++)
                sum += centered[i] * centered[i - lag];
            // Dividing by the number of pairs keeps long lags from looking weaker just for having
            // fewer terms.
            result[lag] = sum / (centered.Length - lag);
        }
        return result;
    }

    /// <summary>Sharpens a lag by finding the peaks at its double, fourfold and eightfold and fitting a parabola through each.</summary>
    private static double Refine(double[] acf, int lag, int longest)
    {
        double refined = lag;
        for (int multiple = 2; multiple <= 8; multiple *= 2)
        {
            // A peak at n times the lag pins the period down n times more finely, so each multiple
            // sharpens the last.
            int center = (int) Math.Round(refined * multiple);
            if (center + 2 >= longest)
                break;
            int best = center;
            for (int i = center - 2; i <= center + 2; i++)
            {
                if (i > 0 && acf[i] > acf[best])
                    best = i;
            }
            double left = acf[best - 1], middle = acf[best], right = acf[best + 1];
            double curve = left - 2 * middle + right;
            // Parabola vertex through three points; a flat top gives no shift, and the shift stays
            // within half a slice.
            double shift = Math.Abs(curve) < 1e-12 ? 0 : 0.5 * (left - right) / curve;
            refined = (best + Math.Clamp(shift, -0.5, 0.5)) / multiple;
        }
        return refined;
    }
}
