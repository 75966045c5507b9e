/*
 * Edits one news item, or creates a new one when the query string has no idNews. On first load
 * Page_Load checks that the user may create or update, fills the type combo, sets both dates to
 * now and, for an existing item, loads it from the database into the form. The save button runs
 * the same permission check again because it arrives on a separate postback, then checks the
 * required fields and adds or updates the item. On success it redirects to the news list.
 */
using System;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.logic;
using time.track.utils;
using static time.track.utils.Shared;
using time.track.logic.Dtos;
using SharedUtils = time.track.logic.SharedUtils;

public partial class NewDetails : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("News", "");

                // The presence of the idNews parameter decides between create and edit, both here
                // and in ButtonAdd_Click.
                bool isNew = Request.QueryString["idNews"] == null;

                // Creating needs the create function and editing needs the update function; a user
                // who has only one of them is sent to their home page for the other mode.
                if ((!Logic.FunctionExists(Oids.idFunctionstimetrackPortalNewsCreate) && isNew) || (!Logic.FunctionExists(Oids.idFunctionstimetrackPortalNewsUpdate) && !isNew))
                {
                    ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // The type combo is bound before BindDetails sets its value, so a stored type can
                // select a matching item.
                ASPxComboBoxType.DataSource = AuxiliarTables.NewTypes;
                ASPxComboBoxType.DataBind();

                // New items default to today for both dates, and BindDetails overwrites them for
                // existing ones.
                ASPxDateEditStart.Date = DateTime.Now;
                ASPxDateEditStop.Date = DateTime.Now;

                if (!isNew)
                {
                    Guid idNews;
                    // A malformed id sends the user back to the list instead of throwing, and a
                    // well-formed id with no matching record does the same with a not-found
                    // message.
                    if (Guid.TryParse(Request.QueryString["idNews"], out idNews))
                    {
                        NewDto newDto = Database.GetNewDto(idNews);

                        if (newDto == null)
                        {
                            ShowAlertBox(Resx.New + " " + Resx.NotFoundF, "Warning", "NewList.aspx");
                            return;
                        }
                        BindDetails(newDto);
                    }
                    else
                    {
                        ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "NewList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception during load is logged and the page renders with whatever was set up
            // before it.
            Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(NewDto newDto)
    {
        ASPxTextBoxName.Text = newDto.Name;

        DemoHtmlEditor.Html = newDto.Description;

        ASPxDateEditStart.Date = newDto.Start;
        ASPxDateEditStop.Date = newDto.Stop;
        ASPxComboBoxType.Value = newDto.IdNewsType;
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Messages, time.track.resources.Resources.Localization.Resx.News);
        SetActiveMenuItems("ParentMessages", "News");

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.News;
        ASPxLabel1.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelType.Text = time.track.resources.Resources.Localization.Resx.Type + ":";
        ASPxLabel4.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Back;
        ASPxLabelNewsBody.Text = time.track.resources.Resources.Localization.Resx.NewsBody + ":";
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        bool isNew = Request.QueryString["idNews"] == null;
        if ((!Logic.FunctionExists(Oids.idFunctionstimetrackPortalNewsCreate) && isNew) || (!Logic.FunctionExists(Oids.idFunctionstimetrackPortalNewsUpdate) && !isNew))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Only an exactly empty name is rejected, so a name of spaces passes this check.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        if (ASPxComboBoxType.Value == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentType, "Warning");
            return;
        }

        Guid idNews = SharedUtils.GetGuid(Request.QueryString["idNews"]);

        // An edit starts from the stored record, so fields this form does not show keep their
        // saved values.
        NewDto newDto = isNew ? new NewDto() : TimeTrackLogic.Logic.Database.GetNewDto(idNews);

        newDto.Name = ASPxTextBoxName.Text;
        newDto.Description = DemoHtmlEditor.Html;
        // The start is cut to midnight of the chosen day, and the stop goes through GetEndDay.
        newDto.Start = ASPxDateEditStart.Date.Date;
        newDto.Stop = SharedUtils.GetEndDay(ASPxDateEditStop.Date);
        newDto.IdNewsType = SharedUtils.GetGuid(ASPxComboBoxType.Value);

        bool success;

        // The add or update result picks the success message, which redirects to the list, or the
        // error message, which keeps the user on the form.
        if (isNew)
        {
            success = TimeTrackLogic.Logic.Database.AddNewDto(newDto);
        }
        else
        {
            success = TimeTrackLogic.Logic.Database.UpdateNewDto(newDto);
        }

        if (success)
        {
            if (isNew)
            {
                ShowAlertBox(Resx.NewsAddedSuccessfully, "Success", "NewList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.NewsChangedSuccessfully, "Success", "NewList.aspx");
            }
        }
        else
        {
            if (isNew)
            {
                ShowAlertBox(Resx.ErrorAddingNews, "Error");
            }
            else
            {
                ShowAlertBox(Resx.ErrorWhileChangingNews, "Error");
            }
        }
    }



    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/News/NewList.aspx");
    }
}
