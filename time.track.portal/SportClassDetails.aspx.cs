/*
 * Shows and saves one sport class. On the first load it fills the weekday list and the access-zone
 * combo, and when the query string has an id it loads that class and copies its fields into the
 * editors. Language texts are set again on every request, including postbacks and callbacks.
 * Saving reads the same editors back into a DTO, which is fetched again by id for an existing
 * class or created new otherwise, and then calls add or update. Whether the "id" query-string
 * value is present decides the new or edit path in both load and save.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

public partial class SportClassDetails : BasePageExtended
{
    /// <summary>
    /// The second argument is true only when the licence exists and its ModuleSport flag is true; a
    /// null TimeTrackLogic or licence gives false through the null-conditional chain.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Validação de Perfil de Acesso
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessSportClass, TimeTrackLogic?.fLicence?.ModuleSport == true)) return;

        //------- Só temos que localizar a propriedades quando: ---------------
        //                  !IsCallback && !IsPostBack
        //                  Depois de Callback
        //                  Depois de Botão
        // Carregar os Resources do idioma
        loadLanguageResources();

        // Loading and binding happen only on the first request, so on postbacks the editors keep
        // what the user typed for ButtonSave_Click to read.
        if (!IsCallback && !IsPostBack)
        {
            // A missing id means a new class; an empty or malformed id still takes the edit path
            // and is rejected by TryParse below.
            bool isNewAccessPoint = Request.QueryString["id"] == null;

            // Auditoria
            AddViewPageAudit("Classes", "");

            // Inicializações, evitamos inicializações no Designer
            LoadInitialData();

            // The list box and combo were bound just above, so BindDetails can select weekday and
            // zone values among items that already exist.
            if (!isNewAccessPoint)
            {
                Guid id;
                bool isValid = Guid.TryParse(Request.QueryString["id"], out id);
                if (isValid)
                {
                    SportClassDto SportClassDetailsDto = TimeTrackLogic.Logic.Database.GetSportClassDto(id);
                    // Null means no class has that id; the return stops BindDetails from reading a
                    // null DTO.
                    if (SportClassDetailsDto == null)
                    {
                        ShowAlertBox($"{Resx.Class} {Resx.NotFoundF}", "Warning", "SportClassList.aspx");
                        return;
                    }
                    BindDetails(SportClassDetailsDto);
                }
                else
                {
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "SportClassList.aspx");
                }
            }
        }
    }

    /// <summary>
    /// The weekday list box lives inside the drop-down edit and is found by its child id "listBox";
    /// if that lookup fails, the weekdays stay unbound without any error.
    /// </summary>
    private void LoadInitialData()
    {
        // Primeiro teste assim para ASPxDropDownEdit1
        ASPxListBox devExpressListBox = ASPxDropDownEdit1.FindControl("listBox") as ASPxListBox;
        if (devExpressListBox != null)
        {
            devExpressListBox.Items.Clear();
            devExpressListBox.DataSource = WeekDayDto.GetData();
            devExpressListBox.DataBind();
        }

        ASPxComboBoxAccessZones.DataSource = TimeTrackLogic.Logic.Database.GetAllAccessZoneDto(true);
        ASPxComboBoxAccessZones.DataBind();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.Classes;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);

        SetActiveMenuItems("ParentSport", "SportClassList");

        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;

        ASPxLabelName.Text = Resx.Name;
        ASPxCheckBoxActive.Text = Resx.ActiveM;
    }

    /// <summary>
    /// DaysWeek is applied through SetValuesToDevExpressListBox on the same "listBox" child that
    /// ButtonSave_Click reads with GetDropDownSelectedValues. The employee node is focused only
    /// when IdEmployees has a value.
    /// </summary>
    private void BindDetails(SportClassDto SportClassDetailsDto)
    {
        ASPxTextBoxName.Text = SportClassDetailsDto.Name;
        ASPxTextBoxCode.Text = SportClassDetailsDto.Code;
        ASPxTextBoxDescription.Text = SportClassDetailsDto.Description;

        ASPxTimeEditStart.DateTime = SportClassDetailsDto.Start;
        ASPxTimeEditStop.DateTime = SportClassDetailsDto.Stop;

        ASPxCheckBoxActive.Checked = SportClassDetailsDto.Enable;
        
        ASPxSpinEditMaxClients.Value = SportClassDetailsDto.MaxUsers;
    
        SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", SportClassDetailsDto.DaysWeek); 

		if (SportClassDetailsDto.IdEmployees.HasValue)
        {
            // Seleciona automaticamente nó
            SelectionTree.SetFocusedNode(SportClassDetailsDto.IdEmployees.Value);
	    }

        ASPxComboBoxAccessZones.Value = SportClassDetailsDto.IdAccessZones;
    }

    /// <summary>
    /// The name is checked before the zone; the first failure shows its alert and returns without
    /// saving.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resx.TheNameIsNotFilled, "Warning");
            return;
        }
        if (ASPxComboBoxAccessZones.SelectedItem == null)
        {
            ShowAlertBox(Resx.SelectZone, "Warning");
            return;
        }

        // For an existing class the DTO is reloaded from the database, so any stored fields not on
        // this form keep their values while every edited field is overwritten.
        bool isNew = Request.QueryString["id"] == null;

        Guid idSportClasses = isNew ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);
        SportClassDto SportClassDetailsDto = isNew ? new SportClassDto() : TimeTrackLogic.Logic.Database.GetSportClassDto(idSportClasses);
        SportClassDetailsDto.Name = ASPxTextBoxName.Text;
        SportClassDetailsDto.Code = ASPxTextBoxCode.Text;
        SportClassDetailsDto.Description = ASPxTextBoxDescription.Text;
        SportClassDetailsDto.Enable = ASPxCheckBoxActive.Checked;
        SportClassDetailsDto.Start = ASPxTimeEditStart.DateTime;
        SportClassDetailsDto.Stop = ASPxTimeEditStop.DateTime;
        SportClassDetailsDto.MaxUsers = SharedUtils.GetInt(ASPxSpinEditMaxClients.Value, 0);
        SportClassDetailsDto.IdAccessZones = SharedUtils.GetGuid(ASPxComboBoxAccessZones.Value);
        // The selected weekdays are joined with ";" as the separator passed here.
        SportClassDetailsDto.DaysWeek = GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");

        // Obtém o grupo de funcionários selecionado
        TreeDto selectedEmployeesGroups = SelectionTree.GetFocusedNode();
        // With no focused node, IdEmployees is left as it is, so an existing class keeps its
        // stored group.
        if (selectedEmployeesGroups != null)
        {
            SportClassDetailsDto.IdEmployees = selectedEmployeesGroups.Id;
        }

        bool isSaved;

        // Guarda na Base de Dados
        if (isNew)
        {
            isSaved = TimeTrackLogic.Logic.Database.AddSportClassDto(SportClassDetailsDto);
        }
        else
        {
            isSaved = TimeTrackLogic.Logic.Database.UpdateSportClassDto(SportClassDetailsDto);
        }

        // Only the success alerts pass the list page; the error alerts don't, so the user stays on
        // the form with the entries intact.
        if (isSaved)
        {
            if (isNew)
            {
                ShowAlertBox(Resx.SuccessfullyAdded, "Success", "SportClassList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.UpdateSuccessfullyM, "Success", "SportClassList.aspx");
            }
        }
        else
        {
            if (isNew)
            {
                ShowAlertBox(Resx.ErrorAddingData, "Error");
            }
            else
            {
                ShowAlertBox(Resx.ErrorUpdatingData, "Error");
            }
        }

    }

    /// <summary>
    /// Goes back to the list without saving anything.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("SportClassList.aspx");
    }
}
