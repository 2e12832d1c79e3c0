using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Drums4me.Classes;
using NAudio.Wave;

namespace Drums4me.Forms;

public partial class FrmTempo : Form
{
    private readonly TapTempo _taps = new();
    private WasapiLoopbackCapture? _capture;
    private TempoDetector? _detector;
    /// <summary>The tempo found last, by tapping or by listening; 0 while there is none.</summary>
    private double _tempo;

    public FrmTempo()
    {
        InitializeComponent();
        Lng.Apply(this);
    }

    /// <summary>The tempo to take over, whole and within the range of the tempo control.</summary>
    public int Bpm => (int)Math.Clamp(Math.Round(_tempo), Project.MinBpm, Project.MaxBpm);

    private static double Now => Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;

    /// <summary>
    /// The space bar taps too, so one can tap in time without aiming at the button. Handled here,
    /// it never reaches the focused button.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData == Keys.Space)
        {
            Tap(Now);
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Mono's buttons click on a Space key-up even when ProcessCmdKey took its key-down, which
    /// Windows' do not; that key-up is dropped here, so one press is one tap.
    /// </summary>
    protected override bool ProcessKeyPreview(ref Message m)
        => m.Msg == 0x0101 && (Keys)(int)m.WParam == Keys.Space || base.ProcessKeyPreview(ref m);

    private void ButtonTap_Click(object? sender, EventArgs e) => Tap(Now);

    /// <summary>Counts a tap at <paramref name="now"/> seconds. Tapping ends the listening, so the two never fight over the tempo.</summary>
    internal void Tap(double now)
    {
        StopListening();
        // After more than TapTempo.ResetSeconds of silence, this tap starts a new tempo.
        _taps.Tap(now);
        if (!_taps.HasTempo)
        {
            ShowTempo(0, Lng.T("Tippe weiter im Takt."), SystemColors.GrayText);
            return;
        }
        ShowTempo(_taps.Bpm, string.Format(Lng.FormatCulture,
            Lng.T("Aus {0} Schlägen. Nach {1} Sekunden Pause beginnt das Tippen von vorn."),
            _taps.TapCount, TapTempo.ResetSeconds), SystemColors.GrayText);
    }

    private void ButtonListen_Click(object? sender, EventArgs e)
    {
        if (_capture == null)
            StartListening();
        else
            StopListening();
    }

    private void StartListening()
    {
        _capture = new WasapiLoopbackCapture();
        _detector = new TempoDetector(_capture.WaveFormat.SampleRate);
        _capture.DataAvailable += Capture_DataAvailable;
        _capture.StartRecording();
        buttonListen.Text = Lng.T("Mithören beenden");
        TimerListen_Tick(null, EventArgs.Empty);
        timerListen.Start();
    }

    private void StopListening()
    {
        if (_capture == null)
            return;
        timerListen.Stop();
        _capture.StopRecording();
        _capture.Dispose();
        _capture = null;
        buttonListen.Text = Lng.T("Mithören");
    }

    /// <summary>
    /// Runs on the capture's thread; TempoDetector locks for itself. The loopback capture delivers
    /// the device's mix format, usually 32-bit float, so 32-bit samples are read as float and
    /// 16-bit samples as PCM.
    /// </summary>
    private void Capture_DataAvailable(object? sender, WaveInEventArgs e)
    {
        var format = ((WasapiLoopbackCapture)sender!).WaveFormat;
        int bytes = format.BitsPerSample / 8;
        var mono = new float[e.BytesRecorded / format.BlockAlign];
        for (int frame = 0; frame < mono.Length; frame++)
        {
            float sum = 0;
            for (int channel = 0; channel < format.Channels; channel++)
            {
                int offset = frame * format.BlockAlign + channel * bytes;
                sum += bytes == 4 ? BitConverter.ToSingle(e.Buffer, offset) : BitConverter.ToInt16(e.Buffer, offset) / 32768f;
            }
            mono[frame] = sum / format.Channels;
        }
        _detector!.Add(mono);
    }

    private void TimerListen_Tick(object? sender, EventArgs e)
    {
        var estimate = _detector!.Estimate();
        if (estimate == null)
            ShowTempo(0, string.Format(Lng.FormatCulture, Lng.T("Hört zu … {0:0} Sekunden gehört."),
                _detector.HeardSeconds), SystemColors.GrayText);
        else if (!estimate.IsSure)
            ShowTempo(estimate.Bpm, Lng.T("Noch unsicher, lass die Musik weiterlaufen."), Theme.Error);
        else
            ShowTempo(estimate.Bpm, Lng.T("Der Schlag ist deutlich zu hören."), SystemColors.GrayText);
    }

    private void ShowTempo(double bpm, string note, Color noteColor)
    {
        _tempo = bpm;
        labelTempo.Text = (bpm > 0 ? Bpm.ToString() : "–") + " BPM";
        labelNote.Text = note;
        labelNote.ForeColor = noteColor;
        buttonOk.Enabled = bpm > 0;
    }

    private void FrmTempo_FormClosed(object? sender, FormClosedEventArgs e) => StopListening();
}
