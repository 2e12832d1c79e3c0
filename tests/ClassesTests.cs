/*
 * Tests for the kit, tempo, meter, single-instance and settings classes. Each test instance gets a
 * fresh temp folder from the constructor, which Dispose deletes with its contents. WriteWav fills
 * the kits the tests scan with 16-bit files of one constant sample, so loaded values can be
 * checked against it; AudioTests uses it too.
 */
using Drums4me.Classes;
using NAudio.Wave;

namespace Drums4me.Tests;

public sealed class ClassesTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "d4m-classes-" + Guid.NewGuid().ToString("N"));

    public ClassesTests() => Directory.CreateDirectory(_folder);

    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// Writes frames × channels copies of value; NAudio turns the floats into 16-bit samples, so
    /// 0.5 comes back as about 0.5, which is why the loading test compares to three decimals.
    /// </summary>
    internal static void WriteWav(string path, int rate, int channels, int frames, float value = 0.5f)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var writer = new WaveFileWriter(path, new WaveFormat(rate, 16, channels));
        var samples = Enumerable.Repeat(value, frames * channels).ToArray();
        writer.WriteSamples(samples, 0, samples.Length);
    }

    [Fact]
    public void ScanFindsKitsAndCollectionsAndOwnKitsReplaceInstalledOnes()
    {
        // Installed holds a plain kit, Rock, and a collection, Vintage, with a kit inside it; the
        // own folder holds "rock", which differs from "Rock" only in case.
        string installed = Path.Combine(_folder, "installed"), own = Path.Combine(_folder, "own");
        WriteWav(Path.Combine(installed, "Rock", "1 kick.wav"), 44100, 1, 10);
        WriteWav(Path.Combine(installed, "Vintage", "808", "Kick.wav"), 44100, 1, 10);
        WriteWav(Path.Combine(own, "rock", "Snare.wav"), 44100, 1, 10);

        var kits = DrumKit.Scan(installed, own);

        // Two kits, not three: the own "rock" replaces the installed "Rock" and is marked
        // "(eigen)", and the kit inside Vintage is named with its collection in parentheses.
        Assert.Equal(["808 (Vintage)", "Rock (eigen)"], kits.Select(kit => kit.ToString()));
        // Only the own kit's tracks remain: its one file is track 0 and track 1 reads NoTrackName.
        Assert.Equal("Snare", kits[1].TrackNames[0]);
        Assert.Equal(DrumKit.NoTrackName, kits[1].TrackNames[1]);
    }

    [Fact]
    public void LoadingMixesToMonoAndResamplesTo44100()
    {
        // The number prefixes set the track order. Stereo at 0.5 in both channels loads as 0.5,
        // not 1.0, so the channels are averaged; 1000 frames at 22050 Hz become 2000 samples at
        // 44100 Hz.
        WriteWav(Path.Combine(_folder, "Kit", "1 Stereo.wav"), 44100, 2, 1000);
        WriteWav(Path.Combine(_folder, "Kit", "2 Slow.wav"), 22050, 1, 1000);
        var kit = DrumKit.Scan(_folder, Path.Combine(_folder, "none")).Single();

        Assert.Empty(kit.EnsureLoaded());

        Assert.Equal(1000, kit.SamplesOf(0).Length);
        Assert.Equal(0.5f, kit.SamplesOf(0)[500], 3);
        Assert.Equal(2000, kit.SamplesOf(1).Length);
        // +12 semitones plays the sample an octave up: half as long.
        Assert.Equal(500, kit.SamplesOf(0, 12).Length);
    }

    [Fact]
    public void HatRolesComeFromTrackNames()
    {
        // Only the names differ: "Kick" has no hat role, "Closed Hi-Hat" closes, and "Open Hat",
        // "OHH" and "Offene HH" are open hats.
        foreach (string name in new[] { "1 Kick", "2 Closed Hi-Hat", "3 Open Hat", "4 OHH", "5 Offene HH" })
            WriteWav(Path.Combine(_folder, "Kit", name + ".wav"), 44100, 1, 10);
        var kit = DrumKit.Scan(_folder, Path.Combine(_folder, "none")).Single();

        Assert.Equal([HatRole.None, HatRole.Closing, HatRole.Open, HatRole.Open, HatRole.Open],
            Enumerable.Range(0, 5).Select(kit.HatRoleOf));
        // Index 5 is past the five tracks and gives None rather than throwing.
        Assert.Equal(HatRole.None, kit.HatRoleOf(5));
    }

    [Fact]
    public void RenamingATrackOutOfOrderRenumbersAllFiles()
    {
        // No number prefixes yet; alphabetically "Zap" would follow "Snare", so after the rename
        // the files carry numbers that keep Zap as track 0.
        WriteWav(Path.Combine(_folder, "Kit", "Kick.wav"), 44100, 1, 10);
        WriteWav(Path.Combine(_folder, "Kit", "Snare.wav"), 44100, 1, 10);
        var kit = DrumKit.Scan(_folder, Path.Combine(_folder, "none")).Single();

        // A name that differs from another track's only in case is refused, and so is one with a
        // slash.
        Assert.Equal("Diesen Namen hat schon eine andere Spur.", kit.ValidateTrackName(0, "snare"));
        Assert.NotNull(kit.ValidateTrackName(0, "a/b"));
        kit.RenameTrack(0, "Zap");

        Assert.Equal(["1 Zap.wav", "2 Snare.wav"],
            Directory.GetFiles(Path.Combine(_folder, "Kit")).Select(Path.GetFileName).OrderBy(name => name));
        Assert.Equal("Zap", kit.TrackNames[0]);
    }

    [Fact]
    public void TapTempoAveragesTheMiddleIntervalsAndStartsAgainAfterSilence()
    {
        // 120 BPM is 60 / 0.5 s, the interval left once the 0.2 s stumble is dropped.
        var tap = new TapTempo();
        foreach (double time in new[] { 0, 0.5, 1.0, 1.2, 1.7, 2.2 })
            tap.Tap(time);
        // Intervals 0.5, 0.5, 0.2, 0.5, 0.5: the stumble is dropped.
        Assert.Equal(120, tap.Bpm, 6);

        // A tap more than ResetSeconds after the previous one starts a new series: one tap and no
        // tempo yet.
        tap.Tap(2.2 + TapTempo.ResetSeconds + 1);
        Assert.False(tap.HasTempo);
        Assert.Equal(1, tap.TapCount);
    }

    [Fact]
    public void TempoDetectorFindsTheTempoOfAClickTrack()
    {
        // A 400-sample decaying sine burst every rate / 2 = 22050 samples is a click each 0.5 s,
        // that is 120 BPM, for 12 s.
        const int rate = 44100;
        var sound = new float[rate * 12];
        for (int start = 0; start < sound.Length; start += rate / 2)
            for (int i = 0; i < 400 && start + i < sound.Length; i++)
                sound[start + i] = (float)(Math.Sin(i * 0.3) * Math.Exp(-i / 80.0));
        var detector = new TempoDetector(rate);

        Assert.Null(detector.Estimate());
        // Fed in blocks of 4410 samples (0.1 s); 12 s is exactly 120 of them, so every AsSpan
        // stays in range.
        for (int offset = 0; offset < sound.Length; offset += 4410)
            detector.Add(sound.AsSpan(offset, 4410));

        var estimate = detector.Estimate();
        Assert.NotNull(estimate);
        Assert.Equal(120, estimate!.Bpm, 0);
        Assert.True(estimate.IsSure);
    }

    [Fact]
    public void MeterClickLevelsAndSwingFactors()
    {
        // Click levels are indexed by step; at four steps a beat, step 4 starts beat 2 and step 12
        // starts beat 4, the first beat of the group of two in 3+2.
        var grouped = Meter.Find("5/4 (3+2)");
        Assert.Equal(Meter.ClickBar, grouped.ClickLevels[0]);
        Assert.Equal(Meter.ClickBeat, grouped.ClickLevels[4]);
        Assert.Equal(Meter.ClickGroup, grouped.ClickLevels[12]);
        Assert.Equal(Meter.ClickNone, grouped.ClickLevels[1]);
        // An unknown name falls back to the FourFour instance itself, not a copy.
        Assert.Same(Meter.FourFour, Meter.Find("unknown"));

        // Step 1, in the beat's first eighth, is stretched to 4/3 and step 2, in the second
        // eighth, is shrunk to 2/3: the 2:1 lengths of a swung eighth pair.
        Assert.Equal(4.0 / 3.0, Meter.FourFour.StepFactor(SwingFeel.Eighths, 1));
        Assert.Equal(2.0 / 3.0, Meter.FourFour.StepFactor(SwingFeel.Eighths, 2));
        // Swung eighths need beats of four steps; 6/8 stays straight.
        Assert.Equal(1, Meter.Find("6/8").StepFactor(SwingFeel.Eighths, 2));
        // Swung sixteenths still shorten the off step 1 to 2/3 in 6/8.
        Assert.Equal(2.0 / 3.0, Meter.Find("6/8").StepFactor(SwingFeel.Sixteenths, 1));
    }

    [Fact]
    public void APathSentByALaterInstanceReachesTheFirst()
    {
        // The first instance listens, and TrySendToFirst, run here in the same process as a later
        // instance would run it, hands it the path.
        using var first = new SingleInstance();
        var received = new TaskCompletionSource<string?>();
        first.Listen(path => received.TrySetResult(path));

        Assert.True(SingleInstance.TrySendToFirst("/tmp/song.d4m"));
        // Waits at most 5 s for the callback, which may run on another thread; hence the
        // TaskCompletionSource.
        Assert.True(received.Task.Wait(5000));
        Assert.Equal("/tmp/song.d4m", received.Task.Result);
    }

    [Fact]
    public void InstallerDefaultsSetTheLanguage()
    {
        // setup.default is read from the program's own folder; writing language=en there must set
        // both the current and the installer language.
        string defaults = Path.Combine(AppContext.BaseDirectory, "setup.default");
        File.WriteAllText(defaults, "language=en\n");
        try
        {
            var settings = AppSettings.Load();
            Assert.Equal("en", settings.Language);
            Assert.Equal("en", settings.InstallerLanguage);
        }
        finally
        {
            // Removed even when an assertion fails, so other tests calling Load do not pick it up.
            File.Delete(defaults);
        }
    }
}
