using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportAccumulatedPerWeek
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.AddRange(new XRControl[] { Put(xrLabelCompany, 0F, 80F, 400F, 20F),
                Put(xrLabelStartDate, 653F, 80F, 80F, 20F), Put(xrLabel12, 733F, 80F, 20F, 20F, "-"), Put(xrLabelStopDate, 753F, 80F, 80F, 20F) });
            ReportHeader.HeightF = 105F;
            // Detail: the employee
            Detail.Controls.Add(Put(xrLabelEmployee, 0F, 5F, 800F, 20F, "[number] - [name] - [depName]"));
            xrLabelEmployee.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            Detail.HeightF = 30F;
            // DetailReport: the employee's weeks
            var values = Cells(this, "xrTableCellValue", 1, 7);
            var fields = new[] { "week", "start", "end", "expected", "efective", "balance", "accumulated" };
            for (int i = 0; i < fields.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            GroupHeader1.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, Cells(this, "xrTableCellHead", 1, 7))));
            xrTable1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            GroupHeader1.HeightF = 25F;
            Detail1.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, values)));
            Detail1.HeightF = 20F;
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin });
            DataSourceRowChanged += XtraReportAccumulatedPerWeek_DataSourceRowChanged;
        }
    }
}
