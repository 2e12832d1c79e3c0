using System.Windows.Forms;

namespace Drums4me.Controls;

partial class ProjectBrowser
{
    private ContextMenuStrip projectMenu = null!;
    private ToolStripMenuItem menuOpen = null!;
    private ToolStripMenuItem menuEdit = null!;
    private ToolStripMenuItem menuShowInFolder = null!;
    private ToolStripSeparator menuSeparatorFile = null!;
    private ToolStripMenuItem menuRename = null!;
    private ToolStripMenuItem menuDuplicate = null!;
    private ToolStripMenuItem menuCopyPath = null!;
    private ToolStripSeparator menuSeparatorDelete = null!;
    private ToolStripMenuItem menuDelete = null!;
    private ToolStripSeparator menuSeparatorProperties = null!;
    private ToolStripMenuItem menuProperties = null!;
    private ListView listProjects = null!;
    private ColumnHeader columnName = null!, columnFolder = null!, columnModified = null!;
    private ColumnHeader columnTempo = null!, columnMeter = null!, columnKit = null!;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if ( disposing && ( components != null ) )
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectBrowser));
        listProjects = new ListView();
        columnName = new ColumnHeader();
        columnFolder = new ColumnHeader();
        columnModified = new ColumnHeader();
        columnTempo = new ColumnHeader();
        columnMeter = new ColumnHeader();
        columnKit = new ColumnHeader();
        projectMenu = new ContextMenuStrip(components);
        menuOpen = new ToolStripMenuItem();
        menuEdit = new ToolStripMenuItem();
        menuShowInFolder = new ToolStripMenuItem();
        menuSeparatorFile = new ToolStripSeparator();
        menuRename = new ToolStripMenuItem();
        menuDuplicate = new ToolStripMenuItem();
        menuCopyPath = new ToolStripMenuItem();
        menuSeparatorDelete = new ToolStripSeparator();
        menuDelete = new ToolStripMenuItem();
        menuSeparatorProperties = new ToolStripSeparator();
        menuProperties = new ToolStripMenuItem();
        projectMenu.SuspendLayout();
        SuspendLayout();
        // 
        // listProjects
        // 
        listProjects.AccessibleDescription = "Doppelklick oder Enter: Projekt öffnen. F2: umbenennen. Entf: in den Papierkorb. Alt+Eingabe: Eigenschaften. Strg+E: im Editor bearbeiten. Strg+Umschalt+C: Dateipfad kopieren. Rechtsklick: weitere Befehle. Klick auf einen Spaltenkopf: sortieren.";
        listProjects.BorderStyle = BorderStyle.None;
        listProjects.Columns.AddRange(new ColumnHeader[] { columnName, columnFolder, columnModified, columnTempo, columnMeter, columnKit });
        listProjects.ContextMenuStrip = projectMenu;
        listProjects.Dock = DockStyle.Fill;
        listProjects.FullRowSelect = true;
        listProjects.HideSelection = false;
        listProjects.LabelEdit = true;
        listProjects.Location = new System.Drawing.Point(0, 0);
        listProjects.MultiSelect = false;
        listProjects.Name = "listProjects";
        listProjects.ShowGroups = false;
        listProjects.Size = new System.Drawing.Size(1000, 500);
        listProjects.TabIndex = 0;
        listProjects.UseCompatibleStateImageBehavior = false;
        listProjects.View = View.Details;
        listProjects.AfterLabelEdit += ListProjects_AfterLabelEdit;
        listProjects.BeforeLabelEdit += ListProjects_BeforeLabelEdit;
        listProjects.ColumnClick += ListProjects_ColumnClick;
        listProjects.ItemActivate += ListProjects_ItemActivate;
        listProjects.ColumnWidthChanging += ListProjects_ColumnWidthChanging;
        listProjects.KeyDown += ListProjects_KeyDown;
        // 
        // projectMenu
        // 
        projectMenu.Items.AddRange(new ToolStripItem[] { menuOpen, menuEdit, menuShowInFolder, menuSeparatorFile, menuRename, menuDuplicate, menuCopyPath, menuSeparatorDelete, menuDelete, menuSeparatorProperties, menuProperties });
        projectMenu.Name = "projectMenu";
        projectMenu.Size = new System.Drawing.Size(261, 202);
        projectMenu.Opening += ProjectMenu_Opening;
        // 
        // menuOpen
        // 
        menuOpen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        menuOpen.Image = (System.Drawing.Image)resources.GetObject("menuOpen.Image");
        menuOpen.Name = "menuOpen";
        menuOpen.Size = new System.Drawing.Size(260, 22);
        menuOpen.Text = "Öffnen";
        menuOpen.Click += MenuOpen_Click;
        // 
        // menuEdit
        // 
        menuEdit.Image = (System.Drawing.Image)resources.GetObject("menuEdit.Image");
        menuEdit.Name = "menuEdit";
        menuEdit.ShortcutKeyDisplayString = "Strg+E";
        menuEdit.Size = new System.Drawing.Size(260, 22);
        menuEdit.Text = "In Editor bearbeiten";
        menuEdit.Click += MenuEdit_Click;
        // 
        // menuShowInFolder
        // 
        menuShowInFolder.Image = (System.Drawing.Image)resources.GetObject("menuShowInFolder.Image");
        menuShowInFolder.Name = "menuShowInFolder";
        menuShowInFolder.Size = new System.Drawing.Size(260, 22);
        menuShowInFolder.Text = "Im Ordner anzeigen";
        menuShowInFolder.Click += MenuShowInFolder_Click;
        // 
        // menuSeparatorFile
        // 
        menuSeparatorFile.Name = "menuSeparatorFile";
        menuSeparatorFile.Size = new System.Drawing.Size(257, 6);
        // 
        // menuRename
        // 
        menuRename.Image = (System.Drawing.Image)resources.GetObject("menuRename.Image");
        menuRename.Name = "menuRename";
        menuRename.ShortcutKeyDisplayString = "F2";
        menuRename.Size = new System.Drawing.Size(260, 22);
        menuRename.Text = "Umbenennen";
        menuRename.Click += MenuRename_Click;
        // 
        // menuDuplicate
        // 
        menuDuplicate.Image = (System.Drawing.Image)resources.GetObject("menuDuplicate.Image");
        menuDuplicate.Name = "menuDuplicate";
        menuDuplicate.Size = new System.Drawing.Size(260, 22);
        menuDuplicate.Text = "Duplizieren";
        menuDuplicate.Click += MenuDuplicate_Click;
        // 
        // menuCopyPath
        // 
        menuCopyPath.Image = (System.Drawing.Image)resources.GetObject("menuCopyPath.Image");
        menuCopyPath.Name = "menuCopyPath";
        menuCopyPath.ShortcutKeyDisplayString = "Strg+Umschalt+C";
        menuCopyPath.Size = new System.Drawing.Size(260, 22);
        menuCopyPath.Text = "Dateipfad kopieren";
        menuCopyPath.Click += MenuCopyPath_Click;
        // 
        // menuSeparatorDelete
        // 
        menuSeparatorDelete.Name = "menuSeparatorDelete";
        menuSeparatorDelete.Size = new System.Drawing.Size(257, 6);
        // 
        // menuDelete
        // 
        menuDelete.Image = (System.Drawing.Image)resources.GetObject("menuDelete.Image");
        menuDelete.Name = "menuDelete";
        menuDelete.ShortcutKeyDisplayString = "Entf";
        menuDelete.Size = new System.Drawing.Size(260, 22);
        menuDelete.Text = "Löschen";
        menuDelete.Click += MenuDelete_Click;
        // 
        // menuSeparatorProperties
        // 
        menuSeparatorProperties.Name = "menuSeparatorProperties";
        menuSeparatorProperties.Size = new System.Drawing.Size(257, 6);
        // 
        // menuProperties
        // 
        menuProperties.Image = (System.Drawing.Image)resources.GetObject("menuProperties.Image");
        menuProperties.Name = "menuProperties";
        menuProperties.ShortcutKeyDisplayString = "Alt+Eingabe";
        menuProperties.Size = new System.Drawing.Size(260, 22);
        menuProperties.Text = "Eigenschaften";
        menuProperties.Click += MenuProperties_Click;
        // 
        // columnName
        // 
        columnName.Text = "Name";
        columnName.Width = 400;
        // 
        // columnFolder
        // 
        columnFolder.Text = "Ordner";
        columnFolder.Width = 150;
        // 
        // columnModified
        // 
        columnModified.Text = "Geändert";
        columnModified.TextAlign = HorizontalAlignment.Right;
        columnModified.Width = 135;
        // 
        // columnTempo
        // 
        columnTempo.Text = "Tempo";
        columnTempo.TextAlign = HorizontalAlignment.Right;
        columnTempo.Width = 75;
        // 
        // columnMeter
        // 
        columnMeter.Text = "Taktart";
        columnMeter.Width = 130;
        // 
        // columnKit
        // 
        columnKit.Text = "Kit";
        columnKit.Width = 180;
        // 
        // ProjectBrowser
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(listProjects);
        Font = new System.Drawing.Font("Segoe UI", 10F);
        Name = "ProjectBrowser";
        Size = new System.Drawing.Size(1000, 500);
        projectMenu.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
