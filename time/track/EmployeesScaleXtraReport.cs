/*
 * Builds a printable monthly scale grid with one row per employee. The header table shows a day
 * number and a short weekday name in each column, and each detail row shows one value per day. The
 * constructor collects the 31 cells of the day-number row, the weekday row and the detail row into
 * three lists, where the same index always means the same day column. addData must run before
 * printing: it fills the labels, keeps the schedules and data tables, writes dates into the header
 * from the start date, removes unused columns and binds the data. As each detail day cell is
 * printed, PaintCells colours it using the kept tables, the header cells and the start-date label.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace time.track
{
    public partial class EmployeesScaleXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the display parameters (logo, weekend and holiday colours, numbering flag), the
        /// current user name, and the Core helpers for holiday checks and code colours.
        /// </summary>
        private readonly time.track.logic.Logic _logic;
        /// <summary>
        /// Day-number header cells in column order: index 0 is the first column. PaintCells reads a
        /// cell's text back here to rebuild the date of a detail cell.
        /// </summary>
        readonly ArrayList daysNumbers;
        /// <summary>
        /// Weekday-name header cells, kept in step with daysNumbers by index. PaintCells compares
        /// their text with the localized Saturday and Sunday names when no data row is available.
        /// </summary>
        readonly ArrayList daysOfWeeks;
        /// <summary>
        /// Detail-row day cells, kept in step with the two header lists by index. addData uses it
        /// only to remove unused columns.
        /// </summary>
        readonly ArrayList daysValues;
        /// <summary>
        /// Schedule rows that PaintCells searches by abbreviationSchedule, reading their color and
        /// textColor columns as HTML colour strings. The constructor sets it to an empty table and
        /// addData replaces it.
        /// </summary>
        private System.Data.DataTable dtSchedules;
        /// <summary>
        /// The table bound as DataSource. PaintCells reads its idEmployee column by the report's
        /// current row index.
        /// </summary>
        System.Data.DataTable dtResult;

        private IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        /// <summary>
        /// Header table: addData removes unused day cells from its row 0 (day numbers) and row 1
        /// (weekday names).
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableFixed;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell205;
        /// <summary>
        /// Detail table: its row 0 holds the per-day value cells that addData trims along with the
        /// header columns.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNumber;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellName;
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
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        /// <summary>
        /// Holds the start date as dd-MM-yyyy text. PaintCells parses it back with that exact
        /// format, so the two formats must stay the same.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelStartDate;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabelStopDate;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellExpectedHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTurnos;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBalance;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellCompensationHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelService;
        private DevExpress.XtraReports.UI.XRLabel xrLabelObservations;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;

        /// <summary>
        /// The order matters. InitializeComponent creates the cell fields before LoadInitialData
        /// stores them, and the lists must exist before they are filled.
        /// </summary>
        public EmployeesScaleXtraReport(time.track.logic.Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            //values for fill the days of month
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();

            LoadInitialData();

            _logic = logic;
            // An empty table lets dtSchedules.Select run without a null check until addData
            // supplies the real schedules.
            dtSchedules = new System.Data.DataTable();

            // When the parameter is set, the number column shows the bracketed rhEmployeeNumber
            // field of each bound row instead of the text set in InitializeComponent.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
           
        }

        /// <summary>
        /// Replaces the header captions with the current localized strings. The two Hours cells are
        /// told apart by the (+) and (-) suffixes.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrTableCell75.Text = time.track.resources.Resources.Localization.Resx.Name;
            xrLabelReportTitle.Text = time.track.resources.Resources.Localization.Resx.ServiceScales;
            xrTableCell1.Text = time.track.resources.Resources.Localization.Resx.HExpected;
            xrTableCell3.Text = time.track.resources.Resources.Localization.Resx.Shifts;
            xrTableCell5.Text = time.track.resources.Resources.Localization.Resx.Hours;
            xrTableCell7.Text = time.track.resources.Resources.Localization.Resx.Vacations;
            xrTableCell9.Text = time.track.resources.Resources.Localization.Resx.Balance;
            xrTableCell11.Text = time.track.resources.Resources.Localization.Resx.Hours + " (+)";
            xrTableCell13.Text = time.track.resources.Resources.Localization.Resx.Hours + " (-)";
            xrTableCell15.Text = time.track.resources.Resources.Localization.Resx.Total;
        }

        /// <summary>
        /// Adds all 31 cells of each row in day order, so index i in every list refers to column
        /// i+1. PaintCells depends on this when it turns a detail cell's name suffix into an index.
        /// </summary>
        private void LoadInitialData()
        {
            //Numbers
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

            //Week days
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


            // Detail day cells, in the same order as the two header lists above.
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
        /// Must be called before the report is printed. It fills the header labels, stores the
        /// tables PaintCells reads, fills the header day cells for at most one month from
        /// startDate, removes the unused columns, and finally binds data as the report's row
        /// source.
        /// </summary>
        public void addData(string serviceName, string observations, System.Data.DataTable data, System.Data.DataTable dtSchedules, DateTime startDate, DateTime stopDate, bool brandConfig)
        {


            // The logo is assigned when brandConfig is true or a logo exists. With brandConfig
            // true and no logo, the picture box receives a null image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }
            xrLabelService.Text = serviceName;
            xrLabelObservations.Text = observations;
            this.dtSchedules = dtSchedules;
            dtResult = data;

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The dd-MM-yyyy format here is the same one PaintCells uses to parse xrLabelStartDate
            // back into a date.
            xrLabelStartDate.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stopDate.ToString("dd-MM-yyyy");

            //fill cells with dates from start date and stop date
            DateTime iterator = startDate;
            int weekDayIterator = 0;
            // One less than the length of startDate's month, so startDate plus this value is the
            // last day of a window exactly one month long. For a start on day 15 of a 28-day
            // month, this is 27 and the window ends 27 days later.
            int daysInMonth = DateTime.DaysInMonth(iterator.Year, iterator.Month) - 1;

            //case star date is more than stop date
            if (iterator.CompareTo(stopDate) > 0)
            {
                stopDate = iterator.AddDays(daysInMonth);
            }
            else
            {
                // A stop date beyond the one-month window is pulled back to the window's end. An
                // earlier stop date is kept, so the range never exceeds 31 days and the index
                // stays within the 31-entry lists.
                DateTime dtEnd = iterator.AddDays(daysInMonth);
                if (dtEnd.CompareTo(stopDate) < 0)
                {
                    stopDate = iterator.AddDays(daysInMonth);
                }
            }

            // Each pass fills the column at weekDayIterator with the date's day of month and its
            // short weekday name, then moves to the next column and the next date. Columns
            // therefore run in date order across a month boundary, for example 15…28 followed by
            // 1…14.
            while (iterator <= stopDate)
            {
                XRTableCell dayNumberCell = (XRTableCell)daysNumbers[weekDayIterator];
                dayNumberCell.Text = Convert.ToString(iterator.Day);

                XRTableCell weekDayCell = (XRTableCell)daysOfWeeks[weekDayIterator];

                switch (iterator.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Friday3;
                        break;

                    case DayOfWeek.Monday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Monday3;
                        break;

                    // Weekend columns get the configured weekend back and text colours in both
                    // header rows. These colours are HTML colour strings converted with
                    // ColorTranslator.FromHtml.
                    case DayOfWeek.Saturday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Saturday3;
                        dayNumberCell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayNumberCell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        weekDayCell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        weekDayCell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;

                    case DayOfWeek.Sunday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Sunday3;
                        dayNumberCell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayNumberCell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        weekDayCell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        weekDayCell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;

                    case DayOfWeek.Thursday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Thursday3;
                        break;

                    case DayOfWeek.Tuesday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Tuesday3;
                        break;

                    case DayOfWeek.Wednesday:
                        weekDayCell.Text = time.track.resources.Resources.Localization.Resx.Wednesday3;
                        break;

                    default:
                        weekDayCell.Text = "";
                        return;
                }

                weekDayIterator++;
                iterator = iterator.AddDays(1);
            }
            iterator = iterator.AddDays(-1);

            //remove cells with empty values
            if (weekDayIterator < daysNumbers.Count)
            {
                // The number of days filled is stop minus the day before start. For an 11-day
                // range, ts.Days is 11, so j runs from 12 to 31 and the cells at indexes 11 to 30
                // are removed from all three rows.
                TimeSpan ts = stopDate.Subtract(startDate.AddDays(-1));
                for (int j = ts.Days + 1; j < 32; j++)
                {
                    // Removing the same index from both header rows and the detail row keeps the
                    // header and detail columns aligned. The removed cells stay in the lists.
                    var dayNumberCell = (XRTableCell)daysNumbers[j - 1];
                    xrTableFixed.Rows[0].Cells.Remove(dayNumberCell);

                    var dayWeekCell = (XRTableCell)daysOfWeeks[j - 1];
                    xrTableFixed.Rows[1].Cells.Remove(dayWeekCell);

                    var dayValueCell = (XRTableCell)daysValues[j - 1];
                    xrTable1.Rows[0].Cells.Remove(dayValueCell);
                }
                // Lets the name cell grow in height once the table has fewer day columns.
                xrTableCellName.CanGrow = true;
            }
            // Binding is done last, after the header cells and columns are final. The detail band
            // then repeats once per row of data.
            DataSource = data;
        }

        /// <summary>
        /// A cell with text is coloured by matching its text against schedule abbreviations, then
        /// by the H-, F- or A- prefixes, then by a conflict marker. An empty cell is coloured as a
        /// holiday or weekend day, based on the date of its column.
        /// </summary>
        private void PaintCells(XRTableCell cell)
        {
            //select cells in the table and paint their background

            var cellText = cell.Text;
            if (cellText != "")
            {
                // Single quotes are doubled because DataTable.Select filter expressions use
                // doubled quotes for a literal quote inside a string value.
                var searchRows = dtSchedules.Select("abbreviationSchedule = '" + cellText.Replace("'", "''") + "'");
                if (searchRows.Length != 0)
                {
                    // When several schedules share an abbreviation, each match overwrites the
                    // colours, so the last matching row decides them.
                    for (int i = 0; i < searchRows.Length; i++)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(searchRows[i]["color"].ToString());
                        cell.ForeColor = ColorTranslator.FromHtml(searchRows[i]["textColor"].ToString());
                    }
                }
                else if (cellText.StartsWith("H- ") || cellText.StartsWith("F- ") || cellText.StartsWith("A- "))
                {
                    // Only the text colour changes for these prefixed codes. Core.GetColorForCell
                    // picks it from the full cell text.
                    cell.ForeColor = _logic.Core.GetColorForCell(cellText, false);
                }
                else if (cellText.Contains("|"))
                {
                    //conflicts
                    string[] abbrSchedule = cellText.Split('|');
                    // The cell shows only the part before the bar, and the part after it chooses
                    // the background. For example, "M|RED" prints "M" on red, and any marker other
                    // than RED or GREEN gives light grey. Text with more bars keeps only the first
                    // part.
                    cell.Text = abbrSchedule[0];
                    if (abbrSchedule[1] == "RED")
                    {
                        cell.BackColor = Color.Red;
                    }
                    else if (abbrSchedule[1] == "GREEN")
                    {
                        cell.BackColor = Color.Green;
                    }
                    else//Shifts removed
                    {
                        cell.BackColor = Color.LightGray;
                    }
                }
            }
            else
            {
                // The column number comes from the cell's own name. For example,
                // xrTableCellDayValue7 gives 7, which reads header index 6, so the detail cells
                // must keep these names.
                int cellIndex = Convert.ToInt32(cell.Name.Replace("xrTableCellDayValue", ""));

                XRTableCell cellFather = (XRTableCell)daysNumbers[(cellIndex - 1)];

                // Parsed from the label set in addData, with the same format and the invariant
                // culture.
                DateTime startDate = DateTime.ParseExact(xrLabelStartDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // The header shows only the day of month, so the date is first built in the start
                // date's month. A day number smaller than the start day belongs to the following
                // month.
                DateTime completeDate = new DateTime(startDate.Year, startDate.Month, Convert.ToInt32(cellFather.Text));

                if (completeDate < startDate)
                {
                    // Example: with a start day of 20, a header showing 3 is day 3 of the next
                    // month.
                    completeDate = completeDate.AddMonths(1);
                }

                // The index of the current data row is used to look up its employee in the bound
                // table. Rows past the end of that table fall back to a check based only on the
                // weekday header.
                if (CurrentRowIndex >= 0 && dtResult.Rows.Count > CurrentRowIndex)
                {
                    // An idEmployee of "0" skips the holiday lookup, so that row falls through to
                    // the weekend check.
                    string idEmployee = dtResult.Rows[CurrentRowIndex]["idEmployee"].ToString();
                    // A holiday takes priority over a weekend: a holiday that falls on a Saturday
                    // gets the holiday colour. In this branch, weekend days change only the
                    // background, not the text colour.
                    if (idEmployee != "0" && _logic.Core.VerifyHolidays(completeDate, idEmployee))
                    {
                        //Paint cells holiday
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
                    }
                    else if (completeDate.DayOfWeek == DayOfWeek.Saturday || completeDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        //Paint cells Whitout Assigned Schedule
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                    }
                }
                else
                {
                    // Without a data row, the weekend test uses the localized weekday header text.
                    // Here it sets both the background and the text colour.
                    XRTableCell cellDayFather = (XRTableCell)daysOfWeeks[(cellIndex - 1)];

                    if (cellDayFather.Text == time.track.resources.Resources.Localization.Resx.Saturday3 || cellDayFather.Text == time.track.resources.Resources.Localization.Resx.Sunday3)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }
            }
        }

        /// <summary>
        /// Runs as each detail day cell is placed on a page, when its bound text is already known.
        /// The sender is that cell, which PaintCells colours and may re-label.
        /// </summary>
        private void xrTableCellDayValue_PrintOnPage(object sender, DevExpress.XtraReports.UI.PrintOnPageEventArgs e)
        {
            PaintCells((XRTableCell)sender);
        }

        private void xrTableCellNumber_BeforePrint(object sender, CancelEventArgs e)
        {
            System.Data.DataRowView rows = (System.Data.DataRowView)GetCurrentRow();
        }
    }
}
