// Stand-in for the Windows Forms TaskDialog (.NET 5 and later) and its page, buttons, icons,
// footnote and link event, which net48 and Mono lack. A small Form shows the icon, heading, text
// (links as LinkLabel links), the page's buttons and the footnote, and returns the button clicked.

using System.Text;
using System.Text.RegularExpressions;

namespace System.Windows.Forms
{
    public sealed class TaskDialogButton
    {
        public TaskDialogButton(string text, bool allowCloseDialog = true)
        {
            Text = text;
            AllowCloseDialog = allowCloseDialog;
        }

        /// <summary>A new OK button each time, as a button belongs to one page.</summary>
        public static TaskDialogButton OK => new("OK");

        public string Text { get; set; }

        /// <summary>False keeps the dialog open after the button's Click has run.</summary>
        public bool AllowCloseDialog { get; set; }

        public event EventHandler? Click;

        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public sealed class TaskDialogIcon
    {
        public static readonly TaskDialogIcon None = new((Icon?)null);
        public static readonly TaskDialogIcon Information = new(SystemIcons.Information);
        public static readonly TaskDialogIcon Warning = new(SystemIcons.Warning);
        public static readonly TaskDialogIcon Error = new(SystemIcons.Error);

        public TaskDialogIcon(Icon? icon) => Icon = icon;

        public Icon? Icon { get; }
    }

    public sealed class TaskDialogFootnote
    {
        public string? Text { get; set; }

        public static implicit operator TaskDialogFootnote(string text) => new() { Text = text };
    }

    public sealed class TaskDialogLinkClickedEventArgs : EventArgs
    {
        public TaskDialogLinkClickedEventArgs(string linkHref) => LinkHref = linkHref;

        public string LinkHref { get; }
    }

    public sealed class TaskDialogPage
    {
        public string? Caption { get; set; }
        public string? Heading { get; set; }
        public string? Text { get; set; }
        public TaskDialogIcon? Icon { get; set; }

        /// <summary>Escape and the window's close box close the dialog.</summary>
        public bool AllowCancel { get; set; }

        /// <summary>Shows <c>&lt;a href="…"&gt;…&lt;/a&gt;</c> in the text and footnote as links.</summary>
        public bool EnableLinks { get; set; }

        public List<TaskDialogButton> Buttons { get; } = [];

        /// <summary>The button Enter clicks; without one, the first button.</summary>
        public TaskDialogButton? DefaultButton { get; set; }

        public TaskDialogFootnote? Footnote { get; set; }

        public event EventHandler<TaskDialogLinkClickedEventArgs>? LinkClicked;

        internal void OnLinkClicked(string href) => LinkClicked?.Invoke(this, new TaskDialogLinkClickedEventArgs(href));
    }

    public static class TaskDialog
    {
        /// <summary>
        /// Shows the page modally and returns the button that closed it; closing through
        /// AllowCancel returns a Cancel button that is none of the page's.
        /// </summary>
        public static TaskDialogButton ShowDialog(IWin32Window owner, TaskDialogPage page)
        {
            using var form = new TaskDialogForm(page);
            form.ShowDialog(owner);
            return form.Result;
        }

        private sealed class TaskDialogForm : Form
        {
            private const int Margin12 = 12;
            private static readonly Regex Link = new("<a href=\"([^\"]*)\">(.*?)</a>", RegexOptions.Singleline);

            private readonly TaskDialogPage _page;
            private readonly Button? _defaultButton;

