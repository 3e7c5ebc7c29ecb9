// Stand-in for DevExpress XtraReports: bands, labels and bindings, resolved and laid out on pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UserDesigner
{
    public delegate void FilterControlPropertiesEventHandler(object sender, FilterControlPropertiesEventArgs e);

    /// <summary>
    /// Lets a handler hide properties of a control from the report designer.
    /// </summary>
    public class FilterControlPropertiesEventArgs : EventArgs
    {
        public FilterControlPropertiesEventArgs(object control, IDictionary properties)
        {
            Control = control;
            Properties = properties;
        }

        public object Control { get; private set; }
        public IDictionary Properties { get; private set; }
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A report element; positions and sizes are in hundredths of an inch.
    /// </summary>
    public class XRControl : Component
    {
        public XRControl()
        {
            Text = string.Empty;
            DataBindings = new XRBindingCollection();
            Controls = new XRControlCollection(this);
            Font = new Font("DejaVu Sans", 9.75F);
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public object Tag { get; set; }
        public Font Font { get; set; }
        public PointFloat LocationFloat { get; set; }
        public PaddingInfo Padding { get; set; }
        public SizeF SizeF { get; set; }
        public XRControl Parent { get; internal set; }
        public XRBindingCollection DataBindings { get; private set; }
        public XRControlCollection Controls { get; private set; }

        public virtual void PerformLayout()
        {
        }
    }

    public class XRLabel : XRControl
    {
    }

    public class Band : XRControl
    {
        public float HeightF { get; set; }
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    /// <summary>
    /// Printed once for every row of the report's data source.
    /// </summary>
    public class DetailBand : Band
    {
    }

    /// <summary>
    /// A nested report over its own data source.
    /// </summary>
    public class DetailReportBand : Band
    {
        public DetailReportBand()
        {
            Bands = new BandCollection(this);
        }

        public BandCollection Bands { get; private set; }
        public object DataSource { get; set; }

        public void SetDataSource(object dataSource)
        {
            DataSource = dataSource;
        }
    }

    /// <summary>
    /// The controls or bands of an element; each added one gets the element as its Parent.
    /// </summary>
    public class XRCollection<T> : IEnumerable where T : XRControl
    {
        private readonly List<T> _items = new List<T>();
        private readonly XRControl _owner;

        internal XRCollection(XRControl owner)
        {
            _owner = owner;
        }

        public int Count { get { return _items.Count; } }
        public T this[int index] { get { return _items[index]; } }

        public void Add(T item)
        {
            item.Parent = _owner;
            _items.Add(item);
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class XRControlCollection : XRCollection<XRControl>
    {
        internal XRControlCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class BandCollection : XRCollection<Band>
    {
        internal BandCollection(XRControl owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Binds a property of a control (only Text is printed) to a data member, a dotted path.
    /// </summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
            : this(propertyName, dataSource, dataMember, null)
        {
        }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string FormatString { get; private set; }

        /// <summary>
        /// The member's value as text, from this binding's source or else from the given row.
        /// Names are matched without regard to case; an unknown member gives an empty text.
        /// </summary>
        public string GetText(object row)
        {
            object value = DataSource ?? row;
            if (!(value is string) && value is IEnumerable)
                value = ((IEnumerable)value).Cast<object>().FirstOrDefault();
            foreach (var name in (DataMember ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (value == null)
                    break;
                var type = value.GetType();
                var property = type.GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
                var field = type.GetFields().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                value = property != null ? property.GetValue(value, null) : field != null ? field.GetValue(value) : null;
            }
            if (value == null)
                return string.Empty;
            if (string.IsNullOrEmpty(FormatString))
                return value.ToString();
            if (FormatString.Contains("{0"))
                return string.Format(FormatString, value);
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(FormatString, null) : value.ToString();
        }
    }

    public class XRBindingCollection : IEnumerable
    {
        private readonly List<XRBinding> _items = new List<XRBinding>();

        public int Count { get { return _items.Count; } }

        public XRBinding this[string propertyName]
        {
            get { return _items.FirstOrDefault(b => b.PropertyName == propertyName); }
        }

        public void Add(XRBinding binding)
        {
            _items.Add(binding);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>
    /// A report: its bands are resolved against the data source and laid out on A4 pages by
    /// CreateDocument, shown by DocumentViewer and written by ExportToPdf.
    /// </summary>
    public class XtraReport : Band, ISupportInitialize
    {
        /// <summary>
        /// This stub has no report designer and never raises the event. In DevExpress, the End-User
        /// Report Designer raises it so that handlers can hide a control's properties in its
        /// property grid.
        /// </summary>
        public static event DevExpress.XtraReports.UserDesigner.FilterControlPropertiesEventHandler FilterControlProperties;

        public XtraReport()
        {
            Bands = new BandCollection(this);
            Margins = new Margins(100, 100, 100, 100);
            PageSize = new Size(827, 1169);
            Pages = new List<ReportPage>();
        }

        public BandCollection Bands { get; private set; }
        public object DataSource { get; set; }
        public Margins Margins { get; set; }
        public Size PageSize { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The pages that the last CreateDocument laid out.
        /// </summary>
        public List<ReportPage> Pages { get; private set; }

        public void SetDataSource(object dataSource)
        {
            DataSource = dataSource;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected virtual void BeforeReportPrint()
        {
        }

        /// <summary>
        /// Resolves the bindings and lays the bands out: the top margin band on every page, the
        /// detail band once for each row of the data source, the bottom margin band at the foot.
        /// </summary>
        public void CreateDocument()
        {
            BeforeReportPrint();
            Pages.Clear();
            var rows = Rows(DataSource);
            if (rows.Count == 0)
                rows.Add(null);
            var bands = Bands.Cast<Band>().ToList();
            var top = bands.OfType<TopMarginBand>().FirstOrDefault();
            var bottom = bands.OfType<BottomMarginBand>().FirstOrDefault();
            float topY = Margins.Top - (top != null ? top.HeightF : 0);
            float bottomY = PageSize.Height - Margins.Bottom;
            ReportPage page = null;
            float y = 0;
            Action newPage = () =>
            {
                page = new ReportPage(PageSize);
                Pages.Add(page);
                y = Math.Max(topY, 0);
                if (top != null)
                    y = Place(page, top, rows[0], y);
            };
            newPage();
            // Bands are laid out in the order they were added to Bands, and each band that is not
            // a detail band is placed once, bound to the first row. DevExpress places bands by
            // their kind, whatever their order in the collection, and repeats page headers and
            // footers on every page.
            foreach (var band in bands.Where(b => b != top && b != bottom))
            {
                var bandRows = band is DetailBand ? rows : band is DetailReportBand ? Rows(((DetailReportBand)band).DataSource) : new List<object> { rows[0] };
                foreach (var row in bandRows)
                {
                    var parts = band is DetailReportBand ? ((DetailReportBand)band).Bands.Cast<Band>() : new[] { band };
                    foreach (var part in parts)
                    {
                        if (y + part.HeightF > bottomY && y > topY + (top != null ? top.HeightF : 0))
                        {
                            if (bottom != null) Place(page, bottom, rows[0], bottomY);
                            newPage();
                        }
                        y = Place(page, part, row, y);
                    }
                }
            }
            if (bottom != null)
                Place(page, bottom, rows[0], bottomY);
        }

        private static List<object> Rows(object source)
        {
            return source is IEnumerable && !(source is string) ? ((IEnumerable)source).Cast<object>().ToList() : new List<object> { source };
        }

        private float Place(ReportPage page, Band band, object row, float y)
        {
            foreach (XRControl control in band.Controls)
                PlaceControl(page, control, row, Margins.Left, y);
            // A band always takes exactly its HeightF, however much text its labels hold, so a
            // long text does not push the bands below it down. DevExpress labels have CanGrow on
            // by default and enlarge their band to fit.
            return y + band.HeightF;
        }

        private static void PlaceControl(ReportPage page, XRControl control, object row, float x, float y)
        {
            var binding = control.DataBindings["Text"];
            string text = binding != null ? binding.GetText(row) : control.Text;
            var bounds = new RectangleF(x + control.LocationFloat.X, y + control.LocationFloat.Y, control.SizeF.Width, control.SizeF.Height);
            if (!string.IsNullOrEmpty(text))
                page.Items.Add(new ReportText(text, control.Font,
                    new RectangleF(bounds.X + control.Padding.Left, bounds.Y + control.Padding.Top,
                        bounds.Width - control.Padding.Left - control.Padding.Right, bounds.Height - control.Padding.Top - control.Padding.Bottom)));
            foreach (XRControl child in control.Controls)
                PlaceControl(page, child, row, bounds.X, bounds.Y);
        }
    }

    /// <summary>
    /// One laid-out page: its texts with their boxes in hundredths of an inch.
    /// </summary>
    public class ReportPage
    {
        public ReportPage(Size size)
        {
            Size = size;
            Items = new List<ReportText>();
        }

        public Size Size { get; private set; }
        public List<ReportText> Items { get; private set; }
    }

    public class ReportText
    {
        public ReportText(string text, Font font, RectangleF bounds)
        {
            Text = text;
            Font = font;
            Bounds = bounds;
        }

        public string Text { get; private set; }
        public Font Font { get; private set; }
        public RectangleF Bounds { get; private set; }
    }
}
