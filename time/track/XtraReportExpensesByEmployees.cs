/*
 * Builds a master-detail expenses report: the Detail band prints one employee with the total of
 * his expenses, and the nested DetailReport prints those expenses as rows. addData keeps the full
 * expense list in a field and binds only the employees that have expenses. As the report moves to
 * each employee, the row-changed handler wired in InitializeComponent filters the kept list to
 * that employee and sets the total, so addData must run before the report is generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Expenses by employee: per selected employee with expenses, each expense of the period (date, description, value, approval) and their total.</summary>
    public partial class XtraReportExpensesByEmployees : XtraReport
    {
        private readonly Logic _logic;
        /// <summary>
        /// Holds all expenses of the period for the per-employee filter; it stays empty until
        /// addData replaces it.
        /// </summary>
        private List<ExpenseWithApprovalsDto> expenses = new List<ExpenseWithApprovalsDto>();
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;
        private DetailReportBand DetailReport;
        private GroupHeaderBand GroupHeader1;
        private DetailBand Detail1;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRLabel xrLabelEmployee;
        private XRLabel xrLabelTotal;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportExpensesByEmployees(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            // The title is a fixed text, not a localized resource.
            xrLabelReportTitle.Text = "Despesas por funcionário";
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellHead1.Text = Resx.Date;
            xrTableCellHead2.Text = Resx.Description;
            xrTableCellHead3.Text = Resx.Value;
            xrTableCellHead4.Text = Resx.Status;
            xrTableCellHead5.Text = Resx.Approved;
        }

        public void addData(List<ExpenseWithApprovalsDto> data, List<EmployeeReportDto> employees, DateTime start, DateTime stop, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelPeriod.Text = Resx.Period + ": " + start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Status codes become the text the Status column binds to through StatusName: 1 gives
            // approved, 2 disapproved, and any other value pending.
            foreach (var expense in data)
                expense.StatusName = expense.Status == 1 ? Resx.Approved : expense.Status == 2 ? Resx.Disapproved : Resx.Pending;
            // Kept before DataSource is set, since each employee row reads its expenses from this
            // list.
            expenses = data;
            // Employees without any expense are dropped, duplicates sharing an IdEmployees keep
            // only their first entry, and the rest are sorted by name; for example, employees 5, 7
            // and 5 with expenses only for 5 give a single row for 5.
            DataSource = employees.Where(e => data.Any(x => x.IdEmployees == e.IdEmployees)).GroupBy(e => e.IdEmployees).Select(g => g.First()).OrderBy(e => e.Name).ToList();
        }

        // The current employee's expenses and their total.
        private void XtraReportExpensesByEmployees_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // A current row that is not an EmployeeReportDto leaves the nested report and the
            // total unchanged.
            if (!(GetCurrentRow() is EmployeeReportDto employee))
                return;
            // Filtering per row keeps each employee's nested table limited to his own expenses.
            var own = expenses.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
            DetailReport.DataSource = own;
            // The total sums the employee's values and prints them with two decimals; values of
            // 12.5 and 7.25 print as 19.75, using the current culture's decimal separator.
            xrLabelTotal.Text = Resx.Total + ": " + own.Sum(x => x.Value).ToString("0.00");
        }
    }
}
