using System;
using System.Data;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// What the reports of employees' days over a period share (day resume without schedule, package hours in detail and in
    /// totals): the header with logo, title, period and company, the footer, the column heads given by each report, the group
    /// an employee with its day rows, and addData.
    /// </summary>
    public partial class XtraReportDayResumePeriod : XtraReport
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
        protected GroupHeaderBand GroupHeader1;
        protected XRLabel xrLabelEmployee;
        // The column heads and the day's cells; each report uses as many as its columns.
        protected XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7,
            xrTableCellHead8, xrTableCellHead9, xrTableCellHead10, xrTableCellHead11, xrTableCellHead12, xrTableCellHead13;
        protected XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7,
            xrTableCellValue8, xrTableCellValue9, xrTableCellValue10, xrTableCellValue11, xrTableCellValue12, xrTableCellValue13;

        protected XtraReportDayResumePeriod(Logic logic)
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

        /// <summary>
        /// The days grouped by employee: the group header shows the employee and the heads (the cells xrTableCellHead1...), the
        /// detail a day with the fields in the cells xrTableCellValue1...
        /// </summary>
        protected void LayOutEmployeeDays(params string[] fields)
        {
            LayOutHeaderAndFooter();
            GroupHeader1.GroupFields.Add(new GroupField("idEmployee"));
            GroupHeader1.Controls.Add(ReportDesign.Put(xrLabelEmployee, 0F, 5F, 800F, 20F, "[number] - [name] ([depName])"));
            xrLabelEmployee.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            GroupHeader1.Controls.Add(ReportDesign.Table(xrTable1, 30F, 8F, ReportDesign.Row(xrTableRow1, ReportDesign.Cells(this, "xrTableCellHead", 1, fields.Length))));
            GroupHeader1.HeightF = 55F;
            XRTableCell[] values = ReportDesign.Cells(this, "xrTableCellValue", 1, fields.Length);
            for (int i = 0; i < values.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            Detail.Controls.Add(ReportDesign.Table(xrTable2, 0F, 8F, ReportDesign.Row(xrTableRow2, values)));
            Detail.HeightF = 25F;
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, GroupHeader1, Detail, PageFooter, BottomMargin });
        }

        /// <summary>Sets the texts once the report's InitializeComponent has made the controls; heads go to the cells xrTableCellHead1...</summary>
        protected void SetTexts(string title, params string[] heads)
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = title;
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
