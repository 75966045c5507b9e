/*
 * Lists employees in a DevExpress grid and lets users switch an employee between active and
 * inactive. RefreshGridView takes the enabled or disabled list from the logic layer, depending on
 * the inactive-users checkbox. It narrows that list to the departments ticked in the selection
 * tree and caches the result in EmployeeListEmployees, which later postbacks and callbacks rebind
 * without filtering again. The same checkbox decides which row buttons are shown and which
 * direction the enable/disable callback applies. A change is saved at once when CheckApproval
 * passes; otherwise it is stored as a pending approval request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic.Dtos;
using System.Drawing.Imaging;
using time.track.resources.Resources.Localization;
using time.track.logic;
using System.Linq.Expressions;
using time.track.utils.Enums;
using time.track.utils;
using Shared = time.track.utils.Shared;

public partial class EmployeeList : BasePageExtended
{
    #region UI

    /// <summary>
    /// Holds the result of the last RefreshGridView under a fixed session key. BindGridView reads
    /// it on every postback and callback, so it must have been set by an earlier request before
    /// those can show rows.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeeListEmployees
    {
        get { return GetSessionValue<List<EmployeeAggregateDto>>("EmployeeListEmployees"); }
        set { SetSessionValue("EmployeeListEmployees", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Users without the employees-read function stop here, before any resources are loaded or
        // the grid is bound.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesRead))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Employees", "");

            ConfigureButtonVisibility(ASPxButtonNew, "6ed1555a-481d-41e7-aee1-a5eea3c4b135");

            if (TimeTrackLogic.AccessBrand)
            {
                // When AccessBrand is set, the employee number, city and scale columns are hidden;
                // this is done on the first request only.
                ASPxGridView1.Columns["rhEmployeeNumber"].Visible = false;
                ASPxGridView1.Columns["city"].Visible = false;
                ASPxGridView1.Columns["scale"].Visible = false;
            }

            RefreshGridView();
        }
        else
        {
            // Postbacks and callbacks rebind the cached list instead of running the department
            // filter again, so the grid shows what the last Consult or checkbox change produced.
            BindGridView();
        }

        // Set on every request; the value ends in "idEmployee=" so that an employee id can be
        // appended to it to build the details link.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "EmployeeDetails.aspx?idEmployee=";
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resx.Employees,
            Resx.Employees
        );

        SetActiveMenuItems(
            "ParentEmployees",
            "Employees"
        );

        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalEmployeesUpdate);

        PageHeaderLabel.Text = Resx.Employees;
        ASPxLabelDepartment.Text = Resx.Department + ":";
        ASPxButtonNew.Text = Resx.New;
        ASPxCheckBoxDisable.Text = Resx.ShowInactiveUsers;
        ASPxButtonConsult.Text = Resx.Consult;
    }

    #endregion

    #region Grid

    private void BindGridView()
    {
        ASPxGridView1.DataSource = EmployeeListEmployees;
        ASPxGridView1.DataBind();
    }

    private void RefreshGridView()
    {
        // Checked means the inactive view, so the disabled list is loaded; unchecked loads the
        // enabled list.
        EmployeeListEmployees = ASPxCheckBoxDisable.Checked
            ? TimeTrackLogic.Logic.EmployeeDetails.EmployeeDisabledList
            : TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        List<TreeDto> selectedDepartments =
            GetSelectedItems(
                SelectionTree.TreeDeps,
                TreeChildType.Department
            );

        // With no department selected, no filter applies and every employee of the chosen list is
        // shown.
        if (selectedDepartments.Count > 0)
        {
            HashSet<Guid> selectedDepartmentIds = selectedDepartments
                .Select(d => d.Id)
                .ToHashSet();

            // While a filter is active, employees without a department are dropped. Example: with
            // departments A and B selected, employees in A, in C and in no department reduce to
            // those in A.
            EmployeeListEmployees = EmployeeListEmployees
                .Where(x =>
                    x.Department != null &&
                    selectedDepartmentIds.Contains(x.Department.IdDepartment)
                )
                .ToList();
        }

        BindGridView();
    }
    #endregion

    #region Events

    
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeDetails.aspx");
    }

    protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }


    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    #endregion

    #region Buttons

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Buttons are only adjusted for data rows and for users who hold the update function;
            // in every other case the template's default visibility stays.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                !TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalEmployeesUpdate) ||
                e.RowType != GridViewRowType.Data)
            {
                return;
            }

            GridViewDataColumn column = ASPxGridView1?.Columns["EnableDisable"] as GridViewDataColumn;
            if (column == null)
            {
                return;
            }

            // A null checkbox counts as unchecked, so the active view, which shows the disable
            // button, is the fallback.
            bool isDisabledView = ASPxCheckBoxDisable?.Checked ?? false;

            ImageButton enableButton =
                ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, column, "ImageButtonEnable") as ImageButton;

            if (enableButton != null)
            {
                enableButton.Visible = isDisabledView;
            }

            ImageButton disableButton =
                ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, column, "ImageButtonDisable") as ImageButton;

            if (disableButton != null)
            {
                disableButton.Visible = !isDisabledView;
            }
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so an error on one row does not stop the grid
            // from rendering.
            Shared.Log.Error("", ex);
        }
    }

    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        try
        {
            bool isDisabledView = ASPxCheckBoxDisable?.Checked ?? false;

            if (e.ButtonID == "processOnServerCustomButtonEnable")
            {
                // Mirrors HtmlRowPrepared for the command-column buttons: Enable appears only in
                // the inactive view and Disable only in the active view.
                e.Visible = isDisabledView
                    ? DevExpress.Utils.DefaultBoolean.True
                    : DevExpress.Utils.DefaultBoolean.False;
            }
            else if (e.ButtonID == "processOnServerCustomButtonDisable")
            {
                e.Visible = isDisabledView
                    ? DevExpress.Utils.DefaultBoolean.False
                    : DevExpress.Utils.DefaultBoolean.True;
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Erro em CustomButtonInitialize", ex);
        }
    }

    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        // Checked (inactive view) means the clicked button was Enable, so this value is also the
        // new Enable state to apply.
        bool disableButtonEnabled = ASPxCheckBoxDisable.Checked;

        // The row key value must be a Guid; the cast throws for anything else.
        Guid idEmployees =
            (Guid)ASPxGridView1.GetRowValues(e.VisibleIndex, "IdEmployees");

        // The employee is looked up in EmployeeDetails.EmployeeList, not in the cached grid list;
        // an id not found there makes the click do nothing.
        EmployeeAggregateDto employee =
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList
                .FirstOrDefault(x => x.IdEmployees == idEmployees);

        if (employee != null)
        {
            if (CheckApproval(idEmployees))
            {
                // Approved path: the new state is saved at once and the user is told. The shared
                // employee and department data and this grid are then refreshed, so the row leaves
                // the current view.
                employee.Employee.Enable = disableButtonEnabled;

                TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);

                ShowAlertBox(
                    disableButtonEnabled
                        ? Resx.EmployeeSuccessfullyActivated
                        : Resx.EmployeeDisableSuccessfully, "Success");
                
                
                RefreshEmployeesDepartmentsData(true, false);
                RefreshGridView();
            }
            else
            {
                // Pending path: the requested direction is stored as TypeOfApproval, and Enable is
                // set to the opposite of the request, the state the row already shows. An approval
                // and a tracking request are then registered under the "deleteEmployee" key,
                // passing EmployeeDetails.Employee's id.
                employee.Employee.TypeOfApproval = (int)(disableButtonEnabled ? TypeOfApprovals.enable : TypeOfApprovals.delete);
                employee.Employee.Enable = !disableButtonEnabled;
                TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("deleteEmployee", idEmployees,
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployees, true, true);
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployees, "deleteEmployee", idEmployees, true,
                    false,
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            }
        }
    }

    private bool CheckApproval(Guid idEmployees)
    {
        // Returns true at once when AdminApprovalBool is set. Only otherwise does
        // CheckApprovedOrNot run, with the user's AutomaticApproval flag, under the same
        // "deleteEmployee" key for both directions.
        return TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool ||
               TimeTrackLogic.Logic.Core.CheckApprovedOrNot("deleteEmployee", idEmployees,
                   TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployees,
                   TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);
    }

    #endregion
}
