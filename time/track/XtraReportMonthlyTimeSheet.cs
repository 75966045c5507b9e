using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// The monthly time sheet: a page an employee, a row a day (entries, exits, expected and effective hours, late, the first and second
    /// extra hour and those on days off, absences), closed by the employee's signature line.
    /// </summary>
    public class XtraReportMonthlyTimeSheet : XtraReportDayResumePeriod
    {
        protected GroupFooterBand GroupFooter1;
        protected XRLabel xrLabelSignature;
        protected XRLine xrLineSignature;
        protected XRPageBreak xrPageBreak1;

        public XtraReportMonthlyTimeSheet(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "expectedHours", "efectiveHours", "late",
                "extraHoursFirstExtraHour", "extraHoursSecondExtraHour", "extraHoursOnDayOff", "absenceInfo");
            SetTexts(Resx.Reports, Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.ExpectedHours, Resx.EffectiveHours, Resx.Delay,
                ExtraHourTypeName(Oids.idTypeExtraHoursFirstExtraHour), ExtraHourTypeName(Oids.idTypeExtraHoursSecondExtraHour),
                ExtraHourTypeName(Oids.idTypeExtraHoursOnDayOff), Resx.AbsenceInfo);
            GroupFooter1.Controls.Add(ReportDesign.Put(xrLabelSignature, 600F, 40F, 100F, 20F, Resx.Employee + ":"));
            GroupFooter1.Controls.Add(ReportDesign.Put(xrLineSignature, 700F, 40F, 400F, 20F));
            GroupFooter1.Controls.Add(ReportDesign.Put(xrPageBreak1, 0F, 65F, 10F, 2F));
            GroupFooter1.HeightF = 70F;
            Bands.Add(GroupFooter1);
        }
    }
}
