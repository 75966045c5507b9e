/*
 * Lists raw device movements, one detail row per record of a DataTable, under a header with the
 * logo, title and period and above a footer with the current user. The constructor runs
 * InitializeComponent and then fills in the localized captions. addData then sets the logo, title,
 * period and username and binds the table. The table's columns must be named number, emplName,
 * depName, date, deviceName and extraInfo, as the detail cells read them.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// Movements as the devices read them, not treated by the attendance rules: one row per movement (number,
    /// name, department, date and time, device and extra information) under the report's title and period.
    /// </summary>
    public partial class EmplNotTratedMovsXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the company logo from the parameters and the logged-in user's name, both read
        /// in addData.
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
        /// These two labels are public, unlike the other controls, so code outside the class can
        /// reach the caption and title labels.
        /// </summary>
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellDevice;
        private XRTableCell xrTableCellExtraInfo;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        /// <summary>
        /// The date cell formats its value as day-month-year with hours and minutes.
        /// </summary>
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellDeviceValue;
        private XRTableCell xrTableCellExtraInfoValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmplNotTratedMovsXtraReport(Logic logic, string title)
        {
            // InitializeComponent runs first because the captions below go onto controls that it
            // arranges into the header and footer bands.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = title;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDate.Text = Resx.Date;
            xrTableCellDevice.Text = Resx.Device;
            xrTableCellExtraInfo.Text = Resx.Observations;
        }

        public void addData(DataTable data, DateTime startDate, DateTime endDate, string title, bool brandConfig)
        {
            // The logo is copied whenever one is set. brandConfig changes the outcome only when
            // there is no logo, and then the picture box is given null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // Replaces the title that was passed to the constructor.
            xrLabelReportTitle.Text = title;
            xrLabelPeriod.Text = Resx.Period + ": " + Utils.DateTimeToStringToShowToUser(startDate) + " " + Resx.To.ToLower() + " " + Utils.DateTimeToStringToShowToUser(endDate);
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            DataSource = data;
        }
    }
}
