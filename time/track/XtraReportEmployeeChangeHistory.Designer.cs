using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportEmployeeChangeHistory
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCellDate, xrTableCellField, xrTableCellOldValue, xrTableCellValue, xrTableCellApproved)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCellDateValue, xrTableCellFieldValue, xrTableCellOldValueValue, xrTableCellValueValue, xrTableCellApprovedValue)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[EmployeeName]";
            xrTableCellDateValue.Text = "[CreatedAt]";
            xrTableCellDateValue.TextFormatString = "{0:dd-MM-yyyy HH:mm}";
            xrTableCellFieldValue.Text = "[Name]";
            xrTableCellOldValueValue.Text = "[OldValue]";
            xrTableCellValueValue.Text = "[Value]";
            xrTableCellApprovedValue.Text = "[Approved]";
            xrTableCellNameValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(80F, xrTableCellNumber, xrTableCellNumberValue, xrTableCellApproved, xrTableCellApprovedValue);
            Fix(130F, xrTableCellDate, xrTableCellDateValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
