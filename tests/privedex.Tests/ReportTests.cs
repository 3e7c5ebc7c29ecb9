/*
 * Tests for the diagnosis reports, covering field bindings, PDF export and the preview and export
 * buttons of the main form. Report-level tests build a report with data, render it with
 * CreateDocument and search the text items of the rendered pages. Form-level tests open a TestForm
 * and use ClickAndAnswer, which polls with a WinForms timer to handle the windows a button opens
 * while the click is still running. PdfText turns an exported PDF into text by running pdftotext,
 * which must be on the PATH, and then deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using Xunit;

namespace privedex.Tests
{
    public class ReportTests
    {
        private static IEnumerable<XRControl> Labels(XtraReport report)
        {
            // Only the direct children of each band are returned, so controls nested inside other
            // containers are not searched.
            return report.Bands.Cast<Band>().SelectMany(b => b.Controls.Cast<XRControl>());
        }

        [Fact]
        public void EveryFieldLabelIsBoundToItsField()
        {
            var results = new NKMTestResults { SerialNumber = "NKM-0042", ReportDate = new DateTime(2026, 12, 1, 10, 30, 0) };
            var report = new NKMDiagnoseRpt { DataSource = new List<NKMTestResults> { results } };
            report.CreateDocument();
            // Labels whose text starts with "$[" are the expression-bound ones. Every public
            // property of NKMTestResults must match the DataMember of at least one of their
            // bindings.
            var bound = Labels(report).Where(c => c.Text.StartsWith("$[")).ToList();
            foreach (var property in typeof(NKMTestResults).GetProperties())
                Assert.Contains(bound, c => c.DataBindings.Cast<XRBinding>().Any(b => b.DataMember == property.Name));
            // The rendered page items hold the formatted values, so the expected date string also
            // checks the day.month.year hour:minute format.
            var texts = report.Pages.SelectMany(p => p.Items).Select(i => i.Text).ToList();
            Assert.Contains("NKM-0042", texts);
            Assert.Contains("01.12.2026 10:30", texts);
        }

        [Fact]
        public void IndexedNamesBindToTheirDataSources()
        {
            var report = new NKMDiagnoseRpt();
            var label = new XRLabel { Text = "$[s[0].SerialNumber]$" };
            report.Bands[0].Controls.Add(label);
            report.AppendDataSource(new NKMTestResults { SerialNumber = "FROM-S0" });
            report.DataSource = new List<NKMTestResults> { new NKMTestResults() };
            report.CreateDocument();
            // The indexed name in the label is expected to resolve to a lower-cased member. Its
            // value must come from the appended source, not from the DataSource item, whose serial
            // number is left unset.
            Assert.Equal("serialnumber", label.DataBindings["Text"].DataMember);
            Assert.Contains(report.Pages[0].Items, i => i.Text == "FROM-S0");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportsPdfWithTheResults(bool card)
        {
            // A fresh GUID name keeps the two theory cases from writing to the same file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            var viewer = card
                ? new ReportViewer(new CardDiagnoseRpt(), new List<CardTestResults> { new CardTestResults { SerialNumber = "RUD0000012345000", Validity = "Срок действия карты истёк" } })
                : new ReportViewer(new NKMDiagnoseRpt(), new List<NKMTestResults> { new NKMTestResults { SerialNumber = "NKM-0042", BatteryResult = "Ёмкость батареи в норме" } });
            viewer.ExportToPDF(file);
            string text = PdfText(file);
            Assert.Contains(card ? "RUD0000012345000" : "NKM-0042", text);
            Assert.Contains(card ? "Срок действия карты истёк" : "Ёмкость батареи в норме", text);
        }
    
        /// <summary>
        /// Clicks a button of the form and hands each window that opens to the answer, until it
        /// returns true.
        /// </summary>
        private static void ClickAndAnswer(TestForm form, int page, string button, Func<Form, bool> answer)
        {
            // A WinForms timer ticks through the UI message loop, so it keeps firing while a modal
            // window opened by the click pumps messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot because answer may close windows, which changes
                // OpenForms. The main form itself is skipped.
                foreach (var window in Application.OpenForms.Cast<Form>().Where(f => !(f is TestForm)).ToList())
                    if (answer(window))
                        timer.Stop();
            };
            timer.Start();
            form.Field<TabControl>("tabControl1").SelectedIndex = page;
            form.Field<Button>(button).PerformClick();
            // The click has returned by now. Stopping here also ends polling when no answer ever
            // returned true.
            timer.Stop();
        }

        [Theory]
        [InlineData("button2", 0, "Результаты диагностики модуля НКМ")]
        [InlineData("button5", 1, "Результаты диагностики карты тахографа")]
        public void PreviewShowsTheMatchingReport(string button, int page, string title)
        {
            using (var form = new TestForm())
            {
                form.Show();
                XtraReport shown = null;
                ClickAndAnswer(form, page, button, window =>
                {
                    // The report shown in the preview is kept, and the window is closed so that
                    // PerformClick can return.
                    shown = window.Controls.OfType<DocumentViewer>().Single().DocumentSource;
                    window.Close();
                    return true;
                });
                Assert.Contains(shown.Pages[0].Items, i => i.Text == title);
                Assert.Contains(shown.Pages[0].Items, i => i.Text == DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
            }
        }

        [Fact]
        public void CancelledDetailsEndTheExport()
        {
            using (var form = new TestForm())
            {
                form.Show();
                var windows = new List<string>();
                ClickAndAnswer(form, 0, "button3", window =>
                {
                    windows.Add(window.GetType().Name);
                    // Returning false keeps the timer running, so any window opened after the
                    // cancelled one would also be recorded.
                    window.DialogResult = DialogResult.Cancel;
                    return false;
                });
                // Only the details dialog was seen, so cancelling it ended the export before any
                // further window opened.
                Assert.Equal(new[] { "frmDiagReportDlg" }, windows.Distinct());
            }
        }
    
        [Fact]
        public void DetailsAreStoredAndExported()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (var form = new TestForm())
            {
                form.Show();
                form.AnswerFile(file);
                ClickAndAnswer(form, 0, "button3", window =>
                {
                    // Other windows are left alone, and polling continues until the details dialog
                    // appears.
                    if (!(window is frmDiagReportDlg))
                        return false;
                    window.Controls.OfType<TextBox>().First(t => t.Name == "FIO").Text = "Petrov P.P.";
                    window.DialogResult = DialogResult.OK;
                    return true;
                });
                Assert.Equal("Petrov P.P.", form.Results.FIO);
                Assert.Contains("Petrov P.P.", PdfText(file));
            }
        }

        private static string PdfText(string file)
        {
            // The "-" argument sends the extracted text to standard output, which is redirected
            // here.
            var process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            // The output is read to the end before WaitForExit, so a full pipe buffer cannot stall
            // the child process.
            string text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            File.Delete(file);
            return text;
        }
    }
}
