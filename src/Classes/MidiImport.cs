using System.Text.RegularExpressions;
using NAudio.Midi;

namespace Drums4me.Classes;

/// <summary>
/// Ein Schlagzeug-Groove aus einer Standard-MIDI-Datei: die verschiedenen Takte, auf die Spuren
/// eines Kits gelegt und auf die Schritte der Taktart gerastert.
/// </summary>
internal sealed class MidiImport
{
    /// <summary>Ein Projekt hat vier Patterns.</summary>
    public const int MaxBars = 4;

    /// <summary>General MIDI spielt Schlagzeug auf Kanal 10.</summary>
    private const int DrumChannel = 10;

    /// <summary>
    /// Die General-MIDI-Schlaginstrumente mit den Mustern, nach denen ihre Spur unter den Namen des
    /// Kits gesucht wird; das erste Muster, das eine Spur findet, gilt. Die Hi-Hat sucht über
    /// <see cref="DrumKit.HatRoleOf"/> statt über Muster.
    /// </summary>
    private static readonly Dictionary<int, (string Name, string[] Patterns)> Instruments = new()
    {
        [35] = ("Acoustic Bass Drum", [Kick]),
        [36] = ("Bass Drum", [Kick]),
        [37] = ("Side Stick", [@"rim|side ?stick|cross ?stick", Snare]),
        [38] = ("Acoustic Snare", [Snare]),
        [39] = ("Hand Clap", ["clap", Snare]),
        [40] = ("Electric Snare", [Snare]),
        [41] = ("Low Floor Tom", [LowTom, Tom]),
        [42] = ("Closed Hi-Hat", []),
        [43] = ("High Floor Tom", [LowTom, Tom]),
        [44] = ("Pedal Hi-Hat", []),
        [45] = ("Low Tom", [MidTom, Tom]),
        [46] = ("Open Hi-Hat", []),
        [47] = ("Low-Mid Tom", [MidTom, Tom]),
        [48] = ("Hi-Mid Tom", [HighTom, Tom]),
        [49] = ("Crash Cymbal 1", ["crash", Cymbal]),
        [50] = ("High Tom", [HighTom, Tom]),
        [51] = ("Ride Cymbal 1", ["ride", Cymbal]),
        [52] = ("Chinese Cymbal", ["china", "crash", Cymbal]),
        [53] = ("Ride Bell", [@"\bbell", "ride"]),
        [54] = ("Tambourine", ["tamb"]),
        [55] = ("Splash Cymbal", ["splash", "crash", Cymbal]),
        [56] = ("Cowbell", ["cowbell|kuhglocke"]),
        [57] = ("Crash Cymbal 2", ["crash", Cymbal]),
        [58] = ("Vibraslap", ["vibra"]),
        [59] = ("Ride Cymbal 2", ["ride", Cymbal]),
        [60] = ("Hi Bongo", ["bongo"]),
        [61] = ("Low Bongo", ["bongo"]),
        [62] = ("Mute Hi Conga", ["conga"]),
        [63] = ("Open Hi Conga", ["conga"]),
        [64] = ("Low Conga", ["conga"]),
        [65] = ("High Timbale", ["timbale"]),
        [66] = ("Low Timbale", ["timbale"]),
        [67] = ("High Agogo", ["agogo"]),
        [68] = ("Low Agogo", ["agogo"]),
        [69] = ("Cabasa", ["cabasa|shaker"]),
        [70] = ("Maracas", ["maraca|shaker"]),
        [71] = ("Short Whistle", ["whistle|pfeife"]),
        [72] = ("Long Whistle", ["whistle|pfeife"]),
        [73] = ("Short Guiro", ["guiro"]),
        [74] = ("Long Guiro", ["guiro"]),
        [75] = ("Claves", ["clave"]),
        [76] = ("Hi Wood Block", ["wood ?block|holzblock"]),
        [77] = ("Low Wood Block", ["wood ?block|holzblock"]),
        [78] = ("Mute Cuica", ["cuica"]),
        [79] = ("Open Cuica", ["cuica"]),
        [80] = ("Mute Triangle", ["triang"]),
        [81] = ("Open Triangle", ["triang"]),
    };

    private const string Kick = @"kick|bass ?drum|\bbd\b";
    private const string Snare = @"snare|\bsd\b";
    private const string Tom = @"\btom";
    private const string LowTom = @"floor|standtom|\btom.*(low|tief|3)|(low|tief).*\btom";
    private const string MidTom = @"\btom.*(mid|mitte|2)|(mid|mitte).*\btom";
    private const string HighTom = @"\btom.*(hi|hoch|1)|(hi|hoch).*\btom";
    private const string Cymbal = "cymbal|becken";

    /// <summary>Die Takte der Datei vom ersten bis zum letzten mit Schlagzeug: Index in <see cref="Bars"/>, -1 für einen stillen.</summary>
    private readonly int[] _order;

