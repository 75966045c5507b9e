/*
 * Reports employee days for a date range in a grid. As on the custom export page, the result list
 * lives in session and is rebound on every postback or callback, and restricted roles skip the
 * employee tree. When consulting, the chosen start and end dates are written to the employee
 * details filters. On the first load the date edits are prefilled from the EmployeeDetails filter
 * dates.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;

public partial class ReportEmployeesDaysClosed : BasePageExtended
{
    #region LOAD

    /// <summary>
    /// Stored in session so the grid can rebind on later requests without querying again.
    /// </summary>
    public List<EmployeesDaysClosedReportViewModel> ReportEmployeesDaysClosedList
    {
        get { return GetSessionValue<List<EmployeesDaysClosedReportViewModel>>("ReportEmployeesDaysClosedList"); }
        set { SetSessionValue("ReportEmployeesDaysClosedList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DaysClosed", "");


            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }


            // Prefills the range from the stored filter dates, which the consult handler updates
            // each time it runs.
            ASPxDateEditStartDate.Date = EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = EmployeeDetails.EndDateFilters;
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.Days + " " + Resx.Validated.ToLower());
        SetActiveMenuItems("ParentEmployees", "DaysClosed");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Days + " " + Resx.Validated.ToLower();
        ASPxLabelDepartamento.Text = Resx.Employees + ":";

        ASPxButton2.Text = Resx.Consult;

    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesDaysClosedList;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region SAVE

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Stores the range before querying, so it is kept even when the result is empty.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        List<Guid> lstGuids = new List<Guid>();

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            lstGuids = EmployeeDetails.IdEmployeeList;
        else
            lstGuids = SelectionTree.GetSelectedEmployees();

        // The dates go through as chosen, with no start-after-end check here, together with the
        // checkbox state.
        ReportEmployeesDaysClosedList = ReportsManager.Employee.GetEmployeesDaysClosedReport(lstGuids, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, ASPxCheckBoxOnlyDaysClosed.Checked);

        // Unlike the custom export page, this does not return, so the grid is rebound with the
        // empty or null list and shows no rows.
        if (ReportEmployeesDaysClosedList == null || ReportEmployeesDaysClosedList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
        }

        BindGridView();
    }

    #endregion
}
