/*
 * Checks the project model and the sequencer engine, using a kit of eight 100-sample pulses that
 * the constructor writes into a temporary folder and loads. Play builds an engine from a project
 * unless one is given, rewinds it and reads interleaved stereo frames. Left keeps every other
 * sample, and Onsets finds where each hit begins, so timing tests can compare hit frames with step
 * lengths at 44.1 kHz. The remaining tests cover saving and loading, broken files, sequence text,
 * the undo history, a pattern's first visit and the length of the wave export.
 */
using System.Diagnostics;
using System.Text.Json;
using Drums4me.Classes;
using NAudio.Wave;

namespace Drums4me.Tests;

public sealed class ModelTests : IDisposable
{
    // At 120 BPM a sixteenth step lasts 5512.5 samples and a 4/4 bar 88,200.
    private const double Step120 = 5512.5;
    /// <summary>
    /// 16 × 5512.5 gives a whole number of frames, so a bar starts exactly on a frame. Single steps
    /// fall halfway between frames, hence the rounding up with Math.Ceiling in the assertions.
    /// </summary>
    private const int Bar120 = 88_200;

    private readonly string _folder = Path.Combine(Path.GetTempPath(), "d4m-model-" + Guid.NewGuid().ToString("N"));
    private readonly DrumKit _kit;

    public ModelTests()
    {
        // Eight tracks on the recommended layout, each a 100-sample pulse.
        string[] names = ["Crash", "Tom 1", "Tom 2", "Tom 3", "Hat Open", "Hat Closed", "Snare", "Kick"];
        for (int i = 0; i < names.Length; i++)
            ClassesTests.WriteWav(Path.Combine(_folder, "Kits", "Test", $"{i + 1} {names[i]}.wav"), 44100, 1, 100);
        _kit = DrumKit.Scan(Path.Combine(_folder, "Kits"), Path.Combine(_folder, "none")).Single();
        _kit.EnsureLoaded();
    }

    public void Dispose() => Directory.Delete(_folder, true);

    private static Project Beat(int bpm = 120)
    {
        var project = Project.CreateEmpty();
        project.Bpm = bpm;
        project.VolumePercent = 100;
        return project;
    }

    /// <summary>Plays the project from the top, as the play button does, and returns the left channel.</summary>
    private float[] Play(Project project, int frames, SequencerEngine? engine = null)
    {
        // A caller passes its own engine when it needs to inspect that engine after playing.
        engine ??= new SequencerEngine(EngineState.From(project, _kit));
        engine.Rewind();
        return Left(engine, frames);
    }

    /// <summary>Reads <paramref name="frames"/> frames from the engine and returns the left channel.</summary>
    private static float[] Left(SequencerEngine engine, int frames)
    {
        // The buffer holds two samples per frame, left and right, so the left channel sits at the
        // even indices.
        var buffer = new float[frames * 2];
        ((ISampleProvider)engine).Read(buffer, 0, buffer.Length);
        return Enumerable.Range(0, frames).Select(frame => buffer[frame * 2]).ToArray();
    }

    /// <summary>Frames where sound starts after at least 50 silent frames.</summary>
    private static List<int> Onsets(float[] left)
    {
        var onsets = new List<int>();
        // Starting the count at 50 lets a sound at frame 0 count as an onset.
        int silent = 50;
        for (int frame = 0; frame < left.Length; frame++)
        {
            // Between hits the output is exactly zero, so an equality test is enough to find
            // silence.
            if (left[frame] == 0f)
            {
                silent++;
                continue;
            }
            if (silent >= 50)
                onsets.Add(frame);
            silent = 0;
        }
        return onsets;
    }

