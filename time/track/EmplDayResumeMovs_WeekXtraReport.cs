/*
 * Extends the day resume report with a nested grouping by week. Each employee's days are split on
 * the weekCalc field. Each week opens with a bold header that shows that value and closes with a
 * footer of week totals. The constructor reorders the inherited group bands so that the week group
 * can sit inside them.
 */
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume per week: the day resume's days of an employee grouped by their week, with the week's totals under each week.</summary>
    public class EmplDayResumeMovs_WeekXtraReport : EmplDayResumeMovsXtraReport
    {
        /// <summary>
        /// These are the week group's header and footer bands and its totals row with sixteen
        /// cells.
        /// </summary>
        protected GroupHeaderBand GroupHeader2;
        protected XRLabel xrLabelWeek;
        protected GroupFooterBand GroupFooter2;
        protected XRTable xrTable4;
        protected XRTableRow xrTableRow4;
        protected XRTableCell xrTableCellWeekTotal1, xrTableCellWeekTotal2, xrTableCellWeekTotal3, xrTableCellWeekTotal4, xrTableCellWeekTotal5, xrTableCellWeekTotal6,
            xrTableCellWeekTotal7, xrTableCellWeekTotal8, xrTableCellWeekTotal9, xrTableCellWeekTotal10, xrTableCellWeekTotal11, xrTableCellWeekTotal12,
            xrTableCellWeekTotal13, xrTableCellWeekTotal14, xrTableCellWeekTotal15, xrTableCellWeekTotal16;

        public EmplDayResumeMovs_WeekXtraReport(Logic logic, string title) : base(logic)
        {
            xrLabelReportTitle.Text = title;
            // DevExpress places lower group levels nearer the Detail band. Raising the inherited
            // group to level 1 lets the week group nest inside it.
            GroupHeader1.Level = GroupFooter1.Level = 1;
            GroupHeader2.GroupFields.Add(new GroupField("weekCalc"));
            GroupHeader2.Controls.Add(ReportDesign.Put(xrLabelWeek, 0F, 2F, 300F, 20F, "[weekCalc]"));
            xrLabelWeek.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            // The label's top of 2 plus its height of 20 gives the 22-unit band.
            GroupHeader2.HeightF = 22F;
            Bands.Add(GroupHeader2);
            LayOutTotals(GroupFooter2, xrTable4, xrTableRow4, "xrTableCellWeekTotal", Resx.Total + " " + Resx.Week, "idEmployee", "weekCalc");
        }
    }
}
