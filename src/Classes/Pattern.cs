using System.Text.Json;
using System.Text.Json.Serialization;

namespace Drums4me.Classes;

/// <summary>Ein Takt des Projekts: acht Spuren Schritte und die Taktart.</summary>
internal sealed class Pattern
{
    /// <summary>
    /// Stärke je Spur und Schritt. Jede Zeile ist so lang wie die längste Taktart, damit ein
    /// Wechsel der Taktart nichts abschneidet; gespielt werden nur die Schritte der Taktart.
    /// </summary>
    [JsonConverter(typeof(StepRowsConverter))]
    public StepLevel[][] Steps { get; set; } = Project.CreateEmptySteps();

    public string MeterName { get; set; } = Meter.FourFour.Name;

    [JsonIgnore]
    public Meter Meter => Meter.Find(MeterName);

    /// <summary>Das Pattern wurde gewählt, bearbeitet oder steht in der Abfolge.</summary>
    public bool Used { get; set; }

    /// <summary>
    /// Schreibt jede Spur als Ziffernfolge, eine Ziffer je Schritt (0 aus, 1 leise, 2 normal,
    /// 3 Akzent), damit die Datei im Texteditor lesbar bleibt.
    /// </summary>
    private sealed class StepRowsConverter : JsonConverter<StepLevel[][]>
    {
        public override StepLevel[][] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            // Digits outside 0 to 3 become levels beyond Accent, which Project.Load reports as out
            // of range; a null row stays null for the same check.
            => JsonSerializer.Deserialize<string?[]>(ref reader, options)!
                .Select(row => row?.Select(digit => (StepLevel)(digit - '0')).ToArray()).ToArray()!;

        public override void Write(Utf8JsonWriter writer, StepLevel[][] value, JsonSerializerOptions options)
        {
            writer.WriteStartArray();
            foreach (var row in value)
                writer.WriteStringValue(new string(row.Select(level => (char)('0' + (int)level)).ToArray()));
            writer.WriteEndArray();
        }
    }
}
