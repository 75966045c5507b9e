/*
 * Shows alert e-mail records for the employees picked in a selection tree within a date range,
 * after a read-permission check. The first load only fills the date editors from the filter dates
 * kept on the employee details. The consult button saves the chosen dates back there, queries the
 * records, merges employee display info into them and keeps the list in session. Every later
 * postback or callback rebinds the grid from that session list, so paging and sorting need no new
 * query.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;
using time.track.logic;
using time.track.logic;
using time.track.logic;
using time.track.framework;

public partial class AlertExportEmails : BasePageExtended
{
    #region ACTION EVENTS

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAlertsRead))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Alerts");

                // For roles with this flag the department picker and its label are hidden, but the
                // consult click still takes its employees from GetSelectedEmployeesByRole.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelDepartamento.Visible = false;
                }

                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(string.Empty, ex);
        }
    }
    #endregion

    #region FUNCTIONS
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.Alerts;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlertExportEmailsList;
        ASPxGridView1.DataBind();
    }
    #endregion

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // The chosen dates are stored back on the employee details, so the next first load of this
        // page starts from them.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // The start is cut to midnight through .Date, while the end date goes through GetEndDay
        // instead of being used as picked.
        AlertExportEmailsList = Database.GetAlertEmailViewModelList(SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, SharedUtils.GetEndDay(ASPxDateEditEndDate.Date));

        // Employee display fields are filled into the same list instance that was just stored in
        // session.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(AlertExportEmailsList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();
    }

    public List<AlertEmailViewModel> AlertExportEmailsList
    {
        get { return GetSessionValue<List<AlertEmailViewModel>>("AlertExportEmailsList"); }
        set { SetSessionValue("AlertExportEmailsList", value); }
    }
}
