/*
 * InitializeComponent, in the designer part, places the controls into the bands, and the
 * constructor then gives them their localized texts. addReportData later supplies the logo, the
 * period line, the user and the rows. The title label and both table rows are not private, so
 * derived reports can retitle the report or replace its columns. Several derived reports call
 * addReportData with null and then set DataSource themselves.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Access hits of employees: one row per access movement (number, name, department, date, device).</summary>
    public partial class XtraReportAccessEmployeeMovements : XtraReport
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
        protected XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        protected XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellDevice;
        private XRTable xrTable2;
        protected XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellDeviceValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportAccessEmployeeMovements(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.HitsEmployees;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDate.Text = Resx.Date;
            xrTableCellDevice.Text = Resx.Device;
        }

        public void addReportData(List<ReportAccessEmployeeMovementsDto> data, string period, bool brandConfig)
        {
            // The logo is copied when branding is asked for or a company logo exists. Otherwise
            // the picture box keeps its current image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The period text is shown exactly as passed, after the localized Period word and a
            // colon.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Each DTO becomes one detail row bound to Number, Name, DepartmentName, Date and
            // DeviceName. A null list, as derived reports pass, leaves the report without data
            // until they set DataSource.
            DataSource = data;
        }
    }
}
