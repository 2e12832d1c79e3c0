// Stand-in: the [GeneratedRegex] source generator, which does not exist for net48. It gives the
// attribute and the implementation parts of the partial methods; each regex is built from its own
// method's attribute and cached.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text.RegularExpressions;

namespace System.Text.RegularExpressions
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    internal sealed class GeneratedRegexAttribute(string pattern, RegexOptions options = RegexOptions.None) : Attribute
    {
        public string Pattern { get; } = pattern;
        public RegexOptions Options { get; } = options;
    }
}

namespace Drums4me
{
    internal static class GeneratedRegexes
    {
        private static readonly ConcurrentDictionary<(Type, string), Regex> Cache = new();

        /// <summary>The regex of the method's [GeneratedRegex] attribute, built once.</summary>
        public static Regex Of(Type type, string method) => Cache.GetOrAdd((type, method), key =>
        {
            var attribute = key.Item1.GetMethod(key.Item2, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
                .GetCustomAttribute<GeneratedRegexAttribute>()!;
            return new Regex(attribute.Pattern, attribute.Options | RegexOptions.Compiled);
        });
    }
}

namespace Drums4me.Classes
{
    internal sealed partial class DrumKit
    {
        private static partial Regex LeadingNumber() => GeneratedRegexes.Of(typeof(DrumKit), nameof(LeadingNumber));
        private static partial Regex HatWord() => GeneratedRegexes.Of(typeof(DrumKit), nameof(HatWord));
        private static partial Regex OpenWord() => GeneratedRegexes.Of(typeof(DrumKit), nameof(OpenWord));
        private static partial Regex OpenHatShort() => GeneratedRegexes.Of(typeof(DrumKit), nameof(OpenHatShort));
    }
}
