/*
 * Runs the File tab's project browser, playback and track preview over WASAPI, recovery after a
 * lost output device, the status bar, and a few program settings. Playback and preview each keep
 * their own player and device pair in separate fields, but both feed the same engine, so
 * StartPlayback closes any preview first and PreviewSound joins a running output instead of
 * opening a second one. playheadTimer drives the playhead, pattern, flash and status updates while
 * _output is set, and restartTimer retries playback after a device loss. StopPlayback and
 * StopPreview unsubscribe from PlaybackStopped before Dispose, so the stop event cannot re-enter
 * them. The filter combos are refilled under _fillingFilters so that their change events do not
 * apply half-filled filters.
 */
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Drums4me.Classes;
using Drums4me.Controls;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Drums4me.Forms
{
  public partial class FrmDrums4me : Form, IMessageFilter
  {
    // Ortswahl-Schaltflächen

    private void ButtonOtherFolder_Click(object sender, EventArgs e)
    {
      // The dialog opens in whichever folder the browser is showing now: the other folder if one
      // is set, otherwise the configured one.
      otherFolderDialog.InitialDirectory = BrowserFolder;
      if (otherFolderDialog.ShowDialog(this) != DialogResult.OK)
        return;

      string folder = otherFolderDialog.SelectedPath;
      // Picking the configured folder itself (compared case-insensitively) clears _otherFolder, so
      // the view counts as the default location again rather than as an "other" folder.
      _otherFolder = string.Equals(folder, _projectFolder, StringComparison.OrdinalIgnoreCase)
                       ? null : folder;

      UpdateDefaultFolderButton();
      // The wait cursor covers only the folder scan, and the finally block resets it even when the
      // scan throws.
      UseWaitCursor = true;
      try { RefreshProjectBrowser(); }
      finally { UseWaitCursor = false; }
      FocusProjectList();
    }


    private void ButtonDefaultFolder_Click(object sender, EventArgs e)
    {
      _otherFolder = null;
      UpdateDefaultFolderButton();
      RefreshProjectBrowser();
      FocusProjectList();
    }


    private void UpdateDefaultFolderButton()
    {
      // This text also serves as the hover hint, because HintOf falls back to a control's
      // AccessibleDescription.
      buttonDefaultFolder.AccessibleDescription = _otherFolder == null
                                                    ? string.Format(Lng.T("Zeigt die Projekte im Speicherort aus den Einstellungen: {0}"), _projectFolder)
                                                    : string.Format(Lng.T("Zeigt wieder die Projekte im Speicherort aus den Einstellungen: {0}"), _projectFolder);
    }


    private void ProjectBrowser_CountChanged(object? sender, EventArgs e)
    {
      string folder = BrowserFolder;
      // Long paths shrink to "…\" plus the last folder name. TrimEnd keeps GetFileName from
      // returning an empty string for a trailing backslash, so "D:\Projects\Drums\" becomes
      // "…\Drums". The tooltip still shows the full path.
      string shown  = folder.Length <= MaxStatusPathLength
                        ? folder
                        : "…\\" + Path.GetFileName(folder.TrimEnd('\\'));
      statusProjects.Text        = string.Format(Lng.T("{0} in {1}"), projectBrowser.CountText, shown);
      statusProjects.ToolTipText = folder;
    }


    private void ProjectBrowser_ProjectChosen(object? sender, string path)
    {
      // Choosing the project that is already open and unchanged only leaves the browser for the
      // Start tab without reloading. Any other choice loads only if ConfirmDiscard agrees.
      if (!_dirty && string.Equals(path, _filePath, StringComparison.OrdinalIgnoreCase))
      {
        ShowProjectBrowser(false);
        return;
      }
      if (ConfirmDiscard()) LoadProjectFile(path);
    }


    private void RibbonTabs_SelectedIndexChanged(object? sender, EventArgs e)
    {
      PlaceTabMarker();
      UpdateRibbonHeight();
      // Controls are swapped only when the File tab state differs from the browser's visibility,
      // so moving between two non-File tabs neither relays out nor rescans. Focus is still set on
      // every change.
      bool fileTab = ribbonTabs.SelectedTab == tabPageFile;
      if (fileTab != projectBrowser.Visible)
      {
        SuspendLayout();
        stepGrid.Visible     = !fileTab;
        projectBrowser.Visible = fileTab;
        panelFileCommands.Visible = fileTab;
        statusProjects.Visible = fileTab;
        ResumeLayout();
        UpdateUndoMenu();
        if (fileTab) RefreshProjectBrowser();
      }
      if (fileTab) FocusProjectList();
      else if (ribbonTabs.SelectedTab == tabPageStart) buttonPlay.Focus();
    }


    /// <summary>
    /// Springt zur „Datei“-Karteikarte und setzt die Eingabe in das Suchfeld.
    /// </summary>
    private void FocusSearch()
    {
      // Selecting the tab fires RibbonTabs_SelectedIndexChanged, which may rescan and focus the
      // list; the calls after it then move focus to the search box.
      ribbonTabs.SelectedTab = tabPageFile;
      textBoxSearch.Focus();
      textBoxSearch.SelectAll();
    }


    // Dateiverwaltung

    private void ProjectBrowser_RenameRequested(object? sender, ProjectRename e)
    {
      // TryGetRenameTarget checks the new name and returns the reason in why when it refuses. A
      // target equal to the current path means there is nothing to move.
      if (!ProjectFiles.TryGetRenameTarget(e.FilePath, e.NewName, out string target, out string why))
      {
        Dialogs.Warning(this, Lng.T("Das Projekt wurde nicht umbenannt."), why);
        return;
      }
      if (target == e.FilePath) return;

      // Only I/O and access errors are caught and shown; any other exception from File.Move
      // propagates.
      try { File.Move(e.FilePath, target); }
      catch (Exception exc) when (exc is IOException or UnauthorizedAccessException)
      {
        Dialogs.Error(this, Lng.T("Das Projekt wurde nicht umbenannt."), exc.Message);
        return;
      }

      // Wird das offene Projekt umbenannt, geht seine Datei-Merkung mit und auch der
      // Titel, sonst bleibt der alte Name bis zum Speichern stehen.
      if (IsSameFile(_filePath, e.FilePath))
      {
        _filePath = target;
        UpdateTitle();
      }

      // The remembered last file follows the rename. The refresh then selects the renamed entry
      // through its new path.
      if (IsSameFile(_settings.LastFile, e.FilePath)) RememberFile(target);
      RefreshProjectBrowser(target);
      FocusProjectList();
    }


    private void ProjectBrowser_DuplicateRequested(object? sender, string path)
    {
      // Das Duplikat wird nur angelegt, weder als Merkung noch als offenes Projekt
      // gewechselt.
      string target = ProjectFiles.DuplicateTarget(path);
      // File.Copy without an overwrite flag throws an IOException if the target already exists,
      // and that case lands in the same error dialog.
      try { File.Copy(path, target); }
      catch (Exception exc) when (exc is IOException or UnauthorizedAccessException)
      {
        Dialogs.Error(this, Lng.T("Das Projekt wurde nicht kopiert."), exc.Message);
        return;
      }

      RefreshProjectBrowser(target);
      FocusProjectList();
      ShowNotice(string.Format(Lng.T("„{0}“ angelegt. Mit F2 gibst du ihm einen Namen."), Path.GetFileNameWithoutExtension(target)));
    }


    private void ProjectBrowser_DeleteRequested(object? sender, string path)
    {
      string  title = Path.GetFileNameWithoutExtension(path);
      bool    open  = IsSameFile(_filePath, path);

      if (!Dialogs.AskMoveToRecycleBin(this, title, open)) return;

      // The neighbour is taken before the move, while the path is still in the list, so the
      // selection can land next to the deleted entry.
      string next = projectBrowser.NeighborOf(path);
      // OperationCanceledException means the move was cancelled; that ends quietly with no
      // message.
      try { ProjectFiles.MoveToRecycleBin(this, path); }
      catch (OperationCanceledException) { return; }
      catch (IOException exc)
      {
        Dialogs.Error(this, Lng.T("Das Projekt wurde nicht gelöscht."), exc.Message);
        return;
      }

      // When the open project is deleted, its content stays in the editor but has no file. The
      // saved baseline becomes an empty project, and _dirty is recomputed against that baseline.
      if (open)
      {
        _filePath     = null;
        _savedProject = Project.CreateEmpty();
        _dirty        = CurrentChanges().Count > 0;
        UpdateTitle();
      }

      if (IsSameFile(_settings.LastFile, path)) RememberFile(null);
      RefreshProjectBrowser(next);
      FocusProjectList();
      ShowNotice(string.Format(Lng.T("„{0}“ liegt jetzt im Papierkorb."), title));
    }


    private void ProjectBrowser_NoticeRequested(object? sender, string text)
    {
      ShowNotice(text);
    }


    /// <summary>
    /// The comparison is ordinal and case-insensitive. Two nulls count as equal, and null against a
    /// path does not.
    /// </summary>
    private static bool IsSameFile(string? a, string? b)
    {
      return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }


    private void FocusProjectList()
    {
      // When FocusList reports false, focus goes to the search box instead.
      if (!projectBrowser.FocusList()) textBoxSearch.Focus();
    }

    private void ShowProjectBrowser(bool show)
    {
      ribbonTabs.SelectedTab = show ? tabPageFile : tabPageStart;
    }


    private string BrowserFolder => _otherFolder ?? _projectFolder;


    private void RefreshProjectBrowser(string? select = null)
    {
      // The scan gets the known kit names. The entry to select is the explicit one if given, else
      // the open file, else the last remembered file.
      projectBrowser.SetEntries(ProjectIndex.Scan(BrowserFolder, _kits.Select(kit => kit.Name)),
                                select ?? _filePath ?? _settings.LastFile);

      // Die gewählten Filter bleiben bei einer neuen Liste erhalten. Verschwanden Kit oder
      // Takt aus den vorhandenen Zeilen, wird wieder „alle“ gewählt.
      _fillingFilters = true;
      // While _fillingFilters is set, BrowserFilter_Changed returns at once, so the combo changes
      // during the refill do not apply filters.
      FillFilter(comboFilterKit,  projectBrowser.KitNames);
      FillFilter(comboFilterMeter, projectBrowser.MeterNames);
      _fillingFilters = false;
      // The filter is applied once, after both combos hold their final selection.
      BrowserFilter_Changed(this, EventArgs.Empty);
    }


    private static void FillFilter(ComboBox combo, IEnumerable<string> values)
    {
      // The previous choice is kept if the new list still has it; otherwise "all" is selected. For
      // example, a kit filter set to a kit that no project in the rescanned folder uses falls back
      // to AllFilterItems.
      string? current = combo.SelectedItem as string;
      combo.Items.Clear();
      combo.Items.Add(AllFilterItems);
      foreach (string value in values) combo.Items.Add(value);
      combo.SelectedItem = current != null && combo.Items.Contains(current) ? current : AllFilterItems;
    }


    private void BrowserFilter_Changed(object? sender, EventArgs e)
    {
      if (_fillingFilters) return;
      projectBrowser.SetFilter(textBoxSearch.Text,
                               FilterValue(comboFilterKit),
                               FilterValue(comboFilterMeter));
    }


    private static string? FilterValue(ComboBox combo)
    {
      string? value = combo.SelectedItem as string;
      // Null stands for "no filter", both for the "all" entry and for an empty selection.
      return value == null || value == AllFilterItems ? null : value;
    }


    private void TextBoxSearch_KeyDown(object? sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        // SuppressKeyPress keeps Enter from reaching the text box. Down hands focus to the list so
        // the arrow keys continue there.
        e.SuppressKeyPress = true;
        projectBrowser.OpenSelected();
        return;
      }
      if (e.KeyCode == Keys.Down)
      {
        e.Handled = true;
        projectBrowser.FocusList();
      }
    }


    // Wiedergabe

    private void ButtonPlay_Click(object sender, EventArgs e)
    {
      TogglePlayback();
    }


    private void TogglePlayback()
    {
      // Any pending automatic restart is cancelled, so a manual start or stop is not overridden by
      // a later restart tick.
      restartTimer.Stop();
      if (_output == null) StartPlayback(true);
      else StopPlayback();
    }


    /// <summary>
    /// Legt die WASAPI-Ausgabe an: gemeinsamer Modus, ereignisgesteuert, mit der
    /// eingestellten Latenz. Wiedergabe und Vorhören nutzen dieselbe Anlage.
    /// </summary>
    private WasapiPlayer CreateOutput(out MMDevice? device)
    {
      // Ist das gewählte Gerät verschwunden, läuft die Ausgabe über den Windows-Standard
      // und die Geräteliste wird neu gefüllt.
      device = AudioDevices.Open(_settings.AudioDeviceId);
      // When a configured device ID can no longer be opened, the device list is refilled. Without
      // a device, the builder falls back to the system default output.
      if (device == null && !string.IsNullOrEmpty(_settings.AudioDeviceId)) FillAudioDevices();

      WasapiPlayerBuilder builder = new WasapiPlayerBuilder();
      if (device != null) builder = builder.WithDevice(device);
      // The latency is fixed when the player is built, which is why NumericLatency_ValueChanged
      // restarts playback after a change.
      return builder.WithSharedMode()
                    .WithEventSync()
                    .WithLatency(_settings.OutputLatencyMs)
                    .WithMmcssThreadPriority("Pro Audio")
                    .Build();
    }


    private bool StartPlayback(bool reportErrors = true)
    {
      // Playback and preview share _engine's wave provider, so an open preview output is closed
      // before playback builds its own.
      StopPreview();

      WasapiPlayer?  player = null;
      MMDevice?      device = null;
      try
      {
        player = CreateOutput(out device);
        // The handler is attached before Play, so a device failure right after the start still
        // reaches Output_PlaybackStopped.
        player.PlaybackStopped += Output_PlaybackStopped;

        _engine.Rewind();
        // With a sequence active, the grid jumps to the first pattern of the sequence if it is not
        // already shown.
        if (_sequenceActive && _project.FirstSequencePattern is int first && first != _project.ActivePattern)
          ShowPattern(first);
        // Resetting _flashedBar to -1 lets the first bar start at position 0 or later trigger a
        // flash.
        _flashedBar = -1;
        player.Init(_engine.ToWaveProvider());
        player.Play();

        // _output and _outputDevice are set only after Play succeeds, so after a failure
        // TogglePlayback still sees null, and the catch block disposes the half-built pair.
        _output       = player;
        _outputDevice = device;
        KeepScreenOn(true);
        buttonPlay.Text = StopSymbol;
        buttonPlay.AccessibleName = Lng.T("Stopp");
        toolTip.SetToolTip(buttonPlay, Lng.T("Stopp (Leertaste)"));
        // The trainer display starts at the project tempo, and _playStart anchors the elapsed play
        // time.
        _trainerBpm   = _project.Bpm;
        _playStart    = Stopwatch.GetTimestamp();
        playheadTimer.Start();
        UpdatePatternButtons();
        UpdateTrainerStatus();
        UpdatePracticeStatus();
        return true;
      }
      catch (Exception exc) when (exc is COMException or InvalidOperationException or ArgumentException or NotSupportedException)
      {
        player?.Dispose();
        device?.Dispose();
        // RestartTimer_Tick passes false, so its attempts show no dialog each time; it reports the
        // failure itself after its last try.
        if (reportErrors) Dialogs.Error(this, Lng.T("Die Audioausgabe konnte nicht gestartet werden."), exc.Message);
        return false;
      }
    }


    private void StopPlayback()
    {
      if (_output == null) return;

      // Vor dem Dispose abmelden, damit das Stopp-Ereignis den Schalter nicht ein
      // zweites Mal auf „Start“ zurückdreht.
      _output.PlaybackStopped -= Output_PlaybackStopped;
      // The player is disposed before its device, the reverse of the order in which they were
      // opened.
      _output.Dispose();
      _output = null;
      _outputDevice?.Dispose();
      _outputDevice = null;
      // With playback stopped, the display request is released.
      KeepScreenOn(false);

      playheadTimer.Stop();
      // A PlayStep of -1 removes the playhead from the grid, and ShowCountIn(0) restores the
      // count-in caption.
      stepGrid.PlayStep = -1;
      stepGrid.BarFlash = false;
      ShowCountIn(0);
      buttonPlay.Text  = PlaySymbol;
      buttonPlay.AccessibleName = Lng.T("Start");
      toolTip.SetToolTip(buttonPlay, Lng.T("Start (Leertaste)"));
      UpdatePatternButtons();
      UpdatePatternCaption();
      UpdateTrainerStatus();
    }


    // Klick auf einen Spurnamen: links Vorhören, rechts das Kontextmenü.

    private void StepGrid_TrackNameClicked(object? sender, TrackNameEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        PreviewTrack(e.Track);
        return;
      }

      // Nur eigene Kits lassen sich umbenennen.
      if (e.Button == MouseButtons.Right)
      {
        _menuTrack = e.Track;
        // The rename entry stays visible for other kits but is disabled and shows a different
        // caption.
        bool own = _kit.IsOwn;
        renameTrackToolStripMenuItem.Enabled     = own;
        renameTrackToolStripMenuItem.Text    = own ? RenameCaption : RenameLockedCaption;
        trackNameMenu.Show(stepGrid, e.Location);
      }
    }


    private void PreviewTrackToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PreviewTrack(_menuTrack);
    }


    private void PreviewTrack(int track)
    {
      // An index the current kit does not have is ignored. Otherwise the sound is taken from the
      // engine state built from the project and kit.
      if (!_kit.HasTrack(track)) return;
      PreviewSound(EngineState.From(_project, _kit).Tracks[track]);
    }


    private void PreviewSound(EngineTrack sound)
    {
      // Läuft schon eine Ausgabe, wird der Klang in sie eingehängt, statt einen
      // zweiten Ausgang zu öffnen.
      if (_output != null || _previewOutput != null) { _engine.Preview(sound); return; }

      WasapiPlayer?  player = null;
      MMDevice?      device = null;
      try
      {
        player = CreateOutput(out device);
        player.PlaybackStopped += PreviewOutput_PlaybackStopped;

        // BeginPreview prepares the engine for the single sound before the provider is handed to
        // the player.
        _engine.BeginPreview(sound);
        player.Init(_engine.ToWaveProvider());
        player.Play();

        _previewOutput = player;
        _previewDevice = device;
        // The player keeps running after the sound ends, so previewTimer polls _engine.IsFinished
        // to close it.
        previewTimer.Start();
      }
      catch (Exception exc) when (exc is COMException or InvalidOperationException or ArgumentException or NotSupportedException)
      {
        player?.Dispose();
        device?.Dispose();
        Dialogs.Error(this, Lng.T("Die Audioausgabe konnte nicht gestartet werden."), exc.Message);
      }
    }


    private void PreviewTimer_Tick(object? sender, EventArgs e)
    {
      if (_engine.IsFinished) StopPreview();
    }


    private void PreviewOutput_PlaybackStopped(object? sender, StoppedEventArgs e)
    {
      StopPreview();
    }


    private void StopPreview()
    {
      if (_previewOutput == null) return;

      // As in StopPlayback, the handler is detached before Dispose, so the stop event cannot call
      // StopPreview again.
      _previewOutput.PlaybackStopped -= PreviewOutput_PlaybackStopped;
      _previewOutput.Dispose();
      _previewOutput = null;
      _previewDevice?.Dispose();
      _previewDevice = null;
      previewTimer.Stop();
    }


    private void Output_PlaybackStopped(object? sender, StoppedEventArgs e)
    {
      // A normal end and a failure both return the controls to the stopped state. Only a failure,
      // which carries an Exception, goes on to a restart.
      StopPlayback();

      if (e.Exception == null) return;

      // Ein Kanal, der gleich nach dem Start wieder aufgibt, wäre eine Endlosschleife:
      // nach mehr als drei Ausfällen innerhalb kurzer Zeit gibt das Programm auf.
      long now = Stopwatch.GetTimestamp();
      // Losses are counted within a window of DeviceLossWindowSeconds that begins at the first
      // loss. Once that time has passed, a new loss starts a new window with the count at zero.
      if (now - _firstDeviceLoss > DeviceLossWindowSeconds * Stopwatch.Frequency)
      {
        _firstDeviceLoss = now;
        _deviceLosses    = 0;
      }
      // Losses 1 to MaxDeviceLosses in one window each schedule a restart. The next one within the
      // same window shows a warning and gives up.
      if (++_deviceLosses > MaxDeviceLosses)
      {
        Dialogs.Warning(this, Lng.T("Die Audioausgabe wurde unterbrochen."), e.Exception.Message);
        return;
      }

      // The message is kept for the warning that follows if every restart attempt fails.
      _deviceLossMessage = e.Exception.Message;
      _restartTries      = 0;
      ShowNotice(Lng.T("Das Ausgabegerät ist weggefallen. Die Wiedergabe startet gleich neu …"));
      restartTimer.Start();
    }


    private void RestartTimer_Tick(object? sender, EventArgs e)
    {
      // If playback is already running again, for instance because the user started it, the
      // retries end.
      if (_output != null) { restartTimer.Stop(); return; }

      _restartTries++;
      if (StartPlayback(false))
      {
        restartTimer.Stop();
        // Ohne gewähltes Gerät läuft die Wiedergabe über den Windows-Standard weiter.
        if (string.IsNullOrEmpty(_settings.AudioDeviceId))
          ShowNotice(Lng.T("Das Ausgabegerät ist weggefallen, die Wiedergabe läuft über den Windows-Standard weiter."));
        return;
      }
      // Each failed tick counts one try. After MaxRestartTries the timer stops and the stored
      // device message is shown.
      if (_restartTries >= MaxRestartTries)
      {
        restartTimer.Stop();
        Dialogs.Warning(this, Lng.T("Die Audioausgabe wurde unterbrochen."), _deviceLossMessage ?? string.Empty);
      }
    }


    private void PlayheadTimer_Tick(object? sender, EventArgs e)
    {
      // When the engine reports the end, playback stops through the same path as the stop button.
      if (_engine.IsFinished) { StopPlayback(); return; }

      int pattern = _engine.CurrentPattern;
      // During a sequence, the grid follows the pattern the engine is playing. A negative pattern
      // leaves it unchanged.
      if (_sequenceActive && pattern >= 0 && pattern != _project.ActivePattern)
        ShowPattern(pattern);

      stepGrid.PlayStep = _engine.CurrentStep;
      UpdatePatternCaption();
      ShowCountIn(_engine.CountInBar);
      UpdateBarFlash();

      // Das Tempo der Maschine wird erst übernommen, wenn ein Schritt läuft.
      if (_engine.CurrentStep >= 0)
        _trainerBpm = _engine.CurrentBpm;

      UpdateTrainerStatus();
      UpdatePracticeStatus();
    }


    private void UpdatePracticeStatus()
    {
      // Solange noch kein Takt gespielt ist, beginnt die Spielzeit immer wieder bei 0:00.
      long now = Stopwatch.GetTimestamp();
      if (_engine.BarsPlayed == 0) _playStart = now;

      // Timestamp ticks become seconds through Stopwatch.Frequency. 95 seconds show as "1:35";
      // 4,000 seconds reach one hour and show as "1:06:40".
      TimeSpan played = TimeSpan.FromSeconds((now - _playStart) / (double) Stopwatch.Frequency);
      string   time   = played.TotalHours >= 1
                          ? played.ToString(@"h\:mm\:ss")
                          : played.ToString(@"m\:ss");
      SetStatusText(statusBars, string.Format(Lng.T("Takt {0}"), _engine.BarsPlayed));
      SetStatusText(statusTime, string.Format(Lng.T("Spielzeit {0}"), time));
    }


    /// <summary>
    /// Schreibt die Leiste nur bei Änderungen neu, da sie laufend vom Timer aktualisiert wird.
    /// </summary>
    private static void SetStatusText(ToolStripStatusLabel label, string text)
    {
      if (label.Text != text) label.Text = text;
    }


    private void UpdateStatusHint()
    {
      // An error outranks a notice, and a notice outranks the hover hint. Only an error turns the
      // text to the error colour.
      SetStatusText(statusHint, _statusError ?? _notice ?? _hoverHint ?? string.Empty);
      statusHint.ForeColor = _statusError == null ? SystemColors.ControlText : Theme.Error;
    }


    /// <summary>
    /// Jede Mausbewegung im Fenster erscheint erst einmal hier, auch über Bedienelementen,
    /// die diese Leiste sonst nicht kennt. Die Nachricht wird nie geschluckt.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
      if (m.Msg == WmMouseMove)
      {
        // The low word of LParam holds x and the high word holds y. The casts to short keep
        // negative coordinates negative.
        var point = new Point((short) ((long) m.LParam & 0xFFFF), (short) ((long) m.LParam >> 16 & 0xFFFF));
        // The message goes to the window under the mouse, so the hint is looked up for the control
        // owning m.HWnd, with the point in its client coordinates.
        _hoverHint = HintOf(Control.FromChildHandle(m.HWnd), point);
        UpdateStatusHint();
      }
      else if (m.Msg == WmMouseLeave)
      {
        // Erst wenn der Mauszeiger das Fenster selbst verlassen hat, wird der Hinweis gelöscht.
        if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
        {
          _hoverHint = null;
          UpdateStatusHint();
        }
      }
      // Returning false passes every message on unchanged.
      return false;
    }


    /// <summary>
    /// Liefert den Hinweis zur Stelle unter dem Mauszeiger: beim Raster dessen eigenen,
    /// sonst die <see cref="Control.AccessibleDescription"/> des Elements oder seiner Eltern.
    /// </summary>
    private string? HintOf(Control? control, Point point)
    {
      // The step grid supplies its own hint for the cell under the point.
      if (control == stepGrid) return stepGrid.HintAt(point);

      // For a panel, the child at the point is checked first, then the panel itself.
      if (control is Panel panel) control = panel.GetChildAtPoint(point) ?? panel;
      // The walk climbs the parent chain and stops at the form. The first description that is not
      // empty wins.
      while (control != null && control != this)
      {
        if (!string.IsNullOrEmpty(control.AccessibleDescription)) return control.AccessibleDescription;
        control = control.Parent;
      }
      return null;
    }


    // Lässt das Raster kurz aufleuchten, sobald die Ausgabe einen neuen Takt erreicht.
    private void UpdateBarFlash()
    {
      // With the flash setting off or no output running, the flash is cleared and nothing is
      // measured.
      if (!_settings.FlashOnBar || _output == null)
      {
        stepGrid.BarFlash = false;
        return;
      }

      long pos;
      // GetPosition reports bytes, and dividing by BlockAlign turns them into frames; 384,000
      // bytes at a BlockAlign of 8 give 48,000 frames. The result is compared with
      // _engine.LastBarStart.
      try { pos = _output.GetPosition() / _output.OutputWaveFormat!.BlockAlign; }
      catch (COMException) { return; }   // das Gerät fällt gerade weg

      long now = Stopwatch.GetTimestamp();

      long bar = _engine.LastBarStart;
      // The flash fires once for each bar start, and only after the device's played position has
      // reached it. It is switched off when _flashEnd has passed.
      if (bar >= 0 && bar != _flashedBar && pos >= bar)
      {
        _flashedBar = bar;
        // The multiplication comes before the division by 1000, so the milliseconds-to-ticks
        // conversion loses no precision.
        _flashEnd   = now + BarFlashMs * Stopwatch.Frequency / 1000;
        stepGrid.BarFlash = true;
      }
      else if (now >= _flashEnd)
      {
        stepGrid.BarFlash = false;
      }
    }


    private void ShowCountIn(int bar)
    {
      // A positive bar shows as "bar n of CountInBars"; 0 brings back the idle caption.
      string text = bar > 0 ? string.Format(Lng.T("Takt {0}/{1}"), bar, _project.CountInBars) : CountInCaption;
      if (labelCountIn.Text != text) labelCountIn.Text = text;
    }


    private void NumericCountIn_ValueChanged(object? sender, EventArgs e)
    {
      // _updatingUi is set while the controls are filled from the project, so those changes are
      // not written back as edits.
      if (_updatingUi) return;
      _project.CountInBars = (int) numericCountIn.Value;
      ProjectEdited("countin");
    }


    // Tempotrainer

    private void CheckBoxTrainer_CheckedChanged(object? sender, EventArgs e)
    {
      EnableTrainerFields();
      if (_updatingUi) return;

      _project.TrainerEnabled = checkBoxTrainer.Checked;
      // _trainerBpm is 0 while stopped, which keeps the trainer status hidden until playback gives
      // it a tempo.
      _trainerBpm = _output == null ? 0 : _project.Bpm;

      // Liegt das Ziel beim Einschalten nicht über dem Anfangstempo, wird es um die
      // Standardspanne darüber gesetzt.
      if (_project.TrainerEnabled && _project.TrainerTargetBpm <= _project.Bpm)
      {
        // For example, at 100 BPM with a target of 90, the target becomes 100 plus
        // TrainerDefaultRange, capped at Project.MaxBpm.
        _project.TrainerTargetBpm = Math.Min(_project.Bpm + TrainerDefaultRange, Project.MaxBpm);
        // The guard keeps NumericTrainer_ValueChanged from handling this programmatic change as a
        // separate edit.
        _updatingUi = true;
        numericTrainerTarget.Value = _project.TrainerTargetBpm;
        _updatingUi = false;
      }

      ProjectEdited(null);
      UpdateTrainerStatus();
    }


    private void NumericTrainer_ValueChanged(object? sender, EventArgs e)
    {
      if (_updatingUi) return;
      // All three trainer values are read back together, whichever control changed.
      _project.TrainerStepBpm = (int) numericTrainerStep.Value;
      _project.TrainerEveryBars      = (int) numericTrainerBars.Value;
      _project.TrainerTargetBpm     = (int) numericTrainerTarget.Value;
      ProjectEdited("trainer");
      UpdateTrainerStatus();
    }


    private void EnableTrainerFields()
    {
      numericTrainerStep.Enabled = checkBoxTrainer.Checked;
      numericTrainerBars.Enabled      = checkBoxTrainer.Checked;
      numericTrainerTarget.Enabled     = checkBoxTrainer.Checked;
    }


    private void UpdateTrainerStatus()
    {
      // The text is empty while the trainer is off or has no tempo yet. It says "now" during
      // playback and "last" after a stop, and gets a suffix once the tempo reaches the target, for
      // example "jetzt 120 BPM, Ziel erreicht" with a target of 120.
      string text = _project.TrainerEnabled && _trainerBpm != 0
                      ? string.Format(_output != null
                                        ? Lng.T("Tempotrainer: jetzt {0} BPM")
                                        : Lng.T("Tempotrainer: zuletzt {0} BPM"), _trainerBpm)
                          + (_trainerBpm >= _project.TrainerTargetBpm ? Lng.T(", Ziel erreicht") : string.Empty)
                      : string.Empty;

      SetStatusText(statusTrainer, text);
      // The trainer field is hidden whenever the text is empty.
      statusTrainer.Visible = text.Length > 0;
    }


    // Programmgrundeinstellungen

    private void CheckBoxOpenLast_CheckedChanged(object? sender, EventArgs e)
    {
      // Settings are saved only on a real change, so setting the checkbox to the stored value does
      // not write them.
      if (_settings.OpenLastFile == checkBoxOpenLast.Checked) return;
      _settings.OpenLastFile = checkBoxOpenLast.Checked;
      _settings.Save();
    }


    private void NumericClickVolume_ValueChanged(object? sender, EventArgs e)
    {
      int value = (int) numericClickVolume.Value;
      if (_settings.CountInVolume == value) return;
      _settings.CountInVolume = value;
      _settings.Save();
      PublishState();
      // The percent value becomes a factor, 80 giving 0.8, and a test click plays at that volume.
      PreviewSound(SequencerEngine.CountInClick(value / 100f));   // Probeklick in der neuen Lautstärke
    }


    private void NumericLatency_ValueChanged(object? sender, EventArgs e)
    {
      int value = (int) numericLatency.Value;
      // The reset button is updated before the early return, so it matches the control even when
      // the setting does not change.
      buttonLatencyDefault.Enabled = value != AppSettings.DefaultOutputLatencyMs;
      if (_settings.OutputLatencyMs == value) return;

      _settings.OutputLatencyMs = value;
      _settings.Save();

      // Bei laufender Wiedergabe mit der neuen Latenz neu starten.
      StopPreview();
      // The preview and any running playback are rebuilt, because CreateOutput applies the latency
      // only when a player is built.
      if (_output != null) { StopPlayback(); StartPlayback(true); }
    }


    private void ButtonLatencyDefault_Click(object sender, EventArgs e)
    {
      // Setting Value raises NumericLatency_ValueChanged, which saves the setting and restarts
      // playback.
      numericLatency.Value = AppSettings.DefaultOutputLatencyMs;
    }


    private void ButtonTopMost_Click(object sender, EventArgs e)
    {
      _settings.AlwaysOnTop = !_settings.AlwaysOnTop;
      _settings.Save();
      TopMost = _settings.AlwaysOnTop;
      ShowQuickSwitches();
    }


    private void ButtonKeepScreenOn_Click(object sender, EventArgs e)
    {
      _settings.KeepScreenOn = !_settings.KeepScreenOn;
      _settings.Save();
      // The display request is applied right away, and it only takes effect while playback is
      // running.
      KeepScreenOn(_output != null);
      ShowQuickSwitches();
    }


    private void ShowQuickSwitches()
    {
      toolTip.SetToolTip(buttonTopMost, _settings.AlwaysOnTop ? Lng.T("Immer im Vordergrund: ein") : Lng.T("Immer im Vordergrund: aus"));
      toolTip.SetToolTip(buttonKeepScreenOn, _settings.KeepScreenOn ? Lng.T("Bildschirm beim Spielen anlassen: ein") : Lng.T("Bildschirm beim Spielen anlassen: aus"));
      // Invalidate repaints the button glyphs, which are drawn from the current settings.
      buttonTopMost.Invalidate();
      buttonKeepScreenOn.Invalidate();
    }


    /// <summary>
    /// Zeichnet eine Stecknadel: aufrecht, wenn das Fenster im Vordergrund bleibt, sonst gekippt.
    /// </summary>
    private void ButtonTopMost_Paint(object sender, PaintEventArgs e)
    {
      // Save and Restore bracket the transforms that BeginGlyph applies, so they do not outlive
      // this paint.
      GraphicsState state    = e.Graphics.Save();
      Graphics      graphics = BeginGlyph(buttonTopMost, _settings.AlwaysOnTop, e.Graphics, out Pen pen, out SolidBrush brush);

      // Ausgeschaltet liegt die Nadel um 45° gekippt.
      if (!_settings.AlwaysOnTop) graphics.RotateTransform(45f);

      // Kopf, Körper, Teller und Spitze.
      graphics.DrawLine(pen, -3f, -6.5f, +3f, -6.5f);
      graphics.FillRectangle(brush, -1.8f, -6f, 3.6f, 5.5f);
      graphics.DrawLine(pen, -4.5f, -0.5f, +4.5f, -0.5f);
      graphics.DrawLine(pen, 0, 0, 0, 6.5f);

      pen.Dispose();
      brush.Dispose();
      e.Graphics.Restore(state);
    }


    /// <summary>Zeichnet einen Bildschirm, gefüllt, solange er beim Spielen anbleibt.</summary>
    private void ButtonKeepScreenOn_Paint(object sender, PaintEventArgs e)
    {
      GraphicsState state    = e.Graphics.Save();
      Graphics     graphics = BeginGlyph(buttonKeepScreenOn, _settings.KeepScreenOn, e.Graphics, out Pen pen, out SolidBrush brush);

      var screen = new RectangleF(-6.5f, -6f, 13f, 9f);
      if (_settings.KeepScreenOn) graphics.FillRectangle(brush, screen);
      graphics.DrawRectangle(pen, screen.X, screen.Y, screen.Width, screen.Height);

      // Standfuß: Hals und Sohle.
      graphics.DrawLine(pen, 0, 3.5f, 0, 6);
      graphics.DrawLine(pen, -3.5f, 6.5f, 3.5f, 6.5f);

      pen.Dispose();
      brush.Dispose();
      e.Graphics.Restore(state);
    }


    /// <summary>
    /// The origin moves to the button centre and is scaled by DeviceDpi/96, so 144 dpi draws at 1.5
    /// times the size. The caller owns the returned pen and brush and disposes them.
    /// </summary>
    private static Graphics BeginGlyph(Button box, bool on, Graphics graphics, out Pen pen, out SolidBrush brush)
    {
      Color   ink    = on
                         ? Application.IsDarkModeEnabled ? Color.FromArgb(104, 172, 244) : Theme.Accent
                         : SystemColors.ControlText;
      pen   = new Pen(ink, 1.5f) { StartCap = LineCap.Round, EndCap = LineCap.Round };
      brush = new SolidBrush(ink);

      float scale = box.DeviceDpi / 96f;
      graphics.SmoothingMode = SmoothingMode.AntiAlias;
      graphics.TranslateTransform(box.Width / 2f, box.Height / 2f);
      graphics.ScaleTransform(scale, scale);
      return graphics;
    }


    // Hinweis beim Rechtsklick auf einen leeren Schritt

    private void StepGrid_EmptyStepRightClicked(object? sender, MouseEventArgs e)
    {
      // The tip appears just below and to the right of the cursor and hides itself after
      // EmptyStepHintMs.
      toolTip.Show(Lng.T("Hier steht noch kein Schlag. Ein Linksklick setzt einen. Der Rechtsklick wechselt dann seine Stärke: normal, betont, leise."),
                   stepGrid, e.X + 14, e.Y + 18, EmptyStepHintMs);
    }


    private void StepGrid_MouseDown(object? sender, MouseEventArgs e)
    {
      // Any click on the grid closes a hint that is still showing.
      toolTip.Hide(stepGrid);
    }


    // Bildschirm beim Spielen anlassen

    private const uint EsContinuous      = 0x80000000;
    /// <summary>
    /// With SetThreadExecutionState, ES_CONTINUOUS together with ES_DISPLAY_REQUIRED keeps the
    /// display on until the next call. ES_CONTINUOUS alone clears that request.
    /// </summary>
    private const uint EsDisplayRequired = 0x00000002;

    private void KeepScreenOn(bool playing)
    {
      NativeMethods.SetThreadExecutionState(playing && _settings.KeepScreenOn
                                              ? EsContinuous | EsDisplayRequired
                                              : EsContinuous);
    }


    // Blitz beim Takt

    private void CheckBoxFlash_CheckedChanged(object? sender, EventArgs e)
    {
      // As with the other switches, the setting is saved only when the checkbox value differs from
      // the stored one.
      if (_settings.FlashOnBar == checkBoxFlash.Checked) return;
      _settings.FlashOnBar = checkBoxFlash.Checked;
      _settings.Save();
    }


    private void ShowPattern(int pattern)
    {
      _project.ActivePattern = pattern;
      _updatingUi            = true;
      // Checking the button under _updatingUi keeps its change handler from treating the switch as
      // a user edit. BindGrid then shows the new active pattern.
      PatternButtons[pattern].Checked = true;
      _updatingUi            = false;
      BindGrid();
    }
  }
}
