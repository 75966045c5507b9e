/*
 * Lists material request options, each with a name and an Enable flag, in a DevExpress grid.
 * Inline insert, update and delete, and a bulk delete of selected rows, are applied to the
 * database and to TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions. The shared list is
 * bound on every request. Handlers write to the database, change the list, cancel the grid's own
 * operation and rebind.
 */
using DevExpress.Web;
using System;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_MaterialRequestOptionsList : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the request stops before the grid is bound.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesMaterialRequestOptionsList))
            {
                return;
            }
            // Audit and texts are set only on the first GET; the binding below runs on every
            // request so callbacks see current data.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MaterialRequest");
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
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.MaterialRequest);
        SetActiveMenuItems("ParentAuxiliaryTables", "MaterialRequestOptions");

        PageHeaderLabel.Text = Resx.MaterialRequest;
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Convert.ToBoolean turns a null Enable value into false and parses "True" or "False"
        // strings.
        var option = new MaterialRequestOptionDto
        {
            Name = e.NewValues["Name"].ToString(),
            Enable = Convert.ToBoolean(e.NewValues["Enable"])
        };
        // The database is written first, so an exception from AddMaterialRequestOptionDto leaves
        // the list unchanged.
        TimeTrackLogic.Logic.Database.AddMaterialRequestOptionDto(option);
        TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.Add(option);

        // Cancel blocks the grid's own insert, and CancelEdit closes the new-row editor before the
        // list is rebound.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {

        Guid id = (Guid)e.Keys["Id"];
        var option = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == id);
        // An unknown id changes nothing and shows no message.
        if (option != null)
        {
            TimeTrackLogic.Logic.Database.DeleteMaterialRequestOptionDto(id);
            TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.Remove(option);
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];
        var option = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == id);
        if (option != null)
        {
            // Both fields are overwritten from the editor, then the whole DTO is saved.
            option.Name = e.NewValues["Name"].ToString();
            option.Enable = Convert.ToBoolean(e.NewValues["Enable"]);

            TimeTrackLogic.Logic.Database.UpdateMaterialRequestOptionDto(option);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Name and Enable are both listed as required; the message is a fixed literal.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name", "Enable" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Each selected row gives one Id object, parsed to a Guid through its string form.
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "Id" });
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            foreach (var item in selectedValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());
                var option = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == idToDelete);
                // Ids no longer in the list are skipped without a message.
                if (option != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteMaterialRequestOptionDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions.Remove(option);
                }
            }

            // The success alert follows the loop even if no selected id was found.
            ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.MaterialRequest), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            // An exception stops the loop; earlier deletions stay, and the alert and rebind are
            // skipped.
            Shared.Log.Error("Error delete EmployeeWorkCity! ", ex);
        }
    }
}
