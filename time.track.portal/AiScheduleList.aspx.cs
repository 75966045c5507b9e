/*
 * Lists the per-employee schedule assignments stored for a date range, and lets the user add rows,
 * change a row's schedule and delete rows. The Consult button saves the chosen dates as filters,
 * queries the database, builds view models and keeps them in session. Every later postback or
 * callback rebinds the grid from that session list. The grid's edit events are cancelled and do
 * their work through the Database calls instead, and the deletes also remove the row from the
 * session list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using static time.track.logic.SharedUtils;
using time.track.utils.ViewModels;

public partial class AiScheduleList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Kept in session so each postback and callback can rebind the grid without querying again;
    /// GetTable replaces it, and the delete handlers remove rows from it.
    /// </summary>
    public List<AiScheduleListViewModel> AiScheduleListViewModel
    {
        get => GetSessionValue<List<AiScheduleListViewModel>>("AiScheduleListViewModel");
        set => SetSessionValue("AiScheduleListViewModel", value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A failed access check ends the load before resources or binding, so the page shows
            // none of its data.
            if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalAiScheduleList, TimeTrackLogic?.fLicence?.ModuleAutomaticScales)) return;
            loadLanguageResources();

            // On the first load the date editors only take the filters stored on EmployeeDetails,
            // and the grid is not bound until Consult or a later postback; every postback or
            // callback rebinds from the session list.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AutomaticScales");
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
                BindGridView();
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the page still renders with whatever was set
            // before the failure.
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.AutomaticScales;
        UpdateBreadcrumbText(Resx.Schedules, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSchedules", "AiScheduleList");
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        // The IdSchedule combo column gets the enabled schedule list on every bind so its stored
        // ids have entries to match against.
        GridViewDataComboBoxColumn idScheduleColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().
            FirstOrDefault(c => ((GridViewDataColumn)c).FieldName == "IdSchedule");

        if (idScheduleColumn != null)
            idScheduleColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList;

        ASPxGridView1.DataSource = AiScheduleListViewModel;

        ASPxGridView1.DataBind();
    }

    public void GetTable()
    {
        // Writing the filters back first means the next first load of the page starts from these
        // dates.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
        // Users whose role has OnlyIsDataBool always query their fixed IdEmployeeList and the tree
        // selection is ignored; the start is cut to its date part and the end goes through
        // GetEndDay.
        AiScheduleListViewModel = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.Database.GetAiSchedulesByEmployee(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
            ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.GetEndDay()));
        // Employee display info from EmployeeList is merged into the rows that were just built.
        AiScheduleListViewModel.MergeEmployeeDisplayInfo(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // The new row's employee is the one of the typed number; its date and schedule are the
        // typed ones, marked manual as a picked schedule is. The grid's own insert is cancelled.
        var aiScheduleDto = new AiScheduleDto
        {
            IdEmployee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.Employee.Number == Convert.ToInt32(e.NewValues["Number"]))?.Employee.IdEmployees ?? Guid.Empty,
            Date = Convert.ToDateTime(e.NewValues["Date"]),
            IdSchedule = e.NewValues["IdSchedule"].GetGuid(),
            IsManual = true
        };
        // If no employee has the typed number, the row is saved with Guid.Empty. The session list
        // is not changed here, so the new row shows only after the next Consult.
        TimeTrackLogic.Logic.Database.AddAiScheduleDto(aiScheduleDto);
        // Cancelling stops the grid from changing its source itself, and CancelEdit closes the
        // edit form before the rebind.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];
        // Only an id found in the session list is deleted; for any other id neither the database
        // nor the list changes.
        var itemToRemove = AiScheduleListViewModel.FirstOrDefault(x => x.AiSchedule.Id == id);
        if (itemToRemove != null)
        {
            TimeTrackLogic.Logic.Database.DeleteAiScheduleDto(id);
            var list = AiScheduleListViewModel;
            list.Remove(itemToRemove);
            AiScheduleListViewModel = list;
        }

        // Cancel stops the grid from changing its source itself. The deleted row is taken out of
        // the session list so the rebind no longer shows it.
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];
        // The schedule object found here is the one held in the session list, so editing it
        // changes what the rebind shows without writing the list back.
        var changingItem = AiScheduleListViewModel.FirstOrDefault(x => x.AiSchedule.Id == id).AiSchedule;
        if (changingItem != null)
        {
            changingItem.IdSchedule = e.NewValues["IdSchedule"].GetGuid();
            changingItem.IsManual = true;
            TimeTrackLogic.Logic.Database.UpdateAiScheduleDto(changingItem);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Only the schedule is required; Number and Date are not checked here.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
        => ValidateRequiredFields((ASPxGridView)sender, e, ["IdSchedule"], "Campo obrigatório");

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Deletes every selected row by its Id, with the same session-list check as the
            // single-row delete.
            var selectedLines = ASPxGridView1.GetSelectedFieldValues(["Id"]);
            if (selectedLines.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            var list = AiScheduleListViewModel;
            var deletedCount = 0;
            foreach (var item in selectedLines)
            {
                // A value that fails to parse throws into the catch below, and rows handled before
                // it are already deleted from the database.
                var idToDelete = Guid.Parse(item.ToString());
                var itemToRemove = list.FirstOrDefault(x => x.AiSchedule.Id == idToDelete);
                if (itemToRemove != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteAiScheduleDto(idToDelete);
                    list.Remove(itemToRemove);
                    deletedCount++;
                }
            }
            // The list was changed in place; assigning it back stores it in session again.
            AiScheduleListViewModel = list;

            // The success message shows only when at least one selected id matched the session
            // list.
            if (deletedCount > 0)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Schedule), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
    }

    /// <summary>
    /// Consult is the only path that queries the database again and replaces the session list.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        => GetTable();
}
