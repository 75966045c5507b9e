/*
 * Lets a user pick employees or visitors in a grid and assign all selected rows to one group.
 * Page_Load reads the "option" query value, which selects the access right, the licence module and
 * the menu context. On the first request it fills the group combo, caches the visitor list and
 * builds the grid rows. Every later postback or callback rebinds the grid from the stored rows
 * without querying again. Changing the radio selection or clicking Consult rebuilds the rows, and
 * Save adds or updates one group link for each selected employee or visitor.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using static time.track.utils.Shared;

/// <summary>
/// Page AssignGroupToEmployeesVisitors
/// </summary>
public partial class AssignGroupToEmployeesVisitors : BasePageExtended
{
    #region Configurtion

    /// <summary>
    /// Holds the rows bound to ASPxGridView1. It is stored through Get/SetSessionValue under the
    /// property's own name. RefreshGridView replaces it, and BindGridView reads it back on
    /// postbacks.
    /// </summary>
    public List<GridRowDto> AssignGroupToEmployeesVisitorsList
    {
        get => GetSessionValue<List<GridRowDto>>(nameof(AssignGroupToEmployeesVisitorsList));
        set => SetSessionValue(nameof(AssignGroupToEmployeesVisitorsList), value);
    }

    /// <summary>
    /// Filled only in LoadInitialData on a first request. The visitor view maps from this copy, so
    /// it does not pick up visitor changes made while the page stays open.
    /// </summary>
    public List<VisitorDto> VisitorList
    {
        get => GetSessionValue<List<VisitorDto>>(nameof(VisitorList));
        set => SetSessionValue(nameof(VisitorList), value);
    }

    /// <summary>
    /// Stays "0" when the query has no "option". Any value other than "1" or "2" is handled as the
    /// access-control variant.
    /// </summary>
    private string option = "0";

    #endregion

    #region Configurtion

    private void Page_Load(object sender, EventArgs e)
    {
        //Variables
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

        //Access
        var access = option == "1" ? Oids.idFunctionsPortalAccessVisitorsAssignGroups : (option == "2" ? Oids.idFunctionsPortalAccessSportAssignGroups : Oids.idFunctionsPortalAccessAccessControlAssignGroups);
        // For visitors (1) or sport (2), a missing licence object counts as the module being
        // disabled. The access-control variant needs no module flag.
        var validModuleOrSport = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : (option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true);
        // Processing stops here when access is refused, so no labels, data or grid are set up.
        if (!ValidateUserAccess(access, validModuleOrSport)) return;

        //LoadLanguageResources
        loadLanguageResources();

        //Configuration
        if (!IsCallback && !IsPostBack)
        {
            //Audit
            AddViewPageAudit("AssignGroups", "");

            //Data
            LoadInitialData();
            // Builds the rows and binds them. The radio list and department tree must already hold
            // their initial state at this point.
            RefreshGridView();
        }
        else
        {
            // Postbacks and callbacks reuse the stored rows. The grid therefore binds the same
            // data it rendered when it handles selection and events.
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AssignGroupToEmployeesVisitorsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// loadLanguageResources
    /// </summary>
    private void loadLanguageResources()
    {
        //Labels
        PageHeaderLabel.Text = Resx.AssignGroups;
        // The same option mapping as Page_Load picks the breadcrumb parent and the highlighted
        // menu entries.
        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAssignGroup");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAssignGroup");
        }
        else
        {
            UpdateBreadcrumbText(Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AssignGroup");
        }
        ConfigureGridResources(ASPxGridView1);
        ASPxLabelDepartments.Text = Resx.Department + ":";
        ButtonSave.Text = Resx.Save;
        ASPxLabelGroup.Text = Resx.Group + ":";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void LoadInitialData()
    {
        ASPxComboBoxGroup.DataSource = TimeTrackLogic.Logic.Database.GetAllGroupDto(true);
        ASPxComboBoxGroup.DataBind();

        // For visitors or sport, the markup items are replaced by one entry with value 2. Only the
        // visitor path of RefreshGridView and Save can then run.
        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            ASPxRadioButtonList.Items.Add(option == "1" ? Resx.Visitors : Resx.Clients, 2);
            ASPxRadioButtonList.SelectedIndex = 0;
        }

        //Data
        VisitorList = TimeTrackLogic.Logic.Database.GetAllVisitorDto(true);
    }

    /// <summary>
    /// RefreshGridView
    /// </summary>
    private void RefreshGridView()
    {
        // Value 0 is the employee view. Any other value maps the cached VisitorList instead.
        if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0)
        {
            var data = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

            var selectedDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

            // With no department ticked, every enabled employee is shown. Once any department is
            // ticked, employees without a department are dropped as well.
            if (selectedDepartments.Count > 0)
            {
                var selectedDepartmentIds = selectedDepartments.Select(d => d.Id).ToHashSet();

                data = data
                    .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                    .ToList();
            }

            AssignGroupToEmployeesVisitorsList = GridRowDto.MapEmployeesAggregate(data);
        }
        else
        {
            AssignGroupToEmployeesVisitorsList = GridRowDto.MapVisitors(VisitorList);
        }

        BindGridView();
    }

    #endregion

    #region Events

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Only Guid values are kept. An empty list triggers the warning below before the group is
        // checked.
        var selectedIds = ASPxGridView1.GetSelectedFieldValues("Id").OfType<Guid>().ToList();

        // Validar que se haya seleccionado al menos un registro
        if (selectedIds.Count == 0)
        {
            ShowAlertBox(Resx.PleaseSelectAtLeastOneUser, "Warning", "");
            return;
        }

        if (ASPxComboBoxGroup.Value == null)
        {
            ShowAlertBox(Resx.YouMustSelectTheGroup, "Warning", "");
            return;
        }

        try
        {
            // A combo value that is not a Guid throws here and is reported by the catch block.
            var idGroup = Guid.Parse(ASPxComboBoxGroup.Value.ToString());

            if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0)
            {
                // Fetches the existing links for all selected employees in one call. Each one is
                // then looked up by employee id.
                var allGroupEmployee = TimeTrackLogic.Logic.Database.GetGroupEmployeeListDto(selectedIds);

                foreach (var item in selectedIds)
                {
                    Guid.TryParse(item.ToString(), out Guid idEmployees);
                    var itemGroupEmployee = allGroupEmployee.FirstOrDefault(x => x.IdEmployees == idEmployees);

                    // Writes happen only for a new or changed link. If the employee is already in
                    // the chosen group, nothing is written. If the employee is in another group,
                    // that row is updated to the chosen one.
                    if (itemGroupEmployee == null || itemGroupEmployee.IdGroups != idGroup)
                    {
                        if (itemGroupEmployee == null)
                        {
                            TimeTrackLogic.Logic.Database.AddGroupEmployeeDto(
                                new GroupEmployeeDto
                                {
                                    IdEmployees = idEmployees,
                                    IdGroups = idGroup
                                });
                        }
                        else
                        {
                            itemGroupEmployee.IdGroups = idGroup;
                            TimeTrackLogic.Logic.Database.UpdateGroupEmployeeDto(itemGroupEmployee);
                        }
                    }
                }
            }

            // The visitor branch repeats the same add-or-update rule against the visitor group
            // links.
            if (Convert.ToInt32(ASPxRadioButtonList.Value) == 2)
            {
                var allGroupVisitor = TimeTrackLogic.Logic.Database.GetGroupVisitorListDto(selectedIds);

                foreach (var item in selectedIds)
                {
                    Guid.TryParse(item.ToString(), out Guid idVisitors);
                    var itemGroupVisitor = allGroupVisitor.FirstOrDefault(x => x.IdVisitors == idVisitors);

                    if (itemGroupVisitor == null || itemGroupVisitor.IdGroups != idGroup)
                    {
                        if (itemGroupVisitor == null)
                        {
                            TimeTrackLogic.Logic.Database.AddGroupVisitorDto(
                                new GroupVisitorDto
                                {
                                    IdVisitors = idVisitors,
                                    IdGroups = idGroup
                                });
                        }
                        else
                        {
                            itemGroupVisitor.IdGroups = idGroup;
                            TimeTrackLogic.Logic.Database.UpdateGroupVisitorDto(itemGroupVisitor);
                        }
                    }
                }
            }

            ShowAlertBox(Resx.GroupSuccessfullyAdded, "Success", "");
        }
        catch (Exception ex)
        {
            // Any failure is logged and reported. Links written before the failure are not undone
            // here.
            Log.Error("", ex);
            ShowAlertBox(Resx.ErrorToChangeTheGroup, "Error", "");
        }
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    #endregion
}