    [Fact]
    public void HitsLandOnTheirStepsWithTheirLevelAndMutedTracksStaySilent()
    {
        var project = Beat();
        var kick = project.ActiveSteps[7];
        kick[0] = StepLevel.Normal;
        kick[4] = StepLevel.Accent;
        kick[8] = StepLevel.Soft;
        project.ActiveSteps[6][12] = StepLevel.Normal;
        // The snare hit at step 12 is muted, so only the three kick hits are heard.
        project.Tracks[6].Muted = true;

        var left = Play(project, Bar120);

        // Rounding up 4 × 5512.5 gives frame 22,050, and 8 steps give 44,100.
        Assert.Equal([0, (int)Math.Ceiling(4 * Step120), (int)Math.Ceiling(8 * Step120)], Onsets(left));
        float normal = left[10];
        // Measured 10 frames into each pulse, an accent is 1.4 times a normal hit and a soft hit
        // is 0.3 times, compared to 4 decimal places.
        Assert.Equal(1.4f * normal, left[(int)Math.Ceiling(4 * Step120) + 10], 4);
        Assert.Equal(0.3f * normal, left[(int)Math.Ceiling(8 * Step120) + 10], 4);
    }

    [Fact]
    public void CountInClicksComeBeforeTheFirstStep()
    {
        var project = Beat();
        project.CountInBars = 1;
        project.ActiveSteps[7][0] = StepLevel.Normal;

        // The extra 1,000 frames reach past the count-in bar, so the kick at frame 88,200 is
        // caught.
        var onsets = Onsets(Play(project, Bar120 + 1000));

        // One click per beat; the click's sine starts at zero, so it is heard one frame late.
        Assert.Equal([1, 22051, 44101, 66151, Bar120], onsets);
    }

    [Fact]
    public void EighthSwingDelaysTheOffBeat()
    {
        var project = Beat();
        project.Swing = SwingFeel.Eighths;
        // Steps 0 and 2 on the closed hat are the two eighths of the first beat.
        project.ActiveSteps[5][0] = project.ActiveSteps[5][2] = StepLevel.Normal;

        // The long first half of the beat lasts 4/3 of two straight steps.
        Assert.Equal([0, 14_700], Onsets(Play(project, 20_000)));
    }

    [Fact]
    public void TrainerRaisesTheTempoEveryNBarsUpToItsTarget()
    {
        var project = Beat(100);
        project.TrainerEnabled = true;
        project.TrainerStepBpm = 10;
        project.TrainerEveryBars = 2;
        project.TrainerTargetBpm = 115;
        project.ActiveSteps[7][0] = StepLevel.Normal;

        // The six expected bars add up to about 588,186 frames. 680,000 frames reach the seventh
        // onset, but not the end of another bar at 115 BPM.
        var onsets = Onsets(Play(project, 680_000));
        var bars = onsets.Zip(onsets.Skip(1), (first, second) => second - first).ToArray();

        // A bar of 16 steps lasts 44,100 * 60 * 4 / bpm samples: 100, 100, 110, 110, 115 (capped), 115.
        double[] expected = [105_840, 105_840, 96_218.2, 96_218.2, 92_034.8, 92_034.8];
        Assert.Equal(expected.Length, bars.Length);
        // Each bar length may differ from the expected value by one frame, which allows for
        // rounding.
        Assert.All(expected.Zip(bars, (want, got) => Math.Abs(want - got)), difference => Assert.True(difference <= 1));
    }

    [Fact]
    public void SequenceWithoutRepeatPlaysZeroAsSilenceAndEndsAfterItsLastBar()
    {
        var project = Beat();
        project.Patterns[0].Steps[7][0] = StepLevel.Normal;
        project.Patterns[1].Steps[6][4] = StepLevel.Normal;
        // Pattern 1, a silent bar for the 0, then pattern 2. The snare at step 4 of the third bar
        // starts at 2 × 88,200 + 22,050.
        project.Sequence = "1 0 2";
        project.SequenceEnabled = true;
        project.SequenceRepeat = false;
        var engine = new SequencerEngine(EngineState.From(project, _kit));

        var onsets = Onsets(Play(project, 5 * Bar120, engine));

        Assert.Equal([0, 2 * Bar120 + (int)Math.Ceiling(4 * Step120)], onsets);
        // Without repeat, playback ends after three bars at frame 264,600, and the engine reports
        // it has finished once five bars have been read.
        Assert.Equal(3 * Bar120, engine.EndPosition);
        Assert.True(engine.IsFinished);
    }