    private MidiImport(string name, int bpm, SwingFeel swing, List<MidiBar> bars, List<MidiMapping> mappings, int[] order)
    {
        Name = name;
        Bpm = bpm;
        Swing = swing;
        Bars = bars;
        Mappings = mappings;
        _order = order;
        // Fits everything into the four patterns if it can, otherwise the bars heard most often.
        Suggested = bars.OrderByDescending(bar => bar.Count).ThenBy(bar => bar.Number).Take(MaxBars)
            .OrderBy(bar => bar.Number).ToList();
    }

    public string Name { get; }

    public int Bpm { get; }

    public SwingFeel Swing { get; }

    /// <summary>Die verschiedenen Takte in der Reihenfolge ihres ersten Auftretens.</summary>
    public IReadOnlyList<MidiBar> Bars { get; }

    /// <summary>Je gespieltem Instrument seine Spur im Kit, null ohne passende Spur.</summary>
    public IReadOnlyList<MidiMapping> Mappings { get; }

    /// <summary>Die Takte, die zu Beginn gewählt sind, mindestens einer.</summary>
    public IReadOnlyList<MidiBar> Suggested { get; }

    /// <summary>
    /// Liest eine MIDI-Datei. Wirft InvalidDataException, wenn sie keine MIDI-Datei ist oder kein
    /// Schlagzeug auf Kanal 10 hat.
    /// </summary>
    public static MidiImport Read(string path, DrumKit kit)
    {
        MidiFile file;
        try
        {
            file = new MidiFile(path, false);
        }
        catch (Exception ex) when (ex is FormatException or EndOfStreamException)
        {
            throw new InvalidDataException(Lng.T("Die Datei ist keine gültige MIDI-Datei."), ex);
        }

        var events = file.Events.SelectMany(track => track).OrderBy(ev => ev.AbsoluteTime).ToList();
        var notes = events.OfType<NoteOnEvent>().Where(note => note.Channel == DrumChannel && note.Velocity > 0).ToList();
        if (notes.Count == 0)
            throw new InvalidDataException(Lng.T("Die Datei enthält kein Schlagzeug auf MIDI-Kanal 10."));

        // Only the first tempo and time signature count; without them MIDI means 120 BPM in 4/4.
        var tempo = events.OfType<TempoEvent>().FirstOrDefault();
        int bpm = tempo is null ? 120 : (int)Math.Round(60_000_000d / tempo.MicrosecondsPerQuarterNote);
        var signature = events.OfType<TimeSignatureEvent>().FirstOrDefault();
        var meter = signature is null ? Meter.FourFour : MeterOf(signature.Numerator, 1 << signature.Denominator);

        // Every meter counts in sixteenths.
        double stepTicks = file.DeltaTicksPerQuarterNote / 4d;
        var swing = IsTriplet(notes, file.DeltaTicksPerQuarterNote, meter) ? SwingFeel.Eighths : SwingFeel.Straight;
        // Where each step starts within the bar, and where the bar ends; a swung pair is long and short.
        var starts = new double[meter.Steps + 1];
        for (int step = 0; step < meter.Steps; step++)
            starts[step + 1] = starts[step] + meter.StepFactor(swing, step) * stepTicks;
        double barTicks = starts[meter.Steps];

        var mappings = new List<MidiMapping>();
        var trackOf = new Dictionary<int, int?>();
        foreach (var instrument in notes.GroupBy(note => note.NoteNumber).OrderBy(group => group.Key))
        {
            int? track = TrackFor(instrument.Key, kit);
            trackOf[instrument.Key] = track;
            string name = Instruments.TryGetValue(instrument.Key, out var known) ? known.Name
                : string.Format(Lng.T("Note {0}"), instrument.Key);
            mappings.Add(new MidiMapping(name, track is int index ? kit.TrackNames[index] : null, instrument.Count()));
        }

        // Bar number to steps; a note snapping past the last step belongs to the next bar's first.
        var played = new SortedDictionary<int, StepLevel[][]>();
        foreach (var note in notes)
        {
            int bar = (int)(note.AbsoluteTime / barTicks);
            double offset = note.AbsoluteTime - bar * barTicks;
            int step = Enumerable.Range(0, meter.Steps + 1).MinBy(index => Math.Abs(starts[index] - offset));
            if (step == meter.Steps)
            {
                bar++;
                step = 0;
            }
            if (!played.TryGetValue(bar, out var steps))
                played[bar] = steps = Enumerable.Range(0, Project.TrackCount).Select(_ => new StepLevel[meter.Steps]).ToArray();
            // Two notes on one step of a track keep the louder one.
            if (trackOf[note.NoteNumber] is int track && LevelOf(note.Velocity) > steps[track][step])
                steps[track][step] = LevelOf(note.Velocity);
        }

        var bars = new List<MidiBar>();
        int first = played.Keys.First();
        var order = new int[played.Keys.Last() - first + 1];
        for (int i = 0; i < order.Length; i++)
        {
            if (!played.TryGetValue(first + i, out var steps))
            {
                order[i] = -1;
                continue;
            }
            order[i] = bars.FindIndex(bar => bar.Steps.Zip(steps, (a, b) => a.SequenceEqual(b)).All(same => same));
            if (order[i] >= 0)
            {
                bars[order[i]].Count++;
                continue;
            }
            order[i] = bars.Count;
            bars.Add(new MidiBar { Number = first + i + 1, Meter = meter, Steps = steps });
        }

        return new MidiImport(Path.GetFileNameWithoutExtension(path), bpm, swing, bars, mappings, order);
    }

