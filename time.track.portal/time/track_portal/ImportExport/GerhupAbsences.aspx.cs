/*
 * Builds an absence and vacation report for the employees picked in a selection tree over a chosen
 * date range, shows it in a grid, and can export it as an Excel workbook. The consult button fills
 * the shared `_finalresult33` table from two database queries, and the create-file button reads
 * that same table to build the spreadsheet. So the grid and the export only have rows after a
 * consult has run. Both actions write a system audit entry with text in four languages.
 */
using System;
using System.IO;
using System.Web.UI;
using time.track.utils;
using DevExpress.Web;
using DataLayer;
using ClosedXML.Excel;
using System.Data;
using Resources = time.track.resources.Resources;
using DevExpress.Utils;

namespace time.track_portal.ImportExport
{
    public partial class GerhupAbsences : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is allowed when the deployment is cloud or the licence enables the
            // exportation module; the null-conditional fallbacks treat a missing logic object or
            // licence as not allowed, and the method stops here if access is refused.
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            // The employee list is cleared on every request and only filled again by `loadData`
            // during a consult.
            listEmployees = "";

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("GerhupAbsences", "");

                // The start and end dates come from the filters that `ButtonImport_Click` stores,
                // so the last consulted range is restored when the page opens again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On callbacks and postbacks the grid is rebound to the existing table if it is
                // set, so grid paging or sorting keeps showing the last result without querying
                // again.
                if (_finalresult33 != null)
                {
                    ASPxGridView1.DataSource = _finalresult33;
                    ASPxGridView1.DataBind();
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.GerhupAbsences);
            SetActiveMenuItems("ParentImportExport", "GerhupAbsences");
            ConfigureGridResources(ASPxGridView1, null, null, null, null);

