using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using static time.track.ReportDesign;

namespace time.track
{
    partial class XtraReportVacationsOverallWithDepartment
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            Create(this);
            TopMargin.HeightF = BottomMargin.HeightF = 10F;
            Header(ReportHeader, xrPictureBox1, xrLabel_report, xrLabelReportTitle, xrPictureBox3);
            ReportHeader.HeightF = 80F;
            // Detail: one selected month
            Detail.Controls.AddRange(new XRControl[] { Put(xrLabel8, 0F, 10F, 60F, 20F, "Mês:"), Put(xrLabelMonth, 60F, 10F, 200F, 20F, "[Month]/[Year]") });
            xrLabel8.Font = xrLabelMonth.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            Detail.HeightF = 35F;
            // DetailReport: the employees of the month, their vacation days and the totals of each day
            var days = new[] { xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell7, xrTableCell8, xrTableCell13, xrTableCell15, xrTableCell16, xrTableCell17,
                xrTableCell18, xrTableCell20, xrTableCell21, xrTableCell22, xrTableCell33, xrTableCell56, xrTableCell57, xrTableCell58, xrTableCell59, xrTableCell60,
                xrTableCell61, xrTableCell62, xrTableCell63, xrTableCell64, xrTableCell65, xrTableCell66, xrTableCell67, xrTableCell68, xrTableCell69, xrTableCell70, xrTableCell71 };
            NumberDaysOfMonth(this, days);
            GroupHeader1.Controls.Add(Table(xrTable1, 0F, 7F, Row(xrTableRow1, xrTableCellNumber, xrTableCellName, xrTableCell1, days)));
            xrTable1.Font = new DXFont("Arial", 7F, DXFontStyle.Bold);
            xrTableCellNumber.Text = "Nº";
            xrTableCellName.Text = "Nome";
            GroupHeader1.HeightF = 25F;
            var values = Cells(this, "xrTableCellDayValue", 1, 31);
            Detail1.Controls.Add(Table(xrTable2, 0F, 7F, Row(xrTableRow2, xrTableCellNumberValue, xrTableCellNameValue, xrTableCell6, values)));
            xrTableCellNumberValue.Text = "[Number]";
            xrTableCellNameValue.Text = "[Name]";
            xrTableCell1.Text = "Departamento";
            xrTableCell6.Text = "[Department]";
            xrTableCellNameValue.TextAlignment = TextAlignment.MiddleLeft;
            WireBeforePrint(this, values);
            Detail1.HeightF = 25F;
            Row(xrTableRow3, xrTableCellTotalApproved, Cells(this, "xrTableCellTotalApproved", 1, 31));
            Row(xrTableRow4, xrTableCellTotalNotApproved, Cells(this, "xrTableCellTotalNotApproved", 1, 31));
            GroupFooter1.Controls.Add(Table(xrTable3, 0F, 7F, xrTableRow3, xrTableRow4));
            xrTableCellTotalApproved.Text = "Aprovadas";
            xrTableCellTotalNotApproved.Text = "Não aprovadas";
            GroupFooter1.HeightF = 60F;
            Fix(45F, xrTableCellNumber, xrTableCellNumberValue);
            Fix(170F, xrTableCellName, xrTableCellNameValue);
            Fix(120F, xrTableCell1, xrTableCell6);
            Fix(335F, xrTableCellTotalApproved, xrTableCellTotalNotApproved);
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1, GroupFooter1 });
            DetailReport.DataSourceRowChanged += DetailReport_DataSourceRowChanged;
            Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin });
            DataSourceRowChanged += XtraReportVacationsOverallWithDepartment_DataSourceRowChanged;
        }

        #endregion
    }
}
