/*
 * Builds every message and question of the program as a Windows Forms TaskDialog page with the
 * application name as caption, so callers pass only an owner window and texts. The three plain
 * message methods share one private helper that adds a single OK button. The question methods
 * create their own buttons and map the button that ShowDialog returns back to a bool or
 * DialogResult by comparing references. The kit guide and about pages allow anchor links in their
 * texts and send clicks to one shared handler, and every method blocks until its modal dialog
 * closes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace Drums4me.Classes;

/// <summary>
/// Alle Meldungen und Rückfragen. Dadurch bleiben die Dialoge einheitlich und die Texte laufen
/// durch die Übersetzung.
/// </summary>
internal static class Dialogs
{
	/// <summary>
	/// These addresses are only wrapped in anchor markup inside texts of pages with EnableLinks
	/// set; Page_LinkClicked receives them as the href when clicked.
	/// </summary>
	private const string NAudioUrl = "https://naudio.github.io/NAudio/";
	private const string LicenseUrl = "https://www.gnu.org/licenses/gpl-3.0.html";
	private const string HydrogenKitsUrl = "https://github.com/hydrogen-music/hydrogen/tree/main/data/drumkits";

	/// <summary>
	/// Error, Warning and Info differ only in the icon; text defaults to empty, so a heading alone
	/// is enough.
	/// </summary>
	public static void Error(IWin32Window owner, string heading, string text = "")
		=> Show(owner, TaskDialogIcon.Error, heading, text);

	public static void Warning(IWin32Window owner, string heading, string text = "")
		=> Show(owner, TaskDialogIcon.Warning, heading, text);

	public static void Info(IWin32Window owner, string heading, string text = "")
		=> Show(owner, TaskDialogIcon.Information, heading, text);

	/// <summary>Fragt, ob die Änderungen gespeichert werden sollen.</summary>
	public static DialogResult AskSaveChanges(IWin32Window owner, string projectName, IReadOnlyList<string> changes)
	{
		// The buttons are kept in locals because ShowDialog returns the clicked button instance,
		// and the result is recognised by comparing against these exact references.
		var save = new TaskDialogButton(Lng.T("Speichern"), allowCloseDialog: true);
		var noSave = new TaskDialogButton(Lng.T("Nicht speichern"), allowCloseDialog: true);
		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = Lng.T("Möchtest du die Änderungen speichern?"),
			Text = ProjectChanges.Summarize(projectName, changes),
			AllowCancel = true,
		};
		page.Buttons.Add(save);
		page.Buttons.Add(noSave);
		page.Buttons.Add(CancelButton());
		// Enter triggers Save, since it is the default button.
		page.DefaultButton = save;

		var result = TaskDialog.ShowDialog(owner, page);
		// Save maps to Yes and Don't save to No. Any other result, including the cancel button and
		// closing with Esc (AllowCancel), maps to Cancel.
		if (result == save)
			return DialogResult.Yes;
		return result == noSave ? DialogResult.No : DialogResult.Cancel;
	}

	/// <summary>Rückfrage, bevor das Programm neu startet.</summary>
	public static bool AskRestart(IWin32Window owner, string reason, string? language = null)
	{
		// Die Rückfrage erscheint vor dem Neustart, also noch in der alten Sprache. Die aufrufende
		// Stelle nennt die neue, damit die Frage zu dem passt, was danach gilt.
		bool english = (language ?? Lng.CultureCode) == "en";
		// Picks between the two literal texts by language code, so the question is not limited to
		// the current language: passing "en" while the current culture is German gives "Restart
		// now" and "Later". Any code other than "en" gives the German texts.
		string Text(string german, string en) => english ? en : german;
		var restart = new TaskDialogButton(Text("Jetzt neu starten", "Restart now"), allowCloseDialog: true);
		var later = new TaskDialogButton(Text("Später", "Later"), allowCloseDialog: true);
		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = Text(Program.AppName + " jetzt neu starten?",
				"Restart " + Program.AppName + " now?"),
			Text = reason,
			Icon = TaskDialogIcon.Information,
			AllowCancel = true,
		};
		page.Buttons.Add(restart);
		page.Buttons.Add(later);
		page.DefaultButton = restart;

		// Only the restart button yields true; Later, Esc or closing the window yield false.
		return TaskDialog.ShowDialog(owner, page) == restart;
	}

	/// <summary>Rückfrage, bevor ein Projekt in den Papierkorb wandert.</summary>
	public static bool AskMoveToRecycleBin(IWin32Window owner, string projectName, bool isOpen)
	{
		var recycle = new TaskDialogButton(Lng.T("In den Papierkorb"), allowCloseDialog: true);
		// For an open project a second paragraph follows after a blank line; otherwise the text is
		// the first sentence alone.
		string text = Lng.T("Von dort kannst du das Projekt wiederherstellen.")
			+ (isOpen ? "\n\n" + Lng.T("Es ist gerade geöffnet und bleibt es, bis du es schließt. Speichern legt dann eine neue Datei an.")
				: string.Empty);

		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = string.Format(Lng.T("„{0}“ in den Papierkorb verschieben?"), projectName),
			Text = text,
			AllowCancel = true,
		};
		page.Buttons.Add(recycle);
		page.Buttons.Add(CancelButton());
		page.DefaultButton = recycle;

		// True only for the recycle button; the cancel button and closing give false.
		return TaskDialog.ShowDialog(owner, page) == recycle;
	}

	/// <summary>Anleitung für eigene Kits.</summary>
	public static void ShowKitGuide(IWin32Window owner, string kitFolder, bool noKitsFound = false)
	{
		// The object initializer runs after the constructor and sets AllowCloseDialog back to
		// false. As a result, clicking "Ordner öffnen" runs only the Click handler and the guide
		// stays open.
		var open = new TaskDialogButton(Lng.T("Ordner öffnen"), allowCloseDialog: true)
		{
			AllowCloseDialog = false,
		};
		open.Click += (_, _) =>
		{
			try
			{
				// The folder is created first so there is something to open even before any own
				// kit exists; an existing folder is left as it is. Failures of the listed types
				// are swallowed, and the button then has no visible effect.
				Directory.CreateDirectory(kitFolder);
				// UseShellExecute has to be true so the shell opens the folder path instead of
				// trying to start it as a program.
				Process.Start(new ProcessStartInfo(kitFolder) { UseShellExecute = true });
			}
			catch (Exception ex) when (ex is Win32Exception or IOException or UnauthorizedAccessException) { }
		};

		var close = new TaskDialogButton(Lng.T("Schließen"), allowCloseDialog: true);

		// With noKitsFound the heading changes and an extra sentence plus a blank line comes
		// before the guide. The kit folder path is inserted at {0} of the guide text.
		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = noKitsFound
				? Lng.T("Es wurden keine Kits gefunden.")
				: Lng.T("So legst du eigene Kits an"),
			Text =
				(noKitsFound ? Lng.T("Installiere ein Kit-Paket oder lege ein eigenes Kit an.") + "\n\n" : string.Empty)
				+ string.Format(Lng.T("KitGuide",
					"Ein Kit ist ein Ordner mit bis zu acht WAV-Dateien, eine Datei je Spur. Lege ihn im Ordner\n" +
					"für eigene Kits an:\n{0}\n" +
					"Klicke danach auf der Karte Einstellungen auf „Kits neu einlesen“.\n\n" +
					"Reihenfolge und Namen\n" +
					"‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾\n" +
					"Die Spuren folgen dem Alphabet der Dateinamen. Mit einer Zahl am Anfang legst du die\n" +
					"Reihenfolge fest, etwa „1 Crash.wav“. Die Zahl wird nicht angezeigt, der Rest des Namens wird\n" +
					"zum Spurnamen. Dasselbe gilt für die Ordnernamen der Kits.\n" +
					"Bei eigenen Kits kannst du eine Spur später noch umbenennen (Rechtsklick auf Namen im Raster).\n\n" +
					"Empfohlene Belegung\n" +
					"‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾\n" +
					"Damit ein Pattern nach einem Kit-Wechsel passt, sind alle mitgelieferten Kits so aufgebaut:\n" +
					"1 Becken, 2 bis 4 Toms oder Percussion, 5 offene Hi-Hat, 6 geschlossene Hi-Hat, 7 Snare, 8 Kick.\n\n" +
					"Klänge aufbereiten\n" +
					"‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾\n" +
					"Abtastrate und Bittiefe sind beliebig, " + Program.AppName + " rechnet selbst um und mischt Stereo zu Mono.\n" +
					"Schneide Stille am Anfang ab, sonst kommt der Schlag zu spät. Kürze lange Ausklänge von Becken.\n" +
					"Eine offene Hi-Hat stoppt " + Program.AppName + " selbst, sobald ein anderer Hi-Hat-Schlag folgt. Dafür müssen\n" +
					"die Spurnamen passen, etwa „Hat Open“ und „Hat Closed“ oder „Hi-Hat offen“ und „Hi-Hat“.\n\n" +
					"Mehrere Kits ordnen\n" +
					"‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾‾\n" +
					"Ein Ordner ohne eigene WAV-Dateien, aber mit Kit-Ordnern, ergibt eine sog. Kits-Sammlung."), kitFolder),
			Icon = TaskDialogIcon.None,
			EnableLinks = true,
			AllowCancel = true,
		};
		page.Buttons.Add(open);
		page.Buttons.Add(close);
		// Close is the default, so Enter dismisses the guide rather than opening the folder.
		page.DefaultButton = close;
		page.Footnote = new TaskDialogFootnote
		{
			Text = string.Format(Lng.T("Freie Klänge gibt es zum Beispiel bei {0}. Achte vor einer Weitergabe auf die Lizenz."),
				$"<a href=\"{HydrogenKitsUrl}\">Hydrogen</a>"),
		};
		// Without this subscription the anchors in the footnote would be shown but would do
		// nothing when clicked.
		page.LinkClicked += Page_LinkClicked;
		TaskDialog.ShowDialog(owner, page);
	}

	/// <summary>Über-Dialog mit Version, Lizenz und verwendeten Bibliotheken.</summary>
	public static void ShowAbout(Form owner)
	{
		string? version = Assembly.GetExecutingAssembly().GetName().Version?.ToString(3);
		string copyright = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;

		var page = new TaskDialogPage
		{
			Caption = string.Format(Lng.T("Über {0}"), Program.AppName),
			Heading = Program.AppName + " " + version,
			Text = Lng.T("Step-Sequencer und Metronom") + "\n\n"
				+ copyright + "\n\n"
				+ string.Format(Lng.T("Freie Software unter der {0}."), $"<a href=\"{LicenseUrl}\">GNU General Public License, v3</a>") + "\n"
				+ Lng.T("AboutTerms", "Du darfst das Programm unter deren Bedingungen weiter-\ngeben und ändern. Es kommt ohne jede Gewährleistung.") + "\n\n"
				+ string.Format(Lng.T("Verwendet {0} von Mark Heath et al. (MIT-Lizenz)."), $"<a href=\"{NAudioUrl}\">NAudio</a>"),
			Icon = owner.Icon != null ? new TaskDialogIcon(owner.Icon) : TaskDialogIcon.Information,
			EnableLinks = true,
			AllowCancel = true,
			Footnote = new TaskDialogFootnote
			{
				Text = "              " + Lng.T("Die Kits gehören nicht zum Programm.") + "\n"
					+ "              " + Lng.T("Die Rechte liegen bei ihren Urhebern."),
			},
		};
		// The page asks nothing, so the result of ShowDialog is ignored.
		page.Buttons.Add(TaskDialogButton.OK);
		page.LinkClicked += Page_LinkClicked;

		TaskDialog.ShowDialog(owner, page);
	}

	/// <summary>
	/// Alle Tastenkombinationen auf einer Seite.
	/// </summary>
	public static void ShowShortcuts(Form owner)
	{
		// As a raw string literal, the indentation before the closing quotes is removed from every
		// line. The footnote string is turned into a TaskDialogFootnote by implicit conversion.
		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = Lng.T("Tastenkombinationen"),
			Text = Lng.T("Shortcuts", """
				Wiedergabe und Tempo
				Leertaste: Start und Stopp
				Plus, Minus: Tempo um 1 BPM
				Strg+Plus, Strg+Minus: Tempo um 5 BPM
				Alt+Plus, Alt+Minus: Lautstärke um 5 %

				Befehle
				Strg+N: Neu
				Strg+O oder Alt+D: Karte Datei, Esc: zurück zur Karte Start
				Strg+F: Projekte suchen
				In der Projektliste: F2 umbenennen, Entf in den Papierkorb, Alt+Eingabe Eigenschaften,
				Strg+E im Editor bearbeiten, Strg+Umschalt+C Dateipfad kopieren
				Strg+S: Speichern
				Strg+Umschalt+S: Speichern unter
				Strg+Z: Rückgängig
				Strg+Y: Wiederholen
				Strg+Entf: Pattern leeren
				Strg+C, Strg+V: markierte Zählzeit kopieren und einfügen, sonst das Pattern
				Strg+T: Tempo ermitteln (tippen oder mithören)
				Strg+Komma: Karte Einstellungen
				F1: diese Übersicht

				Maus im Raster
				Rechtsklick auf einen Schritt: Stärke wechseln (normal, betont, leise)
				Klick auf die Zahl einer Zählzeit: markieren, Ziehen auf eine andere: kopieren
				Strg + Klick auf einen Spurschalter: Nur diese Spur spielt
				Klick auf einen Spurnamen: Klang anhören
				Rechtsklick auf einen Spurnamen: weitere Möglichkeiten
				Strg + Ziehen an Volume oder Pitch: alle Spuren gemeinsam
				Doppelklick auf einen Regler: Standardwert
				Strg + Doppelklick auf Volume oder Pitch: Standardwert für alle Spuren
				"""),
			Icon = owner.Icon != null ? new TaskDialogIcon(owner.Icon) : TaskDialogIcon.Information,
			AllowCancel = true,
			Footnote = Lng.T("Beim Schreiben im Abfolge-Feld und in der Suche gehören Leertaste, Plus und Minus dem Text."),
		};
		page.Buttons.Add(TaskDialogButton.OK);

		TaskDialog.ShowDialog(owner, page);
	}

	/// <summary>
	/// Each call returns a new button without a Click handler. Pressing it closes the dialog, and
	/// the callers recognise it only by it being none of their own buttons.
	/// </summary>
	private static TaskDialogButton CancelButton() => new(Lng.T("Abbrechen"), allowCloseDialog: true);

	/// <summary>
	/// AllowCancel lets Esc or the close box end these messages just like OK does.
	/// </summary>
	private static void Show(IWin32Window owner, TaskDialogIcon icon, string heading, string text)
	{
		var page = new TaskDialogPage
		{
			Caption = Program.AppName,
			Heading = heading,
			Text = text,
			Icon = icon,
			AllowCancel = true,
		};
		page.Buttons.Add(TaskDialogButton.OK);
		TaskDialog.ShowDialog(owner, page);
	}

	private static void Page_LinkClicked(object? sender, TaskDialogLinkClickedEventArgs e)
	{
		try
		{
			// LinkHref is the href of the clicked anchor, and shell execution opens it with the
			// default handler. Win32Exception and InvalidOperationException are swallowed, so a
			// link that cannot be opened does nothing.
			Process.Start(new ProcessStartInfo(e.LinkHref) { UseShellExecute = true });
		}
		catch (Exception ex) when (ex is Win32Exception or InvalidOperationException) { }
	}
}
