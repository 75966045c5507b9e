/*
 * Builds the scales listing. InitializeComponent lays out a header, a row of column captions and a
 * detail row bound to Number, Name, DepartmentName, Scale, StartDate and EndDate, with dates
 * printed as day-month-year. The constructor fills the captions with localized text. AddReportData
 * then sets the logo, title, period and user and hands the rows over as the data source.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Scales: the service scales each employee is on in the period, with their start and end dates.</summary>
    public partial class EmployeesScalesXtraReport : XtraReport
    {
        /// <summary>
        /// Source of the company logo and of the signed-in user's name, both read in AddReportData.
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
        private XRTableCell xrTableCellScale;
        private XRTableCell xrTableCellStart;
        private XRTableCell xrTableCellEnd;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellScaleValue;
        private XRTableCell xrTableCellStartValue;
        private XRTableCell xrTableCellEndValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public EmployeesScalesXtraReport(Logic logic)
        {
            // Builds and places the controls first; the captions assigned below go into cells set
            // up there.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellScale.Text = Resx.Scale;
            xrTableCellStart.Text = Resx.StartDate;
            xrTableCellEnd.Text = Resx.EndDate;
        }

        public void AddReportData(List<ScaleReportViewModel> data, string period, string title, bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when none is set, so the picture
            // stays empty; with it false, a set logo is still shown.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            // The localized caption, a colon and a space, then the period text as given.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Each list item becomes one detail row, in list order.
            DataSource = data;
        }
    }
}
