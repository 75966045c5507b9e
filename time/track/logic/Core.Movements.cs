/*
 * Validates and stores a time-tracking movement for one employee. CheckMovementToAdd settles the
 * requesting user and the movement time, then runs checks in order: employee status, documents,
 * exams and duplicates within the grace period. For every source except ApplicationInsAndOuts it
 * also works out the movement type from the work code, decides approval and applies the employee's
 * parameter settings (portal and mobile rights, zones, tasks, schedule, offline use, server
 * clock). It then hands the data to AddMovementDto, which blocks exact duplicates, resolves the
 * task, fills defaults and saves. After a successful save, CheckMovementToAdd checks the day's
 * movements, records approvals and alerts for manual sources, and can recalculate past days; each
 * rejection comes back as a ResultDto with Success false, an ErrorType and a localized message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Http;
using System.Security.AccessControl;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.Enums;
using static time.track.utils.Shared;

namespace time.track.logic
{
    public partial class Core
    {

        /// <summary>
        /// Returns the result of the first check that fails, or otherwise the result of
        /// AddMovementDto. The employee is looked up first because later checks use its fields.
        /// Most optional arguments are passed unchanged to AddMovementDto; only date, movimentType,
        /// justification, idUser, approved, idZones and idTaskManagement can be changed along the
        /// way.
        /// </summary>
        public ResultDto<MovementDto> CheckMovementToAdd(Guid idEmployees, MovementSource movementSource,  DateTime? date = null, Guid? movimentType = null, Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, string justification = "", Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, string justificationObs = "", int insertType = 0, double latitude = 0.0, double longitude =0.0, int automaticInOut = 0, bool approved = true, string infoString = "",Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, bool isTimeMoviment = true, bool isAccessMoviment = false, bool approvedBySuperior = true, int eventType = -1, string descriptionA="", string descriptionB="", string descriptionC="", string descriptionD="", string descriptionE="", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, Guid? idZones=null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null, Guid? idEmployeeWhoMadeRequest = null, bool automaticApproval = false, bool overrideApproved = false, string portalUrl = "")
        {
            // The employee is taken from the AuxiliarTables list held by _logic, not fetched
            // through _logic.Database, so an employee missing from that list is rejected here.
            EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);

            if (employee is null)
            {
                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeNotFound,
                    ErrorMessage = Resx.EmployeeNotFound
                };
            }
            
            // Falls back to the logged-in user's id and then to Oids.idUsers, so idUser is
            // non-null from here on and the Guid cast below cannot throw.
            idUser ??= _logic?.EmployeeDetails?.User?.IdUsers ?? Oids.idUsers;

            // The requester and the automatic-approval flag are only worked out when the caller
            // gives no requester. When the caller passes idEmployeeWhoMadeRequest, the
            // automaticApproval argument is used exactly as passed.
            if (idEmployeeWhoMadeRequest == null)
            {
                // With no logged-in employee context, the requester comes from the user record
                // loaded by idUser, and an unknown user is rejected.
                if (_logic.EmployeeDetails is null || _logic.EmployeeDetails.Employee is null)
                {
                    var user = _logic.Database.GetUserDto((Guid)idUser);

                    if (user != null)
                    {
                        idEmployeeWhoMadeRequest = user.IdEmployees;
                        automaticApproval = user.AutomaticApproval;
                    }
                    else
                    {
                        return new ResultDto<MovementDto>()
                        {
                            Success = false,
                            ErrorType = ErrorType.UserNotFound,
                            ErrorMessage = Resx.UserNotFound
                        };
                    }
                }
                else
                {
                    // With a logged-in employee, that employee is the requester and the flag comes
                    // from the logged-in user.
                    idEmployeeWhoMadeRequest = _logic.EmployeeDetails?.Employee?.IdEmployees;
                    automaticApproval = _logic.EmployeeDetails.User.AutomaticApproval;
                }
            }

            // With no explicit date, the current UTC time is converted to the time zone id in the
            // GmtTime parameter.
            DateTime dateValue = date ?? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, _logic.Parameters.ParametersDto.GmtTime);

            // A default justification is chosen from the source only when none is given. The two
            // portal cases use the literal word "Portal", with only "Request" localized.
            if (string.IsNullOrEmpty(justification))
            {
                switch (movementSource)
                {
                    case MovementSource.Device:
                        justification = Resx.Device;
                        break;
                    case MovementSource.Portal:
                        justification = "Portal";
                        break;
                    case MovementSource.PortalRequest:
                        justification = "Portal " + Resx.Request;
                        break;
                    case MovementSource.ApplicationInsAndOuts:
                        justification = Resx.AutomaticInsAndOuts;
                        break;
                    case MovementSource.CheckOutAutomatically:
                        justification = Resx.CheckOutAutomatically;
                        break;
                    default:
                        justification = Resx.Mobile;
                        break;
                }
            }

            // A validated (locked) day cannot take new movements. This is checked against
            // dateValue, which may be replaced at the server-clock step further down, and that is
            // why the check is repeated there.
            if (CheckIfDayIsLocked(null, idEmployees, dateValue))
            {
                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.DayIsValidated,
                    ErrorMessage = Resx.ValidatedDayItIsNotPossibleToMakeChanges ?? ""
                };
            }

            // Inactive employees are rejected only when the ValidateEmployeeEnable parameter is
            // on.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeEnable && !employee.Enable)
            {
                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeNotEnable,
                    ErrorMessage = Resx.TheEmployeeIsInactive
                };
            }
            
          // Rejects the movement when the decrypted identity-document date is earlier than the
          // movement time, meaning the document had expired by then.
          if (_logic.Parameters.ParametersDto.ValidateEmployeeIdentityTicketDate && employee.IdentityTicketDateDecrypt < dateValue)
            {
                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeIdentityTicketDateNotValid,
                    ErrorMessage = Resx.YourCitizenshipCardHasExpired
                };
            }

            // At least one exam must strictly surround the movement time (ExameDate < dateValue <
            // ExpirationDate). A movement at exactly an exam's start or expiration does not count
            // for that exam, and an employee with no exams is rejected.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeAptitudeExams)
            {
                var exams = _logic.Database.GetAptitudeExamEmployeeListDto(new List<Guid>{ idEmployees });
                var hasValidexam = false;
                if (exams != null && exams.Count > 0)
                {
                    foreach (var exam in exams)
                    {
                        if (exam.ExameDate < dateValue && dateValue < exam.ExpirationDate  )
                        {
                            hasValidexam = true;
                            break;
                        }
                    }
                }

                if (!hasValidexam)
                {
                    return new ResultDto<MovementDto>()
                    {
                        Success = false,
                        ErrorType = ErrorType.EmployeeAptitudeExamNotValid,
                        ErrorMessage = Resx.YouDoNotHaveAValidFitnessRecord
                    };
                }
            }
            
            // A missing A1 date is rejected in the same way as one earlier than the movement time.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeA1 && (employee.A1 == null || (employee.A1 != null && employee.A1.Value < dateValue)))
            {
                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeA1NotValid,
                    ErrorMessage = Resx.TheExpirationDateForFieldA1IsInvalid
                };
            }
            
            // Declared here so that a schedule loaded for the approval check can be reused after
            // the save instead of being loaded twice.
            ScheduleDto schedule = null;
            
            // Grace period: any existing movement within TimeBetweenMovs minutes either side
            // rejects the new one. For example, with TimeBetweenMovs = 2 and dateValue 09:00, the
            // window is 08:58–09:02.
            var allModifiedDataChangesList = _logic.Database.GetMovementListDto(new List<Guid> {idEmployees}, dateValue.AddMinutes(-_logic.Parameters.ParametersDto.TimeBetweenMovs), dateValue.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenMovs),true, false, 1);
            
            if (allModifiedDataChangesList != null && allModifiedDataChangesList.Count > 0)
            {
                Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "already exists movements on parameter timebetweenmovs ");

                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.AlreadyExistMovementWithinGracePeriod,
                    ErrorMessage =  Resx.AlreadyHaveAMovementWithinTheGracePeriod
                };
            }

            // ApplicationInsAndOuts movements skip the type mapping, approval and
            // employee-parameter rules and go straight to AddMovementDto. There a null type
            // becomes a work entry.
            if (movementSource != MovementSource.ApplicationInsAndOuts)
            {
                movimentType ??= Oids.idMovimentsTypeEntryWork; // Caso venha null, assume que é uma entrada normal( Entrada trabalho ), o serviço ao executar este método não indica qual o tipo de marcação e neste caso estava a ser invalidada porque o tipo entrada era null!!!
                
                // With a work code, the type becomes task start when the given type is an entry
                // and task stop for any other type. The task is then resolved by code unless the
                // caller passed one, and an unknown code is rejected.
                if (SharedUtils.IsWorkCodeMovement(workCode))
                {
                    if (SharedUtils.IsEntryMovement((Guid)movimentType))
                    {
                        movimentType = Oids.idMovimentsTypeTaskStart;
                    }
                    else
                    {
                        movimentType = Oids.idMovimentsTypeTaskStop;
                    }
                    
                    if (idTaskManagement == null)
                    {
                        var task = _logic.Database.GetTaskManagementDtoByCode(workCode);
                        if (task == null)
                        {
                            Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "Task not found, workcode: " + workCode);
                            return new ResultDto<MovementDto>()
                            {
                                Success = false,
                                ErrorType = ErrorType.TaskNotFound,
                                ErrorMessage =  Resx.TaskNotFound
                            };
                        }
                        else
                        {
                            idTaskManagement = task.IdTaskManagement;
                        }
                    }
                }
                else
                {
                    // Without a work code, a task start or stop type is stored as a plain work
                    // entry or exit.
                    if (movimentType == Oids.idMovimentsTypeTaskStart)
                    {
                        movimentType = Oids.idMovimentsTypeEntryWork;
                    }
                    else if (movimentType == Oids.idMovimentsTypeTaskStop)
                    {
                        movimentType = Oids.idMovimentsTypeExitWork;
                    }
                }

                // Verifica se é necessário aprovação superior
                if (!overrideApproved && SharedUtils.IsManualMovement(movementSource))
                {
                    approved = CheckApprovedOrNot("moviments", Guid.Empty, (Guid)idEmployeeWhoMadeRequest, idEmployees, automaticApproval, true, true);
                }

                // This runs after the manual-approval step, so a mobile task movement is left
                // unapproved when the parameter requires it, even with overrideApproved.
                if (_logic.Parameters.ParametersDto.NeedMobileTaskManagementMovementsApproval && SharedUtils.IsMobileMovement(movementSource) && SharedUtils.IsWorkCodeMovement(workCode))
                {
                    approved = false;
                }

                
                // When no parameter settings are returned, every check up to the save is skipped,
                // including the portal and mobile rights, the zone checks and the server-clock
                // replacement.
                EmployeeParameterSettings employeeParameter = GetEmployeeParametersDto(employee);

                if (employeeParameter != null)
                {
                    if (!employeeParameter.AllowPortalMovement && movementSource == MovementSource.Portal)
                    {
                        return new ResultDto<MovementDto>()
                        {
                            Success = false,
                            ErrorType = ErrorType.EmployeeNotAllowedPortalMovement,
                            ErrorMessage  = Resx.NotAllowPortalMovement
                        };
                    }
                    if (!employeeParameter.AllowMobileMovement && SharedUtils.IsMobileMovement(movementSource))
                    {

                        return new ResultDto<MovementDto>()
                        {
                            Success = false,
                            ErrorType = ErrorType.AppNotAllowMovement,
                            ErrorMessage  = Resx.NotAllowMobileMovement
                        };
                    }
                    // Coordinates are turned into strings with any decimal comma replaced by a
                    // dot. The employee is passed only when a zone is required; otherwise the
                    // lookup still runs, but only to tag the movement with a zone.
                    ResultDto<ZoneDto> result = GetZoneDtoByCoordinates(employeeParameter.NeedToBeInZoneForMovimentsBeAccepted ?employee:null , latitude.ToString().Replace(",","."), longitude.ToString().Replace(",","."),true);

                    // A zone found from the coordinates replaces any idZones the caller passed.
                    if (result.Success && result.Data != null)
                    {
                        idZones = result.Data.IdZones;
                    }
                    // When a zone is required and none was found, a time-of-day restriction
                    // reported by the lookup gets its own error. Any other lookup failure is
                    // logged and reported as being outside an allowed zone.
                    if (employeeParameter.NeedToBeInZoneForMovimentsBeAccepted && idZones == null) 
                    {
                      if (result.ErrorType == ErrorType.EmployeeNotAllowedInTimeZone)
                      {
                          return new ResultDto<MovementDto>()
                          {
                              Success = false,
                              ErrorType = ErrorType.EmployeeNotAllowedInTimeZone,
                              ErrorMessage = Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime
                          };
                      }
                      Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error getting zone: " + result.ErrorMessage);
                      return new ResultDto<MovementDto>()
                      {
                          Success = false,
                          ErrorType = ErrorType.IsNotInAnAllowedZoneForMovements,
                          ErrorMessage = Resx.NeedToBeInZoneForMovimentsBeAccepted
                      };
                       
                    }

                    // A task movement made inside a required zone is accepted only if its task,
                    // taken from the argument or resolved from the work code above, is linked to
                    // that zone.
                    if (employeeParameter.NeedToBeInZoneForMovimentsBeAccepted && SharedUtils.IsWorkCodeMovement(workCode) && idZones != null)
                    {
                        bool isInTask = false;
                        var tasks = _logic.Database.GetZoneTaskManagementListDtoByZone((Guid)idZones);
                        foreach (var item in tasks)
                        {
                            if (item.IdTaskManagement == idTaskManagement)
                            {
                                isInTask = true;
                                break;
                            }
                        }
                        if (!isInTask)
                        {
                            return new ResultDto<MovementDto>()
                            {
                                Success = false,
                                ErrorType = ErrorType.EmployeeNotAllwedInTask,
                                ErrorMessage = Resx.TaskNotInZone
                            };
                        }
                    }

                    // Only checked while the movement is still approved. A movement before the
                    // schedule's StartEntryHourDate or after its StopExitHourDate becomes
                    // unapproved.
                    if (employeeParameter.RequiredApprovalMovementsOutsideSchedule && approved)
                    {
                        schedule = GetScheduleFromMovementDate(idEmployees, dateValue);

                        if (schedule != null && schedule.EmployeeHasSchedule)
                        {
                            if (dateValue < schedule.StartEntryHourDate || dateValue > schedule.StopExitHourDate)
                            {
                                approved = false;
                            }
                            else
                            {
                                var inBreakTime = false;
                                
                                foreach (BreakDto breakDto in schedule.BreaksList)
                                {
                                    if (dateValue < breakDto.StartEntryHourDate|| dateValue > breakDto.StopExitHourDate)
                                    {
                                        approved = false;
                                    }
                                    else
                                    {
                                        inBreakTime = true;
                                    }
                                }

                                if (inBreakTime && !approved)
                                {
                                    approved = true;
                                }
                            }

                        }
                      
                    }

                    // Offline sources are rejected unless the employee's settings allow offline
                    // movements.
                    if (SharedUtils.IsOfflineMovement(movementSource) && !employeeParameter.AllowOfflineMovements)
                    {
                        return new ResultDto<MovementDto>()
                        {
                            Success = false,
                            ErrorType = ErrorType.NotAllowOfflineMovimentsByEmployeeParameters, 
                            ErrorMessage = Resx.CanNotMakeOfflineMarking
                        };
                    }


                    // For live sources that are not device, offline or manual, when UseLocalTime
                    // is off, the supplied time is replaced by the current time in the employee's
                    // GmtTime zone, or by the server's local time when that zone is empty. Because
                    // the date changes, the locked-day and grace-period checks run again.
                    if (movementSource != MovementSource.Device && !_logic.Parameters.ParametersDto.UseLocalTime && !SharedUtils.IsOfflineMovement(movementSource) && !SharedUtils.IsManualMovement(movementSource))
                    {
                        dateValue = string.IsNullOrEmpty(employeeParameter.GmtTime) ? DateTime.Now : TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, employeeParameter.GmtTime);

                        // The locked-day and grace-period rules are applied again to the new date.
                        if (CheckIfDayIsLocked(null, idEmployees, dateValue))
                        {
                            return new ResultDto<MovementDto>()
                            {
                                Success = false,
                                ErrorType = ErrorType.DayIsValidated,
                                ErrorMessage = Resx.ValidatedDayItIsNotPossibleToMakeChanges ?? ""
                            };
                        }

                        var movementsInGracePeriod = _logic.Database.GetMovementListDto(new List<Guid> {idEmployees}, dateValue.AddMinutes(-_logic.Parameters.ParametersDto.TimeBetweenMovs), dateValue.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenMovs),true, false, 1);

                        if (movementsInGracePeriod != null && movementsInGracePeriod.Count > 0)
                        {
                            Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "already exists movements on parameter timebetweenmovs ");

                            return new ResultDto<MovementDto>()
                            {
                                Success = false,
                                ErrorType = ErrorType.AlreadyExistMovementWithinGracePeriod,
                                ErrorMessage =  Resx.AlreadyHaveAMovementWithinTheGracePeriod
                            };
                        }
                    }
                }
            }
            // The date, type, approval, zone and task reaching this call are the values settled by
            // the checks above.
            ResultDto<MovementDto> response = AddMovementDto(dateValue, idEmployees, movementSource, movimentType, device, photo, ignored, manuallyClassified, justification, idUser, workCode, aprovmentLevel, idUserJust, justificationObs, insertType, latitude, longitude, automaticInOut, approved, infoString, idDoor, idMovimentsDirection, doorID, isTimeMoviment, isAccessMoviment, approvedBySuperior, eventType, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, ignoreToBreakTime, streetName, sentToEticadata , idZones, driveMovement, exported, idTaskManagement );

            if (response.Success)
            {
                // Uses the schedule already loaded for the approval check when there is one;
                // otherwise it loads the schedule for the final dateValue.
                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(idEmployees, dateValue);
                }

                // Runs after the save, over every movement of the schedule's day from StartOfDay
                // to EndOfDay, together with the new movement and the schedule.
                CheckMovementsParametersDto(_logic.Database.GetMovementListDto(new List<Guid>{idEmployees}, schedule.StartOfDay,schedule.EndOfDay,true,false,1), response.Data, schedule);

                // Approval records and tracking requests are written only for manual sources. The
                // requester is the logged-in employee when there is one, and otherwise the
                // requester found at the start.
                if (SharedUtils.IsManualMovement(movementSource))
                {
                    AddOrUpdateApprovals("moviments", response.Data.IdMoviments, _logic.EmployeeDetails?.Employee?.IdEmployees ?? (Guid)idEmployeeWhoMadeRequest, idEmployees, approved);
                    
                    CheckTrackingRequests(response.Data.IdMoviments, "moviments", idEmployees, approved, false, _logic.EmployeeDetails?.Employee?.IdEmployees ?? (Guid)idEmployeeWhoMadeRequest);
                    
                    // An unapproved manual movement raises two alerts. Both link to the approval
                    // page for this employee, with the date formatted as yyyy-MM-dd and portalUrl
                    // passed along.
                    if (!approved)
                    {
                        NeedToSendAlert(idEmployees, Oids.idAlertsTypeEmployeesVacationsFaults, dateValue, "", "", "", "", "", response.Data.IdMoviments, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployees + "&date=" + dateValue.ToString("yyyy-MM-dd"), "", portalUrl, Resx.Movement);
                        NeedToSendAlert(idEmployees, Oids.idAlertsTypeMarkMoviments, dateValue, "", "", "", "", "", response.Data.IdMoviments, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployees + "&date=" + dateValue.ToString("yyyy-MM-dd") , "", portalUrl, Resx.Movement);
                    }
                }
                

                // Automatic recalculation runs only for movements dated before today, for example
                // a manual movement for yesterday. Movements for today are not recalculated here.
                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    if (dateValue < DateTime.Now.Date)
                    {
                        RecalcData(idEmployees, dateValue, true);
                    }
                }
            }
            
            
            return response;
        }

        /// <summary>
        /// Stores a movement without any of the business checks in CheckMovementToAdd; its only
        /// guard is a duplicate at the same employee and date. Null arguments are replaced by
        /// defaults from Oids, and a database failure returns ErrorSavingToDataBase.
        /// </summary>
        public ResultDto<MovementDto> AddMovementDto(DateTime date, Guid idEmployees, MovementSource movementSource, Guid? movimentType = null, Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, string justification = "", Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, string justificationObs = "", int insertType = 0, double latitude = 0.0, double longitude = 0.0, int automaticInOut = 0, bool approved = true, string infoString = "", Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, bool isTimeMoviment = true, bool isAccessMoviment = false, bool approvedBySuperior = true, int eventType = -1, string descriptionA = "", string descriptionB = "", string descriptionC = "", string descriptionD = "", string descriptionE = "", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, Guid? idZones = null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null)
        {
            // If the database already returns a movement for this employee and date, nothing is
            // saved and DoubleMovement is returned.
            MovementDto movementDtoExists = _logic.Database.GetMovementDtoByEmployeeAndDate(idEmployees, date);

            if (movementDtoExists == null)
            {
                // A null, empty or blank work code is stored as "0".
                if (string.IsNullOrWhiteSpace(workCode))
                {
                    workCode = "0";
                }
                
                // The task is looked up by code only when none was passed and the code is not an
                // integer of 10 or less. For example, "5" or "0" skips the lookup, while "12" or
                // "A7" is looked up. An unknown code is not rejected here: the movement is saved
                // with Guid.Empty as its task.
                if (idTaskManagement == null)
                {
                    int workCodeInt;
                    if (!Int32.TryParse(workCode, out workCodeInt) || workCodeInt > 10)
                    {
                        var task = _logic.Database.GetTaskManagementDtoByCode(workCode);
                        if (task != null)
                        {
                            idTaskManagement = task.IdTaskManagement;
                        }
                    }
                }
            
                // Day, Month and Year are copied out of the date next to the full Date. Null
                // identifiers get default values from Oids.
                MovementDto movement = new MovementDto
                {
                    IdEmployee = idEmployees,
                    Day = date.Day,
                    Month = date.Month,
                    Year = date.Year,
                    Date = date,
                    MovimentType = movimentType ?? Oids.idMovimentsTypeEntryWork,
                    Device = device ?? Oids.idDevices,
                    Photo = photo,
                    Ignored = ignored,
                    ManualyClassified = manuallyClassified,
                    Justification = justification,
                    IdUser = idUser ?? Oids.idUsers,
                    WorkCode = workCode,
                    AprovmentLevel = aprovmentLevel,
                    IdUserJust = idUserJust,
                    JustificationObs = justificationObs,
                    InsertType = insertType,
                    Latitude = latitude,
                    Longitude = longitude,
                    AutomaticInOut = automaticInOut,
                    Approved = approved,
                    InfoString = infoString,
                    IdDoor = idDoor ?? Oids.idDoors,
                    IdMovimentsDirection = idMovimentsDirection ?? Oids.idMovimentsDirectionEntryExit,
                    DoorID = doorID,
                    IsTimeMoviment = isTimeMoviment,
                    IsAccessMoviment = isAccessMoviment,
                    ApprovedBySuperior = approvedBySuperior,
                    EventType = eventType,
                    DescriptionA = descriptionA,
                    DescriptionB = descriptionB,
                    DescriptionC = descriptionC,
                    DescriptionD = descriptionD,
                    DescriptionE = descriptionE,
                    IgnoreToBreakTime = ignoreToBreakTime,
                    StreetName = streetName,
                    SentToEticadata = sentToEticadata,
                    IdZones = idZones,
                    DriveMovement = driveMovement,
                    Exported = exported,
                    IdTaskManagement = idTaskManagement ?? Guid.Empty,
                    MovementSource = movementSource
                };

                // On success, the built MovementDto is returned as Data, and CheckMovementToAdd
                // uses it for its follow-up steps.
                if (_logic.Database.AddMovementDto(movement))
                {
                    return new ResultDto<MovementDto>()
                    {
                        Success = true,
                        Data = movement
                    };
                }

                return new ResultDto<MovementDto>()
                {
                    Success = false,
                    ErrorType = ErrorType.ErrorSavingToDataBase,
                    ErrorMessage = Resx.ErrorSavingToDatabase
                };
            }
            else
            {
                return new ResultDto<MovementDto>()
                {
                    Success =false,
                    ErrorType = ErrorType.DoubleMovement,
                    ErrorMessage = Resx.DoubleMovement
                };
            }
        }
    }
}
