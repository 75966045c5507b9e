/*
 * Lets a user choose employees and one kind of data to assign to them in bulk. On the first
 * request the page records an audit entry, fills the action list, loads enabled employees filtered
 * by the selected departments into session, and binds the grid. Later postbacks rebind the grid
 * from that session list, and Consult rebuilds it. The apply handler checks that an action and at
 * least one employee are chosen, stores the chosen employee ids, and emits a client script that
 * opens the panel for that action. All later work happens in those panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using Localization = time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using time.track.logic;

public partial class EmployeesDataAssignment : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonApply;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelDepartments;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelType;
    protected ASPxComboBox ASPxComboBoxAction;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;
    /// <summary>
    /// Portuguese defaults that LoadLanguageResources overwrites with localized text on every
    /// request. A field keeps its default only if no request gets that far.
    /// </summary>
    protected string textDepartment = "Departamento";
    protected string textSchedules = "Horários";
    protected string textAutomaticInOut = "Marcações Automáticas";
    protected string textLeaders = "Chefias";
    protected string textVacations = "Férias";
    protected string textParameters = "Parâmetros do funcionário";
    protected string textPackageHours = "Bolsa de Horas";
    protected string textProfessionalCategory = "Categoria Profissional";
    protected string textCompetences = "Competências";
    protected string textTraining = "Formação";
    protected string textMaritalStatus = "Estado Civil";
    protected string textGender = "Sexo";
    protected string textZones = "Zonas";
    protected string textTasks = "Tarefas";
    protected string textEmployeesTypeExtraHours = "Tipos de horas extra";
    protected string textWorkCity = "Cidade de trabalho";
    protected string textDocumentsType = "Zonas";
    protected string textScalesServices = "Escalas de serviço";
    protected string textAiSchedules = "Escalas automáticas";

    /// <summary>
    /// The list lives in session under the key "EmployeesDataAssignmentList", taken from the
    /// property name, so renaming the property changes the key and loses any list already stored.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeesDataAssignmentList
    {
        get => GetSessionValue<List<EmployeeAggregateDto>>(nameof(EmployeesDataAssignmentList));
        set => SetSessionValue(nameof(EmployeesDataAssignmentList), value);
    }

    /// <summary>
    /// Language resources load on every request, so grid captions and labels are set again on each
    /// postback as well.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(requiredOid: Oids.idFunctionstimetrackPortalEmployeesDataAssignment))
        {
            return;
        }

        LoadLanguageResources();

        // The return after RefreshGridView stops the first request from binding the grid a second
        // time.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DataAtribs");

            LoadInitialData();
            RefreshGridView();
            return;
        }

        // On postbacks and callbacks the grid is bound to the stored session list without
        // filtering again. Departments picked since the last Consult have no effect until Consult
        // is clicked.
        BindGridView();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Localization.Resx.Employees, Localization.Resx.DataAtribs);
        SetActiveMenuItems("ParentEmployees", "EmployeesDataAssignment");

        // Grid texts are set before any data binding in this request, since this method runs ahead
        // of both binding paths.
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Localization.Resx.DataAtribs;
        ASPxLabelDepartments.Text = Localization.Resx.Department + ":";
        ASPxLabelType.Text = Localization.Resx.Type + ":";
        ButtonApply.Text = Localization.Resx.Apply;
        ASPxButtonConsult.Text = Localization.Resx.Consult;

        // The text fields are set from the same resource keys the action list uses, so labels and
        // list entries read alike.
        textAiSchedules = Localization.Resx.AutomaticScales;
        textAutomaticInOut = Localization.Resx.AutomaticInsAndOuts;
        textCompetences = Localization.Resx.Competencies;
        textDepartment = Localization.Resx.Department;
        textDocumentsType = Localization.Resx.TypeOfDocuments;
        textEmployeesTypeExtraHours = Localization.Resx.OvertimesType;
        textGender = Localization.Resx.Gender;
        textLeaders = Localization.Resx.Leaders;
        textMaritalStatus = Localization.Resx.MaritalStatus;
        textPackageHours = Localization.Resx.PackageHours;
        textParameters = Localization.Resx.EmployeeParameters;
        textProfessionalCategory = Localization.Resx.ProfessionalCategory;
        textScalesServices = Localization.Resx.ServiceScales;
        textSchedules = Localization.Resx.Schedules;
        textTasks = Localization.Resx.Tasks;
        textTraining = Localization.Resx.Training;
        textVacations = Localization.Resx.Vacations;
        textWorkCity = Localization.Resx.CityOfWork;
        textZones = Localization.Resx.Zones;
    }

    private void BindGridView()
    {
        // If the session holds no list yet, the grid is bound to whatever GetSessionValue returns
        // for a missing key.
        ASPxGridView1.DataSource = EmployeesDataAssignmentList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Numbers 1 to 22 are always offered and 23 only with the licence check below.
    /// ButtonSync_Click turns the selected value into an int and matches it against these same
    /// numbers, so a number here and its case there must change together.
    /// </summary>
    private void LoadInitialData()
    {
        var actions = new List<GenericDto>
        {
            new GenericDto { Number = 1, Name = Localization.Resx.Department },
            new GenericDto { Number = 2, Name = Localization.Resx.Schedules },
            new GenericDto { Number = 3, Name = Localization.Resx.AutomaticInsAndOuts },
            new GenericDto { Number = 4, Name = Localization.Resx.Leaders },
            new GenericDto { Number = 5, Name = Localization.Resx.Vacations },
            new GenericDto { Number = 6, Name = Localization.Resx.EmployeeParameters },
            new GenericDto { Number = 7, Name = Localization.Resx.PackageHours },
            new GenericDto { Number = 8, Name = Localization.Resx.ProfessionalCategory },
            new GenericDto { Number = 9, Name = Localization.Resx.Competencies },
            new GenericDto { Number = 10, Name = Localization.Resx.Training },
            new GenericDto { Number = 11, Name = Localization.Resx.MaritalStatus },
            new GenericDto { Number = 12, Name = Localization.Resx.Gender },
            new GenericDto { Number = 13, Name = Localization.Resx.Zones },
            new GenericDto { Number = 14, Name = Localization.Resx.Tasks },
            new GenericDto { Number = 15, Name = Localization.Resx.OvertimesType },
            new GenericDto { Number = 16, Name = Localization.Resx.CityOfWork },
            new GenericDto { Number = 17, Name = "Prova de vida" },
            new GenericDto { Number = 18, Name = Localization.Resx.TypeOfDocuments },
            new GenericDto { Number = 19, Name = Localization.Resx.ServiceScales },
            new GenericDto { Number = 20, Name = Localization.Resx.Movements },
            new GenericDto { Number = 21, Name = Localization.Resx.VacationsBooking },
            new GenericDto { Number = 22, Name = Localization.Resx.HolidaysNotAllowed }
        };

        // Only the automatic scales entry depends on the licence. The switch still handles 23, but
        // without the licence the list never offers it.
        if (TimeTrackLogic.fLicence.ModuleAutomaticScales)
        {
            actions.Add(new GenericDto { Number = 23, Name = Localization.Resx.AutomaticScales });
        }

        // The list is sorted by its localized name, so the order shown changes with language while
        // each number stays tied to its action.
        ASPxComboBoxAction.DataSource = actions.OrderBy(x => x.Name).ToList();
        ASPxComboBoxAction.DataBind();
    }

    private void RefreshGridView()
    {
        // Starts again from the full enabled-employee list each time, so filters never pile up
        // across consults.
        EmployeesDataAssignmentList = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        // No department selected means no filter, and every enabled employee is shown.
        var idsDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.department);
        if (idsDepartments.Count > 0)
        {
            // A hash set keeps each membership check constant-time however many departments are
            // chosen.
            var selectedDepartmentIds = idsDepartments.Select(d => d.Id).ToHashSet();
            // Employees with no department are dropped whenever a filter applies. With departments
            // A and B chosen, an employee in C and one with a null Department are both removed.
            EmployeesDataAssignmentList = EmployeesDataAssignmentList
                .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                .ToList();
        }

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    /// <summary>
    /// Each check returns after a warning, before the selected ids are stored, so a rejected click
    /// leaves the earlier selection in place.
    /// </summary>
    protected void ButtonSync_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxAction.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um tipo para atribuir!", "Warning");
            return;
        }

        // GetSelectedFieldValues returns a List of object. OfType keeps only Guid values, so a
        // null or non-Guid key is skipped rather than causing a cast error.
        var idsEmployees = ((List<object>)ASPxGridView1.GetSelectedFieldValues("IdEmployees")).OfType<Guid>().ToList();
        if (idsEmployees.Count == 0)
        {
            ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The ids are saved before the panel opens because the panel's later work reads them from
        // here rather than from the grid.
        EmployeesDataAssignmentIdsSelected = idsEmployees;

        // A value that is not in 1 to 23 matches no case, so no panel opens, but the ids stored
        // above stay set.
        var actionSelected = SharedUtils.GetInt(ASPxComboBoxAction.SelectedItem.Value);
        // Each case only registers a startup script that calls the matching client function. Each
        // script key is different, so two actions would not replace one another in the same
        // response.
        switch (actionSelected)
        {
            case 1:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelDepartment", "showPanelDepartment();", true);
                break;

            case 2:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelSchedule", "showPanelSchedule();", true);
                break;

            case 3:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelAutomaticInOut", "showPanelAutomaticInOut();", true);
                break;

            case 4:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelLeaders", "showPanelLeaders();", true);
                break;

            case 5:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelVacations", "showPanelVacations();", true);
                break;

            case 6:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelParameters", "showPanelParameters();", true);
                break;

            case 7:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelPackageHours", "showPanelPackageHours();", true);
                break;

            case 8:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelProfessionalCategory", "showPanelProfessionalCategory();", true);
                break;

            case 9:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelCompetences", "showPanelCompetences();", true);
                break;

            case 10:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelTraining", "showPanelTraining();", true);
                break;

            case 11:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelMaritalStatus", "showPanelMaritalStatus();", true);
                break;

            case 12:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelGender", "showPanelGender();", true);
                break;

            case 13:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelZones", "showPanelZones();", true);
                break;

            case 14:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelTasks", "showPanelTasks();", true);
                break;

            case 15:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelEmployeesTypeExtraHours", "showPanelEmployeesTypeExtraHours();", true);
                break;

            case 16:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelWorkCity", "showPanelWorkCity();", true);
                break;

            case 17:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelProofOfLife", "showPanelProofOfLife();", true);
                break;

            case 18:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelDocumentsType", "showPanelDocumentsType();", true);
                break;

            case 19:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelScalesServices", "showPanelScalesServices();", true);
                break;

            case 20:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelMovements", "showPanelMovements();", true);
                break;

            case 21:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelVacationsCreate", "showPanelVacationsCreate();", true);
                break;

            case 22:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelVacationsNotAllowed", "showPanelVacationsNotAllowed();", true);
                break;

            case 23:
                ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelAiSchedule", "showPanelAiSchedule();", true);
                break;
        }
    }
}
