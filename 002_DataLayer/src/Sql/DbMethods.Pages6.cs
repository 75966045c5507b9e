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

        #endregion
    }
}
