/*
 * Prints one table row per proof of life. The designer half lays out the header, the column
 * headings, the page footer and a detail row whose cells bind to the number, name, depName,
 * DateProofOfLife and DateNextProofOfLife columns; the constructor then puts localized captions on
 * them. addData sets the logo, the period line and the user name and binds the given DataTable, so
 * that table must carry those column names for the cells to fill.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Proof-of-life report: one row per proof of life (number, name, department, date, next date) in the period.</summary>
    public partial class XtraReportProofOfLifeReport : XtraReport
    {
        /// <summary>
        /// Source of the company logo and of the user name shown in the footer; used only by
        /// addData.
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
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellNextDate;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellNextDateValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportProofOfLifeReport(Logic logic)
        {
            // Captions follow InitializeComponent, which sets up the controls they belong to.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.LifeProofReport;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDate.Text = Resx.DateOfProofOfLife;
            xrTableCellNextDate.Text = Resx.DateOfNextLifeTest;
        }

        public void addData(DataTable data, DateTime startDate, DateTime endDate, bool brandConfig)
        {
            // A true brandConfig assigns the configured logo even if it is null; otherwise the
            // logo is assigned only when it exists.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // Both dates print as dd-MM-yyyy, the same pattern the designer gives the two date
            // columns.
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The table is bound as passed, and rows print in its order, since no grouping or
            // sorting is set here.
            DataSource = data;
        }
    }
}
