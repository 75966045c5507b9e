/*
 * Fills a DevExpress overtime report with one employee's daytime and night extra-hour records,
 * with a header for user, period and logo. The constructor builds the layout, applies localized
 * label texts, keeps the shared Logic object and may rebind the employee-number label. The caller
 * then passes both tables to addData. addData fills the header and binds the employees table to
 * the report itself. It binds the records of the employee in the first data row to the nested
 * DetailReport band.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;

namespace time.track {
    public partial class XtraReportExtraHoursNight : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Shared application object; the constructor reads its report parameters, and addData
        /// reads the logo image and the logged-in username.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Overtime records table; empty until addData replaces it with the caller's table, which
        /// is not copied.
        /// </summary>
        private DataTable result;
        /// <summary>
        /// Employee table that addData makes the report's own data source, so the header fields
        /// bind to its rows.
        /// </summary>
        private DataTable employeeDetails;
        private IContainer components;

        private DetailBand Detail;

        private TopMarginBand TopMargin;

        private ReportHeaderBand ReportHeader;

        private XRTable xrTable1;

        private XRTableRow xrTableRow1;

        private XRTableCell xrTableCell1;

        private XRTableCell xrTableCell3;

        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell14;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel10;
        /// <summary>
        /// Shows the employee number; the constructor may replace its binding expression with the
        /// rhEmployeeNumber field.
        /// </summary>
        private XRLabel xrLabel8;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell24;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        /// <summary>
        /// Nested band for the overtime rows; addData gives it either the empty records table or
        /// only the rows for one employee.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCellTotalBreak;
        private XRTableCell xrTableCellTotalEffective;
        private XRTableCell xrTableCellTotalMeal;
        private XRTableCell xrTableCellTotalExtra;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel5;
        /// <summary>
        /// Receives the company logo in addData.
        /// </summary>
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        /// <summary>
        /// Public so callers can change the title; it starts with the localized overtime title and
        /// a non-empty title passed to addData replaces it.
        /// </summary>
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalExtraStart;
        private XRTableCell xrTableCellTotalExtraEnd;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellTotalExtraNight;
        private XRTableCell xrTableCellTotalExtraNightStart;
        private XRTableCell xrTableCell8;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCellTotalExtraNightEnd;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakUntil8h;
        private XRTableCell xrTableCellTotalCompensatoryBreak;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakAfter8h;
        private XRTableCell xrTableCellTotalHolidayUntil8h;
        private XRTableCell xrTableCellTotalHolidayAfter8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakUntil8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakAfter8h;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabelCompensatoryBreakFinal;
        private XRLabel xrLabel23;
        private XRLabel xrLabelTotalPackageHoursMonth;
        private XRLabel xrLabelTotalPackageHoursBefore;
        private XRLabel xrLabelTotalPackageHoursNegative;
        private XRLabel xrLabelTotalPackageHours;
        private XRLabel xrLabelCompensatoryBreakManual;
        private XRLabel xrLabelCompensatoryBreakAvailable;
        private XRLabel xrLabelCompensatoryBreakMonth;
        private XRLabel xrLabelCompensatoryBreakBefore;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellTotalPackageHoursPositive;
        private XRTableCell xrTableCellTotalPackageHoursNegative;

        /// <summary>
        /// Localized texts are written after InitializeComponent, so they replace whatever label
        /// texts the layout step sets.
        /// </summary>
        public XtraReportExtraHoursNight(Logic logic) {
            InitializeComponent();
            InitializeLanguageResource();

            // Empty tables keep both fields non-null until addData runs, so the report can be
            // built before any data is supplied.
            result = new DataTable();
            employeeDetails = new DataTable();

            _logic = logic;

            // The bracketed text is a DevExpress field expression, so the label then shows the
            // rhEmployeeNumber column of the bound row instead of its designed field.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports) {
                xrLabel8.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Public and safe to call again, but it resets the title label too, so calling it after
        /// addData discards a custom title.
        /// </summary>
        public void InitializeLanguageResource() {
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel2.Text = Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = Resources.Localization.Resx.OvertimeDaytimeNight;
            xrLabel3.Text = Resources.Localization.Resx.Number + ":";
            xrLabel6.Text = Resources.Localization.Resx.Name + ":";
            xrLabel7.Text = Resources.Localization.Resx.Department + ":";

            // The page footer reads as the page-info value followed by a lowercase "of" label; the
            // format string comes from the resource file.
            xrLabel5.Text = Resources.Localization.Resx.Of.ToLower();
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Must be called after construction and before the report is rendered, because only here
        /// do the data sources get set.
        /// </summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig) {
            // When brandConfig is true the image is assigned even if the logo parameter is null,
            // which clears the picture box.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null) {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            }

            // An empty title keeps the localized default; any other value, null included, is
            // written to the label.
            if (title != "") {
                xrLabelReportTitle.Text = title;
            }

            // The username printed is that of the user logged into the application, not of the
            // employee being reported.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Only day, month and year are shown; the time part of start and stop is dropped.
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");

            result = data;
            employeeDetails = employees;


            // Binding the employees table here makes the main report repeat once per employee row.
            DataSource = employeeDetails;

            // Only the first row of data picks the employee, so the detail band shows one
            // employee's records even when the employees table holds several. An empty data table
            // leaves the detail band empty. The id is put between single quotes in the filter expression, so an id
            // holding a quote would break the expression.
            if (result.Rows.Count == 0) {
                // With no records, the empty table itself is bound so the nested band prints no
                // rows, and the filtering below is skipped.
                DetailReport.DataSource = result;
                return;
            }
            // Example: if the first data row has idEmployee 42, the filter text becomes idEmployee
            // = '42'.
            string sWhere = string.Format("idEmployee = \x27{0}\x27", result.Rows[0]["idEmployee"].ToString());
            var pfdTableAux = Utils.FilterTable(result, sWhere);
            // Only the filtered table reaches the nested band; the full records table stays in the
            // result field.
            DetailReport.DataSource = pfdTableAux;
        }
    }
}