    [Fact]
    public void APadPlaysToItsEndWhileTheSongStaysStopped()
    {
        var project = Beat();
        project.ActiveSteps[7][0] = StepLevel.Normal;
        project.ActiveSteps[7][4] = StepLevel.Normal;
        var state = EngineState.From(project, _kit);
        var engine = new SequencerEngine(state);

        // The preview plays the snare pad alone. The kick steps stay silent, and exactly 100
        // non-zero samples, one pulse, are heard.
        engine.BeginPreview(state.Tracks[6]);
        var left = Left(engine, Bar120);

        Assert.Equal([0], Onsets(left));
        Assert.Equal(100, left.Count(sample => sample != 0f));
        Assert.True(engine.IsFinished);
    }

    [Fact]
    public void SavedProjectLoadsTheSame()
    {
        var project = Project.CreateDefault();
        project.Bpm = 133;
        project.Swing = SwingFeel.Sixteenths;
        project.KitName = "Test";
        project.Tracks[2].Pan = -0.5f;
        project.Tracks[3].Pitch = -7;
        project.ActivatePattern(2);
        // Step 23 lies past a 16-step bar. The pattern is set to 12/8 on the next lines.
        project.ActiveSteps[0][23] = StepLevel.Accent;
        project.Patterns[2].MeterName = "12/8";
        // The text "1x2 0 3" is stored as the zero-based list [0, 0, -1, 2], with -1 for the
        // silent bar.
        project.Sequence = "1x2 0 3";
        project.SequenceEnabled = true;
        string path = Path.Combine(_folder, "song.d4m");

        project.Save(path);
        var loaded = Project.Load(path);

        // An empty list of changes means every compared property survived the save and load.
        Assert.Empty(ProjectChanges.Describe(project, loaded, []));
        Assert.Equal([0, 0, -1, 2], loaded.ActiveSequence);
        // The loaded pattern holds the same Meter instance from Meter.All, not a copy with the
        // same name.
        Assert.Same(Meter.All.Single(meter => meter.Name == "12/8"), loaded.Patterns[2].Meter);
    }

    /// <summary>
    /// Each case edits the saved JSON text. A tempo of 999 and one changed digit in the string of
    /// zeros give InvalidDataException, while renaming the Patterns key gives JsonException.
    /// </summary>
    [Theory]
    [InlineData("\"Bpm\": 100", "\"Bpm\": 999", typeof(InvalidDataException))]
    [InlineData("\"000000000000000000000000\"", "\"000000000000000000000007\"", typeof(InvalidDataException))]
    [InlineData("\"Patterns\":", "\"Muster\":", typeof(JsonException))]
    public void BrokenFileThrowsWhatTheMainWindowReports(string find, string replace, Type expected)
    {
        string path = Path.Combine(_folder, "broken.d4m");
        Project.CreateEmpty().Save(path);
        string text = File.ReadAllText(path);
        // This makes a change in the save format fail here, rather than later as an unexpected
        // exception type.
        Assert.Contains(find, text);
        File.WriteAllText(path, text.Replace(find, replace));

        // Record.Exception returns null when nothing is thrown, and IsAssignableFrom then fails. A
        // subclass of the expected type passes.
        Assert.IsAssignableFrom(expected, Record.Exception(() => Project.Load(path)));
    }

    [Fact]
    public void NotAProjectThrowsJsonException()
    {
        string path = Path.Combine(_folder, "notes.d4m");
        File.WriteAllText(path, "Kick, Snare, Kick");

        Assert.ThrowsAny<JsonException>(() => Project.Load(path));
    }

