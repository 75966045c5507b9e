using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportBalances
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.AddRange(new XRControl[] { Put(xrLabelCompany, 0F, 80F, 400F, 20F),
                Put(xrLabelStartDate, 653F, 80F, 80F, 20F), Put(xrLabel12, 733F, 80F, 20F, 20F, "-"), Put(xrLabelStopDate, 753F, 80F, 80F, 20F) });
            ReportHeader.HeightF = 105F;
            // Detail: the employee and its totals
            Detail.Controls.Add(Table(xrTableEmployee, 5F, 8F, Row(xrTableRowEmployee, xrTableCellNumber, xrTableCellNumberValue, xrTableCellName, xrTableCellNameValue,
                xrTableCellExpected, xrTableCellExpectedValue, xrTableCellEfective, xrTableCellEfectiveValue, xrTableCellBalance, xrTableCellBalanceValue)));
            xrTableCellNumberValue.Text = "[number]";
            xrTableCellNameValue.Text = "[name]";
            xrTableCellExpectedValue.Text = "[expectedTotal]";
            xrTableCellEfectiveValue.Text = "[efectiveTotal]";
            xrTableCellBalanceValue.Text = "[balance]";
            xrTableEmployee.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            Fix(300F, xrTableCellNameValue);
            Detail.HeightF = 30F;
            // DetailReport: the employee's days
            var heads = Cells(this, "xrTableCellHead", 1, 13);
            var values = Cells(this, "xrTableCellValue", 1, 13);
            var fields = new[] { "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "expectedHours", "efectiveHours", "extraHours", "late", "absenceInfo" };
            for (int i = 0; i < fields.Length; i++)
            {
                if (i >= 2 && i <= 7) heads[i].Text = (i % 2 == 0 ? "E" : "S") + (i / 2);
                values[i].Text = "[" + fields[i] + "]";
            }
            GroupHeader1.Controls.Add(Table(xrTable1, 0F, 7F, Row(xrTableRow1, heads)));
            xrTable1.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            GroupHeader1.HeightF = 25F;
            Detail1.Controls.Add(Table(xrTable2, 0F, 7F, Row(xrTableRow2, values)));
            Detail1.HeightF = 20F;
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin });
            DataSourceRowChanged += XtraReportBalances_DataSourceRowChanged;
        }
    }
}
