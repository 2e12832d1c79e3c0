using System.Drawing;
using System.Windows.Forms;

namespace Drums4me.Forms;

partial class FrmTempo
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label labelTempo;
    private System.Windows.Forms.Label labelNote;
    private System.Windows.Forms.Button buttonTap;
    private System.Windows.Forms.Button buttonListen;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Timer timerListen;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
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
        labelTempo = new Label();
        labelNote = new Label();
        buttonTap = new Button();
        buttonListen = new Button();
        buttonOk = new Button();
        buttonCancel = new Button();
        timerListen = new System.Windows.Forms.Timer(components);
        SuspendLayout();
        // 
        // labelTempo
        // 
        labelTempo.Font = new Font("Segoe UI", 24F, FontStyle.Bold);
        labelTempo.Location = new Point(12, 12);
        labelTempo.Name = "labelTempo";
        labelTempo.Size = new Size(396, 52);
        labelTempo.TabIndex = 0;
        labelTempo.Text = "– BPM";
        labelTempo.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // labelNote
        // 
        labelNote.ForeColor = SystemColors.GrayText;
        labelNote.Location = new Point(12, 70);
        labelNote.Name = "labelNote";
        labelNote.Size = new Size(396, 44);
        labelNote.TabIndex = 1;
        labelNote.Text = "Tippe im Takt auf „Tippen“ oder die Leertaste, oder lass mithören, was der Computer gerade abspielt.";
        // 
        // buttonTap
        // 
        buttonTap.Location = new Point(12, 122);
        buttonTap.Name = "buttonTap";
        buttonTap.Size = new Size(116, 32);
        buttonTap.TabIndex = 2;
        buttonTap.Text = "Tippen";
        buttonTap.UseVisualStyleBackColor = true;
        buttonTap.Click += ButtonTap_Click;
        // 
        // buttonListen
        // 
        buttonListen.Location = new Point(134, 122);
        buttonListen.Name = "buttonListen";
        buttonListen.Size = new Size(150, 32);
        buttonListen.TabIndex = 3;
        buttonListen.Text = "Mithören";
        buttonListen.UseVisualStyleBackColor = true;
        buttonListen.Click += ButtonListen_Click;
        // 
        // buttonOk
        // 
        buttonOk.DialogResult = DialogResult.OK;
        buttonOk.Enabled = false;
        buttonOk.Location = new Point(196, 166);
        buttonOk.Name = "buttonOk";
        buttonOk.Size = new Size(116, 32);
        buttonOk.TabIndex = 4;
        buttonOk.Text = "Übernehmen";
        buttonOk.UseVisualStyleBackColor = true;
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(318, 166);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(90, 32);
        buttonCancel.TabIndex = 5;
        buttonCancel.Text = "Abbrechen";
        buttonCancel.UseVisualStyleBackColor = true;
        // 
        // timerListen
        // 
        timerListen.Interval = 500;
        timerListen.Tick += TimerListen_Tick;
        // 
        // FrmTempo
        // 
        AcceptButton = buttonOk;
        AutoScaleDimensions = new SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new Size(420, 210);
        Controls.Add(labelTempo);
        Controls.Add(labelNote);
        Controls.Add(buttonTap);
        Controls.Add(buttonListen);
        Controls.Add(buttonOk);
        Controls.Add(buttonCancel);
        Font = new Font("Segoe UI", 10F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FrmTempo";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Tempo ermitteln";
        FormClosed += FrmTempo_FormClosed;
        ResumeLayout(false);
    }

    #endregion
}
