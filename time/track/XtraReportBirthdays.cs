/*
 * Lists employees from a list of BirthdaysReportViewModel bound directly as the DataSource, one
 * detail row each, with Number, Name, DepartmentName and DateBirth printed as dd-MM-yyyy. The
 * constructor runs InitializeComponent before setting the fixed localized texts into the controls
 * it created. AddData then fills the logo, the month line, the company and the user, and binds the
 * list last.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Birthdays: the employees born in the month, with their date of birth.</summary>
    public partial class XtraReportBirthdays : XtraReport
    {
        private readonly Logic _logic;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRLabel xrLabelCompany;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDateBirth;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDateBirthValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportBirthdays(Logic logic)
        {
            // The controls receiving these texts exist only after InitializeComponent has run.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Birthdays;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDateBirth.Text = Resx.DateBirth;
        }

        public void AddData(List<BirthdaysReportViewModel> data, DateTime date, string companyName, string subtitle, bool brandConfig)
        {
            // The logo is assigned when branding is on or a logo exists; with branding on and no
            // logo, Image is set to null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // Only the month and year of date are shown, for example a date in March 2024 with
            // subtitle "A" reads "<Month>: 03-2024 A". A null or empty subtitle adds nothing, not
            // even the space.
            xrLabelPeriod.Text = Resx.Month + ": " + date.ToString("MM-yyyy") + (string.IsNullOrEmpty(subtitle) ? "" : " " + subtitle);
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The list's items become the detail rows in list order, since the report sets no
            // grouping or sorting.
            DataSource = data;
        }
    }
}
