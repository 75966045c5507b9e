/*
 * Backs a page that lists nationalities in a DevExpress grid and lets users add, rename and delete
 * them, gated by function ids from Oids. Each request checks access and rebinds the grid to the
 * shared AuxiliarTables.Nationalities list. Only the first load records the audit, sets localized
 * text and hides the bulk-delete button without delete rights. Each edit handler updates both the
 * Database store and that list, then cancels the grid's own operation and rebinds. The entry whose
 * id is Oids.idNationality is skipped by the bulk delete and hidden from the grid rows.
 */
using System;
using System.Linq;
using DevExpress.Web;

using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

using time.track.logic;

public partial class AuxiliaryTables_Nationalities : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A false access result for the nationalities function id ends the load before any
            // binding. Exceptions are only logged.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalities))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Nationalities", "");

                // Localized text and grid setup run only on the first load. Later postbacks and
                // callbacks skip them but still rebind at the end.
                loadLanguageResources();

                // Without the delete function, the bulk-delete button is hidden. Grid-level delete
                // rights go through ConfigureGridResources instead.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesDelete))
                {
                    this.ASPxButtonDelete.Visible = false;
                }
            }

            // Binding on every request gives the grid its data source when editing callbacks
            // arrive.
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Nationalities);
        SetActiveMenuItems("ParentAuxiliaryTables", "Nationalities");

        this.PageHeaderLabel.Text = Resx.Nationalities;
        // The three function ids are passed in update, delete, create order.
        ConfigureGridResources(this.ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.Nationalities;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newEntry = new NationalityDto()
        {
            Name = e.NewValues["Name"].ToString()
        };

        // The store is written before the list, so a failing Database call leaves the list
        // unchanged.
        Database.AddNationalityDto(newEntry);
        AuxiliarTables.Nationalities.Add(newEntry);
        
        // Cancelling keeps the grid from inserting the already-added row into its data source.
        // CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {

        Guid id            = (Guid)e.Keys["IdNationality"];
        // An unknown id deletes nothing, but the event is still cancelled and the grid rebound.
        var toberemoved    = AuxiliarTables.Nationalities.FirstOrDefault(x => x.IdNationality == id);
        if (toberemoved != null)
        {
            Database.DeleteNationalityDto(id);
            AuxiliarTables.Nationalities.Remove(toberemoved);
        }

        e.Cancel = true;
        BindGridView();
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdNationality"];
        var tobeupdated     = AuxiliarTables.Nationalities.FirstOrDefault(x => id == x.IdNationality);
        if (tobeupdated != null)
        {
            // tobeupdated is the list's own instance, so the list changes before the store call.
            tobeupdated.Name = e.NewValues["Name"].ToString();
            Database.UpdateNationalityDto(tobeupdated);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { nameof(NationalityDto.Name) ,  }, "Campo obrigatório");
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdNationality");

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete);
                return;
            }

            // A selected Oids.idNationality row is skipped without a message, so selecting only
            // that row still ends with the success alert. An exception mid-loop keeps the earlier
            // deletions and is only logged.
            foreach (var selectedValue in selectedIds)
            {
                Guid idToDelete = Guid.Parse(selectedValue.ToString());

                //Nao pode apagar a  nacional
                if (idToDelete != Oids.idNationality)
                {
                    var toberemoved = AuxiliarTables.Nationalities.FirstOrDefault(x => x.IdNationality == idToDelete);

                    if (toberemoved != null)
                    {
                        Database.DeleteNationalityDto(idToDelete);
                        AuxiliarTables.Nationalities.Remove(toberemoved);
                    }
                }
            }
            
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Nationality), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
    /// <summary>
    /// Runs per rendered row. Non-data rows such as headers are left alone.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.GridViewRowType.Data)
            return;

        // KeyValue is turned into text and parsed, so the grid's key must render as a Guid string.
        Guid currentId = Guid.Parse(e.KeyValue.ToString());

        if (currentId != Oids.idNationality)
            return;

        // Only the rendered row is suppressed. The entry stays in AuxiliarTables.Nationalities and
        // in the grid's data.
        e.Row.Style["display"] = "none"; // garante que visualmente n„o aparece
        e.Row.Visible = false;
    }    
}
