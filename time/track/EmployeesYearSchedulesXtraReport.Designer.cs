using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class EmployeesYearSchedulesXtraReport
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            // PageHeader: logo, title, custom text and year
            Header(PageHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            PageHeader.Controls.AddRange(new XRControl[] {
                Put(xrRichTextCustomText, 240F, 5F, 400F, 70F), Put(xrLabel3, 0F, 80F, 60F, 20F, "Ano:"), Put(xrLabelYear, 60F, 80F, 80F, 20F) });
            xrLabel3.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            PageHeader.HeightF = 105F;
            // GroupHeader1: the employee and the week days of the 37 columns
            GroupHeader1.Controls.AddRange(new XRControl[] { Put(xrLabel6, 0F, 5F, 130F, 20F), Put(xrLabelEmployee, 130F, 5F, 500F, 20F, "[Name]") });
            xrLabel6.Font = xrLabelEmployee.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            GroupHeader1.Controls.Add(Table(xrTable2, 30F, 7F, Row(xrTableRowHeader, xrTableCellHeaderMonth, Cells(this, "xrTableCellDayWeek", 1, 37))));
            xrTable2.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            GroupHeader1.HeightF = 55F;
            // Detail: one month of the employee, day numbers over the day values
            Detail.Controls.Add(Table(xrTable1, 0F, 7F, Row(xrTableRowValueMonth, xrTableCellMonth)));
            xrTable1.WidthF = xrTableCellHeaderMonth.WidthF = 80F;
            xrTableRowValueMonth.HeightF = 40F;
            xrTableCellMonth.ExpressionBindings.Add(new ExpressionBinding("Text", "[Month]"));
            xrTableCellMonth.PrintOnPage += xrTableCell39_PrintOnPage;
            Detail.Controls.Add(Table(xrTable3, 0F, 7F, Row(xrTableRowValuesUp, Cells(this, "xrTableCellDayValue", 1, 37)), Row(xrTableRowValuesDown, Cells(this, "xrTableCellDay", 1, 37))));
            xrTable3.LocationFloat = new PointFloat(80F, 0F);
            xrTable3.WidthF = Width - 80F;
            xrTableRowValuesUp.HeightF = xrTableRowValuesDown.HeightF = 20F;
            Detail.HeightF = 40F;
            // GroupFooter1: schedules (abbreviation, name, hours), reasons and the colours of holidays, vacations, absences
            Row(xrTableRowLegend, xrTableCell37, xrTableCellLegendText1, xrTableCell38, xrTableCellLegendText2, xrTableCell41, xrTableCellLegendText3,
                xrTableCell42, xrTableCellLegendText4, xrTableCell43, xrTableCellLegendText5, xrTableCell44, xrTableCellLegendText6,
                xrTableCell45, xrTableCellLegendText7, xrTableCell46, xrTableCellLegendText8, xrTableCell47, xrTableCellLegendText9);
            Row(xrTableRowHoursLegend, xrTableCell48, xrTableCellLegendHours1, xrTableCell50, xrTableCellLegendHours2, xrTableCell52, xrTableCellLegendHours3,
                xrTableCell54, xrTableCellLegendHours4, xrTableCell56, xrTableCellLegendHours5, xrTableCell58, xrTableCellLegendHours6,
                xrTableCell60, xrTableCellLegendHours7, xrTableCell62, xrTableCellLegendHours8, xrTableCell64, xrTableCellLegendHours9);
            Row(xrTableRowReasons1, xrTableCell3, xrTableCell4, Cells(this, "xrTableCell", 9, 24));
            Row(xrTableRowReasons2, Cells(this, "xrTableCell", 25, 36), xrTableCell39, xrTableCell40, xrTableCell49, xrTableCell51, xrTableCell53, xrTableCell55);
            GroupFooter1.Controls.Add(Table(xrTableLegend, 10F, 7F, xrTableRowLegend, xrTableRowHoursLegend, xrTableRowReasons1, xrTableRowReasons2));
            foreach (var row in xrTableLegend.Rows)
                for (int i = 0; i < row.Cells.Count; i += 2) row.Cells[i].WidthF = 30F;
            GroupFooter1.Controls.Add(Table(xrTableLegendFHA, 120F, 8F, Row(xrTableRowHeaderLegend, xrTableCell5, xrTableCell6, xrTableCell66, xrTableCell7, xrTableCell67, xrTableCell8, xrTableCell68)));
            xrTableLegendFHA.WidthF = 600F;
            Fix(30F, xrTableCell6, xrTableCell7, xrTableCell8);
            GroupFooter1.HeightF = 150F;
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel5, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, PageHeader, GroupHeader1, Detail, GroupFooter1, PageFooter, BottomMargin });
            DataSourceRowChanged += EmployeesYearSchedulesXtraReport_DataSourceRowChanged;
        }

        #endregion
    }
}
