// Stand-in for DevExpress XtraPrinting: the report preview control and the PDF export (PDFsharp).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>
    /// Shows the pages of a report, one below the other, in a scrolling panel.
    /// </summary>
    public class DocumentViewer : Panel
    {
        private const float Scale = 0.96F;
        private XtraReport _source;

        public DocumentViewer()
        {
            AutoScroll = true;
            BackColor = Color.Gray;
            DoubleBuffered = true;
        }

        public XtraReport DocumentSource
        {
            get { return _source; }
            set
            {
                _source = value;
                // Setting null throws here, because _source.Pages is read at once. DevExpress's
                // DocumentViewer takes a null DocumentSource and shows nothing.
                if (_source.Pages.Count == 0)
                    _source.CreateDocument();
                int height = 10;
                foreach (var page in _source.Pages)
                    height += (int)(page.Size.Height * Scale) + 10;
                AutoScrollMinSize = new Size(_source.PageSize.Width + 20, height);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_source == null)
                return;
            e.Graphics.TranslateTransform(AutoScrollPosition.X + 10, AutoScrollPosition.Y + 10);
            float top = 0;
            foreach (var page in _source.Pages)
            {
                e.Graphics.FillRectangle(Brushes.White, 0, top, page.Size.Width * Scale, page.Size.Height * Scale);
                foreach (var item in page.Items)
                {
                    var bounds = item.Bounds;
                    var box = new RectangleF(bounds.X * Scale, top + bounds.Y * Scale, bounds.Width * Scale, bounds.Height * Scale);
                    e.Graphics.DrawString(item.Text, item.Font, Brushes.Black, box);
                }
                top += page.Size.Height * Scale + 10;
            }
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public static class PdfExport
    {
        /// <summary>
        /// Writes the report's pages to a PDF file, creating them first if needed; fonts are the
        /// DejaVu files of the system, embedded whole.
        /// </summary>
        public static void ExportToPdf(this XtraReport report, string path)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            if (report.Pages.Count == 0)
                report.CreateDocument();
            var document = new PdfDocument();
            var options = new XPdfFontOptions(PdfFontEmbedding.EmbedCompleteFontFile);
            foreach (var page in report.Pages)
            {
                var pdfPage = document.AddPage();
                pdfPage.Width = XUnit.FromInch(page.Size.Width / 100.0);
                pdfPage.Height = XUnit.FromInch(page.Size.Height / 100.0);
                using (var graphics = XGraphics.FromPdfPage(pdfPage))
                {
                    var formatter = new XTextFormatter(graphics);
                    foreach (var item in page.Items)
                    {
                        var style = item.Font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular;
                        // Every text is set in DejaVu Sans, regular or bold, whatever the
                        // control's font family, italic or underline, and only texts reach the
                        // page. DevExpress exports each control with its own font and with its
                        // borders, backgrounds and other drawing.
                        var font = new XFont("DejaVu Sans", item.Font.SizeInPoints, style, options);
                        var bounds = item.Bounds;
                        // Report units are hundredths of an inch, PDF units points.
                        formatter.DrawString(item.Text, font, XBrushes.Black,
                            new XRect(bounds.X * 0.72, bounds.Y * 0.72, bounds.Width * 0.72, bounds.Height * 0.72));
                    }
                }
            }
            document.Save(path);
        }
    }

    /// <summary>
    /// Finds the DejaVu Sans files of fonts-dejavu-core for PDFsharp.
    /// </summary>
    internal class DejaVuFontResolver : IFontResolver
    {
        private static readonly string[] Folders = { "/usr/share/fonts/truetype/dejavu", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            foreach (var folder in Folders)
            {
                var file = Path.Combine(folder ?? string.Empty, faceName + ".ttf");
                if (File.Exists(file))
                    return File.ReadAllBytes(file);
            }
            throw new FileNotFoundException("Font not found: " + faceName);
        }
    }
}
