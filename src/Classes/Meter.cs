using System.Diagnostics.CodeAnalysis;

namespace Drums4me.Classes;

/// <summary>
/// Taktart, zerlegt in Schläge, Gruppen und Schritte.
/// </summary>
internal sealed class Meter
{
    /// <summary>Schritt ohne Betonung.</summary>
    public const int ClickNone = 0;
    public const int ClickBeat = 1;
    public const int ClickGroup = 2;
    public const int ClickBar = 3;

    /// <summary>
    /// Must stay above All, because static initializers run in textual order and All would
    /// otherwise hold null.
    /// </summary>
    public static readonly Meter FourFour = new("4/4", new[] { 4, 4, 4, 4 }, new[] { 1, 1, 1, 1 });

    /// <summary>Reihenfolge mit der die Auswahl in den Optionen angeboten wird.</summary>
    public static readonly IReadOnlyList<Meter> All =
    [
        new Meter("2/4", new[] { 4, 4 }, new[] { 1, 1 }),
        new Meter("3/4", new[] { 4, 4, 4 }, new[] { 1, 1, 1 }),
        FourFour,
        new Meter("5/4 (3+2)", new[] { 4, 4, 4, 4, 4 }, new[] { 3, 2 }),
        new Meter("5/4 (2+3)", new[] { 4, 4, 4, 4, 4 }, new[] { 2, 3 }),
        new Meter("6/8", new[] { 6, 6 }, new[] { 1, 1 }),
        new Meter("7/8 (2+2+3)", new[] { 4, 4, 6 }, new[] { 1, 1, 1 }),
        new Meter("9/8", new[] { 6, 6, 6 }, new[] { 1, 1, 1 }),
        new Meter("12/8", new[] { 6, 6, 6, 6 }, new[] { 1, 1, 1, 1 }),
    ];

    /// <summary>Faktoren für den langen und den kurzen Schritt eines Swingpaares.</summary>
    private const double SwingLong = 4.0 / 3.0;
    /// <summary>
    /// Long plus short equals 2, so a swung pair lasts as long as two straight steps, at a 2:1
    /// ratio.
    /// </summary>
    private const double SwingShort = 2.0 / 3.0;

    private readonly bool _countsQuarters;

    private Meter(string name, int[] beats, int[] groups)
    {
        Name = name;
        // Swung eighths need every beat to be four steps, meaning quarters counted in sixteenths.
        _countsQuarters = beats.All(beat => beat == 4);
        BeatCount = beats.Length;
        Steps = beats.Sum();
        BeatOf = new int[Steps];
        GroupOf = new int[Steps];
        IsBeatStart = new bool[Steps];
        ClickLevels = new int[Steps];

        // Each groups entry counts beats, so the entries must sum to beats.Length or the loop
        // overruns. Fewer groups than beats marks the meter as grouped.
        bool grouped = groups.Length < beats.Length;
        int step = 0;
        int beat = 0;
        for (int group = 0; group < groups.Length; group++) {
            for (int unit = 0; unit < groups[group]; unit++) {
                IsBeatStart[step] = true;
                // Example 5/4 (3+2): there are 20 steps. Step 0 is ClickBar, step 12 (the start of
                // beat 3) is ClickGroup, and steps 4, 8 and 16 are ClickBeat.
                ClickLevels[step] = step == 0 ? ClickBar
                    : grouped && unit == 0 ? ClickGroup
                    : ClickBeat;
                for (int substep = 0; substep < beats[beat]; substep++) {
                    BeatOf[step] = beat;
                    GroupOf[step] = group;
                    step++;
                }
                beat++;
            }
        }
    }

    public string Name { get; }

    public int Steps { get; }

    public int BeatCount { get; }

    /// <summary>Schlag zu jedem Schritt.</summary>
    public int[] BeatOf { get; }

    /// <summary>Taktgruppe zu jedem Schritt; hat jeder Schlag eine eigene Gruppe, entspricht der Wert dem Schlag.</summary>
    public int[] GroupOf { get; }

    /// <summary>Der Schritt steht am Schlagbeginn.</summary>
    public bool[] IsBeatStart { get; }

    /// <summary>Betonung je Schritt (ClickBar, ClickGroup, ClickBeat); Kopfschritt der Takt, bei gruppierten Taktarten Gruppenanfänge, sonst Schläge.</summary>
    public int[] ClickLevels { get; }

    /// <summary>Multiplikator für die Dauer dieses Schrittes, Faktor 1 ohne Swing; Swingachtel nur bei Taktarten aus Vierteln.</summary>
    public double StepFactor(SwingFeel swing, int step)
        => swing switch
        {
            SwingFeel.Eighths when _countsQuarters => step % 4 < 2 ? SwingLong : SwingShort,
            SwingFeel.Sixteenths => step % 2 == 0 ? SwingLong : SwingShort,
            _ => 1,
        };

    /// <summary>
    /// Assumes a beat's steps are contiguous. A beat outside the meter gives (-1, 0).
    /// </summary>
    public (int First, int Length) StepsOfBeat(int beat)
        => (Array.IndexOf(BeatOf, beat), BeatOf.Count(value => value == beat));

    /// <summary>
    /// Unknown or renamed names fall back to 4/4 instead of failing.
    /// </summary>
    public static Meter Find(string name)
        => All.FirstOrDefault(meter => meter.Name == name) ?? FourFour;

    public override string ToString() => Name;
}
