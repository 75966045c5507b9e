/*
 * Lists the hour-package resume records still awaiting justification for the employees picked in
 * the selection tree, and lets a manager justify or reject them one at a time or in bulk, or edit
 * the employee notes. GetTable loads the records into a list of view models held in session. Every
 * later postback or callback rebinds the grid from that list, so the row events and
 * ProcessHoursPackageResume work on the same objects the grid shows. Each approve or reject path
 * writes records through ProcessHoursPackageResume and then calls GetTable to reload the list from
 * the database and rebind.
 */
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

public partial class PackageHoursToJustificationByEmployee : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton approveButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;

    /// <summary>
    /// Held in session under a fixed key, so it lasts across postbacks of this page. It is null
    /// until GetTable first stores a list.
    /// </summary>
    public List<PackageHoursViewModel> PackageHoursToJustificationByEmployeeList
    {
        get { return GetSessionValue<List<PackageHoursViewModel>>("PackageHoursToJustificationByEmployeeList"); }
        set { SetSessionValue("PackageHoursToJustificationByEmployeeList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // The second argument is true only on a cloud install or with the package-hours licence
        // module; a null TimeTrackLogic or licence makes it false.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursToJustificationByEmployee, TimeTrackLogic?.IsCloud() == true || (TimeTrackLogic?.fLicence?.ModulePackageHours ?? false)))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("PackageHoursToJustify");

            // Users whose role has OnlyIsDataBool set get no employee picker or consult button, so
            // the table is loaded at once on first visit instead of waiting for a consult click.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
                ASPxButton2.Visible = false;
                GetTable();
            }
        }
        else
        {
            // On every postback and callback the grid is rebound from the session list, so its
            // selection, edit and delete events find the rows they refer to.
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resx.Time,
            Resx.PackageHoursToJustify);

        SetActiveMenuItems("ParentTime", "PackageHoursToJustify");

        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.PackageHoursToJustify;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxButtonApproveSelected.Text = Resx.JustifySelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = PackageHoursToJustificationByEmployeeList;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        List<Guid> idEmployeeList = SelectionTree.GetSelectedEmployeesByRole();

        // With no employees selected this returns before touching the session list, so the grid
        // keeps showing the previous result.
        if (idEmployeeList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        PackageHoursToJustificationByEmployeeList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.Database.GetHourPackageResumeListDtoToJustificationByEmployee(idEmployeeList));
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursToJustificationByEmployeeList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // An empty result still reaches BindGridView, which clears any rows left from an earlier
        // query.
        if (PackageHoursToJustificationByEmployeeList.Count == 0)
        {
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
        }

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // OfType<Guid> drops any selected key value that is null or not a Guid.
            List<Guid> idHourPackageResumeSelectedList = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();

            if (idHourPackageResumeSelectedList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Records are processed one by one; a record on a locked day shows its own warning and
            // is skipped without stopping the rest.
            foreach (Guid selectedIdHourPackageResume in idHourPackageResumeSelectedList)
            {
                ProcessHoursPackageResume(selectedIdHourPackageResume, true);
            }

            GetTable();
        }
        catch (Exception ex)
        {
            // Errors are logged with an empty message and swallowed, so records written before the
            // failure stay changed and the grid is not reloaded.
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            List<Guid> idHourPackageResumeSelectedList = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();

            if (idHourPackageResumeSelectedList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (Guid selectedIdHourPackageResume in idHourPackageResumeSelectedList)
            {
                ProcessHoursPackageResume(selectedIdHourPackageResume, false);
            }

            GetTable();
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Cancelling both the edit and the event stops the grid from writing to its data source;
        // the change is applied by hand below.
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        // Guid.Parse throws if the key is not a Guid; a key that is missing from the session list
        // is ignored.
        var item = PackageHoursToJustificationByEmployeeList.FirstOrDefault(x => x.IdHoursPackageResume == Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()));

        if (item != null)
        {
            // A cleared notes cell arrives as null and is stored as an empty string; the database
            // is written only when the notes actually changed.
            var notesByEmployee = e.NewValues["NotesByEmployee"]?.ToString() ?? string.Empty;

            if (notesByEmployee != item.HourPackageResume.NotesByEmployee)
            {
                item.HourPackageResume.NotesByEmployee = notesByEmployee;
                TimeTrackLogic.Logic.Database.UpdateHourPackageResumeDto(item.HourPackageResume);
            }
        }
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Deleting a row does not remove the record: it goes through ProcessHoursPackageResume as
        // not justified, which also locks it.
        e.Cancel = true;

        ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), false);

        GetTable();
    }

    protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        // Expects "approve:" followed by a Guid; any other text or an unparseable Guid is ignored,
        // with no reload.
        if (e.Parameters.StartsWith("approve:") && Guid.TryParse(e.Parameters.Substring("approve:".Length), out var idHourPackageResume))
        {
            ProcessHoursPackageResume(idHourPackageResume, true);
            GetTable();
        }
    }

    /// <summary>
    /// Looks the id up in the session list, so only rows loaded by the last GetTable can be
    /// changed; an id not in that list does nothing.
    /// </summary>
    private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool approved)
    {
        var item = PackageHoursToJustificationByEmployeeList.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);

        if (item != null)
        {
            // Without automatic approval a user cannot act on their own records; this returns
            // silently, with no alert.
            if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == item.IdEmployee)
            {
                return;
            }

            // A day locked for everyone blocks any record; a day locked only to employees blocks
            // just the current user's own records.
            if (Database.CheckIfDayIsLocked(item.IdEmployee, item.Date) || ((item.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees) && Database.CheckIfDayIsLockedToEmployees(item.IdEmployee, item.Date)))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            // The view model in the session list is changed before the write, so the list shows
            // the new state even before a reload.
            item.HourPackageResume.JustificationByEmployee = approved;

            // Rejection also sets Locked; approval leaves Locked as it was.
            if (!approved)
            {
                item.HourPackageResume.Locked = true;
            }

            TimeTrackLogic.Logic.Database.UpdateHourPackageResumeDto(item.HourPackageResume);
        }
    }
}
