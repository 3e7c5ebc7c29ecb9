using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;

namespace privedex
{
    /// <summary>
    /// Shows a report over its data in a preview, and exports it to PDF.
    /// </summary>
    public class ReportViewer : Form
    {
        private readonly XtraReport _report;

        public ReportViewer(XtraReport report, object data)
        {
            _report = report;
            _report.DataSource = data;
            _report.CreateDocument();
            ClientSize = new Size(860, 700);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new DocumentViewer { Dock = DockStyle.Fill, DocumentSource = _report });
        }

        public void ExportToPDF(string fileName)
        {
            _report.ExportToPdf(fileName);
        }
    }
}
