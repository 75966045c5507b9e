-- Rows the code names by id (time.track.logic.Oids), the admin role holding every function and the
-- administrator user (login admin, password admin, stored as SharedUtils.GetMd5Hash stores it).
-- Loaded by stubs/SqlServer/start-db.sh through the SQL Server stand-in after schema.sql.

INSERT INTO AcademicDegree (IdAcademicDegree, Name, CreatedAt) VALUES ('368c5612-f63a-4bb1-bd30-bf156334ccb5', 'AcademicDegree', GETDATE()); -- idAcademicDegree
GO
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('117bf661-7520-4a86-9ddb-2ce52c194a50', 'AccessOnUnauthorizedDoors', GETDATE()); -- idAlertsTypeAccessOnUnauthorizedDoors
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('d006d831-d78b-4e33-a8c7-ebbaaea4ce8b', 'Annuity', GETDATE()); -- idAlertsTypeAnnuity
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('2ea3e849-a329-4c20-a451-b0005aa203b7', 'ApproveAbences', GETDATE()); -- idAlertsTypeApproveAbences
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('9b2888f4-b719-4c9c-9201-3964eab4e3e6', 'ApproveMoviments', GETDATE()); -- idAlertsTypeApproveMoviments
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('48dedf33-5a46-4842-a112-01c15a3f46bb', 'ApproveVacations', GETDATE()); -- idAlertsTypeApproveVacations
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('f2c5c798-6c3f-45f2-b943-00db280ca1a1', 'ApprovedRejectedInfo', GETDATE()); -- idAlertsTypeApprovedRejectedInfo
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('57f0f488-8f82-4854-a751-95a0f4a0bfdf', 'Birthday', GETDATE()); -- idAlertsTypeBirthday
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('bb9d13a6-b7c5-4825-9b03-7b8e7b163978', 'ConsecutiveFaults', GETDATE()); -- idAlertsTypeConsecutiveFaults
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('b726c0c9-7106-4868-a7eb-2afe229800e8', 'ConsecutivesLates', GETDATE()); -- idAlertsTypeConsecutivesLates
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('7d9c2171-d9c2-4227-bcdd-7f2eb4226073', 'CountPeopleMaximunPeople', GETDATE()); -- idAlertsTypeCountPeopleMaximunPeople
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('52f8497d-44e2-4de6-a903-37ab4b50f5d0', 'CountPeopleMinimunPeople', GETDATE()); -- idAlertsTypeCountPeopleMinimunPeople
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('d3359061-4475-4844-b283-e993844c2181', 'DayExtraHours', GETDATE()); -- idAlertsTypeDayExtraHours
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('eaa28baa-c5c2-4cec-b910-4c0ba41d4f26', 'DocumentsEnding', GETDATE()); -- idAlertsTypeDocumentsEnding
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('83ea6de5-4088-4ceb-927d-86f4b920657b', 'DocumentsNotFilled', GETDATE()); -- idAlertsTypeDocumentsNotFilled
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('a09ef9a1-0b2a-45eb-a11d-9d55572efee1', 'EmployeesVacationsFaults', GETDATE()); -- idAlertsTypeEmployeesVacationsFaults
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('e14cb1e4-6821-4bee-9a8e-13a034928f3f', 'EntryExitDependencies', GETDATE()); -- idAlertsTypeEntryExitDependencies
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('ebe8473f-867c-4997-9645-d0b0967db39c', 'ExpensesApprovedRejected', GETDATE()); -- idAlertsTypeExpensesApprovedRejected
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('33ccef72-0d01-4c79-9b31-3eb836dec163', 'ExpensesRequest', GETDATE()); -- idAlertsTypeExpensesRequest
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('e8cb6aad-1922-4029-8eb4-83659bf308ae', 'FixedScheduleFailure', GETDATE()); -- idAlertsTypeFixedScheduleFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('afdca9cf-dfab-4c7f-8f21-ed7a48dc9f44', 'HomeYears', GETDATE()); -- idAlertsTypeHomeYears
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('dd72cd0b-353c-4110-bf8f-29d1b2a234a3', 'ImmediateLate', GETDATE()); -- idAlertsTypeImmediateLate
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('7e049882-85fa-4e73-a2fb-390930d5485e', 'ImmediateMovimentFailure', GETDATE()); -- idAlertsTypeImmediateMovimentFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('a3fe3ecf-7649-4f4b-818d-d80998b36fc2', 'ImmediateWhenMissingMovementsOnSchedule', GETDATE()); -- idAlertsTypeImmediateWhenMissingMovementsOnSchedule
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('6a9777b3-713e-4b94-8cd3-302b3d842d8e', 'ImmediateWhenMovementsOutsideSchedule', GETDATE()); -- idAlertsTypeImmediateWhenMovementsOutsideSchedule
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('3cefc59e-e9cc-4b5a-878c-afd2b2b0bd37', 'InfoOfSchedule', GETDATE()); -- idAlertsTypeInfoOfSchedule
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('35e196ca-cef1-40d8-8bac-7bfee55f1de2', 'Late', GETDATE()); -- idAlertsTypeLate
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('d89ec389-8b36-4056-bf5e-8555b0487081', 'LateLimite', GETDATE()); -- idAlertsTypeLateLimite
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('c843159b-7162-46b3-93fa-6620b5e95190', 'MarkAbsences', GETDATE()); -- idAlertsTypeMarkAbsences
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('6534b33a-e945-432a-90fa-645669c3eb03', 'MarkMoviments', GETDATE()); -- idAlertsTypeMarkMoviments
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('520c60be-a294-4a5d-a37a-e2b20fafb567', 'MarkVacations', GETDATE()); -- idAlertsTypeMarkVacations
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('22c38e64-2cd3-4ab3-8bf6-970ec38be291', 'MonthExtraHours', GETDATE()); -- idAlertsTypeMonthExtraHours
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('2888ab09-211e-4188-9d57-168d02b46f67', 'MonthFaults', GETDATE()); -- idAlertsTypeMonthFaults
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('58540cd8-d090-412b-ae0a-bdf660b844fd', 'MonthLate', GETDATE()); -- idAlertsTypeMonthLate
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('951e5d44-08dc-4fd6-a5d8-82656822c798', 'MonthlyPayment', GETDATE()); -- idAlertsTypeMonthlyPayment
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('04090382-3c7f-4dd2-bd99-c18b04f37e9f', 'MovementsTasksToBeApproved', GETDATE()); -- idAlertsTypeMovementsTasksToBeApproved
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('ef2cf4dc-e694-46ac-9b0d-2623d0999917', 'MovementsWithReasons', GETDATE()); -- idAlertsTypeMovementsWithReasons
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('cea17648-5f64-4c5a-a6f6-f05b30cbf141', 'MovimentFailure', GETDATE()); -- idAlertsTypeMovimentFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('ddfac2f8-a0d3-4ebf-a076-4a14a381b99e', 'MovimentMissing', GETDATE()); -- idAlertsTypeMovimentMissing
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('e8999105-dead-4fc4-9ca2-7045b48e9b5e', 'NetworkFailure', GETDATE()); -- idAlertsTypeNetworkFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('d8a8c279-5769-423f-87ab-c995115a0a7f', 'NoMovementsUntilEntryTolerance', GETDATE()); -- idAlertsTypeNoMovementsUntilEntryTolerance
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('c960a5c0-26a2-4882-89ff-32b2596a0217', 'PackageHoursAvailable', GETDATE()); -- idAlertsTypePackageHoursAvailable
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('beb9c192-58c7-4c57-8019-559fc1eacf98', 'PortalWarnings', GETDATE()); -- idAlertsTypePortalWarnings
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('0f37f41c-4f86-46d1-9cc0-236f13e1b862', 'ProofOfLifeApproachingDate', GETDATE()); -- idAlertsTypeProofOfLifeApproachingDate
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('4464b6c6-c8f9-4eb2-89ce-f8fca5df4efe', 'ProofOfLifeSuccess', GETDATE()); -- idAlertsTypeProofOfLifeSuccess
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('2f3cd1a6-6956-447d-8fe6-229633d7ca68', 'ProofOfLifeSuspended', GETDATE()); -- idAlertsTypeProofOfLifeSuspended
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('a7799503-cf01-478a-8dc7-ac93f96ca92d', 'Reactivation', GETDATE()); -- idAlertsTypeReactivation
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('52fdf689-55b1-4ea1-95c0-a7d57afd3355', 'ReportsAvailaible', GETDATE()); -- idAlertsTypeReportsAvailaible
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('5aceb96b-a591-41a1-ab3c-f7ceabbe00ca', 'ScheduleFailure', GETDATE()); -- idAlertsTypeScheduleFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('4b1bc222-b131-4e10-bc0b-7dad92a3bc94', 'SchedulesChangesApproved', GETDATE()); -- idAlertsTypeSchedulesChangesApproved
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('8eac2e5a-8c01-4b4f-aa51-5fcfa9416a03', 'SchedulesChangesDeleted', GETDATE()); -- idAlertsTypeSchedulesChangesDeleted
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('bc9ba7ae-04b9-4122-8763-3a143e79758f', 'SchedulesChangesEmployeesApproved', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesApproved
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('35d0ec31-8b8d-4543-9acf-49e3ff81aad3', 'SchedulesChangesEmployeesApprovedByEmployee', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesApprovedByEmployee
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('ff4e24d3-fe1b-4f72-8e4b-2ea838b73b5a', 'SchedulesChangesEmployeesDeleted', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesDeleted
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('39a8f67e-a95e-4a13-aa83-3fb0442d3286', 'SchedulesChangesEmployeesRejected', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesRejected
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('3449004a-ad31-44cf-9742-7426f0a7a6f1', 'SchedulesChangesEmployeesRejectedByEmployee', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesRejectedByEmployee
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('87f2275a-727c-453f-a1c8-8f5635f11b81', 'SchedulesChangesEmployeesRequest', GETDATE()); -- idAlertsTypeSchedulesChangesEmployeesRequest
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('a048a446-694c-4a9e-beef-35e5e20925ea', 'SchedulesChangesRejected', GETDATE()); -- idAlertsTypeSchedulesChangesRejected
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('55a44736-7376-4365-a9ef-9fb4c57cb512', 'SchedulesChangesRequest', GETDATE()); -- idAlertsTypeSchedulesChangesRequest
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('b89fefc4-88ab-4590-be66-746113677765', 'Temperature', GETDATE()); -- idAlertsTypeTemperature
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('f1512dd9-ece7-4a5c-bd23-3a9b51afb0f9', 'TravelBreakDaysWithoutBreak', GETDATE()); -- idAlertsTypeTravelBreakDaysWithoutBreak
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('5a00bd38-9a35-4853-8cf8-4da96665c304', 'TravelBreakOutsideHomeArea', GETDATE()); -- idAlertsTypeTravelBreakOutsideHomeArea
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('09164e62-7d46-4b9c-9e46-b0ae8d6a6979', 'TravelBreakYearLimit', GETDATE()); -- idAlertsTypeTravelBreakYearLimit
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('08d8268f-7d1f-4cc5-9380-0238302a9f21', 'UnmarkVacations', GETDATE()); -- idAlertsTypeUnmarkVacations
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('ed7ff49a-84e4-47e9-b4d9-3c839d270c21', 'UntrainedDays', GETDATE()); -- idAlertsTypeUntrainedDays
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('b3cdfad2-33f0-419f-b63e-65f88450dc6f', 'VacationsExceeded', GETDATE()); -- idAlertsTypeVacationsExceeded
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('628cfe22-6583-4959-967a-78f5eefda20f', 'VisitorRegister', GETDATE()); -- idAlertsTypeVisitorRegister
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('1ac5f880-7846-4e01-a222-b523a8d4a6ca', 'WeekScheduleFailure', GETDATE()); -- idAlertsTypeWeekScheduleFailure
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('3cb89faa-a7ea-4d77-a611-f351f9da5297', 'YearExtraHours', GETDATE()); -- idAlertsTypeYearExtraHours
INSERT INTO AlertsType (IdAlertsType, Name, CreatedAt) VALUES ('0bfcaf0d-9635-438a-ad07-d30e1b583d16', 'YearFaults', GETDATE()); -- idAlertsTypeYearFaults
GO
INSERT INTO BreakType (IdBreakType, Name, CreatedAt) VALUES ('2651fc27-3a15-446d-8b5f-9d1e14e61e2d', 'BreakType', GETDATE()); -- idBreakType
INSERT INTO BreakType (IdBreakType, Name, CreatedAt) VALUES ('2511dd2f-3612-46a0-ad08-b485528a0b4c', 'Dinner', GETDATE()); -- idBreakTypeDinner
INSERT INTO BreakType (IdBreakType, Name, CreatedAt) VALUES ('81941ab1-68f3-4100-95f7-8a92541ba7d0', 'Lunch', GETDATE()); -- idBreakTypeLunch
INSERT INTO BreakType (IdBreakType, Name, CreatedAt) VALUES ('161d8cb8-463c-4a24-9d2d-f956b099e012', 'Snack', GETDATE()); -- idBreakTypeSnack
GO
INSERT INTO City (IdCity, Name, CreatedAt) VALUES ('34e64f4f-07a3-4723-a660-27a1eef32f0d', 'City', GETDATE()); -- idCity
GO
INSERT INTO CostCenter (IdCostCenter, Name, CreatedAt) VALUES ('623e6c22-5f51-469d-851e-818b95d5bf32', 'CostCenter', GETDATE()); -- idCostCenter
GO
INSERT INTO Country (IdCountry, Name, CreatedAt) VALUES ('45eebe60-f844-40e1-92d5-c1cc1527b450', 'Country', GETDATE()); -- idCountry
GO
INSERT INTO Department (IdDepartment, Name, CreatedAt) VALUES ('623e6c22-5f51-469d-851e-818b95d5bf33', 'Department', GETDATE()); -- idDepartment
GO
INSERT INTO Devices (IdDevices, Name, CreatedAt) VALUES ('1b427d1e-48e0-43b4-b960-30020af78eaa', 'Devices', GETDATE()); -- idDevices
GO
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('fb0d1a8a-f19b-4e6c-876a-a80d742f9dc8', 'Anviz', GETDATE()); -- idDevicesTypeBrandAnviz
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('f1ea68ec-083d-414d-bd13-5c7044244d0b', 'Hikivision', GETDATE()); -- idDevicesTypeBrandHikivision
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('74ae4a54-0700-4c8e-af8b-0439f6429f4a', 'Kimaldi', GETDATE()); -- idDevicesTypeBrandKimaldi
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('654f206f-0b18-453d-b636-211d15d06770', 'Others', GETDATE()); -- idDevicesTypeBrandOthers
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('5141bdcc-9e66-4295-9034-8e33d4db05a4', 'Suprema', GETDATE()); -- idDevicesTypeBrandSuprema
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('26b9ba7c-3747-4a06-810f-71a4ecbba721', 'Virdi', GETDATE()); -- idDevicesTypeBrandVirdi
INSERT INTO DevicesTypeBrand (IdDevicesTypeBrand, Name, CreatedAt) VALUES ('bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ZK', GETDATE()); -- idDevicesTypeBrandZK
GO
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('94741e87-333a-48dc-b897-038d2b4783a4', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'AC4500', 0, GETDATE()); -- idDevicesTypeModelAC4500
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('266e7bd7-c323-4cd6-979a-17f10639cfa7', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'AC9500', 0, GETDATE()); -- idDevicesTypeModelAC9500
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('a5763486-b5a7-4c62-8a0a-c69f84463dac', '654f206f-0b18-453d-b636-211d15d06770', 'ACAR014', 0, GETDATE()); -- idDevicesTypeModelACAR014
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ece176bd-ffe2-4dd3-bef3-c2e19099d163', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ACCR10E', 0, GETDATE()); -- idDevicesTypeModelACCR10E
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('34709725-0033-4c23-b821-713b4d4b2093', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ACCR10M', 0, GETDATE()); -- idDevicesTypeModelACCR10M
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ddd69892-0f67-4614-8eea-75f6d458ce6d', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ACCR10MW', 0, GETDATE()); -- idDevicesTypeModelACCR10MW
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('f43ba417-e07c-45e5-aef2-22e5f892f7ce', '74ae4a54-0700-4c8e-af8b-0439f6429f4a', 'ACPB02', 0, GETDATE()); -- idDevicesTypeModelACPB02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('56acbf8d-6782-4911-ad77-f5f8b41916ab', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ACS20R', 0, GETDATE()); -- idDevicesTypeModelACS20R
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('b50ae0aa-7f49-4a5c-ab22-75171a709485', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'AS160', 0, GETDATE()); -- idDevicesTypeModelAS160
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('862ea499-a50f-4ab8-be94-10dc0c447caa', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'AS260', 0, GETDATE()); -- idDevicesTypeModelAS260
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('a87bcd96-fd70-49cc-98d4-0753f7fbc0b6', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'AS460', 0, GETDATE()); -- idDevicesTypeModelAS460
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('22781597-a33b-4766-b08e-3aeb21a723be', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASC31', 0, GETDATE()); -- idDevicesTypeModelASC31
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('168b987f-15bc-4789-8672-905eee741aaf', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASC32', 0, GETDATE()); -- idDevicesTypeModelASC32
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('05cb4cc6-9cda-469d-ae19-b9d1e2150d44', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASC33', 0, GETDATE()); -- idDevicesTypeModelASC33
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('2094368b-4bb4-4568-840c-635012cdc46f', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASF09', 0, GETDATE()); -- idDevicesTypeModelASF09
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('78e5724d-87eb-4b5b-8dc5-d4a4de9343e7', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASFP1022', 0, GETDATE()); -- idDevicesTypeModelASFP1022
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c542dfdf-5577-47ca-8027-d7dba81fe0a5', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASFR1200', 0, GETDATE()); -- idDevicesTypeModelASFR1200
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('003a21a4-8902-4fc2-91c7-a8c0555c90c5', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASFR1500', 0, GETDATE()); -- idDevicesTypeModelASFR1500
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('b3647f5b-d666-4beb-882c-399ed34aa0c9', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASMA300', 0, GETDATE()); -- idDevicesTypeModelASMA300
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('507f7232-3723-4d48-9292-5342b0c2ac77', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASMA500', 0, GETDATE()); -- idDevicesTypeModelASMA500
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('9e995824-5e4e-45d1-8697-8470d5882b99', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASMB700', 0, GETDATE()); -- idDevicesTypeModelASMB700
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('2920f931-4074-4bc3-a507-3b9c91353922', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASMB800', 0, GETDATE()); -- idDevicesTypeModelASMB800
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ff2b45d0-8823-4c64-9cdb-a22acb83742e', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASPFFD07', 0, GETDATE()); -- idDevicesTypeModelASPFFD07
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('d2fa34b7-acdc-4e50-b959-3c52239e44ce', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASPFFP01', 0, GETDATE()); -- idDevicesTypeModelASPFFP01
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8c8d6864-bb50-4502-8d34-2c4d7128c94a', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASPPFXPRO', 0, GETDATE()); -- idDevicesTypeModelASPPFXPRO
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('d45a9581-a4a1-403d-9254-a8eaece5b3eb', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASRPEH2', 0, GETDATE()); -- idDevicesTypeModelASRPEH2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8173239b-05a6-44df-b17b-7d50e42d579e', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASTDFP05', 0, GETDATE()); -- idDevicesTypeModelASTDFP05
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c2410f2b-9828-4818-86f0-3bbe9df4e3bc', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASTF1700', 0, GETDATE()); -- idDevicesTypeModelASTF1700
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('5fabccac-b726-4610-8cb7-021dbb009dab', '654f206f-0b18-453d-b636-211d15d06770', 'ASTLPR01', 0, GETDATE()); -- idDevicesTypeModelASTLPR01
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('971dd78c-4d11-4811-b24d-bbb0b2e6bbe1', '654f206f-0b18-453d-b636-211d15d06770', 'ASTLPR02', 0, GETDATE()); -- idDevicesTypeModelASTLPR02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('5e93e9c2-c96a-4c6a-b38f-d54bf82447bf', '654f206f-0b18-453d-b636-211d15d06770', 'ASTLPR03', 0, GETDATE()); -- idDevicesTypeModelASTLPR03
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8a9e7f6c-1139-4fc0-b45d-cc3c16305f39', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASTLULA03', 0, GETDATE()); -- idDevicesTypeModelASTLULA03
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('b796bb9e-f2ff-4e5d-9b57-83cec30c3bd7', '654f206f-0b18-453d-b636-211d15d06770', 'ASTPCC01', 0, GETDATE()); -- idDevicesTypeModelASTPCC01
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('2e612717-b2f6-47fa-920a-09559bc63490', '654f206f-0b18-453d-b636-211d15d06770', 'ASTPCC02', 0, GETDATE()); -- idDevicesTypeModelASTPCC02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('81c8dfe3-a788-4b24-a1f6-a1d5e29c30ca', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASTRULA06', 0, GETDATE()); -- idDevicesTypeModelASTRULA06
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c18bd2e6-0735-4053-8e98-9e999a197e03', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'ASTRULA12', 0, GETDATE()); -- idDevicesTypeModelASTRULA12
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('1f5bc69e-0fcd-4dce-b54f-d0a97eb5e32f', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'EFace10', 0, GETDATE()); -- idDevicesTypeModelEFace10
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ecd7dd31-8929-407b-8a9f-78a358dd6a1c', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GBBEP0', 0, GETDATE()); -- idDevicesTypeModelGBBEP0
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('2e15fd0b-ddfc-4a3f-82ca-c3d9a9f916df', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GBBEP2', 0, GETDATE()); -- idDevicesTypeModelGBBEP2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('20ad841d-6f1c-4214-8092-45be64130dc2', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GBBER2', 0, GETDATE()); -- idDevicesTypeModelGBBER2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('05666150-db03-4380-bdc7-826a169d2ed0', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GBBEW0', 0, GETDATE()); -- idDevicesTypeModelGBBEW0
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8c0e0440-fafd-4b43-8d3a-79f02150aebd', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GBBEW2', 0, GETDATE()); -- idDevicesTypeModelGBBEW2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c9494a7f-4a42-43c6-beef-c79578b71399', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRA300', 0, GETDATE()); -- idDevicesTypeModelGRA300
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('e41b36bf-f774-4208-bdfb-facb52f5173f', 'fb0d1a8a-f19b-4e6c-876a-a80d742f9dc8', 'GRA300W', 0, GETDATE()); -- idDevicesTypeModelGRA300W
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c23bc6ed-438b-433d-b8a1-e7cf4d91e3dd', 'fb0d1a8a-f19b-4e6c-876a-a80d742f9dc8', 'GRA350', 0, GETDATE()); -- idDevicesTypeModelGRA350
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('15b43a5b-99c0-40f6-acbe-c494447010a7', '26b9ba7c-3747-4a06-810f-71a4ecbba721', 'GRAC200', 0, GETDATE()); -- idDevicesTypeModelGRAC200
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('005003bf-7b5a-475c-af9c-8bdbfbcd103a', '26b9ba7c-3747-4a06-810f-71a4ecbba721', 'GRAC210', 0, GETDATE()); -- idDevicesTypeModelGRAC210
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('4192f6d2-7482-4492-b7e4-5d74f8b7bfd9', '26b9ba7c-3747-4a06-810f-71a4ecbba721', 'GRAC220', 0, GETDATE()); -- idDevicesTypeModelGRAC220
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('1e16176b-c3df-4ddc-bad5-2827e19d0c86', '26b9ba7c-3747-4a06-810f-71a4ecbba721', 'GRAC500', 0, GETDATE()); -- idDevicesTypeModelGRAC500
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ccd15131-3b10-4b2f-9137-b624b8af6a59', '26b9ba7c-3747-4a06-810f-71a4ecbba721', 'GRAC510', 0, GETDATE()); -- idDevicesTypeModelGRAC510
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('730f5753-d2ee-40e4-b098-48827689a193', '654f206f-0b18-453d-b636-211d15d06770', 'GRATRBC', 0, GETDATE()); -- idDevicesTypeModelGRATRBC
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('5780b826-6b81-4bc8-81a2-12625705fe51', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRBC100', 0, GETDATE()); -- idDevicesTypeModelGRBC100
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('9a44493e-5afc-4efd-b491-fe39ea3173ea', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRBC200', 0, GETDATE()); -- idDevicesTypeModelGRBC200
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('fde9a623-dab0-4b10-8f3e-b5d3cb06fc84', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRBCFP160', 0, GETDATE()); -- idDevicesTypeModelGRBCFP160
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('1c6c8b1c-c5ec-41f7-9278-c1832f510519', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBL00', 0, GETDATE()); -- idDevicesTypeModelGRBL00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c999f57c-0244-41f9-b6ae-ed5a083a8515', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBLN2', 0, GETDATE()); -- idDevicesTypeModelGRBLN2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('6d5bb71a-91bc-42cb-921c-81777501b51d', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRBM00', 0, GETDATE()); -- idDevicesTypeModelGRBM00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('e4506e48-e7fd-49bd-ad4e-5b37430a22b5', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRBMP2', 0, GETDATE()); -- idDevicesTypeModelGRBMP2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ec0940eb-d88b-4921-b839-0d9713475832', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBT00', 0, GETDATE()); -- idDevicesTypeModelGRBT00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('5a999d0f-e730-4ec2-b864-266a1dbfc8ae', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBT02', 0, GETDATE()); -- idDevicesTypeModelGRBT02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('c2b50785-4c56-47cd-a5ec-495ca0f42d13', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBTA2', 0, GETDATE()); -- idDevicesTypeModelGRBTA2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('fd664a04-0267-4af7-8e1d-c0ae29cdbdc0', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRBTL2', 0, GETDATE()); -- idDevicesTypeModelGRBTL2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('93c09d27-1aaa-4cdb-b101-1ab76265c4b3', 'fb0d1a8a-f19b-4e6c-876a-a80d742f9dc8', 'GRD200', 0, GETDATE()); -- idDevicesTypeModelGRD200
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8add7927-92cb-4f38-abfd-0edf5dd93512', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRF101', 0, GETDATE()); -- idDevicesTypeModelGRF101
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('e475c2c4-101a-47b2-b70a-ec90b3f25dba', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRF220', 0, GETDATE()); -- idDevicesTypeModelGRF220
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('58749b80-a1a2-4958-be38-8a86e703f695', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRF800', 0, GETDATE()); -- idDevicesTypeModelGRF800
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('81917be3-a631-48ce-b08b-f804358a62ba', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRFA1', 0, GETDATE()); -- idDevicesTypeModelGRFA1
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('8cca1628-be40-4bb3-a5e1-c1b87d9399e2', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRFF202', 0, GETDATE()); -- idDevicesTypeModelGRFF202
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('faf2e80e-f44c-4dec-a77e-52a1e11862bb', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRFF210', 0, GETDATE()); -- idDevicesTypeModelGRFF210
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('86fca0b8-144f-46aa-b959-2b2aeca82ea1', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRFL00', 0, GETDATE()); -- idDevicesTypeModelGRFL00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('f9710924-ce8f-4366-b456-4ce84e1f6998', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRFOH02', 0, GETDATE()); -- idDevicesTypeModelGRFOH02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('065f4647-08a5-44e6-b6e7-f7a2177fab25', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRFS00', 0, GETDATE()); -- idDevicesTypeModelGRFS00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('04777a50-fb46-4bb8-b0d4-bcb8306ff44a', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRFS02', 0, GETDATE()); -- idDevicesTypeModelGRFS02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('7dd9b304-c360-4024-963d-2a63502f94a2', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRFT100', 0, GETDATE()); -- idDevicesTypeModelGRFT100
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('10849192-66d1-40ea-a92d-f81b4f9a2e84', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRIN01', 0, GETDATE()); -- idDevicesTypeModelGRIN01
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('bf46d7cb-db58-43a2-bac8-d7a82b2af24c', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRK0100', 0, GETDATE()); -- idDevicesTypeModelGRK0100
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ca4b69fb-fb1c-4a98-a76b-71a3ba6f77b2', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRS080C', 0, GETDATE()); -- idDevicesTypeModelGRS080C
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('70b23ed2-3b21-40eb-9e40-ebc77379bc20', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRSC403', 0, GETDATE()); -- idDevicesTypeModelGRSC403
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('b513d578-a560-44ac-91f0-d70531310dce', 'fb0d1a8a-f19b-4e6c-876a-a80d742f9dc8', 'GRWP01', 0, GETDATE()); -- idDevicesTypeModelGRWP01
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('f73741b5-d732-46d2-aca5-c4272ae888b1', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRXP00', 0, GETDATE()); -- idDevicesTypeModelGRXP00
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('3894d11e-0bda-47af-872b-db1f3a3f7e27', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRXP02', 0, GETDATE()); -- idDevicesTypeModelGRXP02
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('01c6449c-b1ac-4917-85ac-be980512a5d1', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRXPD2', 0, GETDATE()); -- idDevicesTypeModelGRXPD2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('55f0fa6b-c877-4e23-b4d8-fdddc87cf47f', '5141bdcc-9e66-4295-9034-8e33d4db05a4', 'GRXPS2', 0, GETDATE()); -- idDevicesTypeModelGRXPS2
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('064b87b3-fa1f-4a5a-94e8-b49efb16e749', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'GRZS922', 0, GETDATE()); -- idDevicesTypeModelGRZS922
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('e8329538-d31b-4e92-aa4e-01d381ffd13f', '654f206f-0b18-453d-b636-211d15d06770', 'Mobile', 0, GETDATE()); -- idDevicesTypeModelMobile
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('17e939a9-02b9-4403-b437-f046ae822039', '654f206f-0b18-453d-b636-211d15d06770', 'NG', 0, GETDATE()); -- idDevicesTypeModelNG
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('ec7e5ecf-66b6-45fa-97e6-4ac644fd71ed', '654f206f-0b18-453d-b636-211d15d06770', 'PCBoxTV', 0, GETDATE()); -- idDevicesTypeModelPCBoxTV
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('137fa39c-3e1e-48b3-9f7e-85437c934548', '654f206f-0b18-453d-b636-211d15d06770', 'QMPP102', 0, GETDATE()); -- idDevicesTypeModelQMPP102
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('f02086e3-17f9-4016-909a-fad1febaf461', '654f206f-0b18-453d-b636-211d15d06770', 'QMPP103', 0, GETDATE()); -- idDevicesTypeModelQMPP103
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('47ef973e-002d-4915-a6d0-702f4f824a04', 'bb3557ec-bc1c-44d5-b050-ffcad8c3a4b3', 'SpeedFaceRFID', 0, GETDATE()); -- idDevicesTypeModelSpeedFaceRFID
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('34285ae0-4c88-4af0-9b2c-91f88035873f', '654f206f-0b18-453d-b636-211d15d06770', 'T58', 0, GETDATE()); -- idDevicesTypeModelT58
INSERT INTO DevicesTypeModel (IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType, CreatedAt) VALUES ('10faba18-5852-4b1c-8093-3e68c6878165', '654f206f-0b18-453d-b636-211d15d06770', 'Timmyteco', 0, GETDATE()); -- idDevicesTypeModelTimmyteco
GO
INSERT INTO Employees (IdEmployees, Number, Name, CreatedAt, IdDepartment, Enable, TypeOfApproval, Gender, MaritalStatus, Deficiency, DependenceNumber, DevicePrivilege, HoursPackage, TypeID1, TypeID2, RemoveLunchHour, RemoveLunchHourWithoutMoviments, IgnoreHolidays, IgnoreExtraHours, DifferentTypeExtraHours, Dislocated, IsPensioner, IsDeceased, InsuranceStartDate, InsuranceEndDate, ExitDate, A1) VALUES ('eb4c28d1-77e4-4cb6-948e-37f10eecbe9a', 1, 'Administrator', GETDATE(), '623e6c22-5f51-469d-851e-818b95d5bf33', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '2000-01-01', '2000-01-01', '2100-12-31', '2100-12-31'); -- idEmployee
GO
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3064a532-05ad-4e63-a7f9-23264ba40192', 'Portal Access Access Control Access Zone', GETDATE()); -- idFunctionsPortalAccessAccessControlAccessZone
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f7f6998e-01fb-46f8-acf1-8026164d0993', 'Portal Access Access Control Assign Groups', GETDATE()); -- idFunctionsPortalAccessAccessControlAssignGroups
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5ed74fbc-aaaa-423d-859d-c06c6e5d43a8', 'Portal Access Access Control Assign Schedules', GETDATE()); -- idFunctionsPortalAccessAccessControlAssignSchedules
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ecb8eede-bdd2-4c38-bed6-e0eae1de4db1', 'Portal Access Access Control Daily Schedule', GETDATE()); -- idFunctionsPortalAccessAccessControlDailySchedule
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8b32714f-3b89-4c42-9050-b57aadad79e3', 'Portal Access Access Control Schedules', GETDATE()); -- idFunctionsPortalAccessAccessControlSchedules
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('183c234b-034d-483f-8e25-910084ac3484', 'Portal Access Authentication Path', GETDATE()); -- idFunctionsPortalAccessAuthenticationPath
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f6babab9-179a-4223-92ea-be6d65c357b0', 'Portal Access Count People Dashboard', GETDATE()); -- idFunctionsPortalAccessCountPeopleDashboard
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('a604fea4-3fe9-464d-9411-8f2fbfceb467', 'Portal Access Count People Report Access Zones Capacity', GETDATE()); -- idFunctionsPortalAccessCountPeopleReportAccessZonesCapacity
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d2159443-79a8-4531-a88b-316264555437', 'Portal Access Count People Report Count People', GETDATE()); -- idFunctionsPortalAccessCountPeopleReportCountPeople
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d5001792-29e3-4b2d-99fc-3f656dcf5181', 'Portal Access Count People Report Count People By Access Zone', GETDATE()); -- idFunctionsPortalAccessCountPeopleReportCountPeopleByAccessZone
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f6bc1101-56d1-42b2-bf43-455bbaa0101f', 'Portal Access Reports Devicess Access', GETDATE()); -- idFunctionsPortalAccessReportsDevicessAccess
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('acd08ec7-10ac-4d63-ab3a-3a5ce900b22f', 'Portal Access Reports Employees Details', GETDATE()); -- idFunctionsPortalAccessReportsEmployeesDetails
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bf11c984-d664-4a3d-a0f1-8b3e23f696c8', 'Portal Access Reports Employeess Access', GETDATE()); -- idFunctionsPortalAccessReportsEmployeessAccess
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b17b14f8-2a62-4915-aa30-76fe7a9e3f1d', 'Portal Access Reports Movements', GETDATE()); -- idFunctionsPortalAccessReportsMovements
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('79bfc83a-4dc3-46ed-8dfd-06c971509148', 'Portal Access Sport Access Zone', GETDATE()); -- idFunctionsPortalAccessSportAccessZone
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6cd7ed7d-d715-4b1b-beeb-0df49152ef5b', 'Portal Access Sport Assign Groups', GETDATE()); -- idFunctionsPortalAccessSportAssignGroups
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9a0459bc-9626-4c72-807d-b705bc961fa4', 'Portal Access Sport Assign Schedule', GETDATE()); -- idFunctionsPortalAccessSportAssignSchedule
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('4bd4530c-a365-4518-a467-c196ea71979d', 'Portal Access Sport Class', GETDATE()); -- idFunctionsPortalAccessSportClass
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('00987ff4-2c3a-45ea-b016-1ca4dc301197', 'Portal Access Sport Clients', GETDATE()); -- idFunctionsPortalAccessSportClients
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3b0927f0-0215-45c9-a7c1-e0ff6d35b9e3', 'Portal Access Sport Clients Create', GETDATE()); -- idFunctionsPortalAccessSportClientsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f6e6ea73-e8da-4d2c-b13f-a35a441c527a', 'Portal Access Sport Clients Update', GETDATE()); -- idFunctionsPortalAccessSportClientsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('61e859a4-9ad0-476c-9b38-3a022a6061c3', 'Portal Access Sport Daily Schedule', GETDATE()); -- idFunctionsPortalAccessSportDailySchedule
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dd98e37a-75aa-4745-a762-54b8cfe2e15e', 'Portal Access Sport Return Card', GETDATE()); -- idFunctionsPortalAccessSportReturnCard
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3c9e6f76-5b5c-44b5-8f05-c554081ed57f', 'Portal Access Sport Show Schedules', GETDATE()); -- idFunctionsPortalAccessSportShowSchedules
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0c994637-7381-4a0c-9eb3-dc2995626d37', 'Portal Access Sport Team Class', GETDATE()); -- idFunctionsPortalAccessSportTeamClass
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('51dc7e22-563b-4aa8-be9b-b6be2a330e5d', 'Portal Access Visitor Access Zone', GETDATE()); -- idFunctionsPortalAccessVisitorAccessZone
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('be5c51d3-52a9-4999-8947-de7b94a3fed4', 'Portal Access Visitors', GETDATE()); -- idFunctionsPortalAccessVisitors
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('954eb4d5-7d5e-4331-b8d9-7edc99576fc3', 'Portal Access Visitors Assign Groups', GETDATE()); -- idFunctionsPortalAccessVisitorsAssignGroups
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c1140dce-4af0-4120-b794-8f9bb60a0c72', 'Portal Access Visitors Assign Schedules', GETDATE()); -- idFunctionsPortalAccessVisitorsAssignSchedules
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f167baf5-e715-4bc2-92c3-694eda714ab6', 'Portal Access Visitors Daily Schedule', GETDATE()); -- idFunctionsPortalAccessVisitorsDailySchedule
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('a1ec0b85-17ac-4d26-ba7f-16b2d9e3de0a', 'Portal Access Visitors Edit', GETDATE()); -- idFunctionsPortalAccessVisitorsEdit
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5ca7f083-7512-4b49-9ee7-5894862f8d08', 'Portal Access Visitors New', GETDATE()); -- idFunctionsPortalAccessVisitorsNew
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8806c8d4-ce33-409c-af8a-b0423f40b68c', 'Portal Access Visitors Return Card', GETDATE()); -- idFunctionsPortalAccessVisitorsReturnCard
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e43bc65d-4805-45ab-9e15-7bebb3899441', 'Portal Access Visitors Schedules', GETDATE()); -- idFunctionsPortalAccessVisitorsSchedules
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('064d0bfc-302a-4756-9a90-0f2c6953a782', 'timetrack Portal Absences Create', GETDATE()); -- idFunctionstimetrackPortalAbsencesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('45c1be22-6bc6-40af-9f7b-9e1ae402a950', 'timetrack Portal Absences Update', GETDATE()); -- idFunctionstimetrackPortalAbsencesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e678b15d-e6a5-419f-9a73-3ab70efdfbdc', 'timetrack Portal Ai Schedule List', GETDATE()); -- idFunctionstimetrackPortalAiScheduleList
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0aef434f-daab-4000-8f8e-776561970034', 'timetrack Portal Apply Sequential Scales', GETDATE()); -- idFunctionstimetrackPortalApplySequentialScales
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3c0cdc69-0a61-4281-9791-86b037f5756e', 'timetrack Portal Approve Absences', GETDATE()); -- idFunctionstimetrackPortalApproveAbsences
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dfa56c14-7944-4b99-bad3-8ebfc0d8f6d5', 'timetrack Portal Approve Drive Hour', GETDATE()); -- idFunctionstimetrackPortalApproveDriveHour
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('095834b5-bfcd-45ad-818b-07a6254df74d', 'timetrack Portal Approve Moviments', GETDATE()); -- idFunctionstimetrackPortalApproveMoviments
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('66ab753a-cdd0-42e3-97d9-4e7a5bca489c', 'timetrack Portal Approve Moviments Admin', GETDATE()); -- idFunctionstimetrackPortalApproveMovimentsAdmin
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('4db7e0f5-1d8a-49c2-a2a2-b97ee1432d58', 'timetrack Portal Approve Older Vacations', GETDATE()); -- idFunctionstimetrackPortalApproveOlderVacations
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('fa52f87d-3785-471e-98c8-b45681c77a8a', 'timetrack Portal Approve Personal Info', GETDATE()); -- idFunctionstimetrackPortalApprovePersonalInfo
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e0a54ac2-2724-4c9a-8ae3-30ce75b42f43', 'timetrack Portal Approve Personal Info Administrator', GETDATE()); -- idFunctionstimetrackPortalApprovePersonalInfoAdministrator
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6ed1555a-481d-41e7-aee1-a5eea3c4b170', 'timetrack Portal Mark Vacations', GETDATE()); -- MARK_VACATIONS (Vacations.aspx)
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6ed1555a-481d-41e7-aee1-a5eea3c4b171', 'timetrack Portal Unmark Vacations', GETDATE()); -- UNMARK_VACATIONS (Vacations.aspx)
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6ed1555a-481d-41e7-aee1-a5eea3c4b175', 'timetrack Portal Approve Vacations Admin', GETDATE()); -- idFunctionstimetrackPortalApproveVacationsAdmin
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('20eaac80-edac-4686-a174-75f7178d4731', 'timetrack Portal Change Work Plan', GETDATE()); -- idFunctionstimetrackPortalChangeWorkPlan
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('cf292edb-87f7-45db-89b5-548080802a61', 'timetrack Portal Configurations Alerts Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAlertsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ec9eaea7-48cd-4af1-845c-cfa5f1fd9f57', 'timetrack Portal Configurations Alerts Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAlertsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6861cb8a-df74-4be7-9789-069e81c5843f', 'timetrack Portal Configurations Alerts Read', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAlertsRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0523b2b9-35a8-497d-9ee2-be70fd3fbd65', 'timetrack Portal Configurations Alerts Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAlertsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('86fd1035-732f-42e5-b494-bb8b2cc9d1d5', 'timetrack Portal Configurations Auxiliary Tables Aptitude Exams', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExams
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('fc98c9c4-daf7-4bb7-b816-66a20b1cb689', 'timetrack Portal Configurations Auxiliary Tables Aptitude Exams Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('277440a4-2070-432e-b097-00247e926c9a', 'timetrack Portal Configurations Auxiliary Tables Aptitude Exams Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5aa65979-8107-42cc-8987-eee55dac8cdb', 'timetrack Portal Configurations Auxiliary Tables Aptitude Exams Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ddc23092-50d8-41b7-9279-99a5d45e7064', 'timetrack Portal Configurations Auxiliary Tables Cities', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCities
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c4c68045-8d47-4aff-947c-380591993394', 'timetrack Portal Configurations Auxiliary Tables Cities Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3074e7ea-1c8d-42aa-9036-3a2bc67916a5', 'timetrack Portal Configurations Auxiliary Tables Cities Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e2dfa9a5-222f-4986-aead-d8bd69b39a31', 'timetrack Portal Configurations Auxiliary Tables Cities Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('06647123-6774-48ae-9e97-43aae388c2f7', 'timetrack Portal Configurations Auxiliary Tables Contingents', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingents
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5db35632-d72a-48a7-9954-41343c570ef2', 'timetrack Portal Configurations Auxiliary Tables Contingents Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('57f5038e-b818-42d9-b480-1222e9641783', 'timetrack Portal Configurations Auxiliary Tables Contingents Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e179c3c2-9438-47a2-be62-818e16654384', 'timetrack Portal Configurations Auxiliary Tables Contingents Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('7e21379d-d3c4-4c5f-b560-3b42c612365e', 'timetrack Portal Configurations Auxiliary Tables Contracts', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContracts
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e7ff8a9f-e734-42a7-893c-85b3198af232', 'timetrack Portal Configurations Auxiliary Tables Contracts Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('922b38d4-a7b8-42e2-9592-1b5c3bd184de', 'timetrack Portal Configurations Auxiliary Tables Contracts Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('46010da6-aa98-465a-9d83-62fa8a83da25', 'timetrack Portal Configurations Auxiliary Tables Contracts Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d245ac22-ea5d-47f5-b06e-a9861ae3fd14', 'timetrack Portal Configurations Auxiliary Tables Cost Center', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenter
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3bb68ee0-b7e6-463a-944f-836e3de1a162', 'timetrack Portal Configurations Auxiliary Tables Cost Center Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c9925c0e-c241-486e-92a1-9b746de0fd8b', 'timetrack Portal Configurations Auxiliary Tables Cost Center Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9468806a-a4b3-4495-a2f1-bb9beba020c1', 'timetrack Portal Configurations Auxiliary Tables Cost Center Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('923d61a2-e4fb-49d1-8ead-b5b85a21f104', 'timetrack Portal Configurations Auxiliary Tables Countries', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountries
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5f2dd9e4-cddc-4710-804a-f401cbfaee83', 'timetrack Portal Configurations Auxiliary Tables Countries Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('50624ea4-4737-4809-8ed3-02ae76f41dad', 'timetrack Portal Configurations Auxiliary Tables Countries Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('24dae82d-99da-45de-801b-bd882796679f', 'timetrack Portal Configurations Auxiliary Tables Countries Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('64c8307d-5112-4c98-b0d9-a4f41e7b9fb1', 'timetrack Portal Configurations Auxiliary Tables Documents Type List', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesDocumentsTypeList
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('4cc23de2-d2ac-48d4-927b-38a4fc5623f9', 'timetrack Portal Configurations Auxiliary Tables Material Request Options List', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesMaterialRequestOptionsList
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('130ad792-c8f6-413d-a18c-8854ddec6f63', 'timetrack Portal Configurations Auxiliary Tables Nationalities', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalities
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e83f730e-a32f-4306-b966-bbb0c5c5fd7f', 'timetrack Portal Configurations Auxiliary Tables Nationalities Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b14e66d4-c850-485e-9c66-cd9f9701b9ff', 'timetrack Portal Configurations Auxiliary Tables Nationalities Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3fe388ac-ca3a-4795-a059-31f9d9294b10', 'timetrack Portal Configurations Auxiliary Tables Nationalities Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('40ef8948-572a-4151-be7e-4a47ac36f404', 'timetrack Portal Configurations Auxiliary Tables Operational Requirements', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirements
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('99b02ec3-dc71-4d48-be36-f7e9cfeb90f6', 'timetrack Portal Configurations Auxiliary Tables Operational Requirements Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9ac062d7-97a3-4ff8-bc48-dd02da208994', 'timetrack Portal Configurations Auxiliary Tables Operational Requirements Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('df04bfe0-3803-45a1-b7d1-5c05b7855ef4', 'timetrack Portal Configurations Auxiliary Tables Operational Requirements Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('947ac2f7-f62b-4d88-ab5c-00fef78c9820', 'timetrack Portal Configurations Auxiliary Tables Professional Category', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategory
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ab7dd08d-2289-42e2-be70-8a26e0b9915f', 'timetrack Portal Configurations Auxiliary Tables Professional Category Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('70465a0e-71b1-406f-b1c9-32e2c750135a', 'timetrack Portal Configurations Auxiliary Tables Professional Category Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9e46c048-0dea-4b96-bdb0-4f9980f5bbbf', 'timetrack Portal Configurations Auxiliary Tables Professional Category Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('93e21a67-9f87-488a-a85c-392a4695373d', 'timetrack Portal Configurations Auxiliary Tables Qualifications', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualifications
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('317493e6-f732-401a-b946-3c8377b4aa1d', 'timetrack Portal Configurations Auxiliary Tables Qualifications Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('90af3b3e-2bd8-4480-97c5-96af3b6ee430', 'timetrack Portal Configurations Auxiliary Tables Qualifications Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0cbc624e-2e78-43b3-adee-09c903080463', 'timetrack Portal Configurations Auxiliary Tables Qualifications Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('66ebcac4-1f9e-4ddc-8199-a08337cf2752', 'timetrack Portal Configurations Auxiliary Tables Skills', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkills
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9fcdb9e6-5f90-4f98-a3f0-17a6c5fac85e', 'timetrack Portal Configurations Auxiliary Tables Skills Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9714d44b-e6d5-4198-81d7-0d7860a7e736', 'timetrack Portal Configurations Auxiliary Tables Skills Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b6988fb9-2bad-42a3-a016-01fad09aa0fd', 'timetrack Portal Configurations Auxiliary Tables Skills Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8a3dc6a5-cfb5-4029-8892-119bba0e6e0e', 'timetrack Portal Configurations Break Type Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBreakTypeCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('27e4858f-eae8-4fb2-8927-bbd8b410dd80', 'timetrack Portal Configurations Break Type Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBreakTypeDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2522c609-94a4-4138-9297-22ea0389c2fc', 'timetrack Portal Configurations Break Type Read', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBreakTypeRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dc92de9f-7fd4-438a-8577-e136578963d6', 'timetrack Portal Configurations Break Type Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBreakTypeUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('08534bd6-25a1-4725-9c2f-6a0f93321a38', 'timetrack Portal Configurations Buzzer Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBuzzerCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('439d722b-bfc1-4ab8-a694-d3ffff2527aa', 'timetrack Portal Configurations Buzzer Delete', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBuzzerDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b1cbe8a2-553b-44e7-a62e-0835296b300e', 'timetrack Portal Configurations Buzzer Read', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBuzzerRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2d55c048-fc00-42e0-980d-7215208aa258', 'timetrack Portal Configurations Buzzer Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsBuzzerUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('88c793c3-6eab-4228-8000-279c17753d1c', 'timetrack Portal Configurations Departments Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsDepartmentsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c078f3ed-7711-4051-89aa-322e46819340', 'timetrack Portal Configurations Departments Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsDepartmentsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b3710a48-a165-4a7f-af88-13f5274f6ae8', 'timetrack Portal Configurations Devices Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsDevicesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bbcb5bfe-5d46-47c1-bc3d-2fbfd662c85f', 'timetrack Portal Configurations Devices Read', GETDATE()); -- idFunctionstimetrackPortalConfigurationsDevicesRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3a4706a4-e734-41e2-9ccd-1a1357265a13', 'timetrack Portal Configurations Devices Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsDevicesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9edb2fb4-be17-41e2-8277-556826b5f098', 'timetrack Portal Configurations Parameters', GETDATE()); -- idFunctionstimetrackPortalConfigurationsParameters
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('020d6ed0-905a-4b75-9d0c-b3f1330f696b', 'timetrack Portal Configurations Reason List New', GETDATE()); -- idFunctionstimetrackPortalConfigurationsReasonListNew
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8ae0bc47-30c1-4c5f-9d2d-8ec554e2d150', 'timetrack Portal Configurations Reason List Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsReasonListUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('20660114-3cb8-41e5-b3bd-05031d4885ae', 'timetrack Portal Configurations Service Create', GETDATE()); -- idFunctionstimetrackPortalConfigurationsServiceCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e1328bc1-4831-4bfb-ac43-7c4f7b21320d', 'timetrack Portal Configurations Service Update', GETDATE()); -- idFunctionstimetrackPortalConfigurationsServiceUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('343ebb42-9d65-42b7-8685-a5f6d6ca9b92', 'timetrack Portal Consult Sequential Scales', GETDATE()); -- idFunctionstimetrackPortalConsultSequentialScales
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bd302d3c-9e2b-40ea-ae95-181ea9357620', 'timetrack Portal Contact List', GETDATE()); -- idFunctionstimetrackPortalContactList
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('fd9bfd4a-f433-4d55-9ce7-e9d1cd9dd70c', 'timetrack Portal Devices Sync', GETDATE()); -- idFunctionstimetrackPortalDevicesSync
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d8353bc5-6d5c-4f23-b419-ce3aa702cc4e', 'timetrack Portal Employees Data Assignment', GETDATE()); -- idFunctionstimetrackPortalEmployeesDataAssignment
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('61b9b30a-8b5e-4764-ae82-08ee649294ba', 'timetrack Portal Employees Proof Of Life Dashboard', GETDATE()); -- idFunctionstimetrackPortalEmployeesProofOfLifeDashboard
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e23cc2f9-208a-4ad2-9064-df17bbd79ccb', 'timetrack Portal Employees Proof Of Life Report', GETDATE()); -- idFunctionstimetrackPortalEmployeesProofOfLifeReport
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('11eca4f3-2360-4c25-b2b3-a821441e0368', 'timetrack Portal Employees Proof Of Life Report Employees', GETDATE()); -- idFunctionstimetrackPortalEmployeesProofOfLifeReportEmployees
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('45a2513f-94b4-45ec-afba-0b61952d92e8', 'timetrack Portal Employees Proof Of Life Report Statistics', GETDATE()); -- idFunctionstimetrackPortalEmployeesProofOfLifeReportStatistics
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5c7eed6b-fd1b-457d-baf7-4ea6456ce0e0', 'timetrack Portal Employees Read', GETDATE()); -- idFunctionstimetrackPortalEmployeesRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bad314d6-d03c-40f9-be90-8d0febf0d665', 'timetrack Portal Employees Treatment', GETDATE()); -- idFunctionstimetrackPortalEmployeesTreatment
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('da7efc5c-dbb9-4a99-93fd-efe518c9493d', 'timetrack Portal Employees Update', GETDATE()); -- idFunctionstimetrackPortalEmployeesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('aaca9c1a-6630-4a14-8b44-19c883291a73', 'timetrack Portal Exceptions', GETDATE()); -- idFunctionstimetrackPortalExceptions
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8060b79b-5780-445e-97b8-e3f7b8cc6235', 'timetrack Portal Expenses Report Employee', GETDATE()); -- idFunctionstimetrackPortalExpensesReportEmployee
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('a3c2e40e-5e0a-4bf9-b913-1423c3dc041f', 'timetrack Portal Import Export', GETDATE()); -- idFunctionstimetrackPortalImportExport
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('567ab6eb-0ae8-4477-b2e1-ed361473c7ff', 'timetrack Portal Material Requisition', GETDATE()); -- idFunctionstimetrackPortalMaterialRequisition
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6c0fb385-ca71-4d60-9060-2336fc85b236', 'timetrack Portal Material Requisition Approve', GETDATE()); -- idFunctionstimetrackPortalMaterialRequisitionApprove
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dbf74ccf-ad1d-4edb-a8f4-823dc09f201c', 'timetrack Portal Material Requisition Create', GETDATE()); -- idFunctionstimetrackPortalMaterialRequisitionCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dece2915-1c9b-45f3-bb21-bc83a3d4c2d1', 'timetrack Portal Material Requisition Update', GETDATE()); -- idFunctionstimetrackPortalMaterialRequisitionUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('31bd9865-1bde-4557-b9f3-64a75bebd540', 'timetrack Portal Month Resume', GETDATE()); -- idFunctionstimetrackPortalMonthResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b606f424-44cb-4d63-8219-a6fff805c708', 'timetrack Portal Moviments Delete', GETDATE()); -- idFunctionstimetrackPortalMovimentsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1dd4099f-d945-472a-824e-d2443dcfcfee', 'timetrack Portal Moviments Update', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('fc30188f-881f-4cb7-9563-fb4f7f71b51f', 'timetrack Portal Moviments Update Add Moviment', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateAddMoviment
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1a471583-b675-4ffc-ba61-964d78311ef2', 'timetrack Portal Moviments Update Delete Moviment', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2da914d2-1e3e-48d1-8741-2767087bbe9a', 'timetrack Portal Moviments Update Edit Moviment', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateEditMoviment
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d25c1827-d50d-4f49-8aeb-593df874207d', 'timetrack Portal Moviments Update Edit Moviment Change Parameters', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateEditMovimentChangeParameters
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6e2c590d-e8a9-437b-804e-995972e373e7', 'timetrack Portal Moviments Update Invalidate', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateInvalidate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9a8ba684-3540-4fa5-9332-960249f1384f', 'timetrack Portal Moviments Update Validate', GETDATE()); -- idFunctionstimetrackPortalMovimentsUpdateValidate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ec7f534e-8f04-4ac2-b726-1454c060efda', 'timetrack Portal News Create', GETDATE()); -- idFunctionstimetrackPortalNewsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1491d6ad-a318-424c-acc8-fa6ef21b6ac1', 'timetrack Portal News Delete', GETDATE()); -- idFunctionstimetrackPortalNewsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('99ddf3f9-24c8-4601-9a26-00df3901aff3', 'timetrack Portal News Read', GETDATE()); -- idFunctionstimetrackPortalNewsRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2abb25bd-c984-4bd6-a467-752eaf1e33a9', 'timetrack Portal News Update', GETDATE()); -- idFunctionstimetrackPortalNewsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c15a63cf-d97a-449f-8a47-b2569a85ec7d', 'timetrack Portal Package Hours Approve', GETDATE()); -- idFunctionstimetrackPortalPackageHoursApprove
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6ded5b71-3a2e-4104-851c-9ad778d8f400', 'timetrack Portal Package Hours Available', GETDATE()); -- idFunctionstimetrackPortalPackageHoursAvailable
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('031d5fbe-1137-49ad-9b00-90aee617b141', 'timetrack Portal Package Hours Report', GETDATE()); -- idFunctionstimetrackPortalPackageHoursReport
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('332facef-b81c-44cc-84cc-6b8049d0231d', 'timetrack Portal Package Hours Resume', GETDATE()); -- idFunctionstimetrackPortalPackageHoursResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('a80199e7-33d6-4ce0-ab9d-e8d54f2f5242', 'timetrack Portal Package Hours To Justification By Employee', GETDATE()); -- idFunctionstimetrackPortalPackageHoursToJustificationByEmployee
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d5542939-e30a-4f67-8240-c347fd013add', 'timetrack Portal Report Employee Accumulated Package Hours', GETDATE()); -- idFunctionstimetrackPortalReportEmployeeAccumulatedPackageHours
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('9a965263-ada0-485b-8774-6cfb1f408050', 'timetrack Portal Report Employees Night Work', GETDATE()); -- idFunctionstimetrackPortalReportEmployeesNightWork
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6c286b67-d6cb-462c-bf6e-029e69c435de', 'timetrack Portal Report Monthly Time Sheet', GETDATE()); -- idFunctionstimetrackPortalReportMonthlyTimeSheet
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('48c6d82d-d927-4147-bd49-080a26631d4c', 'timetrack Portal Report Schedules Month With Totals', GETDATE()); -- idFunctionstimetrackPortalReportSchedulesMonthWithTotals
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5db00abb-fdf3-4c5b-bff2-6dd052efadde', 'timetrack Portal Report Time Sheet', GETDATE()); -- idFunctionstimetrackPortalReportTimeSheet
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8b3cb04c-4de4-4ffc-b020-3167065bc747', 'timetrack Portal Reports Absences', GETDATE()); -- idFunctionstimetrackPortalReportsAbsences
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c1cf60ed-0903-4010-b700-baeaae56908c', 'timetrack Portal Reports Absences Exceptions', GETDATE()); -- idFunctionstimetrackPortalReportsAbsencesExceptions
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0f6aef99-823f-4763-807a-ccabdc347599', 'timetrack Portal Reports Accumulated Per Week', GETDATE()); -- idFunctionstimetrackPortalReportsAccumulatedPerWeek
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('0da1eca5-fffb-4755-b24a-f5768edfdf65', 'timetrack Portal Reports Audit', GETDATE()); -- idFunctionstimetrackPortalReportsAudit
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ea2d214c-647e-40e5-bc24-1ecfa35fa206', 'timetrack Portal Reports Balance', GETDATE()); -- idFunctionstimetrackPortalReportsBalance
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dcc1acc1-6bfe-45fe-b565-8941f6bd75a1', 'timetrack Portal Reports Day Resume', GETDATE()); -- idFunctionstimetrackPortalReportsDayResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f9784e8d-e9cc-4bc6-a208-839b16ad87cf', 'timetrack Portal Reports Day Resume Week', GETDATE()); -- idFunctionstimetrackPortalReportsDayResumeWeek
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b1506061-bf41-4cd1-9009-c9b49555a501', 'timetrack Portal Reports Employees', GETDATE()); -- idFunctionstimetrackPortalReportsEmployees
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('947b7435-ae55-4367-bc52-c849773578d3', 'timetrack Portal Reports Employees Details', GETDATE()); -- idFunctionstimetrackPortalReportsEmployeesDetails
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('4ec45837-ffdb-4276-8bbc-76139d16a95a', 'timetrack Portal Reports Employees Resume', GETDATE()); -- idFunctionstimetrackPortalReportsEmployeesResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3ebbd81a-7b0e-4d51-be3f-8e93592efc18', 'timetrack Portal Reports Extra Hours', GETDATE()); -- idFunctionstimetrackPortalReportsExtraHours
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ca1e632a-23e6-4890-aa36-493b870b2ff4', 'timetrack Portal Reports Late Resume', GETDATE()); -- idFunctionstimetrackPortalReportsLateResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6462cdd0-128f-4cbe-bcfa-0dfed3a21f53', 'timetrack Portal Reports Month Resume', GETDATE()); -- idFunctionstimetrackPortalReportsMonthResume
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b708b5c2-fb3d-43ce-bdb7-041e5e7211bd', 'timetrack Portal Reports Month Scale', GETDATE()); -- idFunctionstimetrackPortalReportsMonthScale
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('c1c2e0d7-9155-417c-8691-31f576e2e6d7', 'timetrack Portal Reports Moviments', GETDATE()); -- idFunctionstimetrackPortalReportsMoviments
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('583c992a-c52a-44d2-85c6-4903b5a4697c', 'timetrack Portal Reports Vacations', GETDATE()); -- idFunctionstimetrackPortalReportsVacations
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('e4f0dd33-eb23-4b34-a9a5-3a8e625f52e0', 'timetrack Portal Reports Vacations Overall', GETDATE()); -- idFunctionstimetrackPortalReportsVacationsOverall
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('12a51542-870d-42db-9605-d25451182d16', 'timetrack Portal Reports Week Scale', GETDATE()); -- idFunctionstimetrackPortalReportsWeekScale
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('266e0dd2-9aa0-4262-a0b2-29fb3c2e6840', 'timetrack Portal Reports Work Days', GETDATE()); -- idFunctionstimetrackPortalReportsWorkDays
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8d6d4d3b-61c9-472d-b29d-a21d85c46a90', 'timetrack Portal Reports Work Hours', GETDATE()); -- idFunctionstimetrackPortalReportsWorkHours
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('67fa167c-2cc6-4b29-acde-fe382cdf3207', 'timetrack Portal Reports Year Scale', GETDATE()); -- idFunctionstimetrackPortalReportsYearScale
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('6e03cccd-2de2-45f5-a8cf-988b87614f59', 'timetrack Portal Scales Create', GETDATE()); -- idFunctionstimetrackPortalScalesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('54127d7b-af43-4b5b-8299-78dc2a8bc5e7', 'timetrack Portal Scales Read', GETDATE()); -- idFunctionstimetrackPortalScalesRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bb15b226-3fd3-4703-b30c-49a1b914156d', 'timetrack Portal Scales Update', GETDATE()); -- idFunctionstimetrackPortalScalesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('ab95ddcc-457e-41e6-8420-c864e2bfcb86', 'timetrack Portal Schedules Changes Employees', GETDATE()); -- idFunctionstimetrackPortalSchedulesChangesEmployees
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('7567f6cb-b956-41b3-b582-ce1e339a7a58', 'timetrack Portal Schedules Changes List', GETDATE()); -- idFunctionstimetrackPortalSchedulesChangesList
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('955726d6-c446-483e-ac2c-aa7df847c1f2', 'timetrack Portal Schedules Changes Requests', GETDATE()); -- idFunctionstimetrackPortalSchedulesChangesRequests
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5d655ba1-2396-467b-b23a-0703fb15f0a3', 'timetrack Portal Schedules Create', GETDATE()); -- idFunctionstimetrackPortalSchedulesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2c5912ad-4399-45f1-a458-c45cf332c938', 'timetrack Portal Schedules Delete', GETDATE()); -- idFunctionstimetrackPortalSchedulesDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('98cbab7d-1dd2-49d8-8af7-30469ea5c46a', 'timetrack Portal Schedules Employees', GETDATE()); -- idFunctionstimetrackPortalSchedulesEmployees
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('489f82ac-d919-4730-adbc-c087924db3af', 'timetrack Portal Schedules Read', GETDATE()); -- idFunctionstimetrackPortalSchedulesRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2791991a-e08c-4a1b-923d-69de24d4dee1', 'timetrack Portal Schedules Update', GETDATE()); -- idFunctionstimetrackPortalSchedulesUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('8a212b14-3221-41d8-9234-3eb120c51226', 'timetrack Portal Sequential Scales', GETDATE()); -- idFunctionstimetrackPortalSequentialScales
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('99841aa9-8476-412c-be40-a23e168e06ba', 'timetrack Portal Service Scales', GETDATE()); -- idFunctionstimetrackPortalServiceScales
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b4308d43-5a60-4162-86df-d0be0a6fdf52', 'timetrack Portal Statistics', GETDATE()); -- idFunctionstimetrackPortalStatistics
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1b08f107-35f6-4171-b773-ec67bfde1402', 'timetrack Portal Task Management Report Task Management Day Sheet', GETDATE()); -- idFunctionstimetrackPortalTaskManagementReportTaskManagementDaySheet
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d6f3d8fc-5d39-4a1f-a08d-005a8775370d', 'timetrack Portal Task Management Report Task Management Task Sheet', GETDATE()); -- idFunctionstimetrackPortalTaskManagementReportTaskManagementTaskSheet
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f2513859-5215-4dfe-b413-1dd783d39bed', 'timetrack Portal Task Management Sectors Add Movements', GETDATE()); -- idFunctionstimetrackPortalTaskManagementSectorsAddMovements
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('b5f8d8f7-8a0f-4ecf-b79a-b67d7495f8f8', 'timetrack Portal Task Management Task Management Sectors Validation Edit', GETDATE()); -- idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEdit
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('bcf435f4-7b46-41b4-a12f-fbe608da3d8c', 'timetrack Portal Task Management Task Management Sectors Validation Edit Delete', GETDATE()); -- idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('734bbfb5-5fa5-42f9-97d6-6736b9e7afe1', 'timetrack Portal Task Management Task Management Sectors Validation Edit Edit', GETDATE()); -- idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1e43e940-553b-48b6-a131-8bfa944efebd', 'timetrack Portal Task Management Task Management Sectors Validation Edit Options', GETDATE()); -- idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditOptions
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('2639dd82-61e2-488e-8896-7afe97a9bd96', 'timetrack Portal Task Management Units', GETDATE()); -- idFunctionstimetrackPortalTaskManagementUnits
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('3f41b751-fa6e-48fa-b701-f4cd9e809c22', 'timetrack Portal Vacations Approve Group', GETDATE()); -- idFunctionstimetrackPortalVacationsApproveGroup
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('5501e6b2-be52-40ab-8d5f-64bbba227b05', 'timetrack Portal Warnings Create', GETDATE()); -- idFunctionstimetrackPortalWarningsCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('dc2f1ba5-5393-4fa6-b346-cf9e9705362c', 'timetrack Portal Warnings Delete', GETDATE()); -- idFunctionstimetrackPortalWarningsDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('d570982d-5043-4b36-a97f-896855478e27', 'timetrack Portal Warnings Read', GETDATE()); -- idFunctionstimetrackPortalWarningsRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('60680fa8-32eb-4ecd-a646-49713ed88980', 'timetrack Portal Warnings Update', GETDATE()); -- idFunctionstimetrackPortalWarningsUpdate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('baec98b1-dd0d-442f-b678-6e5a319c1310', 'timetrack Portal Zones Create', GETDATE()); -- idFunctionstimetrackPortalZonesCreate
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('27821954-ba03-4879-a8c4-928178b5db6f', 'timetrack Portal Zones Delete', GETDATE()); -- idFunctionstimetrackPortalZonesDelete
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('1c2b9ecf-c4d1-49b2-866b-59b62b959940', 'timetrack Portal Zones Read', GETDATE()); -- idFunctionstimetrackPortalZonesRead
INSERT INTO Functions (IdFunctions, Name, CreatedAt) VALUES ('f15f3f1c-8fc2-471e-b9a2-a0ad25dd1c12', 'timetrack Portal Zones Update', GETDATE()); -- idFunctionstimetrackPortalZonesUpdate
GO
INSERT INTO Nationalities (IdNationality, Name, CreatedAt) VALUES ('56a231af-85fe-4511-aca6-8a823a0ee22a', 'Nationalities', GETDATE()); -- idNationality
GO
INSERT INTO Profile (IdProfile, Name, CreatedAt) VALUES ('88ef540a-3a00-4187-9cd8-89bd5877e692', 'Profile', GETDATE()); -- idProfile
GO
INSERT INTO Reasons (IdReasons, Name, CreatedAt) VALUES ('bc83f6b3-33e8-4d7a-bddd-ded67be240db', 'Fault', GETDATE()); -- idReasonsFault
INSERT INTO Reasons (IdReasons, Name, CreatedAt) VALUES ('cb9f12b9-80f7-4485-9f44-e73f4f463160', 'Late', GETDATE()); -- idReasonsLate
GO
INSERT INTO Roles (IdRoles, Name, CreatedAt) VALUES ('7051c0df-5bc8-4001-8225-552d0541e5b9', 'Admin', GETDATE()); -- idRolesAdmin
GO
INSERT INTO Schedules (IdSchedules, Name, CreatedAt) VALUES ('0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af', 'No schedule', GETDATE()); -- idSchedules
GO
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('6e853da3-73e4-452a-8d43-2ef217364c4c', 'After Limit', GETDATE()); -- idTypeExtraHoursAfterLimit
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('442d4253-95ea-4fe2-8c07-35fc416f9d9a', 'Day', GETDATE()); -- idTypeExtraHoursDay
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('9f53dbb8-8734-4f59-b067-f929a150f661', 'Default', GETDATE()); -- idTypeExtraHoursDefault
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('ed946061-2299-44e3-8da8-5df40f706f7e', 'First Extra Hour', GETDATE()); -- idTypeExtraHoursFirstExtraHour
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('58cad78b-54cc-411d-98ab-34db387ae80e', 'First Extra Hour Night', GETDATE()); -- idTypeExtraHoursFirstExtraHourNight
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('559b59b2-a3e3-4460-955f-38abd9318845', 'Holidays', GETDATE()); -- idTypeExtraHoursHolidays
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('1a004f85-2411-49f1-ae3d-d45aa8a1e701', 'Night', GETDATE()); -- idTypeExtraHoursNight
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('b11dcf7a-8550-486a-bcd0-582c5fe11f3b', 'Nocturnal', GETDATE()); -- idTypeExtraHoursNocturnal
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('0165dff6-96a9-4850-a9e3-11695d775242', 'On Day Off', GETDATE()); -- idTypeExtraHoursOnDayOff
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('b3a26811-146d-4a11-b878-e1eb0078d8e4', 'On Day Off Night', GETDATE()); -- idTypeExtraHoursOnDayOffNight
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('f0f2fb1c-3014-4e0d-a09d-699250b1c187', 'Saturdays', GETDATE()); -- idTypeExtraHoursSaturdays
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('0089a955-b0f6-481f-b4dd-2cf956328822', 'Second Extra Hour', GETDATE()); -- idTypeExtraHoursSecondExtraHour
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('6e867b02-b6bb-493e-9a08-bcee40b3e761', 'Second Extra Hour Night', GETDATE()); -- idTypeExtraHoursSecondExtraHourNight
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('ee5eaabd-c0b4-42e4-a279-e9aee69272c3', 'Sundays', GETDATE()); -- idTypeExtraHoursSundays
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('4ad3f719-ad30-4e2c-b10a-d135b10a4bb2', 'Third Extra Hour', GETDATE()); -- idTypeExtraHoursThirdExtraHour
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('9b2c33e1-7a9c-43c6-99b6-8e9eabc09875', 'Until Limit', GETDATE()); -- idTypeExtraHoursUntilLimit
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('5969af1b-4b16-4690-9272-22d167b55e23', 'Work On Holidays', GETDATE()); -- idTypeExtraHoursWorkOnHolidays
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('aba3121a-1173-45e7-b077-6ced39239053', 'Work On Saturdays', GETDATE()); -- idTypeExtraHoursWorkOnSaturdays
INSERT INTO TypeExtraHours (IdTypeExtraHours, Description, CreatedAt) VALUES ('3d70fd5d-18c6-4209-87ef-632633375822', 'Work On Sundays', GETDATE()); -- idTypeExtraHoursWorkOnSundays
GO
INSERT INTO Users (IdUsers, CreatedAt, Username, Password, IdEmployees) VALUES ('4a4ba34f-3395-4544-843c-db227dd9c1fb', GETDATE(), 'admin', '21232f297a57a5a743894a0e4a801fc3', 'eb4c28d1-77e4-4cb6-948e-37f10eecbe9a'); -- idUsers
GO
INSERT INTO FunctionsRoles (IdFunctionsRoles, IdFunctions, IdRoles, CreatedAt) SELECT NEWID(), IdFunctions, '7051c0df-5bc8-4001-8225-552d0541e5b9', GETDATE() FROM Functions;
INSERT INTO UsersRoles (IdUsersRoles, idUsers, idRoles, CreatedAt) SELECT NEWID(), '4a4ba34f-3395-4544-843c-db227dd9c1fb', '7051c0df-5bc8-4001-8225-552d0541e5b9', GETDATE();
GO
-- The SMTP settings point at the mail server stand-in (stubs/Smtp, port SMTP_PORT, default 2525).
INSERT INTO Parameters (name, value) VALUES ('SmtpServer', '127.0.0.1');
INSERT INTO Parameters (name, value) VALUES ('SmtpPort', '2525');
INSERT INTO Parameters (name, value) VALUES ('SmtpEmail', 'timetrack@localhost');
INSERT INTO Parameters (name, value) VALUES ('SmtpName', 'TimeTrack');
GO
