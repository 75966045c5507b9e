/*
 * Loads and saves the client's settings and fills the shared auxiliary lookup tables. Load reads
 * every (name, value) row, lets Apply set matching ParameterSettings properties by reflection,
 * adds the company logo, and only then swaps in the new object. SaveParameters goes the other way,
 * turning each property into invariant text and updating or inserting only the rows that changed.
 * LoadAuxiliarParameters replaces each list on the Logic object's AuxiliarTables. It takes them
 * from the database or builds them from localized resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track.logic
{
    /// <summary>
    /// The client's parameters (table Parameters: one row per setting, name and value as text), the licence info and the auxiliary tables.
    /// </summary>
    public partial class Parameters
    {
        /// <summary>
        /// Gives access to the database and the shared auxiliary tables; set once by the
        /// constructor.
        /// </summary>
        private readonly Logic _logic;

        public Parameters(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Replaced as a whole by Load, never filled in place. A reader holding the old instance
        /// keeps a consistent snapshot.
        /// </summary>
        public ParameterSettings ParametersDto { get; private set; } = new ParameterSettings();
        public Version TimeTrackPermitions { get; set; }
        public int Language => ParametersDto.Language;

        /// <summary>
        /// Target of the parameter query; the SQL aliases name and value to these property names.
        /// </summary>
        internal class ParameterRow
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        /// <summary>Reads every parameter row into a new ParameterSettings, and the company logo.</summary>
        public void Load()
        {
            // A new instance, so properties with no row fall back to their initializer defaults
            // instead of keeping earlier values.
            var settings = new ParameterSettings();
            Apply(settings, _logic.Database.GenericRepository.QueryCustom<ParameterRow>("SELECT name AS Name, value AS Value FROM Parameters"));

            var logo = _logic.Database.GetEmployeePictureDtoByEmployee(Oids.DefaultCompanyPhoto);
            if (logo?.ImageBytes != null && logo.ImageBytes.Length > 0)
                settings.CompanyLogoImage = Utils.Bytes2Bitmap(logo.ImageBytes);
            // Assigned last: if Apply throws on a value its converter cannot parse, the previous
            // settings stay in place.
            ParametersDto = settings;
        }

        /// <summary>Sets the settings' properties from the (name, value) rows that name them.</summary>
        internal static void Apply(object settings, IEnumerable<ParameterRow> rows)
        {
            // Rows with a null value are ignored, so the property keeps its default.
            foreach (var row in rows.Where(r => r.Value != null))
            {
                // A case-insensitive match, so a row named vacationsdays still sets VacationsDays;
                // a name with no property is silently dropped.
                var property = settings.GetType().GetProperties().FirstOrDefault(p => string.Equals(p.Name, row.Name, StringComparison.OrdinalIgnoreCase));
                // Image properties are excluded because the logo comes from the picture row, not
                // from text. A value its type's converter cannot parse throws out of Apply.
                if (property != null && property.CanWrite && property.PropertyType != typeof(Image))
                    property.SetValue(settings, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(row.Value));
            }
        }

        /// <summary>Writes the parameters that differ between the current and the edited settings.</summary>
        public void SaveParameters(ParameterSettings current, ParameterSettings edited)
        {
            // Covers every writable property except Image-typed ones, the same set Apply can fill,
            // so saved rows round-trip through Load.
            foreach (var property in typeof(ParameterSettings).GetProperties().Where(p => p.CanWrite && !typeof(Image).IsAssignableFrom(p.PropertyType)))
            {
                string value = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(edited));
                // Compared as invariant text, so values that convert to the same string count as
                // unchanged. With current null every property is written.
                if (current != null && value == TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(current)))
                    continue;
                var parameter = new { Name = property.Name, Value = value };
                // An update-or-insert: if no row has this name, the UPDATE affects 0 rows and a
                // new row is inserted.
                if (_logic.Database.GenericRepository.Execute("UPDATE Parameters SET value = @Value WHERE name = @Name", parameter) == 0)
                    _logic.Database.GenericRepository.Execute("INSERT INTO Parameters (name, value) VALUES (@Name, @Value)", parameter);
            }
        }

        /// <summary>Culture name of a Language parameter value.</summary>
        public string GetStringLanguage(int language)
        {
            switch (language)
            {
                case 1: return "en-GB";
                case 2: return "fr-FR";
                case 3: return "es-ES";
                // The fallback also covers 0, the Language default, so an unset language gives
                // pt-PT.
                default: return "pt-PT";
            }
        }

        /// <summary>Loads the auxiliary tables the logic and the pages read from the database.</summary>
        public void LoadAuxiliarParameters()
        {
            // The lists are replaced one by one on the shared object, so a reader during this call
            // can see some new lists next to old ones.
            var tables = _logic.AuxiliarTables;
            var repository = _logic.Database.GenericRepository;
            tables.Employees = _logic.Database.GetAllEmployeeDto();
            tables.Departments = _logic.Database.GetAllDepartmentDto();
            tables.CostCenters = _logic.Database.GetAllCostCenterDto();
            tables.Countries = repository.GetAll<CountryDto>().ToList();
            tables.Zones = repository.GetAll<ZoneDto>().ToList();
            tables.Schedules = repository.GetAll<ScheduleDto>().ToList();
            tables.Reasons = repository.GetAll<ReasonDto>().ToList();
            tables.Roles = repository.GetAll<RoleDto>().ToList();
            tables.Functions = repository.GetAll<FunctionDto>().ToList();
            tables.TypeExtraHours = repository.GetAll<TypeExtraHourDto>().ToList();
            tables.TaskManagements = repository.GetAll<TaskManagementDto>().ToList();
            tables.TaskManagementUnits = repository.GetAll<TaskManagementUnitDto>().ToList();
            tables.TaskManagementProfiles = repository.GetAll<TaskManagementProfileDto>().ToList();
            tables.CareerFunctions = repository.GetAll<CareerFunctionDto>().ToList();
            tables.NewTypes = repository.GetAll<NewTypeDto>().ToList();
            tables.AcademicDegrees = repository.GetAll<AcademicDegreeDto>().ToList();
            tables.AptitudeExams = repository.GetAll<AptitudeExamDto>().ToList();
            tables.Cities = repository.GetAll<CityDto>().ToList();
            tables.Contingents = repository.GetAll<ContingentDto>().ToList();
            tables.Contracts = repository.GetAll<ContractDto>().ToList();
            tables.DocumentTypes = repository.GetAll<DocumentTypeDto>().ToList();
            tables.MaterialRequestOptions = repository.GetAll<MaterialRequestOptionDto>().ToList();
            tables.MovimentReasons = repository.GetAll<MovimentReasonDto>().ToList();
            tables.Nationalities = repository.GetAll<NationalityDto>().ToList();
            tables.OperationalRequirements = repository.GetAll<OperationalRequirementDto>().ToList();
            tables.Skills = repository.GetAll<SkillDto>().ToList();
            tables.Devices = repository.GetAll<DeviceDto>().ToList();
            tables.Profiles = repository.GetAll<ProfileDto>().ToList();
            // Scale rules are read by a custom query that aliases the key to Id and sorts by name,
            // since GenericDto is not mapped to that table.
            tables.ScaleRules = repository.QueryCustom<GenericDto>("SELECT IdScalesRules AS Id, Name FROM ScalesRules ORDER BY Name").ToList();
            tables.BreakTypes = repository.GetAll<BreakTypeDto>().ToList();
            tables.DeviceTypeBrands = _logic.Database.GetAllDeviceTypeBrandDto();
            tables.DeviceTypeModels = _logic.Database.GetAllDeviceTypeModelDto();
            // Movement types are fixed in code, with names taken from the localized resources when
            // this runs.
            tables.MovimentTypes = new List<GenericDto>
            {
                new GenericDto { Id = Oids.idMovimentsTypeEntryWork, Name = Resx.EntryWork },
                new GenericDto { Id = new Guid("0570cc01-35b1-4060-a64b-dc047fcb5276"), Name = Resx.ExitToPause },
                new GenericDto { Id = Oids.idMovimentsTypeEntryAfterBreak, Name = Resx.EntryBreak },
                new GenericDto { Id = Oids.idMovimentsTypeExitWork, Name = Resx.ExitWork }
            };
            // Two vacation types, a full day and a half day; the second name is the vacation label
            // followed by the half-day label.
            tables.VacationTypes = new List<GenericDto>
            {
                new GenericDto { Id = Oids.idVacationsDay, Name = Resx.Vacations },
                new GenericDto { Id = new Guid("7e09f287-2864-4e59-9fe6-39569fce063f"), Name = Resx.Vacations + " " + Resx.HalfDay }
            };
            tables.AlertsTypes = _logic.Database.GetAlertsTypeListDto();
            // The placeholders the alerts' e-mail templates may hold, with what each stands for.
            tables.AlertsEmailTemplates = new List<GenericDto>
            {
                new GenericDto { Name = "%employeeName%", Value = time.track.resources.Resources.Localization.Resx.Name },
                new GenericDto { Name = "%employeeNumber%", Value = time.track.resources.Resources.Localization.Resx.Number },
                new GenericDto { Name = "%occurrenceDate%", Value = time.track.resources.Resources.Localization.Resx.Date },
                new GenericDto { Name = "%approvedDeleted%", Value = time.track.resources.Resources.Localization.Resx.AprovedRejected },
                new GenericDto { Name = "%deviceName%", Value = time.track.resources.Resources.Localization.Resx.Device },
            };
        }
    }
}
