using System.Reflection;
using System.Runtime.CompilerServices;
using Drums4me.Classes;
using Drums4me.Controls;
using Drums4me.Forms;

namespace Drums4me.Tests;

public sealed class StartTests
{
    /// <summary>
    /// The main window finds its settings and own kits only under SpecialFolder.ApplicationData,
    /// which Mono takes from XDG_CONFIG_HOME. It is set before any test runs, so that no test sees
    /// the user's own settings or kits.
    /// </summary>
    [ModuleInitializer]
    internal static void UseOwnConfigFolder()
        => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "drums4me-tests-" + Guid.NewGuid().ToString("N")));

    [Fact]
    public void ClickOnAStepSetsItAndUndoTakesItBack()
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "drums4me");
        string kit = Path.Combine(folder, "Kits", "Test");
        Directory.CreateDirectory(kit);
        for (int track = 1; track <= 8; track++)
            ClassesTests.WriteWav(Path.Combine(kit, $"{track} Drum.wav"), 44100, 1, 441);
        // The default project folder lies in the home folder; this one is kept with the settings.
        File.WriteAllText(Path.Combine(folder, "settings.json"),
            $"{{ \"OpenLastFile\": false, \"ProjectFolder\": \"{Path.Combine(folder, "Projects")}\" }}");

        using var form = new FrmDrums4me();
        form.Show();
        var grid = (StepGrid)form.Controls.Find("stepGrid", true).Single();
        var undo = (Button)form.Controls.Find("buttonUndo", true).Single();
        // A left click in the middle of the first crash step, which the new project leaves empty.
        var cell = (RectangleF)typeof(StepGrid).GetMethod("StepRect", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(grid, [0, 0])!;
        var click = new MouseEventArgs(MouseButtons.Left, 1, (int)(cell.X + cell.Width / 2), (int)(cell.Y + cell.Height / 2), 0);
        foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
            typeof(StepGrid).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(grid, [click]);

        Assert.Equal(StepLevel.Normal, grid.CopyBeat(0)[0][0]);
        Assert.EndsWith(" *", form.Text);

        undo.PerformClick();

        Assert.Equal(StepLevel.Off, grid.CopyBeat(0)[0][0]);
        Assert.False(form.Text.EndsWith(" *"));
        Assert.False(undo.Enabled);
        form.Close();
    }
}
