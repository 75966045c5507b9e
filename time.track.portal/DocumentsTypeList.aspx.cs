/*
 * Lists document types in a DevExpress grid and keeps
 * TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes and the database in step. Changes come from
 * inline insert, update and delete, and from a bulk delete of selected rows. The shared list is
 * bound directly on every request. Each handler writes to the database, changes the list, then
 * rebinds instead of letting the grid modify its data source.
 */
using System;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using System.Collections.Generic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.logic;
using time.track.logic.Dtos;

public partial class AuxiliaryTables_DocumentsTypeList : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the request stops before the grid is bound.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesDocumentsTypeList))
            {
                return;
            }
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TypeOfDocuments");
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
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.TypeOfDocuments);
        SetActiveMenuItems("ParentAuxiliaryTables", "TypeOfDocuments");

        PageHeaderLabel.Text = Resx.TypeOfDocuments;
        
        // Called with only the grid, without the create, update or delete function ids.
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var documentType = new DocumentTypeDto
        {
            Name = e.NewValues["Name"].ToString()
        };
        // The database is written first, so the list gains the row only if AddDocumentTypeDto does
        // not throw.
        TimeTrackLogic.Logic.Database.AddDocumentTypeDto(documentType);
        TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.Add(documentType);

        // Cancel stops the grid's own insert; CancelEdit closes the editor before rebinding.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {

        // The key field is "Id" here, the same name the bulk delete passes to
        // GetSelectedFieldValues.
        Guid id = (Guid)e.Keys["Id"];
        var documentType = TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == id);
        // An unknown id changes nothing and shows no message.
        if (documentType != null)
        {
            TimeTrackLogic.Logic.Database.DeleteDocumentTypeDto(id);
            TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.Remove(documentType);
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];
        var documentType = TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == id);
        if (documentType != null)
        {
            // Only Name is copied from the editor values; RowValidating marks it as required.
            documentType.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.Database.UpdateDocumentTypeDto(documentType);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // One Id comes back per selected row, each as an object parsed to a Guid through its
            // string form.
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "Id" });
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            foreach (var item in selectedValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());
                var documentType = TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == idToDelete);
                // Ids no longer in the list are skipped silently.
                if (documentType != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteDocumentTypeDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.DocumentTypes.Remove(documentType);
                }
            }

            // The success alert follows the loop even when no selected id was found.
            ShowAlertBox(Resx.SuccessfullyDeleted, "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            // A failure mid-loop leaves earlier deletions in place and skips the alert and rebind.
            Shared.Log.Error("Error delete DocumentTypes! ", ex);
        }
    }
}
