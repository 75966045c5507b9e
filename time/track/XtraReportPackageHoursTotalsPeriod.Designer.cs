using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportPackageHoursTotalsPeriod
    {
        private void InitializeComponent()
        {
            LayOutHeaderAndFooter();
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, Cells(this, "xrTableCellHead", 1, 9))));
            PageHeader.HeightF = 25F;
            string[] fields = { "number", "name", "depName", "days", "expectedHours", "efectiveHours", "extraHours", "late", "packageHours" };
            XRTableCell[] values = Cells(this, "xrTableCellValue", 1, 9);
            for (int i = 0; i < values.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            xrTableCellValue2.TextAlignment = TextAlignment.MiddleLeft;
            Fix(250F, xrTableCellHead2, xrTableCellValue2);
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, values)));
            Detail.HeightF = 25F;
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
