using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportSalary
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCellDepartment, xrTableCellType, xrTableCellValue)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCellDepartmentValue, xrTableCellTypeValue, xrTableCellValueValue)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            xrTableCellDepartmentValue.Text = "[DepartmentName]";
            xrTableCellTypeValue.Text = "[SalaryType]";
            xrTableCellValueValue.Text = "[Value]";
            xrTableCellValueValue.TextFormatString = "{0:0.00}";
            xrTableCellNameValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(120F, xrTableCellNumber, xrTableCellNumberValue, xrTableCellValue, xrTableCellValueValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
