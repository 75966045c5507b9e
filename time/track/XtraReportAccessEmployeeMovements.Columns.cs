using System;
using System.Collections.Generic;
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

        /// <summary>Shows the rows over the period from start to end.</summary>
        protected void addRows(object data, DateTime start, DateTime end, bool brandConfig)
        {
            addReportData(null, start.ToString("yyyy-MM-dd") + " - " + end.ToString("yyyy-MM-dd"), brandConfig);
            DataSource = data;
        }

        /// <summary>The columns H0..H23 (captioned 0h..23h) and Total of the reports that count per hour of the day.</summary>
        protected static IEnumerable<(string caption, string field, string format)> HourColumns() =>
            Enumerable.Range(0, 24).Select(h => (h + "h", "[H" + h + "]", (string)null)).Concat(new[] { (time.track.resources.Resources.Localization.Resx.Total, "[Total]", (string)null) });
    }
}
