/*
 * Renders a project with one accented step through AudioExport.Save to MP3 and to FLAC. It then
 * decodes each file with the command-line tool that made it and checks the decoded WAV's rate,
 * channel count and length against AudioExport.DurationOf. Each test instance works in its own
 * temp folder, created with a Kit subfolder and deleted with everything in it on Dispose.
 */
using System.Diagnostics;
using Drums4me.Classes;
using NAudio.Wave;

namespace Drums4me.Tests;

public sealed class AudioTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "d4m-audio-" + Guid.NewGuid().ToString("N"));

    public AudioTests() => Directory.CreateDirectory(Path.Combine(_folder, "Kit"));

    public void Dispose() => Directory.Delete(_folder, true);

    [Theory]
    [InlineData(".mp3", "lame", "--quiet --decode \"{0}\" \"{1}\"")]
    [InlineData(".flac", "flac", "--silent -d -o \"{1}\" \"{0}\"")]
    public void ExportDecodesToThePromisedLength(string extension, string decoder, string arguments)
    {
        ClassesTests.WriteWav(Path.Combine(_folder, "Kit", "Kick.wav"), 44100, 1, 4410);
        var kit = DrumKit.Scan(_folder, Path.Combine(_folder, "none")).Single();
        kit.EnsureLoaded();
        var project = Project.CreateEmpty();
        project.Bpm = 120;
        project.Patterns[0].Steps[0][0] = StepLevel.Accent;
        string exported = Path.Combine(_folder, "export" + extension), decoded = Path.Combine(_folder, "decoded.wav");

        AudioExport.Save(project, kit, 2, exported);

        using (var process = Process.Start(decoder, string.Format(arguments, exported, decoded)))
        {
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }
        using var reader = new WaveFileReader(decoded);
        Assert.Equal(44100, reader.WaveFormat.SampleRate);
        Assert.Equal(2, reader.WaveFormat.Channels);
        // SampleCount counts frames of one channel, so the expected count is the seconds times
        // 44100, truncated. Decoded output that still holds any padding the encoder added fails
        // the test.
        Assert.Equal((long)(AudioExport.DurationOf(project, 2).TotalSeconds * 44100), reader.SampleCount);
    }
}
