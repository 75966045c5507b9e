/*
 * Builds a DevExpress report that lists employees grouped by department, with one column per day
 * of a date range of up to 31 days and totals for vacations and justified and unjustified
 * absences. The constructor fills the fixed texts from the localized resources. AddData must then
 * be called to lay out the day header for the range, attach the Department grouping and bind the
 * list of AbsenceReportViewModel rows. As each row becomes current while the report renders, the
 * row-changed handler copies that row's per-day values and colours into the day cells. Settings
 * held by the Logic instance supply the colours, the logo, the user name and the employee-number
 * choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.utils.ReportViewModel;
using time.track.resources.Resources.Localization;

namespace time.track
{
    public partial class EmployeesAbsencesWithDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the report settings (blank and weekend colours, logo, employee-number option)
        /// and the current user's name. It is assigned once in the constructor and read by AddData.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Container holding the designer-built components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        /// <summary>
        /// Header table. AddData treats xrTableRow6 as the day-number row and xrTableRow7 as the
        /// weekday row, and writes both by cell index starting at index 2.
        /// </summary>
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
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
        private XRTableCell xrTableCell205;
        /// <summary>
        /// Detail table. AddData colours the day columns of its row xrTableRow2 by index, and the
        /// row-changed handler fills the cells named xrTableCellDayValue1 to xrTableCellDayValue31
        /// for each data row.
        /// </summary>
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
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel4;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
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
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;

        /// <summary>
        /// InitializeComponent must run first, because the language step and the number-cell change
        /// below write into the controls it creates.
        /// </summary>
        public EmployeesAbsencesWithDepartmentXtraReport(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;

            // DevExpress reads text in square brackets as an embedded field. With this setting on,
            // each row shows its rhEmployeeNumber value in place of the designer's default number.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Overwrites the header, column and legend captions with localized strings, so it must run
        /// after the controls exist.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel4.Text = Resx.User + @":";
            // This is only the default title; AddData replaces it when it is given a non-empty
            // title.
            xrLabelReportTitle.Text = Resx.Faults;

            xrTableCell75.Text = Resx.Name;
            xrTableCell199.Text = Resx.TotalDays;
            xrTableCell201.Text = Resx.Vacations;
            xrTableCell203.Text = Resx.UnjAbsence;
            xrTableCell76.Text = Resx.JustifiedAbsencesAbrev;

            xrLabel2.Text = Resx.Subtitle;
            xrLabel7.Text = "- " + Resx.Vacations;
            xrLabel9.Text = "- " + Resx.JustifiedFaults;
            xrLabel10.Text = "- " + Resx.UnjustifiedAbsences;

            // The format string from the resources supplies the placeholders for the current page
            // and the total page count.
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Lays out the header for the range from startDate to stopDate and binds the rows. It must
        /// be called before the report is rendered, because it sets DataSource.
        /// </summary>
        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList, DateTime startDate, DateTime stopDate, string title, bool brandConfig)
        {
            // When brandConfig is true, the logo is assigned even if it is null, which leaves the
            // picture box empty.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;

            if (title != "")
                xrLabelReportTitle.Text = title;
                        
            // Any exception below is logged and the remaining steps are skipped, including the
            // grouping and the binding of the data source.
            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                // xrLabelMonth and xrLabelYear receive the first and last dates of the range,
                // formatted day-month-year.
                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

                // controlIndex counts the days written so far and is capped at 31. lastIndex keeps
                // the table index of the last day column written, and stays 0 if no day is
                // written.
                int controlIndex = 0;
                int lastIndex = 0;

                // Resets every column from index 2 up to, but not including, the last cell to the
                // blank colour, so columns the range does not reach keep that colour.
                for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }

                // Writes one column per date, where table index = day offset + 2. Example: a range
                // of 1 Jan to 15 Feb fills indexes 2 to 32 with 1 to 31 January, and the 31-day
                // cap drops the February dates.
                for (var date = startDate; date <= stopDate && controlIndex < 31; date = date.AddDays(1))
                {
                    int tableIndex = controlIndex + 2;
                    // Stops early if the header row has fewer cells than the range needs.
                    if (tableIndex >= xrTableRow6.Cells.Count) break;

                    xrTableRow6.Cells[tableIndex].Text = date.Day.ToString();
                    // Weekdays get WhiteSmoke in all three rows; the Saturday and Sunday cases
                    // below replace it with the weekend colour.
                    xrTableRow6.Cells[tableIndex].BackColor = Color.WhiteSmoke;
                    xrTableRow7.Cells[tableIndex].BackColor = Color.WhiteSmoke;
                    xrTableRow2.Cells[tableIndex].BackColor = Color.WhiteSmoke;

                    switch (date.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            xrTableRow7.Cells[tableIndex].Text = Resx.Monday3;
                            break;
                        case DayOfWeek.Tuesday:
                            xrTableRow7.Cells[tableIndex].Text = Resx.Tuesday3;
                            break;
                        case DayOfWeek.Wednesday:
                            xrTableRow7.Cells[tableIndex].Text = Resx.Wednesday3;
                            break;
                        case DayOfWeek.Thursday:
                            xrTableRow7.Cells[tableIndex].Text = Resx.Thursday3;
                            break;
                        case DayOfWeek.Friday:
                            xrTableRow7.Cells[tableIndex].Text = Resx.Friday3;
                            break;
                        case DayOfWeek.Saturday:
                            // The weekend colour is stored as an HTML colour string, so it is
                            // parsed each time it is applied.
                            xrTableRow6.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[tableIndex].Text = Resx.Saturday3;
                            break;
                        case DayOfWeek.Sunday:
                            xrTableRow6.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor); ;
                            xrTableRow7.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[tableIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[tableIndex].Text = Resx.Sunday3;
                            break;
                    }

                    controlIndex++;
                    lastIndex = tableIndex;
                }

                // Empties the header texts after the last day written. Example: a 28-day range
                // fills indexes 2 to 29, so indexes 30 up to the one before the last cell are
                // cleared. If stopDate is before startDate, lastIndex is 0 and clearing starts at
                // index 1.
                for (int i = lastIndex + 1; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    xrTableRow6.Cells[i].Text = "";
                    xrTableRow7.Cells[i].Text = "";
                }

                // Detail rows are grouped by the Department property of each view model, and
                // GroupHeader1 prints once per department.
                var group = new DevExpress.XtraReports.UI.GroupField
                {
                    FieldName = "Department"
                };

                GroupHeader1.GroupFields.Add(group);

                // The data source is set last, after the header and the grouping are in place.
                DataSource = reportEmployeesAbsencesList;
            }
            catch (Exception ex)
            {
                // The error is only logged; the caller gets no signal, and the report keeps
                // whatever was set before the failure.
                Shared.Log.Error("AddData: " + ex.Message, ex);
            }

        }

        /// <summary>
        /// Runs for each data row as it becomes current. It maps currentRow.Days[i] to the cell
        /// named xrTableCellDayValue(i+1), so Days is expected in date order from startDate,
        /// matching the header columns.
        /// </summary>
        private void EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            var currentRow = GetCurrentRow() as AbsenceReportViewModel;
            // A current row that is not an AbsenceReportViewModel, or no row at all, leaves the
            // cells unchanged.
            if (currentRow == null) return;

            // Both bounds apply: at most 31 cells exist, and a row with fewer days only updates
            // that many cells.
            for (int i = 0; i < currentRow.Days.Count && i < 31; i++)
            {
                AbsenceReportDaysViewModel day = currentRow.Days[i];

                // The search is recursive because the cell is nested inside the table and its row,
                // not placed on the report directly. A missing name gives null and that day is
                // skipped.
                XRTableCell xrTableCellCurrentDayValue = FindControl(string.Format("xrTableCellDayValue{0}", (i + 1)), true) as XRTableCell;
                // Every day sets the text and colours, blank ones too, so no cell keeps the previous
                // row's. The colours are HTML strings coming from the view model.
                if (xrTableCellCurrentDayValue != null)
                {
                    xrTableCellCurrentDayValue.Text = day.Value;
                    xrTableCellCurrentDayValue.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                    xrTableCellCurrentDayValue.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Releases the designer components before the base report's own disposal.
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
