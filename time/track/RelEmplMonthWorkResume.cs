/*
 * Builds the monthly summary report: the designer part lays out a header, a nine-column table
 * whose detail row binds to each employee, a totals row and a page footer, and this part puts
 * localized captions on them. Construct it with a Logic, then call AddData before printing;
 * AddData sets the logo, title, period, user and totals, and last the data source whose employees
 * feed the detail band.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Monthly summary: one row per employee (days, work, extra, late, absences) and the totals.</summary>
    public partial class RelEmplMonthWorkResume : XtraReport
    {
        /// <summary>
        /// Read in AddData for the logo and the signed-in user name; Create skips it because it is
        /// not a report control.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Every band and control field below starts null and is instantiated by Create inside
        /// InitializeComponent, which names each control after its field.
        /// </summary>
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailBand Detail;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1, xrTable2, xrTable3;
        private XRTableRow xrTableRow1, xrTableRow2, xrTableRow3;
        /// <summary>
        /// Fetched by name through Cells with the prefixes xrTableCellHead, xrTableCellValue and
        /// xrTableCellTotal and numbers 1 to 9, so these names must keep that pattern; column i of
        /// the header, detail and totals rows line up by the number i.
        /// </summary>
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7, xrTableCellHead8, xrTableCellHead9;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7, xrTableCellValue8, xrTableCellValue9;
        private XRTableCell xrTableCellTotal1, xrTableCellTotal2, xrTableCellTotal3, xrTableCellTotal4, xrTableCellTotal5, xrTableCellTotal6, xrTableCellTotal7, xrTableCellTotal8, xrTableCellTotal9;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public RelEmplMonthWorkResume(Logic logic)
        {
            // Must come first: it creates every control field, so the assignments below would
            // otherwise hit null fields, and they in turn replace the fixed captions the designer
            // wrote.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.MonthlySummary;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellHead1.Text = Resx.Number;
            xrTableCellHead2.Text = Resx.Name;
            xrTableCellHead3.Text = Resx.Department;
            xrTableCellHead4.Text = Resx.Days;
            xrTableCellHead5.Text = Resx.WorkHours;
            xrTableCellHead6.Text = Resx.ExtraHours;
            xrTableCellHead7.Text = Resx.Delay;
            xrTableCellHead8.Text = Resx.JustifiedFaults;
            xrTableCellHead9.Text = Resx.UnjustifiedAbsences;
            // Only the first totals cell gets a caption; cells 2 to 4 stay blank and 5 to 9 are
            // filled in AddData.
            xrTableCellTotal1.Text = Resx.Total;
        }

        public void AddData(MonthResumeReportViewModel data, DateTime start, DateTime stop, string title, bool brandConfig)
        {
            // The parameters' logo goes into the picture box when brand config is on or a logo
            // exists.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // A null or empty title keeps the localized monthly summary title set in the
            // constructor.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            // Both ends print as two-digit day, two-digit month and four-digit year, joined by " -
            // ".
            xrLabelPeriod.Text = Resx.Period + ": " + start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            xrTableCellTotal5.Text = data.TotalWorkHours;
            xrTableCellTotal6.Text = data.TotalExtraHours;
            xrTableCellTotal7.Text = data.TotalLate;
            xrTableCellTotal8.Text = data.TotalJustifiedAbsences;
            xrTableCellTotal9.Text = data.TotalUnjustifiedAbsences;
            // Set last; each element of Employees becomes one detail row, its values resolved
            // through the bracketed names such as [TotalWorkHours] given to the value cells.
            DataSource = data.Employees;
        }
    }
}
