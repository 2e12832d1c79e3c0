namespace Drums4me.Forms;

public partial class FrmDrums4me {
	private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDrums4me));
        ribbonTabs = new System.Windows.Forms.TabControl();
        tabPageFile = new System.Windows.Forms.TabPage();
        flowFile = new System.Windows.Forms.FlowLayoutPanel();
        groupFind = new System.Windows.Forms.Panel();
        labelSearch = new System.Windows.Forms.Label();
        textBoxSearch = new System.Windows.Forms.TextBox();
        labelFilterKit = new System.Windows.Forms.Label();
        comboFilterKit = new System.Windows.Forms.ComboBox();
        labelFilterMeter = new System.Windows.Forms.Label();
        comboFilterMeter = new System.Windows.Forms.ComboBox();
        captionFind = new System.Windows.Forms.Label();
        dividerFind = new System.Windows.Forms.Panel();
        groupStartup = new System.Windows.Forms.Panel();
        checkBoxOpenLast = new System.Windows.Forms.CheckBox();
        captionStartup = new System.Windows.Forms.Label();
        dividerStartup = new System.Windows.Forms.Panel();
        tabPageStart = new System.Windows.Forms.TabPage();
        flowStart = new System.Windows.Forms.FlowLayoutPanel();
        groupPlay = new System.Windows.Forms.Panel();
        buttonPlay = new System.Windows.Forms.Button();
        captionPlay = new System.Windows.Forms.Label();
        dividerPlay = new System.Windows.Forms.Panel();
        groupTempo = new System.Windows.Forms.Panel();
        labelTempo = new System.Windows.Forms.Label();
        numericTempo = new System.Windows.Forms.NumericUpDown();
        labelBpm = new System.Windows.Forms.Label();
        buttonTap = new System.Windows.Forms.Button();
        labelCountIn = new System.Windows.Forms.Label();
        numericCountIn = new System.Windows.Forms.NumericUpDown();
        labelCountInBars = new System.Windows.Forms.Label();
        captionTempo = new System.Windows.Forms.Label();
        dividerTempo = new System.Windows.Forms.Panel();
        groupTrainer = new System.Windows.Forms.Panel();
        checkBoxTrainer = new System.Windows.Forms.CheckBox();
        labelTrainerStepBpm = new System.Windows.Forms.Label();
        numericTrainerStep = new System.Windows.Forms.NumericUpDown();
        labelTrainerBars = new System.Windows.Forms.Label();
        labelTrainerEvery = new System.Windows.Forms.Label();
        numericTrainerBars = new System.Windows.Forms.NumericUpDown();
        labelTrainerTarget = new System.Windows.Forms.Label();
        numericTrainerTarget = new System.Windows.Forms.NumericUpDown();
        labelTrainerBpm = new System.Windows.Forms.Label();
        captionTrainer = new System.Windows.Forms.Label();
        dividerTrainer = new System.Windows.Forms.Panel();
        groupSwing = new System.Windows.Forms.Panel();
        radioSwingStraight = new System.Windows.Forms.RadioButton();
        radioSwingEighths = new System.Windows.Forms.RadioButton();
        radioSwingSixteenths = new System.Windows.Forms.RadioButton();
        captionSwing = new System.Windows.Forms.Label();
        dividerSwing = new System.Windows.Forms.Panel();
        groupDrumkit = new System.Windows.Forms.Panel();
        comboKit = new System.Windows.Forms.ComboBox();
        buttonSelectKits = new System.Windows.Forms.Button();
        captionDrumkit = new System.Windows.Forms.Label();
        dividerDrumkit = new System.Windows.Forms.Panel();
        groupPattern = new System.Windows.Forms.Panel();
        radioPattern1 = new System.Windows.Forms.RadioButton();
        radioPattern2 = new System.Windows.Forms.RadioButton();
        radioPattern3 = new System.Windows.Forms.RadioButton();
        radioPattern4 = new System.Windows.Forms.RadioButton();
        comboMeter = new System.Windows.Forms.ComboBox();
        buttonClearPattern = new System.Windows.Forms.Button();
        captionPattern = new System.Windows.Forms.Label();
        dividerPattern = new System.Windows.Forms.Panel();
        groupSequence = new System.Windows.Forms.Panel();
        checkBoxSequence = new System.Windows.Forms.CheckBox();
        checkBoxRepeat = new System.Windows.Forms.CheckBox();
        textBoxSequence = new System.Windows.Forms.TextBox();
        captionSequence = new System.Windows.Forms.Label();
        dividerSequence = new System.Windows.Forms.Panel();
        tabPageSettings = new System.Windows.Forms.TabPage();
        flowSettings = new System.Windows.Forms.FlowLayoutPanel();
        groupProjects = new System.Windows.Forms.Panel();
        labelProjectFolder = new System.Windows.Forms.Label();
        textBoxProjectFolder = new System.Windows.Forms.TextBox();
        buttonProjectFolder = new System.Windows.Forms.Button();
        labelProjectHint = new System.Windows.Forms.Label();
        captionProjects = new System.Windows.Forms.Label();
        dividerProjects = new System.Windows.Forms.Panel();
        groupAppearance = new System.Windows.Forms.Panel();
        radioSystem = new System.Windows.Forms.RadioButton();
        radioLight = new System.Windows.Forms.RadioButton();
        radioDark = new System.Windows.Forms.RadioButton();
        checkBoxFlash = new System.Windows.Forms.CheckBox();
        captionAppearance = new System.Windows.Forms.Label();
        dividerAppearance = new System.Windows.Forms.Panel();
        groupLanguage = new System.Windows.Forms.Panel();
        radioGerman = new System.Windows.Forms.RadioButton();
        radioEnglish = new System.Windows.Forms.RadioButton();
        captionLanguage = new System.Windows.Forms.Label();
        dividerLanguage = new System.Windows.Forms.Panel();
        groupKits = new System.Windows.Forms.Panel();
        labelOwnKits = new System.Windows.Forms.Label();
        buttonOwnKits = new System.Windows.Forms.Button();
        labelInstalledKits = new System.Windows.Forms.Label();
        buttonInstalledKits = new System.Windows.Forms.Button();
        lineKitFolders = new System.Windows.Forms.Panel();
        buttonReloadKits = new System.Windows.Forms.Button();
        buttonKitGuide = new System.Windows.Forms.Button();
        captionKits = new System.Windows.Forms.Label();
        dividerKits = new System.Windows.Forms.Panel();
        groupAudio = new System.Windows.Forms.Panel();
        labelAudioDevice = new System.Windows.Forms.Label();
        comboAudioDevice = new System.Windows.Forms.ComboBox();
        captionAudio = new System.Windows.Forms.Label();
        dividerAudio = new System.Windows.Forms.Panel();
        groupPlayback = new System.Windows.Forms.Panel();
        labelClickVolume = new System.Windows.Forms.Label();
        buttonKeepScreenOn = new System.Windows.Forms.Button();
        captionPlayback = new System.Windows.Forms.Label();
        dividerPlayback = new System.Windows.Forms.Panel();
        groupFlash = new System.Windows.Forms.Panel();
        captionFlash = new System.Windows.Forms.Label();
        dividerFlash = new System.Windows.Forms.Panel();
        numericClickVolume = new System.Windows.Forms.NumericUpDown();
        labelClickVolumeUnit = new System.Windows.Forms.Label();
        lineLatency = new System.Windows.Forms.Panel();
        labelLatency = new System.Windows.Forms.Label();
        numericLatency = new System.Windows.Forms.NumericUpDown();
        labelLatencyUnit = new System.Windows.Forms.Label();
        buttonLatencyDefault = new System.Windows.Forms.Button();
        buttonTopMost = new System.Windows.Forms.Button();
        ribbonImages = new System.Windows.Forms.ImageList(components);
        panelFileCommands = new System.Windows.Forms.Panel();
        buttonNew = new System.Windows.Forms.Button();
        buttonSave = new System.Windows.Forms.Button();
        buttonSaveAs = new System.Windows.Forms.Button();
        buttonExportAudio = new System.Windows.Forms.Button();
        buttonCloseProject = new System.Windows.Forms.Button();
        lineCommands = new System.Windows.Forms.Panel();
        buttonOtherFolder = new System.Windows.Forms.Button();
        buttonDefaultFolder = new System.Windows.Forms.Button();
        buttonDemos = new System.Windows.Forms.Button();
        buttonImportMidi = new System.Windows.Forms.Button();
        lineWindowCommands = new System.Windows.Forms.Panel();
        buttonResetLayout = new System.Windows.Forms.Button();
        buttonFileAbout = new System.Windows.Forms.Button();
        buttonExit = new System.Windows.Forms.Button();
        lineFileCommands = new System.Windows.Forms.Panel();
        tabMarker = new System.Windows.Forms.Panel();
        buttonUndo = new System.Windows.Forms.Button();
        buttonRedo = new System.Windows.Forms.Button();
        buttonQuickSave = new System.Windows.Forms.Button();
        buttonShortcuts = new System.Windows.Forms.Button();
        buttonAbout = new System.Windows.Forms.Button();
        stepGrid = new Drums4me.Controls.StepGrid();
        projectBrowser = new Drums4me.Controls.ProjectBrowser();
        statusStrip = new System.Windows.Forms.StatusStrip();
        statusHint = new System.Windows.Forms.ToolStripStatusLabel();
        statusProjects = new System.Windows.Forms.ToolStripStatusLabel();
        statusTrainer = new System.Windows.Forms.ToolStripStatusLabel();
        statusBars = new System.Windows.Forms.ToolStripStatusLabel();
        statusTime = new System.Windows.Forms.ToolStripStatusLabel();
        playheadTimer = new System.Windows.Forms.Timer(components);
        previewTimer = new System.Windows.Forms.Timer(components);
        noticeTimer = new System.Windows.Forms.Timer(components);
        restartTimer = new System.Windows.Forms.Timer(components);
        toolTip = new System.Windows.Forms.ToolTip(components);
        trackNameMenu = new System.Windows.Forms.ContextMenuStrip(components);
        previewTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        renameTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        demosMenu = new System.Windows.Forms.ContextMenuStrip(components);
        noDemosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        patternMenu = new System.Windows.Forms.ContextMenuStrip(components);
        copyPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        pastePatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        clearPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        beatMenu = new System.Windows.Forms.ContextMenuStrip(components);
        copyBeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        pasteBeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        fillBeatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        clearBeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        pendingOpenTimer = new System.Windows.Forms.Timer(components);
        otherFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
        projectFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
        saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        midiFileDialog = new System.Windows.Forms.OpenFileDialog();
        ribbonTabs.SuspendLayout();
        tabPageFile.SuspendLayout();
        flowFile.SuspendLayout();
        groupFind.SuspendLayout();
        groupStartup.SuspendLayout();
        tabPageStart.SuspendLayout();
        flowStart.SuspendLayout();
        groupPlay.SuspendLayout();
        groupTempo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numericTempo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericCountIn).BeginInit();
        groupTrainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numericTrainerStep).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericTrainerBars).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericTrainerTarget).BeginInit();
        groupSwing.SuspendLayout();
        groupDrumkit.SuspendLayout();
        groupPattern.SuspendLayout();
        groupSequence.SuspendLayout();
        tabPageSettings.SuspendLayout();
        flowSettings.SuspendLayout();
        groupProjects.SuspendLayout();
        groupAppearance.SuspendLayout();
        groupLanguage.SuspendLayout();
        groupKits.SuspendLayout();
        groupAudio.SuspendLayout();
        groupPlayback.SuspendLayout();
        groupFlash.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numericClickVolume).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericLatency).BeginInit();
        panelFileCommands.SuspendLayout();
        statusStrip.SuspendLayout();
        trackNameMenu.SuspendLayout();
        demosMenu.SuspendLayout();
        patternMenu.SuspendLayout();
        beatMenu.SuspendLayout();
        SuspendLayout();
        // 
        // ribbonTabs
        // 
        ribbonTabs.Controls.Add(tabPageFile);
        ribbonTabs.Controls.Add(tabPageStart);
        ribbonTabs.Controls.Add(tabPageSettings);
        ribbonTabs.Dock = System.Windows.Forms.DockStyle.Top;
        ribbonTabs.ImageList = ribbonImages;
        ribbonTabs.Location = new System.Drawing.Point(0, 0);
        ribbonTabs.Name = "ribbonTabs";
        ribbonTabs.SelectedIndex = 1;
        ribbonTabs.ShowToolTips = true;
        ribbonTabs.Size = new System.Drawing.Size(1260, 124);
        ribbonTabs.TabIndex = 0;
        ribbonTabs.SelectedIndexChanged += RibbonTabs_SelectedIndexChanged;
        // 
        // tabPageFile
        // 
        tabPageFile.AccessibleName = "Datei";
        tabPageFile.Controls.Add(flowFile);
        tabPageFile.ImageIndex = 0;
        tabPageFile.Location = new System.Drawing.Point(4, 26);
        tabPageFile.Name = "tabPageFile";
        tabPageFile.Padding = new System.Windows.Forms.Padding(236, 0, 0, 0);
        tabPageFile.Size = new System.Drawing.Size(1252, 94);
        tabPageFile.TabIndex = 0;
        tabPageFile.ToolTipText = "Datei (Strg+O oder Alt+D): Projekte, Neu, Speichern und mehr. Esc führt zurück zur Karte Start.";
        // 
        // flowFile
        // 
        flowFile.Controls.Add(groupFind);
        flowFile.Controls.Add(dividerFind);
        flowFile.Controls.Add(groupStartup);
        flowFile.Controls.Add(dividerStartup);
        flowFile.Controls.Add(groupProjects);
        flowFile.Controls.Add(dividerProjects);
        flowFile.Dock = System.Windows.Forms.DockStyle.Fill;
        flowFile.Location = new System.Drawing.Point(236, 0);
        flowFile.Name = "flowFile";
        flowFile.Size = new System.Drawing.Size(1016, 94);
        flowFile.TabIndex = 0;
        // 
        // groupFind
        // 
        groupFind.Controls.Add(labelSearch);
        groupFind.Controls.Add(textBoxSearch);
        groupFind.Controls.Add(labelFilterKit);
        groupFind.Controls.Add(comboFilterKit);
        groupFind.Controls.Add(labelFilterMeter);
        groupFind.Controls.Add(comboFilterMeter);
        groupFind.Controls.Add(captionFind);
        groupFind.Location = new System.Drawing.Point(0, 0);
        groupFind.Margin = new System.Windows.Forms.Padding(0);
        groupFind.Name = "groupFind";
        groupFind.Size = new System.Drawing.Size(480, 90);
        groupFind.TabIndex = 0;
        // 
        // labelSearch
        // 
        labelSearch.AccessibleDescription = "Sucht in den Namen der Projekte und Ordner.";
        labelSearch.AutoSize = true;
        labelSearch.Location = new System.Drawing.Point(8, 11);
        labelSearch.Name = "labelSearch";
        labelSearch.Size = new System.Drawing.Size(53, 19);
        labelSearch.TabIndex = 0;
        labelSearch.Text = "Suchen";
        // 
        // textBoxSearch
        // 
        textBoxSearch.AccessibleDescription = "Sucht in den Namen der Projekte und Ordner. Strg+F. Enter öffnet das markierte Projekt, Pfeil runter springt in die Liste.";
        textBoxSearch.Location = new System.Drawing.Point(62, 5);
        textBoxSearch.Name = "textBoxSearch";
        textBoxSearch.PlaceholderText = "Name oder Ordner (Strg+F)";
        textBoxSearch.Size = new System.Drawing.Size(400, 28);
        textBoxSearch.TabIndex = 1;
        textBoxSearch.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        textBoxSearch.TextChanged += BrowserFilter_Changed;
        textBoxSearch.KeyDown += TextBoxSearch_KeyDown;
        // 
        // labelFilterKit
        // 
        labelFilterKit.AccessibleDescription = "Zeigt nur Projekte mit diesem Kit.";
        labelFilterKit.AutoSize = true;
        labelFilterKit.Location = new System.Drawing.Point(8, 42);
        labelFilterKit.Name = "labelFilterKit";
        labelFilterKit.Size = new System.Drawing.Size(25, 19);
        labelFilterKit.TabIndex = 2;
        labelFilterKit.Text = "Kit";
        // 
        // comboFilterKit
        // 
        comboFilterKit.AccessibleDescription = "Zeigt nur Projekte mit diesem Kit.";
        comboFilterKit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboFilterKit.Location = new System.Drawing.Point(62, 37);
        comboFilterKit.MaxDropDownItems = 20;
        comboFilterKit.Name = "comboFilterKit";
        comboFilterKit.Size = new System.Drawing.Size(170, 28);
        comboFilterKit.TabIndex = 3;
        comboFilterKit.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        comboFilterKit.SelectedIndexChanged += BrowserFilter_Changed;
        // 
        // labelFilterMeter
        // 
        labelFilterMeter.AccessibleDescription = "Zeigt nur Projekte, in denen diese Taktart vorkommt.";
        labelFilterMeter.AutoSize = true;
        labelFilterMeter.Location = new System.Drawing.Point(246, 42);
        labelFilterMeter.Name = "labelFilterMeter";
        labelFilterMeter.Size = new System.Drawing.Size(50, 19);
        labelFilterMeter.TabIndex = 4;
        labelFilterMeter.Text = "Taktart";
        // 
        // comboFilterMeter
        // 
        comboFilterMeter.AccessibleDescription = "Zeigt nur Projekte, in denen diese Taktart vorkommt.";
        comboFilterMeter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboFilterMeter.Location = new System.Drawing.Point(300, 37);
        comboFilterMeter.Name = "comboFilterMeter";
        comboFilterMeter.Size = new System.Drawing.Size(162, 28);
        comboFilterMeter.TabIndex = 5;
        comboFilterMeter.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        comboFilterMeter.SelectedIndexChanged += BrowserFilter_Changed;
        // 
        // captionFind
        // 
        captionFind.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionFind.ForeColor = System.Drawing.SystemColors.GrayText;
        captionFind.Location = new System.Drawing.Point(0, 72);
        captionFind.Name = "captionFind";
        captionFind.Size = new System.Drawing.Size(480, 18);
        captionFind.TabIndex = 6;
        captionFind.Text = "Finden";
        captionFind.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerFind
        // 
        dividerFind.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerFind.Location = new System.Drawing.Point(480, 4);
        dividerFind.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerFind.Name = "dividerFind";
        dividerFind.Size = new System.Drawing.Size(1, 82);
        dividerFind.TabIndex = 1;
        // 
        // groupStartup
        // 
        groupStartup.Controls.Add(checkBoxOpenLast);
        groupStartup.Controls.Add(captionStartup);
        groupStartup.Location = new System.Drawing.Point(481, 0);
        groupStartup.Margin = new System.Windows.Forms.Padding(0);
        groupStartup.Name = "groupStartup";
        groupStartup.Size = new System.Drawing.Size(150, 90);
        groupStartup.TabIndex = 2;
        // 
        // checkBoxOpenLast
        // 
        checkBoxOpenLast.AccessibleDescription = "Lädt beim Programmstart das zuletzt benutzte Projekt. Sonst beginnst du mit einem neuen.";
        checkBoxOpenLast.Appearance = System.Windows.Forms.Appearance.ToggleSwitch;
        checkBoxOpenLast.AutoSize = true;
        checkBoxOpenLast.Location = new System.Drawing.Point(10, 14);
        checkBoxOpenLast.Name = "checkBoxOpenLast";
        checkBoxOpenLast.Size = new System.Drawing.Size(129, 38);
        checkBoxOpenLast.TabIndex = 0;
        checkBoxOpenLast.Text = "Letzte Datei\r\nwieder öffnen";
        checkBoxOpenLast.UseVisualStyleBackColor = true;
        checkBoxOpenLast.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        checkBoxOpenLast.CheckedChanged += CheckBoxOpenLast_CheckedChanged;
        // 
        // captionStartup
        // 
        captionStartup.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionStartup.ForeColor = System.Drawing.SystemColors.GrayText;
        captionStartup.Location = new System.Drawing.Point(0, 72);
        captionStartup.Name = "captionStartup";
        captionStartup.Size = new System.Drawing.Size(150, 18);
        captionStartup.TabIndex = 1;
        captionStartup.Text = "Programmstart";
        captionStartup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerStartup
        // 
        dividerStartup.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerStartup.Location = new System.Drawing.Point(631, 4);
        dividerStartup.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerStartup.Name = "dividerStartup";
        dividerStartup.Size = new System.Drawing.Size(1, 82);
        dividerStartup.TabIndex = 3;
        // 
        // tabPageStart
        // 
        tabPageStart.Controls.Add(flowStart);
        tabPageStart.Location = new System.Drawing.Point(4, 24);
        tabPageStart.Name = "tabPageStart";
        tabPageStart.Size = new System.Drawing.Size(1252, 96);
        tabPageStart.TabIndex = 1;
        tabPageStart.Text = "Start";
        // 
        // flowStart
        // 
        flowStart.Controls.Add(groupPlay);
        flowStart.Controls.Add(dividerPlay);
        flowStart.Controls.Add(groupTempo);
        flowStart.Controls.Add(dividerTempo);
        flowStart.Controls.Add(groupTrainer);
        flowStart.Controls.Add(dividerTrainer);
        flowStart.Controls.Add(groupSwing);
        flowStart.Controls.Add(dividerSwing);
        flowStart.Controls.Add(groupFlash);
        flowStart.Controls.Add(dividerFlash);
        flowStart.Controls.Add(groupDrumkit);
        flowStart.Controls.Add(dividerDrumkit);
        flowStart.Controls.Add(groupPattern);
        flowStart.Controls.Add(dividerPattern);
        flowStart.Controls.Add(groupSequence);
        flowStart.Controls.Add(dividerSequence);
        flowStart.Dock = System.Windows.Forms.DockStyle.Fill;
        flowStart.Location = new System.Drawing.Point(0, 0);
        flowStart.Name = "flowStart";
        flowStart.Size = new System.Drawing.Size(1252, 96);
        flowStart.TabIndex = 0;
        // 
        // groupPlay
        // 
        groupPlay.Controls.Add(buttonPlay);
        groupPlay.Controls.Add(captionPlay);
        groupPlay.Location = new System.Drawing.Point(0, 0);
        groupPlay.Margin = new System.Windows.Forms.Padding(0);
        groupPlay.Name = "groupPlay";
        groupPlay.Size = new System.Drawing.Size(88, 90);
        groupPlay.TabIndex = 0;
        // 
        // buttonPlay
        // 
        buttonPlay.AccessibleDescription = "Startet oder stoppt die Wiedergabe. Leertaste.";
        buttonPlay.AccessibleName = "Start";
        buttonPlay.Font = new System.Drawing.Font("Segoe UI Symbol", 22F);
        buttonPlay.Location = new System.Drawing.Point(12, 3);
        buttonPlay.Name = "buttonPlay";
        buttonPlay.Size = new System.Drawing.Size(64, 64);
        buttonPlay.TabIndex = 0;
        buttonPlay.Text = "▶";
        toolTip.SetToolTip(buttonPlay, "Start (Leertaste)");
        buttonPlay.UseVisualStyleBackColor = true;
        buttonPlay.Click += ButtonPlay_Click;
        // 
        // captionPlay
        // 
        captionPlay.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionPlay.ForeColor = System.Drawing.SystemColors.GrayText;
        captionPlay.Location = new System.Drawing.Point(0, 72);
        captionPlay.Name = "captionPlay";
        captionPlay.Size = new System.Drawing.Size(88, 18);
        captionPlay.TabIndex = 1;
        captionPlay.Text = "Wiedergabe";
        captionPlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerPlay
        // 
        dividerPlay.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerPlay.Location = new System.Drawing.Point(88, 4);
        dividerPlay.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerPlay.Name = "dividerPlay";
        dividerPlay.Size = new System.Drawing.Size(1, 82);
        dividerPlay.TabIndex = 1;
        // 
        // groupTempo
        // 
        groupTempo.Controls.Add(labelTempo);
        groupTempo.Controls.Add(numericTempo);
        groupTempo.Controls.Add(labelBpm);
        groupTempo.Controls.Add(buttonTap);
        groupTempo.Controls.Add(labelCountIn);
        groupTempo.Controls.Add(numericCountIn);
        groupTempo.Controls.Add(labelCountInBars);
        groupTempo.Controls.Add(captionTempo);
        groupTempo.Location = new System.Drawing.Point(89, 0);
        groupTempo.Margin = new System.Windows.Forms.Padding(0);
        groupTempo.Name = "groupTempo";
        groupTempo.Size = new System.Drawing.Size(222, 90);
        groupTempo.TabIndex = 2;
        // 
        // labelTempo
        // 
        labelTempo.AccessibleDescription = "Tempo in Viertelnoten pro Minute. Plus und Minus: 1 BPM. Strg+Plus und Strg+Minus: 5 BPM.";
        labelTempo.AutoSize = true;
        labelTempo.Location = new System.Drawing.Point(8, 8);
        labelTempo.Name = "labelTempo";
        labelTempo.Size = new System.Drawing.Size(50, 19);
        labelTempo.TabIndex = 0;
        labelTempo.Text = "Tempo";
        // 
        // numericTempo
        // 
        numericTempo.AccessibleDescription = "Tempo in Viertelnoten pro Minute. Plus und Minus: 1 BPM. Strg+Plus und Strg+Minus: 5 BPM.";
        numericTempo.Location = new System.Drawing.Point(66, 5);
        numericTempo.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
        numericTempo.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
        numericTempo.Name = "numericTempo";
        numericTempo.Size = new System.Drawing.Size(58, 25);
        numericTempo.TabIndex = 1;
        numericTempo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericTempo.Value = new decimal(new int[] { 80, 0, 0, 0 });
        numericTempo.ValueChanged += NumericTempo_ValueChanged;
        // 
        // labelBpm
        // 
        labelBpm.AccessibleDescription = "Tempo in Viertelnoten pro Minute. Plus und Minus: 1 BPM. Strg+Plus und Strg+Minus: 5 BPM.";
        labelBpm.AutoSize = true;
        labelBpm.Location = new System.Drawing.Point(126, 8);
        labelBpm.Name = "labelBpm";
        labelBpm.Size = new System.Drawing.Size(38, 19);
        labelBpm.TabIndex = 2;
        labelBpm.Text = "BPM";
        // 
        // buttonTap
        // 
        buttonTap.AccessibleDescription = "Öffnet ein Fenster, in dem du das Tempo mit der Leertaste tippst oder aus dem laufenden Song ermitteln lässt. Strg+T.";
        buttonTap.AccessibleName = "Tempo ermitteln";
        buttonTap.Location = new System.Drawing.Point(168, 3);
        buttonTap.Name = "buttonTap";
        buttonTap.Size = new System.Drawing.Size(48, 64);
        buttonTap.TabIndex = 3;
        toolTip.SetToolTip(buttonTap, "Tempo ermitteln (Strg+T)");
        buttonTap.UseVisualStyleBackColor = true;
        buttonTap.Click += ButtonTap_Click;
        buttonTap.Paint += ButtonTap_Paint;
        // 
        // labelCountIn
        // 
        labelCountIn.AccessibleDescription = "So viele Takte zählt ein Metronom vor, bevor die Patterns einsetzen. 0: kein Vorzählen.";
        labelCountIn.Location = new System.Drawing.Point(8, 40);
        labelCountIn.Name = "labelCountIn";
        labelCountIn.Size = new System.Drawing.Size(72, 19);
        labelCountIn.TabIndex = 4;
        labelCountIn.Text = "Vorzählen";
        // 
        // numericCountIn
        // 
        numericCountIn.AccessibleDescription = "So viele Takte zählt ein Metronom vor, bevor die Patterns einsetzen. 0: kein Vorzählen.";
        numericCountIn.Location = new System.Drawing.Point(80, 37);
        numericCountIn.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        numericCountIn.Name = "numericCountIn";
        numericCountIn.Size = new System.Drawing.Size(44, 25);
        numericCountIn.TabIndex = 5;
        numericCountIn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericCountIn.ValueChanged += NumericCountIn_ValueChanged;
        // 
        // labelCountInBars
        // 
        labelCountInBars.AccessibleDescription = "So viele Takte zählt ein Metronom vor, bevor die Patterns einsetzen. 0: kein Vorzählen.";
        labelCountInBars.AutoSize = true;
        labelCountInBars.Location = new System.Drawing.Point(126, 40);
        labelCountInBars.Name = "labelCountInBars";
        labelCountInBars.Size = new System.Drawing.Size(40, 19);
        labelCountInBars.TabIndex = 6;
        labelCountInBars.Text = "Takte";
        // 
        // captionTempo
        // 
        captionTempo.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionTempo.ForeColor = System.Drawing.SystemColors.GrayText;
        captionTempo.Location = new System.Drawing.Point(0, 72);
        captionTempo.Name = "captionTempo";
        captionTempo.Size = new System.Drawing.Size(222, 18);
        captionTempo.TabIndex = 7;
        captionTempo.Text = "Tempo";
        captionTempo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerTempo
        // 
        dividerTempo.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerTempo.Location = new System.Drawing.Point(311, 4);
        dividerTempo.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerTempo.Name = "dividerTempo";
        dividerTempo.Size = new System.Drawing.Size(1, 82);
        dividerTempo.TabIndex = 3;
        // 
        // groupTrainer
        // 
        groupTrainer.Controls.Add(checkBoxTrainer);
        groupTrainer.Controls.Add(labelTrainerStepBpm);
        groupTrainer.Controls.Add(numericTrainerStep);
        groupTrainer.Controls.Add(labelTrainerBars);
        groupTrainer.Controls.Add(labelTrainerEvery);
        groupTrainer.Controls.Add(numericTrainerBars);
        groupTrainer.Controls.Add(labelTrainerTarget);
        groupTrainer.Controls.Add(numericTrainerTarget);
        groupTrainer.Controls.Add(labelTrainerBpm);
        groupTrainer.Controls.Add(captionTrainer);
        groupTrainer.Location = new System.Drawing.Point(312, 0);
        groupTrainer.Margin = new System.Windows.Forms.Padding(0);
        groupTrainer.Name = "groupTrainer";
        groupTrainer.Size = new System.Drawing.Size(230, 90);
        groupTrainer.TabIndex = 4;
        // 
        // checkBoxTrainer
        // 
        checkBoxTrainer.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        checkBoxTrainer.AccessibleName = "Tempotrainer";
        checkBoxTrainer.Appearance = System.Windows.Forms.Appearance.ToggleSwitch;
        checkBoxTrainer.Location = new System.Drawing.Point(8, 8);
        checkBoxTrainer.Name = "checkBoxTrainer";
        checkBoxTrainer.Size = new System.Drawing.Size(84, 19);
        checkBoxTrainer.TabIndex = 0;
        checkBoxTrainer.Text = "Aktiv";
        checkBoxTrainer.UseVisualStyleBackColor = true;
        checkBoxTrainer.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        checkBoxTrainer.CheckedChanged += CheckBoxTrainer_CheckedChanged;
        // 
        // labelTrainerStepBpm
        // 
        labelTrainerStepBpm.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        labelTrainerStepBpm.AutoSize = true;
        labelTrainerStepBpm.Location = new System.Drawing.Point(53, 40);
        labelTrainerStepBpm.Name = "labelTrainerStepBpm";
        labelTrainerStepBpm.Size = new System.Drawing.Size(38, 19);
        labelTrainerStepBpm.TabIndex = 5;
        labelTrainerStepBpm.Text = "BPM";
        // 
        // numericTrainerStep
        // 
        numericTrainerStep.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        numericTrainerStep.Enabled = false;
        numericTrainerStep.Location = new System.Drawing.Point(8, 37);
        numericTrainerStep.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        numericTrainerStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericTrainerStep.Name = "numericTrainerStep";
        numericTrainerStep.Size = new System.Drawing.Size(44, 25);
        numericTrainerStep.TabIndex = 4;
        numericTrainerStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericTrainerStep.Value = new decimal(new int[] { 2, 0, 0, 0 });
        numericTrainerStep.ValueChanged += NumericTrainer_ValueChanged;
        // 
        // labelTrainerBars
        // 
        labelTrainerBars.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        labelTrainerBars.AutoSize = true;
        labelTrainerBars.Location = new System.Drawing.Point(191, 40);
        labelTrainerBars.Name = "labelTrainerBars";
        labelTrainerBars.Size = new System.Drawing.Size(40, 19);
        labelTrainerBars.TabIndex = 8;
        labelTrainerBars.Text = "Takte";
        // 
        // labelTrainerEvery
        // 
        labelTrainerEvery.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        labelTrainerEvery.Location = new System.Drawing.Point(92, 40);
        labelTrainerEvery.Name = "labelTrainerEvery";
        labelTrainerEvery.Size = new System.Drawing.Size(42, 19);
        labelTrainerEvery.TabIndex = 6;
        labelTrainerEvery.Text = "alle";
        labelTrainerEvery.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // numericTrainerBars
        // 
        numericTrainerBars.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        numericTrainerBars.Enabled = false;
        numericTrainerBars.Location = new System.Drawing.Point(134, 37);
        numericTrainerBars.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
        numericTrainerBars.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericTrainerBars.Name = "numericTrainerBars";
        numericTrainerBars.Size = new System.Drawing.Size(56, 25);
        numericTrainerBars.TabIndex = 7;
        numericTrainerBars.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericTrainerBars.Value = new decimal(new int[] { 4, 0, 0, 0 });
        numericTrainerBars.ValueChanged += NumericTrainer_ValueChanged;
        // 
        // labelTrainerTarget
        // 
        labelTrainerTarget.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        labelTrainerTarget.Location = new System.Drawing.Point(92, 8);
        labelTrainerTarget.Name = "labelTrainerTarget";
        labelTrainerTarget.Size = new System.Drawing.Size(42, 19);
        labelTrainerTarget.TabIndex = 1;
        labelTrainerTarget.Text = "bis";
        labelTrainerTarget.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // numericTrainerTarget
        // 
        numericTrainerTarget.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        numericTrainerTarget.Enabled = false;
        numericTrainerTarget.Location = new System.Drawing.Point(134, 5);
        numericTrainerTarget.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
        numericTrainerTarget.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
        numericTrainerTarget.Name = "numericTrainerTarget";
        numericTrainerTarget.Size = new System.Drawing.Size(56, 25);
        numericTrainerTarget.TabIndex = 2;
        numericTrainerTarget.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericTrainerTarget.Value = new decimal(new int[] { 120, 0, 0, 0 });
        numericTrainerTarget.ValueChanged += NumericTrainer_ValueChanged;
        // 
        // labelTrainerBpm
        // 
        labelTrainerBpm.AccessibleDescription = "Steigert das Tempo beim Spielen schrittweise bis zum Ziel. So tastest du dich an schwierige Stellen heran.";
        labelTrainerBpm.AutoSize = true;
        labelTrainerBpm.Location = new System.Drawing.Point(191, 8);
        labelTrainerBpm.Name = "labelTrainerBpm";
        labelTrainerBpm.Size = new System.Drawing.Size(38, 19);
        labelTrainerBpm.TabIndex = 3;
        labelTrainerBpm.Text = "BPM";
        // 
        // captionTrainer
        // 
        captionTrainer.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionTrainer.ForeColor = System.Drawing.SystemColors.GrayText;
        captionTrainer.Location = new System.Drawing.Point(0, 72);
        captionTrainer.Name = "captionTrainer";
        captionTrainer.Size = new System.Drawing.Size(230, 18);
        captionTrainer.TabIndex = 9;
        captionTrainer.Text = "Tempotrainer";
        captionTrainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerTrainer
        // 
        dividerTrainer.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerTrainer.Location = new System.Drawing.Point(542, 4);
        dividerTrainer.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerTrainer.Name = "dividerTrainer";
        dividerTrainer.Size = new System.Drawing.Size(1, 82);
        dividerTrainer.TabIndex = 5;
        // 
        // groupSwing
        // 
        groupSwing.Controls.Add(radioSwingStraight);
        groupSwing.Controls.Add(radioSwingEighths);
        groupSwing.Controls.Add(radioSwingSixteenths);
        groupSwing.Controls.Add(captionSwing);
        groupSwing.Location = new System.Drawing.Point(543, 0);
        groupSwing.Margin = new System.Windows.Forms.Padding(0);
        groupSwing.Name = "groupSwing";
        groupSwing.Size = new System.Drawing.Size(104, 90);
        groupSwing.TabIndex = 6;
        // 
        // radioSwingStraight
        // 
        radioSwingStraight.AccessibleDescription = "Gerader Rhythmus: Alle Schritte sind gleich lang, so wie sie im Raster stehen.";
        radioSwingStraight.AutoSize = true;
        radioSwingStraight.Checked = true;
        radioSwingStraight.Location = new System.Drawing.Point(6, 1);
        radioSwingStraight.Name = "radioSwingStraight";
        radioSwingStraight.Size = new System.Drawing.Size(68, 23);
        radioSwingStraight.TabIndex = 0;
        radioSwingStraight.TabStop = true;
        radioSwingStraight.Text = "Gerade";
        radioSwingStraight.UseVisualStyleBackColor = true;
        radioSwingStraight.CheckedChanged += RadioSwing_CheckedChanged;
        // 
        // radioSwingEighths
        // 
        radioSwingEighths.AccessibleDescription = "Swing-Achtel: Die zweite Achtel jeder Zählzeit kommt später, wie die dritte Note einer Triole. Wirkt in 2/4, 3/4, 4/4 und 5/4.";
        radioSwingEighths.AutoSize = true;
        radioSwingEighths.Location = new System.Drawing.Point(6, 24);
        radioSwingEighths.Name = "radioSwingEighths";
        radioSwingEighths.Size = new System.Drawing.Size(65, 23);
        radioSwingEighths.TabIndex = 1;
        radioSwingEighths.Text = "Achtel";
        radioSwingEighths.UseVisualStyleBackColor = true;
        radioSwingEighths.CheckedChanged += RadioSwing_CheckedChanged;
        // 
        // radioSwingSixteenths
        // 
        radioSwingSixteenths.AccessibleDescription = "Swing-Sechzehntel: Jede zweite Sechzehntel kommt später, wie die dritte Note einer Triole.";
        radioSwingSixteenths.AutoSize = true;
        radioSwingSixteenths.Location = new System.Drawing.Point(6, 47);
        radioSwingSixteenths.Name = "radioSwingSixteenths";
        radioSwingSixteenths.Size = new System.Drawing.Size(94, 23);
        radioSwingSixteenths.TabIndex = 2;
        radioSwingSixteenths.Text = "Sechzehntel";
        radioSwingSixteenths.UseVisualStyleBackColor = true;
        radioSwingSixteenths.CheckedChanged += RadioSwing_CheckedChanged;
        // 
        // captionSwing
        // 
        captionSwing.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionSwing.ForeColor = System.Drawing.SystemColors.GrayText;
        captionSwing.Location = new System.Drawing.Point(0, 72);
        captionSwing.Name = "captionSwing";
        captionSwing.Size = new System.Drawing.Size(104, 18);
        captionSwing.TabIndex = 3;
        captionSwing.Text = "Swing";
        captionSwing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerSwing
        // 
        dividerSwing.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerSwing.Location = new System.Drawing.Point(647, 4);
        dividerSwing.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerSwing.Name = "dividerSwing";
        dividerSwing.Size = new System.Drawing.Size(1, 82);
        dividerSwing.TabIndex = 7;
        // 
        // groupFlash
        // 
        groupFlash.Controls.Add(checkBoxFlash);
        groupFlash.Controls.Add(captionFlash);
        groupFlash.Location = new System.Drawing.Point(648, 0);
        groupFlash.Margin = new System.Windows.Forms.Padding(0);
        groupFlash.Name = "groupFlash";
        groupFlash.Size = new System.Drawing.Size(76, 90);
        groupFlash.TabIndex = 8;
        // 
        // checkBoxFlash
        // 
        checkBoxFlash.AccessibleDescription = "Lässt das Raster bei jedem Taktanfang kurz aufleuchten.";
        checkBoxFlash.AccessibleName = "Taktblitz";
        checkBoxFlash.Appearance = System.Windows.Forms.Appearance.ToggleSwitch;
        checkBoxFlash.AutoSize = true;
        checkBoxFlash.Location = new System.Drawing.Point(20, 26);
        checkBoxFlash.Name = "checkBoxFlash";
        checkBoxFlash.Size = new System.Drawing.Size(37, 16);
        checkBoxFlash.TabIndex = 0;
        checkBoxFlash.UseVisualStyleBackColor = true;
        checkBoxFlash.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        checkBoxFlash.CheckedChanged += CheckBoxFlash_CheckedChanged;
        // 
        // captionFlash
        // 
        captionFlash.AccessibleDescription = "Lässt das Raster bei jedem Taktanfang kurz aufleuchten.";
        captionFlash.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionFlash.ForeColor = System.Drawing.SystemColors.GrayText;
        captionFlash.Location = new System.Drawing.Point(0, 72);
        captionFlash.Name = "captionFlash";
        captionFlash.Size = new System.Drawing.Size(76, 18);
        captionFlash.TabIndex = 1;
        captionFlash.Text = "Taktblitz";
        captionFlash.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerFlash
        // 
        dividerFlash.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerFlash.Location = new System.Drawing.Point(724, 4);
        dividerFlash.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerFlash.Name = "dividerFlash";
        dividerFlash.Size = new System.Drawing.Size(1, 82);
        dividerFlash.TabIndex = 9;
        // 
        // groupDrumkit
        // 
        groupDrumkit.Controls.Add(comboKit);
        groupDrumkit.Controls.Add(buttonSelectKits);
        groupDrumkit.Controls.Add(captionDrumkit);
        groupDrumkit.Location = new System.Drawing.Point(723, 0);
        groupDrumkit.Margin = new System.Windows.Forms.Padding(0);
        groupDrumkit.Name = "groupDrumkit";
        groupDrumkit.Size = new System.Drawing.Size(140, 90);
        groupDrumkit.TabIndex = 10;
        // 
        // comboKit
        // 
        comboKit.AccessibleDescription = "Die Klänge dieses Projekts. In der Liste steht der Ordner des Kits in Klammern.";
        comboKit.AccessibleName = "Drumkit";
        comboKit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        comboKit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboKit.DropDownWidth = 200;
        comboKit.ItemHeight = 19;
        comboKit.Location = new System.Drawing.Point(8, 5);
        comboKit.MaxDropDownItems = 30;
        comboKit.Name = "comboKit";
        comboKit.Size = new System.Drawing.Size(124, 25);
        comboKit.TabIndex = 0;
        comboKit.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        comboKit.DrawItem += ComboKit_DrawItem;
        comboKit.SelectedIndexChanged += ComboKit_SelectedIndexChanged;
        // 
        // buttonSelectKits
        // 
        buttonSelectKits.AccessibleDescription = "Legt fest, welche Kits in der Auswahl darüber erscheinen.";
        buttonSelectKits.Location = new System.Drawing.Point(8, 35);
        buttonSelectKits.Name = "buttonSelectKits";
        buttonSelectKits.Size = new System.Drawing.Size(124, 29);
        buttonSelectKits.TabIndex = 1;
        buttonSelectKits.Text = "Kits verwalten…";
        buttonSelectKits.UseVisualStyleBackColor = true;
        buttonSelectKits.Click += ButtonSelectKits_Click;
        // 
        // captionDrumkit
        // 
        captionDrumkit.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionDrumkit.ForeColor = System.Drawing.SystemColors.GrayText;
        captionDrumkit.Location = new System.Drawing.Point(0, 72);
        captionDrumkit.Name = "captionDrumkit";
        captionDrumkit.Size = new System.Drawing.Size(140, 18);
        captionDrumkit.TabIndex = 2;
        captionDrumkit.Text = "Drumkit";
        captionDrumkit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerDrumkit
        // 
        dividerDrumkit.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerDrumkit.Location = new System.Drawing.Point(863, 4);
        dividerDrumkit.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerDrumkit.Name = "dividerDrumkit";
        dividerDrumkit.Size = new System.Drawing.Size(1, 82);
        dividerDrumkit.TabIndex = 11;
        // 
        // groupPattern
        // 
        groupPattern.Controls.Add(radioPattern1);
        groupPattern.Controls.Add(radioPattern2);
        groupPattern.Controls.Add(radioPattern3);
        groupPattern.Controls.Add(radioPattern4);
        groupPattern.Controls.Add(comboMeter);
        groupPattern.Controls.Add(buttonClearPattern);
        groupPattern.Controls.Add(captionPattern);
        groupPattern.Location = new System.Drawing.Point(864, 0);
        groupPattern.Margin = new System.Windows.Forms.Padding(0);
        groupPattern.Name = "groupPattern";
        groupPattern.Size = new System.Drawing.Size(160, 90);
        groupPattern.TabIndex = 12;
        // 
        // radioPattern1
        // 
        radioPattern1.AccessibleDescription = "Zeigt und spielt dieses Pattern; beim ersten Aufruf übernimmt es den Inhalt des aktuellen. Ziehen auf ein anderes Pattern: dorthin kopieren. Rechtsklick: kopieren, einfügen, leeren.";
        radioPattern1.Appearance = System.Windows.Forms.Appearance.Button;
        radioPattern1.ContextMenuStrip = patternMenu;
        radioPattern1.Checked = true;
        radioPattern1.Location = new System.Drawing.Point(8, 3);
        radioPattern1.Name = "radioPattern1";
        radioPattern1.Size = new System.Drawing.Size(36, 29);
        radioPattern1.TabIndex = 0;
        radioPattern1.TabStop = true;
        radioPattern1.Text = "1";
        radioPattern1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        radioPattern1.UseVisualStyleBackColor = true;
        radioPattern1.CheckedChanged += RadioPattern_CheckedChanged;
        radioPattern1.MouseDown += RadioPattern_MouseDown;
        radioPattern1.MouseMove += RadioPattern_MouseMove;
        radioPattern1.MouseUp += RadioPattern_MouseUp;
        // 
        // radioPattern2
        // 
        radioPattern2.AccessibleDescription = "Zeigt und spielt dieses Pattern; beim ersten Aufruf übernimmt es den Inhalt des aktuellen. Ziehen auf ein anderes Pattern: dorthin kopieren. Rechtsklick: kopieren, einfügen, leeren.";
        radioPattern2.Appearance = System.Windows.Forms.Appearance.Button;
        radioPattern2.ContextMenuStrip = patternMenu;
        radioPattern2.Location = new System.Drawing.Point(44, 3);
        radioPattern2.Name = "radioPattern2";
        radioPattern2.Size = new System.Drawing.Size(36, 29);
        radioPattern2.TabIndex = 1;
        radioPattern2.Text = "2";
        radioPattern2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        radioPattern2.UseVisualStyleBackColor = true;
        radioPattern2.CheckedChanged += RadioPattern_CheckedChanged;
        radioPattern2.MouseDown += RadioPattern_MouseDown;
        radioPattern2.MouseMove += RadioPattern_MouseMove;
        radioPattern2.MouseUp += RadioPattern_MouseUp;
        // 
        // radioPattern3
        // 
        radioPattern3.AccessibleDescription = "Zeigt und spielt dieses Pattern; beim ersten Aufruf übernimmt es den Inhalt des aktuellen. Ziehen auf ein anderes Pattern: dorthin kopieren. Rechtsklick: kopieren, einfügen, leeren.";
        radioPattern3.Appearance = System.Windows.Forms.Appearance.Button;
        radioPattern3.ContextMenuStrip = patternMenu;
        radioPattern3.Location = new System.Drawing.Point(80, 3);
        radioPattern3.Name = "radioPattern3";
        radioPattern3.Size = new System.Drawing.Size(36, 29);
        radioPattern3.TabIndex = 2;
        radioPattern3.Text = "3";
        radioPattern3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        radioPattern3.UseVisualStyleBackColor = true;
        radioPattern3.CheckedChanged += RadioPattern_CheckedChanged;
        radioPattern3.MouseDown += RadioPattern_MouseDown;
        radioPattern3.MouseMove += RadioPattern_MouseMove;
        radioPattern3.MouseUp += RadioPattern_MouseUp;
        // 
        // radioPattern4
        // 
        radioPattern4.AccessibleDescription = "Zeigt und spielt dieses Pattern; beim ersten Aufruf übernimmt es den Inhalt des aktuellen. Ziehen auf ein anderes Pattern: dorthin kopieren. Rechtsklick: kopieren, einfügen, leeren.";
        radioPattern4.Appearance = System.Windows.Forms.Appearance.Button;
        radioPattern4.ContextMenuStrip = patternMenu;
        radioPattern4.Location = new System.Drawing.Point(116, 3);
        radioPattern4.Name = "radioPattern4";
        radioPattern4.Size = new System.Drawing.Size(36, 29);
        radioPattern4.TabIndex = 3;
        radioPattern4.Text = "4";
        radioPattern4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        radioPattern4.UseVisualStyleBackColor = true;
        radioPattern4.CheckedChanged += RadioPattern_CheckedChanged;
        radioPattern4.MouseDown += RadioPattern_MouseDown;
        radioPattern4.MouseMove += RadioPattern_MouseMove;
        radioPattern4.MouseUp += RadioPattern_MouseUp;
        // 
        // comboMeter
        // 
        comboMeter.AccessibleDescription = "Die Taktart des aktuellen Patterns.";
        comboMeter.AccessibleName = "Taktart";
        comboMeter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboMeter.Location = new System.Drawing.Point(8, 37);
        comboMeter.Name = "comboMeter";
        comboMeter.Size = new System.Drawing.Size(104, 28);
        comboMeter.TabIndex = 4;
        comboMeter.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        comboMeter.SelectedIndexChanged += ComboMeter_SelectedIndexChanged;
        // 
        // buttonClearPattern
        // 
        buttonClearPattern.AccessibleDescription = "Leert das aktuelle Pattern. Strg+Entf. Strg+Z nimmt das zurück.";
        buttonClearPattern.AccessibleName = "Pattern leeren";
        buttonClearPattern.Image = (System.Drawing.Image)resources.GetObject("buttonClearPattern.Image");
        buttonClearPattern.Location = new System.Drawing.Point(116, 35);
        buttonClearPattern.Name = "buttonClearPattern";
        buttonClearPattern.Size = new System.Drawing.Size(36, 29);
        buttonClearPattern.TabIndex = 5;
        toolTip.SetToolTip(buttonClearPattern, "Pattern leeren (Strg+Entf)");
        buttonClearPattern.UseVisualStyleBackColor = true;
        buttonClearPattern.Click += ButtonClearPattern_Click;
        // 
        // captionPattern
        // 
        captionPattern.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionPattern.ForeColor = System.Drawing.SystemColors.GrayText;
        captionPattern.Location = new System.Drawing.Point(0, 72);
        captionPattern.Name = "captionPattern";
        captionPattern.Size = new System.Drawing.Size(160, 18);
        captionPattern.TabIndex = 6;
        captionPattern.Text = "Pattern";
        captionPattern.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerPattern
        // 
        dividerPattern.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerPattern.Location = new System.Drawing.Point(1024, 4);
        dividerPattern.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerPattern.Name = "dividerPattern";
        dividerPattern.Size = new System.Drawing.Size(1, 82);
        dividerPattern.TabIndex = 13;
        // 
        // groupSequence
        // 
        groupSequence.Controls.Add(checkBoxSequence);
        groupSequence.Controls.Add(checkBoxRepeat);
        groupSequence.Controls.Add(textBoxSequence);
        groupSequence.Controls.Add(captionSequence);
        groupSequence.Location = new System.Drawing.Point(1025, 0);
        groupSequence.Margin = new System.Windows.Forms.Padding(0);
        groupSequence.Name = "groupSequence";
        groupSequence.Size = new System.Drawing.Size(222, 90);
        groupSequence.TabIndex = 14;
        // 
        // checkBoxSequence
        // 
        checkBoxSequence.AccessibleDescription = "Spielt die Patterns in fester Reihenfolge: eine Ziffer je Takt, zum Beispiel 1 1 1 2. Kurz: 1x8 für acht Takte. 0 ist ein stummer Takt.";
        checkBoxSequence.AccessibleName = "Abfolge";
        checkBoxSequence.Appearance = System.Windows.Forms.Appearance.ToggleSwitch;
        checkBoxSequence.Location = new System.Drawing.Point(8, 8);
        checkBoxSequence.Name = "checkBoxSequence";
        checkBoxSequence.Size = new System.Drawing.Size(84, 19);
        checkBoxSequence.TabIndex = 0;
        checkBoxSequence.Text = "Aktiv";
        checkBoxSequence.UseVisualStyleBackColor = true;
        checkBoxSequence.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        checkBoxSequence.CheckedChanged += CheckBoxSequence_CheckedChanged;
        // 
        // checkBoxRepeat
        // 
        checkBoxRepeat.AccessibleDescription = "Beginnt die Abfolge am Ende von vorn. Sonst stoppt die Wiedergabe nach dem letzten Takt.";
        checkBoxRepeat.Appearance = System.Windows.Forms.Appearance.ToggleSwitch;
        checkBoxRepeat.CheckState = System.Windows.Forms.CheckState.Checked;
        checkBoxRepeat.Checked = true;
        checkBoxRepeat.Enabled = false;
        checkBoxRepeat.Location = new System.Drawing.Point(92, 8);
        checkBoxRepeat.Name = "checkBoxRepeat";
        checkBoxRepeat.Size = new System.Drawing.Size(126, 19);
        checkBoxRepeat.TabIndex = 1;
        checkBoxRepeat.Text = "Wiederholen";
        checkBoxRepeat.UseVisualStyleBackColor = true;
        checkBoxRepeat.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        checkBoxRepeat.CheckedChanged += CheckBoxRepeat_CheckedChanged;
        // 
        // textBoxSequence
        // 
        textBoxSequence.AccessibleDescription = "Spielt die Patterns in fester Reihenfolge: eine Ziffer je Takt, zum Beispiel 1 1 1 2. Kurz: 1x8 für acht Takte. 0 ist ein stummer Takt.";
        textBoxSequence.Enabled = false;
        textBoxSequence.Location = new System.Drawing.Point(8, 37);
        textBoxSequence.Name = "textBoxSequence";
        textBoxSequence.PlaceholderText = "Patternreihenfolge";
        textBoxSequence.Size = new System.Drawing.Size(208, 28);
        textBoxSequence.TabIndex = 2;
        textBoxSequence.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        textBoxSequence.TextChanged += TextBoxSequence_TextChanged;
        textBoxSequence.Leave += TextBoxSequence_Leave;
        // 
        // captionSequence
        // 
        captionSequence.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionSequence.ForeColor = System.Drawing.SystemColors.GrayText;
        captionSequence.Location = new System.Drawing.Point(0, 72);
        captionSequence.Name = "captionSequence";
        captionSequence.Size = new System.Drawing.Size(222, 18);
        captionSequence.TabIndex = 3;
        captionSequence.Text = "Abfolge";
        captionSequence.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerSequence
        // 
        dividerSequence.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerSequence.Location = new System.Drawing.Point(1247, 4);
        dividerSequence.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerSequence.Name = "dividerSequence";
        dividerSequence.Size = new System.Drawing.Size(1, 82);
        dividerSequence.TabIndex = 15;
        // 
        // tabPageSettings
        // 
        tabPageSettings.Controls.Add(flowSettings);
        tabPageSettings.Location = new System.Drawing.Point(4, 24);
        tabPageSettings.Name = "tabPageSettings";
        tabPageSettings.Size = new System.Drawing.Size(1252, 96);
        tabPageSettings.TabIndex = 2;
        tabPageSettings.Text = "Einstellungen";
        // 
        // flowSettings
        // 
        flowSettings.Controls.Add(groupAppearance);
        flowSettings.Controls.Add(dividerAppearance);
        flowSettings.Controls.Add(groupLanguage);
        flowSettings.Controls.Add(dividerLanguage);
        flowSettings.Controls.Add(groupKits);
        flowSettings.Controls.Add(dividerKits);
        flowSettings.Controls.Add(groupAudio);
        flowSettings.Controls.Add(dividerAudio);
        flowSettings.Controls.Add(groupPlayback);
        flowSettings.Controls.Add(dividerPlayback);
        flowSettings.Dock = System.Windows.Forms.DockStyle.Fill;
        flowSettings.Location = new System.Drawing.Point(0, 0);
        flowSettings.Name = "flowSettings";
        flowSettings.Size = new System.Drawing.Size(1252, 96);
        flowSettings.TabIndex = 0;
        // 
        // groupProjects
        // 
        groupProjects.Controls.Add(labelProjectFolder);
        groupProjects.Controls.Add(textBoxProjectFolder);
        groupProjects.Controls.Add(buttonProjectFolder);
        groupProjects.Controls.Add(labelProjectHint);
        groupProjects.Controls.Add(captionProjects);
        groupProjects.Location = new System.Drawing.Point(632, 0);
        groupProjects.Margin = new System.Windows.Forms.Padding(0);
        groupProjects.Name = "groupProjects";
        groupProjects.Size = new System.Drawing.Size(376, 90);
        groupProjects.TabIndex = 4;
        // 
        // labelProjectFolder
        // 
        labelProjectFolder.AutoSize = true;
        labelProjectFolder.Location = new System.Drawing.Point(8, 8);
        labelProjectFolder.Name = "labelProjectFolder";
        labelProjectFolder.Size = new System.Drawing.Size(78, 19);
        labelProjectFolder.TabIndex = 0;
        labelProjectFolder.Text = "Speicherort";
        // 
        // textBoxProjectFolder
        // 
        textBoxProjectFolder.Location = new System.Drawing.Point(92, 5);
        textBoxProjectFolder.Name = "textBoxProjectFolder";
        textBoxProjectFolder.ReadOnly = true;
        textBoxProjectFolder.Size = new System.Drawing.Size(240, 28);
        textBoxProjectFolder.TabIndex = 1;
        textBoxProjectFolder.TabStop = false;
        textBoxProjectFolder.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        // 
        // buttonProjectFolder
        // 
        buttonProjectFolder.AccessibleDescription = "Wählt den Ordner für deine Projekte.";
        buttonProjectFolder.AccessibleName = "Speicherort ändern";
        buttonProjectFolder.Image = (System.Drawing.Image)resources.GetObject("buttonProjectFolder.Image");
        buttonProjectFolder.Location = new System.Drawing.Point(336, 3);
        buttonProjectFolder.Name = "buttonProjectFolder";
        buttonProjectFolder.Size = new System.Drawing.Size(34, 29);
        buttonProjectFolder.TabIndex = 2;
        toolTip.SetToolTip(buttonProjectFolder, "Speicherort ändern");
        buttonProjectFolder.UseVisualStyleBackColor = true;
        buttonProjectFolder.Click += ButtonProjectFolder_Click;
        // 
        // labelProjectHint
        // 
        labelProjectHint.AutoSize = true;
        labelProjectHint.ForeColor = System.Drawing.SystemColors.GrayText;
        labelProjectHint.Location = new System.Drawing.Point(8, 41);
        labelProjectHint.Name = "labelProjectHint";
        labelProjectHint.Size = new System.Drawing.Size(350, 19);
        labelProjectHint.TabIndex = 3;
        labelProjectHint.Text = "Gilt für Dateidialoge. Ändern verschiebt keine Dateien.";
        // 
        // captionProjects
        // 
        captionProjects.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionProjects.ForeColor = System.Drawing.SystemColors.GrayText;
        captionProjects.Location = new System.Drawing.Point(0, 72);
        captionProjects.Name = "captionProjects";
        captionProjects.Size = new System.Drawing.Size(376, 18);
        captionProjects.TabIndex = 4;
        captionProjects.Text = "Projekte";
        captionProjects.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerProjects
        // 
        dividerProjects.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerProjects.Location = new System.Drawing.Point(1008, 4);
        dividerProjects.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerProjects.Name = "dividerProjects";
        dividerProjects.Size = new System.Drawing.Size(1, 82);
        dividerProjects.TabIndex = 5;
        // 
        // groupAppearance
        // 
        groupAppearance.Controls.Add(radioSystem);
        groupAppearance.Controls.Add(radioLight);
        groupAppearance.Controls.Add(radioDark);
        groupAppearance.Controls.Add(captionAppearance);
        groupAppearance.Location = new System.Drawing.Point(397, 0);
        groupAppearance.Margin = new System.Windows.Forms.Padding(0);
        groupAppearance.Name = "groupAppearance";
        groupAppearance.Size = new System.Drawing.Size(90, 90);
        groupAppearance.TabIndex = 2;
        // 
        // radioSystem
        // 
        radioSystem.AccessibleDescription = "Hell, dunkel oder wie Windows. Gilt ab dem nächsten Start.";
        radioSystem.AutoSize = true;
        radioSystem.Location = new System.Drawing.Point(8, 1);
        radioSystem.Name = "radioSystem";
        radioSystem.Size = new System.Drawing.Size(71, 23);
        radioSystem.TabIndex = 0;
        radioSystem.TabStop = true;
        radioSystem.Text = "System";
        radioSystem.UseVisualStyleBackColor = true;
        radioSystem.CheckedChanged += RadioColorMode_CheckedChanged;
        // 
        // radioLight
        // 
        radioLight.AccessibleDescription = "Hell, dunkel oder wie Windows. Gilt ab dem nächsten Start.";
        radioLight.AutoSize = true;
        radioLight.Location = new System.Drawing.Point(8, 24);
        radioLight.Name = "radioLight";
        radioLight.Size = new System.Drawing.Size(50, 23);
        radioLight.TabIndex = 1;
        radioLight.Text = "Hell";
        radioLight.UseVisualStyleBackColor = true;
        radioLight.CheckedChanged += RadioColorMode_CheckedChanged;
        // 
        // radioDark
        // 
        radioDark.AccessibleDescription = "Hell, dunkel oder wie Windows. Gilt ab dem nächsten Start.";
        radioDark.AutoSize = true;
        radioDark.Location = new System.Drawing.Point(8, 47);
        radioDark.Name = "radioDark";
        radioDark.Size = new System.Drawing.Size(70, 23);
        radioDark.TabIndex = 2;
        radioDark.Text = "Dunkel";
        radioDark.UseVisualStyleBackColor = true;
        radioDark.CheckedChanged += RadioColorMode_CheckedChanged;
        // 
        // captionAppearance
        // 
        captionAppearance.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
        captionAppearance.Location = new System.Drawing.Point(0, 72);
        captionAppearance.Name = "captionAppearance";
        captionAppearance.Size = new System.Drawing.Size(90, 18);
        captionAppearance.TabIndex = 6;
        captionAppearance.Text = "Darstellung";
        captionAppearance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerAppearance
        // 
        dividerAppearance.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerAppearance.Location = new System.Drawing.Point(565, 4);
        dividerAppearance.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerAppearance.Name = "dividerAppearance";
        dividerAppearance.Size = new System.Drawing.Size(1, 82);
        dividerAppearance.TabIndex = 3;
        // 
        // groupLanguage
        // 
        groupLanguage.Controls.Add(radioGerman);
        groupLanguage.Controls.Add(radioEnglish);
        groupLanguage.Controls.Add(captionLanguage);
        groupLanguage.Location = new System.Drawing.Point(566, 0);
        groupLanguage.Margin = new System.Windows.Forms.Padding(0);
        groupLanguage.Name = "groupLanguage";
        groupLanguage.Size = new System.Drawing.Size(100, 90);
        groupLanguage.TabIndex = 4;
        // 
        // radioGerman
        // 
        radioGerman.AccessibleDescription = "Die Sprache des Programms. Gilt ab dem nächsten Start.";
        radioGerman.AutoSize = true;
        radioGerman.Location = new System.Drawing.Point(8, 5);
        radioGerman.Name = "radioGerman";
        radioGerman.Size = new System.Drawing.Size(77, 23);
        radioGerman.TabIndex = 0;
        radioGerman.TabStop = true;
        radioGerman.Text = "Deutsch";
        radioGerman.UseVisualStyleBackColor = true;
        radioGerman.CheckedChanged += RadioLanguage_CheckedChanged;
        // 
        // radioEnglish
        // 
        radioEnglish.AccessibleDescription = "Die Sprache des Programms. Gilt ab dem nächsten Start.";
        radioEnglish.AutoSize = true;
        radioEnglish.Location = new System.Drawing.Point(8, 37);
        radioEnglish.Name = "radioEnglish";
        radioEnglish.Size = new System.Drawing.Size(70, 23);
        radioEnglish.TabIndex = 1;
        radioEnglish.Text = "English";
        radioEnglish.UseVisualStyleBackColor = true;
        radioEnglish.CheckedChanged += RadioLanguage_CheckedChanged;
        // 
        // captionLanguage
        // 
        captionLanguage.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionLanguage.ForeColor = System.Drawing.SystemColors.GrayText;
        captionLanguage.Location = new System.Drawing.Point(0, 72);
        captionLanguage.Name = "captionLanguage";
        captionLanguage.Size = new System.Drawing.Size(100, 18);
        captionLanguage.TabIndex = 2;
        captionLanguage.Text = "Sprache";
        captionLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerLanguage
        // 
        dividerLanguage.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerLanguage.Location = new System.Drawing.Point(666, 4);
        dividerLanguage.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerLanguage.Name = "dividerLanguage";
        dividerLanguage.Size = new System.Drawing.Size(1, 82);
        dividerLanguage.TabIndex = 5;
        // 
        // groupKits
        // 
        groupKits.Controls.Add(labelOwnKits);
        groupKits.Controls.Add(buttonOwnKits);
        groupKits.Controls.Add(labelInstalledKits);
        groupKits.Controls.Add(buttonInstalledKits);
        groupKits.Controls.Add(lineKitFolders);
        groupKits.Controls.Add(buttonReloadKits);
        groupKits.Controls.Add(buttonKitGuide);
        groupKits.Controls.Add(captionKits);
        groupKits.Location = new System.Drawing.Point(667, 0);
        groupKits.Margin = new System.Windows.Forms.Padding(0);
        groupKits.Name = "groupKits";
        groupKits.Size = new System.Drawing.Size(280, 90);
        groupKits.TabIndex = 6;
        // 
        // labelOwnKits
        // 
        labelOwnKits.AutoSize = true;
        labelOwnKits.Location = new System.Drawing.Point(8, 40);
        labelOwnKits.Name = "labelOwnKits";
        labelOwnKits.Size = new System.Drawing.Size(49, 19);
        labelOwnKits.TabIndex = 2;
        labelOwnKits.Text = "Eigene";
        // 
        // buttonOwnKits
        // 
        buttonOwnKits.AccessibleName = "Ordner für eigene Kits öffnen";
        buttonOwnKits.Image = (System.Drawing.Image)resources.GetObject("buttonOwnKits.Image");
        buttonOwnKits.Location = new System.Drawing.Point(78, 35);
        buttonOwnKits.Name = "buttonOwnKits";
        buttonOwnKits.Size = new System.Drawing.Size(34, 29);
        buttonOwnKits.TabIndex = 3;
        toolTip.SetToolTip(buttonOwnKits, "Ordner für eigene Kits öffnen");
        buttonOwnKits.UseVisualStyleBackColor = true;
        buttonOwnKits.Click += ButtonOwnKits_Click;
        // 
        // labelInstalledKits
        // 
        labelInstalledKits.AutoSize = true;
        labelInstalledKits.Location = new System.Drawing.Point(8, 8);
        labelInstalledKits.Name = "labelInstalledKits";
        labelInstalledKits.Size = new System.Drawing.Size(65, 19);
        labelInstalledKits.TabIndex = 0;
        labelInstalledKits.Text = "Installiert";
        // 
        // buttonInstalledKits
        // 
        buttonInstalledKits.AccessibleName = "Ordner der installierten Kits öffnen";
        buttonInstalledKits.Image = (System.Drawing.Image)resources.GetObject("buttonInstalledKits.Image");
        buttonInstalledKits.Location = new System.Drawing.Point(78, 3);
        buttonInstalledKits.Name = "buttonInstalledKits";
        buttonInstalledKits.Size = new System.Drawing.Size(34, 29);
        buttonInstalledKits.TabIndex = 1;
        toolTip.SetToolTip(buttonInstalledKits, "Ordner der installierten Kits öffnen");
        buttonInstalledKits.UseVisualStyleBackColor = true;
        buttonInstalledKits.Click += ButtonInstalledKits_Click;
        // 
        // lineKitFolders
        // 
        lineKitFolders.BackColor = System.Drawing.SystemColors.ScrollBar;
        lineKitFolders.Location = new System.Drawing.Point(122, 6);
        lineKitFolders.Name = "lineKitFolders";
        lineKitFolders.Size = new System.Drawing.Size(1, 56);
        lineKitFolders.TabIndex = 7;
        // 
        // buttonReloadKits
        // 
        buttonReloadKits.AccessibleDescription = "Sucht die Kits erneut, etwa nach dem Kopieren eines neuen Ordners.";
        buttonReloadKits.Location = new System.Drawing.Point(132, 3);
        buttonReloadKits.Name = "buttonReloadKits";
        buttonReloadKits.Size = new System.Drawing.Size(140, 29);
        buttonReloadKits.TabIndex = 4;
        buttonReloadKits.Text = "Kits neu einlesen";
        buttonReloadKits.UseVisualStyleBackColor = true;
        buttonReloadKits.Click += ButtonReloadKits_Click;
        // 
        // buttonKitGuide
        // 
        buttonKitGuide.AccessibleDescription = "Erklärt, wie du eigene Kits anlegst und ihre Klänge aufbereitest.";
        buttonKitGuide.Location = new System.Drawing.Point(132, 35);
        buttonKitGuide.Name = "buttonKitGuide";
        buttonKitGuide.Size = new System.Drawing.Size(140, 29);
        buttonKitGuide.TabIndex = 5;
        buttonKitGuide.Text = "Anleitung…";
        buttonKitGuide.UseVisualStyleBackColor = true;
        buttonKitGuide.Click += ButtonKitGuide_Click;
        // 
        // captionKits
        // 
        captionKits.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionKits.ForeColor = System.Drawing.SystemColors.GrayText;
        captionKits.Location = new System.Drawing.Point(0, 72);
        captionKits.Name = "captionKits";
        captionKits.Size = new System.Drawing.Size(280, 18);
        captionKits.TabIndex = 6;
        captionKits.Text = "Drumkits";
        captionKits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerKits
        // 
        dividerKits.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerKits.Location = new System.Drawing.Point(947, 4);
        dividerKits.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerKits.Name = "dividerKits";
        dividerKits.Size = new System.Drawing.Size(1, 82);
        dividerKits.TabIndex = 7;
        // 
        // groupAudio
        // 
        groupAudio.Controls.Add(labelAudioDevice);
        groupAudio.Controls.Add(comboAudioDevice);
        groupAudio.Controls.Add(lineLatency);
        groupAudio.Controls.Add(labelLatency);
        groupAudio.Controls.Add(numericLatency);
        groupAudio.Controls.Add(labelLatencyUnit);
        groupAudio.Controls.Add(buttonLatencyDefault);
        groupAudio.Controls.Add(captionAudio);
        groupAudio.Location = new System.Drawing.Point(948, 0);
        groupAudio.Margin = new System.Windows.Forms.Padding(0);
        groupAudio.Name = "groupAudio";
        groupAudio.Size = new System.Drawing.Size(456, 90);
        groupAudio.TabIndex = 8;
        // 
        // labelAudioDevice
        // 
        labelAudioDevice.AccessibleDescription = "Über dieses Gerät spielt drums4me, zum Beispiel ein Audio-Interface für den Kopfhörer. Windows-Standard folgt der Einstellung von Windows.";
        labelAudioDevice.AutoSize = true;
        labelAudioDevice.Location = new System.Drawing.Point(8, 9);
        labelAudioDevice.Name = "labelAudioDevice";
        labelAudioDevice.Size = new System.Drawing.Size(94, 19);
        labelAudioDevice.TabIndex = 0;
        labelAudioDevice.Text = "Ausgabegerät";
        // 
        // comboAudioDevice
        // 
        comboAudioDevice.AccessibleDescription = "Über dieses Gerät spielt drums4me, zum Beispiel ein Audio-Interface für den Kopfhörer. Windows-Standard folgt der Einstellung von Windows.";
        comboAudioDevice.AccessibleName = "Ausgabegerät";
        comboAudioDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboAudioDevice.DropDownWidth = 340;
        comboAudioDevice.Location = new System.Drawing.Point(8, 35);
        comboAudioDevice.Name = "comboAudioDevice";
        comboAudioDevice.Size = new System.Drawing.Size(283, 28);
        comboAudioDevice.TabIndex = 1;
        comboAudioDevice.VisualStylesMode = System.Windows.Forms.VisualStylesMode.Net10;
        comboAudioDevice.DropDown += ComboAudioDevice_DropDown;
        comboAudioDevice.SelectedIndexChanged += ComboAudioDevice_SelectedIndexChanged;
        // 
        // lineLatency
        // 
        lineLatency.BackColor = System.Drawing.SystemColors.ScrollBar;
        lineLatency.Location = new System.Drawing.Point(300, 6);
        lineLatency.Name = "lineLatency";
        lineLatency.Size = new System.Drawing.Size(1, 56);
        lineLatency.TabIndex = 2;
        // 
        // labelLatency
        // 
        labelLatency.AccessibleDescription = "Puffer der Tonausgabe in Millisekunden. Größer hilft, wenn der Ton knackt oder aussetzt. Kleiner lässt den Ton schneller auf Eingaben folgen. Standard: 40.";
        labelLatency.AutoSize = true;
        labelLatency.Location = new System.Drawing.Point(310, 9);
        labelLatency.Name = "labelLatency";
        labelLatency.Size = new System.Drawing.Size(48, 19);
        labelLatency.TabIndex = 3;
        labelLatency.Text = "Latenz";
        // 
        // numericLatency
        // 
        numericLatency.AccessibleDescription = "Puffer der Tonausgabe in Millisekunden. Größer hilft, wenn der Ton knackt oder aussetzt. Kleiner lässt den Ton schneller auf Eingaben folgen. Standard: 40.";
        numericLatency.AccessibleName = "Latenz in Millisekunden";
        numericLatency.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        numericLatency.Location = new System.Drawing.Point(366, 6);
        numericLatency.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
        numericLatency.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        numericLatency.Name = "numericLatency";
        numericLatency.Size = new System.Drawing.Size(54, 25);
        numericLatency.TabIndex = 4;
        numericLatency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericLatency.Value = new decimal(new int[] { 40, 0, 0, 0 });
        numericLatency.ValueChanged += NumericLatency_ValueChanged;
        // 
        // labelLatencyUnit
        // 
        labelLatencyUnit.AccessibleDescription = "Puffer der Tonausgabe in Millisekunden. Größer hilft, wenn der Ton knackt oder aussetzt. Kleiner lässt den Ton schneller auf Eingaben folgen. Standard: 40.";
        labelLatencyUnit.AutoSize = true;
        labelLatencyUnit.Location = new System.Drawing.Point(424, 9);
        labelLatencyUnit.Name = "labelLatencyUnit";
        labelLatencyUnit.Size = new System.Drawing.Size(26, 19);
        labelLatencyUnit.TabIndex = 5;
        labelLatencyUnit.Text = "ms";
        // 
        // buttonLatencyDefault
        // 
        buttonLatencyDefault.AccessibleDescription = "Stellt die Latenz auf den Standardwert von 40 Millisekunden zurück.";
        buttonLatencyDefault.Enabled = false;
        buttonLatencyDefault.Location = new System.Drawing.Point(310, 35);
        buttonLatencyDefault.Name = "buttonLatencyDefault";
        buttonLatencyDefault.Size = new System.Drawing.Size(138, 29);
        buttonLatencyDefault.TabIndex = 6;
        buttonLatencyDefault.Text = "Standard";
        buttonLatencyDefault.UseVisualStyleBackColor = true;
        buttonLatencyDefault.Click += ButtonLatencyDefault_Click;
        // 
        // captionAudio
        // 
        captionAudio.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionAudio.ForeColor = System.Drawing.SystemColors.GrayText;
        captionAudio.Location = new System.Drawing.Point(0, 72);
        captionAudio.Name = "captionAudio";
        captionAudio.Size = new System.Drawing.Size(456, 18);
        captionAudio.TabIndex = 7;
        captionAudio.Text = "Audio";
        captionAudio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerAudio
        // 
        dividerAudio.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerAudio.Location = new System.Drawing.Point(1247, 4);
        dividerAudio.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerAudio.Name = "dividerAudio";
        dividerAudio.Size = new System.Drawing.Size(1, 82);
        dividerAudio.TabIndex = 9;
        // 
        // groupPlayback
        // 
        groupPlayback.Controls.Add(labelClickVolume);
        groupPlayback.Controls.Add(numericClickVolume);
        groupPlayback.Controls.Add(labelClickVolumeUnit);
        groupPlayback.Controls.Add(captionPlayback);
        groupPlayback.Location = new System.Drawing.Point(931, 0);
        groupPlayback.Margin = new System.Windows.Forms.Padding(0);
        groupPlayback.Name = "groupPlayback";
        groupPlayback.Size = new System.Drawing.Size(184, 90);
        groupPlayback.TabIndex = 10;
        // 
        // labelClickVolume
        // 
        labelClickVolume.AccessibleDescription = "Lautstärke der Klicks beim Vorzählen in Prozent der Gesamtlautstärke. Nach jeder Änderung hörst du den Klick.";
        labelClickVolume.Location = new System.Drawing.Point(8, 13);
        labelClickVolume.Name = "labelClickVolume";
        labelClickVolume.Size = new System.Drawing.Size(80, 40);
        labelClickVolume.TabIndex = 0;
        labelClickVolume.Text = "Lautstärke Vorzählen";
        // 
        // numericClickVolume
        // 
        numericClickVolume.AccessibleDescription = "Lautstärke der Klicks beim Vorzählen in Prozent der Gesamtlautstärke. Nach jeder Änderung hörst du den Klick.";
        numericClickVolume.AccessibleName = "Lautstärke Vorzählen";
        numericClickVolume.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        numericClickVolume.Location = new System.Drawing.Point(96, 20);
        numericClickVolume.Name = "numericClickVolume";
        numericClickVolume.Size = new System.Drawing.Size(54, 25);
        numericClickVolume.TabIndex = 1;
        numericClickVolume.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        numericClickVolume.Value = new decimal(new int[] { 100, 0, 0, 0 });
        numericClickVolume.ValueChanged += NumericClickVolume_ValueChanged;
        // 
        // labelClickVolumeUnit
        // 
        labelClickVolumeUnit.AccessibleDescription = "Lautstärke der Klicks beim Vorzählen in Prozent der Gesamtlautstärke. Nach jeder Änderung hörst du den Klick.";
        labelClickVolumeUnit.AutoSize = true;
        labelClickVolumeUnit.Location = new System.Drawing.Point(154, 23);
        labelClickVolumeUnit.Name = "labelClickVolumeUnit";
        labelClickVolumeUnit.Size = new System.Drawing.Size(19, 19);
        labelClickVolumeUnit.TabIndex = 2;
        labelClickVolumeUnit.Text = "%";
        // 
        // captionPlayback
        // 
        captionPlayback.Dock = System.Windows.Forms.DockStyle.Bottom;
        captionPlayback.ForeColor = System.Drawing.SystemColors.GrayText;
        captionPlayback.Location = new System.Drawing.Point(0, 72);
        captionPlayback.Name = "captionPlayback";
        captionPlayback.Size = new System.Drawing.Size(184, 18);
        captionPlayback.TabIndex = 3;
        captionPlayback.Text = "Wiedergabe";
        captionPlayback.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dividerPlayback
        // 
        dividerPlayback.BackColor = System.Drawing.SystemColors.ControlDark;
        dividerPlayback.Location = new System.Drawing.Point(1084, 4);
        dividerPlayback.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
        dividerPlayback.Name = "dividerPlayback";
        dividerPlayback.Size = new System.Drawing.Size(1, 82);
        dividerPlayback.TabIndex = 11;
        // 
        // ribbonImages
        // 
        ribbonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        ribbonImages.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ribbonImages.ImageStream");
        ribbonImages.TransparentColor = System.Drawing.Color.Transparent;
        ribbonImages.Images.SetKeyName(0, "file");
        // 
        // panelFileCommands
        // 
        panelFileCommands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        panelFileCommands.Controls.Add(buttonNew);
        panelFileCommands.Controls.Add(buttonSave);
        panelFileCommands.Controls.Add(buttonSaveAs);
        panelFileCommands.Controls.Add(buttonExportAudio);
        panelFileCommands.Controls.Add(buttonCloseProject);
        panelFileCommands.Controls.Add(lineCommands);
        panelFileCommands.Controls.Add(buttonOtherFolder);
        panelFileCommands.Controls.Add(buttonDefaultFolder);
        panelFileCommands.Controls.Add(buttonDemos);
        panelFileCommands.Controls.Add(buttonImportMidi);
        panelFileCommands.Controls.Add(lineWindowCommands);
        panelFileCommands.Controls.Add(buttonResetLayout);
        panelFileCommands.Controls.Add(buttonFileAbout);
        panelFileCommands.Controls.Add(buttonExit);
        panelFileCommands.Controls.Add(lineFileCommands);
        panelFileCommands.Location = new System.Drawing.Point(0, 25);
        panelFileCommands.Name = "panelFileCommands";
        panelFileCommands.Size = new System.Drawing.Size(240, 605);
        panelFileCommands.TabIndex = 9;
        panelFileCommands.Visible = false;
        // 
        // buttonNew
        // 
        buttonNew.AccessibleDescription = "Beginnt ein neues Projekt. Strg+N.";
        buttonNew.BackColor = System.Drawing.Color.Transparent;
        buttonNew.FlatAppearance.BorderSize = 0;
        buttonNew.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonNew.Image = (System.Drawing.Image)resources.GetObject("buttonNew.Image");
        buttonNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonNew.Location = new System.Drawing.Point(0, 12);
        buttonNew.Name = "buttonNew";
        buttonNew.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonNew.Size = new System.Drawing.Size(239, 36);
        buttonNew.TabIndex = 0;
        buttonNew.Text = "Neu";
        buttonNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonNew.UseVisualStyleBackColor = false;
        buttonNew.Click += ButtonNew_Click;
        // 
        // buttonSave
        // 
        buttonSave.AccessibleDescription = "Speichert das Projekt. Strg+S.";
        buttonSave.BackColor = System.Drawing.Color.Transparent;
        buttonSave.FlatAppearance.BorderSize = 0;
        buttonSave.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonSave.Image = (System.Drawing.Image)resources.GetObject("buttonSave.Image");
        buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonSave.Location = new System.Drawing.Point(0, 52);
        buttonSave.Name = "buttonSave";
        buttonSave.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonSave.Size = new System.Drawing.Size(239, 36);
        buttonSave.TabIndex = 1;
        buttonSave.Text = "Speichern";
        buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonSave.UseVisualStyleBackColor = false;
        buttonSave.Click += ButtonSave_Click;
        // 
        // buttonSaveAs
        // 
        buttonSaveAs.AccessibleDescription = "Speichert das Projekt unter einem anderen Namen. Strg+Umschalt+S.";
        buttonSaveAs.BackColor = System.Drawing.Color.Transparent;
        buttonSaveAs.FlatAppearance.BorderSize = 0;
        buttonSaveAs.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonSaveAs.Image = (System.Drawing.Image)resources.GetObject("buttonSaveAs.Image");
        buttonSaveAs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonSaveAs.Location = new System.Drawing.Point(0, 92);
        buttonSaveAs.Name = "buttonSaveAs";
        buttonSaveAs.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonSaveAs.Size = new System.Drawing.Size(239, 36);
        buttonSaveAs.TabIndex = 2;
        buttonSaveAs.Text = "Speichern unter…";
        buttonSaveAs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonSaveAs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonSaveAs.UseVisualStyleBackColor = false;
        buttonSaveAs.Click += ButtonSaveAs_Click;
        // 
        // buttonExportAudio
        // 
        buttonExportAudio.AccessibleDescription = "Speichert, was die Wiedergabe spielt, als WAV, FLAC oder MP3. Länge und Format wählst du im nächsten Fenster.";
        buttonExportAudio.BackColor = System.Drawing.Color.Transparent;
        buttonExportAudio.FlatAppearance.BorderSize = 0;
        buttonExportAudio.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonExportAudio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonExportAudio.Image = (System.Drawing.Image)resources.GetObject("buttonExportAudio.Image");
        buttonExportAudio.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonExportAudio.Location = new System.Drawing.Point(0, 132);
        buttonExportAudio.Name = "buttonExportAudio";
        buttonExportAudio.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonExportAudio.Size = new System.Drawing.Size(239, 36);
        buttonExportAudio.TabIndex = 3;
        buttonExportAudio.Text = "Als Audiodatei speichern…";
        buttonExportAudio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonExportAudio.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonExportAudio.UseVisualStyleBackColor = false;
        buttonExportAudio.Click += ButtonExportAudio_Click;
        // 
        // buttonCloseProject
        // 
        buttonCloseProject.AccessibleDescription = "Schließt die Datei und leert das Raster. Beim nächsten Start wird sie nicht wieder geöffnet.";
        buttonCloseProject.BackColor = System.Drawing.Color.Transparent;
        buttonCloseProject.FlatAppearance.BorderSize = 0;
        buttonCloseProject.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonCloseProject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonCloseProject.Image = (System.Drawing.Image)resources.GetObject("buttonCloseProject.Image");
        buttonCloseProject.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonCloseProject.Location = new System.Drawing.Point(0, 172);
        buttonCloseProject.Name = "buttonCloseProject";
        buttonCloseProject.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonCloseProject.Size = new System.Drawing.Size(239, 36);
        buttonCloseProject.TabIndex = 4;
        buttonCloseProject.Text = "Schließen";
        buttonCloseProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonCloseProject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonCloseProject.UseVisualStyleBackColor = false;
        buttonCloseProject.Click += ButtonCloseProject_Click;
        // 
        // lineCommands
        // 
        lineCommands.BackColor = System.Drawing.SystemColors.ScrollBar;
        lineCommands.Location = new System.Drawing.Point(16, 216);
        lineCommands.Name = "lineCommands";
        lineCommands.Size = new System.Drawing.Size(208, 1);
        lineCommands.TabIndex = 5;
        // 
        // buttonOtherFolder
        // 
        buttonOtherFolder.AccessibleDescription = "Zeigt die Projekte eines anderen Ordners. Der Speicherort in den Einstellungen bleibt, wie er ist.";
        buttonOtherFolder.BackColor = System.Drawing.Color.Transparent;
        buttonOtherFolder.FlatAppearance.BorderSize = 0;
        buttonOtherFolder.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonOtherFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonOtherFolder.Image = (System.Drawing.Image)resources.GetObject("buttonOtherFolder.Image");
        buttonOtherFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonOtherFolder.Location = new System.Drawing.Point(0, 225);
        buttonOtherFolder.Name = "buttonOtherFolder";
        buttonOtherFolder.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonOtherFolder.Size = new System.Drawing.Size(239, 36);
        buttonOtherFolder.TabIndex = 6;
        buttonOtherFolder.Text = "Anderen Ordner…";
        buttonOtherFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonOtherFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonOtherFolder.UseVisualStyleBackColor = false;
        buttonOtherFolder.Click += ButtonOtherFolder_Click;
        // 
        // buttonDefaultFolder
        // 
        buttonDefaultFolder.AccessibleDescription = "Zeigt wieder die Projekte im Speicherort aus den Einstellungen.";
        buttonDefaultFolder.BackColor = System.Drawing.Color.Transparent;
        buttonDefaultFolder.FlatAppearance.BorderSize = 0;
        buttonDefaultFolder.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonDefaultFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonDefaultFolder.Image = (System.Drawing.Image)resources.GetObject("buttonDefaultFolder.Image");
        buttonDefaultFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonDefaultFolder.Location = new System.Drawing.Point(0, 265);
        buttonDefaultFolder.Name = "buttonDefaultFolder";
        buttonDefaultFolder.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonDefaultFolder.Size = new System.Drawing.Size(239, 36);
        buttonDefaultFolder.TabIndex = 7;
        buttonDefaultFolder.Text = "Standardordner";
        buttonDefaultFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonDefaultFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonDefaultFolder.UseVisualStyleBackColor = false;
        buttonDefaultFolder.Click += ButtonDefaultFolder_Click;
        // 
        // buttonDemos
        // 
        buttonDemos.AccessibleDescription = "Öffnet eines der installierten Demo-Projekte.";
        buttonDemos.BackColor = System.Drawing.Color.Transparent;
        buttonDemos.FlatAppearance.BorderSize = 0;
        buttonDemos.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonDemos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonDemos.Image = (System.Drawing.Image)resources.GetObject("buttonDemos.Image");
        buttonDemos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonDemos.Location = new System.Drawing.Point(0, 305);
        buttonDemos.Name = "buttonDemos";
        buttonDemos.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonDemos.Size = new System.Drawing.Size(239, 36);
        buttonDemos.TabIndex = 8;
        buttonDemos.Text = "Demos öffnen▸";
        buttonDemos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonDemos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonDemos.UseVisualStyleBackColor = false;
        buttonDemos.Click += ButtonDemos_Click;
        // 
        // buttonImportMidi
        // 
        buttonImportMidi.AccessibleDescription = "Liest das Schlagzeug einer MIDI-Datei und macht aus bis zu vier Takten ein neues Projekt. Gedacht für kurze Grooves, nicht für ganze Songs.";
        buttonImportMidi.BackColor = System.Drawing.Color.Transparent;
        buttonImportMidi.FlatAppearance.BorderSize = 0;
        buttonImportMidi.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonImportMidi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonImportMidi.Image = (System.Drawing.Image)resources.GetObject("buttonImportMidi.Image");
        buttonImportMidi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonImportMidi.Location = new System.Drawing.Point(0, 345);
        buttonImportMidi.Name = "buttonImportMidi";
        buttonImportMidi.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonImportMidi.Size = new System.Drawing.Size(239, 36);
        buttonImportMidi.TabIndex = 9;
        buttonImportMidi.Text = "MIDI importieren…";
        buttonImportMidi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonImportMidi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonImportMidi.UseVisualStyleBackColor = false;
        buttonImportMidi.Click += ButtonImportMidi_Click;
        // 
        // lineWindowCommands
        // 
        lineWindowCommands.BackColor = System.Drawing.SystemColors.ScrollBar;
        lineWindowCommands.Location = new System.Drawing.Point(16, 389);
        lineWindowCommands.Name = "lineWindowCommands";
        lineWindowCommands.Size = new System.Drawing.Size(208, 1);
        lineWindowCommands.TabIndex = 10;
        // 
        // buttonResetLayout
        // 
        buttonResetLayout.AccessibleDescription = "Stellt Fenstergröße, Fensterlage und Spaltenbreiten der Projektliste wieder her wie beim ersten Start.";
        buttonResetLayout.BackColor = System.Drawing.Color.Transparent;
        buttonResetLayout.FlatAppearance.BorderSize = 0;
        buttonResetLayout.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonResetLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonResetLayout.Image = (System.Drawing.Image)resources.GetObject("buttonResetLayout.Image");
        buttonResetLayout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonResetLayout.Location = new System.Drawing.Point(0, 398);
        buttonResetLayout.Name = "buttonResetLayout";
        buttonResetLayout.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonResetLayout.Size = new System.Drawing.Size(239, 36);
        buttonResetLayout.TabIndex = 11;
        buttonResetLayout.Text = "Fensterlayout zurücksetzen";
        buttonResetLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonResetLayout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonResetLayout.UseVisualStyleBackColor = false;
        buttonResetLayout.Click += ButtonResetLayout_Click;
        // 
        // buttonFileAbout
        // 
        buttonFileAbout.AccessibleDescription = "Zeigt Version und Lizenz von drums4me.";
        buttonFileAbout.BackColor = System.Drawing.Color.Transparent;
        buttonFileAbout.FlatAppearance.BorderSize = 0;
        buttonFileAbout.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonFileAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonFileAbout.Image = (System.Drawing.Image)resources.GetObject("buttonFileAbout.Image");
        buttonFileAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonFileAbout.Location = new System.Drawing.Point(0, 438);
        buttonFileAbout.Name = "buttonFileAbout";
        buttonFileAbout.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonFileAbout.Size = new System.Drawing.Size(239, 36);
        buttonFileAbout.TabIndex = 12;
        buttonFileAbout.Text = "Über";
        buttonFileAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonFileAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonFileAbout.UseVisualStyleBackColor = false;
        buttonFileAbout.Click += ButtonAbout_Click;
        // 
        // buttonExit
        // 
        buttonExit.AccessibleDescription = "Beendet drums4me. Ungesicherte Änderungen werden vorher abgefragt.";
        buttonExit.BackColor = System.Drawing.Color.Transparent;
        buttonExit.FlatAppearance.BorderSize = 0;
        buttonExit.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
        buttonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        buttonExit.Image = (System.Drawing.Image)resources.GetObject("buttonExit.Image");
        buttonExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonExit.Location = new System.Drawing.Point(0, 478);
        buttonExit.Name = "buttonExit";
        buttonExit.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
        buttonExit.Size = new System.Drawing.Size(239, 36);
        buttonExit.TabIndex = 13;
        buttonExit.Text = "Beenden";
        buttonExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        buttonExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        buttonExit.UseVisualStyleBackColor = false;
        buttonExit.Click += ButtonExit_Click;
        // 
        // lineFileCommands
        // 
        lineFileCommands.BackColor = System.Drawing.SystemColors.ControlDark;
        lineFileCommands.Dock = System.Windows.Forms.DockStyle.Right;
        lineFileCommands.Location = new System.Drawing.Point(239, 0);
        lineFileCommands.Name = "lineFileCommands";
        lineFileCommands.Size = new System.Drawing.Size(1, 605);
        lineFileCommands.TabIndex = 14;
        // 
        // tabMarker
        // 
        tabMarker.Location = new System.Drawing.Point(66, 52);
        tabMarker.Name = "tabMarker";
        tabMarker.Size = new System.Drawing.Size(48, 3);
        tabMarker.TabIndex = 10;
        // 
        // buttonTopMost
        // 
        buttonTopMost.AccessibleDescription = "Hält das Fenster über anderen Programmen, etwa über Noten oder Tabulaturen. Ein Klick schaltet um.";
        buttonTopMost.AccessibleName = "Immer im Vordergrund";
        buttonTopMost.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonTopMost.Location = new System.Drawing.Point(1032, 0);
        buttonTopMost.Name = "buttonTopMost";
        buttonTopMost.Size = new System.Drawing.Size(28, 24);
        buttonTopMost.TabIndex = 11;
        buttonTopMost.UseVisualStyleBackColor = true;
        buttonTopMost.Click += ButtonTopMost_Click;
        buttonTopMost.Paint += ButtonTopMost_Paint;
        // 
        // buttonKeepScreenOn
        // 
        buttonKeepScreenOn.AccessibleDescription = "Verhindert, dass Windows den Bildschirm abschaltet, solange die Wiedergabe läuft. Ein Klick schaltet um.";
        buttonKeepScreenOn.AccessibleName = "Bildschirm anlassen";
        buttonKeepScreenOn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonKeepScreenOn.Location = new System.Drawing.Point(1062, 0);
        buttonKeepScreenOn.Name = "buttonKeepScreenOn";
        buttonKeepScreenOn.Size = new System.Drawing.Size(28, 24);
        buttonKeepScreenOn.TabIndex = 12;
        buttonKeepScreenOn.UseVisualStyleBackColor = true;
        buttonKeepScreenOn.Click += ButtonKeepScreenOn_Click;
        buttonKeepScreenOn.Paint += ButtonKeepScreenOn_Paint;
        // 
        // buttonUndo
        // 
        buttonUndo.AccessibleDescription = "Nimmt die letzte Änderung zurück. Strg+Z.";
        buttonUndo.AccessibleName = "Rückgängig";
        buttonUndo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonUndo.Enabled = false;
        buttonUndo.Image = (System.Drawing.Image)resources.GetObject("buttonUndo.Image");
        buttonUndo.Location = new System.Drawing.Point(1100, 0);
        buttonUndo.Name = "buttonUndo";
        buttonUndo.Size = new System.Drawing.Size(28, 24);
        buttonUndo.TabIndex = 1;
        toolTip.SetToolTip(buttonUndo, "Rückgängig (Strg+Z)");
        buttonUndo.UseVisualStyleBackColor = true;
        buttonUndo.Click += ButtonUndo_Click;
        // 
        // buttonRedo
        // 
        buttonRedo.AccessibleDescription = "Stellt die zurückgenommene Änderung wieder her. Strg+Y.";
        buttonRedo.AccessibleName = "Wiederholen";
        buttonRedo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonRedo.Enabled = false;
        buttonRedo.Image = (System.Drawing.Image)resources.GetObject("buttonRedo.Image");
        buttonRedo.Location = new System.Drawing.Point(1130, 0);
        buttonRedo.Name = "buttonRedo";
        buttonRedo.Size = new System.Drawing.Size(28, 24);
        buttonRedo.TabIndex = 2;
        toolTip.SetToolTip(buttonRedo, "Wiederholen (Strg+Y)");
        buttonRedo.UseVisualStyleBackColor = true;
        buttonRedo.Click += ButtonRedo_Click;
        // 
        // buttonQuickSave
        // 
        buttonQuickSave.AccessibleDescription = "Speichert das Projekt. Strg+S.";
        buttonQuickSave.AccessibleName = "Speichern";
        buttonQuickSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonQuickSave.Image = (System.Drawing.Image)resources.GetObject("buttonQuickSave.Image");
        buttonQuickSave.Location = new System.Drawing.Point(1160, 0);
        buttonQuickSave.Name = "buttonQuickSave";
        buttonQuickSave.Size = new System.Drawing.Size(28, 24);
        buttonQuickSave.TabIndex = 3;
        toolTip.SetToolTip(buttonQuickSave, "Speichern (Strg+S)");
        buttonQuickSave.UseVisualStyleBackColor = true;
        buttonQuickSave.Click += ButtonSave_Click;
        // 
        // buttonShortcuts
        // 
        buttonShortcuts.AccessibleDescription = "Zeigt die Tastenkombinationen. F1.";
        buttonShortcuts.AccessibleName = "Tastenkombinationen";
        buttonShortcuts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonShortcuts.Image = (System.Drawing.Image)resources.GetObject("buttonShortcuts.Image");
        buttonShortcuts.Location = new System.Drawing.Point(1198, 0);
        buttonShortcuts.Name = "buttonShortcuts";
        buttonShortcuts.Size = new System.Drawing.Size(28, 24);
        buttonShortcuts.TabIndex = 4;
        toolTip.SetToolTip(buttonShortcuts, "Tastenkombinationen (F1)");
        buttonShortcuts.UseVisualStyleBackColor = true;
        buttonShortcuts.Click += ButtonShortcuts_Click;
        // 
        // buttonAbout
        // 
        buttonAbout.AccessibleDescription = "Zeigt Version und Lizenz von drums4me.";
        buttonAbout.AccessibleName = "Über drums4me";
        buttonAbout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        buttonAbout.Image = (System.Drawing.Image)resources.GetObject("buttonAbout.Image");
        buttonAbout.Location = new System.Drawing.Point(1228, 0);
        buttonAbout.Name = "buttonAbout";
        buttonAbout.Size = new System.Drawing.Size(28, 24);
        buttonAbout.TabIndex = 5;
        toolTip.SetToolTip(buttonAbout, "Über drums4me");
        buttonAbout.UseVisualStyleBackColor = true;
        buttonAbout.Click += ButtonAbout_Click;
        // 
        // stepGrid
        // 
        stepGrid.BackColor = System.Drawing.SystemColors.Window;
        stepGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        stepGrid.Location = new System.Drawing.Point(0, 124);
        stepGrid.Name = "stepGrid";
        stepGrid.Size = new System.Drawing.Size(1260, 506);
        stepGrid.TabIndex = 6;
        stepGrid.Edited += StepGrid_Edited;
        stepGrid.EditCompleted += StepGrid_EditCompleted;
        stepGrid.TrackNameClicked += StepGrid_TrackNameClicked;
        stepGrid.BeatMenuRequested += StepGrid_BeatMenuRequested;
        stepGrid.BeatCopied += StepGrid_BeatCopied;
        stepGrid.EmptyStepRightClicked += StepGrid_EmptyStepRightClicked;
        stepGrid.MouseDown += StepGrid_MouseDown;
        // 
        // projectBrowser
        // 
        projectBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
        projectBrowser.Font = new System.Drawing.Font("Segoe UI", 10F);
        projectBrowser.Location = new System.Drawing.Point(0, 124);
        projectBrowser.Name = "projectBrowser";
        projectBrowser.Padding = new System.Windows.Forms.Padding(240, 0, 0, 0);
        projectBrowser.Size = new System.Drawing.Size(1260, 506);
        projectBrowser.TabIndex = 7;
        projectBrowser.Visible = false;
        projectBrowser.ProjectChosen += ProjectBrowser_ProjectChosen;
        projectBrowser.CountChanged += ProjectBrowser_CountChanged;
        projectBrowser.RenameRequested += ProjectBrowser_RenameRequested;
        projectBrowser.DuplicateRequested += ProjectBrowser_DuplicateRequested;
        projectBrowser.DeleteRequested += ProjectBrowser_DeleteRequested;
        projectBrowser.NoticeRequested += ProjectBrowser_NoticeRequested;
        // 
        // statusStrip
        // 
        statusStrip.Font = new System.Drawing.Font("Segoe UI", 10F);
        statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { statusHint, statusProjects, statusTrainer, statusBars, statusTime });
        statusStrip.Location = new System.Drawing.Point(0, 630);
        statusStrip.Name = "statusStrip";
        statusStrip.ShowItemToolTips = true;
        statusStrip.Size = new System.Drawing.Size(1260, 24);
        statusStrip.TabIndex = 8;
        // 
        // statusHint
        // 
        statusHint.Name = "statusHint";
        statusHint.Size = new System.Drawing.Size(1032, 19);
        statusHint.Spring = true;
        statusHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // statusProjects
        // 
        statusProjects.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        statusProjects.Name = "statusProjects";
        statusProjects.Size = new System.Drawing.Size(4, 19);
        statusProjects.Visible = false;
        // 
        // statusTrainer
        // 
        statusTrainer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        statusTrainer.Name = "statusTrainer";
        statusTrainer.Size = new System.Drawing.Size(4, 19);
        statusTrainer.Visible = false;
        // 
        // statusBars
        // 
        statusBars.AutoSize = false;
        statusBars.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        statusBars.Name = "statusBars";
        statusBars.Size = new System.Drawing.Size(90, 19);
        statusBars.Text = "Takt 0";
        // 
        // statusTime
        // 
        statusTime.AutoSize = false;
        statusTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        statusTime.Name = "statusTime";
        statusTime.Size = new System.Drawing.Size(120, 19);
        statusTime.Text = "Spielzeit 0:00";
        // 
        // playheadTimer
        // 
        playheadTimer.Interval = 15;
        playheadTimer.Tick += PlayheadTimer_Tick;
        // 
        // previewTimer
        // 
        previewTimer.Interval = 50;
        previewTimer.Tick += PreviewTimer_Tick;
        // 
        // noticeTimer
        // 
        noticeTimer.Interval = 4000;
        noticeTimer.Tick += NoticeTimer_Tick;
        // 
        // restartTimer
        // 
        restartTimer.Interval = 1000;
        restartTimer.Tick += RestartTimer_Tick;
        // 
        // trackNameMenu
        // 
        trackNameMenu.Font = new System.Drawing.Font("Segoe UI", 10F);
        trackNameMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { previewTrackToolStripMenuItem, renameTrackToolStripMenuItem });
        trackNameMenu.Name = "trackNameMenu";
        trackNameMenu.Size = new System.Drawing.Size(172, 52);
        // 
        // previewTrackToolStripMenuItem
        // 
        previewTrackToolStripMenuItem.Name = "previewTrackToolStripMenuItem";
        previewTrackToolStripMenuItem.Size = new System.Drawing.Size(171, 24);
        previewTrackToolStripMenuItem.Text = "&Anhören";
        previewTrackToolStripMenuItem.Click += PreviewTrackToolStripMenuItem_Click;
        // 
        // renameTrackToolStripMenuItem
        // 
        renameTrackToolStripMenuItem.Name = "renameTrackToolStripMenuItem";
        renameTrackToolStripMenuItem.Size = new System.Drawing.Size(171, 24);
        renameTrackToolStripMenuItem.Text = "&Umbenennen…";
        renameTrackToolStripMenuItem.Click += RenameTrackToolStripMenuItem_Click;
        // 
        // demosMenu
        // 
        demosMenu.Font = new System.Drawing.Font("Segoe UI", 10F);
        demosMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { noDemosToolStripMenuItem });
        demosMenu.Name = "demosMenu";
        demosMenu.Size = new System.Drawing.Size(218, 28);
        // 
        // noDemosToolStripMenuItem
        // 
        noDemosToolStripMenuItem.Enabled = false;
        noDemosToolStripMenuItem.Name = "noDemosToolStripMenuItem";
        noDemosToolStripMenuItem.Size = new System.Drawing.Size(217, 24);
        noDemosToolStripMenuItem.Text = "Keine Demos installiert";
        // 
        // patternMenu
        // 
        patternMenu.Font = new System.Drawing.Font("Segoe UI", 10F);
        patternMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { copyPatternToolStripMenuItem, pastePatternToolStripMenuItem, clearPatternToolStripMenuItem });
        patternMenu.Name = "patternMenu";
        patternMenu.Size = new System.Drawing.Size(141, 76);
        patternMenu.Opening += PatternMenu_Opening;
        // 
        // copyPatternToolStripMenuItem
        // 
        copyPatternToolStripMenuItem.Name = "copyPatternToolStripMenuItem";
        copyPatternToolStripMenuItem.Size = new System.Drawing.Size(140, 24);
        copyPatternToolStripMenuItem.Text = "&Kopieren";
        copyPatternToolStripMenuItem.Click += CopyPatternToolStripMenuItem_Click;
        // 
        // pastePatternToolStripMenuItem
        // 
        pastePatternToolStripMenuItem.Name = "pastePatternToolStripMenuItem";
        pastePatternToolStripMenuItem.Size = new System.Drawing.Size(140, 24);
        pastePatternToolStripMenuItem.Text = "&Einfügen";
        pastePatternToolStripMenuItem.Click += PastePatternToolStripMenuItem_Click;
        // 
        // clearPatternToolStripMenuItem
        // 
        clearPatternToolStripMenuItem.Name = "clearPatternToolStripMenuItem";
        clearPatternToolStripMenuItem.Size = new System.Drawing.Size(140, 24);
        clearPatternToolStripMenuItem.Text = "&Leeren";
        clearPatternToolStripMenuItem.Click += ClearPatternToolStripMenuItem_Click;
        // 
        // beatMenu
        // 
        beatMenu.Font = new System.Drawing.Font("Segoe UI", 10F);
        beatMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { copyBeatToolStripMenuItem, pasteBeatToolStripMenuItem, fillBeatsToolStripMenuItem, clearBeatToolStripMenuItem });
        beatMenu.Name = "beatMenu";
        beatMenu.Size = new System.Drawing.Size(290, 100);
        // 
        // copyBeatToolStripMenuItem
        // 
        copyBeatToolStripMenuItem.Name = "copyBeatToolStripMenuItem";
        copyBeatToolStripMenuItem.ShortcutKeyDisplayString = "Strg+C";
        copyBeatToolStripMenuItem.Size = new System.Drawing.Size(289, 24);
        copyBeatToolStripMenuItem.Text = "&Kopieren";
        copyBeatToolStripMenuItem.Click += CopyBeatToolStripMenuItem_Click;
        // 
        // pasteBeatToolStripMenuItem
        // 
        pasteBeatToolStripMenuItem.Name = "pasteBeatToolStripMenuItem";
        pasteBeatToolStripMenuItem.ShortcutKeyDisplayString = "Strg+V";
        pasteBeatToolStripMenuItem.Size = new System.Drawing.Size(289, 24);
        pasteBeatToolStripMenuItem.Text = "&Einfügen";
        pasteBeatToolStripMenuItem.Click += PasteBeatToolStripMenuItem_Click;
        // 
        // fillBeatsToolStripMenuItem
        // 
        fillBeatsToolStripMenuItem.Name = "fillBeatsToolStripMenuItem";
        fillBeatsToolStripMenuItem.Size = new System.Drawing.Size(289, 24);
        fillBeatsToolStripMenuItem.Text = "Auf &alle Zählzeiten übertragen";
        fillBeatsToolStripMenuItem.Click += FillBeatsToolStripMenuItem_Click;
        // 
        // clearBeatToolStripMenuItem
        // 
        clearBeatToolStripMenuItem.Name = "clearBeatToolStripMenuItem";
        clearBeatToolStripMenuItem.Size = new System.Drawing.Size(289, 24);
        clearBeatToolStripMenuItem.Text = "&Leeren";
        clearBeatToolStripMenuItem.Click += ClearBeatToolStripMenuItem_Click;
        // 
        // pendingOpenTimer
        // 
        pendingOpenTimer.Interval = 200;
        pendingOpenTimer.Tick += PendingOpenTimer_Tick;
        // 
        // otherFolderDialog
        // 
        otherFolderDialog.Description = "Wähle den Ordner, dessen Projekte du sehen möchtest.";
        otherFolderDialog.ShowNewFolderButton = false;
        otherFolderDialog.UseDescriptionForTitle = true;
        // 
        // projectFolderDialog
        // 
        projectFolderDialog.Description = "Wähle den Ordner für deine Projekte.";
        projectFolderDialog.UseDescriptionForTitle = true;
        // 
        // saveFileDialog
        // 
        saveFileDialog.DefaultExt = "d4m";
        saveFileDialog.Filter = "drums4me-Projekte (*.d4m)|*.d4m|Alle Dateien (*.*)|*.*";
        saveFileDialog.Title = "Projekt speichern";
        // 
        // midiFileDialog
        // 
        midiFileDialog.Filter = "MIDI-Dateien (*.mid;*.midi)|*.mid;*.midi|Alle Dateien (*.*)|*.*";
        midiFileDialog.Title = "MIDI-Groove importieren";
        // 
        // FrmDrums4me
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1260, 654);
        Controls.Add(tabMarker);
        Controls.Add(buttonTopMost);
        Controls.Add(buttonKeepScreenOn);
        Controls.Add(buttonUndo);
        Controls.Add(buttonRedo);
        Controls.Add(buttonQuickSave);
        Controls.Add(buttonShortcuts);
        Controls.Add(buttonAbout);
        Controls.Add(panelFileCommands);
        Controls.Add(stepGrid);
        Controls.Add(projectBrowser);
        Controls.Add(statusStrip);
        Controls.Add(ribbonTabs);
        Font = new System.Drawing.Font("Segoe UI", 10F);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        MinimumSize = new System.Drawing.Size(960, 614);
        Name = "FrmDrums4me";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "drums4me";
        FormClosing += FrmDrums4me_FormClosing;
        Load += FrmDrums4me_Load;
        Resize += FrmDrums4me_Resize;
        ribbonTabs.ResumeLayout(false);
        tabPageFile.ResumeLayout(false);
        flowFile.ResumeLayout(false);
        groupFind.ResumeLayout(false);
        groupFind.PerformLayout();
        groupStartup.ResumeLayout(false);
        groupStartup.PerformLayout();
        tabPageStart.ResumeLayout(false);
        flowStart.ResumeLayout(false);
        groupPlay.ResumeLayout(false);
        groupTempo.ResumeLayout(false);
        groupTempo.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)numericTempo).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericCountIn).EndInit();
        groupTrainer.ResumeLayout(false);
        groupTrainer.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)numericTrainerStep).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericTrainerBars).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericTrainerTarget).EndInit();
        groupSwing.ResumeLayout(false);
        groupSwing.PerformLayout();
        groupDrumkit.ResumeLayout(false);
        groupPattern.ResumeLayout(false);
        groupSequence.ResumeLayout(false);
        groupSequence.PerformLayout();
        tabPageSettings.ResumeLayout(false);
        flowSettings.ResumeLayout(false);
        groupProjects.ResumeLayout(false);
        groupProjects.PerformLayout();
        groupAppearance.ResumeLayout(false);
        groupAppearance.PerformLayout();
        groupLanguage.ResumeLayout(false);
        groupLanguage.PerformLayout();
        groupKits.ResumeLayout(false);
        groupKits.PerformLayout();
        groupAudio.ResumeLayout(false);
        groupAudio.PerformLayout();
        groupPlayback.ResumeLayout(false);
        groupPlayback.PerformLayout();
        groupFlash.ResumeLayout(false);
        groupFlash.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)numericClickVolume).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericLatency).EndInit();
        panelFileCommands.ResumeLayout(false);
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        trackNameMenu.ResumeLayout(false);
        demosMenu.ResumeLayout(false);
        patternMenu.ResumeLayout(false);
        beatMenu.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
