using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class EmployeesMonthlySchedulesWithDayOffVacationsXtraReport
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            // PageHeader: logo, title, custom text, year and month
            Header(PageHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            PageHeader.Controls.AddRange(new XRControl[] {
                Put(xrRichTextCustomText, 240F, 5F, 400F, 70F),
                Put(xrLabel3, 0F, 80F, 60F, 20F), Put(xrLabelYear, 60F, 80F, 80F, 20F),
                Put(xrLabel6, 160F, 80F, 60F, 20F), Put(xrLabelMonth, 220F, 80F, 120F, 20F) });
            xrLabel3.Font = xrLabel6.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            PageHeader.HeightF = 105F;
            // GroupHeader1: the day header of the employees
            var days = Cells(this, "xrTableCellDay", 1, 31);
            for (int i = 0; i < days.Length; i++) days[i].Text = (i + 1).ToString();
            GroupHeader1.Controls.Add(Table(xrTable2, 5F, 7F, Row(xrTableRow6, xrTableCell1, xrTableCell2, days)));
            xrTable2.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            xrTableCell1.Text = "Nº";
            GroupHeader1.HeightF = 30F;
            // Detail: one employee per row, the schedule of each day
            Detail.Controls.Add(Table(xrTable3, 0F, 7F, Row(xrTableRow3, xrTableCell3, xrTableCell4, Cells(this, "xrTableCellDayValue", 1, 31))));
            xrTableCell3.Text = "[Number]";
            xrTableCell4.Text = "[Name]";
            xrTableCell4.TextAlignment = TextAlignment.MiddleLeft;
            Detail.HeightF = 25F;
            Fix(45F, xrTableCell1, xrTableCell3);
            Fix(170F, xrTableCell2, xrTableCell4);
            // GroupFooter1: schedules (abbreviation, name, hours), reasons and the colours of holidays, vacations, absences
            Row(xrTableRowLegend, xrTableCell9, xrTableCellLegendText1, xrTableCell10, xrTableCellLegendText2, xrTableCell11, xrTableCellLegendText3,
                xrTableCell12, xrTableCellLegendText4, xrTableCell13, xrTableCellLegendText5, xrTableCell14, xrTableCellLegendText6,
                xrTableCell15, xrTableCellLegendText7, xrTableCell16, xrTableCellLegendText8, xrTableCell17, xrTableCellLegendText9);
            Row(xrTableRowHoursLegend, xrTableCell48, xrTableCellLegendHours1, xrTableCell50, xrTableCellLegendHours2, xrTableCell52, xrTableCellLegendHours3,
                xrTableCell54, xrTableCellLegendHours4, xrTableCell56, xrTableCellLegendHours5, xrTableCell58, xrTableCellLegendHours6,
                xrTableCell60, xrTableCellLegendHours7, xrTableCell62, xrTableCellLegendHours8, xrTableCell64, xrTableCellLegendHours9);
            Row(xrTableRowReasons1, Cells(this, "xrTableCell", 18, 35));
            Row(xrTableRowReasons2, Cells(this, "xrTableCell", 36, 47), xrTableCell49, xrTableCell51, xrTableCell53, xrTableCell55, xrTableCell57, xrTableCell59);
            GroupFooter1.Controls.Add(Table(xrTableLegend, 10F, 7F, xrTableRowLegend, xrTableRowHoursLegend, xrTableRowReasons1, xrTableRowReasons2));
            foreach (var row in xrTableLegend.Rows)
                for (int i = 0; i < row.Cells.Count; i += 2) row.Cells[i].WidthF = 30F;
            GroupFooter1.Controls.Add(Table(xrTableLegendFHA, 120F, 8F, Row(xrTableRow1, xrTableCell5, xrTableCell6, xrTableCell66, xrTableCell7, xrTableCell67, xrTableCell8, xrTableCell73)));
            xrTableLegendFHA.WidthF = 600F;
            Fix(30F, xrTableCell6, xrTableCell7, xrTableCell8);
            GroupFooter1.HeightF = 150F;
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel5, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, PageHeader, GroupHeader1, Detail, GroupFooter1, PageFooter, BottomMargin });
            DataSourceRowChanged += EmployeesMonthlySchedulesWithDayOffVacationsXtraReport_DataSourceRowChanged;
            xrTableCell20.PrintOnPage += xrTableCell20_PrintOnPage;
            xrTableCell21.PrintOnPage += xrTableCell21_PrintOnPage;
        }

        #endregion
    }
}
