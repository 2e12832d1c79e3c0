using System.Diagnostics;

namespace Drums4me.Classes;

/// <summary>
/// Remembers the states of a project so changes can be taken back with Ctrl+Z and put back
/// again with Ctrl+Y. After each change the project is given to
/// <see cref="Commit(Project, string)"/>; a new change clears what was undone. Changes with the
/// same merge key close together in time are taken back as one step.
/// </summary>
internal sealed class UndoHistory(Project start)
{
    public const int MaxSteps = 100;
    /// <summary>How quickly apart two changes can be and still be taken back as one step.</summary>
    public static readonly TimeSpan MergeWindow = TimeSpan.FromSeconds(1);

    /// <summary>No track names are needed only to tell whether anything changed.</summary>
    private static readonly string[] NoTrackNames = [];
    private readonly List<Project> _undo = new(), _redo = new();
    /// <summary>What the project looked like after the last change this was given.</summary>
    private Project _current = start.Snapshot();
    /// <summary>The merge key of the last change.</summary>
    private string _lastMergeKey;
    private long _lastCommit;

    public bool CanUndo => _undo.Count > 0;
    public bool CanRedo => _redo.Count > 0;

    /// <summary>A fresh start, with nothing to take back or put back again.</summary>
    public void Reset(Project start)
    {
        _undo.Clear();
        _redo.Clear();
        _current = start.Snapshot();
        _lastMergeKey = null;
    }

    /// <summary>The changes since the project was last given to this, as one step that can be taken back.</summary>
    /// <param name="mergeKey">Two changes with the same key close together are one step that can be taken back, not two.</param>
    public void Commit(Project project, string mergeKey = null) => Commit(project, mergeKey, Stopwatch.GetTimestamp());

    internal void Commit(Project project, string mergeKey, long timestamp)
    {
        // Nothing has changed, so the last step stays the one to take back.
        if (ProjectChanges.Describe(_current, project, NoTrackNames).Count==0)
            return;
        // Merging keeps the step pushed before the first change of the run, so one undo takes back
        // the whole run.
        bool merged = _undo.Count > 0 && mergeKey != null && mergeKey == _lastMergeKey && Stopwatch.GetElapsedTime(_lastCommit, timestamp) <= MergeWindow;
        if (!merged)
        {
            _undo.Add(_current);
            // Only the last 100 steps are kept; the oldest is dropped first.
            if (_undo.Count > MaxSteps)
                _undo.RemoveAt(0);
        }

        // A new change makes anything undone unreachable, so redo is cleared even when merged.
        _redo.Clear();
        _current = project.Snapshot();
        _lastMergeKey = mergeKey;
        _lastCommit = timestamp;
    }

    /// <param name="project">The project as it is now.</param>
    public Project Undo(Project project)
    {
        if (!CanUndo) return null;
        // The state being left goes on the other list first, so undo and redo mirror each other.
        _redo.Add(project.Snapshot());
        return Step(_undo, project);
    }

    /// <param name="project">The project as it is now.</param>
    public Project Redo(Project project)
    {
        if (!CanRedo) return null;
        _undo.Add(project.Snapshot());
        return Step(_redo, project);
    }

    /// <remarks>
    /// The pattern to show after a step is taken back or put back: the active pattern if it
    /// changed, otherwise the first used pattern that changed. If none changed, the active one
    /// stays when it is still used.
    /// </remarks>
    internal static int AffectedPattern(Project before, Project after)
    {
        int shown = -1;
        // The loop stops as soon as the active pattern is chosen, since it always wins over
        // earlier changed ones.
        for (int pattern = 0; pattern < 4 && shown != before.ActivePattern; pattern++)
        {
            if (after.Patterns[pattern].Used && PatternDiffers(before.Patterns[pattern], after.Patterns[pattern]))
            {
                shown = shown < 0 || pattern == before.ActivePattern ? pattern : shown;
            }
        }

        // No used pattern changed - keep the one on screen if it is still used
        if (shown >= 0)
            return shown;
        return after.Patterns[before.ActivePattern].Used ? before.ActivePattern : after.ActivePattern;
    }

    /// <summary>Whether two patterns differ in meter, in being used, or in any step.</summary>
    private static bool PatternDiffers(Pattern a, Pattern b)
    {
        if (a.MeterName != b.MeterName || a.Used != b.Used)
            return true;
        for (int track = 0; track < Project.TrackCount; track++)
        {
            if (!a.Steps[track].AsSpan().SequenceEqual(b.Steps[track]))
                return true;
        }

        return false;
    }

    private Project Step(List<Project> source, Project project)
    {
        Project step = source[^1];
        source.RemoveAt(source.Count - 1);
        // The step itself is given back to the caller, so the stored current state is a separate
        // snapshot.
        step.ActivePattern = AffectedPattern(project, step);
        _current = step.Snapshot();
        // Clearing the key stops the next change from merging into a step that was just taken back
        // or put back.
        _lastMergeKey = null;
        return step;
    }
}
