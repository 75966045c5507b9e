/*
 * Creates or edits a zone, depending on whether the query string carries idZones. Page_Load sets
 * the labels on every request. Only on the first GET does it check the create or update
 * permission, record the audit and fill the form from GetZone. ButtonSave_Click calls GetZone
 * again, overwrites the zone's fields with the form values, then adds or updates it.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using SharedUtils = time.track.logic.SharedUtils;

/// <summary>A zone's name, hours and state: ZoneList's New opens it empty, its edit link with ?idZones=.</summary>
public partial class ZoneDetails : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelStartHour;
    protected ASPxTimeEdit ASPxTimeEditStartHour;
    protected ASPxLabel ASPxLabelEndHour;
    protected ASPxTimeEdit ASPxTimeEditEndHour;
    protected ASPxCheckBox ASPxCheckBoxActive;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Read permission gates both modes; the create or update check follows below.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalZonesRead)) return;

        UpdateBreadcrumbText(Resx.Settings, Resx.Zones);
        SetActiveMenuItems("ParentSettings", "Zones");
        PageHeaderLabel.Text = Resx.Zones;
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxLabelStartHour.Text = Resx.StartTime + ":";
        ASPxLabelEndHour.Text = Resx.EndTime + ":";
        ASPxCheckBoxActive.Text = Resx.Active;
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;

        // Returning here on postbacks keeps the values the user posted from being overwritten by
        // the stored zone.
        if (IsCallback || IsPostBack) return;

        bool isNew = Request.QueryString["idZones"] == null;
        // An idZones that is present but invalid, e.g. ?idZones=abc, still counts as an edit and
        // needs the update permission.
        if (!TimeTrackLogic.Logic.FunctionExists(isNew ? Oids.idFunctionstimetrackPortalZonesCreate : Oids.idFunctionstimetrackPortalZonesUpdate))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        AddViewPageAudit("Zones", "");

        ZoneDto zone = GetZone();
        // A null zone means GetZone has already shown its alert.
        if (zone == null) return;
        ASPxTextBoxName.Text = zone.Name;
        ASPxTimeEditStartHour.DateTime = zone.StartHour;
        ASPxTimeEditEndHour.DateTime = zone.EndHour;
        ASPxCheckBoxActive.Checked = zone.Active;
    }

    /// <summary>A new zone (active, all day) without ?idZones=, else the zone it names; an unknown id is refused.</summary>
    private ZoneDto GetZone()
    {
        // A new zone starts active, from SharedUtils.GetMinimunDate() to GetMinimunDateEndDay().
        if (Request.QueryString["idZones"] == null)
            return new ZoneDto { Active = true, StartHour = SharedUtils.GetMinimunDate(), EndHour = SharedUtils.GetMinimunDateEndDay() };
        // Both a string that does not parse as a Guid and an unknown id give null.
        ZoneDto zone = Guid.TryParse(Request.QueryString["idZones"], out Guid idZones) ? TimeTrackLogic.Logic.Database.GetZoneDto(idZones) : null;
        if (zone == null)
            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ZoneList.aspx");
        return zone;
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        // The mode is taken again from the query string, the same test Page_Load used.
        bool isNew = Request.QueryString["idZones"] == null;
        // On an edit, the stored zone is reloaded so that only the four form fields change and its
        // other values are kept.
        ZoneDto zone = GetZone();
        if (zone == null) return;
        zone.Name = ASPxTextBoxName.Text;
        zone.StartHour = ASPxTimeEditStartHour.DateTime;
        zone.EndHour = ASPxTimeEditEndHour.DateTime;
        zone.Active = ASPxCheckBoxActive.Checked;

        // The mode picks AddZoneDto or UpdateZoneDto; either one returning false ends in the error
        // alert.
        if (isNew ? TimeTrackLogic.Logic.Database.AddZoneDto(zone) : TimeTrackLogic.Logic.Database.UpdateZoneDto(zone))
            ShowAlertBox(Resx.DataSavedSuccessfully, "Success", "ZoneList.aspx");
        else
            ShowAlertBox(Resx.ErrorSavingToDatabase, "Error");
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Zones/ZoneList.aspx");
    }
}
