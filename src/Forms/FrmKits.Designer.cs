namespace Drums4me.Forms
{
    public partial class FrmKits
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelHint;
        private System.Windows.Forms.Button buttonOpenFolder;
        private System.Windows.Forms.ListView listKits;
        private System.Windows.Forms.ColumnHeader columnKit;
        private System.Windows.Forms.ColumnHeader columnCollection;
        private System.Windows.Forms.ColumnHeader columnTracks;
        private System.Windows.Forms.Button buttonAll;
        private System.Windows.Forms.Button buttonNone;
        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.LinkLabel linkKitGuide;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKits));
            this.labelHint = new System.Windows.Forms.Label();
            this.buttonOpenFolder = new System.Windows.Forms.Button();
            this.listKits = new System.Windows.Forms.ListView();
            this.columnKit = new System.Windows.Forms.ColumnHeader();
            this.columnCollection = new System.Windows.Forms.ColumnHeader();
            this.columnTracks = new System.Windows.Forms.ColumnHeader();
            this.buttonAll = new System.Windows.Forms.Button();
            this.buttonNone = new System.Windows.Forms.Button();
            this.labelCount = new System.Windows.Forms.Label();
            this.linkKitGuide = new System.Windows.Forms.LinkLabel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            //
            // labelHint
            //
            this.labelHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHint.Location = new System.Drawing.Point(12, 10);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(460, 40);
            this.labelHint.TabIndex = 0;
            this.labelHint.Text = "Nur angehakte Kits erscheinen in der Auswahl auf der Start-Registerkarte.\r\nProjek" +
    "te mit einem ausgeblendeten Kit klingen weiterhin wie gewohnt.";
            //
            // buttonOpenFolder
            //
            this.buttonOpenFolder.AccessibleDescription = "Öffnet den Ordner des markierten Kits, etwa um Klänge auszutauschen.";
            this.buttonOpenFolder.AccessibleName = "Ordner des Kits öffnen";
            this.buttonOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenFolder.Enabled = false;
            this.buttonOpenFolder.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenFolder.Image")));
            this.buttonOpenFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOpenFolder.Location = new System.Drawing.Point(478, 12);
            this.buttonOpenFolder.Name = "buttonOpenFolder";
            this.buttonOpenFolder.Size = new System.Drawing.Size(290, 29);
            this.buttonOpenFolder.TabIndex = 2;
            this.buttonOpenFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTip.SetToolTip(this.buttonOpenFolder, "Ordner des markierten Kits öffnen");
            this.buttonOpenFolder.UseVisualStyleBackColor = true;
            this.buttonOpenFolder.SizeChanged += new System.EventHandler(this.ButtonOpenFolder_SizeChanged);
            this.buttonOpenFolder.Click += new System.EventHandler(this.ButtonOpenFolder_Click);
            //
            // listKits
            //
            this.listKits.AccessibleDescription = "Haken: Das Kit erscheint in der Auswahl. Leertaste oder Doppelklick schaltet den " +
    "Haken um.";
            this.listKits.AccessibleName = "Kits";
            this.listKits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listKits.CheckBoxes = true;
            this.listKits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnKit,
            this.columnCollection,
            this.columnTracks});
            this.listKits.FullRowSelect = true;
            this.listKits.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listKits.Location = new System.Drawing.Point(12, 56);
            this.listKits.MultiSelect = false;
            this.listKits.Name = "listKits";
            this.listKits.ShowGroups = false;
            this.listKits.ShowItemToolTips = true;
            this.listKits.Size = new System.Drawing.Size(756, 410);
            this.listKits.TabIndex = 1;
            this.listKits.UseCompatibleStateImageBehavior = false;
            this.listKits.View = System.Windows.Forms.View.Details;
            this.listKits.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ListKits_ItemChecked);
            this.listKits.SelectedIndexChanged += new System.EventHandler(this.ListKits_SelectedIndexChanged);
            //
            // columnKit
            //
            this.columnKit.Text = "Kit";
            this.columnKit.Width = 130;
            //
            // columnCollection
            //
            this.columnCollection.Text = "Sammlung";
            this.columnCollection.Width = 100;
            //
            // columnTracks
            //
            this.columnTracks.Text = "Klänge";
            this.columnTracks.Width = 495;
            //
            // buttonAll
            //
            this.buttonAll.AccessibleDescription = "Hakt alle Kits an.";
            this.buttonAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAll.Location = new System.Drawing.Point(12, 476);
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Size = new System.Drawing.Size(80, 29);
            this.buttonAll.TabIndex = 3;
            this.buttonAll.Text = "Alle";
            this.buttonAll.UseVisualStyleBackColor = true;
            this.buttonAll.Click += new System.EventHandler(this.ButtonAll_Click);
            //
            // buttonNone
            //
            this.buttonNone.AccessibleDescription = "Entfernt alle Haken, damit du danach nur die gewünschten Kits anhakst.";
            this.buttonNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNone.Location = new System.Drawing.Point(98, 476);
            this.buttonNone.Name = "buttonNone";
            this.buttonNone.Size = new System.Drawing.Size(80, 29);
            this.buttonNone.TabIndex = 4;
            this.buttonNone.Text = "Keine";
            this.buttonNone.UseVisualStyleBackColor = true;
            this.buttonNone.Click += new System.EventHandler(this.ButtonNone_Click);
            //
            // labelCount
            //
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelCount.Location = new System.Drawing.Point(190, 476);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(240, 29);
            this.labelCount.TabIndex = 5;
            this.labelCount.Text = "0 von 0 ausgewählt";
            this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // linkKitGuide
            //
            this.linkKitGuide.AccessibleDescription = "Erklärt, wie du eigene Kits anlegst und ihre Klänge aufbereitest.";
            this.linkKitGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkKitGuide.Location = new System.Drawing.Point(436, 476);
            this.linkKitGuide.Name = "linkKitGuide";
            this.linkKitGuide.Size = new System.Drawing.Size(150, 29);
            this.linkKitGuide.TabIndex = 6;
            this.linkKitGuide.TabStop = true;
            this.linkKitGuide.Text = "Eigene Kits anlegen…";
            this.linkKitGuide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkKitGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkKitGuide_LinkClicked);
            //
            // buttonOk
            //
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(592, 476);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(85, 29);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(683, 476);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 29);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // FrmKits
            //
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(780, 517);
            this.Controls.Add(this.labelHint);
            this.Controls.Add(this.buttonOpenFolder);
            this.Controls.Add(this.listKits);
            this.Controls.Add(this.buttonAll);
            this.Controls.Add(this.buttonNone);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.linkKitGuide);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 360);
            this.Name = "FrmKits";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kits auswählen";
            this.ResumeLayout(false);
        }
    }
}
