using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportExtraHoursNight
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            // ReportHeader: logo, title, period and the employee (first row of the employees table)
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            ReportHeader.Controls.AddRange(new XRControl[] {
                Put(xrLabelStartDate, 0F, 80F, 80F, 20F), Put(xrLabel12, 80F, 80F, 20F, 20F, "-"), Put(xrLabelStopDate, 100F, 80F, 80F, 20F),
                Put(xrLabel3, 0F, 105F, 100F, 20F), Put(xrLabel8, 100F, 105F, 150F, 20F, "[number]"),
                Put(xrLabel6, 250F, 105F, 80F, 20F), Put(xrLabel10, 330F, 105F, 350F, 20F, "[name]"),
                Put(xrLabel7, 680F, 105F, 110F, 20F), Put(xrLabel9, 790F, 105F, 341F, 20F, "[department]") });
            xrLabel3.Font = xrLabel6.Font = xrLabel7.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            ReportHeader.HeightF = 130F;
            // DetailReport: the employee's days, one column per kind of hours
            var heads = new[] { xrTableCell1, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell7, xrTableCell6, xrTableCell8, xrTableCell9, xrTableCell19,
                xrTableCell20, xrTableCell24, xrTableCell25, xrTableCell29, xrTableCell30, xrTableCell33, xrTableCell34, xrTableCell35, xrTableCell36, xrTableCell37 };
            var values = new[] { xrTableCellNumber, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell14, xrTableCell2, xrTableCell16, xrTableCell13, xrTableCell15,
                xrTableCell18, xrTableCell17, xrTableCell21, xrTableCell22, xrTableCell28, xrTableCell26, xrTableCell32, xrTableCell27, xrTableCell31, xrTableCell23 };
            var texts = new[] { "Data", "Pausa", "Efetivo", "Refeição", "Extra", "Início extra", "Fim extra", "Extra noturno", "Início noturno", "Fim noturno",
                "Desc. compl. até 8h", "Desc. compl. após 8h", "Feriado até 8h", "Feriado após 8h", "Desc. obrig. até 8h", "Desc. obrig. após 8h", "Desc. compensatório", "Banco (+)", "Banco (-)" };
            var fields = new[] { "date", "break", "effective", "meal", "extra", "extraStart", "extraEnd", "extraNight", "extraNightStart", "extraNightEnd",
                "weeklyComplementaryBreakUntil8h", "weeklyComplementaryBreakAfter8h", "holidayUntil8h", "holidayAfter8h", "weeklyRequiredBreakUntil8h",
                "weeklyRequiredBreakAfter8h", "compensatoryBreak", "packageHoursPositive", "packageHoursNegative" };
            for (int i = 0; i < heads.Length; i++)
            {
                heads[i].Text = texts[i];
                values[i].Text = "[" + fields[i] + "]";
            }
            GroupHeader1.Controls.Add(Table(xrTable1, 10F, 7F, Row(xrTableRow1, heads)));
            xrTable1.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            xrTableRow1.HeightF = 35F;
            GroupHeader1.HeightF = 45F;
            Detail1.Controls.Add(Table(xrTable2, 0F, 7F, Row(xrTableRow2, values)));
            Detail1.HeightF = 25F;
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });
            Detail.HeightF = 0F;
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin });
        }

        #endregion
    }
}
