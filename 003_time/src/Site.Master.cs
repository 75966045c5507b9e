using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using time.track.resources.Resources.Localization;
using TimeLogic;

/// <summary>
/// The pages' master: the menu, with the active items the page put in the session
/// (BasePageExtended.SetActiveMenuItems), and the breadcrumb (UpdateBreadcrumbText).
/// </summary>
public partial class Site : MasterPage
{
    public string BreadcrumbParent { get; set; }
    public string BreadcrumbChild { get; set; }

    private class MenuItem
    {
        public string Parent, Id, Url;
        public Func<string> Text;
        public Guid? Function;
    }

    /// <summary>The menu's groups, by the parent ids the pages give SetActiveMenuItems, in menu order.</summary>
    private static readonly Tuple<string, Func<string>>[] Parents =
    {
        Tuple.Create<string, Func<string>>("Home", () => Resx.Home),
        Tuple.Create<string, Func<string>>("ParentEmployees", () => Resx.Employees),
        Tuple.Create<string, Func<string>>("ParentTime", () => Resx.Time),
        Tuple.Create<string, Func<string>>("ParentAbsencesVacations", () => Resx.AbsencesVacations),
        Tuple.Create<string, Func<string>>("ParentSchedules", () => Resx.Schedules),
        Tuple.Create<string, Func<string>>("ParentReports", () => Resx.Reports),
        Tuple.Create<string, Func<string>>("ParentAccessControl", () => Resx.AccessManagement),
        Tuple.Create<string, Func<string>>("ParentVisitors", () => Resx.Visitors),
        Tuple.Create<string, Func<string>>("ParentSport", () => Resx.Sport),
        Tuple.Create<string, Func<string>>("ParentCountPeople", () => Resx.CountEntriesExits),
        Tuple.Create<string, Func<string>>("ParentTaskManagement", () => Resx.TaskManagement),
        Tuple.Create<string, Func<string>>("ParentTelework", () => Resx.Telework),
        Tuple.Create<string, Func<string>>("ParentTemperature", () => Resx.Temperature),
        Tuple.Create<string, Func<string>>("ParentDevices", () => Resx.Devices),
        Tuple.Create<string, Func<string>>("ParentMessages", () => Resx.Messages),
        Tuple.Create<string, Func<string>>("ParentImportExport", () => Resx.ImportExport),
        Tuple.Create<string, Func<string>>("ParentAuxiliaryTables", () => Resx.AuxiliaryTables),
        Tuple.Create<string, Func<string>>("ParentSettings", () => Resx.Settings),
        Tuple.Create<string, Func<string>>("DashboardBI", () => Resx.Dashboard),
    };

