/*
 * Holds the fixed folder paths the main form uses: a per-user project folder under Documents, a
 * per-user kit folder under application data, and shared kit and demo folders for all users. It
 * also declares two records that pair a step grid with an int source, the pattern one adding a
 * meter name.
 */
using Drums4me.Classes;
using Drums4me.Forms;

namespace Drums4me.Forms
{
    public partial class FrmDrums4me : Form, IMessageFilter
    {
        private static readonly string DefaultProjectFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "drums4me");
        private sealed record PatternClip(StepLevel[][] Steps, string MeterName, int Source);
        private sealed record BeatClip(StepLevel[][] Steps, int Source);
        private static readonly string KitFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "drums4me", "Kits");
        // Gemeinsamer Ordner für alle Benutzer: Sounds und Demos.
        private static readonly string SharedFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "drums4me");
        /// <summary>
        /// Shared kits and demos both sit under the one common application data folder.
        /// </summary>
        private static readonly string SharedKitFolder = Path.Combine(SharedFolder, "Kits");
        private static readonly string SharedDemoFolder = Path.Combine(SharedFolder, "Demos");
    }
}
