using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.ReportDesign;

namespace time.track
{
    /// <summary>
    /// The layout the absence and vacation reports share: logo, title and period on top, a row of captions over one row per
    /// employee (number and name first), date, user and page at the foot.
    /// </summary>
    public abstract class EmployeesListXtraReport : XtraReport
    {
        protected readonly Logic _logic;
        protected TopMarginBand TopMargin;
        protected ReportHeaderBand ReportHeader;
        protected PageHeaderBand PageHeader;
        protected DetailBand Detail;
        protected PageFooterBand PageFooter;
        protected BottomMarginBand BottomMargin;
        protected XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        protected XRLabel xrLabelPeriod;
        protected XRTable xrTable1;
        protected XRTableRow xrTableRow1;
        protected XRTableCell xrTableCellNumber;
        protected XRTableCell xrTableCellName;
        protected XRTable xrTable2;
        protected XRTableRow xrTableRow2;
        protected XRTableCell xrTableCellNumberValue;
        protected XRTableCell xrTableCellNameValue;
        protected XRLine xrLine1;
        protected XRLine xrLine2;
        protected XRLabel xrLabel_DateHour;
        protected XRPageInfo xrPageInfo1;
        protected XRLabel xrLabel2;
        protected XRLabel xrLabelUsername;
        protected XRPageInfo xrPageInfo;

        protected EmployeesListXtraReport(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Lays the report out (its fields made by ReportDesign.Create) with the number and name followed by the given columns:
        /// caption cell, value cell, bound field (none: the report fills it), caption.
        /// </summary>
        protected void Layout(params (XRTableCell Caption, XRTableCell Value, string Field, string Text)[] columns)
        {
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 400F, 20F));
            ReportHeader.HeightF = 105F;
            Row(xrTableRow1, xrTableCellNumber, xrTableCellName, columns.Select(c => c.Caption).ToArray());
            Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, columns.Select(c => c.Value).ToArray());
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, xrTableRow1));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, xrTableRow2));
            Detail.HeightF = 25F;
            xrTableCellNumber.Text = "Nº";
            xrTableCellName.Text = Resx.Name;
            xrTableCellNumberValue.Text = _logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports ? "[RhEmployeeNumber]" : "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            foreach (var c in columns)
            {
                c.Caption.Text = c.Text;
                if (c.Field != null) c.Value.Text = "[" + c.Field + "]";
            }
            Fix(60F, xrTableCellNumber, xrTableCellNumberValue);
            Fix(250F, xrTableCellName, xrTableCellNameValue);
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
        }

        /// <summary>The company logo (when branded or set), the title, the period line and the user at the foot.</summary>
        protected void SetHeader(string title, string period, string username, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            xrLabelReportTitle.Text = title;
            xrLabelPeriod.Text = period;
            xrLabelUsername.Text = username;
        }
    }
}
