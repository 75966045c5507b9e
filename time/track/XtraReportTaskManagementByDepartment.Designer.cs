using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportTaskManagementByDepartment
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellEmployee, xrTableCellDepartment, xrTableCellCostCenter, xrTableCellCode, xrTableCellTask, xrTableCellDate, xrTableCellHours, xrTableCellIndex)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellEmployeeValue, xrTableCellDepartmentValue, xrTableCellCostCenterValue, xrTableCellCodeValue, xrTableCellTaskValue, xrTableCellDateValue, xrTableCellHoursValue, xrTableCellIndexValue)));
            xrTableCellNumberValue.Text = "[employeeNumber]";
            xrTableCellEmployeeValue.Text = "[employee]";
            xrTableCellDepartmentValue.Text = "[depName]";
            xrTableCellCostCenterValue.Text = "[costCenter]";
            xrTableCellCodeValue.Text = "[code]";
            xrTableCellTaskValue.Text = "[name]";
            xrTableCellDateValue.Text = "[date]";
            xrTableCellHoursValue.Text = "[efectiveHours]";
            xrTableCellIndexValue.Text = "[extraInfo]";
            xrTableCellEmployeeValue.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellDepartmentValue.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellCostCenterValue.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellTaskValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(70F, xrTableCellNumber, xrTableCellNumberValue, xrTableCellCode, xrTableCellCodeValue, xrTableCellDate, xrTableCellDateValue, xrTableCellHours, xrTableCellHoursValue, xrTableCellIndex, xrTableCellIndexValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
