using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportTaskManagementDaySheet
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellDay, xrTableCellTask, xrTableCellName, xrTableCellSector, xrTableCellEmployee, xrTableCellNormal, xrTableCellExtra, xrTableCellDrive, xrTableCellObservations)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellDayValue, xrTableCellTaskValue, xrTableCellNameValue, xrTableCellSectorValue, xrTableCellEmployeeValue, xrTableCellNormalValue, xrTableCellExtraValue, xrTableCellDriveValue, xrTableCellObservationsValue)));
            xrTableCellDayValue.Text = "[day]";
            xrTableCellTaskValue.Text = "[task]";
            xrTableCellNameValue.Text = "[name]";
            xrTableCellSectorValue.Text = "[sector]";
            xrTableCellEmployeeValue.Text = "[employee]";
            xrTableCellNormalValue.Text = "[totalNormalHours]";
            xrTableCellExtraValue.Text = "[totalExtraHours]";
            xrTableCellDriveValue.Text = "[totalDriveHours]";
            xrTableCellObservationsValue.Text = "[observations]";
            xrTableCellNameValue.TextAlignment = xrTableCellEmployeeValue.TextAlignment = xrTableCellObservationsValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(70F, xrTableCellDay, xrTableCellDayValue);
            Fix(50F, xrTableCellTask, xrTableCellTaskValue, xrTableCellNormal, xrTableCellNormalValue, xrTableCellExtra, xrTableCellExtraValue, xrTableCellDrive, xrTableCellDriveValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
