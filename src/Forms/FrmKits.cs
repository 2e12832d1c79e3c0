using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Drums4me.Classes;

namespace Drums4me.Forms
{
    /// <summary>
    /// Chooser: check the kits that are offered in the picker. The picker
    /// hides unchecked kits; projects that already use a hidden kit keep
    /// playing it.
    ///
    /// The list shows the KIT, not its files.
    /// </summary>
    public partial class FrmKits : Form
    {
        private const string Ellipsis = "…";

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string OwnKitFolder { get; set; } = string.Empty;

        public FrmKits()
        {
            this.InitializeComponent();

            Lng.Apply(this, this.toolTip);
            this.labelHint.Text = Lng.T("KitsHint", this.labelHint.Text);
        }

        /// <summary>The unchecked kits - what gets hidden.</summary>
        internal List<string> HiddenKits => this.listKits.Items.Cast<ListViewItem>()
            .Where(item => !item.Checked)
            .Select(item => ((DrumKit)item.Tag).Name)
            .ToList();

        /// <summary>Fills the list; checked means visible.</summary>
        /// <param name="kits">Every kit.</param>
        /// <param name="hidden">Kits to start out unchecked.</param>
        internal void Fill(IReadOnlyList<DrumKit> kits, IEnumerable<string> hidden)
        {
            // Hidden names match case-insensitively, so "Rock" in the hidden list unticks a kit
            // named "rock".
            HashSet<string> hiddenNames = new HashSet<string>(hidden, StringComparer.OrdinalIgnoreCase);

            this.listKits.BeginUpdate();
            foreach (DrumKit kit in kits)
            {
                ListViewItem item = new ListViewItem(kit.Name) {
                    Tag = kit,
                    Checked = !hiddenNames.Contains(kit.Name)
                };
                item.SubItems.Add(kit.IsOwn ? Lng.T("eigen") : (kit.Collection ?? string.Empty));
                // Entries equal to "–" are left out of the sounds column.
                item.SubItems.Add(string.Join(", ", kit.TrackNames.Where(name => name != DrumKit.NoTrackName)));
                this.listKits.Items.Add(item);
            }

            // Marks the first kit so the folder button has a target at once. An empty list leaves
            // nothing marked and the button disabled.
            if (this.listKits.Items.Count > 0)
            {
                this.listKits.Items[0].Selected = true;
                this.listKits.Items[0].Focused = true;
            }

            this.listKits.EndUpdate();
            // The count and OK state are refreshed explicitly after filling, rather than left to
            // the per-item check events.
            this.UpdateCount();
            this.UpdateFolderButton();
        }

        private void ListKits_SelectedIndexChanged(object sender, EventArgs e) => this.UpdateFolderButton();

        /// <summary>
        /// The tooltip carries the whole path, since the button text may be shortened.
        /// </summary>
        private void UpdateFolderButton()
        {
            string folder = this.SelectedFolder;
            this.buttonOpenFolder.Enabled = folder != null && folder.Length > 0;
            this.buttonOpenFolder.Text = (folder != null && folder.Length > 0)
                ? this.FitPathEnd(folder) : Lng.T("Kein Kit markiert");
            this.toolTip.SetToolTip(this.buttonOpenFolder,
                (folder != null && folder.Length > 0) ? folder : Lng.T("Markiere ein Kit, um seinen Ordner zu öffnen."));
        }

        /// <summary>
        /// The fit depends on the button width, so a resize re-cuts the text.
        /// </summary>
        private void ButtonOpenFolder_SizeChanged(object sender, EventArgs e) => this.UpdateFolderButton();

        /// <summary>The visible button text, keeping as much of the path END as fits. Spaces become
        /// non-breaking so the word wrap does not break the folder apart.</summary>
        /// <param name="path">The folder path.</param>
        private string FitPathEnd(string path)
        {
            // Spaces become non-breaking so the wrapped button text never splits the folder path
            // at a space.
            path = path.Replace(' ', '\u00A0');

            // The usable width: button minus padding, image and a small margin.
            int room = this.buttonOpenFolder.ClientSize.Width - this.buttonOpenFolder.Padding.Horizontal
                - (this.buttonOpenFolder.Image?.Width ?? 0) - this.LogicalToDeviceUnits(10);
            bool Fits(string text) => TextRenderer.MeasureText(text, this.buttonOpenFolder.Font).Width <= room;
            if (Fits(path))
                return path;

            // Binary search for the shortest cut that fits.
            int low = 1;
            int high = path.Length;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (Fits(Ellipsis + path.Substring(mid)))
                    high = mid;
                else
                    low = mid + 1;
            }
            return Ellipsis + path.Substring(low);
        }

        /// <summary>The folder of the marked kit, or null.</summary>
        private string SelectedFolder
            => this.listKits.SelectedItems.Count > 0
               ? ((DrumKit)this.listKits.SelectedItems[0].Tag).Folder
               : null;

        private void ButtonOpenFolder_Click(object sender, EventArgs e)
        {
            string folder = this.SelectedFolder;
            // Null or empty folders are ignored, matching the disabled button state.
            if (folder == null || folder.Length <= 0)
                return;

            try
            {
                // Shell execute opens the folder in the system file browser. A failure is shown as
                // an error, not thrown.
                Process.Start(new ProcessStartInfo(folder) { UseShellExecute = true });
            }
            catch (Win32Exception ex)
            {
                Dialogs.Error(this, Lng.T("Der Ordner ließ sich nicht öffnen."), ex.Message);
            }
        }

        private void LinkKitGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            => Dialogs.ShowKitGuide(this, this.OwnKitFolder, false);

        private void ListKits_ItemChecked(object sender, ItemCheckedEventArgs e) => this.UpdateCount();

        private void ButtonAll_Click(object sender, EventArgs e) => this.SetAll(true);

        private void ButtonNone_Click(object sender, EventArgs e) => this.SetAll(false);

        private void SetAll(bool check)
        {
            this.listKits.BeginUpdate();
            foreach (ListViewItem item in this.listKits.Items)
                item.Checked = check;
            this.listKits.EndUpdate();
            // The count is refreshed once after the batch of check changes.
            this.UpdateCount();
            this.listKits.Focus();
        }

        private void UpdateCount()
        {
            int all = this.listKits.Items.Count;
            int visible = this.listKits.CheckedItems.Count;
            this.labelCount.Text = visible == 0
                ? Lng.T("Hake mindestens ein Kit an.")
                : string.Format(Lng.T("{0} von {1} ausgewählt"), visible, all);
            // OK stays disabled while nothing is ticked, which keeps at least one kit visible in
            // the picker.
            this.buttonOk.Enabled = visible > 0;
        }
    }
}
