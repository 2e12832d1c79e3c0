/*
 * Builds the immutable snapshot the sequencer reads. From turns each track's pan and volume into
 * left and right gains and takes its samples and hat role from the kit. It copies the step grids
 * of four pattern banks and gathers each pattern's meter. The trainer step is zeroed when the
 * trainer is off, and ClickGain keeps its default of 1.
 */
using System;

namespace Drums4me.Classes;

/// <summary>
/// Snapshot handed to the sequencer thread whenever the project changes.
/// Immutable so the audio thread never races the UI.
/// </summary>
internal sealed record EngineState(
    double Bpm,
    SwingFeel Swing,
    float Volume,
    StepLevel[][][] Patterns,
    int ActivePattern,
    int[] Sequence,
    bool RepeatSequence,
    int CountInBars,
    Classes.Meter[] Meters,
    EngineTrack[] Tracks,
    int TrainerStepBpm,
    int TrainerEveryBars,
    int TrainerTargetBpm,
    float ClickGain = 1f)
{
    /// <summary>Builds a snapshot from the project and the armed kit.</summary>
    public static EngineState From(Project project, DrumKit kit)
    {
        var tracks = new EngineTrack[Project.TrackCount];
        for (int i = 0; i < Project.TrackCount; i++)
        {
            var settings = project.Tracks[i];
            // Constant-power pan law.
            float angle = (settings.Pan + 1f) * MathF.PI / 4f;
            // Pan 0 gives an angle of π/4, so both gains are about 0.707 × Volume. Pan −1 gives
            // angle 0, which is all left; Pan 1 gives π/2, which is all right.
            tracks[i] = new EngineTrack(
                kit.SamplesOf(i, settings.Pitch),
                settings.Volume * MathF.Cos(angle),
                settings.Volume * MathF.Sin(angle),
                kit.HatRoleOf(i),
                settings.Muted);
        }

        var patterns = new StepLevel[4][][];
        for (int bank = 0; bank < 4; bank++)
        {
            patterns[bank] = new StepLevel[Project.TrackCount][];
            // Each row is cloned, so later step edits in the project never change an array the
            // audio thread is already reading.
            for (int track = 0; track < Project.TrackCount; track++)
                patterns[bank][track] = (StepLevel[])project.Patterns[bank].Steps[track].Clone();
        }

        // VolumePercent 80 becomes a gain of 0.8. A trainer step of 0 is what AdvanceTrainer and
        // EffectiveBpm treat as no acceleration.
        return new EngineState(
            project.Bpm,
            project.Swing,
            project.VolumePercent / 100f,
            patterns,
            project.ActivePattern,
            project.ActiveSequence,
            project.SequenceRepeat,
            project.CountInBars,
            project.Patterns.Select(pattern => pattern.Meter).ToArray(),
            tracks,
            project.TrainerEnabled ? project.TrainerStepBpm : 0,
            project.TrainerEveryBars,
            project.TrainerTargetBpm);
    }
}
