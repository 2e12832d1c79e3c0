using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NAudio;
using NAudio.Wave;

namespace Drums4me.Classes;

/// <summary>Ein Kit: ein Ordner mit bis zu acht WAV-Dateien, eine je Spur.</summary>
/// <remarks>
/// Die Spuren folgen der alphabetischen Reihenfolge der Dateinamen. Führende Zahlen sortieren und werden
/// nicht angezeigt.
///
/// `collection` nennt die Kits-Sammlung, aus der ein Kit stammt.
/// </remarks>
internal sealed partial class DrumKit
{
	public const int SampleRate = 44100;

	/// <summary>Leere Spur.</summary>
	public const string NoTrackName = "–";

	/// <summary>
	/// Eight slots per kit, one per track; a track without a file keeps an empty array and plays
	/// nothing.
	/// </summary>
	private readonly float[][] _samples = new float[Project.TrackCount][];
	private readonly string[] _files;
	private bool _loaded;
	/// <summary>
	/// Cache of the last pitched copy per track, so repeated calls with the same pitch do not
	/// resample again.
	/// </summary>
	private readonly (int pitch, float[]? samples)[] _pitched = new (int pitch, float[]? samples)[Project.TrackCount];

	private DrumKit(string name, string folder, string[] files, bool isOwn, string? collection = null)
	{
		Name = name;
		Folder = folder;
		IsOwn = isOwn;
		Collection = collection;
		_files = files;
		TrackNames = new string[Project.TrackCount];
		for (int i = 0; i < Project.TrackCount; i++)
		{
			// Tracks past the last file show the dash placeholder, so TrackNames always has eight
			// entries.
			TrackNames[i] = i < files.Length ? TrackNameOf(files[i]) : NoTrackName;
			_samples[i] = [];
		}
	}

	/// <summary>Platzhalter, solange kein Kit gewählt ist.</summary>
	public static DrumKit Empty { get; } = new DrumKit(Lng.T("(kein Kit)"), string.Empty, [], false);

	public string Name { get; }
	public string Folder { get; }
	public bool IsOwn { get; }
	public string? Collection { get; }

	public string[] TrackNames { get; }

	/// <summary>
	/// Die Samples einer Spur, auf Wunsch um Halbtöne verschoben.
	/// </summary>
	public float[] SamplesOf(int track, int pitch = 0)
	{
		var unpitched = _samples[track];
		if (pitch == 0 || unpitched.Length == 0)
			return unpitched;

		// Eine Umrechnung wird gehalten, bis die Tonhöhe wechselt.
		if (_pitched[track].pitch != pitch || _pitched[track].samples is null)
		{
			// Semitones to a rate factor: +12 gives 2.0, -12 gives 0.5, +7 about 1.498. Treating
			// the source as faster than it is shortens the result and raises the pitch.
			double factor = Math.Pow(2, pitch / 12d);
			_pitched[track] = (pitch, Resampler.Convert(unpitched, SampleRate * factor, SampleRate));
		}
		return _pitched[track].samples!;
	}

	/// <summary>
	/// Only tracks backed by a file count; an index from 0 to 7 beyond the file count is an empty
	/// track.
	/// </summary>
	public bool HasTrack(int track) => track >= 0 && track < _files.Length;

	/// <summary>
	/// Der Name, wie er bei der Auswahl der Kits erscheint: mit der Sammlung oder dem Hinweis auf ein eigenes Kit.
	/// </summary>
	public override string ToString()
	{
		if (IsOwn)
			return string.Format(Lng.T("{0} (eigen)"), Name);
		return Collection != null ? Name + " (" + Collection + ")" : Name;
	}

	/// <summary>Sucht die Kits in zwei Ordnern. Eigene Kits ersetzen mitgelieferte gleichen Namens und stehen hinter ihnen.</summary>
	public static List<DrumKit> Scan(string installedRoot, string ownRoot)
	{
		var own = ScanFolder(ownRoot, true);
		// Installed kits whose name matches an own kit are dropped here, so the own version wins
		// and is added after them.
		var kits = ScanFolder(installedRoot, false).Where(kit => !own.Exists(other => string.Equals(other.Name, kit.Name,
			StringComparison.OrdinalIgnoreCase))).ToList();
		kits.AddRange(own);
		// Removes repeats by name that remain, for example the same kit name in two collections;
		// the first one found stays.
		return kits.DistinctBy(kit => kit.Name, StringComparer.OrdinalIgnoreCase).ToList();
	}

