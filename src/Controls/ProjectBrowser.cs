using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using Drums4me.Classes;

namespace Drums4me.Controls;

/// <summary>
/// Browser for project files: a sortable, filterable list with the project name, folder, modification
/// date, tempo, meter and kit. The folder column is shown only while at least one project lies in a
/// folder. Gets its projects via <see cref="SetEntries"/> and its filter via <see cref="SetFilter"/>.
/// </summary>
public sealed partial class ProjectBrowser : UserControl
{
    /// <summary>
    /// Days a modification can lie back and still carry its weekday as day label (Today, Yesterday,
    /// up to and including six days back).
    /// </summary>
    private const int WeekdayDays = 6;

    /// <summary>
    /// Upper bound for a stored and applied column width. A hand-edited .ini entry must not be able
    /// to make a column theoretically two metres wide.
    /// </summary>
    private const int MaxColumnWidth = 2000;

    /// <summary>
    /// Floor for the first column, below which it can no longer be grasped between its neighbours.
    /// Logical pixels, scaled to device pixels on use.
    /// </summary>
    private const int MinNameWidth = 160;

    /// <summary>
    /// Inner padding (logical pixels) counted above the text width of a minimum-width title.
    /// </summary>
    private const int HeaderPadding = 14;

    private const string SortUp = " ▲";
    private const string SortDown = " ▼";

    private readonly Dictionary<ColumnHeader, string> _titles = new();
    private readonly Dictionary<string, int> _defaultWidths;
    private List<ProjectEntry> _entries = [];
    private ColumnHeader _sortColumn;
    private bool _sortDescending;
    private string _search = string.Empty;
    private string? _selectedFile;
    private string? _kit;
    private string? _meter;

    /// <summary>
    /// Description of the number of currently shown projects. Updated before <see cref="CountChanged"/> fires.
    /// </summary>
    public string CountText { get; private set; } = string.Empty;

    public ProjectBrowser()
    {
        InitializeComponent();
        Lng.Apply(this, null);
        Lng.Apply(projectMenu);
        foreach ( ColumnHeader column in listProjects.Columns )
        {
            // The plain titles are kept so ShowSortMark can rebuild each header without stacking
            // arrows onto text that already carries one.
            _titles[column] = column.Text;
        }
        // The list starts sorted by name ascending, matching _sortDescending's default of false.
        _sortColumn = columnName;
        ShowSortMark();
        // The widths are captured after InitializeComponent and the language pass, so
        // ResetColumnWidths returns to the designer layout rather than to any width loaded from
        // settings later.
        _defaultWidths = GetColumnWidths();
    }

    /// <summary>
    /// Fires when the user chooses a project, either by double-clicking it or by pressing Enter. Carries
    /// the project's file path. Loading itself lives higher up in the call chain.
    /// </summary>
    public event EventHandler<string>? ProjectChosen;

    /// <summary>
    /// Fires each time the filter has been applied to the list, after <see cref="CountText"/> was updated.
    /// </summary>
    public event EventHandler? CountChanged;

    /// <summary>
    /// Fires when the user renames a project; the file operation itself has no business in a list control.
    /// </summary>
    public event EventHandler<ProjectRename>? RenameRequested;

    /// <summary>
    /// Fires when the user duplicates a project.
    /// </summary>
    public event EventHandler<string>? DuplicateRequested;

    /// <summary>
    /// Fires when the user deletes a project.
    /// </summary>
    public event EventHandler<string>? DeleteRequested;

    /// <summary>
    /// Fires when a command, such as putting a file path onto the clipboard, succeeds and wants to say so
    /// on the status line.
    /// </summary>
    public event EventHandler<string>? NoticeRequested;

    /// <summary>
    /// Whether the inline editor on a project's name is active at the moment.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditingName { get; private set; }

    /// <summary>
    /// The distinct names of the kits used by readable projects, sorted alphabetically without regard to
    /// case. The kit column shows exactly these strings, so a filter field must go by them.
    /// </summary>
    public IEnumerable<string> KitNames => _entries
        .Where(entry => !entry.Unreadable)
        .Select(entry => entry.KitName)
        .Distinct(StringComparer.OrdinalIgnoreCase)
        .Order(StringComparer.CurrentCultureIgnoreCase);

    /// <summary>
    /// The names of the distinct time signatures, carried by at least one project. In the fixed order of
    /// <see cref="Meter.All"/>, so that they present themselves in musical succession.
    /// </summary>
    public IEnumerable<string> MeterNames =>
        from meter in Meter.All
        select meter.Name into name
        where _entries.Exists(entry => entry.Meters.Contains(name))
        select name;

