/*
 * Creates or edits one schedule sequence: code, name, number of days, an enabled flag and one
 * element per day, each pointing to a schedule. The idScheduleSequence query value picks the mode;
 * with no value the page creates a new sequence. The per-day element list lives in session. It is
 * loaded from the database, grown or cut to match the number of days, and edited in the grid
 * without touching the database. Saving writes the header first and then syncs the elements: all
 * are added for a new sequence, and for an existing one they are matched by day number, so rows
 * are updated, added or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class ScheduleSequenceDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ASPxButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelCode;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxLabel ASPxLabelNumberDays;
    protected ASPxSpinEdit ASPxSpinEditNumberDays;
    protected ASPxCheckBox ASPxCheckBoxEnable;
    protected ASPxGridView ASPxGridViewSequentialScales;
    protected ASPxButton ASPxButtonClear;

    /// <summary>
    /// Element Numbers are 1-based day positions, so list order follows day order.
    /// </summary>
    public List<SsElementWithScheduleDto> SsElementDtoList
    {
        get => GetSessionValue<List<SsElementWithScheduleDto>>("SsElementDtoList");
        set => SetSessionValue("SsElementDtoList", value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSequentialScales, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleScales ?? false)))
            return;
        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SequentialScales");
            // Emptied on each first load so a list from an earlier visit does not carry into a new
            // sequence.
            SsElementDtoList = [];
            if (Request.QueryString["idScheduleSequence"] != null)
            {
                // An unparsable id and an unknown id both show a warning and send the user back to
                // the list page.
                if (Guid.TryParse(Request.QueryString["idScheduleSequence"], out var idScheduleSequence))
                {
                    var scheduleSequenceDto = TimeTrackLogic.Logic.Database.GetScheduleSequenceDto(idScheduleSequence);
                    if (scheduleSequenceDto == null)
                    {
                        ShowAlertBox(Resx.SequentialScales + " " + Resx.NotFoundF, "Warning", "ScheduleSequenceList.aspx");
                        return;
                    }

                    BindDetails(scheduleSequenceDto);
                }
                else
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ScheduleSequenceList.aspx");
            }
        }
        else
            BindGridView();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.SequentialScales);
        SetActiveMenuItems("ParentSchedules", "ScheduleSequenceList");
        ConfigureGridResources(ASPxGridViewSequentialScales);
        PageHeaderLabel.Text = Resx.SequentialScale;
        ASPxLabelCode.Text = Resx.Code + ":";
        ASPxLabelName.Text = Resx.Name + ":";
        ASPxButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;
        ASPxButtonClear.Text = Resx.ClearSequence;
        ASPxCheckBoxEnable.Text = Resx.ActiveF;
        ASPxLabelNumberDays.Text = Resx.NumberOfDays + ":";
    }

    private void BindDetails(ScheduleSequenceDto scheduleSequenceDto)
    {
        if (scheduleSequenceDto != null)
        {
            ASPxTextBoxCode.Text = scheduleSequenceDto.Code;
            ASPxTextBoxName.Text = scheduleSequenceDto.Name;
            ASPxSpinEditNumberDays.Value = scheduleSequenceDto.NumberDays;
            ASPxCheckBoxEnable.Checked = scheduleSequenceDto.Enable;

            // The stored elements are then matched to NumberDays. For example, with 7 days and 5
            // stored elements, days 6 and 7 are added with the default schedule; with 3 days, only
            // the first three are kept.
            SsElementDtoList = Database.GetSsElementWithScheduleDtoByScheduleSequence(scheduleSequenceDto.IdScheduleSequence);

            CompareNumberDaysToListCount();
            BindGridView();
        }
    }

    private void BindGridView()
    {
        // The IdSchedule combo column gets the full schedule list on every bind so it can show the
        // elements' schedules.
        GridViewDataComboBoxColumn idScheduleColumn = ASPxGridViewSequentialScales.Columns.OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdSchedule");

        if (idScheduleColumn != null)
            idScheduleColumn.PropertiesComboBox.DataSource = EmployeeDetails.ScheduleList;

        ASPxGridViewSequentialScales.DataSource = SsElementDtoList;
        ASPxGridViewSequentialScales.DataBind();
    }

    /// <summary>
    /// Saves the sequence. The checks run in order (code, name, at least one day), and the first
    /// one that fails shows its alert and stops.
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        if (ASPxTextBoxCode.Text == string.Empty)
        {
            ShowAlertBox(Resx.YouHaveToFillTheCodeField, "Error");
            return;
        }

        if (ASPxTextBoxName.Text == string.Empty)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheNameField, "Error");
            return;
        }

        var numberDays = ASPxSpinEditNumberDays.Value.GetInt();
        if (numberDays < 1)
        {
            ShowAlertBox(Resx.YouHaveToFillTheNumberOfDays, "Error");
            return;
        }

        // No query id means a new sequence.
        if (Request.QueryString["idScheduleSequence"] == null)
        {
            var scheduleSequenceDto = new ScheduleSequenceDto
            {
                Code = ASPxTextBoxCode.Text,
                Name = ASPxTextBoxName.Text,
                NumberDays = numberDays,
                Enable = ASPxCheckBoxEnable.Checked
            };

            // The elements are added only after the sequence was added, and each is stamped with
            // the IdScheduleSequence read from the dto after AddScheduleSequenceDto returned true.
            if (Database.AddScheduleSequenceDto(scheduleSequenceDto))
            {
                foreach (var item in SsElementDtoList)
                {
                    item.IdScheduleSequence = scheduleSequenceDto.IdScheduleSequence;
                    Database.AddSsElementDto(item.SsElement);
                }
                ShowAlertBox(Resx.ScaleSequentialAddedSuccessfully, "Success", "ScheduleSequenceList.aspx");
            }
            else
                ShowAlertBox(Resx.ErrorAddingTheSequenceContactTheAdministrator, "Error");
        }
        else if (Guid.TryParse(Request.QueryString["idScheduleSequence"], out var idScheduleSequence))
        {
            // When the query id does not parse, the else-if above is skipped and the save does
            // nothing.
            var scheduleSequenceDto = TimeTrackLogic.Logic.Database.GetScheduleSequenceDto(idScheduleSequence);
            scheduleSequenceDto.Code = ASPxTextBoxCode.Text;
            scheduleSequenceDto.Name = ASPxTextBoxName.Text;
            scheduleSequenceDto.NumberDays = numberDays;
            scheduleSequenceDto.Enable = ASPxCheckBoxEnable.Checked;

            if (Database.UpdateScheduleSequenceDto(scheduleSequenceDto)) 
            { 
                // The stored elements are synced by day Number. Matched ones take the row's
                // schedule and are taken off this working list, rows with no match are added, and
                // what is left is deleted. For example, stored days 1 to 5 with rows 1 to 3 update
                // days 1 to 3 and delete days 4 and 5.
                var scheduleSequenceElements = Database.GetSsElementDtoByScheduleSequence(idScheduleSequence).ToList();
                
                foreach (var item in SsElementDtoList) 
                { 
                    var element = scheduleSequenceElements.FirstOrDefault(x => x.Number == item.SsElement.Number);
                    if (element != null)
                    {
                        element.IdSchedule = item.Schedule.IdSchedules;
                        Database.UpdateSsElementDto(element);
                        scheduleSequenceElements.Remove(element);
                    }
                    else
                    {
                        item.SsElement.IdScheduleSequence = idScheduleSequence; 
                        Database.AddSsElementDto(item.SsElement); 
                    }
                } 
                foreach (var deleteElement in scheduleSequenceElements)
                {
                    Database.DeleteSsElementDto(deleteElement.IdSsElement);
                }

                ShowAlertBox(Resx.CaleSequentialChangedSuccessfully, "Success", "ScheduleSequenceList.aspx");
            } 
            else 
                ShowAlertBox(Resx.ErrorChangingSequenceContactTheWebmaster, "Error"); 
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Back returns to the list without saving, and the session list is left as it is.
        Page.Response.Redirect("ScheduleSequenceList.aspx");
    }

    /// <summary>
    /// Grows or cuts the session list to the spin editor's day count, and rebinds only when the
    /// count changed to a value above zero.
    /// </summary>
    protected void CompareNumberDaysToListCount()
    {
        var numberDays = ASPxSpinEditNumberDays.Value.GetInt();
        if (numberDays == SsElementDtoList.Count)
            return;

        // Zero days clears the list and returns without rebinding.
        if (numberDays == 0)
        {
            SsElementDtoList = [];
            return;
        }

        var minimumDate = SharedUtils.GetMinimunDate();

        // New days start on the schedule whose id is Oids.idSchedules, both as an object and as an
        // id.
        var schedule = TimeTrackLogic.Logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == Oids.idSchedules);
        if (SsElementDtoList.Count < numberDays)
        {
            for (var i = SsElementDtoList.Count; i < numberDays; i++)
            {
                // New days are numbered from Count + 1 and marked IsNew; for example, going from 2
                // to 4 days adds Numbers 3 and 4.
                SsElementDtoList.Add(new SsElementWithScheduleDto{SsElement =  new SsElementDto {Number = i + 1, IsNew = true, IdSchedule = Oids.idSchedules}, Schedule = schedule});
            }
        }
        else
        {
            // Shrinking keeps the first numberDays elements, so the highest-numbered days are
            // dropped.
            SsElementDtoList = SsElementDtoList.Take(numberDays).ToList();
        }

        BindGridView();
    }

    protected void ASPxSpinEditNumberDays_ValueChanged(object sender, EventArgs e)
    {
        CompareNumberDaysToListCount();
    }

    protected void ASPxGridViewSequentialScales_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // Changes only the session element's schedule, and the database is written only on save. A
        // missing IdSchedule value is read with Oids.idSchedules as the GetGuid default, and an id
        // matching no schedule leaves the row unchanged.
        var id = (Guid)e.Keys["IdSsElement"];
        var changingItem = SsElementDtoList.FirstOrDefault(x => x.IdSsElement == id);
        if (changingItem != null)
        {
            var schedule = TimeTrackLogic.Logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == e.NewValues["IdSchedule"].GetGuid(Oids.idSchedules));
            if (schedule != null)
            {
                changingItem.Schedule = schedule;
                changingItem.IdSchedule = schedule.IdSchedules;
            }
        }
        e.Cancel = true;
        ASPxGridViewSequentialScales.CancelEdit();
        BindGridView();
    }

    protected void ASPxButtonClear_Click(object sender, EventArgs e)
    {
        // Clear puts the default schedule object back on every day and sets the element's own
        // IdSchedule to match.
        var origemSchedule = TimeTrackLogic.Logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == Oids.idSchedules);
        foreach (var sequence in SsElementDtoList)
        {
            sequence.Schedule = origemSchedule;
            sequence.SsElement.IdSchedule = Oids.idSchedules;
        }
        BindGridView();
    }
}
