using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class RelEmplMonthWorkResume
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, Cells(this, "xrTableCellHead", 1, 9))));
            PageHeader.HeightF = 25F;
            var values = Cells(this, "xrTableCellValue", 1, 9);
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, values)));
            string[] fields = { "RhEmployeeNumber", "Name", "Department", "DaysWork", "TotalWorkHours", "TotalExtraHours", "TotalLate", "JustifiedAbsences", "InjustifiedAbsences" };
            for (int i = 0; i < fields.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            Fix(80F, xrTableCellHead1, xrTableCellValue1);
            Fix(250F, xrTableCellHead2, xrTableCellValue2);
            Detail.HeightF = 25F;
            ReportFooter.Controls.Add(Table(xrTable3, 0F, 8F, Row(xrTableRow3, Cells(this, "xrTableCellTotal", 1, 9))));
            ReportFooter.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, ReportFooter, PageFooter, BottomMargin });
        }
    }
}
