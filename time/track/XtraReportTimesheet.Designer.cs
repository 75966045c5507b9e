using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportTimesheet
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.AddRange(new XRControl[] { Put(xrLabelCompany, 0F, 80F, 400F, 20F),
                Put(xrLabelStartDate, 653F, 80F, 80F, 20F), Put(xrLabel12, 733F, 80F, 20F, 20F, "-"), Put(xrLabelStopDate, 753F, 80F, 80F, 20F) });
            ReportHeader.HeightF = 105F;
            // Detail: the employee
            Detail.Controls.AddRange(new XRControl[] {
                Put(xrLabelNumber, 0F, 5F, 80F, 20F), Put(xrLabelNumberValue, 80F, 5F, 100F, 20F, "[rhEmployeeNumber]"),
                Put(xrLabelName, 180F, 5F, 70F, 20F), Put(xrLabelNameValue, 250F, 5F, 400F, 20F, "[name]"),
                Put(xrLabelCostCenter, 650F, 5F, 130F, 20F), Put(xrLabelCostCenterValue, 780F, 5F, 351F, 20F, "[costCenter]") });
            xrLabelNumber.Font = xrLabelName.Font = xrLabelCostCenter.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            Detail.HeightF = 30F;
            // DetailReport: the employee's days
            var heads = Cells(this, "xrTableCellHead", 1, 13);
            var values = Cells(this, "xrTableCellValue", 1, 13);
            var fields = new[] { "date", "weekDayName", "schedule", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "expectedHours", "efectiveHours", "extraHours", "absenceInfo" };
            for (int i = 0; i < fields.Length; i++)
            {
                heads[i].Text = i >= 3 && i <= 8 ? (i % 2 == 1 ? "E" : "S") + ((i - 1) / 2) : "";
                values[i].Text = "[" + fields[i] + "]";
            }
            values[0].TextFormatString = "{0:dd-MM-yyyy}";
            GroupHeader1.Controls.Add(Table(xrTable1, 0F, 7F, Row(xrTableRow1, heads)));
            xrTable1.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            GroupHeader1.HeightF = 25F;
            Detail1.Controls.Add(Table(xrTable2, 0F, 7F, Row(xrTableRow2, values)));
            Detail1.HeightF = 20F;
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });
            // DetailReport1: the employee's cost-center totals
            Detail2.Controls.Add(Table(xrTable3, 5F, 7F, Row(xrTableRow3, xrTableCellTotal1, xrTableCellTotal2, xrTableCellTotal3)));
            xrTableCellTotal1.Text = "[costCenterCode]";
            xrTableCellTotal2.Text = "[costCenterName]";
            xrTableCellTotal3.Text = "[percentage]";
            Detail2.HeightF = 25F;
            DetailReport1.Bands.Add(Detail2);
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, DetailReport1, PageFooter, BottomMargin });
            DataSourceRowChanged += XtraReportTimesheet_DataSourceRowChanged;
        }
    }
}
