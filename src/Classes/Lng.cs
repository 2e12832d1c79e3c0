using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace Drums4me.Classes;

/// <summary>
/// Lokalisierung der Oberfläche. Die deutschen Texte im Code sind der Schlüssel; sobald ein anderer Kulturcode
/// gesetzt ist, werden sie gegen Languages/<code>.resx abgeglichen.
/// </summary>
internal static class Lng
{
    /// <summary>
    /// Resource keys are the German interface texts themselves, so renaming a German string in code
    /// silently drops its translation.
    /// </summary>
    private static readonly ResourceManager Resources = new("Drums4me.Languages.lng", typeof(Lng).Assembly);

    /// <summary>
    /// Null means German: every translation call returns its input unchanged.
    /// </summary>
    private static CultureInfo? _culture;

    public static string CultureCode { get; private set; } = "de";

    public static bool IsEnglish => _culture is not null;

    /// <summary>Die Kultur für Datums-, Zahlen- und Dauerformatierung passend zur gewählten Sprache.</summary>
    public static CultureInfo FormatCulture => _culture is not null
                                               ? CultureInfo.GetCultureInfo("en-US")
                                               : CultureInfo.GetCultureInfo("de-DE");

    /// <summary>Der zweibuchstabige Standard der UI-Kultur, damit die Einstellung am Anfang schon zur Kultur des Rechners vorbelegt ist.</summary>
    public static string DefaultCultureCode =>
        CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de"
            ? "de"
            : "en";

    public static void Initialize(string cultureCode)
    {
        // Any code other than "en" is treated as German, so unknown or empty settings fall back to
        // the keyed language.
        CultureCode = cultureCode == "en" ? "en" : "de";
        // IsEnglish and FormatCulture depend only on this field being non-null, not on its actual
        // culture.
        _culture = CultureCode == "de" ? null : CultureInfo.GetCultureInfo(CultureCode);
    }

    /// <summary>Übersetzt einen deutschen Text direkt, für Texte die zur Laufzeit entstehen und nicht im Code stehen (Statusmeldungen, Prüfungslisten).</summary>
    [return: NotNullIfNotNull(nameof(german))]
    public static string? T(string? german)
    {
        // Null and empty strings are returned as they are; there is no key to look up.
        if (_culture is null || string.IsNullOrEmpty(german)) {
            return german;
        }

        try {
            // A key missing from the resources yields the German text rather than null.
            return Resources.GetString(german, _culture) ?? german;
        } catch (MissingManifestResourceException) {
            // Im Entwurfszeitpunkt ist die Satellitenassembly noch nicht gebaut.
            return german;
        }
    }

    /// <summary>
    /// Übersetzt einen Text unter einem sprechenden Schlüssel. Der deutsche Text dient als Rückfallwert.
    /// </summary>
    [return: NotNullIfNotNull(nameof(german))]
    public static string? T(string key, string? german)
    {
        if (_culture is null) {
            return german;
        }

        try {
            // Unlike the single-argument overload, an empty German fallback is still looked up
            // under the key.
            return Resources.GetString(key, _culture) ?? german;
        } catch (MissingManifestResourceException) {
            // Im Entwurfszeitpunkt ist die Satellitenassembly noch nicht gebaut.
            return german;
        }
    }

    public static void Apply(Control root, ToolTip? toolTip = null)
    {
        if (_culture is null) {
            return;
        }

        // The root's own texts are translated first, then the whole subtree below it.
        TranslateControl(root, toolTip);
        TranslateChildren(root, toolTip);
    }

    /// <summary>Für Kontextmenüs; die sitzen nicht im Steuerelementbaum des Formulars und werden daher einzeln angestoßen.</summary>
    public static void Apply(ToolStrip strip)
    {
        if (_culture is null) {
            return;
        }

        foreach (ToolStripItem item in strip.Items) {
            TranslateItem(item);
        }
    }

    private static void TranslateChildren(Control parent, ToolTip? toolTip)
    {
        // Every translated property is overwritten in place, so the source text is lost once this
        // has run.
        foreach (Control child in parent.Controls) {
            TranslateControl(child, toolTip);

            // ToolStrip items are not part of Controls and would be skipped by the recursion
            // without this branch.
            if (child is ToolStrip strip) {
                foreach (ToolStripItem item in strip.Items) {
                    TranslateItem(item);
                }
            } else if (child is ListView list) {
                foreach (ColumnHeader column in list.Columns) {
                    column.Text = T(column.Text);
                }
            } else if (child is ComboBox combo && combo.DataSource is null
                                               && combo.Items is { Count: > 0 } items && items[0] is string) {
                // Ungebundene Einträge sind reine Schlüssel, ein gebundenes Listenfeld würde diese Übersetzung
                // spätestens beim nächsten Wiederherstellen der Liste wieder überschreiben.
                for (int i = 0; i < combo.Items.Count; i++) {
                    // Non-string entries are left untouched even when the first entry is a string.
                    if (combo.Items[i] is string id) {
                        combo.Items[i] = T(id);
                    }
                }
            }

            // Recursing after the type-specific branches also reaches controls nested in panels
            // and tab pages.
            TranslateChildren(child, toolTip);
        }
    }

    private static void TranslateControl(Control control, ToolTip? toolTip)
    {
        control.Text = T(control.Text);
        control.AccessibleDescription = T(control.AccessibleDescription);
        control.AccessibleName = T(control.AccessibleName);

        if (control is TabPage page) {
            page.ToolTipText = T(page.ToolTipText);
        }

        if (control is TextBox textBox) {
            textBox.PlaceholderText = T(textBox.PlaceholderText);
        }

        // Only controls that already have a tooltip are rewritten; an empty one is never set.
        if (toolTip?.GetToolTip(control) is { Length: > 0 } help) {
            toolTip.SetToolTip(control, T(help));
        }
    }

    private static void TranslateItem(ToolStripItem item)
    {
        item.Text = T(item.Text);
        item.ToolTipText = T(item.ToolTipText);
        item.AccessibleDescription = T(item.AccessibleDescription);

        if (item is ToolStripMenuItem menuItem) {
            // Menu item children are reached only through DropDownItems, handled below.
            menuItem.ShortcutKeyDisplayString = T(menuItem.ShortcutKeyDisplayString);
        }

        if (item is ToolStripDropDownItem dropDownItem) {
            // Recursion covers submenus to any depth.
            foreach (ToolStripItem child in dropDownItem.DropDownItems) {
                TranslateItem(child);
            }
        }
    }
}