    /// <summary>The pages of each group; an item is shown when the logged user's role holds its function (none: always).</summary>
    private static readonly MenuItem[] Items =
    {
        new MenuItem { Parent = "Home", Id = "Home", Text = () => Resx.Home, Url = "~/Common/DashboardStack.aspx" },
        new MenuItem { Parent = "ParentReports", Id = "ReportWorkingDays", Text = () => Resx.ReportWorkingDays, Url = "~/ReportWorkingDays.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsWorkDays },
        new MenuItem { Parent = "ParentReports", Id = "ReportWorkingHours", Text = () => Resx.ReportWorkingHours, Url = "~/time/track/ReportW_WorkingHours_Webform.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsWorkHours },
        new MenuItem { Parent = "ParentReports", Id = "WeekReport", Text = () => Resx.WeekReport, Url = "~/time/track/ReportEmployeesWeekSchedules.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsWeekScale },
        new MenuItem { Parent = "ParentReports", Id = "ReportBalance", Text = () => Resx.ReportBalance, Url = "~/ReportBalance.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsBalance },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccumulatedPerWeek", Text = () => Resx.ReportAccumulatedPerWeek, Url = "~/ReportAccumulatedPerWeek.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentReports", Id = "ReportSystemAudit", Text = () => Resx.Audit, Url = "~/ReportSystemAudit.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAudit },
        new MenuItem { Parent = "ParentReports", Id = "ReportSGACustomExcel", Text = () => Resx.CustomExport, Url = "~/ReportSGACustomExcel.aspx" },
        new MenuItem { Parent = "ParentReports", Id = "ReportTimesheet", Text = () => Resx.Timesheet, Url = "~/ReportTimesheet.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportTimeSheet },
        new MenuItem { Parent = "ParentReports", Id = "ReportMonthlySummary", Text = () => Resx.ReportMonthlySummary, Url = "~/time/track/ReportEmployeesMonthWorkResume.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMonthResume },
        new MenuItem { Parent = "ParentReports", Id = "DayResumeWithoutSchedule", Text = () => Resx.DayResumeWithoutSchedule, Url = "~/time/track/ReportEmployeeDayResumeWithoutSchedule.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsDayResume },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessEmployeeDetails", Text = () => Resx.IndividualDetails, Url = "~/ReportAccessEmployeeDetails.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsEmployeesDetails },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessEmployeeMovements", Text = () => Resx.HitsEmployees, Url = "~/ReportAccessEmployeeMovements.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsEmployeessAccess },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessMovements", Text = () => Resx.Movements, Url = "~/ReportAccessMovements.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsMovements },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessEvacuation", Text = () => Resx.Evacuation, Url = "~/ReportAccessEvacuation.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsDevicessAccess },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessDeviceMovements", Text = () => Resx.DevicesAccesses, Url = "~/ReportAccessDeviceMovements.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsDevicessAccess },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessDeviceHour", Text = () => Resx.DailyAccesses, Url = "~/ReportAccessDeviceHour.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsDevicessAccess },
        new MenuItem { Parent = "ParentReports", Id = "ReportMovementsByZone", Text = () => Resx.MovementsByZone, Url = "~/time/track/ReportMovementsByZone.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccumulatedPerZone", Text = () => Resx.ReportAccumulatedPerZone, Url = "~/ReportAccumulatedPerZone.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentReports", Id = "ReportAccessEmployeesTime", Text = () => Resx.AccessTimes, Url = "~/ReportAccessEmployeesTime.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessReportsDevicessAccess },
        new MenuItem { Parent = "ParentCountPeople", Id = "CountPeopleDashboard", Text = () => Resx.Dashboard, Url = "~/DashboardCountPeople.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessCountPeopleDashboard },
        new MenuItem { Parent = "ParentCountPeople", Id = "ReportCountPeople", Text = () => Resx.CountEntriesExits, Url = "~/time/track/ReportCountPeople.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessCountPeopleReportCountPeople },
        new MenuItem { Parent = "ParentCountPeople", Id = "ReportCountPeopleByAccessZone", Text = () => Resx.CountByZone, Url = "~/time/track/ReportCountPeopleByAccessZone.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessCountPeopleReportCountPeopleByAccessZone },
        new MenuItem { Parent = "ParentCountPeople", Id = "ReportAccessZonesCapacity", Text = () => Resx.LotationControl, Url = "~/time/track/ReportAccessZonesCapacity.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessCountPeopleReportAccessZonesCapacity },
        new MenuItem { Parent = "ParentTemperature", Id = "TemperatureDashboard", Text = () => Resx.TemperatureDashboard, Url = "~/DashTemperature.aspx" },
        new MenuItem { Parent = "ParentTemperature", Id = "TemperatureReport", Text = () => Resx.TemperatureReport, Url = "~/TemperatureReport.aspx" },
        new MenuItem { Parent = "ParentTelework", Id = "DashboardTelework", Text = () => "Dashboard " + Resx.Telework, Url = "~/Telework/DashTelework.aspx" },
        new MenuItem { Parent = "ParentTelework", Id = "Telework", Text = () => Resx.Telework, Url = "~/Telework/ListMovementsTelework.aspx" },
        new MenuItem { Parent = "DashboardBI", Id = "DashboardBI", Text = () => Resx.Dashboard, Url = "~/DashboardBI.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "Employees", Text = () => Resx.Employees, Url = "~/EmployeeList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesRead },
        new MenuItem { Parent = "ParentEmployees", Id = "Contacts", Text = () => Resx.Contacts, Url = "~/ContactsList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalContactList },
        new MenuItem { Parent = "ParentEmployees", Id = "EmployeesDataChangedHistoric", Text = () => Resx.ChangeHistory, Url = "~/ReportEmployeesDataChangedHistoric.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "Leadership", Text = () => Resx.Leadership, Url = "~/ReportEmployeesSuperior.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "Subordinate", Text = () => Resx.Subordinate, Url = "~/ReportEmployeesSubordinate.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "DaysClosed", Text = () => Resx.DaysClosed, Url = "~/ReportEmployeesDaysClosed.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "ReportSummaryEmployees", Text = () => Resx.ReportSummaryEmployees, Url = "~/time/track/ReportEmployeesSchedules.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsEmployeesResume },
        new MenuItem { Parent = "ParentEmployees", Id = "MealAllowance", Text = () => Resx.MealAllowance, Url = "~/ReportMealAllowance.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "ReportExpenseEmployee", Text = () => "Despesas por funcionário", Url = "~/ReportExpensesByEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalExpensesReportEmployee },
        new MenuItem { Parent = "ParentEmployees", Id = "ReportMoviments", Text = () => Resx.ReportMoviments, Url = "~/ReportEmployeeMoviments.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "AccumulatedTraining", Text = () => Resx.AccumulatedTraining, Url = "~/ReportTraining.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "ProfessionalCategory", Text = () => Resx.ProfessionalCategory, Url = "~/ReportCareerFunction.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "Birthdays", Text = () => Resx.Birthdays, Url = "~/ReportBirthdays.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "AccessMovements", Text = () => Resx.Movements, Url = "~/AccessMovements.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "ProofOfLifeDashboard", Text = () => Resx.ProofOfLife, Url = "~/Common/ProofOfLifeDashboard.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesProofOfLifeDashboard },
        new MenuItem { Parent = "ParentEmployees", Id = "ReportEmployees", Text = () => Resx.ReportEmployees, Url = "~/time/track/ReportEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsEmployees },
        new MenuItem { Parent = "ParentEmployees", Id = "ReportDetailsEmployee", Text = () => Resx.ReportDetailsEmployee, Url = "~/time/track/ReportEmployeesDetail.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsEmployeesDetails },
        new MenuItem { Parent = "ParentEmployees", Id = "EmployeeRegistration", Text = () => Resx.EmployeeRegistration, Url = "~/ReportRegisterEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentEmployees", Id = "CustomExport", Text = () => Resx.CustomExport, Url = "~/ReportEmployeesCustomExport.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "EmployeeChangeHistory", Text = () => Resx.EmployeeChangeHistory, Url = "~/ReportEmployeeChangeHistory.aspx" },
        new MenuItem { Parent = "ParentEmployees", Id = "LifeProofReport", Text = () => Resx.LifeProofReport, Url = "~/time/track/ProofOfLifeReport.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReport },
        new MenuItem { Parent = "ParentEmployees", Id = "PensionersReport", Text = () => Resx.PensionersReport, Url = "~/time/track/ProofOfLifeReportEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReportEmployees },
        new MenuItem { Parent = "ParentEmployees", Id = "LifeProofStatistics", Text = () => Resx.LifeProofStatistics, Url = "~/time/track/ProofOfLifeReportStatistics.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReportStatistics },
        new MenuItem { Parent = "ParentEmployees", Id = "MaterialRequest", Text = () => Resx.MaterialRequest, Url = "~/MaterialRequestList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalMaterialRequisition },
        new MenuItem { Parent = "ParentEmployees", Id = "EmployeesDataAssignment", Text = () => Resx.DataAtribs, Url = "~/EmployeesDataAssignment.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesDataAssignment },
        new MenuItem { Parent = "ParentEmployees", Id = "ApproveEmployee", Text = () => Resx.ApproveEmployee, Url = "~/time/track/portal/ApproveEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApprovePersonalInfo },
        new MenuItem { Parent = "ParentEmployees", Id = "ApproveEmployeeChanges", Text = () => Resx.ApproveEmployeeChanges, Url = "~/time/track/portal/adm/ApproveEmployeesDataChanged.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApprovePersonalInfoAdministrator },
        new MenuItem { Parent = "ParentMessages", Id = "News", Text = () => Resx.News, Url = "~/News/NewList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalNewsRead },
        new MenuItem { Parent = "ParentMessages", Id = "QuickAnnouncements", Text = () => Resx.QuickAnnouncements, Url = "~/Warnings/WarningList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalWarningsRead },
        new MenuItem { Parent = "ParentMessages", Id = "ReportWarningsDocumentsEmployees", Text = () => Resx.NoticeReadingConfirmation, Url = "~/ReportWarningsDocumentsEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalWarningsRead },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Contingents", Text = () => Resx.Contingents, Url = "~/AuxiliaryTables/Contingents.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingents },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Contracts", Text = () => Resx.Contracts, Url = "~/AuxiliaryTables/Contracts.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContracts },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "CostCenter", Text = () => Resx.CostCenter, Url = "~/AuxiliaryTables/CostCenterList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenter },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Countries", Text = () => Resx.Countries, Url = "~/AuxiliaryTables/Countries.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountries },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "TypeOfDocuments", Text = () => Resx.TypeOfDocuments, Url = "~/AuxiliaryTables/DocumentsTypeList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesDocumentsTypeList },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "MaterialRequestOptions", Text = () => Resx.MaterialRequest, Url = "~/AuxiliaryTables/MaterialRequestOptionsList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesMaterialRequestOptionsList },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Qualifications", Text = () => Resx.Qualifications, Url = "~/AuxiliaryTables/Qualifications.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualifications },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Competencies", Text = () => Resx.Competencies, Url = "~/AuxiliaryTables/Skills.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkills },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "AptitudeExams", Text = () => Resx.AptitudeExams, Url = "~/AuxiliaryTables/AptitudeExams.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExams },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Cities", Text = () => Resx.Cities, Url = "~/AuxiliaryTables/Cities.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCities },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "MovimentsReasons", Text = () => Resx.ReasonsOfMovements, Url = "~/AuxiliaryTables/MovimentsReasons.aspx" },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "Nationalities", Text = () => Resx.Nationalities, Url = "~/AuxiliaryTables/Nationalities.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalities },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "OperationalSkills", Text = () => Resx.OperationalSkills, Url = "~/AuxiliaryTables/OperationalRequirements.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirements },
        new MenuItem { Parent = "ParentAuxiliaryTables", Id = "ProfessionalCategory", Text = () => Resx.ProfessionalCategory, Url = "~/AuxiliaryTables/ProfessionalCategory.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategory },
        new MenuItem { Parent = "ParentDevices", Id = "Devices", Text = () => Resx.Devices, Url = "~/Devices/DeviceList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesRead },
        new MenuItem { Parent = "ParentDevices", Id = "AuthenticationPath", Text = () => Resx.AuthenticationProcess, Url = "~/Devices/AuthenticationPathList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAuthenticationPath },
        new MenuItem { Parent = "ParentDevices", Id = "EmployeesOnDevices", Text = () => Resx.EmployeesOnDevices, Url = "~/Devices/EmployeesDeviceSync.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalDevicesSync },
        new MenuItem { Parent = "ParentDevices", Id = "DevicesMovements", Text = () => Resx.DevicesMovements, Url = "~/time/track/ReportDeviceMoviments.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentDevices", Id = "ReportAccumulatedPerDevice", Text = () => Resx.ReportAccumulatedPerDevice, Url = "~/time/track/ReportAccumulatedPerDevice_Webform.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentDevices", Id = "MovementsPerDeviceWeekly", Text = () => Resx.MovementsPerDeviceWeekly, Url = "~/time/track/ReportEmployeesByDevice.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek },
        new MenuItem { Parent = "ParentDevices", Id = "Comms", Text = () => Resx.Comms, Url = "~/Devices/EmployeesDeviceComms.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalDevicesSync },
        new MenuItem { Parent = "ParentDevices", Id = "AccessMovements", Text = () => Resx.AccessMovements, Url = "~/time/track/ReportAccessMoviments_Index.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMoviments },
        new MenuItem { Parent = "ParentImportExport", Id = "ParentImportExport", Text = () => Resx.ImportExport, Url = "~/DashboardImportExport.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalImportExport },
        new MenuItem { Parent = "ParentImportExport", Id = "ExportMovementsCsv", Text = () => Resx.Movements, Url = "~/ExportMovementsCsv.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "MinimalExportMovements", Text = () => Resx.Minimal, Url = "~/MinimalExportMovements.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "Artsoft", Text = () => Resx.Artsoft, Url = "~/time/track_portal/ImportExport/Artsoft.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "Artsoft2", Text = () => Resx.Artsoft2, Url = "~/time/track_portal/ImportExport/Artsoft2.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "CezanneHR", Text = () => Resx.CezanneHR, Url = "~/time/track_portal/ImportExport/CezanneHR.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "Drarilin", Text = () => Resx.Drarilin, Url = "~/time/track_portal/ImportExport/Drarilin.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "EticadataApiImportEmployees", Text = () => "Eticadata API - " + Resx.Employees, Url = "~/time/track_portal/ImportExport/EticadataApiImportEmployees.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "GesAutarquia", Text = () => Resx.GesAutarquia, Url = "~/GesAutarquia.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "MEDIDATA", Text = () => Resx.MEDIDATA, Url = "~/MedidataVacations.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "PrimaveraTaskManagement", Text = () => Resx.Movements, Url = "~/PrimaveraTaskManagement.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "GIAF", Text = () => Resx.GIAF, Url = "~/time/track_portal/ImportExport/GiafExportAbsences.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "GIAFImportEmployees", Text = () => Resx.GIAF + " " + Resx.Import, Url = "~/time/track_portal/ImportExport/GiafImportEmployees.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "GerhupAbsences", Text = () => Resx.GerhupAbsences, Url = "~/time/track_portal/ImportExport/GerhupAbsences.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "META4", Text = () => Resx.META4, Url = "~/time/track_portal/ImportExport/Meta4.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "PHCfile", Text = () => Resx.PhcManagementSoftware, Url = "~/time/track_portal/ImportExport/Phc.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "PowerGest", Text = () => Resx.PowerGest, Url = "~/time/track_portal/ImportExport/PowerGest.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportIds", Text = () => Resx.SAPExportIds, Url = "~/time/track_portal/ImportExport/SAPExportIds.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportAbsences", Text = () => Resx.SAPExportAbsences, Url = "~/time/track_portal/ImportExport/SAPExportAbsences.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportChangeScale", Text = () => Resx.SAPExportChangeScale, Url = "~/time/track_portal/ImportExport/SAPExportChangeScale.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportChangeSchedule", Text = () => Resx.SAPExportChangeSchedule, Url = "~/time/track_portal/ImportExport/SAPExportChangeSchedule.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportContingentes", Text = () => Resx.SAPExportContingentes, Url = "~/time/track_portal/ImportExport/SAPExportContingentes.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportCsvAll", Text = () => "SAP - CSV", Url = "~/time/track_portal/ImportExport/SAPExportCsvAll.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportExtraHours", Text = () => Resx.SAPExportExtraHours, Url = "~/time/track_portal/ImportExport/SAPExportExtraHours.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportMoviments", Text = () => Resx.SAPExportMoviments, Url = "~/time/track_portal/ImportExport/SAPExportMoviments.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportNightWork", Text = () => Resx.SAPExportNightWork, Url = "~/time/track_portal/ImportExport/SAPExportNightWork.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPExportPresences", Text = () => Resx.SAPExportPresences, Url = "~/time/track_portal/ImportExport/SAPExportPresences.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAPImportDepartments", Text = () => Resx.SAPImportDepartments, Url = "~/time/track_portal/ImportExport/SAPImportDepartments.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SAGEForAccountants", Text = () => Resx.SAGE, Url = "~/time/track_portal/ImportExport/SageForAccountants.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SendysExportMoviments", Text = () => Resx.SendysExportMoviments, Url = "~/time/track_portal/ImportExport/SendysExport.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SendysImportUsers", Text = () => Resx.SendysImportUsers, Url = "~/time/track_portal/ImportExport/SendysImport.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "Sicasal", Text = () => Resx.Sicasal, Url = "~/time/track_portal/ImportExport/Sicasal.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "SiRHus", Text = () => Resx.SiRHus, Url = "~/time/track_portal/ImportExport/Sirhus.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "TSRExport", Text = () => Resx.TsrSoftwareIpssMisericórdias, Url = "~/time/track_portal/ImportExport/TSR.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "TSRImport", Text = () => Resx.TsrSoftwareIpssMisericórdias, Url = "~/time/track_portal/ImportExport/TSRImport.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "InfosMulti", Text = () => Resx.InfosMulti, Url = "~/time/track_portal/ImportExport/InfosMulti.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "MicrosoftExcel", Text = () => Resx.Excel, Url = "~/time/track_portal/ImportExport/IntegrationExcel.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "TOConlineImport", Text = () => "TOConline", Url = "~/time/track_portal/ImportExport/IntegrationTOConlineImport.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "IntegrationExcelReasons", Text = () => Resx.Excel, Url = "~/time/track_portal/ImportExport/IntegrationExcelReasons.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "MicrosoftExcelMovements", Text = () => Resx.ImportMovements, Url = "~/time/track_portal/ImportExport/IntegrationMovementsExcel.aspx" },
        new MenuItem { Parent = "ParentImportExport", Id = "WinGSL", Text = () => Resx.WinGSL, Url = "~/time/track_portal/ImportExport/WinGSL.aspx" },
        new MenuItem { Parent = "ParentSport", Id = "SportClassList", Text = () => Resx.Classes, Url = "~/AccessControl/SportClassList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessSportClass },
        new MenuItem { Parent = "ParentSport", Id = "SportTeamClassList", Text = () => Resx.TeamClasses, Url = "~/AccessControl/SportTeamClassList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessSportTeamClass },
        new MenuItem { Parent = "ParentVisitors", Id = "VisitorsDeviceSync", Text = () => Resx.SendToTerminals, Url = "~/AccessControl/VisitorsDeviceSync.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalDevicesSync },
        new MenuItem { Parent = "ParentAccessControl", Id = "DailySchedule", Text = () => Resx.DailySchedule, Url = "~/AccessControl/AccessSchedulesList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAccessControlDailySchedule },
        new MenuItem { Parent = "ParentAccessControl", Id = "AccessZone", Text = () => Resx.AccessZone, Url = "~/AccessControl/AccessZoneList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAccessControlAccessZone },
        new MenuItem { Parent = "ParentAccessControl", Id = "AccessScheduleConsult", Text = () => Resx.Schedules, Url = "~/AccessScheduleConsult.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAccessControlSchedules },
        new MenuItem { Parent = "ParentVisitors", Id = "VisitorsAccessScheduleConsult", Text = () => Resx.Schedules, Url = "~/AccessScheduleConsult.aspx?option=1", Function = time.track.logic.Oids.idFunctionsPortalAccessVisitorsSchedules },
        new MenuItem { Parent = "ParentSport", Id = "SportAccessScheduleConsult", Text = () => Resx.Schedules, Url = "~/AccessScheduleConsult.aspx?option=2", Function = time.track.logic.Oids.idFunctionsPortalAccessSportShowSchedules },
        new MenuItem { Parent = "ParentAccessControl", Id = "AssignGroup", Text = () => Resx.AssignGroups, Url = "~/AccessControl/AssignGroupToEmployeesVisitors.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAccessControlAssignGroups },
        new MenuItem { Parent = "ParentAccessControl", Id = "AssignSchedule", Text = () => Resx.ScheduleAttribs, Url = "~/AssignScheduleToEmployeesGroupsVisitors.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessAccessControlAssignSchedules },
        new MenuItem { Parent = "ParentVisitors", Id = "VisitorsAssignSchedule", Text = () => Resx.ScheduleAttribs, Url = "~/AssignScheduleToEmployeesGroupsVisitors.aspx?option=1", Function = time.track.logic.Oids.idFunctionsPortalAccessVisitorsAssignSchedules },
        new MenuItem { Parent = "ParentSport", Id = "SportAssignSchedule", Text = () => Resx.ScheduleAttribs, Url = "~/AssignScheduleToEmployeesGroupsVisitors.aspx?option=2", Function = time.track.logic.Oids.idFunctionsPortalAccessSportAssignSchedule },
        new MenuItem { Parent = "ParentVisitors", Id = "VisitorList", Text = () => Resx.Visitors, Url = "~/AccessControl/VisitorList.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessVisitors },
        new MenuItem { Parent = "ParentVisitors", Id = "VisitorsReturnCard", Text = () => Resx.ReturnCard, Url = "~/time/track/portal/LogosPortal/ReturnCard.aspx", Function = time.track.logic.Oids.idFunctionsPortalAccessVisitorsReturnCard },
        new MenuItem { Parent = "ParentTaskManagement", Id = "Machines", Text = () => Resx.Machines, Url = "~/TaskManagement/MachinesList.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "Sectors", Text = () => Resx.Sectors, Url = "~/TaskManagement/Sectors.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "Tasks", Text = () => Resx.Tasks, Url = "~/TaskManagement/TaskManagementList.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "TaskManagementMovements", Text = () => Resx.Movements, Url = "~/TaskManagement/TaskManagementMovements.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalMovimentsUpdate },
        new MenuItem { Parent = "ParentTaskManagement", Id = "SectorsMovements", Text = () => "Movimentos por setores", Url = "~/TaskManagement/SectorsMovements.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalMovimentsUpdate },
        new MenuItem { Parent = "ParentTaskManagement", Id = "SectorsAddMovements", Text = () => "Adicionar movimentos Setores", Url = "~/TaskManagement/SectorsAddMovements.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementSectorsAddMovements },
        new MenuItem { Parent = "ParentTaskManagement", Id = "SyncTasksToDevices", Text = () => Resx.Devices, Url = "~/TaskManagement/SyncTasksToDevices.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalDevicesSync },
        new MenuItem { Parent = "ParentTaskManagement", Id = "Units", Text = () => Resx.Units, Url = "~/TaskManagement/TaskManagementUnitsList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementUnits },
        new MenuItem { Parent = "ParentTaskManagement", Id = "HoursPerSector", Text = () => Resx.HoursPerSector, Url = "~/ReportTaskManagementHoursPerSectors.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "MachineHoursBySector", Text = () => Resx.MachineHoursBySector, Url = "~/ReportTaskManagementMachineHoursBySector.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "HoursOfTasksBySectors", Text = () => Resx.HoursOfTasksBySectors, Url = "~/ReportTaskManagementHoursPerTaskPerSectors.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "HoursOfEmployeesBySectors", Text = () => Resx.HoursOfEmployeesBySectors, Url = "~/ReportTaskManagementHoursOfEmployeesBySectors.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "ReportTaskManagementMovements", Text = () => Resx.Movements, Url = "~/ReportTaskManagementMovements.aspx" },
        new MenuItem { Parent = "ParentTaskManagement", Id = "ReportTaskManagementDaySheet", Text = () => "Folha do dia", Url = "~/ReportTaskManagementDaySheet.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementReportTaskManagementDaySheet },
        new MenuItem { Parent = "ParentTaskManagement", Id = "ReportTaskManagementTaskSheet", Text = () => "Folha de tarefa", Url = "~/ReportTaskManagementTaskSheet.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementReportTaskManagementTaskSheet },
        new MenuItem { Parent = "ParentTime", Id = "PackageHours", Text = () => Resx.PackageHours, Url = "~/time/track/portal/PackageHoursResume.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursResume },
        new MenuItem { Parent = "ParentTime", Id = "ApprovePackageHours", Text = () => Resx.ApprovePackageHours, Url = "~/time/track/portal/PackageHoursApprove.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursApprove },
        new MenuItem { Parent = "ParentTime", Id = "ApproveDrivingTime", Text = () => Resx.ApproveDrivingTime, Url = "~/time/track/portal/ApproveDriveHours.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveDriveHour },
        new MenuItem { Parent = "ParentTime", Id = "Exceptions", Text = () => Resx.Exceptions, Url = "~/ShowExceptions.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalExceptions },
        new MenuItem { Parent = "ParentTime", Id = "PackageHoursTotal", Text = () => Resx.PackageHoursTotal, Url = "~/time/track/portal/PackageHoursAvailable.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursAvailable },
        new MenuItem { Parent = "ParentTime", Id = "AccumulatedPackageHours", Text = () => Resx.AccumulatedPackageHours, Url = "~/EmployeeAccumulatedPackageHours.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportEmployeeAccumulatedPackageHours },
        new MenuItem { Parent = "ParentTime", Id = "AccumulatedByPeriod", Text = () => Resx.AccumulatedByPeriod, Url = "~/time/track/ReportPackageHoursDetailsPeriod.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursReport },
        new MenuItem { Parent = "ParentTime", Id = "TotalsByPeriod", Text = () => Resx.TotalsByPeriod, Url = "~/time/track/ReportPackageHoursTotalsPeriod.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursReport },
        new MenuItem { Parent = "ParentTime", Id = "PackageHoursToJustify", Text = () => Resx.PackageHoursToJustify, Url = "~/PackageHoursToJustificationByEmployee.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalPackageHoursToJustificationByEmployee },
        new MenuItem { Parent = "ParentTime", Id = "MailBox", Text = () => Resx.MailBox, Url = "~/time/track/portal/MailBox.aspx" },
        new MenuItem { Parent = "ParentTime", Id = "TrackingRequests", Text = () => Resx.TrackingRequests, Url = "~/ConsultTrackingRequests.aspx" },
        new MenuItem { Parent = "ParentTime", Id = "Statistics", Text = () => Resx.Statistics, Url = "~/StatisticsList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalStatistics },
        new MenuItem { Parent = "ParentTime", Id = "Treating", Text = () => Resx.Treating, Url = "~/EmployeesTreatment.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalEmployeesTreatment },
        new MenuItem { Parent = "ParentTime", Id = "MonthSummary", Text = () => Resx.MonthSummary, Url = "~/Attendance/EmployeeWorkResume.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalMonthResume },
        new MenuItem { Parent = "ParentTime", Id = "WorkSummary", Text = () => Resx.WorkSummary, Url = "~/time/track/portal/Analysis/EmployeeWorkResumeNew.aspx" },
        new MenuItem { Parent = "ParentTime", Id = "EditMovements", Text = () => Resx.EditMovements, Url = "~/Attendance/EmployeeMovements.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalMovimentsUpdate },
        new MenuItem { Parent = "ParentTime", Id = "ApproveMovements", Text = () => Resx.ApproveMovements, Url = "~/Employees/ApproveMoviments.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveMoviments },
        new MenuItem { Parent = "ParentTime", Id = "ApproveMovementsAdministrator", Text = () => Resx.ApproveMovementsAdministrator, Url = "~/ApproveMovimentsAdmin.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveMovimentsAdmin },
        new MenuItem { Parent = "ParentTime", Id = "AllMovements", Text = () => Resx.AllMovements, Url = "~/AllMovements.aspx" },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "Absences", Text = () => Resx.Absences, Url = "~/FormNewAbsences.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalAbsencesCreate },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ApproveVacation", Text = () => Resx.ApproveVacation, Url = "~/WorkFlow_AprovVac.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalVacationsApproveGroup },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ApproveVacationsAdministrator", Text = () => Resx.ApproveVacationsAdministrator, Url = "~/ApproveVacationsAdmin.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveVacationsAdmin },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ApproveAbsencesAdministrator", Text = () => Resx.ApproveAbsencesAdministrator, Url = "~/ApproveAbsencesAdmin.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveAbsences },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ApproveOlderVacations", Text = () => Resx.ApproveOlderVacations, Url = "~/ApproveOlderVacations.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApproveOlderVacations },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "Faults", Text = () => Resx.Faults, Url = "~/ReportEmployeesAbsences.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAbsences },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ReportVacationsOverall", Text = () => Resx.VacationByGroup, Url = "~/time/track/ReportVacationsOverall.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsVacationsOverall },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ReportVacation", Text = () => Resx.ReportVacation, Url = "~/ReportVacacions.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsVacations },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "ReportVacationsResume", Text = () => Resx.ReportVacationsResume, Url = "~/time/track/ReportVacationsResume.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsVacations },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "Absenteeism", Text = () => Resx.Absenteeism, Url = "~/time/track/ReportAbsenteeism_Index.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsBalance },
        new MenuItem { Parent = "ParentAbsencesVacations", Id = "AbsencesType", Text = () => Resx.AbsencesType, Url = "~/time/track/ReportEmployeesAbsencesTypes.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsAbsences },
        new MenuItem { Parent = "ParentSchedules", Id = "DailyPlans", Text = () => Resx.DailyPlans, Url = "~/Schedules/ScheduleList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesRead },
        new MenuItem { Parent = "ParentSchedules", Id = "Changes", Text = () => Resx.Changes, Url = "~/time/track/ReportEmployeesChanges.aspx" },
        new MenuItem { Parent = "ParentSchedules", Id = "HoursPerMonth", Text = () => Resx.HoursPerMonth, Url = "~/Schedules/ReportSchedulesMonthWithTotals.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportSchedulesMonthWithTotals },
        new MenuItem { Parent = "ParentSchedules", Id = "ReportWeeklyScale", Text = () => Resx.ReportWeeklyScale, Url = "~/ReportEmployeesSchedule.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsWeekScale },
        new MenuItem { Parent = "ParentSchedules", Id = "ReportMonthlyScale", Text = () => Resx.ReportMonthlyScale, Url = "~/Schedules/ReportEmployeesScheduleMonth.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsMonthScale },
        new MenuItem { Parent = "ParentSchedules", Id = "ReportYearScale", Text = () => Resx.ReportYearScale, Url = "~/Schedules/ReportEmployeesScheduleYear.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalReportsYearScale },
        new MenuItem { Parent = "ParentSchedules", Id = "ReportEmployeesScales", Text = () => Resx.Scales, Url = "~/time/track/ReportEmployeesScales.aspx" },
        new MenuItem { Parent = "ParentSchedules", Id = "ScheduleSequenceList", Text = () => Resx.SequentialScales, Url = "~/SequentialScales/ScheduleSequenceList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConsultSequentialScales },
        new MenuItem { Parent = "ParentSchedules", Id = "ScheduleSequenceApply", Text = () => Resx.ApplySequentialScales, Url = "~/ScheduleSequenceApply.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalApplySequentialScales },
        new MenuItem { Parent = "ParentSchedules", Id = "Services", Text = () => Resx.Services, Url = "~/ScaleServiceDetails.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalServiceScales },
        new MenuItem { Parent = "ParentSettings", Id = "Alerts", Text = () => Resx.Alerts, Url = "~/Alerts/AlertList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAlertsRead },
        new MenuItem { Parent = "ParentSettings", Id = "Buzzer", Text = () => Resx.Buzzer, Url = "~/Configurations/AlarmList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerRead },
        new MenuItem { Parent = "ParentSettings", Id = "Departments", Text = () => Resx.Departments, Url = "~/Configurations/DepartmentList.aspx" },
        new MenuItem { Parent = "ParentSettings", Id = "ReasonList", Text = () => Resx.ReasonsForAbsence, Url = "~/Configurations/ReasonList.aspx" },
        new MenuItem { Parent = "ParentSettings", Id = "Zones", Text = () => Resx.Zones, Url = "~/Zones/ZoneList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalZonesRead },
        new MenuItem { Parent = "ParentSchedules", Id = "ConsultPlanDaily", Text = () => Resx.ConsultPlanDaily, Url = "~/Schedules/ShowSchedulesEmployes.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesEmployees },
        new MenuItem { Parent = "ParentSchedules", Id = "AiScheduleList", Text = () => Resx.AutomaticScales, Url = "~/Schedules/AiScheduleList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalAiScheduleList },
        new MenuItem { Parent = "ParentSettings", Id = "BreakTypes", Text = () => Resx.BreakTypes, Url = "~/Configurations/BreakTypeList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBreakTypeRead },
        new MenuItem { Parent = "ParentSettings", Id = "OvertimesType", Text = () => Resx.OvertimesType, Url = "~/TypeExtraHourDetails.aspx" },
        new MenuItem { Parent = "ParentSettings", Id = "Parameters", Text = () => Resx.Parameters, Url = "~/Configuration.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsParameters },
        new MenuItem { Parent = "ParentSettings", Id = "Profiles", Text = () => Resx.Profiles, Url = "~/Users/ProfileList.aspx" },
        new MenuItem { Parent = "ParentSchedules", Id = "SchedulesChanges", Text = () => Resx.ExchangeConsultation, Url = "~/Schedules/SchedulesChangesList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesChangesList },
        new MenuItem { Parent = "ParentSchedules", Id = "SchedulesChangesBetweenEmployees", Text = () => "Trocas entre Funcionários", Url = "~/Schedules/SchedulesChangesBetweenEmployees.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesChangesEmployees },
        new MenuItem { Parent = "ParentSchedules", Id = "SchedulesChangesRequestsList", Text = () => "Consulta de trocas entre funcionários", Url = "~/SchedulesChangesRequestsList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesChangesRequests },
        new MenuItem { Parent = "ParentSchedules", Id = "ChangeWorkPlane", Text = () => Resx.ChangesInTheWorkPlan, Url = "~/Schedules/ChangeWorkPlane.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalChangeWorkPlan },
        new MenuItem { Parent = "ParentSettings", Id = "ChangePassword", Text = () => Resx.ChangePassword, Url = "~/Common/EditAcount.aspx" },
    };

    protected string MenuHtml()
    {
        var logic = (Session["timeTrackLogic"] as TimeLogic.TimeTrack)?.Logic;
        string activeParent = Session["ActiveParentMenuItemId"] as string, activeChild = Session["ActiveChildMenuItemId"] as string;
        var html = new System.Text.StringBuilder();
        foreach (var parent in Parents)
        {
            var items = Items.Where(i => i.Parent == parent.Item1 && (!i.Function.HasValue || logic?.FunctionExists(i.Function.Value) == true)).ToList();
            if (items.Count == 0) continue;
            string active = parent.Item1 == activeParent ? " class=\"active\"" : "";
            if (items.Count == 1 && items[0].Id == parent.Item1)
            {
                html.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", active, ResolveUrl(items[0].Url), HttpUtility.HtmlEncode(items[0].Text()));
                continue;
            }
            html.AppendFormat("<li{0}><span>{1}</span><ul>", active, HttpUtility.HtmlEncode(parent.Item2()));
            foreach (var item in items)
                html.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", item.Parent == activeParent && item.Id == activeChild ? " class=\"active\"" : "",
                    ResolveUrl(item.Url), HttpUtility.HtmlEncode(item.Text()));
            html.Append("</ul></li>");
        }
        return html.ToString();
    }
}
