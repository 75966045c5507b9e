/*
 * Maintains the task management units shown in ASPxGridView1, which is bound on every request to
 * the in-memory TaskManagementUnits list. Each insert, edit or delete writes to the database and
 * applies the same change to that list. The grid, rebound straight afterwards, therefore matches
 * the stored data without a reload. Grid operations are cancelled once handled by hand, and Name
 * is checked as a required field when a row is validated.
 */
using DevExpress.Web.Data;


using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using Resources = time.track.resources.Resources;
using Shared = time.track.utils.Shared;

namespace TimeTrack
{
    public partial class TaskManagement_TaskManagementUnitsList : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalTaskManagementUnits, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                    return;

                // Resources and grid settings are applied only on the first GET. The binding below
                // runs on every request so the grid has data for its callbacks.
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Units", "");
                    loadLanguageResources();
                }

                BindGridView();
            }
            catch (Exception ex)
            {
                Shared.Log.Error(ex.Message, ex);
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Units);
            SetActiveMenuItems("ParentTaskManagement", "Units");

            PageHeaderLabel.Text = Resources.Localization.Resx.Units;

            ConfigureGridResources(ASPxGridView1);
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits;
            ASPxGridView1.DataBind();
        }

        #region Events
        protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
        {
            // Only Name is taken from the editor; the object is added to the cached list after the
            // database call.
            var newRow = new TaskManagementUnitDto()
            {
                Name = e.NewValues["Name"].ToString()
            };

            TimeTrackLogic.Logic.Database.AddTaskManagementUnitDto(newRow);
            TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Add(newRow);

            // Cancelling stops the grid from performing its own insert, and CancelEdit closes the
            // new-row form.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();

            BindGridView();
        }
        protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
        {
            // The key is unboxed as a Guid. A key missing from the cached list skips the database
            // call, and the grid is rebound either way.
            var Id = (Guid)e.Keys["IdTaskManagementUnits"];
            var rowToDelete = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == Id);
            if (rowToDelete != null)
            {
                TimeTrackLogic.Logic.Database.DeleteTaskManagementUnitDto(Id);
                TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Remove(rowToDelete);
            }
            e.Cancel = true;
            BindGridView();
        }
        protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            var Id = (Guid)e.Keys["IdTaskManagementUnits"];
            var rowToUpdate = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == Id);
            if (rowToUpdate != null)
            {
                // The cached object is changed in place before the database update, so the rebound
                // grid shows the new name.
                rowToUpdate.Name = e.NewValues["Name"].ToString();

                TimeTrackLogic.Logic.Database.UpdateTaskManagementUnitDto(rowToUpdate);
            }
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            BindGridView();
        }
        protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
        {
            // Name is the only required field, reported with a fixed Portuguese message.
            ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name" }, "Campo obrigatório");
        }
        protected void ASPxButtonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues("IdTaskManagementUnits");

                if (selectedValues.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                    return;
                }

                //going through each row and deleting
                foreach (object value in selectedValues)
                {
                    // Selected key values are parsed back from their string form into Guids; ids
                    // not found in the cached list are skipped without a database call.
                    Guid idToDelete = Guid.Parse(value.ToString());
                    var rowToDelete = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == idToDelete);

                    if (rowToDelete != null)
                    {
                        TimeTrackLogic.Logic.Database.DeleteTaskManagementUnitDto(idToDelete);
                        TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Remove(rowToDelete);
                    }
                }

                // The success alert appears whenever at least one row was selected, even if none
                // of them was found in the list.
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Units), "Success");

                BindGridView();
            }
            catch (Exception ex)
            {
                // Failures are only logged; rows deleted before the failure stay deleted and the
                // grid is not rebound.
                Shared.Log.Error("Error delete! ", ex);
            }
        }
        #endregion
    }
}