    [Fact]
    public void SequenceTextParsesAndFormats()
    {
        // Spaces and commas both separate entries, "x3" repeats the entry before it, 0 becomes -1,
        // and the two 4s become 3, 3. Formatting merges repeats back into "4x2".
        Assert.True(Project.TryParseSequence("1 x3, 2 0 4 4", out int[] sequence));
        Assert.Equal([0, 0, 0, 1, -1, 3, 3], sequence);
        Assert.Equal("1x3 2 0 4x2", Project.FormatSequence(sequence));

        // A pattern number of 15 and a repeat count of zero are both refused.
        Assert.False(Project.TryParseSequence("15", out _));
        Assert.False(Project.TryParseSequence("2x0", out _));
    }

    [Fact]
    public void UndoHistoryTakesBackPutsBackAndMergesCloseChanges()
    {
        var project = Project.CreateDefault();
        var history = new UndoHistory(project);
        // Timestamps are in Stopwatch ticks, so second is the number of ticks in one second.
        long second = Stopwatch.Frequency, start = Stopwatch.GetTimestamp();

        project.Bpm = 101;
        history.Commit(project, "tempo", start);
        project.Bpm = 102;
        // This commit has the same key as the one before and comes half a second later, so the two
        // tempo changes merge. The commits that follow are a second or more apart and stay
        // separate.
        history.Commit(project, "tempo", start + second / 2);
        project.ActivatePattern(1);
        history.Commit(project, null, start + 2 * second);
        project.ActiveSteps[0][0] = StepLevel.Accent;
        history.Commit(project, null, start + 3 * second);
        // Switching back to pattern 0 is not committed, yet undoing the step edit still shows
        // pattern 1.
        project.ActivatePattern(0);

        // Taking back the step edit shows the pattern it was made in.
        var undone = history.Undo(project);
        Assert.Equal((1, StepLevel.Off), (undone.ActivePattern, undone.Patterns[1].Steps[0][0]));
        undone = history.Undo(undone);
        Assert.Equal(0, undone.ActivePattern);
        // Both tempo changes were one step.
        undone = history.Undo(undone);
        Assert.Equal(100, undone.Bpm);
        // Three undos reach the state the history started with, so nothing is left to undo.
        Assert.False(history.CanUndo);

        // Redo brings back the merged tempo change in one step, ending at 102.
        var redone = history.Redo(undone);
        Assert.Equal(102, redone.Bpm);
        Assert.True(history.CanRedo);
    }

    [Fact]
    public void APatternsFirstVisitTakesOverTheShownOneAndOneUndoTakesItBack()
    {
        var project = Project.CreateDefault();
        project.Patterns[0].MeterName = "12/8";
        var history = new UndoHistory(project);

        project.ActivatePattern(1);
        history.Commit(project);
        // The first visit to pattern 1 copies the steps and the meter of the pattern shown before
        // it.
        Assert.Equal(project.Patterns[0].Steps, project.ActiveSteps);
        Assert.Equal("12/8", project.ActiveMeter.Name);
        // The new pattern has steps of its own, and a pattern in use keeps its own on a visit.
        project.ActiveSteps[7][0] = StepLevel.Off;
        project.ActivatePattern(0);
        Assert.Equal(StepLevel.Normal, project.ActiveSteps[7][0]);
        project.ActivatePattern(1);
        Assert.Equal(StepLevel.Off, project.ActiveSteps[7][0]);

        var undone = history.Undo(project);
        Assert.Equal((0, false), (undone.ActivePattern, undone.Patterns[1].Used));
        // The undo also marks the pattern unused again and restores its empty steps.
        Assert.Equal(Project.CreateEmptySteps(), undone.Patterns[1].Steps);
    }

    [Fact]
    public void WaveExportHasTheLengthDurationOfPromises()
    {
        var project = Project.CreateDefault();
        string path = Path.Combine(_folder, "beat.wav");

        // The same count of 2 goes to both Save and DurationOf, so the two can be compared.
        AudioExport.Save(project, _kit, 2, path);

        using var reader = new WaveFileReader(path);
        // Dividing the data length in bytes by BlockAlign gives frames. These must match the
        // promised duration times 44,100 after rounding to a whole number.
        Assert.Equal(AudioExport.DurationOf(project, 2).TotalSeconds * 44_100, reader.Length / reader.WaveFormat.BlockAlign, 0);
    }
}
