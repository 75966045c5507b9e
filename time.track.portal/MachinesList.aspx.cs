/*
 * Lists machines in a DevExpress grid and lets the user create, edit, delete, enable or disable
 * them. LoadInitData stores the machine table in sessionDataTableMachines, and Page_Load rebinds
 * that table on every postback or callback so the grid keeps its rows between requests. Each
 * successful change calls LoadInitData again to refresh both the table and the grid. Delete,
 * disable and enable all call DbMethods.deleteMachine, with flag 0 for the first two and 1 for
 * enable. Results reach client script through the grid's JSProperties.
 */
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.framework;
using time.track.logic;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils;

public partial class TaskManagement_MachinesList : BasePageExtended
{
    #region Language
    /// <summary>
    /// Confirmation texts for the delete prompt, refilled from resources by loadLanguageResources
    /// on every request.
    /// </summary>
    public string delete;
    public string yes;
    public string no;
    #endregion Language

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When ValidateUserAccess returns false the page does nothing else, not even bind the
            // grid.
            if (!this.ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;


            loadLanguageResources();
            // Only the first load audits the view and queries the database. Later requests reuse
            // the session table, and if it is null the grid is left unbound.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Machines", "");
                LoadInitData();

            }
            else if (sessionDataTableMachines != null)
            {
                ASPxGridView1.DataSource = sessionDataTableMachines;
                ASPxGridView1.DataBind();
            }
            // Set on every request for client script; the value ends with the query key and
            // carries no id.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "MachinesDetails.aspx?idMachines=";

        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed so the page still renders.
            time.track.utils.Shared.Log.Error(ex.Message, ex);
        }

    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.TaskManagement, Resx.Machine);
        this.SetActiveMenuItems("ParentTaskManagement", "Machines");

        this.ConfigureGridResources(ASPxGridView1);

        this.PageHeaderLabel.Text = Resx.Machines;
        this.ButtonNew.Text = Resx.New;

        delete = Resx.DeleteQuestion;
        yes = Resx.Confirm;
        no = Resx.Cancel;
    }

    private void LoadInitData()
    {
        // Replaces the session table on each call, so a full reload is how every change on this
        // page becomes visible.
        sessionDataTableMachines = TimeTrackLogic.Logic.DbMethods.getAllMachines();

        //Colocar o text
        sessionDataTableMachines.Columns.Add("activeText", typeof(string));
        // Fills the added display column: a row whose active value prints as "1" gets "Sim", and
        // any other value, DBNull included, gets "Não".
        for (int i = 0; i < sessionDataTableMachines.Rows.Count; i++)
        {
            if (sessionDataTableMachines.Rows[i]["active"].ToString() == "1")
            {
                sessionDataTableMachines.Rows[i]["activeText"] = "Sim";
            }
            else
            {
                sessionDataTableMachines.Rows[i]["activeText"] = "Não";
            }
        }

        ASPxGridView1.DataSource = sessionDataTableMachines;
        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/TaskManagement/MachinesDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from running its own delete. deleteMachine removes the row,
        // and LoadInitData shows the result.
        e.Cancel = true;
        string idMachine = e.Keys["idMachines"].ToString();
        try
        {
            int ret = TimeTrackLogic.Logic.DbMethods.deleteMachine(idMachine, 0);

            // Only a return of exactly 0 counts as success here, while enable and disable accept
            // any value of 0 or more. cpAlertIcon is "s" on success and "e" on error.
            if (ret == 0)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.MachineDeletedSuccessfully;
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }

        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error delete machine: " + idMachine, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }



    protected void ImageButtonEnable_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument is expected as "id;number", so "15;M-03" gives id "15" and number
        // "M-03". With fewer than two parts, arguments[1] throws before the try block.
        string[] arguments = e.CommandArgument.ToString().Split(';');
        string idMachine = arguments[0];
        string numberMachine = arguments[1];

        try
        {
            int ret = TimeTrackLogic.Logic.DbMethods.deleteMachine(idMachine, 1);

            if (ret >= 0)
            {
                // Reloads first, then audits in PT, EN, FR and ES. Each text is the localized
                // "Machine" word, then the number, then the localized "ActiveF" word, recorded
                // under the current user id and "Portal".
                LoadInitData();

                //AUDIT
                string sPt = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "PT") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveF", "PT"));
                string sEn = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "EN") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveF", "EN"));
                string sFr = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "FR") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveF", "FR"));
                string sEs = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "ES") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("ActiveF", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", sPt, sEn, sFr, sEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),"Portal");
                //END AUDIT

            }
            else
            {
                // A negative result is only logged; the user gets no message, unlike on delete.
                time.track.utils.Shared.Log.Error("Error enable Machine " + ret);
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error enable Machine: " + numberMachine, ex);
        }
    }


    /// <summary>
    /// Same flow as the enable handler, with flag 0 and "DisableF" in the audit texts.
    /// </summary>
    protected void ImageButtonDisable_Command(object sender, CommandEventArgs e)
    {
        string[] arguments = e.CommandArgument.ToString().Split(';');
        string idMachine = arguments[0];
        string numberMachine = arguments[1];

        try
        {
            int ret = TimeTrackLogic.Logic.DbMethods.deleteMachine(idMachine, 0);

            if (ret >= 0)
            {
                LoadInitData();

                //AUDIT
                string sPt = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "PT") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("DisableF", "PT"));
                string sEn = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "EN") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("DisableF", "EN"));
                string sFr = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "FR") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("DisableF", "FR"));
                string sEs = string.Format(time.track.logic.Shared.Rm_GetString("Machine", "ES") + " {0} {1}", arguments[1], time.track.logic.Shared.Rm_GetString("DisableF", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", sPt, sEn, sFr, sEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                //END AUDIT

            }
            else
            {
                time.track.utils.Shared.Log.Error("Error disable Machine " + ret);
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error disable Machine: " + numberMachine, ex);
        }
    }
}
