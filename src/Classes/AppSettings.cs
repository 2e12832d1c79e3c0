/*
 * Keeps user settings in a JSON file under the roaming AppData folder and reads them back on the
 * next start. Load falls back to all default values when the file is missing, unreadable or
 * malformed, then lets a setup.default file beside the executable override the language. Save
 * writes the whole object back indented, creating the folder first. I/O and access errors are
 * swallowed on both paths, so settings problems never stop the program.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace Drums4me.Classes;

//
// Zustand, der zwischen den Sitzungen bleibt: Geräteauswahl,
// Latenz, Fenster und Exporteinstellungen. Gespeichert wird in
// %AppData%\drums4me\settings.json.
//

/// <summary>
/// Einstellungen der Anwendung, als JSON gelesen und geschrieben.
/// </summary>
internal sealed class AppSettings
{
    public const string AppName = "drums4me";

    public const int DefaultOutputLatencyMs = 40;

    static readonly string SettingsFile =
        Path.Combine(System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.ApplicationData),
            "drums4me", "settings.json");

    static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    public string? LastFile { get; set; }
    public bool OpenLastFile { get; set; } = true;
    public string? ProjectFolder { get; set; }

    public int ExportBars { get; set; } = 4;
    public bool KeepScreenOn { get; set; } = true;
    public int CountInVolume { get; set; } = 100;

    // Ohne gewähltes Gerät ist das die Standardausgabe von Windows.
    public string? AudioDeviceId { get; set; }
    public string? AudioDeviceName { get; set; }

    public int OutputLatencyMs { get; set; } = DefaultOutputLatencyMs;

    public List<string>? HiddenKits { get; set; }

    public Dictionary<string, int>? ColumnWidths { get; set; }

    public WindowPlacement? Window { get; set; }

    public string? ExportFormat { get; set; }
    public string? ExportFolder { get; set; }

    public string? MidiFolder { get; set; }

    public bool FlashOnBar { get; set; }
    /// <summary>
    /// Stores the mode by name rather than by number in the JSON.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter<SystemColorMode>))]
    public SystemColorMode ColorMode { get; set; } = SystemColorMode.System;
    public bool AlwaysOnTop { get; set; }

    // Gewählter Sprachcode.
    public string Language { get; set; } = Lng.DefaultCultureCode;

    // Die Sprache, die das Installationsprogramm in setup.default
    // mitgibt. Sie setzt die Sprache nur, wenn sie sich gegenüber dem
    // zuletzt übernommenen Wert geändert hat.
    public string? InstallerLanguage { get; set; }

    public static AppSettings Load() {
        AppSettings settings;
        try {
            // A file holding only JSON null deserializes to null, so it also yields defaults;
            // properties absent from the file keep their initializer values.
            settings = JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(SettingsFile))
                ?? new AppSettings();
        } catch (Exception exc) when (exc is IOException or UnauthorizedAccessException
                                         or JsonException) {
            // Fehlt die Datei oder ist sie kaputt: alle Voreinstellungen,
            // das Programm kann trotzdem starten.
            settings = new AppSettings();
        }
        // Runs even after a failed load, so installer defaults also reach fresh settings.
        return ApplyInstallerDefaults(settings);
    }

    private static AppSettings ApplyInstallerDefaults(AppSettings settings) {
        try {
            string defaultsFile = Path.Combine(AppContext.BaseDirectory, "setup.default");
            if (!File.Exists(defaultsFile)) {
                return settings;
            }
            foreach (string line in File.ReadAllLines(defaultsFile)) {
                int split = line.IndexOf('=');
                // Skips lines without '=' and lines with an empty name, such as "=de".
                if (split <= 0) {
                    continue;
                }
                string name = line[..split].Trim();
                string value = line[(split + 1)..].Trim();
                // The pattern binds as value is ("de" or "en"). For example, if setup.default
                // holds "language = en" and InstallerLanguage is null, both properties become
                // "en". On later starts the same value equals InstallerLanguage, so a language the
                // user picked since then is kept.
                if (name == "language" && value is "de" or "en"
                    && value != settings.InstallerLanguage) {
                    settings.InstallerLanguage = value;
                    settings.Language = value;
                }
            }
        } catch (Exception exc) when (exc is IOException or UnauthorizedAccessException) {
        }
        return settings;
    }

    public void Save() {
        try {
            // GetDirectoryName cannot be null here because SettingsFile is always built with a
            // folder part.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile)!);
            File.WriteAllText(SettingsFile, JsonSerializer.Serialize(this, JsonOptions));
        } catch (Exception exc) when (exc is IOException or UnauthorizedAccessException) {
        }
    }
}
