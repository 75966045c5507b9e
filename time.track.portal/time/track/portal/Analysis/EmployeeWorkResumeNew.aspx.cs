/*
 * Shows a grid of each selected employee's daily work summary for a chosen date range, and lets
 * the user close or reopen each row, both in general and toward employees. On the first request
 * Page_Load fills the date pickers from the stored filters and builds empty tables. On every
 * request it rebinds the grid from result whenever result is set. The Consult button writes an
 * audit entry in four languages, checks the date order and calls refreshData, which queries each
 * selected employee and merges their rows into result. Each close or reopen command logs an audit
 * entry, updates the database using the id from its command argument, and then calls refreshData
 * so the grid shows the new state.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources;
using time.track.utils;
using Shared = time.track.logic.Shared;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track.portal.Analysis
{
    public partial class EmployeeWorkResumeNew : BasePageExtended
    {
        #region Methods

        private void Page_Load(object sender, EventArgs e)
        {
            // When the access check fails the page returns at once, so it sets no texts, writes no
            // audit and binds no data.
            if (!ValidateUserAccess(null, null))
                return;

            loadLanguageResources();

            // Only the first GET writes the page-view audit, sets the filter defaults and runs
            // InitData; postbacks and callbacks keep the values the controls already hold.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SummaryEmployee");

                // The pickers start from the filters kept on EmployeeDetails, which refreshData
                // writes back, so the last consulted range appears again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                InitData();
            }
            if (result != null)
            {               
                // If result is not null, set it as the data source for ASPxGridView1
                ASPxGridView1.DataSource = result;
                // Binding on every request, callbacks included, keeps the grid filled for its own
                // round trips without querying the database again.
                ASPxGridView1.KeyFieldName = "idEmployee";
                ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        /// Sets the breadcrumb, active menu, grid texts and the label and button captions from the
        /// localized resources; it runs on every request, before any data binding.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.WorkSummary);
            SetActiveMenuItems("ParentTime", "WorkSummary");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.WorkSummary;
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
            ASPxButtonRecalcData.Text = Resources.Localization.Resx.Recalculate;

        }

        private void InitData()
        {
            // When the role flag OnlyIsDataBool is true, the department tree, its node dropdown,
            // the employees label and the recalculate button are hidden, leaving only the date
            // range and the query.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
                ASPxButtonRecalcData.Visible = false;
            }

            // The empty result has 27 string columns: identity and department, date and weekday,
            // seven entry/exit pairs, then hour totals, lateness, extra and absence info, and an
            // error flag. refreshData later replaces it with a clone of the first query's schema.
            result = new System.Data.DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(string));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("movEntry6", typeof(string));
            result.Columns.Add("movExit6", typeof(string));
            result.Columns.Add("movEntry7", typeof(string));
            result.Columns.Add("movExit7", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("late", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("hasErrors", typeof(string));

            // selectedEmployees gets the same first four columns as result; refreshData reads the
            // selection from the tree into its own local variable instead.
            selectedEmployees = new System.Data.DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(string));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));
        }

        /// <summary>
        /// Saves the chosen range as the stored filters, then queries each selected employee in
        /// turn and appends all returned rows into one table, which is bound to the grid.
        /// </summary>
        private void refreshData()
        {
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // result is reset before anything else, so rows from an earlier query never mix with
            // the new ones.
            result = new System.Data.DataTable(); //WorkResume

            //Se não for selecionado nenhum funcionário, não é devolvido nada
            var selectedEmployees = this.SelectionTree.GetSelectedEmployees();
            
            // With nothing selected the method stops after the warning, skipping both the queries
            // and the empty-result message.
            if(selectedEmployees.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (var idEmployee in selectedEmployees)
            {
                var idNode = idEmployee.ToString();

                var startDate = ASPxDateEdit1.Date;
                var endDate = ASPxDateEdit2.Date;

                // Times are cut to midnight so both ends count as whole days; a start picked at
                // 14:30 becomes 00:00 of the same day.
                var startDateClean = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                var endDateClean = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);

                // Each employee node id is queried on its own; a null answer is skipped and the
                // loop goes on.
                var workResume = TimeTrackLogic.Logic.DbMethods.GetWorkResume(startDateClean, endDateClean, idNode);

                if (workResume != null)
                {
                    // The first answer that arrives while result has no rows sets the schema:
                    // Clone copies its columns without rows. Later answers are appended by
                    // ItemArray, which relies on every answer having the same column order. For
                    // example, answers of 3 and 4 rows give 7 rows in result.
                    if (result.Rows.Count == 0)
                    {
                        result = workResume.Clone();
                    }

                    for (var i = 0; i < workResume.Rows.Count; i++)
                    {
                        result.Rows.Add(workResume.Rows[i].ItemArray);
                    }
                }
            }
           
            ASPxGridView1.DataSource = result;
            ASPxGridView1.KeyFieldName = "idEmployee";
            ASPxGridView1.DataBind();

            // The info box appears only when employees were selected but no rows came back, after
            // the grid has already been bound to the empty table.
            if (result.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval,"Info");
            }
        }

        protected void ButtonRefreshData_Click(object sender, EventArgs e)
        {
            // Each language fills the same template with the report name, the selected node's text
            // and both date texts as typed.
            var message = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("SummaryEmployee", "PT"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var message_en = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("SummaryEmployee", "EN"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var message_fr = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("SummaryEmployee", "FR"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var message_es = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("SummaryEmployee", "ES"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            
            // The audit entry is written before the date check, so a rejected range is still
            // logged.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", message, message_en, message_fr, message_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Equal start and end dates pass the check and give a one-day query.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            refreshData();
        }

        #endregion

        /// <summary>
        /// Runs for each rendered grid row and skips rows that are not data rows or that have no
        /// logic context. Any failure, such as a template image not found, is logged, and the row
        /// keeps its default rendering instead of breaking the page.
        /// </summary>
        protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
        {
            try
            {
                if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                    return;

                var grid = sender as ASPxGridView;
                var btnApp = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonApp");
                var btnNotApp = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonNotApp");

                var btnAppToEmployees = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonclosedToEmployees");
                var btnNotAppToEmployees = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonNotclosedToEmployees");

                // All four icons are hidden first, so only the one chosen below is visible for
                // each flag.
                btnApp.Visible = false;
                btnNotApp.Visible = false;

                btnAppToEmployees.Visible = false;
                btnNotAppToEmployees.Visible = false;

                // A closed row shows ImageButtonNotApp, whose command reopens it; an open row
                // shows ImageButtonApp, whose command closes it.
                var closed = SharedUtils.GetBool(grid.GetRowValues(e.VisibleIndex, "closed"));

                if (closed)
                {
                    btnNotApp.Visible = true;
                }
                else
                {
                    btnApp.Visible = true;
                }

                // The closedToEmployees flag uses the same pairing with its own two icons.
                var closedToEmployees = SharedUtils.GetBool(grid.GetRowValues(e.VisibleIndex, "closedToEmployees"));

                if (closedToEmployees)
                {
                    btnNotAppToEmployees.Visible = true;
                }
                else
                {
                    btnAppToEmployees.Visible = true;
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
            }

        }

        protected void ImageButtonNotApp_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // The command argument is split on ';'. Part 0 is the summary id, and parts 1 and 2
            // fill the audit message; this handler passes false, clearing the closed state.
            changeWorkResumeState(e.CommandArgument.ToString().Split(';'), false);
        }

        protected void ImageButtonApp_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            changeWorkResumeState(e.CommandArgument.ToString().Split(';'), true);
        }

        /// <summary>
        /// Logs the audit entry, sets the closed state of the summary named by arg[0], then reruns
        /// refreshData with the current selection and dates so the grid shows the change. An
        /// argument with fewer than three parts throws IndexOutOfRangeException before anything is
        /// written.
        /// </summary>
        private void changeWorkResumeState(string[] arg, bool closedState)
        {
            var message = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "PT"), arg[1], arg[2]);
            var message_en = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "EN"), arg[1], arg[2]);
            var message_fr = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "FR"), arg[1], arg[2]);
            var message_es = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "ES"), arg[1], arg[2]);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", message, message_en, message_fr, message_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            TimeTrackLogic.Logic.DbMethods.changeWorkResumeClosedState(arg[0], closedState);

            refreshData();
        }

        protected void ButtonRecalcData_Click(object sender, EventArgs e)
        {
            // Recalculates for the current selection and range as they stand; the grid is not
            // rebound, so a new Consult is needed to see the new values.
            TimeTrackLogic.Logic.Core.RecalcData(this.SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date, ASPxDateEdit2.Date,true);
        }

        protected void ImageButtonclosedToEmployees_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // These handlers mirror the closed ones: ImageButtonclosedToEmployees passes true and
            // ImageButtonNotclosedToEmployees passes false.
            ChangeWorkResumeClosedToEmployeesState(e.CommandArgument.ToString().Split(';'), true);
        }

        protected void ImageButtonNotclosedToEmployees_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            ChangeWorkResumeClosedToEmployeesState(e.CommandArgument.ToString().Split(';'), false);
        }

        /// <summary>
        /// Follows the same steps and uses the same audit template as changeWorkResumeState, but
        /// changes the closedToEmployees flag instead.
        /// </summary>
        private void ChangeWorkResumeClosedToEmployeesState(string[] arg, bool closedState)
        {
            var message = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "PT"), arg[1], arg[2]);
            var message_en = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "EN"), arg[1], arg[2]);
            var message_fr = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "FR"), arg[1], arg[2]);
            var message_es = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "ES"), arg[1], arg[2]);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", message, message_en, message_fr, message_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            TimeTrackLogic.Logic.DbMethods.ChangeWorkResumeClosedToEmployeesState(arg[0], closedState);

            refreshData();
        }
    }
}
