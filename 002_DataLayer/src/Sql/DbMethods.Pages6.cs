using System;
using System.Data;
using System.Globalization;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        #region Machines

        public DataTable getAllMachines() =>
            repository.QueryDataTable("SELECT * FROM Machines WHERE deletedAt IS NULL ORDER BY code");

        public DataTable getMachineById(string idMachines) =>
            Guid.TryParse(idMachines, out Guid id) ? repository.QueryDataTable("SELECT * FROM Machines WHERE idMachines = @id AND deletedAt IS NULL", new { id }) : null;

        /// <summary>Sets the machine's active flag (1 enabled, 0 disabled); 0 when done, -1 when not.</summary>
        public int deleteMachine(string idMachines, int active) =>
            Guid.TryParse(idMachines, out Guid id) && repository.Execute("UPDATE Machines SET active = @active, updatedAt = @now WHERE idMachines = @id", new { active, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>Inserts the machine when idMachines is "-1" (or not an id), else updates it; its id, or "-1" when not saved.</summary>
        public string AddOrUpdateMachines(string idMachines, string code, string name, string price, int active, string nameDevice, string card, string serialNumber, string iconName, byte[] iconBytes, bool canWorkWithoutEmployee)
        {
            bool isNew = !Guid.TryParse(idMachines, out Guid id);
            if (isNew) id = Guid.NewGuid();
            decimal.TryParse((price ?? "").Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal value);
            var p = new { id, code, name, price = value, active, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee, now = DateTime.Now };
            string sql = isNew
                ? "INSERT INTO Machines (idMachines, code, name, price, active, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee, createdAt) VALUES (@id, @code, @name, @price, @active, @nameDevice, @card, @serialNumber, @iconName, @iconBytes, @canWorkWithoutEmployee, @now)"
                : "UPDATE Machines SET code = @code, name = @name, price = @price, active = @active, nameDevice = @nameDevice, card = @card, serialNumber = @serialNumber, iconName = @iconName, iconBytes = @iconBytes, canWorkWithoutEmployee = @canWorkWithoutEmployee, updatedAt = @now WHERE idMachines = @id";
            return repository.Execute(sql, p) > 0 ? id.ToString() : "-1";
        }

        #endregion

        #region Sectors

        /// <summary>The sectors by number; only the one with idSectors when it is an id, only those with this number when it is not -1.</summary>
        public DataTable GetSectors(string idSectors, int number)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT * FROM Sectors WHERE deletedAt IS NULL AND (@id = @empty OR idSectors = @id) AND (@number = -1 OR number = @number) ORDER BY number",
                new { id, empty = Guid.Empty, number });
        }

        /// <summary>Sets the sector's active flag; the rows changed, or -1 for an id that is not one.</summary>
        public int UpdateSectorsActiveState(string idSectors, bool active) =>
            Guid.TryParse(idSectors, out Guid id) ? repository.Execute("UPDATE Sectors SET active = @active, updatedAt = @now WHERE idSectors = @id", new { active, now = DateTime.Now, id }) : -1;

        /// <summary>Inserts the sector when idSectors is "-1" (or not an id), else updates it; its id, or "-1" when not saved.</summary>
        public string AddOrUpdateSectors(string idSectors, int number, string name, bool active, bool lastSector, string code)
        {
            bool isNew = !Guid.TryParse(idSectors, out Guid id);
            if (isNew) id = Guid.NewGuid();
            var p = new { id, number, name, active, lastSector, code, now = DateTime.Now };
            string sql = isNew
                ? "INSERT INTO Sectors (idSectors, number, name, active, lastSector, code, codeEticadata, createdAt) VALUES (@id, @number, @name, @active, @lastSector, @code, @code, @now)"
                : "UPDATE Sectors SET number = @number, name = @name, active = @active, lastSector = @lastSector, code = @code, codeEticadata = @code, updatedAt = @now WHERE idSectors = @id";
            return repository.Execute(sql, p) > 0 ? id.ToString() : "-1";
        }

        /// <summary>The machines (idMachines, name) in no sector other than idSectors.</summary>
        public DataTable GetMachinesNotInSectors(string idSectors)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT idMachines, name FROM Machines m WHERE deletedAt IS NULL AND NOT EXISTS (SELECT 1 FROM SectorsMachines s WHERE s.idMachines = m.idMachines AND s.idSectors <> @id) ORDER BY name", new { id });
        }

        /// <summary>The sectors (idSectors, number, name) no sector other than idSectors depends on.</summary>
        public DataTable GetSectorsNotDependent(string idSectors)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT idSectors, number, name FROM Sectors s WHERE deletedAt IS NULL AND NOT EXISTS (SELECT 1 FROM SectorsDependent d WHERE d.idSectorsMain = s.idSectors AND d.idSectors <> @id) ORDER BY number", new { id });
        }

        public DataTable GetSectorsMachines(string idSectors) =>
            repository.QueryDataTable("SELECT * FROM SectorsMachines WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        /// <summary>The sectors idSectors depends on (idSectorsMain).</summary>
        public DataTable GetSectorsDependent(string idSectors) =>
            repository.QueryDataTable("SELECT * FROM SectorsDependent WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int DeleteSectorsMachines(string idSectors) =>
            repository.Execute("DELETE FROM SectorsMachines WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int DeleteSectorsDependent(string idSectors) =>
            repository.Execute("DELETE FROM SectorsDependent WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int AddSectorsMachines(string idSectors, string idMachines) =>
            repository.Execute("INSERT INTO SectorsMachines (idSectorsMachines, idSectors, idMachines, createdAt) VALUES (@key, @id, @idMachines, @now)",
                new { key = Guid.NewGuid(), id = Guid.Parse(idSectors), idMachines = Guid.Parse(idMachines), now = DateTime.Now });

        /// <summary>Records that idSectors depends on idSectorsMain.</summary>
        public int AddSectorsDependent(string idSectorsMain, string idSectors) =>
            repository.Execute("INSERT INTO SectorsDependent (idSectorsDependent, idSectorsMain, idSectors, createdAt) VALUES (@key, @main, @id, @now)",
                new { key = Guid.NewGuid(), main = Guid.Parse(idSectorsMain), id = Guid.Parse(idSectors), now = DateTime.Now });

        #endregion

        #region TaskManagement

        /// <summary>The tasks whose code or name holds filter, the disabled ones too when showDisabled, by code.</summary>
        public DataTable getAllTaskManagement(string filter, bool showDisabled, string idUsers, bool isPortal, bool bGetAllTaskManagementByCostCenter = false, bool bGetAllTaskManagementFavourites = false) =>
            repository.QueryDataTable("SELECT * FROM TaskManagement WHERE deletedAt IS NULL AND (@showDisabled = 1 OR active = 1) AND (code LIKE @filter OR name LIKE @filter) ORDER BY code",
                new { showDisabled = showDisabled ? 1 : 0, filter = "%" + filter + "%" });

        /// <summary>Sets the task's active flag (1 enabled, 0 disabled); 0 when done, -1 when not.</summary>
        public int deleteTaskManagement(string idTaskManagement, int active) =>
            Guid.TryParse(idTaskManagement, out Guid id) && repository.Execute("UPDATE TaskManagement SET active = @active, updatedAt = @now WHERE idTaskManagement = @id", new { active, now = DateTime.Now, id }) > 0 ? 0 : -1;

        #endregion
    }
}
