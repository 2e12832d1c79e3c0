using Drums4me.Classes;
using NAudio.Wave;

namespace Drums4me.Classes;

/// <summary>
/// Step sequencer exposed as an <see cref="ISampleProvider"/>.
/// The clock is counted in samples rendered since start, so a trigger fires on
/// the audio callback itself instead of on a timer thread — drift-free by design.
/// </summary>
internal sealed class SequencerEngine : ISampleProvider
{
    /// <summary>Maximum number of one-shots allowed to overlap.</summary>
    private const int MaxVoices = 32;

    /// <summary>Rewind request: back to the first step, transport left alone.</summary>
    private const int RewindToStart = 1;

    /// <summary>Rewind request: back to the start with the song stopped.</summary>
    private const int RewindToSilence = 2;

    private const float SoftGain = 0.3f;
    private const float AccentGain = 1.4f;

    /// <summary>Per-sample release of a choked open hat — about 15 ms, enough to avoid a click.</summary>
    private const float ChokeFadeStep = 0.0015128592f;

    /// <summary>Lets the last decaying voice finish ringing before the output closes.</summary>
    private const int TrailingSilenceSamples = 8_820;

    /// <summary>
    /// Three click voices with falling pitch and level: takt one, group start and plain beat.
    /// </summary>
    private static readonly EngineTrack AccentClick = CreateClick(1600f, 0.9f);
    private static readonly EngineTrack GroupClick = CreateClick(1300f, 0.75f);
    private static readonly EngineTrack BeatClick = CreateClick(1000f, 0.6f);

    private readonly Voice[] _voices = new Voice[MaxVoices];

    /// <summary>Snapshot the UI thread publishes and the audio thread reads.</summary>
    private volatile EngineState _state;

    /// <summary>Index of the step currently sounding, -1 when idle.</summary>
    private volatile int _currentStep = -1;

    /// <summary>Pattern bank currently playing, -1 when idle.</summary>
    private volatile int _currentPattern = -1;

    /// <summary>Song position currently playing, -1 when idle.</summary>
    private volatile int _currentSequenceIndex = -1;

    // The song ran to its end: the editors come back, the output stops.
    private volatile bool _isFinished;

    /// <summary>Set by the UI thread, consumed by the audio thread before the next step.</summary>
    private int _rewindPending;

    private bool _sequenceEnded;
    private int _trailingSamples;
    private long _samplePos;
    private double _nextStepPos;
    private int _nextStep;
    private int _playingPattern;
    private int _sequenceIndex = -1;

    // Sample index where the current takt started, -1 when nothing is playing.
    private long _lastBarStart = -1;

    // Leading count-in, in steps still to click before the first step.
    private int _countInStepsLeft;
    private Meter _countInMeter = Meter.FourFour;
    private volatile int _countInBar;

    // Consecutive clicking bars left on the current trainer setting.
    private int _trainerBars;

    // Tempo offset currently added by the trainer, 0 while nothing is accelerating.
    private int _trainerOffset;

    // Tempo of the current bar, 0 when nothing plays.
    private volatile int _currentBpm;

    /// <summary>What the pads played ahead of the song, if anything.</summary>
    private EngineTrack _pendingPreview;

    // Takts since the last rewind.
    private volatile int _barsPlayed;

    // The current bar plays nothing but still takes part in the count.
    private bool _silentBar;

    private volatile bool _isSilentBar;

    // Sample index the current bar starts at — the moving start marker.
    private long _barStart = -1;

    // Sample where the song ended, -1 while it runs.
    private long _endPosition = -1;

    /// <summary>Creates a sequencer seeded with the current project snapshot.</summary>
    public SequencerEngine(EngineState state)
    {
        _state = state;
        WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(DrumKit.SampleRate, 2);
    }

    /// <inheritdoc />
    public WaveFormat WaveFormat { get; }

    /// <summary>Index of the step currently sounding, -1 when idle — read by the editor.</summary>
    public int CurrentStep => _currentStep;

    /// <summary>Pattern bank currently playing, -1 when idle.</summary>
    public int CurrentPattern => _currentPattern;

    /// <summary>Song position currently playing, -1 when idle.</summary>
    public int CurrentSequenceIndex => _currentSequenceIndex;

