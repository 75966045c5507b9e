/*
 * Backs a page that lists professional categories, held as CareerFunctionDto entries with a name
 * and an optional code, in a DevExpress grid with add, edit and delete. Each request checks
 * access, sets localized text and rebinds the grid to the shared AuxiliarTables.CareerFunctions
 * list. Only the first load records the audit and hides the bulk-delete button when the delete
 * function is absent. Each edit handler updates both the Database store and that list, then
 * cancels the grid's own operation and rebinds.
 */
using System;
using System.Linq;
using DevExpress.Web;

using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

using time.track.logic;

public partial class AuxiliaryTables_ProfessionalCategory : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A false access result for the professional-category function ends the load before
            // text or data are set. Exceptions are only logged.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategory))
                return;

            // Unlike the permission check below, localized text and grid setup run on every
            // request, callbacks included.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ProfessionalCategory", "");
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryDelete))
                {
                    this.ASPxButtonDelete.Visible = false;
                }
            }

            // Rebinding on every request gives the grid's editing callbacks a data source.
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.ProfessionalCategory);
        SetActiveMenuItems("ParentAuxiliaryTables", "ProfessionalCategory");

        this.PageHeaderLabel.Text = Resx.ProfessionalCategory;
        // The function ids are passed in update, delete, create order.
        ConfigureGridResources(this.ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.CareerFunctions;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Code is optional: a null editor value becomes an empty string, so "" is stored rather
        // than null. Name has no such guard.
        var newEntry = new CareerFunctionDto()
        {
            Name = e.NewValues["Name"].ToString(),
            Code = e.NewValues["Code"] == null ? String.Empty : e.NewValues["Code"].ToString()
        };

        // The store is written before the list, so a failing Database call leaves the list
        // unchanged.
        Database.AddCareerFunctionDto(newEntry);
        AuxiliarTables.CareerFunctions.Add(newEntry);

        // Cancelling keeps the grid from inserting a row the page already added. CancelEdit closes
        // the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id            = (Guid)e.Keys["IdCareerFunction"];
        // An id missing from the list deletes nothing, but the event is still cancelled and the
        // grid rebound.
        var toberemoved    = AuxiliarTables.CareerFunctions.FirstOrDefault(x => x.IdCareerFunction == id);
        if (toberemoved != null)
        {
            Database.DeleteCareerFunctionDto(id);
            AuxiliarTables.CareerFunctions.Remove(toberemoved);
        }

        e.Cancel = true;
        BindGridView();
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdCareerFunction"];
        var tobeupdated     = AuxiliarTables.CareerFunctions.FirstOrDefault(x => id == x.IdCareerFunction);
        if (tobeupdated != null)
        {
            // tobeupdated is the list's own instance, so both fields change in the list before the
            // store call. A cleared Code is saved as an empty string.
            tobeupdated.Name = e.NewValues["Name"].ToString();
            tobeupdated.Code = e.NewValues["Code"] == null ? String.Empty : e.NewValues["Code"].ToString();
            Database.UpdateCareerFunctionDto(tobeupdated);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Only Name is required, matching the null guard that Code gets on insert and update.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { nameof(CareerFunctionDto.Name) ,  }, "Campo obrigatório");
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Reads the IdCareerFunction key of each selected row. An empty selection alerts and
            // stops.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdCareerFunction");

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete);
                return;
            }

            // Values are parsed through ToString. Ids no longer in the list are skipped. The
            // success alert follows whether or not any matched. An exception mid-loop keeps the
            // earlier deletions and is only logged.
            foreach (var selectedValue in selectedIds)
            {
                Guid idToDelete = Guid.Parse(selectedValue.ToString());
                var toberemoved = AuxiliarTables.CareerFunctions.FirstOrDefault(x => x.IdCareerFunction == idToDelete);

                if (toberemoved != null)
                {
                    Database.DeleteCareerFunctionDto(idToDelete);
                    AuxiliarTables.CareerFunctions.Remove(toberemoved);
                }
            }
            
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.ProfessionalCategory), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
}
