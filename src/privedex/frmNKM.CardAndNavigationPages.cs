/*
 * Handles two pages of the main form. The card diagnostic runs on a background thread and posts
 * its four result rows back through SetPropertyValueSafe. The navigation test keeps a true point,
 * the collected points and the page values, which can be saved to XML, loaded back and plotted on
 * NavigationMapForm. The card worker writes _card_results for the rest of the form. The navigation
 * handlers share _coords, _nav_true_value and _nav_test_started.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using QuanoVex;
using SmartCard.PCSC.Native;

namespace privedex
{
    public partial class frmNKM : Form
    {
        /// <summary>
        /// Used both on screen and by DiagnoseCard, so a failed read shows the same text in the
        /// rows and in the report.
        /// </summary>
        private const string NotRead = "Карта не прочитана: неверный ПИН-код или ошибка чтения";
        private static readonly string[] CardTypes = { "Карта водителя", "Карта мастерской", "Карта контролёра", "Карта предприятия" };

        /// <summary>
        /// Card diagnostic: finds a card of any type, asks its PIN, reads it with GetIsCardValid
        /// and fills the rows for its type, validity, certificates and files, and _card_results.
        /// </summary>
        private void OnButton_DiagnoseCard_Click(object sender, EventArgs e)
        {
            // Row 0 is the card type, 1 validity, 2 certificates and 3 file structure; each label
            // pairs with the picture box at the same index, whose back colour shows the verdict.
            var rows = new[] { labelInfo7, labelInfo8, labelInfo9, labelInfo10 };
            var boxes = new[] { stiBox7, stiBox8, stiBox9, stiBox10 };
            Action<int, string, Color> show = (row, text, color) => this.SetPropertyValueSafe(() =>
            {
                rows[row].Text = text;
                boxes[row].BackColor = color;
            });
            for (int i = 0; i < rows.Length; i++)
                show(i, "...", Color.Transparent);
            // Stays disabled for the whole run and is re-enabled in the finally block, so a second
            // click cannot start another reader thread meanwhile.
            button6.Enabled = false;
            var thread = new Thread(() =>
            {
                var mngr = new PCSCReadersManager();
                NKMCard card = null;
                try
                {
                    card = SmartCardHelper.FindCard(this, ref mngr, this, 0, false, "", false);
                    if (card == null)
                    {
                        show(0, "Карта не найдена!", Color.Yellow);
                        return;
                    }
                    var get_pin = new frmGetCardPIN();
                    // The PIN dialog is shown through GetPropertyValueSafe with this form as
                    // owner, and the worker goes on only when it returns OK.
                    if (this.GetPropertyValueSafe(() => get_pin.ShowDialog(this)) != DialogResult.OK)
                    {
                        show(0, "Операция отменена!", Color.Yellow);
                        return;
                    }
                    // The PIN is passed as a delegate, so it is read from the closed dialog only
                    // when GetIsCardValid calls it.
                    bool valid = SmartCardHelper.GetIsCardValid(card.Card, ref card, 0, false, () => get_pin.Password);
                    // The results are stored even when the read failed, so the report carries the
                    // not-read texts.
                    _card_results = DiagnoseCard(card, valid);
                    bool typeKnown = CardTypeName(card.CardType) != null;
                    // A known type shows its name in green. An unknown byte, for example 7, shows
                    // "Неизвестный тип карты: 7" in red.
                    show(0, typeKnown ? _card_results.CardType : _card_results.CardTypeResult, typeKnown ? Color.Lime : Color.Red);
                    // Without a valid read, the other three rows only show NotRead in red;
                    // validity, the certificate chain and the files are not checked.
                    if (!valid)
                    {
                        for (int i = 1; i < rows.Length; i++)
                            show(i, NotRead, Color.Red);
                        return;
                    }
                    show(1, _card_results.Validity, GetValidityError(card) == null ? Color.Lime : Color.Red);
                    bool chain = IsIssuedBy(card.Certificate, card.CACertificate);
                    show(2, chain ? "Норма" : "Цепочка сертификатов нарушена", chain ? Color.Lime : Color.Red);
                    show(3, _card_results.FileStructure, Color.Lime);
                }
                catch (Exception ex)
                {
                    show(0, ex.Message, Color.Red);
                    // The row gets the message at once from the worker thread, while the full
                    // error dialog is posted to the UI thread with BeginInvoke.
                    BeginInvoke((Action)(() => ReportError(ex, "Диагностика карты")));
                }
                finally
                {
                    // Runs on every exit, including the early returns for no card or a cancelled
                    // PIN, so the card is unpowered, the reader context released and button6
                    // restored.
                    if (card != null)
                        card.Disconnect();
                    mngr.ReleaseContext();
                    this.SetPropertyValueSafe(() => button6.Enabled = true);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Builds the report record from whatever the card holds, checking each certificate and the
        /// identification for null so that a card that was not read still yields a record.
        /// </summary>
        private static CardTestResults DiagnoseCard(NKMCard card, bool valid)
        {
            string typeName = CardTypeName(card.CardType);
            // Validity takes NotRead first, then any text from GetValidityError, and only when
            // that is null the valid-until date formatted as dd.MM.yyyy.
            return new CardTestResults
            {
                ReportDate = DateTime.Now,
                SerialNumber = card.EF_Identification != null ? card.EF_Identification[1, 16].ToString(Encoding.ASCII) : null,
                CardType = typeName ?? card.CardType.ToString(),
                CardTypeResult = typeName != null ? "Норма" : "Неизвестный тип карты: " + card.CardType,
                ValidFrom = card.ValidFrom,
                ValidTo = card.ValidTo,
                Validity = !valid ? NotRead : GetValidityError(card) ?? "Действительна до " + card.ValidTo.ToString("dd.MM.yyyy"),
                RootCertificate = card.CACertificate != null ? card.CACertificate.Subject : null,
                RootCertificateSN = card.CACertificate != null ? card.CACertificate.SerialNumber : null,
                CardCertificate = card.Certificate != null ? card.Certificate.Subject : null,
                CardCertificateSN = card.Certificate != null ? card.Certificate.SerialNumber : null,
                FileStructure = valid ? "Норма" : NotRead,
                DriverActivityData = card.DriverActivityData,
            };
        }

        /// <summary>
        /// The name of card type 1 to 4; null for any other.
        /// </summary>
        private static string CardTypeName(byte type)
        {
            // Type 2 gives CardTypes[1], the workshop name; 0 or 5 give null.
            return type >= 1 && type <= CardTypes.Length ? CardTypes[type - 1] : null;
        }

        private void OnButton_StartNavAnalization(object sender, EventArgs e)
        {
            // The true point is rebuilt from the page before the device check, so it is current
            // even when the test does not start.
            SetTrueValue();
            if (SelectedDevice == null)
            {
                ReportError("Устройство сопряжения не найдено.", "Тестирование навигационного приемника");
                return;
            }
            NavigationTest();
        }

        /// <summary>
        /// The true point of the navigation test, from the numbers on its page.
        /// </summary>
        private void SetTrueValue()
        {
            // Transform runs only after B, L and H are all set; NavigationMapForm plots from the
            // point's x and y.
            _nav_true_value = new Coord
            {
                B = Convert.ToDouble(numTrueB.Value),
                L = Convert.ToDouble(numTrueL.Value),
                H = Convert.ToDouble(numTrueH.Value)
            };
            _nav_true_value.Transform();
        }

        private void OnButton_StopNavAnalization(object sender, EventArgs e)
        {
            _nav_test_started = false;
        }

        /// <summary>
        /// Writes the points and the texts and values of both pages of the navigation test to XML.
        /// </summary>
        private void OnButton_SaveNavReport(object sender, EventArgs e)
        {
            if (_save_nav_report.ShowDialog(this) != DialogResult.OK)
                return;
            // Points store only B, L and H, and their x and y are rebuilt by Transform on load.
            // Control values are keyed by control Name, so renaming a control stops earlier files
            // from loading into it.
            var root = new XElement("NavigationReport",
                new XElement("Points", _coords.Select(c => new XElement("Point",
                    new XAttribute("B", c.B), new XAttribute("L", c.L), new XAttribute("H", c.H)))),
                new XElement("Controls", NavReportControls().Select(c => new XElement("Control",
                    new XAttribute("Name", c.Name), new XAttribute("Value", ControlValue(c))))));
            try
            {
                root.Save(_save_nav_report.FileName);
            }
            catch (Exception ex)
            {
                ReportError(ex, "Сохранение результатов");
            }
        }

        /// <summary>
        /// Reads a file written by "Сохранить" back into both pages and the point list.
        /// </summary>
        private void OnButton_OpenNavReport(object sender, EventArgs e)
        {
            if (_open_nav_report.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                var root = XElement.Load(_open_nav_report.FileName);
                if (root.Name != "NavigationReport" || root.Element("Points") == null || root.Element("Controls") == null)
                    throw new FormatException("Файл не содержит результатов тестирования навигационного приемника.");
                var coords = root.Element("Points").Elements("Point").Select(p => new Coord
                {
                    B = (double)p.Attribute("B"),
                    L = (double)p.Attribute("L"),
                    H = (double)p.Attribute("H")
                }).ToList();
                // ToDictionary throws on a repeated Name, which the catch reports. Controls
                // missing from the file keep their current values.
                var values = root.Element("Controls").Elements("Control").ToDictionary(c => (string)c.Attribute("Name"), c => (string)c.Attribute("Value"));
                foreach (var control in NavReportControls().Where(c => values.ContainsKey(c.Name)))
                    SetControlValue(control, values[control.Name]);
                // Points are transformed and the true point is rebuilt from the numbers just
                // loaded, so the map compares like with like. _coords is replaced only after every
                // earlier step has succeeded.
                coords.ForEach(c => c.Transform());
                _coords = coords;
                SetTrueValue();
                _btn_nav_save.Enabled = _btn_map.Enabled = true;
            }
            catch (Exception ex)
            {
                ReportError(ex, "Загрузка результатов");
            }
        }

        private void OnButton_ShowMap_Click(object sender, EventArgs e)
        {
            // NavigationMapForm takes Max over the points, which throws on an empty list, so an
            // empty list is stopped here.
            if (_coords.Count == 0)
            {
                ReportMessage("Нет точек для отображения.", "Карта");
                return;
            }
            using (var map = new NavigationMapForm(_coords, _nav_true_value))
                map.ShowDialog(this);
        }

        /// <summary>
        /// The labels, numbers and check box of both pages, less the fixed captions.
        /// </summary>
        private Control[] NavReportControls()
        {
            // Captions are told apart by name: a Label whose Name starts with "label" is fixed
            // text and is skipped, while the txt, mid, delta, sigma and _res labels hold values.
            return new[] { tableLayoutPanel2, tableLayoutPanel1 }
                .SelectMany(panel => panel.Controls.Cast<Control>())
                .Where(c => c is NumericUpDown || c is CheckBox || (c is Label && !c.Name.StartsWith("label")))
                .ToArray();
        }

        private static string ControlValue(Control control)
        {
            // Numbers are written with the invariant culture, so a file saved under one locale
            // reads back under another, because SetControlValue parses the same way.
            if (control is NumericUpDown)
                return ((NumericUpDown)control).Value.ToString(CultureInfo.InvariantCulture);
            if (control is CheckBox)
                return ((CheckBox)control).Checked.ToString();
            return control.Text;
        }

        private static void SetControlValue(Control control, string value)
        {
            // A value outside the box's Minimum and Maximum, or text that is not a number or a
            // bool, throws here and is reported by the caller's catch.
            if (control is NumericUpDown)
                ((NumericUpDown)control).Value = decimal.Parse(value, CultureInfo.InvariantCulture);
            else if (control is CheckBox)
                ((CheckBox)control).Checked = bool.Parse(value);
            else
                control.Text = value;
        }
    }
}
