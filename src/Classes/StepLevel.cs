namespace Drums4me.Classes;

/// <summary>How hard a step is played, or not at all.</summary>
internal enum StepLevel : byte { Off, Soft, Normal, Accent }
