/*
 * Builds a two-level report: the employees table is the main DataSource, and for each employee row
 * the DataSourceRowChanged handler builds a fresh table of that employee's weeks and binds it to
 * the nested DetailReport. The constructor calls InitializeComponent, which lays out the bands and
 * hooks the handler. addData then stores every employee's day rows in result and binds the
 * employees, so each printed employee reads result through the handler. Weekly sums are plain
 * doubles of hours, formatted for display by logicReportBalance.Hours.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using Reporting;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Accumulated per week: per selected employee its weeks (first and last day), each week's expected and effective hours, its balance and the balance accumulated up to it.</summary>
    public partial class XtraReportAccumulatedPerWeek : XtraReport
    {
        private readonly Logic _logic;
        /// <summary>
        /// Day rows of every employee, replaced by addData; the handler reads the columns
        /// idEmployee, weekCalc, date, HoursExpectedWork and HoursEfectiveWork from it.
        /// </summary>
        private DataTable result = new DataTable();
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
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabelCompany;
        private XRLabel xrLabelEmployee;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportAccumulatedPerWeek(Logic logic, string title)
        {
            // The texts set below go into controls that InitializeComponent creates and places, so
            // it has to run first.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = title;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellHead1.Text = Resx.Week;
            xrTableCellHead2.Text = Resx.StartDate;
            xrTableCellHead3.Text = Resx.EndDate;
            xrTableCellHead4.Text = Resx.ExpectedHours;
            xrTableCellHead5.Text = Resx.EffectiveHours;
            xrTableCellHead6.Text = Resx.Balance;
            xrTableCellHead7.Text = Resx.Total;
        }

        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, bool brandConfig)
        {
            // The logo is assigned when branding is on or a logo exists; with branding on and no
            // logo, Image is set to null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");
            // result is stored before the employees are bound, because the row handler filters it
            // for each employee the report prints.
            result = data;
            DataSource = employees;
        }

        // The current employee's days summed per week (in the order of its days), with the balance accumulated week by week.
        private void XtraReportAccumulatedPerWeek_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // When the current row is not a DataRowView, DetailReport keeps whatever source it
            // had.
            if (!(GetCurrentRow() is DataRowView employee))
                return;
            var weeks = new DataTable();
            // Every column is a string, and the names match the [week], [start] ... [accumulated]
            // bindings of the detail cells.
            foreach (var column in new[] { "week", "start", "end", "expected", "efective", "balance", "accumulated" })
                weeks.Columns.Add(column, typeof(string));
            // Restarts at zero per employee, so the running balance never carries from one
            // employee to the next.
            double accumulated = 0;
            // GroupBy keeps the order in which each weekCalc first appears, so weeks follow the
            // order of the filtered days; weekCalc must hold a boxed int or the cast throws.
            foreach (var week in Utils.FilterTable(result, string.Format("idEmployee = '{0}'", employee["idEmployee"])).Rows.Cast<DataRow>().GroupBy(r => (int)r["weekCalc"]))
            {
                // The hour columns must hold boxed floats for these casts; the sums are taken as
                // doubles.
                double expected = week.Sum(r => (float)r["HoursExpectedWork"]), efective = week.Sum(r => (float)r["HoursEfectiveWork"]);
                // Worked example: week 1 expected 40, effective 42 gives balance 2 and accumulated
                // 2; week 2 expected 40, effective 37 gives balance -3 and accumulated -1.
                accumulated += efective - expected;
                // start and end are the date of the group's first and last row in table order, not
                // its minimum and maximum.
                weeks.Rows.Add(week.Key, week.First()["date"], week.Last()["date"], logicReportBalance.Hours(expected), logicReportBalance.Hours(efective),
                    logicReportBalance.Hours(efective - expected), logicReportBalance.Hours(accumulated));
            }
            DetailReport.DataSource = weeks;
        }
    }
}
