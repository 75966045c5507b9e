/*
 * Holds, for one client, the database access, the parameters and the logged user's details, and
 * the rest of the logic reads them through this one object. The constructor builds Database first,
 * then DbMethods from its connection string, then Core, Parameters and ReportsManager, each of
 * which is handed this instance. LoadParameters and LoadDetails are called later to fill the
 * parameters and the user's role, functions and lists. FunctionExists answers from the functions
 * that the last successful LoadDetails read, and LogExceptions writes errors with the client id in
 * front in cloud mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using DataLayer.Sql;
using time.track.logic.Dtos;
using time.track.logic.Reporting;
using time.track.utils;

namespace time.track.logic
{
    /// <summary>
    /// Entry point of the logic layer for one client: database access, parameters, logged user details and core rules.
    /// </summary>
    public partial class Logic
    {
        public string ClientId { get; }
        public bool UseCloud { get; }
        public string PicturesPath { get; set; }
        public string ServerPath { get; }
        public string AppVersion { get; }
        public DataLayerDtos Database { get; }
        public DbMethods DbMethods { get; }
        public Core Core { get; }
        public Parameters Parameters { get; private set; }
        public EmployeeDetailsDto EmployeeDetails { get; set; }
        public AuxiliarTablesDto AuxiliarTables { get; set; } = new AuxiliarTablesDto();
        public ReportsManager ReportsManager { get; }
        public Dictionary<string, bool> Modules { get; private set; } = new Dictionary<string, bool>();

        public Logic(string clientId, string picturesPath, string connectionString, bool useCloud, string serverPath, string language, string appVersion, bool checkDatabase = true)
        {
            ClientId = clientId;
            PicturesPath = picturesPath;
            UseCloud = useCloud;
            ServerPath = serverPath;
            AppVersion = appVersion;
            Database = new DataLayerDtos(useCloud, clientId, connectionString);
            // DbMethods takes the connection string that DataLayerDtos exposes, not the raw
            // argument. Core, Parameters and ReportsManager are built only after Database and
            // DbMethods are set, because they receive this instance.
            DbMethods = new DbMethods(Database.ConnectionString);
            Core = new Core(this);
            Parameters = new Parameters(this);
            ReportsManager = new ReportsManager(this);
            // An empty connection string only logs a warning, with the client id in front in cloud
            // mode, and construction still succeeds. Passing checkDatabase as false skips even the
            // warning.
            if (checkDatabase && string.IsNullOrEmpty(Database.ConnectionString))
                time.track.logic.Shared.Log.Warn((useCloud ? clientId + " " : "") + "No database connection string");
        }

        /// <summary>Reads the parameters from the database.</summary>
        public void LoadParameters(string picturesPath)
        {
            // The new pictures path is stored before Parameters.Load is called, not after it.
            PicturesPath = picturesPath;
            Parameters.Load();
        }

        /// <summary>Loads the logged user's employee, role, functions and (optionally) the lists he may see.</summary>
        public void LoadDetails(bool loadLists, Dictionary<string, bool> modules)
        {
            // A null map becomes empty, and Modules is replaced even when the method returns early
            // below.
            Modules = modules ?? new Dictionary<string, bool>();
            var details = EmployeeDetails ?? new EmployeeDetailsDto();
            // Without a logged user nothing more loads. If EmployeeDetails is null or has no User,
            // EmployeeDetails and Functions keep their earlier values.
            if (details.User == null)
                return;
            // The user is read again by id, and when the database returns null the existing User
            // object stays.
            details.User = Database.GetUserDto(details.User.IdUsers) ?? details.User;
            details.IdEmployee = details.User.IdEmployees;
            var employeeDetails = Database.GetEmployeeDetailsDto(details.IdEmployee);
            details.Employee = employeeDetails?.Employee;
            details.Department = employeeDetails?.Department;
            // A user without a role gets an empty RoleDto, and Functions is then requested for
            // that DTO's default IdRoles.
            details.Role = Database.GetRoleByUserDto(details.User.IdUsers) ?? new RoleDto();
            // Resolves the app-relative page against the application's virtual path, or against
            // the root when that path is null. At the root it gives /Common/DashboardStack.aspx,
            // and under /app it gives /app/Common/DashboardStack.aspx.
            details.HomeUrl = System.Web.VirtualPathUtility.ToAbsolute("~/Common/DashboardStack.aspx", System.Web.HttpRuntime.AppDomainAppVirtualPath ?? "/");
            Functions = Database.GetFunctionListDto(details.Role.IdRoles);
            // When EmployeeDetails was already set, details is the same object, so the list fields
            // filled below also show through EmployeeDetails.
            EmployeeDetails = details;

            // With loadLists false, only the user, employee, role, home page and functions are
            // refreshed.
            if (!loadLists)
                return;
            AuxiliarTables.Employees = Database.GetAllEmployeeDto();
            AuxiliarTables.Departments = Database.GetAllDepartmentDto();
            AuxiliarTables.CostCenters = Database.GetAllCostCenterDto();
            bool isAdmin = details.Role.IdRoles == Oids.idRolesAdmin;
            details.EmployeeList = Database.GetEmployeeListDtoByUser(details.User.IdUsers, isAdmin, details.Role.OnlyIsDataBool, details.IdEmployee);
            details.DepartmentList = Database.GetDepartmentListDtoByUser(details.User.IdUsers, isAdmin);
            details.CostCenterList = Database.GetCostCenterListDtoByUser(details.User.IdUsers, isAdmin);
            // Schedules are read for the departments in DepartmentList, so this line must come
            // after the line that fills that list.
            details.ScheduleList = Database.GetScheduleListDtos(details.DepartmentList.Select(x => x.IdDepartment).ToList());
            (details.TreeDepartmentsList, details.TreeDepartmentsEmployeesList) = time.track.logic.Utils.GetDepartmentsEmployeesTree(this);
            (details.TreeCostCenterList, details.TreeCostCenterTasksList) = time.track.logic.Utils.GetCostCenterTask(this);
            // A selection made earlier is kept, and only a missing one becomes an empty list.
            details.TreeEmployeesSelectedList = details.TreeEmployeesSelectedList ?? new List<TreeDto>();
            details.IdEmployeeList = details.EmployeeList.Select(e => e.IdEmployees).ToList();
            details.ScheduleEnabledList = details.ScheduleList.Where(x => x.Enabled).ToList();
            details.ScheduleEnabledWithoutSystemList = details.ScheduleEnabledList.Where(x => x.IdSchedules != Oids.idSchedules).ToList();
            // Profiles, devices and reasons come from AuxiliarTables when those are set, and
            // otherwise from the repository.
            details.ProfileList = (AuxiliarTables.Profiles ?? Database.GenericRepository.GetAll<ProfileDto>()).ToList();
            details.ScaleServiceList = Database.GenericRepository.GetAll<ScaleServiceDto>().ToList();
            details.DeviceList = (AuxiliarTables.Devices ?? Database.GenericRepository.GetAll<DeviceDto>()).ToList();
            details.DeviceEnabledList = details.DeviceList.Where(x => x.Enable).ToList();
            // Drops the system device id as well as the disabled devices.
            details.DeviceEnabledWithoutSystemList = details.DeviceEnabledList.Where(x => x.IdDevices != Oids.idDevices).ToList();
            details.ReasonList = (AuxiliarTables.Reasons ?? Database.GenericRepository.GetAll<ReasonDto>()).ToList();
            // Name is each public static property name of System.Drawing.Color, such as Red.
            // Number is that property's index in the order reflection returns them.
            details.ColorsList = typeof(System.Drawing.Color).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select((p, i) => new GenericDto { Name = p.Name, Number = i }).ToList();
        }

        /// <summary>Functions of the logged user's role.</summary>
        public List<FunctionDto> Functions { get; private set; } = new List<FunctionDto>();

        public bool FunctionExists(Guid idFunctions)
        {
            // Returns false until LoadDetails has filled Functions for a role.
            return Functions.Any(x => x.IdFunctions == idFunctions);
        }

        public bool FunctionExists(string idFunctions)
        {
            // A string that does not parse as a GUID gives false instead of an exception.
            return Guid.TryParse(idFunctions, out Guid id) && FunctionExists(id);
        }

        public void LogExceptions(string message, Exception ex, string methodName)
        {
            // In cloud mode the text reads as client id, method name, then message, for example
            // "c1 Save failed". Otherwise the client id is left out.
            time.track.logic.Shared.Log.Error((UseCloud ? ClientId + " " : "") + methodName + " " + message, ex);
        }
    }
}
