/*
 * Modal dialog that asks how many bars to export, in which audio format, and where to save. The
 * constructor fills the controls from the project and the remembered choices. Each change of the
 * bar count recomputes the duration through AudioExport and disables saving past the minute limit.
 * Save opens a file dialog filtered to the chosen format and, on OK, stores FilePath and closes
 * with OK. The caller then reads Bars, Format and FilePath.
 */
using Drums4me.Classes;

namespace Drums4me.Forms
{
    /// <summary>
    /// Fragt für den Export nach Länge und Format. Die Länge steht in Takten: das ist
    /// die Größe, nach der der Benutzer schon für die Aufnahme denkt, und sie ist ohnehin
    /// die kleinste Einheit, die einen wiederholbaren Übergang ergibt.
    /// </summary>
    public class FrmExport : Form
    {
        private readonly Project _project;

        private System.ComponentModel.IContainer? components = null;
        private Label labelHint;
        private Label labelBars;
        private NumericUpDown numericBars;
        private Label labelUnit;
        private Label labelDuration;
        private Label labelFormat;
        private RadioButton radioWave;
        private RadioButton radioFlac;
        private RadioButton radioMp3;
        private Label labelNote;
        private Button buttonSave;
        private Button buttonCancel;
        private SaveFileDialog exportFileDialog;

        public string FilePath { get; private set; } = string.Empty;

        /// <summary>
        /// _project must be set before numericBars.Value changes, because ValueChanged calls
        /// ShowDuration, which reads _project.
        /// </summary>
        internal FrmExport(Project project, int rememberedBars, string rememberedFormat, string suggestedName, string folder)
        {
            InitializeComponent();
            Lng.Apply(this, null);
            exportFileDialog.Title = Lng.T(exportFileDialog.Title);

            exportFileDialog.FileName = suggestedName;
            exportFileDialog.InitialDirectory = folder;
            _project = project;

            // Die Erklärung hängt von der Betriebsart ab: im Abfolgemodus schließt das
            // Audio an die Takte an, die der Benutzer wählt.
            labelHint.Text = Explanation();

            // Maximum is set before Value so the clamp below uses the project's limit and not the
            // designer's 999.
            numericBars.Maximum = AudioExport.MaxBars(project);
            numericBars.Value = Math.Clamp(
                AudioExport.DefaultBars(project, rememberedBars),
                numericBars.Minimum, numericBars.Maximum);

            // If the remembered format matches neither FLAC nor MP3, the designer's checked WAV
            // button stays selected.
            radioFlac.Checked = rememberedFormat == AudioExport.FlacExtension;
            radioMp3.Checked = rememberedFormat == AudioExport.Mp3Extension;
            ShowDuration();
        }

        public int Bars => (int)numericBars.Value;
        /// <summary>
        /// MP3 is checked first, then FLAC; with neither checked the result is WAV.
        /// </summary>
        public string Format => radioMp3.Checked ? AudioExport.Mp3Extension : radioFlac.Checked ? AudioExport.FlacExtension : AudioExport.WaveExtension;

        private string Explanation()
        {
            int length = _project.ActiveSequence.Length;
            string barsText = length == 1 ? Lng.T("1 Takt") : string.Format(Lng.T("{0} Takte"), length);
            string seam = Lng.T("Die Datei endet genau auf der Taktgrenze. Was darüber hinaus klingt, etwa ein Becken, steht schon am Anfang: So klingt sie beim Wiederholen wie das laufende Programm.");

            // A sequence length of 0 means pattern mode; ActivePattern is shown one-based, so
            // pattern 0 reads as 1.
            if (length == 0)
                return string.Format(Lng.T("Gespeichert wird Pattern {0}, so viele Takte hintereinander, wie du angibst."), _project.ActivePattern + 1) + " " + seam;
            // A non-repeating sequence rings out at the end, so the seamless-loop sentence is left
            // off here.
            if (!_project.SequenceRepeat)
                return string.Format(Lng.T("Gespeichert wird die Abfolge von Anfang an, sie hat {0}. Nach dem letzten Takt klingt das Stück aus. Mit weniger Takten endet es früher."), barsText);
            return string.Format(Lng.T("Gespeichert wird die Abfolge von Anfang an. Ein Durchgang hat {0}, mit mehr Takten läuft sie mehrmals durch."), barsText) + " " + seam;
        }

