/*
 * Shows and edits the task movements of the approval sheet whose id arrives in the query string,
 * and redirects to the sector list when it is missing. On the first GET, LoadInitialData hides
 * options and buttons the user lacks functions for and restores the shared date filters.
 * RefreshData then queries movements for that id, the two checkboxes and the dates into
 * dtTaskManagementSectorsValidationEdit and binds gridExceptionList. Later requests rebind the
 * grid from that table, and each data or filter change ends in RefreshData. Inline edits rebuild
 * the time columns from the edited values and recompute normal hours before saving.
 */
using log4net;

using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using Resources = time.track.resources.Resources;
using Shared = time.track.utils.Shared;

namespace TimeTrack
{
    public partial class TaskManagementSectorsValidationEdit : BasePageExtended
    {
        public string delete;
        public string yes;
        public string no;
        /// <summary>
        /// These confirmation texts and the three public strings above are filled with localized
        /// resources by loadLanguageResources on every request.
        /// </summary>
        protected string questionApprove = "";
        protected string questionDelete = "";
        #region General

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEdit, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            loadLanguageResources();

            // Reset on every request, before any event handler runs.
            EditTask = false;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Folha de Aprovação de Tarefas", "");

                idTaskManagementSectorsValidationEdit = string.Empty;

                if (Request.QueryString["id"] != null)
                {
                    idTaskManagementSectorsValidationEdit = Request.QueryString["id"].ToString();
                }
                // Response.Redirect ends the response by default, so LoadInitialData and
                // RefreshData never run without an id.
                if (string.IsNullOrEmpty(idTaskManagementSectorsValidationEdit))
                {
                    Response.Redirect("~/TaskManagement/TaskManagementSectorsValidation.aspx");
                }

                LoadInitialData();
                RefreshData();
            }
            // Postbacks and callbacks rebind from the stored table so the grid has rows before its
            // edit, selection or delete events run. Handlers that change data rebind again through
            // RefreshData.
            if (IsCallback || IsPostBack)
            {
                gridExceptionList.DataSource = dtTaskManagementSectorsValidationEdit;
                gridExceptionList.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, "Folha de Aprovação de Tarefas");
            SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsValidation");

            ConfigureGridResources(gridExceptionList, Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit, Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete);

            PageHeaderLabel.Text = "Folha de Aprovação de Tarefas";

