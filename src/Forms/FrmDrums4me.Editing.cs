/*
 * Handles the main window's editing controls and keeps the project, the playback engine, the step
 * grid and the undo history in step. Each user edit writes into _project and then calls
 * ProjectEdited, which pushes the new state to the engine, recomputes the unsaved flag against the
 * last saved project and records a history entry. While code fills controls from the project, the
 * _updatingUi flag is set, so the change handlers those writes raise leave the project and history
 * alone. Copy and paste go through the single _clip field, which holds either a whole pattern or
 * one beat, and the paste paths check which kind it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Drums4me.Classes;
using Drums4me.Controls;

namespace Drums4me.Forms;

public partial class FrmDrums4me : Form, IMessageFilter
{
    /// <summary>Schreibt alle Kopfangaben neu und bindet sie an die vorhandenen Zeilen.</summary>
    private void BindGrid()
    {
        stepGrid.Bind(_kit.TrackNames, _project.Tracks, _project.ActiveSteps, _project.ActiveMeter);
        UpdatePatternCaption();

        // The previous flag value is restored instead of false, so a caller that set _updatingUi
        // itself keeps its suppression after this returns.
        bool wasUpdating = _updatingUi;
        _updatingUi = true;
        // Without the flag, this assignment would run ComboMeter_SelectedIndexChanged and record a
        // meter edit that the user never made.
        comboMeter.SelectedItem = _project.ActiveMeter;
        _updatingUi = wasUpdating;
    }

    /// <summary>Nennt das angezeigte Pattern, bei laufender Sequenz zusätzlich die Position darin.</summary>
    private void UpdatePatternCaption()
    {
        int length = _project.ActiveSequence.Length;
        // -1 means nothing is playing, which leaves the position text empty.
        int active = _output == null ? -1 : _engine.CurrentSequenceIndex;
        // For example, index 2 in a five-entry sequence gives "3/5"; an index outside 0..length-1
        // shows no position.
        string position = _sequenceActive && active >= 0 && active < length
            ? $"{active + 1}/{length}" : string.Empty;

        // During a silent bar the caption reads the localized "Pause" instead of the pattern
        // number.
        bool playingSilence = _output != null && _engine.IsSilentBar;
        stepGrid.SetPatternCaption(
            playingSilence ? Lng.T("Pause") : $"Pattern {_project.ActivePattern + 1}", position);
    }

    private void ComboMeter_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_updatingUi)
        {
            return;
        }

        if (comboMeter.SelectedItem is Meter meter)
        {
            // The meter belongs to the active pattern, and the grid is rebound so it picks up the
            // new ActiveMeter.
            _project.Patterns[_project.ActivePattern].MeterName = meter.Name;
            BindGrid();
            ProjectEdited();
        }
    }

    /// <summary>Hält Auswahl und Taktart einstweilen fest, solange die Maschine die Muster abwickelt.</summary>
    private void UpdatePatternButtons()
    {
        // The pattern buttons and the meter box are locked only while output is running and a
        // sequence is active; otherwise they stay usable.
        bool editable = _output == null || !_sequenceActive;
        foreach (RadioButton radio in PatternButtons)
        {
            radio.Enabled = editable;
        }
        comboMeter.Enabled = editable;
    }

    private void NumericTempo_ValueChanged(object? sender, EventArgs e)
    {
        if (!_updatingUi)
        {
            // The key "tempo" is passed to the history with each tempo edit; most other edits pass
            // none.
            _project.Bpm = (int)numericTempo.Value;
            ProjectEdited("tempo");
        }
    }

    /// <summary>Im Tempo-Dialog ermitteltes Tempo übernehmen.</summary>
    private void ButtonTap_Click(object? sender, EventArgs e)
    {
        StopPlayback();
        StopPreview();

        using FrmTempo dialog = new FrmTempo();
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            // Setting Value raises ValueChanged, so the tempo is stored and recorded through
            // NumericTempo_ValueChanged. The tapped tempo must lie within the control's Minimum
            // and Maximum, or NumericUpDown throws.
            numericTempo.Value = dialog.Bpm;
        }
    }

    /// <summary>Zeichnet das Tempo-Zeichen vergrößert und darunter das Wort, beide waagrecht mittig.</summary>
    private void ButtonTap_Paint(object? sender, PaintEventArgs e)
    {
        // The sign is drawn in the button's font family, scaled up by TapSignScale.
        using var sign = new Font(buttonTap.Font.FontFamily, buttonTap.Font.SizeInPoints * TapSignScale);

        // Beide Zeilen zusammen senkrecht mittig setzen.
        Size signSize = TextRenderer.MeasureText(e.Graphics, TapSign, sign, Size.Empty,
            TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter);
        Size wordSize = TextRenderer.MeasureText(e.Graphics, TapWord, buttonTap.Font, Size.Empty,
            TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter);
        // Example: a 60 px button with a 30 px sign and a 14 px word gives start 8, so the word's
        // top sits at 38.
        int start = (buttonTap.Height - signSize.Height - wordSize.Height) / 2;

        // A disabled button draws both lines in the system's gray text color.
        Color ink = buttonTap.Enabled ? buttonTap.ForeColor : SystemColors.GrayText;
        TextRenderer.DrawText(e.Graphics, TapSign, sign, new Rectangle(0, start, buttonTap.Width, signSize.Height),
            ink, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter);
        TextRenderer.DrawText(e.Graphics, TapWord, buttonTap.Font,
            new Rectangle(0, start + signSize.Height, buttonTap.Width, wordSize.Height),
            ink, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter);
    }

    private void RadioSwing_CheckedChanged(object? sender, EventArgs e)
    {
        // Each swing radio raises CheckedChanged both when it is checked and when it is unchecked;
        // only the newly checked one records the change, so a switch counts as one edit.
        if (!_updatingUi && sender is RadioButton radio && radio.Checked)
        {
            // Sixteenths is checked first, then eighths; if neither is checked, the feel is
            // straight.
            _project.Swing = radioSwingSixteenths.Checked ? SwingFeel.Sixteenths
                : radioSwingEighths.Checked ? SwingFeel.Eighths : SwingFeel.Straight;
            ProjectEdited();
        }
    }

    private void ComboKit_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_updatingUi)
        {
            return;
        }

        if (comboKit.SelectedItem is DrumKit kit)
        {
            // UseKit runs before BindGrid so the grid binds the new kit's track names.
            UseKit(kit);
            _project.KitName = kit.Name;
            BindGrid();
            ProjectEdited();
        }
    }

    private void RadioPattern_CheckedChanged(object? sender, EventArgs e)
    {
        if (_updatingUi || sender is not RadioButton radio || !radio.Checked)
        {
            return;
        }

        // A button's place in PatternButtons, 0 to 3, is the pattern number.
        _project.ActivatePattern(Array.IndexOf(PatternButtons, radio));
        BindGrid();
        ProjectEdited();
    }

    private void CheckBoxSequence_CheckedChanged(object? sender, EventArgs e)
    {
        // The field's enabled state follows the box even while the UI is being filled from the
        // project.
        textBoxSequence.Enabled = checkBoxSequence.Checked;
        if (_updatingUi)
        {
            return;
        }

        _project.SequenceEnabled = checkBoxSequence.Checked;
        _project.PrepareSequencePatterns();
        ProjectEdited();

        // An empty field gets focus at once, so a freshly enabled sequence can be typed in
        // directly.
        if (checkBoxSequence.Checked && textBoxSequence.TextLength == 0)
        {
            textBoxSequence.Focus();
        }
    }

    private void CheckBoxRepeat_CheckedChanged(object? sender, EventArgs e)
    {
        if (!_updatingUi)
        {
            _project.SequenceRepeat = checkBoxRepeat.Checked;
            ProjectEdited();
        }
    }

    /// <summary>Übernimmt jede gültige Eingabe sofort, ungültige markiert das Feld.</summary>
    private void TextBoxSequence_TextChanged(object? sender, EventArgs e)
    {
        // Invalid text leaves _project.Sequence untouched; it only turns the field red and sets
        // the status error.
        bool valid = Project.TryParseSequence(textBoxSequence.Text, out int[] sequence);
        textBoxSequence.ForeColor = valid ? SystemColors.WindowText : Theme.Error;
        _statusError = valid ? null : SequenceError;
        UpdateStatusHint();

        if (valid && !_updatingUi)
        {
            // The project stores the reformatted sequence, not the raw typed text;
            // ShowSequenceText later shows that form in the field.
            _project.Sequence = Project.FormatSequence(sequence);
            _project.PrepareSequencePatterns();
            ProjectEdited("sequence");
        }
    }

    /// <summary>Wer fertig tippt, sieht auf einen Blick den erkannten Ablauf.</summary>
    private void TextBoxSequence_Leave(object? sender, EventArgs e) => ShowSequenceText();

    /// <summary>Zeigt die Abfolge in der Schreibweise des Projekts.</summary>
    private void ShowSequenceText()
    {
        // Setting Text raises TextChanged; with the flag set it only revalidates and recolors and
        // writes nothing back.
        _updatingUi = true;
        textBoxSequence.Text = _project.Sequence;
        _updatingUi = false;
    }

    private void StepGrid_Edited(object? sender, EventArgs e)
    {
        // While the grid is still being dragged, ProjectEdited skips the history, so a long stroke
        // does not leave one entry per cell.
        ProjectEdited();
    }

    private void StepGrid_EditCompleted(object? sender, EventArgs e)
    {
        // When the stroke ends, its final state is committed as a single history entry.
        CommitHistory();
    }

    private void ButtonClearPattern_Click(object? sender, EventArgs e)
    {
        // The rows of the active pattern are cleared in place, and the grid is then repainted.
        foreach (StepLevel[] row in _project.ActiveSteps)
        {
            Array.Clear(row);
        }
        stepGrid.Invalidate();
        ProjectEdited();
        ShowNotice(Lng.T("Pattern geleert. Strg+Z holt es zurück."));
    }

    /// <summary>Strg+C nach Art des Rasters: die markierte Zählzeit, sonst das ganze Pattern.</summary>
    private void CopySelection()
    {
        // A negative SelectedBeat means no beat is marked.
        if (stepGrid.SelectedBeat >= 0)
        {
            CopyBeat(stepGrid.SelectedBeat);
        }
        else
        {
            CopyPattern(_project.ActivePattern);
        }
    }

    /// <summary>Strg+V nach Art des Inhalts: eine Zählzeit braucht eine markierte Zählzeit als Ziel.</summary>
    private void PasteClip()
    {
        switch (_clip)
        {
            case PatternClip clip:
                // A pattern clip always goes into the active pattern, with no selection needed.
                PastePattern(_project.ActivePattern, clip);
                break;
            case BeatClip:
                if (stepGrid.SelectedBeat >= 0)
                {
                    PasteBeat(stepGrid.SelectedBeat);
                }
                else
                {
                    ShowNotice(Lng.T("Markiere zuerst die Zählzeit, in die eingefügt werden soll: Klick auf ihre Zahl über dem Raster."));
                }
                break;
            default:
                ShowNotice(Lng.T("Noch nichts kopiert. Strg+C kopiert die markierte Zählzeit, sonst das Pattern."));
                break;
        }
    }

    /// <summary>Kopie der Schritte und der Taktart eines Patterns.</summary>
    private PatternClip ClipOf(int index)
    {
        Pattern pattern = _project.Patterns[index];
        // Clone gives each row its own array, so later writes into the pattern's rows leave the
        // clip unchanged. The source index is kept only for the notice text.
        return new PatternClip(pattern.Steps.Select(row => (StepLevel[])row.Clone()).ToArray(),
            pattern.MeterName, index);
    }

    private void CopyPattern(int index)
    {
        _clip = ClipOf(index);
        ShowNotice(string.Format(Lng.T("Pattern {0} kopiert. Einfügen: Strg+V oder Rechtsklick auf ein Pattern."), index + 1));
    }

    private void PastePattern(int target, PatternClip clip)
    {
        Pattern pattern = _project.Patterns[target];
        for (int track = 0; track < Project.TrackCount; track++)
        {
            // Copies 24 steps per track into the pattern's existing arrays, so every row on both
            // sides must hold at least 24 entries. The clip keeps its own arrays and can be pasted
            // again.
            System.Array.Copy(clip.Steps[track], pattern.Steps[track], 24);
        }
        pattern.MeterName = clip.MeterName;
        // Marks the target as in use, the same as ClearPattern does.
        pattern.Used = true;

        ShowPattern(target);
        ProjectEdited();
        ShowNotice(string.Format(Lng.T("Pattern {0} nach Pattern {1} kopiert. Strg+Z holt den alten Inhalt zurück."),
            clip.Source + 1, target + 1));
    }

    /// <summary>Leert ein Pattern und nimmt es in Gebrauch.</summary>
    private void ClearPattern(int index)
    {
        Pattern pattern = _project.Patterns[index];
        foreach (StepLevel[] row in pattern.Steps)
        {
            Array.Clear(row);
        }
        pattern.Used = true;
        stepGrid.Invalidate();
        ProjectEdited();
        ShowNotice(string.Format(Lng.T("Pattern {0} geleert. Strg+Z holt es zurück."), index + 1));
    }

    private void PatternMenu_Opening(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // A menu opened anywhere other than a pattern button gives -1, because IndexOf finds no
        // null, and the menu is then cancelled. The index is kept for the item handlers.
        _menuPattern = Array.IndexOf(PatternButtons, patternMenu.SourceControl as RadioButton);
        // Only a pattern clip can be pasted here; a beat clip leaves the item disabled.
        pastePatternToolStripMenuItem.Enabled = _clip is PatternClip;
        e.Cancel = _menuPattern < 0;
    }

    private void CopyPatternToolStripMenuItem_Click(object? sender, EventArgs e) => CopyPattern(_menuPattern);

    private void PastePatternToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        if (_clip is PatternClip clip)
        {
            PastePattern(_menuPattern, clip);
        }
    }

    private void ClearPatternToolStripMenuItem_Click(object? sender, EventArgs e) => ClearPattern(_menuPattern);

    private void RadioPattern_MouseDown(object? sender, MouseEventArgs e)
    {
        // linkes Ziehen kopiert das Pattern auf ein anderes
        if (e.Button != MouseButtons.Left || sender is not RadioButton radio)
        {
            return;
        }

        // Only remembers the start; a drag begins once the mouse moves past the system drag
        // threshold.
        _dragPattern = Array.IndexOf(PatternButtons, radio);
        _dragPatternStart = e.Location;
        _draggingPattern = false;
    }

    private void RadioPattern_MouseMove(object? sender, MouseEventArgs e)
    {
        if (_dragPattern < 0 || sender is not RadioButton radio)
        {
            return;
        }

        // The button captures the mouse while it is pressed, so a lost capture means the press
        // ended somewhere the button did not see.
        if (!radio.Capture)
        {
            // wer die Maustaste außerhalb des Fensters losgelassen hat, lässt eine hängende Aufnahme los
            EndPatternDrag(radio);
            return;
        }

        Size minimum = SystemInformation.DragSize;
        // The |= keeps the drag going even if the mouse moves back inside the threshold. For
        // example, with a 4×4 drag size, moving 5 px to the right starts it.
        _draggingPattern |= Math.Abs(e.X - _dragPatternStart.X) > minimum.Width
                            || Math.Abs(e.Y - _dragPatternStart.Y) > minimum.Height;
        if (_draggingPattern)
        {
            int target = PatternButtonAt(radio, e.Location);
            // The hand cursor shows only over a different pattern button; the source itself or
            // empty space shows the No cursor.
            radio.Cursor = target >= 0 && target != _dragPattern ? Cursors.Hand : Cursors.No;
        }
    }

    private void RadioPattern_MouseUp(object? sender, MouseEventArgs e)
    {
        if (_dragPattern < 0 || sender is not RadioButton radio)
        {
            return;
        }

        int source = _dragPattern;
        // A plain click never passed the threshold, so it gives -1 and copies nothing; selecting
        // the pattern is left to CheckedChanged.
        int target = _draggingPattern ? PatternButtonAt(radio, e.Location) : -1;
        EndPatternDrag(radio);

        if (target >= 0 && target != source)
        {
            // A fresh clip of the source is pasted, so a drag leaves the clipboard _clip
            // unchanged.
            PastePattern(target, ClipOf(source));
        }
    }

    /// <summary>Aufnahme wieder freigeben, auch wenn die Taste außerhalb des Fensters losgelassen wurde.</summary>
    private void EndPatternDrag(RadioButton radio)
    {
        _dragPattern = -1;
        _draggingPattern = false;
        radio.Cursor = Cursors.Default;
    }

    /// <summary>Nummer der Pattern-Taste unter dem Punkt, -1 wenn dort keine liegt.</summary>
    private int PatternButtonAt(Control origin, Point location) =>
        Array.IndexOf(PatternButtons, groupPattern.GetChildAtPoint(groupPattern.PointToClient(origin.PointToScreen(location))) as RadioButton);

    /// <summary>Öffnet das Menü der angeklickten Zählzeit.</summary>
    private void StepGrid_BeatMenuRequested(object? sender, BeatEventArgs e)
    {
        // The beat is kept so the menu item handlers act on the beat that was clicked.
        _menuBeat = e.Beat;
        pasteBeatToolStripMenuItem.Enabled = _clip is BeatClip;
        beatMenu.Show(stepGrid, e.Location);   // Anker liegt in Rasterkoordinaten
    }

    /// <summary>Meldet eine im Raster kopierte Zählzeit.</summary>
    private void StepGrid_BeatCopied(object? sender, BeatEventArgs e)
    {
        ShowNotice(string.Format(Lng.T("Zählzeit {0} nach Zählzeit {1} kopiert. Strg+Z holt den alten Inhalt zurück."),
            e.Beat + 1, e.Target + 1));
    }

    private void CopyBeat(int beat)
    {
        // The grid supplies the beat's steps, and the beat number is kept for the paste notice.
        _clip = new BeatClip(stepGrid.CopyBeat(beat), beat);
        ShowNotice(string.Format(Lng.T("Zählzeit {0} kopiert. Einfügen: andere Zählzeit markieren, dann Strg+V oder Rechtsklick."), beat + 1));
    }

    private void PasteBeat(int beat)
    {
        if (_clip is BeatClip clip)
        {
            stepGrid.PasteBeat(beat, clip.Steps);
            ShowNotice(string.Format(Lng.T("Zählzeit {0} nach Zählzeit {1} kopiert. Strg+Z holt den alten Inhalt zurück."),
                clip.Source + 1, beat + 1));
        }
    }

    private void CopyBeatToolStripMenuItem_Click(object? sender, EventArgs e) => CopyBeat(_menuBeat);
    private void PasteBeatToolStripMenuItem_Click(object? sender, EventArgs e) => PasteBeat(_menuBeat);
    private void FillBeatsToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        stepGrid.FillBeats(_menuBeat);
        ShowNotice(string.Format(Lng.T("Zählzeit {0} auf alle Zählzeiten übertragen. Strg+Z holt den alten Inhalt zurück."), _menuBeat + 1));
    }
    private void ClearBeatToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        stepGrid.ClearBeat(_menuBeat);
        ShowNotice(string.Format(Lng.T("Zählzeit {0} geleert. Strg+Z holt sie zurück."), _menuBeat + 1));
    }

    /// <summary>Zeigt eine Meldung, die der Timer von selbst wieder verwirft.</summary>
    private void ShowNotice(string text)
    {
        _notice = text;
        // Stop followed by Start restarts the countdown, so each new notice stays up for the full
        // interval.
        noticeTimer.Stop();
        noticeTimer.Start();
        UpdateStatusHint();
    }

    private void ClearNotice()
    {
        noticeTimer.Stop();
        // The status hint is rebuilt only when a notice was actually showing.
        if (_notice is not null)
        {
            _notice = null;
            UpdateStatusHint();
        }
    }

    private void NoticeTimer_Tick(object? sender, EventArgs e) => ClearNotice();

    /// <summary>
    /// A new array is built on each access; its order gives the pattern numbers 0 to 3 that IndexOf
    /// relies on.
    /// </summary>
    private RadioButton[] PatternButtons => new[] { radioPattern1, radioPattern2, radioPattern3, radioPattern4 };

    /// <summary>Grundgerüst jeder Änderung: Engine aktuell halten, Titel und Zustand nachziehen.</summary>
    private void ProjectEdited(string? mergeKey = null)
    {
        // The engine gets the edit first, then the unsaved flag is recomputed from the real
        // difference to the saved project, so undoing back to that state also clears the asterisk.
        PublishState();
        _dirty = CurrentChanges().Count > 0;
        UpdateTitle();

        // solange im Raster noch gezogen wird, kommt der Stand erst beim Abschluss in den Verlauf
        if (!stepGrid.IsEditing)
        {
            CommitHistory(mergeKey);
        }
    }

    /// <summary>Legt den aktuellen Stand im Änderungsverlauf ab.</summary>
    private void CommitHistory(string? mergeKey = null)
    {
        _history.Commit(_project, mergeKey);
        UpdateUndoMenu();
    }

    private void UpdateUndoMenu()
    {
        // Both buttons also need CanEditProject, whatever the history holds.
        buttonUndo.Enabled = CanEditProject && _history.CanUndo;
        buttonRedo.Enabled = CanEditProject && _history.CanRedo;
    }

    private void ButtonUndo_Click(object? sender, EventArgs e)
    {
        // During a grid drag the current stroke is not in the history yet, so undo and redo wait
        // until it ends.
        if (!CanEditProject || stepGrid.IsEditing)
        {
            return;
        }

        // The history gets the current project and returns the state to show, or null when there
        // is nothing to undo.
        Project? state = _history.Undo(_project);
        if (state is not null)
        {
            RestoreProject(state);
        }
    }

    private void ButtonRedo_Click(object? sender, EventArgs e)
    {
        if (!CanEditProject || stepGrid.IsEditing)
        {
            return;
        }

        Project? state = _history.Redo(_project);
        if (state is not null)
        {
            RestoreProject(state);
        }
    }

    /// <summary>Stellt einen Projektzustand aus dem Verlauf wieder her.</summary>
    private void RestoreProject(Project state)
    {
        // Any notice is cleared first so it does not linger over the restored state.
        ClearNotice();
        _project = state;
        ApplyProject();

        // der Verlauf reicht über Sichern hinaus, erst der Unterschied zum zuletzt gesicherten Stand zählt
        _dirty = CurrentChanges().Count > 0;
        UpdateTitle();
        UpdateUndoMenu();
    }

    /// <summary>Was gespeichert anders ist als jetzt.</summary>
    private List<String> CurrentChanges() =>
        ProjectChanges.Describe(_savedProject, _project, _kit.TrackNames);

    /// <summary>Engine und Bedienelemente auf den aktuellen Stand ziehen.</summary>
    private void PublishState()
    {
        // Keine Sequenz meint einfache Abfolge.
        _sequenceActive = _project.ActiveSequence.Length > 0;
        // Repeat only has meaning when a sequence plays.
        checkBoxRepeat.Enabled = _sequenceActive;
        _engine.Update(CurrentState());
        UpdatePatternButtons();
    }

    private EngineState CurrentState() =>
        EngineState.From(_project, _kit) with { ClickGain = _settings.CountInVolume / 100f };

    /// <summary>Exportiert das Projekt als Audiodatei.</summary>
    private void ButtonExportAudio_Click(object? sender, EventArgs e)
    {
        // An unsaved project suggests the localized word "Unbenannt" as the export name.
        string name = _filePath is not null ? Path.GetFileNameWithoutExtension(_filePath) : Lng.T("Unbenannt");
        using var dialog = new FrmExport(_project, _settings.ExportBars, _settings.ExportFormat, name,
            _settings.ExportFolder ?? _projectFolder);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }
        string path = dialog.FilePath;
        _settings.ExportFormat = dialog.Format;
        _settings.ExportFolder = Path.GetDirectoryName(path);
        // The bar count is kept as the default only when no sequence is active.
        if (_project.ActiveSequence.Length == 0)
        {
            _settings.ExportBars = dialog.Bars;
        }

        try
        {
            Cursor = Cursors.WaitCursor;
            AudioExportResult result = AudioExport.Save(_project, _kit, dialog.Bars, path);
            string lengths = result.Bars == 1 ? Lng.T("1 Takt") : string.Format(Lng.T("{0} Takte"), result.Bars);
            // The seamless note is never added for MP3, even when the result is a loop.
            bool seamless = result.IsLoop && dialog.Format != ".mp3";
            // The duration is shown as minutes and two-digit seconds; for example, 95 seconds
            // reads "1:35".
            ShowNotice(string.Format(Lng.T("„{0}“ gespeichert: {1}, {2}."), Path.GetFileName(path), lengths,
                $"{(int)result.Duration.TotalMinutes}:{result.Duration.Seconds:00}")
                + (seamless ? " " + Lng.T("Die Datei lässt sich nahtlos wiederholen.") : string.Empty));
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidOperationException
                                   or ArgumentException or NotSupportedException or System.Runtime.InteropServices.COMException)
        {
            Dialogs.Error(this, Lng.T("Die Audiodatei konnte nicht gespeichert werden."), ex.Message);
        }
        finally
        {
            // The cursor is reset on success and on failure alike.
            Cursor = Cursors.Default;
        }
    }

    /// <summary>Spiegelt das Projekt in den Bedienelementen.</summary>
    private void ApplyProject()
    {
        // Every control write below would otherwise raise its change handler and write back into
        // the project or the history.
        _updatingUi = true;
        numericTempo.Value = _project.Bpm;
        radioSwingStraight.Checked = _project.Swing == SwingFeel.Straight;
        radioSwingEighths.Checked = _project.Swing == SwingFeel.Eighths;
        radioSwingSixteenths.Checked = _project.Swing == SwingFeel.Sixteenths;
        PatternButtons[_project.ActivePattern].Checked = true;
        checkBoxSequence.Checked = _project.SequenceEnabled;
        textBoxSequence.Enabled = _project.SequenceEnabled;
        textBoxSequence.Text = _project.Sequence;
        checkBoxRepeat.Checked = _project.SequenceRepeat;
        numericCountIn.Value = _project.CountInBars;
        checkBoxTrainer.Checked = _project.TrainerEnabled;
        numericTrainerStep.Value = _project.TrainerStepBpm;
        numericTrainerBars.Value = _project.TrainerEveryBars;
        numericTrainerTarget.Value = _project.TrainerTargetBpm;
        EnableTrainerFields();
        // The trainer tempo is reset only when nothing is playing, so a running trainer keeps its
        // current step.
        if (_output == null)
        {
            _trainerBpm = 0;
        }
        UpdateTrainerStatus();
        _project.PrepareSequencePatterns();

        // Falls back in order: the kit named by the project, then the first kit that is not
        // hidden, then any kit, then DrumKit.Empty.
        DrumKit kit = _kits.Find(IsProjectKit)
                      ?? _kits.Find(other => !IsHiddenKit(other))
                      ?? _kits.FirstOrDefault() ?? DrumKit.Empty;

        // FillKitList saves and restores the flag, so it is still set here when the kit box is
        // filled.
        FillKitList(kit);
        // The flag is dropped before UseKit, which can open a warning dialog.
        _updatingUi = false;

        // The kit is loaded before BindGrid and PublishState, because both read its track names
        // and data.
        UseKit(kit);
        BindGrid();
        PublishState();
        UpdateTitle();
    }

    /// <summary>Lädt das Kit und meldet Dateien, die nicht gelesen werden konnten.</summary>
    private void UseKit(DrumKit kit)
    {
        // The kit is used even when some files fail; the failures are only listed in a warning.
        List<string> failed = kit.EnsureLoaded();
        _kit = kit;

        if (failed.Count > 0)
        {
            Dialogs.Warning(this, string.Format(Lng.T("Diese Dateien aus „{0}“ konnten nicht gelesen werden:"), kit.Name),
                string.Join("\n", failed));
        }
    }

    /// <summary>Dateiname und Sicherungszustand nebeneinander mit Sternchen fürs Ungesicherte.</summary>
    private void UpdateTitle()
    {
        string shown = _filePath is not null ? Path.GetFileNameWithoutExtension(_filePath) : Lng.T("Unbenannt");
        // For example, "Song.d4m" with unsaved changes gives "drums4me – Song *".
        Text = $"drums4me – {shown}{(_dirty ? " *" : string.Empty)}";
    }

    /// <summary>Sucht die Kits im gemeinsamen und im eigenen Kit-Ordner.</summary>
    private void ScanKits() => _kits = DrumKit.Scan(SharedKitFolder, KitFolder);


    private void FillKitList(DrumKit current)
    {
        bool wasUpdating = _updatingUi;
        _updatingUi = true;
        comboKit.BeginUpdate();
        comboKit.Items.Clear();
        // The current kit is listed even when it is hidden, so a project that uses a hidden kit
        // still shows its kit.
        comboKit.Items.AddRange(_kits.Where(kit => kit == current || !IsHiddenKit(kit)).ToArray());
        comboKit.SelectedItem = current;
        comboKit.EndUpdate();
        _updatingUi = wasUpdating;
    }

    /// <summary>
    /// A null HiddenKits list hides nothing, and names are compared without regard to case.
    /// </summary>
    private bool IsHiddenKit(DrumKit kit) =>
        _settings.HiddenKits is { } hidden && hidden.Contains(kit.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>Im Eingabefeld nur der Kitname, in der Liste die volle Bezeichnung.</summary>
    private void ComboKit_DrawItem(object? sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        // Index is -1 when there is no item to draw, for example an empty box; then only the
        // background and the focus frame are drawn.
        if (e.Index >= 0 && comboKit.Items[e.Index] is DrumKit kit)
        {
            // The ComboBoxEdit state marks the closed box's text area, which shows the short name.
            string text = e.State.HasFlag(DrawItemState.ComboBoxEdit) ? kit.Name : kit.ToString();
            TextRenderer.DrawText(e.Graphics, text, e.Font ?? comboKit.Font, e.Bounds, e.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
        e.DrawFocusRectangle();
    }

    /// <summary>
    /// Matches the project's kit name without regard to case, the same way IsHiddenKit compares
    /// names.
    /// </summary>
    private bool IsProjectKit(DrumKit kit) =>
        string.Equals(kit.Name, _project.KitName, StringComparison.OrdinalIgnoreCase);

    /// <summary>Benennt die Spur um, auf der das Menü geöffnet wurde.</summary>
    private void RenameTrackToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        int track = _menuTrack;
        // The track number is copied into a local, so the validator lambda keeps using the track
        // the menu was opened on.
        using var dialog = new FrmRename(_kit.TrackNames[track], name => _kit.ValidateTrackName(track, name));
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }
        try
        {
            _kit.RenameTrack(track, dialog.NewName);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            Dialogs.Error(this, Lng.T("Die Spur konnte nicht umbenannt werden."), ex.Message);
        }
        // The grid is repainted whether or not the rename succeeded.
        stepGrid.Invalidate();
    }

    private void ShowNoKitsMessage() => Dialogs.ShowKitGuide(this, KitFolder, true);

    /// <summary>Jederzeit den Kit-Ordner erklären.</summary>
    private void ButtonKitGuide_Click(object? sender, EventArgs e) => Dialogs.ShowKitGuide(this, KitFolder, false);

    /// <summary>Legt nach Rückfrage ein neues Projekt an.</summary>
    private void ButtonNew_Click(object? sender, EventArgs e)
    {
        // Nothing happens unless ConfirmDiscard agrees.
        if (ConfirmDiscard())
        {
            ReplaceProject(Project.CreateDefault());
            if (projectBrowser.Visible)
            {
                // vom Projektbaum aus die neue Anlage gleich vor Augen statt die alte Auswahl
                ShowProjectBrowser(false);
            }
        }
    }

    /// <summary>Schließt nach Rückfrage das Projekt und leert das Raster.</summary>
    private void ButtonCloseProject_Click(object? sender, EventArgs e)
    {
        if (!ConfirmDiscard())
        {
            return;
        }

        // The name is read before ReplaceProject so the notice can still show it.
        string? closed = _filePath is not null ? Path.GetFileNameWithoutExtension(_filePath) : null;
        ReplaceProject(Project.CreateEmpty());

        // mit der Datei abwählen, sonst öffnet der nächste Start die gerade geschlossene Datei wieder
        _settings.LastFile = null;
        _settings.Save();

        if (projectBrowser.Visible)
        {
            // With the browser open, its view is refreshed and the project list gets focus.
            RefreshProjectBrowser(null);
            FocusProjectList();
        }

        ShowNotice(closed is not null ? string.Format(Lng.T("„{0}“ geschlossen, das Raster ist leer."), closed)
            : Lng.T("Projekt geschlossen, das Raster ist leer."));
    }
}