        private void NumericBars_ValueChanged(object? sender, EventArgs e)
        {
            ShowDuration();
        }

        private void ShowDuration()
        {
            TimeSpan length = AudioExport.DurationOf(_project, Bars);
            // Minutes are truncated and not rolled into hours, so 125 seconds shows "2:05" and 75
            // minutes shows "75:00".
            int total = (int)length.TotalMinutes;

            // Mehr als eine Stunde ist absurd. Die Grenze steht als Hinweis da,
            // bevor der Benutzer einen Export startet.
            bool tooLong = length.TotalMinutes > AudioExport.MaxMinutes;

            labelDuration.Text = tooLong
                ? string.Format(Lng.T("Dauer: {0}. Mehr als {1:F0} Minuten gehen nicht."), $"{total}:{length.Seconds:00}", AudioExport.MaxMinutes)
                : string.Format(Lng.T("Dauer: {0}"), $"{total}:{length.Seconds:00}");
            labelDuration.ForeColor = tooLong ? Theme.Error : SystemColors.GrayText;
            // With the button disabled, neither a click nor Enter through AcceptButton can open
            // the file dialog for an export over the limit.
            buttonSave.Enabled = !tooLong;
        }

        private void ButtonSave_Click(object? sender, EventArgs e)
        {
            string format = Format;
            // DefaultExt gets the extension without its first character, which is the dot when the
            // extension is written with one.
            exportFileDialog.DefaultExt = format[1..];
            exportFileDialog.Filter = format switch
            {
                AudioExport.Mp3Extension => Lng.T("MP3-Datei (*.mp3)|*.mp3"),
                AudioExport.FlacExtension => Lng.T("FLAC-Datei (*.flac)|*.flac"),
                _ => Lng.T("WAV-Datei (*.wav)|*.wav"),
            };
            // Der Name liegt ohne Endung als Vorschlag im Dialog; die Endung folgt
            // dem gewählten Format.
            exportFileDialog.FileName = Path.GetFileNameWithoutExtension(exportFileDialog.FileName);

            if (exportFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // ChangeExtension forces the chosen format, so a name typed as "take.mp3" while
                // WAV is chosen becomes "take.wav".
                FilePath = Path.ChangeExtension(exportFileDialog.FileName, format);
                DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelHint = new Label();
            labelBars = new Label();
            numericBars = new NumericUpDown();
            labelUnit = new Label();
            labelDuration = new Label();
            labelFormat = new Label();
            radioWave = new RadioButton();
            radioFlac = new RadioButton();
            radioMp3 = new RadioButton();
            labelNote = new Label();
            buttonSave = new Button();
            buttonCancel = new Button();
            exportFileDialog = new SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)numericBars).BeginInit();
            SuspendLayout();
            // 
            // labelHint
            // 
            labelHint.Location = new Point(12, 12);
            labelHint.Name = "labelHint";
            labelHint.Size = new Size(536, 84);
            labelHint.TabIndex = 0;
            labelHint.Text = "Gespeichert wird, was die Wiedergabe spielt.";
            // 
            // labelBars
            // 
            labelBars.AutoSize = true;
            labelBars.Location = new Point(12, 108);
            labelBars.Name = "labelBars";
            labelBars.Size = new Size(48, 19);
            labelBars.TabIndex = 1;
            labelBars.Text = "Länge:";
            // 
            // numericBars
            // 
            numericBars.Location = new Point(84, 105);
            numericBars.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            numericBars.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericBars.Name = "numericBars";
            numericBars.Size = new Size(70, 25);
            numericBars.TabIndex = 2;
            numericBars.TextAlign = HorizontalAlignment.Center;
            numericBars.Value = new decimal(new int[] { 4, 0, 0, 0 });
            numericBars.ValueChanged += NumericBars_ValueChanged;
            // 
            // labelUnit
            // 
            labelUnit.AutoSize = true;
            labelUnit.Location = new Point(160, 108);
            labelUnit.Name = "labelUnit";
            labelUnit.Size = new Size(40, 19);
            labelUnit.TabIndex = 3;
            labelUnit.Text = "Takte";
            // 
            // labelDuration
            // 
            labelDuration.AutoSize = true;
            labelDuration.ForeColor = SystemColors.GrayText;
            labelDuration.Location = new Point(224, 108);
            labelDuration.Name = "labelDuration";
            labelDuration.Size = new Size(82, 19);
            labelDuration.TabIndex = 4;
            labelDuration.Text = "Dauer: 0:00";
            // 
            // labelFormat
            // 
            labelFormat.AutoSize = true;
            labelFormat.Location = new Point(12, 144);
            labelFormat.Name = "labelFormat";
            labelFormat.Size = new Size(55, 19);
            labelFormat.TabIndex = 5;
            labelFormat.Text = "Format:";
            // 
            // radioWave
            // 
            radioWave.AutoSize = true;
            radioWave.Checked = true;
            radioWave.Location = new Point(84, 142);
            radioWave.Name = "radioWave";
            radioWave.Size = new Size(380, 23);
            radioWave.TabIndex = 6;
            radioWave.TabStop = true;
            radioWave.Text = "WAV: unkomprimiert, für Looper und Aufnahme-Software";
            radioWave.UseVisualStyleBackColor = true;
            // 
            // radioFlac
            // 
            radioFlac.AutoSize = true;
            radioFlac.Location = new Point(84, 168);
            radioFlac.Name = "radioFlac";
            radioFlac.Size = new Size(330, 23);
            radioFlac.TabIndex = 7;
            radioFlac.Text = "FLAC: verlustfrei komprimiert, deutlich kleiner";
            radioFlac.UseVisualStyleBackColor = true;
            // 
            // radioMp3
            // 
            radioMp3.AutoSize = true;
            radioMp3.Location = new Point(84, 194);
            radioMp3.Name = "radioMp3";
            radioMp3.Size = new Size(450, 23);
            radioMp3.TabIndex = 8;
            radioMp3.Text = "MP3: klein und überall abspielbar, aber nicht nahtlos wiederholbar";
            radioMp3.UseVisualStyleBackColor = true;
            // 
            // labelNote
            // 
            labelNote.AutoSize = true;
            labelNote.ForeColor = SystemColors.GrayText;
            labelNote.Location = new Point(12, 232);
            labelNote.Name = "labelNote";
            labelNote.Size = new Size(360, 19);
            labelNote.TabIndex = 9;
            labelNote.Text = "Vorzählen und Tempotrainer kommen nicht in die Datei.";
            // 
            // buttonSave
            // 
            buttonSave.Location = new Point(354, 270);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(108, 32);
            buttonSave.TabIndex = 10;
            buttonSave.Text = "Speichern…";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += ButtonSave_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(468, 270);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(90, 32);
            buttonCancel.TabIndex = 11;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // exportFileDialog
            // 
            exportFileDialog.Title = "Als Audiodatei speichern";
            // 
            // FrmExport
            // 
            AcceptButton = buttonSave;
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(570, 314);
            Controls.Add(labelHint);
            Controls.Add(labelBars);
            Controls.Add(numericBars);
            Controls.Add(labelUnit);
            Controls.Add(labelDuration);
            Controls.Add(labelFormat);
            Controls.Add(radioWave);
            Controls.Add(radioFlac);
            Controls.Add(radioMp3);
            Controls.Add(labelNote);
            Controls.Add(buttonSave);
            Controls.Add(buttonCancel);
            Font = new Font("Segoe UI", 10F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmExport";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Als Audiodatei speichern";
            ((System.ComponentModel.ISupportInitialize)numericBars).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
