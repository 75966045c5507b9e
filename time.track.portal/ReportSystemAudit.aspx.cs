/*
 * Shows a report of system audit entries for a date range, limited to the employees the user may
 * see. The generate click first records its own audit entry and checks the dates. It then refills
 * dtResult9 with one row per audit record, with the text in the session's language, and hands the
 * table to SystemAuditXtraReport through the document viewer. dtResult9 gets its four string
 * columns on the first load, and the click rebuilds the table if it is missing.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using System.Web;
using time.track.resources.Resources.Localization;

public partial class ReportSystemAudit : BasePageExtended
{
    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalReportsAudit)) return;

        this.loadLanguageResources();
        if (!this.IsCallback && !this.IsPostBack)
        {
            AddViewPageAudit("ReportSystemAudit", "");
            // Both date editors start at the current day.
            ASPxDateEdit1.Date = DateTime.Now;
            ASPxDateEdit2.Date = DateTime.Now;
            dtResult9 = new DataTable();
            dtResult9.Columns.Add("date", typeof(string));
            dtResult9.Columns.Add("description", typeof(string));
            dtResult9.Columns.Add("name", typeof(string));
            dtResult9.Columns.Add("app", typeof(string));
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Language resources assigned to the page.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, Resx.Audit);
        this.SetActiveMenuItems("ParentReports", nameof(ReportSystemAudit));
        PageHeaderLabel.Text = Resx.Audit;
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void GenerateReport()
    {
        if (dtResult9 == null || dtResult9.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        time.track.SystemAuditXtraReport report = new time.track.SystemAuditXtraReport(TimeTrackLogic.Logic);
        string period = ASPxDateEdit1.Date.Date.ToShortDateString() + " " + Resx.To + " " + ASPxDateEdit2.Date.Date.ToShortDateString();
        report.addReportData(dtResult9, period, TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb webDoc = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(webDoc);
    }
    #endregion

    #region Events from Components

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        //registar na auditoria o filtro que foi utilizado
        string msgPT = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport6", "PT"), time.track.logic.Shared.Rm_GetString("ReportSystemAudit", "PT"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string msgEN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport6", "EN"), time.track.logic.Shared.Rm_GetString("ReportSystemAudit", "EN"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string msgFR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport6", "FR"), time.track.logic.Shared.Rm_GetString("ReportSystemAudit", "FR"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string msgES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport6", "ES"), time.track.logic.Shared.Rm_GetString("ReportSystemAudit", "ES"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        // The consult is audited in four languages before the date check runs, so a rejected range
        // is logged as well.
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", msgPT, msgEN, msgFR, msgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // The rows are cleared rather than the table replaced, which keeps the column set that the
        // Rows.Add call below relies on.
        dtResult9?.Rows.Clear();

        if (dtResult9 == null)
        {
            dtResult9 = new DataTable();
            dtResult9.Columns.Add("date", typeof(string));
            dtResult9.Columns.Add("description", typeof(string));
            dtResult9.Columns.Add("name", typeof(string));
            dtResult9.Columns.Add("app", typeof(string));
        }

        string idEmployees = "";

        // Own-data roles query only their own id. Other non-admin users get a quoted,
        // comma-separated list of their enabled employees, such as 'a', 'b'. Admins keep the empty
        // string, and so does a non-admin with no enabled employees.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployees = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
        }
        else if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            foreach (var item in EmployeeDetails.EmployeeEnabledList)
            {
                idEmployees += idEmployees == "" ? string.Format("'{0}'", item.IdEmployees.ToString()) : string.Format(", '{0}'", item.IdEmployees.ToString());
            }
        }

        // The end date is moved to 23:59:59 of its own day, so that whole day is included.
        DataTable auditData = TimeTrackLogic.Logic.DbMethods.GetSystemAuditByDate(ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), idEmployees);
        if (auditData != null)
        {
            foreach (DataRow row in auditData.Rows)
            {
                DateTime date = Convert.ToDateTime(row["date"]);
                string dateStr = date.ToString("yyyy-MM-dd HH:mm:ss");
                string name = row["name"].ToString();
                string app = row["app"].ToString();
                // The display name falls back from name to nameUser to username whenever the
                // earlier value is empty.
                if (name == "") name = row["nameUser"].ToString();
                if (name == "") name = row["username"].ToString();
                string description;

                // Picks the description column from the session language by its suffix or culture
                // code. For example, fr-FR passes the FR test, while a value that matches no test,
                // such as en-US, gets the Portuguese text.
                if (languageSession.EndsWith("ES") || languageSession.ToLower().Contains("es-es"))
                {
                    description = row["descriptionES"].ToString();
                }
                else if (languageSession.EndsWith("FR") || languageSession.ToLower().Contains("fr-fr"))
                {
                    description = row["descriptionFR"].ToString();
                }
                else if (languageSession.EndsWith("EN") || languageSession.ToLower().Contains("en-en") || languageSession.ToLower().Contains("en-gb"))
                {
                    description = row["descriptionEN"].ToString();
                }
                else
                {
                    description = row["descriptionPT"].ToString();
                }

                dtResult9.Rows.Add(dateStr, description, name, app);
            }
        }

        // GenerateReport hides the viewer and shows a notice when no rows were added.
        GenerateReport();
    }

    #endregion
}
