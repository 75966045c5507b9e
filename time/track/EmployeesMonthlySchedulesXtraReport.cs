/*
 * Builds a printable monthly schedule report with one row of day cells per employee. The
 * constructor applies localized captions and the colours and flags from the `_logic` parameters.
 * `AddData` must then be called once before rendering: it fills the header, the schedule and
 * reason legends, blanks the day columns past the month's end, groups by Department and sets
 * `DataSource` to the employee list. While the report runs, the row handler copies each employee's
 * day entries into the 31 shared value cells. Day cells are found by their control names through
 * `FindControl`, so those names are part of how the code works.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.utils.ReportViewModel;
using Utils = time.track.logic.Utils;

namespace time.track
{
    public partial class EmployeesMonthlySchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the parameters DTO (colours, logo, header text, display flags) and the current
        /// user's details; every method reads from it, including the per-row handler.
        /// </summary>
        private readonly Logic _logic;
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRControlStyle xrControlStyle1;
        private PageFooterBand PageFooter;
        private GroupHeaderBand GroupHeader1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        /// <summary>
        /// The value cells `xrTableCellDayValue1` to `xrTableCellDayValue31` are found by building
        /// their names as strings in `DisableDayCell` and the row handler. If one is renamed,
        /// `FindControl` no longer finds it and that day is silently skipped.
        /// </summary>
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayValue18;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue21;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue31;
        private XRLabel xrLabelYear;
        private XRLabel xrLabel3;
        private XRLabel xrLabel6;
        private XRLabel xrLabelMonth;
        private XRTable xrTable2;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        /// <summary>
        /// The header day cells `xrTableCellDay1` to `xrTableCellDay31` are likewise looked up by
        /// name in `DisableDayCell` to blank days the month does not have.
        /// </summary>
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDay17;
        private XRTableCell xrTableCellDay18;
        private XRTableCell xrTableCellDay19;
        private XRTableCell xrTableCellDay20;
        private XRTableCell xrTableCellDay21;
        private XRTableCell xrTableCellDay22;
        private XRTableCell xrTableCellDay23;
        private XRTableCell xrTableCellDay24;
        private XRTableCell xrTableCellDay25;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCellDay31;
        private GroupFooterBand GroupFooter1;
        private XRTable xrTableLegend;
        /// <summary>
        /// `AddData` fills this legend row in pairs of cells: the cell at an even index holds a
        /// schedule's abbreviation and colours, and the next cell holds its name.
        /// </summary>
        private XRTableRow xrTableRowLegend;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCellLegendText1;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCellLegendText2;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCellLegendText3;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCellLegendText4;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCellLegendText5;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCellLegendText6;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCellLegendText7;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCellLegendText8;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCellLegendText9;
        /// <summary>
        /// Aligned cell for cell with the legend row above. `AddData` writes only the second cell
        /// of each pair here, placing the entry/exit description under the schedule name.
        /// </summary>
        private XRTableRow xrTableRowHoursLegend;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCellLegendHours1;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCellLegendHours2;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCellLegendHours3;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCellLegendHours4;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellLegendHours5;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellLegendHours6;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCellLegendHours7;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCellLegendHours8;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCellLegendHours9;
        private XRTable xrTableLegendFHA;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell68;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine2;
        private XRLabel xrLabel5;
        private XRLine xrLine3;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelDepartment;
        private XRLabel xrLabel2;
        private XRRichText xrRichTextCustomText;
        /// <summary>
        /// The reason legend spreads over this row and `xrTableRowReasons2`, using the same
        /// abbreviation/name cell pairs as the schedule legend.
        /// </summary>
        private XRTableRow xrTableRowReasons1;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableRow xrTableRowReasons2;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell63;
        
        /// <summary>
        /// `InitializeComponent` must run first because it creates every control that the later
        /// steps write to. The employee-number switch comes last so that it overrides the text the
        /// designer gave `xrTableCell3`.
        /// </summary>
        public EmployeesMonthlySchedulesXtraReport(Logic logic)
        {
            _logic = logic;

            InitializeComponent();
            InitializeLanguageResource();

            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // A bracketed field name in a cell's text binds it to that data field, so this
                // column shows `rhEmployeeNumber` instead of the designer's field.
                xrTableCell3.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Puts localized captions on the static labels and colours the holiday and vacation legend
        /// cells from HTML colour strings in the parameters, which `ColorTranslator.FromHtml` turns
        /// into `Color` values.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.MonthlyScale;
            xrLabel3.Text = resources.Resources.Localization.Resx.Year + ":";
            xrLabel6.Text = resources.Resources.Localization.Resx.Month + @":";
            xrLabel2.Text = resources.Resources.Localization.Resx.Department + ":";
            xrTableCell5.Text = resources.Resources.Localization.Resx.Subtitle + @":";
            xrTableCell66.Text = resources.Resources.Localization.Resx.Holiday;
            xrTableCell67.Text = resources.Resources.Localization.Resx.OnVacation;
            xrTableCell68.Text = resources.Resources.Localization.Resx.InAbsence;
            xrLabel5.Text = resources.Resources.Localization.Resx.User + ":";
            xrLabel_report.Text = resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = resources.Resources.Localization.Resx.DateHour + ":";
            xrTableCell2.Text = resources.Resources.Localization.Resx.Name;
            xrPageInfo.Format = resources.Resources.Localization.Resx.Page0Of1;

            xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
            xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            // `xrTableCell61` gets the same vacation colours as `xrTableCell7`, so both show the
            // vacation style whatever `AddData` later writes into them.
            xrTableCell61.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell61.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
        }

        /// <summary>
        /// Fills everything that depends on the report data, then binds the data. `brandConfig`
        /// forces the logo to be assigned even when the parameter image is null, which replaces the
        /// designer's picture. For example, `brandConfig` false with a null logo leaves the
        /// designer image in place.
        /// </summary>
        public void AddData(ScheduleByMonthReportViewModel result, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            // Turns the header text's placeholder tokens and newlines into HTML tags. `%b%` and
            // `%b2%` do not overlap, so the order of the `Replace` calls does not change the
            // result. For example, "A%b%B%b2%" becomes "A<b>B</b>".
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText
                .Replace("\n", "<br>")
                .Replace("%br%", "<br>")
                .Replace("%b%", "<b>")
                .Replace("%b2%", "</b>")
                .Replace("%i%", "<i>")
                .Replace("%i2%", "</i>")
                .Replace("%u%", "<u>")
                .Replace("%u2%", "</u>");
            // Forces the rich text to 10 points while keeping the font name and style already set
            // on the control.
            xrRichTextCustomText.Font = new DXFont(xrRichTextCustomText.Font.Name, 10, xrRichTextCustomText.Font.Style);

            // Any exception in this block is logged and swallowed, and steps after the failing one
            // do not run. For example, if `DateTime.DaysInMonth` throws because `Month` is outside
            // 1 to 12, `DataSource` is never set and the report has no rows.
            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                xrLabelMonth.Text = Utils.GetMonthText(result.Month);

                // `n` walks the schedules (at most 9) and `i` walks the legend cells two at a
                // time. For example, the third schedule (`n`=2) uses `i`=4: cell 4 gets its
                // abbreviation and colours, and cell 5 gets its name and, in the hours row, its
                // entry/exit description.
                var i = 0;
                for (var n = 0; n < result.Schedules.Count && n < 9; n++)
                {
                    if (i >= xrTableRowLegend.Cells.Count) continue;
                    var schedule = result.Schedules[n];
                    xrTableRowLegend.Cells[i].Text = schedule.Abbreviation;
                    xrTableRowLegend.Cells[i].BackColor = ColorTranslator.FromHtml(schedule.BackgroundColor);
                    xrTableRowLegend.Cells[i].ForeColor = ColorTranslator.FromHtml(schedule.ForegroundColor);
                    xrTableRowLegend.Cells[i + 1].Text = schedule.Name;
                    xrTableRowHoursLegend.Cells[i + 1].Text = schedule.EntryExitDescription;
                    i += 2;
                }

                // Reasons (at most 18) fill `xrTableRowReasons1` first, two cells each. Once `i`
                // reaches that row's cell count they continue in `xrTableRowReasons2` at index
                // `i`-18. With an 18-cell first row, the tenth reason lands in cells 0 and 1 of
                // the second row.
                i = 0;
                for (var n = 0; n < result.Reasons.Count && n < 18; n++)
                {
                    var reason = result.Reasons[n];
                    if (i < xrTableRowReasons1.Cells.Count)
                    {
                        xrTableRowReasons1.Cells[i].Text = reason.Abbreviation;
                        xrTableRowReasons1.Cells[i].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons1.Cells[i].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons1.Cells[i + 1].Text = reason.Name;
                        i += 2;
                    }
                    else if (i - 18 < xrTableRowReasons2.Cells.Count)
                    {
                        xrTableRowReasons2.Cells[i - 18].Text = reason.Abbreviation;
                        xrTableRowReasons2.Cells[i - 18].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons2.Cells[i - 18].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons2.Cells[i - 18 + 1].Text = reason.Name;
                        i += 2;
                    }
                }

                // Blanks the day columns the month does not have. For February 2023, `DaysInMonth`
                // is 28, so days 29, 30 and 31 are disabled; for a 31-day month the loop starts at
                // 32 and does nothing.
                for (var i1 = DateTime.DaysInMonth(result.Year, result.Month) + 1; i1 <= 31; i1++)
                {
                    DisableDayCell(i1);
                }

                // A new group field is added on every call, so calling `AddData` twice on the same
                // instance nests a second Department grouping.
                var g = new GroupField {FieldName = "Department"};
                GroupHeader1.GroupFields.Add(g);

                // Set last so that the legends and disabled days are ready before rows are
                // produced. Each item must be a `ScheduleByMonthReportEmployeeViewModel` for the
                // row handler to fill the day cells.
                DataSource = result.Employees;
            
            }
            catch (Exception e)
            {
                utils.Shared.Log.Error("", e);
            }
        }

        /// <summary>
        /// Looks up the header cell and the value cell for one day by name, searching nested
        /// controls, and clears their text and paints them with `DefaultBlankColor`, which is
        /// already a `Color`. A cell that is not found is skipped.
        /// </summary>
        private void DisableDayCell(int day)
        {
            var sourceCell = FindControl($"xrTableCellDay{day}", true) as XRTableCell;
            var sourceCellValue = FindControl($"xrTableCellDayValue{day}", true) as XRTableCell;

            if (sourceCell != null)
            {
                sourceCell.Text = string.Empty;
                sourceCell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
            if (sourceCellValue != null)
            {
                sourceCellValue.Text = string.Empty;
                sourceCellValue.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
        }

        /// <summary>
        /// Fills the day value cells for the employee in the current row. The cells are shared by
        /// all rows, so each row's values overwrite the previous row's; any cell beyond
        /// `employee.Days.Count` keeps whatever it held before. Rows of other types are ignored.
        /// </summary>
        private void EmployeesMonthlySchedulesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            if (!(GetCurrentRow() is ScheduleByMonthReportEmployeeViewModel employee))
            {
                return;
            }

            var i = 0;
            var count = employee.Days.Count;
            // Entries are mapped by position: `Days[0]` goes to `xrTableCellDayValue1` and
            // `Days[30]` to `xrTableCellDayValue31`. Anything past 31 entries is ignored, and the
            // number of entries filled comes from `Days`, not from the month's length.
            while (i < count && i < 31)
            {
                var day = employee.Days[i];
                if (FindControl($"xrTableCellDayValue{i+1}", true) is XRTableCell cell)
                {
                    cell.Text = day.Value;
                    // Each day entry brings its own HTML colour strings, so cell colours change
                    // per employee and per day.
                    cell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                    cell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                }
                i++;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // `components` is the designer's container. It is disposed only on an explicit
            // dispose, before the base class releases the report itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
