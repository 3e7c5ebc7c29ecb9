/*
 * Exports the NKM module and card diagnostic results to PDF, and shows errors, warnings, questions
 * and messages in dialogs owned by this form. Both save handlers suggest a file name from the
 * results' serial number, ask for a path through the shared _save_pdf dialog, then build a
 * ReportViewer over a one-item list and export it. The NKM path first lets the user edit the
 * results in frmDiagReportDlg and stops unless that dialog returns OK. The card path creates empty
 * results only after a path is chosen. Dispose releases the designer component container before
 * the base form.
 */
using QuanoVex;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace privedex
{
    public partial class frmNKM
        : Form
    {
        private void OnButton_SaveNCMReport_AsPDF(object sender, EventArgs e)
        {
            // Creates empty results so the edit dialog always receives an object, even before any
            // NKM test has filled one.
            if (_nkm_results == null)
                _nkm_results = new NKMTestResults();

            // The date is stamped before the dialog opens, so the dialog receives it together with
            // the results.
            _nkm_results.ReportDate = DateTime.Now;
            // The field is passed by ref, so the dialog can replace it; this is why the file-name
            // code below checks it for null again.
            using (var dlg = new frmDiagReportDlg(ref _nkm_results))
            {
                // Any result other than OK ends the export before the save dialog is shown; the
                // using block disposes the dialog either way.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            // Setting FileName first makes it the suggested name in the save dialog; for example,
            // serial "A123" gives "A123.pdf", and null results or a null serial give
            // "Unknown.pdf".
            _save_pdf.FileName = StringExtensions
                .FormatArgs("{0}.pdf",
                            _nkm_results == null
                            || _nkm_results.SerialNumber == null
                                ? "Unknown"
                                : _nkm_results.SerialNumber);

            if (_save_pdf.ShowDialog(this) == DialogResult.OK)
            {
                // The viewer takes a list, so the single results object is wrapped in one.
                var report = new ReportViewer(new NKMDiagnoseRpt(),
                                              new List<
                                                  NKMTestResults>
                                              {
                                                  _nkm_results
                                              })
                {
                    Text = StringExtensions
                        .FormatArgs("Отчет - {0}",
                                    "Результаты диагностики модуля НКМ")
                };
                // Writes only after the user confirms a path; cancelling the save dialog writes
                // nothing.
                report.ExportToPDF(_save_pdf.FileName);
            }
        }

        private void OnButton_SaveCardReport_AsPDF(object sender, EventArgs e)
        {
            // The name is built before the card results are created, so with no results yet the
            // suggestion is "Unknown.pdf".
            _save_pdf.FileName = StringExtensions
                .FormatArgs(
                            "{0}.pdf",
                            _card_results == null
                            || _card_results.SerialNumber == null
                                ? "Unknown"
                                : _card_results.SerialNumber);

            if (_save_pdf.ShowDialog(this) == DialogResult.OK)
            {
                // Empty results are created only once a path is chosen, and the date is stamped at
                // export time rather than test time.
                if (_card_results == null)
                    _card_results = new CardTestResults();
                _card_results.ReportDate = DateTime.Now;
                var report = new ReportViewer(new CardDiagnoseRpt(),
                                              new List<
                                                  CardTestResults>
                                              {
                                                  _card_results
                                              })
                {
                    Text = StringExtensions
                        .FormatArgs("Отчет - {0}",
                                    "Результаты диагностики карты")
                };
                report.ExportToPDF(_save_pdf.FileName);
            }
        }

        /// <summary>
        ///   The report error.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        /// <param name="title">
        ///   The title.
        /// </param>
        public virtual void ReportError(string message,
                                        string title = "Ошибка")
        {
            NKMErrorWindow.ShowError(this, message, title, false);
        }

        /// <summary>
        /// A call with no values after the title binds to the plain-message overload above, because
        /// that one fits without expanding params; a format whose placeholders exceed args throws
        /// FormatException from string.Format.
        /// </summary>
        public virtual void ReportError(string format, string title = "Ошибка",
                                        params object[] args)
        {
            NKMErrorWindow.ShowError(this, string.Format(format, args), title,
                                     false);
        }

        /// <summary>
        ///   The report error.
        /// </summary>
        /// <param name="exception">
        ///   The exception.
        /// </param>
        /// <param name="title">
        ///   The title.
        /// </param>
        public virtual void ReportError(Exception exception,
                                        string title = "Ошибка")
        {
            // Unlike the string overloads, the exception object is passed on whole, and the extra
            // false argument is not given.
            NKMErrorWindow.ShowError(this, exception, title);
        }

        /// <summary>
        ///   The report warning.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        /// <param name="title">
        ///   The title.
        /// </param>
        /// <param name="buttons">
        ///   The buttons.
        /// </param>
        /// <returns>
        ///   The <see cref="DialogResult" />.
        /// </returns>
        public virtual DialogResult ReportWarning(string message,
                                                  string title,
                                                  MessageBoxButtons
                                                      buttons
                                                      =
                                                      MessageBoxButtons.OK)
        {
            // Passing this as owner keeps the box modal over this form; the pressed button is
            // returned so callers can branch on it when they pass OKCancel or similar.
            return MessageBox.Show(this, message, title, buttons,
                                   MessageBoxIcon.Warning);
        }

        /// <summary>
        ///   The report question.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        /// <param name="title">
        ///   The title.
        /// </param>
        /// <param name="buttons">
        ///   The buttons.
        /// </param>
        /// <returns>
        ///   The <see cref="DialogResult" />.
        /// </returns>
        public virtual DialogResult ReportQuestion(string message,
                                                   string title,
                                                   MessageBoxButtons
                                                       buttons
                                                       =
                                                       MessageBoxButtons
                                                           .YesNo)
        {
            // With the YesNo default, callers compare the result with DialogResult.Yes or
            // DialogResult.No.
            return MessageBox.Show(this, message, title, buttons,
                                   MessageBoxIcon.Question);
        }

        /// <summary>
        ///   The report message.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        /// <param name="title">
        ///   The title.
        /// </param>
        /// <param name="buttons">
        ///   The buttons.
        /// </param>
        /// <param name="icon">
        ///   The icon.
        /// </param>
        /// <returns>
        ///   The <see cref="DialogResult" />.
        /// </returns>
        public virtual DialogResult ReportMessage(string message,
                                                  string title,
                                                  MessageBoxButtons buttons
                                                      = MessageBoxButtons.OK,
                                                  MessageBoxIcon icon
                                                      =
                                                      MessageBoxIcon.Asterisk)
        {
            // General form of the two methods above, with both buttons and icon chosen by the
            // caller and Asterisk as the default icon.
            return MessageBox.Show(this, message, title, buttons, icon);
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer added no components, so the check avoids a
            // NullReferenceException.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs whether or not disposing is true, so the form's own resources are
            // released in both cases.
            base.Dispose(disposing);
        }
    }
}
