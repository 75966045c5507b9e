/*
 * Fills a DevExpress yearly schedule report for a set of employees. The constructor builds the
 * designer controls and sets their localized captions. AddData must then be called with a
 * ScheduleByYearReportViewModel before the report is shown. It sets the logo, the color samples
 * and the custom header HTML, then fills the schedule and reason legends and the weekday header
 * row, and finally binds the employee rows grouped by IdEmployee. Colors come as HTML color
 * strings from the parameters reached through Logic. Weekday columns are counted from the weekday
 * of January 1 of the report year, and AddData stores that year in a field before the header is
 * built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;
using static time.track.utils.Shared;

namespace time.track

{
    public partial class EmployeesYearSchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// Source of parameters (logo, colors, custom header text) and of the current user's name;
        /// it is set in the constructor and read throughout AddData.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Report year taken from the view model in AddData; it anchors the weekday column layout.
        /// </summary>
        private int year;
        /// <summary>
        /// Localized month names, January at index 0, rebuilt on each AddData call.
        /// </summary>
        private ArrayList months;
        private XRTableCell[] dayNumberCells;
        private IContainer components;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDay33;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellLegendHours6;
        private XRTableCell xrTableCellLegendText3;
        private XRLabel xrLabel5;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCellDayValue31;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDayWeek18;
        private XRLabel xrLabel_report;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayValue37;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCellDayValue18;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDayWeek36;
        private XRLabel xrLabelEmployee;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCellDay31;
        private PageHeaderBand PageHeader;
        private XRPictureBox xrPictureBox3;
        private XRLabel xrLabelReportTitle;
        private XRTableCell xrTableCellDayValue33;
        private XRTableCell xrTableCellDayValue35;
        private XRTableCell xrTableCellLegendHours8;
        private XRTableCell xrTableCellDay34;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCellDayWeek33;
        private XRTableCell xrTableCellLegendText8;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCellDayValue21;
        private XRTable xrTable1;
        private XRTableRow xrTableRowValueMonth;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayValue13;
        private DetailBand Detail;
        private XRTable xrTable3;
        private XRTableRow xrTableRowValuesUp;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue32;
        private XRTableCell xrTableCellDayValue34;
        private XRTableCell xrTableCellDayValue36;
        private XRTableRow xrTableRowValuesDown;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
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
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCellDay32;
        private XRTableCell xrTableCellDay35;
        private XRTableCell xrTableCellDay36;
        private XRTableCell xrTableCellDay37;
        private XRTableRow xrTableRowHeader;
        private XRTableCell xrTableCellHeaderMonth;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCellDayWeek32;
        private XRTableCell xrTableCellDayWeek34;
        private XRTableCell xrTableCellDayWeek35;
        private XRTableCell xrTableCellDayWeek37;
        private XRTableCell xrTableCellLegendText9;
        private XRPageInfo xrPageInfo;
        private XRTableRow xrTableRowHoursLegend;
        private XRTableCell xrTableCellLegendHours1;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCellLegendHours2;
        private XRTableCell xrTableCellLegendHours3;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCellLegendHours4;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellLegendHours5;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCellLegendHours7;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCellLegendHours9;
        private XRTableRow xrTableRowLegend;
        private XRTableCell xrTableCellLegendText1;
        private XRTableCell xrTableCellLegendText2;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCellLegendText4;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCellLegendText5;
        private XRTableCell xrTableCellLegendText6;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCellLegendText7;
        private XRTableCell xrTableCell47;
        private XRTable xrTableLegendFHA;
        private XRTableRow xrTableRowHeaderLegend;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell68;
        private XRLine xrLine3;
        private XRLine xrLine2;
        private XRTable xrTableLegend;
        private XRLabel xrLabelYear;
        private TopMarginBand TopMargin;
        private XRLabel xrLabel3;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel6;
        private XRTable xrTable2;
        private XRPageInfo xrPageInfo1;
        private XRControlStyle xrControlStyle1;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelUsername;
        private GroupFooterBand GroupFooter1;
        private PageFooterBand PageFooter;
        private XRTableCell xrTableCellMonth;
        private XRRichText xrRichTextCustomText;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableRow xrTableRowReasons1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableRow xrTableRowReasons2;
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
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell55;

        /// <summary>
        /// InitializeComponent has to run first because InitializeLanguageResource writes to the
        /// controls it creates. The Logic instance is only stored here and is first used when
        /// AddData runs.
        /// </summary>
        public EmployeesYearSchedulesXtraReport(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;
        }

        /// <summary>
        /// Overwrites designer captions with strings from the Resx resources, so the report follows
        /// the current UI culture. Labels that end in a colon get the colon appended here rather
        /// than in the resource. The page info format string comes from resources too, so it must
        /// keep the placeholders XRPageInfo expects.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.AnnualScale;
            xrTableCellDay2.Text = Resx.Year + ":";
            xrLabel6.Text = Resx.Employee + ":";
            xrTableCell5.Text = Resx.Subtitle + ":";
            xrTableCell66.Text = Resx.Holiday;
            xrTableCell67.Text = Resx.OnVacation;
            xrTableCell68.Text = Resx.InAbsence;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel5.Text = Resx.User + ":";
            xrTableCellHeaderMonth.Text = Resx.Month.ToUpper();
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Fills every data-driven part of the report from the view model and the stored
        /// parameters, then binds the employee list. The steps before the try block are not covered
        /// by its catch, so an exception there propagates to the caller. A failure inside the try
        /// block is logged and swallowed, which can leave the legend or header partly filled. Each
        /// call adds one more group field, so the method is written to run once per report
        /// instance.
        /// </summary>
        public void AddData(ScheduleByYearReportViewModel result, bool brandConfig)
        {

            // The logo is assigned when branding is requested or when a logo image exists;
            // otherwise the designer image stays in place.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            // ColorTranslator.FromHtml accepts forms such as "#RRGGBB" or known color names. These
            // three sample cells show the configured holiday and vacation colors. Cell 1
            // deliberately uses the vacation colors, the same as cell 7.
            xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
            xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            xrTableCell1.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell1.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            // Turns the stored plain-text header into HTML. Newlines and %br% become <br>, and the
            // paired tokens %b%/%b2%, %i%/%i2% and %u%/%u2% become opening and closing bold,
            // italic and underline tags. For example, "%b%Note%b2%\nText" becomes
            // "<b>Note</b><br>Text". None of the tokens is a substring of another, so the order of
            // the replacements does not change the result.
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>").Replace("%br%", "<br>").Replace("%b%", "<b>").Replace("%b2%", "</b>").Replace("%i%", "<i>").Replace("%i2%", "</i>").Replace("%u%", "<u>").Replace("%u2%", "</u>");

            // After the HTML is applied, the font is rebuilt at size 10, keeping its current name
            // and style.
            xrRichTextCustomText.Font = new DXFont(xrRichTextCustomText.Font.Name, 10, xrRichTextCustomText.Font.Style);

            try
            {
                months = new ArrayList { Resx.January, Resx.February, Resx.March, Resx.April, Resx.May, Resx.June, Resx.July, Resx.August, Resx.September, Resx.October, Resx.November, Resx.December };

                // The user name printed on the report is the one held in Logic's employee details,
                // not a value from the view model.
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                // The year must be stored before the header loop below, because
                // GetDayOfWeekForColumn is called with it.
                year = result.Year;

                // Write position in the legend rows. Each entry takes two adjacent cells, so the
                // index moves in steps of 2.
                int cellIndex = 0;

                // At most 9 schedules are listed, and the cell-count check also stops writing once
                // the legend row is full. Schedule i fills cell 2i with its abbreviation and
                // colors and cell 2i+1 with its name. For example, the third schedule (i = 2)
                // writes cells 4 and 5. The hours row gets the entry/exit description in the same
                // odd cell, so it lines up under the name.
                for (int i = 0; i < result.Schedules.Count && i < 9; i++)
                {
                    if (cellIndex < xrTableRowLegend.Cells.Count)
                    {
                        SchedulesReportScheduleViewModel schedule = result.Schedules[i];
                        xrTableRowLegend.Cells[cellIndex].Text = schedule.Abbreviation;
                        xrTableRowLegend.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(schedule.BackgroundColor);
                        xrTableRowLegend.Cells[cellIndex].ForeColor = ColorTranslator.FromHtml(schedule.ForegroundColor);
                        xrTableRowLegend.Cells[cellIndex + 1].Text = schedule.Name;
                        xrTableRowHoursLegend.Cells[cellIndex + 1].Text = schedule.EntryExitDescription;
                        cellIndex += 2;
                    }
                }

                // The index is reset because the reasons use their own rows, starting again at
                // cell 0.
                cellIndex = 0;

                // At most 18 reasons are listed, in two rows. Reasons fill the first row in
                // abbreviation/name pairs until cellIndex reaches that row's cell count. After
                // that they go to the second row at cellIndex - 18. For example, if the first row
                // has 18 cells, the tenth reason (cellIndex 18) lands in cells 0 and 1 of the
                // second row. A reason that fits in neither row is skipped without moving
                // cellIndex.
                for (int i = 0; i < result.Reasons.Count && i < 18; i++)
                {
                    SchedulesReportReasonViewModel reason = result.Reasons[i];
                    if (cellIndex < xrTableRowReasons1.Cells.Count)
                    {
                        xrTableRowReasons1.Cells[cellIndex].Text = reason.Abbreviation;
                        xrTableRowReasons1.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons1.Cells[cellIndex].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons1.Cells[cellIndex + 1].Text = reason.Name;
                        cellIndex += 2;
                    }
                    else if (cellIndex - 18 < xrTableRowReasons2.Cells.Count)
                    {
                        xrTableRowReasons2.Cells[cellIndex - 18].Text = reason.Abbreviation;
                        xrTableRowReasons2.Cells[cellIndex - 18].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons2.Cells[cellIndex - 18].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons2.Cells[cellIndex - 18 + 1].Text = reason.Name;
                        cellIndex += 2;
                    }
                }

                // Cell 0 is skipped, so day columns are numbered from 1, which is the numbering
                // GetDayOfWeekForColumn expects. Only weekend columns are recolored; weekday
                // columns keep their designer colors.
                for (int i = 1; i < xrTableRowHeader.Cells.Count; i++)
                {
                    XRTableCell cell = xrTableRowHeader.Cells[i];
                    DayOfWeek dayOfWeek = GetDayOfWeekForColumn(year, i);

                    cell.Text = GetResxForDayOfWeek(dayOfWeek);

                    if (dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }

                // Grouping on IdEmployee makes the report start a new group header each time that
                // field changes in the bound data. This works as one group per employee only if
                // the rows of an employee are adjacent.
                GroupField groupField1 = new GroupField
                {
                    FieldName = "IdEmployee"
                };
                GroupHeader1.GroupFields.Add(groupField1);

                // Binding the data source comes last, after all static content has been set.
                // Detail rows are generated from result.Employees when the report is built.
                DataSource = result.Employees;
            }
            catch (Exception ex)
            {
                // The exception goes to the log with an empty message and is not rethrown, so the
                // caller gets no sign of the failure.
                Log.Error("", ex);
            }
        }

        /// <summary>
        /// Column 1 carries the weekday of January 1, and every further column moves one day
        /// forward, wrapping after 7. The weekday numbers are those of DayOfWeek, with Sunday as 0
        /// and Saturday as 6. For example, if January 1 is a Wednesday (3), column 5 gives (3 + 4)
        /// % 7 = 0, which is Sunday. The sum is never negative because columnIndex starts at 1, so
        /// the modulo needs no adjustment.
        /// </summary>
        private DayOfWeek GetDayOfWeekForColumn(int year, int columnIndex)
        {
            DateTime firstDayOfYear = new DateTime(year, 1, 1);
            int firstDayOfWeek = (int)firstDayOfYear.DayOfWeek;

            return (DayOfWeek)((firstDayOfWeek + (columnIndex - 1)) % 7);
        }

        /// <summary>
        /// Maps a weekday to its localized short name for the header cells. The default branch
        /// returns an empty string and is only reached by a value outside the DayOfWeek range.
        /// </summary>
        private string GetResxForDayOfWeek(DayOfWeek dow)
        {
            switch (dow)
            {
                case DayOfWeek.Monday:
                    return Resx.Monday3;
                case DayOfWeek.Tuesday:
                    return Resx.Tuesday3;
                case DayOfWeek.Wednesday:
                    return Resx.Wednesday3;
                case DayOfWeek.Thursday:
                    return Resx.Thursday3;
                case DayOfWeek.Friday:
                    return Resx.Friday3;
                case DayOfWeek.Saturday:
                    return Resx.Saturday3;
                case DayOfWeek.Sunday:
                    return Resx.Sunday3;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Finds the column where day 1 of the given month falls in the grid anchored on the
        /// weekday of January 1. It takes the difference in weekdays, wraps it into 0 to 6 and adds
        /// 1 for column numbering. For example, if January 1 is a Wednesday (3) and the month
        /// starts on a Monday (1), the result is (1 - 3 + 7) % 7 + 1 = 6. The DateTime constructors
        /// throw if month is outside 1 to 12.
        /// </summary>
        private int GetStartColumnForMonth(int year, int month)
        {
            DateTime firstDayOfYear = new DateTime(year, 1, 1);
            DateTime firstDayOfMonth = new DateTime(year, month, 1);
            int firstDayOfYearWeekday = (int)firstDayOfYear.DayOfWeek;

            // Adding 7 keeps the dividend non-negative. In C# the % operator keeps the sign of the
            // dividend, so without it a negative difference would give a column below 1.
            int columnIndex = ((int)firstDayOfMonth.DayOfWeek - firstDayOfYearWeekday + 7) % 7 + 1;

            return columnIndex;
        }
    }
}
