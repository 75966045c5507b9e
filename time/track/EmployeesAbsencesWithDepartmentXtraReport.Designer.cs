using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class EmployeesAbsencesWithDepartmentXtraReport
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            // ReportHeader: logo, title, period and the legend of the day values
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            ReportHeader.Controls.AddRange(new XRControl[] {
                Put(xrLabelMonth, 0F, 80F, 80F, 20F), Put(xrLabel12, 80F, 80F, 20F, 20F, "-"), Put(xrLabelYear, 100F, 80F, 80F, 20F),
                Put(xrLabel2, 300F, 80F, 80F, 20F), Put(xrLabel3, 380F, 83F, 14F, 14F), Put(xrLabel7, 396F, 80F, 180F, 20F),
                Put(xrLabel6, 580F, 83F, 14F, 14F), Put(xrLabel9, 596F, 80F, 180F, 20F),
                Put(xrLabel8, 780F, 83F, 14F, 14F), Put(xrLabel10, 796F, 80F, 180F, 20F) });
            xrLabel3.Borders = xrLabel6.Borders = xrLabel8.Borders = BorderSide.All;
            xrLabel2.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            ReportHeader.HeightF = 105F;
            // GroupHeader1: the department, then the day header of its employees
            GroupHeader1.Controls.AddRange(new XRControl[] { Put(xrLabel1, 0F, 5F, 130F, 20F, "Departamento:"), Put(xrLabel5, 130F, 5F, 500F, 20F, "[Department]") });
            xrLabel1.Font = xrLabel5.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            // day of month and day of week over the day columns, totals on the right
            Row(xrTableRow6, xrTableCell72, xrTableCell205, Cells(this, "xrTableCellDay", 1, 31), xrTableCell199);
            Row(xrTableRow7, xrTableCell74, xrTableCell75, Cells(this, "xrTableCellDayWeek", 1, 31), xrTableCell201, xrTableCell203, xrTableCell76);
            GroupHeader1.Controls.Add(Table(xrTableFixed, 30F, 7F, xrTableRow6, xrTableRow7));
            xrTableFixed.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            xrTableCell74.Text = "Nº";
            GroupHeader1.HeightF = 80F;
            // Detail: one employee per row
            Row(xrTableRow2, xrTableCellNumber, xrTableCellName, Cells(this, "xrTableCellDayValue", 1, 31),
                xrTableCellTotalVacancies, xrTableCellTotalInjustAbsences, xrTableCellTotalJustAbsences);
            Detail.Controls.Add(Table(xrTable1, 0F, 7F, xrTableRow2));
            Detail.HeightF = 25F;
            xrTableCellNumber.Text = "[Number]";
            xrTableCellName.Text = "[Name]";
            xrTableCellName.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellTotalVacancies.Text = "[TotalVacations]";
            xrTableCellTotalInjustAbsences.Text = "[TotalUnjustifiedAbsences]";
            xrTableCellTotalJustAbsences.Text = "[TotalJustifiedAbsences]";
            Fix(45F, xrTableCell72, xrTableCell74, xrTableCellNumber);
            Fix(170F, xrTableCell205, xrTableCell75, xrTableCellName);
            Fix(55F, xrTableCell201, xrTableCell203, xrTableCell76, xrTableCellTotalVacancies, xrTableCellTotalInjustAbsences, xrTableCellTotalJustAbsences);
            Fix(165F, xrTableCell199);
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine1, xrLabel4, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, GroupHeader1, Detail, PageFooter, BottomMargin });
            DataSourceRowChanged += EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged;
        }

        #endregion
    }
}
