/*
 * Builds a DevExpress report that shows employees' absences as a grid of up to 31 day columns
 * between a start date and a stop date. The constructor sets the localized captions and can switch
 * the number column to a bound field. AddData must be called next: it sets the logo, title, user
 * and date range, labels each day column with its day number and weekday abbreviation, colours
 * weekends, and finally gives the report its list of view models as the data source. As each
 * employee row is produced, the row-changed handler copies that employee's per-day values and
 * colours into the detail row's day cells.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using time.track.utils;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class EmployeesAbsencesXtraReport : XtraReport
    {
        /// <summary>
        /// Source of the parameters (colours, logo, number mode) and of the logged-in user name;
        /// assigned once in the constructor and read by AddData.
        /// </summary>
        private readonly logic.Logic _logic;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// Header row holding the day numbers; cells 0 and 1 come before the day columns, so the
        /// n-th day of the range sits at index n+1.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// Header row holding the weekday abbreviation under each day number, indexed the same way
        /// as xrTableRow6.
        /// </summary>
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
        private XRTable xrTable1;
        /// <summary>
        /// Detail row repeated for each employee; AddData colours its day cells by index alongside
        /// the two header rows, and the row-changed handler fills their text by cell name.
        /// </summary>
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
        /// <summary>
        /// Shows the start date of the range, while xrLabelYear shows the stop date, both as
        /// dd-MM-yyyy.
        /// </summary>
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;

        public EmployeesAbsencesXtraReport(logic.Logic logic)
        {
            // Localized texts are applied after the designer setup so they overwrite its captions;
            // InitializeLanguageResource does not read _logic, so it can run before _logic is
            // assigned.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;

            // Global - Number to use in reports
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // Square brackets make DevExpress treat the text as a bound data field, so each
                // row prints its rhEmployeeNumber value.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Fills captions, legend labels and the page-info format from the localized resource
        /// strings; the legend labels get a leading dash.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = resources.Resources.Localization.Resx.DateHour;
            xrLabel4.Text = resources.Resources.Localization.Resx.User + ":";

            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.Faults;
            xrTableCell75.Text = resources.Resources.Localization.Resx.Name;
            xrTableCell199.Text = resources.Resources.Localization.Resx.TotalDays;
            xrTableCell201.Text = resources.Resources.Localization.Resx.Vacations;
            xrTableCell203.Text = resources.Resources.Localization.Resx.UnjAbsence;
            xrTableCell76.Text = resources.Resources.Localization.Resx.JustifiedAbsencesAbrev;

            xrLabel2.Text = resources.Resources.Localization.Resx.Subtitle;
            xrLabel7.Text = "- " + resources.Resources.Localization.Resx.Vacations;
            xrLabel9.Text = "- " + resources.Resources.Localization.Resx.JustifiedFaults;
            xrLabel10.Text = "- " + resources.Resources.Localization.Resx.UnjustifiedAbsences;

            xrPageInfo.Format = resources.Resources.Localization.Resx.Page0Of1;
        }

        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList,
            DateTime startDate, DateTime stopDate, string title, bool brandConfig)
        {

            // LOGO
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;

            // Header Title - employee / department / people responsable
            if (title != "")
            {
                // An empty title keeps the localized default from InitializeLanguageResource; a
                // null title is not equal to "" and so replaces it.
                xrLabelReportTitle.Text = title;
            }

            // Any failure while filling the header is logged and not rethrown, so the caller sees
            // no exception; a failure before the data source step leaves the report with no rows.
            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

                // count is the number of days placed so far, and nrLastCells holds the index of
                // the last filled column so that the columns after it can be blanked.
                int count = 0;
                int nrLastCells = 0;

                // Clear cells
                for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    // Resets every day column to the blank colour first, so columns coloured by an
                    // earlier, longer range lose that colour; the loop starts at index 2 and stops
                    // before the last cell of the row, which it never touches.
                    xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }

                // Walks the dates inclusively, and count < 31 caps the grid at 31 columns even for
                // longer ranges. Example: a range from 1 to 28 February gives count 0..27 and
                // fills indices 2..29, leaving nrLastCells at 29.
                for (var day = startDate; day <= stopDate && count < 31; day = day.AddDays(1))
                {
                    var realIndex = count + 2; // there are 2 columns before to sum
                    // Stops early if the table has fewer cells than the range needs, so indexing
                    // never runs past the row.
                    if (realIndex >= xrTableRow6.Cells.Count)
                    {
                        break;
                    }

                    xrTableRow6.Cells[realIndex].Text = day.Day.ToString();
                    // Every placed day first gets WhiteSmoke in all three rows; the Saturday and
                    // Sunday cases below replace it with the weekend colour.
                    xrTableRow6.Cells[realIndex].BackColor = System.Drawing.Color.WhiteSmoke;
                    xrTableRow7.Cells[realIndex].BackColor = System.Drawing.Color.WhiteSmoke;
                    xrTableRow2.Cells[realIndex].BackColor = System.Drawing.Color.WhiteSmoke;

                    switch (day.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            {
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Monday3;
                                break;
                            }
                        case DayOfWeek.Tuesday:
                            {
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Tuesday3;
                                break;
                            }
                        case DayOfWeek.Wednesday:
                            {
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Wednesday3;
                                break;
                            }
                        case DayOfWeek.Thursday:
                            {
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Thursday3;
                                break;
                            }
                        case DayOfWeek.Friday:
                            {
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Friday3;
                                break;
                            }
                        case DayOfWeek.Saturday:
                            {
                                // The weekend colour is an HTML colour string from the parameters,
                                // converted with ColorTranslator; Sunday repeats the same
                                // colouring.
                                xrTableRow6.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow7.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow2.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Saturday3;
                                break;
                            }
                        case DayOfWeek.Sunday:
                            {
                                xrTableRow6.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow7.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow2.Cells[realIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                                xrTableRow7.Cells[realIndex].Text = resources.Resources.Localization.Resx.Sunday3;
                                break;
                            }
                    }

                    count++;
                    nrLastCells = realIndex;
                }
                // Remove not need days
                for (int i = nrLastCells + 1; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    // Blanks the number and weekday text of columns past the range, for example
                    // from index 30 onward after a 28-day range, again stopping before the last
                    // cell; the detail row's text is not cleared here.
                    xrTableRow6.Cells[i].Text = "";
                    xrTableRow7.Cells[i].Text = "";
                }

                // Each element of the list becomes one detail row, and that row is handled by the
                // row-changed event.
                DataSource = reportEmployeesAbsencesList;
            }
            catch (Exception ex)
            {
                Shared.Log.Error("AddData: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Finds cells by the name pattern xrTableCellDayValue1..31, so Days[i] goes to the i-th
        /// column of the range, not to calendar day i+1. Example: with a range starting on the
        /// 15th, Days[0] holds the 15th's value and lands in xrTableCellDayValue1.
        /// </summary>
        private void EmployeesAbsencesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            var days = (GetCurrentRow() as AbsenceReportViewModel);
            // Rows whose current object is not an AbsenceReportViewModel are skipped.
            if (days == null) return;
            // The cap of 31 matches the number of day cells, so any further entries in Days are
            // ignored.
            for (int i = 0; i < days.Days.Count && i < 31; i++)
            {
                var day = days.Days[i];
                var field = FindControl(string.Format("xrTableCellDayValue{0}", i + 1), true) as XRTableCell;
                
                // Every day is written, blank ones too, so a cell never keeps the previous row's text
                // and colours.
                if (field != null)
                {
                    field.Text = day.Value;
                    // BackgroundColor and ForegroundColor are HTML colour strings, converted the
                    // same way as the weekend colour.
                    field.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
                    field.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Releases the component container only on explicit disposal, then lets the base report
        /// clean up its own resources.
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
