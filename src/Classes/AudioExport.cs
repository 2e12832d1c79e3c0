using System.IO;
using NAudio.Wave;

namespace Drums4me.Classes;

//
// Das hörbare Ergebnis: Pattern oder Reihe in eine Audiodatei
// (WAV, MP3 oder FLAC) übertragen.
//

/// <summary>
/// Was die Datei geworden ist: wie viele Takte sie trägt, wie lang
/// sie läuft und ob sie als Schleife entstand.
/// </summary>
internal sealed record AudioExportResult(int Bars, TimeSpan Duration, bool IsLoop);

internal static class AudioExport {
    public const string WaveExtension = ".wav";
    public const string Mp3Extension = ".mp3";
    public const string FlacExtension = ".flac";

    private const int Mp3BitRate = 192000; // Bitrate-Wunsch; der Encoder biegt ihn auf den nächstmöglichen Wert an

    public const double MaxMinutes = 60;

    // Obergrenze der Vorlaufrunden im Loop.
    private const int MaxRounds = 100;

    public static bool IsLoop(Project project) {
        return project.ActiveSequence.Length == 0 || project.SequenceRepeat;
    }

    /// <summary>
    /// Im Loop höchstens 999 Takte, sonst die Länge der Reihe.
    /// </summary>

    public static int MaxBars(Project project) {
        return IsLoop(project) ? 999 : project.ActiveSequence.Length;
    }

    /// <summary>Der zuletzt gewählte Umfang, auf eine endliche Länge gekürzt.</summary>

    public static int DefaultBars(Project project, int remembered) {
        return project.ActiveSequence.Length == 0
            ? Math.Clamp(remembered, 1, 999)
            : project.ActiveSequence.Length;
    }

    /// <summary>
    /// Die Pattern, die Takt für Takt hintereinander kommen: ohne Reihe
    /// das eingestellte, sonst die Reihe Runde um Runde.
    /// </summary>
    public static int[] BarsOf(Project project, int bars) {
        var sequence = project.ActiveSequence;
        if (sequence.Length == 0) {
            return Enumerable.Repeat(project.ActivePattern, bars).ToArray();
        }
        // A finite sequence is never exported longer than its own length.
        var layout = new int[Math.Min(bars, MaxBars(project))];
        for (var index = 0; index < layout.Length; index++) {
            layout[index] = sequence[index % sequence.Length];
        }
        return layout;
    }

    /// <summary>Die Länge des hörbaren Ergebnisses im Wandzeitmaß.</summary>
    public static TimeSpan DurationOf(Project project, int bars) {
        var layout = BarsOf(project, bars);
        // Layout entries of -1 keep the previous pattern's meter; the first non-minus-one entry
        // (or the active pattern) seeds it.
        var meter = project.Patterns[layout.FirstOrDefault(entry => entry != -1,
            project.ActivePattern)].Meter;
        var steps = 0;
        foreach (var entry in layout) {
            if (entry != -1) {
                meter = project.Patterns[entry].Meter;
            }
            steps += meter.Steps;
        }
        // Each step lasts a sixteenth note: 15 s / bpm. Example: 64 steps at 120 bpm = 8 s.
        return TimeSpan.FromSeconds(steps * 15d / project.Bpm);
    }

