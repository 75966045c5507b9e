using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportExpensesByEmployees
    {
        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, null);
            ReportHeader.Controls.Add(Put(xrLabelPeriod, 0F, 80F, 500F, 20F));
            ReportHeader.HeightF = 105F;
            // Detail: the employee and the total of his expenses
            Detail.Controls.AddRange(new XRControl[] { Put(xrLabelEmployee, 0F, 5F, 800F, 20F, "[Number] - [Name] - [DepartmentName]"), Put(xrLabelTotal, 831F, 5F, 300F, 20F) });
            xrLabelEmployee.Font = xrLabelTotal.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            xrLabelTotal.TextAlignment = TextAlignment.TopRight;
            Detail.HeightF = 30F;
            // DetailReport: the employee's expenses
            var values = Cells(this, "xrTableCellValue", 1, 5);
            var fields = new[] { "Date", "Description", "Value", "StatusName", "ApprovalDate" };
            for (int i = 0; i < fields.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            values[0].TextFormatString = values[4].TextFormatString = "{0:dd-MM-yyyy}";
            values[2].TextFormatString = "{0:0.00}";
            values[1].TextAlignment = TextAlignment.MiddleLeft;
            GroupHeader1.Controls.Add(Table(xrTable1, 0F, 8F, Row(xrTableRow1, Cells(this, "xrTableCellHead", 1, 5))));
            xrTable1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            GroupHeader1.HeightF = 25F;
            Detail1.Controls.Add(Table(xrTable2, 0F, 8F, Row(xrTableRow2, values)));
            Fix(110F, xrTableCellHead1, xrTableCellValue1, xrTableCellHead3, xrTableCellValue3, xrTableCellHead4, xrTableCellValue4, xrTableCellHead5, xrTableCellValue5);
            Detail1.HeightF = 20F;
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });
            Footer(PageFooter, xrLine1, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin });
            DataSourceRowChanged += XtraReportExpensesByEmployees_DataSourceRowChanged;
        }
    }
}
