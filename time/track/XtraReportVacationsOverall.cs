/*
 * Builds a DevExpress report of vacation data grouped by month, with one person per detail row, a
 * cell per day and per-day approved and not-approved totals. The constructor sets the labels and
 * the number column. AddData then binds the master report to the selected months and keeps the
 * full result in a field. Each time the master moves to a month, the row-changed handler filters
 * the result's rows for that month and year into the nested DetailReport band, and writes that
 * month's totals into cells it finds by name. Each day cell's BeforePrint handler then colours and
 * fills the cell from the current detail row's matching day entry. AddData must run before the
 * report is generated, because the row-changed handler does nothing while the stored result is
 * null.
 */
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using static time.track.utils.Shared;

namespace time.track
{
    public partial class XtraReportVacationsOverall : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the display parameters (logo, blank colour, number flag) and the current user's
        /// name; every method below reads it, so it must be set in the constructor before anything
        /// else uses it.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Full result passed to AddData; the month handler filters its Rows and Totals for each
        /// month, and returns early while it is still null.
        /// </summary>
        private VacationByGroupReportResult vacationByGroupResult;
        /// <summary>
        /// Container released by Dispose when disposing is true.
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
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        /// <summary>
        /// Nested band whose DataSource is replaced with one month's rows each time the master
        /// report moves to another month.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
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

        /// <summary>
        /// InitializeLanguageResource is called second so it works on the controls as
        /// InitializeComponent leaves them. The number flag is checked only after _logic is
        /// assigned, because reading it earlier would dereference a null field.
        /// </summary>
        public XtraReportVacationsOverall(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            _logic = logic;

            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // XtraReports reads text in square brackets as a field reference, so each detail
                // row shows its rhEmployeeNumber value in this cell instead of the cell's default
                // content.
                xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Overwrites the title, caption and page-info texts with localized resource strings; it
        /// can be called again to reapply them.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.VacationByGroup;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            // The resource string becomes the page-info format, so its placeholders decide where
            // the page numbers appear.
            xrPageInfo.Format = Resx.Page0Of1;
        }


        /// <summary>
        /// Binds the data and fills the header; call it once per report before generation, since
        /// the month handler and the detail band both depend on what it sets.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when it is null, which empties the
            // picture box; with brandConfig false and no logo, the box keeps whatever image it
            // already had.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            this.vacationByGroupResult = data;
            // Each selected month becomes one master record, and the nested band is repointed for
            // each of them by the row-changed handler.
            this.DataSource = data.SelectedMonths;
            
