/*
 * Maintains the contract list in a DevExpress grid bound to the cached list
 * TimeTrackLogic.Logic.AuxiliarTables.Contracts, where each contract carries only a Name. Inserts,
 * edits and deletes go first to the database and then to the cached list. After that the grid's
 * own data handling is cancelled and the grid is rebound. A separate button deletes every selected
 * row. First-load setup covers auditing, texts and hiding that button for users without the delete
 * function.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class AuxiliaryTables_Contracts : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Returns early when access is refused, leaving the grid unbound for the request.
            if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContracts)) { return; } //Verify User Access

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Contracts");

                loadLanguageResources();

                // Only the multi-row delete button is hidden here; the grid's update, delete and
                // create rights go to ConfigureGridResources.
                if (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsDelete))
			    {
				    this.ASPxButtonDelete.Visible = false;
			    }
            }

            // Bound on every request, callbacks included, since the grid does not keep its
            // DataSource between requests.
            BindGridView();
        }
        catch (Exception ex)
        {
            // Logged only, so the page still renders after an error.
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Contracts);
        SetActiveMenuItems("ParentAuxiliaryTables", "Contracts");

        PageHeaderLabel.Text = Resx.Contracts;

        ConfigureGridResources(ASPxGridView1, time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsUpdate,
                              time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsDelete,
                              time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Contracts;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Only Name is taken from the form, and RowValidating requires it.
        ContractDto contract = new ContractDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        // The database is written first and the cache second, so a throw from AddContractDto
        // leaves the cached list unchanged.
        TimeTrackLogic.Logic.Database.AddContractDto(contract);
        TimeTrackLogic.Logic.AuxiliarTables.Contracts.Add(contract);

        // Cancel keeps the grid from writing to its own data source, because storage is already
        // done; CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid idToDelete = (Guid)e.Keys["IdContract"];

        // The delete happens only when the key is found in the cache; otherwise nothing changes
        // and the grid is just rebound.
        ContractDto contractToDelete = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == idToDelete);

        if (contractToDelete != null)
        {
            TimeTrackLogic.Logic.Database.DeleteContractDto(idToDelete);
            TimeTrackLogic.Logic.AuxiliarTables.Contracts.Remove(contractToDelete);
        }

        e.Cancel = true;

        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid idToEdit = (Guid)e.Keys["IdContract"];

        ContractDto contract = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == idToEdit);

        if (contract != null)
        {
            // Editing the cached instance in place makes the change visible at the next bind.
            contract.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.Database.UpdateContractDto(contract);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Holds one IdContract per selected row; if none is selected, a warning is shown and
            // the method stops.
            List<Object> FieldValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "IdContract" });

            if (FieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Loop a todas as selecções
            foreach (object FieldValue in FieldValues)
            {
                //Convert para guid o ID seleccionado
                Guid idToDelete = Guid.Parse(FieldValue.ToString());

                // Each id is parsed from its string form, and an id missing from the cache is
                // skipped.
                ContractDto contractToDelete = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == idToDelete);

                if (contractToDelete != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteContractDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.Contracts.Remove(contractToDelete);
                }
            }

            // Shown once after the loop, covering all selected rows.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Contracts), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete Contracts! ", ex);
        }
    }
}
