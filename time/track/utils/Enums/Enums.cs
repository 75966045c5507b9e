/*
 * Three enumerations with implicit values counted from zero: where a movement came from, what kind
 * a tree node is, and why an operation was refused.
 */
namespace time.track.utils.Enums
{
    /// <summary>Where a movement comes from.</summary>
    public enum MovementSource
    {
        /// <summary>
        /// Device is 0 and each later member is one more, up to ByFingerprintTaskMachine at 7, so
        /// inserting a member shifts every number after it.
        /// </summary>
        Device,
        Portal,
        PortalRequest,
        Mobile,
        Manually,
        ApplicationInsAndOuts,
        CheckOutAutomatically,
        ByFingerprintTaskMachine
    }

    /// <summary>Kind of a tree node.</summary>
    public enum TreeChildType
    {
        All,
        Department,
        /// <summary>
        /// An alias: department and Department share the value 1, so parsing either name gives the
        /// same member.
        /// </summary>
        department = Department,
        Employee,
        // The employee nodes too (AlertDetails names them so).
        Employees = Employee,
        /// <summary>
        /// Team follows the alias Employees (2), so it is 3, then User is 4 and
        /// TaskManagementHierarchy 5.
        /// </summary>
        Team,
        User,
        TaskManagementHierarchy
    }

    /// <summary>Why an operation was refused.</summary>
    public enum ErrorType
    {
        Generic,
        ActualZoneHourNotValid,
        ActualZoneNotValid,
        AlreadyExistMovementWithinGracePeriod,
        AppNotAllowMovement,
        CustomPanel,
        DayIsValidated,
        DoubleMovement,
        EmployeeA,
        EmployeeAptitudeExamNotValid,
        EmployeeIdentityTicketDateNotValid,
        EmployeeNotAllowedInTimeZone,
        EmployeeNotAllowedPortalMovement,
        EmployeeNotAllwedInTask,
        EmployeeNotEnable,
        EmployeeNotFound,
        EmployeeA1NotValid,
        ErrorSavingToDataBase,
        InvalidCoordinate,
        IsNotInAnAllowedZoneForMovements,
        MaxAbsencesDaysPerMonthExceeded,
        NotAllowOfflineMovimentsByEmployeeParameters,
        OutOfBounds,
        TaskNotFound,
        UserNotFound
    }
}
