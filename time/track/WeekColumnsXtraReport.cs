/*
 * The constructor builds every band once from two lists, the caption cells and the value cells,
 * which grow in step so the page-header table and the detail table line up column by column.
 * Controls whose text depends on the data are kept in fields. A derived report calls Fill
 * afterwards to set the logo, title, week, user, weekday headings and rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.ReportDesign;

namespace time.track
{
    /// <summary>
    /// Layout shared by the week reports: one row per employee (number, name, the department where asked)
    /// and a column per weekday (GridColumnEmployeeWeekSeg .. Dom, coloured by their TextColor/BackColor
    /// fields), headed by the week's dates; with totals, the week's expected, effective hours and difference.
    /// </summary>
    public abstract class WeekColumnsXtraReport : XtraReport
    {
        /// <summary>
        /// Gives the weekday columns in order from left to right. Fill expects its dayHeaders array
        /// in this same order.
        /// </summary>
        static readonly string[] Days = { "Seg", "Ter", "Qua", "Qui", "Sex", "Sab", "Dom" };
        private readonly Logic _logic;
        private readonly XRPictureBox _logo = new XRPictureBox();
        private readonly XRLabel _title = new XRLabel(), _week = new XRLabel(), _user = new XRLabel();
        /// <summary>
        /// Holds one header cell per Days entry, matched by index, so Fill can write each weekday's
        /// heading into the cell at the same position.
        /// </summary>
        private readonly XRTableCell[] _dayHeaders = Days.Select(d => new XRTableCell()).ToArray();

        protected WeekColumnsXtraReport(Logic logic, bool withDepartment, bool withTotals)
        {
            _logic = logic;
            ReportDesign.Create(this);
            var header = new ReportHeaderBand { HeightF = 105F };
            Header(header, _logo, new XRLabel(), _title, null);
            header.Controls.Add(Put(_week, 0F, 80F, 600F, 20F));
            var captions = new List<XRTableCell> { Cell(Resx.Number, 70F), Cell(Resx.Name, 0F) };
            var values = new List<XRTableCell> { Cell("[Number]", 70F), Cell("[Name]", 0F) };
            if (withDepartment)
            {
                captions.Add(Cell(Resx.Department, 130F));
                values.Add(Cell("[Department]", 130F));
            }
            // For day "Seg" the value cell shows [GridColumnEmployeeWeekSeg], and its ForeColor
            // and BackColor come from [GridColumnEmployeeWeekSegTextColor] and
            // [GridColumnEmployeeWeekSegBackColor]. Each row object therefore needs all three
            // fields for every day.
            foreach (var (day, cell) in Days.Zip(_dayHeaders, (d, c) => (d, c)))
            {
                cell.WidthF = 105F;
                captions.Add(cell);
                var value = Cell("[GridColumnEmployeeWeek" + day + "]", 105F);
                value.ExpressionBindings.Add(new ExpressionBinding("ForeColor", "[GridColumnEmployeeWeek" + day + "TextColor]"));
                value.ExpressionBindings.Add(new ExpressionBinding("BackColor", "[GridColumnEmployeeWeek" + day + "BackColor]"));
                values.Add(value);
            }
            if (withTotals)
            {
                // Captions and values get their three total cells together, which keeps both rows
                // the same length and order.
                captions.AddRange(new[] { Cell(Resx.ExpectedHours, 70F), Cell(Resx.EffectiveHours, 70F), Cell(Resx.Balance, 70F) });
                values.AddRange(new[] { Cell("[WeekWork]", 70F), Cell("[Observations]", 70F), Cell("[Difference]", 70F) });
            }
            var pageHeader = new PageHeaderBand { HeightF = 25F };
            pageHeader.Controls.Add(Table(new XRTable(), 0F, 8F, Row(new XRTableRow(), captions.ToArray())));
            var detail = new DetailBand { HeightF = 25F };
            detail.Controls.Add(Table(new XRTable(), 0F, 7F, Row(new XRTableRow(), values.ToArray())));
            // Index 1 is the Name cell, because Number and Name are always the first two values.
            values[1].TextAlignment = TextAlignment.MiddleLeft;
            var footer = new PageFooterBand();
            var userCaption = new XRLabel();
            Footer(footer, new XRLine(), new XRLabel { Text = Resx.DateHour }, new XRPageInfo(), new XRLine(), userCaption, _user, new XRPageInfo());
            userCaption.Text = Resx.User + ":";
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 10F }, header, pageHeader, detail, footer, new BottomMarginBand { HeightF = 10F } });
        }

        static XRTableCell Cell(string text, float width)
        {
            var cell = new XRTableCell { Text = text };
            if (width > 0) cell.WidthF = width;
            return cell;
        }

        /// <summary>Titles the report with the week and year, heads the weekday columns with their dates and lays out one row per employee.</summary>
        protected void Fill(IList rows, string[] dayHeaders, string title, string week, int year, bool brandConfig)
        {
            // The logo is copied when branding is asked for or a company logo exists. Otherwise
            // the picture box keeps whatever image it already had.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                _logo.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            _title.Text = title;
            _week.Text = Resx.Week + ": " + week + " " + year;
            _user.Text = _logic.EmployeeDetails.User.Username;
            // dayHeaders needs at least seven entries, or this loop throws
            // IndexOutOfRangeException. Entries past the seventh are ignored.
            for (int i = 0; i < Days.Length; i++)
                _dayHeaders[i].Text = dayHeaders[i];
            // Each element of rows becomes one detail row, read through the bindings above. It
            // must offer Number, Name and the per-day fields, plus Department and the total fields
            // when those columns were built.
            DataSource = rows;
        }
    }
}