    /// <summary>Clock sample at the last takt start, -1 when nothing plays — read by the time display.</summary>
    public long LastBarStart => Interlocked.Read(ref _lastBarStart);

    /// <summary>Count-in takt number, 0 once the music runs.</summary>
    public int CountInBar => _countInBar;

    /// <summary>Tempo of the takt playing now, 0 when nothing plays.</summary>
    public int CurrentBpm => _currentBpm;

    /// <summary>Takts since the last rewind.</summary>
    public int BarsPlayed => _barsPlayed;

    /// <summary>True while a takt with an empty sequence slot plays silence.</summary>
    public bool IsSilentBar => _isSilentBar;

    /// <summary>Sample where the current takt starts, -1 when nothing plays.</summary>
    public long CurrentBarStart => Interlocked.Read(ref _barStart);

    /// <summary>Sample where the song ended, -1 while it runs.</summary>
    public long EndPosition => Interlocked.Read(ref _endPosition);

    /// <summary>True once the song ran to its end.</summary>
    public bool IsFinished => _isFinished;

    /// <summary>Publishes a new settings snapshot. Called from the UI thread.</summary>
    public void Update(EngineState state) => _state = state;

    /// <summary>
    /// Asks the sequencer to jump back to the first pattern and step on the
    /// next sample — used by the play button to start again from the top.
    /// </summary>
    public void Rewind()
    {
        Interlocked.Exchange(ref _pendingPreview, null);
        RequestReset(RewindToStart);
    }

    /// <summary>
    /// Rewinds to the top of the song with the song stopped and plays one pad on its own.
    /// </summary>
    public void BeginPreview(EngineTrack track)
    {
        // The rewind goes out first, so an audio callback that takes this pad also finds its rewind.
        RequestReset(RewindToSilence);
        Interlocked.Exchange(ref _pendingPreview, track);
    }

    /// <summary>Plays one pad while the transport runs, layered over the song. From the UI thread.</summary>
    public void Preview(EngineTrack track) => Interlocked.Exchange(ref _pendingPreview, track);

    /// <summary>
    /// Publishes a rewind the audio thread applies between steps, so the
    /// reset never lands in the middle of a bar.
    /// </summary>
    private void RequestReset(int kind)
    {
        _currentStep = -1;
        _currentPattern = -1;
        _currentSequenceIndex = -1;
        _isFinished = false;
        _isSilentBar = false;
        _countInBar = 0;
        _barsPlayed = 0;
        Interlocked.Exchange(ref _lastBarStart, -1);
        Interlocked.Exchange(ref _rewindPending, kind);
    }

