/*
 * Shows the sectors in a grid with a yes/no column for the active flag, and lets the user switch a
 * sector on or off. The grid's delete, the disable command and the enable command all call
 * UpdateSectorsActiveState, and each success reloads the table through LoadInitData. dtSectors is
 * filled on the first request and bound again on every postback or callback, so the grid events
 * see the same rows. Grid results go back to the browser as JSProperties, while enable and disable
 * write a four-language system audit.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.utils;
using DevExpress.Web;
using System.Web;


public partial class TaskManagement_Sectors : BasePageExtended
{
    #region Page Load & Init
    /// <summary>
    /// These three texts are set on every request by loadLanguageResources, which Page_Load calls
    /// before any click or command handler runs.
    /// </summary>
    public string delete;
    public string yes;
    public string no;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The function id is null, so only the licence module is passed; the null-conditional
            // chain passes null rather than throwing when TimeTrackLogic or fLicence is null.
            if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;
            
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Sectors", "");

                this.LoadInitData();
            }
            else if (dtSectors != null)
            {
                // Postbacks and callbacks reuse the table from an earlier request instead of
                // querying again; when dtSectors is null the grid is left unbound.
                ASPxGridView1.DataSource = dtSectors;
                ASPxGridView1.DataBind();
            }

            // The URL stops at "idSectors=" so a sector id can be appended to it to open that
            // sector's details page.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SectorsDetails.aspx?idSectors=";
        }
        catch (Exception ex)
        {
            // Errors here are only logged, so the page still renders, possibly with an unbound
            // grid.
            time.track.utils.Shared.Log.Error(ex.Message, ex);
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.TaskManagement, time.track.resources.Resources.Localization.Resx.Sectors);
        SetActiveMenuItems("ParentTaskManagement", "Sectors");

        this.ConfigureGridResources(ASPxGridView1);

        this.PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Sectors;
        this.ButtonNew.Text = time.track.resources.Resources.Localization.Resx.New;
        this.delete = time.track.resources.Resources.Localization.Resx.DeleteQuestion;
        this.yes = time.track.resources.Resources.Localization.Resx.Confirm;
        this.no = time.track.resources.Resources.Localization.Resx.Cancel;
    }

    private void LoadInitData()
    {
        dtSectors = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
        // The display column is added to each freshly loaded table, so repeated reloads do not add
        // it twice.
        dtSectors.Columns.Add("activeText", typeof(string));

        // The active flag is compared as the text "True" and anything else, including null, shows
        // as inactive.
        for (int i = 0; i < dtSectors.Rows.Count; i++)
        {
            if (dtSectors.Rows[i]["active"].ToString() == "True")
            {
                dtSectors.Rows[i]["activeText"] = "Sim";
            }
            else
            {
                dtSectors.Rows[i]["activeText"] = "Não";
            }
        }

        // lastNumber takes the "number" of the last row in the order GetSectors returns, or 0 when
        // there are no sectors.
        lastNumber = dtSectors.Rows.Count > 0 ? Convert.ToInt32(dtSectors.Rows[dtSectors.Rows.Count - 1]["number"]) : 0;
        ASPxGridView1.DataSource = dtSectors;
        ASPxGridView1.DataBind();
    }

    #endregion

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // The details page opens without an idSectors parameter, unlike the edit URL.
        Page.Response.Redirect("~/TaskManagement/SectorsDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is always cancelled; deleting a sector only sets it inactive in
        // the database.
        e.Cancel = true;
        // The key is read before the try block, so a missing key is not caught by this handler.
        var idSectors = e.Keys["idSectors"].ToString();
        try
        {
            // Any result of zero or more counts as success, including zero affected rows.
            if (TimeTrackLogic.Logic.DbMethods.UpdateSectorsActiveState(idSectors, false) >= 0)
            {
                // Reloading refreshes dtSectors, which postbacks bind to the grid.
                LoadInitData();
                // The icon code and message travel back with the grid callback; "s" goes with the
                // success text and "e" with both error paths.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.SuccessfullyDeleted;

            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error delete sector: " + idSectors, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.ErrorDeleting;
        }
    }
    protected void ImageButtonEnable_Command(object sender, CommandEventArgs e)
    {
        // The command argument is expected as "id;text"; an argument without a ';' throws when
        // index 1 is read, before the try block runs.
        string[] arguments = e.CommandArgument.ToString().Split(';');
        string idSectors = arguments[0];
        // Only arguments[1] is used in the audit text below; value is used in the catch message.
        string value = arguments[1];

        try
        {
            // As with the grid delete, any result of zero or more counts as success and reloads
            // the table.
            int update = TimeTrackLogic.Logic.DbMethods.UpdateSectorsActiveState(idSectors, true);
            if (update >= 0)
            {
                LoadInitData();

                // The audit line is built in four languages from the same sector text.
                string auditPT = string.Format(time.track.logic.Shared.Rm_GetString("Sector", "PT") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveM", "PT"));
                string auditEN = string.Format(time.track.logic.Shared.Rm_GetString("Sector", "EN") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveM", "EN"));
                string auditFR = string.Format(time.track.logic.Shared.Rm_GetString("Sector", "FR") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveM", "FR"));
                string auditES = string.Format(time.track.logic.Shared.Rm_GetString("Sector", "ES") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveM", "ES"));

                // Enabling and disabling use different audit codes and message keys, so the two
                // actions can be told apart in the audit log.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", auditPT, auditEN, auditFR, auditES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                // A negative result is only logged: the table is not reloaded, no audit is
                // written, and the user gets no message.
                time.track.utils.Shared.Log.Error("Error enable Sector " + update.ToString());
            }
        }
        catch (Exception ex)
        {
            // Failures are logged with the sector text, not the id, and nothing is shown to the
            // user.
            time.track.utils.Shared.Log.Error("Error enable Sector: " + value, ex);
        }
    }
    protected void ImageButtonDisable_Command(object sender, CommandEventArgs e)
    {
        // The argument uses the same "id;text" format as enabling and has the same failure when no
        // ';' is present.
        string[] arguments = e.CommandArgument.ToString().Split(';');
        string idSectors = arguments[0];
        string value = arguments[1];

        try
        {
            int update = TimeTrackLogic.Logic.DbMethods.UpdateSectorsActiveState(idSectors, false);
            if (update >= 0)
            {
                LoadInitData();

                // The disable audit uses the "Sectors" key and the sector text only, with no
                // "ActiveM" word after it.
                string auditPT = string.Format(time.track.logic.Shared.Rm_GetString("Sectors", "PT") + " {0}", value);
                string auditEN = string.Format(time.track.logic.Shared.Rm_GetString("Sectors", "EN") + " {0}", value);
                string auditFR = string.Format(time.track.logic.Shared.Rm_GetString("Sectors", "FR") + " {0}", value);
                string auditES = string.Format(time.track.logic.Shared.Rm_GetString("Sectors", "ES") + " {0}", value);

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", auditPT, auditEN, auditFR, auditES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                // As when enabling, a negative result only leaves a log line.
                time.track.utils.Shared.Log.Error("Error disable Sector " + update.ToString());
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error disable Sector: " + value, ex);
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {

    }
}
