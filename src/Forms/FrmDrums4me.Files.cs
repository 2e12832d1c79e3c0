using System.Diagnostics;
using System.Text.Json;
using Drums4me.Classes;
using Drums4me.Controls;
using NAudio.Wave;

namespace Drums4me.Forms;

/// <summary>The main window of drums4me.</summary>
public partial class FrmDrums4me : Form, IMessageFilter
  {
  /// <summary>Imports a Standard MIDI file as a new project.</summary>
  private void ButtonImportMidi_Click (object? sender, EventArgs e)
    {
    midiFileDialog.InitialDirectory = _settings.MidiFolder ?? string.Empty;
    midiFileDialog.FileName = string.Empty;
    if (midiFileDialog.ShowDialog (this) != DialogResult.OK)
      return;
    // The folder is remembered even if reading the file fails, so the next dialog opens there
    // again.
    _settings.MidiFolder = Path.GetDirectoryName (midiFileDialog.FileName);
    _settings.Save();
    MidiImport midi;
    try
      {
      midi = MidiImport.Read (midiFileDialog.FileName, _kit);
      }
    catch (Exception ex) when (ex is InvalidDataException or IOException or UnauthorizedAccessException)
      {
      Dialogs.Error (this, Lng.T ("Die MIDI-Datei lässt sich nicht importieren."), ex.Message);
      return;
      }
    using var dialog = new FrmMidi (midi, _kit);
    // The discard question comes only after the import dialog was confirmed, so cancelling the
    // import never asks about the current project.
    if (dialog.ShowDialog (this) != DialogResult.OK || !ConfirmDiscard())
      return;
    var chosen = dialog.Chosen;
    ReplaceProject (midi.CreateProject (chosen, _kit.Name));
    // The project browser frames the current project, so switching one out means switching the
    // view back to the pattern.
    if (projectBrowser.Visible)
      ShowProjectBrowser (false);
    var parts = chosen.Count == 1 ? Lng.T ("1 Pattern") : string.Format (Lng.T ("{0} Patterns"), chosen.Count);
    ShowNotice (string.Format (Lng.T ("„{0}“ importiert: {1}, {2} BPM. Das Projekt ist noch nicht gespeichert."), midi.Name, parts, midi.Bpm));
    }

  /// <summary>Makes a freshly built project the current one, without anything to undo.</summary>
  private void ReplaceProject (Project project)
    {
    _project = project;
    // The fresh project becomes the saved baseline, so it counts as unchanged until it is edited,
    // even though it has no file yet.
    _savedProject = _project.Snapshot();
    _history.Reset (_project);
    UpdateUndoMenu();
    _filePath = null;
    _dirty = false;
    ApplyProject();
    }

  /// <summary>Puts the window back to its default size and position.</summary>
  private void ButtonResetLayout_Click (object? sender, EventArgs e)
    {
    WindowState = FormWindowState.Normal;
    Size = _defaultSize;
    CenterToScreen();
    projectBrowser.ResetColumnWidths();
    ShowNotice (Lng.T ("Fensterlayout zurückgesetzt."));
    }

  private void ButtonExit_Click (object? sender, EventArgs e) => Close();

  /// <summary>Shows the demo projects of the Drums4me Vorlagen package as a drop-down list.</summary>
  private void ButtonDemos_Click (object? sender, EventArgs e)
    {
    var menu = demosMenu.Items;
    // The "no demos" entry is kept out of disposal because it is reused whenever no demo is found.
    // Every other entry is unhooked and disposed before the list is rebuilt.
    foreach (var old in menu.OfType<ToolStripItem>().Where (item => item != noDemosToolStripMenuItem).ToList())
      {
      if (old is ToolStripMenuItem item)
        {
        item.Click -= DemoItem_Click;
        item.Image = null; // shared with the button
        }
      old.Dispose();
      }
    // This also removes the "no demos" entry, which is added back below when the list stays empty.
    menu.Clear();
    string? dir = null;
    foreach (var path in FindDemos())
      {
      var folder = Path.GetDirectoryName (path);
      // A separator goes between runs of files from different folders. The list is sorted by full
      // path, so files of one folder usually follow each other.
      if (dir != null && folder != dir)
        menu.Add (new ToolStripSeparator());
      dir = folder;
      var item = new ToolStripMenuItem (Path.GetFileNameWithoutExtension (path), buttonDemos.Image) { Tag = path };
      item.Click += DemoItem_Click;
      menu.Add (item);
      }
    if (menu.Count == 0)
      menu.Add (noDemosToolStripMenuItem);
    demosMenu.Show (buttonDemos, new Point (buttonDemos.Width, 0));
    }

  /// <summary>Every demo project of the installed package, sorted by path.</summary>
  private static List<string> FindDemos()
    {
    try
      {
      return Directory.Exists (SharedDemoFolder)
        ? Directory.GetFiles (SharedDemoFolder, "*.d4m", SearchOption.AllDirectories).OrderBy (path => path, StringComparer.OrdinalIgnoreCase).ToList()
        : new List<string>();
      }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
      {
      return new List<string>();
      }
    }

  /// <summary>Opens the demo project of the clicked menu entry, if there is anything to loose.</summary>
  private void DemoItem_Click (object? sender, EventArgs e)
    {
    if (sender is ToolStripItem { Tag: string path } && ConfirmDiscard())
      LoadProjectFile (path);
    }

  /// <summary>Whether a project file is one of the shipped demos (which are never overwritten).</summary>
  private static bool IsDemoFile (string path)
  {
    // The separator is appended so a sibling folder whose name merely starts with the demo
    // folder's name is not taken for a demo. The comparison ignores case, like Windows paths.
    return Path.GetFullPath (path).StartsWith (SharedDemoFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>Opens a project that was handed over by a new instance; now, or once drums4me gets focus again.</summary>
  internal void HandleExternalOpen (string? path)
  {
    if (WindowState == FormWindowState.Minimized)
      WindowState = FormWindowState.Normal;
    Activate();
    if (path == null)
      return;
    // The open is deferred to the timer so it never runs in the middle of whatever the window is
    // doing now.
    _pendingFile = path;
    pendingOpenTimer.Start();
  }

  /// <summary>Opens a handed over project once the unsaved changes are resolved.</summary>
  private void PendingOpenTimer_Tick (object? sender, EventArgs e)
  {
    // A modal dialog of drums4me is open: keep waiting until it is done.
    if (!NativeMethods.IsWindowEnabled (Handle))
      return;
    pendingOpenTimer.Stop();
    var path = _pendingFile;
    _pendingFile = null;
    // Asking for the file that is already open, with no changes, is ignored, so the user gets no
    // pointless reload or question.
    if (path == null || (!_dirty && string.Equals (path, _filePath, StringComparison.OrdinalIgnoreCase)))
      return; // nothing changed since we are asked to open that very file
    if (ConfirmDiscard())
      LoadProjectFile (path);
  }

  /// <summary>Loads a project file into the window. Returns false if it cannot be read.</summary>
  private bool LoadProjectFile (string path)
  {
    try
    {
      _project = Project.Load (path);
    }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException or InvalidDataException)
      {
      var reason = ex is JsonException ? Lng.T ("Die Datei ist keine gültige drums4me-Projektdatei.")
                 : ex is FileNotFoundException or DirectoryNotFoundException ? Lng.T ("Die Datei wurde nicht gefunden.")
                 : ex.Message;
      Dialogs.Error (this, string.Format (Lng.T ("Das Projekt „{0}“ konnte nicht geöffnet werden."), Path.GetFileName (path)), reason);
      // Only the remembered file is forgotten, so a broken start file is not tried again. Other
      // failing files leave the setting alone.
      if (path == _settings.LastFile)
        RememberFile (null); // do not try again next time
      return false;
      }
    // Like a fresh project, start on the first pattern of the sequence.
    _project.ActivePattern = _project.FirstSequencePattern ?? 0;
    _filePath = path;
    _dirty = false;
    RememberFile (path);
    // Both values are taken before ApplyProject runs. The notice then names the kit the file asked
    // for, and _kit afterwards. With no kits at all, nothing is reported.
    var kitMissing = _kits.Count > 0 && !_kits.Exists (IsProjectKit);
    var kitName = _project.KitName;
    ApplyProject();
    // The baseline snapshot and history are set after ApplyProject, so they match the project as
    // the window shows it.
    _savedProject = _project.Snapshot();
    _history.Reset (_project);
    UpdateUndoMenu();
    // The project browser frames the current project, so switching one out means switching the
    // view back to the pattern.
    if (projectBrowser.Visible)
      ShowProjectBrowser (false);
    if (kitMissing)
      Dialogs.Info (this, string.Format (Lng.T ("Das Kit „{0}“ wurde nicht gefunden."), kitName), string.Format (Lng.T ("Stattdessen wird „{0}“ benutzt."), _kit.Name));
    return true;
    }

  /// <summary>Remembers the current project file, so the next start opens it again. Null forgets it.</summary>
  private void RememberFile (string? path)
    {
    _settings.LastFile = path;
    _settings.Save();
    }

  private void ButtonSave_Click (object? sender, EventArgs e) => SaveProject();

  private void ButtonSaveAs_Click (object? sender, EventArgs e) => SaveProjectAs();

  private void ButtonAbout_Click (object? sender, EventArgs e) => Dialogs.ShowAbout (this);

  private void ButtonShortcuts_Click (object? sender, EventArgs e) => Dialogs.ShowShortcuts (this);

  /// <summary>Lets the user pick the project folder; it is changed right away and remembered.</summary>
  private void ButtonProjectFolder_Click (object? sender, EventArgs e)
    {
    projectFolderDialog.InitialDirectory = _projectFolder;
    // Picking the folder that is already in use changes nothing and saves nothing.
    if (projectFolderDialog.ShowDialog (this) != DialogResult.OK || projectFolderDialog.SelectedPath == _projectFolder)
      return;
    _settings.ProjectFolder = projectFolderDialog.SelectedPath;
    ApplyProjectFolder();
    // The browser beside the button shows the new folder right away.
    RefreshProjectBrowser();
    _settings.Save();
    }

  /// <summary>Fills the list of the playback devices, keeping the current choice selected.</summary>
  private void FillAudioDevices()
  {
    var devices = AudioDevices.List();
    var id = _settings.AudioDeviceId;
    // A stored device that is no longer listed is forgotten for good, and playback falls back to
    // the default entry, the one with a null Id.
    if (!string.IsNullOrEmpty (id) && !devices.Exists (choice => choice.Id == id))
      {
      ShowNotice (string.Format (Lng.T ("„{0}“ ist nicht mehr angeschlossen. drums4me spielt jetzt über den Windows-Standard."), _settings.AudioDeviceName));
      _settings.AudioDeviceId = null;
      _settings.AudioDeviceName = null;
      _settings.Save();
      id = null;
      }
    // _updatingUi keeps the selection change below from being handled as a user choice.
    _updatingUi = true;
    comboAudioDevice.Items.Clear();
    comboAudioDevice.Items.AddRange (devices.Cast<object>().ToArray());
    // An empty stored Id is treated like null, so it selects the default entry.
    comboAudioDevice.SelectedItem = devices.Find (choice => choice.Id == (string.IsNullOrEmpty (id) ? null : id)) ?? devices[0];
    _updatingUi = false;
  }

  /// <summary>Refills the list of the playback devices each time it opens.</summary>
  private void ComboAudioDevice_DropDown (object? sender, EventArgs e) => FillAudioDevices();

  /// <summary>Uses the chosen playback device for drums4me's sounds from now on.</summary>
  private void ComboAudioDevice_SelectedIndexChanged (object? sender, EventArgs e)
  {
    if (_updatingUi || comboAudioDevice.SelectedItem is not AudioDeviceChoice choice || choice.Id == _settings.AudioDeviceId)
      return;
    _settings.AudioDeviceId = choice.Id;
    // The name is stored only for a specific device, for the "no longer connected" notice. The
    // default entry needs none.
    _settings.AudioDeviceName = choice.Id == null ? null : choice.Name;
    _settings.Save();
    StopPreview();
    // A running playback is restarted so it moves to the new device. When nothing is playing,
    // nothing is started.
    if (_output != null)
      {
      StopPlayback();
      StartPlayback (true);
      }
  }

  /// <summary>Shows the stored color mode on the radio buttons.</summary>
  private void ShowColorMode()
  {
    _updatingUi = true;
    radioSystem.Checked = _settings.ColorMode == SystemColorMode.System;
    radioLight.Checked = _settings.ColorMode == SystemColorMode.Classic;
    radioDark.Checked = _settings.ColorMode == SystemColorMode.Dark;
    _updatingUi = false;
  }

  /// <summary>Remembers the chosen color mode. When it differs from the one drums4me started in,
  /// the program has to be restarted to apply it.</summary>
  private void RadioColorMode_CheckedChanged (object? sender, EventArgs e)
  {
    // Switching radio buttons fires this for the one unchecked and the one checked. Only the
    // checked one is handled, so each change is saved once.
    if (_updatingUi || sender is not RadioButton { Checked: true })
      return;
    _settings.ColorMode = radioDark.Checked ? SystemColorMode.Dark
      : radioLight.Checked ? SystemColorMode.Classic
      : SystemColorMode.System;
    _settings.Save();
    if (_settings.ColorMode != _startColorMode)
      OfferRestart (Lng.T ("Die neue Darstellung gilt ab dem nächsten Start."));
  }

  /// <summary>Shows the stored language on the radio buttons.</summary>
  private void ShowLanguage()
  {
    _updatingUi = true;
    // Any stored value other than "en", including none, shows German.
    radioGerman.Checked = _settings.Language != "en";
    radioEnglish.Checked = _settings.Language == "en";
    _updatingUi = false;
  }

  /// <summary>Remembers the chosen language. drums4me has to start once to apply it, so the choice
  /// offers a restart when it differs from the running language.</summary>
  private void RadioLanguage_CheckedChanged (object? sender, EventArgs e)
  {
    if (_updatingUi || sender is not RadioButton { Checked: true })
      return;
    _settings.Language = radioEnglish.Checked ? "en" : "de";
    _settings.Save();
    // The choice is compared with the language running now, not the stored one. Switching back to
    // the running language therefore offers no restart.
    if (_settings.Language != Lng.CultureCode)
      OfferRestart (_settings.Language == "en" ? "The new language takes effect the next time drums4me starts." : "Die neue Sprache gilt ab dem nächsten Start.", _settings.Language);
  }

  /// <summary>Asks for a restart and, if agreed, closes this instance so the next one can start. The
  /// change it was asked for is already remembered in the settings.</summary>
  private void OfferRestart (string reason, string? language = null)
  {
    if (!Dialogs.AskRestart (this, reason, language))
      return;
    RestartRequested = true;
    Close();
    // Close can be cancelled, for example when the unsaved-changes question is answered with
    // Cancel. The window then stays open and visible, so the flag is taken back and no restart
    // follows.
    if (!IsDisposed && Visible)
      RestartRequested = false; // closing was cancelled, the restart did not happen
  }

  private void ButtonOwnKits_Click (object? sender, EventArgs e)
  {
    // The own kit folder is created first, so the shell always has a folder to open.
    Directory.CreateDirectory (KitFolder);
    Process.Start (new ProcessStartInfo (KitFolder) { UseShellExecute = true });
  }

  private void ButtonInstalledKits_Click (object? sender, EventArgs e)
  {
    if (!Directory.Exists (SharedKitFolder))
      {
      Dialogs.Info (this, Lng.T ("Es ist noch kein Kit-Paket installiert."),
        Lng.T ("Nach der Installation eines Pakets liegen die Kits hier:") + "\n" + SharedKitFolder);
      return;
      }
    Process.Start (new ProcessStartInfo (SharedKitFolder) { UseShellExecute = true });
  }

  private void ButtonReloadKits_Click (object? sender, EventArgs e)
  {
    ScanKits();
    ApplyProject();
    ShowKitCount();
  }

  /// <summary>Describes how many kits were found, and arms the kit selection button with that text.</summary>
  private void ShowKitCount()
    {
    // visible counts the kits that the hidden list leaves in the selection.
    var visible = _kits.Count (kit => !IsHiddenKit (kit));
    // A single kit is always in the selection text-wise, so the hidden count is reported only for
    // two or more kits.
    var text = _kits.Count switch
      {
      0 => Lng.T ("Keine Kits gefunden."),
      1 => Lng.T ("1 Kit gefunden."),
      _ when visible == _kits.Count => string.Format (Lng.T ("{0} Kits gefunden, alle in der Auswahl."), _kits.Count),
      _ => string.Format (Lng.T ("{0} Kits gefunden, {1} davon in der Auswahl."), _kits.Count, visible)
      };
    buttonSelectKits.AccessibleDescription = Lng.T ("Legt fest, welche Kits in der Auswahl darüber erscheinen.") + " " + text;
    toolTip.SetToolTip (buttonSelectKits, text);
    }

  /// <summary>Lets the user decide which kits appear in the kit selection, then applies it.</summary>
  private void ButtonSelectKits_Click (object? sender, EventArgs e)
    {
    using var dialog = new FrmKits { OwnKitFolder = KitFolder };
    dialog.Fill (_kits, _settings.HiddenKits ?? new List<string>());
    if (dialog.ShowDialog (this) != DialogResult.OK)
      return;
    // Hidden kits with no kit on this computer stay excluded: they would be back the next time a
    // package is installed.
    var known = new HashSet<string> (_kits.Select (kit => kit.Name), StringComparer.OrdinalIgnoreCase);
    // Hidden names of kits not found on this computer are kept, and the dialog's list replaces the
    // rest. Example: stored {A, X}, kits A and B present, dialog hides B. The result is {X, B}.
    _settings.HiddenKits = [.. (_settings.HiddenKits ?? []).Where (name => !known.Contains (name)), .. dialog.HiddenKits];
    _settings.Save();
    FillKitList (_kit);
    ShowKitCount();
    }

  /// <summary>Makes the current project folder the one the project browser lists and the save
  /// files open in.</summary>
  private void ApplyProjectFolder()
  {
    // An empty or blank setting means the default folder.
    _projectFolder = string.IsNullOrWhiteSpace (_settings.ProjectFolder) ? DefaultProjectFolder : _settings.ProjectFolder;
    try
      {
      Directory.CreateDirectory (_projectFolder!);
      }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
      {
      // A buggy setting or an unreachable folder (removed network server, ...): fall back to the
      // drums4me folder so the browser still opens.
      _projectFolder = DefaultProjectFolder;
      // The default folder is not guarded here. If it cannot be created, the exception propagates.
      Directory.CreateDirectory (_projectFolder);
      }
    _otherFolder = null;
    UpdateDefaultFolderButton();
    // The save files open in the folder the projects live in.
    saveFileDialog.InitialDirectory = _projectFolder;
    textBoxProjectFolder.Text = _projectFolder;
    }

  /// <summary>Saves the project to its file, or asks for a file name if there is none yet.</summary>
  private bool SaveProject() => _filePath != null && !IsDemoFile (_filePath) ? WriteProject (_filePath) : SaveProjectAs();

  /// <summary>Asks for a file name and saves the project there.</summary>
  private bool SaveProjectAs()
  {
    saveFileDialog.FileName = _filePath == null ? Lng.T ("Unbenannt") : Path.GetFileName (_filePath);
    return saveFileDialog.ShowDialog (this) == DialogResult.OK && WriteProject (saveFileDialog.FileName);
  }

  /// <summary>Writes the project to a file and makes that file the current one.</summary>
  private bool WriteProject (string path)
  {
    try
    {
      // A new project names no kit yet: it is saved with the kit it plays with, so opening it
      // again finds that kit.
      if (_project.KitName.Length == 0 && _kit != DrumKit.Empty)
        _project.KitName = _kit.Name;
      _project.Save (path);
      // The snapshot is taken only after the save succeeded, so a failed save keeps the project
      // counted as changed.
      _savedProject = _project.Snapshot();
    }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
      {
      Dialogs.Error (this, Lng.T ("Das Projekt konnte nicht gespeichert werden."), ex.Message);
      return false;
      }
    _filePath = path;
    _dirty = false;
    RememberFile (path);
    UpdateTitle();
    // The project browser lists the file names, so a new file or name can change its rows.
    if (projectBrowser.Visible)
      RefreshProjectBrowser (null);
    return true;
    }

  /// <summary>Offers to save the changes. Returns false if the current action should be cancelled.</summary>
  private bool ConfirmDiscard() => !_dirty || Dialogs.AskSaveChanges (this, _filePath == null ? Lng.T ("Unbenannt") : Path.GetFileNameWithoutExtension (_filePath), CurrentChanges()) switch
    {
    DialogResult.Yes => SaveProject(),
    DialogResult.No => true,
    _ => false
    };

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
  protected override void Dispose(bool disposing)
    {
    if (disposing && (components != null))
      {
      components.Dispose();
      }
    base.Dispose(disposing);
    }
}
