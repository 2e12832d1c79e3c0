// Stand-in for NAudio's MediaFoundationEncoder (Windows Media Foundation): MP3 and FLAC are encoded by
// Debian's `lame` and `flac`, which read the provider's 16-bit PCM on their standard input.
using System.ComponentModel;
using System.Diagnostics;

namespace NAudio.Wave;

internal static class MediaFoundationEncoder
{
	public static void EncodeToMp3(IWaveProvider inputProvider, string outputFile, int desiredBitRate)
	{
		var format = inputProvider.WaveFormat;
		Encode("lame", inputProvider,
			$"--quiet -r -s {format.SampleRate / 1000d:0.###} --bitwidth 16 --signed --little-endian"
			+ $" -m {(format.Channels == 1 ? "m" : "j")} -b {desiredBitRate / 1000} - {Quote(outputFile)}");
	}

	public static void EncodeToFlac(IWaveProvider inputProvider, string outputFile)
	{
		var format = inputProvider.WaveFormat;
		Encode("flac", inputProvider,
			$"--silent --force --force-raw-format --endian=little --sign=signed --bps=16"
			+ $" --channels={format.Channels} --sample-rate={format.SampleRate} -o {Quote(outputFile)} -");
	}

	private static string Quote(string path) => "\"" + path + "\"";

	private static void Encode(string tool, IWaveProvider input, string arguments)
	{
		var start = new ProcessStartInfo(tool, arguments)
		{
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardError = true,
			CreateNoWindow = true,
		};
		Process process;
		try
		{
			process = Process.Start(start)!;
		}
		catch (Win32Exception exc)
		{
			// As Media Foundation without an encoder.
			throw new InvalidOperationException($"No {tool} encoder available: {exc.Message}", exc);
		}

		using (process)
		{
			var errors = process.StandardError.ReadToEndAsync();
			IOException? broken = null;
			try
			{
				var stdin = process.StandardInput.BaseStream;
				var buffer = new byte[input.WaveFormat.AverageBytesPerSecond];
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
					stdin.Write(buffer, 0, read);
				stdin.Close();
			}
			catch (IOException exc)
			{
				// The tool quit early; its exit code and message tell why.
				broken = exc;
			}
			process.WaitForExit();
			if (process.ExitCode != 0 || broken != null)
				throw new IOException($"{tool} failed ({process.ExitCode}): {errors.Result.Trim()}", broken);
		}
	}
}
