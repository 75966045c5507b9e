/*
 * Edits one team class: its name, code and active flag, plus a set of chosen sport classes for
 * each weekday, which are stored as rows. On a first request Page_Load fills all seven day list
 * boxes with the same sport class list. When the query string carries an id, it loads the class
 * and marks its stored selections. ButtonSave_Click saves the class first. It then turns the
 * current selections into rows with BuildSportTeamClassList and matches them against the stored
 * rows by position. LoadInitialData, BindDetails and BuildSportTeamClassList all find the list box
 * inside each day dropdown by the ID "listBox" plus the English day name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;

public partial class SportTeamClassDetails : BasePageExtended
{
    #region Controls

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelCode;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxCheckBox ASPxCheckBoxActive;
    protected ASPxLabel ASPxLabelMonday;
    /// <summary>
    /// Each day dropdown holds an ASPxListBox found through FindControl("listBox" + day name). A
    /// different ID makes FindControl return null, and then BindDetails and BuildSportTeamClassList
    /// skip that day.
    /// </summary>
    protected ASPxDropDownEdit ASPxDropDownEditMonday;
    protected ASPxLabel ASPxLabelTuesday;
    protected ASPxDropDownEdit ASPxDropDownEditTuesday;
    protected ASPxLabel ASPxLabelWednesday;
    protected ASPxDropDownEdit ASPxDropDownEditWednesday;
    protected ASPxLabel ASPxLabelThursday;
    protected ASPxDropDownEdit ASPxDropDownEditThursday;
    protected ASPxLabel ASPxLabelFriday;
    protected ASPxDropDownEdit ASPxDropDownEditFriday;
    protected ASPxLabel ASPxLabelSaturday;
    protected ASPxDropDownEdit ASPxDropDownEditSaturday;
    protected ASPxLabel ASPxLabelSunday;
    protected ASPxDropDownEdit ASPxDropDownEditSunday;
    #endregion

    /// <summary>
    /// The access check and the label texts run on every request. Loading data and marking
    /// selections run only on the first request, not on postbacks or callbacks, so the user's
    /// posted selections are not overwritten.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Validar acesso ao utilizador
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionsPortalAccessSportTeamClass, TimeTrackLogic?.fLicence?.ModuleSport == true))
        {
            return;
        }

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            // A missing id query key means create mode. Any id value, even an invalid one, means
            // edit mode and goes through the Guid check below.
            bool IsNew = Request.QueryString["id"] == null;

            AddViewPageAudit("TeamClasses", "");

            // The list boxes must be bound before BindDetails, since marking selections needs
            // their items to exist.
            LoadInitialData();

            // Carregar dados de Edição
            if(!IsNew)
            {
                Guid IdSportTeamClasses;
                // Verifica se o id é um Guid válido
                if (Guid.TryParse(Request.QueryString["id"], out IdSportTeamClasses))
                {
                    // Verifica se o Dto existe
                    SportTeamClassDto SportTeamDto = TimeTrackLogic.Logic.Database.GetSportTeamClassDto(IdSportTeamClasses);
                    // An id that parses but matches no record shows a warning that redirects back
                    // to the list page.
                    if (SportTeamDto == null)
                    {
                        ShowAlertBox(Resx.ClassTeam + " " + Resx.NotFoundF, "Warning", "SportTeamClassList.aspx");
                        return;
                    }
                    else
                    {
                        BindDetails(SportTeamDto);
                    }
                }
                else
                {
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "SportTeamClassList.aspx");
                    return;
                }
            }
        }
    }

    #region Load Method

    /// <summary>
    /// Reads the sport class list once and binds that same list to all seven day list boxes, so
    /// every day offers the same choices.
    /// </summary>
    private void LoadInitialData()
    {
        List<SportClassDto> SportClasses = TimeTrackLogic.Logic.Database.GetAllSportClassDto(true);
        LoadListBox((ASPxListBox)ASPxDropDownEditMonday.FindControl("listBoxMonday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditTuesday.FindControl("listBoxTuesday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditWednesday.FindControl("listBoxWednesday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditThursday.FindControl("listBoxThursday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditFriday.FindControl("listBoxFriday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditSaturday.FindControl("listBoxSaturday"), SportClasses);
        LoadListBox((ASPxListBox)ASPxDropDownEditSunday.FindControl("listBoxSunday"), SportClasses);
    }

    private void LoadListBox(ASPxListBox listBox, List<SportClassDto> classes)
    {
        listBox.Items.Clear();
        listBox.DataSource = classes;
        listBox.DataBind();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.TeamClasses;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSport", "SportTeamClassList");
        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;
        ASPxLabelName.Text = Resx.Name;
        ASPxLabelMonday.Text = Resx.Monday;
        ASPxLabelTuesday.Text = Resx.Tuesday;
        ASPxLabelWednesday.Text = Resx.Wednesday;
        ASPxLabelThursday.Text = Resx.Thursday;
        ASPxLabelFriday.Text = Resx.Friday;
        ASPxLabelSaturday.Text = Resx.Saturday;
        ASPxLabelSunday.Text = Resx.Sunday;
        ASPxCheckBoxActive.Text = Resx.ActiveM;
    }

    /// <summary>
    /// Fills the header fields, then marks each day's list box from the stored rows. A row holds at
    /// most one class per weekday, so a day's selection is that day's column across all rows. For
    /// example, rows (Mon A, Wed D) and (Mon B) select A and B on Monday and D on Wednesday. A
    /// stored id that matches no item value is ignored.
    /// </summary>
    private void BindDetails(SportTeamClassDto SportTeamClassDetailsDto)
    {
        ASPxTextBoxName.Text = SportTeamClassDetailsDto.Name;
        ASPxTextBoxCode.Text = SportTeamClassDetailsDto.Code;
        ASPxCheckBoxActive.Checked = SportTeamClassDetailsDto.Enable;

        // Obtem a lista de aulas específicas do SportTeam para os dias da semana
        List<SportTeamClassSportClassDto> SportTeamClassSportClasses = TimeTrackLogic.Logic.Database.GetSportTeamClassSportClassListDtoBySportTeamClass(SportTeamClassDetailsDto.IdSportTeamClasses);

        // These keys must match both the "listBox" ID suffix and the case labels of the switch
        // below.
        Dictionary<string, ASPxDropDownEdit> dropDownEdits = new Dictionary<string, ASPxDropDownEdit>
        {
            { "Sunday", ASPxDropDownEditSunday },
            { "Monday", ASPxDropDownEditMonday },
            { "Tuesday", ASPxDropDownEditTuesday },
            { "Wednesday", ASPxDropDownEditWednesday },
            { "Thursday", ASPxDropDownEditThursday },
            { "Friday", ASPxDropDownEditFriday },
            { "Saturday", ASPxDropDownEditSaturday }
        };

        foreach (var kvp in dropDownEdits)
        {
            var listBox = (ASPxListBox)kvp.Value.FindControl("listBox" + kvp.Key);

            if (listBox != null)
            {
                // Starts from an empty selection so that only the stored rows decide what is
                // checked.
                listBox.UnselectAll(); // Certifique-se de desselecionar todos os itens primeiro

                foreach (var line in SportTeamClassSportClasses)
                {
                    Guid? idClass = null;
                    switch (kvp.Key)
                    {
                        case "Sunday": idClass = line.Sun; break;
                        case "Monday": idClass = line.Mon; break;
                        case "Tuesday": idClass = line.Tue; break;
                        case "Wednesday": idClass = line.Wed; break;
                        case "Thursday": idClass = line.Thu; break;
                        case "Friday": idClass = line.Fri; break;
                        case "Saturday": idClass = line.Sat; break;
                    }

                    if (idClass.HasValue)
                    {
                        var item = listBox.Items.FindByValue(idClass);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Requires a non-empty name, then adds or updates the class record, and syncs the day rows
    /// only when that save returns true. In edit mode the stored DTO is reloaded and only name,
    /// code and active flag are overwritten on it.
    /// </summary>
    protected void ButtonSave_Click (object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resx.TheNameIsNotFilled, "Warning", "");
        }
        else
        {
            bool IsNew = Request.QueryString["id"] == null;
            // Edit mode parses the same query id that Page_Load checked when the page was first
            // shown.
            Guid idSportTeamClasses = IsNew ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

            var SportTeam = IsNew ? new SportTeamClassDto() : TimeTrackLogic.Logic.Database.GetSportTeamClassDto(idSportTeamClasses);
            SportTeam.Name = ASPxTextBoxName.Text;
            SportTeam.Code = ASPxTextBoxCode.Text;
            SportTeam.Enable = ASPxCheckBoxActive.Checked;

            bool Result;

            if (IsNew)
            {
                Result = TimeTrackLogic.Logic.Database.AddSportTeamClassDto(SportTeam);
            }
            else
                Result = TimeTrackLogic.Logic.Database.UpdateSportTeamClassDto(SportTeam);

            if (Result)
            {
                // The desired rows come from the posted selections and carry the class id on
                // SportTeam as it stands after the add or update call.
                List<SportTeamClassSportClassDto> lineList = BuildSportTeamClassList(SportTeam.IdSportTeamClasses);
                // Stored rows are ordered by creation time, with rows lacking a time first, then
                // by row id. This gives a repeatable order for the index matching below; create
                // mode starts with no stored rows.
                List<SportTeamClassSportClassDto> sportList = (IsNew ? new List<SportTeamClassSportClassDto>() : TimeTrackLogic.Logic.Database.GetSportTeamClassSportClassListDtoBySportTeamClass(SportTeam.IdSportTeamClasses))
                    .OrderBy(x => x.CreatedAt ?? DateTime.MinValue) // Ordena pela data de criação
                    .ThenBy(x => x.IdSportTeamClassesSportClasses)   // Ordena por id dentro da data
                    .ToList();

                // This is the same list object as lineList, not a copy, so fields set on its items
                // below also change lineList's items.
                List<SportTeamClassSportClassDto> sportEqualsDtoCreate = lineList;
                List<SportTeamClassSportClassDto> sportEqualsDtoUpdate = new List<SportTeamClassSportClassDto>();
                List<SportTeamClassSportClassDto> sportDtoCreate = new List<SportTeamClassSportClassDto>();
                List<Guid> sportDtoDelete = new List<Guid>();

                // Rows are paired by index, not by content: stored row i meets desired row i. A
                // pair that differs on any day becomes an update that keeps the stored row id and
                // takes all seven days from the desired row. Example: stored [(Mon A), (Mon B)]
                // and desired [(Mon A), (Mon C), (Tue D)] update only row 1 to (Mon C) and leave
                // row 2 to the insert step.
                for (int i = 0; i < Math.Min(sportList.Count, sportEqualsDtoCreate.Count); i++)
                {
                    // Compares the seven nullable day ids with object.Equals, so two empty days
                    // match and an empty day never matches a set one.
                    bool LineEquals(SportTeamClassSportClassDto ex, SportTeamClassSportClassDto id) => Equals(ex.Sun, id.Sun) && Equals(ex.Mon, id.Mon) && Equals(ex.Tue, id.Tue) && Equals(ex.Wed, id.Wed) && Equals(ex.Thu, id.Thu) && Equals(ex.Fri, id.Fri) && Equals(ex.Sat, id.Sat);
                    if (!LineEquals(sportList[i], sportEqualsDtoCreate[i])) // Atualiza se os valores forem diferentes
                    {
                        var sportEqualsDtoUpd = new SportTeamClassSportClassDto
                        {
                            IdSportTeamClassesSportClasses = sportList[i].IdSportTeamClassesSportClasses,
                            IdSportTeamClasses = SportTeam.IdSportTeamClasses,
                            Sun = sportEqualsDtoCreate[i].Sun,
                            Mon = sportEqualsDtoCreate[i].Mon,
                            Tue = sportEqualsDtoCreate[i].Tue,
                            Wed = sportEqualsDtoCreate[i].Wed,
                            Thu = sportEqualsDtoCreate[i].Thu,
                            Fri = sportEqualsDtoCreate[i].Fri,
                            Sat = sportEqualsDtoCreate[i].Sat,
                            UpdatedAt = DateTime.Now
                        };
                        sportEqualsDtoUpdate.Add(sportEqualsDtoUpd);
                    }
                }

                // At most one tail exists: surplus stored rows are deleted, or surplus desired
                // rows are inserted. With equal counts neither loop runs.
                if (sportList.Count > sportEqualsDtoCreate.Count)
                {
                    for (int i = sportEqualsDtoCreate.Count; i < sportList.Count; i++)
                    {
                        sportDtoDelete.Add(sportList[i].IdSportTeamClassesSportClasses);
                    }
                }

                else if (sportEqualsDtoCreate.Count > sportList.Count)
                {
                    for (int i = sportList.Count; i < sportEqualsDtoCreate.Count; i++)
                    {
                        var sportDtoCrt = sportEqualsDtoCreate[i];
                        // Giving new rows the current time makes them sort after the existing rows
                        // when this class is next saved.
                        sportDtoCrt.IdSportTeamClasses = SportTeam.IdSportTeamClasses;
                        sportDtoCrt.CreatedAt = DateTime.Now;
                        sportDtoCreate.Add(sportDtoCrt);
                    }
                }

                // Deletes run first, then updates, then inserts. The three lists never share a
                // row, because updates cover only the shared indexes and deletes or inserts only
                // the tail.
                foreach (Guid idSprTmCSprCls in sportDtoDelete)
                {
                    TimeTrackLogic.Logic.Database.DeleteSportTeamClassSportClassDto(idSprTmCSprCls);
                }
                foreach (SportTeamClassSportClassDto sportDtoUpd in sportEqualsDtoUpdate)
                {
                    TimeTrackLogic.Logic.Database.UpdateSportTeamClassSportClassDto(sportDtoUpd);
                }
                foreach (SportTeamClassSportClassDto sportDtoCrt in sportDtoCreate)
                {
                    TimeTrackLogic.Logic.Database.AddSportTeamClassSportClassDto(sportDtoCrt);
                }

                if (IsNew)
                    ShowAlertBox(Resx.SuccessfullyAdded, "Success", "SportTeamClassList.aspx");
                else
                    ShowAlertBox(Resx.UpdateSuccessfullyM, "Success", "SportTeamClassList.aspx");
            }
            else
            {
                if (IsNew)
                    ShowAlertBox(Resx.ErrorAddingData, "Error", "");
                else
                    ShowAlertBox(Resx.ErrorUpdatingData, "Error", "");
            }
        }
    }

    /// <summary>
    /// Builds rows by position: row i takes the i-th selected class of each day, and a day with
    /// fewer selections stays empty in that row. The row count equals the largest selection count.
    /// Example: Monday A, B, C and Wednesday D give (Mon A, Wed D), (Mon B), (Mon C).
    /// </summary>
    private List<SportTeamClassSportClassDto> BuildSportTeamClassList(Guid IdSportTeamClasses)
    {
        // Criação do dicionário de listas de valores selecionados
        var dropDownEdits = new Dictionary<string, ASPxDropDownEdit>
                            {
                                { "Sunday", ASPxDropDownEditSunday },
                                { "Monday", ASPxDropDownEditMonday },
                                { "Tuesday", ASPxDropDownEditTuesday },
                                { "Wednesday", ASPxDropDownEditWednesday },
                                { "Thursday", ASPxDropDownEditThursday },
                                { "Friday", ASPxDropDownEditFriday },
                                { "Saturday", ASPxDropDownEditSaturday }
                            };

        // Inicializando o dicionário com listas para cada dia da semana
        var days = new Dictionary<string, List<Guid>>
                  {
                      { "Sunday", new List<Guid>() },
                      { "Monday", new List<Guid>() },
                      { "Tuesday", new List<Guid>() },
                      { "Wednesday", new List<Guid>() },
                      { "Thursday", new List<Guid>() },
                      { "Friday", new List<Guid>() },
                      { "Saturday", new List<Guid>() }
                  };

        // Stays 0 when nothing is selected on any day. That yields an empty list, so the save then
        // deletes every stored row.
        int maxCount = 0;

        // Captura as selecções e encontra o número máximo de linhas
        foreach (var kvp in dropDownEdits)
        {
            var listBox = (ASPxListBox)kvp.Value.FindControl("listBox" + kvp.Key);
            if (listBox != null)
            {
                // Converte os valores selecionados em uma lista de Guid
                var selected = listBox.SelectedValues.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();
                days[kvp.Key] = selected;
                if (selected.Count > maxCount)
                    maxCount = selected.Count; // Guarda o número máximo de linhas
            }
        }

        // Cria os DTOs para as linhas.
        List<SportTeamClassSportClassDto> sportTeamClassLines = new List<SportTeamClassSportClassDto>();

        // Itera pelo número máximo de seleções.
        for (int i = 0; i < maxCount; i++)
        {
            // Days not assigned below stay null, which marks them as empty in this row.
            var line = new SportTeamClassSportClassDto { IdSportTeamClasses = IdSportTeamClasses };

            // Verifica se existe um valor na posição i de cada dia da semana
            if (i < days["Sunday"].Count)
                line.Sun = days["Sunday"][i];
            if (i < days["Monday"].Count)
                line.Mon = days["Monday"][i];
            if (i < days["Tuesday"].Count)
                line.Tue = days["Tuesday"][i];
            if (i < days["Wednesday"].Count)
                line.Wed = days["Wednesday"][i];
            if (i < days["Thursday"].Count)
                line.Thu = days["Thursday"][i];
            if (i < days["Friday"].Count)
                line.Fri = days["Friday"][i];
            if (i < days["Saturday"].Count)
                line.Sat = days["Saturday"][i];

            sportTeamClassLines.Add(line);
        }

        return sportTeamClassLines;
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("SportTeamClassList.aspx");
    }

    #endregion

}
