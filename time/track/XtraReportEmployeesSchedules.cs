/*
 * Builds the employees' schedules report. The designer layout gives a header with logo, title and
 * period, a column-head row, and a detail row bound to EmployeesSchedulesReportViewModel
 * properties; the constructor sets the localized texts. AddData, called after construction, sets
 * the logo, title, period and user name, then binds the list so that each item prints as one
 * detail row.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Employees' schedules: each employee's day of the period with the schedule planned for it and its hours.</summary>
    public partial class XtraReportEmployeesSchedules : XtraReport
    {
        /// <summary>
        /// Supplies the company logo and the user name printed in the footer.
        /// </summary>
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
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellSchedule;
        private XRTableCell xrTableCellEntry;
        private XRTableCell xrTableCellExit;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellScheduleValue;
        private XRTableCell xrTableCellEntryValue;
        private XRTableCell xrTableCellExitValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportEmployeesSchedules(Logic logic)
        {
            // Builds the layout first, so the texts set below land on the cells it has placed.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDate.Text = Resx.Date;
            // The schedule column's cells join abbreviation and schedule name with " - "; for
            // abbreviation "N" and schedule "Night" the cell reads "N - Night".
            xrTableCellSchedule.Text = Resx.Schedule;
            xrTableCellEntry.Text = Resx.EntryHour;
            xrTableCellExit.Text = Resx.ExitHour;
        }

        public void AddData(List<EmployeesSchedulesReportViewModel> data, string period, string title, bool brandConfig)
        {
            // The logo is assigned only when brandConfig is set or a logo exists; otherwise the
            // picture box keeps what it had.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            // The period text is used exactly as the caller formatted it, after the localized
            // label.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Binding comes last, after the header labels are filled; the Date cell formats each
            // item's date as dd-MM-yyyy, while EntryHour and ExitHour print as the view model
            // gives them.
            DataSource = data;
        }
    }
}
