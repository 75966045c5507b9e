/*
 * Builds a printable DevExpress report of per-day values for a list of rows, covering up to 31
 * consecutive dates. The constructor builds the layout, sets the localized captions and keeps the
 * Logic instance, whose parameters supply the colours, the logo and the choice of number column.
 * AddData is the only shown code that sets DataSource, so it has to run before the report has any
 * rows. AddData fills the two header rows with day numbers and weekday abbreviations for the date
 * range, colours weekends and blanks the unused columns. As each row of the source becomes
 * current, the row-changed handler writes that row's per-day text and colours into value cells it
 * finds by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using Resources = time.track.resources.Resources;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class EmployeesWorkHoursXtraReport : XtraReport

    {
        /// <summary>
        /// Source of the report parameters (colours, logo, number-column flag) and of the current
        /// user's name; both the constructor and AddData dereference it, so a null Logic fails
        /// there.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// This list and the two below each hold the 31 cells of one row kind in day order, index 0
        /// being day 1; LoadInitialData fills them once.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;
        /// <summary>
        /// Container released in Dispose; Dispose skips it when it is null.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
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
        private XRTableCell xrTableCellDay31;
        private XRTableCell xrTableCell199;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek18;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCell201;
        private XRTableCell xrTableCell203;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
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
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel7;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel5;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabelYear;
        private XRLabel xrLabel12;
        private XRLabel xrLabelMonth;

        #region Constructor, Destructor and Initialization

        /// <summary>
        /// Builds the layout, localizes it, collects the day cells, then applies the one layout
        /// choice that depends on the parameters.
        /// </summary>
        public EmployeesWorkHoursXtraReport(Logic logic)
        {
            InitializeComponent();
            // The captions are set after InitializeComponent, so they are the last values written
            // to those controls during construction.
            InitializeLanguageResource();

            // The lists must exist before LoadInitialData adds to them, and LoadInitialData reads
            // the cell fields, so it stays after InitializeComponent.
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            // Assigned only after the cell setup, and it has to stay before the flag check below,
            // which dereferences it.
            _logic = logic;

            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // A bracketed field name in a cell's text is a DevExpress binding expression, so
                // the number column then shows each row's rhEmployeeNumber in place of the cell's
                // previous text.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets each fixed caption from the resource strings; the trailing colons and leading
        /// dashes are added here, not taken from the resources.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel5.Text = Resources.Localization.Resx.User + @":";
            // Assigned to Format, not Text, so the page-info control uses the resource string as
            // its page-number pattern.
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
            xrLabelReportTitle.Text = Resources.Localization.Resx.ReportWorkingDays;
            xrTableCell75.Text = Resources.Localization.Resx.Name + @":";
            xrTableCell199.Text = Resources.Localization.Resx.TotalHours;
            xrTableCell201.Text = Resources.Localization.Resx.Expected;
            xrTableCell203.Text = Resources.Localization.Resx.Effective;
            xrLabel2.Text = Resources.Localization.Resx.Subtitle + @":";
            xrLabel7.Text = @"- " + Resources.Localization.Resx.WorkingDays;
            xrLabel8.Text = @"- " + Resources.Localization.Resx.DaysExtra;
        }

        /// <summary>
        /// Registers the day-number, weekday and day-value cells in ascending day order, 31 of
        /// each, so a list index i always refers to day i + 1.
        /// </summary>
        private void LoadInitialData()
        {
            daysNumbers.Add(xrTableCellDay1);
            daysNumbers.Add(xrTableCellDay2);
            daysNumbers.Add(xrTableCellDay3);
            daysNumbers.Add(xrTableCellDay4);
            daysNumbers.Add(xrTableCellDay5);
            daysNumbers.Add(xrTableCellDay6);
            daysNumbers.Add(xrTableCellDay7);
            daysNumbers.Add(xrTableCellDay8);
            daysNumbers.Add(xrTableCellDay9);
            daysNumbers.Add(xrTableCellDay10);
            daysNumbers.Add(xrTableCellDay11);
            daysNumbers.Add(xrTableCellDay12);
            daysNumbers.Add(xrTableCellDay13);
            daysNumbers.Add(xrTableCellDay14);
            daysNumbers.Add(xrTableCellDay15);
            daysNumbers.Add(xrTableCellDay16);
            daysNumbers.Add(xrTableCellDay17);
            daysNumbers.Add(xrTableCellDay18);
            daysNumbers.Add(xrTableCellDay19);
            daysNumbers.Add(xrTableCellDay20);
            daysNumbers.Add(xrTableCellDay21);
            daysNumbers.Add(xrTableCellDay22);
            daysNumbers.Add(xrTableCellDay23);
            daysNumbers.Add(xrTableCellDay24);
            daysNumbers.Add(xrTableCellDay25);
            daysNumbers.Add(xrTableCellDay26);
            daysNumbers.Add(xrTableCellDay27);
            daysNumbers.Add(xrTableCellDay28);
            daysNumbers.Add(xrTableCellDay29);
            daysNumbers.Add(xrTableCellDay30);
            daysNumbers.Add(xrTableCellDay31);

            daysOfWeeks.Add(xrTableCellDayWeek1);
            daysOfWeeks.Add(xrTableCellDayWeek2);
            daysOfWeeks.Add(xrTableCellDayWeek3);
            daysOfWeeks.Add(xrTableCellDayWeek4);
            daysOfWeeks.Add(xrTableCellDayWeek5);
            daysOfWeeks.Add(xrTableCellDayWeek6);
            daysOfWeeks.Add(xrTableCellDayWeek7);
            daysOfWeeks.Add(xrTableCellDayWeek8);
            daysOfWeeks.Add(xrTableCellDayWeek9);
            daysOfWeeks.Add(xrTableCellDayWeek10);
            daysOfWeeks.Add(xrTableCellDayWeek11);
            daysOfWeeks.Add(xrTableCellDayWeek12);
            daysOfWeeks.Add(xrTableCellDayWeek13);
            daysOfWeeks.Add(xrTableCellDayWeek14);
            daysOfWeeks.Add(xrTableCellDayWeek15);
            daysOfWeeks.Add(xrTableCellDayWeek16);
            daysOfWeeks.Add(xrTableCellDayWeek17);
            daysOfWeeks.Add(xrTableCellDayWeek18);
            daysOfWeeks.Add(xrTableCellDayWeek19);
            daysOfWeeks.Add(xrTableCellDayWeek20);
            daysOfWeeks.Add(xrTableCellDayWeek21);
            daysOfWeeks.Add(xrTableCellDayWeek22);
            daysOfWeeks.Add(xrTableCellDayWeek23);
            daysOfWeeks.Add(xrTableCellDayWeek24);
            daysOfWeeks.Add(xrTableCellDayWeek25);
            daysOfWeeks.Add(xrTableCellDayWeek26);
            daysOfWeeks.Add(xrTableCellDayWeek27);
            daysOfWeeks.Add(xrTableCellDayWeek28);
            daysOfWeeks.Add(xrTableCellDayWeek29);
            daysOfWeeks.Add(xrTableCellDayWeek30);
            daysOfWeeks.Add(xrTableCellDayWeek31);

            daysValues.Add(xrTableCellDayValue1);
            daysValues.Add(xrTableCellDayValue2);
            daysValues.Add(xrTableCellDayValue3);
            daysValues.Add(xrTableCellDayValue4);
            daysValues.Add(xrTableCellDayValue5);
            daysValues.Add(xrTableCellDayValue6);
            daysValues.Add(xrTableCellDayValue7);
            daysValues.Add(xrTableCellDayValue8);
            daysValues.Add(xrTableCellDayValue9);
            daysValues.Add(xrTableCellDayValue10);
            daysValues.Add(xrTableCellDayValue11);
            daysValues.Add(xrTableCellDayValue12);
            daysValues.Add(xrTableCellDayValue13);
            daysValues.Add(xrTableCellDayValue14);
            daysValues.Add(xrTableCellDayValue15);
            daysValues.Add(xrTableCellDayValue16);
            daysValues.Add(xrTableCellDayValue17);
            daysValues.Add(xrTableCellDayValue18);
            daysValues.Add(xrTableCellDayValue19);
            daysValues.Add(xrTableCellDayValue20);
            daysValues.Add(xrTableCellDayValue21);
            daysValues.Add(xrTableCellDayValue22);
            daysValues.Add(xrTableCellDayValue23);
            daysValues.Add(xrTableCellDayValue24);
            daysValues.Add(xrTableCellDayValue25);
            daysValues.Add(xrTableCellDayValue26);
            daysValues.Add(xrTableCellDayValue27);
            daysValues.Add(xrTableCellDayValue28);
            daysValues.Add(xrTableCellDayValue29);
            daysValues.Add(xrTableCellDayValue30);
            daysValues.Add(xrTableCellDayValue31);
        }

        /// <summary>
        /// Prepares the header for the dates from startDate to stopDate, then binds data. It first
        /// paints all day columns with the blank colour, then writes and colours one column per
        /// date, then clears the header text of the columns left over.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // When brandConfig is true the logo is assigned even if it is null. When brandConfig
            // is false it is assigned only when it is not null, and the picture box then keeps its
            // previous image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Both ends of the range are shown in full as day-month-year text.
            xrLabelMonth.Text = startDate.ToString(@"dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString(@"dd-MM-yyyy");

            // Resets the colour of every day column in all three rows. The first two cells and the
            // last cell of each row are skipped. Row 6's cell count is used for all three rows, so
            // rows 7 and 2 need at least as many cells.
            for (var i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            var count = 0;
            var lastDayCell = 0;

            // Walks the range one day at a time, both ends included, and stops after 31 dates.
            // AddDays keeps the time of day, so if stopDate has an earlier clock time than
            // startDate, the last calendar day fails the <= test and is left out.
            for (var i = startDate; i <= stopDate && count < 31; i = i.AddDays(1))
            {
                // Date number count goes into column count + 2, after the two leading cells. For a
                // 10-day range, columns 2 to 11 are used.
                var cellIndex = count + 2;
                // Guards against a layout with fewer cells than the range needs; the remaining
                // dates are simply not shown.
                if (cellIndex >= xrTableRow6.Cells.Count)
                {
                    break;
                }

                xrTableRow6.Cells[cellIndex].Text = i.Day.ToString();
                // Weekdays get this fixed colour; the Saturday and Sunday cases below overwrite it
                // with the configured weekend colour.
                xrTableRow6.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[cellIndex].BackColor = Color.WhiteSmoke;

                // Row 7 gets a short weekday name from the resources for every day, and weekends
                // also get recoloured in all three rows.
                switch (i.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Monday3;
                        break;

                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Tuesday3;
                        break;

                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Wednesday3;
                        break;

                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Thursday3;
                        break;

                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Friday3;
                        break;

                    case DayOfWeek.Saturday:
                        // The weekend colour is stored as HTML colour text and parsed for each
                        // cell; ColorTranslator.FromHtml throws for text it cannot parse.
                        xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Saturday3;
                        break;

                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].Text = Resources.Localization.Resx.Sunday3;
                        break;
                }

                count++;
                // After the loop this holds the column of the last date written. For the 10-day
                // example it is 11, so clearing starts at column 12.
                lastDayCell = cellIndex;
            }

            // Removes header text that an earlier call may have left in columns past the range;
            // their colour is already the blank colour from the first loop. When the range is
            // empty, lastDayCell stays 0 and clearing starts at column 1.
            for (var i = lastDayCell + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Binding the list last means the header is complete before any row is processed.
            DataSource = data;
        }

        /// <summary>
        /// Fills the day-value cells of the row that just became current; rows of any other type
        /// are ignored.
        /// </summary>
        private void EmployeesWorkHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Pattern match both type-checks the current row and names it; a null row also fails
            // the test and returns.
            if (!(GetCurrentRow() is DaysHoursReportViewModel dhvm))
            {
                return;
            }

            // Days[i] goes to the cell numbered i + 1, so Days[0] fills xrTableCellDayValue1; the
            // list position, not a date, picks the column. Cells past Days.Count are not touched
            // here, and at most 31 entries are used.
            for (var i = 0; i < dhvm.Days.Count && i < 31; i++)
            {
                var reportViewModelDaysViewModel = dhvm.Days[i];

                // Every day is written, blank ones too, so a cell never keeps the previous row's text
                // and colours.
                if (FindControl($@"xrTableCellDayValue{i + 1}", true) is XRTableCell cell)
                {
                    cell.Text = reportViewModelDaysViewModel.Value;
                    // Both colours arrive as HTML colour text and are parsed with the same rules
                    // as the weekend colour.
                    cell.BackColor = ColorTranslator.FromHtml(reportViewModelDaysViewModel.BackgroundColor);
                    cell.ForeColor = ColorTranslator.FromHtml(reportViewModelDaysViewModel.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Releases the component container only when called from Dispose(); base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Constructor, Destructor and Initialization
    }
}