    /// <summary>
    /// Takes over the passed projects and the file to select, and shows the folder column only while
    /// at least one project lies in a folder. The list itself gets filled when the filter is applied.
    /// </summary>
    internal void SetEntries(List<ProjectEntry> entries, string? currentFile)
    {
        _entries = entries;
        _selectedFile = currentFile;
        bool hasFolders = entries.Exists(entry => entry.Folder.Length > 0);
        // The folder column is only added or removed when its need changes, so repeated calls with
        // similar entries leave the column and its width alone.
        if ( hasFolders != listProjects.Columns.Contains(columnFolder) )
        {
            if ( hasFolders )
            {
                // Index 1 puts the folder back directly after the name, as in the designer order.
                listProjects.Columns.Insert(1, columnFolder);
            }
            else
            {
                listProjects.Columns.Remove(columnFolder);
                // A sort on a removed column would sort by a field the user can no longer see, so
                // sorting falls back to the name column.
                if ( _sortColumn == columnFolder )
                {
                    _sortColumn = columnName;
                    ShowSortMark();
                }
            }
        }
    }

    /// <summary>
    /// Sets the filter applied to the shown projects: a free text searched in name and folder, and
    /// optionally a kit and meter name to which the projects get limited. The kit must match as a whole.
    /// </summary>
    public void SetFilter(string search, string? kit, string? meter)
    {
        _search = search.Trim();
        _kit = kit;
        _meter = meter;
        ApplyFilter();
    }

    /// <summary>
    /// Current width of all columns by their internal name. Together with <see cref="SetColumnWidths"/>
    /// and <see cref="ResetColumnWidths"/> the layout can be stored with other settings.
    /// </summary>
    public Dictionary<string, int> GetColumnWidths() =>
        SavedColumns().ToDictionary(pair => pair.Key, pair => pair.Value.Width);

    /// <summary>
    /// Applies saved widths. Names the table does not have, and widths below a column's minimum or
    /// above <see cref="MaxColumnWidth"/>, are ignored, so even a hand-edited .ini entry cannot push the
    /// table off its edge.
    /// </summary>
    public void SetColumnWidths(IReadOnlyDictionary<string, int>? widths)
    {
        if ( widths is null )
        {
            return;
        }
        foreach ( (string name, ColumnHeader column) in SavedColumns() )
        {
            // A name missing from the dictionary, or a width outside the range from the column's
            // minimum to MaxColumnWidth, keeps the column's current width rather than failing.
            if ( widths.TryGetValue(name, out int width) && width >= MinWidth(column) && width <= MaxColumnWidth )
            {
                column.Width = width;
            }
        }
    }

    /// <summary>
    /// Puts all columns back to the widths they had when the control was created.
    /// </summary>
    public void ResetColumnWidths()
    {
        foreach ( string name in SavedColumns().Keys )
        {
            // A fresh dictionary is built on every call to SavedColumns, so each lookup here
            // allocates again; the keys always match those stored in _defaultWidths because both
            // come from the same method.
            SavedColumns()[name].Width = _defaultWidths[name];
        }
    }

    /// <summary>
    /// All columns that take part in the saved layout, with their internal names.
    /// </summary>
    private Dictionary<string, ColumnHeader> SavedColumns() => new()
    {
        ["Name"] = columnName,
        ["Folder"] = columnFolder,
        ["Modified"] = columnModified,
        ["Tempo"] = columnTempo,
        ["Meter"] = columnMeter,
        ["Kit"] = columnKit,
    };

    /// <summary>
    /// Moves the input focus onto the list so the arrow keys navigate it right away. Returns whether
    /// the list has rows and could take the focus.
    /// </summary>
    public bool FocusList() => listProjects.Items.Count > 0 && listProjects.Focus();

