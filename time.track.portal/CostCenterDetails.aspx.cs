/*
 * Creates or edits one cost center, chosen by the idCostCenter query string: no value means a new
 * record, otherwise the page edits the matching entry of
 * TimeTrackLogic.Logic.EmployeeDetails.CostCenterList. Page_Load checks the create or update right
 * and fills the form once. ButtonAdd_Click checks the same rights again before validating the
 * name, the parent chosen in SelectionTree and name uniqueness. A successful save goes to the
 * database, then to the two cached cost center lists, and finally refreshes related data.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using time.track.logic;

public partial class AuxiliaryTables_CostCenterDetails : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess()) { return; } //Verify User Access

            if (!IsCallback && !IsPostBack)
            {
                //Is New
                bool isNew = Request.QueryString["idCostCenter"] == null;

                // Create is required for a new record and Update for an existing one; for example,
                // a user with only Create who opens an edit link gets an alert carrying the home
                // URL.
                if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate) &&
                    isNew) ||
                    (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate) &&
                    !isNew))
                {
                    ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                loadLanguageResources();
                AddViewPageAudit("CostCenter");                

                // A valid Guid that is not in the cached list gives a null cost center, and
                // BindDetails then leaves the form empty.
                if (!isNew && Guid.TryParse(Request.QueryString["idCostCenter"], out Guid idCostCenter))
                {
                    CostCenterDto costCenter = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == idCostCenter);
                    BindDetails(costCenter);
                }
                else if (!isNew)
                {
                    // Only a malformed id reaches this branch, which alerts and points to
                    // CostCenterList.aspx.
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "CostCenterList.aspx");
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(CostCenterDto costCenter)
    {
        if (costCenter != null)
        {
            // The tree label defaults to Resx.AllM and is replaced by the parent's name only when
            // the parent is set, is not the root Oids.idCostCenter and is found in the cached
            // list.
            string cost_center_name = Resx.AllM;
            ASPxTextBoxName.Text = costCenter.Name;
            ASPxTextBoxDescription.Text = costCenter.Description;
            ASPxTextBoxCode.Text = costCenter.Code;
            if (costCenter.IdParent != null && costCenter.IdParent != Oids.idCostCenter)
            {
                var cost_center = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == costCenter.IdParent);
                if (cost_center != null)
                {
                    cost_center_name = cost_center.Name;
                }
            }


            // Focuses the tree on the current parent, which ButtonAdd_Click later reads back
            // through GetFocusedNode.
            SelectionTree.SetFocusedNode(costCenter.IdParent.Value, cost_center_name);

        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.CostCenter);
        SetActiveMenuItems("ParentAuxiliaryTables", "CostCenter");

        PageHeaderLabel.Text = Resx.CostCenter;
        // The asterisk marks Name, the only field ButtonAdd_Click requires.
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxLabelDescription.Text = Resx.Description + ":";
        ASPxLabelCode.Text = Resx.Code + ":";
        ButtonSave.Text = Resx.Save;
        ASPxLabelCostCenter.Text = Resx.CostCenter + ":";
        ButtonBack.Text = Resx.Return;
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // CompareTo returns 0 only for an equal string, so this rejects an empty name; a name made
        // only of spaces passes.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        //Is New
        bool isNew = Request.QueryString["idCostCenter"] == null;

        // The rights are checked again because a postback reaches this handler without the
        // first-load check in Page_Load.
        if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate) && isNew) ||
            (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate) && !isNew))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // In edit mode a malformed id or one missing from the cached list leaves costCenter null,
        // and the save is then refused.
        CostCenterDto costCenter = isNew ? new CostCenterDto() :
                Guid.TryParse(Request.QueryString["idCostCenter"], out Guid idCostCenter) ? TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == idCostCenter) : null;
        if (costCenter == null)
        {
            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "CostCenterList.aspx");
            return;
        }

        TreeDto itemTree = SelectionTree.GetFocusedNode();

        // With no focused node, the parent falls back to the root Oids.idCostCenter.
        var idParent = itemTree == null ? Oids.idCostCenter : itemTree.Id ;

        // Stops a cost center from being its own parent.
        if (costCenter.IdCostCenter == idParent)
        {
            ShowAlertBox("Não é possível um centro de custo ser pai de ele próprio!", "Warning");
            return;
        }

        // Names must be unique among the other cost centers. The record's own id is excluded, so
        // saving an edit with its unchanged name passes. The comparison is case-sensitive, so "A"
        // and "a" count as different.
        if (TimeTrackLogic.Logic.AuxiliarTables.CostCenters != null &&
            TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Count > 0 &&
            TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Exists(x => x.Name == ASPxTextBoxName.Text && x.IdCostCenter != costCenter.IdCostCenter)
            )
        {
            ShowAlertBox(Resx.TheNameForThisCostCenterAlreadyExists, "Warning");
            return;
        }

        // In edit mode costCenter is the object held in EmployeeDetails.CostCenterList, so these
        // assignments change that list directly.
        costCenter.Name = ASPxTextBoxName.Text;
        costCenter.Description = ASPxTextBoxDescription.Text;
        costCenter.Code = ASPxTextBoxCode.Text;
        costCenter.IdParent = idParent;

        if (isNew)
        {
            if (TimeTrackLogic.Logic.Database.AddCostCenterDto(costCenter))
            {
                // The new record is added to both cached lists only after the database accepts it.
                TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.Add(costCenter);
                TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Add(costCenter);
                RefreshCostCenterTasksData(false, true);
                ShowAlertBox(Resx.DataSavedSuccessfully, "Success");
                // Fields are cleared for the next entry; the query string still has no id, so the
                // page stays in create mode.
                ASPxTextBoxName.Text = "";
                ASPxTextBoxDescription.Text = "";
                ASPxTextBoxCode.Text = "";
            }
            else
            {
                ShowAlertBox(Resx.ErrorAddingCostCenter, "Error");
            }
        }
        else
        {
            if (TimeTrackLogic.Logic.Database.UpdateCostCenterDto(costCenter))
            {

                // AuxiliarTables.CostCenters is a separate list, so its matching entry gets the
                // new values copied; if it is missing, only the other list changes.
                CostCenterDto costCenterEdit = TimeTrackLogic.Logic.AuxiliarTables.CostCenters.FirstOrDefault(x => x.IdCostCenter == costCenter.IdCostCenter);

                if (costCenterEdit != null)
                {
                    costCenterEdit.Name = costCenter.Name;
                    costCenterEdit.Description = costCenter.Description;
                    costCenterEdit.Code = costCenter.Code;
                    costCenterEdit.IdParent = costCenter.IdParent;
                }

                RefreshCostCenterTasksData(false, true);
                // After an edit the alert passes CostCenterList.aspx, while the create path stays
                // on the page.
                ShowAlertBox(Resx.CostCentersSuccessfullyChanged, "Success", "CostCenterList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.ErrorChangingCostCenter, "Error");
            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Returns to the cost center list without saving.
        Page.Response.Redirect("~/AuxiliaryTables/CostCenterList.aspx");
    }
}
