/*
 * Creates or edits one monthly plan profile: its name, description, code, enabled flag, whether it
 * is available to all departments, and which departments it is linked to. Page_Load checks rights
 * and, on the first request, either loads an existing profile into the form and department tree or
 * starts a new one. ButtonAdd_Click copies the form back into that profile, adds or updates it,
 * then has saveProfileDepartments bring the department links in line with the tree selection. The
 * profile and its current links are kept in session between these steps, so a save depends on
 * Page_Load having run first in the same session.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Web.ASPxTreeList;

public partial class PanelAddMonthScale : BasePageExtended
{
    /// <summary>
    /// Kept in session so the instance built on first load is the one ButtonAdd_Click later fills
    /// and saves.
    /// </summary>
    public ProfileDto Profile
    {
        get { return GetSessionValue<ProfileDto>("Profile"); }
        set { SetSessionValue("Profile", value); }
    }

    /// <summary>
    /// Department links as last read from the database, or an empty list; saveProfileDepartments
    /// diffs the tree selection against it.
    /// </summary>
    public List<ProfileDepartmentDto> ProfileDepartmentList
    {
        get { return GetSessionValue<List<ProfileDepartmentDto>>("ProfileDepartmentList"); }
        set { SetSessionValue("ProfileDepartmentList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
                return;

            LoadLanguageResources();

            // Setup runs only on the first request; on postbacks and callbacks the session values
            // set here are reused and the controls keep their posted values.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MonthlyPlan");

                // IdProfile "-1" means create, any other value means edit. Each mode needs its own
                // function right, checked again on save.
                if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalScalesCreate) && IdProfile == "-1")
                    || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalScalesUpdate) && IdProfile != "-1"))
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // In create mode, and in edit mode when the plan is available to all departments,
                // this stays empty, so every selected department is inserted on save.
                ProfileDepartmentList = new List<ProfileDepartmentDto>();

                // An IdProfile that is neither "-1" nor a valid GUID also falls through to a new
                // profile.
                if (IdProfile != "-1" && IdProfile != null && Guid.TryParse(IdProfile, out Guid idProfile))
                {
                    BindDetails(idProfile);
                }
                else
                {
                    Profile = new ProfileDto { IsNew = true };
                }
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(Guid idProfile)
    {
        // The plan is looked up among all profiles, so a disabled plan opens and saves too.
        Profile = TimeTrackLogic.Logic.EmployeeDetails.ProfileList.Find(x => x.IdProfile == idProfile);

        if (Profile != null)
        {
            ASPxTextBox1.Text = Profile.Name;
            ASPxTextBox2.Text = Profile.Description;
            ASPxTextBox3.Text = Profile.Code;
            ASPxCheckBoxAvailable.Checked = Profile.AvailableToAllDepartments;
            ASPxCheckBoxAtive.Checked = Profile.Enabled;

            // Links are read only when the plan is limited to certain departments.
            if (!ASPxCheckBoxAvailable.Checked)
            {
                ProfileDepartmentList = TimeTrackLogic.Logic.Database.GetProfileDepartmentListDtoByProfile(Profile.IdProfile);
                if (ProfileDepartmentList != null && ProfileDepartmentList.Count > 0)
                {
                    var DDnodes = new List<TreeDto>();
                    Dictionary<Guid, string> departmentNamesById = TimeTrackLogic.Logic.AuxiliarTables.Departments.ToDictionary(d => d.IdDepartment, d => d.Name);
                    // Links to departments missing from AuxiliarTables.Departments are left out of
                    // the preselection but stay in ProfileDepartmentList, so a save deletes them:
                    // three links with one unknown department preselect two nodes, and saving
                    // unchanged removes the third link.
                    DDnodes = ProfileDepartmentList.Where(pd => departmentNamesById.ContainsKey(pd.IdDepartment)).Select(pd => new TreeDto { Id = pd.IdDepartment, Name = departmentNamesById[pd.IdDepartment] }).ToList();
                    this.SelectionTree.SetCustomSelection(DDnodes);
                }
            }
        }
    }

    private void LoadLanguageResources()
    {
        ASPxLabel1.Text = "*" + Resx.Name + ":";
        ASPxLabel2.Text = Resx.Description + ":";
        ASPxLabel3.Text = Resx.Code + ":";

        ASPxCheckBoxAtive.Text = Resx.ActiveM;
        ASPxCheckBoxAvailable.Text = Resx.availableToAllDepartments;

        ASPxLabelDepartamento.Text = Resx.Departments + ":";

        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Rights are checked again because a click arrives by postback and skips the Page_Load
        // check.
        if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalScalesCreate) && IdProfile == "-1")
            || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalScalesUpdate) && IdProfile != "-1"))
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Only an empty name is rejected; a name of spaces passes.
        if (ASPxTextBox1.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }

        Profile.Name = ASPxTextBox1.Text;
        Profile.Description = ASPxTextBox2.Text;
        Profile.Code = ASPxTextBox3.Text;
        Profile.AvailableToAllDepartments = ASPxCheckBoxAvailable.Checked;
        Profile.Enabled = ASPxCheckBoxAtive.Checked;

        // IsNew comes from the session profile built in Page_Load. After an add the form is cleared
        // and a new profile takes its place, so a second save on the same page adds another plan.
        if (Profile.IsNew)
        {
            if (TimeTrackLogic.Logic.Database.AddProfileDto(Profile))
            {
                saveProfileDepartments(Profile.IdProfile);
                // The cached profile lists are updated in place so other pages see the new plan
                // without a reload.
                TimeTrackLogic.Logic.EmployeeDetails.ProfileList.Add(Profile);
                TimeTrackLogic.Logic.AuxiliarTables.Profiles.Add(Profile);
                ASPxTextBox1.Text = "";
                ASPxTextBox2.Text = "";
                ASPxTextBox3.Text = "";
                Profile = new ProfileDto { IsNew = true };
                ProfileDepartmentList = new List<ProfileDepartmentDto>();
                ShowAlertBox(Resx.MonthlyPlanSuccessfullyAdded, "Success", "");
            }
            else
                ShowAlertBox(Resx.ErrorAddingMonthlyPlan, "Error", "");
        }
        else
        {
            if (TimeTrackLogic.Logic.Database.UpdateProfileDto(Profile))
            {
                // Links are saved only after the profile row was written.
                saveProfileDepartments(Profile.IdProfile);

                ShowAlertBox(Resx.MonthlyPlanSuccessfullyChanged, "Success", "PanelEditMonthPlane.aspx");
            }
            else
                ShowAlertBox(Resx.ErrorChangingMonthlyPlan, "Error", "");
        }
    }
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Schedules/PanelEditMonthPlane.aspx");
    }

    protected void ASPxCheckBoxAvailable_CheckedChanged(object sender, EventArgs e)
    {
        // This only enables or disables the tree; saveProfileDepartments still reads whatever
        // nodes are selected, whatever this box says.
        SelectionTree.DdNodes.Enabled = !ASPxCheckBoxAvailable.Checked;
    }

    private void saveProfileDepartments(Guid idProfile)
    {
        // Each node key must parse as a GUID; otherwise the Guid constructor throws and the save
        // stops after the profile row is already written.
        List<Guid> selectedDepartmentIds = this.SelectionTree.TreeDeps
            .GetSelectedNodes()
            .Select(node => new Guid(node.Key))
            .ToList();
        // This is a diff against the links loaded at bind time and reloaded after each save. Only
        // departments not already linked are inserted, so saving twice with the same selection
        // adds no duplicates.
        List<Guid> newProfiles = selectedDepartmentIds
    .Where(id => !ProfileDepartmentList.Any(binding => binding.IdDepartment == id))
    .ToList();

        // Links that exist but are no longer selected. With stored links {A, B} and selection {B,
        // C}, C is inserted and the link row for A is deleted by its IdProfileDepartments.
        List<ProfileDepartmentDto> removedStages = ProfileDepartmentList
            .Where(db => !selectedDepartmentIds.Contains(db.IdDepartment))
            .ToList();

        foreach (var stage in newProfiles)
        {
            TimeTrackLogic.Logic.Database.AddProfileDepartmentDto(new ProfileDepartmentDto { IdDepartment = stage, IdProfile = idProfile });
        }

        foreach (var removedStage in removedStages)
        {
            TimeTrackLogic.Logic.Database.DeleteProfileDepartmentDto(removedStage.IdProfileDepartments);
        }
        // Reloaded so the next save on this page diffs against what the database now holds.
        ProfileDepartmentList = TimeTrackLogic.Logic.Database.GetProfileDepartmentListDtoByProfile(idProfile);

        RefreshEmployeesDepartmentsData(true);
    }
}
