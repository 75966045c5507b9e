/*
 * Lists employees' contracts, one detail row per EmployeesContractsReportViewModel item, reading
 * Number, Name, DepartmentName, Contract, StartDate and EndDate. Both dates print as
 * day-month-year. Unlike the other reports here, the constructor sets no title. AddData supplies
 * the title and a period text that the caller has already formatted, along with the logo, the
 * username and the data source.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Contracts: the employees' contracts that end in the period, soonest first.</summary>
    public partial class EmployeeContractsXtraReport : XtraReport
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
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellContract;
        private XRTableCell xrTableCellStartDate;
        private XRTableCell xrTableCellEndDate;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellContractValue;
        private XRTableCell xrTableCellStartDateValue;
        private XRTableCell xrTableCellEndDateValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmployeeContractsXtraReport(Logic logic)
        {
            // InitializeComponent runs first so that the captions land on controls already placed
            // in their bands. The title label is left for AddData to fill.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellContract.Text = Resx.Contract;
            xrTableCellStartDate.Text = Resx.StartDate;
            xrTableCellEndDate.Text = Resx.EndDate;
        }

        public void AddData(List<EmployeesContractsReportViewModel> data, string period, string title, bool brandConfig)
        {
            // Any logo that is set is copied. Without one, brandConfig true assigns null to the
            // picture box.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            // The period string is shown exactly as given, after the localized label and a colon,
            // with no date formatting here.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The list is bound as is, so each item's properties must carry the names that the
            // detail cells read.
            DataSource = data;
        }
    }
}