            // Guards First(), which throws on an empty sequence; with no rows the nested band
            // keeps its existing data source.
            if (data.Rows.Count > 0)
            {
                var firstMonth = data.Rows.First().Month;
                // Gathers the rows sharing the first row's Month value, so the nested band has
                // data before any month change happens.
                var firstMonthDay = data.Rows.Where(x => x.Month == firstMonth).ToList();
                DetailReport.DataSource = firstMonthDay;
            }            
        }

        /// <summary>
        /// Runs as the master report moves to each record. It swaps the nested band's rows and
        /// refreshes the totals cells for that month.
        /// </summary>
        private void XtraReportVacationsOverall_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            try
            {
                // The pattern match both checks the type and binds currentMonth; any other row
                // type, or a missing AddData call, ends the handler with nothing changed.
                if (!(GetCurrentRow() is SelectedMonthViewModel currentMonth) || vacationByGroupResult == null)
                {
                    return;
                }

                // Matching on both Month and Year keeps, for example, month 3 of one year apart
                // from month 3 of another when several years are selected.
                var vacationByGroupReportViewModel = vacationByGroupResult.Rows
                .Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year)
                    .ToList();

                DetailReport.DataSource = vacationByGroupReportViewModel;

                // When no totals entry matches, the totals cells keep the text they showed for the
                // previous month; when several match, only the first is used.
                var totals = vacationByGroupResult.Totals.FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);
                
                if (totals != null)
                {
                    // DaysInMonth decides how many day cells get numbers: a leap-year February
                    // gives 29, so days 1 to 29 are filled and days 30 and 31 are blanked.
                    var dayCount = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
                    ApplyTotalsToCells(totals, dayCount);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so it does not leave this handler and the
                // report goes on to the next record.
                Log.Error("XtraReportVacationsOverallWithDepartment_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes the month's per-day totals into the approved and not-approved cells for days 1 to
        /// numberDays, then blanks days numberDays+1 to 31. ApprovedByDay and NotApprovedByDay are
        /// read by zero-based index, so each needs at least numberDays entries; a shorter list
        /// throws, and the caller's catch logs that.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            for (var day = 1; day <= numberDays; day++)
            {
                // FindControl with true searches nested controls as well; the as-cast yields null
                // when no control has the built name or it is not a table cell, and the checks
                // below then skip that day.
                var cellApproved = FindControl("xrTableCellTotalApproved" + day, true) as XRTableCell;
                var cellNotApproved = FindControl("xrTableCellTotalNotApproved" + day, true) as XRTableCell;

                // The "#0.#" format keeps at least one integer digit and at most one decimal: 3.26
                // prints as "3.3", 2.04 as "2", and 0 as "0".
                if (cellApproved != null) cellApproved.Text = totals.ApprovedByDay[day - 1].ToString("#0.#");
                if (cellNotApproved != null) cellNotApproved.Text = totals.NotApprovedByDay[day - 1].ToString("#0.#");
            }

            // For a 30-day month this loop touches only day 31, and for February it touches days
            // 29 to 31 or 30 to 31. BackColor is set and Text is cleared here. A colour set on an earlier month
            // stays in effect when a later month has more days, because the first loop changes
            // Text but never resets BackColor.
            for (var day = numberDays+1; day <= 31; day++)
            {
                var cellApproved = FindControl("xrTableCellTotalApproved" + day, true) as XRTableCell;
                var cellNotApproved = FindControl("xrTableCellTotalNotApproved" + day, true) as XRTableCell;

                // Cells past the end of the month get the configured blank colour and empty text,
                // so a 30-day month does not show day 31 figures left over from the month before.
                if (cellApproved != null) { cellApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor; cellApproved.Text = string.Empty; }
                if (cellNotApproved != null) { cellNotApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor; cellNotApproved.Text = string.Empty; }
            }
        }

        /// <summary>
        /// Empty handler; it changes nothing when the nested band moves to another row.
        /// </summary>
        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            
        }

        /// <summary>
        /// Paints one day cell from the current person's day entry. The number argument is not
        /// read.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            // The master report is bound to SelectedMonths, so its current row normally fails this
            // cast; the nested band's current row, the person being printed, is used instead.
            var monthViewModel = GetCurrentRow() as VacationByGroupReportViewModel;
            if (monthViewModel == null && DetailReport.GetCurrentRow() != null)
            {
                monthViewModel = DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;
            }
            // Takes the first entry whose Day equals the cell's day. With no entry the cell keeps
            // its existing colours and text.
            var dayViewModel = monthViewModel.Days.FirstOrDefault(x => x.Day == day);
            if (dayViewModel == null)
            {
                return;
            }
            // ColorTranslator.FromHtml accepts HTML colour strings such as "#FF0000" or named
            // colours like "Red", so BackColor and TextColor must hold that form.
            xRTableCell.BackColor = ColorTranslator.FromHtml(dayViewModel.BackColor);
            xRTableCell.ForeColor = ColorTranslator.FromHtml(dayViewModel.TextColor);
            xRTableCell.Text = dayViewModel.Value;
        }

        /// <summary>
        /// Each of the 31 BeforePrint handlers below passes its own cell and fixed day number, 1 to
        /// 31, to PaintCell. They run just before the cell prints for each detail row, after the
        /// nested band has moved to that person.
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

        private void xrTableCellDayValue31_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue31, xrTableCellNumberValue.Text, 31);
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base report
        /// release its own resources.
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