            public TaskDialogForm(TaskDialogPage page)
            {
                _page = page;
                Result = new TaskDialogButton("Cancel");
                Text = page.Caption ?? string.Empty;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = false;
                MaximizeBox = false;
                ShowIcon = false;
                ShowInTaskbar = false;
                ControlBox = page.AllowCancel;

                int left = Margin12;
                int top = Margin12;
                int width = 0;
                if (page.Icon?.Icon is { } icon)
                {
                    var picture = new PictureBox
                    {
                        Image = new Icon(icon, 32, 32).ToBitmap(),
                        SizeMode = PictureBoxSizeMode.Zoom,
                        Bounds = new Rectangle(Margin12, Margin12, 32, 32),
                    };
                    Controls.Add(picture);
                    left += 32 + Margin12;
                }

                if (!string.IsNullOrEmpty(page.Heading))
                {
                    var heading = new Label
                    {
                        AutoSize = true,
                        UseMnemonic = false,
                        Text = page.Heading,
                        Font = new Font(Font.FontFamily, Font.Size * 1.4f),
                        ForeColor = Color.FromArgb(0, 51, 153),
                        Location = new Point(left, top),
                    };
                    Controls.Add(heading);
                    top += heading.PreferredSize.Height + Margin12 / 2;
                    width = Math.Max(width, left + heading.PreferredSize.Width);
                }

                if (!string.IsNullOrEmpty(page.Text))
                {
                    var text = TextLabel(page.Text!);
                    text.Location = new Point(left, top);
                    Controls.Add(text);
                    top += text.PreferredSize.Height;
                    width = Math.Max(width, left + text.PreferredSize.Width);
                }
                top = Math.Max(top, Margin12 + 32) + Margin12;

                // The button bar: the page's buttons right-aligned on a strip of their own, the
                // footnote below it.
                var bar = new Panel { BackColor = SystemColors.Control, Left = 0, Top = top };
                var buttons = new List<Button>();
                // A page without buttons shows no button here, unlike the Windows task dialog,
                // which then shows an OK button.
                foreach (var pageButton in page.Buttons)
                {
                    var button = new Button { Text = pageButton.Text, AutoSize = true, UseMnemonic = false };
                    button.Size = new Size(Math.Max(88, button.PreferredSize.Width), Math.Max(26, button.PreferredSize.Height));
                    button.Click += (_, _) => Clicked(pageButton);
                    buttons.Add(button);
                    bar.Controls.Add(button);
                    if (pageButton == (page.DefaultButton ?? page.Buttons[0]))
                    {
                        AcceptButton = button;
                        _defaultButton = button;
                    }
                }
                int buttonsWidth = buttons.Sum(b => b.Width + Margin12 / 2) - Margin12 / 2;
                int barHeight = buttons.Count > 0 ? buttons.Max(b => b.Height) + 2 * Margin12 : 0;

                Control? footnote = null;
                if (!string.IsNullOrEmpty(page.Footnote?.Text))
                {
                    footnote = TextLabel(page.Footnote!.Text!);
                    width = Math.Max(width, Margin12 + footnote.PreferredSize.Width);
                }

                width = Math.Max(width, buttonsWidth + Margin12) + Margin12;
                width = Math.Max(width, 320);

                int x = width - Margin12;
                for (int i = buttons.Count - 1; i >= 0; i--)
                {
                    x -= buttons[i].Width;
                    buttons[i].Location = new Point(x, Margin12);
                    x -= Margin12 / 2;
                }
                if (footnote != null)
                {
                    var line = new Label { BorderStyle = BorderStyle.Fixed3D, Bounds = new Rectangle(0, barHeight, width, 2) };
                    footnote.Location = new Point(Margin12, barHeight + Margin12);
                    bar.Controls.Add(line);
                    bar.Controls.Add(footnote);
                    barHeight += footnote.PreferredSize.Height + 2 * Margin12;
                }
                bar.Size = new Size(width, barHeight);
                Controls.Add(bar);

                ClientSize = new Size(width, top + barHeight);
            }

            public TaskDialogButton Result { get; private set; }

            private void Clicked(TaskDialogButton button)
            {
                button.OnClick();
                if (!button.AllowCloseDialog)
                    return;
                Result = button;
                DialogResult = DialogResult.OK;
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                // Centred on a window near the screen's edge, the dialog is kept on the screen, as
                // Windows does.
                var area = Screen.FromControl(this).WorkingArea;
                Location = new Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)),
                    Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
                _defaultButton?.Focus();
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Escape && _page.AllowCancel)
                {
                    DialogResult = DialogResult.Cancel;
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            /// <summary>
            /// A label for text or footnote; with EnableLinks each <c>&lt;a href&gt;</c> becomes a
            /// link that raises the page's LinkClicked.
            /// </summary>
            private Label TextLabel(string text)
            {
                // Text is not wrapped: an AutoSize label is as wide as its longest line and the
                // dialog widens to fit it, unlike the Windows task dialog, which wraps long text
                // to its own width.
                if (!_page.EnableLinks || !Link.IsMatch(text))
                    return new Label { AutoSize = true, UseMnemonic = false, Text = text };

                var shown = new StringBuilder();
                var links = new List<(int Start, int Length, string Href)>();
                int last = 0;
                foreach (Match match in Link.Matches(text))
                {
                    shown.Append(text, last, match.Index - last);
                    links.Add((shown.Length, match.Groups[2].Length, match.Groups[1].Value));
                    shown.Append(match.Groups[2].Value);
                    last = match.Index + match.Length;
                }
                shown.Append(text, last, text.Length - last);

                var label = new LinkLabel { AutoSize = true, UseMnemonic = false, Text = shown.ToString() };
                label.Links.Clear();
                foreach (var (start, length, href) in links)
                    label.Links.Add(start, length, href);
                label.LinkClicked += (_, e) => _page.OnLinkClicked((string)e.Link.LinkData);
                return label;
            }
        }
    }
}