    /// <summary>NAudio.Core 2.2.1's <see cref="ISampleProvider"/> reads into an array.</summary>
    public int Read(float[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

    /// <inheritdoc />
    public int Read(Span<float> buffer)
    {
        var state = _state;
        // Taken before the rewind below: a pad that BeginPreview published is always seen with its
        // rewind, so the reset can never come one callback later and cut the pad off.
        var preview = Interlocked.Exchange(ref _pendingPreview, null);

        // Exchange both reads and clears the request, so a rewind is applied exactly once even if
        // the UI asks again meanwhile.
        if (Interlocked.Exchange(ref _rewindPending, 0) is var pending and not 0)
        {
            ResetTransport(state);
            // Applied after the reset, because ResetTransport clears _sequenceEnded; a silent
            // rewind then keeps the song from starting.
            _sequenceEnded = pending == RewindToSilence;
        }

        // The preview starts after any reset, since the reset clears every voice and would
        // otherwise cut the pad off.
        if (preview is not null)
        {
            StartVoice(preview);
            // A new sound restarts the ring-out countdown, so the output stays open until this pad
            // has faded too.
            _trailingSamples = 0;
            _isFinished = false;
        }

        // Interleaved stereo: two floats per frame, and any odd trailing float is left untouched.
        int frames = buffer.Length / 2;

        for (int i = 0; i < frames; i++)
        {
            // Steps are checked per frame, so a trigger lands on the exact sample rather than on a
            // buffer boundary.
            if (!_sequenceEnded && _samplePos >= _nextStepPos)
                TriggerStep(state);

            MixFrame(state.Volume, buffer.Slice(i * 2, 2));
            _samplePos++;
        }

        // Stop only after the song ended, the last voice died, and the
        // tail had a moment to ring out — otherwise the output stalls
        // with no way to restart it.
        if (_sequenceEnded && !AnyVoiceActive())
        {
            _trailingSamples += frames;
            // 8,820 samples is 0.2 s at 44,100 Hz; the counter only grows while no voice is
            // sounding.
            _isFinished = _trailingSamples >= TrailingSilenceSamples;
        }

        return frames * 2;
    }

    /// <summary>
    /// True while a one-shot still rings, so the output stays open after the song.
    /// Fading voices count too.
    /// </summary>
    private bool AnyVoiceActive()
    {
        for (int i = 0; i < MaxVoices; i++)
            if (_voices[i].Samples is not null) return true;

        return false;
    }

    /// <summary>
    /// Rewinds to the first takt of the song with empty transport fields. A
    /// count-in restarts with them.
    /// </summary>
    private void ResetTransport(EngineState state)
    {
        _playingPattern = FirstPattern(state);
        _silentBar = false;
        _isSilentBar = false;
        // The count-in clicks in the first pattern's meter, e.g. two bars of a 16-step meter give
        // 32 steps.
        _countInMeter = state.Meters[_playingPattern];
        _countInStepsLeft = state.CountInBars * _countInMeter.Steps;
        _countInBar = 0;
        _samplePos = 0;
        _nextStepPos = 0;
        _nextStep = 0;
        _currentStep = -1;
        _currentPattern = -1;
        _currentSequenceIndex = -1;
        _sequenceIndex = -1;
        _sequenceEnded = false;
        _trailingSamples = 0;
        _isFinished = false;
        _trainerBars = 0;
        _trainerOffset = 0;
        _barsPlayed = 0;
        Interlocked.Exchange(ref _lastBarStart, -1);
        Interlocked.Exchange(ref _barStart, -1);
        Interlocked.Exchange(ref _endPosition, -1);
        // Every voice is dropped, so nothing from before the rewind carries into the new start.
        Array.Clear(_voices);
    }

    /// <summary>First sequence entry that holds a pattern — where a fresh song starts.</summary>
    private static int FirstPattern(EngineState state)
    {
        foreach (int entry in state.Sequence)
            if (entry != -1)
                return entry;

        // With no sequence or only empty slots, playback falls back to the active pattern.
        return state.ActivePattern;
    }

    /// <summary>
    /// Chooses the pattern for the bars starting at <paramref name="step"/>: the
    /// active one with no sequence, otherwise the next slot that holds a pattern.
    /// Returns false when the song ended.
    /// </summary>
    private bool SelectPattern(EngineState state, int step)
    {
        var sequence = state.Sequence;

        if (sequence.Length == 0)
        {
            _sequenceIndex = -1;
            _silentBar = false;

            // Pattern switches land on a takt boundary so bars stay whole —
            // mid-bar only when the meter matches, since the running bar still fits.
            if (step == 0 || state.Meters[state.ActivePattern] == state.Meters[_playingPattern])
                _playingPattern = state.ActivePattern;
        }
        else if (step == 0)
        {
            // Without repeat, the song ends once the last slot has played a full bar; with repeat
            // the index wraps to 0.
            if (!state.RepeatSequence && _sequenceIndex >= sequence.Length - 1)
                return false;

            _sequenceIndex = (_sequenceIndex + 1) % sequence.Length;
            int slot = sequence[_sequenceIndex];
            // A -1 slot is a silent bar: the previous pattern stays selected so meter and step
            // length carry on.
            _silentBar = slot == -1;

            if (!_silentBar)
                _playingPattern = slot;
        }

        return true;
    }

    /// <summary>Clicks one count-in step: a click per the pattern's groups, silence in between.</summary>
    private void TriggerCountInStep(EngineState state)
    {
        int step = _nextStep;

        if (step == 0)
        {
            Interlocked.Exchange(ref _lastBarStart, _samplePos);
            _countInBar++;
        }

        // ClickBar, ClickGroup and ClickBeat pick a click; any other level is silence on that step.
        switch (_countInMeter.ClickLevels[step])
        {
            case Meter.ClickBar: StartVoice(AccentClick, state.ClickGain); break;
            case Meter.ClickGroup: StartVoice(GroupClick, state.ClickGain); break;
            case Meter.ClickBeat: StartVoice(BeatClick, state.ClickGain); break;
        }

        _countInStepsLeft--;
        // The count-in advances the same sample clock as the music, so the first real step follows
        // on time.
        _nextStepPos += StepLength(state, _countInMeter, step);
        _nextStep = (step + 1) % _countInMeter.Steps;
    }

    /// <summary>The takt-one click voice, scaled by <paramref name="gain"/>.</summary>
    public static EngineTrack CountInClick(float gain) =>
        AccentClick with { GainLeft = AccentClick.GainLeft * gain, GainRight = AccentClick.GainRight * gain };

    /// <summary>
    /// A pitched sine ping that decays in eight milliseconds. A 1323-sample mono
    /// track; <see cref="StartVoice"/> spreads each frame.
    /// </summary>
    private static EngineTrack CreateClick(float frequency, float level)
    {
        var samples = new float[1323];

        for (int i = 0; i < samples.Length; i++)
        {
            float t = (float)i / DrumKit.SampleRate;
            samples[i] = level * MathF.Sin(2 * MathF.PI * frequency * t) * MathF.Exp(-t / 0.008f);
        }

        // cos(π/4) ≈ 0.707 on both sides matches the centre pan of the constant-power law.
        float gain = MathF.Cos(MathF.PI / 4);
        return new EngineTrack(samples, gain, gain, HatRole.None, false);
    }

    /// <summary>Walks one step forward and triggers the bar's matching samples on every unmuted track.</summary>
    private void TriggerStep(EngineState state)
    {
        if (_countInStepsLeft > 0)
        {
            TriggerCountInStep(state);
            return;
        }

        // Reaching here means the count-in is over, so the takt number shown drops back to 0.
        _countInBar = 0;
        int step = _nextStep;

        // A meter change can leave the next step beyond the playing meter;
        // the bar then starts over.
        if (step >= state.Meters[_playingPattern].Steps)
            step = 0;

        if (!SelectPattern(state, step))
        {
            _sequenceEnded = true;
            // Recorded as the exact sample where the song stopped; no step is scheduled
            // afterwards.
            Interlocked.Exchange(ref _endPosition, _samplePos);
            _currentStep = -1;
            return;
        }

        if (step == 0)
        {
            Interlocked.Exchange(ref _barStart, _samplePos);

            // A silent bar still counts as a bar but leaves the time display's takt start where it
            // was.
            if (!_silentBar)
                Interlocked.Exchange(ref _lastBarStart, _samplePos);

            _barsPlayed++;
            // The trainer moves only on takt boundaries, so a tempo change never splits a bar.
            AdvanceTrainer(state);
        }

        if (!_silentBar)
        {
            var cells = state.Patterns[_playingPattern];

            for (int track = 0; track < Project.TrackCount; track++)
            {
                var level = cells[track][step];
                // Muted tracks and off cells start no voice at all, so they take no voice slot.
                if (level == StepLevel.Off || state.Tracks[track].Muted) continue;

                var engineTrack = state.Tracks[track];
                float gain = level switch
                {
                    StepLevel.Accent => AccentGain,
                    StepLevel.Soft => SoftGain,
                    _ => 1f,
                };

                StartVoice(engineTrack, gain);
            }
        }

        // An empty slot reports step -1 so the editor shows no playing step.
        _currentStep = _silentBar ? -1 : step;
        _isSilentBar = _silentBar;
        _currentPattern = _playingPattern;
        _currentSequenceIndex = _sequenceIndex;
        // The next step time is added to the previous scheduled time, not to _samplePos, so
        // rounding never builds up drift.
        _nextStepPos += StepLength(state, state.Meters[_playingPattern], step);
        _nextStep = (step + 1) % state.Meters[_playingPattern].Steps;
    }

    /// <summary>Counts a played bar and, when the cadence is due, raises the tempo one step.</summary>
    private void AdvanceTrainer(EngineState state)
    {
        if (state.TrainerStepBpm == 0)
        {
            _trainerBars = 0;
            _trainerOffset = 0;
            return;
        }

        // The first trainer bar only counts; the offset rises when a full run of TrainerEveryBars
        // has been reached.
        if (_trainerBars >= state.TrainerEveryBars)
        {
            _trainerBars = 0;
            // The target is checked before the step, so the offset can overshoot; EffectiveBpm
            // clamps it back to the target.
            if (state.Bpm + _trainerOffset < state.TrainerTargetBpm)
                _trainerOffset += state.TrainerStepBpm;
        }

        _trainerBars++;
    }

    /// <summary>Tempo the clock uses right now — the settings plus any trainer offset.</summary>
    private double EffectiveBpm(EngineState state) =>
        state.TrainerStepBpm == 0 ? state.Bpm :
        Math.Max(state.Bpm, Math.Min(state.Bpm + _trainerOffset, state.TrainerTargetBpm));

    /// <summary>One meter step in clock samples, shortened for every-other-step swing.</summary>
    private double StepLength(EngineState state, Classes.Meter meter, int step)
    {
        double bpm = EffectiveBpm(state);
        _currentBpm = (int)bpm;

        // One beat spans 60 seconds divided by bpm; a step is a quarter of it.
        return DrumKit.SampleRate * 60 / bpm / 4 * meter.StepFactor(state.Swing, step);
    }

    /// <summary>Starts a one-shot, reusing a free slot or stealing the oldest one.</summary>
    private void StartVoice(EngineTrack track, float gain = 1f)
    {
        // An empty sample buffer starts nothing, so it never takes or steals a slot.
        if (track.Samples.Length == 0) return;

        // An open hat rings until the next one, so a closed hat cuts it short.
        if (track.Hat == HatRole.Closing) ChokeOpenHats();

        // The first free slot wins; with all 32 busy, the voice with the smallest StartedAt is
        // replaced.
        int slot = 0;

        for (int i = 0; i < MaxVoices; i++)
        {
            if (_voices[i].Samples is null)
            {
                slot = i;
                break;
            }

            if (_voices[i].StartedAt < _voices[slot].StartedAt)
                slot = i;
        }

        _voices[slot] = new Voice
        {
            Samples = track.Samples,
            GainLeft = track.GainLeft * gain,
            GainRight = track.GainRight * gain,
            StartedAt = _samplePos,
            IsOpenHat = track.Hat == HatRole.Open,
            Fade = 1f,
        };
    }

    /// <summary>Fades every open hat that started before the current sample; the newborn one is spared.</summary>
    private void ChokeOpenHats()
    {
        for (int i = 0; i < MaxVoices; i++)
        {
            ref var voice = ref _voices[i];

            if (voice.IsOpenHat && voice.Samples is not null && voice.StartedAt < _samplePos)
                voice.FadeStep = ChokeFadeStep;
        }
    }

    /// <summary>Sums all active one-shots into the stereo frame and clamps the result.</summary>
    private void MixFrame(float volume, Span<float> frame)
    {
        float left = 0f;
        float right = 0f;

        for (int i = 0; i < MaxVoices; i++)
        {
            ref var voice = ref _voices[i];
            var samples = voice.Samples;
            if (samples is null) continue;

            // A finished voice is freed one frame after its last sample, which adds a silent frame
            // to the mix.
            if (voice.Position >= samples.Length)
            {
                voice.Samples = null;
                continue;
            }

            float sample = samples[voice.Position++];

            // A choked voice ramps down instead of ending at a sample boundary.
            if (voice.FadeStep > 0f)
            {
                sample *= voice.Fade;
                voice.Fade -= voice.FadeStep;
                // At 0.0015 per sample the fade reaches zero after about 661 samples, roughly 15
                // ms at 44,100 Hz.
                if (voice.Fade <= 0f) voice.Samples = null;
            }

            left += sample * voice.GainLeft;
            right += sample * voice.GainRight;
        }

        // Master volume is applied after summing, then clamped so overlapping voices cannot exceed
        // ±1.
        frame[0] = Math.Clamp(left * volume, -1f, 1f);
        frame[1] = Math.Clamp(right * volume, -1f, 1f);
    }

    /// <summary>A playing one-shot; samples are shared with the kit and never copied.</summary>
    private struct Voice
    {
        public float[]? Samples;
        public int Position;
        public float GainLeft;
        public float GainRight;
        public long StartedAt;
        public bool IsOpenHat;
        public float Fade;

        // Per-sample release of a choked hat — zero, or positive while fading.
        public float FadeStep;
    }
}
