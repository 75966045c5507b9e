/*
 * Lists the work-resume days in a chosen date range where employees drove, and lets the user
 * approve or refuse each day's drive hours. Page_Load checks access and rebinds the grid to the
 * shared table dtApproveDriveHour on every request. The Consult button validates the dates and
 * calls GetTable, which rebuilds that table from the database. Each row's approve or refuse
 * command finds the row in the table, flips its driveHour flag in the database, can trigger a
 * recalculation for that day, and calls GetTable again with the same filters.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

namespace time.track.portal
{
    public partial class ApproveDriveHour : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApproveDriveHour))
                return;
            loadLanguageResources();

            // Only the first GET resets the table and seeds the date pickers from the filters
            // stored for the employee, so the grid starts empty until Consult is pressed.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApproveDrivingTime");
                dtApproveDriveHour = null;
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }

            // Binding runs on postbacks and callbacks too, so the grid has rows when its row
            // events and command handlers fire.
            ASPxGridView1.KeyFieldName = "idWorkResume";
            ASPxGridView1.DataSource = dtApproveDriveHour;
            ASPxGridView1.DataBind();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Time, Resx.ApproveDrivingTime);
            SetActiveMenuItems("ParentTime", "ApproveDrivingTime");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.ApproveDrivingTime;
            ASPxLabel3.Text = Resx.Departments + ":";
            ASPxLabel000.Text = Resx.StartDate + ":";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxButtonConsult.Text = Resx.Consult;
        }

        /// <summary>
        /// The date filters are written back to EmployeeDetails, so the next first load of this
        /// page starts with the same range.
        /// </summary>
        void GetTable()
        {
            InitData();

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            string idEmployees = "";
            // A user limited to their own data is always queried as themselves, with the id in
            // quotes; the department tree is ignored.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                idEmployees = "'" + TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() + "'";
            }
            else
            {
                // With no node selected, the alert is shown and the method returns before any
                // query or rebind.
                if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                    return;
                }

                idEmployees = SelectionTree.GetSelectedIdEmployeesList();
            }
            // The end bound covers the whole last day: an end date D at 00:00 becomes D + 1 day −
            // 1 second, which is D 23:59:59.
            DataTable dt = TimeTrackLogic.Logic.DbMethods.GetWorkResume(ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "", idEmployees, false, false, false, false, false);

            // Radio value 0 replaces the table built by InitData with a copy of every work-resume
            // row; any other value keeps only days that contain a drive movement.
            if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0)
            {
                dtApproveDriveHour = dt.Copy();
            }
            else
            {
                DataTable dtDrive = TimeTrackLogic.Logic.DbMethods.GetDriveMovements(idEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                foreach (DataRow row in dtDrive.Rows)
                {
                    DateTime d = Convert.ToDateTime(row["date"]);
                    // Picks the employee's work-resume rows whose day window strictly contains the
                    // movement time; only the first match is used.
                    DataRow[] rows = dt.Select(string.Format("idEmployees = '{0}' AND startOfDay < '{1}' AND endOfDay > '{2}'", row["idEmployees"], time.track.logic.Utils.DateTimeToString(d), time.track.logic.Utils.DateTimeToString(d)));

                    // Several movements on the same day match the same work resume, so
                    // FindDriveHourRow keeps it from being added twice. Values are added by
                    // position and must follow the column order set in InitData.
                    if (rows != null && rows.Length > 0 && FindDriveHourRow(rows[0]["idWorkResume"].ToString()) == null)
                        dtApproveDriveHour.Rows.Add(rows[0]["idWorkResume"].ToString(), rows[0]["idEmployees"].ToString(), rows[0]["number"].ToString(), rows[0]["emplName"].ToString(), rows[0]["depName"].ToString(), Convert.ToDateTime(rows[0]["date"]), Convert.ToBoolean(rows[0]["driveHour"]));
                }
            }

            if (dtApproveDriveHour.Rows.Count == 0)
                ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info", "");

            ASPxGridView1.DataSource = dtApproveDriveHour;
            ASPxGridView1.KeyFieldName = "idWorkResume";
            ASPxGridView1.DataBind();
        }

        private void InitData()
        {
            // The seven columns here fix the order that Rows.Add in GetTable relies on.
            dtApproveDriveHour = new DataTable();
            dtApproveDriveHour.Columns.Add("idWorkResume", typeof(string));
            dtApproveDriveHour.Columns.Add("idEmployees", typeof(string));
            dtApproveDriveHour.Columns.Add("number", typeof(string));
            dtApproveDriveHour.Columns.Add("emplName", typeof(string));
            dtApproveDriveHour.Columns.Add("depName", typeof(string));
            dtApproveDriveHour.Columns.Add("date", typeof(DateTime));
            dtApproveDriveHour.Columns.Add("driveHour", typeof(bool));

            // Hides the department tree and its label for users who can only see their own data,
            // matching the self-only query in GetTable.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                ASPxLabel3.Visible = false;
                SelectionTree.DdNodes.Visible = false;
            }
        }

        protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
        {
            try
            {
                // Header, footer and group rows have no template buttons, so only data rows are
                // handled.
                if (e.RowType != DevExpress.Web.GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                    return;

                ImageButton ButtonAprovar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonAprovar");
                ImageButton ButtonRecusar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonRecusar");
                // Exactly one button stays visible: refuse when the day's drive hours are already
                // approved, approve otherwise. A missing template control throws, and the error is
                // only logged.
                ButtonAprovar.Visible = false;
                ButtonRecusar.Visible = false;

                if (Convert.ToBoolean(e.GetValue("driveHour")))
                    ButtonRecusar.Visible = true;
                else
                    ButtonAprovar.Visible = true;
            }
            catch (Exception ex)
            {
                Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
            }
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Equal dates are allowed and load a single day.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            GetTable();
        }

        private DataRow FindDriveHourRow(string idWorkResume)
        {
            if (dtApproveDriveHour == null || string.IsNullOrEmpty(idWorkResume))
                return null;

            // The id comparison ignores case, so a command argument whose id differs only in
            // letter case still finds its row.
            return dtApproveDriveHour.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(Convert.ToString(r["idWorkResume"]), idWorkResume, StringComparison.OrdinalIgnoreCase));
        }

        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {
            // The first ';'-separated part of the argument is the idWorkResume. Ids not in the
            // current table are ignored.
            string[] args = e.CommandArgument.ToString().Split(';');
            DataRow row = FindDriveHourRow(args[0]);
            if (row == null)
                return;

            TimeTrackLogic.Logic.DbMethods.ChangeWorkResumeDriveHour(args[0], true);

            // The recalculation covers only that employee and only the row's date.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                DateTime d = Convert.ToDateTime(row["date"]);
                TimeTrackLogic.Logic.Core.RecalcData(null, row["idEmployees"].ToString(), d, d, false);
            }

            GetTable();
        }

        /// <summary>
        /// Mirrors ButtonAprovar_Command but stores false.
        /// </summary>
        protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
        {
            string[] args = e.CommandArgument.ToString().Split(';');
            DataRow row = FindDriveHourRow(args[0]);
            if (row == null)
                return;

            TimeTrackLogic.Logic.DbMethods.ChangeWorkResumeDriveHour(args[0], false);

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                DateTime d = Convert.ToDateTime(row["date"]);
                TimeTrackLogic.Logic.Core.RecalcData(null, row["idEmployees"].ToString(), d, d, false);
            }

            GetTable();
        }
    }
}
