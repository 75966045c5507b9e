using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// The GIAF payroll integration: the approved absences and the extra hours of an employee as the lines of the
    /// GIAF file (one line per absence "F" or extra hour "H", with its code), and the employees read from a GIAF
    /// employees file (text, ";" between the fields, a first line of headers: Numero;Nome;Departamento;DataAdmissao).
    /// </summary>
    public class GIAF
    {
        private const char Separator = ';';
        private readonly Logic logic;

        public GIAF(Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>
        /// The employee's approved absences and extra hours in the range, with columns HorasFaltas ("F" absence,
        /// "H" extra hours), Funcionario (rhEmployeeNumber, else number), Data, Codigo (the reason's or the type's code),
        /// Duracao (days), Horas, Sub.Alimentacao, Sub.Turno, ExcluiEstatisticas, ExcluiProcessamento.
        /// Rows whose reason or type has no code are left out: GIAF knows them by their code only.
        /// </summary>
        public DataTable GetAbsencesAndExtraHours(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var table = new DataTable();
            foreach (string column in new[] { "HorasFaltas", "Funcionario", "Data", "Codigo", "Duracao", "Horas", "Sub.Alimentacao", "Sub.Turno", "ExcluiEstatisticas", "ExcluiProcessamento" })
                table.Columns.Add(column, typeof(string));

            foreach (DataRow row in logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, startDate, endDate, true).Rows)
            {
                double hours = SharedUtils.GetDouble(row["hours"], 0) + SharedUtils.GetDouble(row["minutes"], 0) / 60;
                AddLine(table, "F", row, (DateTime)row["startDate"], row["codeReason"], row["numberDays"].ToString(), hours);
            }
            foreach (DataRow row in logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, startDate, endDate, "").Rows)
                AddLine(table, "H", row, (DateTime)row["date"], row["code"], "0", SharedUtils.GetDouble(row["quantity"], 0));
            return table;
        }

        private static void AddLine(DataTable table, string kind, DataRow row, DateTime date, object code, string days, double hours)
        {
            if (string.IsNullOrWhiteSpace(code?.ToString()))
                return;
            string number = row["rhEmployeeNumber"].ToString().Trim();
            table.Rows.Add(kind, number == string.Empty ? row["number"].ToString() : number, date.ToString("yyyy-MM-dd"), code.ToString().Trim(),
                days, hours.ToString("0.00", CultureInfo.InvariantCulture), "N", "N", "N", "N");
        }

        /// <summary>Writes the rows as the GIAF file: a line of the column names, then one line per row, fields in column order separated by ";".</summary>
        public void GenerateFileAbsencesAndExtraHours(string path, DataTable rows)
        {
            Utils.GenerateTextFile(path, rows, Separator.ToString());
        }

        /// <summary>The employees of a GIAF employees file, one row per line after the headers (columns Numero, Nome, Departamento, DataAdmissao).</summary>
        public DataTable ImportFileEmployees(string fileName)
        {
            var table = new DataTable();
            string[] lines = Utils.readCSVText(fileName).Cast<string>().ToArray();
            foreach (string column in lines[0].Split(Separator))
                table.Columns.Add(column.Trim(), typeof(string));
            foreach (string line in lines.Skip(1))
            {
                string[] fields = line.Split(Separator).Select(f => f.Trim()).ToArray();
                if (fields.Length != table.Columns.Count || !int.TryParse(fields[0], out _))
                    throw new InvalidDataException("GIAF employees line: " + line);
                table.Rows.Add(fields);
            }
            return table;
        }

        /// <summary>
        /// Adds the employees of numbers not yet known and updates the name, department and admission date of the
        /// known ones; a department is found by name (made under the root department when missing). Returns how many
        /// employees were written. A new employee gets the identity ticket and public-service entry dates (now) and the A1 that
        /// EmployeeDetails' Save gives, which the other imports' update paths read.
        /// </summary>
        public int ImportDataTableEmployees(DataTable employees)
        {
            int count = 0;
            foreach (DataRow row in employees.Rows)
            {
                int number = Convert.ToInt32(row["Numero"]);
                DataTable found = logic.DbMethods.GetEmployeeFromNumber(number);
                bool isNew = found == null || found.Rows.Count == 0;
                EmployeeDto employee = isNew ? new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = number, Enable = true,
                        IdentityTicketDateDecrypt = DateTime.Now, PublicFunctionJoinDateDecrypt = DateTime.Now, A1 = new DateTime(2100, 12, 31) }
                    : logic.Database.GetEmployeeDto(Guid.Parse(found.Rows[0]["idEmployees"].ToString()));
                employee.Name = row["Nome"].ToString();
                employee.IdDepartment = DepartmentByName(row["Departamento"].ToString());
                if (DateTime.TryParse(row["DataAdmissao"].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime joinDate))
                    employee.JoinDateDecrypt = joinDate;
                if (isNew ? logic.Database.AddEmployeeDto(employee) : logic.Database.UpdateEmployeeDto(employee))
                    count++;
            }
            return count;
        }

        private Guid DepartmentByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return Oids.idDepartment;
            DataTable found = logic.DbMethods.GetDepartmentDataTableByName(name);
            if (found.Rows.Count > 0)
                return Guid.Parse(found.Rows[0]["idDepartment"].ToString());
            var department = new DepartmentDto { IdDepartment = Guid.NewGuid(), IdFather = Oids.idDepartment, Name = name, Description = name };
            logic.Database.AddDepartmentDto(department);
            logic.AuxiliarTables.Departments?.Add(department);
            return department.IdDepartment;
        }
    }
}
