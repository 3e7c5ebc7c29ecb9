/*
 * Builds a modal error dialog in code, with a dark red message label, an OK button that Enter also
 * presses, and a read-only scrolling detail box that is added only when there is detail text. Both
 * ShowError overloads feed Show: the message overload repeats the message as detail only when
 * show_detail is set, and the exception overload always passes ex.ToString().
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace privedex
{
    /// <summary>
    /// Shows an error, modal to its owner: a message, or an exception with its detail.
    /// </summary>
    public static class NKMErrorWindow
    {
        public static void ShowError(IWin32Window owner, string message, string title, bool show_detail)
        {
            Show(owner, message, show_detail ? message : null, title);
        }

        public static void ShowError(IWin32Window owner, Exception ex, string title)
        {
            Show(owner, ex.Message, ex.ToString(), title);
        }

        private static void Show(IWin32Window owner, string message, string detail, string title)
        {
            using (var form = new Form())
            {
                form.Text = title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                // A height of 300 leaves room for the 170-pixel detail box, while 130 fits just
                // the message and the button.
                form.ClientSize = new Size(480, detail == null ? 130 : 300);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // Add order sets the docking. The button is added last, so it is docked first and
                // takes the bottom edge. The detail box sits above it, and the label, added first,
                // fills the rest.
                form.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(10), ForeColor = Color.DarkRed });
                if (detail != null)
                    form.Controls.Add(new TextBox { Text = detail, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Bottom, Height = 170 });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ShowDialog(owner);
            }
        }
    }
}
