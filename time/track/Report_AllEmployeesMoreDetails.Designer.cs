using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class Report_AllEmployeesMoreDetails
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCellDepartment, xrTableCellProfession, xrTableCellEmail, xrTableCellMobilePhone, xrTableCellActive)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCellDepartmentValue, xrTableCellProfessionValue, xrTableCellEmailValue, xrTableCellMobilePhoneValue, xrTableCellActiveValue)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            xrTableCellDepartmentValue.Text = "[DepartmentName]";
            xrTableCellProfessionValue.Text = "[Profession]";
            xrTableCellEmailValue.Text = "[CompanyEmail]";
            xrTableCellMobilePhoneValue.Text = "[PersonalMobilePhone]";
            xrTableCellActiveValue.Text = "[Enable]";
            xrTableCellNameValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(80F, xrTableCellNumber, xrTableCellNumberValue, xrTableCellActive, xrTableCellActiveValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
