using System;
using System.Data;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// What the package-hours reports of a period (details and totals) share: the header with logo, title, period and company,
    /// the footer, the column heads given by each report and addData.
    /// </summary>
    public class XtraReportPackageHoursPeriod : XtraReport
    {
        protected readonly Logic _logic;
        protected TopMarginBand TopMargin;
        protected ReportHeaderBand ReportHeader;
        protected DetailBand Detail;
        protected PageFooterBand PageFooter;
        protected BottomMarginBand BottomMargin;
        protected XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        protected XRLabel xrLabelPeriod;
        protected XRLabel xrLabelCompany;
        protected XRTable xrTable1;
        protected XRTableRow xrTableRow1;
        protected XRTable xrTable2;
        protected XRTableRow xrTableRow2;
        protected XRLine xrLine1;
        protected XRLine xrLine2;
        protected XRLabel xrLabel_DateHour;
        protected XRPageInfo xrPageInfo1;
        protected XRLabel xrLabel2;
        protected XRLabel xrLabelUsername;
        protected XRPageInfo xrPageInfo;

        protected XtraReportPackageHoursPeriod(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>Makes the controls and lays out the report header (logo, title, period, company) and the page footer.</summary>
        protected void LayOutHeaderAndFooter()
        {
            ReportDesign.Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            ReportDesign.Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(ReportDesign.Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.Controls.Add(ReportDesign.Put(xrLabelCompany, 500F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            ReportDesign.Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
        }

        /// <summary>Sets the texts once the report's InitializeComponent has made the controls; heads go to the cells xrTableCellHead1...</summary>
        protected void SetTexts(params string[] heads)
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.PackageHours;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            XRTableCell[] cells = ReportDesign.Cells(this, "xrTableCellHead", 1, heads.Length);
            for (int i = 0; i < cells.Length; i++)
                cells[i].Text = heads[i];
        }

        /// <summary>Lays out the rows the report logic gives (the employees come with the rows).</summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelPeriod.Text = Resx.Period + ": " + start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelCompany.Text = companyName;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            DataSource = data;
        }
    }
}
