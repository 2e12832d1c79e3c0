using System.Windows.Forms;

namespace Drums4me.Classes;

//
// Kleine Typen: Lage des Fensters und Wahl des Audiogeräts.
//

/// <summary>
/// Größe und Lage des Fensters, damit es beim nächsten Start wieder an
/// derselben Stelle steht.
/// </summary>
internal sealed record WindowPlacement(int X, int Y, int Width, int Height, bool Maximized);

/// <summary>
/// Ein Eintrag in der Geräteauswahl. Die ID ist die eindeutige Kennung
/// des Wiedergabegeräts, der Name nur die Anzeige.
/// </summary>
internal sealed record AudioDeviceChoice(string? Id, string Name) {
    public override string ToString() => this.Name;
}

/// <summary>
/// Aufzählung der aktiven Wiedergabegeräte für die Geräteauswahl.
/// </summary>
internal static class AudioDevices {
    public static string DefaultName => Lng.T("Windows-Standard");

    /// <summary>
    /// The default-output entry with a null ID is always first; the real devices follow, sorted by
    /// name ignoring case.
    /// </summary>
    public static List<AudioDeviceChoice> List() {
        var list = new List<AudioDeviceChoice>();
        try {
            using var enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            foreach (var device in enumerator.EnumerateAudioEndPoints(
                    NAudio.CoreAudioApi.DataFlow.Render,
                    NAudio.CoreAudioApi.DeviceState.Active)) {
                // Each enumerated device is disposed right away; only its ID and name are kept.
                using (device) {
                    list.Add(new AudioDeviceChoice(device.ID, device.FriendlyName));
                }
            }
        } catch (System.Runtime.InteropServices.COMException) {
            // Dienst nicht erreichbar: Standardausgabe bleibt allein stehen.
        }
        list.Sort((a, b) => string.Compare(a.Name, b.Name,
            StringComparison.CurrentCultureIgnoreCase));
        list.Insert(0, new AudioDeviceChoice(null, DefaultName));
        return list;
    }

    /// <summary>
    /// Öffnet das Gerät mit der gespeicherten ID, wenn es aktiv ist;
    /// sonst null, also die Standardausgabe.
    /// </summary>
    public static NAudio.CoreAudioApi.MMDevice? Open(string? id) {
        if (string.IsNullOrEmpty(id)) {
            return null;
        }
        try {
            using var enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            var device = enumerator.GetDevice(id);
            // A known but inactive device is disposed and null is returned, so playback uses the
            // Windows default.
            if (device.State == NAudio.CoreAudioApi.DeviceState.Active) {
                // The caller owns the returned device and must dispose it.
                return device;
            }
            device.Dispose();
        } catch (System.Runtime.InteropServices.COMException) {
            // Gerät vorher getrennt: auf die Standardausgabe zurückfallen.
        }
        return null;
    }
}
