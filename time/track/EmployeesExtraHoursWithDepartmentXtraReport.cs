/*
 * Builds a DevExpress report that shows each employee's extra hours day by day over a date range,
 * with employees grouped under department headers. The constructor builds the designer layout,
 * localizes the labels, collects the 31 day cells of each row in day order, and can swap the
 * number column to the RH employee number. AddData must run before the report renders. It fills
 * the page header, colors and labels one column per date, adds grouping on Department and binds
 * the rows. While rows are read, the row-changed handler copies each day's value and colors into
 * the matching value cells.
 */
namespace time.track
{
    using DevExpress.XtraReports.UI;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System;
    using System.Collections;

    public partial class EmployeesExtraHoursWithDepartmentXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the logo, weekend and blank colors, the RH-number flag and the current
        /// username. The constructor and AddData both dereference it, so a null Logic throws.
        /// </summary>
        private readonly track.logic.Logic _logic;

        /// <summary>
        /// Each of these three lists ends up holding 31 cells in day order, so index 0 is day 1 and
        /// index 30 is day 31. They are filled once in LoadInitialData.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;

        private IContainer components;
        private DetailBand Detail;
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
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;

        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel1;
        private XRLine xrLine1;

        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;

        public EmployeesExtraHoursWithDepartmentXtraReport(track.logic.Logic logic)
        {
            // The designer setup must run first, because the steps below read and write the cells
            // and labels it creates.
            InitializeComponent();
            this.InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();

            // This is assigned only after LoadInitialData, so nothing before this line may touch
            // _logic.
            _logic = logic;

            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // Bracketed text in a DevExpress cell is an embedded data field. When the flag is
                // set, the number column prints each row's rhEmployeeNumber value in place of the
                // designer's default binding.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Overwrites the designer's fixed captions with strings from the localized resources. The
        /// page info format string receives the current and total page numbers.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrLabel_report.Text = time.track.resources.Resources.Localization.Resx.Report;
            this.xrLabel_DateHour.Text = time.track.resources.Resources.Localization.Resx.DateHour;
            this.xrLabel1.Text = time.track.resources.Resources.Localization.Resx.User + ":";
            this.xrLabelReportTitle.Text = time.track.resources.Resources.Localization.Resx.ExtraHoursPlural;
            this.xrTableCell75.Text = time.track.resources.Resources.Localization.Resx.Name + ":";
            this.xrTableCell199.Text = time.track.resources.Resources.Localization.Resx.TotalHours;
            this.xrTableCell76.Text = time.track.resources.Resources.Localization.Resx.Extra;
            this.xrPageInfo.Format = time.track.resources.Resources.Localization.Resx.Page0Of1;

        }

        /// <summary>
        /// Adds the day cells in ascending day order, not in field declaration order. For example,
        /// Day16 is declared after Day8 but is still added 16th, so list position always matches
        /// the day number.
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
        /// Must be called once before the report renders. It fills the header labels, colors one
        /// column per date from startDate to stopDate, adds the Department grouping and binds data
        /// last. The header rows xrTableRow6 and xrTableRow7 and the value row xrTableRow2 are
        /// indexed in parallel, so all three need at least as many cells as xrTableRow6.
        /// </summary>
        public void AddData(List<track.utils.ReportViewModel.ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // When brandConfig is true, the picture box takes whatever the parameter holds,
            // including a null image. Otherwise it is set only when a logo exists.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Despite the label names, the month label shows the start date and the year label
            // shows the stop date. Both use day-month-year with zero padding, so day 5 of month 3
            // prints as 05-03 followed by the four-digit year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Cells 0 and 1 are the fixed leading columns and the last cell is the total column,
            // so only the day columns in between are reset to the blank color. The date loop below
            // then recolors the columns that fall inside the range.
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            // Determine real used columns
            var j = 0;
            // lastCol records the highest column written by the date loop. If startDate is after
            // stopDate, the loop never runs and lastCol stays 0.
            var lastCol = 0;
            // Column = day offset + 2, capped at 31 days and at the row's cell count. For example,
            // a range from the 28th to the 3rd of the next month fills columns 2 to 7 with the day
            // numbers 28, 29, 30, 31, 1, 2 when the first month has 31 days. The comparison uses
            // the full DateTime, so a stopDate earlier in the day than startDate's time of day
            // drops the final day.
            for (var date = startDate; date <= stopDate && j < 31; date = date.AddDays(1))
            {
                var col = j + 2;
                // Stops before writing past the last header cell when the table has fewer day
                // columns than the range has days.
                if (col >= xrTableRow6.Cells.Count) break;
                xrTableRow6.Cells[col].Text = date.Day.ToString();
                xrTableRow6.Cells[col].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[col].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[col].BackColor = Color.WhiteSmoke;

                // Weekdays only get a localized three-letter name on the WhiteSmoke background set
                // above. Saturday and Sunday also replace that background in all three rows with
                // the configured weekend color.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        // ColorTranslator.FromHtml throws on a malformed color string, and nothing
                        // here catches it, so a bad WeekendsBackColor parameter stops AddData
                        // partway through.
                        xrTableRow6.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[col].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].Text = time.track.resources.Resources.Localization.Resx.Sunday3;
                        break;
                }
                j++;
                lastCol = col;
            }

            // Clear unused day columns
            for (int i = lastCol + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                // Blanks the header text from the column after the last date up to, but not
                // including, the total column. These columns keep the blank color from the first
                // loop. For a 10-day range, columns 2 to 11 hold dates and clearing starts at 12.
                // With an empty range, clearing starts at index 1.
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }
            
            // Each call appends another Department group field rather than replacing one, so
            // calling AddData twice on the same instance adds grouping twice. The group header
            // expects the rows in data to arrive already ordered by Department.
            var groupField = new DevExpress.XtraReports.UI.GroupField
            {
                FieldName = "Department"
            };
            GroupHeader1.GroupFields.Add(groupField);

            // Binding is the last step, so the header layout is complete before any row events
            // fire.
            DataSource = data;
        }

        /// <summary>
        /// Runs as the report moves to each data row. It writes Days[i] into the cell named
        /// xrTableCellDayValue{i+1} and handles at most 31 entries. Value cells beyond Days.Count
        /// are not touched, so they keep the text and colors of the previous row.
        /// </summary>
        private void EmployeesExtraHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows of any other type, and a null current row, leave the cells unchanged.
            var currentRow = GetCurrentRow() as track.utils.ReportViewModel.ExtraHoursReportViewModel;
            if (currentRow == null)
            {
                return;
            }

            for (var i = 0; i < currentRow.Days.Count && i < 31; i++)
            {
                var day = currentRow.Days[i];
                // The cell is looked up by name, searching nested controls. If no control has that
                // name or it is not a table cell, that day is skipped.
                var cell = FindControl($"xrTableCellDayValue{i + 1}", true) as XRTableCell;
                if (cell != null)
                {
                    // A whitespace-only value counts as empty. In that case only the text is
                    // cleared, and the colors from an earlier row stay.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        cell.Text = day.Value;

                        // Background is applied before foreground. An invalid background string
                        // therefore skips both colors, while an invalid foreground string keeps
                        // the new background. Either failure is ignored, and the text is still
                        // written.
                        try
                        {
                            cell.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
                            cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        cell.Text = "";
                    }
                }
            }
        }
  
        /// <summary>
        /// Releases the designer's component container before the base report cleanup runs. Only a
        /// disposing call touches it, and a null container is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
