/*
 * InitializeComponent lays out a header with a period line and a seven-column table, and the
 * constructor fills in the localized title and captions. addReportData is called afterwards with
 * the rows and the period text. It sets the logo, the period line and the user in the footer, then
 * binds the rows. Entry and exit come out as full date and time, while the total is shown as it
 * arrives.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Access times: one row per entry/exit pair (number, name, department, device, entry, exit, total time).</summary>
    public partial class XtraReportAccessEmployeesTime : XtraReport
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
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDevice;
        private XRTableCell xrTableCellEntry;
        private XRTableCell xrTableCellExit;
        private XRTableCell xrTableCellTotal;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellDeviceValue;
        private XRTableCell xrTableCellEntryValue;
        private XRTableCell xrTableCellExitValue;
        private XRTableCell xrTableCellTotalValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportAccessEmployeesTime(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.AccessTimes;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellDevice.Text = Resx.Device;
            xrTableCellEntry.Text = Resx.EntryHour;
            xrTableCellExit.Text = Resx.ExitHour;
            // The seven captions are in the same order as the seven value cells of the detail row,
            // so header and data line up by position.
            xrTableCellTotal.Text = Resx.Total;
        }

        public void addReportData(List<ReportAccessEmployeesTimeDto> data, string period, bool brandConfig)
        {
            // The logo is copied when branding is asked for or a company logo exists. Otherwise
            // the picture box keeps its current image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The period text is shown exactly as passed, after the localized Period word and a
            // colon.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Each DTO becomes one row. EntryMovement and ExitMovement are formatted as dd-MM-yyyy
            // HH:mm:ss by the designer, and TotalTime is shown as it comes.
            DataSource = data;
        }
    }
}
