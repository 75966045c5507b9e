/*
 * The designer part lays out a five-column table and a header with period and company lines, and
 * the constructor sets the localized texts. addData fills the header and footer. It then adds two
 * text columns to the caller's DataTable and fills them for each row from its Month, Year and
 * Balance fields. The report binds to these derived columns instead of the raw ones.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Accumulated package hours: one row per employee and month (number, name, department, month, balance in hours).</summary>
    public partial class XtraReportAccumulatedPackageHours : XtraReport
    {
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
        private XRLabel xrLabelCompany;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellMonth;
        private XRTableCell xrTableCellBalance;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellMonthValue;
        private XRTableCell xrTableCellBalanceValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportAccumulatedPackageHours(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.AccumulatedPackageHours;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellMonth.Text = Resx.Month;
            xrTableCellBalance.Text = Resx.Balance;
        }

        /// <summary>Lays out the rows of GetAllHoursPackageFiltrerByAllEmployeesMonth; each month shows as MM-yyyy and its balance (minutes) as hours.</summary>
        public void addData(DataTable data, string period, string companyName, string subtitle, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // When the subtitle is not null or empty, it follows the period after a single space.
            xrLabelPeriod.Text = Resx.Period + ": " + period + (string.IsNullOrEmpty(subtitle) ? "" : " " + subtitle);
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The columns are added to the table passed in, which must not already contain
            // monthText or balanceHours, or Columns.Add throws DuplicateNameException. A second
            // call with the same table fails in this way.
            data.Columns.Add("monthText", typeof(string));
            data.Columns.Add("balanceHours", typeof(string));
            foreach (DataRow row in data.Rows)
            {
                // Month 3 gives "03-" followed by the Year value as stored.
                row["monthText"] = Convert.ToInt32(row["Month"]).ToString("00") + "-" + row["Year"];
                // Balance is read as a float and cast to int, which drops the fraction toward
                // zero. For example, 90.7 becomes 90 minutes and -90.7 becomes -90 before
                // formatting.
                row["balanceHours"] = SharedUtils.MinutesToHourFormat((int)Convert.ToSingle(row["Balance"]));
            }
            // Rows are bound through number, name, depName, monthText and balanceHours.
            DataSource = data;
        }
    }
}
