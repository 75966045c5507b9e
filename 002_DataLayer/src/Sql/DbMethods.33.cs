using System;
using System.Data;
using System.Globalization;
using time.track.logic;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        private static readonly string[] CipheredTexts = { "address", "postalCode", "personalEmail", "personalHousePhone", "personalMobilePhone", "companyEmail" };
        private static readonly string[] CipheredDates = { "identityTicketDate", "joinDate", "publicFunctionJoinDate" };

        /// <summary>
        /// The employees' ciphered columns (CryptorEngine, as EmployeeDto keeps them) read in clear (Clear); their dates as
        /// "yyyy-MM-dd HH:mm:ss", a date not kept read as the least date, as EmployeeDto's *Decrypt members read it.
        /// </summary>
        private static DataTable Decrypted(DataTable employees)
        {
            foreach (DataRow row in employees.Rows)
            {
                foreach (string column in CipheredTexts)
                    if (employees.Columns.Contains(column))
                        row[column] = Clear(row[column] as string);
                foreach (string column in CipheredDates)
                    if (employees.Columns.Contains(column))
                    {
                        DateTime.TryParse(Clear(row[column] as string), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);
                        row[column] = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
            }
            return employees;
        }

        /// <summary>The value in clear; one that CryptorEngine did not write (kept in clear by an older write) as it is.</summary>
        private static string Clear(string value)
        {
            try { return CryptorEngine.Decrypt(value); }
            catch (Exception) { return value; }
        }

        /// <summary>
        /// The employees as the Excel export writes them, by number (the disabled too when showDisabled): their columns in
        /// clear, the names of their department, city, city of work and nationality, their latest card and QR code, their
        /// login (username, password, usernameAD), their latest aptitude exam and this year's vacation days (vacationsTotal,
        /// vacationsOlder). A birth date not kept is read as the least date, gender, marital status and enable not kept as 0.
        /// </summary>
        public DataTable GetAllEmployeesToExport(string idUsers, bool showDisabled)
        {
            DataTable employees = repository.QueryDataTable(@"
                SELECT e.idEmployees, e.number, e.name, e.dateBirth, e.joinDate, e.gender, e.maritalStatus, d.name AS department, e.identityTicket,
                    e.identityTicketDate, e.fiscalNumber, e.socialSecurity, e.passportNumber, e.rhEmployeeNumber, e.nib, e.address, e.postalCode,
                    c.name AS city, n.name AS nationality, e.personalHousePhone, e.personalMobilePhone, e.personalEmail, e.companyPhone,
                    e.companyMobilePhone, e.companyEmail, e.enable, e.deviceName, e.publicFunctionJoinDate, e.professionalSituation,
                    e.numberProfessionalSituation, w.name AS workCity, e.companyName, e.insuranceType, e.insuranceCompany, e.insurancePolicy,
                    e.insuranceStartDate, e.insuranceEndDate, e.exitDate, u.username, u.password, u.usernameAD, v.total AS vacationsTotal, v.older AS vacationsOlder,
                    (SELECT TOP 1 r.cardNumber FROM EmployeesRfidCards er INNER JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                        WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL AND er.idEmployees = e.idEmployees ORDER BY er.createdAt DESC) AS card,
                    (SELECT TOP 1 q.QRCode FROM EmployeesQRCode q WHERE q.deletedAt IS NULL AND q.idEmployees = e.idEmployees ORDER BY q.createdAt DESC) AS qrcode,
                    (SELECT TOP 1 x.name FROM AptitudeExamsEmployees a INNER JOIN AptitudeExams x ON x.idAptitudeExams = a.idAptitudeExams
                        WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS aptitudeExam,
                    (SELECT TOP 1 a.exameDate FROM AptitudeExamsEmployees a WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS exameDate,
                    (SELECT TOP 1 a.expirationDate FROM AptitudeExamsEmployees a WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS expirationDate
                FROM Employees e
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN City c ON c.idCity = e.city
                LEFT JOIN City w ON w.idCity = e.workCity
                LEFT JOIN Nationalities n ON n.idNationality = e.nationality
                LEFT JOIN Users u ON u.idEmployees = e.idEmployees AND u.deletedAt IS NULL
                LEFT JOIN VacationsResume v ON v.idEmployee = e.idEmployees AND v.deletedAt IS NULL AND v.year = @Year
                WHERE e.deletedAt IS NULL AND (@ShowDisabled = 1 OR e.enable = 1)
                ORDER BY e.number", new { ShowDisabled = showDisabled ? 1 : 0, Year = DateTime.Now.Year });
            foreach (DataRow row in employees.Rows)
            {
                if (row["dateBirth"] == DBNull.Value)
                    row["dateBirth"] = DateTime.MinValue;
                foreach (string column in new[] { "gender", "maritalStatus" })
                    if (row[column] == DBNull.Value)
                        row[column] = 0;
                if (row["enable"] == DBNull.Value)
                    row["enable"] = false;
            }
            return Decrypted(employees);
        }

        /// <summary>The nationalities of the name (idNationality, name), an import's way to find the nationality a file names.</summary>
        public DataTable getNationalitiesByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Nationalities WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>The logins in use: the users not deleted, but those of a disabled employee; counted against the cloud's logins limit.</summary>
        public DataTable GetAllUsersEnable() =>
            repository.QueryDataTable(@"SELECT u.* FROM Users u LEFT JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE u.deletedAt IS NULL AND (e.idEmployees IS NULL OR e.enable = 1)");

        /// <summary>The employee's login (idUsers, username, usernameAD ...); no row when the employee has none.</summary>
        public DataTable GetUserDataByIdEmployee(string idEmployee) =>
            repository.QueryDataTable("SELECT * FROM Users WHERE deletedAt IS NULL AND idEmployees = @Id", new { Id = Guid.Parse(idEmployee) });

        /// <summary>
        /// A login for the employee: username, the password kept as its MD5 hash (as the login checks it), e-mail and active
        /// directory name; its id. The name, phone and enable have no column in Users; of the flags, those Users has a column
        /// for are kept (their order is a guess: change password, automatic approval, admin approval, sectors).
        /// </summary>
        public string addUsers(string name, string email, string username, string password, bool enable, string phone, string idEmployees,
            string usernameAD, bool changePasswordNextLogin, bool automaticApproval, bool adminApproval, bool allSectorsAvailable,
            bool option13, bool option14, bool option15, bool option16, bool showAllSectorOnSectorsAddMovements, bool notAppearOnSectorsAddMovements, bool option19)
        {
            Guid id = Guid.NewGuid();
            repository.Execute(@"INSERT INTO Users (IdUsers, Username, Password, Email, IdEmployees, usernameAD, ChangePasswordNextLogin, AutomaticApproval,
                AdminApprovalBool, AllSectorsAvailable, ShowAllSectorOnSectorsAddMovements, NotAppearOnSectorsAddMovements, CreatedAt)
                VALUES (@Id, @Username, @Password, @Email, @IdEmployees, @UsernameAD, @ChangePassword, @AutomaticApproval, @AdminApproval, @AllSectors,
                @ShowAllSectors, @NotAppear, @Now)",
                new { Id = id, Username = username, Password = SharedUtils.GetMd5Hash(password), Email = email, IdEmployees = Guid.Parse(idEmployees),
                      UsernameAD = usernameAD, ChangePassword = changePasswordNextLogin, AutomaticApproval = automaticApproval, AdminApproval = adminApproval,
                      AllSectors = allSectorsAvailable, ShowAllSectors = showAllSectorOnSectorsAddMovements, NotAppear = notAppearOnSectorsAddMovements,
                      Now = DateTime.Now });
            return id.ToString();
        }

        /// <summary>Gives the user the role; the rows written.</summary>
        public int addUserRoles(string idUsers, string idRoles) =>
            repository.Execute("INSERT INTO UsersRoles (IdUsersRoles, idUsers, idRoles, CreatedAt) VALUES (@Id, @IdUsers, @IdRoles, @Now)",
                new { Id = Guid.NewGuid(), IdUsers = Guid.Parse(idUsers), IdRoles = Guid.Parse(idRoles), Now = DateTime.Now });

        /// <summary>Gives the user the function; the rows written.</summary>
        public int AddUserFunctions(string idUsers, string idFunctions) =>
            repository.Execute("INSERT INTO UsersFunctions (IdUsersFunctions, IdUsers, IdFunctions, CreatedAt) VALUES (@Id, @IdUsers, @IdFunctions, @Now)",
                new { Id = Guid.NewGuid(), IdUsers = Guid.Parse(idUsers), IdFunctions = Guid.Parse(idFunctions), Now = DateTime.Now });

        /// <summary>Renames the user's login and active directory name; the rows changed.</summary>
        public int UpdateUserLogin(string idUsers, string username, string usernameAD) =>
            repository.Execute("UPDATE Users SET username = @Username, usernameAD = @UsernameAD, updatedAt = GETDATE() WHERE idUsers = @Id",
                new { Username = username, UsernameAD = usernameAD, Id = Guid.Parse(idUsers) });

        /// <summary>Gives the employee a new card of that number; 0 when done, -1 when not. The flag and text that follow have no column.</summary>
        public int addRfidCards(string idEmployees, string cardNumber, bool enable, string option4)
        {
            Guid card = Guid.NewGuid();
            DateTime now = DateTime.Now;
            int written = repository.Execute(@"INSERT INTO RfidCards (IdRfidCards, CardNumber, CreatedAt) VALUES (@Card, @Number, @Now);
                INSERT INTO EmployeesRfidCards (IdEmployeesRfidCards, IdEmployees, IdRfidCards, CreatedAt) VALUES (@Id, @Employee, @Card, @Now)",
                new { Card = card, Number = cardNumber, Now = now, Id = Guid.NewGuid(), Employee = Guid.Parse(idEmployees) });
            return written > 0 ? 0 : -1;
        }

        /// <summary>Gives the card its new number; 0 when done, -1 when no card has that id. The flag and text that follow have no column.</summary>
        public int UpdateRfidCard(string idRfidCards, string cardNumber, bool enable, string option4) =>
            repository.Execute("UPDATE RfidCards SET CardNumber = @Number, UpdatedAt = GETDATE() WHERE idRfidCards = @Id",
                new { Number = cardNumber, Id = Guid.Parse(idRfidCards) }) > 0 ? 0 : -1;

        /// <summary>The employee's QR code, its text and its image (PNG), in place of the one the employee had; 0 when done, -1 when not.</summary>
        public int AddEmployeesQRCode(string qrCode, byte[] image, string idEmployees)
        {
            Guid employee = Guid.Parse(idEmployees);
            repository.Execute("UPDATE EmployeesQRCode SET DeletedAt = GETDATE() WHERE DeletedAt IS NULL AND IdEmployees = @Employee", new { Employee = employee });
            return repository.Execute("INSERT INTO EmployeesQRCode (IdEmployeesQRCode, IdEmployees, QRCode, Image, CreatedAt) VALUES (@Id, @Employee, @QRCode, @Image, @Now)",
                new { Id = Guid.NewGuid(), Employee = employee, QRCode = qrCode, Image = image, Now = DateTime.Now }) > 0 ? 0 : -1;
        }
    }
}
