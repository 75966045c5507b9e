/*
 * Lets a user pick employees and a date range, fetches their movements, turns them into view
 * models enriched with employee display details, and shows them in a grid. The resulting list
 * lives in session. Every postback or callback after the first load rebinds the grid from it
 * instead of querying again. A fresh load records a page-view audit and pre-fills the dates from
 * the employee filters, and the Consult button replaces the stored list and rebinds.
 */
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;

public class AccessMovements : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;



    /// <summary>
    /// Only the Consult handler assigns this list, and each query replaces the previous list rather
    /// than adding to it.
    /// </summary>
    public List<MovementsViewModel> AccessMovementsList
    {
        get { return GetSessionValue<List<MovementsViewModel>>("AccessMovementsList"); }
        set { SetSessionValue("AccessMovementsList", value); }
    }


    private void Page_Load(object sender, EventArgs e)
    {

        // When the access check fails, the whole request stops, including resource loading and
        // binding.
        if (!ValidateUserAccess()) { return; }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccessMovements", "");
             InitData();
        }
        else
        {
            // Postbacks and callbacks rebuild the grid from the session list, so its rows survive
            // between requests without a new database query.
            BindGridView();
        }

    }

    void loadLanguageResources()
    {

        this.UpdateBreadcrumbText(Resx.Time, Resx.Movements);
        this.SetActiveMenuItems("ParentEmployees", "AccessMovements");

        ConfigureGridResources(this.ASPxGridView1, null, Oids.idFunctionstimetrackPortalMovimentsDelete);

        this.PageHeaderLabel.Text = Resx.Movements;
        this.ASPxLabelEmployees.Text = Resx.Employees + ":";
        this.ASPxLabelStartDate.Text = Resx.StartDate + ":";
        this.ASPxLabelEndDate.Text = Resx.EndDate + ":";
        this.ASPxButtonConsult.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        // Each lookup column is found by field name and skipped if absent. Its combo source is
        // assigned before DataBind so the Device, IdUser, MovimentType and IdMovimentsDirection
        // values can be matched when the rows bind.
        var deviceaAssetColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "Device");
        if (deviceaAssetColumn != null)
            deviceaAssetColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Devices;

        var userAssetColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdUser");
        if (userAssetColumn != null)
            userAssetColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Users;

        var movimentTypeColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "MovimentType");
        if (movimentTypeColumn != null)
            movimentTypeColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentTypes;

        var movimentDirectionColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdMovimentsDirection");
        if (movimentDirectionColumn != null)
            movimentDirectionColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentDirections;



        this.ASPxGridView1.DataSource = AccessMovementsList;
        this.ASPxGridView1.DataBind();
    }


    private void GetTable()
    {
    }

    private void InitData()
    {
        // When the role's OnlyIsDataBool flag is set, the employee tree, its node dropdown and the
        // employees label are hidden, and the tree is also disabled.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.ASPxLabelEmployees.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }


    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Equal dates pass. Only a start later than the end is rejected, and then no query runs.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date) { ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error"); return; }

        List<Guid> listEmployeesIds = SelectionTree.GetSelectedEmployees();
        if (listEmployeesIds.Count == 0) { ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Error"); return; }

        // The start is cut to midnight with .Date, while the end date is handed to GetEndDay
        // rather than used as picked.
        var movimentsDtos = TimeTrackLogic.Logic.Database.GetMovementListDto(
        listEmployeesIds,
        ASPxDateEditStartDate.Date.Date,
        SharedUtils.GetEndDay(ASPxDateEditEndDate.Date)
        );

        // Converter para ViewModels
        AccessMovementsList = time.track.utils.ViewModels.ViewModelFactory.CreateMany(movimentsDtos);

        // This runs on the freshly stored list and before binding, so the grid shows the merged
        // employee display fields with the rows.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo<MovementsViewModel>(
        AccessMovementsList,
        TimeTrackLogic.Logic.EmployeeDetails.EmployeeList
        );

        BindGridView();
        GetTable();
    }



}
