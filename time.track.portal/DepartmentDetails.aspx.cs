/*
 * Creates or edits a department, including its parent chosen in a SelectionTree. The first request
 * checks access and the create or update permission, chosen by whether idDepartment is in the
 * query string. For an edit it then looks the department up in the cached
 * EmployeeDetails.DepartmentList, not the database, and fills the form. ButtonAdd_Click checks the
 * name and permission, resolves the parent and saves through the database add or update method. On
 * success it copies the change into the cached DepartmentList and AuxiliarTables.Departments and
 * refreshes employee department data, which keeps the caches this page reads from in step with the
 * database.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using DevExpress.Web;

using time.track.logic.Dtos;
using time.track.logic;

using time.track.resources.Resources.Localization;

public partial class DepartmentDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelCode;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxTextBox ASPxTextBoxDescription;
    protected ASPxLabel ASPxLabelCss;
    protected ASPxTextBox ASPxTextBoxCss;
    protected ASPxLabel ASPxLabelDepartment;
    protected SelectionTree SelectionTree;

    /// <summary>
    /// Setup runs only on the first request so postbacks keep what the user typed; exceptions are
    /// logged with their message.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
            {
                return;
            }
            if (!IsCallback && !IsPostBack)
            {
                bool isNew = Request.QueryString["idDepartment"] == null;

                if ((!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDepartmentsCreate) && isNew) ||
                    (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDepartmentsUpdate) && !isNew))
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                loadLanguageResources();

                AddViewPageAudit("Departments", "");


                if (!isNew)
                {
                    Guid idDepartment;
                    if (Guid.TryParse(Request.QueryString["idDepartment"], out idDepartment))
                    {
                        // An id that is not in the cached list yields null, and BindDetails then
                        // leaves the form empty without an alert.
                        DepartmentDto departmentDto = TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == idDepartment);
                        BindDetails(departmentDto);
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "DepartmentList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// The parent label defaults to the AllM resource text and becomes the parent's name only when
    /// IdFather is not the root Oids.idDepartment and that parent is in the cache; for example, a
    /// top-level department whose IdFather equals Oids.idDepartment focuses the root node labelled
    /// with AllM.
    /// </summary>
    private void BindDetails(DepartmentDto departmentDto)
    {
        if (departmentDto != null)
        {
            string depFatherName = time.track.resources.Resources.Localization.Resx.AllM;

            ASPxTextBoxName.Text = departmentDto.Name;
            ASPxTextBoxDescription.Text = departmentDto.Description;
            ASPxTextBoxCode.Text = departmentDto.Code;
            ASPxTextBoxCss.Text = departmentDto.Css;


            if (departmentDto.IdFather != time.track.logic.Oids.idDepartment)
            {
                DepartmentDto depFather = (TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == departmentDto.IdFather));

                if (depFather != null) depFatherName = depFather.Name;
            }

            // The explicit cast requires IdFather to hold a value; if it throws, the catch in
            // Page_Load logs the exception.
            SelectionTree.SetFocusedNode((Guid)departmentDto.IdFather, depFatherName);
        }
    }
    /// <summary>
    /// Sets the breadcrumb, active menu and localized labels; the leading asterisk on the name
    /// label matches the only field ButtonAdd_Click requires.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.Departments);
        SetActiveMenuItems("ParentSettings", "Departments");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Departments;
        ASPxLabelName.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
        ASPxLabelDescription.Text = time.track.resources.Resources.Localization.Resx.Description + ":";
        ASPxLabelCode.Text = time.track.resources.Resources.Localization.Resx.Code + ":";
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ASPxLabelDepartment.Text = time.track.resources.Resources.Localization.Resx.Department + ":";
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }

        bool isNew = Request.QueryString["idDepartment"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDepartmentsCreate) && isNew) ||
            (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDepartmentsUpdate) && !isNew))
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        // A malformed id or a department missing from the cached list leaves departmentDto null,
        // and the save is then refused before any property is assigned.
        Guid idDepartment;
        DepartmentDto departmentDto = isNew ? new DepartmentDto() : (Guid.TryParse(Request.QueryString["idDepartment"], out idDepartment) ? TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == idDepartment) : null);
        if (departmentDto == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "DepartmentList.aspx");
            return;
        }
        // With no focused node the department is placed at the root, Oids.idDepartment.
        TreeDto treeDto = SelectionTree.GetFocusedNode();

        var idFather = treeDto != null ? treeDto.Id : time.track.logic.Oids.idDepartment;

        // Refuses a department as its own parent; for example, editing one department and focusing
        // that same department in the tree stops here with nothing saved.
        if (departmentDto.IdDepartment == idFather)
        {
            ShowAlertBox("Não é possível um departamento ser pai de ele próprio!", "Warning", "");
            return;
        }

        departmentDto.Name = ASPxTextBoxName.Text;
        departmentDto.Description = ASPxTextBoxDescription.Text;
        departmentDto.Code = ASPxTextBoxCode.Text;
        departmentDto.Css = ASPxTextBoxCss.Text;
        departmentDto.IdFather = idFather;

        if (isNew)
        {
            // After a successful insert the same DTO instance goes into both caches, so list pages
            // and later lookups in Page_Load see it without a reload.
            if (TimeTrackLogic.Logic.Database.AddDepartmentDto(departmentDto))
            {
                TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Add(departmentDto);
                TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(departmentDto);

                //Se o departamento foi atribuido a algum colaborador mostra a informação actualizada
                RefreshEmployeesDepartmentsData(false, true);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.DataSavedSuccessfully, "Success", "");

                //Limpa os campos
                ASPxTextBoxName.Text = "";
                // Name, description and code are cleared for the next entry, while the CSS text
                // and focused parent remain; because the URL still has no idDepartment, the next
                // save creates another department.
                ASPxTextBoxDescription.Text = "";
                ASPxTextBoxCode.Text = "";
            }
            else
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddingDepartment, "Error", "");
            }
        }
        else
        {
            if (TimeTrackLogic.Logic.Database.UpdateDepartmentDto(departmentDto))
            {
                // The DTO edited above is the object taken from EmployeeDetails.DepartmentList, so
                // that cache already holds the new values; the matching entry in
                // AuxiliarTables.Departments is copied field by field, and it is skipped if
                // absent.
                DepartmentDto updateDepartmentDto = TimeTrackLogic.Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == departmentDto.IdDepartment);
                if (updateDepartmentDto != null)
                {
                    updateDepartmentDto.Name = departmentDto.Name;
                    updateDepartmentDto.Description = departmentDto.Description;
                    updateDepartmentDto.Code = departmentDto.Code;
                    updateDepartmentDto.Css = departmentDto.Css;
                    updateDepartmentDto.IdFather = departmentDto.IdFather;
                }

                //Se o departamento foi atribuido a algum colaborador mostra a informação actualizada
                RefreshEmployeesDepartmentsData(false, true);
                // An update sends the alert with DepartmentList.aspx as its target, whereas the
                // add path passes an empty target.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.DepartmentsChangedSuccessfully, "Success", "DepartmentList.aspx");

            }
            else
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorChangingDepartment, "Error", "");
            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/DepartmentList.aspx");
    }
}
