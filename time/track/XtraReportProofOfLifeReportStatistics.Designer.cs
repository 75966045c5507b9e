using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportProofOfLifeReportStatistics
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            PageHeader.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, xrTableCellDescription, xrTableCellTotal)));
            PageHeader.HeightF = 25F;
            Detail.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, xrTableCellDescriptionValue, xrTableCellTotalValue)));
            xrTableCellDescriptionValue.Text = "[description]";
            xrTableCellTotalValue.Text = "[total]";
            Fix(200F, xrTableCellTotal, xrTableCellTotalValue, xrTableCellSum);
            Detail.HeightF = 25F;
            ReportFooter.Controls.Add(Table(xrTable3, 0F, 8F, Row(xrTableRow3, xrTableCellSumLabel, xrTableCellSum)));
            ReportFooter.HeightF = 25F;
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, ReportFooter, PageFooter, BottomMargin });
        }
    }
}
