/*
 * Builds a DevExpress printable report of work hours per employee over a date range of at most 31
 * days, with one detail row per data item. The constructor builds the designer controls, sets
 * localized captions and, depending on a parameter, switches the number column to another employee
 * number field. AddData has to run next: it fills the header labels, writes day numbers and
 * weekday abbreviations into two header rows for each date in the range, colours weekends, blanks
 * unused day columns and binds the data. As rows are printed, the row-changed handler copies each
 * row's per-day values and colours into the day value cells. Colours, logo and username all come
 * from the Logic instance kept for the report's lifetime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class EmployeesWorkHoursXtraReportVh : XtraReport
    {
        /// <summary>
        /// Source of report settings (colours, logo, number display) and of the current user's
        /// name. It is read in the constructor and in AddData.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Holds the 31 day-number header cells in day order (day 1 at index 0), filled once by
        /// LoadInitialData.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;

        /// <summary>
        /// Holds the 31 per-day value cells of the detail row in day order. The row handler reaches
        /// these cells by name instead.
        /// </summary>
        private readonly ArrayList daysValues;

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
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabelReportTitle;
        public XRLabel xrLabel_report;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRLine xrLine1;
        private XRLabel xrLabel4;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;

        /// <summary>
        /// The order matters here. InitializeComponent creates the cell fields, so the captions and
        /// the cell lists can only be set after it. _logic must be assigned before the parameter
        /// check below, or that check throws.
        /// </summary>
        public EmployeesWorkHoursXtraReportVh(Logic logic)
        {
            // Creates every band, table, row and cell referenced by the fields above. Before this
            // call they are all null.
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            // Collects the already created day cells into the three lists. The ArrayLists
            // themselves must exist first, so they are constructed just before this call.
            LoadInitialData();
            _logic = logic;
            
            // The bracketed text is a DevExpress field expression. It makes the number cell print
            // the row's rhEmployeeNumber member instead of its designer binding.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            
        }
        
        /// <summary>
        /// Overwrites the designer captions with strings from the Resx resources, so the printed
        /// labels follow the current UI culture. It is public, so callers can run it again after
        /// changing culture.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel4.Text = Resx.User + ":";
            xrLabelReportTitle.Text = Resx.WorkHours;
            xrTableCell75.Text = Resx.Name + ":";
            xrTableCell199.Text = Resx.TotalHours;
            xrTableCell201.Text = Resx.Expected;
            xrTableCell203.Text = Resx.Effective;
            // Page0Of1 is used as a format pattern for the page-number control, not as plain text.
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Each list is filled in ascending day order, so index n always refers to day n+1. Keep
        /// that order if cells are renamed or added.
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
        /// Prepares the header for the range startDate..stopDate and then binds data. Call it
        /// before the report is created or previewed, because the header cells and colours are set
        /// here and not per row.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate,
            bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when it is null. Otherwise it is
            // assigned only when a logo exists.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // xrLabelMonth shows the start date and xrLabelYear the stop date, both as two-digit
            // day, two-digit month and four-digit year joined by dashes.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Resets every day column, from index 2 up to but not including the last cell, to the
            // blank colour in all three rows. Columns outside the range keep this colour, and
            // columns inside it are recoloured below.
            for (var z = 2; z < xrTableRow6.Cells.Count - 1; z++)
            {
                xrTableRow6.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            // cnt counts the dates written so far. colCount keeps the index of the last column
            // written, which is used for the clearing loop below.
            var cnt = 0;
            var colCount = 0;

            // The range is inclusive of stopDate and capped at 31 dates. For a 10-day range,
            // columns 2 to 11 are filled and colCount ends at 11.
            for (var date = startDate; date <= stopDate && cnt < 31; date = date.AddDays(1))
            {
                // Day columns start at index 2, so the first date goes to cell 2 of each header
                // row and of the detail row.
                var columnNumber = cnt + 2;
                // Stops early if the table has fewer cells than the range needs, so indexing never
                // runs past the row.
                if (columnNumber >= xrTableRow6.Cells.Count)
                    break;
                xrTableRow6.Cells[columnNumber].Text = date.Day.ToString();
                // In-range columns start WhiteSmoke. Only Saturday and Sunday replace that colour
                // below.
                xrTableRow6.Cells[columnNumber].BackColor = System.Drawing.Color.WhiteSmoke;
                xrTableRow7.Cells[columnNumber].BackColor = System.Drawing.Color.WhiteSmoke;
                xrTableRow2.Cells[columnNumber].BackColor = System.Drawing.Color.WhiteSmoke;

                // Only the weekday row gets a text here. The abbreviation comes from the localized
                // three-letter resource for each day.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[columnNumber].Text = Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[columnNumber].Text = Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[columnNumber].Text = Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[columnNumber].Text = Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[columnNumber].Text = Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        // WeekendsBackColor is an HTML colour string, converted with
                        // ColorTranslator.FromHtml for each of the three rows. A value FromHtml
                        // cannot parse throws here.
                        xrTableRow6.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow7.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow2.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow7.Cells[columnNumber].Text = Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow7.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow2.Cells[columnNumber].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto
                                .WeekendsBackColor);
                        xrTableRow7.Cells[columnNumber].Text = Resx.Sunday3;
                        break;
                }
                // Advances the column counter together with the date, so the column index and the
                // date offset from startDate stay equal.
                cnt++;
                colCount = columnNumber;
            }

            // Clears the day number and weekday texts of the columns after the last written one,
            // still excluding the last cell. With the 10-day example above, columns 12 onward are
            // blanked.
            for (var z = colCount + 1; z < xrTableRow6.Cells.Count - 1; z++)
            {
                xrTableRow6.Cells[z].Text = "";
                xrTableRow7.Cells[z].Text = "";
            }

            // Setting the data source last means that every header cell is already prepared when
            // the rows are bound.
            DataSource = data;
        }

        /// <summary>
        /// Runs as the report moves to each data row and fills the detail row's per-day cells from
        /// that row's Days list.
        /// </summary>
        private void EmployeesWorkHoursXtraReportVh_DataSourceRowChanged(object sender,
            DataSourceRowEventArgs e)
        {
            // Returns without touching any cell when the current row is not a
            // DaysHoursReportViewModel, including when there is no row.
            if (!(GetCurrentRow() is DaysHoursReportViewModel currentRow))
                return;

            // Goes through at most 31 days, and never more than the row's Days.Count. Day index i
            // maps to the cell named xrTableCellDayValue{i+1}, so Days[0] fills the day-1 cell.
            for (var i = 0; i < currentRow.Days.Count && i < 31; i++)
            {
                var myDay = currentRow.Days[i];
                // Every day is written, blank ones too, so a cell never keeps the previous row's text
                // and colours. BackgroundColor and ForegroundColor must be HTML colour strings that
                // FromHtml accepts.
                if (FindControl($"xrTableCellDayValue{i + 1}", true) is XRTableCell tableCell)
                {
                    tableCell.Text = myDay.Value;
                    tableCell.BackColor = System.Drawing.ColorTranslator.FromHtml(myDay.BackgroundColor);
                    tableCell.ForeColor = System.Drawing.ColorTranslator.FromHtml(myDay.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Frees the designer container, if one was created, before the base report releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
