/*
 * Asks for a new track name and runs the validate delegate on every edit; it returns null to
 * accept the text, or a message that replaces the hint and disables OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drums4me.Classes;

namespace Drums4me.Forms;

public partial class FrmRename : Form
{
    private readonly Func<string, string?> _validate;

    public FrmRename(string currentName, Func<string, string?> validate)
    {
        InitializeComponent();
        Lng.Apply(this);
        // Assigned before Text is set, because setting Text can raise TextChanged, which calls
        // _validate on the starting name.
        _validate = validate;
        textBoxName.Text = currentName;
        textBoxName.SelectAll();
    }

    /// <summary>
    /// Trimmed here, while the validator sees the untrimmed text.
    /// </summary>
    public string NewName => textBoxName.Text.Trim();

    private void TextBoxName_TextChanged(object? sender, EventArgs e)
    {
        var problem = _validate(textBoxName.Text);
        labelHint.Text = problem ?? Lng.T("Auch die Datei im Kit-Ordner bekommt diesen Namen.");
        labelHint.ForeColor = problem == null ? SystemColors.GrayText : Theme.Error;
        buttonOk.Enabled = problem == null;
    }
}
