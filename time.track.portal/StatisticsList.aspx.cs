/*
 * Lists the employees who fall into one statistic category on a chosen day, such as present, late
 * or on vacation, filtered by department. The first request checks access, sets the date editor to
 * today and builds the table; later requests rebind the grid from the list kept in session.
 * GetTable reads the stored statistics for the day and calculates them only when today's are
 * missing. It then picks one semicolon-separated id string by the radio value, and BuildList turns
 * that string into sorted view models. Every filter change and button goes through GetTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.framework;
using Resources = time.track.resources.Resources;
using time.track.utils.ViewModels;
using time.track.logic.Dtos;


/// <summary>
/// Aggregated list of employees days stated.
/// </summary>
public class StatisticsList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonRecalc;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelDepartment;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelDate;
    protected ASPxDateEdit ASPxDateEditDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    public List<StatisticsListViewModel> StatisticsViewModelList
    {
        get { return GetSessionValue<List<StatisticsListViewModel>>("StatisticsViewModelList"); }
        set { SetSessionValue("StatisticsViewModelList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalStatistics))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Statistics");
            //set datetime to now
            ASPxDateEditDate.Date = DateTime.Now;
            // Capping the editor at the end of today keeps future dates from being chosen.
            ASPxDateEditDate.MaxDate = (DateTime.Now).GetEndDay();
            GetTable();

            return;
        }

        // On postbacks and callbacks the grid is rebound from the session list so it keeps its
        // data between requests.
        BindGridView();
    }

    /// <summary>
    /// Loads variable language resources
    /// </summary>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.Localization.Resx.Statistics;

        UpdateBreadcrumbText(Resources.Localization.Resx.Time, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentTime", "Statistics");

        ConfigureGridResources(ASPxGridView1);
    }


    /// <summary>
    /// Binds the gridview with the appropriate data.
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = StatisticsViewModelList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Gets the page's table. First selects the appropriate data from the database according to the filter selected and then adds it to the List.
    /// </summary>
    private void GetTable()
    {
        DateTime selectedDate = ASPxDateEditDate.Date.Date; //get date
        // The list is reset before each build, so any early return binds an empty grid.
        StatisticsViewModelList = new List<StatisticsListViewModel>(); //create list
        StatisticDto StatisticsDto = Database.GetStatisticListDtoByDate(selectedDate);
        // Statistics are calculated on demand only for today; a past date with nothing stored
        // shows an empty grid.
        if (StatisticsDto == null && selectedDate != DateTime.Now.Date)
        {
            BindGridView();
            return;
        }

        if (StatisticsDto == null)
        {
            // After the calculation the data is read again; if it is still missing, the grid is
            // bound empty.
            Core.calcStatistics();
            StatisticsDto = Database.GetStatisticListDtoByDate(selectedDate);

            if (StatisticsDto == null)
            {
                BindGridView();
                return;
            }
        }

        // Radio values 0 to 7 choose the category; any other value adds nothing, and a null value
        // converts to 0 and shows employees in.
        switch (Convert.ToInt32(ASPxRadioButtonList.Value))
        {
            case 0:
                BuildList(StatisticsDto.EmployeesIn);
                break;
            case 1:
                // The late and late-out strings are joined with ';' so that one split in BuildList
                // covers both.
                BuildList(StatisticsDto.EmployeesLate + ";" + StatisticsDto.EmployeesLateOut);
                break;
            case 2:
                BuildList(StatisticsDto.EmployeesFault);
                break;
            case 3:
                BuildList(StatisticsDto.EmployeesOnBreak);
                break;
            case 4:
                BuildList(StatisticsDto.EmployeesVacation);
                break;
            case 5:
                BuildList(StatisticsDto.EmployeesAbsences);
                break;
            case 6:
                BuildList(StatisticsDto.EmployeesExtraHours);
                break;
            case 7:
                BuildList(StatisticsDto.EmployeesOthers);
                break;
        }

        BindGridView();
    }

    private void BuildList(string listEmployees)
    {
        // Department filter
        List<Guid> departmentIds = SelectionTree.GetSelectedDepartments();
        // Empty entries, for example from a trailing ';', and entries that are not GUIDs are
        // skipped, as are ids that are not in EmployeeDetails.EmployeeList; an empty department
        // selection applies no filter.
        string[] idEmployees = listEmployees.Split(';');
        foreach (var item in idEmployees)
        {
            Guid idEmployee;
            if (!string.IsNullOrEmpty(item) && Guid.TryParse(item, out idEmployee))
            {
                EmployeeAggregateDto employee = EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    //filter by department
                    if (departmentIds.Count == 0 || departmentIds.Contains(employee.Department.IdDepartment))
                        StatisticsViewModelList.Add(new StatisticsListViewModel
                        {
                            IdEmployee = idEmployee,
                            Name = employee.Name,
                            DepartmentName = employee.DepartmentName,
                            Number = employee.Number,
                            PhotoUrl =
                            employee.PhotoUrl
                        });
                }
            }
        }
        //order by mecanised number
        StatisticsViewModelList = StatisticsViewModelList.OrderBy(x => x.Number).ToList();
    }

    #region EventHandlers

    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        // Recalculates regardless of the selected date, then rebuilds the table from the fresh
        // data.
        Core.calcStatistics();
        GetTable();
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Each change rebuilds the whole list from scratch through GetTable.
        GetTable();
    }

    protected void ASPxDateEditDate_DateChanged(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    #endregion

}
