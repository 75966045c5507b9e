/*
 * Prints a timesheet as a master report over employees with two nested detail reports. addData
 * stores the days table and the totals table in fields, then binds the employees table. As the
 * report moves to each employee row, the row-changed handler filters both stored tables by that
 * employee's idEmployee. It binds the results to the days report and to the cost-center totals
 * report. The days report shows each day's schedule, three entry/exit pairs and the expected,
 * effective and extra hours. The totals report shows the cost-center code, name and percentage.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Timesheet: per selected employee its days (schedule, movements, hours) and its cost-center totals.</summary>
    public partial class XtraReportTimesheet : XtraReport
    {
        private readonly Logic _logic;
        /// <summary>
        /// Holds the days of all employees, which the row-changed handler filters per employee. It
        /// starts as an empty table rather than null.
        /// </summary>
        private DataTable result = new DataTable();
        /// <summary>
        /// Holds the cost-center totals of all employees. It may lack an idEmployee column, in
        /// which case it is bound unfiltered.
        /// </summary>
        private DataTable totals = new DataTable();
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;
        private DetailReportBand DetailReport;
        private GroupHeaderBand GroupHeader1;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabelCompany;
        private XRLabel xrLabelNumber;
        private XRLabel xrLabelNumberValue;
        private XRLabel xrLabelName;
        private XRLabel xrLabelNameValue;
        private XRLabel xrLabelCostCenter;
        private XRLabel xrLabelCostCenterValue;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7,
            xrTableCellHead8, xrTableCellHead9, xrTableCellHead10, xrTableCellHead11, xrTableCellHead12, xrTableCellHead13;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7,
            xrTableCellValue8, xrTableCellValue9, xrTableCellValue10, xrTableCellValue11, xrTableCellValue12, xrTableCellValue13;
        private XRTableCell xrTableCellTotal1, xrTableCellTotal2, xrTableCellTotal3;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportTimesheet(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Timesheet;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrLabelNumber.Text = Resx.Number + ":";
            xrLabelName.Text = Resx.Name + ":";
            xrLabelCostCenter.Text = Resx.CostCenter + ":";
            xrTableCellHead1.Text = Resx.Date;
            xrTableCellHead3.Text = Resx.Schedule;
            xrTableCellHead10.Text = Resx.ExpectedHours;
            xrTableCellHead11.Text = Resx.EffectiveHours;
            xrTableCellHead12.Text = Resx.ExtraHours;
            xrTableCellHead13.Text = Resx.Absence;
        }

        public void addData(DataTable employees, DataTable data, DataTable totalEmployees, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // An empty title keeps the Resx.Timesheet caption set in the constructor.
            if (title != "")
                xrLabelReportTitle.Text = title;
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");
            result = data;
            // A null totals table becomes an empty one. It has no idEmployee column, so the
            // handler binds it unfiltered, and it has no rows to print.
            totals = totalEmployees ?? new DataTable();
            // Bound after result and totals are stored, because the row-changed handler filters
            // those fields for each employee row.
            DataSource = employees;
        }

        // Each employee's days and totals, filtered by the current employee row.
        private void XtraReportTimesheet_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // A row that is not a DataRowView gives no idEmployee to filter by, so both detail
            // reports keep their previous data sources.
            if (!(GetCurrentRow() is DataRowView employee))
                return;
            // For an employee whose idEmployee is 7, the filter reads idEmployee = '7', with the
            // value placed in quotes as it stands.
            string sWhere = string.Format("idEmployee = '{0}'", employee["idEmployee"]);
            DetailReport.DataSource = Utils.FilterTable(result, sWhere);
            // When totals has an idEmployee column, it is filtered like the days. Otherwise the
            // whole totals table is repeated under every employee.
            DetailReport1.DataSource = totals.Columns.Contains("idEmployee") ? Utils.FilterTable(totals, sWhere) : totals;
        }
    }
}
