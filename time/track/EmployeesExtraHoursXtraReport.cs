/*
 * Builds a DevExpress report with one column for each calendar day between two dates and one
 * printed row for each item in the bound list, showing that item's value and colors for each day.
 * The constructor sets localized captions and gathers the day cells into three ordered lists, then
 * reads display options from the Logic instance it is given. AddData must be called afterwards: it
 * fills the two header rows (day number and weekday abbreviation) for the chosen range, blanks the
 * unused columns and sets the data source. As the report engine moves to each data row, the
 * row-changed handler copies that row's day entries into the value cells by position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace time.track
{
	public partial class EmployeesExtraHoursXtraReport : XtraReport
	{
		/// <summary>
		/// Supplies the report settings (logo, blank and weekend colors, the number option) and the
		/// current user's name. It is assigned in the constructor and read by both the constructor
		/// check and AddData.
		/// </summary>
		private readonly Logic _logic;
		/// <summary>
		/// Cell lists in day order, where index 0 holds the day-1 cell: day numbers, weekday
		/// captions and per-row values. LoadInitialData fills each list once.
		/// </summary>
		private readonly ArrayList daysNumbers = new ArrayList(), daysOfWeeks = new ArrayList(), daysValues = new ArrayList();
		/// <summary>
		///     Required designer variable.
		/// </summary>
		private IContainer components = null;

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

		/// <summary>
		/// The order of these calls matters. InitializeComponent creates the cell controls that the
		/// next two calls read, and _logic must be set before the parameter check below, which
		/// dereferences it.
		/// </summary>
		public EmployeesExtraHoursXtraReport(Logic logic)
		{
			InitializeComponent();

			InitializeLanguageResource();

			LoadInitialData();
			_logic = logic;

			// The square brackets make DevExpress treat the text as a binding to the data field
			// rhEmployeeNumber, so each row prints that field in the number cell instead of the
			// cell's designed text.
			if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
				xrTableCellNumber.Text = "[rhEmployeeNumber]";
		}

		/// <summary>
		/// Overwrites the designer captions with localized strings from Resx. Page0Of1 supplies the
		/// pattern that the page-info control fills with the page number and page count.
		/// </summary>
		public void InitializeLanguageResource()
		{
			xrLabel_report.Text = Resx.Report;
			xrLabel_DateHour.Text = Resx.DateHour;
			xrLabel1.Text = Resx.User + ":";
			xrLabelReportTitle.Text = Resx.ExtraHoursPlural;

			xrTableCell75.Text = Resx.Name + ":";
			xrTableCell199.Text = Resx.TotalHours;
			xrTableCell76.Text = Resx.Extra;

			xrPageInfo.Format = Resx.Page0Of1;
		}

		/// <summary>
		/// Collects 31 cells of each kind so that position k (0-based) refers to day k+1. The lists
		/// hold references to the designer cells, so this must run after InitializeComponent.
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
		/// Lays out the header for the inclusive range startDate to stopDate and then binds the
		/// data. Call it after construction and before the document is generated. When brandConfig
		/// is true, the logo is assigned even if the configured image is null, which sets the
		/// picture box image to null.
		/// </summary>
		public void AddData(List<ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
		{
			if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
				xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;

			xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
			// Despite their names, the Month and Year labels show the full start and stop dates as
			// two-digit day, two-digit month and four-digit year, separated by dashes.
			xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
			xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

			// First resets every day column to the blank color. Columns 0 and 1 and the last
			// column are skipped. The loop indexes rows 7 and 2 with row 6's bounds, so it assumes
			// they have at least as many cells.
			for (int z = 2; z < xrTableRow6.Cells.Count - 1; z++)
			{
				xrTableRow6.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
				xrTableRow7.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
				xrTableRow2.Cells[z].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
			}

			var i = 0;
			var lastTableCellIndexValid = 0;

			// Walks the range one day at a time, writing day k (0-based) to column k+2, and stops
			// after 31 days or after stopDate. Example: a 4-day range starting on the 30th of a
			// 31-day month fills columns 2 to 5 with 30, 31, 1 and 2.
			for (var d = startDate; d <= stopDate && i < 31; d = d.AddDays(1))
			{
				var cellIndex = i + 2;
				// Stops before indexing past the cells of the day-number row when the range has
				// more days than that row has columns.
				if (cellIndex >= xrTableRow6.Cells.Count)
					break;

				xrTableRow6.Cells[cellIndex].Text = d.Day.ToString();
				// Days inside the range get a WhiteSmoke background in all three rows; weekend
				// days are recolored in the switch below.
				xrTableRow6.Cells[cellIndex].BackColor = Color.WhiteSmoke;
				xrTableRow7.Cells[cellIndex].BackColor = Color.WhiteSmoke;
				xrTableRow2.Cells[cellIndex].BackColor = Color.WhiteSmoke;

				// Weekdays only get a localized three-letter abbreviation. Saturday and Sunday
				// also recolor all three rows of that column.
				switch (d.DayOfWeek)
				{
					case DayOfWeek.Monday:
						xrTableRow7.Cells[cellIndex].Text = Resx.Monday3;
						break;
					case DayOfWeek.Tuesday:
						xrTableRow7.Cells[cellIndex].Text = Resx.Tuesday3;
						break;
					case DayOfWeek.Wednesday:
						xrTableRow7.Cells[cellIndex].Text = Resx.Wednesday3;
						break;
					case DayOfWeek.Thursday:
						xrTableRow7.Cells[cellIndex].Text = Resx.Thursday3;
						break;
					case DayOfWeek.Friday:
						xrTableRow7.Cells[cellIndex].Text = Resx.Friday3;
						break;
					case DayOfWeek.Saturday:
						// WeekendsBackColor is an HTML color string parsed by
						// ColorTranslator.FromHtml; an unparsable value throws here, since this
						// method has no catch.
						xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow7.Cells[cellIndex].Text = Resx.Saturday3;
						break;
					case DayOfWeek.Sunday:
						xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
						xrTableRow7.Cells[cellIndex].Text = Resx.Sunday3;
						break;
				}

				i++;
				// After the loop this holds the column of the last day written, for example 5 in
				// the 4-day example above.
				lastTableCellIndexValid = cellIndex;
			}

			// Clears the header texts from the column after the last written day up to, but not
			// including, the last column. These columns keep the blank color set by the first
			// loop. Texts in the value row are not cleared here.
			for (var z = lastTableCellIndexValid + 1; z < xrTableRow6.Cells.Count - 1; z++)
			{
				xrTableRow6.Cells[z].Text = "";
				xrTableRow7.Cells[z].Text = "";
			}

			// The data source is set last, so the header is already laid out when the engine
			// starts iterating rows and raising the row-changed event.
			DataSource = data;
		}

		/// <summary>
		/// Runs each time the report moves to a data row. The same value-cell controls serve every
		/// row, so their text is rewritten for each row. Days entries map to cells by position,
		/// Days[0] to xrTableCellDayValue1, so the list has to start at the report's startDate to
		/// line up with the header.
		/// </summary>
		private void EmployeesExtraHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
		{

			// A current row of any other type leaves the cells unchanged.
			var row = GetCurrentRow() as ExtraHoursReportViewModel;
			if (row == null)
				return;

			for (int a = 0; a < row.Days.Count && a < 31; a++)
			{
				var day = row.Days[a];
				// FindControl with true also searches nested controls by name. For example, a = 4
				// looks up xrTableCellDayValue5. A name that is not found gives null, and the
				// pattern match then skips that day.
				if (FindControl(string.Format("xrTableCellDayValue{0}", a + 1), true) is XRTableCell control)
				{
					if(!string.IsNullOrWhiteSpace(day.Value))
					{
						control.Text = day.Value;
						// Both colors are HTML strings. A parse exception is swallowed, and if
						// only the foreground color fails, the new background color stays applied.
						try
						{
							control.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
							control.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
						}
						catch { }
					}
					else
						control.Text = "";
				}
			}
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		///     true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on the managed path (disposing true); the
			// base report then releases its own resources.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
