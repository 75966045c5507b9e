/*
 * Lists task movements from a list of view models. The constructor lays out the bands and fills
 * the captions from the localized resources. AddData then sets the logo, the period, the user and
 * the data source. Each detail row binds one model's Number, EmployeeName, Date, Code and
 * TaskName. Date is shown as day-month-year with hours and minutes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Task movements: each movement an employee made on a task in the period, with the task's code and name.</summary>
    public partial class XtraReportTaskManagementMovements : XtraReport
    {
        /// <summary>
        /// Supplies the company logo parameter and the current user's name to AddData.
        /// </summary>
        private readonly Logic _logic;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private BottomMarginBand BottomMargin;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelPeriod;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellCode;
        private XRTableCell xrTableCellTask;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDateValue;
        private XRTableCell xrTableCellCodeValue;
        private XRTableCell xrTableCellTaskValue;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;

        public XtraReportTaskManagementMovements(Logic logic)
        {
            // Runs first, because the caption lines below use the labels and cells it lays out in
            // the bands.
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Movements;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellNumber.Text = Resx.Number;
            xrTableCellName.Text = Resx.Name;
            xrTableCellDate.Text = Resx.Date;
            xrTableCellCode.Text = Resx.Code;
            xrTableCellTask.Text = Resx.Task;
        }

        public void AddData(List<TaskManagementMovementReportViewModel> data, DateTime startDate, DateTime endDate, bool brandConfig)
        {
            // With brandConfig true the logo is assigned even when it is null. With brandConfig
            // false it is assigned only when a logo exists, so a null logo leaves the picture box
            // as it is.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            // The period comes from the arguments, not from the data. Both ends use
            // day-month-year, so any time of day is not shown.
            xrLabelPeriod.Text = Resx.Period + ": " + startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy");
            // Null-conditional: with no employee details or no user, the label gets null text.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
