using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Effective work with the extra hours by type: a group an employee, a row a day (entries, exits, effective and extra hours, the
    /// first and second extra hour, Sundays, holidays and nocturnal).</summary>
    public class XtraReportEfectiveWorkWithParamExtraHours : XtraReportDayResumePeriod
    {
        public XtraReportEfectiveWorkWithParamExtraHours(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "efectiveHours", "extraHours",
                "extraHoursFirstExtraHour", "extraHoursSecondExtraHour", "extraHoursSundays", "extraHoursHolidays", "extraHoursNocturnal");
            SetTexts(Resx.ActualWork, Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.EffectiveHours, Resx.ExtraHours,
                ExtraHourTypeName(Oids.idTypeExtraHoursFirstExtraHour), ExtraHourTypeName(Oids.idTypeExtraHoursSecondExtraHour),
                ExtraHourTypeName(Oids.idTypeExtraHoursSundays), ExtraHourTypeName(Oids.idTypeExtraHoursHolidays), ExtraHourTypeName(Oids.idTypeExtraHoursNocturnal));
        }
    }
}