    /// <summary>
    /// Shows the visible subset of the entries, sorted by the current column.
    /// </summary>
    private void ApplyFilter()
    {
        // An empty search matches every entry; kit matching ignores case just as KitNames
        // deduplicates, so a name picked from that list always finds its projects.
        List<ProjectEntry> rows = _entries.Where(entry =>
            ( _search.Length == 0 || entry.Name.Contains(_search, StringComparison.CurrentCultureIgnoreCase)
                || entry.Folder.Contains(_search, StringComparison.CurrentCultureIgnoreCase) )
            && ( _kit is null || string.Equals(entry.KitName, _kit, StringComparison.OrdinalIgnoreCase) )
            && ( _meter is null || entry.Meters.Contains(_meter) ) ).ToList();
        rows.Sort(Compare);

        listProjects.BeginUpdate();
        listProjects.Items.Clear();
        ListViewItem? selected = null;
        foreach ( ProjectEntry entry in rows )
        {
            ListViewItem item = CreateItem(entry);
            listProjects.Items.Add(item);
            if ( string.Equals(entry.FilePath, _selectedFile, StringComparison.OrdinalIgnoreCase) )
            {
                selected = item;
            }
        }
        // When the remembered file is filtered out or absent, the first row is selected so the
        // keyboard commands have a target.
        selected ??= listProjects.Items.Count > 0 ? listProjects.Items[0] : null;
        if ( selected is not null )
        {
            selected.Selected = true;
            selected.Focused = true;
            selected.EnsureVisible();
        }
        listProjects.EndUpdate();

        // The total counts all entries, so a filtered view reads as, for example, "3 von 12
        // Projekten".
        CountText = rows.Count == _entries.Count
            ? _entries.Count == 1 ? Lng.T("1 Projekt") : string.Format(Lng.T("{0} Projekte"), _entries.Count)
            : string.Format(Lng.T("{0} von {1} Projekten"), rows.Count, _entries.Count);
        // CountText is set before the event fires, so handlers read the new value.
        CountChanged?.Invoke(this, EventArgs.Empty);
    }

    private ListViewItem CreateItem(ProjectEntry entry)
    {
        ListViewItem item = new(entry.Name) { Tag = entry, UseItemStyleForSubItems = false };
        foreach ( ColumnHeader column in listProjects.Columns )
        {
            if ( column == columnName )
            {
                continue;
            }
            // Subitems are built in the current column order, which is why the folder text is only
            // emitted while that column is present.
            string text = column == columnFolder ? entry.Folder
                : column == columnModified ? ModifiedText(entry.Modified, DateTime.Now)
                : column == columnTempo ? entry.Unreadable ? string.Empty : entry.Bpm.ToString()
                : column == columnMeter ? entry.MeterText
                : entry.Unreadable ? Lng.T("(nicht lesbar)")
                : entry.KitMissing ? string.Format(Lng.T("{0} (fehlt)"), entry.KitName) : entry.KitName;
            ListViewItem.ListViewSubItem subItem = item.SubItems.Add(text);
            if ( column == columnKit && ( entry.KitMissing || entry.Unreadable ) )
            {
                subItem.ForeColor = Theme.Error;
            }
        }
        return item;
    }

    /// <summary>
    /// States a modification date as a day label followed by the time: Today, Yesterday, or the weekday
    /// up to six days back. Older (or future) dates are shown as a date instead.
    /// </summary>
    private static string ModifiedText(DateTime modified, DateTime now)
    {
        // Calendar days are compared, not elapsed hours: 23:50 yesterday against 00:10 today
        // counts as 1, giving "Gestern". A future date yields a negative count and falls through
        // to the plain date.
        string day = ( now.Date - modified.Date ).Days switch
        {
            0 => Lng.T("Heute"),
            1 => Lng.T("Gestern"),
            >= 2 and <= WeekdayDays => modified.ToString("dddd", Lng.FormatCulture),
            _ => Lng.IsEnglish
                ? modified.ToString("d", CultureInfo.CurrentCulture) : modified.ToString("dd.MM.yyyy"),
        };
        return $"{day} {modified:HH:mm}";
    }

