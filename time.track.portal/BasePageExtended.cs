/*
 * Gives every portal page a common base that keeps per-user state in ASP.NET session storage, sets
 * the thread culture from the stored language before page load, checks login and function rights,
 * and offers helpers for audits, grid captions, file downloads, toasts and list boxes. Nearly
 * every property reads and writes one session key through GetSessionValue and SetSessionValue, so
 * a value set on one request or page is seen by later requests of the same session. LoadTimeTrack
 * must run first: it builds the TimeTrack object, stores it in session and sets languageSession.
 * The rights checks, audits, grid helpers and downloads all reach the data layer through that
 * stored object. OnLoad maps languageSession to a culture before the page's Load handlers run, so
 * resource strings used afterwards come out in the user's language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.UI;
using TimeLogic;
using time.track.framework;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.Enums;
using static time.track.utils.Shared;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;

public partial class BasePageExtended : BasePage
{
    #region ===== SESSION HELPER =====

    // Helper genérico para recuperar sessão sem duplicar try/catch
    protected T GetSessionValue<T>(string key)
    {
        // Returns default(T) in four cases: there is no session, the key is missing, the key holds
        // null, or the stored object cannot be cast to T. The catch turns any exception during the
        // read into that default. For value types the default looks the same as a stored zero: if
        // "monthWorkRes" holds 0, or holds a string by mistake, the int getter gives 0 either way.
        try
        {
            // The cast is an unboxing or reference cast, not a conversion. A boxed int read as
            // long, or a DataTable read as a List, throws inside the try and comes back as
            // default.
            return Session != null && Session[key] != null
                ? (T)Session[key]
                : default;
        }
        catch
        {
            return default;
        }
    }

    // Helper genérico para definir valores na sessão
    protected void SetSessionValue(string key, object value)
    {
        // With no session the write is dropped without an error, so a later get of the same key
        // returns default and nothing shows that the value was lost.
        if (Session == null) return;
        // Storing null makes later reads of this key return default, because GetSessionValue
        // treats a null entry like a missing one.
        Session[key] = value;
    }

    #endregion

    #region ==== CORE SYSTEM SESSIONS ====

    // Lógica principal do TimeTrack
    public TimeLogic.TimeTrack TimeTrackLogic
    {
        // The TimeTrack object built by LoadTimeTrack lives under this key. Every derived property
        // that follows and most helpers dereference it, so until LoadTimeTrack has stored it they
        // see null or throw.
        get => GetSessionValue<TimeLogic.TimeTrack>("timeTrackLogic");
        set => SetSessionValue("timeTrackLogic", value);
    }

    // Token de acesso à AI
    public string AiAccessToken
    {
        get => GetSessionValue<string>("AiAccessToken");
        set => SetSessionValue("AiAccessToken", value);
    }

    // IDs dos funcionários selecionados (DataAssignment)
    public List<Guid> EmployeesDataAssignmentIdsSelected
    {
        get => GetSessionValue<List<Guid>>("EmployeesDataAssignmentIdsSelected");
        set => SetSessionValue("EmployeesDataAssignmentIdsSelected", value);
    }

    // Parâmetros do sistema
    public ParameterSettings ParametersDto => TimeTrackLogic?.Logic?.Parameters?.ParametersDto;

    // Detalhes do funcionário logado
    public EmployeeDetailsDto EmployeeDetails => TimeTrackLogic?.Logic?.EmployeeDetails;

    // Funcionalidades principais
    public Core Core => TimeTrackLogic?.Logic?.Core;

    // Tabelas auxiliares
    public AuxiliarTablesDto AuxiliarTables => TimeTrackLogic?.Logic?.AuxiliarTables;

    // Camada de base de dados
    public DataLayer.DataLayerDtos Database => TimeTrackLogic?.Logic?.Database;

    // Gerenciador de relatórios
    public time.track.logic.Reporting.ReportsManager ReportsManager => TimeTrackLogic?.Logic?.ReportsManager;

    // Lista de funcionários para tratamento
    public List<EmployeeTreatmentViewModel> EmployeesTreatmentList
    {
        get => GetSessionValue<List<EmployeeTreatmentViewModel>>("EmployeesTreatmentList");
        set => SetSessionValue("EmployeesTreatmentList", value);
    }

    // Funcionário selecionado para tratamento
    public EmployeeTreatmentViewModel EmployeeTreatmentViewModelSelected
    {
        get => GetSessionValue<EmployeeTreatmentViewModel>("EmployeeTreatmentViewModelSelected");
        set => SetSessionValue("EmployeeTreatmentViewModelSelected", value);
    }

    // Ausências vinculadas ao painel
    public List<AbsenceWithReasonDto> PanelAbsenceDtoList
    {
        get => GetSessionValue<List<AbsenceWithReasonDto>>("PanelAbsenceDtoList");
        set => SetSessionValue("PanelAbsenceDtoList", value);
    }

    // Ausência selecionada no painel
    public AbsenceWithReasonDto PanelAbsenceAbsenceSelected
    {
        get => GetSessionValue<AbsenceWithReasonDto>("PanelAbsenceAbsenceSelected");
        set => SetSessionValue("PanelAbsenceAbsenceSelected", value);
    }

    // Férias vinculadas ao painel
    public List<VacationViewModel> PanelVacationDtoList
    {
        get => GetSessionValue<List<VacationViewModel>>("PanelVacationDtoList");
        set => SetSessionValue("PanelVacationDtoList", value);
    }

    // Férias selecionada no painel
    public VacationViewModel PanelVacationVacationSelected
    {
        get => GetSessionValue<VacationViewModel>("PanelVacationVacationSelected");
        set => SetSessionValue("PanelVacationVacationSelected", value);
    }

    #endregion

    #region ==== USER & SESSION DATA ====

    // ID Profile
    public string IdProfile
    {
        get => GetSessionValue<string>("IdProfile");
        set => SetSessionValue("IdProfile", value);
    }

    // Idioma atual da sessão
    public string languageSession
    {
        // Holds either a short code such as "PT" or a culture name such as "es-ES", as written by
        // LoadTimeTrack. OnLoad and SetLanguage accept both forms.
        get => GetSessionValue<string>("languageSession");
        set => SetSessionValue("languageSession", value);
    }

    // Indica se o usuário está editando uma tarefa
    public bool EditTask
    {
        // A bool read from session is false when the key was never set, so a fresh session reads
        // false here.
        get => GetSessionValue<bool>("EditTask");
        set => SetSessionValue("EditTask", value);
    }

    // ID atual de movimento de teletrabalho (Telework)
    public string idMovementTelework
    {
        get => GetSessionValue<string>("idMovementTelework");
        set => SetSessionValue("idMovementTelework", value);
    }

    #endregion

    #region ==== REPORT TEMPERATURE ====

    // ID do departamento filtrado
    public string idDepartmentFilterSelected
    {
        get => GetSessionValue<string>("idDepartmentFilterSelected");
        set => SetSessionValue("idDepartmentFilterSelected", value);
    }

    // Modo de estado da temperatura
    public int radioButtonTemperatureFilterSelected
    {
        get => GetSessionValue<int>("radioButtonTemperatureFilterSelected");
        // Reads 0 when the key is unset or holds something other than a boxed int.
        set => SetSessionValue("radioButtonTemperatureFilterSelected", value);
    }
    public DataTable dtReportTemperature
    {
        get => GetSessionValue<DataTable>("dtReportTemperature");
        set => SetSessionValue("dtReportTemperature", value);
    }
    #endregion

    #region ==== TASKS MANAGEMENT ====

    // Lista de tarefas
    public DataTable dtTasks
    {
        get => GetSessionValue<DataTable>("dtTasks");
        set => SetSessionValue("dtTasks", value);
    }

    #endregion

    #region ==== CANTEEN ====

    // Tipos de pratos do cantina
    public DataTable dtCanteenPlatesType
    {
        get => GetSessionValue<DataTable>("dtCanteenPlatesType");
        set => SetSessionValue("dtCanteenPlatesType", value);
    }

    // Pratos de cantina
    public DataTable dtCanteenPlates
    {
        get => GetSessionValue<DataTable>("dtCanteenPlates");
        set => SetSessionValue("dtCanteenPlates", value);
    }

    #endregion

    #region ==== MARCAÇÕES (MOVS) ====

    // ID das marcações sendo editadas
    public string idMovimentsEdit
    {
        get => GetSessionValue<string>("idMovimentsEdit");
        set => SetSessionValue("idMovimentsEdit", value);
    }

    // Lista de marcações em edição
    public DataTable dtMovimentsEdit
    {
        get => GetSessionValue<DataTable>("dtMovimentsEdit");
        set => SetSessionValue("dtMovimentsEdit", value);
    }

    #endregion

    #region ==== ID DE TAREFAS POR SETOR ====

    // ID para edição de validação de setor
    public string idTaskManagementSectorsValidationEdit
    {
        get => GetSessionValue<string>("idTaskManagementSectorsValidationEdit");
        set => SetSessionValue("idTaskManagementSectorsValidationEdit", value);
    }

    #endregion

    #region ==== EDIÇÃO ====

    // ID do funcionário
    public string idEmployeeEdit
    {
        get => GetSessionValue<string>("idEmployeeEdit");
        set => SetSessionValue("idEmployeeEdit", value);
    }

    // Data de edição do registro de presença
    public DateTime dateEmployeeEdit
    {
        // An unset date reads as DateTime.MinValue, not null, so callers must compare against that
        // value to detect that no date was stored.
        get => GetSessionValue<DateTime>("dateEmployeeEdit");
        set => SetSessionValue("dateEmployeeEdit", value);
    }

    // ID de exceção tratada no portal
    public string idExceptionTrated
    {
        get => GetSessionValue<string>("idExceptionTrated");
        set => SetSessionValue("idExceptionTrated", value);
    }

    // IDs de pratos selecionados
    public string idsCanteenMenuPlates
    {
        get => GetSessionValue<string>("idsCanteenMenuPlates");
        set => SetSessionValue("idsCanteenMenuPlates", value);
    }

    #endregion

    #region ===== CANTINA - MENUS E PRATOS =====

    // Tabelas base de cantina
    public DataTable dtCanteenMenuBuild
    {
        get => GetSessionValue<DataTable>("dtCanteenMenuBuild");
        set => SetSessionValue("dtCanteenMenuBuild", value);
    }
    /// <summary>
    /// Untyped list: its elements come back as object and each must be cast by the caller.
    /// </summary>
    public ArrayList weeks
    {
        get => GetSessionValue<ArrayList>("weeks");
        set => SetSessionValue("weeks", value);
    }
    public DataTable dtWeeks
    {
        get => GetSessionValue<DataTable>("dtWeeks");
        set => SetSessionValue("dtWeeks", value);
    }
    public DataTable dtCanteenMenuCreateEdit
    {
        get => GetSessionValue<DataTable>("dtCanteenMenuCreateEdit");
        set => SetSessionValue("dtCanteenMenuCreateEdit", value);
    }
    public DataTable dtCanteenMenu
    {
        get => GetSessionValue<DataTable>("dtCanteenMenu");
        set => SetSessionValue("dtCanteenMenu", value);
    }
    public DataTable dtCanteenMenuReservation
    {
        get => GetSessionValue<DataTable>("dtCanteenMenuReservation");
        set => SetSessionValue("dtCanteenMenuReservation", value);
    }
    public DataTable dtCanteenPlatesCreateEdit
    {
        get => GetSessionValue<DataTable>("dtCanteenPlatesCreateEdit");
        set => SetSessionValue("dtCanteenPlatesCreateEdit", value);
    }
    public DataTable dtCanteenPlatesTypeDetails
    {
        get => GetSessionValue<DataTable>("dtCanteenPlatesTypeDetails");
        set => SetSessionValue("dtCanteenPlatesTypeDetails", value);
    }
    public DataTable dtListCanteenMenuReservation
    {
        get => GetSessionValue<DataTable>("dtListCanteenMenuReservation");
        set => SetSessionValue("dtListCanteenMenuReservation", value);
    }

    #endregion

    #region ===== CANTINA - RELATÓRIOS =====

    public DataTable dtReportCanteenMenuReservation
    {
        get => GetSessionValue<DataTable>("dtReportCanteenMenuReservation");
        set => SetSessionValue("dtReportCanteenMenuReservation", value);
    }
    public DataTable dtReportCanteenMenuReservationCheckIn
    {
        get => GetSessionValue<DataTable>("dtReportCanteenMenuReservationCheckIn");
        set => SetSessionValue("dtReportCanteenMenuReservationCheckIn", value);
    }
    public DataTable dtReportCanteenMenuReservationPlates
    {
        get => GetSessionValue<DataTable>("dtReportCanteenMenuReservationPlates");
        set => SetSessionValue("dtReportCanteenMenuReservationPlates", value);
    }
    public DataTable dtReportCanteenMenuReservationPlatesCheckIn
    {
        get => GetSessionValue<DataTable>("dtReportCanteenMenuReservationPlatesCheckIn");
        set => SetSessionValue("dtReportCanteenMenuReservationPlatesCheckIn", value);
    }

    #endregion

    #region ===== REGISTO DE MARCAÇÕES =====

    public DataTable sDtMovs
    {
        get => GetSessionValue<DataTable>("sDtMovs");
        set => SetSessionValue("sDtMovs", value);
    }

    #endregion

    #region ===== FOTO DE FUNCIONÁRIO =====

    public string photoFileName
    {
        get => GetSessionValue<string>("photoFileName");
        set => SetSessionValue("photoFileName", value);
    }

    #endregion

    #region ===== PARÂMETROS DE COLABORADORES =====

    public DataTable dtEmployeesParameters
    {
        get => GetSessionValue<DataTable>("dtEmployeesParameters");
        set => SetSessionValue("dtEmployeesParameters", value);
    }

    #endregion

    #region ===== FOTO SESSION =====

    public string sessionPhotoPath
    {
        get => GetSessionValue<string>("sessionPhotoPath");
        set => SetSessionValue("sessionPhotoPath", value);
    }

    public Bitmap companyPhoto
    {
        get => GetSessionValue<Bitmap>("companyPhoto");
        set => SetSessionValue("companyPhoto", value);
    }

    #endregion

    #region ===== GESTÃO DE COLABORADORES =====

    public bool sessionPhotoChanged
    {
        // False until a page sets it, and it stays true in the session until something sets it
        // back.
        get => GetSessionValue<bool>("sessionPhotoChanged");
        set => SetSessionValue("sessionPhotoChanged", value);
    }

    public string sessionPhotoFileName
    {
        get => GetSessionValue<string>("sessionPhotoFileName");
        set => SetSessionValue("sessionPhotoFileName", value);
    }
    #endregion

    #region ===== APROVAÇÃO HORAS DE CONDUÇÃO =====

    public DataTable dtApproveDriveHour
    {
        get => GetSessionValue<DataTable>("dtApproveDriveHour");
        set => SetSessionValue("dtApproveDriveHour", value);
    }

    #endregion

    #region ===== CONSULTA DE MARCAÇÕES ADMIN =====

    public DataTable dtApproveMovimentsAdmin
    {
        get => GetSessionValue<DataTable>("dtApproveMovimentsAdmin");
        set => SetSessionValue("dtApproveMovimentsAdmin", value);
    }

    #endregion
    #region ===== CONSULTA DE EMPLOYEE MOVEMENT =====

    public DataTable dtMovsList
    {
        get => GetSessionValue<DataTable>("dtMovsList");
        set => SetSessionValue("dtMovsList", value);
    }
    #endregion
    #region ===== MOVIMENTOS DE COLABORADOR =====
    public DataTable dtEmployeeMovements
    {
        get => GetSessionValue<DataTable>("dtEmployeeMovements");
        set => SetSessionValue("dtEmployeeMovements", value);
    }
    #endregion
    #region ===== RESUMO DE TRABALHO DE COLABORADORES =====
    public string idEmpWorkRes
    {
        get => GetSessionValue<string>("idEmpWorkRes");
        set => SetSessionValue("idEmpWorkRes", value);
    }
    public string idDepWorkRes
    {
        get => GetSessionValue<string>("idDepWorkRes");
        set => SetSessionValue("idDepWorkRes", value);
    }
    /// <summary>
    /// Month and year of this summary read 0 when unset, which is not a valid month, so a 0 here
    /// means no period was stored.
    /// </summary>
    public int monthWorkRes
    {
        get => GetSessionValue<int>("monthWorkRes");
        set => SetSessionValue("monthWorkRes", value);
    }
    public int yearWorkRes
    {
        get => GetSessionValue<int>("yearWorkRes");
        set => SetSessionValue("yearWorkRes", value);
    }
    public DataTable workRes
    {
        get => GetSessionValue<DataTable>("workRes");
        set => SetSessionValue("workRes", value);
    }
    public DataTable workResOriginal
    {
        get => GetSessionValue<DataTable>("workResOriginal");
        set => SetSessionValue("workResOriginal", value);
    }
    /// <summary>
    /// Both select-all flags read false in a new session.
    /// </summary>
    public bool selectAll
    {
        get => GetSessionValue<bool>("selectAll");
        set => SetSessionValue("selectAll", value);
    }

    public DataTable workRes2
    {
        get => GetSessionValue<DataTable>("workRes2");
        set => SetSessionValue("workRes2", value);
    }
    public bool selectAll2
    {
        get => GetSessionValue<bool>("selectAll2");
        set => SetSessionValue("selectAll2", value);
    }
    public DataTable movs
    {
        get => GetSessionValue<DataTable>("movs");
        set => SetSessionValue("movs", value);
    }
    /// <summary>
    /// The property name carries a leading underscore but the session key does not, so
    /// Session["dtEmployees"] and this property hold the same table.
    /// </summary>
    public DataTable _dtEmployees
    {
        get => GetSessionValue<DataTable>("dtEmployees");
        set => SetSessionValue("dtEmployees", value);
    }
    /// <summary>
    /// Stored under "dtAllEmployees", without the underscore of the property name.
    /// </summary>
    public DataTable _dtAllEmployees
    {
        get => GetSessionValue<DataTable>("dtAllEmployees");
        set => SetSessionValue("dtAllEmployees", value);
    }
    public DataTable dtWorkResume
    {
        get => GetSessionValue<DataTable>("dtWorkResume");
        set => SetSessionValue("dtWorkResume", value);
    }
    public DataTable result
    {
        get => GetSessionValue<DataTable>("result");
        set => SetSessionValue("result", value);
    }
    #endregion
    #region ===== CONSULTA DETALHADA DE MARCAÇÕES =====
    public string idEmployeeEmployeeMovements
    {
        get => GetSessionValue<string>("idEmployeeEmployeeMovements");
        set => SetSessionValue("idEmployeeEmployeeMovements", value);
    }
    /// <summary>
    /// Month and year read 0 until set, as with the other int session values.
    /// </summary>
    public int monthEmployeeMovements
    {
        get => GetSessionValue<int>("monthEmployeeMovements");
        set => SetSessionValue("monthEmployeeMovements", value);
    }
    public int yearEmployeeMovements
    {
        get => GetSessionValue<int>("yearEmployeeMovements");
        set => SetSessionValue("yearEmployeeMovements", value);
    }

    public DataTable dtMoviments
    {
        get => GetSessionValue<DataTable>("dtMoviments");
        set => SetSessionValue("dtMoviments", value);
    }
    #endregion

    #region ===== RELATÓRIOS =====

    public DataTable selectedEmployees
    {
        get => GetSessionValue<DataTable>("selectedEmployees");
        set => SetSessionValue("selectedEmployees", value);
    }
    public DataTable TotalEmployees
    {
        get => GetSessionValue<DataTable>("TotalEmployees");
        set => SetSessionValue("TotalEmployees", value);
    }
    public string tempPath
    {
        get => GetSessionValue<string>("tempPath");
        set => SetSessionValue("tempPath", value);
    }
    public DataTable _finalresult12
    {
        get => GetSessionValue<DataTable>("_finalresult12");
        set => SetSessionValue("_finalresult12", value);
    }
    public DataTable _finalresultForm9
    {
        get => GetSessionValue<DataTable>("_finalresultForm9");
        set => SetSessionValue("_finalresultForm9", value);
    }
    public DataTable _finalresultArtsoft
    {
        get => GetSessionValue<DataTable>("_finalresultArtsoft");
        set => SetSessionValue("_finalresultArtsoft", value);
    }
    public DataTable _finalresult5
    {
        get => GetSessionValue<DataTable>("_finalresult5");
        set => SetSessionValue("_finalresult5", value);
    }
    public DataTable _finalresultForm3
    {
        get => GetSessionValue<DataTable>("_finalresultForm3");
        set => SetSessionValue("_finalresultForm3", value);
    }
    public DataTable _finalresult22
    {
        get => GetSessionValue<DataTable>("_finalresult22");
        set => SetSessionValue("_finalresult22", value);
    }
    public string listEmployees
    {
        get => GetSessionValue<string>("listEmployees");
        set => SetSessionValue("listEmployees", value);
    }
    public DataTable _finalresult23
    {
        get => GetSessionValue<DataTable>("_finalresult23");
        set => SetSessionValue("_finalresult23", value);
    }
    public string token
    {
        get => GetSessionValue<string>("token");
        set => SetSessionValue("token", value);
    }
    public DataTable _finalresult15
    {
        get => GetSessionValue<DataTable>("_finalresult15");
        set => SetSessionValue("_finalresult15", value);
    }
    public DataTable _finalresult3
    {
        get => GetSessionValue<DataTable>("_finalresult3");
        set => SetSessionValue("_finalresult3", value);
    }
    public DataTable _finalresult17
    {
        get => GetSessionValue<DataTable>("_finalresult17");
        set => SetSessionValue("_finalresult17", value);
    }
    public DataTable _finalresult19
    {
        get => GetSessionValue<DataTable>("_finalresult19");
        set => SetSessionValue("_finalresult19", value);
    }
    public DataTable _finalresult33
    {
        get => GetSessionValue<DataTable>("_finalresult33");
        set => SetSessionValue("_finalresult33", value);
    }
    public DataTable _finalresult34
    {
        get => GetSessionValue<DataTable>("_finalresult34");
        set => SetSessionValue("_finalresult34", value);
    }
    public DataTable _finalresult11
    {
        get => GetSessionValue<DataTable>("_finalresult11");
        set => SetSessionValue("_finalresult11", value);
    }
    public DataTable _finalresultForm8
    {
        get => GetSessionValue<DataTable>("_finalresultForm8");
        set => SetSessionValue("_finalresultForm8", value);
    }
    public List<string> _emplIds
    {
        get => GetSessionValue<List<string>>("_emplIds");
        set => SetSessionValue("_emplIds", value);
    }
    public DataTable _finalresult7
    {
        get => GetSessionValue<DataTable>("_finalresult7");
        set => SetSessionValue("_finalresult7", value);
    }
    public DataTable _finalresultForm4
    {
        get => GetSessionValue<DataTable>("_finalresultForm4");
        set => SetSessionValue("_finalresultForm4", value);
    }
    public DataTable dtExcel
    {
        get => GetSessionValue<DataTable>("dtExcel");
        set => SetSessionValue("dtExcel", value);
    }
    public DataTable dtExcel2
    {
        get => GetSessionValue<DataTable>("dtExcel2");
        set => SetSessionValue("dtExcel2", value);
    }
    /// <summary>
    /// Stored under "dtTOConlineExport", not under the property name.
    /// </summary>
    public DataTable dtTOConline
    {
        get => GetSessionValue<DataTable>("dtTOConlineExport");
        set => SetSessionValue("dtTOConlineExport", value);
    }
    public string fullPathTocExport
    {
        get => GetSessionValue<string>("fullPathTocExport");
        set => SetSessionValue("fullPathTocExport", value);
    }
    public string filenameTocExport
    {
        get => GetSessionValue<string>("filenameTocExport");
        set => SetSessionValue("filenameTocExport", value);
    }
    public DataTable _finalresult10
    {
        get => GetSessionValue<DataTable>("_finalresult10");
        set => SetSessionValue("_finalresult10", value);
    }
    public DataTable _finalresultForm7
    {
        get => GetSessionValue<DataTable>("_finalresultForm7");
        set => SetSessionValue("_finalresultForm7", value);
    }
    public DataTable _finalresult9
    {
        get => GetSessionValue<DataTable>("_finalresult9");
        set => SetSessionValue("_finalresult9", value);
    }
    public DataTable _finalresultForm6
    {
        get => GetSessionValue<DataTable>("_finalresultForm6");
        set => SetSessionValue("_finalresultForm6", value);
    }
    public DataTable dtExcel8
    {
        get => GetSessionValue<DataTable>("dtExcel8");
        set => SetSessionValue("dtExcel8", value);
    }
    public DataTable _finalresult2
    {
        get => GetSessionValue<DataTable>("_finalresult2");
        set => SetSessionValue("_finalresult2", value);
    }
    public DataTable _finalresult
    {
        get => GetSessionValue<DataTable>("_finalresult");
        set => SetSessionValue("_finalresult", value);
    }
    public DataTable _finalresultForm
    {
        get => GetSessionValue<DataTable>("_finalresultForm");
        set => SetSessionValue("_finalresultForm", value);
    }
    public DataTable _finalresult16
    {
        get => GetSessionValue<DataTable>("_finalresult16");
        set => SetSessionValue("_finalresult16", value);
    }
    public DataTable _finalresult14
    {
        get => GetSessionValue<DataTable>("_finalresult14");
        set => SetSessionValue("_finalresult14", value);
    }
    public DataTable _finalresultForm11
    {
        get => GetSessionValue<DataTable>("_finalresultForm11");
        set => SetSessionValue("_finalresultForm11", value);
    }
    public DataTable _finalresult21
    {
        get => GetSessionValue<DataTable>("_finalresult21");
        set => SetSessionValue("_finalresult21", value);
    }
    public DataTable _finalresultForm13
    {
        get => GetSessionValue<DataTable>("_finalresultForm13");
        set => SetSessionValue("_finalresultForm13", value);
    }
    public DataTable _finalresult20
    {
        get => GetSessionValue<DataTable>("_finalresult20");
        set => SetSessionValue("_finalresult20", value);
    }
    public DataTable _finalresultForm12
    {
        get => GetSessionValue<DataTable>("_finalresultForm12");
        set => SetSessionValue("_finalresultForm12", value);
    }
    public DataTable _finalresult13
    {
        get => GetSessionValue<DataTable>("_finalresult13");
        set => SetSessionValue("_finalresult13", value);
    }
    public DataTable _finalresultForm10
    {
        get => GetSessionValue<DataTable>("_finalresultForm10");
        set => SetSessionValue("_finalresultForm10", value);
    }
    public DataTable dtExcel7
    {
        get => GetSessionValue<DataTable>("dtExcel7");
        set => SetSessionValue("dtExcel7", value);
    }
    public DataTable _finalresult18
    {
        get => GetSessionValue<DataTable>("_finalresult18");
        set => SetSessionValue("_finalresult18", value);
    }
    public DataTable _finalresult8
    {
        get => GetSessionValue<DataTable>("_finalresult8");
        set => SetSessionValue("_finalresult8", value);
    }
    public DataTable _finalresultForm5
    {
        get => GetSessionValue<DataTable>("_finalresultForm5");
        set => SetSessionValue("_finalresultForm5", value);
    }
    public DataTable _finalresult6
    {
        get => GetSessionValue<DataTable>("_finalresult6");
        set => SetSessionValue("_finalresult6", value);
    }
    public DataTable dtExcel5
    {
        get => GetSessionValue<DataTable>("dtExcel5");
        set => SetSessionValue("dtExcel5", value);
    }
    public DataTable dtExcel6
    {
        get => GetSessionValue<DataTable>("dtExcel6");
        set => SetSessionValue("dtExcel6", value);
    }
    public DataTable _finalresult4
    {
        get => GetSessionValue<DataTable>("_finalresult4");
        set => SetSessionValue("_finalresult4", value);
    }
    public DataTable _finalresultForm2
    {
        get => GetSessionValue<DataTable>("_finalresultForm2");
        set => SetSessionValue("_finalresultForm2", value);
    }
    public DataTable dtRoundMinutes
    {
        get => GetSessionValue<DataTable>("dtRoundMinutes");
        set => SetSessionValue("dtRoundMinutes", value);
    }
    public DataTable dtProofOfLifeReport
    {
        get => GetSessionValue<DataTable>("dtProofOfLifeReport");
        set => SetSessionValue("dtProofOfLifeReport", value);
    }
    public DataTable dtProofOfLifeReportEmployees
    {
        get => GetSessionValue<DataTable>("dtProofOfLifeReportEmployees");
        set => SetSessionValue("dtProofOfLifeReportEmployees", value);
    }
    public DataTable dtProofOfLifeReportStatistics
    {
        get => GetSessionValue<DataTable>("dtProofOfLifeReportStatistics");
        set => SetSessionValue("dtProofOfLifeReportStatistics", value);
    }
    public bool showExtraHours
    {
        get => GetSessionValue<bool>("showExtraHours");
        set => SetSessionValue("showExtraHours", value);
    }
    public bool nightWork
    {
        get => GetSessionValue<bool>("nightWork");
        set => SetSessionValue("nightWork", value);
    }
    public bool weekreport
    {
        get => GetSessionValue<bool>("weekreport");
        set => SetSessionValue("weekreport", value);
    }
    public DataTable resultResumeExtraHours
    {
        get => GetSessionValue<DataTable>("resultResumeExtraHours");
        set => SetSessionValue("resultResumeExtraHours", value);
    }
    public DataTable selectedEmployeesResumeExtraHours
    {
        get => GetSessionValue<DataTable>("selectedEmployeesResumeExtraHours");
        set => SetSessionValue("selectedEmployeesResumeExtraHours", value);
    }

    public DataTable resultResumeDelays
    {
        get => GetSessionValue<DataTable>("resultResumeDelays");
        set => SetSessionValue("resultResumeDelays", value);
    }
    public DataTable selectedEmployeesResumeDelays
    {
        get => GetSessionValue<DataTable>("selectedEmployeesResumeDelays");
        set => SetSessionValue("selectedEmployeesResumeDelays", value);
    }
    public DataTable dtEmployeeDayResumeMovements
    {
        get => GetSessionValue<DataTable>("dtEmployeeDayResumeMovements");
        set => SetSessionValue("dtEmployeeDayResumeMovements", value);
    }
    /// <summary>
    /// Read as double. A value stored as int or decimal does not unbox to double and reads back as
    /// 0.
    /// </summary>
    public double totalVacations
    {
        get => GetSessionValue<double>("totalVacations");
        set => SetSessionValue("totalVacations", value);
    }
    /// <summary>
    /// Hours and minutes of each total are kept as separate int keys, each 0 until set.
    /// </summary>
    public int totalMinHours
    {
        get => GetSessionValue<int>("totalMinHours");
        set => SetSessionValue("totalMinHours", value);
    }
    public int totalMinMinutes
    {
        get => GetSessionValue<int>("totalMinMinutes");
        set => SetSessionValue("totalMinMinutes", value);
    }
    public int totalWorkHours
    {
        get => GetSessionValue<int>("totalWorkHours");
        set => SetSessionValue("totalWorkHours", value);
    }
    public int totalWorkMinutes
    {
        get => GetSessionValue<int>("totalWorkMinutes");
        set => SetSessionValue("totalWorkMinutes", value);
    }
    public int totalUnjustifiedHours
    {
        get => GetSessionValue<int>("totalUnjustifiedHours");
        set => SetSessionValue("totalUnjustifiedHours", value);
    }
    public int totalUnjustifiedMinutes
    {
        get => GetSessionValue<int>("totalUnjustifiedMinutes");
        set => SetSessionValue("totalUnjustifiedMinutes", value);
    }
    public int totalJustifiedHours
    {
        get => GetSessionValue<int>("totalJustifiedHours");
        set => SetSessionValue("totalJustifiedHours", value);
    }
    public int totalJustifiedMinutes
    {
        get => GetSessionValue<int>("totalJustifiedMinutes");
        set => SetSessionValue("totalJustifiedMinutes", value);
    }
    public DataTable result2
    {
        get => GetSessionValue<DataTable>("result2");
        set => SetSessionValue("result2", value);
    }
    public DataTable selectedDevices
    {
        get => GetSessionValue<DataTable>("selectedDevices");
        set => SetSessionValue("selectedDevices", value);
    }
    public DataTable dtResultMovementsZones
    {
        get => GetSessionValue<DataTable>("dtResultMovementsZones");
        set => SetSessionValue("dtResultMovementsZones", value);
    }
    public DataTable selectedZones
    {
        get => GetSessionValue<DataTable>("selectedZones");
        set => SetSessionValue("selectedZones", value);
    }
    public DataTable dtZones
    {
        get => GetSessionValue<DataTable>("dtZones");
        set => SetSessionValue("dtZones", value);
    }
    public DataTable dtResultReportDeviceMoviments
    {
        get => GetSessionValue<DataTable>("dtResultReportDeviceMoviments");
        set => SetSessionValue("dtResultReportDeviceMoviments", value);
    }
    /// <summary>
    /// Reads 0 when unset.
    /// </summary>
    public int totalFinal
    {
        get => GetSessionValue<int>("totalFinal");
        set => SetSessionValue("totalFinal", value);
    }
    public DataTable dtResult9
    {
        get => GetSessionValue<DataTable>("dtResult9");
        set => SetSessionValue("dtResult9", value);
    }
    public DataTable profileMonthSchedules
    {
        get => GetSessionValue<DataTable>("profileMonthSchedules");
        set => SetSessionValue("profileMonthSchedules", value);
    }
    public string selectedProfile
    {
        get => GetSessionValue<string>("selectedProfile");
        set => SetSessionValue("selectedProfile", value);
    }
    public string idSelectedMonthSchedule
    {
        get => GetSessionValue<string>("idSelectedMonthSchedule");
        set => SetSessionValue("idSelectedMonthSchedule", value);
    }
    public string sessionIdSchedulesChange
    {
        get => GetSessionValue<string>("sessionIdSchedulesChange");
        set => SetSessionValue("sessionIdSchedulesChange", value);
    }
    public string sessionIdPrimarySchedule
    {
        get => GetSessionValue<string>("sessionIdPrimarySchedule");
        set => SetSessionValue("sessionIdPrimarySchedule", value);
    }
    public DataTable sessionDtNotTrated
    {
        get => GetSessionValue<DataTable>("sessionDtNotTrated");
        set => SetSessionValue("sessionDtNotTrated", value);
    }
    public DataTable dtTask
    {
        get => GetSessionValue<DataTable>("dtTask");
        set => SetSessionValue("dtTask", value);
    }
    /// <summary>
    /// The icon path, name and bytes are kept under keys ending in "Machines", which differ from
    /// the property names.
    /// </summary>
    public string iconPath
    {
        get => GetSessionValue<string>("iconPathMachines");
        set => SetSessionValue("iconPathMachines", value);
    }
    public string iconFileName
    {
        get => GetSessionValue<string>("iconFileNameMachines");
        set => SetSessionValue("iconFileNameMachines", value);
    }
    public byte[] iconFileBytes
    {
        get => GetSessionValue<byte[]>("iconFileBytesMachines");
        set => SetSessionValue("iconFileBytesMachines", value);
    }
    public DataTable sessionDataTableMachines
    {
        get => GetSessionValue<DataTable>("sessionDataTableMachines");
        set => SetSessionValue("sessionDataTableMachines", value);
    }
    public string idSectorsMovements
    {
        get => GetSessionValue<string>("idSectorsMovements");
        set => SetSessionValue("idSectorsMovements", value);
    }
    /// <summary>
    /// A single DataRow is stored. It stays attached to its table, so changes made through this row
    /// also show in that table.
    /// </summary>
    public DataRow drTaskManagementSectors
    {
        get => GetSessionValue<DataRow>("drTaskManagementSectors");
        set => SetSessionValue("drTaskManagementSectors", value);
    }
    public string idTaskManagementSectors
    {
        get => GetSessionValue<string>("idTaskManagementSectors");
        set => SetSessionValue("idTaskManagementSectors", value);
    }
    public string idTaskManagementEmployeesOrMachinesMovements
    {
        get => GetSessionValue<string>("idTaskManagementEmployeesOrMachinesMovements");
        set => SetSessionValue("idTaskManagementEmployeesOrMachinesMovements", value);
    }
    public DataTable resultReportTaskManagementByDepartment
    {
        get => GetSessionValue<DataTable>("resultReportTaskManagementByDepartment");
        set => SetSessionValue("resultReportTaskManagementByDepartment", value);
    }
    public DataTable selectCostCenter
    {
        get => GetSessionValue<DataTable>("selectCostCenter");
        set => SetSessionValue("selectCostCenter", value);
    }
    public DataTable resultHoursPerTaskPerSectors
    {
        get => GetSessionValue<DataTable>("resultHoursPerTaskPerSectors");
        set => SetSessionValue("resultHoursPerTaskPerSectors", value);
    }
    public DataTable resultEmployeesBySectors
    {
        get => GetSessionValue<DataTable>("resultEmployeesBySectors");
        set => SetSessionValue("resultEmployeesBySectors", value);
    }
    public DataTable resultHoursPerSectors
    {
        get => GetSessionValue<DataTable>("resultHoursPerSectors");
        set => SetSessionValue("resultHoursPerSectors", value);
    }
    public DataTable _dtSectors
    {
        get => GetSessionValue<DataTable>("_dtSectors");
        set => SetSessionValue("_dtSectors", value);
    }
    public DataTable resultMachinesBySectors
    {
        get => GetSessionValue<DataTable>("resultMachinesBySectors");
        set => SetSessionValue("resultMachinesBySectors", value);
    }
    public DataTable _dtMachines
    {
        get => GetSessionValue<DataTable>("_dtMachines");
        set => SetSessionValue("_dtMachines", value);
    }
    public DataTable dtSectors
    {
        get => GetSessionValue<DataTable>("dtSectors");
        set => SetSessionValue("dtSectors", value);
    }
    /// <summary>
    /// Reads 0 in a new session, so code that counts upward from it starts at 1 after the first
    /// increment.
    /// </summary>
    public int lastNumber
    {
        get => GetSessionValue<int>("lastNumber");
        set => SetSessionValue("lastNumber", value);
    }
    public DataTable dtSector
    {
        get => GetSessionValue<DataTable>("dtSector");
        set => SetSessionValue("dtSector", value);
    }
    public DataTable dtSectorsMovements
    {
        get => GetSessionValue<DataTable>("dtSectorsMovements");
        set => SetSessionValue("dtSectorsMovements", value);
    }
    /// <summary>
    /// Shares the "dtTasks" key with dtTasks, so both properties read and write the same table.
    /// dtTask uses a separate key.
    /// </summary>
    public DataTable DtTasks
    {
        get => GetSessionValue<DataTable>("dtTasks");
        set => SetSessionValue("dtTasks", value);
    }
    public DataTable sessionDataTableTaskManagement
    {
        get => GetSessionValue<DataTable>("sessionDataTableTaskManagement");
        set => SetSessionValue("sessionDataTableTaskManagement", value);
    }
    public DataTable dtTaskManagementMovements
    {
        get => GetSessionValue<DataTable>("dtTaskManagementMovements");
        set => SetSessionValue("dtTaskManagementMovements", value);
    }
    public string idEmployeeTaskManagementMovements
    {
        get => GetSessionValue<string>("idEmployeeTaskManagementMovements");
        set => SetSessionValue("idEmployeeTaskManagementMovements", value);
    }
    public int monthTaskManagementMovements
    {
        get => GetSessionValue<int>("monthTaskManagementMovements");
        set => SetSessionValue("monthTaskManagementMovements", value);
    }
    public int yearTaskManagementMovements
    {
        get => GetSessionValue<int>("yearTaskManagementMovements");
        set => SetSessionValue("yearTaskManagementMovements", value);
    }
    public DataTable dtTaskManagementMovementsValidation
    {
        get => GetSessionValue<DataTable>("dtTaskManagementMovementsValidation");
        set => SetSessionValue("dtTaskManagementMovementsValidation", value);
    }
    public DataTable dtTaskManagementMovementsWeekView
    {
        get => GetSessionValue<DataTable>("dtTaskManagementMovementsWeekView");
        set => SetSessionValue("dtTaskManagementMovementsWeekView", value);
    }
    public DataTable dtTaskManagementSectors
    {
        get => GetSessionValue<DataTable>("dtTaskManagementSectors");
        set => SetSessionValue("dtTaskManagementSectors", value);
    }
    public DataTable dtTaskManagementSectorsMovements
    {
        get => GetSessionValue<DataTable>("dtTaskManagementSectorsMovements");
        set => SetSessionValue("dtTaskManagementSectorsMovements", value);
    }
    public DataTable dtTaskManagementSectorsMovementsSimple
    {
        get => GetSessionValue<DataTable>("dtTaskManagementSectorsMovementsSimple");
        set => SetSessionValue("dtTaskManagementSectorsMovementsSimple", value);
    }
    public DataTable dtTaskManagementSectorsValidationEdit
    {
        get => GetSessionValue<DataTable>("dtTaskManagementSectorsValidationEdit");
        set => SetSessionValue("dtTaskManagementSectorsValidationEdit", value);
    }
    public DataTable dtTeleworkMovements
    {
        get => GetSessionValue<DataTable>("dtTeleworkMovements");
        set => SetSessionValue("dtTeleworkMovements", value);
    }
    public DataTable dtTeleworkPictures
    {
        get => GetSessionValue<DataTable>("dtTeleworkPictures");
        set => SetSessionValue("dtTeleworkPictures", value);
    }
    public string idEmpVacSel
    {
        get => GetSessionValue<string>("idEmpVacSel");
        set => SetSessionValue("idEmpVacSel", value);
    }
    /// <summary>
    /// The year reads 0 when unset.
    /// </summary>
    public int yearVacSel
    {
        get => GetSessionValue<int>("yearVacSel");
        set => SetSessionValue("yearVacSel", value);
    }
    #endregion
    #region ===== PEDIDO DE DISPENSA DE HORÁRIO AUTOMÁTICO =====
    public DataTable dtTrackingRequest
    {
        get => GetSessionValue<DataTable>("dtTrackingRequest");
        set => SetSessionValue("dtTrackingRequest", value);
    }
    #endregion

    #region ================ PAINEL - AUSÊNCIAS =================

    public DataTable dtAllAbsences
    {
        get => GetSessionValue<DataTable>("dtAllAbsences");
        set => SetSessionValue("dtAllAbsences", value);
    }
    public DataTable dtJustifications
    {
        get => GetSessionValue<DataTable>("dtJustifications");
        set => SetSessionValue("dtJustifications", value);
    }

    public DataTable dtMes
    {
        get => GetSessionValue<DataTable>("dtMes");
        set => SetSessionValue("dtMes", value);
    }
    public DataTable dtAbsencesVacations
    {
        get => GetSessionValue<DataTable>("dtAbsencesVacations");
        set => SetSessionValue("dtAbsencesVacations", value);
    }
    public DataTable dtDepartmentVacations
    {
        get => GetSessionValue<DataTable>("dtDepartmentVacations");
        set => SetSessionValue("dtDepartmentVacations", value);
    }

    /// <summary>
    /// Dictionaries come back as the stored object or null. Callers must create and store one
    /// before adding entries.
    /// </summary>
    public Dictionary<string, string> conflictList
    {
        get => GetSessionValue<Dictionary<string, string>>("conflictList");
        set => SetSessionValue("conflictList", value);
    }
    public Dictionary<string, string> dicNameApprovals
    {
        get => GetSessionValue<Dictionary<string, string>>("dicNameApprovals");
        set => SetSessionValue("dicNameApprovals", value);
    }
    public Dictionary<string, DataRow> absencesList
    {
        get => GetSessionValue<Dictionary<string, DataRow>>("absencesList");
        set => SetSessionValue("absencesList", value);
    }

    public DataTable dtMes1
    {
        get => GetSessionValue<DataTable>("dtMes1");
        set => SetSessionValue("dtMes1", value);
    }
    public DataTable dtMes2
    {
        get => GetSessionValue<DataTable>("dtMes2");
        set => SetSessionValue("dtMes2", value);
    }
    public DataTable dtMes3
    {
        get => GetSessionValue<DataTable>("dtMes3");
        set => SetSessionValue("dtMes3", value);
    }
    public DataTable dtMes4
    {
        get => GetSessionValue<DataTable>("dtMes4");
        set => SetSessionValue("dtMes4", value);
    }
    public DataTable dtMes5
    {
        get => GetSessionValue<DataTable>("dtMes5");
        set => SetSessionValue("dtMes5", value);
    }
    public DataTable dtMes6
    {
        get => GetSessionValue<DataTable>("dtMes6");
        set => SetSessionValue("dtMes6", value);
    }
    public DataTable dtMes7
    {
        get => GetSessionValue<DataTable>("dtMes7");
        set => SetSessionValue("dtMes7", value);
    }
    public DataTable dtMes8
    {
        get => GetSessionValue<DataTable>("dtMes8");
        set => SetSessionValue("dtMes8", value);
    }
    public DataTable dtMes9
    {
        get => GetSessionValue<DataTable>("dtMes9");
        set => SetSessionValue("dtMes9", value);
    }
    public DataTable dtMes10
    {
        get => GetSessionValue<DataTable>("dtMes10");
        set => SetSessionValue("dtMes10", value);
    }
    public DataTable dtMes11
    {
        get => GetSessionValue<DataTable>("dtMes11");
        set => SetSessionValue("dtMes11", value);
    }
    public DataTable dtMes12
    {
        get => GetSessionValue<DataTable>("dtMes12");
        set => SetSessionValue("dtMes12", value);
    }

    #endregion

    // Tabelas para integração corporativa
    public DataTable DtIntegrationCentralGest
    {
        get => GetSessionValue<DataTable>("DtIntegrationCentralGest");
        set => SetSessionValue("DtIntegrationCentralGest", value);
    }
    public DataTable DtIntegrationPowerGest
    {
        get => GetSessionValue<DataTable>("DtIntegrationPowerGest");
        set => SetSessionValue("DtIntegrationPowerGest", value);
    }

    #region ==== RELATÓRIOS: SGA Custom Excel ====

    // Tabela base para geração do relatório personalizado SGA Excel
    public DataTable DtReportSGACustomExcel
    {
        get => GetSessionValue<DataTable>("DtReportSGACustomExcel");
        set => SetSessionValue("DtReportSGACustomExcel", value);
    }
    public DataTable DtToExportReportSGACustomExcel
    {
        get => GetSessionValue<DataTable>("DtToExportReportSGACustomExcel");
        set => SetSessionValue("DtToExportReportSGACustomExcel", value);
    }

    #endregion

    #region ==== ALTERAÇÕES DE HORÁRIO ====

    // Lista de pedidos de alteração de horário
    public DataTable DtSchedulesChangesRequestsList
    {
        get => GetSessionValue<DataTable>("DtSchedulesChangesRequestsList");
        set => SetSessionValue("DtSchedulesChangesRequestsList", value);
    }

    #endregion

    #region ===== HANDLERS =====

    // Aplica o idioma da sessão e chama SetCulture
    protected override void OnLoad(EventArgs e)
    {
        // Maps languageSession to a culture before base.OnLoad, so the page's Load handlers and
        // controls already use it for Resx strings and for number and date formats. The checks run
        // in the order PT, EN, FR, ES. EndsWith is case-sensitive: "pt-PT", "PT" and "es-ES" match
        // by their suffix, while "en-GB" matches only through the lowercase Contains test. A null
        // or unmatched value, such as "de-DE" or a lowercase "en", falls through to the pt-PT
        // default.
        try
        {
            if (languageSession == null || languageSession.EndsWith("PT") || languageSession.ToLower().Contains("pt-pt"))
            {
                SetCulture("pt-PT");
            }
            else if (languageSession.EndsWith("EN") || languageSession.ToLower().Contains("en-en") || languageSession.ToLower().Contains("en-gb"))
            {
                SetCulture("en-GB");
            }
            else if (languageSession.EndsWith("FR") || languageSession.ToLower().Contains("fr-fr"))
            {
                SetCulture("fr-FR");
            }
            else if (languageSession.EndsWith("ES") || languageSession.ToLower().Contains("es-es"))
            {
                SetCulture("es-ES");
            }
            else
            {
                SetCulture();
            }
        }
        catch
        {
            // Any exception while testing the string or resolving the culture still leaves the
            // thread on pt-PT, so page loading goes on.
            SetCulture();
        }

        // Runs last, so the culture set above is already in force when the page's Load handlers
        // run.
        base.OnLoad(e);
    }

    private void SetCulture(string culture = "pt-PT")
    {
        // Sets both cultures. CurrentCulture drives formatting and parsing, and CurrentUICulture
        // selects which Resx resource set is read.
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(culture);
        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
    }

    // Registra um UpdatePanel para atualização
    protected void UpdatePanel_Unload(object sender, EventArgs e)
    {
        // The cast assumes this handler is attached only to UpdatePanel controls. Any other sender
        // throws InvalidCastException.
        var panel = (UpdatePanel)sender;
        RegisterUpdatePanel(panel);
    }

    // Método auxiliar para registrar um UpdatePanel
    protected void RegisterUpdatePanel(UpdatePanel panel)
    {
        // ScriptManager exposes this registration only as a non-public explicit interface
        // implementation, so reflection finds it by its qualified name and invokes it on the
        // page's current manager. If the method is not found, the null-conditional call turns the
        // whole step into a no-op.
        typeof(ScriptManager)
            .GetMethod("System.Web.UI.IScriptManagerInternal.RegisterUpdatePanel", BindingFlags.Instance | BindingFlags.NonPublic)
            ?.Invoke(ScriptManager.GetCurrent(Page), new object[] { panel });
    }

    // Salva log de acesso à página
    protected void SaveLog(string urlPath)
    {
        // Dereferences TimeTrackLogic, Logic, EmployeeDetails and User without checks, so it
        // should run only after ValidateUserAccess has passed. The line holds the client id first,
        // then the user id, username and path.
        Log.Info($"{TimeTrackLogic.ClientId}: idUser: {TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers}, username: {TimeTrackLogic.Logic.EmployeeDetails.User.Username}, URL: {urlPath}");
    }

    #region ==== DIREITOS Utilizador ====

    /// <summary>
    /// Returns true when the page may go on. False means a redirect or an alert has already been
    /// queued and the caller should stop its own setup.
    /// </summary>
    protected bool ValidateUserAccess(Guid? requiredOid = null, bool? module = null)
    {
        // IsNewSession is tested as well, so the first request of any session goes to the login
        // page even when the other objects are present.
        if (TimeTrackLogic == null ||
            TimeTrackLogic.Logic == null ||
            TimeTrackLogic.Logic.EmployeeDetails == null ||
            Session == null ||
            Session.IsNewSession)
        {
            // The redirect keeps the current URL as ReturnUrl, so after login the user comes back
            // to this page.
            RedirectToLoginN();
            return false;
        }

        // The rights and module checks run only on the first GET. Postbacks and callbacks of an
        // already opened page skip them and return true once the login checks pass.
        if (!IsCallback && !IsPostBack)
        {
            // A null requiredOid skips the function check. Access is refused only when
            // FunctionExists returns false for the given id.
            if (requiredOid.HasValue && !TimeTrackLogic.Logic.FunctionExists(requiredOid.Value))
            {
                // With a location, ShowAlertBox shows the toast for 2000 ms and then navigates to
                // the user's home URL. The method returns false right away, without waiting for
                // that navigation.
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return false;
            }

            // A null module skips the check. Only an explicit false refuses access, so true and
            // null behave alike.
            if (module.HasValue && !module.Value)
            {
                ShowAlertBox(Resx.ModuleNotPurchased, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return false;
            }
        }

        return true;
    }

    #endregion

    // Adiciona auditoria de acesso à página
    protected void AddViewPageAudit(string pageKey, string auxiliarkey = "")
    {
        // Builds one description per language by formatting the "ViewPage" resource with the
        // page-name resource of that same language. Example: if "ViewPage" in EN were "Viewed {0}"
        // and pageKey gave "Employees", en becomes "Viewed Employees".
        var pt = string.Format(Shared.Rm_GetString("ViewPage", "PT"), Shared.Rm_GetString(pageKey, "PT"));
        var en = string.Format(Shared.Rm_GetString("ViewPage", "EN"), Shared.Rm_GetString(pageKey, "EN"));
        var fr = string.Format(Shared.Rm_GetString("ViewPage", "FR"), Shared.Rm_GetString(pageKey, "FR"));
        var es = string.Format(Shared.Rm_GetString("ViewPage", "ES"), Shared.Rm_GetString(pageKey, "ES"));
        // An auxiliary key appends " - " and its translation to all four texts. An empty or
        // whitespace-only key adds nothing.
        if (!string.IsNullOrWhiteSpace(auxiliarkey))
        {
            pt += $" - {Shared.Rm_GetString(auxiliarkey, "PT")}";
            en += $" - {Shared.Rm_GetString(auxiliarkey, "EN")}";
            fr += $" - {Shared.Rm_GetString(auxiliarkey, "FR")}";
            es += $" - {Shared.Rm_GetString(auxiliarkey, "ES")}";
        }
        // The audit type id is the same constant that AddConsultReportAudit passes. The user id is
        // sent as a string and the source as "Portal".
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
        // Also writes the access line to the log, so each page view leaves both an audit record
        // and a log entry.
        SaveLog(Request.Url.AbsolutePath);
        // Resx resolves with the current UI culture, which OnLoad has set, so the title is in the
        // user's language. A missing key gives an empty title rather than null.
        this.Page.Title = Resx.ResourceManager.GetString(pageKey) ?? string.Empty;
    }

    // Registra auditoria em consulta de relatórios
    public void AddConsultReportAudit(string pageKey, DateTime startDate, DateTime endDate)
    {
        // The count includes every selected tree node, not only employees. A selection of
        // departments alone therefore still writes an audit, with an empty employee list. An empty
        // selection writes nothing.
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList.Count > 0)
        {
            // Example: selected employee nodes numbered 12 and 40 plus one department node give
            // "12, 40".
            var employeeNumbers = string.Join(", ", TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList.Where(item => item.Type == TreeChildType.Employee).Select(item => item.Number));

            // The three arguments fill {0}, {1} and {2} of the resource text, with both dates
            // formatted by DateTimeToStringOnlyDate. Only the PT arguments are passed, so the
            // other languages reuse them.
            AddSystemAudit(
                pageKey,
                "4a6e396f-1d89-4f5d-b315-097aa408b859",
                TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                new object[] { employeeNumbers, SharedUtils.DateTimeToStringOnlyDate(startDate), SharedUtils.DateTimeToStringOnlyDate(endDate) }
            );
        }
    }

    // Registra auditoria detalhada com descrição em idiomas
    protected void AddSystemAudit(string resourceKey, string auditType, string userId, object[] argsPT = null, object[] argsEN = null, object[] argsFR = null, object[] argsES = null)
    {
        // Local helper that formats the resource text for the given language code with its
        // arguments. string.Format throws FormatException if the text has a placeholder index
        // beyond the arguments given.
        string GenerateDescription(string culture, object[] args) =>
            string.Format(Shared.Rm_GetString(resourceKey, culture), args);

        // Missing Portuguese arguments become an empty array, and each other language falls back
        // to the Portuguese arguments. One array is therefore enough when the values do not depend
        // on language.
        argsPT = argsPT ?? Array.Empty<object>();
        argsEN = argsEN ?? argsPT;
        argsFR = argsFR ?? argsPT;
        argsES = argsES ?? argsPT;

        var descPT = GenerateDescription("PT", argsPT);
        var descEN = GenerateDescription("EN", argsEN);
        var descFR = GenerateDescription("FR", argsFR);
        var descES = GenerateDescription("ES", argsES);

        // All four texts go out in one call, so the audit holds every translation whatever the
        // user's current language.
        TimeTrackLogic.Logic.Core.addSystemAudit(auditType, descPT, descEN, descFR, descES, userId, "Portal");
    }

    protected void ConfigureGridResources(
        ASPxGridView gridView,
        Guid? editOid = null,
        Guid? deleteOid = null,
        Guid? addOid = null,
        Guid? approveOid = null)
    {
        // Sets the fixed grid texts from Resx in the current UI culture. It must run after OnLoad
        // has set the culture and before the grid renders.
        gridView.SettingsText.GroupPanel = Resx.GroupColumns;
        gridView.SettingsText.EmptyDataRow = Resx.NoData;
        gridView.SettingsText.ConfirmDelete = Resx.AreYouSureYouWantToDeleteTheSelectedRecord;
        gridView.SettingsLoadingPanel.Text = Resx.Refresh;
        gridView.SettingsPager.AllButton.Text = Resx.AllF;
        gridView.SettingsPager.Summary.AllPagesText = Resx.Page02Records;
        gridView.SettingsPager.NextPageButton.Text = Resx.Next;
        gridView.SettingsPager.PrevPageButton.Text = Resx.Previous;
        gridView.SettingsCommandButton.NewButton.Text = Resx.New;

        // Each Oid left null keeps the matching column or button as declared in markup. A supplied
        // Oid makes its visibility follow the user's rights.
        UpdateGridViewColumnsCaptions(gridView, editOid, deleteOid, addOid, approveOid);
    }
    private void UpdateGridViewColumnsCaptions(
    ASPxGridView gridView,
    Guid? editOid = null,
    Guid? deleteOid = null,
    Guid? addOid = null,
    Guid? approveOid = null)
    {
        // Maps column names to captions. The comparer ignores case, so keys written with capitals,
        // such as "newValue" or "NumberOfHours", still match. Several names share one caption; for
        // example "edit" and "editar" both give Resx.Edit. The dictionary is built anew on each
        // call from the current UI culture, so captions follow the language of the request.
        var caption = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["edit"] = Resx.Edit,
            ["editar"] = Resx.Edit,
            ["delete"] = Resx.Delete,
            ["apagar"] = Resx.Delete,
            ["enabledisable"] = Resx.EnableDisable,
            ["approvereject"] = Resx.ApproveReject,

            ["number"] = Resx.Number,
            ["department"] = Resx.Department,
            ["depname"] = Resx.Department,
            ["name"] = Resx.Name,
            ["emplname"] = Resx.Name,
            ["reason"] = Resx.Reason,
            ["initials"] = Resx.Initials,
            ["phone"] = Resx.Phone,
            ["mobile"] = Resx.Mobile,
            ["email"] = Resx.Email,
            ["city"] = Resx.City,
            ["profilename"] = Resx.MonthlyPlan,
            ["rhemployeenumber"] = Resx.ErpCode,
            ["costcenter"] = Resx.CostCenter,
            ["description"] = Resx.Description,
            ["code"] = Resx.Code,
            ["factor"] = Resx.Factor,
            ["numberhours"] = Resx.NumberHours,
            ["defaultduration"] = Resx.Duration,
            ["duration"] = Resx.Duration,
            ["nameapprovals"] = Resx.WhoApproved,
            ["nameapprovalsabsences"] = Resx.WhoApproved,
            ["nameapprovalsvacations"] = Resx.WhoApproved,
            ["nameapprovalsmovements"] = Resx.WhoApproved,
            ["typeoftracking"] = Resx.Type,
            ["approvedrejected"] = Resx.AprovedRejected,
            ["nameemployeeapprove"] = Resx.NameApprover,
            ["nameemployeeswhomadetherequest"] = Resx.NameOfThoseWhoPlacedTheRequest,
            ["deleted"] = Resx.Deleted,
            ["nameemployeedeleted"] = Resx.NameEliminator,
            ["notes"] = Resx.Notes,
            ["approved"] = Resx.Approved,
            ["comments"] = Resx.Comments,
            ["approvedbysuperior"] = Resx.Approve,

            ["namereason"] = Resx.Reason,
            ["numberdays"] = Resx.Days,
            ["hours"] = Resx.Hours,
            ["minutes"] = Resx.Minutes,
            ["alterarestado"] = Resx.Approve,
            ["year"] = Resx.Year,
            ["older"] = Resx.NumberOfDays,
            ["date"] = Resx.Date,
            ["mtname"] = Resx.MovementType,
            ["movementtype"] = Resx.MovementType,
            ["movementdirection"] = Resx.MovementDirection,
            ["details"] = Resx.Details,

            ["expectedhours"] = Resx.ExpectedHours,
            ["efectivehours"] = Resx.EffectiveHours,
            ["late"] = Resx.Delay,

            ["extrahoursoriginalvalue"] = Resx.ExtraHours,
            ["extrahoursvalue"] = Resx.ExtraHours,
            ["extrahours"] = Resx.ExtraHours,
            ["extrahoursapproved"] = Resx.Approved,
            ["extrahoursmanualvalue"] = Resx.ExtraHours + " " + Resx.Guide,

            ["packagehoursbalancedayoriginal"] = Resx.PackageHours,
            ["packagehoursbalancedaymanual"] = Resx.ManualPackageHours,

            ["absenceinfo"] = Resx.AbsenceInfo,
            ["absences"] = Resx.Absences,
            ["vacations"] = Resx.Vacations,
            ["movements"] = Resx.Movements,
            ["approvals"] = Resx.Approvals,
            ["closed"] = Resx.Validate,
            ["packagehoursapprove"] = Resx.Approve,

            ["portalhideextrahours"] = Resx.ExtraHours,
            ["isonvacancies"] = Resx.OnVacation,
            ["isonabsences"] = Resx.InAbsence,
            ["changedschedule"] = Resx.ChangedSchedule,
            ["isento"] = Resx.Free,
            ["minworkhours"] = Resx.ExpectedHours,
            ["efectiveworkhours"] = Resx.EffectiveHours,
            ["latetime"] = Resx.DelayTime,
            ["fault"] = Resx.MissedWork,
            ["expectedbreakhours"] = Resx.ExpectedTimeOfPause,
            ["breakhours"] = Resx.PauseTime,
            ["nottratedexceptions"] = Resx.ContainsExceptions,
            ["streetname"] = Resx.Address,
            ["machine"] = Resx.Machine,
            ["ndiasmarcados"] = Resx.MarkedDays,
            ["totaldias"] = Resx.TotalDays,
            ["app"] = Resx.Approved,
            ["val/app"] = Resx.ValidateApprove,
            ["verdetalhes"] = Resx.SeeDetails,
            ["justificationname"] = Resx.Name,
            ["download"] = Resx.Download,
            ["emailstosend"] = Resx.Email,
            ["subjectosend"] = Resx.Subject,
            ["bodytosend"] = Resx.Body,
            ["datesend"] = Resx.AlertsSendDate,
            ["activetext"] = Resx.Active,
            ["time"] = Resx.Hour,
            ["justification"] = Resx.Justification,
            ["coordinates"] = Resx.Coordinates,
            ["zone"] = Resx.Zone,
            ["day"] = Resx.Day,
            ["month"] = Resx.Month,
            ["fixed"] = Resx.Fixed,
            ["halfday"] = Resx.HalfDay,
            ["shedulename"] = Resx.Schedule,
            ["tothoursscales"] = Resx.ExpectedHours,
            ["nhorasefe"] = Resx.EffectiveHours,
            ["justfunc"] = Resx.Info,
            ["terminal"] = Resx.Terminal,
            ["closedtoemployees"] = Resx.ValidatedForEmployeesAbbreviation,
            ["workcode"] = Resx.Task,
            ["extrahourstodisplay"] = Resx.ExtraHours,
            ["compensation"] = Resx.Compensation,
            ["fundament"] = Resx.Fundament,
            ["validationobs"] = Resx.Observations,
            ["hesp"] = Resx.ExpectedHours,
            ["hrea"] = Resx.EffectiveHours,
            ["extrastart"] = Resx.StartDate,
            ["extraend"] = Resx.EndDate,

            ["saldohoras"] = Resx.BalanceOfHours,
            ["seedetails"] = Resx.SeeDetails,
            ["nameexception"] = Resx.ExceptionType,
            ["enable"] = Resx.Active,
            ["weekday"] = Resx.Weekday,
            ["submenunumber"] = Resx.Submenu,
            ["plates"] = Resx.Dishes,
            ["starttime"] = Resx.StartTime,
            ["endtime"] = Resx.EndTime,
            ["reservationsneedtobeinweekbefore"] = Resx.ReservationsUpToThePreviousWeek,
            ["onlyoneplatetype"] = Resx.OnlyAllowsYouToChooseOneDishOfEachType,
            ["allowselectindividualplates"] = Resx.AllowYouToChooseDishesIndividually,
            ["minnumberdaystomakereservation"] = Resx.BookingDays,
            ["minnumberofdaystocancel"] = Resx.CancellationDays,
            ["platestype"] = Resx.TypesOfDishes,
            ["reserved"] = Resx.Reserved,
            ["reservation"] = Resx.Reserve,
            ["typename"] = Resx.Type,
            ["datereservation"] = Resx.Date,
            ["bookingdate"] = Resx.BookingDate,
            ["canceled"] = Resx.Canceled,
            ["datecancel"] = Resx.CancellationDate,
            ["confirmed"] = Resx.Confirmed,
            ["confirmationdate"] = Resx.ConfirmationDate,

            ["firstyear"] = Resx.YearBegin,
            ["lastyear"] = Resx.YearEnd,
            ["numberdaystoadd"] = Resx.DaysToAddRemove,
            ["twodayforeachmonthofwork"] = Resx.TwoDaysPerMonth,
            ["onedayforeachmonthofwork"] = Resx.OneDayPerMonth,

            ["backcolor"] = Resx.BackColor,
            ["textcolor"] = Resx.TextColor,
            ["preview"] = Resx.Preview,
            ["repeattext"] = Resx.Repeat,
            ["daystorepeat"] = Resx.DaysToRepeat,
            ["numberdaysback"] = Resx.NumberDaysProcess,
            ["repeattimetext"] = Resx.RepeatX,
            ["timetorepeat"] = Resx.RepeatTime,
            ["repeatduration"] = Resx.RepeatDuration,

            ["ipaddress"] = Resx.IpAddress,
            ["serialnumber"] = Resx.SerialNumber,
            ["lastcommunication"] = Resx.LastCommunication,
            ["importemployees"] = Resx.ImportEmployees,
            ["importmovements"] = Resx.ImportMovements,
            ["restart"] = Resx.Restart,
            ["device"] = Resx.Terminal,

            ["requestdate"] = Resx.RequisitionDate,
            ["namecommandsdevicestype"] = Resx.OrderType,
            ["hasdone"] = Resx.Concluded,
            ["conclusiondate"] = Resx.ConclusionDate,
            ["privilege"] = Resx.Privilege,
            ["haspassword"] = Resx.Password,
            ["hascard"] = Resx.Card,
            ["hasfingerprint"] = Resx.Fingerprint,
            ["hasface"] = Resx.Face,
            ["facevisiblelight"] = Resx.Face + " V2",
            ["biophoto"] = Resx.Photo,
            ["haspalm"] = Resx.Palm,

            ["startdate"] = Resx.StartDate,
            ["enddate"] = Resx.EndDate,
            ["level"] = Resx.Level,
            ["nametype"] = Resx.Type,
            ["activedirname"] = Resx.ChangedFields,
            ["employeename"] = Resx.Employee,
            ["oldvalue"] = Resx.OldValue,
            ["newValue"] = Resx.NewValue,

            ["total"] = Resx.Total,
            ["numberofdaystobeusedinthecurrentyeara"] = Resx.NumberOfDaysToBeUsedInTheCurrentYearA,
            ["numberofdaysnotusedinthepreviousyearb"] = Resx.NumberOfDaysNotUsedInThePreviousYearB,
            ["numberofdaysusedde"] = Resx.NumberOfDaysUsedDE,
            ["balancefcde"] = Resx.BalanceFCDE,
            ["used"] = Resx.UsedDays,
            ["available"] = Resx.Balance,
            ["previousapprovedholidays"] = Resx.PreviousApprovedHolidays,
            ["manualyclassified"] = Resx.ManuallyClassified,
            ["scale"] = Resx.Scale,
            ["balance"] = Resx.Balance,
            ["balancestr"] = Resx.BalanceHours,
            ["balancehoursformat"] = Resx.BalanceHours,
            ["contingent"] = Resx.Contingent,
            ["calcvalues"] = Resx.CalcType,
            ["fixedvalue"] = Resx.ValueFix,
            ["period"] = Resx.Period,
            ["daysorhours"] = Resx.DaysOrHours,
            ["dynamicbalance"] = Resx.TotalBalance,
            ["dynamicused"] = Resx.TotalBalance,
            ["active"] = Resx.Active,
            ["randomtime"] = Resx.Tolerance,
            ["accordingtoschedule"] = Resx.AccordingToSchedule,
            ["addentryexitmovements"] = Resx.EntryExitMovements,
            ["addbreakmovements"] = Resx.BreakMovements,
            ["onlyaddifhavemovements"] = Resx.DeviceMovementsRequired,
            ["daysofweek"] = Resx.DaysOfTheWeek,
            ["movimenttype"] = Resx.MovementType,
            ["task"] = Resx.Task,
            ["area"] = Resx.Area,
            ["initiative"] = Resx.Iniciative,
            ["schedule"] = Resx.Schedule,
            ["certified"] = Resx.Certificado,
            ["trainentity"] = Resx.TrainEntity,
            ["entityname"] = Resx.EntityName,
            ["theme"] = Resx.Theme,
            ["valuetraining"] = Resx.Value,
            ["efficiency"] = Resx.Efficiency,
            ["presence"] = Resx.Present,
            ["contract"] = Resx.Contract,
            ["skill"] = Resx.Competence,
            ["expirationdate"] = Resx.ExpirationDate,
            ["operationalrequirements"] = Resx.OperationalSkill,
            ["exam"] = Resx.Exam,
            ["examedate"] = Resx.ExamDate,
            ["documentstype"] = Resx.TypeOfDocuments,
            ["file"] = Resx.File,
            ["salarytype"] = Resx.Type,
            ["value"] = Resx.Value,
            ["documentname"] = Resx.File,
            ["requestedvalue"] = Resx.RequestedValue,
            ["approvedvalue"] = Resx.ApprovedValue,
            ["expectedpaymentdate"] = Resx.ExpectedPaymentDate,
            ["approvallevel"] = Resx.ApprovalLevel,
            ["superior"] = Resx.Leadership,
            ["typeofapproval"] = Resx.TypeOfApproval,
            ["careerfunction"] = Resx.ProfessionalCategory,
            ["admissiondate"] = Resx.AdmissionDate,
            ["NumberOfHours"] = Resx.NumberOfHoursAbrev,
            ["status"] = Resx.Status,
            ["size"] = Resx.Size,
            ["quantity"] = Resx.Quantity,
            ["type"] = Resx.Type,
            ["approve"] = Resx.Approve,
            ["photo"] = Resx.Photo,
            ["activef"] = Resx.ActiveF,
            ["activem"] = Resx.ActiveM,
            ["automaticapproval"] = Resx.AutomaticApproval,
            ["adminapproval"] = Resx.AdminPermissionsForApproval,
            ["changepasswordnextlogin"] = Resx.ChangePasswordForNextUse,
            ["need2fa"] = Resx.NeedTwoFactorAuth,
            ["allreasonsavailable"] = Resx.AllReasonsAvailable,
            ["allsectorsavailable"] = Resx.AllSectorsAvailable,
            ["allowclosetasks"] = Resx.AllowCompletingTasksMobileApplication,
            ["allscalesavailable"] = Resx.AllAvailableServiceSchedules,
            ["showalltasks"] = Resx.ViewAllTasksMobileApp,
            ["showallsectoronsectorsaddmovements"] = Resx.DisplayAllSectorsOnTheAddSectorMovementsPage,
            ["notappearonsectorsaddmovements"] = Resx.NotAppearingInTheEmployeeListOnTheAddSectorMovementsPage,
            ["starthour"] = Resx.StartTime,
            ["endhour"] = Resx.EndTime,
            ["ringingtimes"] = Resx.RingingTimeS,
        };
        // Text columns get a caption and, for some names, a visibility rule. Only the first
        // matching name in the else-if chain acts, so an "edit" column with no editOid keeps its
        // markup visibility.
        foreach (var col in gridView.Columns.OfType<GridViewDataTextColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }

            // The edit and enabledisable columns both follow editOid, so a user who may edit also
            // sees the enable/disable column.
            if (col.Name.Equals("edit", StringComparison.OrdinalIgnoreCase) && editOid.HasValue)
            {
                col.Visible = TimeTrackLogic.Logic.FunctionExists(editOid.Value);
            }
            else if (col.Name.Equals("delete", StringComparison.OrdinalIgnoreCase) && deleteOid.HasValue)
            {
                col.Visible = TimeTrackLogic.Logic.FunctionExists(deleteOid.Value);
            }
            else if (col.Name.Equals("enabledisable", StringComparison.OrdinalIgnoreCase) && editOid.HasValue)
            {
                col.Visible = TimeTrackLogic.Logic.FunctionExists(editOid.Value);
            }
            else if (col.Name.Equals("approvereject", StringComparison.OrdinalIgnoreCase) && approveOid.HasValue)
            {
                col.Visible = TimeTrackLogic.Logic.FunctionExists(approveOid.Value);
            }
            else if (col.Name.Equals("nameapprovals", StringComparison.OrdinalIgnoreCase))
            {
                // The generic "nameapprovals" column shows only when approval by levels is on
                // together with the vacations flag, the same condition as
                // "nameapprovalsvacations".
                col.Visible = TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations;
            }
            else if (col.Name.Equals("nameapprovalsabsences", StringComparison.OrdinalIgnoreCase))
            {
                col.Visible = TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsAbsences;
            }
            else if (col.Name.Equals("nameapprovalsvacations", StringComparison.OrdinalIgnoreCase))
            {
                col.Visible = TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations;
            }
            else if (col.Name.Equals("nameapprovalsmovements", StringComparison.OrdinalIgnoreCase))
            {
                col.Visible = TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsMoviments;
            }
            else if (col.Name.Equals("streetname", StringComparison.OrdinalIgnoreCase))
            {
                // This rule and the next two can only hide a column. When their condition is false
                // they leave the visibility set in markup, never forcing it to true.
                if (TimeTrackLogic.BrandConfig)
                    col.Visible = false;
            }
            else if (col.Name.Equals("portalhideextrahours", StringComparison.OrdinalIgnoreCase))
            {
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHideExtraHours)
                    col.Visible = false;

            }
            else if (col.Name.Equals("packagehoursapprove", StringComparison.OrdinalIgnoreCase))
            {
                // Uses a fixed function id from Oids rather than one of the method's parameters,
                // so it applies whichever Oids the page passed.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalPackageHoursApprove))
                    col.Visible = false;
            }
        }

        // The loops that follow set captions only, by the same lookup for each column type. A name
        // with no entry keeps its markup caption.
        foreach (var col in gridView.Columns.OfType<GridViewDataDateColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataTimeEditColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataColorEditColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataImageColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataComboBoxColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataSpinEditColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }

        foreach (var col in gridView.Columns.OfType<GridViewDataCheckColumn>())
        {
            if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }

            // The name test ignores case, so a column named "closedtoemployees" gets both the
            // caption from the dictionary and this tooltip.
            if (col.Name.Equals("closedToEmployees", StringComparison.OrdinalIgnoreCase))
            {
                col.ToolTip = Resx.ValidatedForEmployees;
            }
        }

        // Command columns are handled by name. "buttons" and "buttonscustom" get rights-driven
        // button visibility, two other names get fixed captions, and any other name falls back to
        // the caption lookup.
        foreach (var col in gridView.Columns.OfType<GridViewCommandColumn>())
        {
            if (col.Name.Equals("buttons", StringComparison.OrdinalIgnoreCase))
            {
                if (editOid.HasValue)
                {
                    // Without an Oid, the built-in edit and new buttons keep their markup
                    // settings.
                    col.ShowEditButton = TimeTrackLogic.Logic.FunctionExists(editOid.Value);
                }
                if (addOid.HasValue)
                {
                    col.ShowNewButtonInHeader = TimeTrackLogic.Logic.FunctionExists(addOid.Value);
                }
                foreach (GridViewCommandColumnCustomButton btn in col.CustomButtons)
                {
                    // StartsWith is case-sensitive here, so custom button IDs must begin with a
                    // lowercase "delete". For example "deleteRow" is controlled and "DeleteRow" is
                    // not.
                    if (btn.ID.StartsWith("delete") && deleteOid.HasValue)
                    {
                        btn.Visibility = TimeTrackLogic.Logic.FunctionExists(deleteOid.Value)
                            ? GridViewCustomButtonVisibility.AllDataRows
                            : GridViewCustomButtonVisibility.Invisible;
                    }
                }
            }
            else if (col.Name.Equals("buttonscustom", StringComparison.OrdinalIgnoreCase))
            {
                col.Caption = " ";
                foreach (GridViewCommandColumnCustomButton btn in col.CustomButtons)
                {
                    // Delete is tested first, then edit, gridEdit and see share editOid, then add.
                    // A button matches at most one branch, and one whose Oid is null keeps its
                    // markup visibility.
                    if (btn.ID.StartsWith("delete") && deleteOid.HasValue)
                    {
                        btn.Visibility = TimeTrackLogic.Logic.FunctionExists(deleteOid.Value)
                            ? GridViewCustomButtonVisibility.AllDataRows
                            : GridViewCustomButtonVisibility.Invisible;
                    }
                    else if ((btn.ID.StartsWith("edit") || btn.ID.StartsWith("gridEdit") || btn.ID.StartsWith("see")) && editOid.HasValue)
                    {
                        btn.Visibility = TimeTrackLogic.Logic.FunctionExists(editOid.Value)
                            ? GridViewCustomButtonVisibility.AllDataRows
                            : GridViewCustomButtonVisibility.Invisible;
                    }
                    else if (btn.ID.StartsWith("add") && addOid.HasValue)
                    {
                        btn.Visibility = TimeTrackLogic.Logic.FunctionExists(addOid.Value)
                            ? GridViewCustomButtonVisibility.AllDataRows
                            : GridViewCustomButtonVisibility.Invisible;
                    }
                }
            }
            else if (col.Name.Equals("buttonscustomedit", StringComparison.OrdinalIgnoreCase))
            {
                col.Caption = Resx.Edit;
            }
            else if (col.Name.Equals("buttonscustomenable", StringComparison.OrdinalIgnoreCase))
            {
                col.Caption = Resx.EnableDisable;
            }
            else if (caption.TryGetValue(col.Name.ToLower(), out var val))
            {
                col.Caption = val;
            }
        }
    }

    protected void ConfigureButtonVisibility(ASPxButton button, string requiredOid)
    {
        // Hides the button when FunctionExists is false for the id and shows it otherwise,
        // overriding any Visible setting in markup. The string and Guid overloads differ only in
        // the id type passed on.
        button.Visible = TimeTrackLogic.Logic.FunctionExists(requiredOid);
    }
    protected void ConfigureButtonVisibility(ASPxButton button, Guid requiredOid)
    {
        button.Visible = TimeTrackLogic.Logic.FunctionExists(requiredOid);
    }

    /// <summary>
    /// Writes the table to a timestamped file under ExcelPath, then opens its public URL in a new
    /// browser window.
    /// </summary>
    public void DownloadFile(string nameForFile, DataTable export, string fileType)
    {
        // Spaces become underscores and a local timestamp is appended. "Monthly Report" as xlsx
        // becomes "Monthly_Report_yyyy-MM-dd_HHmmss.xlsx", with the pattern filled from
        // DateTime.Now. Two calls in the same second with the same name target the same file.
        nameForFile = nameForFile.Replace(" ", "_");
        // Any file type other than "pdf", in any case, produces an xlsx file.
        var ext = fileType.Equals("pdf", StringComparison.OrdinalIgnoreCase) ? "pdf" : "xlsx";
        var fileName = Path.Combine(TimeTrackLogic.ExcelPath, $"{nameForFile}_{DateTime.Now:yyyy-MM-dd_HHmmss}.{ext}");
        Log.Debug("FileName: " + fileName);
        if (ext == "xlsx")
            time.track.logic.Utils.GenerateExcelFile(TimeTrackLogic.Logic, fileName, export);
        else if (ext == "pdf")
            time.track.logic.Utils.GeneratePdfFile(TimeTrackLogic.Logic, fileName, export);

        else
            return;

        // The link is opened only when the generator left a file on disk. Otherwise nothing is
        // shown to the user.
        if (File.Exists(fileName))
        {
            // ExcelUrl is joined to the bare file name by plain concatenation, so it must end with
            // a slash and point at the folder that ExcelPath names.
            var url = TimeTrackLogic.ExcelUrl + Path.GetFileName(fileName);
            // The startup script opens the file after the response loads. ScriptManager keeps only
            // the first script registered per type and key in a request, so a second "OpenWindow"
            // in the same postback is not added.
            ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
        }
    }

    public void DownloadExcelFile(string nameForFile, DataTable export)
    {
        DownloadFile(nameForFile, export, "xlsx");
    }
    public void DownloadPdfFile(string nameForFile, DataTable export)
    {
        DownloadFile(nameForFile, export, "pdf");
    }
    public void DownloadFile<T>(string nameForFile, List<T> export, string fileType, Dictionary<string, string> columnHeaders = null)
    {
        // Same naming, existence check and opening steps as the DataTable overload, but the rows
        // come from a typed list.
        nameForFile = nameForFile.Replace(" ", "_");
        var ext = fileType.Equals("pdf", StringComparison.OrdinalIgnoreCase) ? "pdf" : "xlsx";
        // columnHeaders, when given, is handed to the generic Excel generator together with the
        // list.
        var fileName = Path.Combine(TimeTrackLogic.ExcelPath, $"{nameForFile}_{DateTime.Now:yyyy-MM-dd_HHmmss}.{ext}");
        Log.Debug("FileName: " + fileName);
        if (ext == "xlsx")
            time.track.logic.Utils.GenerateExcelFile<T>(TimeTrackLogic.Logic, fileName, export, columnHeaders);
        else if (ext != "pdf")
            return;

        if (File.Exists(fileName))
        {
            var url = TimeTrackLogic.ExcelUrl + Path.GetFileName(fileName);
            ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
        }
    }
    public void DownloadExcelFile<T>(string nameForFile, List<T> export, Dictionary<string, string> columnHeaders = null)
    {
        DownloadFile(nameForFile, export, "xlsx", columnHeaders);
    }

    public List<TreeDto> GetSelectedItems(ASPxTreeList treeList, TreeChildType type = TreeChildType.All)
    {
        // Keeps only selected nodes whose DataItem is a TreeDto, so nodes bound to other objects
        // drop out. With TreeChildType.All every such node is returned; otherwise only nodes of
        // the given type.
        return treeList.GetSelectedNodes()
            .Select(node => node.DataItem as TreeDto)
            .Where(dto => dto != null && (type == TreeChildType.All || dto.Type == type))
            .ToList();
    }

    public void RefreshEmployeesDepartmentsData(bool loadEmployees = true, bool loadDepartments = true)
    {
        // Reloads the user's visible employee list and the full employee list from the database,
        // then the photo URLs, all into the TimeTrack object held in session.
        if (loadEmployees)
        {
            // The user-specific list depends on the user id, the admin role, the role flag
            // OnlyIsDataBool and the user's own employee id.
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList = TimeTrackLogic.Logic.Database.GetEmployeeListDtoByUser(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers, TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin, TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ,TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            TimeTrackLogic.Logic.AuxiliarTables.Employees = TimeTrackLogic.Logic.Database.GetAllEmployeeDto();
            TimeTrackLogic.LoadPhotosUrls();
        }

        // Departments are reloaded the same way, per user and in full. Afterwards the department
        // and employee trees are rebuilt on every call, even when both flags are false, so they
        // always reflect whatever lists are currently held.
        if (loadDepartments)
        {
            TimeTrackLogic.Logic.EmployeeDetails.DepartmentList = TimeTrackLogic.Logic.Database.GetDepartmentListDtoByUser(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers, TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin);
            TimeTrackLogic.Logic.AuxiliarTables.Departments = TimeTrackLogic.Logic.Database.GetAllDepartmentDto();
        }

        (TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsList, TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesList) = time.track.logic.Utils.GetDepartmentsEmployeesTree(TimeTrackLogic.Logic);
    }

    public void RefreshCostCenterTasksData(bool loadTasks, bool loadCostCenters)
    {
        // Only cost centers are reloaded here. The cost center and task trees are rebuilt
        // afterwards from the lists currently held.
        if (loadCostCenters)
        {
            TimeTrackLogic.Logic.EmployeeDetails.CostCenterList = TimeTrackLogic.Logic.Database.GetCostCenterListDtoByUser(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers, TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin);
            TimeTrackLogic.Logic.AuxiliarTables.CostCenters = TimeTrackLogic.Logic.Database.GetAllCostCenterDto();
        }
        (TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterList, TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterTasksList) = time.track.logic.Utils.GetCostCenterTask(TimeTrackLogic.Logic);
    }

    public void UpdateTempPath()
    {
        // Each call makes a new folder, named by eight random characters under TempPath, and
        // stores it in session in place of the previous path. Earlier folders stay on disk.
        tempPath = Path.Combine(TimeTrackLogic.TempPath, time.track.logic.Utils.RandomString(8));
        time.track.logic.Utils.EnsureDirectoryExists(tempPath);
    }
    public void BindGridDataTable(ASPxGridView grid)
    {
        // Binds only when the shared table exists and has rows. A null or empty table leaves the
        // grid's current data source and display untouched.
        if (TimeTrackLogic.GridDataTable?.Rows.Count > 0)
        {
            grid.DataSource = TimeTrackLogic.GridDataTable;
            grid.DataBind();
        }
    }

    public static void RedirectToLoginN()
    {
        try
        {
            // Static and based on HttpContext.Current, so it works without a page instance. With
            // no current request it does nothing.
            var ctx = HttpContext.Current;
            if (ctx == null) return;

            // Path and query of the current request, for example "/Pages/Report.aspx?id=5".
            var cameFrom = ctx.Request.Url.PathAndQuery;
            var loginUrl = FormsAuthentication.LoginUrl;

            // Skips the redirect when the request is already for the login URL, so the login page
            // never redirects to itself.
            if (!cameFrom.StartsWith(loginUrl, StringComparison.OrdinalIgnoreCase))
            {
                // The current path and query go into ReturnUrl, URL-encoded.
                // "/Pages/Report.aspx?id=5" becomes "?ReturnUrl=%2fPages%2fReport.aspx%3fid%3d5"
                // after the login URL.
                var target = loginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(cameFrom);
                // The brand is resolved from the current request, so a user on the access brand
                // lands on the login page with brand=access as well.
                if (IsAccessBrand())
                    target += "&brand=access";

                // endResponse false avoids aborting the thread, and CompleteRequest then skips the
                // remaining pipeline events. Code after this call in the current page method still
                // runs, so callers must return on their own.
                ctx.Response.Redirect(target, endResponse: false);
                ctx.ApplicationInstance.CompleteRequest();
            }
        }
        catch (System.Threading.ThreadAbortException) {}
        catch (ApplicationException) {}
        catch (Exception ex)
        {
            // Other failures are logged and swallowed, so the caller goes on without a redirect.
            Log.Error("", ex);
        }
    }

    protected void UpdateBreadcrumbText(string textParent, string textChild)
    {
        // Only a master page of type Site has breadcrumb properties. Under any other master, or
        // with none, the call does nothing.
        if (Master is Site site)
        {
            site.BreadcrumbParent = textParent;
            site.BreadcrumbChild = textChild;
        }
    }

    public void SetActiveMenuItems(string parentMenuItemId, string childMenuItemId)
    {
        // Writes the session directly, without the null check that SetSessionValue makes.
        Session["ActiveParentMenuItemId"] = parentMenuItemId;
        Session["ActiveChildMenuItemId"] = childMenuItemId;
    }

    public void ShowAlertBox(string message, string type, string location = "")
    {
        // Any type other than error, warning or success, in any case, shows the info icon.
        string iconType = type.ToLower() switch
        {
            "error" => "error",
            "warning" => "warning",
            "success" => "success",
            _ => "info"
        };

        // Without a location the toast stays 50000 ms. With one, it closes after 2000 ms and the
        // then-callback navigates there; the toast has no confirm button, so the timer or the
        // close button ends it.
        int timer = string.IsNullOrEmpty(location) ? 50000 : 2000;

        // Single quotes in the message are escaped so the text stays inside the JavaScript string
        // literal. The location is inserted as it is.
        string swalScript = $@"
        Swal.fire({{
          toast: true,
          position: 'top-end',
          showConfirmButton: false,
          showCloseButton: true,
          timer: {timer},
          timerProgressBar: true,
          icon: '{iconType}',
          title: '{message.Replace("'", "\\'")}'
        }}).then((result) => {{
          {(string.IsNullOrEmpty(location) ? "" : $"window.location = '{location}';")}
        }});";

        // The key "SweetAlertToast" is fixed, so when several alerts are raised in one request
        // only the first one registered is sent.
        ScriptManager.RegisterStartupScript(
            this,
            GetType(),
            "SweetAlertToast",
            swalScript,
            true
        );
    }

    public void SetLanguage()
    {
        // Applies the same mapping as OnLoad but without its try/catch, so an exception here
        // reaches the caller. It can be called after languageSession changes to apply the new
        // language within the current request.
        if (languageSession == null || languageSession.EndsWith("PT") || languageSession.ToLower().Contains("pt-pt"))
        {
            SetCurrentCulture("pt-PT");
        }
        else if (languageSession.EndsWith("EN") || languageSession.ToLower().Contains("en-en") || languageSession.ToLower().Contains("en-gb"))
        {
            SetCurrentCulture("en-GB");
        }
        else if (languageSession.EndsWith("FR") || languageSession.ToLower().Contains("fr-fr"))
        {
            SetCurrentCulture("fr-FR");
        }
        else if (languageSession.EndsWith("ES") || languageSession.ToLower().Contains("es-es"))
        {
            SetCurrentCulture("es-ES");
        }
        else
        {
            SetCurrentCulture();
        }
    }

    private void SetCurrentCulture(string culture = "pt-PT")
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(culture);
        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
    }
    public static void ValidateRequiredFields(ASPxGridView grid, ASPxDataValidationEventArgs e, IEnumerable<string> fieldNames, string requiredMessage = "Campo obrigatório")
    {
        // Collects one localized line per empty field into the row error, while each column gets
        // requiredMessage as its own cell error.
        StringBuilder errorBuilder = new StringBuilder();
        foreach (var field in fieldNames)
        {
            var value = e.NewValues[field];
            // Null values and whitespace-only strings count as missing. Other values, including 0
            // or false, pass.
            if (value == null || (value is string s && string.IsNullOrWhiteSpace(s)))
            {
                // The column is looked up with the same string used for NewValues, so each name
                // must work both as the edited field and as the grid column key.
                e.Errors[grid.Columns[field]] = requiredMessage;
                // Resx.The0FieldIsRequired is formatted with the column caption, so captions set
                // by ConfigureGridResources appear in the message. The lines are appended with no
                // separator of their own, and the cast needs a data column.
                errorBuilder.AppendFormat(Resx.The0FieldIsRequired, ((GridViewDataColumn)grid.Columns[field]).Caption);
            }
        }
        // Errors the caller added before this call also count, so RowError is set, possibly to an
        // empty string, whenever any error exists.
        if (e.Errors.Count > 0)
        {
            e.RowError = errorBuilder.ToString();
        }
    }

    protected static bool IsAccessBrand()
    {
        // Compares the resolved brand with "access", ignoring case. With no current request
        // ResolveBrand gets null and returns "time".
        return string.Equals(ResolveBrand(HttpContext.Current?.Request), "access", StringComparison.OrdinalIgnoreCase);
    }

    private static string ResolveBrand(HttpRequest req)
    {
        try
        {
            // Order of precedence: the forced page path first, then the brand query value, then
            // the host name. For example, "?brand=time" on a host whose name contains "access"
            // resolves to "time", because the query string wins.
            if (IsForcedAccessRequest(req))
                return "access";

            var qs = req?.QueryString["brand"];
            if (!string.IsNullOrEmpty(qs))
                return qs.Equals("access", StringComparison.OrdinalIgnoreCase) ? "access" : "time";

            var host = req?.Url?.Host ?? string.Empty;
            // The host test looks for "access" anywhere in the host name, ignoring case.
            if (host.IndexOf("access", StringComparison.OrdinalIgnoreCase) >= 0)
                return "access";
        }
        catch { }
        // Exceptions are swallowed and also give "time".
        return "time";
    }

    private static bool IsForcedAccessRequest(HttpRequest req)
    {
        try
        {
            var path = req?.Url?.AbsolutePath ?? string.Empty;
            if (string.IsNullOrEmpty(path))
                return false;

            // Backslashes become slashes, so a path ending in "\Common\DashboardAccess.aspx" also
            // matches.
            path = path.Replace('\\', '/');

            // The match is on the end of the path, ignoring case, so that page forces the access
            // brand under any parent folder.
            if (path.EndsWith("/Common/DashboardAccess.aspx", StringComparison.OrdinalIgnoreCase))
                return true;
        }
        catch { }
        return false;
    }

    /// <summary>
    /// Returns false when loading must stop: no database, an unknown cloud account, an expired
    /// account or a missing brand module, each with a queued toast. True means TimeTrackLogic, the
    /// permissions and languageSession are ready.
    /// </summary>
    public bool LoadTimeTrack(bool checkLicence = true, string clientId = "")
    {
        Log.Debug("initialize APP");
        var dir = Server.MapPath("~");
        // Builds the session's TimeTrack from the application root folder and this assembly's
        // version. The setter stores it in session and the lines that follow read it back from
        // there, so this method needs an active session.
        TimeTrackLogic = new TimeLogic.TimeTrack(dir, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), clientId, true);
        // A null Logic is treated as no configured database. A toast is queued and the browser is
        // sent to FormDatabase.aspx without ending the response.
        if (TimeTrackLogic.Logic == null)
        {
            ShowAlertBox("Base de dados não configurada!", "error");
            Page.Response.Redirect("FormDatabase.aspx", false);
            return false;
        }

        if (checkLicence)
        {
            try
            {
                // Ensures a trailing backslash so the file names that follow can be appended
                // directly.
                if (!dir.EndsWith(@"\"))
                {
                    dir = dir + @"\";
                }

                // Only local installs refresh the licence here. The date in lastUpdate.txt limits
                // this to once per calendar day unless NeedToRegister returns true, and a missing
                // or unparsable file forces the update.
                if (!TimeTrackLogic.UseCloud)
                {
                    bool updateDLL = true;
                    DateTime lastUpdate;
                    if (File.Exists(dir + "lastUpdate.txt") && DateTime.TryParse(File.ReadAllText(dir + "lastUpdate.txt"), out lastUpdate))
                    {
                        if (lastUpdate.Date == DateTime.Now.Date)
                            updateDLL = false;
                    }

                    if (updateDLL || Licence.NeedToRegister())
                    {
                        // The marker file is rewritten only when the licence file exists after the
                        // update, so a failed update is tried again on the next load.
                        TimeTrackLogic.fLicence.UpdateLicence(dir + @"bin\");
                        if (File.Exists(dir + @"bin\timetrack.license"))
                        {
                            File.WriteAllText(dir + "lastUpdate.txt", time.track.logic.Utils.DateTimeNowToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Licence errors are logged and loading goes on with the remaining steps.
                Log.Error("", ex);
            }
        }

        // The brand is resolved before the permissions, so the cloud checks can choose between the
        // access and time module flags.
        TimeTrackLogic.AccessBrand = IsAccessBrand();

        // Permissions start from the local licence. For cloud clients they are replaced by the
        // cloud licence.
        TimeTrackLogic.Logic.Parameters.TimeTrackPermitions = TimeTrackLogic.fLicence.GetLicenceInfo("Portal");

        if (!string.IsNullOrEmpty(clientId))
        {
            // A client id whose connection string is empty counts as an unknown account, and
            // loading stops with false.
            if (TimeTrackLogic.Logic.DbMethods.ConnectionString == string.Empty)
            {
                Log.Debug("Cloud client not found: " + clientId);
                ShowAlertBox("Não foi encontrada a conta com o nome " + clientId + "!", "Warning");
                return false;
            }
        }

        if (TimeTrackLogic.UseCloud)
        {
            if (!string.IsNullOrEmpty(clientId))
            {
                TimeTrackLogic.Logic.Parameters.TimeTrackPermitions = TimeTrackLogic.fLicence.GetLicenceInfoCloud(clientId, TimeTrackLogic.Logic, "Portal");
                // Compares dates only, so an account whose date is today still opens; it is
                // refused from the next day on.
                if (TimeTrackLogic.fLicence.UpdateExpiringDate.Date < DateTime.Now.Date)
                {
                    Log.Debug("Cloud client date expired: " + clientId);
                    ShowAlertBox("A utilização desta conta expirou!", "Warning");
                    return false;
                }
                // The access brand needs AccessCloud and the time brand needs TimeCloud. Either
                // flag missing stops loading with false.
                if (TimeTrackLogic.AccessBrand && !TimeTrackLogic.fLicence.AccessCloud)
                {
                    Log.Debug("Access brand without access control module: " + clientId);
                    ShowAlertBox("Não tem permissão para utilizar a versão access da Cloud!", "Warning"); return false;
                }
                if (!TimeTrackLogic.AccessBrand && !TimeTrackLogic.fLicence.TimeCloud)
                {
                    Log.Debug("Cloud client, does not have permission to open time: " + clientId);
                    ShowAlertBox("Não tem permissão para utilizar a versão time da Cloud!", "Warning");
                    return false;
                }
                TimeTrackLogic.LoadParameters(false);
            }
        }
        else
        {
            TimeTrackLogic.LoadParameters(false);
            // Records this install's version against its hardware id: a new row when none exists,
            // an update only when the stored version differs. Database here reads through the
            // TimeTrackLogic just stored in session.
            AppVersionDto myVersion = Database.GetAppVersionDto(Licence.GetHardwareID());
            if (myVersion == null)
            {
                myVersion = new AppVersionDto
                {
                    App = "Portal",
                    Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    HardwareID = Licence.GetHardwareID(),
                    Ip = time.track.logic.Utils.LocalIPAddress(),
                    Port = 0
                };
                Database.AddAppVersionDto(myVersion);
            }
            else if (myVersion.Version != System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString())
            {
                myVersion.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Database.UpdateAppVersionDto(myVersion);
            }
        }

        // The configured language id is turned into a culture name. A null anywhere in the chain
        // passes the default value of the language type.
        languageSession = TimeTrackLogic.Logic.Parameters.GetStringLanguage((TimeTrackLogic?.Logic?.Parameters?.Language).GetValueOrDefault());

        // Three culture names are shortened to PT, EN and FR. Any other value, such as "es-ES", is
        // stored as returned, and OnLoad still resolves it by its "ES" suffix.
        switch (languageSession)
        {
            case "pt-PT": languageSession = "PT"; break;
            case "en-GB": languageSession = "EN"; break;
            case "fr-FR": languageSession = "FR"; break;
        }

        return true;
    }

    public string SetValuesToDevExpressListBox(ASPxListBox listBox, string valuesSelected)
    {
        if (listBox == null)
            return string.Empty;

        // Parses the stored selection: commas and semicolons both split, and spaces and quotes
        // around each entry are trimmed. Matching ignores case. Example: "'A', b;;C" gives A, b
        // and C, so items with the values "a" and "B" become selected.
        var selectedKeys = new HashSet<string>(
            (valuesSelected ?? string.Empty)
                .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim().Trim('"', '\''))
                .Where(x => x.Length > 0)
                .Distinct(),
            StringComparer.OrdinalIgnoreCase);

        var selectedTexts = new List<string>();

        // Every item is set, so items not in the string are deselected. The return is the selected
        // items' texts joined by "; ".
        foreach (ListEditItem item in listBox.Items)
        {
            // An item with a null value compares as an empty string, which never matches, because
            // empty entries were removed from the set.
            var itemKey = item.Value?.ToString() ?? string.Empty;
            var isSelected = selectedKeys.Contains(itemKey);

            item.Selected = isSelected;

            if (isSelected)
                selectedTexts.Add(item.Text);
        }

        return string.Join("; ", selectedTexts);
    }

    public void SetValuesToDevExpressListBox(ASPxDropDownEdit dropDownEdit, string listBoxName, string valuesSelected)
    {
        // FindControl looks for the list box by ID inside the dropdown. If none is found, the
        // helper receives null and the dropdown text becomes empty.
        var listBox = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        var textValue = SetValuesToDevExpressListBox(listBox, valuesSelected);
        dropDownEdit.Text = textValue;
    }

    public static string GetDropDownSelectedValues(ASPxDropDownEdit dropDownEdit, string listBoxName, string delimiter = ";")
    {
        // The value string uses the delimiter, ";" by default with no space, while the display
        // text written by the setters uses "; ".
        return GetListBoxSelectedValues((ASPxListBox)dropDownEdit.FindControl(listBoxName), delimiter);
    }
    public static List<T> GetDropDownSelectedValues<T>(ASPxDropDownEdit dropDownEdit, string listBoxName)
    {
        return GetListBoxSelectedValues<T>((ASPxListBox)dropDownEdit.FindControl(listBoxName));
    }

    public static string GetListBoxSelectedValues(ASPxListBox listBox, string delimiter = ";")
    {
        if (listBox == null)
            return string.Empty;

        // Null selected values become empty strings and keep their place in the joined text. For
        // example, the values 3, null and 7 give "3;;7".
        var selectedValues = listBox.SelectedValues
            .Cast<object>()
            .Select(x => x?.ToString() ?? string.Empty)
            .ToList();

        return string.Join(delimiter, selectedValues);
    }

    public static List<T> GetListBoxSelectedValues<T>(ASPxListBox listBox)
    {
        if (listBox == null)
            return new List<T>();

        // Each selected value is converted by ConvertValue. A value that does not parse throws out
        // of this method, and no partial list is returned.
        var values = listBox.SelectedValues.Cast<object>();
        var result = new List<T>();

        foreach (var value in values)
        {
            result.Add(ConvertValue<T>(value));
        }

        return result;
    }

    private static T ConvertValue<T>(object value)
    {
        // Null becomes default(T): null for reference types, 0 or Guid.Empty for value types.
        if (value == null)
            return default;

        var targetType = typeof(T);

        // Known types are parsed from the value's ToString text with the invariant culture, so
        // "1.5" parses as one and a half for double whatever the user's culture.
        if (targetType == typeof(string))
            return (T)(object)value.ToString();

        var str = value.ToString();

        if (targetType == typeof(Guid))
            return (T)(object)Guid.Parse(str);

        // Enums parse by name or number, ignoring case.
        if (targetType.IsEnum)
            return (T)Enum.Parse(targetType, str, true);

        if (targetType == typeof(DateTime))
            return (T)(object)DateTime.Parse(str, CultureInfo.InvariantCulture);

        // bool.Parse accepts only "true" or "false" in any case. "1" or "yes" throws
        // FormatException.
        if (targetType == typeof(bool))
            return (T)(object)bool.Parse(str);

        if (targetType == typeof(int))
            return (T)(object)int.Parse(str, CultureInfo.InvariantCulture);

        if (targetType == typeof(long))
            return (T)(object)long.Parse(str, CultureInfo.InvariantCulture);

        if (targetType == typeof(decimal))
            return (T)(object)decimal.Parse(str, CultureInfo.InvariantCulture);

        if (targetType == typeof(double))
            return (T)(object)double.Parse(str, CultureInfo.InvariantCulture);

        if (targetType == typeof(float))
            return (T)(object)float.Parse(str, CultureInfo.InvariantCulture);

        // Any other type goes through Convert.ChangeType on the original value, which needs
        // IConvertible and throws otherwise.
        return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
    }
    public static void SyncDropDownTextFromListBox(ASPxDropDownEdit dropDownEdit, string listBoxName)
    {
        var listBox = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        if (listBox == null)
        {
            dropDownEdit.Text = string.Empty;
            return;
        }

        // Reads Selected from the items, so it reflects selection set on the server, and joins
        // their texts with "; " like the setters.
        var selectedTexts = listBox.Items
            .Cast<ListEditItem>()
            .Where(x => x.Selected)
            .Select(x => x.Text);

        dropDownEdit.Text = string.Join("; ", selectedTexts);
    }
    public void DownloadAbsences(string CommandArgumentValue)
    {
        try
        {
            // A value that is not a Guid does nothing. One justification is written and opened
            // directly; two or more are written to the absence's folder and sent as one zip.
            if (Guid.TryParse(CommandArgumentValue, out Guid idAbsence)) //se for valor idAbsence
            {
                var justificationList = TimeTrackLogic.Logic.Database.GetAbsencesJustificationListDtoByAbsence(idAbsence);
                // A null or empty list also ends without any output.
                if (justificationList != null && justificationList.Count > 0)
                {
                    if (justificationList.Count == 1) //faz download do ficheiro
                    {
                        var myJustifDto = justificationList.FirstOrDefault();
                        //guarda ficheiro em cache
                        string path = GetJustificationFilePath(Path.Combine(TimeTrackLogic.DownloadsPath, idAbsence.ToString()), myJustifDto.JustificationName);
                        // GetJustificationFilePath keeps the file inside DownloadsPath\<absence
                        // id>, dropping any folders in the stored name.
                        time.track.logic.Utils.EnsureDirectoryExists(path);

                        // FileMode.Create replaces an existing file of the same name, so a
                        // repeated download rewrites it with the current bytes.
                        FileStream f = new FileStream(path, FileMode.Create);
                        f.Write(myJustifDto.JustificationBytes, 0, myJustifDto.JustificationBytes.Length);
                        f.Close();

                        //faz download do ficheiro
                        FileInfo fi = new FileInfo(path);
                        if (fi.Exists)
                        {
                            // The URL mirrors the folder layout under DownloadsPath: DownloadsUrl,
                            // the absence id, a slash and the file name. JavaScriptStringEncode
                            // keeps quotes in the name from ending the script string.
                            string fullPath = TimeTrackLogic.DownloadsUrl + idAbsence.ToString() + "/" + fi.Name;
                            ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + HttpUtility.JavaScriptStringEncode(fullPath) + "','_blank');", true);
                        }
                    }
                    else //zip e faz download do ficheiro
                    {
                        //cria pasta com id da ausencia para zip, se ainda nao existir
                        string pathAbsenceFolder = Path.Combine(TimeTrackLogic.DownloadsPath, idAbsence.ToString());
                        time.track.logic.Utils.EnsureDirectoryExists(pathAbsenceFolder);

                        //copia ficheiros para pasta
                        foreach (var item in justificationList)
                        {
                            // Justifications that share a file name map to the same path, so the
                            // later bytes replace the earlier ones and the zip holds one file for
                            // them.
                            string pathFile = GetJustificationFilePath(pathAbsenceFolder, item.JustificationName);
                            System.IO.File.WriteAllBytes(pathFile, item.JustificationBytes);
                        }

                        //cria zip
                        string pathZip = Path.Combine(TimeTrackLogic.DownloadsPath, idAbsence.ToString() + ".zip");
                        if (File.Exists(pathZip))
                        {
                            File.Delete(pathZip); // Evita erro
                        }
                        // The zip takes every file in the absence folder, including any file
                        // written there by earlier downloads for the same absence. The zip itself
                        // sits beside the folder, not inside it.
                        ZipFile.CreateFromDirectory(pathAbsenceFolder, pathZip);

                        //faz download do ficheiro
                        string fullPath = TimeTrackLogic.DownloadsUrl + idAbsence.ToString() + ".zip";
                        // Uses the key "OpenZip", so an "OpenWindow" script registered in the same
                        // request does not block it.
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenZip", $"window.open('{fullPath}', '_blank');", true);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are logged with this method's name and shown to no one; the user simply
            // gets no window.
            TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
        }
    }

    public void DownloadAbsenceJustification(AbsencesJustificationDto absencesJustificationDto)
    {
        try
        {
            // Same single-file path as in DownloadAbsences, but the absence id and bytes come from
            // the given DTO instead of a database load.
            string path = GetJustificationFilePath(Path.Combine(TimeTrackLogic.DownloadsPath, absencesJustificationDto.IdAbsences.ToString()), absencesJustificationDto.JustificationName);
            time.track.logic.Utils.EnsureDirectoryExists(path);

            FileStream f = new FileStream(path, FileMode.Create);
            f.Write(absencesJustificationDto.JustificationBytes, 0, absencesJustificationDto.JustificationBytes.Length);
            f.Close();

            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                string fullPath = TimeTrackLogic.DownloadsUrl + absencesJustificationDto.IdAbsences.ToString() + "/" + fi.Name;
                ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + HttpUtility.JavaScriptStringEncode(fullPath) + "','_blank');", true);
            }
        }
        catch (Exception ex)
        {
            // As in DownloadAbsences, an error, including a rejected file name, is only logged.
            TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
        }
    }
    private static string GetJustificationFilePath(string folder, string fileName)
    {
        // baseFull always ends with exactly one separator, so a sibling folder whose name starts
        // the same, such as the id followed by "x", does not pass the prefix test.
        var baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        // Path.GetFileName drops any directory part, so "..\a.pdf" becomes "a.pdf". A null name
        // becomes empty.
        var full = Path.GetFullPath(Path.Combine(baseFull, Path.GetFileName(fileName ?? string.Empty)));
        // An empty name resolves to the folder itself, which is shorter than baseFull, so it
        // throws like a path outside the folder. The calling methods catch and log it.
        if (full.Length <= baseFull.Length || !full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException("Invalid justification file name.");
        return full;
    }

    //FUNCIONALIDADE PARA MERGE INFORMAÇÃO EMPLOYEE
    public void MergeEmployee<T>(List<T> listToMerge) where T : IHasEmployeeDisplayInfo
    {
        // Fills display information on each list item from the logged-in user's employee list, so
        // EmployeeDetails must already be loaded.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(listToMerge, EmployeeDetails.EmployeeList);
    }

    #endregion
}
