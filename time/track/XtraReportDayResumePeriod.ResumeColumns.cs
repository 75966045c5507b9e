using System;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    public partial class XtraReportDayResumePeriod
    {
        /// <summary>addData of the pages that hand no company name: the company of the parameters.</summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string title, bool brandConfig) =>
            addData(employees, data, start, stop, _logic.Parameters.ParametersDto.CompanyName, title, brandConfig);

        /// <summary>The name of an extra-hour type (TypeExtraHours' description), the head of its column.</summary>
        protected string ExtraHourTypeName(Guid idTypeExtraHours) =>
            _logic.AuxiliarTables.TypeExtraHours.First(t => t.IdTypeExtraHours == idTypeExtraHours).Description;

        /// <summary>The totals' columns, as the work resume's totals name them.</summary>
        protected static readonly string[] ResumeFields = { "expected", "efective", "extra", "totalLate", "totalInjustified", "totalExtraHours1",
            "totalExtraHours2", "totalExtraHoursSunday", "totalExtraHoursHoliday", "totalNocturnal" };

        /// <summary>The heads of the totals' columns; the extra hours by type are named after their types.</summary>
        protected string[] ResumeHeads() => new[] { Resx.Expected, Resx.Effective, Resx.Extra, Resx.Delay, Resx.UnjustifiedAbsences,
            ExtraHourTypeName(Oids.idTypeExtraHoursFirstExtraHour), ExtraHourTypeName(Oids.idTypeExtraHoursSecondExtraHour), ExtraHourTypeName(Oids.idTypeExtraHoursSundays),
            ExtraHourTypeName(Oids.idTypeExtraHoursHolidays), ExtraHourTypeName(Oids.idTypeExtraHoursNocturnal) };
    }
}
