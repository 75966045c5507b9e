/*
 * Assigns a schedule (time zone) over a date range to selected employees, groups or visitors on
 * chosen devices, and can push the changes to those devices. Page_Load reads "option" to pick the
 * access right, licence module and menu context. A first request loads devices, schedules, groups
 * and visitors into controls and stored lists, then builds the grid. Later requests rebind from
 * the stored rows. Save validates the inputs, clears overlapping schedule records, writes one new
 * record per selected row and device, and, when sync is requested, sends a user command to each
 * device.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;

/// <summary>
/// Page AssignScheduleToEmployeesGroupsVisitors
/// </summary>
public partial class AssignScheduleToEmployeesGroupsVisitors : BasePageExtended
{
    #region Configurtion

    /// <summary>
    /// Holds the rows bound to ASPxGridView1, read back by BindGridView on every postback and
    /// replaced by RefreshGridView.
    /// </summary>
    public List<GridRowDto> AssignScheduleToEmployeesGroupsVisitorsList
    {
        get => GetSessionValue<List<GridRowDto>>(nameof(AssignScheduleToEmployeesGroupsVisitorsList));
        set => SetSessionValue(nameof(AssignScheduleToEmployeesGroupsVisitorsList), value);
    }

    /// <summary>
    /// Loaded once on the first request. Save resolves the ids chosen in the device list box
    /// against this list.
    /// </summary>
    public List<DeviceWithInbioDto> DeviceWithInbioList
    {
        get => GetSessionValue<List<DeviceWithInbioDto>>(nameof(DeviceWithInbioList));
        set => SetSessionValue(nameof(DeviceWithInbioList), value);
    }

    public List<VisitorDto> VisitorList
    {
        get => GetSessionValue<List<VisitorDto>>(nameof(VisitorList));
        set => SetSessionValue(nameof(VisitorList), value);
    }

    /// <summary>
    /// Cached on the first request for the group view (radio value 1).
    /// </summary>
    public List<GroupDto> GroupList
    {
        get => GetSessionValue<List<GroupDto>>(nameof(GroupList));
        // Written only in LoadInitialData, so groups created while the page is open are not shown.
        set => SetSessionValue(nameof(GroupList), value);
    }

    /// <summary>
    /// Stays "0" without a query value. Anything other than "1" or "2" is treated as access
    /// control.
    /// </summary>
    private string option = "0";

    #endregion

    #region Configurtion

    private void Page_Load(object sender, EventArgs e)
    {
        //Variables
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

        //Access
        var access = option == "1" ? Oids.idFunctionsPortalAccessVisitorsAssignSchedules : (option == "2" ? Oids.idFunctionsPortalAccessSportAssignSchedule : Oids.idFunctionsPortalAccessAccessControlAssignSchedules);
        // A missing licence object counts as the module being disabled for options 1 and 2.
        var validModuleOrSport = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : (option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true);
        // Stops the page before labels or data are set when access is refused.
        if (!ValidateUserAccess(access, validModuleOrSport)) return;

        //LoadLanguageResources
        loadLanguageResources();

        //Configuration
        if (!IsCallback && !IsPostBack)
        {
            //Audit
            AddViewPageAudit("DeviceSynchronization", "");

            //Data
            LoadInitialData();
            // Runs only on the first request, after LoadInitialData has filled the radio list and
            // cached lists.
            RefreshGridView();
        }
        else
        {
            // Reuses the stored rows so the grid handles events against the data it rendered.
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AssignScheduleToEmployeesGroupsVisitorsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// loadLanguageResources
    /// </summary>
    private void loadLanguageResources()
    {
        //Labels
        PageHeaderLabel.Text = Resx.ScheduleAttribs;
        // Picks the breadcrumb parent and active menu entries from the same option mapping as
        // Page_Load.
        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAssignSchedule");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAssignSchedule");
        }
        else
        {
            UpdateBreadcrumbText(Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AssignSchedule");
        }
        ConfigureGridResources(ASPxGridView1);
        ASPxLabelDepartments.Text = Resx.Department + ":";
        ButtonSave.Text = Resx.Save;
        ButtonSaveAndSync.Text = Resx.SaveAndSync;
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelSchedule.Text = Resx.Schedule + ":";
        ASPxCheckBoxWithoutEndDate.Text = Resx.WithouEndDate;
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void LoadInitialData()
    {
        // Both dates default to today, which passes the start-date check in Save.
        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = DateTime.Now;

        DeviceWithInbioList = TimeTrackLogic.Logic.GetDeviceWithInbioDtos();

        // The list box sits inside the drop-down's template, so it is found by its id "listBox"
        // rather than referenced directly.
        var dropList = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        dropList.Items.Clear();
        dropList.DataSource = DeviceWithInbioList;
        dropList.DataBind();

        ASPxComboBoxSchedule.DataSource = TimeTrackLogic.Logic.Database.GetAllTimeZoneDto(true);
        ASPxComboBoxSchedule.DataBind();

        // For visitors or sport, one entry with value 2 replaces the markup items, so only the
        // visitor paths run.
        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            ASPxRadioButtonList.Items.Add(option == "1" ? Resx.Visitors : Resx.Clients, 2);
            ASPxRadioButtonList.SelectedIndex = 0;
        }

        //Data
        GroupList = TimeTrackLogic.Logic.Database.GetAllGroupDto(true);
        VisitorList = TimeTrackLogic.Logic.Database.GetAllVisitorDto(true);
    }

    /// <summary>
    /// RefreshGridView
    /// </summary>
    private void RefreshGridView()
    {
        // Radio values choose the row source: 0 for enabled employees (optionally filtered by
        // department), 1 for groups, and anything else for visitors.
        if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0)
        {
            var data = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

            var selectedDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

            // Without a ticked department, all enabled employees are listed. With one, employees
            // lacking a department are excluded.
            if (selectedDepartments.Count > 0)
            {
                var selectedDepartmentIds = selectedDepartments.Select(d => d.Id).ToHashSet();

                data = data
                    .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                    .ToList();
            }

            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapEmployeesAggregate(data);
        }
        else if (Convert.ToInt32(ASPxRadioButtonList.Value) == 1)
        {
            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapGroups(GroupList);
        }
        else
        {
            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapVisitors(VisitorList);
        }

        BindGridView();
    }

    #endregion

    #region Events

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    /// <summary>
    /// Shared by both save buttons. It checks, in order, the devices, the rows, the dates and the
    /// schedule, and it stops at the first failure with a warning.
    /// </summary>
    private void Save(bool sync)
    {
        var dropList = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // Validar que se haya seleccionado al menos un dispositivo
        if (dropList.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectADevice, "Warning", "");
            return;
        }

        var selectedIds = ASPxGridView1.GetSelectedFieldValues("Id");

        // Validar que se haya seleccionado al menos un registro
        if (selectedIds.Count == 0)
        {
            ShowAlertBox(Resx.PleaseSelectAtLeastOneLine, "Warning", "");
            return;
        }

        // Time of day is dropped so both checks and stored ranges compare whole days.
        var startDate = new DateTime(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month, ASPxDateEditStartDate.Date.Day);
        var endDate = new DateTime(ASPxDateEditEndDate.Date.Year, ASPxDateEditEndDate.Date.Month, ASPxDateEditEndDate.Date.Day);

        // "Without end date" is stored as the chosen end day moved 50 years later. The order check
        // below therefore fails only if the start is over 50 years past the end.
        if (ASPxCheckBoxWithoutEndDate.Checked)
        {
            endDate = endDate.AddYears(50);
        }

        if (startDate > endDate)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Warning", "");
            return;
        }

        // A start day earlier than today is rejected. Today itself is allowed.
        if (startDate.Date < DateTime.Now.Date)
        {
            ShowAlertBox(Resx.StartingDateCannotBePriorThanCurrentDate, "Warning", "");
            return;
        }

        if (ASPxComboBoxSchedule.Value == null)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentType, "Warning", "");
            return;
        }

        // A non-Guid combo value throws here. Save has no catch of its own.
        var idTimeZone = Guid.Parse(ASPxComboBoxSchedule.Value.ToString());
        var entityType = Convert.ToInt32(ASPxRadioButtonList.Value);

        // Maps each selected list-box value to its DeviceWithInbioDto by string id and drops ids
        // not found. The result is passed to SharedUtils.BuildDoorsInbioList, whose items supply
        // IdDevices and DoorsInbio for the loop below.
        var inbioDoorsByDevice = SharedUtils.BuildDoorsInbioList(dropList.SelectedItems.Cast<ListEditItem>().Select(i => i.Value?.ToString() ?? "").Select(id => DeviceWithInbioList.FirstOrDefault(x => x.Id == id)).Where(x => x != null).ToList());

        // Grid ids are parsed as Guids. For each row, overlapping schedules for this time zone are
        // removed first, then one record is added per device.
        foreach (var item in selectedIds)
        {
            var idSelect = Guid.Parse(item.ToString());

            if (entityType == 0)
            {
                // Clears this employee's schedules for the chosen time zone within the chosen date
                // range before any new records are added.
                TimeTrackLogic.Logic.Database.DeleteTimeZoneEmployeeScheduleByEmployeeAndTimeZone(idSelect, idTimeZone, startDate, endDate);
            }
            else if (entityType == 1)
            {
                TimeTrackLogic.Logic.Database.DeleteTimeZoneGroupScheduleByGroupAndTimeZones(idSelect, idTimeZone, startDate, endDate);
            }
            else if (entityType == 2)
            {
                TimeTrackLogic.Logic.Database.DeleteTimeZoneVisitorScheduleByVisitorAndTimeZone(idSelect, idTimeZone, startDate, endDate);
            }

            // Runs once per selected row with the current time. It does not depend on the row.
            TimeTrackLogic.Logic.Database.DeleteGroupAccessScheduleByTimeZone(idTimeZone, DateTime.Now);

            // With no devices resolved, only the deletions above happen for the row.
            foreach (var deviceInbioItem in inbioDoorsByDevice)
            {
                var idDevice = deviceInbioItem.IdDevices;
                var doorsInbio = deviceInbioItem.DoorsInbio;

                if (entityType == 0)
                {
                    // For employees this runs once per device, before the device-specific delete
                    // and the insert.
                    TimeTrackLogic.Logic.Database.DeleteEmployeeAccessScheduleByTimeZone(idSelect);
                    TimeTrackLogic.Logic.Database.DeleteTimeZoneEmployeeScheduleByEmployeeAndDevice(idSelect, idDevice, startDate, endDate, doorsInbio);
                    TimeTrackLogic.Logic.Database.AddTimeZoneEmployeeScheduleDto(new TimeZoneEmployeeScheduleDto
                    {
                        IdTimeZones = idTimeZone,
                        IdEmployees = idSelect,
                        IdDevices = idDevice,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    // Sync looks the employee up in EmployeeList, not only the enabled list. It
                    // skips silently if the employee is not found.
                    if (sync)
                    {
                        var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idSelect);

                        if (employee != null)
                        {
                            TimeTrackLogic.Logic.Core.SendUsersCommand(
                                idDevice,
                                employee.Number,
                                true, true, true, true, true,
                                employee.Employee.DevicePrivilege,
                                doorsInbio,
                                true, true, true, true, true, true, true, true);
                        }
                    }
                }
                else if (entityType == 1)
                {
                    // Group records follow the same delete-then-insert pattern per device and door
                    // set.
                    TimeTrackLogic.Logic.Database.DeleteTimeZoneGroupScheduleByGroupAndDevice(idSelect, idDevice, startDate, endDate, doorsInbio);
                    TimeTrackLogic.Logic.Database.AddTimeZoneGroupScheduleDto(new TimeZoneGroupScheduleDto
                    {
                        IdTimeZones = idTimeZone,
                        IdGroups = idSelect,
                        IdDevices = idDevice,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    // Syncing a group sends one command per employee returned for that group to
                    // the current device.
                    if (sync)
                    {
                        var employees = TimeTrackLogic.Logic.Database.GetEmployeeDtoByGroup(idSelect);

                        if (employees != null)
                        {
                            foreach (var employee in employees)
                            {
                                TimeTrackLogic.Logic.Core.SendUsersCommand(
                                    idDevice,
                                    employee.Number,
                                    true, true, true, true, true,
                                    employee.DevicePrivilege,
                                    doorsInbio,
                                    true, true, true, true, true, true, true, true);
                            }
                        }
                    }
                }
                else if (entityType == 2)
                {
                    // Visitor records use the same per-device delete-then-insert order.
                    TimeTrackLogic.Logic.Database.DeleteTimeZoneVisitorScheduleByVisitorAndDevice(idSelect, idDevice, startDate, endDate, doorsInbio);
                    TimeTrackLogic.Logic.Database.AddTimeZoneVisitorScheduleDto(new TimeZoneVisitorScheduleDto
                    {
                        IdTimeZones = idTimeZone,
                        IdVisitors = idSelect,
                        IdDevices = idDevice,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    if (sync)
                    {
                        // The visitor is found in the list cached on the first request. Visitors
                        // missing from it are not sent.
                        var visitor = VisitorList.FirstOrDefault(x => x.IdVisitors == idSelect);

                        if (visitor != null)
                        {
                            TimeTrackLogic.Logic.Core.SendUsersCommand(
                                idDevice,
                                visitor.Number,
                                true, true, true, true, true,
                                99,
                                doorsInbio,
                                true, true, true, true, true, true, true, true);
                        }
                    }
                }
            }
        }

        // Shown after all rows and devices are processed. An exception earlier leaves any records
        // already written in place.
        ShowAlertBox(Resx.ProcessFinished, "Success", "");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        Save(false);
    }

    /// <summary>
    /// Same validation and writes as ButtonSave, plus a SendUsersCommand for each affected person
    /// per device.
    /// </summary>
    protected void ButtonSaveAndSync_Click(object sender, EventArgs e)
    {
        Save(true);
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    #endregion
}
