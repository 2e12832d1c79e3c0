/*
 * Main window of a drum step sequencer. The constructor localizes the controls and creates the
 * undo history and the sequencer engine from the default project. Load restores the window and
 * settings, scans kits and opens a start file, the last file or the default project. The ribbon's
 * height, the marker under the active tab and the file command panel are recomputed whenever the
 * layout can change. Keys pass through ProcessCmdKey in a fixed order: typing guards, Mono
 * workarounds, playback, Escape, the shortcut table, then tempo and volume steps. The form filters
 * application messages from Load until FormClosing removes the filter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Drums4me.Classes;
using Drums4me.Controls;
using NAudio.Wave;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;
using MessageBox = System.Windows.Forms.MessageBox;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Timer = System.Windows.Forms.Timer;

namespace Drums4me.Forms
{
    public partial class FrmDrums4me : Form, IMessageFilter
    {
        const int MaxRestartTries = 5;
        const int MaxDeviceLosses = 3;
        const double DeviceLossWindowSeconds = 30;
        const int BarFlashMs = 120;
        /// <summary>
        /// ProcessCmdKey uses these three: plus or minus moves the tempo by TempoStep, or by
        /// TempoBigStep with Ctrl; Alt with plus or minus moves the project volume by VolumeStep.
        /// </summary>
        const int TempoStep = 1;
        const int TempoBigStep = 5;
        const int VolumeStep = 5;
        const int TrainerDefaultRange = 20;
        /// <summary>
        /// Win32 message codes for WM_MOUSEMOVE, WM_MOUSELEAVE and WM_KEYUP; ProcessKeyPreview
        /// compares against WmKeyUp.
        /// </summary>
        const int WmMouseMove = 0x0200;
        const int WmMouseLeave = 0x02A3;
        const int WmKeyUp = 0x0101;
        /// <summary>
        /// Each caption is an expression-bodied property, so Lng.T runs on every read and the text
        /// follows the language active at that moment.
        /// </summary>
        static string RenameCaption => Lng.T("&Umbenennen…");
        static string RenameLockedCaption => Lng.T("Umbenennen (nur bei eigenen Kits)");
        static string CountInCaption => Lng.T("Vorzählen");
        static string SequenceError => Lng.T("Abfolge: Erlaubt sind die Ziffern 0 bis 4 und Wiederholungen wie 1x8.");
        static string AllFilterItems => Lng.T("Alle");

        readonly SequencerEngine _engine;
        public bool RestartRequested { get; private set; }
        public string? OpenFile => _filePath;
        /// <summary>
        /// Field initializers run before the constructor body, so the settings are already loaded
        /// when the constructor reads ColorMode.
        /// </summary>
        readonly AppSettings _settings = AppSettings.Load();
        List<DrumKit> _kits = new();
        DrumKit _kit = DrumKit.Empty;
        Project _project = Project.CreateDefault();
        WasapiPlayer? _output;
        string _projectFolder = DefaultProjectFolder;
        string _otherFolder;
        bool _fillingFilters;
        string? _filePath;
        bool _dirty;
        /// <summary>
        /// The constructor sets this to a snapshot of the default project.
        /// </summary>
        Project _savedProject;
        readonly UndoHistory _history;
        /// <summary>
        /// Only the string constructor sets this. Load tries it before the last opened file.
        /// </summary>
        readonly string? _startFile;
        string? _pendingFile;
        bool _updatingUi;
        bool _sequenceActive;
        long _flashEnd;
        long _flashedBar = -1;
        const int MaxStatusPathLength = 60;
        int _trainerBpm;
        WasapiPlayer? _previewOutput;
        NAudio.CoreAudioApi.MMDevice? _outputDevice;
        NAudio.CoreAudioApi.MMDevice? _previewDevice;
        const int EmptyStepHintMs = 6000;
        const int RibbonPagePadding = 4;
        const int TrailingSpace = 12;
        const string TapSign = "♩\u2009=\u2009?";
        const string TapWord = "Tap";
        const float TapSignScale = 1.5f;
        const int TabMarkerHeight = 3;
        const int TabMarkerInset = 3;
        int _menuTrack;
        int _menuPattern;
        int _menuBeat;
        object? _clip;
        Point _dragPatternStart;
        int _dragPattern = -1;
        bool _draggingPattern;
        long _playStart;
        int _restartTries;
        int _deviceLosses;
        long _firstDeviceLoss;
        string _deviceLossMessage;
        Size _defaultSize;
        string? _hoverHint;
        string? _statusError;
        string? _notice;
        const string PlaySymbol = "▶";
        const string StopSymbol = "■";
        readonly SystemColorMode _startColorMode;

        /// <summary>
        /// The constructor localizes many of these right after InitializeComponent, so they must
        /// exist by then.
        /// </summary>
        System.ComponentModel.IContainer components;
        TabControl ribbonTabs;
        TabPage tabPageFile;
        ImageList ribbonImages;
        FlowLayoutPanel flowFile;
        Panel panelFileCommands;
        Panel tabMarker;
        Panel lineFileCommands;
        Button buttonNew;
        Button buttonSave;
        Button buttonSaveAs;
        Panel groupFind;
        Label labelSearch;
        TextBox textBoxSearch;
        Label labelFilterKit;
        ComboBox comboFilterKit;
        Label labelFilterMeter;
        ComboBox comboFilterMeter;
        Label captionFind;
        Panel dividerFind;
        Panel dividerStartup;
        Button buttonExportAudio;
        Panel lineCommands;
        Button buttonCloseProject;
        Panel lineWindowCommands;
        Button buttonResetLayout;
        Button buttonFileAbout;
        Button buttonExit;
        Button buttonOtherFolder;
        Button buttonDefaultFolder;
        Button buttonDemos;
        Button buttonImportMidi;
        TabPage tabPageStart;
        FlowLayoutPanel flowStart;
        Panel groupPlay;
        Button buttonPlay;
        Label captionPlay;
        Panel dividerPlay;
        Panel groupTempo;
        Label labelTempo;
        NumericUpDown numericTempo;
        Label labelBpm;
        Button buttonTap;
        Label labelCountIn;
        NumericUpDown numericCountIn;
        Label labelCountInBars;
        Label captionTempo;
        Panel dividerTempo;
        Panel groupTrainer;
        CheckBox checkBoxTrainer;
        Label labelTrainerStepBpm;
        NumericUpDown numericTrainerStep;
        Label labelTrainerBars;
        Label labelTrainerEvery;
        NumericUpDown numericTrainerBars;
        Label labelTrainerTarget;
        NumericUpDown numericTrainerTarget;
        Label labelTrainerBpm;
        Label captionTrainer;
        Panel dividerTrainer;
        Panel groupSwing;
        RadioButton radioSwingStraight;
        RadioButton radioSwingEighths;
        RadioButton radioSwingSixteenths;
        Label captionSwing;
        Panel dividerSwing;
        Panel groupDrumkit;
        ComboBox comboKit;
        Label captionDrumkit;
        Panel dividerDrumkit;
        Panel groupPattern;
        RadioButton radioPattern1;
        RadioButton radioPattern2;
        RadioButton radioPattern3;
        RadioButton radioPattern4;
        ComboBox comboMeter;
        Button buttonClearPattern;
        Label captionPattern;
        Panel dividerPattern;
        Panel dividerSequence;
        Panel groupSequence;
        CheckBox checkBoxSequence;
        CheckBox checkBoxRepeat;
        TextBox textBoxSequence;
        Label captionSequence;
        TabPage tabPageSettings;
        FlowLayoutPanel flowSettings;
        Panel groupProjects;
        Label labelProjectFolder;
        TextBox textBoxProjectFolder;
        Button buttonProjectFolder;
        Label labelProjectHint;
        Panel groupStartup;
        CheckBox checkBoxOpenLast;
        Label captionStartup;
        Label captionProjects;
        Panel dividerProjects;
        Panel groupAppearance;
        RadioButton radioSystem;
        RadioButton radioLight;
        RadioButton radioDark;
        CheckBox checkBoxFlash;
        Label captionAppearance;
        Panel dividerAppearance;
        Panel groupLanguage;
        RadioButton radioGerman;
        RadioButton radioEnglish;
        Label captionLanguage;
        Panel dividerLanguage;
        Panel groupKits;
        Label labelOwnKits;
        Button buttonOwnKits;
        Label labelInstalledKits;
        Button buttonInstalledKits;
        Panel lineKitFolders;
        Button buttonReloadKits;
        Button buttonKitGuide;
        Button buttonSelectKits;
        Label captionKits;
        Panel dividerKits;
        Panel dividerAudio;
        Panel groupPlayback;
        Label labelClickVolume;
        Button buttonKeepScreenOn;
        Label captionPlayback;
        Panel dividerPlayback;
        Panel groupFlash;
        Label captionFlash;
        Panel dividerFlash;
        NumericUpDown numericClickVolume;
        Label labelClickVolumeUnit;
        Panel lineLatency;
        Label labelLatency;
        NumericUpDown numericLatency;
        Label labelLatencyUnit;
        Button buttonLatencyDefault;
        Button buttonTopMost;
        Panel groupAudio;
        Label labelAudioDevice;
        ComboBox comboAudioDevice;
        Label captionAudio;
        Button buttonUndo;
        Button buttonRedo;
        Button buttonQuickSave;
        Button buttonShortcuts;
        Button buttonAbout;
        Timer previewTimer;
        Timer noticeTimer;
        Timer restartTimer;
        ToolTip toolTip;
        StatusStrip statusStrip;
        ToolStripStatusLabel statusHint;
        ToolStripStatusLabel statusProjects;
        ToolStripStatusLabel statusTrainer;
        ToolStripStatusLabel statusBars;
        ToolStripStatusLabel statusTime;
        ContextMenuStrip trackNameMenu;
        ToolStripMenuItem previewTrackToolStripMenuItem;
        ToolStripMenuItem renameTrackToolStripMenuItem;
        ContextMenuStrip demosMenu;
        ToolStripMenuItem noDemosToolStripMenuItem;
        ContextMenuStrip patternMenu;
        ToolStripMenuItem copyPatternToolStripMenuItem;
        ToolStripMenuItem pastePatternToolStripMenuItem;
        ToolStripMenuItem clearPatternToolStripMenuItem;
        ContextMenuStrip beatMenu;
        ToolStripMenuItem copyBeatToolStripMenuItem;
        ToolStripMenuItem pasteBeatToolStripMenuItem;
        ToolStripMenuItem fillBeatsToolStripMenuItem;
        ToolStripMenuItem clearBeatToolStripMenuItem;
        StepGrid stepGrid;
        ProjectBrowser projectBrowser;
        Timer playheadTimer;
        Timer pendingOpenTimer;
        FolderBrowserDialog otherFolderDialog;
        FolderBrowserDialog projectFolderDialog;
        SaveFileDialog saveFileDialog;
        OpenFileDialog midiFileDialog;

        public FrmDrums4me()
        {
            InitializeComponent();
            // Context menus are not children of the form, so each one is localized separately
            // after the form and its tooltips.
            Lng.Apply(this, toolTip);
            Lng.Apply(trackNameMenu);
            Lng.Apply(demosMenu);
            Lng.Apply(patternMenu);
            Lng.Apply(beatMenu);
            // The dialogs' designer texts act as lookup keys. The three calls below pass an
            // explicit key with the designer text as the second argument.
            otherFolderDialog.Description = Lng.T(otherFolderDialog.Description);
            projectFolderDialog.Description = Lng.T(projectFolderDialog.Description);
            saveFileDialog.Filter = Lng.T(saveFileDialog.Filter);
            saveFileDialog.Title = Lng.T(saveFileDialog.Title);
            midiFileDialog.Filter = Lng.T(midiFileDialog.Filter);
            midiFileDialog.Title = Lng.T(midiFileDialog.Title);
            checkBoxOpenLast.Text = Lng.T("OpenLast", checkBoxOpenLast.Text);
            labelTrainerEvery.Text = Lng.T("TrainerEvery", labelTrainerEvery.Text);
            buttonRedo.AccessibleName = Lng.T("Redo", buttonRedo.AccessibleName);
            // Keeps the color mode the program started with, separate from later changes to
            // _settings.
            _startColorMode = _settings.ColorMode;
            _savedProject = _project.Snapshot();
            _history = new UndoHistory(_project);
            // Created last, after _project and _history are set, because CurrentState() builds the
            // engine's initial state.
            _engine = new SequencerEngine(CurrentState());
        }

        /// <summary>
        /// this() runs first and does all the setup; _startFile is readonly, so it can only be
        /// assigned here.
        /// </summary>
        public FrmDrums4me(string startFile) : this()
        {
            _startFile = startFile;
        }

        void FrmDrums4me_Load(object? sender, EventArgs e)
        {
            // Registered on Load and removed in FormClosing. This lets the form see messages
            // before they are dispatched to controls.
            Application.AddMessageFilter(this);
            // Captured before RestoreWindow changes Size, so it holds the designer size.
            _defaultSize = Size;
            RestoreWindow();

            // In dark mode the status labels lose their borders and the separator lines get a dark
            // gray.
            if (Application.IsDarkModeEnabled)
            {
                statusProjects.BorderSides = ToolStripStatusLabelBorderSides.None;
                statusTrainer.BorderSides = ToolStripStatusLabelBorderSides.None;
                statusBars.BorderSides = ToolStripStatusLabelBorderSides.None;
                statusTime.BorderSides = ToolStripStatusLabelBorderSides.None;
                lineCommands.BackColor = Color.FromArgb(56, 56, 56);
                lineWindowCommands.BackColor = lineCommands.BackColor;
                lineKitFolders.BackColor = lineCommands.BackColor;
                lineLatency.BackColor = lineCommands.BackColor;
            }
            // The own-kit folder is created before ScanKits reads it.
            Directory.CreateDirectory(KitFolder);
            ApplyProjectFolder();
            checkBoxFlash.Checked = _settings.FlashOnBar;
            TopMost = _settings.AlwaysOnTop;
            ShowQuickSwitches();
            // Setting a NumericUpDown Value outside Minimum..Maximum throws, so stored values are
            // clamped first and written back. For example, a stored volume of 150 with a maximum
            // of 100 is shown and saved as 100.
            _settings.CountInVolume = Math.Clamp(_settings.CountInVolume, (int)numericClickVolume.Minimum, (int)numericClickVolume.Maximum);
            numericClickVolume.Value = _settings.CountInVolume;
            _settings.OutputLatencyMs = Math.Clamp(_settings.OutputLatencyMs, (int)numericLatency.Minimum, (int)numericLatency.Maximum);
            numericLatency.Value = _settings.OutputLatencyMs;
            checkBoxOpenLast.Checked = _settings.OpenLastFile;
            FillAudioDevices();
            projectBrowser.SetColumnWidths(_settings.ColumnWidths);
            comboMeter.Items.AddRange(Meter.All.ToArray());
            ShowColorMode();
            ShowLanguage();
            buttonOwnKits.AccessibleDescription = string.Format(Lng.T("Öffnet den Ordner für eigene Kits: {0}"), KitFolder);
            buttonInstalledKits.AccessibleDescription = string.Format(Lng.T("Öffnet den Ordner der installierten Kits: {0}"), SharedKitFolder);
            ActiveControl = buttonPlay;

            // Kits are scanned before a project is loaded.
            ScanKits();
            ShowKitCount();

            // A start file wins. If it fails to load, the last file is not tried. Otherwise the
            // last file loads only if OpenLastFile is set and the file exists; short-circuiting
            // skips LoadProjectFile in every other case.
            var loaded = _startFile != null
                ? LoadProjectFile(_startFile)
                : _settings.OpenLastFile
                    && _settings.LastFile is { } lastFile
                    && File.Exists(lastFile)
                    && LoadProjectFile(lastFile);
            if (!loaded)
            {
                // Shows the default project when nothing was loaded.
                ApplyProject();
            }
            if (_kits.Count == 0)
            {
                ShowNoKitsMessage();
            }
            // Done last, so the measurements use the final contents.
            UpdateRibbonHeight();
            PlaceFileCommands();
            PlaceTabMarker();
        }

        // A strip in the accent color under the active tab marks which control group is shown.
        void PlaceTabMarker()
        {
            // Returns when no tab is selected, because GetTabRect needs a valid index.
            if (ribbonTabs.SelectedIndex < 0) return;
            var tabRect = ribbonTabs.GetTabRect(ribbonTabs.SelectedIndex);
            var inset = LogicalToDeviceUnits(TabMarkerInset);
            var height = LogicalToDeviceUnits(TabMarkerHeight);
            tabMarker.BackColor = Theme.Accent;
            // GetTabRect is relative to the tab control, so the tab control's Left and Top are
            // added. At 200% scaling the inset and height become 6 pixels each, so the marker is
            // 12 pixels narrower than the tab and sits on its bottom edge.
            tabMarker.SetBounds(ribbonTabs.Left + tabRect.Left + inset, ribbonTabs.Top + tabRect.Bottom - height,
                tabRect.Width - 2 * inset, height);
        }

        // The commands sit between the tab headers and the status line.
        void PlaceFileCommands()
        {
            // The first tab's header bottom, offset by the tab control's Top, is where the page
            // content starts.
            var top = ribbonTabs.Top + ribbonTabs.GetTabRect(0).Bottom;
            panelFileCommands.SetBounds(0, top, panelFileCommands.Width, statusStrip.Top - top);
            // Mono scales the panel to its font but not the Padding that leaves room for it, so
            // the room follows the panel's width.
            tabPageFile.Padding = new Padding(tabPageFile.Padding.Left + panelFileCommands.Width - projectBrowser.Padding.Left, 0, 0, 0);
            projectBrowser.Padding = new Padding(panelFileCommands.Width, 0, 0, 0);
        }

        void FrmDrums4me_Resize(object? sender, EventArgs e)
        {
            UpdateRibbonHeight();
        }

        // Each page wraps its groups; the wrap (and with it the height the ribbon needs)
        // is only known once they are laid out at their final width.
        void UpdateRibbonHeight()
        {
            // Sizes are not meaningful while minimized. The method also returns when there is no
            // selected tab or its first control is not a FlowLayoutPanel.
            if (WindowState == FormWindowState.Minimized
                || ribbonTabs.SelectedTab?.Controls[0] is not FlowLayoutPanel flow)
                return;
            var display = ribbonTabs.DisplayRectangle;
            var width = display.Width - ribbonTabs.SelectedTab.Padding.Horizontal;
            ShowTrailingDivider(flow, width);
            // The tab headers and borders take ribbonTabs.Height minus the display height. A
            // preferred height queried with height 0 means no height limit. For example, 120 - 95
            // = 25 of chrome, plus a flow needing 80, plus 4 padding gives 109.
            var height = ribbonTabs.Height - display.Height
                       + flow.GetPreferredSize(new Size(width, 0)).Height
                       + RibbonPagePadding;
            // Assigned only on change, so an equal height does not trigger another layout pass.
            if (ribbonTabs.Height != height)
            {
                ribbonTabs.Height = height;
            }
        }

        void ShowTrailingDivider(FlowLayoutPanel flow, int width)
        {
            var controls = flow.Controls;
            // The last control of each flow is taken to be the trailing divider, so a flow with no
            // controls would fail at this index.
            var divider = controls[controls.Count - 1];
            // The divider stays visible only if every group fits on one row with room to spare.
            // For example, groups of 300 and 400 with 6 pixels of margin each make 712; adding a
            // 2-pixel divider and 12 of trailing space gives 726, which fits a width of 730. The
            // divider's own margin is not counted.
            bool fits = flow.Controls.Cast<Control>()
                .Where(control => !ReferenceEquals(control, divider))
                .Sum(control => control.Width + control.Margin.Horizontal)
                + divider.Width + LogicalToDeviceUnits(TrailingSpace) <= width;
            if (divider.Visible != fits)
            {
                divider.Visible = fits;
            }
        }

        void RestoreWindow()
        {
            var placement = _settings.Window;
            // Without saved placement the designer position and size stay.
            if (placement == null)
            {
                return;
            }

            // The saved size is raised to at least MinimumSize.
            var bounds = new Rectangle(placement.X, placement.Y, Math.Max(placement.Width, MinimumSize.Width), Math.Max(placement.Height, MinimumSize.Height));
            var titleBar = new Rectangle(bounds.X, bounds.Y, bounds.Width, SystemInformation.CaptionHeight);
            // The window is restored only if a caption-high strip at its top meets a screen's
            // working area. A window saved on a disconnected monitor therefore opens at the
            // default place.
            if (!Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(titleBar)))
            {
                return;
            }
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            if (placement.Maximized)
            {
                // Maximized is set after Bounds, so un-maximizing returns to the saved bounds.
                WindowState = FormWindowState.Maximized;
            }
        }

        void FrmDrums4me_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // If discarding is refused, closing is cancelled and nothing is stopped or saved.
            if (!ConfirmDiscard())
            {
                e.Cancel = true;
                return;
            }
            StopPlayback();
            StopPreview();
            Application.RemoveMessageFilter(this);
            _settings.ColumnWidths = projectBrowser.GetColumnWidths();
            // When maximized or minimized, Bounds is not the normal window, so RestoreBounds is
            // stored instead.
            var bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            _settings.Window = new WindowPlacement(bounds.X, bounds.Y, bounds.Width, bounds.Height, WindowState == FormWindowState.Maximized);
            _settings.Save();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While typing, Ctrl+Z and Ctrl+Y return false before RunShortcut can see them, so the
            // text box does its own undo instead of the project's.
            if ((keyData == (Keys.Control | Keys.Z) || keyData == (Keys.Control | Keys.Y)) && IsTyping)
            {
                return false;
            }
            // Mono's list view opens a project on Enter before the key reaches the form, whose
            // Enter would then click the button that took the focus; that Enter is dropped here.
            if (keyData == Keys.Enter && FromHandle(msg.HWnd) is { Focused: false })
            {
                return true;
            }
            // Space toggles playback from anywhere except text input and name editing.
            if (keyData == Keys.Space && !IsTyping)
            {
                TogglePlayback();
                return true;
            }
            // Escape returns to the Start tab. It is left alone while a combo box is dropped down,
            // since Escape closes that list, and while a project name is being edited.
            if (keyData == Keys.Escape && ribbonTabs.SelectedTab != tabPageStart
                && base.ActiveControl is not ComboBox { DroppedDown: true } && !projectBrowser.IsEditingName)
            {
                ribbonTabs.SelectedTab = tabPageStart;
                return true;
            }
            // Shortcuts are tried before the tempo and volume keys; a key that RunShortcut handles
            // ends here.
            if (RunShortcut(keyData))
            {
                return true;
            }
            // Both the numpad and main-keyboard plus and minus keys count. With Ctrl the step is
            // bigger: at 120 BPM, Ctrl+plus gives 125, clamped to the control's range.
            var tempoDelta = keyData switch
            {
                Keys.Add or Keys.Oemplus => TempoStep,
                Keys.Subtract or Keys.OemMinus => -TempoStep,
                Keys.Control | Keys.Add or Keys.Control | Keys.Oemplus => TempoBigStep,
                Keys.Control | Keys.Subtract or Keys.Control | Keys.OemMinus => -TempoBigStep,
                _ => 0,
            };
            if (tempoDelta != 0 && !IsTyping && CanEditProject)
            {
                numericTempo.Value = Math.Clamp(numericTempo.Value + tempoDelta, numericTempo.Minimum, numericTempo.Maximum);
                return true;
            }
            var volumeDelta = keyData switch
            {
                Keys.Alt | Keys.Add or Keys.Alt | Keys.Oemplus => VolumeStep,
                Keys.Alt | Keys.Subtract or Keys.Alt | Keys.OemMinus => -VolumeStep,
                _ => 0,
            };
            // Unlike tempo, the volume check does not test IsTyping.
            if (volumeDelta != 0 && CanEditProject)
            {
                // The volume is clamped to 0..100, so 98 plus 5 becomes 100. ProjectEdited records
                // the change under the label "volume".
                _project.VolumePercent = Math.Clamp(_project.VolumePercent + volumeDelta, 0, 100);
                ProjectEdited("volume");
                ShowNotice(string.Format(Lng.T("Gesamtlautstärke: {0} %"), _project.VolumePercent));
                return true;
            }
            // Every key not handled above goes to the default processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Mono's buttons (and check and radio boxes) click on a Space key-up even when
        // ProcessCmdKey took its key-down, which Windows' do not; that key-up is dropped here.
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // For WM_KEYUP, WParam holds the virtual-key code.
            if (m.Msg == WmKeyUp && (Keys)(int)m.WParam == Keys.Space && !IsTyping)
            {
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        bool RunShortcut(Keys keyData)
        {
            // The first arm's explicit Action gives every arm a common delegate type. Arms are
            // tried in order and their when guards must hold; null means the key is not a shortcut
            // and ProcessCmdKey goes on.
            var action = keyData switch
            {
                Keys.Control | Keys.N => new Action(() => ButtonNew_Click(this, EventArgs.Empty)),
                Keys.Control | Keys.O => () => ribbonTabs.SelectedTab = projectBrowser.Visible ? tabPageStart : tabPageFile,
                Keys.Alt | Keys.D => () => ribbonTabs.SelectedTab = tabPageFile,
                Keys.Control | Keys.F => FocusSearch,
                Keys.Control | Keys.S => () => SaveProject(),
                Keys.Control | Keys.Shift | Keys.S => () => SaveProjectAs(),
                Keys.Control | Keys.Z => () => ButtonUndo_Click(this, EventArgs.Empty),
                Keys.Control | Keys.Y => () => ButtonRedo_Click(this, EventArgs.Empty),
                Keys.Control | Keys.T when !projectBrowser.Visible => () => ButtonTap_Click(this, EventArgs.Empty),
                Keys.Control | Keys.Delete when CanEditProject && !IsTyping => () => ButtonClearPattern_Click(this, EventArgs.Empty),
                Keys.Control | Keys.C when CanEditProject && !IsTyping && base.ActiveControl is not NumericUpDown => CopySelection,
                Keys.Control | Keys.V when CanEditProject && !IsTyping && base.ActiveControl is not NumericUpDown => PasteClip,
                Keys.Control | Keys.Oemcomma => () => ribbonTabs.SelectedTab = tabPageSettings,
                Keys.F1 => () => Dialogs.ShowShortcuts(this),
                _ => null,
            };
            action?.Invoke();
            return action != null;
        }

        /// <summary>
        /// Project edits by key are off while the project browser is shown.
        /// </summary>
        bool CanEditProject => !projectBrowser.Visible;
        /// <summary>
        /// Uses the form's active control, so typing counts only when a TextBox itself has the
        /// focus or a project name is being edited.
        /// </summary>
        bool IsTyping => base.ActiveControl is TextBox || projectBrowser.IsEditingName;
    }
}
