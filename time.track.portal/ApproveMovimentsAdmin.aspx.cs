/*
 * Lists employee clock movements waiting for approval, for the employees picked in a selection
 * tree, and lets an administrator approve or reject them one row at a time or in bulk from the
 * grid selection. The rows live in dtApproveMovimentsAdmin, which Page_Load clears on a first
 * visit and rebinds on every request. loadGrid rebuilds that table and adds computed columns for
 * level-based approval state, approver names and zone names. ASPxGridView1_HtmlRowPrepared reads
 * those columns to pick each row's icon and buttons. Every approve or reject path checks day
 * locks, writes a four-language audit, updates the movement, may recalculate the day, updates
 * tracking requests, sends two alerts and then calls loadGrid again.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using DevExpress.Web;
using log4net;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using static time.track.logic.Oids;
using Shared = time.track.logic.Shared;

public partial class ApproveMovimentsAdmin : BasePageExtended
{
    /// <summary>
    /// Localized confirmation texts, filled on every request by loadLanguageResources.
    /// </summary>
    public string delete;
    public string yes;
    public string no;
    /// <summary>
    /// Controls declared in the page markup and bound to these fields by ASP.NET.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
    protected global::DevExpress.Web.ASPxButton ASPxButton2;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::GenericExport btnExport;
    protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
    /// <summary>
    /// Empty until loadLanguageResources sets it to the localized question for bulk approval.
    /// </summary>
    protected string questionApprove
        = "";

    /// <summary>
    /// Empty until loadLanguageResources sets it to the localized question for bulk deletion.
    /// </summary>
    protected string questionDelete
        = "";

    /// <summary>
    /// Holds this literal only until loadLanguageResources overwrites it with Resx.Movements.
    /// </summary>
    protected string textMoviments = "Movimentos";

    private void Page_Load(object sender, EventArgs e)
    {
        // When access is denied, the load ends here, so no texts are set and the grid is not
        // bound.
        if (!ValidateUserAccess(idFunctionstimetrackPortalApproveMovimentsAdmin)) return;

        // Runs on every request, postbacks included, so the fields that hold questions and texts
        // are set again before each render.
        loadLanguageResources();

        // Only a plain first GET records a page-view audit and drops any table left from an
        // earlier visit, so the grid starts empty until a consult.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveMovementsAdministrator", "");
            dtApproveMovimentsAdmin = null;
        }

        // The grid is rebound on every request, callbacks included, so that the key field and row
        // templates exist when event handlers later read the selected keys or template controls.
        ASPxGridView1.KeyFieldName = "idMoviments";
        ASPxGridView1.DataSource = dtApproveMovimentsAdmin;
        ASPxGridView1.DataBind();
    }


    #region load language resources

    /// <summary>
    /// Loads the language resources.
    /// </summary>
    private void loadLanguageResources()
    {
        // Sets the breadcrumb, the active menu entries and the grid's localized texts before the
        // page's own labels.
        UpdateBreadcrumbText(Resx.Time, Resx.ApproveMovementsAdministrator);
        SetActiveMenuItems("ParentTime", "ApproveMovementsAdministrator");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.ApproveMovementsAdministrator;
        // labels
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        // buttons
        ASPxButton2.Text = Resx.Consult;
        textMoviments = Resx.Movements;

        // Bulk buttons and their confirmation questions take the same language as the rest of the
        // page.
        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
        questionApprove = Resx.WantApproveSelectedRecords;
        questionDelete = Resx.WantDeleteSelectedRecords;
        delete = Resx.YouWillFailTheMovimentIntendsToContinue;

        yes = Resx.Confirm;
        no = Resx.Cancel;
    }

    #endregion

    /// <summary>
    /// Runs once per rendered grid row and decides which status icon and which approve and reject
    /// buttons show, using the flags that loadGrid computed.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // The template controls are looked up before the row-type check below. On rows with no
        // such template the lookups give null, and those rows return before any of them is used.
        ASPxGridView gridView = sender as ASPxGridView;
        ImageButton ButtonAprovar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonAprovar");
        ImageButton ButtonRecusar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonRecusar");
        Image imageNotApproved = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
        Image imageApproved = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
        Image imageAlreadyApproved = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageAlreadyApproved");

        // Only data rows are styled, and only while the logged-in employee's details are loaded,
        // because the role and identity checks further down need them.
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

        // alreadyApproved means loadGrid found the movement locked for this user by the level
        // rules. Such a row shows only the already-approved icon and no action buttons.
        if (Convert.ToBoolean(e.GetValue("alreadyApproved")))
        {
            imageAlreadyApproved.Visible = true;
            imageNotApproved.Visible = false;
            imageApproved.Visible = false;
            ButtonAprovar.Visible = false;
            ButtonRecusar.Visible = false;
            return;
        }

        // approved comes from the movement query. alreadyApprovedByLower is set by loadGrid when
        // some approver has already acted at a lower level.
        var alreadyApprovedByLower = Convert.ToBoolean(e.GetValue("alreadyApprovedByLower"));
        var approved = Convert.ToBoolean(e.GetValue("approved"));

        // Exactly one icon is left visible. Approved gives imageApproved, partly approved gives
        // imageAlreadyApproved, and otherwise imageNotApproved shows. For example approved=false
        // and alreadyApprovedByLower=true hides the approved and not-approved images.
        if (approved)
        {
            imageNotApproved.Visible = false;
            imageAlreadyApproved.Visible = false;
        }
        else if (alreadyApprovedByLower)
        {
            imageApproved.Visible = false;
            imageNotApproved.Visible = false;
        }
        else
        {
            imageApproved.Visible = false;
            imageAlreadyApproved.Visible = false;
        }

        // Rows whose template has no approve or reject buttons stop after the icon choice.
        if (ButtonAprovar is null || ButtonRecusar is null) return;

        // A browser confirm runs before the approve postback. Cancelling it returns false, so no
        // postback happens.
        ButtonAprovar.Attributes.Add("onclick", "return confirm('" + Resx.YouWillApproveTheMovimentIntendsToContinue + "');");

        // A movement that is already approved offers neither approve nor reject.
        if (approved)
        {
            ButtonAprovar.Visible = false;
            ButtonRecusar.Visible = false;
        }

        var employee = e.GetValue("idEmployee").ToString();

        // A read-only role loses only the approve button; the reject button stays visible.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            ButtonAprovar.Visible = false;
            return;
        }

        // Without automatic approval, a user cannot approve their own movements. Only the approve
        // button is hidden, so rejecting one's own movement stays possible.
        if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == employee)
            {
                ButtonAprovar.Visible = false;
            }
        }
    }
    protected void ASPxComboBoxEmployee_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    protected void ImageButtonDelete_Click(object sender, ImageClickEventArgs e)
    {
    }

    protected void ImageButtonEdit_Click(object sender, ImageClickEventArgs e)
    {
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Approves the single movement named in the row button's CommandArgument and then reloads the
    /// grid. Any failure outside the inner try is only logged.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {
            // The argument is expected as id of movement;id of employee;name;date, separated by
            // ';'.
            var dados = e.CommandArgument.ToString().Split(';');

            // If the first two parts are missing, the indexing throws into the outer catch and
            // nothing is changed.
            var idMoviments = dados[0];
            var idEmployees = dados[1];
            // The date defaults to now. If part 2 or 3 is missing or the date won't convert, the
            // inner catch logs it and approval goes on with this default, skipping the lock check
            // and the audit.
            var date = DateTime.Now;

            try
            {
                var nameEmployee = dados[2];
                date = Convert.ToDateTime(dados[3]);

                // && binds tighter than ||. The check stops on a day locked for everyone, or on a
                // day locked to employees when the approver is approving their own movement. The
                // return leaves the whole method, so nothing is updated.
                if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployees), date) || idEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployees), date))
                {
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // save log
                var logPtText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "PT"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logEnText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "EN"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logFrText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "FR"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logEsText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "ES"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                // The audit stores the same message in four languages, under the id of the acting
                // user.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", logPtText, logEnText, logFrText, logEsText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }



            // The approval is written first so that the recalculation, the tracking check and the
            // alerts all see the approved state.
            TimeTrackLogic.Logic.DbMethods.updateMovimentApprovedAdmin(idMoviments, true);

            // Recalculation covers only the movement's own day, since start and end are both date.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(null, idEmployees, date, date);
            }

            // The flag pair true,false marks this as an approval; the reject paths pass
            // false,true.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployees, true, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

            // Two alerts go out with identical arguments except the alert type. Each links to the
            // employee's movements page for that day, built from the portal URL.
            TimeTrackLogic.Logic.Core.needToSendAlert(
                idEmployees,
                Oids.idAlertsTypeApprovedRejectedInfo.ToString(),
                date,
                "",
                "",
                "",
                "",
                "",
                idMoviments,
                Resx.Approved,
                "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                "",
                TimeTrackLogic.PortalUrl,
                Resx.Movement
            );

            TimeTrackLogic.Logic.Core.needToSendAlert(
                idEmployees,
                Oids.idAlertsTypeApproveMoviments.ToString(),
                date,
                "",
                "",
                "",
                "",
                "",
                idMoviments,
                Resx.Approved,
                "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                "",
                TimeTrackLogic.PortalUrl,
                Resx.Movement
            );

            // Reloads from the database so the row's new state and icons show up.
            loadGrid();
        }
        catch (Exception ex) { time.track.utils.Shared.Log.Error("Error aprove moviments", ex); }
    }
    /// <summary>
    /// Rejects one movement from its row button. It mirrors ButtonAprovar_Command, with the same
    /// argument format, lock check and date fallback, but marks the movement ignored instead of
    /// approved.
    /// </summary>
    protected void ButtonRecusar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {
            var dados = e.CommandArgument.ToString().Split(';');
            var idMoviments = dados[0];
            var idEmployees = dados[1];
            var date = DateTime.Now;

            try
            {
                var nameEmployee = dados[2];
                date = Convert.ToDateTime(dados[3]);

                if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployees), date) || idEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployees), date))
                {
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // save log
                var logPtText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "PT"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logEnText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "EN"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logFrText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "FR"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                var logEsText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "ES"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", logPtText, logEnText, logFrText, logEsText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }

            // A result of zero or more counts as success. Only then does the follow-up run, and it
            // is given the current grid table.
            if (TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMoviments, true) >= 0)
            {
                TimeTrackLogic.Logic.Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(idEmployees, idMoviments, dtApproveMovimentsAdmin);
            }

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(null, idEmployees, date, date);
            }

            // The flag pair false,true marks this tracking update as a rejection.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployees, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

            TimeTrackLogic.Logic.Core.needToSendAlert(
                idEmployees,
                Oids.idAlertsTypeApprovedRejectedInfo.ToString(),
                date,
                "",
                "",
                "",
                "",
                "",
                idMoviments,
                Resx.Disapproved,
                "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                "",
                TimeTrackLogic.PortalUrl,
                Resx.Movement
            );

            TimeTrackLogic.Logic.Core.needToSendAlert(
                idEmployees,
                Oids.idAlertsTypeApproveMoviments.ToString(),
                date,
                "",
                "",
                "",
                "",
                "",
                idMoviments,
                Resx.Disapproved,
                "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                "",
                TimeTrackLogic.PortalUrl,
                Resx.Movement
            );


            // The grid is rebuilt so the rejected row drops out or changes state.
            loadGrid();
        }
        catch (Exception ex) { time.track.utils.Shared.Log.Error("Error refuse moviments", ex); }
    }

    /// <summary>
    /// Consult button: records an audit naming the selected tree text, then builds the grid for the
    /// current selection.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        var logPtText = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("ApproveMovements", "PT"), SelectionTree.DdNodes.Text);
        var logEnText = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("ApproveMovements", "EN"), SelectionTree.DdNodes.Text);
        var logFrText = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("ApproveMovements", "FR"), SelectionTree.DdNodes.Text);
        var logEsText = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("ApproveMovements", "ES"), SelectionTree.DdNodes.Text);
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logPtText, logEnText, logFrText, logEsText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        loadGrid();
    }

    /// <summary>
    /// Rebuilds dtApproveMovimentsAdmin for the employees selected in the tree, computes the extra
    /// columns, resolves zones and rebinds the grid. Most errors are logged, and the rebind at the
    /// end still runs.
    /// </summary>
    private void loadGrid()
    {
        // Only the rows are cleared; columns added by earlier calls stay. The empty table makes
        // the first employee with data below replace it with a fresh copy.
        dtApproveMovimentsAdmin?.Rows.Clear();
        try
        {
            // With nothing selected, the method returns before the rebind at the end. The rows
            // were already cleared above.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (EmployeeReportDto employee in SelectionTree.GetSelectedNodesReport())
            {
                // The fixed wide date range makes the query return pending movements whatever
                // their date.
                var dt = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsFromintervalToApproveAdmin(employee.IdEmployees.ToString(), new DateTime(2000, 1, 1, 0, 0, 0), new DateTime(2100, 1, 1, 0, 0, 0));

                if (dt != null && dt.Rows.Count != 0)
                {
                    // The first non-empty result is copied whole, which sets the columns. Later
                    // employees' rows are imported into that schema. For example, employees A (2
                    // rows) and B (3 rows) give a 5-row table.
                    if (dtApproveMovimentsAdmin == null || dtApproveMovimentsAdmin.Rows.Count == 0)
                    {
                        dtApproveMovimentsAdmin = dt.Copy();
                    }
                    else
                    {
                        foreach (DataRow line in dt.Rows)
                        {
                            dtApproveMovimentsAdmin.ImportRow(line);
                        }
                    }
                }
            }

            // The table is null only if no employee has returned data since the first visit. A
            // table built earlier stays non-null and empty here and reaches the row-count check at
            // the end.
            if (dtApproveMovimentsAdmin == null)
            {
                ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
                return;
            }

            // Adding a column with a DefaultValue fills the existing rows with that default. So
            // every row starts with false, false and an empty name list.
            if (!dtApproveMovimentsAdmin.Columns.Contains("alreadyApproved"))
            {
                DataColumn newColumn = new DataColumn("alreadyApproved", typeof(bool)) { DefaultValue = false };
                dtApproveMovimentsAdmin.Columns.Add(newColumn);
            }

            if (!dtApproveMovimentsAdmin.Columns.Contains("alreadyApprovedByLower"))
            {
                DataColumn newColumn = new DataColumn("alreadyApprovedByLower", typeof(bool)) { DefaultValue = false };
                dtApproveMovimentsAdmin.Columns.Add(newColumn);
            }

            if (!dtApproveMovimentsAdmin.Columns.Contains("nameApprovals"))
            {
                DataColumn newColumn = new DataColumn("nameApprovals", typeof(string)) { DefaultValue = "" };
                dtApproveMovimentsAdmin.Columns.Add(newColumn);
            }

            // Errors in the level rules show an info alert and are logged. Zone resolution and the
            // rebind still run afterwards.
            try
            {
                // Level rules apply only when both approval-by-levels parameters are on and the
                // role is not read-only. Otherwise no row is marked alreadyApproved.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsMoviments && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    // Works out, for each pending row, whether the current user may act now.
                    // possiblePass=true ends up marking the row as locked for them.
                    var unapprovedRows = dtApproveMovimentsAdmin.Select("approved = 'False' ");

                    if (unapprovedRows != null && unapprovedRows.Length > 0)
                    {
                        // The current employee's descendants, each with a level column that gives
                        // the hierarchy distance used below.
                        var dtEmployeesDescendents = TimeTrackLogic.Logic.DbMethods.GetEmployeeDescendants(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());


                        foreach (var move in unapprovedRows)
                        {
                            var possiblePass = true;
                            // The first approval row gives the level reached so far. Its createdAt
                            // replaces the movement date as the start for escalation timing.
                            var dtApprovals = TimeTrackLogic.Logic.DbMethods.GetApprovalsById(move["idMoviments"].ToString());
                            var dateApprove = Convert.ToDateTime(move["date"]);
                            var levelOfApproval = 0;
                            if (dtApprovals != null && dtApprovals.Rows.Count > 0)
                            {
                                levelOfApproval = Convert.ToInt32(dtApprovals.Rows[0]["levelOfApproval"]);
                                dateApprove = Convert.ToDateTime(dtApprovals.Rows[0]["createdAt"]);

                                // When someone has already approved at some level, the row is
                                // flagged and the approvers' names are collected.
                                if (dtApprovals.Rows[0]["idEmployeesWhoApproved"].ToString() != "")
                                {
                                    move["alreadyApprovedByLower"] = true;

                                    foreach (DataRow itemRow in dtApprovals.Rows)
                                    {
                                        // Approver ids are ';'-separated. Empty pieces, such as
                                        // the one after a trailing separator, are skipped. A
                                        // malformed id makes Guid.Parse throw into the catch
                                        // below.
                                        var approveUsers = itemRow["idEmployeesWhoApproved"].ToString().Split(';');

                                        for (var i = 0; i < approveUsers.Length; i++)
                                        {
                                            var id = approveUsers[i];

                                            if (string.IsNullOrEmpty(id)) continue;

                                            var user = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                            if (user != null)
                                            {
                                                var nameEmployee = user.Name;
                                                // Names are shortened to first and last word, so
                                                // "first middle last" becomes "first last". One-word
                                                // names are kept whole.
                                                var splitNameEmployee = nameEmployee.Split(' ');
                                                if (splitNameEmployee.Length > 1)
                                                {
                                                    // The first name is written without a separator and
                                                    // later ones are prefixed with "; ", giving "a b; c
                                                    // d".
                                                    move["nameApprovals"] += (move["nameApprovals"].ToString() == "" ? (splitNameEmployee[0] + " " + splitNameEmployee[splitNameEmployee.Length - 1]) : ("; " + splitNameEmployee[0] + " " + splitNameEmployee[splitNameEmployee.Length - 1]));
                                                }
                                                else
                                                {
                                                    move["nameApprovals"] += (move["nameApprovals"].ToString() == "" ? (nameEmployee) : ("; " + nameEmployee));
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // level stays 0 when the row's employee is not among the current
                            // user's descendants.
                            var level = 0;
                            if (dtEmployeesDescendents != null)
                            {
                                foreach (DataRow rowEmployee in dtEmployeesDescendents.Rows)
                                {
                                    if (rowEmployee["idEmployees"].ToString() == move["idEmployees"].ToString())
                                    {
                                        level = Convert.ToInt32(rowEmployee["level"]);
                                        break;
                                    }
                                }
                            }

                            // The user may act when their level is exactly one above the level
                            // reached. For example levelOfApproval 1 and level 2 clears
                            // possiblePass. Levels at or below the reached level stay locked.
                            if (level > levelOfApproval)
                            {
                                if (level == levelOfApproval + 1)
                                {
                                    possiblePass = false;
                                }
                                else if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp && TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel > 0)
                                {
                                    // Whole days since the last approval, or since the movement
                                    // date when there is none.
                                    var days = (int)(DateTime.Now - dateApprove).TotalDays;

                                    // Each full step of NumberDaysRaiseApprovalLevel beyond the
                                    // first raises the reached level by one. With 15 days and a
                                    // step of 10 there is one raise, so level 3 against reached
                                    // level 1 unlocks. With exactly 10 days the loop never runs.
                                    for (var i = days; i > TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel; i = i - TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel)
                                    {
                                        levelOfApproval++;
                                        if (level == levelOfApproval + 1)
                                        {
                                            possiblePass = false;
                                            break;
                                        }
                                    }
                                }
                            }

                            // An admin who is not in the employee's hierarchy (level 0) may act
                            // when nobody has approved yet. Without this, level 0 against level 0
                            // would stay locked.
                            if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && possiblePass)
                            {
                                if (level == 0 && move["nameApprovals"].ToString() == "")
                                {
                                    possiblePass = false;
                                }
                            }

                            if (possiblePass)
                            {
                                move["alreadyApproved"] = true;
                            }
                        }
                    }

                    // This pass only builds approver names for approved rows. Here each name is
                    // followed by "; ", as in "a b; c; ".
                    unapprovedRows = dtApproveMovimentsAdmin.Select("approved = 'True' ");
                    if (unapprovedRows != null && unapprovedRows.Length > 0)
                    {
                        foreach (var move in unapprovedRows)
                        {
                            var dtApprovals = TimeTrackLogic.Logic.DbMethods.GetApprovalsById(move["idMoviments"].ToString());
                            if (dtApprovals != null && dtApprovals.Rows.Count > 0)
                            {
                                foreach (DataRow itemRow in dtApprovals.Rows)
                                {
                                    var approveUsers = itemRow["idEmployeesWhoApproved"].ToString().Split(';');
                                    for (var i = 0; i < approveUsers.Length; i++)
                                    {
                                        var id = approveUsers[i];

                                        if (string.IsNullOrEmpty(id)) continue;

                                        var user = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                        if (user != null)
                                        {
                                            var nameEmployee = user.Name;
                                            var splitNameEmployee = nameEmployee.Split(' ');
                                            if (splitNameEmployee.Length > 1)
                                            {
                                                move["nameApprovals"] += splitNameEmployee[0] + " " + splitNameEmployee[splitNameEmployee.Length - 1] + "; ";
                                            }
                                            else
                                            {
                                                move["nameApprovals"] += nameEmployee + "; ";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
                time.track.utils.Shared.Log.Error("", ex);
            }

            // Resolves a readable zone name for every row. Rows with coordinates but no stored
            // zone have their computed zone written back to the database.
            var zones = TimeTrackLogic.Logic.DbMethods.GetZones();

            if (!dtApproveMovimentsAdmin.Columns.Contains("zone"))
            {
                dtApproveMovimentsAdmin.Columns.Add("zone", typeof(string));
            }
            var queriesUpdateMoviments = "";
            // Nothing is resolved when no zones exist, so the zone column stays empty.
            for (var i = 0; i < dtApproveMovimentsAdmin.Rows.Count; i++)
            {
                if (zones != null && zones.Rows.Count > 0)
                {
                    var idZone = dtApproveMovimentsAdmin.Rows[i]["idZones"].ToString();
                    var latitude = dtApproveMovimentsAdmin.Rows[i]["latitude"].ToString();
                    var longitude = dtApproveMovimentsAdmin.Rows[i]["longitude"].ToString();

                    // A stored zone id is only looked up by name. Coordinates are used only when
                    // no id is stored and both values are present and not "0".
                    if (!string.IsNullOrEmpty(idZone))
                    {
                        DataRow[] foundZone = zones.Select("idZones = '" + idZone + "'");
                        if (foundZone != null && foundZone.Length > 0)
                        {
                            dtApproveMovimentsAdmin.Rows[i]["zone"] = foundZone[0]["name"].ToString();
                        }
                    }
                    else if (!string.IsNullOrEmpty(latitude) && !string.IsNullOrEmpty(longitude) && latitude != "0" && longitude != "0")
                    {
                        // The matching zone comes back as a string. When it parses as a Guid and
                        // exists in the zone list, it is shown and queued for saving.
                        var checkIdZone = TimeTrackLogic.Logic.Core.CheckActualEmployeeZone(dtApproveMovimentsAdmin.Rows[i]["idEmployees"].ToString(), latitude, longitude, false);
                        // The UPDATEs are queued only for movement ids that parse as Guids. The
                        // values written into the SQL text are the parsed Guid values.
                        var isValidMoviment = Guid.TryParse(dtApproveMovimentsAdmin.Rows[i]["idMoviments"].ToString(), out var idMovimentZone);
                        if (Guid.TryParse(checkIdZone, out var idZoneFound))
                        {
                            DataRow[] foundZone = zones.Select("idZones = '" + idZoneFound + "'");
                            if (foundZone != null && foundZone.Length > 0)
                            {
                                dtApproveMovimentsAdmin.Rows[i]["zone"] = foundZone[0]["name"].ToString();
                                if (isValidMoviment)
                                {
                                    queriesUpdateMoviments += $"UPDATE Moviments SET idZones = '{idZoneFound}' WHERE idMoviments = '{idMovimentZone}'; ";
                                }
                            }
                        }
                        else if (isValidMoviment)
                        {
                            // When no zone matched, the movement's idZones is set to this constant
                            // id.
                            queriesUpdateMoviments += $"UPDATE Moviments SET idZones = '{"00000000-0000-0000-0000-000000000000"}' WHERE idMoviments = '{idMovimentZone}'; ";
                        }
                    }
                }
            }
            // All queued updates run in one call after the loop, and only if there is at least
            // one.
            if (queriesUpdateMoviments != "")
            {
                TimeTrackLogic.Logic.DbMethods.ExecuteQueries(queriesUpdateMoviments);
            }

            // A table that exists but has no rows after the rebuild gets the no-data message.
            if (dtApproveMovimentsAdmin.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
            }
        }
        catch (Exception ex) { time.track.utils.Shared.Log.Error("GetTable erro:" + ex); }

        // This runs after the try, so the grid shows whatever the table holds even when the
        // rebuild failed partway.
        ASPxGridView1.DataSource = dtApproveMovimentsAdmin;
        ASPxGridView1.KeyFieldName = "idMoviments";
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Approves every movement selected in the grid and reloads once at the end. Skipped or locked
    /// rows don't stop the rest.
    /// </summary>
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // The selected keys are read from the grid. This relies on Page_Load having bound the
            // grid to the same table earlier in the request.
            var lstIdMoviments = ASPxGridView1.GetSelectedFieldValues(new string[] { "idMoviments" });
            if (lstIdMoviments.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }


            foreach (var item in lstIdMoviments)
            {
                // Each selected id is matched back to its table row to get the employee, date and
                // flags. Ids no longer in the table are ignored.
                DataRow[] foundSelectedMovWithIdMovs = dtApproveMovimentsAdmin.Select(string.Format("idMoviments = '{0}'", item.ToString()));
                if (foundSelectedMovWithIdMovs.Length > 0)
                {
                    var idMoviments = item.ToString();
                    var idEmployees = foundSelectedMovWithIdMovs[0]["idEmployee"].ToString();
                    var date = Convert.ToDateTime(foundSelectedMovWithIdMovs[0]["date"]);

                    // Rows that are read-only for this role or locked by the level rules are
                    // skipped, as their approve button is hidden in the grid.
                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        continue;
                    }

                    if (Convert.ToBoolean(foundSelectedMovWithIdMovs[0]["alreadyApproved"]))
                    {
                        continue;
                    }

                    // Same own-movement rule as the row button: without automatic approval, one's
                    // own movements are skipped.
                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
                    {
                        if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == idEmployees)
                        {
                            continue;
                        }
                    }

                    // A locked day skips only this movement. The alert may be raised once per
                    // locked movement.
                    if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployees), date) || idEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployees), date))
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }


                    // The audit sits in its own try so a logging failure does not block the
                    // approval.
                    try
                    {
                        // save log
                        var nameEmployee = foundSelectedMovWithIdMovs[0]["name"].ToString();

                        var logPtText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "PT"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logEnText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "EN"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logFrText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "FR"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logEsText = string.Format(Shared.Rm_GetString("ApprovedMovementForEmployee0WithDate1", "ES"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", logPtText, logEnText, logFrText, logEsText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    }
                    catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }



                    // Same update, recalculation, tracking and two alerts as the single-row
                    // approval.
                    TimeTrackLogic.Logic.DbMethods.updateMovimentApprovedAdmin(idMoviments, true);

                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(null, idEmployees, date, date);
                    }

                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployees, true, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                    TimeTrackLogic.Logic.Core.needToSendAlert(
                        idEmployees,
                        Oids.idAlertsTypeApprovedRejectedInfo.ToString(),
                        date,
                        "",
                        "",
                        "",
                        "",
                        "",
                        idMoviments,
                        Resx.Approved,
                        "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                        "",
                        TimeTrackLogic.PortalUrl,
                        Resx.Movement
                    );

                    TimeTrackLogic.Logic.Core.needToSendAlert(
                        idEmployees,
                        Oids.idAlertsTypeApproveMoviments.ToString(),
                        date,
                        "",
                        "",
                        "",
                        "",
                        "",
                        idMoviments,
                        Resx.Approved,
                        "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                        "",
                        TimeTrackLogic.PortalUrl,
                        Resx.Movement
                    );

                }
            }

            // A single reload after all updates refreshes the grid state.
            loadGrid();
        }
        catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }
    }

    /// <summary>
    /// Rejects every selected movement. It checks only day locks, not the role or level flags used
    /// for bulk approval.
    /// </summary>
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            var lstIdMoviments = ASPxGridView1.GetSelectedFieldValues(new string[] { "idMoviments" });
            if (lstIdMoviments.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (var item in lstIdMoviments)
            {
                // Each selected key is looked up in the current table. Ids without a row are
                // ignored.
                DataRow[] foundSelectedMovWithIdMovs = dtApproveMovimentsAdmin.Select(string.Format("idMoviments = '{0}'", item.ToString()));
                if (foundSelectedMovWithIdMovs.Length > 0)
                {
                    var idMoviments = item.ToString();
                    var idEmployees = foundSelectedMovWithIdMovs[0]["idEmployee"].ToString();
                    // Defaults to now. If the row's date won't convert or the employee id won't
                    // parse, the try below logs and the rejection still goes ahead with this date
                    // and no lock check.
                    var date = DateTime.Now;

                    try
                    {
                        // save log
                        var nameEmployee = foundSelectedMovWithIdMovs[0]["name"].ToString();
                        
                        date = Convert.ToDateTime(foundSelectedMovWithIdMovs[0]["date"]);

                        // A locked day skips only this movement, and the continue leaves the try
                        // for the next selected id.
                        if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployees), date) || idEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployees), date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                            continue;
                        }

                        var logPtText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "PT"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logEnText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "EN"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logFrText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "FR"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        var logEsText = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "ES"), nameEmployee, date.ToString("yyyy-MM-dd HH:mm:ss"));
                        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", logPtText, logEnText, logFrText, logEsText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    }
                    catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }


                    // Same ignore-then-follow-up sequence as ButtonRecusar_Command, passing the
                    // current grid table.
                    if (TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMoviments, true) >= 0)
                    {
                        TimeTrackLogic.Logic.Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(idEmployees, idMoviments, dtApproveMovimentsAdmin);
                    }

                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(null, idEmployees, date, date);
                    }

                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployees, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());


                    TimeTrackLogic.Logic.Core.needToSendAlert(
                        idEmployees,
                        Oids.idAlertsTypeApprovedRejectedInfo.ToString(),
                        date,
                        "",
                        "",
                        "",
                        "",
                        "",
                        idMoviments,
                        Resx.Disapproved,
                        "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                        "",
                        TimeTrackLogic.PortalUrl,
                        Resx.Movement
                    );

                    TimeTrackLogic.Logic.Core.needToSendAlert(
                        idEmployees,
                        Oids.idAlertsTypeApproveMoviments.ToString(),
                        date,
                        "",
                        "",
                        "",
                        "",
                        "",
                        idMoviments,
                        Resx.Disapproved,
                        "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployees + "&date=" + date.ToString("yyyy-MM-dd"),
                        "",
                        TimeTrackLogic.PortalUrl,
                        Resx.Movement
                    );
                }
            }

            loadGrid();
        }
        catch (Exception ex) { time.track.utils.Shared.Log.Error("", ex); }
    }

    /// <summary>
    /// Stores the chosen movement id in idMovimentsEdit and asks the browser to run showPanelNew
    /// once the response loads.
    /// </summary>
    protected void ImageButtonEditPanel_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        idMovimentsEdit = e.CommandArgument.ToString();
        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelNew", "showPanelNew();", true);
    }

    /// <summary>
    /// Presets the edit date to now and registers a startup script that opens the add-movements
    /// panel on the client.
    /// </summary>
    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        dateEmployeeEdit = DateTime.Now;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelAddMovements", "showPanelAddMovements();", true);
    }


}
