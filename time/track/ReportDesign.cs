using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace time.track
{
    /// <summary>Shared steps of the reports' InitializeComponent: creates the XR fields and places them.</summary>
    internal static partial class ReportDesign
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public const float Width = 1131F;

        /// <summary>Creates every unset band, control and style field of the report and of the reports it derives from, named after the field; A4 landscape.</summary>
        public static void Create(XtraReport report)
        {
            for (var t = report.GetType(); t != typeof(XtraReport); t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(report) != null) continue;
                if (typeof(XRControl).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    var c = (XRControl)Activator.CreateInstance(f.FieldType);
                    c.Name = f.Name;
                    f.SetValue(report, c);
                }
                else if (f.FieldType == typeof(XRControlStyle)) f.SetValue(report, new XRControlStyle { Name = f.Name });
            }
            report.Landscape = true;
            report.PaperKind = DXPaperKind.A4;
            report.Margins = new DXMargins(19, 19, 10, 10);
        }

        /// <summary>The report's cells named prefix + from .. prefix + to.</summary>
        public static XRTableCell[] Cells(XtraReport report, string prefix, int from, int to) =>
            Enumerable.Range(from, to - from + 1).Select(i => (XRTableCell)report.GetType().GetField(prefix + i, Fields).GetValue(report)).ToArray();

        /// <summary>Hands each cell's BeforePrint to the report's method named after the cell (name + "_BeforePrint").</summary>
        public static void WireBeforePrint(XtraReport report, XRTableCell[] cells)
        {
            foreach (var c in cells)
                c.BeforePrint += (CancelEventHandler)Delegate.CreateDelegate(typeof(CancelEventHandler), report, report.GetType().GetMethod(c.Name + "_BeforePrint", Fields));
        }

        public static T Put<T>(T c, float x, float y, float w, float h, string text = null) where T : XRControl
        {
            c.LocationFloat = new PointFloat(x, y);
            c.SizeF = new System.Drawing.SizeF(w, h);
            if (text != null) c.Text = text;
            return c;
        }

        /// <summary>Fills the row with cells, given one by one or as arrays.</summary>
        public static XRTableRow Row(XRTableRow row, params object[] cells)
        {
            row.Cells.AddRange(cells.SelectMany(c => c as XRTableCell[] ?? new[] { (XRTableCell)c }).ToArray());
            return row;
        }

        /// <summary>Gives the cells a fixed width (the others share the rest of the row).</summary>
        public static void Fix(float width, params XRTableCell[] cells)
        {
            foreach (var c in cells) c.WidthF = width;
        }

        /// <summary>A bordered, centred table of the page's width at height y, font of the given size.</summary>
        public static XRTable Table(XRTable t, float y, float size, params XRTableRow[] rows)
        {
            t.Rows.AddRange(rows);
            t.LocationFloat = new PointFloat(0F, y);
            t.WidthF = Width;
            t.Font = new DXFont("Arial", size);
            t.Borders = BorderSide.All;
            t.TextAlignment = TextAlignment.MiddleCenter;
            return t;
        }

        /// <summary>Logo, "Report" caption, title and the right-hand picture of the report's top.</summary>
        public static void Header(Band band, XRPictureBox logo, XRLabel report, XRLabel title, XRPictureBox picture)
        {
            Put(logo, 0F, 0F, 225F, 75F).Sizing = ImageSizeMode.ZoomImage;
            Put(report, 653F, 0F, 398F, 27F, "Relatório").Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic);
            Put(title, 653F, 27F, 398F, 38F, "").Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold);
            report.TextAlignment = title.TextAlignment = TextAlignment.TopRight;
            if (picture != null) Put(picture, 1073F, 0F, 48F, 54F).Sizing = ImageSizeMode.ZoomImage;
            band.Controls.AddRange(new XRControl[] { logo, report, title });
            if (picture != null) band.Controls.Add(picture);
        }

        /// <summary>Line, date/hour, user and page number of the page footer.</summary>
        public static void Footer(PageFooterBand band, XRLine line, XRLabel dateCaption, XRPageInfo date, XRLine slash, XRLabel userCaption, XRLabel user, XRPageInfo page)
        {
            band.HeightF = 31F;
            Put(line, 0F, 0F, Width, 8F).LineStyle = DXDashStyle.Dash;
            Put(dateCaption, 0F, 8F, 89F, 23F, "Data / Hora:").Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            Put(date, 89F, 8F, 275F, 23F).PageInfo = PageInfo.DateTime;
            date.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            Put(slash, 575F, 8F, 33F, 23F).LineDirection = LineDirection.BackSlant;
            Put(userCaption, 608F, 8F, 89F, 23F, "Utilizador:").Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            Put(user, 697F, 8F, 311F, 23F);
            Put(page, 1008F, 8F, 123F, 23F).TextAlignment = TextAlignment.TopRight;
            page.TextFormatString = "Página {0} de {1}";
            band.Controls.AddRange(new XRControl[] { line, dateCaption, date, slash, userCaption, user, page });
        }
    }
}
