/*
 * InitializeComponent lays out a three-column table (number, name, department), and the
 * constructor sets its localized captions and title. addData then sets the logo, the user shown in
 * the footer and the list of employees. This report shows no period line, so its header band is 85
 * high instead of the 105 used by the reports that show a period.
 */
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Access control: the details (number, name, department) of the chosen employees.</summary>
    public partial class XtraReportAccessEmployeesDetail : XtraReport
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
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDepartmentValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportAccessEmployeesDetail(Logic logic)
        {
            InitializeComponent();
            // These texts are assigned only after InitializeComponent has put the labels and cells
            // in their bands.
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.IndividualDetails;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDepartment.Text = Resx.Department;
        }

        public void addData(List<EmployeeAggregateDto> employees, Dictionary<string, bool> options, ArrayList tables, bool brandConfig)
        {
            // The logo is copied when branding is asked for or a company logo exists. Otherwise
            // the picture box keeps its current image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Each EmployeeAggregateDto becomes one detail row, read through Number, Name and
            // DepartmentName.
            DataSource = employees;
        }
    }
}
