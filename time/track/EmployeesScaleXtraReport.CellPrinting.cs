/*
 * Styles table cells row by row as the report prints: day-value cells pass the cell being printed
 * to PaintCells, and the name handler recolours the number and name cells from the current data
 * row. Dispose frees the component container.
 */
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using System.Data;
using System.Drawing;

namespace time.track
{
    public partial class EmployeesScaleXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        
           
        private void xrTableCellDayValue_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {


            // The sender is the cell about to print, so the cast only succeeds while this handler
            // is attached to table cells.
            PaintCells((XRTableCell)sender);


        }

     
        private void xrTableCellName_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Rows whose first column reads "0" get grey, black-text number and name cells to set
            // them apart from employee rows. Other rows get their inherited colours back.
            if (((DataRowView)GetCurrentRow()).Row[0].ToString() == "0")
            {
                xrTableCellNumber.BackColor = Color.LightGray;
                xrTableCellNumber.ForeColor = Color.Black;
                xrTableCellName.BackColor = Color.LightGray;
                xrTableCellName.ForeColor = Color.Black;
            }
            else
            {
                // The same cell controls print every row, so without this reset a grey "0" row's
                // colours would carry into later rows.
                xrTableCellNumber.BackColor = Color.Empty;
                xrTableCellNumber.ForeColor = Color.Empty;
                xrTableCellName.BackColor = Color.Empty;
                xrTableCellName.ForeColor = Color.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
