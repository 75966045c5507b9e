/*
 * Builds a monthly schedule report: one row per employee, with a value cell for each day of the
 * month, and legend tables for schedules and reasons in the group footer area. The constructor
 * stores the Logic instance, builds the controls and applies localized captions and parameter
 * colors. AddData must then be called with the month's view model before the report is generated.
 * It fills the header and legends, blanks the day columns past the month's end and sets the
 * employee list as DataSource. While rows print, the row-changed handler copies each employee's
 * per-day values and colors into the shared day value cells. Every color string is parsed with
 * ColorTranslator.FromHtml.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using ReportViewModel = time.track.utils.ReportViewModel;
using System.Drawing;

namespace time.track
{
    /// <summary>
    /// Monthly schedules report of the employees with days off and vacations.
    /// </summary>
    public partial class EmployeesMonthlySchedulesWithDayOffVacationsXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        #region variables

        /// <summary>
        /// Source of the parameter DTO (colors, logo, header text, blank color) and of the logged
        /// user's name. It is read by the constructor and by every method below.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Designer container, disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        /// <summary>
        /// First data cell of the detail row; the constructor may replace its text with a bracketed
        /// field reference.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        /// <summary>
        /// The value cells xrTableCellDayValue1..31 are looked up by name in DisableDayCell and in
        /// the row-changed handler, so each name must end with its day number (1 to 31).
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue31;
        private DevExpress.XtraReports.UI.XRLabel xrLabelYear;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabelMonth;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        /// <summary>
        /// The header cells xrTableCellDay1..31 are also found by name in DisableDayCell; renaming
        /// one stops that day from being blanked in short months.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRRichText xrRichTextCustomText;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        /// <summary>
        /// Schedule legend table; its rows are indexed in pairs of cells by AddData.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableLegend;
        /// <summary>
        /// Even-indexed cells take a schedule's abbreviation and colors, odd-indexed cells its
        /// name.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText9;
        /// <summary>
        /// Only the odd-indexed cells of this row are written, each with the entry/exit description
        /// of the schedule named directly above it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHoursLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours9;
        /// <summary>
        /// First reasons row; AddData fills it first, two cells per reason.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        /// <summary>
        /// Second reasons row, reached once the first row's cell count is used up; AddData indexes
        /// it with an offset of 18.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell63;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell65;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell69;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell70;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell71;
        private DevExpress.XtraReports.UI.XRTable xrTableLegendFHA;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell68;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell73;

        #endregion

        #region constructor/destructor

        /// <summary>
        /// Order matters: _logic must be set before InitializeLanguageResource reads its
        /// parameters, and InitializeComponent must run first so the controls exist when their text
        /// is set.
        /// </summary>
        public EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(Logic logic)
        {
            _logic = logic;

            InitializeComponent();
            InitializeLanguageResource();
            // Optional switch from the parameters choosing which employee number the first column
            // shows.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // DevExpress resolves the bracketed text against each data row, so the cell prints
                // the rhEmployeeNumber member of the current employee object.
                xrTableCell3.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Load language resource
        /// </summary>
        public void InitializeLanguageResource()
        {

            // Captions come from the localization resources, so they follow the current UI
            // culture.
            xrLabelReportTitle.Text = Resx.MonthlyScale;
            xrLabel3.Text = Resx.Year + ":";
            xrLabel6.Text = Resx.Month + ":";
            xrTableCell5.Text = Resx.Subtitle + ":";
            xrTableCell66.Text = Resx.Holiday;
            xrTableCell67.Text = Resx.OnVacation;
            xrTableCell73.Text = Resx.InAbsence;
            xrLabel5.Text = Resx.User + ":";
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrTableCell2.Text = Resx.Name;
            // The resource string is used as the page info format pattern, which takes the current
            // page and total page count.
            xrPageInfo.Format = Resx.Page0Of1;

            // ColorTranslator.FromHtml returns Color.Empty for a null or empty string and throws
            // for an unparsable one. These calls sit outside any try block, so a bad color
            // parameter makes the constructor throw.
            xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);

            // Sets the vacation sample cell of the subtitle legend from the vacation color
            // parameters.
            xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);

            xrTableCell8.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell8.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
        }

        /// <summary>
        /// Standard dispose pattern: managed designer components are released only on an explicit
        /// Dispose, then the base report cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region methods

        /// <summary>
        /// Fills the report for one month and must run before the report is generated. Work inside
        /// the try block is logged on failure instead of thrown, so a bad view model yields a
        /// partly filled report rather than an exception. The logo and header steps before it can
        /// still throw.
        /// </summary>
        public void AddData(ReportViewModel.ScheduleByMonthReportViewModel result, bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when the parameter image is null,
            // which leaves the picture box empty.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            // Turns the header text's placeholder tokens into HTML. For example "A %b%B%b2%\nC"
            // becomes "A <b>B</b><br>C". "%b%" is replaced before "%b2%", and it cannot match
            // inside "%b2%" because the character after "b" differs. A null header text throws
            // here, outside the try.
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>")
               .Replace("%br%", "<br>")
               .Replace("%b%", "<b>")
               .Replace("%b2%", "</b>")
               .Replace("%i%", "<i>")
               .Replace("%i2%", "</i>")
               .Replace("%u%", "<u>")
               .Replace("%u2%", "</u>");
            // Forces the rich text to 10 points while keeping its current font name and style.
            xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(xrRichTextCustomText.Font.Name, 10.0F, xrRichTextCustomText.Font.Style);

            try
            {
                // Header labels: the current user's name, the numeric year and the month's display
                // text.
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                xrLabelMonth.Text = Utils.GetMonthText(result.Month);

                //MonthlySchedules
                int cellCount = 0;
                // At most 9 schedules are shown, one per pair of legend cells. Each schedule
                // advances cellCount by 2, so schedule 3 (index 2) writes cells 4 and 5. If the
                // legend row has fewer cells, later schedules are skipped by the inner check.
                for (int cont = 0; cont < result.Schedules.Count && cont < 9; ++cont)
                {
                    if (cellCount < xrTableRowLegend.Cells.Count)
                    {
                        ReportViewModel.SchedulesReportScheduleViewModel viewModel = result.Schedules[cont];

                        xrTableRowLegend.Cells[cellCount].Text = viewModel.Abbreviation;
                        xrTableRowLegend.Cells[cellCount].BackColor = ColorTranslator.FromHtml(viewModel.BackgroundColor);
                        xrTableRowLegend.Cells[cellCount].ForeColor = ColorTranslator.FromHtml(viewModel.ForegroundColor);

                        xrTableRowLegend.Cells[cellCount + 1].Text = viewModel.Name;

                        xrTableRowHoursLegend.Cells[cellCount + 1].Text = viewModel.EntryExitDescription;

                        cellCount += 2;
                    }
                }
                // Reset so the reasons loop starts at the first cell of its first row.
                cellCount = 0;

                //Reasons
                for (int count = 0; count < result.Reasons.Count && count < (18); ++count)
                {
                    // Up to 18 reasons are placed, two cells each, first filling
                    // xrTableRowReasons1 and then xrTableRowReasons2.
                    ReportViewModel.SchedulesReportReasonViewModel viewModel = result.Reasons[count];

                    // The first row is used while cellCount is below its cell count. With 18 cells
                    // it holds reasons 0 to 8 at cellCount 0, 2, …, 16.
                    if (cellCount < xrTableRowReasons1.Cells.Count)
                    {
                        //Fill row 1 - 9 cells in groups of 2

                        xrTableRowReasons1.Cells[cellCount].Text = viewModel.Abbreviation;
                        xrTableRowReasons1.Cells[cellCount].BackColor = ColorTranslator.FromHtml(viewModel.BackgroundColor);
                        xrTableRowReasons1.Cells[cellCount].ForeColor = ColorTranslator.FromHtml(viewModel.ForegroundColor);

                        xrTableRowReasons1.Cells[cellCount + 1].Text = viewModel.Name;

                        cellCount += 2;
                    }
                    else if ((cellCount - 18) < this.xrTableRowReasons2.Cells.Count)
                    {
                        //Fill row 2 - 9 cells in groups of 2

                        xrTableRowReasons2.Cells[cellCount - 18].Text = viewModel.Abbreviation;
                        xrTableRowReasons2.Cells[cellCount - 18].BackColor = ColorTranslator.FromHtml(viewModel.BackgroundColor);
                        xrTableRowReasons2.Cells[cellCount - 18].ForeColor = ColorTranslator.FromHtml(viewModel.ForegroundColor);

                        xrTableRowReasons2.Cells[cellCount - 18 + 1].Text = viewModel.Name;

                        cellCount += 2;
                    }

                }

                // Blanks the day columns that the month lacks. February 2023 has 28 days, so days
                // 29, 30 and 31 are cleared. A month outside 1 to 12 makes DaysInMonth throw,
                // which is caught below, and DataSource is then never set.
                for (int i = DateTime.DaysInMonth(result.Year, result.Month) + 1; i <= 31; i++)
                {
                    this.DisableDayCell(i);
                }

                // Assigned last, so any earlier failure in the block leaves the report without
                // employee rows.
                this.DataSource = result.Employees;
            }
            catch (System.Exception ex)
            {
                // The exception is logged with an empty message and swallowed, and the caller gets
                // no signal that filling failed.
                Shared.Log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Clears the header and value cells of one day by looking them up by name across all
        /// bands. FindControl returns null when no control has that name, and both null cases are
        /// skipped. The direct cast would throw if a control with that name were not a table cell.
        /// </summary>
        private void DisableDayCell(int day)
        {
            XRTableCell celltitle = (XRTableCell)this.FindControl(string.Format("xrTableCellDay{0}", day), true);
            XRTableCell cellvalue = (XRTableCell)this.FindControl(string.Format("xrTableCellDayValue{0}", day), true);

            if (celltitle != null)
            {
                celltitle.Text = string.Empty;
                // DefaultBlankColor is assigned directly as a Color, unlike the HTML strings
                // parsed elsewhere.
                celltitle.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            if (cellvalue != null)
            {
                cellvalue.Text = string.Empty;
                cellvalue.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
        }

        /// <summary>
        /// Runs as the report moves to each employee row. It writes that employee's day values into
        /// the single set of shared value cells, so each row replaces what the previous row wrote.
        /// </summary>
        private void EmployeesMonthlySchedulesWithDayOffVacationsXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows of any other type are ignored, leaving the cells as the previous row set them.
            var viewModel = GetCurrentRow() as ReportViewModel.ScheduleByMonthReportEmployeeViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Days[0] maps to xrTableCellDayValue1, so Days[14] fills day 15. More than 31 entries
            // are cut off, and fewer leave the remaining cells unchanged by this row.
            for (int count = 0; count < viewModel.Days.Count && count < 31; ++count)
            {
                ReportViewModel.ScheduleByMonthReportDaysViewModel reportSchedule = viewModel.Days[count];

                XRTableCell cellvalue = FindControl(string.Format("xrTableCellDayValue{0}", (count + 1)), true) as XRTableCell;

                if (cellvalue != null)
                {
                    cellvalue.Text = reportSchedule.Value;
                    // Each day brings its own HTML colors. An empty string gives Color.Empty and
                    // an invalid one throws during report generation.
                    cellvalue.BackColor = ColorTranslator.FromHtml(reportSchedule.BackgroundColor);
                    cellvalue.ForeColor = ColorTranslator.FromHtml(reportSchedule.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Resets this cell to black text on white each time it is printed on a page, whatever
        /// colors were set on it earlier.
        /// </summary>
        private void xrTableCell20_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            xrTableCell20.BackColor = Color.White;
            xrTableCell20.ForeColor = Color.Black;
        }

        /// <summary>
        /// Same per-page color reset for xrTableCell21.
        /// </summary>
        private void xrTableCell21_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            xrTableCell21.BackColor = Color.White;
            xrTableCell21.ForeColor = Color.Black;
        }
        #endregion
    }
}
