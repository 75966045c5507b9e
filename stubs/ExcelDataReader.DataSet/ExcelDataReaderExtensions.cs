// Stand-in for ExcelDataReader.DataSet's AsDataSet: one table per sheet, columns named Column0, Column1, ... (no header row).
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            var set = new DataSet();
            do
            {
                var table = new DataTable(reader.Name);
                for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add("Column" + i, typeof(object));
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++) values[i] = reader.GetValue(i); // ExcelDataReader does not support GetValues
                    table.Rows.Add(values);
                }
                set.Tables.Add(table);
            } while (reader.NextResult());
            return set;
        }
    }
}
