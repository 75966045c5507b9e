/*
 * Builds a printable meal-allowance table. The constructor lays the report out and puts localized
 * captions on the column headers. AddData then fills in the logo, the title, the
 * company-and-period line and the user name, and binds the rows of a MealAllowanceReportViewModel
 * as the data source. AddData must be called before the report is shown, because only it supplies
 * the title and the rows.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Meal allowance: per employee its days of the period with worked hours, those discounted by absences and the days that give the allowance.</summary>
    public partial class XtraReportMealAllowance : XtraReport
    {
        /// <summary>
        /// Supplies the company logo through Parameters and the user name through EmployeeDetails;
        /// it is read only in AddData.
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
        private XRTableCell xrTableCellWorked;
        private XRTableCell xrTableCellDiscounted;
        private XRTableCell xrTableCellDays;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellWorkedValue;
        private XRTableCell xrTableCellDiscountedValue;
        private XRTableCell xrTableCellDaysValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportMealAllowance(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            // Captions are set once InitializeComponent has run; the title label is left for
            // AddData.
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellWorked.Text = Resx.WorkDays;
            xrTableCellDiscounted.Text = Resx.DiscountedDays;
            xrTableCellDays.Text = Resx.MealAllowance;
        }

        public void AddData(MealAllowanceReportViewModel data, DateTime start, DateTime end, string companyName, string title, bool brandConfig)
        {
            // With brandConfig on, the configured logo is assigned even when it is null. With it
            // off, a logo is assigned only when one exists; otherwise the picture box keeps
            // whatever the layout gave it.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // Only an exact empty string falls back to the default caption; any other value, null
            // included, is assigned as passed.
            xrLabelReportTitle.Text = title == "" ? Resx.MealAllowance : title;
            // Reads as company, then the period caption, then both dates as two-digit day,
            // two-digit month and four-digit year joined by dashes.
            xrLabelPeriod.Text = companyName + " - " + Resx.Period + ": " + start.ToString("dd-MM-yyyy") + " - " + end.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The report is bound to the view model's Rows collection, not to the model itself.
            DataSource = data.Rows;
        }
    }
}
