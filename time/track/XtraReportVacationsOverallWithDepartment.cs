/*
 * Prints a vacation report as one section per selected month, with a detail band listing the rows
 * for that month and a totals table of approved and not-approved values for each day. AddData sets
 * the selected months as the report's data source and stores the full result in
 * vacationByGroupResult. As each month row becomes current, the month handler narrows the detail
 * rows to that month and year and fills the per-day totals cells. When each detail row prints,
 * every day cell's BeforePrint handler calls PaintCell, which colors and fills that cell from the
 * row's entry for that day. Logo, blank color, user name and the employee-number option come from
 * the shared Logic instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.utils.ReportViewModel;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public partial class XtraReportVacationsOverallWithDepartment : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Read-only after construction; supplies the report parameters (logo, blank color,
        /// employee-number option) and the current user's name.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Stays null until AddData runs; while it is null the month handler returns at once and
        /// fills no detail rows or totals.
        /// </summary>
        private VacationByGroupReportResult vacationByGroupResult;
        /// <summary>
        /// Container that Dispose releases when the report is disposed.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell3;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel8;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell22;
        /// <summary>
        /// There are 31 day cells, one per possible day of a month. Each has its own BeforePrint
        /// handler that passes its fixed day number to PaintCell.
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
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        /// <summary>
        /// ApplyTotalsToCells looks up cells by the name "xrTableCellTotalApproved" plus a day
        /// number from 1 to 31, so renaming a numbered cell silently drops it from the totals. This
        /// unnumbered cell is never matched by that lookup.
        /// </summary>
        private XRTableCell xrTableCellTotalApproved;
        private XRTableCell xrTableCellTotalApproved1;
        private XRTableCell xrTableCellTotalApproved3;
        private XRTableCell xrTableCellTotalApproved4;
        private XRTableCell xrTableCellTotalApproved5;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellDayValue15;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalApproved31;
        private XRTableCell xrTableCellNameValue;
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
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell56;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCellTotalApproved2;
        private XRTableCell xrTableCellTotalApproved6;
        private XRTableCell xrTableCellTotalApproved7;
        private XRTableCell xrTableCellTotalApproved8;
        private XRTableCell xrTableCellTotalApproved9;
        private XRTableCell xrTableCellTotalApproved10;
        private XRTableCell xrTableCellTotalApproved11;
        private XRTableCell xrTableCellTotalApproved12;
        private XRTableCell xrTableCellTotalApproved13;
        private XRTableCell xrTableCellTotalApproved14;
        private XRTableCell xrTableCellTotalApproved15;
        private XRTableCell xrTableCellTotalApproved16;
        private XRTableCell xrTableCellTotalApproved17;
        private XRTableCell xrTableCellTotalApproved18;
        private XRTableCell xrTableCellTotalApproved19;
        private XRTableCell xrTableCellTotalApproved20;
        private XRTableCell xrTableCellTotalApproved21;
        private XRTableCell xrTableCellTotalApproved22;
        private XRTableCell xrTableCellTotalApproved23;
        private XRTableCell xrTableCellTotalApproved24;
        private XRTableCell xrTableCellTotalApproved25;
        private XRTableCell xrTableCellTotalApproved26;
        private XRTableCell xrTableCellTotalApproved27;
        private XRTableCell xrTableCellTotalApproved28;
        private XRTableCell xrTableCellTotalApproved29;
        private XRTableCell xrTableCellTotalApproved30;
        private XRTableRow xrTableRow4;
        /// <summary>
        /// Found by name like the approved cells, using "xrTableCellTotalNotApproved" plus the day
        /// number; this unnumbered cell is never touched by the totals loops.
        /// </summary>
        private XRTableCell xrTableCellTotalNotApproved;
        private XRTableCell xrTableCellTotalNotApproved1;
        private XRTableCell xrTableCellTotalNotApproved2;
        private XRTableCell xrTableCellTotalNotApproved3;
        private XRTableCell xrTableCellTotalNotApproved4;
        private XRTableCell xrTableCellTotalNotApproved5;
        private XRTableCell xrTableCellTotalNotApproved6;
        private XRTableCell xrTableCellTotalNotApproved7;
        private XRTableCell xrTableCellTotalNotApproved8;
        private XRTableCell xrTableCellTotalNotApproved9;
        private XRTableCell xrTableCellTotalNotApproved10;
        private XRTableCell xrTableCellTotalNotApproved11;
        private XRTableCell xrTableCellTotalNotApproved12;
        private XRTableCell xrTableCellTotalNotApproved13;
        private XRTableCell xrTableCellTotalNotApproved14;
        private XRTableCell xrTableCellTotalNotApproved15;
        private XRTableCell xrTableCellTotalNotApproved16;
        private XRTableCell xrTableCellTotalNotApproved17;
        private XRTableCell xrTableCellTotalNotApproved18;
        private XRTableCell xrTableCellTotalNotApproved19;
        private XRTableCell xrTableCellTotalNotApproved20;
        private XRTableCell xrTableCellTotalNotApproved21;
        private XRTableCell xrTableCellTotalNotApproved22;
        private XRTableCell xrTableCellTotalNotApproved23;
        private XRTableCell xrTableCellTotalNotApproved24;
        private XRTableCell xrTableCellTotalNotApproved25;
        private XRTableCell xrTableCellTotalNotApproved26;
        private XRTableCell xrTableCellTotalNotApproved27;
        private XRTableCell xrTableCellTotalNotApproved28;
        private XRTableCell xrTableCellTotalNotApproved29;
        private XRTableCell xrTableCellTotalNotApproved30;
        private XRTableCell xrTableCellTotalNotApproved31;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell6;

        /// <summary>
        /// Builds the report for one Logic instance. InitializeComponent has to run first because
        /// it creates the labels that InitializeLanguageResource writes to.
        /// </summary>
        public XtraReportVacationsOverallWithDepartment(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;

            //show rhnumber instead number
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Writes localized captions into the title, report, date/hour, user and page labels. It
        /// touches only controls and not _logic, so it can be called before _logic is assigned, as
        /// the constructor does, or later to refresh the text.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resources.Localization.Resx.VacationByGroup;
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel2.Text = (Resources.Localization.Resx.User) + ":";
            // The localized string is used as the page-info display format, not as plain text.
            xrPageInfo.Format = (Resources.Localization.Resx.Page0Of1);
        }

        /// <summary>
        /// Loads the report result and must be called before printing, since both the months data
        /// source and the detail rows are set here. brandConfig decides whether the logo is
        /// overwritten.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when it is null, which empties the
            // picture box. With brandConfig false a null logo leaves the picture box's existing
            // image in place.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                this.xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;

            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            vacationByGroupResult = data;

            // Each SelectedMonths item becomes one pass of the report body, and this is what
            // drives the month handler.
            this.DataSource = data.SelectedMonths;

            // With no rows, DetailReport keeps whatever data source it already had.
            if (data.Rows.Count > 0)
            {
                // This initial filter uses only the month number of the first row. The month
                // handler later replaces it with a list filtered on both month and year.
                var firstMonth = data.Rows.First().Month;
                var rowsFiltered = data.Rows.Where(x => x.Month == firstMonth).ToList();
                DetailReport.DataSource = rowsFiltered;
            }
        }

        /// <summary>
        /// Runs as the report moves to a month row. It points the detail band at that month's rows
        /// and writes that month's totals into the day cells.
        /// </summary>
        private void XtraReportVacationsOverallWithDepartment_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            try
            {
                // The cast yields null when the current row is not a SelectedMonthViewModel, and
                // in that case the handler does nothing.
                var currentMonth = GetCurrentRow() as SelectedMonthViewModel;
                if (currentMonth == null || vacationByGroupResult == null)
                    return;

                // Matching on both Month and Year keeps, for example, March 2023 rows out of the
                // March 2024 section.
                var rowsFiltered = vacationByGroupResult.Rows
                    .Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year)
                    .ToList();

                DetailReport.DataSource = rowsFiltered;

                // When no totals entry exists for the month, the totals cells keep the text and
                // colors from the previous month.
                var totals = vacationByGroupResult.Totals.FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);
                if (totals != null)
                {
                    // The real length of the month limits which day columns get values. For
                    // example, February 2024 gives 29, so columns 30 and 31 are blanked.
                    var daysInMonth = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
                    ApplyTotalsToCells(totals, daysInMonth);
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("XtraReportVacationsOverallWithDepartment_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills columns 1 to numberDays from the totals and blanks the rest up to 31.
        /// ApprovedByDay and NotApprovedByDay are indexed from zero, so day i reads index i - 1,
        /// and each array needs at least numberDays entries.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            for (int i = 1; i <= numberDays; i++)
            {
                // The true argument makes FindControl search nested controls, so cells inside the
                // totals table rows are found. A name that matches nothing gives null, and that
                // column is skipped.
                var cellApproved = FindControl("xrTableCellTotalApproved" + i, true) as XRTableCell;
                var cellNotApproved = FindControl("xrTableCellTotalNotApproved" + i, true) as XRTableCell;
                if (cellApproved != null)
                    cellApproved.Text = totals.ApprovedByDay[i - 1].ToString("#0.#");
                if (cellNotApproved != null)
                    cellNotApproved.Text = totals.NotApprovedByDay[i - 1].ToString("#0.#");
            }
            // This runs from the day after the month's last day up to 31. For example, February
            // 2023 has 28 days, so columns 29, 30 and 31 get DefaultBlankColor and their text is
            // cleared. For a 31-day month this loop does nothing.
            for (int i = numberDays + 1; i <= 31; i++)
            {
                var cellApproved = FindControl("xrTableCellTotalApproved" + i, true) as XRTableCell;
                var cellNotApproved = FindControl("xrTableCellTotalNotApproved" + i, true) as XRTableCell;
                if (cellApproved != null)
                {
                    // The fill color for days past the month's end comes from the report
                    // parameters, not from the totals data.
                    cellApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    cellApproved.Text = string.Empty;
                }
                if (cellNotApproved != null)
                {
                    cellNotApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    cellNotApproved.Text = string.Empty;
                }
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
        }

        /// <summary>
        /// Colors and fills one day cell for the detail row being printed. The report's own current
        /// row is normally a month item, so the cast there gives null and the detail band's current
        /// row is used. The code relies on one of the two rows being a
        /// VacationByGroupReportViewModel.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            var viewModel = GetCurrentRow() as VacationByGroupReportViewModel;
            if (viewModel == null && DetailReport.GetCurrentRow() != null)
                viewModel = DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;
            // When the row has no entry for this day, the cell is left exactly as it was.
            var dayViewModel = viewModel.Days.FirstOrDefault(x => x.Day == day);
            if (dayViewModel == null)
                return;

            // Colors are HTML color strings. For example, a day whose BackColor is "#FFFF00"
            // prints with a yellow background, and its TextColor sets the font color the same way.
            xRTableCell.BackColor = ColorTranslator.FromHtml(dayViewModel.BackColor);
            xRTableCell.ForeColor = ColorTranslator.FromHtml(dayViewModel.TextColor);
            xRTableCell.Text = dayViewModel.Value;
        }

        /// <summary>
        /// Each of these handlers passes its own cell, the current number-cell text and the fixed
        /// day number. That day number has to match the cell's column, or the values would print
        /// under the wrong date.
        /// </summary>
        private void xrTableCellDayValue1_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue1, xrTableCellNumberValue.Text, 1);
        }

        private void xrTableCellDayValue2_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue2, xrTableCellNumberValue.Text, 2);
        }

        private void xrTableCellDayValue3_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue3, xrTableCellNumberValue.Text, 3);
        }

        private void xrTableCellDayValue4_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue4, xrTableCellNumberValue.Text, 4);
        }

        private void xrTableCellDayValue5_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue5, xrTableCellNumberValue.Text, 5);
        }

        private void xrTableCellDayValue6_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue6, xrTableCellNumberValue.Text, 6);
        }

        private void xrTableCellDayValue7_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue7, xrTableCellNumberValue.Text, 7);
        }

        private void xrTableCellDayValue8_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue8, xrTableCellNumberValue.Text, 8);
        }

        private void xrTableCellDayValue9_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue9, xrTableCellNumberValue.Text, 9);
        }

        private void xrTableCellDayValue10_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue10, xrTableCellNumberValue.Text, 10);
        }

        private void xrTableCellDayValue11_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue11, xrTableCellNumberValue.Text, 11);
        }

        private void xrTableCellDayValue12_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue12, xrTableCellNumberValue.Text, 12);
        }

        private void xrTableCellDayValue13_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue13, xrTableCellNumberValue.Text, 13);
        }

        private void xrTableCellDayValue14_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue14, xrTableCellNumberValue.Text, 14);
        }

        private void xrTableCellDayValue15_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue15, xrTableCellNumberValue.Text, 15);
        }

        private void xrTableCellDayValue16_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue16, xrTableCellNumberValue.Text, 16);
        }

        private void xrTableCellDayValue17_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue17, xrTableCellNumberValue.Text, 17);
        }

        private void xrTableCellDayValue18_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue18, xrTableCellNumberValue.Text, 18);
        }

        private void xrTableCellDayValue19_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue19, xrTableCellNumberValue.Text, 19);
        }

        private void xrTableCellDayValue20_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue20, xrTableCellNumberValue.Text, 20);
        }

        private void xrTableCellDayValue21_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue21, xrTableCellNumberValue.Text, 21);
        }

        private void xrTableCellDayValue22_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue22, xrTableCellNumberValue.Text, 22);
        }

        private void xrTableCellDayValue23_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue23, xrTableCellNumberValue.Text, 23);
        }

        private void xrTableCellDayValue24_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue24, xrTableCellNumberValue.Text, 24);
        }

        private void xrTableCellDayValue25_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue25, xrTableCellNumberValue.Text, 25);
        }

        private void xrTableCellDayValue26_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue26, xrTableCellNumberValue.Text, 26);
        }

        private void xrTableCellDayValue27_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue27, xrTableCellNumberValue.Text, 27);
        }

        private void xrTableCellDayValue28_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue28, xrTableCellNumberValue.Text, 28);
        }

        private void xrTableCellDayValue29_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue29, xrTableCellNumberValue.Text, 29);
        }

        private void xrTableCellDayValue30_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue30, xrTableCellNumberValue.Text, 30);
        }

        /// <summary>
        /// Runs for every month, including shorter ones. PaintCell changes this cell only when the
        /// row's Days holds an entry for day 31.
        /// </summary>
        private void xrTableCellDayValue31_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue31, xrTableCellNumberValue.Text, 31);
        }

        /// <summary>
        /// When disposing, the components container is released before the base report is disposed.
        /// A finalizer call (disposing false) skips the container.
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
