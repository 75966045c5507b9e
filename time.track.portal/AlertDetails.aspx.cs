/*
 * Runs the form that creates or edits one alert: its type, schedule, recipients, message
 * templates, type-specific properties and linked employees. Whether idAlerts is in the query
 * string decides the mode. Page_Load checks access and, on the first request only, either
 * preselects the user's own tree for a new alert or loads the stored alert through BindDetails.
 * Changing the type calls LoadScreen, which shows that type's property inputs and, in create mode,
 * fills default texts through FillTemplates. ButtonAdd_Click reads the controls back into an
 * AlertDto, encodes Properties in the formats BindDetails decodes, picks a first LastProcess by
 * type, saves, and then adds or syncs the employee links.
 */
using DevExpress.Web;
using Shared = time.track.utils.Shared;
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.Enums;

public partial class AlertDetails : BasePageExtended
{
    /// <summary>
    /// Both writes in this page load the list from the database by alert id: BindDetails on the
    /// first edit request, and the edit branch of ButtonAdd_Click just before it works out which
    /// links to delete.
    /// </summary>
    public List<EmployeeAlertDto> EmployeeAlertList
    {
        // Kept in session so the originally linked employees survive postbacks until save.
        get { return GetSessionValue<List<EmployeeAlertDto>>("EmployeeAlertList"); }
        set { SetSessionValue("EmployeeAlertList", value); }
    }
    /// <summary>
    /// Called only on the first GET, and before BindDetails. The type combo and the weekday list
    /// therefore already hold items when BindDetails selects a type by value and weekdays by
    /// position.
    /// </summary>
    private void LoadInitialData()
    {
        try
        {
            // The combo's items come from the alert types in the auxiliary tables, translated.
            // Their values are later turned into a Guid through their string form, in LoadScreen
            // and on save.
            ASPxComboBoxType.DataSource = TimeTrackLogic.Logic.GetTranslatedAlertsTypeComboSource(TimeTrackLogic.Logic.AuxiliarTables.AlertsTypes);
            ASPxComboBoxType.DataBind();

            // A new alert defaults to today's date.
            ASPxDateEditDate.Date = DateTime.Now;
            // The weekday list is filled here for both create and edit mode. Its item order is
            // what BindDetails relies on when it selects Items[0] to Items[6].
            LoadDays();
        }
        catch (Exception ex)
        {
            // The exception is logged with an empty message and not rethrown, so Page_Load still
            // goes on to preselect the tree or run BindDetails, even on a form that is only partly
            // filled.
            Shared.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Clears the weekday list and binds it again. Callers are LoadInitialData on the first GET and
    /// both schedule checkbox handlers, each time the checkbox changes. A missing list is skipped
    /// without error, and any other failure is logged and swallowed.
    /// </summary>
    private void LoadDays()
    {
        try
        {
            // The list box lives inside the dropdown's template, so it is found by id and can be
            // null.
            DevExpress.Web.ASPxListBox listBoxDaysToRepeat = (DevExpress.Web.ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");

            if (listBoxDaysToRepeat != null)
            {
                listBoxDaysToRepeat.Items.Clear();
                // WeekDayDto.GetData supplies the items. On save, the Value of each selected item
                // is written into DaysToRepeat with a trailing ';', and BindDetails reads those
                // digits back.
                listBoxDaysToRepeat.DataSource = WeekDayDto.GetData();
                listBoxDaysToRepeat.DataBind();
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Copies a stored AlertDto into every form control. Page_Load calls it only on the first GET
    /// in edit mode. The type goes in first, so LoadScreen can build that type's inputs and list
    /// items; the stored values then overwrite LoadScreen's defaults. A null alertDto leaves the
    /// form untouched. This method catches nothing, so any exception here goes up to Page_Load,
    /// which logs it, and the rest of the bind is skipped.
    /// </summary>
    private void BindDetails(AlertDto alertDto)
    {
        if (alertDto != null)
        {
            // Setting Value selects the combo item whose value matches the stored type id.
            // LoadScreen then reads that value back and parses it as a Guid.
            ASPxComboBoxType.Value = alertDto.IdAlertType;

            // LoadScreen must run before the saved values are bound. It resets the Repeat and
            // OneTimeMonth checkboxes and sets default spin values such as 30 or 10, which the
            // lines below then overwrite with the stored data. On edit it skips FillTemplates
            // because idAlerts is in the query string.
            LoadScreen();

            ASPxTextBoxName.Text = alertDto.Name;

            // Only the time of day is stored, so it is joined to today's date just to build a
            // DateTime for the time editor. Parsing follows the current culture.
            string dateTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + alertDto.Time;
            ASPxTimeEditTime.Value = (Convert.ToDateTime(dateTime));

            ASPxDateEditDate.Date = alertDto.Date;

            // Active and Repeat are stored as 1 or 0, not as booleans.
            ASPxCheckBoxEnable.Checked = alertDto.Active.Equals(1);
            ASPxCheckBoxRepeat.Checked = alertDto.Repeat.Equals(1);
            // DaysToRepeat is tested with string Contains below. An empty value therefore selects
            // no weekday and leaves the dropdown text empty, and a null value throws, which ends
            // up in Page_Load's log.
            string daysToRepeat = alertDto.DaysToRepeat;
            
            // The weekday list is looked up again here because it sits in the dropdown template.
            // If it is not found, no day is selected but the dropdown text is still assigned, as
            // an empty string.
            DevExpress.Web.ASPxListBox listBoxDaysToRepeat = (DevExpress.Web.ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");

            // Names are appended in Sunday-to-Saturday order, whatever order the digits are stored
            // in. For example, "6;2;" also produces "Monday; Friday; ".
            string daysText = "";

            if (listBoxDaysToRepeat != null)
            {
                // Each digit 1 to 7 of the stored DaysToRepeat selects the list item at index
                // digit minus 1, and appends its localized name to the dropdown text. Example:
                // "2;6;" shows "Monday; Friday; ".
                if(daysToRepeat.Contains("1"))
                {
                    listBoxDaysToRepeat.Items[0].Selected = true;
                    daysText += Resx.Sunday + "; ";
                }
                else
                {
                    // Each weekday is unselected explicitly when its digit is absent, so only the
                    // stored days remain selected after this pass.
                    listBoxDaysToRepeat.Items[0].Selected = false;
                }

                if (daysToRepeat.Contains("2"))
                {
                    listBoxDaysToRepeat.Items[1].Selected = true;
                    daysText += Resx.Monday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[1].Selected = false;
                }

                if (daysToRepeat.Contains("3"))
                {
                    listBoxDaysToRepeat.Items[2].Selected = true;
                    daysText += Resx.Tuesday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[2].Selected = false;
                }

                if (daysToRepeat.Contains("4"))
                {
                    listBoxDaysToRepeat.Items[3].Selected = true;
                    daysText += Resx.Wednesday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[3].Selected = false;
                }

                if (daysToRepeat.Contains("5"))
                {
                    listBoxDaysToRepeat.Items[4].Selected = true;
                    daysText += Resx.Thursday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[4].Selected = false;
                }

                if (daysToRepeat.Contains("6"))
                {
                    listBoxDaysToRepeat.Items[5].Selected = true;
                    daysText += Resx.Friday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[5].Selected = false;
                }

                if (daysToRepeat.Contains("7"))
                {
                    listBoxDaysToRepeat.Items[6].Selected = true;
                    daysText += Resx.Saturday + "; ";
                }
                else
                {
                    listBoxDaysToRepeat.Items[6].Selected = false;
                }
            }

            // Assigned outside the null check, so the text is always replaced, even when no day
            // matched.
            ASPxDropDownEditDaysToRepeat.Text = daysText;

            // Recipient flags and template texts are copied across one to one. ButtonAdd_Click
            // writes each of these fields back from the same control, so a field added here needs
            // a matching line there.
            ASPxCheckBoxSendEmployees.Checked = alertDto.SendToEmployees;
            ASPxTextBoxSubjectEmployee.Text = alertDto.EmployeesSubjectTemplate;
            ASPxMemoBodyEmployee.Text = alertDto.EmployeesBodyTemplate;

            ASPxCheckBoxSendToSuperior.Checked = alertDto.SendToSuperior;
            ASPxTextBoxSubjectSuperior.Text = alertDto.SuperiorSubjectTemplate;
            ASPxMemoBodySuperior.Text = alertDto.SuperiorBodyTemplate;

            ASPxCheckBoxOneTimeMonth.Checked = alertDto.OneTimePerMonth;
            // DayOfMonth is saved again through Convert.ToInt32 of this spin's value, so a spin
            // cleared to null is stored as 0.
            ASPxSpinEditDay.Value = alertDto.DayOfMonth;

            ASPxTextBoxSpecificEmail.Text = alertDto.SendToSpecificEmail;
            ASPxTextBoxSMS.Text = alertDto.SendToSpecificSMS;
            ASPxCheckBoxSendEmployeesSMS.Checked = alertDto.SendToEmployeesSMS;
            ASPxCheckBoxSendToSuperiorSMS.Checked = alertDto.SendToSuperiorSMS;
            ASPxCheckBoxAssociateWithNewEmployees.Checked = alertDto.AssociateWithNewEmployees;

            ASPxCheckBoxonlySendIfEmployeeHasFingerPrint.Checked = alertDto.OnlySendIfEmployeeHasFingerPrint;
            ASPxCheckBoxonlySendOnScheduledTime.Checked = alertDto.OnlySendOnScheduledTime;
            ASPxCheckBoxmergeEmailsIntoOne.Checked = alertDto.MergeEmailsIntoOne;

            // Stored links are shown by name. An employee missing from the auxiliary table is
            // shown with an empty name instead of failing.
            var employeeNamesById = TimeTrackLogic.Logic.AuxiliarTables.Employees.ToDictionary(e => e.IdEmployees, e => e.Name);
            // The stored links are fetched by alert id and kept in session. The tree is then given
            // exactly these employees as its preselection. In edit mode this is the only call that
            // sets the tree's selection on the first load.
            EmployeeAlertList = TimeTrackLogic.Logic.Database.GetEmployeeAlertListDtoByAlert(alertDto.IdAlerts);
            // Each link becomes a TreeDto that carries only Id and Name, which is the shape
            // SetCustomSelection takes on both the create and the edit path.
            var employeeAlertList = EmployeeAlertList
                   .Select(employeeAlert => new TreeDto
                   {
                       Id = employeeAlert.IdEmployees,
                       Name = employeeNamesById.TryGetValue(employeeAlert.IdEmployees, out string name) ? name : string.Empty
                   }).ToList();
            // On save, GetSelectedItems reads the tree back through SelectionTree.TreeDeps, and
            // those employees are compared with the stored links.
            SelectionTree.SetCustomSelection(employeeAlertList);

            // Properties is decoded into this list, whose items LoadScreen has just built for the
            // current type. If the lookup returns null, only the spin-based branch below still has
            // an effect.
            DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
            string properties = alertDto.Properties;

            // These nineteen types store a single integer. They are the same types that
            // ButtonAdd_Click saves from the spin: eighteen in its threshold branch and
            // NetworkFailure in its own branch. The two lists name the same types and have to stay
            // aligned, or a saved value would not come back into the spin.
            if (alertDto.IdAlertType == Oids.idAlertsTypeConsecutiveFaults || alertDto.IdAlertType == Oids.idAlertsTypeConsecutivesLates
                || alertDto.IdAlertType == Oids.idAlertsTypeDayExtraHours || alertDto.IdAlertType == Oids.idAlertsTypeLateLimite
                || alertDto.IdAlertType == Oids.idAlertsTypeMonthExtraHours || alertDto.IdAlertType == Oids.idAlertsTypeMonthFaults
                || alertDto.IdAlertType == Oids.idAlertsTypeYearExtraHours || alertDto.IdAlertType == Oids.idAlertsTypeYearFaults
                || alertDto.IdAlertType == Oids.idAlertsTypeMonthLate || alertDto.IdAlertType == Oids.idAlertsTypeReactivation
                || alertDto.IdAlertType == Oids.idAlertsTypeMonthlyPayment || alertDto.IdAlertType == Oids.idAlertsTypeUntrainedDays
                || alertDto.IdAlertType == Oids.idAlertsTypeHomeYears || alertDto.IdAlertType == Oids.idAlertsTypeNetworkFailure
                || alertDto.IdAlertType == Oids.idAlertsTypeMovementsTasksToBeApproved || alertDto.IdAlertType == Oids.idAlertsTypeProofOfLifeApproachingDate
                || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakYearLimit || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakDaysWithoutBreak
                || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakOutsideHomeArea)
            {
                // These types store a single integer in Properties. A non-numeric value throws
                // here, and Page_Load catches and logs it.
                ASPxSpinProperties.Value = Convert.ToInt32(properties);
            }
            else if (alertDto.IdAlertType == Oids.idAlertsTypeDocumentsEnding)
            {
                string dayText = "";
                // Reverses the "Days=<n>:Documents=<ids>" format written on save. A value without
                // ':' leaves the spin and list untouched and the dropdown text empty.
                string[] parts = properties.Split(':');
                // Example: "Days=30:Documents=1;4;" splits into "Days=30" and "Documents=1;4;".
                // The first part sets the spin to 30, and the second selects items 0 and 3 and
                // sets the text to the localized Contracts and Exam names, each followed by "; ".
                if (parts.Length > 1)
                {
                    // parts[0] is "Days=<n>"; the number after '=' fills the spin.
                    string[] firstParts = parts[0].Split('=');

                    if (firstParts.Length > 1)
                        ASPxSpinProperties.Value = Convert.ToInt32(firstParts[1]);

                    if (listBoxProperties != null)
                    {
                        // This branch only ever selects items, so unselecting everything first
                        // leaves exactly the stored ids selected.
                        listBoxProperties.UnselectAll();

                        // Ids 1 to 7 map to list items 0 to 6 in the order LoadScreen adds them.
                        if (parts[1].Contains("1"))
                        {
                            listBoxProperties.Items[0].Selected = true;
                            dayText = dayText + Resx.Contracts + "; ";
                        }

                        if (parts[1].Contains("2"))
                        {
                            listBoxProperties.Items[1].Selected = true;
                            dayText = dayText + Resx.Competencies + "; ";
                        }

                        if (parts[1].Contains("3"))
                        {
                            listBoxProperties.Items[2].Selected = true;
                            dayText = dayText + Resx.ProfessionalCategory + "; ";
                        }

                        if (parts[1].Contains("4"))
                        {
                            listBoxProperties.Items[3].Selected = true;
                            dayText = dayText + Resx.Exam + "; ";
                        }

                        if (parts[1].Contains("5"))
                        {
                            listBoxProperties.Items[4].Selected = true;
                            dayText = dayText + Resx.OperationalSkills + "; ";
                        }

                        if (parts[1].Contains("6"))
                        {
                            listBoxProperties.Items[5].Selected = true;
                            dayText = dayText + Resx.Documents + "; ";
                        }

                        if (parts[1].Contains("7"))
                        {
                            listBoxProperties.Items[6].Selected = true;
                            dayText = dayText + Resx.DocumentDelivered + "; ";
                        }
                    }
                }

                // Assigned after every check, so a value without ':' or a missing list leaves the
                // dropdown text empty instead of keeping an older text.
                ASPxDropDownEditProperties.Text = dayText;
            }
            else if (alertDto.IdAlertType == Oids.idAlertsTypeReportsAvailaible)
            {
                // This type stores a plain id list with no prefix, for example "1;4;". That
                // selects items 0 and 3 and shows the daily summary and the faults-and-exceptions
                // report names.
                string dayText = "";

                if (listBoxProperties != null)
                {
                    // As in the documents-ending branch, everything is unselected first, because
                    // the checks below only set Selected to true.
                    listBoxProperties.UnselectAll();

                    // Ids 1 to 4 map to items 0 to 3 in the same order as the rows built in
                    // LoadScreen.
                    if (properties.Contains("1"))
                    {
                        listBoxProperties.Items[0].Selected = true;
                        dayText = dayText + Resx.ReportDailySummary + "; ";
                    }

                    if (properties.Contains("2"))
                    {
                        listBoxProperties.Items[1].Selected = true;
                        dayText = dayText + Resx.WeekReport + "; ";
                    }

                    if (properties.Contains("3"))
                    {
                        listBoxProperties.Items[2].Selected = true;
                        dayText = dayText + Resx.MonthResume + "; ";
                    }

                    if (properties.Contains("4"))
                    {
                        listBoxProperties.Items[3].Selected = true;
                        dayText = dayText + Resx.FaultsAndExceptionsReport + "; ";
                    }
                }

                ASPxDropDownEditProperties.Text = dayText;
            }
            else if (alertDto.IdAlertType == Oids.idAlertsTypeDocumentsNotFilled)
            {
                string dayText = "";

                if (listBoxProperties != null)
                {
                    listBoxProperties.UnselectAll();
                    // This type has two-digit ids, so the value is split on ';' and each id is
                    // compared whole, not searched as a substring. For example, "10;" gives {"10",
                    // ""}, which selects only item 9 and not item 0.
                    string[] ids = properties.Split(';');

                    // Ids 1 to 13 map to items 0 to 12. The labels repeat the literal names used
                    // in LoadScreen, so both lists must be edited together.
                    if (ids.Contains("1"))
                    {
                        listBoxProperties.Items[0].Selected = true;
                        dayText = dayText + "NIF; ";
                    }

                    if (ids.Contains("2"))
                    {
                        listBoxProperties.Items[1].Selected = true;
                        dayText = dayText + "CC/BI; ";
                    }

                    if (ids.Contains("3"))
                    {
                        listBoxProperties.Items[2].Selected = true;
                        dayText = dayText + "Passaporte; ";
                    }
                    
                    if (ids.Contains("4"))
                    {
                        listBoxProperties.Items[3].Selected = true;
                        dayText = dayText + "Morada; ";
                    }

                    if (ids.Contains("5"))
                    {
                        listBoxProperties.Items[4].Selected = true;
                        dayText = dayText + "Código-postal; ";
                    }

                    if (ids.Contains("6"))
                    {
                        listBoxProperties.Items[5].Selected = true;
                        dayText = dayText + "Telemovel pessoal; ";
                    }

                    if (ids.Contains("7"))
                    {
                        listBoxProperties.Items[6].Selected = true;
                        dayText = dayText + "Telemovel empresa; ";
                    }

                    if (ids.Contains("8"))
                    {
                        listBoxProperties.Items[7].Selected = true;
                        dayText = dayText + "Telefone pessoal; ";
                    }

                    if (ids.Contains("9"))
                    {
                        listBoxProperties.Items[8].Selected = true;
                        dayText = dayText + "Telefone empresa; ";
                    }

                    if (ids.Contains("10"))
                    {
                        listBoxProperties.Items[9].Selected = true;
                        dayText = dayText + "Email pessoal; ";
                    }

                    if (ids.Contains("11"))
                    {
                        listBoxProperties.Items[10].Selected = true;
                        dayText = dayText + "Email empresa; ";
                    }

                    if (ids.Contains("12"))
                    {
                        listBoxProperties.Items[11].Selected = true;
                        dayText = dayText + "NIB; ";
                    }

                    if (ids.Contains("13"))
                    {
                        listBoxProperties.Items[12].Selected = true;
                        dayText = dayText + "Segurança Social; ";
                    }
                }

                // Assigned after the checks, so an empty Properties value or a missing list gives
                // an empty dropdown text.
                ASPxDropDownEditProperties.Text = dayText;
            }
        }
    }

    /// <summary>
    /// Runs on every request that passes the access check, including postbacks and callbacks, and
    /// before the first-load branch. Captions, tooltips, breadcrumb, active menu and button texts
    /// therefore follow the current culture on every request, and infoTemplates is rebuilt from the
    /// auxiliary template list each time.
    /// </summary>
    private void loadLanguageResources()
    {
        // Places the page under Settings and Alerts in both the breadcrumb and the menu highlight.
        UpdateBreadcrumbText(Resx.Settings, time.track.resources.Resources.Localization.Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Alerts;

        // The leading '*' is used on the name and type captions, the two fields ButtonAdd_Click
        // refuses to save without.
        ASPxLabelName.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
        ASPxCheckBoxEnable.Text = time.track.resources.Resources.Localization.Resx.ActiveM;

        ASPxLabelTime.Text = time.track.resources.Resources.Localization.Resx.TimeAlertWillBeSent;
        ASPxTimeEditTime.ToolTip = time.track.resources.Resources.Localization.Resx.TimeAlertWillBeSentInfo;

        ASPxLabel6.Text = time.track.resources.Resources.Localization.Resx.AlertsSendDate;
        ASPxDateEditDate.ToolTip = time.track.resources.Resources.Localization.Resx.AlertsSendDateInfo;

        ASPxLabel10.Text = time.track.resources.Resources.Localization.Resx.SendToSpecificEmail;
        ASPxTextBoxSpecificEmail.ToolTip = time.track.resources.Resources.Localization.Resx.SendToSpecificEmailInfo;

        ASPxCheckBoxSendEmployees.Text = time.track.resources.Resources.Localization.Resx.SendEmailToEmployeesAssociatedWithTheAlert;
        ASPxCheckBoxSendEmployeesSMS.Text = time.track.resources.Resources.Localization.Resx.SendSMSToEmployeesAssociatedWithAlert;
        ASPxLabel16.Text = time.track.resources.Resources.Localization.Resx.SubjectTemplateToSendEmployees;
        ASPxLabel4.Text = time.track.resources.Resources.Localization.Resx.BodyTemplateToSendEmployees;

        ASPxLabelType.Text = "*" + time.track.resources.Resources.Localization.Resx.AlertType;

        ASPxCheckBoxRepeat.Text = time.track.resources.Resources.Localization.Resx.RepeatAlertOnMoreThanOneDayOfTheWeek;
        ASPxLabelDaysToRepeat.Text = time.track.resources.Resources.Localization.Resx.DaysOfTheWeekTheAlertIsRepeated;
        ASPxLabelPropertiesCheck.Text = time.track.resources.Resources.Localization.Resx.AlertProperties;
        ASPxLabelPropertiesCheck.Text = time.track.resources.Resources.Localization.Resx.AlertProperties;

        ASPxLabel11.Text = time.track.resources.Resources.Localization.Resx.SendSMSToASpecificNumber;
        ASPxTextBoxSMS.ToolTip = time.track.resources.Resources.Localization.Resx.SendSMSToASpecificNumberInfo;

        ASPxCheckBoxSendToSuperior.Text = time.track.resources.Resources.Localization.Resx.SendEmailToTheSuperiorsOfTheEmployeesAssociatedWithTheAlert;
        ASPxCheckBoxSendToSuperiorSMS.Text = time.track.resources.Resources.Localization.Resx.SendSMSToTheSuperiorsOfTheEmployeesAssociatedWithTheAlert;
        ASPxLabel17.Text = time.track.resources.Resources.Localization.Resx.SubjectTemplateToSendSuperiors;
        ASPxLabel18.Text = time.track.resources.Resources.Localization.Resx.BodyTemplateToSendSuperiors;

        ASPxCheckBoxOneTimeMonth.Text = time.track.resources.Resources.Localization.Resx.SendAlertOnlyOnceAMonth;
        ASPxLabel9.Text = time.track.resources.Resources.Localization.Resx.DayOfMonthAlertWillBeSent;

        // This generic caption is replaced by a type-specific one whenever LoadScreen runs later
        // in the same request, either from BindDetails or from the type change handler.
        ASPxLabelProperties.Text = time.track.resources.Resources.Localization.Resx.AlertProperties;
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.Departments;

        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;

        ASPxCheckBoxAssociateWithNewEmployees.Text = Resx.AssociateWithNewEmployees;

        // Rebuilt on every request as "Name - Value" lines joined with <br/>, so it is HTML rather
        // than plain text.
        infoTemplates = "";
        foreach (var template in TimeTrackLogic.Logic.AuxiliarTables.AlertsEmailTemplates)
        {
            // The separator goes in only before the second and later entries. Example: templates A
            // with value x and B with value y give "A - x<br/>B - y", with no leading break.
            if (infoTemplates != "")
                infoTemplates += "<br/>";

            infoTemplates += template.Name + " - " + template.Value;
        }
    }
    /// <summary>
    /// Entry point for every request. The order is: access check, localized texts, then, on the
    /// first GET only, the audit entry, the create-or-update permission check, LoadInitialData, and
    /// either the default tree selection or BindDetails. Every exception here, including those from
    /// BindDetails, is logged and swallowed, so the page still renders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Access is checked before anything is rendered or bound.
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            // Data is loaded only on the first GET. Callbacks and postbacks rely on control state
            // and on the session list.
            if (!IsCallback && !IsPostBack)
            {
                // Recorded only on the first GET, so postbacks and callbacks from this page add no
                // audit entries.
                AddViewPageAudit("Alerts", "");

                // The absence of idAlerts means create mode. Create and update each require their
                // own function permission.
                var hasCreate = Request.QueryString["idAlerts"] == null;
                // The mode decides which function is required: Create when idAlerts is absent,
                // Update when it is present. ButtonAdd_Click repeats the same test, because
                // postbacks skip this block.
                if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAlertsCreate) && hasCreate)
                    || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAlertsUpdate) && !hasCreate))
                {
                    // The box is given the user's home url, and the return stops any data from
                    // being loaded for a user without the function.
                    ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // Runs in both modes, and before BindDetails, so the combo and the weekday list
                // exist when the stored values are applied.
                LoadInitialData();

                if (hasCreate)
                {
                    // A new alert starts with the current user's department and employee tree as
                    // its preselection.
                    SelectionTree.SetCustomSelection(TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesList);
                }
                else
                {
                    // A malformed id gets its own warning, separate from a well-formed id that
                    // matches no alert.
                    if (Guid.TryParse(Request.QueryString["idAlerts"], out Guid idAlert))
                    {
                        // Only a well-formed Guid reaches the database lookup. The null check
                        // below covers an id that matches no alert.
                        var alert = TimeTrackLogic.Logic.Database.GetAlertDto(idAlert);

                        if (alert == null)
                        {
                            ShowAlertBox(Resx.Alert + " " + Resx.NotFoundM, "Warning", "AlertList.aspx");
                            return;
                        }

                        // BindDetails sets the combo value itself and calls LoadScreen directly.
                        // ASPxComboBoxType_ValueChanged is not involved on this first load.
                        BindDetails(alert);
                    }
                    else
                    {
                        // The form stays as LoadInitialData left it, and only the warning box is
                        // added. This is the last step of the branch, so no return is needed.
                        ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "AlertList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Saves the form. The order is: permission check, required fields, build the AlertDto from the
    /// controls, encode Properties and pick a first LastProcess by type, add or update the alert,
    /// then create or sync the employee links. Each failed check shows a warning and returns before
    /// any database write. This handler has no try block, so its exceptions are not logged here.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // The mode is read from the query string again rather than from session or view state, so
        // a postback keeps the mode the page was opened with.
        var hasCreate = Request.QueryString["idAlerts"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAlertsCreate) && hasCreate)
            || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAlertsUpdate) && !hasCreate))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // CompareTo(string.Empty) == 0 holds only for an empty name, so a name made only of spaces
        // passes this check.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        // Without this check, turning the value into a Guid further down would throw on a null
        // value.
        if (ASPxComboBoxType.Value is null)
        {
            ShowAlertBox("Tem de escolher um tipo de alerta", "Warning");
            return;
        }

        // Only employee leaves of the tree count; a selected department alone does not satisfy the
        // check below.
        List<TreeDto> selectedEmployeeIds = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Employees);

        // The same list is used after the save as the set of employees to link. This check
        // therefore guarantees a new alert gets at least one link, and an edit never removes every
        // link.
        if (selectedEmployeeIds.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // idAlerts is used only on the edit path, so whatever GetGuid returns for a missing query
        // value goes unused in create mode.
        Guid idAlerts = SharedUtils.GetGuid(Request.QueryString["idAlerts"]);

        // On edit the stored alert is reloaded, so fields this form does not set keep their saved
        // values.
        AlertDto alertDto = hasCreate ? new AlertDto() : TimeTrackLogic.Logic.Database.GetAlertDto(idAlerts);
        // Texto.
        alertDto.Name = ASPxTextBoxName.Text;
        // The time is saved as the editor's display text. BindDetails joins that same string to
        // today's date and parses it with the current culture, so both sides depend on the same
        // text format.
        alertDto.Time = ASPxTimeEditTime.Text;
        alertDto.Date = ASPxDateEditDate.Date;

        // Checkbox.
        alertDto.Active = (ASPxCheckBoxEnable.Checked) ? 1 : 0;
        alertDto.Repeat = (ASPxCheckBoxRepeat.Checked) ? 1 : 0;
        // Reset before rebuilding, so clearing every day saves an empty string.
        alertDto.DaysToRepeat = string.Empty;

        DevExpress.Web.ASPxListBox listBoxDaysToRepeat = (DevExpress.Web.ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");

        if (listBoxDaysToRepeat != null)
        {
            // Each selected item's value is appended with a trailing ';', in SelectedItems order.
            // Two selected days therefore produce a string like the "2;6;" that BindDetails reads
            // back.
            foreach ( DevExpress.Web.ListEditItem day in listBoxDaysToRepeat.SelectedItems)
                alertDto.DaysToRepeat = alertDto.DaysToRepeat + day.Value.ToString() + ";";
        }

        alertDto.SendToSpecificEmail = ASPxTextBoxSpecificEmail.Text;
        // Send SMS
        alertDto.SendToSpecificSMS = ASPxTextBoxSMS.Text;
        alertDto.SendToEmployeesSMS = ASPxCheckBoxSendEmployeesSMS.Checked;
        alertDto.SendToSuperiorSMS = ASPxCheckBoxSendToSuperiorSMS.Checked;
        alertDto.AssociateWithNewEmployees = ASPxCheckBoxAssociateWithNewEmployees.Checked;
        alertDto.OnlySendIfEmployeeHasFingerPrint = ASPxCheckBoxonlySendIfEmployeeHasFingerPrint.Checked;
        alertDto.OnlySendOnScheduledTime = ASPxCheckBoxonlySendOnScheduledTime.Checked;
        alertDto.MergeEmailsIntoOne = ASPxCheckBoxmergeEmailsIntoOne.Checked;
        alertDto.SendToEmployees = ASPxCheckBoxSendEmployees.Checked;
        alertDto.EmployeesSubjectTemplate = ASPxTextBoxSubjectEmployee.Text;
        alertDto.EmployeesBodyTemplate = ASPxMemoBodyEmployee.Text;
        alertDto.SendToSuperior = ASPxCheckBoxSendToSuperior.Checked;
        alertDto.SuperiorSubjectTemplate = ASPxTextBoxSubjectSuperior.Text;
        alertDto.SuperiorBodyTemplate = ASPxMemoBodySuperior.Text;
        alertDto.OneTimePerMonth = ASPxCheckBoxOneTimeMonth.Checked;
        // A null spin value converts to 0.
        alertDto.DayOfMonth = Convert.ToInt32(ASPxSpinEditDay.Value);

        // Combos
        alertDto.IdAlertType = Guid.Parse(((object)ASPxComboBoxType.Value).ToString());

        string properties = "";
        // This is the LastProcess value given to newly linked employees: today at 04:00, then
        // shifted by alert type. Example: saving on 10 March at 15:20 gives 11 March 04:00 for the
        // daily types, 10 March 04:00 plus 100 years for the event-driven types, and the exact
        // save time for the immediate types.
        DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 0, 0);

        // The chain is tested in order, and each type appears in at most one branch. A type absent
        // from every branch keeps today at 04:00 as its start date and saves an empty Properties
        // value.
        if (alertDto.IdAlertType == Oids.idAlertsTypeApprovedRejectedInfo || alertDto.IdAlertType == Oids.idAlertsTypeEmployeesVacationsFaults || alertDto.IdAlertType == Oids.idAlertsTypeMarkVacations
            || alertDto.IdAlertType == Oids.idAlertsTypeApproveVacations || alertDto.IdAlertType == Oids.idAlertsTypeMarkAbsences || alertDto.IdAlertType == Oids.idAlertsTypeApproveAbences
            || alertDto.IdAlertType == Oids.idAlertsTypeMarkMoviments || alertDto.IdAlertType == Oids.idAlertsTypeApproveMoviments || alertDto.IdAlertType == Oids.idAlertsTypeProofOfLifeSuccess
            || alertDto.IdAlertType == Oids.idAlertsTypeVacationsExceeded || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesRequest || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesApproved
            || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesRejected || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesDeleted || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesRequest
            || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesApproved
            || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesRejected || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesDeleted
            || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesApprovedByEmployee || alertDto.IdAlertType == Oids.idAlertsTypeSchedulesChangesEmployeesRejectedByEmployee
            || alertDto.IdAlertType == Oids.idAlertsTypeUnmarkVacations || alertDto.IdAlertType == Oids.idAlertsTypeExpensesApprovedRejected || alertDto.IdAlertType == Oids.idAlertsTypeExpensesRequest)
        {
            // Event-driven types get a LastProcess a century ahead, so the new link never looks
            // due under a date comparison.
            date = date.AddYears(100);
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypeConsecutiveFaults || alertDto.IdAlertType == Oids.idAlertsTypeConsecutivesLates || alertDto.IdAlertType == Oids.idAlertsTypeDayExtraHours
            || alertDto.IdAlertType == Oids.idAlertsTypeLateLimite || alertDto.IdAlertType == Oids.idAlertsTypeMonthExtraHours || alertDto.IdAlertType == Oids.idAlertsTypeMonthFaults
            || alertDto.IdAlertType == Oids.idAlertsTypeYearExtraHours || alertDto.IdAlertType == Oids.idAlertsTypeYearFaults || alertDto.IdAlertType == Oids.idAlertsTypeReactivation 
            || alertDto.IdAlertType == Oids.idAlertsTypeMonthLate || alertDto.IdAlertType == Oids.idAlertsTypeMonthlyPayment || alertDto.IdAlertType == Oids.idAlertsTypeUntrainedDays ||alertDto.IdAlertType == Oids.idAlertsTypeHomeYears
            || alertDto.IdAlertType == Oids.idAlertsTypeMovementsTasksToBeApproved || alertDto.IdAlertType == Oids.idAlertsTypeProofOfLifeApproachingDate || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakYearLimit
            || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakDaysWithoutBreak || alertDto.IdAlertType == Oids.idAlertsTypeTravelBreakOutsideHomeArea)
        {
            // Threshold types start the next day at 04:00 and also store the spin value as their
            // single property.
            date = date.AddDays(1);
            // The spin must hold a value here, because calling ToString on a null Value throws
            // before the alert is saved. The string written here is what BindDetails later
            // converts with Convert.ToInt32.
            properties = ASPxSpinProperties.Value.ToString();
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypeMovimentFailure || alertDto.IdAlertType == Oids.idAlertsTypeAnnuity || alertDto.IdAlertType == Oids.idAlertsTypeBirthday
            || alertDto.IdAlertType == Oids.idAlertsTypeScheduleFailure || alertDto.IdAlertType == Oids.idAlertsTypeLate || alertDto.IdAlertType == Oids.idAlertsTypeWeekScheduleFailure
            || alertDto.IdAlertType == Oids.idAlertsTypeFixedScheduleFailure || alertDto.IdAlertType == Oids.idAlertsTypeMovimentMissing || alertDto.IdAlertType == Oids.idAlertsTypeProofOfLifeSuspended
            || alertDto.IdAlertType == Oids.idAlertsTypeEntryExitDependencies || alertDto.IdAlertType == Oids.idAlertsTypeNoMovementsUntilEntryTolerance)
        {
            // These daily types start the next day at 04:00 but store no property, so Properties
            // stays empty.
            date = date.AddDays(1);
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypePackageHoursAvailable || alertDto.IdAlertType == Oids.idAlertsTypeVisitorRegister || alertDto.IdAlertType == Oids.idAlertsTypeAccessOnUnauthorizedDoors
            || alertDto.IdAlertType == Oids.idAlertsTypeImmediateLate || alertDto.IdAlertType == Oids.idAlertsTypeImmediateWhenMovementsOutsideSchedule ||alertDto.IdAlertType == Oids.idAlertsTypeImmediateWhenMissingMovementsOnSchedule
            || alertDto.IdAlertType == Oids.idAlertsTypeImmediateMovimentFailure || alertDto.IdAlertType == Oids.idAlertsTypeTemperature
            || alertDto.IdAlertType == Oids.idAlertsTypeMovementsWithReasons || alertDto.IdAlertType == Oids.idAlertsTypeCountPeopleMinimunPeople || alertDto.IdAlertType == Oids.idAlertsTypeCountPeopleMaximunPeople)
        {
            // Immediate types start from the exact save time.
            date = DateTime.Now;
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypeNetworkFailure)
        {
            // Network failure starts from the save time, like the immediate types, but it also
            // stores the spin value as its property. LoadScreen defaults that value to 30.
            date = DateTime.Now;
            properties = ASPxSpinProperties.Value.ToString();
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypeDocumentsEnding)
        {
            date = DateTime.Now;
            // The format is "Days=<n>:Documents=<id>;<id>;". For example, 30 days with Contracts
            // and Exam selected gives "Days=30:Documents=1;4;". BindDetails splits this on ':' and
            // then on '=', so both sides must change together.
            properties = "Days=" + ASPxSpinProperties.Value.ToString() + ":Documents=";

            // The selected item values here are the ids 1 to 7 from the table LoadScreen binds for
            // this type, in the order they were added.
            DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");

            if (listBoxDaysToRepeat != null)
            {
                foreach (DevExpress.Web.ListEditItem day in listBoxProperties.SelectedItems)
                    properties = properties + day.Value.ToString() + ";";
            }
        }
        else if (alertDto.IdAlertType == Oids.idAlertsTypeReportsAvailaible || alertDto.IdAlertType == Oids.idAlertsTypeDocumentsNotFilled)
        {
            date = DateTime.Now;
            // Selected ids are joined with a trailing ';', for example "1;4;". BindDetails reads
            // them back by substring search.
            properties = "";

            // These two types share this branch because each stores only the bare ids of the
            // selected list items. BindDetails decodes them differently: by substring for reports,
            // and by splitting on ';' for documents not filled.
            DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");

            if (listBoxDaysToRepeat != null)
            {
                foreach (DevExpress.Web.ListEditItem day in listBoxProperties.SelectedItems)
                    properties = properties + day.Value.ToString() + ";";
            }
        }

        // Types not matched by any branch above save an empty Properties.
        alertDto.Properties = properties;

        // operação
        bool response;

        // The link rows below take IdAlerts from this same alertDto after the call. In create mode
        // they use whatever id the object carries once AddAlertDto has returned.
        if (hasCreate)
            response = TimeTrackLogic.Logic.Database.AddAlertDto(alertDto);
        else
            response = TimeTrackLogic.Logic.Database.UpdateAlertDto(alertDto);
        // feedback
        if (response)
        {
            // A new alert has no links yet, so every selected employee is linked. Each link uses
            // the same start date computed above.
            if (hasCreate)
            {
                foreach (TreeDto employee in selectedEmployeeIds)
                {
                    TimeTrackLogic.Logic.Database.AddEmployeeAlertDto(new EmployeeAlertDto { IdAlerts = alertDto.IdAlerts, IdEmployees = employee.Id,LastProcess= date });
                }

                // The return skips the shared message below, so create mode shows only the added
                // message and then goes to the list page.
                ShowAlertBox(Resx.AlertAddedSuccessfully, "Success", "AlertList.aspx");
                return;
            }
            else
            {

                // On edit the employee links are synced by difference rather than rebuilt, so rows
                // that stay selected keep their IdEmployeesAlerts and LastProcess. Example: stored
                // {A, B}, selected {B, C} gives toAdd = {C} and toRemove = {A}, and B is
                // untouched.
                var selectedIds = new HashSet<Guid>(selectedEmployeeIds.Select(x => x.Id));
                // The stored set is read again from the database, so another alert opened in
                // another tab, or an expired session, cannot change what gets deleted here.
                EmployeeAlertList = TimeTrackLogic.Logic.Database.GetEmployeeAlertListDtoByAlert(alertDto.IdAlerts);
                var existingIds = new HashSet<Guid>(EmployeeAlertList.Select(x => x.IdEmployees));

                List<TreeDto> toAdd = selectedEmployeeIds
                    .Where(x => !existingIds.Contains(x.Id))
                    .ToList();

                List<EmployeeAlertDto> toRemove = EmployeeAlertList
                    .Where(x => !selectedIds.Contains(x.IdEmployees))
                    .ToList();

                foreach (TreeDto employee in toAdd)
                {
                    // New links added during an edit get the start date computed for the alert's
                    // current type. Links that stay selected keep their earlier LastProcess, even
                    // if the type has changed.
                    TimeTrackLogic.Logic.Database.AddEmployeeAlertDto(new EmployeeAlertDto { IdAlerts = alertDto.IdAlerts, IdEmployees = employee.Id, LastProcess = date });
                }

                // Removed links are deleted by their own row id, not by employee.
                foreach (EmployeeAlertDto employee in toRemove)
                {
                    TimeTrackLogic.Logic.Database.DeleteEmployeeAlertDto(employee.IdEmployeesAlerts);
                }
            }
            // Reached only in edit mode, after the links have been synced, because the create
            // branch returns before this line.
            ShowAlertBox(Resx.AlertUpdatedSuccessfully, "Success", "AlertList.aspx");
        }
        else
        {
            // No links are written on failure, because the link code runs only when response is
            // true.
            if (hasCreate)
                ShowAlertBox(Resx.ErrorAddingAlert, "Error");
            else
                ShowAlertBox(Resx.ErrorUpdatingAlert, "Error");
        }
    }
    /// <summary>
    /// Leaves without saving. Nothing in session is cleared, and EmployeeAlertList is loaded fresh
    /// again the next time an alert is opened for editing.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertList.aspx");
    }
    /// <summary>
    /// As a change event it runs after Page_Load, so LoadScreen's type-specific captions replace
    /// the generic ones that loadLanguageResources set earlier in the same request.
    /// </summary>
    protected void ASPxComboBoxType_ValueChanged(object sender, EventArgs e)
    {
        LoadScreen();
    }
    /// <summary>
    /// Sets the default recipient flags and Portuguese subject and body texts for one alert type in
    /// the six template controls. LoadScreen calls it only in create mode, so an edited alert keeps
    /// its saved texts. Types are compared one by one down the if-chain, and only the first match
    /// is applied.
    /// </summary>
    void FillTemplates(Guid idAlertsType)
    {
        ASPxCheckBoxSendEmployees.Checked = false;
        ASPxTextBoxSubjectEmployee.Text = string.Empty;
        ASPxMemoBodyEmployee.Text = string.Empty;
        ASPxCheckBoxSendToSuperior.Checked = false;
        ASPxTextBoxSubjectSuperior.Text = string.Empty;
        ASPxMemoBodySuperior.Text = string.Empty;

        // Fields are cleared first, so switching type leaves no text from the previous type. Types
        // with an empty branch or no branch end with blank templates and both send boxes
        // unchecked.
        if (idAlertsType == Oids.idAlertsTypeApprovedRejectedInfo)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            // Placeholders such as %employeeName% are kept as literal text in the template.
            ASPxTextBoxSubjectEmployee.Text = "Férias, ausências ou movimentos %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que as suas férias, ausências ou movimentos foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMonthFaults)
        {
            // Threshold types fill both sides. The employee text addresses the person; the
            // superior text names them through %employeeName% and %employeeNumber%.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de faltas mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de faltas mensais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeLateLimite)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de atrasos mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de atrasos mensais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMonthExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de horas extra mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de horas extra mensais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeConsecutivesLates)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos consecutivos";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de atrasos consecutivos estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos consecutivos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de atrasos consecutivos estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypePackageHoursAvailable)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Bolsa de horas disponível";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o saldo de bolsa de horas já se encontra validado e disponível para consulta.";
        }

        else if (idAlertsType == Oids.idAlertsTypeDayExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra diárias";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de horas extra diárias estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra diárias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de horas extra diárias estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeYearExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra anuais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de horas extra anuais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra anuais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de horas extra anuais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeConsecutiveFaults)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas consecutivas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de faltas consecutivas estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas consecutivas";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de faltas consecutivas estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeReportsAvailaible)
        {
            // Reports go to superiors only, so the employee texts stay blank and the employee box
            // stays unchecked.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Relatório disponível";
            ASPxMemoBodySuperior.Text = "Segue em anexo o relatório dos seus funcionários.";
        }
        else if (idAlertsType == Oids.idAlertsTypeDocumentsEnding)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Documentos a terminar validade";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que tem documentos a terminar a validade em 30 dias.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com documentos a terminar a validade";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% tem documentos a terminar a validade em 30 dias.";
        }
        else if (idAlertsType == Oids.idAlertsTypeDocumentsNotFilled)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Documentos por preencher";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que tem documentos por preencher. Regulize a situação na sua ficha pessoal.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com documentos por preencher";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% tem documentos por preencher.";
        }
        else if (idAlertsType == Oids.idAlertsTypeEmployeesVacationsFaults)
        {
            // Request types address only the superior and put %occurrenceDate% in the body.
            // Employee-side texts stay empty.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de férias, ausências ou movimentos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de férias, ausências ou movimentos na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeYearFaults)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas anuais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de faltas anuais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas anuais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de faltas anuais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMovimentFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Marcação em falta";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que no dia de ontem teve marcações em falta. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMonthLate)
        {
            // MonthLate gets exactly the same subjects and bodies as LateLimite.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de atrasos mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu o limite de atrasos mensais estabelecido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMarkVacations)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de férias na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeApproveVacations)
        {
            // Approval types address only the employee and use %approvedDeleted% in both the
            // subject and the body.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Férias %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que as suas férias foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMarkAbsences)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de ausência";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de ausência na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeApproveAbences)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Ausências %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que as suas ausências foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMarkMoviments)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de movimentos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de movimentos na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeApproveMoviments)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Movimentos %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que os seus movimentos foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeReactivation)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeAnnuity)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeBirthday)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Parabéns!!";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nVimos por este meio desejar-lhe um feliz aniversário.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Aniversário do funcionário %employeeName%";
            ASPxMemoBodySuperior.Text = "Informamos que hoje é o aniversário do funcionário %employeeName%, com número %employeeNumber%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMonthlyPayment)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeUntrainedDays)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeScheduleFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de horas previstas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que no dia de ontem não cumpriu as horas prevista no horário. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypeLate)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atraso";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que no dia de ontem chegou atrasado. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypeWeekScheduleFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de horas previstas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que na semana anterior não cumpriu as horas prevista no horário. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypeHomeYears)
        {
            // Both subjects and both bodies state 10 years as literal text. Changing the spin
            // value that LoadScreen sets for this type does not change these texts.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Parabéns pelos seus 10 anos de serviço";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nVimos por este meio expressar o nosso reconhecimento e apreço pelos seus 10 anos de serviço.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu 10 anos de serviço";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% atingiu 10 anos de serviço na empresa.";
        }
        else if (idAlertsType == Oids.idAlertsTypeVisitorRegister)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeAccessOnUnauthorizedDoors)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeImmediateLate)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% encontra-se atrasado";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% se encontra atrasado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeNetworkFailure)
        {
            // Only the texts are filled for this type; the send-to-superior box stays unchecked.
            ASPxTextBoxSubjectSuperior.Text = "Terminal %deviceName% sem comunicação";
            ASPxMemoBodySuperior.Text = "Informamos que o Terminal %deviceName% está sem comunicação à 30 minutos.";
        }
        else if (idAlertsType == Oids.idAlertsTypeFixedScheduleFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de período fixo";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que no dia de ontem não cumpriu o período fixo estipulado. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypePortalWarnings)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeTemperature)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeMovementsWithReasons)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com marcação em dias com ausências ou férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez uma marcação de entrada de trabalho quando se encontrava com uma ausência ou férias marcadas.";
        }
        else if (idAlertsType == Oids.idAlertsTypeImmediateWhenMovementsOutsideSchedule)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez uma marcação fora do horário de trabalho";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez uma marcação fora do horário de trabalho definido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeImmediateWhenMissingMovementsOnSchedule)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% não realizou a sua marcação no horário de trabalho definido.";
        }

        else if (idAlertsType == Oids.idAlertsTypeInfoOfSchedule)
        {
        }

        else if (idAlertsType == Oids.idAlertsTypeUnmarkVacations)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de desmarcação de férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de desmarcação de férias na data %occurrenceDate%.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMovimentMissing)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% não realizou qualquer marcação ontem, tendo horário atribuído.";
        }
        else if (idAlertsType == Oids.idAlertsTypeMovementsTasksToBeApproved)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Tem movimentos por aprovar";
            ASPxMemoBodySuperior.Text = "Informamos que tem movimentos por aprovar à mais de 30 dias. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == Oids.idAlertsTypeImmediateMovimentFailure)
        {
            // This type, ImmediateWhenMissingMovementsOnSchedule and MovimentMissing all share the
            // same superior subject. This body matches the ImmediateWhenMissingMovementsOnSchedule
            // body word for word.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% não realizou a sua marcação no horário de trabalho definido.";
        }
        else if (idAlertsType == Oids.idAlertsTypeProofOfLifeApproachingDate)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida em 30 dias";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que tem de realizar a sua prova de vida nos próximos 30 dias.";
        }
        else if (idAlertsType == Oids.idAlertsTypeProofOfLifeSuspended)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida suspensa";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que a sua prova de vida foi suspensa por não a ter regularizado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeProofOfLifeSuccess)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida realizada com sucesso";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que a sua prova de vida foi realizada com sucesso.";
        }
        else if (idAlertsType == Oids.idAlertsTypeVacationsExceeded)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeTravelBreakYearLimit)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Limite de pausa de deslocação atingido";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que atingiu o limite de pausa de deslocação permitido para o ano atual.";
        }
        else if (idAlertsType == Oids.idAlertsTypeTravelBreakDaysWithoutBreak)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeTravelBreakOutsideHomeArea)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeCountPeopleMinimunPeople)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeCountPeopleMaximunPeople)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeNoMovementsUntilEntryTolerance)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou entrada de trabalho";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% não realizou a sua marcação de entrada de trabalho.";
        }
        else if (idAlertsType == Oids.idAlertsTypeEntryExitDependencies)
        {
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesRequest)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de troca de horário";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de troca de horário.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesApproved)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário aprovado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário foi aprovado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário foi rejeitado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesDeleted)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário eliminado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário foi eliminado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesRequest)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de troca de horário entre funcionários";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de troca de horário entre funcionários.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesApproved)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários aprovado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário entre funcionário foi aprovado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário entre funcionário foi rejeitado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesDeleted)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários eliminado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário entre funcionário foi eliminado.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesApprovedByEmployee)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários aceite";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário entre funcionário foi aceite pelo funcionário, terá agora de ser aprovado pela chefia.";
        }
        else if (idAlertsType == Oids.idAlertsTypeSchedulesChangesEmployeesRejectedByEmployee)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de troca de horário entre funcionário foi rejeitado pelo outro funcionário.";
        }
        else if (idAlertsType == Oids.idAlertsTypeExpensesRequest)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de despesa";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de despesa.";
        }
        else if (idAlertsType == Oids.idAlertsTypeExpensesApprovedRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Despesa %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,\n\nInformamos que o seu pedido de despesa foi %approvedDeleted% na data %occurrenceDate%.";
        }
    }
    /// <summary>
    /// Adapts the form to the selected type: default name, send-settings section, which property
    /// inputs are visible, their captions, ranges and default values, list items, and in create
    /// mode the default texts. Callers are the type combo's change handler and BindDetails. It
    /// always ends by unchecking Repeat and OneTimeMonth. Exceptions are logged and swallowed,
    /// which leaves the inputs as far as they got.
    /// </summary>
    void LoadScreen()
    {
        try
        {
            // With no type selected, nothing is shown or hidden and the property inputs keep their
            // earlier visibility. Only the two checkboxes at the end are reset.
            if (ASPxComboBoxType.Value != null)
            {
                // The value goes through its string form, so it parses the same whether the combo
                // holds a Guid or its text.
                Guid idAlertsType = Guid.Parse(((object)ASPxComboBoxType.Value).ToString());

                if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
                {
                    // A new alert takes the type's display text as its default name, but a name
                    // the user has typed is kept.
                    ASPxTextBoxName.Text = ASPxComboBoxType.Text;
                }

                // The extra send-settings section is shown only for these five types and hidden
                // for every other type.
                bool sendSettings = idAlertsType == Oids.idAlertsTypeDocumentsEnding || idAlertsType == Oids.idAlertsTypePackageHoursAvailable
                    || idAlertsType == Oids.idAlertsTypeReportsAvailaible || idAlertsType == Oids.idAlertsTypeDocumentsNotFilled || idAlertsType == Oids.idAlertsTypeInfoOfSchedule;

                sendSettingsSection.Visible = sendSettings;

                // All property inputs are hidden first. Each branch then shows only the inputs its
                // type uses, so a type with no branch shows none.
                ASPxLabelProperties.Visible = false;
                ASPxSpinProperties.Visible = false;
                ASPxLabelPropertiesCheck.Visible = false;
                ASPxDropDownEditProperties.Visible = false;

                // Default templates are applied only when creating an alert. When editing,
                // changing the type keeps the saved subjects and bodies.
                if (Request.QueryString["idAlerts"] == null)
                {
                    FillTemplates(idAlertsType);
                }

                // The spin-only types below show the spin and its caption and leave the checklist
                // hidden. The branches up to YearFaults all set MinValue and MaxValue to 0, while
                // the later ones set an explicit range of 0 to 9999.
                if (idAlertsType == Oids.idAlertsTypeMonthFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeMonthExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.QuantityOfExtraHours;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeLateLimite)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.LimitDelays;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeConsecutivesLates)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfDelays;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeDayExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfExtraHours;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeYearExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.QuantityOfExtraHours;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeConsecutiveFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeReportsAvailaible)
                {
                    // Reports use only the checklist and leave the spin hidden. This matches the
                    // save side, which writes just the selected ids for this type.
                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Reports;

                    DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");

                    if (listBoxProperties != null)
                    {
                        // Clearing first means switching between the list-based types shows only
                        // the current type's entries, never a mix.
                        listBoxProperties.Items.Clear();

                        // The id column is a string, so item values read back as "1", "2" and so
                        // on. That is the text concatenated into Properties on save.
                        DataTable data = new DataTable();
                        data.Columns.Add("id", typeof(string));
                        data.Columns.Add("name", typeof(string));

                        // Row order fixes each item's index: id n lands at index n minus 1.
                        // BindDetails assumes this when it selects Items[n-1] for a stored id n.
                        data.Rows.Add(1, Resx.ReportDailySummary);
                        data.Rows.Add(2, Resx.WeekReport);
                        data.Rows.Add(3, Resx.MonthResume);
                        data.Rows.Add(4, Resx.FaultsAndExceptionsReport);

                        listBoxProperties.DataSource = data;
                        listBoxProperties.ValueField = "id";
                        listBoxProperties.TextField = "name";
                        listBoxProperties.DataBind();
                    }
                }
                else if (idAlertsType == Oids.idAlertsTypeDocumentsEnding)
                {
                    // This is the only type that shows both the spin and the checklist. On save,
                    // both are encoded into the single "Days=...:Documents=..." string.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.DaysToExpire;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                    // Documents-ending defaults to 30 days, matching the "30 dias" wording in its
                    // default template.
                    ASPxSpinProperties.Value = 30;

                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Documents;

                    DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");

                    if (listBoxProperties != null)
                    {
                        listBoxProperties.Items.Clear();

                        DataTable data = new DataTable();
                        data.Columns.Add("id", typeof(string));
                        data.Columns.Add("name", typeof(string));
                        
                        // The same index rule applies here. BindDetails selects Items[0] to
                        // Items[6] for ids 1 to 7, using these resource names in this order.
                        data.Rows.Add(1, Resx.Contracts);
                        data.Rows.Add(2, Resx.Competencies);
                        data.Rows.Add(3, Resx.ProfessionalCategory);
                        data.Rows.Add(4, Resx.Exam);
                        data.Rows.Add(5, Resx.OperationalSkills);
                        data.Rows.Add(6, Resx.Documents);
                        data.Rows.Add(7, Resx.DocumentDelivered);

                        listBoxProperties.DataSource = data;
                        listBoxProperties.ValueField = "id";
                        listBoxProperties.TextField = "name";
                        listBoxProperties.DataBind();
                    }
                }
                else if (idAlertsType == Oids.idAlertsTypeDocumentsNotFilled)
                {
                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Documents;

                    DevExpress.Web.ASPxListBox listBoxProperties = (DevExpress.Web.ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");

                    if (listBoxProperties != null)
                    {
                        listBoxProperties.Items.Clear();

                        DataTable data = new DataTable();
                        data.Columns.Add("id", typeof(string));
                        data.Columns.Add("name", typeof(string));

                        // Thirteen fixed labels. The two-digit ids 10 to 13 are why BindDetails
                        // splits this type's Properties on ';' before matching.
                        data.Rows.Add(1, "NIF");
                        data.Rows.Add(2, "CC/BI");
                        data.Rows.Add(3, "Passaporte");
                        data.Rows.Add(4, "Morada");
                        data.Rows.Add(5, "Código-postal");
                        data.Rows.Add(6, "Telemovel pessoal");
                        data.Rows.Add(7, "Telemovel empresa");
                        data.Rows.Add(8, "Telefone pessoal");
                        data.Rows.Add(9, "Telefone empresa");
                        data.Rows.Add(10, "Email pessoal");
                        data.Rows.Add(11, "Email empresa");
                        data.Rows.Add(12, "NIB");
                        data.Rows.Add(13, "Segurança Social");
                        
                        listBoxProperties.DataSource = data;
                        listBoxProperties.ValueField = "id";
                        listBoxProperties.TextField = "name";
                        listBoxProperties.DataBind();
                    }
                }
                else if (idAlertsType == Oids.idAlertsTypeYearFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeMonthLate)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfDelays;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeReactivation)
                {
                    // Reactivation, MonthlyPayment and UntrainedDays use the generic Days caption
                    // and set no default, so the spin keeps whatever value it already held.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeMonthlyPayment)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeUntrainedDays)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == Oids.idAlertsTypeHomeYears)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    // From here on the captions are literal Portuguese text rather than resource
                    // strings, and each branch sets a range of 0 to 9999 and a default value.
                    ASPxLabelProperties.Text = "Número de anos de casa:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    // Default of 10 years, matching the default HomeYears template text.
                    ASPxSpinProperties.Value = 10;
                }
                else if (idAlertsType == Oids.idAlertsTypeNetworkFailure)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de minutos para considerar falha de comunicação:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    // 30 minutes, the same number the default superior body for this type states.
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == Oids.idAlertsTypeMovementsTasksToBeApproved)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias com movimentos por aprovar:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    // The default of 30 days matches the "30 dias" in this type's default superior
                    // body.
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == Oids.idAlertsTypeProofOfLifeApproachingDate)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias de antecedência:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    // The default of 30 days matches the "30 dias" in this type's default employee
                    // texts.
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == Oids.idAlertsTypeTravelBreakYearLimit)
                {
                    // The three travel-break types share the same caption, range and default of 30
                    // days, and each stores the spin value as its single property.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == Oids.idAlertsTypeTravelBreakDaysWithoutBreak)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == Oids.idAlertsTypeTravelBreakOutsideHomeArea)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
            }
            // Every type change clears the repeat and once-a-month options, so BindDetails sets
            // them only after calling LoadScreen.
            ASPxCheckBoxRepeat.Checked = false;
            ASPxCheckBoxOneTimeMonth.Checked = false;
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Handles a change of the Repeat checkbox. It switches the weekday dropdown and the date
    /// editor to opposite states, so only one kind of schedule input can be edited, and then
    /// refills the weekday list through LoadDays. Failures are logged and swallowed.
    /// </summary>
    protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Repeating by weekday and a single send date exclude each other.
            ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
            ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;

            // The weekday list is filled again on every toggle, the same way LoadInitialData fills
            // it on the first load.
            LoadDays();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Handles a change of the once-a-month checkbox. Every Enabled value here comes only from this
    /// checkbox, so unchecking it enables the four schedule inputs again together and disables the
    /// day-of-month spin. The weekday list is then refilled, and failures are logged and swallowed.
    /// </summary>
    protected void ASPxCheckBoxOneTimeMonth_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Once-a-month mode disables every other schedule input and enables only the
            // day-of-month spin.
            ASPxCheckBoxRepeat.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            ASPxDropDownEditDaysToRepeat.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            // The time editor is disabled too in this mode, yet on save Time is still read from
            // the editor's text.
            ASPxTimeEditTime.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            ASPxDateEditDate.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;

            ASPxSpinEditDay.Enabled = ASPxCheckBoxOneTimeMonth.Checked;

            LoadDays();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
    protected void listBoxDaysToRepeat_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Reset and rebuilt as HTML by loadLanguageResources on each request that passes the access
    /// check, so it stays empty when ValidateUserAccess fails.
    /// </summary>
    public string infoTemplates = "";
}
