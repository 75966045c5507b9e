using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class Report_EmployeesDetail
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCellDepartment, xrTableCellProfession, xrTableCellDateBirth, xrTableCellJoinDate, xrTableCellAddress, xrTableCellPostalCode, xrTableCellCompanyEmail, xrTableCellPersonalEmail, xrTableCellMobilePhone)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCellDepartmentValue, xrTableCellProfessionValue, xrTableCellDateBirthValue, xrTableCellJoinDateValue, xrTableCellAddressValue, xrTableCellPostalCodeValue, xrTableCellCompanyEmailValue, xrTableCellPersonalEmailValue, xrTableCellMobilePhoneValue)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            xrTableCellDepartmentValue.Text = "[DepartmentName]";
            xrTableCellProfessionValue.Text = "[Profession]";
            xrTableCellDateBirthValue.Text = "[DateBirth]";
            xrTableCellDateBirthValue.TextFormatString = "{0:dd-MM-yyyy}";
            xrTableCellJoinDateValue.Text = "[JoinDate]";
            xrTableCellJoinDateValue.TextFormatString = "{0:dd-MM-yyyy}";
            xrTableCellAddressValue.Text = "[Address]";
            xrTableCellPostalCodeValue.Text = "[PostalCode]";
            xrTableCellCompanyEmailValue.Text = "[CompanyEmail]";
            xrTableCellPersonalEmailValue.Text = "[PersonalEmail]";
            xrTableCellMobilePhoneValue.Text = "[PersonalMobilePhone]";
            xrTableCellNameValue.TextAlignment = TextAlignment.MiddleLeft;
            Fix(60F, xrTableCellNumber, xrTableCellNumberValue);
            Fix(90F, xrTableCellDateBirth, xrTableCellDateBirthValue, xrTableCellJoinDate, xrTableCellJoinDateValue, xrTableCellPostalCode, xrTableCellPostalCodeValue);
            Detail.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
        }
    }
}
