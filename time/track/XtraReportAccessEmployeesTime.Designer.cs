using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportAccessEmployeesTime
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCellDepartment, xrTableCellDevice, xrTableCellEntry, xrTableCellExit, xrTableCellTotal)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCellDepartmentValue, xrTableCellDeviceValue, xrTableCellEntryValue, xrTableCellExitValue, xrTableCellTotalValue)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            xrTableCellDepartmentValue.Text = "[DepartmentName]";
            xrTableCellDeviceValue.Text = "[DeviceName]";
            xrTableCellEntryValue.Text = "[EntryMovement]";
            xrTableCellEntryValue.TextFormatString = "{0:dd-MM-yyyy HH:mm:ss}";
            xrTableCellExitValue.Text = "[ExitMovement]";
            xrTableCellExitValue.TextFormatString = "{0:dd-MM-yyyy HH:mm:ss}";
            xrTableCellTotalValue.Text = "[TotalTime]";
            Fix(80F, xrTableCellNumber, xrTableCellNumberValue);
            Fix(130F, xrTableCellEntry, xrTableCellEntryValue, xrTableCellExit, xrTableCellExitValue);
            Fix(80F, xrTableCellTotal, xrTableCellTotalValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