            questionApprove = Resources.Localization.Resx.WantApproveSelectedRecords;
            questionDelete = Resources.Localization.Resx.WantDeleteSelectedRecords;
            delete = Resources.Localization.Resx.DeleteQuestion;
            yes = Resources.Localization.Resx.Confirm;
            no = Resources.Localization.Resx.Cancel;
        }

        private void LoadInitialData()
        {

            // No Permissions for Options
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditOptions))
            {
                // Without the Options function both checkboxes are hidden, so their current
                // checked state applies to every query.
                ASPxCheckBoxShowApproved.Visible = false;
                ASPxCheckBoxShowAll.Visible = false;
            }

            // No Permissions for Edit
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
            {
                ASPxButtonApproveSelected.Visible = false;
            }

            // No Permissions for Delete
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete))
            {
                ASPxButtonDeleteSelected.Visible = false;
            }

            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            // If the first RefreshData throws, the grid is bound to this empty table instead of a
            // stale one.
            dtTaskManagementSectorsValidationEdit = new System.Data.DataTable();
        }
        protected void RefreshData()
        {
            try
            {
                // The chosen dates are written to the shared filters before the query, so they
                // persist even if it throws. The movements list page reads the same
                // StartDateFilters and EndDateFilters.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

                dtTaskManagementSectorsValidationEdit = TimeTrackLogic.Logic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(idTaskManagementSectorsValidationEdit, ASPxCheckBoxShowApproved.Checked, ASPxCheckBoxShowAll.Checked, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

                gridExceptionList.Visible = true;
                gridExceptionList.DataSource = dtTaskManagementSectorsValidationEdit;
                gridExceptionList.DataBind();

                // In demo mode the grid is still filled, but an info alert warns that the rows may
                // not match the filters.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }

        #endregion

        #region Grid events
        protected void gridExceptionList_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
        {
            // Only data rows with a non-negative visible index have a DataRow to read; every other
            // row type returns early.
            if (e.RowType != DevExpress.Web.GridViewRowType.Data || e.VisibleIndex < 0)
                return;

            try
            {
                var grid = sender as DevExpress.Web.ASPxGridView;
                if (grid == null) return;

                var row = grid.GetDataRow(e.VisibleIndex);
                if (row == null) return;

                string normalHoursString = row["normalHours"]?.ToString();
                // normalHours is read as a time of day. For example, "07:30" gives Hour 7 and the
                // whole row turns red, while "08:00" stays normal. A value that does not parse as
                // a DateTime leaves the row unstyled.
                if (DateTime.TryParse(normalHoursString, out DateTime normalHours))
                {
                    if (normalHours.Hour < 8)
                    {
                        string redHex = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Red);

                        foreach (System.Web.UI.WebControls.TableCell cell in e.Row.Cells)
                        {
                            cell.Style["color"] = redHex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber() + " ", ex);
            }
        }
        protected void gridExceptionList_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // The grid's own update is cancelled and the edit form closed first, so the form
            // closes even when the permission check below returns. The change is written through
            // DbMethods instead.
            gridExceptionList.CancelEdit();
            e.Cancel = true;

            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
                return;

            try
            {
                string tm_id = e.Keys["idTaskManagementEmployeesOrMachinesMovements"].ToString();
                // The edited row is looked up in the stored table by key; when none matches,
                // nothing is saved and the grid is not refreshed.
                var selectedRows = dtTaskManagementSectorsValidationEdit.Select($"idTaskManagementEmployeesOrMachinesMovements = '{tm_id}'");

                if (selectedRows != null && selectedRows.Length > 0)
                {
                    var row = selectedRows[0];

                    // Update date fields
                    DateTime startDate = UpdateDateTimeField(Convert.ToDateTime(row["startDate"]), "startTime", e);
                    // Each time column keeps the date part of the stored value and takes the new
                    // time only when the edited text differs and parses as a TimeSpan.
                    DateTime endDate = UpdateDateTimeField(Convert.ToDateTime(row["endDate"]), "endTime", e);

                    DateTime extraHours = UpdateDateTimeField(Convert.ToDateTime(row["extraHours"]), "extraHoursTime", e);
                    DateTime breakHours = UpdateDateTimeField(Convert.ToDateTime(row["breakHours"]), "breakHoursTime", e);
                    DateTime driveHours = UpdateDateTimeField(Convert.ToDateTime(row["driveHours"]), "driveHoursTime", e);

                    string observations = row["observations"].ToString();
                    bool approved = Convert.ToBoolean(row["approved"].ToString());

                    // A cleared observations box arrives as null; it becomes an empty string so
                    // the comparison and saved value below work on text.
                    if (e.NewValues["observations"] == null)
                        e.NewValues["observations"] = "";

                    if (e.OldValues["observations"]?.ToString() != e.NewValues["observations"].ToString())
                        observations = e.NewValues["observations"].ToString();

                    if (e.OldValues["approved"].ToString() != e.NewValues["approved"].ToString())
                        approved = Convert.ToBoolean(e.NewValues["approved"]);

                    // Calculate time difference and adjust for extra and break hours
                    TimeSpan timeDifference = endDate - startDate;
                    // Normal hours are the span from start to end minus the extra and break times;
                    // drive hours are saved but never subtracted. For example, 09:00 to 18:00 with
                    // 01:00 extra and 00:30 break gives 7:30.
                    timeDifference = timeDifference.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second));
                    timeDifference = timeDifference.Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));

                    // A negative result, such as extra plus break longer than the shift, is
                    // clamped to zero.
                    if (timeDifference.TotalHours < 0)
                    {
                        timeDifference = new TimeSpan();
                    }

                    // The span is stored as a time of day on a fixed date because the value is a
                    // DateTime; only its hours, minutes and seconds are carried over.
                    DateTime normalHours = new DateTime(2000, 1, 1, timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
                    TimeTrackLogic.Logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsValidation(tm_id, startDate, endDate, normalHours, extraHours, breakHours, driveHours, observations, approved);

                    // Reloads from the database so the grid shows the saved values and the
                    // recalculated normal hours.
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error($"{new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber()} gridExceptionList_RowUpdating: {ex.Message}", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorUpdatingData, "Error");
            }
        }

        /// <summary>
        /// Returns originalDate with its time replaced by the edited value of fieldName, but only
        /// when that value changed and parses as a TimeSpan. For example, a start at 09:00 edited
        /// to "10:15" becomes the same day at 10:15:00. An unchanged or unparseable value returns
        /// the original as is.
        /// </summary>
        private DateTime UpdateDateTimeField(DateTime originalDate, string fieldName, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            if (e.OldValues[fieldName].ToString() != e.NewValues[fieldName].ToString() && TimeSpan.TryParse(e.NewValues[fieldName].ToString(), out var newTimeSpan))
            {
                return new DateTime(originalDate.Year, originalDate.Month, originalDate.Day, newTimeSpan.Hours, newTimeSpan.Minutes, newTimeSpan.Seconds);
            }
            return originalDate;
        }

        #endregion

        #region Events
        protected void ASPxCheckBoxShowApproved_CheckedChanged(object sender, EventArgs e)
        {
            RefreshData();
        }
        protected void ASPxCheckBoxShowAll_CheckedChanged(object sender, EventArgs e)
        {
            RefreshData();
        }
        protected void ImageButtonDelete_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // The server-side delete checks the Delete function again, independent of the buttons
            // hidden in LoadInitialData.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete))
                return;

            TimeTrackLogic.Logic.DbMethods.DeleteTaskManagementEmployeesOrMachinesMovementsById(e.CommandArgument.ToString());//Id

            RefreshData();
        }
        protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
        {
            ApproveOrDelete(true);
        }
        protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
        {
            ApproveOrDelete(false);
        }
        /// <summary>
        /// The flag picks both the required function and the action. Selected ids are handled one
        /// call at a time, and the grid is reloaded once after the loop.
        /// </summary>
        private void ApproveOrDelete(bool delete)
        {
            if (!TimeTrackLogic.Logic.FunctionExists(delete
                ? Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete
                : Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
                return;

            List<object> selectedValues = gridExceptionList.GetSelectedFieldValues("idTaskManagementEmployeesOrMachinesMovements");

            // An empty selection only shows a warning; nothing is changed or reloaded.
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.PleaseSelectAtLeastOneLine, "Warning");
                return;
            }

            //going through each row and deleting or approving
            foreach (object value in selectedValues)
            {
                if (delete)
                {
                    TimeTrackLogic.Logic.DbMethods.DeleteTaskManagementEmployeesOrMachinesMovementsById(value.ToString());//Id
                }
                else
                {
                    TimeTrackLogic.Logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsApproved(value.ToString(), true); //idMovement;
                }
            }
            RefreshData();
        }
        /// <summary>
        /// A change in either date editor reloads the grid and, through RefreshData, saves the new
        /// range to the shared filters.
        /// </summary>
        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        #endregion
    }
}
