/*
 * Builds a report of schedule changes, one row per changed day, bound to
 * ScheduleChangesReportViewModel rows. The constructor builds the layout through
 * InitializeComponent and then sets the localized captions. AddReportData must be called before
 * rendering. It sets the logo, title, period and user, turns each row's status code into a name,
 * and binds the list as the data source.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Schedule changes: each employee's day whose schedule was changed in the period, the schedule before and after and the change's status.</summary>
    public partial class EmployeesChangesXtraReport : XtraReport
    {
        /// <summary>
        /// Holds the parameters that supply the company logo and the employee details that supply
        /// the username.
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
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellBefore;
        private XRTableCell xrTableCellAfter;
        private XRTableCell xrTableCellStatus;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellBeforeValue;
        private XRTableCell xrTableCellAfterValue;
        private XRTableCell xrTableCellStatusValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmployeesChangesXtraReport(Logic logic)
        {
            // InitializeComponent creates the controls through Create, so the caption assignments
            // below must come after it.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDate.Text = Resx.Date;
            xrTableCellBefore.Text = Resx.Schedule;
            xrTableCellAfter.Text = Resx.ChangedSchedule;
            xrTableCellStatus.Text = Resx.Status;
        }

        public void AddReportData(List<ScheduleChangesReportViewModel> data, string period, string title, bool brandConfig)
        {
            // When brandConfig is true the logo is assigned even if it is null, which clears the
            // picture.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Mutates the caller's rows: status 1 becomes Approved, 2 becomes Disapproved, and any
            // other value, such as 0 or 3, becomes Pending. StatusName must be set before the
            // bound status cell reads it.
            foreach (var row in data)
                row.StatusName = row.Status == 1 ? Resx.Approved : row.Status == 2 ? Resx.Disapproved : Resx.Pending;
            // The detail cells read Number, Name, Date, ScheduleBefore, ScheduleAfter and
            // StatusName from each row.
            DataSource = data;
        }
    }
}
