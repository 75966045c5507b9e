/*
 * Builds the employee change history report. InitializeComponent lays out a header with logo,
 * title and period, a column-head row, and a detail row bound to EmployeeChangeHistory fields; the
 * constructor then fills in the localized texts. addReportData must be called afterwards to set
 * the logo, title, period and user, and to bind the list so that each item prints as one detail
 * row.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Employee change history: each change of an employee's data in the period (field, old and new value, approved).</summary>
    public partial class XtraReportEmployeeChangeHistory : XtraReport
    {
        /// <summary>
        /// Supplies the company logo and the current user's name printed in the footer.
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
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellField;
        private XRTableCell xrTableCellOldValue;
        private XRTableCell xrTableCellValue;
        private XRTableCell xrTableCellApproved;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellFieldValue;
        private XRTableCell xrTableCellOldValueValue;
        private XRTableCell xrTableCellValueValue;
        private XRTableCell xrTableCellApprovedValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportEmployeeChangeHistory(Logic logic)
        {
            // Lays out the bands and controls before the constructor sets their texts below.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDate.Text = Resx.Date;
            // The field column is headed with the Description text, while its cells show each
            // change's Name.
            xrTableCellField.Text = Resx.Description;
            xrTableCellOldValue.Text = Resx.OldValue;
            xrTableCellValue.Text = Resx.Value;
            xrTableCellApproved.Text = Resx.Approved;
        }

        public void addReportData(List<EmployeeChangeHistory> data, string period, string title, bool brandConfig)
        {
            // The logo is assigned when brandConfig is true or a logo is configured; otherwise the
            // picture box is left as it is.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            // The period string is shown exactly as the caller formatted it, after the localized
            // label.
            xrLabelPeriod.Text = Resx.Period + ": " + period;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Binding comes last, after the header labels are filled; each list item becomes one
            // detail row, with [Number], [EmployeeName], [CreatedAt] and the other bracketed
            // fields read from its properties, and CreatedAt printed as dd-MM-yyyy HH:mm.
            DataSource = data;
        }
    }
}
