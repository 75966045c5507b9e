/*
 * Shows the enabled, non-system monthly plan profiles in a grid and lets the user open the edit
 * panel for a new or existing profile, or delete one. The grid is rebound on every request, so
 * postbacks and callbacks see the current cached list. The panel is opened by a client script, and
 * IdProfile tells it which profile to load.
 */
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;
using static time.track.utils.Shared;

public partial class PanelEditMonthPlane : BasePageExtended
{
    /// <summary>
    /// Localized confirmation texts, refilled on each load.
    /// </summary>
    public string delete, yes, no;
    protected string textMoviments = "Escalas Mensais";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalScalesRead)) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MonthlyPlan");
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalScalesUpdate, Oids.idFunctionstimetrackPortalScalesUpdate);
        ButtonNew.Text = Resources.Localization.Resx.New;
        delete = Resources.Localization.Resx.DeleteQuestion;
        yes = Resources.Localization.Resx.Confirm;
        no = Resources.Localization.Resx.Cancel;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ProfileEnabledWithoutSystemList;
        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // "-1" marks a new profile for the panel.
        IdProfile = "-1";
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
    }

    protected void ImageEditProfile_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        IdProfile = e.CommandArgument.ToString();
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
    }

    protected void ImageDeletePlane_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Only the first ';'-separated field, the profile Guid, is used; a malformed Guid throws
        // and is only logged.
        var args = e.CommandArgument.ToString().Split(';');
        try
        {
            var idProfile = new Guid(args[0]);
            var profile = TimeTrackLogic.Logic.EmployeeDetails.ProfileList.FirstOrDefault(x => x.IdProfile == idProfile);
            if (profile == null) return;

            // Both cached lists are pruned only after the database delete succeeds; a false result
            // is reported as the profile being in use.
            if (TimeTrackLogic.Logic.Database.DeleteProfileDto(profile.IdProfile))
            {
                TimeTrackLogic.Logic.EmployeeDetails.ProfileList.Remove(profile);
                TimeTrackLogic.Logic.AuxiliarTables.Profiles.RemoveAll(x => x.IdProfile == profile.IdProfile);
                RefreshEmployeesDepartmentsData(true, false);

                BindGridView();
            }
            else ShowAlertBox(Resources.Localization.Resx.TheMonthlyWorkScheduleCannotBeEliminatedBecauseItIsBeingUsed, "Error", "");
        }
        catch (Exception ex)
        {
            Log.Error($"Error delete scale: {args[0]}", ex);
        }
    }

    protected void ASPxButtonRefreshProfile_Click(object sender, EventArgs e)
    {
        BindGridView();
    }
}
