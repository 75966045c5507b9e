/*
 * Builds an access-movements report from per-employee rows read from the database over a chosen
 * date range. On first load the date pickers are filled from the stored filter dates. InitData
 * then prepares result2 as an empty table with the columns the data method returns, plus an extra
 * string column. On a click, GenerateData rebuilds result2 and appends the rows of each selected
 * employee, or only the user's own rows for data-only roles. GenerateReport then hands result2 to
 * the report and the viewer, so it depends on GenerateData having run first.
 */
using System;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic.Dtos;
using DevExpress.Web.Data;
using time.track.utils.ReportViewModel;
using Resources = time.track.resources.Resources;
using time.track.logic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using Reporting;
using System.Web.UI.WebControls;
using static time.track.utils.Shared;
using System.Collections.Generic;

namespace time.track
{
    public partial class ReportAccessMoviments : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AccessMovements", "");
                // The dates are set before InitData because InitData queries with them.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Devices, Resources.Localization.Resx.AccessMovements);

            SetActiveMenuItems("ParentDevices", "AccessMovements");

            PageHeaderLabel.Text = Resources.Localization.Resx.AccessMovements;
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // The call is made only to get a table with the right columns, since its rows are
            // cleared right away.
            result2 = TimeTrackLogic.Logic.DbMethods.GetAccessMovimentsFrominterval("2f890c23-f934-4b95-ad6d-8a7cbda52b22", ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            try
            {
                if (result2 != null)
                {
                    result2.Rows.Clear();
                    // Rows copied in later from per-employee tables carry one value fewer than
                    // this widened table, so DataTable fills extraInfo with the column default.
                    result2.Columns.Add("extraInfo", typeof(string));
                }
            }
            catch
            {
            }
        }

        private void GenerateData()
        {
            try
            {
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                // result2 is rebuilt on every click so rows from an earlier run are not carried
                // into the new report.
                result2 = TimeTrackLogic.Logic.DbMethods.GetAccessMovimentsFrominterval("2f890c23-f934-4b95-ad6d-8a7cbda52b22", ASPxDateEdit1.Date, ASPxDateEdit2.Date);
                try
                {
                    if (result2 != null)
                    {
                        result2.Rows.Clear();
                        result2.Columns.Add("extraInfo", typeof(string));
                    }
                }
                catch
                {
                }
                result2?.Rows.Clear();

                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    // Data-only roles skip the tree and use the logged-in employee's id.
                    AddEmployeeData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    List<Guid> selectedEmployees = this.SelectionTree.GetSelectedEmployees();
                    // An empty selection stops here with a warning. result2 stays an empty table,
                    // so the GenerateReport call that follows in the click handler shows the
                    // no-data alert as well.
                    if (selectedEmployees.Count == 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }

                    foreach (Guid item in selectedEmployees)
                    {
                        AddEmployeeData(item.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("", ex);
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            try
            {
                // The range is widened to whole days: the start is cut to midnight and the end
                // becomes the last second of the end day. For example, an end of 00:00 on a day
                // becomes 23:59:59 of that same day.
                var tempResult = TimeTrackLogic.Logic.DbMethods.GetAccessMovimentsFrominterval(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                if (tempResult != null)
                {
                    for (int j = 0; j < tempResult.Rows.Count; j++)
                    {
                        // ItemArray copies the row's values, because a DataRow that already
                        // belongs to tempResult cannot be added to another table directly.
                        result2.Rows.Add(tempResult.Rows[j].ItemArray);
                    }
                }
            }
            catch
            { }
        }

        private void GenerateReport()
        {
            if (result2 == null || result2.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var xtraReport = new EmplNotTratedMovsXtraReport(
                TimeTrackLogic.Logic,
                Resources.Localization.Resx.AccessMovements
            );

            // The report gets the same whole-day range that was used for the queries, so it shows
            // the range the rows were fetched for.
            xtraReport.addData(result2, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Resources.Localization.Resx.AccessMovements, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb report = new CachedReportSourceWeb(xtraReport);
            ASPxWebDocumentViewer1.OpenReport(report);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            GenerateData();

            GenerateReport();
        }
    }
}
