/*
 * Lists enabled employees in a grid, optionally narrowed to the departments selected in the
 * selection tree. ShowContacts builds the list and stores it in the ContactsListEmployees session
 * value. Every postback or callback rebinds from that stored list instead of rebuilding it. The
 * consult button writes an audit entry and then rebuilds the list from the current selection.
 */
using System;
using System.Data;
using time.track.resources.Resources;
using Shared = time.track.utils.Shared;
using Localization = time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using DevExpress.Web;
using time.track.logic;
using System.Linq;
using time.track.utils.Enums;
using System.Collections.Generic;

public partial class ContactsList : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;


    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Kept in session under a fixed key, so the list survives between requests.
    /// </summary>
    public List<EmployeeAggregateDto> ContactsListEmployees { 
        get => GetSessionValue<List<EmployeeAggregateDto>>("ContactsListEmployees");
        set => SetSessionValue("ContactsListEmployees", value);
    }

    #region Events

    private void Page_Load(object sender, EventArgs e)
    {
        // Access requires the contact-list function; without it, nothing is loaded or bound.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalContactList)) { return; }
        
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Contacts", "");

            ShowContacts();

        }
        else
        {
            // Postbacks and callbacks rebind the stored list, so the grid keeps its rows without a
            // new query.
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Localization.Resx.Employees, "");
        SetActiveMenuItems("ParentEmployees", "Contacts");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Localization.Resx.Contacts;
        ASPxLabel3.Text = Localization.Resx.Departments + ":";
        ASPxButtonConsult.Text = Localization.Resx.Consult;
    }

    #endregion

    #region Methods

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ContactsListEmployees;
        ASPxGridView1.DataBind();
    }

    private void ShowContacts()
    {
        // Contacts
        ContactsListEmployees = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;
        
        // With no department selected, every enabled employee is listed. Otherwise only employees
        // whose department is among the selected ids are kept, and employees without a department
        // are left out.
        List<TreeDto> selectedDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

        if (selectedDepartments.Count > 0)
        {
            // The selected ids are put in a set, so each employee's department is checked with a
            // single lookup.
            HashSet<Guid> selectedDepartmentIds = selectedDepartments.Select(d => d.Id).ToHashSet();

            ContactsListEmployees = ContactsListEmployees
                .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                .ToList();
        }

        BindGridView();
    }

    #endregion

    #region ASPxButtons

    /// <summary>
    /// Audits the consult in four languages with the tree text, then rebuilds the list from the
    /// current tree selection.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // ------------  AUDIT --------------
        string textPT = String.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("ContactList", "PT"), SelectionTree.DdNodes.Text);
        string textEN = String.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("ContactList", "EN"), SelectionTree.DdNodes.Text);
        string textFR = String.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("ContactList", "FR"), SelectionTree.DdNodes.Text);
        string textES = String.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("ContactList", "ES"), SelectionTree.DdNodes.Text);
        
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", textPT, textEN, textFR, textES,
            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
        // ------------  AUDIT --------------

        ShowContacts();
    }

    #endregion
}
