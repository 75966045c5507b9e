using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportPackageHoursDetailsPeriod
    {
        private void InitializeComponent()
        {
            LayOutHeaderAndFooter();
            // GroupHeader1: the employee, then the column heads
            GroupHeader1.GroupFields.Add(new GroupField("idEmployee"));
            GroupHeader1.Controls.Add(Put(xrLabelEmployee, 0F, 5F, 800F, 20F, "[number] - [name] ([depName])"));
            xrLabelEmployee.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            GroupHeader1.Controls.Add(Table(xrTable1, 30F, 8F, Row(xrTableRow1, Cells(this, "xrTableCellHead", 1, 13))));
            GroupHeader1.HeightF = 55F;
            string[] fields = { "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "expectedHours", "efectiveHours", "extraHours", "late", "packageHours" };
            XRTableCell[] values = Cells(this, "xrTableCellValue", 1, 13);
            for (int i = 0; i < values.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, values)));
            Detail.HeightF = 25F;
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, GroupHeader1, Detail, PageFooter, BottomMargin });
        }
    }
}
