using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>Writes the table as text: a line of the column names, then one line per row, the fields in column order between separators.</summary>
        public static void GenerateTextFile(string fileName, DataTable table, string separator)
        {
            EnsureDirectoryExists(fileName);
            var text = new StringBuilder();
            text.AppendLine(string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join(separator, row.ItemArray));
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        /// <summary>The lines of an import's text file, the empty ones left out.</summary>
        public static ArrayList readCSVText(string fileName) =>
            new ArrayList(File.ReadAllLines(fileName, Encoding.UTF8).Where(line => line.Trim() != string.Empty).ToArray());
    }
}
