// Stand-in for the DevExpress reporting library: bands, grouping and the report itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum BandKind { TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin }

    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    public class DataSourceRowEventArgs : EventArgs
    {
        public DataSourceRowEventArgs(int currentRow, int rowCount) { CurrentRow = currentRow; RowCount = rowCount; }
        public int CurrentRow { get; }
        public int RowCount { get; }
    }

    public abstract class Band : XRControl
    {
        public abstract BandKind BandKind { get; }
        public bool KeepTogether { get; set; }
        public override float HeightF { get => height ?? 0f; set => height = value; }
    }

    public class TopMarginBand : Band { public override BandKind BandKind => BandKind.TopMargin; }
    public class BottomMarginBand : Band { public override BandKind BandKind => BandKind.BottomMargin; }
    public class ReportHeaderBand : Band { public override BandKind BandKind => BandKind.ReportHeader; }
    public class ReportFooterBand : Band { public override BandKind BandKind => BandKind.ReportFooter; }
    public class PageHeaderBand : Band { public override BandKind BandKind => BandKind.PageHeader; }
    public class PageFooterBand : Band { public override BandKind BandKind => BandKind.PageFooter; }
    public class DetailBand : Band { public override BandKind BandKind => BandKind.Detail; }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
        public void AddRange(GroupField[] fields) { foreach (var f in fields) Add(f); }
    }

    /// <summary>Printed when the values of its GroupFields change; outer groups have higher Level.</summary>
    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.GroupHeader;
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public int Level { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public override BandKind BandKind => BandKind.GroupFooter;
        public int Level { get; set; }
    }

    public class BandCollection : XRCollection<Band>
    {
        internal BandCollection(XRControl owner) : base(owner) { }
        public Band this[BandKind kind] => this.FirstOrDefault(b => b.BandKind == kind);
    }

    /// <summary>A report or sub-report: bands printed over the rows of a data source.</summary>
    public abstract class XtraReportBase : Band
    {
        protected XtraReportBase() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        internal override IEnumerable<XRControl> Children => Bands;

        public event DataSourceRowEventHandler DataSourceRowChanged;

        internal IList Rows;
        internal int RowIndex = -1;

        /// <summary>Index of the data row being printed; -1 outside printing.</summary>
        public int CurrentRowIndex => RowIndex;

        /// <summary>The data row being printed (a DataRowView for tables), or null.</summary>
        public object GetCurrentRow() => Rows != null && RowIndex >= 0 && RowIndex < Rows.Count ? Rows[RowIndex] : null;

        internal void SetRow(int index)
        {
            RowIndex = index;
            DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs(index, Rows.Count));
        }

        /// <summary>Rows of DataSource (and DataMember for a DataSet); null when there is no data source.</summary>
        internal IList ReadRows()
        {
            var ds = DataSource;
            if (ds is DataSet set)
                ds = string.IsNullOrEmpty(DataMember) ? (set.Tables.Count > 0 ? set.Tables[0] : null) : set.Tables[DataMember];
            if (ds is DataTable table) return table.DefaultView;
            if (ds is IListSource source) return source.GetList();
            if (ds is IList list) return list;
            if (ds is IEnumerable e) return e.Cast<object>().ToList();
            return null;
        }
    }

    public class DetailReportBand : XtraReportBase
    {
        public override BandKind BandKind => BandKind.DetailReport;
        public int Level { get; set; }
    }

    public class XtraReport : XtraReportBase
    {
        public override BandKind BandKind => BandKind.Detail;
        public bool Landscape { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        public DXPaperKind PaperKind { get; set; } = DXPaperKind.Letter;
        public int PageWidth { get => pageWidth ?? PaperSize(Landscape ? 1 : 0); set => pageWidth = value; }
        public int PageHeight { get => pageHeight ?? PaperSize(Landscape ? 0 : 1); set => pageHeight = value; }
        public string Version { get; set; }
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        int? pageWidth, pageHeight;
        internal List<Printing.Page> Pages;

        int PaperSize(int side)
        {
            // Any PaperKind other than A4, A3 and A5 gets Letter's 850 by 1100 hundredths of an
            // inch in this stub, so Legal is sized as Letter, unlike DevExpress, which gives each
            // paper kind its own size.
            int[] wh = PaperKind == DXPaperKind.A4 ? new[] { 827, 1169 } : PaperKind == DXPaperKind.A3 ? new[] { 1169, 1654 }
                : PaperKind == DXPaperKind.A5 ? new[] { 583, 827 } : new[] { 850, 1100 };
            return wh[side];
        }

        /// <summary>Lays the bands out over the data rows into pages.</summary>
        public void CreateDocument() => Pages = new Printing.DocumentBuilder(this).Build();

        List<Printing.Page> Document { get { if (Pages == null) CreateDocument(); return Pages; } }

        /// <summary>The built pages as an HTML fragment (one positioned block per page).</summary>
        public string ExportToHtmlString() => Printing.HtmlExport.Write(Document);

        public void ExportToPdf(Stream stream) => Printing.PdfExport.Write(this, Document, stream);
        public void ExportToPdf(string path) { using (var f = File.Create(path)) ExportToPdf(f); }
        public void ExportToXlsx(Stream stream) => Printing.XlsxExport.Write(this, Document, stream);
        public void ExportToXlsx(string path) { using (var f = File.Create(path)) ExportToXlsx(f); }
    }
}
