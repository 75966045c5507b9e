using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class EmployeesScaleXtraReport
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            // ReportHeader: logo, title, period and service
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            ReportHeader.Controls.AddRange(new XRControl[] {
                Put(xrLabelStartDate, 0F, 80F, 80F, 20F), Put(xrLabel12, 80F, 80F, 20F, 20F, "-"), Put(xrLabelStopDate, 100F, 80F, 80F, 20F),
                Put(xrLabel3, 300F, 80F, 70F, 20F, "Serviço:"), Put(xrLabelService, 370F, 80F, 500F, 20F) });
            xrLabel3.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            ReportHeader.HeightF = 105F;
            // PageHeader: day of month and day of week over the day columns, then the totals
            Row(xrTableRow6, xrTableCell72, xrTableCell205, Cells(this, "xrTableCellDay", 1, 31),
                xrTableCell2, xrTableCell4, xrTableCell6, xrTableCell8, xrTableCell10, xrTableCell12, xrTableCell14, xrTableCell16);
            Row(xrTableRow7, xrTableCell74, xrTableCell75, Cells(this, "xrTableCellDayWeek", 1, 31),
                xrTableCell1, xrTableCell3, xrTableCell5, xrTableCell7, xrTableCell9, xrTableCell11, xrTableCell13, xrTableCell15);
            PageHeader.Controls.Add(Table(xrTableFixed, 0F, 6F, xrTableRow6, xrTableRow7));
            xrTableFixed.Font = new DXFont("Arial", 6F, DXFontStyle.Bold);
            xrTableCell74.Text = "Nº";
            PageHeader.HeightF = 50F;
            // Detail: one row of the data table per employee
            var values = Cells(this, "xrTableCellDayValue", 1, 31);
            Row(xrTableRow2, xrTableCellNumber, xrTableCellName, values, xrTableCellExpectedHours, xrTableCellTurnos, xrTableCellHours,
                xrTableCellVacations, xrTableCellBalance, xrTableCellCompensationHours, xrTableCell17, xrTableCell18);
            Detail.Controls.Add(Table(xrTable1, 0F, 6F, xrTableRow2));
            Detail.HeightF = 25F;
            xrTableCellNumber.Text = "[number]";
            xrTableCellName.Text = "[name]";
            xrTableCellName.TextAlignment = TextAlignment.MiddleLeft;
            for (int i = 0; i < values.Length; i++)
            {
                values[i].ExpressionBindings.Add(new ExpressionBinding("Text", "[day" + (i + 1) + "]"));
                values[i].PrintOnPage += xrTableCellDayValue_PrintOnPage;
            }
            xrTableCellExpectedHours.Text = "[expectedHours]";
            xrTableCellTurnos.Text = "[shifts]";
            xrTableCellHours.Text = "[hours]";
            xrTableCellVacations.Text = "[vacations]";
            xrTableCellBalance.Text = "[balance]";
            xrTableCellCompensationHours.Text = "[hoursPositive]";
            xrTableCell17.Text = "[hoursNegative]";
            xrTableCell18.Text = "[total]";
            Fix(40F, xrTableCell72, xrTableCell74, xrTableCellNumber);
            Fix(150F, xrTableCell205, xrTableCell75, xrTableCellName);
            Fix(40F, xrTableCell1, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6, xrTableCell7, xrTableCell8,
                xrTableCell9, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell13, xrTableCell14, xrTableCell15, xrTableCell16,
                xrTableCellExpectedHours, xrTableCellTurnos, xrTableCellHours, xrTableCellVacations, xrTableCellBalance, xrTableCellCompensationHours, xrTableCell17, xrTableCell18);
            xrTableCellNumber.BeforePrint += xrTableCellNumber_BeforePrint;
            xrTableCellName.BeforePrint += xrTableCellName_BeforePrint;
            // ReportFooter: observations
            ReportFooter.Controls.AddRange(new XRControl[] { Put(xrLabel1, 0F, 10F, 100F, 20F, "Observações:"), Put(xrLabelObservations, 100F, 10F, 1031F, 20F) });
            xrLabel1.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            ReportFooter.HeightF = 35F;
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, ReportFooter, PageFooter, BottomMargin });
        }

        #endregion
    }
}
