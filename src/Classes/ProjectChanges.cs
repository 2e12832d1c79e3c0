/*
 * Describes the differences between two states of a project as readable lines and builds the text
 * of the save prompt from them. Describe compares the fields in a fixed order: project settings
 * first, then trainer and sequence, then each pattern's use, meter and steps, and finally each
 * track's mute and faders. Each check adds at most one line. Summarize takes that list and shows
 * the first ten entries as bullets, then counts the rest.
 */
namespace Drums4me.Classes;

/// <summary>Was zwischen zwei Ständen eines Projekts anders ist, in Worten.</summary>
internal static class ProjectChanges
{
    /// <summary>So viele Änderungen nennt die Rückfrage, der Rest wird nur gezählt.</summary>
    private const int MaxListed = 10;

    /// <summary>
    /// Eine Zeile je Änderung. Ohne Spurnamen heißen die Spuren „Spur 1“ bis „Spur 8“. Das
    /// angezeigte Pattern zählt nicht als Änderung.
    /// </summary>
    public static List<string> Describe(Project before, Project after, string[] trackNames)
    {
        var changes = new List<string>();

        // The order of these checks fixes the order of the lines, so the same change always
        // appears in the same place in the prompt.
        if (before.Bpm != after.Bpm)
            changes.Add(string.Format(Lng.T("Tempo von {0} auf {1} BPM"), before.Bpm, after.Bpm));
        if (before.Swing != after.Swing)
            changes.Add(string.Format(Lng.T("Swing von „{0}“ auf „{1}“"), SwingName(before.Swing), SwingName(after.Swing)));
        if (before.VolumePercent != after.VolumePercent)
            changes.Add(string.Format(Lng.T("Gesamtlautstärke von {0} auf {1} %"), before.VolumePercent, after.VolumePercent));
        // Only the new kit name appears; the previous one is left out.
        if (before.KitName != after.KitName)
            changes.Add(string.Format(Lng.T("Kit „{0}“"), after.KitName));
        if (before.CountInBars != after.CountInBars)
            changes.Add(string.Format(Lng.T("Vorzählen von {0} auf {1} Takte"), before.CountInBars, after.CountInBars));

        if (before.TrainerEnabled != after.TrainerEnabled)
            changes.Add(after.TrainerEnabled ? Lng.T("Tempotrainer eingeschaltet") : Lng.T("Tempotrainer ausgeschaltet"));
        // If any of the three trainer values changes, one line reports all three new values.
        // Example: a step going from 2 to 3 with 4 bars and target 120 reads "alle 4 Takte 3 BPM
        // schneller bis 120 BPM".
        if (before.TrainerStepBpm != after.TrainerStepBpm || before.TrainerEveryBars != after.TrainerEveryBars
            || before.TrainerTargetBpm != after.TrainerTargetBpm)
            changes.Add(string.Format(Lng.T("Tempotrainer: alle {0} Takte {1} BPM schneller bis {2} BPM"),
                after.TrainerEveryBars, after.TrainerStepBpm, after.TrainerTargetBpm));

        if (before.SequenceEnabled != after.SequenceEnabled)
            changes.Add(after.SequenceEnabled ? Lng.T("Abfolge eingeschaltet") : Lng.T("Abfolge ausgeschaltet"));
        // An emptied sequence gets its own wording instead of an empty quoted sequence.
        if (before.Sequence != after.Sequence)
            changes.Add(after.Sequence.Length == 0 ? Lng.T("Abfolge geleert") : string.Format(Lng.T("Abfolge „{0}“"), after.Sequence));
        if (before.SequenceRepeat != after.SequenceRepeat)
            changes.Add(after.SequenceRepeat ? Lng.T("Abfolge wird wiederholt") : Lng.T("Abfolge wird nicht wiederholt"));

        // The bound comes from before, while after is indexed with the same index, so both need
        // equally many patterns; Project.Load only accepts four.
        for (int index = 0; index < before.Patterns.Length; index++)
        {
            Pattern was = before.Patterns[index], now = after.Patterns[index];
            if (was.Used != now.Used)
                changes.Add(string.Format(now.Used ? Lng.T("Pattern {0} in Gebrauch genommen") : Lng.T("Pattern {0} nicht mehr in Gebrauch"), index + 1));
            if (was.MeterName != now.MeterName)
                changes.Add(string.Format(Lng.T("Pattern {0}: Taktart {1}"), index + 1, now.MeterName));

            // Whole rows are compared, including steps beyond the current meter, so an edit hidden
            // by a shorter meter still counts. All changed tracks of a pattern share one line.
            var tracks = Enumerable.Range(0, Project.TrackCount)
                .Where(track => !was.Steps[track].SequenceEqual(now.Steps[track]))
                .Select(track => TrackName(trackNames, track)).ToList();
            if (tracks.Count > 0)
                changes.Add(string.Format(Lng.T("Pattern {0}: Schritte von {1}"), index + 1, string.Join(", ", tracks)));
        }

        for (int track = 0; track < Project.TrackCount; track++)
        {
            TrackSettings was = before.Tracks[track], now = after.Tracks[track];
            string name = TrackName(trackNames, track);
            if (was.Muted != now.Muted)
                changes.Add(string.Format(now.Muted ? Lng.T("{0} stummgeschaltet") : Lng.T("{0} wieder eingeschaltet"), name));

            // Volume, pan and pitch are gathered into one line per track. The float comparison is
            // exact, so even a tiny fader move is listed.
            var faders = new List<string>();
            if (was.Volume != now.Volume)
                faders.Add(Lng.T("Lautstärke"));
            if (was.Pan != now.Pan)
                faders.Add(Lng.T("Panorama"));
            if (was.Pitch != now.Pitch)
                faders.Add(Lng.T("Tonhöhe"));
            if (faders.Count > 0)
                changes.Add(string.Format(Lng.T("{0}: {1} geändert"), name, string.Join(", ", faders)));
        }

        return changes;
    }

    /// <summary>Der Text der Frage, ob gespeichert werden soll: das Projekt und seine Änderungen.</summary>
    public static string Summarize(string projectName, IReadOnlyList<string> changes)
    {
        // With 13 changes this gives 10 bullets plus "… und 3 weitere".
        var lines = changes.Take(MaxListed).Select(change => "• " + change).ToList();
        if (changes.Count > MaxListed)
            lines.Add(string.Format(Lng.T("… und {0} weitere"), changes.Count - MaxListed));
        return string.Format(Lng.T("Geändert in „{0}“:"), projectName) + "\n" + string.Join("\n", lines);
    }

    /// <summary>
    /// Any value other than Eighths or Sixteenths, including Straight, is shown as "Gerade".
    /// </summary>
    private static string SwingName(SwingFeel swing) => swing switch
    {
        SwingFeel.Eighths => Lng.T("Achtel"),
        SwingFeel.Sixteenths => Lng.T("Sechzehntel"),
        _ => Lng.T("Gerade"),
    };

    /// <summary>Der Name der Spur im Kit; ohne Namen oder bei einer leeren Spur ihre Nummer.</summary>
    private static string TrackName(string[] trackNames, int track)
        => track < trackNames.Length && trackNames[track] != DrumKit.NoTrackName
            ? trackNames[track]
            : string.Format(Lng.T("Spur {0}"), track + 1);
}
