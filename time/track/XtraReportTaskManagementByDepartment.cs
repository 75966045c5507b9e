/*
 * Lists task hours row by row. The designer half binds the detail cells to employeeNumber,
 * employee, depName, costCenter, code, name, date, efectiveHours and extraInfo, and left-aligns
 * the employee, department, cost-centre and task columns. The constructor sets the column
 * captions. addData sets the logo, the caller's title, a period line that also carries the overall
 * total, and the user name, then binds the data table.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using System.Data;

namespace time.track
{
    /// <summary>Hours per employee, department and cost centre: a row an employee's day on a task with its cost centre and its hours converted by the task's index, the total of them all in the header.</summary>
    public partial class XtraReportTaskManagementByDepartment : XtraReport
    {
        /// <summary>
        /// Source of the logo and of the footer's user name; read only in addData.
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
        private XRTableCell xrTableCellEmployee;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellCostCenter;
        private XRTableCell xrTableCellCode;
        private XRTableCell xrTableCellTask;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellHours;
        private XRTableCell xrTableCellIndex;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellEmployeeValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellCostCenterValue;
        private XRTableCell xrTableCellCodeValue;
        private XRTableCell xrTableCellTaskValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellHoursValue;
        private XRTableCell xrTableCellIndexValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportTaskManagementByDepartment(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellEmployee.Text = Resx.Employee;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellCostCenter.Text = Resx.CostCenter;
            xrTableCellCode.Text = Resx.Code;
            xrTableCellTask.Text = Resx.Task;
            xrTableCellDate.Text = Resx.Date;
            xrTableCellHours.Text = Resx.Hours;
            // The Index heading stands over the extraInfo column in the designer layout.
            xrTableCellIndex.Text = Resx.Index;
        }

        /// <summary>
        /// totalFinal counts minutes for the whole report and appears only in the header's period
        /// line, not in any row.
        /// </summary>
        public void addData(DataTable employees, DataTable data, int totalFinal, DateTime startDate, DateTime endDate, string title, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The title is taken as passed; the constructor gives this label no caption, so
            // nothing else fills it.
            xrLabelReportTitle.Text = title;
            // Period dates print as dd-MM-yyyy, followed by three spaces, the total caption, and
            // the minutes turned into hour text by SharedUtils.MinutesToHourFormat.
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy") + "   " + Resx.Total + ": " + SharedUtils.MinutesToHourFormat(totalFinal);
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The date cell has no format string in the layout, so dates print as the table
            // delivers them.
            DataSource = data;
        }
    }
}