            PageHeaderLabel.Text = Resources.Localization.Resx.GerhupAbsences;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
            ASPxCheckBoxDiscount.Text = Resources.Localization.Resx.ExportExtraFields;
        }
        private void LoadInitialData()
        {
            BuildFinalTable();
        }
        /// <summary>
        /// Recreates the result table with eleven string columns; `BuildConfFile1` reads them by
        /// these names, so renaming a column here means changing it there too.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult33 = new DataTable();
            _finalresult33.Rows.Clear();
            _finalresult33.Columns.Clear();

            _finalresult33.Columns.Add("professionalSituation", typeof(string));
            _finalresult33.Columns.Add("beginDate", typeof(string));
            _finalresult33.Columns.Add("endDate", typeof(string));
            _finalresult33.Columns.Add("code", typeof(string));
            _finalresult33.Columns.Add("hours", typeof(string));
            _finalresult33.Columns.Add("beginTime", typeof(string));
            _finalresult33.Columns.Add("endTime", typeof(string));
            _finalresult33.Columns.Add("relationship", typeof(string));
            _finalresult33.Columns.Add("familyCode", typeof(string));
            _finalresult33.Columns.Add("name", typeof(string));
            _finalresult33.Columns.Add("comments", typeof(string));
        }
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date earlier than the start date is rejected; the same day for both is
            // allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) { ShowAlertBox((Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate), "Error"); return; }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // The table is rebuilt before querying, so each consult replaces the previous result
            // instead of adding to it.
            BuildFinalTable();

            try
            {
                loadData();

                // The upper bound is the end date's midnight plus one day minus one second; for an
                // end date of the 10th this gives 23:59:59 on the 10th, so absences during that
                // whole day are included.
                DataTable dtAbsences = TimeTrackLogic.Logic.DbMethods.GetEmployeesAbsencesByList(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);

                if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                {
                    for (int i = 0; i < dtAbsences.Rows.Count; i++)
                    {
                        // Absences flagged as counting as presence are left out of the report.
                        if (!Convert.ToBoolean(dtAbsences.Rows[i]["countAsPresence"]))
                        {
                            // The row index is taken before `Rows.Add()`, so `count` points at the
                            // new empty row that the assignments below fill.
                            int count = _finalresult33.Rows.Count;

                            _finalresult33.Rows.Add();

                            int hours = Convert.ToInt32(dtAbsences.Rows[i]["hours"]);
                            int minutes = Convert.ToInt32(dtAbsences.Rows[i]["minutes"]);

                            DateTime startDate = Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]);
                            DateTime endDate = Convert.ToDateTime(dtAbsences.Rows[i]["endDate"]);

                            string beginDate = startDate.ToString("dd.MM.yyyy");
                            string endDate2 = endDate.ToString("dd.MM.yyyy");

                            string beginTime = startDate.ToString("HH:mm");
                            string endTime = endDate.ToString("HH:mm");

                            // Times are blanked for full-day absences, which are detected as
                            // exactly 6, 7 or 8 hours with zero minutes, a 00:00–23:59 or
                            // 00:00–00:00 span, or equal begin and end times. A 09:00–13:00
                            // absence of 4 h 0 min keeps its times, while an 8 h 0 min absence
                            // shows only dates.
                            if (((hours == 6 || hours == 7 || hours == 8) && minutes == 0) || (beginTime == "00:00" && endTime == "23:59") || (beginTime == "00:00" && endTime == "00:00") || beginTime == endTime)
                            {
                                beginTime = "";
                                endTime = "";
                            }

                            string code = dtAbsences.Rows[i]["codereason"].ToString();

                            // Left-pads the reason code with zeros to four characters, so "12"
                            // becomes "0012"; codes of four or more characters are left unchanged.
                            while (code.Length < 4)
                            {
                                code = "0" + code;
                            }

                            _finalresult33.Rows[count]["professionalSituation"] = dtAbsences.Rows[i]["numberProfessionalSituation"];
                            _finalresult33.Rows[count]["beginDate"] = beginDate;
                            _finalresult33.Rows[count]["endDate"] = endDate2;
                            _finalresult33.Rows[count]["code"] = code;
                            _finalresult33.Rows[count]["hours"] = "";
                            _finalresult33.Rows[count]["beginTime"] = beginTime;
                            _finalresult33.Rows[count]["endTime"] = endTime;
                            _finalresult33.Rows[count]["relationship"] = "";
                            _finalresult33.Rows[count]["familyCode"] = "";
                            _finalresult33.Rows[count]["name"] = dtAbsences.Rows[i]["emplName"];
                            _finalresult33.Rows[count]["comments"] = dtAbsences.Rows[i]["comments"];
                        }
                    }
                }

                // Vacations are queried with the same employee list and date bounds as absences
                // and appended after them in the table.
                DataTable dtVacations = TimeTrackLogic.Logic.DbMethods.getEmployeeVacationsByPeriodAndListEmployees(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                if (dtVacations != null && dtVacations.Rows.Count > 0)
                {
                    for (int j = 0; j < dtVacations.Rows.Count; j++)
                    {
                        int count = _finalresult33.Rows.Count;

                        _finalresult33.Rows.Add();

                        DateTime startDate = Convert.ToDateTime(dtVacations.Rows[j]["startDate"]);
                        DateTime endDate = Convert.ToDateTime(dtVacations.Rows[j]["endDate"]);

                        string beginDate = startDate.ToString("dd.MM.yyyy");
                        string endDate2 = endDate.ToString("dd.MM.yyyy");
                        string beginTime = "";
                        string endTime = "";

                        // Every vacation row gets the fixed code "0107" and blank times, so
                        // vacations always appear as full days.
                        string code = "0107";

                        _finalresult33.Rows[count]["professionalSituation"] = dtVacations.Rows[j]["numberProfessionalSituation"];
                        _finalresult33.Rows[count]["beginDate"] = beginDate;
                        _finalresult33.Rows[count]["endDate"] = endDate2;
                        _finalresult33.Rows[count]["code"] = code;
                        _finalresult33.Rows[count]["hours"] = "";
                        _finalresult33.Rows[count]["beginTime"] = beginTime;
                        _finalresult33.Rows[count]["endTime"] = endTime;
                        _finalresult33.Rows[count]["relationship"] = "";
                        _finalresult33.Rows[count]["familyCode"] = "";
                        _finalresult33.Rows[count]["name"] = dtVacations.Rows[j]["name"];
                        // Vacation rows read the employee name from "name" and the comments from
                        // "observations", while absence rows use "emplName" and "comments".
                        _finalresult33.Rows[count]["comments"] = dtVacations.Rows[j]["observations"];
                    }
                }
            }
            catch (System.Exception ex) { Shared.Log.Error("", ex); }

            // Each audit text fills the language's "ConsultMoviments" format with the page title,
            // the selection tree's text and both date texts. This runs even after a logged
            // exception, so the audit and the grid binding below still happen with whatever rows
            // were built.
            string strPT = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "PT"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strEN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "EN"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strFR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "FR"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "ES"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", strPT, strEN, strFR, strES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ASPxGridView1.DataSource = _finalresult33;
            ASPxGridView1.DataBind();
        }
        /// <summary>
        /// Fills the employee list from the selection tree; it must run before the two queries in
        /// `ButtonImport_Click`, which read `listEmployees`.
        /// </summary>
        private void loadData()
        {
            listEmployees = SelectionTree.GetSelectedIdEmployeesList();
        }
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Refuses to export an empty result, so the user must run a consult that returns rows
            // first.
            if (_finalresult33.Rows.Count == 0) { ShowAlertBox((Resources.Localization.Resx.TheTableHasNoData), "Error"); return; }
            BuildConfFile1();
        }
        private void BuildConfFile1()
        {
            try
            {
                // The file name is fixed, so every export is saved to the same path in the
                // downloads folder.
                string filename = "S02_001_Ausencias_v1.0_TP.xlsx";

                Shared.Log.Debug("FileName: " + filename);

                string filepath = Path.Combine(TimeTrackLogic.DownloadsPath, filename);

                XLWorkbook wb = new XLWorkbook();

                // A separate table is built for the sheet so that its header row gets the captions
                // below instead of the internal column names. Its columns match `_finalresult33`
                // in the same order.
                DataTable dt = new DataTable();
                dt.Columns.Add("Sit.Prof", typeof(string));
                dt.Columns.Add("Início", typeof(string));
                dt.Columns.Add("Real", typeof(string));
                dt.Columns.Add("GeRHuP", typeof(string));
                dt.Columns.Add("Hora de ausência", typeof(string));
                dt.Columns.Add("Inicio", typeof(string));
                dt.Columns.Add("Fim", typeof(string));
                dt.Columns.Add("Parentesco/Relação familiar", typeof(string));
                dt.Columns.Add("Código do familiar", typeof(string));

                // With the extra-fields box checked, name and comments are added as two extra
                // columns; otherwise the sheet has the first nine columns only.
                if (ASPxCheckBoxDiscount.Checked)
                {
                    dt.Columns.Add("Nome", typeof(string));
                    dt.Columns.Add("Justificação", typeof(string));
                }

                for (int i = 0; i < _finalresult33.Rows.Count; i++)
                {
                    // The checkbox is read again for each row so that the number of values passed
                    // to `Rows.Add` matches the columns created above.
                    if (ASPxCheckBoxDiscount.Checked)
                    {
                        dt.Rows.Add(

                        _finalresult33.Rows[i]["professionalSituation"].ToString(), _finalresult33.Rows[i]["beginDate"].ToString(), _finalresult33.Rows[i]["endDate"].ToString(), _finalresult33.Rows[i]["code"].ToString(), _finalresult33.Rows[i]["hours"].ToString(), _finalresult33.Rows[i]["beginTime"].ToString(), _finalresult33.Rows[i]["endTime"].ToString(), _finalresult33.Rows[i]["relationship"].ToString(), _finalresult33.Rows[i]["familyCode"].ToString(), _finalresult33.Rows[i]["name"].ToString(), _finalresult33.Rows[i]["comments"].ToString()
                        );
                    }
                    else
                    {
                        dt.Rows.Add(

                        _finalresult33.Rows[i]["professionalSituation"].ToString(), _finalresult33.Rows[i]["beginDate"].ToString(), _finalresult33.Rows[i]["endDate"].ToString(), _finalresult33.Rows[i]["code"].ToString(), _finalresult33.Rows[i]["hours"].ToString(), _finalresult33.Rows[i]["beginTime"].ToString(), _finalresult33.Rows[i]["endTime"].ToString(), _finalresult33.Rows[i]["relationship"].ToString(), _finalresult33.Rows[i]["familyCode"].ToString()
                        );
                    }
                }

                // ClosedXML writes the DataTable as a worksheet with a header row taken from the
                // column names.
                wb.Worksheets.Add(dt, "S02_001_Ausencias_v1.0_TP");
                // Column widths are fitted to their contents on the single sheet just added.
                wb.Worksheet(1).Columns().AdjustToContents();
                wb.SaveAs(filepath);

                FileInfo file = new FileInfo(filepath);

                // The browser is only told to open the file if it was actually written to disk.
                if (file.Exists)
                {
                    string redirectPath = TimeTrackLogic.DownloadsUrl + file.Name;

                    // The download URL is the downloads base URL plus the file name, opened in a
                    // new tab by a startup script registered through the ScriptManager, so it also
                    // runs inside the partial update.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + redirectPath + "','_blank');", true);
                }

                // The export audit fills the "ExportFilesIntegration" format in each language with
                // the page title and uses the same audit identifier as the consult.
                string strPT = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "PT"));
                string strEN = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "EN"));
                string strFR = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "FR"));
                string strES = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), time.track.logic.Shared.Rm_GetString("GerhupAbsences", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", strPT, strEN, strFR, strES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // Any exception during building, saving or auditing skips this message; the catch
                // shows an error alert and logs the exception instead.
                ShowAlertBox((Resources.Localization.Resx.FileCreatedSuccess), "Success");
            }
            catch (Exception e) { ShowAlertBox((Resources.Localization.Resx.ErrorCreatingFile), "Error"); Shared.Log.Error("", e); }
        }
    }
}
