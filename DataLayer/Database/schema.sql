-- Schema of the SQL Server database the portal runs on: every table and column that the projects SQL
-- and its DTOs ([TableName]) name. Loaded by stubs/SqlServer/start-db.sh through the SQL Server stand-in.

CREATE TABLE Absences (
    IdAbsences uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    ApprovedBySuperior bit,
    Comments nvarchar(max),
    DateOfProccess datetime,
    EndDate datetime,
    Hours int,
    IdEmployees uniqueidentifier,
    IsNew bit,
    Justify nvarchar(max),
    Minutes int,
    Reason uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AbsencesJustification (
    IdAbsencesJustification uniqueidentifier NOT NULL PRIMARY KEY,
    IdAbsences uniqueidentifier,
    IdEmployees uniqueidentifier,
    IsNew bit,
    JustificationBytes varbinary(max),
    JustificationName nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AcademicDegree (
    IdAcademicDegree uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AccessSchedules (
    IdAccessSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    Enable bit,
    Name nvarchar(max),
    Start datetime,
    Stop datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AccessZones (
    IdAccessZones uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    Enable bit,
    IdDevicesRelayControl uniqueidentifier,
    IdDevicesRelayControl2 uniqueidentifier,
    IdTimeZones uniqueidentifier,
    IgnoreAutomaticClose bit,
    Inverse bit,
    Inverse2 bit,
    MaxCapacity int,
    Name nvarchar(max),
    RelayNumber int,
    RelayNumber2 int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AccessZonesDevices (
    IdAccessZonesDevices uniqueidentifier NOT NULL PRIMARY KEY,
    IdAccessZones uniqueidentifier,
    IdDevices uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Accounts (
    IdAccounts uniqueidentifier NOT NULL PRIMARY KEY,
    ClientId nvarchar(max),
    ConnectionString nvarchar(max),
    DeletedAt datetime
);
GO

CREATE TABLE AiEmployeeAllowedSchedules (
    IdAiEmployeeAllowedSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    EndDate datetime,
    IdEmployee uniqueidentifier,
    IdSchedule uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AiEmployeeParameters (
    IdAiEmployeeParameters uniqueidentifier NOT NULL PRIMARY KEY,
    AllowedDays nvarchar(max),
    EndDate datetime,
    IdEmployee uniqueidentifier,
    MaxConsecutiveOffDays int,
    MaxConsecutiveWorkDays int,
    MinConsecutiveWorkDays int,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AiSchedules (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Date datetime,
    IdEmployee uniqueidentifier,
    IdSchedule uniqueidentifier,
    IsManual bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Alarms (
    IdAlarms uniqueidentifier NOT NULL PRIMARY KEY,
    Active int,
    AllDevices bit,
    Date datetime,
    DaysToRepeat nvarchar(max),
    DevicesIds nvarchar(max),
    Name nvarchar(max),
    Relay int,
    Repeat int,
    SecondsToPlay int,
    TimeDateTime datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Alerts (
    IdAlerts uniqueidentifier NOT NULL PRIMARY KEY,
    Active int,
    AssociateWithNewEmployees bit,
    Date datetime,
    DayOfMonth int,
    DaysToRepeat nvarchar(max),
    EmployeesBodyTemplate nvarchar(max),
    EmployeesSubjectTemplate nvarchar(max),
    IdAlertType uniqueidentifier,
    MergeEmailsIntoOne bit,
    Name nvarchar(max),
    OneTimePerMonth bit,
    OnlySendIfEmployeeHasFingerPrint bit,
    OnlySendOnScheduledTime bit,
    Properties nvarchar(max),
    Repeat int,
    SendToEmployees bit,
    SendToEmployeesSMS bit,
    SendToSpecificEmail nvarchar(max),
    SendToSpecificSMS nvarchar(max),
    SendToSuperior bit,
    SendToSuperiorSMS bit,
    SuperiorBodyTemplate nvarchar(max),
    SuperiorSubjectTemplate nvarchar(max),
    Time nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AlertsEmail (
    IdAlertsEmail uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployeesAlerts uniqueidentifier,
    IdAlerts uniqueidentifier,
    DateSend datetime,
    EmailsToSend nvarchar(max),
    SubjecToSend nvarchar(max),
    BodyToSend nvarchar(max),
    AttachPath nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AlertsSMS (
    IdAlertsSMS uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AlertsToSend (
    idAlertsToSend uniqueidentifier NOT NULL PRIMARY KEY,
    idAlertType uniqueidentifier,
    idEmployee uniqueidentifier,
    date datetime,
    idGeneral uniqueidentifier,
    status nvarchar(max),
    url nvarchar(max),
    description nvarchar(max),
    module nvarchar(max),
    createdAt datetime,
    deletedAt datetime
);
GO

CREATE TABLE AlertsType (
    IdAlertsType uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Approvals (
    IdApprovals uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    IdEmployeesWhoApproved nvarchar(max),
    IdGeneral uniqueidentifier,
    LevelOfApproval int,
    NumberOfApprovals int,
    TypeOfApproval nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AppVersions (
    IdAppVersions uniqueidentifier NOT NULL PRIMARY KEY,
    App nvarchar(max),
    HardwareID nvarchar(max),
    Ip nvarchar(max),
    Port int,
    Version nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AptitudeExams (
    IdAptitudeExams uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AptitudeExamsEmployees (
    IdAptitudeExamsEmployees uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdAptitudeExams uniqueidentifier,
    ExameDate datetime,
    ExpirationDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE AuthenticationPaths (
    IdAuthenticationPaths uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE BioPhoto (
    IdBioPhoto uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Breaks (
    IdBreaks uniqueidentifier NOT NULL PRIMARY KEY,
    BreakType uniqueidentifier,
    CountToRemoveLunchHour bit,
    Duration datetime,
    EntryHour datetime,
    ExitHour datetime,
    IdSchedules uniqueidentifier,
    ProccessTimeAndMovs bit,
    StartEntryHour datetime,
    StartEntryHourDate datetime,
    StartExitHour datetime,
    StopEntryHour datetime,
    StopExitHour datetime,
    StopExitHourDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE BreakType (
    IdBreakType uniqueidentifier NOT NULL PRIMARY KEY,
    DefaultDuration datetime,
    Description nvarchar(max),
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CareerFunction (
    IdCareerFunction uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE City (
    IdCity uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CloudService (
    IdCloudService uniqueidentifier NOT NULL PRIMARY KEY,
    Active int,
    AllEmployees bit,
    ApiUrl nvarchar(max),
    CompanyCode nvarchar(max),
    Date datetime,
    DaysToRepeat nvarchar(max),
    FileName nvarchar(max),
    IdCloudServiceType uniqueidentifier,
    Name nvarchar(max),
    NextRun datetime,
    NumberDaysBack int,
    OnlyFromLastExport bit,
    Repeat int,
    RepeatDurationDateTime datetime,
    RepeatTime bit,
    SqlDatabase nvarchar(max),
    SqlInstance nvarchar(max),
    SqlLogin nvarchar(max),
    SqlPass nvarchar(max),
    TimeDateTime datetime,
    TimeToRepeatDateTime datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CloudServiceEmployees (
    IdCloudServiceEmployees uniqueidentifier NOT NULL PRIMARY KEY,
    IdCloudService uniqueidentifier,
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CommandsDevices (
    IdCommandsDevices uniqueidentifier NOT NULL PRIMARY KEY,
    IdDevices uniqueidentifier,
    Done bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    IdCommands uniqueidentifier,
    Description nvarchar(max),
    Parameters nvarchar(max)
);
GO

CREATE TABLE Contingent (
    IdContingent uniqueidentifier NOT NULL PRIMARY KEY,
    CalcValues int,
    Code nvarchar(max),
    DaysOrHours int,
    Description nvarchar(max),
    FixedValue float,
    Name nvarchar(max),
    Period int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Contract (
    IdContract uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CostCenter (
    IdCostCenter uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    IdParent uniqueidentifier,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE CountPeopleManualValues (
    IdCountPeopleManualValues uniqueidentifier NOT NULL PRIMARY KEY,
    Date datetime,
    IdDevices uniqueidentifier,
    NumberEntries int,
    NumberExits int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Country (
    IdCountry uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Department (
    IdDepartment uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Css nvarchar(max),
    Description nvarchar(max),
    IdFather uniqueidentifier,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Devices (
    IdDevices uniqueidentifier NOT NULL PRIMARY KEY,
    AnvizMode int,
    CommunicationLogin nvarchar(max),
    CommunicationPassword nvarchar(max),
    DeleteMovimentsAfterImport bit,
    DeviceTimeZone int,
    Enable bit,
    ExclusiveTaskDevice bit,
    FleetActive bit,
    FleetImei nvarchar(max),
    FleetPassword nvarchar(max),
    FleetURL nvarchar(max),
    FleetUsername nvarchar(max),
    IdDevicesTypeBrand uniqueidentifier,
    IdDevicesTypeModel uniqueidentifier,
    ImportFaces bit,
    ImportFingerPrints bit,
    IpAddress nvarchar(max),
    IsAccessDevice bit,
    IsAdms bit,
    IsTimeDevice bit,
    Location nvarchar(max),
    Name nvarchar(max),
    Number int,
    Port int,
    SerialNumber nvarchar(max),
    SupremaMode int,
    TimeAndAccessMovementDefinedInDevice bit,
    TimezonePushDevices int,
    Type uniqueidentifier,
    ValueAddInSummerTime int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE DevicesTypeBrand (
    IdDevicesTypeBrand uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE DevicesTypeModel (
    IdDevicesTypeModel uniqueidentifier NOT NULL PRIMARY KEY,
    IdDevicesTypeBrand uniqueidentifier,
    Name nvarchar(max),
    DeviceType bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE DocumentsType (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeeProfile (
    IdEmployeeProfile uniqueidentifier NOT NULL PRIMARY KEY,
    DataEnd datetime,
    DataInit datetime,
    IdEmployee uniqueidentifier,
    IdProfile uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Employees (
    IdEmployees uniqueidentifier NOT NULL PRIMARY KEY,
    A1 datetime,
    DateBirth datetime,
    ActiveDirName nvarchar(max),
    Address nvarchar(max),
    AllowAllDocumentsType bit,
    AllowAllTasks int,
    AllowAllZones int,
    City uniqueidentifier,
    CompanyEmail nvarchar(max),
    DeviceName nvarchar(max),
    DevicePrivilege int,
    DifferentPackageHoursConfigurations int,
    DifferentParameters int,
    DifferentTypeExtraHours bit,
    Dislocated bit,
    Enable bit,
    Gender int,
    HoursPackage int,
    IdCostCenter uniqueidentifier,
    IdDepartment uniqueidentifier,
    IdentityTicketDate nvarchar(max),
    IgnoreExtraHours bit,
    IgnoreHolidays bit,
    JoinDate nvarchar(max),
    MaritalStatus int,
    Name nvarchar(max),
    Number int,
    PersonalEmail nvarchar(max),
    PersonalHousePhone nvarchar(max),
    PersonalMobilePhone nvarchar(max),
    Photo nvarchar(max),
    PostalCode nvarchar(max),
    Profession nvarchar(max),
    PublicFunctionJoinDate nvarchar(max),
    RemoveLunchHour int,
    RemoveLunchHourWithoutMoviments int,
    RhEmployeeNumber nvarchar(max),
    TypeOfApproval int,
    WorkCity uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    NumberProfessionalSituation nvarchar(max),
    deviceNumber nvarchar(max),
    IdentityTicket nvarchar(max),
    FiscalNumber nvarchar(max),
    SocialSecurity nvarchar(max),
    PassportNumber nvarchar(max),
    Nib nvarchar(max),
    Nib2 nvarchar(max),
    Nib3 nvarchar(max),
    Nib4 nvarchar(max),
    CompanyPhone nvarchar(max),
    CompanyMobilePhone nvarchar(max),
    ProfessionalSituation nvarchar(max),
    Password nvarchar(max),
    EmergencyName1 nvarchar(max),
    EmergencyPhone1 nvarchar(max),
    EmergencyName2 nvarchar(max),
    EmergencyPhone2 nvarchar(max),
    BloodType nvarchar(max),
    Notes nvarchar(max),
    WorkType nvarchar(max),
    MinWeekHours nvarchar(max),
    VigilantNumber nvarchar(max),
    Initials nvarchar(max),
    Price nvarchar(max),
    CompanyNumber nvarchar(max),
    CompanyName nvarchar(max),
    PharmaceuticalAssociationRegistrationNumber nvarchar(max),
    PharmaceuticalAssociationProfessionalCard nvarchar(max),
    InsuranceType nvarchar(max),
    InsuranceCompany nvarchar(max),
    InsurancePolicy nvarchar(max),
    Measure nvarchar(max),
    MeasureDescription nvarchar(max),
    HumanResourcesArea nvarchar(max),
    HumanResourcesAreaDescription nvarchar(max),
    HumanResourcesSubarea nvarchar(max),
    HumanResourcesSubareaDescription nvarchar(max),
    EmployeeGroup nvarchar(max),
    EmployeeGroupDescription nvarchar(max),
    EmployeeSubgroup nvarchar(max),
    EmployeeSubgroupDescription nvarchar(max),
    ProcessingArea nvarchar(max),
    ProcessingAreaDescription nvarchar(max),
    Position nvarchar(max),
    PositionDescription nvarchar(max),
    ProfessionDescription nvarchar(max),
    Nationality uniqueidentifier,
    IdentityTicketCity uniqueidentifier,
    PassportCountry uniqueidentifier,
    Country uniqueidentifier,
    IdAcademicDegree uniqueidentifier,
    IdProfile uniqueidentifier,
    Deficiency int,
    DependenceNumber int,
    TypeID1 int,
    TypeID2 int,
    IsPensioner bit,
    IsDeceased bit,
    InsuranceStartDate datetime,
    InsuranceEndDate datetime,
    ExitDate datetime
);
GO

CREATE TABLE EmployeesAccessSchedules (
    idEmployeesAccessSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    idEmployees uniqueidentifier,
    deletedAt datetime
);
GO

CREATE TABLE EmployeesAlerts (
    IdEmployeesAlerts uniqueidentifier NOT NULL PRIMARY KEY,
    IdAlerts uniqueidentifier,
    IdEmployees uniqueidentifier,
    LastProcess datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesBioPhoto (
    IdEmployeesBioPhoto uniqueidentifier NOT NULL PRIMARY KEY,
    IdBioPhoto uniqueidentifier,
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesAutomaticInOut (
    IdEmployeesAutomaticInOut uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployee uniqueidentifier,
    AccordingToSchedule int,
    MovimentType uniqueidentifier,
    Time nvarchar(max),
    BeginDate datetime,
    EndDate datetime,
    DaysToRepeat nvarchar(max),
    LastRun datetime,
    OnlyAddIfHaveMovements bit,
    RandomTime datetime,
    AddBreakMovements bit,
    AddEntryExitMovements bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesCareerFunctions (
    IdEmployeesCareerFunctions uniqueidentifier NOT NULL PRIMARY KEY,
    EndDate datetime,
    IdCareerFunction uniqueidentifier,
    IdEmployee uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesContracts (
    IdEmployeesContracts uniqueidentifier NOT NULL PRIMARY KEY,
    EndDate datetime,
    IdContract uniqueidentifier,
    IdEmployee uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesDataChanged (
    IdEmployeesDataChanged uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    IdEmployees uniqueidentifier,
    Name nvarchar(max),
    OldValue nvarchar(max),
    Value nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesDocumentTypes (
    IdEmployeesDocumentTypes uniqueidentifier NOT NULL PRIMARY KEY,
    IdDocumentsType uniqueidentifier,
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesFace (
    IdEmployeesFace uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdFace uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesFaceVisibleLight (
    IdEmployeesFaceVisibleLight uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdFaceVisibleLight uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesFingerPrint (
    IdEmployeesFingerPrint uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdFingerPrint uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesGroups (
    idEmployeesGroups uniqueidentifier NOT NULL PRIMARY KEY,
    idEmployees uniqueidentifier,
    idGroups uniqueidentifier,
    deletedAt datetime
);
GO

CREATE TABLE EmployeesMonthBalances (
    IdEmployeesMonthBalances uniqueidentifier NOT NULL PRIMARY KEY,
    Balance int,
    IdEmployees uniqueidentifier,
    Month int,
    Year int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesContingent (
    IdEmployeesContingent uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployee uniqueidentifier,
    IdContingent uniqueidentifier,
    StartDate datetime,
    EndDate datetime,
    Value float,
    Used float,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesNotAllowVacations (
    IdEmployeesNotAllowVacations uniqueidentifier NOT NULL PRIMARY KEY,
    EndDate datetime,
    IdEmployees uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesParameters (
    idEmployeesParameters uniqueidentifier NOT NULL PRIMARY KEY,
    idEmployee uniqueidentifier,
    name nvarchar(max),
    value nvarchar(max),
    deletedAt datetime
);
GO

CREATE TABLE EmployeesPicture (
    IdEmployeesPictures uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployee uniqueidentifier,
    ImageBytes varbinary(max),
    ImageName nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesProofOfLifes (
    IdEmployeesProofOfLifes uniqueidentifier NOT NULL PRIMARY KEY,
    DateNextProofOfLife datetime,
    DateProofOfLife datetime,
    DateRealProofOfLife datetime,
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesRfidCards (
    IdEmployeesRfidCards uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdRfidCards uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesQRCode (
    IdEmployeesQRCode uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    QRCode nvarchar(max),
    Image varbinary(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesScaleServices (
    IdEmployeesScaleServices uniqueidentifier NOT NULL PRIMARY KEY,
    EndDate datetime,
    IdEmployees uniqueidentifier,
    Id_ScalesServices uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesSalary (
    IdEmployeesSalary uniqueidentifier NOT NULL PRIMARY KEY,
    Date datetime,
    IdEmployee uniqueidentifier,
    SalaryType nvarchar(max),
    Value float,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesSkills (
    IdEmployeesSkills uniqueidentifier NOT NULL PRIMARY KEY,
    DateEnd datetime,
    IdEmployee uniqueidentifier,
    IdSkill uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesSuperiors (
    IdEmployeesSuperiors uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdEmployeesSuperior uniqueidentifier,
    Level int,
    TypeOfLevel nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesTaskManagements (
    IdEmployeesTaskManagements uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdTaskManagement uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesTypeExtraHours (
    IdEmployeesTypeExtraHours uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    EndTime datetime,
    Factor decimal(18,4),
    IdEmployees uniqueidentifier,
    IdTypeExtraHours uniqueidentifier,
    IsByPeriod bit,
    NumberHours int,
    StartTime datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeesZones (
    IdEmployeesZones uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdZones uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE EmployeeWarnings (
    IdEmployeeWarnings uniqueidentifier NOT NULL PRIMARY KEY,
    DateReaded datetime,
    IdEmployees uniqueidentifier,
    IdWarnings uniqueidentifier,
    Readed bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Expenses (
    IdExpenses uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    Date datetime,
    Description nvarchar(max),
    Value float,
    Status int,
    ApprovalDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ExtraHours (
    IdExtraHours uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployee uniqueidentifier,
    StartDate datetime,
    EndDate datetime,
    IdTypeExtraHours uniqueidentifier,
    IdWorkResume uniqueidentifier,
    Quantity decimal(18,4),
    CreatedAt datetime,
    DeletedAt datetime,
    idTypeExtraHoursByCountry uniqueidentifier
);
GO

CREATE TABLE Face (
    IdFace uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Exceptions (
    IdException uniqueidentifier NOT NULL PRIMARY KEY,
    Day int,
    Month int,
    Year int,
    Date datetime,
    IdEmployee uniqueidentifier,
    IdMoviment uniqueidentifier,
    ExceptionType uniqueidentifier,
    Priority int,
    Comments nvarchar(max),
    Trated bit,
    Ignored bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ExceptionType (
    IdExceptionType uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE FaceVisibleLight (
    IdFaceVisibleLight uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE FingerPrint (
    IdFingerPrint uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Functions (
    IdFunctions uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    Description nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE FunctionsRoles (
    IdFunctionsRoles uniqueidentifier NOT NULL PRIMARY KEY,
    IdFunctions uniqueidentifier,
    IdRoles uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Groups (
    IdGroups uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE GroupsAccessSchedules (
    idGroupsAccessSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    idTimeZones uniqueidentifier,
    date datetime,
    deletedAt datetime
);
GO

CREATE TABLE GroupsEmployees (
    IdGroupsEmployees uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdGroups uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Holidays (
    idHolidays uniqueidentifier NOT NULL PRIMARY KEY,
    date datetime,
    deletedAt datetime
);
GO

CREATE TABLE HoursPackage (
    IdHoursPackage uniqueidentifier NOT NULL PRIMARY KEY,
    Balance real,
    Date datetime,
    IdEmployee uniqueidentifier,
    Month int,
    Year int,
    Day datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE HoursPackageReasonConfiguration (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    IdReasons uniqueidentifier,
    NumberMinutes int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE HoursPackageResume (
    IdHoursPackageResume uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    Date datetime,
    Day int,
    IdEmployee uniqueidentifier,
    IdTypeHourPackageReal uniqueidentifier,
    JustificationByEmployee bit,
    Locked bit,
    Manual bit,
    Month int,
    Total real,
    TotalManual int,
    Year int,
    NotesByEmployee nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Machines (
    IdMachines uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Name nvarchar(max),
    NameDevice nvarchar(max),
    Price decimal(18,4),
    Active int,
    Card nvarchar(max),
    SerialNumber nvarchar(max),
    IconName nvarchar(max),
    IconBytes varbinary(max),
    CanWorkWithoutEmployee bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MailBox (
    IdMailBox uniqueidentifier NOT NULL PRIMARY KEY,
    Readed int,
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ManualSms (
    IdManualSms uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MaterialRequest (
    IdMaterialRequest uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    IdEmployees uniqueidentifier,
    IdMaterialRequestOptions uniqueidentifier,
    Quantity nvarchar(max),
    Size nvarchar(max),
    Status int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MaterialRequestFiles (
    IdMaterialRequestFiles uniqueidentifier NOT NULL PRIMARY KEY,
    FileBytes varbinary(max),
    FileName nvarchar(max),
    IdMaterialRequest uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MaterialRequestMessages (
    IdMaterialRequestMessages uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees uniqueidentifier,
    IdMaterialRequest uniqueidentifier,
    Message nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MaterialRequestOptions (
    IdMaterialRequestOptions uniqueidentifier NOT NULL PRIMARY KEY,
    Enable bit,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE MonthSchedules (
    IdMonthSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    Month int,
    Year int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    day1 uniqueidentifier,
    day2 uniqueidentifier,
    day3 uniqueidentifier,
    day4 uniqueidentifier,
    day5 uniqueidentifier,
    day6 uniqueidentifier,
    day7 uniqueidentifier,
    day8 uniqueidentifier,
    day9 uniqueidentifier,
    day10 uniqueidentifier,
    day11 uniqueidentifier,
    day12 uniqueidentifier,
    day13 uniqueidentifier,
    day14 uniqueidentifier,
    day15 uniqueidentifier,
    day16 uniqueidentifier,
    day17 uniqueidentifier,
    day18 uniqueidentifier,
    day19 uniqueidentifier,
    day20 uniqueidentifier,
    day21 uniqueidentifier,
    day22 uniqueidentifier,
    day23 uniqueidentifier,
    day24 uniqueidentifier,
    day25 uniqueidentifier,
    day26 uniqueidentifier,
    day27 uniqueidentifier,
    day28 uniqueidentifier,
    day29 uniqueidentifier,
    day30 uniqueidentifier,
    day31 uniqueidentifier
);
GO

CREATE TABLE Moviments (
    IdMoviments uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    ApprovedBySuperior bit,
    AprovmentLevel int,
    AutomaticInOut int,
    Date datetime,
    EffectiveWorkDay datetime,
    Day int,
    DescriptionA nvarchar(max),
    DescriptionB nvarchar(max),
    DescriptionC nvarchar(max),
    DescriptionD nvarchar(max),
    DescriptionE nvarchar(max),
    Device uniqueidentifier,
    DoorID int,
    DriveMovement bit,
    EventType int,
    Exported bit,
    IdDoor uniqueidentifier,
    IdEmployee uniqueidentifier,
    IdMovimentsDirection uniqueidentifier,
    IdTaskManagement uniqueidentifier,
    IdUser uniqueidentifier,
    IdUserJust uniqueidentifier,
    IdZones uniqueidentifier,
    IgnoreToBreakTime bit,
    Ignored bit,
    InfoString nvarchar(max),
    InsertType int,
    IsAccessMoviment bit,
    IsTimeMoviment bit,
    Justification nvarchar(max),
    JustificationObs nvarchar(max),
    Latitude float,
    Longitude float,
    ManualyClassified bit,
    Month int,
    MovimentType uniqueidentifier,
    Photo nvarchar(max),
    SentToEticadata bit,
    StreetName nvarchar(max),
    Temperature float,
    WorkCode nvarchar(max),
    Year int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idCostCenterAffectation uniqueidentifier
);
GO

CREATE TABLE MovimentsFromDevice (
    IdMovimentsFromDevice uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idDevices uniqueidentifier
);
GO

CREATE TABLE MovimentsReasons (
    IdMovimentsReasons uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Nationalities (
    IdNationality uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE News (
    IdNews uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    IdNewsType uniqueidentifier,
    Name nvarchar(max),
    NewTypeName nvarchar(max),
    Start datetime,
    Stop datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE NewsType (
    IdNewsType uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE OperationalRequirements (
    IdOperationalRequirements uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Palm (
    IdPalm uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idEmployees uniqueidentifier
);
GO

CREATE TABLE Parameters (
    name nvarchar(200) NOT NULL PRIMARY KEY,
    value nvarchar(max),
    deletedAt datetime
);
GO

CREATE TABLE Profile (
    IdProfile uniqueidentifier NOT NULL PRIMARY KEY,
    AvailableToAllDepartments bit,
    Code nvarchar(max),
    Description nvarchar(max),
    Enabled bit,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ProfileDepartments (
    IdProfileDepartments uniqueidentifier NOT NULL PRIMARY KEY,
    IdDepartment uniqueidentifier,
    IdProfile uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ProfileMonthSchedules (
    IdProfileMonthSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    IdMonthSchedules uniqueidentifier,
    IdProfile uniqueidentifier,
    Month int,
    Year int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Reasons (
    IdReasons uniqueidentifier NOT NULL PRIMARY KEY,
    Abbreviation nvarchar(max),
    AbsenceTimeIsAddedToTheEffectiveHoursColumn bit,
    AddAbsencesOnHolidaysIfHaveSchedule bit,
    AddToEffectiveHours int,
    AdjustFixedPeriod int,
    AlertsWhenMovements int,
    AllSuperiorLevels bit,
    AllowEditHours bit,
    BackColor nvarchar(max),
    BackColorWhenMovements nvarchar(max),
    BackColorYellowExportGerhup int,
    CalendarDays int,
    Code nvarchar(max),
    CountAbsenteeism int,
    CountAsDayOff bit,
    CountAsPresence int,
    CountBalanceReport bit,
    CountToEffectiveHours bit,
    CustomApprovalLevels nvarchar(max),
    DeleteVacationDay bit,
    Description nvarchar(max),
    DifferentColorsWhenMovements int,
    DiscountBalanceReport bit,
    DiscountFromCompensatoryBreak bit,
    DiscountFromExpectedHours int,
    DiscountFromPackageHours int,
    DiscountFromSalary bit,
    DiscountFromVacations int,
    DiscountFromVacationsNextYear int,
    DiscountMealAllowance bit,
    ExportedInDays bit,
    GroupOnExport bit,
    IsExported bit,
    IsUnjustifiedAbsence bit,
    JustifiedAbsences bit,
    MandatoryAddJustificationDocument bit,
    MaxDuration int,
    MaxDurationMinutes int,
    MinDuration int,
    MinDurationMinutes int,
    Name nvarchar(max),
    NeedContingent int,
    NumberOfApprovalsRequired int,
    SeparateFixedPeriod int,
    ShowInVacations int,
    StandardReason bit,
    TextColor nvarchar(max),
    TextColorWhenMovements nvarchar(max),
    WorkDays int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ReasonsContingent (
    IdReasonsContingent uniqueidentifier NOT NULL PRIMARY KEY,
    IdContingent uniqueidentifier,
    IdReasons uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE RecalcRequests (
    idRecalcRequests uniqueidentifier NOT NULL PRIMARY KEY,
    idEmployee uniqueidentifier,
    date datetime,
    fromMovement bit,
    createdAt datetime,
    deletedAt datetime
);
GO

CREATE TABLE RfidCards (
    IdRfidCards uniqueidentifier NOT NULL PRIMARY KEY,
    CardNumber nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Roles (
    IdRoles uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    Name nvarchar(max),
    OnlyIsData int,
    OnlyIsDataBool bit,
    System bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ScalesRules (
    IdScalesRules uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max)
);
GO

CREATE TABLE ScalesServices (
    Id_ScalesServices uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    MaxEmpQuant int,
    MinEmpQuant int,
    Name nvarchar(max),
    NumberOfHoursPerWorkingDay int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ScalesServicesRules (
    IdScalesServicesRules uniqueidentifier NOT NULL PRIMARY KEY,
    BackColor nvarchar(max),
    IdScalesRules uniqueidentifier,
    IdScalesServices uniqueidentifier,
    Restriction1 nvarchar(max),
    Restriction2 nvarchar(max),
    TextColor nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ScalesServicesSchedules (
    IdScalesServicesSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    Dom bit,
    Fer bit,
    IdSchedules uniqueidentifier,
    Id_ScalesServices uniqueidentifier,
    NumberOfEmpl int,
    NumberOfHoursCompensation int,
    Qua bit,
    Qui bit,
    Sab bit,
    Seg bit,
    Sex bit,
    Ter bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Schedules (
    IdSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    Abbreviation nvarchar(max),
    AvailableToAllDepartments bit,
    BackColor nvarchar(max),
    Code nvarchar(max),
    Color nvarchar(max),
    CountAsNightHours bit,
    Date datetime,
    EmployeeHasSchedule bit,
    Enabled bit,
    EndOfDay datetime,
    EntryHour datetime,
    EntryHourDate datetime,
    ExitHour datetime,
    ExitHourDate datetime,
    Fixed1 bit,
    Fixed2 bit,
    FixedStart1 datetime,
    FixedStart2 datetime,
    FixedStop1 datetime,
    FixedStop2 datetime,
    HourToChangeDay datetime,
    IgnoreBreakHours bit,
    Isento bit,
    IsentoBreakTime datetime,
    MinMonthWorkHours datetime,
    MinWeekWorkHours datetime,
    MinWeekWorkHoursTimeSpan time,
    MinWorkHours datetime,
    MonthIsento bit,
    Name nvarchar(max),
    NotDiscountBreakIfWorkLessThan datetime,
    StartEntryHour datetime,
    StartEntryHourDate datetime,
    StartExitHour datetime,
    StartOfDay datetime,
    StartPreviousDay bit,
    StopEntryHour datetime,
    StopExitHour datetime,
    StopExitHourDate datetime,
    TextColor nvarchar(max),
    ToleranceMonthIsento datetime,
    ToleranceWeekIsento datetime,
    WeekSchedule bit,
    WeeklyComplementaryBreak bit,
    WeeklyRequiredBreak bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SchedulesChanges (
    IdSchedulesChange uniqueidentifier NOT NULL PRIMARY KEY,
    Date datetime,
    IdEmployee uniqueidentifier,
    Status int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idScheduleBefore uniqueidentifier,
    idScheduleAfter uniqueidentifier,
    Origin int
);
GO

CREATE TABLE SchedulesChangesRequests (
    IdSchedulesChangesRequests uniqueidentifier NOT NULL PRIMARY KEY,
    IdEmployees1 uniqueidentifier,
    IdEmployees2 uniqueidentifier,
    Date datetime,
    Status int,
    StatusSuperior int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SchedulesDepartments (
    IdSchedulesDepartments uniqueidentifier NOT NULL PRIMARY KEY,
    IdDepartment uniqueidentifier,
    IdSchedules uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ScheduleSequence (
    IdScheduleSequence uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Enable bit,
    Name nvarchar(max),
    NumberDays int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Sectors (
    IdSectors uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Name nvarchar(max),
    Number int,
    Active bit,
    LastSector bit,
    CodeEticadata nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SectorsDependent (
    IdSectorsDependent uniqueidentifier NOT NULL PRIMARY KEY,
    IdSectorsMain uniqueidentifier,
    IdSectors uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SectorsMachines (
    IdSectorsMachines uniqueidentifier NOT NULL PRIMARY KEY,
    IdSectors uniqueidentifier,
    IdMachines uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Skills (
    IdSkills uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SportClasses (
    IdSportClasses uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    DaysWeek nvarchar(max),
    Description nvarchar(max),
    Enable bit,
    IdAccessZones uniqueidentifier,
    IdEmployees uniqueidentifier,
    MaxUsers int,
    Name nvarchar(max),
    Start datetime,
    Stop datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SportTeamClasses (
    IdSportTeamClasses uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Enable bit,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SportTeamClassesSportClasses (
    IdSportTeamClassesSportClasses uniqueidentifier NOT NULL PRIMARY KEY,
    Fri uniqueidentifier,
    IdSportTeamClasses uniqueidentifier,
    Mon uniqueidentifier,
    Sat uniqueidentifier,
    Sun uniqueidentifier,
    Thu uniqueidentifier,
    Tue uniqueidentifier,
    Wed uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SsElement (
    IdSsElement uniqueidentifier NOT NULL PRIMARY KEY,
    IdScheduleSequence uniqueidentifier,
    IdSchedule uniqueidentifier,
    Number int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Statistics (
    IdStatistics uniqueidentifier NOT NULL PRIMARY KEY,
    EmployeesAbsences nvarchar(max),
    EmployeesExtraHours nvarchar(max),
    EmployeesFault nvarchar(max),
    EmployeesIn nvarchar(max),
    EmployeesLate nvarchar(max),
    EmployeesLateOut nvarchar(max),
    EmployeesOnBreak nvarchar(max),
    EmployeesOthers nvarchar(max),
    EmployeesVacation nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE SystemAudit (
    idSystemAudit uniqueidentifier NOT NULL PRIMARY KEY,
    idType uniqueidentifier,
    descriptionPT nvarchar(max),
    descriptionEN nvarchar(max),
    descriptionFR nvarchar(max),
    descriptionES nvarchar(max),
    idUser uniqueidentifier,
    source nvarchar(max),
    date datetime,
    deletedAt datetime
);
GO

CREATE TABLE TaskManagement (
    IdTaskManagement uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Name nvarchar(max),
    Active int,
    TaskManagementIndexType int,
    IdTaskManagementProfile uniqueidentifier,
    BarcodeNumber nvarchar(max),
    IdParent uniqueidentifier,
    IdMachines uniqueidentifier,
    IdTaskManagementUnits uniqueidentifier,
    MinNumberEmployees int,
    MaxNumberEmployees int,
    TaskManagementIndexValue float,
    IdCostCenter uniqueidentifier,
    NameDevice nvarchar(max),
    Observations nvarchar(max),
    ExpectedHours datetime,
    Card nvarchar(max),
    IconName nvarchar(max),
    IconBytes varbinary(max),
    CodeAuxiliar nvarchar(max),
    IdEmployees nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TaskManagementSectors (
    IdTaskManagementSectors uniqueidentifier NOT NULL PRIMARY KEY,
    IdTaskManagement uniqueidentifier,
    IdSectors uniqueidentifier,
    Position int,
    Done bit,
    DateDone datetime,
    Active bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TaskManagementEmployeesOrMachinesMovements (
    IdTaskManagementEmployeesOrMachinesMovements uniqueidentifier NOT NULL PRIMARY KEY,
    IdTaskManagement uniqueidentifier,
    IdEmployees uniqueidentifier,
    IdMachines uniqueidentifier,
    IdSectors uniqueidentifier,
    IdEmployeesStart uniqueidentifier,
    IdEmployeesEnd uniqueidentifier,
    StartDate datetime,
    EndDate datetime,
    Done bit,
    Approved bit,
    FromDevice bit,
    NormalHours datetime,
    ExtraHours datetime,
    BreakHours datetime,
    DriveHours datetime,
    Observations nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TaskManagementProfile (
    IdTaskManagementProfile uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max)
);
GO

CREATE TABLE TaskManagementUnits (
    IdTaskManagementUnits uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TeleworkPictures (
    IdTeleworkPictures uniqueidentifier NOT NULL PRIMARY KEY,
    IdMoviments uniqueidentifier,
    Date datetime,
    ImageName nvarchar(max),
    ImageBytes varbinary(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);

CREATE TABLE TimeZonesEmployeesSchedules (
    IdTimeZonesEmployeesSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    DoorsInBio int,
    EndDate datetime,
    IdDevices uniqueidentifier,
    IdEmployees uniqueidentifier,
    IdTimeZones uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TimeZonesGroupsSchedules (
    IdTimeZonesGroupsSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    DoorsInBio int,
    EndDate datetime,
    IdDevices uniqueidentifier,
    IdGroups uniqueidentifier,
    IdTimeZones uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TimeZonesVisitorsSchedules (
    IdTimeZonesVisitorsSchedules uniqueidentifier NOT NULL PRIMARY KEY,
    DoorsInBio int,
    EndDate datetime,
    IdDevices uniqueidentifier,
    IdTimeZones uniqueidentifier,
    IdVisitors uniqueidentifier,
    StartDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TrackingRequests (
    IdTrackingRequests uniqueidentifier NOT NULL PRIMARY KEY,
    DateRequest datetime,
    IdEmployeesRequest uniqueidentifier,
    IdEmployeesWhoMadeTheRequest uniqueidentifier,
    IdGeneral uniqueidentifier,
    TypeOfTracking nvarchar(max),
    ApprovedRejected nvarchar(max),
    DateApprovedRejected datetime,
    DateDeleted datetime,
    Deleted nvarchar(max),
    IdEmployeesApprovedRejected nvarchar(max),
    IdEmployeesDeleted nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Training (
    IdTraining uniqueidentifier NOT NULL PRIMARY KEY,
    Area nvarchar(max),
    Certified nvarchar(max),
    DateTraining datetime,
    Description nvarchar(max),
    Efficiency bit,
    Entity nvarchar(max),
    EntityName nvarchar(max),
    IdEmployee uniqueidentifier,
    Initiative nvarchar(max),
    Name nvarchar(max),
    NumberOfHours int,
    Presence bit,
    Schedule nvarchar(max),
    Theme nvarchar(max),
    ValueTraining nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TypeExtraHours (
    IdTypeExtraHours uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    EndTime datetime,
    Factor decimal(18,4),
    IdTypeExtraHoursByCountry uniqueidentifier,
    IsByPeriod bit,
    NumberHours int,
    StartTime datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE TypeExtraHoursByCountry (
    IdTypeExtraHoursByCountry uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    Description nvarchar(max),
    EndTime datetime,
    Factor decimal(18,4),
    IsByPeriod bit,
    NumberHours int,
    StartTime datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idCountry uniqueidentifier,
    IdTypeExtraHours uniqueidentifier
);
GO

CREATE TABLE Users (
    IdUsers uniqueidentifier NOT NULL PRIMARY KEY,
    ChangePasswordNextLogin bit,
    Email nvarchar(max),
    IdEmployees uniqueidentifier,
    Password nvarchar(max),
    Username nvarchar(max),
    AutomaticApproval bit,
    AdminApprovalBool bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    usernameAD nvarchar(max),
    idVisitors uniqueidentifier,
    AllSectorsAvailable bit,
    ShowAllSectorOnSectorsAddMovements bit,
    NotAppearOnSectorsAddMovements bit
);
GO

CREATE TABLE UsersSectors (
    IdUsersSectors uniqueidentifier NOT NULL PRIMARY KEY,
    IdUsers uniqueidentifier,
    IdSectors uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE UsersInDevice (
    IdUsersInDevice uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    Id_UsersInDevice uniqueidentifier,
    Id_Employees uniqueidentifier,
    Id_Device uniqueidentifier
);
GO

CREATE TABLE UsersPasswordRequestChange (
    IdUsersPasswordRequestChange uniqueidentifier NOT NULL PRIMARY KEY,
    IdUsers uniqueidentifier,
    PasswordChanged bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE UsersRoles (
    IdUsersRoles uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idUsers uniqueidentifier,
    idRoles uniqueidentifier
);
GO

CREATE TABLE UsersFunctions (
    IdUsersFunctions uniqueidentifier NOT NULL PRIMARY KEY,
    IdUsers uniqueidentifier,
    IdFunctions uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VacationEnhancementRules (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    IsActive bit,
    MaxAbsences decimal(18,4),
    NumberDaysToAdd int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Vacations (
    IdVacations uniqueidentifier NOT NULL PRIMARY KEY,
    Approved bit,
    ApprovedBySuperior bit,
    DateOfProccess datetime,
    EndDate datetime,
    IdEmployees uniqueidentifier,
    NumberDays real,
    Observations nvarchar(max),
    StartDate datetime,
    IntervalType int,
    TypeVacation uniqueidentifier,
    Old bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VacationsConfiguration (
    IdVacationsConfiguration uniqueidentifier NOT NULL PRIMARY KEY,
    FirstYear int,
    LastYear int,
    NumberDaysToAdd int,
    OneDayForEachMonthOfWork bit,
    TwoDayForEachMonthOfWork bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VacationsResume (
    IdVacationsResume uniqueidentifier NOT NULL PRIMARY KEY,
    Code nvarchar(max),
    IdEmployee uniqueidentifier,
    ManualyClassified bit,
    Notes nvarchar(max),
    Older real,
    OlderApproved bit,
    Total real,
    Used real,
    Year int,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Visitors (
    IdVisitors uniqueidentifier NOT NULL PRIMARY KEY,
    Active bit,
    IdVisitorCardRequisition uniqueidentifier,
    Name nvarchar(max),
    Number int,
    ReturnDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VisitorCardRequisitions (
    IdVisitorCardRequisition uniqueidentifier NOT NULL PRIMARY KEY,
    CardNumber nvarchar(max),
    ReturnDate datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VisitorsAssociations (
    idVisitorsAssociations uniqueidentifier NOT NULL PRIMARY KEY,
    idVisitorsUnder uniqueidentifier,
    deletedAt datetime
);
GO

CREATE TABLE VisitorsDoors (
    idVisitorsDoors uniqueidentifier NOT NULL PRIMARY KEY,
    idVisitors uniqueidentifier,
    deletedAt datetime
);
GO

CREATE TABLE VisitorsGroups (
    IdVisitorsGroups uniqueidentifier NOT NULL PRIMARY KEY,
    IdGroups uniqueidentifier,
    IdVisitors uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE VisitorsInDevice (
    IdVisitorsInDevice uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idVisitors uniqueidentifier,
    idDevices uniqueidentifier
);
GO

CREATE TABLE VisitorsPicture (
    IdVisitorsPicture uniqueidentifier NOT NULL PRIMARY KEY,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    idVisitorsPictures uniqueidentifier,
    idVisitors uniqueidentifier
);
GO

CREATE TABLE Warnings (
    IdWarnings uniqueidentifier NOT NULL PRIMARY KEY,
    Description nvarchar(max),
    PublishDate datetime,
    Title nvarchar(max),
    IdEmployees uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE WarningsDocuments (
    IdWarningsDocuments uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentBytes varbinary(max),
    DocumentName nvarchar(max),
    IdWarnings uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE WarningsDocumentsEmployees (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    DateDownload datetime,
    DateReaded datetime,
    Download bit,
    IdEmployees uniqueidentifier,
    IdWarningsDocuments uniqueidentifier,
    Readed bit,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE WorkInformation (
    IdWorkInformation uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE WorkResume (
    IdWorkResume uniqueidentifier NOT NULL PRIMARY KEY,
    AbsenceDescription nvarchar(max),
    BackColor nvarchar(max),
    Closed bit,
    ClosedToEmployees bit,
    Compensation nvarchar(max),
    Date datetime,
    Day int,
    EfectiveWorkHours datetime,
    EfectiveWorkHoursManual bit,
    EfectiveWorkHoursManualValue datetime,
    EndOfDay datetime,
    ExtraHoursAproved bit,
    ExtraHoursManual bit,
    ExtraHoursManualValue datetime,
    ExtraHoursOriginalValue datetime,
    ExtraHoursToDisplay nvarchar(max),
    FullEfectiveWorkHours datetime,
    Fundament nvarchar(max),
    IdEmployee uniqueidentifier,
    LateTime datetime,
    M1 datetime,
    M10 datetime,
    M2 datetime,
    M3 datetime,
    M4 datetime,
    M5 datetime,
    M6 datetime,
    M7 datetime,
    M8 datetime,
    M9 datetime,
    MinWorkHours datetime,
    Month int,
    Observations nvarchar(max),
    StartOfDay datetime,
    TextColor nvarchar(max),
    ValidationObs nvarchar(max),
    Year int,
    Isento bit,
    IsHoliday bit,
    IsOnVacancies bit,
    IsOnAbsences bit,
    NotTratedExceptions bit,
    AbsenceDescriptionDetails nvarchar(max),
    AbsenceDescriptionCode nvarchar(max),
    AbsenceDescriptionOnlyName nvarchar(max),
    HoursExpectedWork real,
    HoursEfectiveWork real,
    HoursEfectiveWorkManualValue real,
    HoursLateTime real,
    HoursExtra real,
    NightWork datetime,
    ExtraHours datetime,
    Fault bit,
    DriveHour bit DEFAULT 0,
    HasExceptions int,
    IdSchedules uniqueidentifier,
    IdWorkInformation uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE WorkResumeExtraHours (
    IdWorkResumeExtraHours uniqueidentifier NOT NULL PRIMARY KEY,
    IdWorkResume uniqueidentifier,
    IdTypeExtraHours uniqueidentifier,
    ExtraHours datetime,
    ExtraHoursApproved bit,
    Quantity float,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE Zones (
    IdZones uniqueidentifier NOT NULL PRIMARY KEY,
    Active bit,
    EndHour datetime,
    Name nvarchar(max),
    StartHour datetime,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO

CREATE TABLE ZonesGeofences (
    IdZonesGeofences uniqueidentifier NOT NULL PRIMARY KEY,
    Coordinates nvarchar(max),
    IdPolygons uniqueidentifier,
    IdZones uniqueidentifier,
    Radius float,
    Type nvarchar(max),
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime,
    id uniqueidentifier
);
GO

CREATE TABLE ZonesTaskManagement (
    IdZonesTaskManagement uniqueidentifier NOT NULL PRIMARY KEY,
    IdZones uniqueidentifier,
    IdTaskManagement uniqueidentifier,
    CreatedAt datetime,
    UpdatedAt datetime,
    DeletedAt datetime
);
GO
