/*
 * Lists the employee register, one detail row per RegisterEmployeesReportViewModel item, reading
 * Number, Name, DepartmentName, Profession, DateBirth, JoinDate and Address. The constructor lays
 * out the bands, fixes the title to the localized register text and sets the captions. AddData
 * sets the logo, a date line, the username and the list as data source. Birth and admission dates
 * print as day-month-year.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Register of employees: number, name, department, profession, birth and admission dates, address.</summary>
    public partial class EmplRegisterXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the company logo and the current user's name for AddData.
        /// </summary>
        private readonly Logic _logic;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        /// <summary>
        /// These two labels are public so that code outside the class can reach the caption and
        /// title labels.
        /// </summary>
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        /// <summary>
        /// For this report, the label shows the day AddData runs rather than a period.
        /// </summary>
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellProfession;
        private XRTableCell xrTableCellDateBirth;
        private XRTableCell xrTableCellJoinDate;
        private XRTableCell xrTableCellAddress;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellProfessionValue;
        private XRTableCell xrTableCellDateBirthValue;
        private XRTableCell xrTableCellJoinDateValue;
        private XRTableCell xrTableCellAddressValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmplRegisterXtraReport(Logic logic)
        {
            // InitializeComponent runs first so that the captions set below land on controls
            // already placed in their bands.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.EmployeeRegistration;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellProfession.Text = Resx.Profession;
            xrTableCellDateBirth.Text = Resx.DateBirth;
            xrTableCellJoinDate.Text = Resx.AdmissionDate;
            xrTableCellAddress.Text = Resx.Address;
        }

        public void AddData(List<RegisterEmployeesReportViewModel> data, bool brandConfig)
        {
            // Any logo that is set is copied. Without a logo, brandConfig true assigns null to the
            // picture box.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // DateTime.Now reads the machine's local clock, so the line shows the local date when
            // AddData runs, in dash-separated day-month-year form.
            xrLabelPeriod.Text = Resx.Date + ": " + DateTime.Now.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The list is bound as is, so each item's properties must carry the names that the
            // detail cells read.
            DataSource = data;
        }
    }
}
