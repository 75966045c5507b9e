using System;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Day sheet (its parts protected, so the task sheet built on it gets them created too): per day, task and sector, the task's codes, name and observations, the employees and machines on it, their hours and observations.</summary>
    public partial class XtraReportTaskManagementDaySheet : XtraReport
    {
        private readonly Logic _logic;
        protected TopMarginBand TopMargin;
        protected ReportHeaderBand ReportHeader;
        protected PageHeaderBand PageHeader;
        protected DetailBand Detail;
        protected PageFooterBand PageFooter;
        protected BottomMarginBand BottomMargin;
        protected XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        protected XRLabel xrLabelPeriod;
        protected XRTable xrTable1;
        protected XRTableRow xrTableRow1;
        protected XRTableCell xrTableCellDay, xrTableCellTask, xrTableCellName, xrTableCellSector, xrTableCellEmployee, xrTableCellNormal, xrTableCellExtra, xrTableCellDrive, xrTableCellObservations;
        protected XRTable xrTable2;
        protected XRTableRow xrTableRow2;
        protected XRTableCell xrTableCellDayValue, xrTableCellTaskValue, xrTableCellNameValue, xrTableCellSectorValue, xrTableCellEmployeeValue, xrTableCellNormalValue, xrTableCellExtraValue, xrTableCellDriveValue, xrTableCellObservationsValue;
        protected XRLine xrLine1;
        protected XRLine xrLine2;
        protected XRLabel xrLabel_DateHour;
        protected XRPageInfo xrPageInfo1;
        protected XRLabel xrLabel2;
        protected XRLabel xrLabelUsername;
        protected XRPageInfo xrPageInfo;

        public XtraReportTaskManagementDaySheet(Logic logic)
        {
            InitializeComponent();
            _logic = logic;
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = "Folha do dia";
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrTableCellDay.Text = Resx.Date;
            xrTableCellTask.Text = Resx.Code;
            xrTableCellName.Text = Resx.Task;
            xrTableCellSector.Text = Resx.Sector;
            xrTableCellEmployee.Text = Resx.Employees;
            xrTableCellNormal.Text = Resx.Hours;
            xrTableCellExtra.Text = Resx.ExtraHours;
            xrTableCellDrive.Text = "Deslocação";
            xrTableCellObservations.Text = Resx.Observations;
        }

        /// <summary>The rows grouped by the page (day, task, sector with their totals), the period from the first to the last movement.</summary>
        public void addData(DataTable rows, DataTable movements, bool brandConfig)
        {
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage != null)
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;
            var starts = movements.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["startDate"])).ToList();
            if (starts.Count > 0)
                xrLabelPeriod.Text = Resx.Period + ": " + starts.Min().ToString("dd-MM-yyyy") + " - " + starts.Max().ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = rows;
        }
    }

    /// <summary>Task sheet: the day sheet's rows over a period, per task.</summary>
    public class XtraReportTaskManagementTaskSheet : XtraReportTaskManagementDaySheet
    {
        public XtraReportTaskManagementTaskSheet(Logic logic) : base(logic) => xrLabelReportTitle.Text = "Folha de tarefa";
    }
}
