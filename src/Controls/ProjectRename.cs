/*
 * Bundles FilePath and NewName into one immutable value that compares equal when both strings
 * match.
 */
namespace Drums4me.Controls
{
    public sealed record ProjectRename(string FilePath, string NewName);
}
