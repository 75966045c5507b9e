using System;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// A new monthly plan (profile) with that code, name and description, and the department it is available to (none when
        /// idDepartment is empty); the plan added.
        /// </summary>
        public ProfileDto AddProfileDto(string code, string name, string description, string idDepartment, bool enabled, bool availableToAllDepartments)
        {
            var profile = new ProfileDto { IdProfile = Guid.NewGuid(), Code = code, Name = name, Description = description, Enabled = enabled, AvailableToAllDepartments = availableToAllDepartments, IsNew = true };
            _logic.Database.AddProfileDto(profile);
            if (Guid.TryParse(idDepartment, out Guid department))
                _logic.Database.AddProfileDepartmentDto(new ProfileDepartmentDto { IdProfileDepartments = Guid.NewGuid(), IdDepartment = department, IdProfile = profile.IdProfile });
            return profile;
        }
    }
}
