/*
 * Builds a DevExpress report that lays out each employee's days, up to 31 from a chosen start
 * date, grouped by department. The constructor builds the layout, fills the localized captions
 * and, depending on a parameter, rebinds the number column. AddData then fills the day-number and
 * weekday header rows for the date range, colours weekend columns, adds the department grouping
 * and binds the list. While the report renders, the row-changed handler copies each employee's
 * per-day text and colours into the matching value cells. AddData has to run before rendering,
 * because it is the only shown place that sets the data source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.Collections;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public partial class EmployeesWorkHoursWithDepartmentXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the report parameters (colours, logo, number mode) and the current user; the
        /// constructor and AddData read it, so it must be non-null.
        /// </summary>
        private readonly logic.Logic _logic;
        /// <summary>
        /// Header day-number cells in day order, so index 0 holds the first day column and index 30
        /// the last; the two lists below follow the same order for the weekday and value rows.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;
        /// <summary>
        /// Holds the designer components; Dispose releases them when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        /// <summary>
        /// Public, so a caller can replace the caption that InitializeLanguageResource sets.
        /// </summary>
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
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel1;

        /// <summary>
        /// The layout is built first and the captions are filled next, so every cell exists before
        /// it is localized or added to the day lists.
        /// </summary>
        public EmployeesWorkHoursWithDepartmentXtraReport(logic.Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();

            // Runs after the layout is built; earlier, the three lists would be filled with nulls.
            LoadInitialData();

            // Assigned only after the steps above, so none of them may read _logic.
            _logic = logic;

            #region Sets rhNumber

            // When set, the number cell shows the bracketed data field instead of its designed
            // binding; the field name has to exist on the bound items or the cell renders empty.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }

            #endregion

        }

        /// <summary>
        /// Overwrites the fixed captions with the current localization resources, including the
        /// public title labels, so calling it again discards any text a caller put there.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel5.Text = Resources.Localization.Resx.User + ":";
            // A page-info format string, not plain text, so the page numbers are inserted into it
            // at render time.
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
            xrLabelReportTitle.Text = Resources.Localization.Resx.ReportWorkingDays;
            xrTableCell75.Text = Resources.Localization.Resx.Name + ":";
            xrTableCell199.Text = Resources.Localization.Resx.TotalHours;
            xrTableCell201.Text = Resources.Localization.Resx.Expected;
            xrTableCell203.Text = Resources.Localization.Resx.Effective;
            xrLabel2.Text = Resources.Localization.Resx.Subtitle + ":";
            xrLabel7.Text = "- " + Resources.Localization.Resx.WorkingDays;
            xrLabel8.Text = "- " + Resources.Localization.Resx.DaysExtra;
        }

        /// <summary>
        /// Fills the three lists in the order of the day columns, so list index n matches day
        /// column n + 1.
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
        /// Fills the report header and the two header rows for the range from startDate to
        /// stopDate, then binds data. Each call adds another department group field, so one call
        /// per report instance gives a single grouping level.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // With brandConfig set, the logo is assigned even when it is null, which clears any
            // image the picture box held.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Both labels get full dd-MM-yyyy dates: the start date goes into the Month label and
            // the stop date into the Year label.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Resets every day column to the blank colour in all three rows first, so columns past
            // the end of a short range stay blank. The first two columns and the last are left
            // alone, as they hold the fixed name, number and total cells.
            for (var m = 2; m < xrTableRow6.Cells.Count - 1; m++)
            { 
                xrTableRow6.Cells[m].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[m].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[m].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            // i counts the days written and j records the last column filled, which the clearing
            // loop below starts from.
            var i = 0;
            var j = 0;
            // Stops at the stop date, after 31 days, or when the row runs out of cells, whichever
            // comes first; day i goes to column i + 2, past the two fixed columns.
            for (var date = startDate; date <= stopDate && i < 31; date = date.AddDays(1))
            {
                var c = i + 2;
                if (c >= xrTableRow6.Cells.Count) break;

                xrTableRow6.Cells[c].Text = date.Day.ToString();
                // Weekdays get WhiteSmoke in all three rows; the weekend cases below override it,
                // since they run afterwards.
                xrTableRow6.Cells[c].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[c].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[c].BackColor = Color.WhiteSmoke;

                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        // The weekend colour is parsed from its HTML string each time, so an
                        // unparsable value makes AddData throw.
                        xrTableRow6.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[c].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[c].Text = Resources.Localization.Resx.Sunday3;
                        break;
                }
                i++;
                // For a 28-day range, i runs 0 to 27, the columns filled are 2 to 29, and j ends
                // at 29.
                j = c;
            }
            // Empties the header text of the unused day columns, excluding the last cell. In the
            // 28-day example, columns 30 up to the one before the last are cleared. Only text is
            // cleared here, because the first loop already reset their colours.
            for (var m = j + 1; m < xrTableRow6.Cells.Count - 1; m++)
            {
                xrTableRow6.Cells[m].Text = "";
                xrTableRow7.Cells[m].Text = "";
            }
            // The field name has to match a data member of the bound items for the group header to
            // split rows by department.
            var group = new GroupField { FieldName = "department" };
            GroupHeader1.GroupFields.Add(group);
            // Binding comes last, after the headers and grouping are set, so rendering sees the
            // finished layout.
            DataSource = data;
        }

        /// <summary>
        /// Fired as the report moves to each data row; it writes that employee's per-day cells,
        /// because the value cells are not tied to the Days list by binding.
        /// </summary>
        private void EmployeesWorkHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows that are not a DaysHoursReportViewModel are skipped and leave the cells as they
            // are.
            var employee = GetCurrentRow() as DaysHoursReportViewModel;
            if (employee == null) return;
            // Days[i] is shown in the same column as the header for startDate plus i days, so Days
            // must be ordered from the start date. For example, Days[4] goes into
            // xrTableCellDayValue5, which sits in column 6 (4 + 2), the same column AddData gives
            // the fifth date.
            for (var i = 0; i < employee.Days.Count && i < 31; i++)
            {
                var day = employee.Days[i];
                // Looked up by name through all nested controls; a cell missing for that number is
                // skipped and its column keeps its old content.
                var dayCell = FindControl("xrTableCellDayValue" + (i + 1), true) as XRTableCell;
                if (dayCell == null) continue;

                // Every day is written, blank ones too, so a cell never keeps the previous row's text
                // and colours. Both colours must be valid HTML colour strings.
                dayCell.Text = day.Value;
                dayCell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                dayCell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
            }
        }

        /// <summary>
        /// Releases the designer components before the base report cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
