/*
 * Lists the function each employee holds, from a list of CareerFunctionReportViewModel bound
 * directly as the DataSource, one detail row per item with Number, Name, DepartmentName, Code and
 * CareerFunction. The constructor runs InitializeComponent and then sets the localized texts into
 * the controls it created. AddData fills the logo, the date line and the user, then binds the
 * list. Unlike the birthdays report, this one has no company label.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Career functions: the function each employee holds on the date.</summary>
    public partial class XtraReportCareerFunction : XtraReport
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
        private XRTableCell xrTableCellCode;
        private XRTableCell xrTableCellFunction;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRTableCell xrTableCellCodeValue;
        private XRTableCell xrTableCellFunctionValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportCareerFunction(Logic logic)
        {
            // InitializeComponent must run before the texts below, since it creates and places the
            // labels and cells.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            // The title and the function column's head share the same resource text.
            xrLabelReportTitle.Text = Resx.ProfessionalCategory;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
            xrTableCellCode.Text = Resx.Code;
            xrTableCellFunction.Text = Resx.ProfessionalCategory;
        }

        public void AddData(List<CareerFunctionReportViewModel> data, DateTime date, string subtitle, bool brandConfig)
        {
            // The logo is assigned when branding is on or a logo exists; with branding on and no
            // logo, Image is set to null.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The date is formatted by Utils.DateTimeToStringToShowToUser, not by a fixed pattern.
            // A non-empty subtitle follows after one space, and a null or empty one adds nothing.
            xrLabelPeriod.Text = Resx.Date + ": " + Utils.DateTimeToStringToShowToUser(date) + (string.IsNullOrEmpty(subtitle) ? "" : " " + subtitle);
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Each list item becomes one detail row; the report adds no grouping or sorting.
            DataSource = data;
        }
    }
}
