/*
 * Backs a page that lists operational requirements, shown under the OperationalSkills texts, in a
 * DevExpress grid with add, rename and delete. Each request checks access for the
 * operational-requirements function and rebinds the grid to the shared
 * AuxiliarTables.OperationalRequirements list. Only the first load records the audit, sets
 * localized text and hides the bulk-delete button when the delete function is absent. Each edit
 * handler updates both the Database store and that list, cancels the grid's own data operation and
 * rebinds, so the page keeps the two in step.
 */
using System;
using System.Linq;
using DevExpress.Web;

using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

using time.track.logic;

public partial class AuxiliaryTables_OperationalRequirements : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A false access result ends the load before any binding. Exceptions are logged and
            // not rethrown.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirements))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("OperationalSkills", "");

                // Text and grid permissions are set only on the first load. The rebind below runs
                // on every request, callbacks included, so editing callbacks find a data source.
                loadLanguageResources();

                // Without the delete function, the bulk-delete button is hidden.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsDelete))
                {
                    this.ASPxButtonDelete.Visible = false;
                }
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.OperationalSkills);
        SetActiveMenuItems("ParentAuxiliaryTables", "OperationalSkills");

        this.PageHeaderLabel.Text = Resx.OperationalSkills;
        // The function ids are passed in update, delete, create order.
        ConfigureGridResources(this.ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.OperationalRequirements;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newEntry = new OperationalRequirementDto()
        {
            Name = e.NewValues["Name"].ToString()
        };

        // The store is written before the list, so if the Database call throws, the list is
        // unchanged.
        Database.AddOperationalRequirementDto(newEntry);
        AuxiliarTables.OperationalRequirements.Add(newEntry);

        // Cancelling keeps the grid from inserting the row itself after it was added by hand.
        // CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id            = (Guid)e.Keys["IdOperationalRequirements"];
        // An unknown id deletes nothing, yet the event is cancelled and the grid rebound as usual.
        var toberemoved    = AuxiliarTables.OperationalRequirements.FirstOrDefault(x => x.IdOperationalRequirements == id);
        if (toberemoved != null)
        {
            Database.DeleteOperationalRequirementDto(id);
            AuxiliarTables.OperationalRequirements.Remove(toberemoved);
        }

        e.Cancel = true;
        BindGridView();
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdOperationalRequirements"];
        var tobeupdated     = AuxiliarTables.OperationalRequirements.FirstOrDefault(x => id == x.IdOperationalRequirements);
        if (tobeupdated != null)
        {
            // tobeupdated is the instance inside the shared list, so the list reflects the new
            // name before the store is written.
            tobeupdated.Name = e.NewValues["Name"].ToString();
            Database.UpdateOperationalRequirementDto(tobeupdated);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { nameof(OperationalRequirementDto.Name) ,  }, "Campo obrigatório");
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Reads the IdOperationalRequirements key of each selected row. An empty selection
            // alerts and stops.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdOperationalRequirements");

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete);
                return;
            }

            // Each selected value is parsed through ToString. Ids already gone from the list are
            // skipped without a message. An exception stops the loop, keeping the earlier
            // deletions, and is only logged.
            foreach (var selectedValue in selectedIds)
            {
                Guid idToDelete = Guid.Parse(selectedValue.ToString());
                var toberemoved = AuxiliarTables.OperationalRequirements.FirstOrDefault(x => x.IdOperationalRequirements == idToDelete);

                if (toberemoved != null)
                {
                    Database.DeleteOperationalRequirementDto(idToDelete);
                    AuxiliarTables.OperationalRequirements.Remove(toberemoved);
                }
            }
            
            // The success text uses Resx.OperationalRequirement while the header uses
            // Resx.OperationalSkills. It is shown whether or not any row matched.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.OperationalRequirement), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
}
