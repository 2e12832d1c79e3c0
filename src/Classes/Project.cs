using System.Text.Json;
using System.Text.Json.Serialization;

namespace Drums4me.Classes;

/// <summary>
/// Ein Projekt: vier Patterns, acht Spuren, Tempo, Swing, Kit, Vorzählen, Tempotrainer und
/// Abfolge. Gespeichert als JSON in einer *.d4m-Datei.
/// </summary>
internal sealed class Project
{
    public const int TrackCount = 8;

    private const int PatternCount = 4;

    /// <summary>So viele Schritte hat die längste Taktart (12/8).</summary>
    private const int StepCount = 24;

    // Die Grenzen der Felder im Fenster; eine Datei außerhalb davon ließe sich nicht anzeigen.
    public const int MinBpm = 20;
    public const int MaxBpm = 300;
    private const int MaxCountInBars = 8;
    private const int MaxTrainerStepBpm = 20;
    private const int MaxTrainerEveryBars = 64;
    private const int MaxPitch = 12;

    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() },
    };

    public int Bpm { get; set; } = 100;

    public SwingFeel Swing { get; set; }

    /// <summary>Gesamtlautstärke, 0 bis 100.</summary>
    public int VolumePercent { get; set; } = 80;

    public string KitName { get; set; } = string.Empty;

    public int CountInBars { get; set; }

    public bool TrainerEnabled { get; set; }

    /// <summary>Um so viele BPM wird es schneller …</summary>
    public int TrainerStepBpm { get; set; } = 2;

    /// <summary>… nach so vielen Takten …</summary>
    public int TrainerEveryBars { get; set; } = 4;

    /// <summary>… bis zu diesem Tempo.</summary>
    public int TrainerTargetBpm { get; set; } = 120;

    /// <summary>Die Abfolge in der Schreibweise von <see cref="FormatSequence"/>, etwa „1x3 2“.</summary>
    public string Sequence { get; set; } = string.Empty;

    public bool SequenceEnabled { get; set; }

    public bool SequenceRepeat { get; set; } = true;

    [JsonRequired]
    public Pattern[] Patterns { get; set; } = Enumerable.Range(0, PatternCount).Select(_ => new Pattern()).ToArray();

    [JsonRequired]
    public TrackSettings[] Tracks { get; set; } = CreateDefaultTracks();

    /// <summary>Das Pattern im Raster. Nicht gespeichert: geöffnet wird beim ersten der Abfolge.</summary>
    [JsonIgnore]
    public int ActivePattern { get; set; }

    [JsonIgnore]
    public StepLevel[][] ActiveSteps => Patterns[ActivePattern].Steps;

    [JsonIgnore]
    public Meter ActiveMeter => Patterns[ActivePattern].Meter;

    /// <summary>
    /// Die Abfolge, wie die Engine sie spielt: je Takt ein Pattern, -1 für einen stillen Takt.
    /// Leer, solange die Abfolge aus ist.
    /// </summary>
    [JsonIgnore]
    public int[] ActiveSequence => SequenceEnabled && TryParseSequence(Sequence, out int[] sequence) ? sequence : [];

    /// <summary>Das erste Pattern der Abfolge, null ohne Abfolge oder wenn sie nur stille Takte hat.</summary>
    [JsonIgnore]
    public int? FirstSequencePattern => ActiveSequence.Where(slot => slot != -1).Select(slot => (int?)slot).FirstOrDefault();

    public static TrackSettings[] CreateDefaultTracks()
        => Enumerable.Range(0, TrackCount).Select(_ => new TrackSettings()).ToArray();

    public static StepLevel[][] CreateEmptySteps()
        => Enumerable.Range(0, TrackCount).Select(_ => new StepLevel[StepCount]).ToArray();

    /// <summary>Ein leeres Raster: Pattern 1 in 4/4 ohne einen Schlag.</summary>
    public static Project CreateEmpty()
    {
        var project = new Project();
        project.Patterns[0].Used = true;
        return project;
    }

    /// <summary>
    /// Ein neues Projekt mit einem einfachen Beat auf der empfohlenen Belegung der Kits:
    /// Kick auf 1 und 3, Snare auf 2 und 4, geschlossene Hi-Hat in Achteln.
    /// </summary>
    public static Project CreateDefault()
    {
        var project = CreateEmpty();
        var steps = project.Patterns[0].Steps;
        for (int step = 0; step < 16; step += 2)
            steps[5][step] = StepLevel.Normal;
        steps[6][4] = steps[6][12] = StepLevel.Normal;
        steps[7][0] = steps[7][8] = StepLevel.Normal;
        return project;
    }

    /// <summary>
    /// Macht ein Pattern zum angezeigten und nimmt es in Gebrauch; beim ersten Aufruf übernimmt es
    /// die Schritte und die Taktart des bisher angezeigten.
    /// </summary>
    public void ActivatePattern(int index)
    {
        if (!Patterns[index].Used)
        {
            Patterns[index].Steps = ActiveSteps.Select(row => (StepLevel[])row.Clone()).ToArray();
            Patterns[index].MeterName = Patterns[ActivePattern].MeterName;
        }
        ActivePattern = index;
        Patterns[index].Used = true;
    }

    /// <summary>Nimmt die Patterns in Gebrauch, die die Abfolge spielt.</summary>
    public void PrepareSequencePatterns()
    {
        foreach (int slot in ActiveSequence)
        {
            if (slot != -1)
                Patterns[slot].Used = true;
        }
    }

    /// <summary>
    /// Liest eine Abfolge: die Ziffern 1 bis 4 für die Patterns, 0 für einen stillen Takt, dazu
    /// Wiederholungen wie „1x8“. Leerzeichen und Kommas trennen, müssen aber nicht sein: „1234“
    /// sind vier Takte. Liefert je Takt das Pattern, -1 für einen stillen.
    /// </summary>
    public static bool TryParseSequence(string text, out int[] sequence)
    {
        var slots = new List<int>();
        sequence = [];
        int i = 0;
        while (i < text.Length)
        {
            char c = text[i++];
            if (char.IsWhiteSpace(c) || c == ',')
                continue;
            if (c < '0' || c > '4')
                return false;

            // The repeat count may stand apart from the digit and the x: "1 x 8" is "1x8".
            int count = 1;
            int next = SkipSpaces(text, i);
            if (next < text.Length && text[next] is 'x' or 'X' or '×')
            {
                int start = SkipSpaces(text, next + 1);
                int end = start;
                while (end < text.Length && text[end] is >= '0' and <= '9')
                    end++;
                if (!int.TryParse(text.Substring(start, end - start), out count) || count < 1)
                    return false;
                i = end;
            }

            // '1' is pattern 0; '0' gives -1, the silent bar.
            slots.AddRange(Enumerable.Repeat(c - '1', count));
        }

        sequence = slots.ToArray();
        return true;
    }

    private static int SkipSpaces(string text, int index)
    {
        while (index < text.Length && text[index] == ' ')
            index++;
        return index;
    }

    /// <summary>
    /// Die Schreibweise einer Abfolge: Takte durch Leerzeichen getrennt, gleiche Takte
    /// hintereinander zusammengefasst, etwa „1x3 2 0 4“.
    /// </summary>
    public static string FormatSequence(int[] sequence)
    {
        var parts = new List<string>();
        for (int i = 0; i < sequence.Length;)
        {
            int run = 1;
            while (i + run < sequence.Length && sequence[i + run] == sequence[i])
                run++;
            string digit = (sequence[i] + 1).ToString();
            parts.Add(run > 1 ? $"{digit}x{run}" : digit);
            i += run;
        }
        return string.Join(" ", parts);
    }

    /// <summary>Eine vollständige Kopie, die von späteren Änderungen unberührt bleibt.</summary>
    public Project Snapshot()
    {
        var copy = (Project)MemberwiseClone();
        copy.Patterns = Patterns.Select(pattern => new Pattern
        {
            Steps = pattern.Steps.Select(row => (StepLevel[])row.Clone()).ToArray(),
            MeterName = pattern.MeterName,
            Used = pattern.Used,
        }).ToArray();
        copy.Tracks = Tracks.Select(track => new TrackSettings
        {
            Volume = track.Volume,
            Pan = track.Pan,
            Pitch = track.Pitch,
            Muted = track.Muted,
        }).ToArray();
        return copy;
    }

    public void Save(string path) => File.WriteAllText(path, JsonSerializer.Serialize(this, JsonOptions));

    /// <summary>
    /// Liest ein Projekt. Wirft JsonException, wenn die Datei kein Projekt ist, und
    /// InvalidDataException, wenn ein Wert außerhalb seines Bereichs liegt.
    /// </summary>
    public static Project Load(string path)
    {
        // A JSON "null" document deserializes to null; a document without patterns and tracks
        // fails on [JsonRequired].
        var project = JsonSerializer.Deserialize<Project>(File.ReadAllText(path), JsonOptions)
                      ?? throw new JsonException(Lng.T("Die Datei ist keine gültige drums4me-Projektdatei."));

        Check(project.Bpm is >= MinBpm and <= MaxBpm, nameof(Bpm));
        Check(Enum.IsDefined(typeof(SwingFeel), project.Swing), nameof(Swing));
        Check(project.VolumePercent is >= 0 and <= 100, nameof(VolumePercent));
        Check(project.KitName is not null, nameof(KitName));
        Check(project.CountInBars is >= 0 and <= MaxCountInBars, nameof(CountInBars));
        Check(project.TrainerStepBpm is >= 1 and <= MaxTrainerStepBpm, nameof(TrainerStepBpm));
        Check(project.TrainerEveryBars is >= 1 and <= MaxTrainerEveryBars, nameof(TrainerEveryBars));
        Check(project.TrainerTargetBpm is >= MinBpm and <= MaxBpm, nameof(TrainerTargetBpm));
        Check(project.Sequence is not null && TryParseSequence(project.Sequence, out _), nameof(Sequence));
        Check(project.Patterns is { Length: PatternCount } && project.Patterns.All(pattern =>
            pattern is { MeterName: not null, Steps.Length: TrackCount }
            && pattern.Steps.All(row => row is { Length: StepCount } && row.All(level => level <= StepLevel.Accent))),
            nameof(Patterns));
        Check(project.Tracks is { Length: TrackCount } && project.Tracks.All(track =>
            track is { Volume: >= 0f and <= 1f, Pan: >= -1f and <= 1f, Pitch: >= -MaxPitch and <= MaxPitch }),
            nameof(Tracks));
        return project;
    }

    private static void Check(bool valid, string name)
    {
        if (!valid)
            throw new InvalidDataException(string.Format(Lng.T("Der Wert „{0}“ liegt außerhalb des erlaubten Bereichs."), name));
    }
}
