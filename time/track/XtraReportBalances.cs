/*
 * Prints a balance per employee: the employees table is the main DataSource, so each Detail row
 * shows number, name, expectedTotal, efectiveTotal and balance from that employee's own row. For
 * each employee row the handler filters result down to that employee's days and binds them to the
 * nested DetailReport. The constructor runs InitializeComponent and then sets the localized heads.
 * Heads 3 to 8 keep the E1, S1 ... S3 texts the designer gives them. addData fills the header,
 * footer user and period, stores the day rows and binds the employees last.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Balance: per selected employee its expected and effective hours and their balance, then its days (movements and hours).</summary>
    public partial class XtraReportBalances : XtraReport
    {
        private readonly Logic _logic;
        /// <summary>
        /// All employees' day rows, replaced by addData and filtered per employee; it needs an
        /// idEmployee column for the filter.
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
        private XRTable xrTableEmployee;
        private XRTableRow xrTableRowEmployee;
        private XRTableCell xrTableCellNumber, xrTableCellNumberValue, xrTableCellName, xrTableCellNameValue, xrTableCellExpected, xrTableCellExpectedValue,
            xrTableCellEfective, xrTableCellEfectiveValue, xrTableCellBalance, xrTableCellBalanceValue;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7,
            xrTableCellHead8, xrTableCellHead9, xrTableCellHead10, xrTableCellHead11, xrTableCellHead12, xrTableCellHead13;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7,
            xrTableCellValue8, xrTableCellValue9, xrTableCellValue10, xrTableCellValue11, xrTableCellValue12, xrTableCellValue13;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportBalances(Logic logic)
        {
            // InitializeComponent has to come first, since it creates the labels and cells the
            // texts go into.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            // Default title; addData replaces it only when a title other than "" is passed.
            xrLabelReportTitle.Text = Resx.ReportBalance;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number + ":";
            xrTableCellName.Text = Resx.Name + ":";
            // The chained assignment gives the employee row's label and the day table's head the
            // same text.
            xrTableCellExpected.Text = xrTableCellHead9.Text = Resx.ExpectedHours;
            xrTableCellEfective.Text = xrTableCellHead10.Text = Resx.EffectiveHours;
            xrTableCellBalance.Text = Resx.Balance;
            xrTableCellHead1.Text = Resx.Date;
            xrTableCellHead2.Text = Resx.Day;
            xrTableCellHead11.Text = Resx.ExtraHours;
            xrTableCellHead12.Text = Resx.LateTime;
            xrTableCellHead13.Text = Resx.Absence;
        }

        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {
            // The logo is assigned when branding is on or a logo exists; with branding on and no
            // logo, Image is set to null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            if (title != "")
                xrLabelReportTitle.Text = title;
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");
            // Stored before the employees are bound, as the row handler reads result for every
            // employee printed.
            result = data;
            DataSource = employees;
        }

        // The employee's days, filtered by the current employee row.
        private void XtraReportBalances_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // The id is quoted into a filter expression, for example idEmployee = '42'; a current
            // row that is not a DataRowView leaves the previous day rows bound.
            if (GetCurrentRow() is DataRowView employee)
                DetailReport.DataSource = Utils.FilterTable(result, string.Format("idEmployee = '{0}'", employee["idEmployee"]));
        }
    }
}
