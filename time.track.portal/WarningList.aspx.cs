/*
 * Lists warnings in a grid where users can open one for editing, edit its title and publish date
 * inline, or delete it. LoadWarnings picks the warnings visible to the user, stores them in
 * session and binds them; postbacks and callbacks rebind from that session list. Edit, update and
 * delete all apply the same ownership rule: when EmployeesOnlyEditWarningsCreatedByThem is on,
 * non-admins may only change warnings whose IdEmployees is their own. Results reach the browser
 * through JSProperties on the grid, which carry alert and redirect values for the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using DevExpress.Web;

public partial class WarningList : BasePageExtended
{
    /// <summary>
    /// Session copy of the loaded warnings; delete and update look rows up here rather than in the
    /// database.
    /// </summary>
    public List<WarningDto> WarningDtoList
    {
        get => GetSessionValue<List<WarningDto>>("WarningDtoList");
        set => SetSessionValue("WarningDtoList", value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalWarningsRead)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("QuickAnnouncements");
            LoadWarnings();

            // The New button is hidden on first load when the user lacks the create function.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalWarningsCreate))
                ButtonNew.Visible = false;
        }
        else
        {
            BindGridView();
        }

        // Set on every request so the client always has the edit URL prefix, which ends with
        // idWarning= and lacks only the id.
        ASPxGridViewWarnings.JSProperties["cpEditRedirectUrl"] = "WarningDetails.aspx?idWarning=";
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Messages, Resx.QuickAnnouncements);
        SetActiveMenuItems("ParentMessages", "QuickAnnouncements");

        PageHeaderLabel.Text = Resx.QuickAnnouncements;
        ButtonNew.Text = Resx.New;

        ConfigureGridResources(
            ASPxGridViewWarnings,
            Oids.idFunctionstimetrackPortalWarningsUpdate,
            Oids.idFunctionstimetrackPortalWarningsDelete);
    }

    private void BindGridView()
    {
        ASPxGridViewWarnings.DataSource = WarningDtoList;
        ASPxGridViewWarnings.DataBind();
    }

    private void LoadWarnings()
    {
        // With OnlyAppearWarningsCreatedAndSentToEmployee on, non-admins get only their own
        // warnings; in every other case all warnings are loaded.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        WarningDtoList = Database.GetWarningListDtoByEmployee(EmployeeDetails.Employee.IdEmployees);
    else
        WarningDtoList = Database.GetAllWarningDto();

        BindGridView();
    }

    #region Button New
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Warnings/WarningDetails.aspx");
    }
    #endregion

    #region ASPxGridViewWarnings_CustomButtonCallback
    protected void ASPxGridViewWarnings_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        if (e.ButtonID == "processOnServerButtonEdit")
        {
            // The id and the creator are read from the grid row at the clicked visible index.
            var id = SharedUtils.GetGuid(ASPxGridViewWarnings.GetRowValues(e.VisibleIndex, new string[] { "IdWarnings" }));
            var idEmployees = SharedUtils.GetGuid(ASPxGridViewWarnings.GetRowValues(e.VisibleIndex, new string[] { "IdEmployees" }));
            // Example: with the parameter on, a non-admin whose id differs from the row's
            // IdEmployees gets an alert instead of a redirect, while an admin or the creator gets
            // cpRedirectUrl.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.EmployeesOnlyEditWarningsCreatedByThem && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && idEmployees != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees)
            {
                ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode editar avisos que não foram criados por si!";
                ASPxGridViewWarnings.JSProperties["cpAlertType"] = "Warning";
                return;
            }
            ASPxGridViewWarnings.JSProperties["cpRedirectUrl"] = $"WarningDetails.aspx?idWarning={id}";


        }
    }
    #endregion

    #region ASPxGridViewWarnings_RowDeleting
    protected void ASPxGridViewWarnings_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid's own delete; the warning is removed through the database call
        // below instead.
        e.Cancel = true;

        // The key goes through TryParse, so a key that is not a Guid, or a warning missing from
        // the session list, ends the handler with no message.
        if (Guid.TryParse(e.Keys["IdWarnings"].ToString(), out Guid idArticle))
        {
            var warning = WarningDtoList.FirstOrDefault(x => x.IdWarnings == idArticle);
            if (warning != null)
            {
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.EmployeesOnlyEditWarningsCreatedByThem && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && warning.IdEmployees != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees)
                {
                    ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode eliminar avisos que não foram criados por si!";
                    return;
                }
                // Only a successful delete reloads the list from the database; on failure the
                // session list and grid stay unchanged and a warning alert is sent.
                if (TimeTrackLogic.Logic.Database.DeleteWarningDto(idArticle))
                {
                    // Success uses icon value "s"; failures and refusals use "w".
                    ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = Resx.WarningDeletedSuccessfully;
                    LoadWarnings();
                }
                else
                {
                    ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = Resx.ErrorDeletingWarning;
                }
            }
        }
    }

    #endregion

    #region ASPxGridViewWarnings_RowUpdating
    protected void ASPxGridViewWarnings_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Cancelling and closing the editor keep the grid from saving on its own and take it out
        // of edit mode, even when the update is then refused.
        e.Cancel = true;

        ASPxGridViewWarnings.CancelEdit();

        if (Guid.TryParse(e.Keys["IdWarnings"].ToString(), out Guid idArticle))
        {
            var warning = WarningDtoList.FirstOrDefault(x => x.IdWarnings == idArticle);
            if (warning != null)
            {
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.EmployeesOnlyEditWarningsCreatedByThem && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && warning.IdEmployees != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees)
                {
                    ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode editar avisos que não foram criados por si!";
                    return;
                }
                // Only Title and PublishDate are copied onto the session object before it is
                // saved. Title is required by RowValidating, and PublishDate is read with
                // DateTime.Now passed as the fallback.
                warning.Title = e.NewValues["Title"].ToString();
                warning.PublishDate = SharedUtils.GetDateTime(e.NewValues["PublishDate"], DateTime.Now);
                TimeTrackLogic.Logic.Database.UpdateWarningDto(warning);
                // The grid is rebound from the updated session object rather than reloaded from
                // the database.
                BindGridView();
            }
        }
    }
    #endregion

    #region ASPxGridViewWarnings_ValidateRequiredFields
    protected void ASPxGridViewWarnings_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Both edited fields must have values before RowUpdating runs.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Title", "PublishDate" });
    }
    #endregion
}
