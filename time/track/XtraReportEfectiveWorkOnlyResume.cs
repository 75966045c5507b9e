using System;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// The resume of effective work: a row an employee with the totals of the period (expected, effective, extra hours as HH:mm;
    /// late, unjustified and the extra hours by type in hours).
    /// </summary>
    public class XtraReportEfectiveWorkOnlyResume : XtraReportDayResumePeriod
    {
        private PageHeaderBand PageHeader;

        public XtraReportEfectiveWorkOnlyResume(Logic logic) : base(logic)
        {
            LayOutHeaderAndFooter();
            string[] fields = new[] { "number", "name", "depName" }.Concat(ResumeFields).ToArray();
            PageHeader.Controls.Add(ReportDesign.Table(xrTable1, 0F, 8F, ReportDesign.Row(xrTableRow1, ReportDesign.Cells(this, "xrTableCellHead", 1, fields.Length))));
            PageHeader.HeightF = 25F;
            XRTableCell[] values = ReportDesign.Cells(this, "xrTableCellValue", 1, fields.Length);
            for (int i = 0; i < values.Length; i++)
                values[i].Text = "[" + fields[i] + "]";
            ReportDesign.Fix(200F, xrTableCellHead2, xrTableCellValue2);
            Detail.Controls.Add(ReportDesign.Table(xrTable2, 0F, 8F, ReportDesign.Row(xrTableRow2, values)));
            Detail.HeightF = 25F;
            Bands.AddRange(new Band[] { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin });
            SetTexts(Resx.ActualWork, new[] { Resx.Number, Resx.Name, Resx.Department }.Concat(ResumeHeads()).ToArray());
        }

        /// <summary>Lays out the totals the page kept of the work resume (a row an employee).</summary>
        public void addData(DataTable resume, DateTime start, DateTime stop, string title, bool brandConfig) =>
            addData(null, resume, start, stop, title, brandConfig);
    }
}
