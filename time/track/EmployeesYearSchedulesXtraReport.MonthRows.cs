/*
 * Fills the per-month rows of a yearly schedule report with day values, colours and day numbers.
 * As each data row arrives, the row-changed handler clears the named day cells and writes that
 * month's days into them, starting at the month's start column. EnsureDayNumbersRow caches 37
 * cells from xrTableRowValuesUp into dayNumberCells. FillDayNumbersForMonth writes into that
 * cache, so it does nothing until the cache exists. The methods share year, dayNumberCells and the
 * colour settings in _logic.Parameters.ParametersDto. At print time, the month cell's number is
 * swapped for an entry of months.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;

namespace time.track
{
    public partial class EmployeesYearSchedulesXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        private void EmployeesYearSchedulesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Any other row type returns before clearing, so the cells keep what the previous row
            // wrote.
            time.track.utils.ReportViewModel.ScheduleByYearReportEmployeeViewModel row = this.GetCurrentRow() as time.track.utils.ReportViewModel.ScheduleByYearReportEmployeeViewModel;
            if (row == null)
            {
                return;
            }
            int month = row.Month;
            // startColumn is the cell index that day 1 of this month is written to.
            int startColumn = GetStartColumnForMonth(this.year, month);
            int daysInMonth = System.DateTime.DaysInMonth(this.year, month);
            int maxCells = 37; // 1 (label) + 36

            // cap para evitar OutOfRange cuando row.Days.Count < daysInMonth
            int daysToFill = Math.Min(daysInMonth, row.Days.Count);

            // Limpiar
            for (int i = 1; i <= maxCells; i++)
            {
                // Cells are found by name in both rows, and a missing name is skipped by the null
                // checks below.
                XRTableCell cellValue = this.FindControl($"xrTableCellDay{i}", true) as XRTableCell;
                XRTableCell cellDayN = this.FindControl($"xrTableCellDayValue{i}", true) as XRTableCell;
                if (cellValue != null)
                {
                    cellValue.Text = string.Empty;
                    cellValue.BackColor = this._logic.Parameters.ParametersDto.DefaultBlankColor;
                    cellValue.ForeColor = Color.Black;
                }
                if (cellDayN != null)
                {
                    cellDayN.Text = string.Empty;
                    cellDayN.BackColor = this._logic.Parameters.ParametersDto.DefaultBlankColor;
                    cellDayN.ForeColor = Color.Black;
                }
            }

            // Rellenar
            int currentIndex = startColumn;
            // The loop ends at whichever limit comes first, days or cell 37. For example,
            // startColumn 7 with 31 days fills cells 7 to 37, while startColumn 8 would leave day
            // 31 out.
            for (int day = 1; day <= daysToFill && currentIndex <= maxCells; day++, currentIndex++)
            {
                // Days is read by position, so entry 0 is taken to be day 1.
                time.track.utils.ReportViewModel.ScheduleByYearReportDaysViewModel dayData = row.Days[day - 1];

                XRTableCell xrControl = this.FindControl($"xrTableCellDay{currentIndex}", true) as XRTableCell;
                XRTableCell xrControlDayN = this.FindControl($"xrTableCellDayValue{currentIndex}", true) as XRTableCell;

                if (xrControl != null)
                {
                    xrControl.Text = dayData.Value;
                    xrControl.BackColor = ColorTranslator.FromHtml(dayData.BackgroundColor);
                    xrControl.ForeColor = ColorTranslator.FromHtml(dayData.ForegroundColor);
                }
                if (xrControlDayN != null)
                {
                    // The value row shows the day number held by the row's data, not the loop
                    // counter.
                    xrControlDayN.Text = dayData.Day.ToString();
                    // Número del día en gris claro fijo (mismo color para todos)
                    xrControlDayN.BackColor = Color.FromArgb(242, 242, 242);
                    xrControlDayN.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Ensures the fixed day number row has the required cells (37 cells: 1 label + 36 days max).
        /// This row is fixed in position and reused for all months based on start day of week.
        /// </summary>
        private void EnsureDayNumbersRow()
        {
            try
            {
                // Repeated calls return here once the cache is built. If the row has fewer than 37
                // cells, dayNumberCells stays unset and FillDayNumbersForMonth does nothing.
                if (dayNumberCells != null && dayNumberCells.Length == 37)
                    return; // Already initialized

                // Check if cells exist in row[0]
                if (xrTableRowValuesUp != null && xrTableRowValuesUp.Cells != null && xrTableRowValuesUp.Cells.Count >= 37)
                {
                    dayNumberCells = new XRTableCell[37];
                    for (int i = 0; i < 37; i++)
                    {
                        dayNumberCells[i] = xrTableRowValuesUp.Cells[i];
                        // Ensure centered alignment without changing size or family.
                        dayNumberCells[i].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and dayNumberCells keeps its previous
                // value.
                time.track.utils.Shared.Log.Error("EnsureDayNumbersRow: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Shows only the day number of month.
        /// Sets day as number/text only, without day name.
        /// </summary>
        private void FillDayNumbersForMonth(int monthNumber)
        {
            if (dayNumberCells == null || dayNumberCells.Length != 37)
                return;

            DateTime firstDayOfYear = new DateTime(this.year, 1, 1);
            DateTime firstDayOfMonth = new DateTime(this.year, monthNumber, 1);
            int daysInMonth = System.DateTime.DaysInMonth(this.year, monthNumber);
            // The offset is the number of days since January 1, taken mod 7, so each column keeps
            // the weekday of January 1. February starts 31 days in, so 31 % 7 = 3 and February 1
            // goes to index 3.
            int offset = (int)(firstDayOfMonth - firstDayOfYear).TotalDays % 7;
            if (offset < 0) offset += 7;

            // Weekend colours are stored as HTML colour strings, while DefaultBlankColor is
            // already a Color.
            Color colorWeekend = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
            Color colorWeekendText = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
            Color dayNumberCellBack = Color.FromArgb(242, 242, 242);
            Color defaultBlank = this._logic.Parameters.ParametersDto.DefaultBlankColor;

            // Clear all cells first
            for (int i = 0; i < 37; i++)
            {
                dayNumberCells[i].Text = "";
                dayNumberCells[i].BackColor = defaultBlank;
                dayNumberCells[i].ForeColor = Color.Black;
            }

            // Fill day numbers only (no day names)
            for (int day = 1, i = offset; day <= daysInMonth && i < 37; day++, i++)
            {
                XRTableCell cell = dayNumberCells[i];
                cell.Text = day.ToString(); // Only day number, no day name
                var dateObj = new DateTime(this.year, monthNumber, day);
                // Weekends are found from each date's real weekday, not from its column position.
                if (dateObj.DayOfWeek == System.DayOfWeek.Saturday || dateObj.DayOfWeek == System.DayOfWeek.Sunday)
                {
                    cell.BackColor = colorWeekend;
                    cell.ForeColor = colorWeekendText;
                }
                else
                {
                    cell.BackColor = dayNumberCellBack;
                    cell.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Maps 1 to 7, with 1 as Sunday, to short localized weekday names. Any other value returns
        /// an empty string.
        /// </summary>
        String getTextOfWeekDay(int dayWeek)
        {
            String weekDayString = "";
            switch (dayWeek)
            {
                case 1: weekDayString = Resx.Sunday3; break;    // "SU";
                case 2: weekDayString = Resx.Monday3; break;    // "MO";
                case 3: weekDayString = Resx.Tuesday3; break;   // "TU";
                case 4: weekDayString = Resx.Wednesday3; break; // "WE";
                case 5: weekDayString = Resx.Thursday3; break;  // "TH";
                case 6: weekDayString = Resx.Friday3; break;    // "FR";
                case 7: weekDayString = Resx.Saturday3; break;  // "SA";
            }

            return weekDayString;
        }

        private void xrTableCell39_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            try
            {
                // The cell holds a 1-based month number, so text "1" reads months[0]. Text that is
                // not a number, or is out of range, throws, the empty catch swallows it, and the
                // text stays unchanged.
                xrTableCellMonth.Text = months[Convert.ToInt16(xrTableCellMonth.Text) - 1].ToString();
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only on an explicit dispose, before
            // the base report disposes itself.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
