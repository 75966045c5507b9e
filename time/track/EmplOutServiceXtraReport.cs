/*
 * Lists the hours each employee spent on each task in a period by binding the Rows of an
 * EmployeeTaskManagementReportViewModel to a detail row. That row reads Number, EmployeeName,
 * DepartmentName, Code, TaskName and Hours. After laying out the bands, the constructor fixes the
 * title to the localized hours-by-employees text. AddData sets the logo, the period, the username
 * and the data source.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Hours by employees: the time each chosen employee spent on each task in the period.</summary>
    public partial class EmplOutServiceXtraReport : XtraReport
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
        private XRTableCell xrTableCellEmployee;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellCode;
        private XRTableCell xrTableCellTask;
        private XRTableCell xrTableCellHours;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        /// <summary>
        /// The employee, department and task detail cells are left-aligned.
        /// </summary>
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellEmployeeValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellCodeValue;
        private XRTableCell xrTableCellTaskValue;
        private XRTableCell xrTableCellHoursValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmplOutServiceXtraReport(Logic logic)
        {
            // InitializeComponent runs first so that the captions below land on controls already
            // placed in their bands.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.HoursByEmployees;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellEmployee.Text = Resx.Employee;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellCode.Text = Resx.Code;
            xrTableCellTask.Text = Resx.Task;
            xrTableCellHours.Text = Resx.Hours;
        }

        public void AddData(EmployeeTaskManagementReportViewModel report, DateTime startDate, DateTime endDate, bool brandConfig)
        {
            // Any logo that is set is copied. When no logo is set, brandConfig true gives the
            // picture box null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            var data = report.Rows;
            // The dates use a dash-separated day-month-year form. Unlike the hours-per-task
            // report, this period line carries no company name.
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            DataSource = data;
        }
    }
}
