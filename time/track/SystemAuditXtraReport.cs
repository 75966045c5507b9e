/*
 * Prints audit entries as a four-column table of date, description, name and application under a
 * header with the logo, title and period. The constructor builds the layout and localizes its
 * captions; addReportData then copies the logo, writes the period and user, and binds a DataTable
 * whose rows become the detail rows.
 */
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Audit report: one row per audit entry (date, description, name, app) under the period.</summary>
    public partial class SystemAuditXtraReport : XtraReport
    {
        /// <summary>
        /// Source of the logo and the signed-in user in addReportData.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Created by Create inside InitializeComponent and named after the field.
        /// </summary>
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
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellDescription;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellApp;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellDescriptionValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellAppValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public SystemAuditXtraReport(Logic logic)
        {
            // Must run before the captions below, since it creates the controls they are set on.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Audit;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellDate.Text = Resx.Date;
            xrTableCellDescription.Text = Resx.Description;
            xrTableCellName.Text = Resx.Name;
            xrTableCellApp.Text = Resx.Application;
        }

        public void addReportData(DataTable data, string period, bool brandConfig)
        {
            // Copies the parameters' logo when brand config is on or a logo exists.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The period arrives already formatted by the caller and is printed as given after the
            // caption.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The table's columns must be named date, description, name and app, the names the
            // value cells bind to.
            DataSource = data;
        }
    }
}
