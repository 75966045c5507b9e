using System;
using System.Data;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The departments of the name (idDepartment, code, idFather ...), the imports' way to find a department a file names.</summary>
        public DataTable GetDepartmentDataTableByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Department WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>The employees of the number, or of the HR number (rhEmployeeNumber) when byRhEmployeeNumber; only the enabled ones when onlyEnabled.</summary>
        public DataTable GetEmployeeFromNumber(int number, bool onlyEnabled, bool byRhEmployeeNumber) =>
            repository.QueryDataTable("SELECT * FROM Employees WHERE deletedAt IS NULL AND (@OnlyEnabled = 0 OR enable = 1) AND "
                + (byRhEmployeeNumber ? "rhEmployeeNumber = @Text" : "number = @Number"), new { OnlyEnabled = onlyEnabled ? 1 : 0, Number = number, Text = number.ToString() });

        /// <summary>The cities of the name (idCity, name), an import's way to find the city a file or an API names.</summary>
        public DataTable getCitiesByName(string name) =>
            repository.QueryDataTable("SELECT * FROM City WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>The employee's cards (idRfidCards, number), the latest given first when lastFirst, else the first given first.</summary>
        public DataTable GetEmployeeRfidCards(string idEmployee, bool lastFirst) =>
            repository.QueryDataTable(@"SELECT c.idRfidCards, c.cardNumber AS number, ec.createdAt FROM EmployeesRfidCards ec
                INNER JOIN RfidCards c ON c.idRfidCards = ec.idRfidCards
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployees = @IdEmployee
                ORDER BY ec.createdAt " + (lastFirst ? "DESC" : "ASC"), new { IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>
        /// The employees with their details (idEmployees, number, rhEmployeeNumber, name ...) by number: the enabled ones,
        /// the disabled too when showDisabled, only the disabled when onlyDisabled. The imports count the file's new
        /// numbers against them.
        /// </summary>
        public DataTable getAllEmployeesDetails(string idUsers, bool showDisabled, bool onlyDisabled = false) =>
            repository.QueryDataTable(@"SELECT * FROM Employees WHERE deletedAt IS NULL
                AND (@OnlyDisabled = 1 AND enable = 0 OR @OnlyDisabled = 0 AND (@ShowDisabled = 1 OR enable = 1)) ORDER BY number",
                new { ShowDisabled = showDisabled ? 1 : 0, OnlyDisabled = onlyDisabled ? 1 : 0 });

        /// <summary>The enabled employees of the cloud's database, which holds all of its clients, counted against the cloud's users limit.</summary>
        public int GetNumberOfUsersCloud() => getEmployeesCount();

        /// <summary>
        /// Adds (isNew) or updates the employee idEmployees with what an import read, and returns its id ("-1" when the
        /// write failed). The values the Employees table keeps are written (number, name, gender, birth, department, the
        /// identity ticket's date, admission, address, post code, city, phones, e-mails, photo, enable, device name and
        /// privilege, rhEmployeeNumber, active directory name, hours package, marital status, lunch-hour rules, city of
        /// work, holidays and extra hours flags, public service entry, professional situation number, cost centre, a1,
        /// different extra hours types, dislocated, profession); the others have no column and are not kept.
        /// </summary>
        public string AddOrUpdateEmployee(int number, string name, int gender, int deficiency, DateTime dateBirth, string idDepartment,
            string fiscalNumber, string identityTicket, DateTime identityTicketDate, string identityTicketCity, string passportNumber,
            string passportCountry, DateTime joinDate, string nationality, string address, string postalCode, string companyMobilePhone,
            string idCity, string country, string personalHousePhone, string personalMobilePhone, string personalEmail, string companyPhone,
            string companyEmail, string password, string photo, string emergencyName1, string emergencyPhone1, string emergencyName2,
            string emergencyPhone2, string bloodType, bool enable, string notes, string idEmployees, bool isNew, string idProfile,
            string socialSecurity, string idAcademicDegree, string workType, string deviceName, int devicePrivilege, string minWeekHours,
            string rhEmployeeNumber, string activeDirName, int hoursPackage, int maritalStatus, string vigilantNumber, string nib,
            int typeID1, int typeID2, int dependenceNumber, string initials, int removeLunchHour, string price,
            int removeLunchHourWithoutMoviments, string nib2, string nib3, string nib4, string workCity, bool ignoreHolidays,
            DateTime datePublicServiceEntry, string professionalSituation, string numberProfessionalSituation, bool ignoreExtraHours,
            bool option64, int option65, int option66, int option67, bool option68, bool option69, string option70, bool option71,
            bool option72, string companyNumber, string idCostCenter, string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard, string typeInsurance, string insuranceCompany, string insurancePolicy,
            DateTime insuranceStartDate, DateTime insuranceEndDate, DateTime exitDate, DateTime a1, bool differentTypeExtraHours,
            bool dislocated, string measure, string measureDescription, string humanResourcesArea, string humanResourcesAreaDescription,
            string humanResourcesSubarea, string humanResourcesSubareaDescription, string employeeGroup, string employeeGroupDescription,
            string employeeSubgroup, string employeeSubgroupDescription, string processingArea, string processingAreaDescription,
            string position, string positionDescription, string profession, string professionDescription, bool isPensioner,
            bool isDeceased, bool option104, string option105, bool option106, bool option107, string option108)
        {
            EmployeeDto employee = isNew ? new EmployeeDto { IdEmployees = Guid.NewGuid() } : repository.Get<EmployeeDto>(Guid.Parse(idEmployees));
            if (employee == null)
                return "-1";
            employee.Number = number;
            employee.Name = name;
            employee.Gender = gender;
            employee.DateBirth = dateBirth;
            employee.IdDepartment = Guid.Parse(idDepartment);
            employee.IdentityTicketDateDecrypt = identityTicketDate;
            employee.JoinDateDecrypt = joinDate;
            employee.AddressDecrypt = address;
            employee.PostalCodeDecrypt = postalCode;
            employee.City = Guid.TryParse(idCity, out Guid city) ? city : employee.City;
            employee.PersonalHousePhoneDecrypt = personalHousePhone;
            employee.PersonalMobilePhoneDecrypt = personalMobilePhone;
            employee.PersonalEmailDecrypt = personalEmail;
            employee.CompanyEmailDecrypt = companyEmail;
            employee.Photo = photo;
            employee.Enable = enable;
            employee.DeviceName = deviceName;
            employee.DevicePrivilege = devicePrivilege;
            employee.RhEmployeeNumber = rhEmployeeNumber;
            employee.ActiveDirName = activeDirName;
            employee.HoursPackage = hoursPackage;
            employee.MaritalStatus = maritalStatus;
            employee.RemoveLunchHour = removeLunchHour;
            employee.RemoveLunchHourWithoutMoviments = removeLunchHourWithoutMoviments;
            employee.WorkCity = Guid.TryParse(workCity, out Guid cityOfWork) ? cityOfWork : (Guid?)null;
            employee.IgnoreHolidays = ignoreHolidays;
            employee.PublicFunctionJoinDateDecrypt = datePublicServiceEntry;
            employee.IgnoreExtraHours = ignoreExtraHours;
            employee.IdCostCenter = Guid.TryParse(idCostCenter, out Guid costCenter) ? costCenter : (Guid?)null;
            employee.A1 = a1;
            employee.DifferentTypeExtraHours = differentTypeExtraHours;
            employee.Dislocated = dislocated;
            employee.Profession = profession;
            bool written = isNew ? repository.Insert(employee) : repository.Update(employee);
            if (written)
                repository.Execute("UPDATE Employees SET NumberProfessionalSituation = @Value WHERE idEmployees = @Id",
                    new { Value = numberProfessionalSituation, Id = employee.IdEmployees });
            return written ? employee.IdEmployees.ToString() : "-1";
        }
    }
}
