/*
 * Draws and edits a drum step grid: a header with a pattern badge and beat bands, then one row per
 * track with its name, a mute switch, step cells and three horizontal faders for volume, pan and
 * pitch. Bind hands over the caller's arrays by reference, so every mouse edit writes straight
 * into them and raises Edited; EditCompleted follows when a drag ends. Painting and hit testing
 * share the same geometry helpers, computed on the fly from ClientSize and DPI-scaled sizes, so
 * clicks land on the cells that were drawn. Mouse down picks a DragMode, moves continue it, and
 * mouse up or loss of capture ends it through EndEdit. The beat copy, paste, fill and clear
 * operations work across all tracks on the steps that Meter.StepsOfBeat assigns to one beat.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Drums4me.Classes;

namespace Drums4me.Controls;

/// <summary>
/// Raster aus acht Spuren mit je einem Feld pro Schritt, dazu je Spur Regler für Lautstärke, Panorama und Tonhöhe.
/// Ziehen über die Fläche setzt mehrere Schritte, jede Änderung löst <see cref="Edited"/> aus.
/// </summary>
public sealed class StepGrid : Control
{
    /// <summary>
    /// Indexed by the fader constants below, so its order must match VolumeFader, PanFader and
    /// PitchFader, as must FaderHints and ValueWidths.
    /// </summary>
    private static readonly string[] FaderTitles = ["Volume", "Pan", "Pitch"];

    private static readonly string AllTracksHint = Lng.T("Strg + Ziehen: alle Spuren gemeinsam. Doppelklick: Standardwert, mit Strg für alle Spuren.");
    private static readonly string TrackNameHint = Lng.T("Klick: Klang anhören. Rechtsklick: weitere Möglichkeiten.");
    private static readonly string StepHint = Lng.T("Klick: Schritt setzen oder löschen. Ziehen: mehrere Schritte auf einmal. Rechtsklick auf einen gesetzten Schritt: Stärke wechseln (normal, betont, leise).");
    private static readonly string CaptionHint = Lng.T("Das Pattern, das du gerade siehst. Läuft eine Abfolge, steht daneben, der wievielte Takt der Abfolge gerade spielt.");

    private static readonly string SwitchHint = Lng.T("Schaltet die Spur ein oder stumm. Strg + Klick: Nur diese Spur spielt, noch einmal: wieder alle.");
    private static readonly string BeatHint = Lng.T("Klick: Zählzeit markieren. Ziehen auf eine andere Zählzeit: dorthin kopieren. Rechtsklick: kopieren, einfügen, leeren.");
    /// <summary>
    /// Pan gets no all-tracks hint because OnMouseDown never enables Ctrl all-tracks mode for the
    /// pan fader.
    /// </summary>
    private static readonly string[] FaderHints = [Lng.T("Lautstärke der Spur.") + " " + AllTracksHint, Lng.T("Panorama der Spur. Doppelklick: Mitte."), Lng.T("Tonhöhe der Spur.") + " " + AllTracksHint];
    private const int FaderCount = 3;
    private const int VolumeFader = 0;
    private const int PanFader = 1;
    private const int PitchFader = 2;
    /// <summary>
    /// Logical pixel widths of the value text cell behind each fader. ValueWidth scales them to the
    /// current DPI.
    /// </summary>
    private static readonly int[] ValueWidths = [24, 31, 26];
    /// <summary>
    /// Fraction of the cell removed on each side for the inner square of a soft step. With 0.27,
    /// the square is 1 - 2 * 0.27 = 46% of the cell's width and height.
    /// </summary>
    private const float SoftInset = 0.27f;

    /// <summary>
    /// Read once when the type initialises, so every colour below is fixed for the lifetime of the
    /// process.
    /// </summary>
    private static readonly bool Dark = Application.IsDarkModeEnabled;
    private static readonly Color CellOffA = Dark ? Color.FromArgb(52, 55, 62) : Color.FromArgb(232, 234, 238);
    private static readonly Color CellOffB = Dark ? Color.FromArgb(66, 70, 78) : Color.FromArgb(218, 221, 227);
    private static readonly Color CellOn = Dark ? Color.FromArgb(74, 146, 222) : Color.FromArgb(38, 110, 190);
    private static readonly Color PlayheadOff = Dark ? Color.FromArgb(112, 84, 48) : Color.FromArgb(255, 222, 176);
    private static readonly Color PlayheadOn = Dark ? Color.FromArgb(240, 138, 54) : Color.FromArgb(226, 106, 26);
    private static readonly Color FaderLine = Dark ? Color.FromArgb(96, 100, 108) : Color.FromArgb(200, 203, 209);
    private static readonly Color BarFlashColor = Dark ? Color.FromArgb(122, 74, 26) : Color.FromArgb(255, 176, 96);

    private static readonly Color AccentMark = Color.White;
    private static readonly Color CellMuted = Dark ? Color.FromArgb(104, 108, 116) : Color.FromArgb(172, 177, 186);
    private static readonly Color BeatMark = Dark ? Color.FromArgb(74, 146, 222) : Color.FromArgb(38, 110, 190);
    private static readonly Color BadgeFill = Color.FromArgb(92, 97, 106);
    private static readonly Color BadgePosition = Color.FromArgb(255, 240, 170);

    /// <summary>
    /// These defaults let the control paint before Bind is called. The names start as nulls, which
    /// OnPaint maps to "" and HasSound treats as no sound.
    /// </summary>
    private string[] _trackNames = new string[Project.TrackCount];
    private TrackSettings[] _tracks = Project.CreateDefaultTracks();
    private StepLevel[][] _steps = Project.CreateEmptySteps();
    private Meter _meter = Meter.FourFour;
    /// <summary>
    /// -1 means no playhead. InvalidateStepColumn ignores out-of-range values, so -1 needs no
    /// special case.
    /// </summary>
    private int _playStep = -1;
    private bool _barFlash;
    private string _patternName = "";
    private string _sequencePosition = "";

    private DragMode _dragMode = DragMode.None;
    /// <summary>
    /// Chosen once on mouse down from the first cell: Normal if that cell was Off, otherwise Off.
    /// Every cell the drag crosses then gets the same value.
    /// </summary>
    private StepLevel _paintValue;
    private int _dragTrack = -1;
    private int _dragFader = -1;
    /// <summary>
    /// Normalised values of every track's dragged fader at the start of the drag. A Ctrl-drag
    /// shifts each one from its own start value, so changes do not build up from one move to the
    /// next.
    /// </summary>
    private readonly float[] _dragStart = new float[Project.TrackCount];
    private bool _dragAll;

    private readonly CheckBox[] _trackSwitches = new CheckBox[Project.TrackCount];
    /// <summary>
    /// Set while code writes Checked, so TrackSwitch_CheckedChanged ignores those changes.
    /// </summary>
    private bool _syncingSwitches;
    private const int SwitchWidth = 40;
    /// <summary>
    /// The switch's left edge is placed using this smaller width, while its bounds use SwitchWidth.
    /// </summary>
    private const int SwitchDrawnWidth = 35;

    /// <summary>
    /// Beat indices, -1 for none: the marked beat, the beat being dragged, and the beat under the
    /// pointer that would receive the copy.
    /// </summary>
    private int _selectedBeat = -1;
    private int _dragBeat = -1;
    private int _dropBeat = -1;

    public StepGrid()
    {
        // ResizeRedraw is needed because every layout measure depends on ClientSize. Double
        // buffering avoids flicker when the playhead moves.
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        for (var row = 0; row < Project.TrackCount; row++)
        {
            // One switch per track, hidden until PlaceSwitches shows those tracks that have a
            // sound. Tag holds the row index that the CheckedChanged handler reads back.
            var trackSwitch = new CheckBox
            {
                Appearance = Appearance.ToggleSwitch, VisualStylesMode = VisualStylesMode.Net10,
                AccessibleDescription = SwitchHint, Checked = true, TabIndex = row, Tag = row, Visible = false,
            };
            trackSwitch.CheckedChanged += TrackSwitch_CheckedChanged;
            _trackSwitches[row] = trackSwitch;
            Controls.Add(trackSwitch);
        }
    }

    public event EventHandler? Edited;
    public event EventHandler? EditCompleted;
    public event EventHandler<TrackNameEventArgs>? TrackNameClicked;
    public event EventHandler<MouseEventArgs>? EmptyStepRightClicked;
    public event EventHandler<BeatEventArgs>? BeatMenuRequested;
    public event EventHandler<BeatEventArgs>? BeatCopied;

    /// <summary>True, solange per Maus Schritte, Regler oder eine Zählzeit gezogen werden.</summary>
    internal bool IsEditing => _dragMode != DragMode.None;

    /// <summary>Die markierte Zählzeit, -1 für keine.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal int SelectedBeat
    {
        get => _selectedBeat;
        set
        {
            // Repaint only on a real change.
            if (_selectedBeat != value)
            {
                _selectedBeat = value;
                Invalidate();
            }
        }
    }

    /// <summary>Der gerade spielende Schritt; -1 markiert keinen.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal int PlayStep
    {
        get => _playStep;
        set
        {
            // Only the old and the new playhead columns are repainted, not the whole control on
            // every step.
            if (_playStep == value)
            {
                return;
            }

            // Clears the highlight from the previous column before the field changes.
            InvalidateStepColumn(_playStep);
            _playStep = value;
            InvalidateStepColumn(_playStep);
        }
    }

    /// <summary>Färbt den Hintergrund der Fläche samt Schaltern zum Taktbeginn auf.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool BarFlash
    {
        get => _barFlash;
        set
        {
            if (_barFlash != value)
            {
                _barFlash = value;
                // The switches are child controls that paint themselves, so their BackColor must
                // follow the flash too.
                ColorSwitches();
                Invalidate();
            }
        }
    }

    /// <summary>Name des Patterns und Position in der Abfolge, von außen gesetzt.</summary>
    internal void SetPatternCaption(string patternName, string sequencePosition)
    {
        // Skips the repaint when both texts are unchanged.
        if (patternName == _patternName && sequencePosition == _sequencePosition)
        {
            return;
        }

        _patternName = patternName;
        _sequencePosition = sequencePosition;
        // Only the badge area needs repainting.
        Invalidate(CaptionArea);
    }

    /// <summary>Übernimmt die Daten per Referenz; Bearbeitungen schreiben direkt hinein.</summary>
    internal void Bind(string[] trackNames, TrackSettings[] tracks, StepLevel[][] steps, Meter meter)
    {
        // The arrays are kept by reference. Edits in this control change the caller's data
        // directly, and the caller's later changes show on the next paint.
        _trackNames = trackNames;
        _tracks = tracks;
        _steps = steps;
        _meter = meter;
        // A new meter may have fewer beats, which would leave the marked beat out of range.
        if (_selectedBeat >= meter.BeatCount)
        {
            _selectedBeat = -1;
        }

        // New names can change which switches are visible, and SyncSwitches then reflects the
        // bound Muted flags.
        PlaceSwitches();
        SyncSwitches();
        Invalidate();
    }

    /// <summary>
    /// Sizes are given in logical pixels and scaled for the control's DPI on every read.
    /// </summary>
    private int Padding8 => LogicalToDeviceUnits(8);
    private int NameWidth => LogicalToDeviceUnits(104);
    private int HeaderHeight => LogicalToDeviceUnits(26);
    /// <summary>Luft zwischen den Zählzeiten, gleich breit wie zwischen den Fadern.</summary>
    private int GroupGap => LogicalToDeviceUnits(7);
    private int FaderGap => LogicalToDeviceUnits(7);
    private int SlideWidth => LogicalToDeviceUnits(52);
    private int KnobRoom => LogicalToDeviceUnits(5);
    private int ValueGap => LogicalToDeviceUnits(4);

    /// <summary>Breite des Zahlenfelds hinter einem Fader.</summary>
    private int ValueWidth(int fader) => LogicalToDeviceUnits(ValueWidths[fader]);
    /// <summary>
    /// A fader column has knob room on both sides of the slide, then a gap and the value cell. At
    /// 100% scale: volume is 5*2+52+4+24 = 90, pan is 97 and pitch is 92.
    /// </summary>
    private int FaderWidth(int fader) => KnobRoom * 2 + SlideWidth + ValueGap + ValueWidth(fader);
    /// <summary>
    /// Sums the first count faders, each with its leading gap. FadersWidth(3) = 3*7 + 90 + 97 + 92
    /// = 300 at 100%. FaderColumn also uses it as the offset of a given fader.
    /// </summary>
    private int FadersWidth(int count)
    {
        var width = 0;
        for (var fader = 0; fader < count; fader++)
        {
            width += FaderGap + FaderWidth(fader);
        }

        return width;
    }

    /// <summary>
    /// The height below the header, minus bottom padding, shared equally among the tracks. Max(1)
    /// keeps it positive on a tiny control, since the hit tests divide by it.
    /// </summary>
    private float RowHeight => Math.Max(1f, (ClientSize.Height - HeaderHeight - Padding8) / (float)Project.TrackCount);
    private int GridLeft => Padding8 + NameWidth;
    private int GridRight => ClientSize.Width - Padding8 - FadersWidth(FaderCount);
    /// <summary>
    /// Grid width minus one GroupGap between each pair of beats, divided by the step count. For a
    /// 1000-px-wide control at 100% with 16 steps in 4 beats: GridLeft 112, GridRight 692, so (580
    /// - 3*7) / 16 ≈ 34.94.
    /// </summary>
    private float StepWidth => Math.Max(1f, (GridRight - GridLeft - (_meter.BeatCount - 1) * GroupGap) / (float)_meter.Steps);

    private RectangleF StepRect(int track, int step)
    {
        var inset = LogicalToDeviceUnits(2);
        // Adds one GroupGap per preceding beat through BeatOf. With the numbers above, step 4 in
        // beat 1 starts at 112 + 4*34.94 + 7 ≈ 258.8.
        var position = GridLeft + step * StepWidth + _meter.BeatOf[step] * GroupGap;
        var rowTop = HeaderHeight + track * RowHeight;
        // The inset on all sides leaves a visible gap between neighbouring cells.
        return new RectangleF(position + inset, rowTop + inset, StepWidth - 2 * inset, RowHeight - 2 * inset);
    }

    /// <summary>Die Schieberspur und das Zahlenfeld dahinter bilden zusammen die Spalte eines Faders.</summary>
    private Rectangle FaderColumn(int track, int fader)
    {
        // FadersWidth(fader) covers the faders to the left. Adding FaderGap accounts for this
        // fader's own leading gap.
        var left = GridRight + FadersWidth(fader) + FaderGap;
        var rowTop = (int)(HeaderHeight + track * RowHeight);
        return new Rectangle(left, rowTop, FaderWidth(fader), (int)RowHeight);
    }

    private Rectangle FaderSlide(int track, int fader)
    {
        var column = FaderColumn(track, fader);
        // The slide starts KnobRoom inside the column, so a knob at value 0 or 1 still fits within
        // the column.
        return new Rectangle(column.Left + KnobRoom, column.Top, SlideWidth, column.Height);
    }

    /// <summary>Der Bereich der Pattern-Beschriftung links im Kopf, über dessen ganze Höhe.</summary>
    private Rectangle CaptionArea =>
        new(0, 0, (int)StepRect(0, 0).Left + (int)StepWidth / 2 - LogicalToDeviceUnits(6), HeaderHeight);

    private int SwitchHeight => LogicalToDeviceUnits(20);
    private int SwitchGap => LogicalToDeviceUnits(2);

    /// <summary>Name und Schalter darunter stehen zusammen senkrecht mittig in der Zeile.</summary>
    private int NameTop(int track) => (int)(HeaderHeight + track * RowHeight + (RowHeight - Font.Height - SwitchGap - SwitchHeight) / 2f);

    /// <summary>
    /// A track has a sound only if its name is non-empty and not DrumKit.NoTrackName. This decides
    /// whether the switch is visible and whether the name reacts to clicks.
    /// </summary>
    private bool HasSound(int track) => !string.IsNullOrEmpty(_trackNames[track]) && _trackNames[track] != DrumKit.NoTrackName;

    /// <summary>Zeichnet nur die Spalte eines Schritts neu, mit etwas Rand.</summary>
    private void InvalidateStepColumn(int step)
    {
        // Ignores -1 and steps beyond the current meter.
        if (step < 0 || step >= _meter.Steps)
        {
            return;
        }

        var cell = StepRect(0, step);
        // A strip from below the header to the bottom, two pixels wider on each side to cover
        // anti-aliased edges.
        Invalidate(new Rectangle((int)cell.Left - 2, HeaderHeight, (int)cell.Width + 4, ClientSize.Height - HeaderHeight));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var graphics = e.Graphics;
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        // The flash colour covers the whole surface, switches aside. In light mode without a
        // flash, nothing is cleared here.
        if (_barFlash)
        {
            graphics.Clear(BarFlashColor);
        }
        else if (Dark)
        {
            // Im dunklen Modus füllt die Fläche ihren Hintergrund selbst.
            graphics.Clear(SystemColors.Control);
        }

        // The header is drawn first, then each row: name, cells, then faders.
        DrawHeader(graphics);
        for (var track = 0; track < Project.TrackCount; track++)
        {
            var nameRect = new Rectangle(Padding8, NameTop(track), NameWidth - Padding8, Font.Height);
            // A muted track's name is drawn in grey text.
            TextRenderer.DrawText(graphics, _trackNames[track] ?? "", Font, nameRect,
                _tracks[track].Muted ? SystemColors.GrayText : ForeColor, TextFormatFlags.EndEllipsis);

            for (var step = 0; step < _meter.Steps; step++)
            {
                DrawStep(graphics, track, step);
            }

            for (var fader = 0; fader < FaderCount; fader++)
            {
                DrawFader(graphics, track, fader);
            }
        }
    }

    private void DrawHeader(Graphics graphics)
    {
        // Der Patternname steht als Abzeichen links vor dem ersten Schritt; eine Sequenzposition hängt rechts davon an.
        if (_patternName.Length > 0)
        {
            // Both fonts are created for each paint and disposed at the end of this block.
            using var bold = new Font(Font, FontStyle.Bold);
            using var semibold = new Font("Segoe UI Semibold", Font.SizeInPoints);
            var right = (int)StepRect(0, 0).Left;
            // The pill starts five units left of Padding8 and ends four pixels before the first
            // step cell.
            var pill = new RectangleF(Padding8 - LogicalToDeviceUnits(5), LogicalToDeviceUnits(3),
                right - (Padding8 - LogicalToDeviceUnits(5)) - 4, HeaderHeight - LogicalToDeviceUnits(6));
            using (var badge = new SolidBrush(BadgeFill))
            {
                graphics.FillRoundedRectangle(badge, pill, new SizeF(LogicalToDeviceUnits(4), LogicalToDeviceUnits(4)));
            }

            var indent = LogicalToDeviceUnits(5);
            var patternRight = right - indent;
            // The sequence position is measured only when there is one, so an empty position takes
            // no room from the name.
            var positionWidth = _sequencePosition.Length > 0
                ? TextRenderer.MeasureText(graphics, _sequencePosition, semibold, Size.Empty,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.NoPadding).Width
                : 0;
            // The space left for the name after reserving the position text and a six-unit gap.
            var nameSpace = patternRight - Padding8 - (positionWidth > 0 ? positionWidth + LogicalToDeviceUnits(6) : 0);
            var shown = _patternName;
            // Only one shortening is tried when the bold name is too wide: "Pattern " becomes "P",
            // so "Pattern 12" reads "P12".
            if (TextRenderer.MeasureText(graphics, shown, bold, Size.Empty,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.NoPadding).Width > nameSpace)
            {
                shown = shown.Replace("Pattern ", "P");
            }

            // The badge fill is passed as the text background, so the text box blends into the
            // pill.
            TextRenderer.DrawText(graphics, shown, bold,
                new Rectangle(Padding8, 0, patternRight - Padding8, HeaderHeight), Color.White, BadgeFill,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.NoPadding);
            if (positionWidth > 0)
            {
                // The position text is right-aligned so it ends at patternRight, inside the pill.
                TextRenderer.DrawText(graphics, _sequencePosition, semibold,
                    new Rectangle(patternRight - positionWidth, 0, positionWidth, HeaderHeight),
                    BadgePosition, BadgeFill, TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.NoPadding);
            }
        }

        // Oben trägt das Etikett nur die Zeitnummer, die Bandfarbe wechselt nach Gruppe.
        var round = LogicalToDeviceUnits(4);
        // Each beat band takes its shade from the parity of the group of its first step, so
        // neighbouring groups alternate.
        for (var beat = 0; beat < _meter.BeatCount; beat++)
        {
            var (first, _) = _meter.StepsOfBeat(beat);
            using (var band = new SolidBrush(_meter.GroupOf[first] % 2 == 0 ? CellOffA : CellOffB))
            {
                graphics.FillRoundedRectangle(band, BeatBand(beat), new SizeF(round, round));
            }
        }

        // The marks go over the bands: first the marked beat filled, then the drop target dashed.
        DrawBeatMark(graphics, _selectedBeat, false);
        DrawBeatMark(graphics, _dropBeat, true);

        // Beat starts show the 1-based beat number and other steps show a dot. Labels in the
        // marked beat turn white to stand out on the blue band.
        for (var step = 0; step < _meter.Steps; step++)
        {
            var cell = StepRect(0, step);
            var cellBounds = new Rectangle((int)cell.Left, 0, (int)cell.Width, HeaderHeight);
            var isBeatStart = _meter.IsBeatStart[step];
            var selected = _meter.BeatOf[step] == _selectedBeat;
            TextRenderer.DrawText(graphics, isBeatStart ? (_meter.BeatOf[step] + 1).ToString() : "·", Font, cellBounds,
                selected ? Color.White : isBeatStart ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // Volume, Pan und Pitch liegen als Kopf über den Schiebern.
        for (var fader = 0; fader < FaderCount; fader++)
        {
            // Row 0 supplies the horizontal position of each fader column; the title spans the
            // header height.
            var column = FaderColumn(0, fader);
            var titleBounds = new Rectangle(column.Left, 0, column.Width, HeaderHeight);
            TextRenderer.DrawText(graphics, FaderTitles[fader], Font, titleBounds, SystemColors.GrayText, TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>Die markierte Zählzeit gefüllt und durchgezogen umrandet, das Ziel beim Ziehen gestrichelt umrandet.</summary>
    private void DrawBeatMark(Graphics graphics, int beat, bool target)
    {
        // Called with -1 when nothing is marked or targeted, which simply draws nothing.
        if (beat < 0 || beat >= _meter.BeatCount)
        {
            return;
        }

        var span = BeatSpan(beat);
        var round = LogicalToDeviceUnits(4);
        // Only the marked beat gets a filled band. The drop target gets just the dashed outline.
        if (!target)
        {
            using var band = new SolidBrush(BeatMark);
            graphics.FillRoundedRectangle(band, BeatBand(beat), new SizeF(round, round));
        }

        using var pen = new Pen(BeatMark, LogicalToDeviceUnits(2)) { DashStyle = target ? DashStyle.Dash : DashStyle.Solid };
        // The outline runs from the header's bottom through all track rows over the beat's span.
        var outline = new RectangleF(span.Left, HeaderHeight, span.Width, Project.TrackCount * RowHeight);
        graphics.DrawRoundedRectangle(pen, outline, new SizeF(round, round));
    }

    private void DrawStep(Graphics graphics, int track, int step)
    {
        var level = _steps[track][step];

        var playing = step == _playStep;
        // Der spielende Schritt hebt sich in Orange ab, sonst wechselt das Grau nach Gruppe.
        var offColor = playing ? PlayheadOff : _meter.GroupOf[step] % 2 == 0 ? CellOffA : CellOffB;
        // Soft and loud steps share the same colour; a muted track draws them in grey.
        var softColor = _tracks[track].Muted ? CellMuted : playing ? PlayheadOn : CellOn;
        var accentColor = _tracks[track].Muted ? CellMuted : playing ? PlayheadOn : CellOn;

        var bounds = StepRect(track, step);
        var round = LogicalToDeviceUnits(3);
        // Normal and Accent fill the whole cell. Soft keeps the off colour and gets an inner
        // square below.
        using var background = new SolidBrush(level is StepLevel.Normal or StepLevel.Accent ? accentColor : offColor);
        graphics.FillRoundedRectangle(background, bounds, new SizeF(round, round));

        if (level == StepLevel.Soft)
        {
            // A negative inflate shrinks the rectangle by SoftInset of its size on each side.
            var inner = RectangleF.Inflate(bounds, -bounds.Width * SoftInset, -bounds.Height * SoftInset);
            using var brush = new SolidBrush(softColor);
            graphics.FillRoundedRectangle(brush, inner, new SizeF(round, round));
        }
        else if (level == StepLevel.Accent)
        {
            // The accent chevron is 44% of the cell height, capped at 10 units. A 30-px cell gives
            // 13.2, so it is capped to 10, with width 11.
            var height = Math.Min(bounds.Height * 0.44f, LogicalToDeviceUnits(10));
            var width = height * 1.1f;
            var left = bounds.Left + (bounds.Width - width) / 2f;
            var middle = bounds.Top + bounds.Height / 2f;

            using var arrow = new Pen(AccentMark, LogicalToDeviceUnits(2))
            {
                StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round,
            };
            // The previous smoothing mode is saved and restored around the chevron.
            var smoothing = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawLines(arrow, [
                new PointF(left, middle - height / 2f), new PointF(left + width, middle), new PointF(left, middle + height / 2f),
            ]);
            graphics.SmoothingMode = smoothing;
        }
    }

    /// <summary>Jeder Fader ist ein eigener waagerechter Schiebeweg, hier der Griff in seiner Farbe.</summary>
    private void DrawFader(Graphics graphics, int track, int fader)
    {
        var slide = FaderSlide(track, fader);
        var middle = slide.Top + slide.Height / 2;

        // Der Schiebeweg als dünne Linie, darauf der Griff.
        var trackHeight = LogicalToDeviceUnits(3);
        var knobWidth = LogicalToDeviceUnits(8);
        // Capped at 16 units and kept 4 px shorter than the row.
        var knobHeight = Math.Min(LogicalToDeviceUnits(16), slide.Height - 4);
        // The knob centre sits at the normalised value along the slide, from 0 at the left to 1 at
        // the right.
        var knobX = slide.Left + GetFaderValue(track, fader) * slide.Width;

        using (var line = new SolidBrush(FaderLine))
        {
            graphics.FillRectangle(line, slide.Left, middle - trackHeight / 2f, slide.Width, trackHeight);
        }

        using var knob = new SolidBrush(CellOn);
        graphics.FillRoundedRectangle(knob, new RectangleF(knobX - knobWidth / 2f, middle - knobHeight / 2f, knobWidth, knobHeight), new SizeF(2, 2));

        // Jeder Wert steckt in einer eigenen Zelle, bündig am rechten Rand der Spalte.
        var column = FaderColumn(track, fader);
        // The value cell is right-aligned within the column, after the slide and the gap.
        var valueBounds = new Rectangle(column.Right - ValueWidth(fader), column.Top, ValueWidth(fader), column.Height);
        TextRenderer.DrawText(graphics, FaderText(track, fader), Font, valueBounds,
            SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
    }

    /// <summary>Der Reglerwert auf 0 bis 1 abgebildet: Lautstärke direkt, Pan von -1 bis 1, Tonhöhe von -12 bis +12 Halbtönen.</summary>
    private float GetFaderValue(int track, int fader)
    {
        var settings = _tracks[track];
        // Any fader other than volume and pan takes the pitch branch. Pan -0.5 maps to 0.25, and
        // pitch +5 maps to 17/24 ≈ 0.708.
        return fader switch
        {
            VolumeFader => settings.Volume,
            PanFader => (settings.Pan + 1f) / 2f,
            _ => (settings.Pitch + 12) / 24f,
        };
    }

    private void SetFaderValue(int track, int fader, float value)
    {
        var settings = _tracks[track];
        switch (fader)
        {
            case VolumeFader:
                settings.Volume = value;
                break;
            case PanFader:
                // Reverses the mapping from 0..1 back to -1..1.
                var pan = value * 2f - 1f;
                // Snaps to the centre within ±0.05. That covers 2.5% of the slide width on either
                // side of the middle, so slide value 0.52 (pan 0.04) becomes 0.
                settings.Pan = Math.Abs(pan) < 0.05f ? 0 : pan;
                break;
            case PitchFader:
                // Pitch is rounded to whole semitones: slide value 0.708 gives -12 + 17 = 5.
                settings.Pitch = (int)MathF.Round(-12 + value * 24f);
                break;
        }
    }

    /// <summary>
    /// The default values restored by a double click.
    /// </summary>
    private void ResetFader(int track, int fader)
    {
        var settings = _tracks[track];
        switch (fader)
        {
            case VolumeFader:
                settings.Volume = .8f;
                break;
            case PanFader:
                settings.Pan = 0;
                break;
            case PitchFader:
                settings.Pitch = 0;
                break;
        }
    }

    private string FaderText(int track, int fader)
    {
        var settings = _tracks[track];
        return fader switch
        {
            VolumeFader => ((int)MathF.Round(settings.Volume * 100f)).ToString(),
            PanFader => (int)MathF.Round(settings.Pan * 100f) switch
            {
                0 => Lng.T("M"),
                var percent when percent > 0 => $"R{percent}",
                var percent => $"L{-percent}",
            },
            _ => settings.Pitch > 0 ? $"+{settings.Pitch}" : settings.Pitch.ToString(),
        };
    }

    private bool HitStep(Point point, out int track, out int step)
    {
        // The row comes from Y alone. The Y check below matters because a point just above the
        // header truncates toward zero and would look like row 0.
        track = (int)((point.Y - HeaderHeight) / RowHeight);
        step = -1;
        if (point.Y < HeaderHeight || track >= Project.TrackCount)
        {
            return false;
        }

        // A linear scan over the row's cells. Points in the gaps between cells hit nothing.
        for (var candidate = 0; candidate < _meter.Steps; candidate++)
        {
            if (StepRect(track, candidate).Contains(point))
            {
                step = candidate;
                return true;
            }
        }

        return false;
    }

    private bool HitFader(Point point, out int track, out int fader)
    {
        track = (int)((point.Y - HeaderHeight) / RowHeight);
        fader = -1;
        if (point.Y < HeaderHeight || track >= Project.TrackCount)
        {
            return false;
        }

        for (var candidate = 0; candidate < FaderCount; candidate++)
        {
            // The whole column counts, value text included, so clicking the number also starts a
            // drag.
            if (FaderColumn(track, candidate).Contains(point))
            {
                fader = candidate;
                return true;
            }
        }

        return false;
    }

    /// <summary>Die Fläche der Zählzeit über ihren ersten bis letzten Schritt, zu beiden Seiten etwas verbreitert.</summary>
    private RectangleF BeatSpan(int beat)
    {
        // Extends the span three units beyond the beat's outer cells. Between two beats the cells
        // are GroupGap + 2 * inset = 11 units apart at 100%, so 5 units in the middle belong to
        // neither beat.
        var (first, width) = _meter.StepsOfBeat(beat);
        var overshoot = LogicalToDeviceUnits(3);
        var left = StepRect(0, first).Left - overshoot;
        return new RectangleF(left, 0, StepRect(0, first + width - 1).Right + overshoot - left, HeaderHeight);
    }

    /// <summary>Das Band der Zählzeit im Kopf, oben und unten mit etwas Abstand.</summary>
    private RectangleF BeatBand(int beat)
    {
        // The header band covers exactly the beat's cells, kept three units clear of the header's
        // top and bottom.
        var (first, width) = _meter.StepsOfBeat(beat);
        var overshoot = LogicalToDeviceUnits(3);
        var left = StepRect(0, first).Left;
        return new RectangleF(left, overshoot, StepRect(0, first + width - 1).Right - left, HeaderHeight - LogicalToDeviceUnits(6));
    }

    private bool HitBeat(Point point, bool headerOnly, out int beat)
    {
        beat = -1;
        // With headerOnly, only header points count. Otherwise any Y at or below the top edge
        // works, since only X is checked: a beat drag can therefore target a beat over the grid
        // rows.
        if (point.Y < 0 || headerOnly && point.Y >= HeaderHeight)
        {
            return false;
        }

        for (var candidate = 0; candidate < _meter.BeatCount; candidate++)
        {
            var span = BeatSpan(candidate);
            if (point.X >= span.Left && point.X < span.Right)
            {
                beat = candidate;
                return true;
            }
        }

        return false;
    }

    private bool HitName(Point point, out int track)
    {
        track = (int)((point.Y - HeaderHeight) / RowHeight);
        // The name area runs from Padding8 to the grid for tracks with a sound. The switch inside
        // it is a child control and gets its own mouse events.
        return point.Y >= HeaderHeight && track < Project.TrackCount
            && point.X >= Padding8 && point.X < GridLeft && HasSound(track);
    }

    /// <summary>Der Hinweis zur Stelle unter dem Zeiger; während des Ziehens keiner.</summary>
    internal string? HintAt(Point point)
    {
        // No hints during a drag.
        if (_dragMode != DragMode.None)
        {
            return null;
        }

        if (HitName(point, out _))
        {
            return TrackNameHint;
        }

        // The beat header is checked before the caption, so where the two overlap near the first
        // step the beat hint wins.
        if (HitBeat(point, headerOnly: true, out _))
        {
            return BeatHint;
        }

        if (_patternName.Length > 0 && CaptionArea.Contains(point))
        {
            return CaptionHint;
        }

        // Fader hints depend on X only, so they also appear over the fader titles in the header.
        for (var fader = 0; fader < FaderCount; fader++)
        {
            var column = FaderColumn(0, fader);
            if (point.X >= column.Left && point.X < column.Right)
            {
                return FaderHints[fader];
            }
        }

        return HitStep(point, out _, out _) ? StepHint : null;
    }

    private void SetStep(int track, int step, StepLevel value)
    {
        // Skips unchanged cells, so dragging over cells that already hold the paint value raises
        // no further Edited events.
        if (_steps[track][step] == value)
        {
            return;
        }

        _steps[track][step] = value;
        // Rounded up and grown by one pixel to cover the anti-aliased rounded edge.
        Invalidate(Rectangle.Inflate(Rectangle.Ceiling(StepRect(track, step)), 1, 1));
        Edited?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Setzt den gezogenen Regler; mit Strg verschieben sich die Regler aller Spuren um denselben Betrag.</summary>
    private void DragFaderTo(int x)
    {
        var slide = FaderSlide(_dragTrack, _dragFader);
        // Converts the pointer X into a position along the slide, clamped to 0..1. Max(1) guards
        // against a zero-width slide.
        var value = Math.Clamp((x - slide.Left) / (float)Math.Max(1, slide.Width), 0f, 1f);

        if (_dragAll)
        {
            // The shift is measured from the dragged track's start value and clamped per track.
            // With starts of 0.9 and 0.5, a drag of +0.2 gives 1.0 and 0.7.
            var delta = value - _dragStart[_dragTrack];
            for (var track = 0; track < Project.TrackCount; track++)
            {
                SetFaderValue(track, _dragFader, Math.Clamp(_dragStart[track] + delta, 0f, 1f));
                Invalidate(FaderColumn(track, _dragFader));
            }
        }
        else
        {
            SetFaderValue(_dragTrack, _dragFader, value);
            Invalidate(FaderColumn(_dragTrack, _dragFader));
        }

        // Raised on every call, even when the pointer barely moved.
        Edited?.Invoke(this, EventArgs.Empty);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // Takes focus on any click.
        Focus();

        // A right click cycles a set step through Normal → Accent → Soft → Normal. An empty step
        // instead raises EmptyStepRightClicked with the original mouse arguments.
        if (e.Button == MouseButtons.Right && HitStep(e.Location, out var track, out var step))
        {
            // Ein leerer Schritt hat keine Stärke, die sich umschalten ließe.
            if (_steps[track][step] == StepLevel.Off)
            {
                EmptyStepRightClicked?.Invoke(this, e);
            }
            else
            {
                var next = _steps[track][step] switch
                {
                    StepLevel.Normal => StepLevel.Accent,
                    StepLevel.Accent => StepLevel.Soft,
                    StepLevel.Soft => StepLevel.Normal,
                    _ => StepLevel.Off,
                };
                SetStep(track, step, next);
            }
        }
        else if (e.Button == MouseButtons.Left)
        {
            // The beat header is tested first, so a header click never reaches the steps.
            if (HitBeat(e.Location, headerOnly: true, out var beat))
            {
                _dragMode = DragMode.Beat;
                _dragBeat = beat;
                _dropBeat = -1;
            }
            else if (HitStep(e.Location, out track, out step))
            {
                _dragMode = DragMode.Paint;
                // Toggles the first cell and remembers the result as the paint value for the whole
                // drag.
                _paintValue = _steps[track][step] == StepLevel.Off ? StepLevel.Normal : StepLevel.Off;
                SetStep(track, step, _paintValue);
            }
            else if (HitFader(e.Location, out track, out var fader))
            {
                // Ctrl applies to all tracks only for volume and pitch, never for pan.
                var all = fader != PanFader && (ModifierKeys & Keys.Control) != 0;

                // A double click resets the fader without entering a drag mode.
                if (e.Clicks == 2)
                {
                    for (var candidate = 0; candidate < Project.TrackCount; candidate++)
                    {
                        if (all || candidate == track)
                        {
                            ResetFader(candidate, fader);
                            Invalidate(FaderColumn(candidate, fader));
                        }
                    }

                    Edited?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // All tracks' start values are captured before the first DragFaderTo, so the
                    // click itself moves the knob to the pointer.
                    _dragMode = DragMode.Fader;
                    _dragTrack = track;
                    _dragFader = fader;
                    _dragAll = all;
                    for (var candidate = 0; candidate < Project.TrackCount; candidate++)
                    {
                        _dragStart[candidate] = GetFaderValue(candidate, fader);
                    }

                    DragFaderTo(e.X);
                }
            }
            else if (HitName(e.Location, out track))
            {
                // A left click on a name is reported on mouse down; a right click is reported on
                // mouse up.
                TrackNameClicked?.Invoke(this, new TrackNameEventArgs(track, e.Button, e.Location));
            }
        }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        // Only the cell under the pointer at each move event is painted.
        if (_dragMode == DragMode.Paint && HitStep(e.Location, out var track, out var step))
        {
            SetStep(track, step, _paintValue);
        }
        else if (_dragMode == DragMode.Fader)
        {
            DragFaderTo(e.X);
        }
        else if (_dragMode == DragMode.Beat)
        {
            // Nur über einer anderen Zählzeit zielt das Ziehen, sonst gibt es keine Zielmarkierung.
            var target = HitBeat(e.Location, headerOnly: false, out var beat) && beat != _dragBeat ? beat : -1;
            // Repaints only when the target beat changes.
            if (target != _dropBeat)
            {
                _dropBeat = target;
                Invalidate();
            }
        }

        // && binds tighter than ||. The hand shows when idle over a name or the beat header, and
        // also whenever a drop target is set.
        var cursor = _dragMode == DragMode.None
                     && (HitName(e.Location, out _) || HitBeat(e.Location, headerOnly: true, out _))
                     || _dropBeat >= 0
            ? Cursors.Hand
            : Cursors.Default;
        if (Cursor != cursor)
        {
            Cursor = cursor;
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // Must run before EndEdit, which would otherwise clear the source and target beats first.
        if (_dragMode == DragMode.Beat)
        {
            DropBeat(e.Location);
        }

        // Raises EditCompleted if a drag mode is still active.
        EndEdit();

        if (e.Button == MouseButtons.Right && HitName(e.Location, out var track))
        {
            TrackNameClicked?.Invoke(this, new TrackNameEventArgs(track, e.Button, e.Location));
        }
        else if (e.Button == MouseButtons.Right && HitBeat(e.Location, headerOnly: true, out var beat))
        {
            // The beat is marked before the menu request, which carries the same beat as both
            // source and target.
            SelectedBeat = beat;
            BeatMenuRequested?.Invoke(this, new BeatEventArgs(beat, beat, e.Location));
        }
    }

    protected override void OnMouseCaptureChanged(EventArgs e)
    {
        base.OnMouseCaptureChanged(e);
        // When capture is lost during a drag, the drag ends here. After a normal mouse up the mode
        // is already None, so this call does nothing.
        EndEdit();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        PlaceSwitches();
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        PlaceSwitches();
    }

    /// <summary>Setzt die Spurschalter unter die Namen; eine Spur ohne Klang zeigt keinen Schalter.</summary>
    private void PlaceSwitches()
    {
        for (var track = 0; track < Project.TrackCount; track++)
        {
            var control = _trackSwitches[track];
            // The left edge is set so the drawn part of the switch ends Padding8 before the grid,
            // while the bounds use the wider SwitchWidth.
            var left = GridLeft - Padding8 - LogicalToDeviceUnits(SwitchDrawnWidth);
            control.Bounds = new Rectangle(left, NameTop(track) + Font.Height + SwitchGap, LogicalToDeviceUnits(SwitchWidth), SwitchHeight);
            // Recomputed on every layout, so a rebind that removes a track's sound hides its
            // switch.
            control.Visible = HasSound(track);
            control.AccessibleName = _trackNames[track];
        }

        ColorSwitches();
    }

    /// <summary>Die Schalter übernehmen den Hintergrund der Fläche, auch beim Taktflash.</summary>
    private void ColorSwitches()
    {
        // Matches the background OnPaint uses: the flash colour, otherwise the system control
        // colour in dark mode, otherwise BackColor.
        var color = _barFlash ? BarFlashColor : Dark ? SystemColors.Control : BackColor;
        foreach (var control in _trackSwitches)
        {
            // Only writes when the colour differs, to avoid needless repaints of the switches.
            if (control.BackColor != color)
            {
                control.BackColor = color;
            }
        }
    }

    private void SyncSwitches()
    {
        // The guard keeps these programmatic Checked writes from being treated as user clicks.
        _syncingSwitches = true;
        for (var track = 0; track < Project.TrackCount; track++)
        {
            _trackSwitches[track].Checked = !_tracks[track].Muted;
        }

        _syncingSwitches = false;
    }

    /// <summary>Strg: Nur diese Spur spielt, noch einmal: wieder alle; sonst schaltet der Schalter nur seine eigene Spur.</summary>
    private void TrackSwitch_CheckedChanged(object? sender, EventArgs e)
    {
        // Ignores programmatic changes and any sender that is not one of the tagged switches.
        if (_syncingSwitches || sender is not CheckBox checkBox || checkBox.Tag is not int track)
        {
            return;
        }

        if ((ModifierKeys & Keys.Control) != 0)
        {
            // Solo is true when any other track with a sound is audible. Then every other track is
            // muted and this one unmuted. Otherwise every track is unmuted, which undoes an
            // earlier solo.
            var solo = false;
            for (var candidate = 0; candidate < Project.TrackCount; candidate++)
            {
                solo |= candidate != track && HasSound(candidate) && !_tracks[candidate].Muted;
            }

            for (var candidate = 0; candidate < Project.TrackCount; candidate++)
            {
                _tracks[candidate].Muted = solo && candidate != track;
            }

            // Overwrites the clicked switch's own toggled state with the result of the solo logic.
            SyncSwitches();
        }
        else
        {
            _tracks[track].Muted = !checkBox.Checked;
        }

        // A full repaint is needed because names and cells of every affected track change colour.
        Invalidate();
        Edited?.Invoke(this, EventArgs.Empty);
    }

    private void EndEdit()
    {
        // Clears the beat drag state and its marks. If the mode was reset here, as on capture loss
        // during a beat drag, EditCompleted is not raised.
        if (_dragBeat >= 0 || _dropBeat >= 0)
        {
            _dragBeat = -1;
            _dropBeat = -1;
            _dragMode = DragMode.None;
            Invalidate();
        }

        // Reached after a completed beat copy, since DropBeat leaves the Beat mode set in that
        // case, and after paint and fader drags.
        if (_dragMode != DragMode.None)
        {
            _dragMode = DragMode.None;
            EditCompleted?.Invoke(this, EventArgs.Empty);
        }
    }

    private void DropBeat(Point location)
    {
        // Both indices are read before being cleared.
        var source = _dragBeat;
        var target = _dropBeat;
        _dragBeat = -1;
        _dropBeat = -1;

        if (target >= 0)
        {
            // Die Quelle wird aufs Ziel kopiert, die Markierung wandert zum Ziel.
            PasteBeat(target, CopyBeat(source));
            // The field is set directly; the Invalidate at the end covers the repaint.
            _selectedBeat = target;
            BeatCopied?.Invoke(this, new BeatEventArgs(source, target, location));
        }
        else
        {
            // Noch ein Klick auf dieselbe Zählzeit hebt die Auswahl auf.
            if (HitBeat(location, headerOnly: true, out var beat) && beat == source)
            {
                // Releasing over the same beat toggles the selection: an unmarked beat becomes
                // marked, and a marked one is cleared.
                _selectedBeat = _selectedBeat == source ? -1 : source;
            }

            // Setting the mode to None here means EndEdit raises no EditCompleted for a plain
            // click.
            _dragMode = DragMode.None;
        }

        Invalidate();
    }

    /// <summary>Kopiert die Schritte einer Zählzeit aus allen Spuren in einen Block.</summary>
    internal StepLevel[][] CopyBeat(int beat)
    {
        var (first, width) = _meter.StepsOfBeat(beat);
        var block = new StepLevel[Project.TrackCount][];
        for (var track = 0; track < Project.TrackCount; track++)
        {
            // Copies the slice, so the block no longer depends on the bound steps.
            block[track] = _steps[track].AsSpan(first, width).ToArray();
        }

        return block;
    }

    /// <summary>Felder, die im Block fehlen, gelten als Aus.</summary>
    internal void PasteBeat(int beat, StepLevel[][] source)
    {
        // Edited is raised only if at least one cell actually changed.
        if (WriteBeat(beat, source))
        {
            BeatsChanged();
        }
    }

    /// <summary>Kopiert eine Zählzeit auf alle anderen Zählzeiten.</summary>
    internal void FillBeats(int beat)
    {
        // The source is copied first, so writes to other beats cannot alter it.
        var source = CopyBeat(beat);
        var changed = false;
        for (var target = 0; target < _meter.BeatCount; target++)
        {
            // The && skips the source beat. Beats of a different width get the block truncated or
            // padded with Off by WriteBeat.
            changed |= target != beat && WriteBeat(target, source);
        }

        if (changed)
        {
            BeatsChanged();
        }
    }

    /// <summary>
    /// Pastes a freshly created empty block through PasteBeat, so Edited fires only if the beat
    /// held any set steps.
    /// </summary>
    internal void ClearBeat(int beat) => PasteBeat(beat, Project.CreateEmptySteps());

    private bool WriteBeat(int beat, StepLevel[][] source)
    {
        var (first, width) = _meter.StepsOfBeat(beat);
        var changed = false;
        for (var track = 0; track < Project.TrackCount; track++)
        {
            for (var offset = 0; offset < width; offset++)
            {
                // Rows in the block shorter than the beat are padded with Off.
                var value = offset < source[track].Length ? source[track][offset] : StepLevel.Off;
                changed |= _steps[track][first + offset] != value;
                _steps[track][first + offset] = value;
            }
        }

        return changed;
    }

    private void BeatsChanged()
    {
        // A full repaint, because a beat spans every track row.
        Invalidate();
        Edited?.Invoke(this, EventArgs.Empty);
    }

    private enum DragMode { None, Paint, Fader, Beat }
}
