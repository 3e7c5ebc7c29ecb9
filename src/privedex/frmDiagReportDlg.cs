/*
 * Builds rows of captions and text boxes from the Fields table, one row per string property of
 * NKMTestResults, and reads and writes those properties by reflection. The boxes are written back
 * into the caller's results object only when the dialog closes with OK, so Cancel leaves it
 * unchanged.
 */
using System.Drawing;
using System.Windows.Forms;

namespace privedex
{
    /// <summary>
    /// Edits the report fields that no diagnostic step fills; OK stores them in the results.
    /// </summary>
    public class frmDiagReportDlg : Form
    {
        /// <summary>
        /// Each entry is a property name, then its caption. A name that is not a string property of
        /// NKMTestResults makes the constructor throw, at GetValue on a null PropertyInfo or at the
        /// string cast.
        /// </summary>
        private static readonly string[][] Fields =
        {
            new[] { "FIO", "Ф.И.О." },
            new[] { "TachographModel", "Модель тахографа" },
            new[] { "TachographSerialNumber", "Серийный номер тахографа" },
            new[] { "LifeCycle", "Жизненный цикл" },
            new[] { "ExtSigns", "Внешние признаки" },
            new[] { "SWVersion", "Версия ПО" },
        };

        private readonly NKMTestResults _results;
        private readonly TextBox[] _boxes = new TextBox[Fields.Length];

        /// <summary>
        /// Because results is passed by ref, a null is replaced by a new object that the caller
        /// then holds and that the OK handler fills.
        /// </summary>
        public frmDiagReportDlg(ref NKMTestResults results)
        {
            if (results == null)
                results = new NKMTestResults();
            _results = results;
            Text = "Данные отчёта";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 40 + Fields.Length * 30);
            for (int i = 0; i < Fields.Length; i++)
            {
                Controls.Add(new Label { Text = Fields[i][1], Location = new Point(12, 14 + i * 30), AutoSize = true });
                // The box Name carries the property name, so the closing handler can write each
                // box back without an index table.
                _boxes[i] = new TextBox { Name = Fields[i][0], Location = new Point(200, 10 + i * 30), Width = 248,
                    Text = (string)typeof(NKMTestResults).GetProperty(Fields[i][0]).GetValue(results, null) };
                Controls.Add(_boxes[i]);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(292, ClientSize.Height - 32) };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(373, ClientSize.Height - 32) };
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosing += (sender, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    foreach (var box in _boxes)
                        typeof(NKMTestResults).GetProperty(box.Name).SetValue(_results, box.Text, null);
            };
        }
    }
}