	private static List<DrumKit> ScanFolder(string root, bool isOwn)
	{
		var kits = new List<DrumKit>();
		if (!Directory.Exists(root))
			return kits;

		foreach (string folder in SortedFolders(root))
		{
			string[] files = TrackFiles(folder);
			if (files.Length > 0)
			{
				// A folder with WAV files is a kit itself, and its subfolders are not searched.
				kits.Add(new DrumKit(CleanName(Path.GetFileName(folder)), folder, files, isOwn));
				continue;
			}

			// Ein Ordner ohne Klänge ist eine Kits-Sammlung, aus der jeder Unterordner ein Kit wird.
			foreach (string sub in SortedFolders(folder))
			{
				files = TrackFiles(sub);
				if (files.Length > 0)
					kits.Add(new DrumKit(CleanName(Path.GetFileName(sub)), sub, files, isOwn, Path.GetFileName(folder)));
			}
		}
		return kits;
	}

	/// <summary>Die Unterordner, nach dem Pfad sortiert.</summary>
	private static IEnumerable<string> SortedFolders(string root)
		=> Directory.GetDirectories(root).OrderBy(path => path, StringComparer.OrdinalIgnoreCase);

	/// <summary>Bis zu acht WAV-Dateien im Ordner, alphabetisch nach dem Dateinamen sortiert.</summary>
	private static string[] TrackFiles(string folder)
		=> Directory.GetFiles(folder, "*.wav").OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
			.Take(Project.TrackCount).ToArray();

