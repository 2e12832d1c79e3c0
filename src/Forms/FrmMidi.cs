/*
 * Lets the user pick up to MidiImport.MaxBars bars of an imported MIDI groove and previews the
 * selected bar as a step grid per track. The constructor fills the checked list with the suggested
 * bars while _filling mutes the check handlers. FrmMidi_Shown clears the flag, selects the first
 * checked bar and writes the choice line. ItemCheck and ItemChecked together enforce the limit,
 * ShowChoice refreshes the status line and the Import button, and Chosen hands the checked bars to
 * the caller in bar-number order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Drums4me.Classes;

namespace Drums4me.Forms;

public partial class FrmMidi : Form
{
    private readonly MidiImport _midi;
    private readonly string[] _trackNames;
    /// <summary>
    /// True while code sets check states itself, during the initial fill or when taking back an
    /// excess check; both check handlers return early then.
    /// </summary>
    private bool _filling;

    internal FrmMidi(MidiImport midi, DrumKit kit)
    {
        InitializeComponent();
        Lng.Apply(this);

        _midi = midi;
        _trackNames = kit.TrackNames;

        labelInfo.Text = Summary();
        labelMapping.Text = MappingText(kit.Name);

        // Set before adding items so the Checked initializers below run neither the limit handlers
        // nor ShowChoice; it is cleared only in FrmMidi_Shown.
        _filling = true;
        var suggested = midi.Suggested;
        foreach (var bar in midi.Bars)
        {
            listBars.Items.Add(new ListViewItem(new[]
            {
                string.Format(Lng.T("Takt {0}"), bar.Number),
                bar.Meter.Name,
                bar.Count + "×"
            })
            {
                Tag = bar,
                Checked = suggested.Contains(bar)
            });
        }
    }

    private void FrmMidi_Shown(object sender, EventArgs e)
    {
        _filling = false;
        // Expects Suggested to have checked at least one bar; selecting it repaints the preview
        // through SelectedIndexChanged.
        var first = listBars.CheckedItems[0];
        first.Selected = true;
        first.Focused = true;
        first.EnsureVisible();
        ShowChoice();
    }

    /// <summary>
    /// Ordered by bar number, not by the order in which the boxes were ticked.
    /// </summary>
    internal IReadOnlyList<MidiBar> Chosen => listBars.CheckedItems.Cast<ListViewItem>()
        .Select(item => (MidiBar)item.Tag!).OrderBy(bar => bar.Number).ToList();

    private string Summary()
    {
        // The total of repeats over all bars, set against Bars.Count distinct ones: counts 4, 2
        // and 2 give "8 Takte" and "3 davon verschieden".
        var sounded = _midi.Bars.Sum(bar => bar.Count);
        var span = sounded == 1 ? Lng.T("1 Takt") : string.Format(Lng.T("{0} Takte"), sounded);
        var info = string.Format(Lng.T("„{0}“: {1} BPM, {2} mit Schlagzeug, {3} davon verschieden."),
            _midi.Name, _midi.Bpm, span, _midi.Bars.Count);
        if (_midi.Swing == SwingFeel.Eighths)
            info += " " + Lng.T("Der Groove ist triolisch gespielt, deshalb wird Swing-Achtel eingeschaltet.");
        return info + " " + Lng.T("Wähle bis zu vier Takte, sie werden zu den Patterns 1 bis 4 eines neuen Projekts.");
    }

    private string MappingText(string kitName)
    {
        // Mappings with a track are grouped per track name, so two instruments on one track read
        // "Track: A, B"; those without a track go on a second line.
        var tracks = _midi.Mappings.Where(map => map.Track != null)
            .GroupBy(map => map.Track!)
            .Select(track => track.Key + ": " + string.Join(", ", track.Select(map => map.Instrument)));
        var text = string.Format(Lng.T("Spuren von „{0}“:"), kitName) + " " + string.Join(" · ", tracks);
        var unused = _midi.Mappings.Where(map => map.Track == null).Select(map => map.Instrument).ToList();
        if (unused.Count > 0)
            text += "\n" + Lng.T("Nicht übernommen, weil das Kit dafür keine Spur hat:") + " " + string.Join(", ", unused);
        return text;
    }

    private void ListBars_ItemCheck(object? sender, ItemCheckEventArgs e)
    {
        // ItemCheck fires before the change, so CheckedItems does not yet include this item; with
        // MaxBars already checked, a further check is turned back to Unchecked here.
        if (_filling || e.NewValue != CheckState.Checked ||
            listBars.CheckedItems.Count < MidiImport.MaxBars)
            return;
        e.NewValue = CheckState.Unchecked;
        labelChoice.Text = Lng.T("Mehr als vier Takte passen nicht in ein Projekt. Nimm zuerst bei einem anderen das Häkchen weg.");
        labelChoice.ForeColor = Theme.Error;
    }

    /// <summary>
    /// Mono's ListView ignores ItemCheck's NewValue, so a fifth check that got through is taken
    /// back here; ItemCheck's message stays.
    /// </summary>
    private void ListBars_ItemChecked(object? sender, ItemCheckedEventArgs e)
    {
        if (_filling)
            return;
        if (listBars.CheckedItems.Count <= MidiImport.MaxBars)
        {
            ShowChoice();
            return;
        }
        // Unchecks under _filling so the events this raises return early, and labelChoice keeps
        // ItemCheck's error text instead of being reset by ShowChoice.
        _filling = true;
        e.Item.Checked = false;
        _filling = false;
    }

    private void ListBars_SelectedIndexChanged(object? sender, EventArgs e) => panelPreview.Invalidate();

    private void ShowChoice()
    {
        var chosen = Chosen;
        var sounded = chosen.Sum(bar => bar.Count);
        var info = string.Format(Lng.T("Gewählt: {0} von höchstens {1}."), chosen.Count, MidiImport.MaxBars);
        // Says either that the chosen bars can reproduce the file's order, or, when bars are left
        // out, how many sounded bars they cover: chosen counts 4 and 2 out of a total of 8 read "6
        // der 8".
        if (chosen.Count > 0 && _midi.CanFollowFile(chosen))
            info += " " + Lng.T("Die Abfolge spielt die Takte so wie die Datei.");
        else if (chosen.Count > 0 && _midi.Bars.Count > chosen.Count)
            info += " " + string.Format(Lng.T("Sie decken {0} der {1} Takte mit Schlagzeug ab."),
                sounded, _midi.Bars.Sum(bar => bar.Count));

        labelChoice.Text = info;
        // Resets the error colour that ListBars_ItemCheck may have set.
        labelChoice.ForeColor = SystemColors.ControlText;
        buttonImport.Enabled = chosen.Count > 0;
    }

    private void PanelPreview_Paint(object? sender, PaintEventArgs e)
    {
        // MultiSelect is off, so index 0 is the only selected item.
        if (listBars.SelectedItems.Count == 0 ||
            listBars.SelectedItems[0].Tag is not MidiBar bar)
            return;

        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        var nameWidth = LogicalToDeviceUnits(92);
        var gap = LogicalToDeviceUnits(5);
        // Eight equal rows fill the panel height.
        var rowHeight = panelPreview.ClientSize.Height / 8f;
        // The width left after the name column and one gap per beat boundary is split over all
        // steps: 396 px, 92 px of names and 4 beats of 16 steps at 96 DPI give (396 - 92 - 15) /
        // 16 ≈ 18 px per cell.
        var cell = (panelPreview.ClientSize.Width - nameWidth - (bar.Meter.BeatCount - 1) * gap) /
                   (float)bar.Meter.Steps;

        using var off = new SolidBrush(CellOff);
        using var on = new SolidBrush(CellOn);
        // 1.5 logical pixels wide, scaled to the DPI.
        using var accentPen = new Pen(Color.White, LogicalToDeviceUnits(3) / 2f);
        for (var track = 0; track < Project.TrackCount; track++)
        {
            var top = track * rowHeight;
            // The track name is greyed when this bar has no non-Off step on it.
            var used = bar.Steps[track].Any(level => level != StepLevel.Off);
            TextRenderer.DrawText(e.Graphics, _trackNames[track], Font,
                new Rectangle(0, (int)top, nameWidth, (int)rowHeight),
                used ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

            for (var step = 0; step < bar.Meter.Steps; step++)
            {
                // BeatOf[step] adds one gap per beat already passed, and the 1 px inset on each
                // side separates neighbouring cells.
                var cellRect = new RectangleF(nameWidth + step * cell + bar.Meter.BeatOf[step] * gap + 1,
                    top + 1, cell - 2, rowHeight - 2);
                var level = bar.Steps[track][step];
                g.FillRectangle(level is StepLevel.Normal or StepLevel.Accent ? on : off, cellRect);
                // Soft shows an off cell with a smaller on square, shrunk by 27% of the cell on
                // each side; Accent shows a filled cell with a white chevron.
                if (level == StepLevel.Soft)
                    g.FillRectangle(on, RectangleF.Inflate(cellRect, -cellRect.Width * 0.27f, -cellRect.Height * 0.27f));
                else if (level == StepLevel.Accent)
                {
                    // The chevron is mark wide and 2 × mark high, centred in the cell.
                    var mark = Math.Min(cellRect.Width, cellRect.Height) * 0.3f;
                    var cx = cellRect.Left + (cellRect.Width - mark) / 2f;
                    var cy = cellRect.Top + cellRect.Height / 2f;
                    g.DrawLines(accentPen,
                    [
                        new PointF(cx, cy - mark), new PointF(cx + mark, cy), new PointF(cx, cy + mark)
                    ]);
                }
            }
        }
    }
}