    /// <summary>Die Taktart der Datei, 4/4 für eine, die das Programm nicht kennt.</summary>
    private static Meter MeterOf(int numerator, int denominator)
    {
        string name = $"{numerator}/{denominator}";
        // 5/4 and 7/8 come in groupings such as "5/4 (3+2)"; the first one is taken.
        return Meter.All.FirstOrDefault(meter => meter.Name == name || meter.Name.StartsWith(name + " ")) ?? Meter.FourFour;
    }

    /// <summary>
    /// Ob der Groove triolisch gespielt ist: mehr Noten liegen zwischen den Schlägen auf Triolen
    /// als auf Sechzehnteln. Swing-Achtel gibt es nur in Taktarten aus Vierteln.
    /// </summary>
    private static bool IsTriplet(List<NoteOnEvent> notes, int ticksPerQuarter, Meter meter)
    {
        if (meter.StepFactor(SwingFeel.Eighths, 0) == 1)
            return false;
        int triplets = 0;
        int straight = 0;
        foreach (var note in notes)
        {
            double position = note.AbsoluteTime % ticksPerQuarter / (double)ticksPerQuarter;
            double sixteenth = Math.Round(position * 4) / 4;
            double triplet = Math.Round(position * 3) / 3;
            // Notes on the beat fit both and count for neither.
            if (sixteenth is 0 or 1 && triplet is 0 or 1)
                continue;
            if (Math.Abs(position - triplet) < Math.Abs(position - sixteenth))
                triplets++;
            else
                straight++;
        }
        return triplets > straight;
    }

    private static StepLevel LevelOf(int velocity)
        => velocity < 64 ? StepLevel.Soft : velocity < 112 ? StepLevel.Normal : StepLevel.Accent;

    /// <summary>Die Spur des Kits für ein Instrument, null wenn das Kit keine passende hat.</summary>
    private static int? TrackFor(int note, DrumKit kit)
    {
        // Closed and pedal hats go to the closing hat, the open hat to the open one, each to the
        // other if the kit has only one.
        HatRole[] roles = note switch
        {
            42 or 44 => [HatRole.Closing, HatRole.Open],
            46 => [HatRole.Open, HatRole.Closing],
            _ => [],
        };
        foreach (var role in roles)
        {
            for (int track = 0; track < Project.TrackCount; track++)
            {
                if (kit.HatRoleOf(track) == role)
                    return track;
            }
        }

        if (!Instruments.TryGetValue(note, out var instrument))
            return null;
        foreach (string pattern in instrument.Patterns)
        {
            for (int track = 0; track < Project.TrackCount; track++)
            {
                if (kit.HasTrack(track) && Regex.IsMatch(kit.TrackNames[track], pattern, RegexOptions.IgnoreCase))
                    return track;
            }
        }
        return null;
    }

    /// <summary>Ob die gewählten Takte als Patterns 1 bis 4 die Takte der Datei in ihrer Reihenfolge spielen können.</summary>
    public bool CanFollowFile(IReadOnlyList<MidiBar> chosen) => Bars.All(chosen.Contains);

    /// <summary>
    /// Ein neues Projekt mit den gewählten Takten als Patterns 1 bis 4, dem Tempo (in den Grenzen
    /// eines Projekts) und Swing der Datei und einer Abfolge, die der Datei folgt; Takte, die nicht
    /// gewählt sind, fallen darin weg.
    /// </summary>
    public Project CreateProject(IReadOnlyList<MidiBar> chosen, string kitName)
    {
        var project = new Project { Bpm = Math.Clamp(Bpm, Project.MinBpm, Project.MaxBpm), Swing = Swing, KitName = kitName };
        for (int i = 0; i < chosen.Count; i++)
        {
            var pattern = project.Patterns[i];
            pattern.MeterName = chosen[i].Meter.Name;
            pattern.Used = true;
            for (int track = 0; track < Project.TrackCount; track++)
                Array.Copy(chosen[i].Steps[track], pattern.Steps[track], chosen[i].Meter.Steps);
        }

        // Following the file keeps its silent bars; without some of its bars it keeps only the chosen ones.
        var patterns = chosen.ToList();
        var sequence = CanFollowFile(chosen)
            ? _order.Select(bar => bar == -1 ? -1 : patterns.IndexOf(Bars[bar])).ToArray()
            : _order.Where(bar => bar != -1 && patterns.Contains(Bars[bar])).Select(bar => patterns.IndexOf(Bars[bar])).ToArray();
        project.Sequence = Project.FormatSequence(sequence);
        // A single pattern plays the same without a sequence.
        project.SequenceEnabled = chosen.Count > 1;
        project.ActivatePattern(project.FirstSequencePattern ?? 0);
        return project;
    }
}
