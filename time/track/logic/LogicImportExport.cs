using System;
using System.Data;
using System.Globalization;

namespace time.track.logic
{
    /// <summary>
    /// The PowerGest integration: per employee and day, the extra hours (with their type's code), the late time
    /// (punctuality) and the time a break went beyond the schedule's break, as the lines of a tab-separated text file.
    /// </summary>
    public class LogicImportExport
    {
        public const string TypeExtraHours = "HE", TypeLateTime = "AT", TypeBreak = "PA";
        private readonly Logic logic;

        public LogicImportExport(Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>
        /// The employee's lines in the range, columns Numero (rhEmployeeNumber, else number), Nome, Data, Tipo (HE extra
        /// hours, AT late time, PA break beyond the schedule's), Codigo (the extra hours type's code) and Horas (decimal hours).
        /// Extra hours of a type without a code are left out.
        /// </summary>
        public DataTable GetData(string idEmployee, DateTime startDate, DateTime endDate, bool getExtraHours, bool getPontual, bool getBreaks)
        {
            var table = new DataTable();
            foreach (string column in new[] { "Numero", "Nome", "Data", "Tipo", "Codigo", "Horas" })
                table.Columns.Add(column, typeof(string));

            if (getExtraHours)
                foreach (DataRow row in logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, startDate, endDate, "").Rows)
                    if (!string.IsNullOrWhiteSpace(row["code"].ToString()))
                        AddLine(table, row, (DateTime)row["date"], TypeExtraHours, row["code"].ToString().Trim(), SharedUtils.GetDouble(row["quantity"], 0));

            if (getPontual || getBreaks)
                foreach (DataRow row in logic.DbMethods.GetWorkResume(startDate, endDate, idEmployee).Rows)
                {
                    if (getPontual && row["lateTime"] is DateTime late && late.TimeOfDay.Ticks > 0)
                        AddLine(table, row, (DateTime)row["date"], TypeLateTime, "", late.TimeOfDay.TotalHours);
                    if (getBreaks && row["m2"] is DateTime breakStart && row["m3"] is DateTime breakEnd)
                    {
                        TimeSpan expected = row["expectedBreakHours"] is DateTime duration ? duration.TimeOfDay : TimeSpan.Zero;
                        TimeSpan beyond = breakEnd - breakStart - expected;
                        if (beyond.Ticks > 0)
                            AddLine(table, row, (DateTime)row["date"], TypeBreak, "", beyond.TotalHours);
                    }
                }
            return table;
        }

        private static void AddLine(DataTable table, DataRow row, DateTime date, string type, string code, double hours)
        {
            string number = row["rhEmployeeNumber"].ToString().Trim();
            table.Rows.Add(number == string.Empty ? row["number"].ToString() : number, row["emplName"].ToString(), date.ToString("yyyy-MM-dd"),
                type, code, hours.ToString("0.00", CultureInfo.InvariantCulture));
        }

        /// <summary>Writes the rows as PowerGest's tab-separated text: a line of the column names, then one line per row.</summary>
        public void GenerateFilePowerGest(string path, DataTable rows)
        {
            Utils.GenerateTextFile(path, rows, "\t");
        }
    }
}
