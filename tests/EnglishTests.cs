using Drums4me.Classes;
using Drums4me.Forms;

namespace Drums4me.Tests;

/// <summary>Lng is global, so this runs alone, after the tests that expect German.</summary>
[CollectionDefinition(nameof(EnglishTests), DisableParallelization = true)]
public sealed class EnglishCollection;

[Collection(nameof(EnglishTests))]
public sealed class EnglishTests
{
    [Fact]
    public void EnglishTurnsDesignerAndCodeTextsEnglish()
    {
        Lng.Initialize("en");
        try
        {
            // A trailing dot makes the form show the kit's complaint, a text from the code.
            using var form = new FrmRename("Snare.", name => DrumKit.Empty.ValidateTrackName(0, name));

            Assert.Equal("Rename track", form.Text);
            Assert.Equal("The name contains characters that are not allowed in file names.", form.Controls.Find("labelHint", true).Single().Text);
        }
        finally
        {
            Lng.Initialize("de");
        }
    }
}