    public static AudioExportResult Save(Project project, DrumKit kit, int bars, string path) {
        var layout = BarsOf(project, bars);
        var isLoop = IsLoop(project);
        var duration = DurationOf(project, bars).TotalSeconds;
        if (duration > MaxMinutes * 60) {
            throw new InvalidOperationException(string.Format(
                Lng.T("Die Audiodatei wäre {0:F0} Minuten lang. Mehr als {1:F0} Minuten gehen nicht."),
                duration / 60, MaxMinutes));
        }
        // Count-in, trainer tempo steps and sequence repeat are turned off so the file holds only
        // the laid-out bars.
        var state = EngineState.From(project, kit) with {
            CountInBars = 0, TrainerStepBpm = 0, RepeatSequence = false
        };
        // Im Loop werden Runden vorgespielt, bis das längste Sample
        // hineinpasst; aufgenommen wird erst die letzte Runde, so klingen
        // die Samples der Vorrunde darin aus.
        var rounds = 1;
        if (isLoop) {
            // Sample lengths are taken as frames at 44.1 kHz.
            var roundSeconds = state.Tracks.Max(track => track.Samples.Length) / (double)DrumKit.SampleRate;
            // Example: a 3 s sample over a 2 s layout gives 1 + ceil(1.5) = 3 rounds, recording
            // only the third; capped at MaxRounds.
            rounds = Math.Min(MaxRounds, 1 + (int)Math.Ceiling(roundSeconds / duration));
        }
        var repeatedLayout = new int[layout.Length * rounds];
        for (var i = 0; i < repeatedLayout.Length; i++) {
            repeatedLayout[i] = layout[i % layout.Length];
        }
        var source = new RenderSource(new SequencerEngine(
                state with { Sequence = repeatedLayout }),
            isLoop, (rounds - 1) * layout.Length + 1);
        switch (Path.GetExtension(path).ToLowerInvariant()) {
            case Mp3Extension:
                MediaFoundationEncoder.EncodeToMp3(source.ToWaveProvider16(), path, Mp3BitRate);
                break;
            case FlacExtension:
                MediaFoundationEncoder.EncodeToFlac(source.ToWaveProvider16(), path);
                break;
            default:
                WaveFileWriter.CreateWaveFile16(path, source);
                break;
        }
        // Duration comes from the frames actually written, which in a loop may be cut short at the
        // engine's end position.
        return new AudioExportResult(layout.Length, TimeSpan.FromSeconds(source.Frames / (double)DrumKit.SampleRate),
            isLoop);
    }

    /// <summary>
    /// Liest die Engine in 256er Blöcken aus. Im Loop beginnt die Aufnahme
    /// am Anfang des ersten aufzunehmenden Takts und endet an der
    /// Endposition, die die Engine meldet.
    /// </summary>
    private sealed class RenderSource : ISampleProvider {
        private readonly SequencerEngine _engine;
        private readonly bool _loop;
        private readonly int _firstBar;
        private const int BlockFrames = 256;
        private readonly float[] _block;
        private int _next, _end;
        private long _position, _start = -1;
        private bool _finished;

        public RenderSource(SequencerEngine engine, bool isLoop, int firstBar) {
            _engine = engine;
            _loop = isLoop;
            _firstBar = firstBar;
            _block = new float[BlockFrames * 2];
        }

        public WaveFormat WaveFormat => _engine.WaveFormat;
        public long Frames { get; private set; }

        // NAudio.Core 2.2.1's ISampleProvider reads into an array.
        public int Read(float[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

        public int Read(Span<float> buffer) {
            var read = 0;
            // Works in whole stereo frames; a trailing odd float slot is left unfilled.
            while (read + 1 < buffer.Length) {
                if (_next == _end && !FillBlock()) {
                    break;
                }
                var take = Math.Min((buffer.Length - read) / 2, _end - _next);
                _block.AsSpan(_next * 2, take * 2).CopyTo(buffer.Slice(read));
                _next += take;
                read += take * 2;
            }
            return read;
        }

        /// <summary>Füllt den nächsten Block, der in die Datei kommt; im Loop
        /// erst ab dem Aufnahmebeginn.</summary>
        private bool FillBlock() {
            while (!_finished) {
                _engine.Read(_block);
                var blockStart = _position;
                _position += BlockFrames;
                var from = blockStart;
                var to = _position;
                if (_loop) {
                    if (_start < 0) {
                        // In a loop, blocks before the first recorded bar are rendered but
                        // discarded so earlier sounds still ring into the recording.
                        if (_engine.BarsPlayed < _firstBar) {
                            continue;
                        }
                        // Recording starts exactly at the bar boundary, which may fall inside the
                        // current block.
                        _start = _engine.CurrentBarStart;
                    }
                    from = Math.Max(from, _start);
                    var end = _engine.EndPosition;
                    // A non-negative end position ends the recording, trimming the last block to
                    // it.
                    if (end >= 0) {
                        to = Math.Min(to, end);
                        _finished = true;
                    }
                } else if (_engine.IsFinished) {
                    _finished = true;
                }
                // Blocks with nothing to record are skipped and the loop renders the next one.
                if (to > from) {
                    _next = (int)(from - blockStart);
                    _end = (int)(to - blockStart);
                    Frames += to - from;
                    return true;
                }
            }
            return false;
        }
    }
}
