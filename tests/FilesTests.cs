/*
 * Checks how saved projects are listed, renamed and copied, using a temporary folder that the
 * constructor creates and Dispose deletes with all of its contents. The Save helper writes an
 * empty project with a given kit name and tempo to a path under that folder and creates any
 * subfolder first. The Scan test compares the fields of each entry, the rename test checks which
 * names are accepted or refused, and the duplicate test checks how copy names are numbered.
 */
using Drums4me.Classes;

namespace Drums4me.Tests;

public sealed class FilesTests : IDisposable
{
    /// <summary>
    /// The GUID suffix gives every test instance a folder of its own, so tests never see each
    /// other's files.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "d4m-files-" + Guid.NewGuid().ToString("N"));

    public FilesTests() => Directory.CreateDirectory(_folder);

    /// <summary>
    /// The delete is recursive because tests leave subfolders and project files behind.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    private string Save(string relativePath, string kit, int bpm = 100)
    {
        string path = Path.Combine(_folder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        var project = Project.CreateEmpty();
        project.Bpm = bpm;
        project.KitName = kit;
        project.Save(path);
        return path;
    }

    [Fact]
    public void Scan_GivesAnEntryForEveryProjectFile()
    {
        var waltz = Project.CreateEmpty();
        waltz.KitName = "Rock";
        waltz.Bpm = 90;
        waltz.Patterns[0].MeterName = "3/4";
        // Pattern 3 is not marked as used but plays in the sequence, so its meter counts.
        waltz.Patterns[2].MeterName = "6/8";
        // With the sequence on, pattern 3 counts as played, so the expected meter text lists the
        // meters in pattern order as "3/4, 6/8".
        waltz.Sequence = "1 3";
        waltz.SequenceEnabled = true;
        waltz.Save(Path.Combine(_folder, "Waltz.d4m"));
        Save(Path.Combine("Live", "Gig.d4m"), "Jazz", 140);
        Save("Old.d4m", "Gone");
        // A file that is not valid JSON still gets an entry. The entry is marked unreadable, has
        // empty meter text and is not marked as missing its kit.
        File.WriteAllText(Path.Combine(_folder, "Broken.d4m"), "{ not json");
        // Only .d4m files are listed, so this file must not appear among the entries.
        File.WriteAllText(Path.Combine(_folder, "Notes.txt"), "no project");

        // The known kit is given as "rock", yet Waltz's "Rock" is not marked missing, so kit names
        // are matched without regard to case. "Gone" matches no known kit.
        var entries = ProjectIndex.Scan(_folder, ["rock", "Jazz"]).ToDictionary(entry => entry.Name);

        Assert.Equal(["Broken", "Gig", "Old", "Waltz"], entries.Keys.OrderBy(name => name));
        ProjectEntry waltzEntry = entries["Waltz"];
        // A file directly in the scanned folder has an empty Folder. Gig, saved in Live, reports
        // "Live".
        Assert.Equal((90, "", "3/4, 6/8", "Rock", false, false),
            (waltzEntry.Bpm, waltzEntry.Folder, waltzEntry.MeterText, waltzEntry.KitName, waltzEntry.KitMissing, waltzEntry.Unreadable));
        Assert.Equal(("Live", 140, false), (entries["Gig"].Folder, entries["Gig"].Bpm, entries["Gig"].KitMissing));
        Assert.True(entries["Old"].KitMissing);
        Assert.Equal((true, false, ""), (entries["Broken"].Unreadable, entries["Broken"].KitMissing, entries["Broken"].MeterText));
    }

    [Fact]
    public void RenameTarget_AcceptsAFreeNameAndRefusesBadOnes()
    {
        string beat = Save("Beat.d4m", "Rock");
        Save("Groove.d4m", "Rock");

        // The spaces around the name are dropped, and the target keeps the source's folder and the
        // .d4m extension.
        Assert.True(ProjectFiles.TryGetRenameTarget(beat, " Shuffle ", out string target, out _));
        Assert.Equal(Path.Combine(_folder, "Shuffle.d4m"), target);

        // Renaming to the current name is accepted and gives back the unchanged path.
        Assert.True(ProjectFiles.TryGetRenameTarget(beat, "Beat", out target, out _));
        Assert.Equal(beat, target);

        // The reasons are German text, because the language is German outside the English test.
        Assert.False(ProjectFiles.TryGetRenameTarget(beat, "A/B", out _, out string why));
        Assert.Contains("Zeichen", why);

        Assert.False(ProjectFiles.TryGetRenameTarget(beat, "Groove", out _, out why));
        Assert.Contains("schon", why);
    }

    [Fact]
    public void DuplicateTarget_SkipsAnExistingCopy()
    {
        string beat = Save("Beat.d4m", "Rock");
        // With "Beat - Kopie" already taken, the next free copy name gets the number (2).
        File.Copy(beat, Path.Combine(_folder, "Beat - Kopie.d4m"));

        Assert.Equal(Path.Combine(_folder, "Beat - Kopie (2).d4m"), ProjectFiles.DuplicateTarget(beat));
    }
}
