/*
 * Shows a small fixed dialog with one masked text box; OK or Enter accepts, and Cancel or Escape
 * dismisses.
 */
using System.Drawing;
using System.Windows.Forms;

namespace privedex
{
    /// <summary>
    /// Asks for the card's PIN, masked.
    /// </summary>
    public class frmGetCardPIN : Form
    {
        private readonly TextBox _pin = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 32), Width = 256 };
        /// <summary>
        /// Stays null until the form has closed.
        /// </summary>
        private volatile string _password;

        public frmGetCardPIN()
        {
            Text = "ПИН-код карты";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 100);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 66) };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(193, 66) };
            Controls.AddRange(new Control[] { new Label { Text = "Введите ПИН-код карты:", Location = new Point(12, 10), AutoSize = true }, _pin, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            // Runs on FormClosed for either button, so Password holds whatever was typed even
            // after Cancel. Callers must check the DialogResult before using it.
            FormClosed += (sender, e) => _password = _pin.Text;
        }

        /// <summary>
        /// The PIN entered; kept when the dialog closes, so a worker thread can read it.
        /// </summary>
        public string Password
        {
            get { return _password; }
        }
    }
}
