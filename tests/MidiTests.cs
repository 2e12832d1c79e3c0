/*
 * Checks MIDI import on files written with NAudio into a temporary folder, against a kit of three
 * empty WAV files whose names alone give its tracks. WriteMidi builds a type 1 file at one tempo
 * in 4/4 and places each note by bar and sixteenth step. The tests read such files with
 * MidiImport.Read and check the distinct bars it finds, the note-to-track mappings, the project
 * built from them, the refusal of files that are not usable, and the tempo limit on the saved
 * project.
 */
using Drums4me.Classes;
using NAudio.Midi;

namespace Drums4me.Tests;

public sealed class MidiTests : IDisposable
{
    /// <summary>
    /// This is the number of ticks per quarter note, so a sixteenth step is 120 ticks long.
    /// </summary>
    private const int Quarter = 480;

    private readonly string _folder = Path.Combine(Path.GetTempPath(), "drums4me-midi-" + Guid.NewGuid().ToString("N"));
    private readonly DrumKit _kit;

    public MidiTests()
    {
        // A kit is a folder of WAV files; only their names matter for the mapping.
        string kitFolder = Path.Combine(_folder, "Kits", "Test");
        Directory.CreateDirectory(kitFolder);
        foreach (string name in new[] { "1 Hi-Hat", "2 Snare", "3 Kick" })
            File.WriteAllBytes(Path.Combine(kitFolder, name + ".wav"), []);
        // Single requires the scan to find exactly the one kit folder created above.
        _kit = DrumKit.Scan(Path.Combine(_folder, "Kits"), Path.Combine(_folder, "None")).Single();
    }

    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>Writes a type 1 MIDI file in 4/4 with the given notes (bar, sixteenth, note, velocity).</summary>
    private string WriteMidi(int channel, int bpm, params (int Bar, int Step, int Note, int Velocity)[] notes)
    {
        var events = new MidiEventCollection(1, Quarter);
        // The tempo is given in microseconds per quarter note. At 90 BPM that is 60,000,000 / 90 =
        // 666,666.
        events.AddEvent(new TempoEvent(60_000_000 / bpm, 0), 0);
        // This sets the meter to 4/4: numerator 4, and a denominator given as the power of two 2^2
        // = 4.
        events.AddEvent(new TimeSignatureEvent(0, 4, 2, 24, 8), 0);
        foreach (var (bar, step, note, velocity) in notes)
        {
            // The start tick is (bar * 16 + step) * 120. For example, bar 1 step 4 gives 20 * 120
            // = 2,400. Each note lasts 60 ticks, a thirty-second. NAudio counts channels from 1,
            // so 10 is the drum channel.
            var on = new NoteOnEvent((bar * 16 + step) * Quarter / 4, channel, note, velocity, Quarter / 8);
            // The notes go to track 1, while track 0 holds the tempo and the meter.
            events.AddEvent(on, 1);
            events.AddEvent(on.OffEvent, 1);
        }
        // The events must be prepared before Export writes the file.
        events.PrepareForExport();
        string path = Path.Combine(_folder, "Groove.mid");
        MidiFile.Export(path, events);
        return path;
    }

    [Fact]
    public void ReadFindsTheDistinctBarsAndTheProjectPlaysThemInTheFilesOrder()
    {
        // Bars A B A C: kick on 1, snare on 3 (accent in C), a hat on a step only B has, and a
        // cowbell the kit has no track for.
        var notes = new List<(int, int, int, int)>();
        for (int bar = 0; bar < 4; bar++)
        {
            notes.Add((bar, 0, 36, 100));
            notes.Add((bar, 8, 38, bar == 3 ? 127 : 100));
        }
        notes.Add((1, 4, 42, 40));
        notes.Add((2, 12, 56, 100));
        // Bar 2 differs from bar 0 only by the cowbell, which has no track, so the reader treats
        // bar 2 as a repeat of bar 0. That leaves three distinct bars: 1 (played twice), 2 and 4.
        var midi = MidiImport.Read(WriteMidi(10, 90, notes.ToArray()), _kit);

        Assert.Equal(("Groove", 90, SwingFeel.Straight), (midi.Name, midi.Bpm, midi.Swing));
        Assert.Equal([(1, 2), (2, 1), (4, 1)], midi.Bars.Select(bar => (bar.Number, bar.Count)));
        // Track 0 is the hi-hat. Velocity 40 gives Soft in the second distinct bar, and the first
        // bar has no hat.
        Assert.Equal([StepLevel.Soft, StepLevel.Off], [midi.Bars[1].Steps[0][4], midi.Bars[0].Steps[0][4]]);
        // Track 1 is the snare. The velocity of 127 in the last bar gives Accent.
        Assert.Equal(StepLevel.Accent, midi.Bars[2].Steps[1][8]);
        // The mappings list each note with the kit track it goes to and how many times it is hit.
        // The cowbell has no track, so its track name is null.
        Assert.Equal(
            [new MidiMapping("Bass Drum", "Kick", 4), new MidiMapping("Acoustic Snare", "Snare", 4),
             new MidiMapping("Closed Hi-Hat", "Hi-Hat", 1), new MidiMapping("Cowbell", null!, 1)],
            midi.Mappings);
        Assert.True(midi.CanFollowFile(midi.Suggested));

        var project = midi.CreateProject(midi.Suggested, _kit.Name);
        // Playing the file's bars in order gives the distinct patterns 1, 2, 1, 3.
        Assert.Equal("1 2 1 3", project.Sequence);
        Assert.True(project.SequenceEnabled);
        // Track 2 is the kick. Its velocity of 100 gives Normal in pattern 2.
        Assert.Equal(StepLevel.Normal, project.Patterns[1].Steps[2][0]);
        Assert.Equal((90, "Test"), (project.Bpm, project.KitName));
    }

    [Fact]
    public void ReadRefusesATextFile()
    {
        string path = Path.Combine(_folder, "notes.mid");
        File.WriteAllText(path, "Kick auf 1 und 3, Snare auf 2 und 4.");
        // A text file that is not MIDI is refused with InvalidDataException.
        Assert.Throws<InvalidDataException>(() => MidiImport.Read(path, _kit));
    }

    [Fact]
    public void ReadRefusesAFileWithoutDrumsOnChannel10()
        => Assert.Throws<InvalidDataException>(() => MidiImport.Read(WriteMidi(1, 90, (0, 0, 36, 100)), _kit));

    [Fact]
    public void AFileFasterThanAProjectCanPlayGivesAProjectAtTheFastestTempoThatLoads()
    {
        var midi = MidiImport.Read(WriteMidi(10, 350, (0, 0, 36, 100)), _kit);
        string path = Path.Combine(_folder, "Fast.d4m");
        midi.CreateProject(midi.Suggested, _kit.Name).Save(path);

        // The import keeps the file's 350 BPM, while the saved project loads at Project.MaxBpm.
        Assert.Equal((350, Project.MaxBpm), (midi.Bpm, Project.Load(path).Bpm));
    }
}