    private int Compare(ProjectEntry a, ProjectEntry b)
    {
        int result = 0;
        if ( _sortColumn == columnFolder )
        {
            result = string.Compare(a.Folder, b.Folder, StringComparison.CurrentCultureIgnoreCase);
        }
        else if ( _sortColumn == columnModified )
        {
            result = a.Modified.CompareTo(b.Modified);
        }
        else if ( _sortColumn == columnTempo )
        {
            result = a.Bpm.CompareTo(b.Bpm);
        }
        else if ( _sortColumn == columnMeter )
        {
            result = string.Compare(a.MeterText, b.MeterText, StringComparison.CurrentCultureIgnoreCase);
        }
        else if ( _sortColumn == columnKit )
        {
            result = string.Compare(a.KitName, b.KitName, StringComparison.CurrentCultureIgnoreCase);
        }
        if ( result == 0 )
        {
            result = string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase);
            // A tie under a column other than the name falls back to ascending name order and
            // returns before the direction flip, so equal tempos or kits always list A to Z even
            // when the column sorts descending.
            if ( _sortColumn != columnName )
            {
                return result;
            }
        }
        // Only the name column and genuine differences in the chosen column honour the direction.
        return _sortDescending ? -result : result;
    }

    /// <summary>
    /// Shows the sort arrow in the title of the currently sorted column only.
    /// </summary>
    private void ShowSortMark()
    {
        foreach ( KeyValuePair<ColumnHeader, string> pair in _titles )
        {
            pair.Key.Text = pair.Key == _sortColumn ? pair.Value + ( _sortDescending ? SortDown : SortUp ) : pair.Value;
        }
    }

    /// <summary>
    /// The minimum width of a column in device pixels: the first shrinks down to its own minimum, and
    /// every other one must keep its title, including sort arrow, readable.
    /// </summary>
    private int MinWidth(ColumnHeader column) => column == columnName
        ? LogicalToDeviceUnits(MinNameWidth)
        : TextRenderer.MeasureText(_titles[column] + SortDown, listProjects.Font).Width
            + LogicalToDeviceUnits(HeaderPadding);

    /// <summary>
    /// Opens the selected project as though the user had double-clicked it.
    /// </summary>
    public void OpenSelected()
    {
        if ( SelectedEntry is ProjectEntry entry )
        {
            ProjectChosen?.Invoke(this, entry.FilePath);
        }
    }

    /// <summary>
    /// The path of the project standing directly after <paramref name="path"/> in the current view, else
    /// the one before it, or <see langword="null"/> when it is not shown or stands alone.
    /// </summary>
    public string? NeighborOf(string path)
    {
        List<string> paths = listProjects.Items.Cast<ListViewItem>()
            .Select(item => ((ProjectEntry)item.Tag!).FilePath).ToList();
        int index = paths.FindIndex(other => string.Equals(other, path, StringComparison.OrdinalIgnoreCase));
        // With one row there is no neighbour, so null is returned; the last row gets the one
        // before it, every other row the one after, e.g. index 4 of 5 rows gives index 3.
        return index >= 0 && paths.Count > 1 ? paths[index + 1 < paths.Count ? index + 1 : index - 1] : null;
    }

    /// <summary>
    /// The project behind the selected list row.
    /// </summary>
    private ProjectEntry? SelectedEntry => listProjects.SelectedItems.Count > 0
        ? listProjects.SelectedItems[0].Tag as ProjectEntry : null;

    private void ProjectMenu_Opening(object? sender, CancelEventArgs e)
    {
        // Right-clicking empty space leaves nothing selected, so the menu is suppressed instead of
        // offering commands with no target.
        e.Cancel = SelectedEntry is null;
    }

    private void MenuOpen_Click(object? sender, EventArgs e)
    {
        OpenSelected();
    }

    private void MenuShowInFolder_Click(object? sender, EventArgs e)
    {
        ProjectEntry? entry = SelectedEntry;
        if ( entry is null )
        {
            return;
        }
        try
        {
            ProjectFiles.ShowInFileManager(entry.FilePath);
        }
        catch ( Win32Exception )
        {
        }
    }

    private void MenuEdit_Click(object? sender, EventArgs e)
    {
        OpenInEditor();
    }

    /// <summary>
    /// Opens the selected project's file in a text editor.
    /// </summary>
    private void OpenInEditor()
    {
        ProjectEntry? entry = SelectedEntry;
        if ( entry is null )
        {
            return;
        }
        try
        {
            ProjectFiles.OpenInTextEditor(FindForm() ?? (IWin32Window)this, entry.FilePath);
        }
        catch ( Win32Exception error )
        {
            Dialogs.Error(FindForm() ?? (IWin32Window)this, Lng.T("Der Editor ließ sich nicht starten."), error.Message);
        }
    }

    private void MenuCopyPath_Click(object? sender, EventArgs e)
    {
        CopyPath();
    }

    /// <summary>
    /// Puts the selected project file's full path onto the clipboard.
    /// </summary>
    private void CopyPath()
    {
        ProjectEntry? entry = SelectedEntry;
        if ( entry is null )
        {
            return;
        }
        try
        {
            // The clipboard can be held by another process; that failure surfaces as an
            // ExternalException and is reported instead of crashing.
            Clipboard.SetText(entry.FilePath);
            NoticeRequested?.Invoke(this, Lng.T("Der Dateipfad steht in der Zwischenablage."));
        }
        catch ( ExternalException error )
        {
            Dialogs.Error(FindForm() ?? (IWin32Window)this, Lng.T("Der Dateipfad ließ sich nicht kopieren."),
                error.Message);
        }
    }

    private void MenuProperties_Click(object? sender, EventArgs e)
    {
        ShowProperties();
    }

    /// <summary>
    /// Shows the selected project file's Windows properties sheet.
    /// </summary>
    private void ShowProperties()
    {
        if ( SelectedEntry is ProjectEntry entry )
        {
            ProjectFiles.ShowProperties(FindForm() ?? (IWin32Window)this, entry.FilePath);
        }
    }

    private void MenuRename_Click(object? sender, EventArgs e)
    {
        BeginRename();
    }

    private void MenuDuplicate_Click(object? sender, EventArgs e)
    {
        if ( SelectedEntry is ProjectEntry entry )
        {
            DuplicateRequested?.Invoke(this, entry.FilePath);
        }
    }

    private void MenuDelete_Click(object? sender, EventArgs e)
    {
        if ( SelectedEntry is ProjectEntry entry )
        {
            DeleteRequested?.Invoke(this, entry.FilePath);
        }
    }

    private void ListProjects_KeyDown(object? sender, KeyEventArgs e)
    {
        if ( e.KeyData == Keys.F2 )
        {
            BeginRename();
            e.Handled = true;
        }
        else if ( e.KeyData == Keys.Delete )
        {
            if ( SelectedEntry is ProjectEntry entry )
            {
                DeleteRequested?.Invoke(this, entry.FilePath);
                // Delete is only marked handled when there is a project to delete.
                e.Handled = true;
            }
        }
        else if ( e.KeyData == ( Keys.Control | Keys.E ) )
        {
            OpenInEditor();
            e.Handled = true;
        }
        else if ( e.KeyData == ( Keys.Control | Keys.Shift | Keys.C ) )
        {
            CopyPath();
            e.Handled = true;
        }
        else if ( e.KeyData == ( Keys.Alt | Keys.Enter ) )
        {
            ShowProperties();
            e.Handled = true;
            // SuppressKeyPress stops the Enter from also reaching the list as item activation,
            // which would open the project on top of the properties sheet.
            e.SuppressKeyPress = true;
        }
    }

    /// <summary>
    /// Opens the inline editor for the selected project's name.
    /// </summary>
    private void BeginRename()
    {
        if ( listProjects.SelectedItems.Count > 0 )
        {
            listProjects.SelectedItems[0].BeginEdit();
        }
    }

    private void ListProjects_BeforeLabelEdit(object? sender, LabelEditEventArgs e)
    {
        IsEditingName = true;
    }

    private void ListProjects_AfterLabelEdit(object? sender, LabelEditEventArgs e)
    {
        IsEditingName = false;
        // The rename is carried out and confirmed by the main window, which reloads the list; the
        // editor refusing each handled value keeps the list row on its old name until then.
        e.CancelEdit = true;
        string? label = e.Label;
        // A null label means the edit was abandoned, and an unchanged name raises no request.
        if ( label is not null && listProjects.Items[e.Item].Tag is ProjectEntry entry
            && label != entry.Name )
        {
            // Taking the message box up while the editor is open would cancel the edit just after a
            // wrong name, so the rename reports itself once the editor has let go.
            BeginInvoke(() => RenameRequested?.Invoke(this, new ProjectRename(entry.FilePath, label)));
        }
    }

    private void ListProjects_ColumnClick(object? sender, ColumnClickEventArgs e)
    {
        ColumnHeader column = listProjects.Columns[e.Column];
        if ( column == _sortColumn )
        {
            _sortDescending = !_sortDescending;
        }
        else
        {
            _sortColumn = column;
            // Date and tempo start descending on first click, so the newest or fastest projects
            // come first; the other columns start ascending.
            _sortDescending = column == columnModified || column == columnTempo;
        }
        if ( listProjects.SelectedItems.Count > 0 && listProjects.SelectedItems[0].Tag is ProjectEntry selected )
        {
            // The current row is remembered so the re-sorted list selects the same project again
            // instead of the first one.
            _selectedFile = selected.FilePath;
        }
        ShowSortMark();
        ApplyFilter();
    }

    private void ListProjects_ItemActivate(object? sender, EventArgs e)
    {
        OpenSelected();
    }

    private void ListProjects_ColumnWidthChanging(object? sender, ColumnWidthChangingEventArgs e)
    {
        ColumnHeader column = listProjects.Columns[e.ColumnIndex];
        int minWidth = MinWidth(column);
        if ( e.NewWidth < minWidth )
        {
            e.Cancel = true;
            // Cancelling alone would leave the drag at the refused width, so the width is pinned
            // to the larger of the current width and the minimum; a column already narrower than
            // its minimum snaps up to it.
            e.NewWidth = Math.Max(column.Width, minWidth);
        }
    }
}
