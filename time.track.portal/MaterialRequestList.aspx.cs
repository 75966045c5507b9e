/*
 * Lists material requests for the chosen employees and date range, and lets users with approval
 * rights approve, reject or undo approval from each grid row. Pressing Consult runs GetTable,
 * which checks the filters, loads the requests from the database and keeps the resulting view
 * models in session. BindGridView then binds the grid to that session list, and every postback or
 * callback rebinds from it without another query. HtmlRowCreated picks the status icon and action
 * buttons for each row. The row command handlers change a request's status, save it and run
 * GetTable again with the current filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using Newtonsoft.Json.Linq;
using System.Web.UI;
using DevExpress.Web.Data;
using time.track.resources.Resources.Localization;
using System.Data;
using time.track.logic;
using time.track.utils;
using static time.track.utils.Shared;
using DataLayer;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;
using System.ComponentModel.Design;

public partial class MaterialRequestList : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Session-backed list shared across requests: GetTable fills it, BindGridView reads it and
    /// UpdateMaterialRequest looks up rows in it, so the grid and the status commands work on the
    /// last Consult result rather than fresh data.
    /// </summary>
    public List<MaterialRequestViewModel> MaterialRequestViewModel
    {
        get { return GetSessionValue<List<MaterialRequestViewModel>>("MaterialRequestViewModel"); }
        set { SetSessionValue("MaterialRequestViewModel", value); }
    }

    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else, and nothing on the page is set up when it fails.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalMaterialRequisition)) return;

        loadLanguageResources();
        // On the first GET only the filters are prepared and no query runs until Consult is
        // pressed; on postbacks and callbacks the grid is rebound from the session list so its row
        // events and commands find their data.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MaterialRequest", "");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        // Gives client script a redirect prefix that ends in the query parameter name, through the
        // grid's JSProperties.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "MaterialRequestDetails.aspx?idMaterialRequest=";

        UpdateBreadcrumbText(Resx.Employees, Resx.MaterialRequest);
        SetActiveMenuItems("ParentEmployees", "MaterialRequest");

        // Call base method with page-specific permissions
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalMaterialRequisitionUpdate,  null, null, Oids.idFunctionstimetrackPortalMaterialRequisitionApprove);

        PageHeaderLabel.Text = Resx.MaterialRequest;

        ASPxLabel3.Text = Resx.Departments + ":";
        ASPxLabel000.Text = Resx.StartDate + ":";

        ASPxLabel1.Text = Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resx.Consult;
        ASPxButtonNew.Text = Resx.New;
        ASPxLabelFilter.Text = Resx.Filter;

        // Assumes the radio list has at least four items in this order; its selected value is
        // later passed to the database as the status filter.
        ASPxRadioButtonList.Items[0].Text = Resx.All;
        ASPxRadioButtonList.Items[1].Text = Resx.Pending;
        ASPxRadioButtonList.Items[2].Text = Resx.Approved;
        ASPxRadioButtonList.Items[3].Text = Resx.Rejected;
    }

    private void BindGridView()
    {

        // The combo column is looked up by field name, and the lookup is skipped when the column
        // is absent from the markup.
        GridViewDataComboBoxColumn columnComboBoxIdMaterialRequestOptions = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdMaterialRequestOptions");
        if (columnComboBoxIdMaterialRequestOptions != null)
        {
            columnComboBoxIdMaterialRequestOptions.PropertiesComboBox.DataSource = AuxiliarTables.MaterialRequestOptions;
        }


        ASPxGridView1.DataSource = MaterialRequestViewModel;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        // Checks the dates first, so a start date later than the end date stops the query and
        // leaves the session list as it was.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // Users whose role limits them to their own data skip the tree check because their
        // employee list comes from their profile; everyone else must pick at least one tree node.
        if (!Logic.EmployeeDetails.Role.OnlyIsDataBool && SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The chosen dates are kept on the employee details so InitData restores them on the next
        // visit.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        List<Guid> employeeIds = Logic.EmployeeDetails.Role.OnlyIsDataBool ? Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees();

        // The end bound is moved to the last second of the chosen day, so an end date at any time
        // of day becomes 23:59:59 on that day and includes every request made during it.
        var materialRequestDto = Database.GetMaterialRequestListDtoByEmployees(employeeIds, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.Value));

        MaterialRequestViewModel = ViewModelFactory.CreateMany<MaterialRequestDto, MaterialRequestViewModel>(materialRequestDto); ;
        // Display fields for each employee are filled in from the employee list after the DTOs are
        // converted to view models.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo<MaterialRequestViewModel>(MaterialRequestViewModel, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // An empty result still rebinds the grid, so earlier rows are cleared as the info message
        // is shown.
        if (MaterialRequestViewModel.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }
        BindGridView();
    }

    private void InitData()
    {
        ASPxDateEdit1.Date = Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = Logic.EmployeeDetails.EndDateFilters;

        // Own-data users never use the department tree, so it and its label are hidden and
        // disabled.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMaterialRequisitionCreate))
        {
            ASPxButtonNew.Visible = false;
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, footer and group rows carry no status templates, so only data rows go on.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView grid = sender as ASPxGridView;

            System.Web.UI.WebControls.Image imageNotApproved = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
            System.Web.UI.WebControls.Image imageApproved = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
            System.Web.UI.WebControls.Image imagePending = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");


            System.Web.UI.WebControls.ImageButton buttonAprovar = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonAprovar");
            System.Web.UI.WebControls.ImageButton buttonRecusar = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonRecusar");
            System.Web.UI.WebControls.ImageButton ImageButtonDisapprove = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ImageButtonDisapprove");

            // Every icon and button starts hidden, so a status other than 0, 1 or 2 shows none of
            // them.
            imagePending.Visible = false;
            imageNotApproved.Visible = false;
            imageApproved.Visible = false;

            buttonAprovar.Visible = false;
            buttonRecusar.Visible = false;
            ImageButtonDisapprove.Visible = false;


            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            int status = Convert.ToInt32(e.GetValue("Status"));

            // Status 0 shows the pending icon with approve and reject buttons; 1 shows the
            // approved icon with a button that returns the request to pending; 2 shows only the
            // rejected icon.
            if (status == 0)
            {
                imagePending.Visible = true;
                buttonAprovar.Visible = true;
                buttonRecusar.Visible = true;
            }
            else if(status == 1)
            {
                imageApproved.Visible = true;
                ImageButtonDisapprove.Visible = true;
            }
            else if(status == 2)
            {
                imageNotApproved.Visible = true;
            }

        }
        catch (Exception ex)
        {
            // A failure on one row is logged and swallowed so the rest of the grid still renders.
            Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }


    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("MaterialRequestDetails.aspx");
    }


    /// <summary>
    /// Without the approve permission the call returns silently, and an id missing from the session
    /// list also does nothing.
    /// </summary>
    private void UpdateMaterialRequest(Guid id , int status)
    {
        if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMaterialRequisitionApprove)) return;
            var item = MaterialRequestViewModel.FirstOrDefault(x => x.IdMaterialRequest == id);

        if (item != null)
        {
            item.Status = status;

            TimeTrackLogic.Logic.Database.UpdateMaterialRequestDto(item.MaterialRequest);
            // The list is reloaded with the current filters so the row shows its new status; if
            // those filters now fail validation, only an alert is shown.
            GetTable();
        }
    }

    

    /// <summary>
    /// The command argument must hold a GUID, since Guid.Parse throws on anything else; this
    /// handler sets status 1.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 1);
    }

    protected void ButtonRecusar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 2);
    }

    protected void ImageButtonDisapprove_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Status 0 returns an approved request to pending.
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 0);
    }
}
