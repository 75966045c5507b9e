/*
 * Builds the SAGE export for accountants. The user picks a date range, employees in SelectionTree
 * and an export type, and ButtonImport_Click gathers extra hours, absences and vacations into the
 * _finalresult3 table shown in ASPxGridView1. ButtonCreate_Click then writes that table as a
 * semicolon-separated text file in the downloads folder and opens it in a new browser window.
 * Page_Load checks access and localises the labels. On the first request it creates the empty
 * table and restores the saved date filters; on later requests it rebinds the grid to
 * _finalresult3 when that table is set. The file step only writes rows a Consult has already
 * filled, so Consult must run before Create File.
 */
using System;
using System.Data;
using System.IO;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.utils;
using static time.track.utils.Shared;

using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;
namespace time.track_portal.ImportExport
{
    public partial class SageForAccountants : BasePageExtended
    {
        /// <summary>
        /// Runs on every request, including postbacks and callbacks, so access is checked and
        /// labels are localised each time before any event handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The flag passed is true when the installation is cloud-hosted or its licence has the
            // export module; it is false only when both checks are not true. When
            // ValidateUserAccess returns false, the page stops here.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true &&
                                          TimeTrackLogic?.fLicence?.ModuleExportation != true ? false : true)) return;

            loadLanguageResources();

            // Only the first GET builds a fresh empty table and seeds the date pickers from the
            // filters saved on EmployeeDetails, which ButtonImport_Click writes back.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SAGE", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else if (_finalresult3 != null)
            {
                // On postbacks and callbacks the grid is rebound to the current table, so paging,
                // sorting or callbacks on the grid keep showing the consulted rows.
                ASPxGridView1.DataSource = _finalresult3;
                ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        /// Sets breadcrumb, menu highlighting and control captions from the localisation resources.
        /// Radio items 0 to 3 are captioned All, Extra Hours, Absences and Vacations, and
        /// AddEmployeeData uses those same values "0" to "3" to pick what to load.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.SAGE);
            SetActiveMenuItems("ParentImportExport", "SAGEForAccountants");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "SAGE";
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resources.Localization.Resx.Vacations;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Every column is a string, so dates and durations assigned later are stored as text.
        /// BuildConfFile1 parses Data back with Convert.ToDateTime and pads Duracao as text.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult3 = new DataTable();
            _finalresult3.Columns.Add("Numero", typeof(string));
            _finalresult3.Columns.Add("Funcionario", typeof(string));
            _finalresult3.Columns.Add("Data", typeof(string));
            _finalresult3.Columns.Add("Codigo", typeof(string));
            _finalresult3.Columns.Add("Duracao", typeof(string));
        }

        /// <summary>
        /// Consult action. It rejects an end date before the start date, saves the range as the
        /// user's filters, refills _finalresult3 for the selected employees, writes an audit entry
        /// and binds the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate);
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clears old rows so a repeated consult replaces the results instead of appending to
            // them.
            _finalresult3.Clear();

            loadData();

            // An empty result still falls through to the audit and the binding, so the grid is
            // cleared as well as the user being informed.
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // The same audit text is formatted in Portuguese, English, French and Spanish from one
            // resource key. Placeholders are filled with the page name, chosen export type,
            // selected employee text and both dates.
            var pt = string.Format(time.track.logic.Shared.Rm_GetString("ConsultSageForAccountants", "PT"), "SageForAccountants",
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var en = string.Format(time.track.logic.Shared.Rm_GetString("ConsultSageForAccountants", "EN"), "SageForAccountants",
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var fr = string.Format(time.track.logic.Shared.Rm_GetString("ConsultSageForAccountants", "FR"), "SageForAccountants",
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var es = string.Format(time.track.logic.Shared.Rm_GetString("ConsultSageForAccountants", "ES"), "SageForAccountants",
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ASPxGridView1.DataSource = _finalresult3;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Calls AddEmployeeData once per employee node selected in the tree, so rows are grouped
        /// by employee in tree order.
        /// </summary>
        private void loadData()
        {
            foreach (EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Appends this employee's rows to _finalresult3 for the chosen export type. Value "0" sets
        /// allOperations, and each of the three sections below then runs. Each section has its own
        /// try/catch, so a failure in one is logged and the others still add their rows.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            bool allOperations = false;
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    allOperations = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 | allOperations)
                {
                    DataTable dt = null;
                    // The end bound is the last second of the chosen end day: end date D becomes D
                    // 23:59:59, so records on the end day itself are included.
                    dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, ASPxDateEdit1.Date.Date,
                        ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        int minMinutesToExport = 0;
                        try
                        {
                            // Looks for an employee parameter named minExtraHoursToExport. If
                            // several rows match, the last one wins. On any error the threshold
                            // stays at 0, or at the value already read, and no threshold is
                            // applied when it is 0.
                            var dtEmplPars =
                                TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                            if (dtEmplPars != null && dtEmplPars.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtEmplPars.Rows.Count; i++)
                                {
                                    if (dtEmplPars.Rows[i]["name"].ToString() == "minExtraHoursToExport")
                                    {
                                        minMinutesToExport = Convert.ToInt32(dtEmplPars.Rows[i]["value"]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("", ex);
                        }

                        for (int x = 0; x < dt.Rows.Count; x++)
                        {
                            string extraHours = dt.Rows[x]["quantity"].ToString();
                            // With a threshold set, only the part of the quantity above it is
                            // exported. For example, threshold 2 and quantity 3.5 give 1.5. A
                            // quantity below or equal to the threshold skips the row. If this
                            // calculation throws, the raw quantity text is kept.
                            if (minMinutesToExport > 0)
                            {
                                try
                                {
                                    double totalHoursExtraCalc = SharedUtils.GetDouble(dt.Rows[x]["quantity"], 0);
                                    if (minMinutesToExport > totalHoursExtraCalc)
                                    {
                                        continue;
                                    }
                                    
                                    var diffExtraHours = totalHoursExtraCalc - minMinutesToExport;
                                    if (diffExtraHours > 0)
                                    {
                                        extraHours = $"{diffExtraHours:0.00}";
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("", ex);
                                }
                            }

                            // The HR employee number is used when it is present. When it is blank
                            // after trimming, the internal number column is used instead. The
                            // absence and vacation sections repeat the same rule.
                            string emplNumber = dt.Rows[x]["rhEmployeeNumber"].ToString().Trim();
                            if (dt.Rows[x]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                            {
                                emplNumber = dt.Rows[x]["number"].ToString();
                            }

                            double totalHoursExtra = 0;
                            try
                            {
                                // Rounds to one decimal. Rows that end up at zero or below, or
                                // whose text could not be read, are not added.
                                totalHoursExtra = Math.Round(SharedUtils.GetDouble(extraHours, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                Log.Error("", ex);
                            }

                            if (totalHoursExtra > 0)
                            {
                                // Each result is added as an empty row and then filled through the
                                // last row index, Rows.Count - 1. The other sections follow the
                                // same pattern.
                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = emplNumber;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = dt.Rows[x]["emplName"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = dt.Rows[x]["date"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = dt.Rows[x]["code"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] =
                                    totalHoursExtra.ToString("0.0");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Adding GetEmployeeDatePeriodExtraHours SageForAccountants Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 | allOperations)
                {
                    DataTable dt = null;
                    // Uses the same start and end-of-day bounds as the extra-hours query.
                    dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee,
                        ASPxDateEdit1.Date.Date,
                        ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int x = 0; x < dt.Rows.Count; x++)
                        {
                            // TimeSpan normalises minutes of 60 or more into hours. Whole hours are
                            // read from TotalHours below, so a day carried into Days is kept in the
                            // text.
                            TimeSpan totalHours = new TimeSpan(Convert.ToInt32(dt.Rows[x]["hours"]),
                                Convert.ToInt32(dt.Rows[x]["minutes"]), 0);
                            // Absences with a zero total duration produce no row.
                            if (totalHours.TotalMinutes > 0)
                            {
                                string emplNumber = dt.Rows[x]["rhEmployeeNumber"].ToString().Trim();
                                if (dt.Rows[x]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                {
                                    emplNumber = dt.Rows[x]["number"].ToString();
                                }

                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = emplNumber;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] =
                                    dt.Rows[x]["emplName"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = dt.Rows[x]["startDate"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = dt.Rows[x]["codeReason"];
                                string hourMin = "";
                                // Durations are rounded to half hours and written with a comma
                                // separator. More than 30 minutes rounds up to the next whole
                                // hour, so 2h45 becomes "3,0". Between 1 and 30 minutes becomes
                                // the half hour, so 2h10 becomes "2,5". Whole hours stay as they
                                // are, so 2h00 becomes "2,0".
                                if (totalHours.Minutes != 0)
                                {
                                    if (totalHours.Minutes > 30)
                                    {
                                        hourMin = ((int)totalHours.TotalHours + 1).ToString() + ",0";
                                    }
                                    else
                                    {
                                        hourMin = ((int)totalHours.TotalHours).ToString() + ",5";
                                    }
                                }
                                else
                                {
                                    hourMin = ((int)totalHours.TotalHours).ToString() + ",0";
                                }

                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = hourMin;
                            }
                        }
                    }

                    dt = null;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Adding GetEmployeeDatePeriodAbsences SageForAccountants Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 | allOperations)
                {
                    DataTable dt = null;
                    // The query also uses the end-of-day bound. Rows are then filtered again
                    // below, so only vacations that start inside the chosen range are exported.
                    dt = TimeTrackLogic.Logic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee,
                        ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int x = 0; x < dt.Rows.Count; x++)
                        {
                            var startDate = Convert.ToDateTime(dt.Rows[x]["startDate"]);
                            var endDate = Convert.ToDateTime(dt.Rows[x]["endDate"]);
                            var numberDays = Convert.ToInt32(dt.Rows[x]["numberDays"]);
                            // Compares date parts only. A vacation that began before the start
                            // date is left out even if it runs into the range.
                            if (startDate.Date >= ASPxDateEdit1.Date.Date && startDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                string emplNumber = dt.Rows[x]["rhEmployeeNumber"].ToString().Trim();
                                if (dt.Rows[x]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                {
                                    emplNumber = dt.Rows[x]["number"].ToString();
                                }

                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = emplNumber;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] =
                                    dt.Rows[x]["emplName"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = dt.Rows[x]["startDate"];
                                // Vacation rows all use the vacations code from the parameters and
                                // a fixed duration of "8,0" per row.
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] =
                                    TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = "8,0";
                            }
                        }
                    }

                    dt = null;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }
        }

        /// <summary>
        /// Create File action. It refuses to write when the current table has no rows, for example
        /// before any Consult or after an empty one.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData);
                return;
            }

            BuildConfFile1();
        }

        /// <summary>
        /// Writes an audit entry, builds a unique file name and writes one line per row of
        /// _finalresult3 to DownloadsPath. It then asks the browser to open the file from
        /// DownloadsUrl.
        /// </summary>
        private void BuildConfFile1()
        {
            try
            {
                var pt = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SageForAccountants");
                var en = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SageForAccountants");
                var fr = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SageForAccountants");
                var es = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SageForAccountants");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                
                StreamWriter outputFile;
                // The timestamp to the minute and a 32-digit hex GUID keep names from clashing
                // when several files are created in the same minute.
                string fileName = "SageForAccountants" + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") +
                                  "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Extra hours (1) and absences (2) get a localised prefix, with spaces removed for
                // extra hours. All (0) and vacations (3) keep the plain name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case (1):
                    {
                        //Horas Extra
                        fileName = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + fileName;
                        break;
                    }
                    case (2):
                    {
                        //Ausências
                        fileName = Resources.Localization.Resx.Absences + fileName;
                        break;
                    }
                }

                //Create a new file for writing
                string serverPath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                // Creates the downloads folder if needed so File.CreateText does not fail on a
                // missing directory.
                time.track.logic.Utils.EnsureDirectoryExists(serverPath);
                outputFile = File.CreateText(serverPath);

                try
                {
                    string line;
                    // The grid's data source is the table that Page_Load and ButtonImport_Click
                    // bind, so its rows line up by index with _finalresult3 when Duracao is read
                    // below.
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;


                    for (int i = 0; i < _finalresult3.Rows.Count; i++)
                    {
                        string numeroEmpregado = _finalresult3.Rows[i]["Numero"].ToString();
                        // The employee number is left-padded with zeros to at least 5 characters,
                        // so "42" becomes "00042". Longer numbers are left unchanged.
                        while (numeroEmpregado.Length < 5)
                        {
                            numeroEmpregado = "0" + numeroEmpregado;
                        }


                        // Line layout is number;ddMMyyyy;code;duration. For example,
                        // "00042;<ddMMyyyy>;HE;0001.5" comes from number 42, code HE and duration
                        // "1,5".
                        line = numeroEmpregado;
                        line = line + ";";
                        line = line +
                               Convert.ToDateTime(_finalresult3.Rows[i]["Data"]).ToString("ddMMyyyy");
                        line = line + ";";
                        line = line + _finalresult3.Rows[i]["Codigo"];
                        line = line + ";";

                        string horasExtra = dt.Rows[i]["Duracao"].ToString();
                        // The duration is zero-padded to 6 characters before the comma becomes a
                        // dot, so "1,5" becomes "0001,5" and then "0001.5", and the width stays
                        // the same.
                        while (horasExtra.Length < 6)
                        {
                            horasExtra = "0" + horasExtra;
                        }

                        line = line + horasExtra.Replace(",", ".");
                        outputFile.WriteLine(line);
                        line = string.Empty;
                    }

                    // CreateText has already created the file, so this check passes once the
                    // writer opened. The open script runs in the browser after the response, by
                    // which time the writer has been closed below.
                    System.IO.FileInfo fi = new System.IO.FileInfo(serverPath);
                    if (fi.Exists)
                    {
                        string fullFilename = TimeTrackLogic.DownloadsUrl + fi.Name;
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow",
                            "window.open('" + fullFilename + "','_blank');", true); //load file
                    }

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors while writing lines are reported here. Execution then still reaches
                    // Close, so the file handle is released.
                    Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile);
                }

                // Closes the writer after both success and inner failure. Buffered lines reach the
                // file only at this point.
                outputFile?.Close();
            }
            catch (Exception ex)
            {
                // Catches failures before writing starts, such as audit, path or file-creation
                // errors. In that case no writer was opened.
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile);
            }
        }
    }
}
