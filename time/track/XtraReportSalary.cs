/*
 * Prints one row per salary entry of a month. The designer half binds the detail cells to the
 * Number, Name, DepartmentName, SalaryType and Value of each view model, with Value shown to two
 * decimals, and the constructor sets the title and captions. AddData then sets the logo, the month
 * line and the user name and binds the list as the data source.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Accumulated salary per month: each employee's salary values of the month added up per salary type.</summary>
    public partial class XtraReportSalary : XtraReport
    {
        /// <summary>
        /// Supplies the logo and the footer's user name; used only in AddData.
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
        private XRTableCell xrTableCellType;
        private XRTableCell xrTableCellValue;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellTypeValue;
        private XRTableCell xrTableCellValueValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportSalary(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.AccumulatedSalaryPerMonth;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellType.Text = Resx.Type;
            xrTableCellValue.Text = Resx.Value;
        }

        public void AddData(List<EmployeeSalaryReportViewModel> data, DateTime date, string subtitle, bool brandConfig)
        {
            // With brandConfig set, the configured logo is assigned even when it is null;
            // otherwise only an existing logo is assigned.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // Only month and year are printed. A null or empty subtitle adds nothing; any other
            // subtitle is appended after one space.
            xrLabelPeriod.Text = Resx.Month + ": " + date.ToString("MM-yyyy") + (string.IsNullOrEmpty(subtitle) ? "" : " " + subtitle);
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The list is bound as given, one detail row per item in its order; a Value of 1234.5
            // prints as 1234.50.
            DataSource = data;
        }
    }
}
