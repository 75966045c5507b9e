/*
 * Lists hours per task for a period by binding the Rows of a TaskManagementReportViewModel to a
 * detail row that reads Code, TaskName, Number, EmployeeName and Hours. The constructor lays out
 * the bands and sets the captions and the given title. AddData then sets the logo, the period line
 * with the company name, the username and the data source.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Hours per task: the time spent on each chosen task in the period, per employee when the page asks for them, with the company's name.</summary>
    public partial class EmplOutServiceTasksXtraReport : XtraReport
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
        /// These two labels are public so that code outside the class can change the caption and
        /// title labels.
        /// </summary>
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellCode;
        private XRTableCell xrTableCellTask;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellEmployee;
        private XRTableCell xrTableCellHours;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        /// <summary>
        /// In the detail cells, task and employee text is left-aligned and the other cells keep the
        /// designer's alignment.
        /// </summary>
        private XRTableCell xrTableCellCodeValue;
        private XRTableCell xrTableCellTaskValue;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellEmployeeValue;
        private XRTableCell xrTableCellHoursValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmplOutServiceTasksXtraReport(Logic logic, string title)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = title;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellCode.Text = Resx.Code;
            xrTableCellTask.Text = Resx.Task;
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellEmployee.Text = Resx.Employee;
            xrTableCellHours.Text = Resx.Hours;
        }

        public void AddData(TaskManagementReportViewModel report, DateTime startDate, DateTime endDate, string companyName, bool brandConfig)
        {
            // The logo is copied whenever one is set. brandConfig matters only when none is set,
            // and then the picture box is given null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            var data = report.Rows;
            // Both dates print as day-month-year with dashes, joined by a dash. The company name
            // follows after three spaces.
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy") + "   " + companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Rows becomes the data source, so its items must expose the field names that the
            // detail cells read.
            DataSource = data;
        }
    }
}
