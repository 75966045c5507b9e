/*
 * Lists cost centers in an editable DevExpress grid and applies inline edits and deletes to the
 * database and to two in-memory cost center lists. Page_Load checks access, sets texts and rebinds
 * on every request. Each handler cancels the grid's own data operation, writes through
 * TimeTrackLogic.Logic.Database, updates the matching list entries, then rebinds.
 */
using DevExpress.Web;
using System;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_CostCenterList : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the request stops before texts are set or the grid is bound.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenter))
            {
                return;
            }
            loadLanguageResources();
            // The audit entry and the New button's visibility are handled only on the first GET.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CostCenters");
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate))
                {
                    ButtonNew.Visible = false;
                }
            }
            BindGridView();
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "CostCenterDetails.aspx?idCostCenter=";
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed so the page still renders.
            Shared.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.CostCenter);
        SetActiveMenuItems("ParentAuxiliaryTables", "CostCenter");

        PageHeaderLabel.Text = Resx.CostCenter;
        ButtonNew.Text = Resx.New;
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate);
    }

    private void BindGridView()
    {
        // The Oids.idCostCenter entry is filtered out, so this grid never shows, edits or deletes
        // it; ToList binds a snapshot.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.Where(x => x.IdCostCenter != Oids.idCostCenter).ToList();
        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/AuxiliaryTables/CostCenterDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting through its own data source; the removal is done
        // by hand below.
        e.Cancel = true;
        Guid id = (Guid)e.Keys["IdCostCenter"];
        var costCenter = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == id);
        if (costCenter != null)
        {
            // Only a true database result removes the entry from both lists; an unknown id returns
            // with no alert and no rebind.
            if (TimeTrackLogic.Logic.Database.DeleteCostCenterDto(costCenter.IdCostCenter))
            {
                TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.Remove(costCenter);
                var auxiliarCostCenter = TimeTrackLogic.Logic.AuxiliarTables.CostCenters.FirstOrDefault(x => x.IdCostCenter == id);
                if (auxiliarCostCenter != null)
                {
                    TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Remove(auxiliarCostCenter);
                }
                // The icon code and message reach client script through JSProperties after the
                // callback.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.CostCentersSuccessfullyChanged;
                BindGridView();
                return;
            }
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.TheCostCenter + " " + costCenter.Name + " " + Resx.NotBeenDeleted;
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdCostCenter"];
        var costCenter = AuxiliarTables.CostCenters.FirstOrDefault(x => x.IdCostCenter == id);
        if (costCenter != null)
        {
            // RowValidating requires Name; a blank Code stays null, while a blank Description
            // becomes an empty string.
            costCenter.Name = e.NewValues["Name"].ToString();
            costCenter.Code = e.NewValues["Code"]?.ToString();
            costCenter.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;

            // The result is ignored, so the EmployeeDetails copy below is synced either way.
            TimeTrackLogic.Logic.Database.UpdateCostCenterDto(costCenter);

            var employeeCostCenter = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == id);
            if (employeeCostCenter != null)
            {
                employeeCostCenter.Name = costCenter.Name;
                employeeCostCenter.Code = costCenter.Code;
                employeeCostCenter.Description = costCenter.Description;
            }
        }
        // Cancel, close the editor and rebind so the grid shows the edited list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Only Name is required; the message is a fixed literal, not a Resx text.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }
}