	/// <summary>
	/// Liest alle Dateien einmalig als Mono mit der Abtastrate der Anwendung.
	/// Liefert die Namen der Dateien, die nicht gelesen werden konnten.
	/// </summary>
	public List<string> EnsureLoaded()
	{
		var failures = new List<string>();
		// Loading happens once; a second call returns an empty list even if files failed the first
		// time.
		if (_loaded)
			return failures;
		for (int i = 0; i < _files.Length; i++)
		{
			try
			{
				_samples[i] = ReadAsMono(_files[i]);
			}
			catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidDataException
				or FormatException or ArgumentException or COMException or MmException)
			{
				// Eine kaputte Datei bleibt stumm, der Rest des Kits spielt weiter.
				failures.Add(Path.GetFileName(_files[i]));
			}
		}
		// Set even after failures, so broken files are not retried and their tracks stay silent.
		_loaded = true;
		return failures;
	}

	/// <summary>Liest eine Datei, mischt die Kanäle zu Mono und rechnet auf die Abtastrate der Anwendung um.</summary>
	private static float[] ReadAsMono(string path)
	{
		using var reader = new AudioFileReader(path);
		int channels = reader.WaveFormat.Channels;
		var mono = new List<float>(SampleRate);
		// A multiple of the channel count, so a full read holds only whole frames.
		var buffer = new float[channels * 4096];

		// Kanäle mitteln.
		int read;
		while ((read = reader.Read(buffer)) > 0)
		{
			// A trailing partial frame in a read is skipped rather than mixed.
			for (int i = 0; i + channels <= read; i += channels)
			{
				float sum = 0;
				for (int ch = 0; ch < channels; ch++)
					sum += buffer[i + ch];
				mono.Add(sum / channels);
			}
		}
		return Resampler.Convert(mono.ToArray(), reader.WaveFormat.SampleRate, SampleRate);
	}

	// Führende Zahl samt Trennzeichen, sie legt die Reihenfolge fest.
	[GeneratedRegex(@"^\d+[\s._-]*")]
	private static partial Regex LeadingNumber();

	/// <summary>
	/// Matches "Hi-Hat", "hihat", "Hat", "Hats", "HH", "CHH" and "PHH" as whole words.
	/// </summary>
	[GeneratedRegex(@"\bhi[- ]?hats?\b|\bhats?\b|\b[cp]?hh\b", RegexOptions.IgnoreCase)]
	private static partial Regex HatWord();
	/// <summary>
	/// "offen" has no closing word boundary, so "offene" also counts as open.
	/// </summary>
	[GeneratedRegex(@"\bopen\b|\boffen", RegexOptions.IgnoreCase)]
	private static partial Regex OpenWord();
	[GeneratedRegex(@"\bohh\b", RegexOptions.IgnoreCase)]
	private static partial Regex OpenHatShort();

	/// <summary>Wie die Hi-Hat an der Spur zu spielen ist, siehe HatRole.</summary>
	public HatRole HatRoleOf(int track)
	{
		if (!HasTrack(track))
			return HatRole.None;
		string name = TrackNames[track];
		// Die Abkürzung „OHH“ steht für eine offene Hi-Hat.
		if (OpenHatShort().IsMatch(name))
			return HatRole.Open;
		if (!HatWord().IsMatch(name))
			return HatRole.None;
		return OpenWord().IsMatch(name) ? HatRole.Open : HatRole.Closing;
	}

	/// <summary>Dateiname (ohne Endung) ohne führende Zahl mit großen Anfangsbuchstaben der Wörter.</summary>
	private static string TrackNameOf(string file) => CleanName(Path.GetFileNameWithoutExtension(file));

	private static string CleanName(string name)
	{
		// Strips "01 - " from "01 - Kick", leaving "Kick".
		string clean = LeadingNumber().Replace(name, string.Empty);
		// A name that is only a number, such as "808", would become empty and is kept as it is.
		return Capitalize(clean.Length > 0 ? clean : name);
	}

	private static string Capitalize(string name)
	{
		// Nur Wortanfänge, der Rest kommt in Kit-Namen so vor, wie die Autoren sie geschrieben haben.
		var chars = name.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			if (i == 0 || char.IsWhiteSpace(chars[i - 1]) || chars[i - 1] == '-')
				chars[i] = char.ToUpperInvariant(chars[i]);
		}
		return new string(chars);
	}

	/// <summary>Prüft einen neuen Spurnamen, ohne zu schreiben.</summary>
	public string? ValidateTrackName(int track, string name)
	{
		string newName = name.Trim();
		if (newName.Length == 0)
			return Lng.T("Gib einen Namen ein.");
		// A trailing dot is refused as well, since the name becomes part of a file name.
		if (newName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || newName.EndsWith('.'))
			return Lng.T("Der Name enthält Zeichen, die in Dateinamen nicht erlaubt sind.");

		// Compared after capitalizing, because that is how the stored track names look.
		string capitalized = Capitalize(newName);
		for (int i = 0; i < _files.Length; i++)
		{
			if (i != track && string.Equals(TrackNames[i], capitalized, StringComparison.OrdinalIgnoreCase))
				return Lng.T("Diesen Namen hat schon eine andere Spur.");
		}
		return null;
	}

	/// <summary>
	/// Benennt die Datei der Spur um und behält ihre führende Zahl. Stimmt danach die Reihenfolge nicht mehr,
	/// werden alle Dateien neu durchnummeriert.
	/// </summary>
	public void RenameTrack(int track, string name)
	{
		string folder = Path.GetDirectoryName(_files[track])!;
		string newName = name.Trim();

		string[] files = [.. _files.Select(Path.GetFileName)];
		string number = LeadingNumber().Match(Path.GetFileNameWithoutExtension(_files[track])).Value;
		// "12" gets a space so that "12" and "Snare" do not merge into "12Snare", while "12_"
		// keeps its own separator.
		if (number.Length > 0 && char.IsDigit(number[^1]))
			number += " ";
		files[track] = number + newName + Path.GetExtension(_files[track]);

		// Ändert der neue Name die Reihenfolge, oder beginnt er ohne vorhandene Zahl mit einer Ziffer,
		// bekommen alle Dateien ihre Platznummer.
		bool swapped = !files.SequenceEqual(files.OrderBy(file => Path.Combine(folder, file),
			StringComparer.OrdinalIgnoreCase));
		// A name like "2 Toms" on an unnumbered file would otherwise be read as a sort number and
		// move the track.
		if (swapped || number.Length == 0 && char.IsDigit(newName[0]))
		{
			for (int i = 0; i < files.Length; i++)
			{
				string trackName = (i == track ? newName
					: LeadingNumber().Replace(Path.GetFileNameWithoutExtension(_files[i]), string.Empty));
				// Positions are numbered from 1, giving for example "1 Crash.wav" and "2 Tom.wav".
				files[i] = $"{i + 1} {trackName}{Path.GetExtension(_files[i])}";
			}
		}

		// Nur Dateien, deren Name sich ändert.
		for (int i = 0; i < files.Length; i++)
		{
			string target = Path.Combine(folder, files[i]);
			// Exact string comparison, so a change in letter case alone is also renamed.
			if (target != _files[i])
			{
				// Files are moved one by one; if a target name is already taken by a file not yet
				// moved, the move throws and leaves the earlier renames in place.
				File.Move(_files[i], target);
				_files[i] = target;
				TrackNames[i] = TrackNameOf(target);
			}
		}
	}
}
