/*
 * Binds report labels to data at print time by reading placeholder text rather than designer-set
 * bindings. Before the report prints, CheckBindings walks every band and, through
 * OnCheckControlBinding, every nested control. A control whose text has the form $[...]$ gets a
 * Text binding to the named field. The source for that binding is one picked by index from the
 * DataSources list, the report's own source, or a DateContainer holding the current time. The
 * report and its detail report bands can name a source by index in their Tag, so AppendDataSource
 * must fill the list before printing for indexed placeholders to resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.ComponentModel;

namespace privedex
{
    public class ReportData : XtraReport
    {
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrLabel1;
        private System.ComponentModel.IContainer components = null;

        public ReportData()
        {
            InitializeComponent();
        }

        public ReportData(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        static ReportData()
        {
            // The event is static and the handler tests for any XtraReport, so it affects every
            // report and detail band shown in a designer, not only instances of this class.
            DevExpress.XtraReports.UI.XtraReport.FilterControlProperties += new DevExpress.XtraReports.UserDesigner.FilterControlPropertiesEventHandler(OnFilterDesignProperties);
        }

        static void OnFilterDesignProperties(object sender, DevExpress.XtraReports.UserDesigner.FilterControlPropertiesEventArgs e)
        {
            if (e.Control is DevExpress.XtraReports.UI.XtraReport || e.Control is DevExpress.XtraReports.UI.DetailReportBand)
            {
                e.Properties.Remove("DataSource");
                e.Properties.Remove("DataMember");
                e.Properties.Remove("DataAdapter");
            }
        }

        protected virtual bool IsBindingExist(XRControl ctrl, string name)
        {
            // Matches on data member ignoring case and ignores the binding's source, so checking
            // the report again never adds a second binding for the same field.
            return (from c in ctrl.DataBindings.Cast<XRBinding>() where c.DataMember.ToLower() == name.ToLower() select c).Count() > 0;
        }

        protected virtual void OnCheckControlBinding(XRControl ctrl)
        {
            string fldName = null;
            object dataSource = null;

            // Only text wrapped in $[ and ]$ is a placeholder; the four marker characters are
            // stripped, so $[s[1].Name]$ yields s[1].Name.
            if (ctrl.Text.StartsWith("$[") && ctrl.Text.EndsWith("]$"))
            {
                fldName = ctrl.Text.Substring(2, ctrl.Text.Length - 4);
                dataSource = null;

                if (fldName.ToLower().StartsWith("s["))
                {
                    // Example: s[1].Name gives s[1], then 1, and picks DataSources[1] when the
                    // list has at least two items; removing s[1]. from the lowercased name leaves
                    // name. An out-of-range index leaves the source null, while a non-numeric
                    // index adds no binding at all.
                    string sIndex = fldName.Substring(0, fldName.IndexOf("]") + 1);
                    sIndex = sIndex.Replace("s[", "").Replace("]", "");
                    int index = -1;
                    if (int.TryParse(sIndex, out index))
                    {
                        dataSource = DataSources != null && index >= 0 && index <= DataSources.Count - 1 ? DataSources[index] : null;
                        fldName = fldName.ToLower().Replace(string.Format("s[{0}].", index), "");
                        // A non-empty Tag becomes the binding's format string. When the picked
                        // source is the report's own DataSource, null is passed so the field binds
                        // through the report's source.
                        if (ctrl.Tag != null && !string.IsNullOrEmpty(ctrl.Tag.ToString()))
                        {
                            if (!IsBindingExist(ctrl, fldName)) ctrl.DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", this.DataSource != dataSource ? dataSource : null, fldName, ctrl.Tag.ToString()));
                        }
                        else
                        {
                            if (!IsBindingExist(ctrl, fldName)) ctrl.DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", this.DataSource != dataSource ? dataSource : null, fldName));
                        }
                    }
                }
                else
                {
                    // Only *getdate()* is recognised; it binds to Self on a DateContainer built
                    // now, fixing the time when bindings are checked. Any other starred name loses
                    // its asterisks and binds to the report's source.
                    if (fldName.StartsWith("*") && fldName.EndsWith("*"))
                    {
                        fldName = fldName.Substring(1, fldName.Length - 2);
                        switch (fldName.ToLower())
                        {
                            case "getdate()": fldName = "Self"; dataSource = new DateContainer(DateTime.Now); break;
                        }
                    }

                    if (ctrl.Tag != null && !string.IsNullOrEmpty(ctrl.Tag.ToString()))
                    {
                        if (!IsBindingExist(ctrl, fldName)) ctrl.DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", this.DataSource != dataSource ? dataSource : null, fldName, ctrl.Tag.ToString()));
                    }
                    else
                    {
                        if (!IsBindingExist(ctrl, fldName)) ctrl.DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", this.DataSource != dataSource ? dataSource : null, fldName));
                    }
                }
            }

            // Recursion reaches labels nested inside containers as well as those directly on a
            // band.
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                OnCheckControlBinding((DevExpress.XtraReports.UI.XRControl)ctrl.Controls[i]);
            }

            // A detail report band reads a source index from its own Tag, then checks its inner
            // bands before it takes that source.
            if (ctrl is DevExpress.XtraReports.UI.DetailReportBand)
            {
                var rep = ctrl as DevExpress.XtraReports.UI.DetailReportBand;

                fldName = rep.Tag != null && !string.IsNullOrEmpty(rep.Tag.ToString()) && rep.Tag.ToString().StartsWith("$[") && rep.Tag.ToString().EndsWith("]$")
                    ? rep.Tag.ToString().Substring(2, rep.Tag.ToString().Length - 4)
                    : string.Empty;

                dataSource = null;
                if (fldName.ToLower().StartsWith("s["))
                {
                    string sIndex = fldName.Substring(0, fldName.IndexOf("]") + 1);
                    sIndex = sIndex.Replace("s[", "").Replace("]", "");
                    int index = -1;
                    if (int.TryParse(sIndex, out index))
                    {
                        dataSource = DataSources != null && index >= 0 && index <= DataSources.Count - 1 ? DataSources[index] : null;
                    }
                }

                for (int i = 0; i < rep.Bands.Count; i++) OnCheckControlBinding(rep.Bands[i]);

                // A source already set on the band is kept. A Tag that is empty or not of the
                // $[s[n]...]$ form leaves dataSource null, so nothing is assigned.
                if (dataSource != null && rep.DataSource == null)
                {
                    rep.GetType().GetMethod("SetDataSource").Invoke(rep, new object[] { dataSource });
                    rep.DataSource = dataSource;
                }

                rep.PerformLayout();
            }

            ctrl.PerformLayout();
        }

        protected virtual void CheckBindings()
        {
            // Uses the same Tag form as detail report bands, applied to the report itself; only
            // the index is used and any field name after it is ignored.
            string fldName = Tag != null && !string.IsNullOrEmpty(Tag.ToString()) && Tag.ToString().StartsWith("$[") && Tag.ToString().EndsWith("]$")
                ? Tag.ToString().Substring(2, Tag.ToString().Length - 4)
                : string.Empty;

            object dataSource = null;
            if (fldName.ToLower().StartsWith("s["))
            {
                string sIndex = fldName.Substring(0, fldName.IndexOf("]") + 1);
                sIndex = sIndex.Replace("s[", "").Replace("]", "");
                int index = -1;
                if (int.TryParse(sIndex, out index))
                {
                    dataSource = DataSources != null && index >= 0 && index <= DataSources.Count - 1 ? DataSources[index] : null;
                }
            }

            for (int i = 0; i < Bands.Count; i++)
            {
                OnCheckControlBinding(Bands[i]);
            }

            // The report's source is set only after its bands are walked, so the source
            // comparisons in OnCheckControlBinding see DataSource as it was before this call.
            if (dataSource != null && DataSource == null)
            {
                SetDataSource(dataSource);
                DataSource = dataSource;
            }
        }

        public void AppendDataSource(object source, bool clear = false)
        {
            // Passing clear as true drops earlier sources, so the new one becomes index 0.
            // Otherwise sources append, and their order fixes the s[n] indexes.
            if (clear) DataSources = null; if (DataSources == null) DataSources = new List<object>();
            DataSources.Add(source);
        }

        public List<object> DataSources { get; set; }

        /// <summary>
        /// Bindings are built here, just before printing, so DataSources must already be filled.
        /// </summary>
        protected override void BeforeReportPrint()
        {
            CheckBindings();
            base.BeforeReportPrint();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            this.topMarginBand1.HeightF = 82F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // xrLabel1
            //
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35.00001F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(193.9583F, 23F);
            this.xrLabel1.Text = "$[DBCards.RecordCount]$";
            // 
            // detailBand1
            // 
            this.detailBand1.HeightF = 100F;
            this.detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.HeightF = 100F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // ReportData
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            this.Margins = new System.Drawing.Printing.Margins(100, 100, 82, 100);
            this.Version = "9.3";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }

    /// <summary>
    /// Wraps one DateTime so that a fixed value can be bound through the member name Self.
    /// </summary>
    class DateContainer
    {
        private DateTime _date;

        public DateContainer(DateTime date)
        {
            _date = date;
        }

        public DateTime Self { get { return _date; } }
    }
}
