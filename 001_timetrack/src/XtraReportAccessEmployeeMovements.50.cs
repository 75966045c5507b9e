using System.Linq;
using DevExpress.XtraReports.UI;

namespace time.track
{
    partial class XtraReportAccessEmployeeMovements
    {
        /// <summary>Replaces the table's columns: each with its caption, the field it shows ("[Field]") and its format, if any.</summary>
        protected void Columns(params (string caption, string field, string format)[] columns)
        {
            xrTableRow1.Cells.Clear();
            xrTableRow2.Cells.Clear();
            xrTableRow1.Cells.AddRange(columns.Select(c => new XRTableCell { Text = c.caption }).ToArray());
            xrTableRow2.Cells.AddRange(columns.Select(c => new XRTableCell { Text = c.field, TextFormatString = c.format }).ToArray());
        }
    }
}
