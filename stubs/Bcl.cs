// Stand-in: BCL members of .NET 10 that neither net48 nor the Polyfill package hold
// (Math.Log2, MathF.Tau, Array.Clear(array), PipeOptions.CurrentUserOnly, Span.SequenceEqual with a
// comparer, which enums need on net48).
using System.IO.Pipes;

namespace Drums4me;

internal static class BclExtensions
{
    extension(Math)
    {
        public static double Log2(double value) => Math.Log(value, 2);
    }

    extension(MathF)
    {
        public static float Tau => 2f * MathF.PI;
    }

    extension(Array)
    {
        public static void Clear(Array array) => Array.Clear(array, 0, array.Length);
    }

    extension(PipeOptions)
    {
        // Pipes are endpoints in the user's own temp folder here, so no flag is needed.
        public static PipeOptions CurrentUserOnly => PipeOptions.None;
    }

    extension<T>(Span<T> span)
    {
        public bool SequenceEqual(ReadOnlySpan<T> other, IEqualityComparer<T>? comparer = null)
        {
            comparer ??= EqualityComparer<T>.Default;
            if (span.Length != other.Length)
                return false;
            for (int i = 0; i < span.Length; i++)
                if (!comparer.Equals(span[i], other[i]))
                    return false;
            return true;
        }
    }
}
