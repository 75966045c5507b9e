/*
 * Lists the employees on a chosen daily plan for a chosen date. The first visit sets the date to
 * now and fills the plan box. The consult button queries the database, stores the result in
 * session and passes it through MergeEmployee, and later postbacks and callbacks rebind the grid
 * from that session list.
 */
using DevExpress.Web;
using SharedUtils = time.track.logic.SharedUtils;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using time.track.utils.ViewModels;

public partial class ShowSchedulesEmployes : BasePageExtended
{
    /// <summary>
    /// Not set until the first consult in the session; each consult replaces it whole.
    /// </summary>
    public List<EmployeViewModel> ShowSchedulesEmployesList
    {
        get { return GetSessionValue<List<EmployeViewModel>>(nameof(ShowSchedulesEmployesList)); }
        set { SetSessionValue(nameof(ShowSchedulesEmployesList), value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //Validar Acesso
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSchedulesEmployees))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ConsultPlanDaily");

            LoadInitialData();
        }
        else
        {
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ShowSchedulesEmployesList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Schedules, time.track.resources.Resources.Localization.Resx.ConsultPlanDaily);
        SetActiveMenuItems("ParentSchedules", "ConsultPlanDaily");

        ConfigureGridResources(ASPxGridView1);

        //Labels
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.ConsultPlanDaily;
        ASPxLabelSchedule.Text = time.track.resources.Resources.Localization.Resx.DailyPlan + ":";
        ASPxLabelDate.Text = time.track.resources.Resources.Localization.Resx.Date + ":";
        ASPxButtonConsult.Text = time.track.resources.Resources.Localization.Resx.Consult;
    }

    private void LoadInitialData()
    {
        ASPxDateEdit.Date = DateTime.Now;
        ASPxComboBoxSchedules.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList;
        ASPxComboBoxSchedules.DataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Without a selected plan the query isn't run, and the grid keeps its previous rows.
        if (ASPxComboBoxSchedules.SelectedItem == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ChooseTime, alertType: "w");
            return;
        }

        // Passes ASPxDateEdit.Date unchanged along with the plan id read from the combo value.
        ShowSchedulesEmployesList = Database.GetEmployeesOnScheduleOnDate(ASPxDateEdit.Date, SharedUtils.GetGuid(ASPxComboBoxSchedules.Value));

        // The merge runs between storing the query result and binding, on the list read back from
        // session.
        this.MergeEmployee(ShowSchedulesEmployesList);

        BindGridView();
    }
}
