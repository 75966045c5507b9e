/*
 * Counts proofs of life per description and closes with their sum. The designer half puts a
 * description column and a total column in the detail band, and a sum row in the report footer,
 * which prints once after all rows. addData sets the header and footer labels, walks the table
 * once to add up the totals and turn date descriptions into text, then binds the table.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Proof-of-life statistics: how many proofs were made in the period, a row a department or a day.</summary>
    public partial class XtraReportProofOfLifeReportStatistics : XtraReport
    {
        /// <summary>
        /// Gives the logo and the footer's user name; read only in addData.
        /// </summary>
        private readonly Logic _logic;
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
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellDescription;
        private XRTableCell xrTableCellTotal;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellDescriptionValue;
        private XRTableCell xrTableCellTotalValue;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCellSumLabel;
        private XRTableCell xrTableCellSum;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportProofOfLifeReportStatistics(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.LifeProofStatistics;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellDescription.Text = Resx.Description;
            // The total column heading and the footer's sum label share one caption.
            xrTableCellTotal.Text = xrTableCellSumLabel.Text = Resx.Total;
        }

        public void addData(DataTable data, DateTime startDate, DateTime endDate, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Uses a long accumulator. For example, totals of 3, 5 and 2 give 10 in the footer
            // cell, and an empty table gives 0.
            long sum = 0;
            foreach (DataRow row in data.Rows)
            {
                // Each total goes through Convert.ToInt64, so a number or numeric string works
                // while a DBNull throws.
                sum += Convert.ToInt64(row["total"]);
                // A DateTime description is rewritten in place to dd-MM-yyyy text, which changes
                // the caller's own table; any other description is left as it is.
                if (row["description"] is DateTime day)
                    row["description"] = day.ToString("dd-MM-yyyy");
            }
            // The sum is written as plain text into the footer cell rather than computed by the
            // report, so it reflects the table exactly as passed here.
            xrTableCellSum.Text = sum.ToString();
            DataSource = data;
        }
    }
}
