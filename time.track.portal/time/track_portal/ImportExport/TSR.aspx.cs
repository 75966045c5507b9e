/*
 * Lets a user pick employees, a date range and an export type, collects their overtime and absence
 * records into an in-memory table shown in a grid, and writes that table to a fixed-width text
 * file for download. Page_Load checks access and sets up the labels. ButtonImport_Click fills the
 * table through loadData and AddEmployeeData, which apply a per-employee overtime threshold and
 * round absence durations to half hours. ButtonCreate_Click then turns each row into one line of
 * the file. The shared finalResult table links these steps: it is created on first load, refilled
 * on each consult, rebound to the grid on later requests and read when the file is built, so a
 * consult must run before a file can be created.
 */
using System;
using System.IO;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.utils;
using static time.track.utils.Shared;
using Shared = time.track.utils.Shared;
using SharedUtils = time.track.logic.SharedUtils;
using Localization = time.track.resources.Resources.Localization.Resx;

namespace time.track_portal.ImportExport
{
    public partial class TSR : BasePageExtended
    {
        /// <summary>
        /// Runs on every request; the access check comes first so that a refused user gets no
        /// labels, audit entry or data binding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the logic reports a cloud install or the licence enables the
            // export module; comparing the null-conditional results with true turns a missing
            // logic object or licence into false rather than an exception.
            if (ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true) == false)
            {
                return;
            }

            loadLanguageResources();

            // First GET only: records the page view, restores the date range saved by the last
            // consult, and creates the empty result table.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TsrSoftwareIpssMisericórdias", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is rebound to the table kept from earlier,
                // so paging or sorting still shows the consulted rows; nothing is rebound while
                // the table is null.
                if (finalResult != null)
                {
                    ASPxGridView1.DataSource = finalResult;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Texts are set again on every request, so they follow the current UI language.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.ImportExport, Localization.TsrSoftwareIpssMisericórdias);
            SetActiveMenuItems("ParentImportExport", "TSRExport");

            // Configure grid resources and layout
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Localization.TsrSoftwareIpssMisericórdias;
            ASPxLabel3.Text = Localization.ExportType + ":";
            ASPxRadioButtonList1.Items[0].Text = Localization.AllM;
            ASPxRadioButtonList1.Items[1].Text = Localization.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Localization.Absences;
            ASPxLabel1.Text = Localization.EndDate + ":";
            ASPxLabel5.Text = Localization.StartDate + ":";
            ASPxLabel2.Text = Localization.Employees + ":";
            ButtonImport.Text = Localization.Consult;
            ButtonCreate.Text = Localization.CreateFile;
        }

        /// <summary>
        /// Carrega os dados iniciais para as opções
        /// </summary>
        private void LoadInitialData() => BuildFinalTable();


        /// <summary>
        /// All five columns are strings, so each duration keeps the exact text built in
        /// AddEmployeeData, including its decimal separator.
        /// </summary>
        private void BuildFinalTable()
        {
            finalResult = new DataTable();
            finalResult.Columns.Add("Numero", typeof(string));
            finalResult.Columns.Add("Funcionario", typeof(string));
            finalResult.Columns.Add("Data", typeof(string));
            finalResult.Columns.Add("Codigo", typeof(string));
            finalResult.Columns.Add("Duracao", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates pass and give a one-day range; only an end before the start is refused.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Localization.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }
            else
            {
                // Saving the range in the employee details lets the next first load of this page
                // start from the same dates.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                // Clear keeps the columns but drops earlier rows, so a new consult never mixes
                // with the previous one.
                finalResult.Clear();

                loadData();

                // Each language text fills the same ConsultPhc template with the page title, the
                // chosen type text, the selection text and both date texts; the chosen values stay
                // in the current UI language in all four.
                string textPt = string.Format(Shared.Rm_GetString("ConsultPhc", "PT"), Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "PT"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string textEn = string.Format(Shared.Rm_GetString("ConsultPhc", "EN"), Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "EN"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string textFr = string.Format(Shared.Rm_GetString("ConsultPhc", "FR"), Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "FR"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string textEs = string.Format(Shared.Rm_GetString("ConsultPhc", "ES"), Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "ES"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

                // Writes one audit record per consult, even when no rows are found.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", textPt, textEn, textFr, textEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // An empty result still goes on to bind, so the grid is cleared instead of showing
                // old rows.
                if (finalResult.Rows.Count == 0)
                {
                    ShowAlertBox(Localization.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                }


                ASPxGridView1.DataSource = finalResult;
                ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        /// Load the data with the employees in the selected filters
        /// </summary>
        private void loadData()
        {
            foreach (var employee in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(employee.IdEmployees.ToString());
            }
        }


        /// <summary>
        /// Appends rows to finalResult for one employee. The two sections sit in separate try
        /// blocks, so a failure while reading overtime is logged and the absences are still added;
        /// isAll is declared outside both so the second block can see it.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            bool isAll = false;

            try
            {
                // Value 0 turns on both sections; 1 selects overtime only and 2 absences only.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    isAll = true;
                }

                if ((ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0) || isAll)
                {
                    //ExtraHours
                    DataTable dtExtraHours = null;
                    // The end is pushed to the last second of the chosen end day (one day later
                    // minus one second), so records on that day are included.
                    dtExtraHours = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");

                    if ((dtExtraHours != null) && (dtExtraHours.Rows.Count > 0))
                    {
                        int minToExport = 0;
                        try
                        {
                            // minExtraHoursToExport is looked up by name among the employee
                            // parameters. If several rows match, the last one wins; if it is
                            // missing or cannot be read, the threshold stays 0 and nothing is
                            // deducted.
                            var entityParameters = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                            if (entityParameters != null && entityParameters.Rows.Count > 0)
                            {
                                for (int u = 0; u < entityParameters.Rows.Count; u++)
                                {
                                    if (entityParameters.Rows[u]["name"].ToString() == "minExtraHoursToExport")
                                    {
                                        minToExport = Convert.ToInt32(entityParameters.Rows[u]["value"]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("", ex);
                        }

                        for (int i = 0; i < dtExtraHours.Rows.Count; i++)
                        {
                            string quantity = dtExtraHours.Rows[i]["quantity"].ToString();
                            // A positive threshold is subtracted from every record: quantities
                            // below it are dropped, one equal to it gives 0 and is dropped too,
                            // and above it only the excess is exported. Example: quantity 3.5 with
                            // threshold 2 becomes "1.50".
                            if (minToExport > 0)
                            {
                                try
                                {
                                    double qtd = SharedUtils.GetDouble(dtExtraHours.Rows[i]["quantity"], 0);
                                    if (minToExport > qtd) continue;

                                    double res = qtd - minToExport;
                                    if (res > 0)
                                    {
                                        quantity = string.Format("{0:0.00}", res);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // If the quantity cannot be read, the error is logged and the
                                    // original quantity text is kept.
                                    Log.Error("", ex);
                                }
                            }

                            //uses rhEmployeeNumber and if empty get number!
                            string tmp_number = dtExtraHours.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                            // The HR number is preferred; the plain number is used only when the
                            // HR number is blank after trimming.
                            if (dtExtraHours.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                tmp_number = dtExtraHours.Rows[i]["number"].ToString();

                            double value = 0;
                            try
                            {
                                // Rounded to one decimal, so 1.50 becomes 1.5 and 0.04 becomes 0,
                                // which the next check then drops.
                                value = Math.Round(SharedUtils.GetDouble(quantity, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                Log.Error("", ex);
                            }

                            if (value > 0)
                            {
                                finalResult.Rows.Add();
                                finalResult.Rows[finalResult.Rows.Count - 1]["Numero"] = tmp_number;
                                finalResult.Rows[finalResult.Rows.Count - 1]["Funcionario"] = dtExtraHours.Rows[i]["emplName"];
                                finalResult.Rows[finalResult.Rows.Count - 1]["Data"] = dtExtraHours.Rows[i]["date"];
                                finalResult.Rows[finalResult.Rows.Count - 1]["Codigo"] = dtExtraHours.Rows[i]["code"];
                                // Formatted with one decimal in the current culture, so the
                                // separator may be a comma or a point; BuildConfFile1 strips
                                // either.
                                finalResult.Rows[finalResult.Rows.Count - 1]["Duracao"] = value.ToString("0.0");
                            }
                        }
                    }
                }
            }

            catch (Exception exc)
            {
                Log.Error("Adding GetEmployeeDatePeriodExtraHours TSR Soft", exc);
            }
            try
            {
                // Absence rows come back with separate hours and minutes; rows whose total is zero
                // or less are skipped.
                if ((ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0) || isAll)
                {
                    //absences
                    DataTable dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                    if ((dt != null) && (dt.Rows.Count > 0))
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // Whole hours are read from TotalHours below, so a day carried
                                // into Days is kept in the exported duration.
                                TimeSpan t = new TimeSpan(Convert.ToInt32(dt.Rows[i]["hours"]), Convert.ToInt32(dt.Rows[i]["minutes"]), 0);

                                if (t.TotalMinutes > 0)
                                {
                                    //uses rhEmployeeNumber and if empty get number!
                                    string tmp_number = dt.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                                    if (dt.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                        tmp_number = dt.Rows[i]["number"].ToString();

                                    finalResult.Rows.Add();
                                    finalResult.Rows[finalResult.Rows.Count - 1]["Numero"] = tmp_number;
                                    finalResult.Rows[finalResult.Rows.Count - 1]["Funcionario"] = dt.Rows[i]["emplName"];
                                    finalResult.Rows[finalResult.Rows.Count - 1]["Data"] = dt.Rows[i]["startDate"];
                                    finalResult.Rows[finalResult.Rows.Count - 1]["Codigo"] = dt.Rows[i]["codeReason"];

                                    string duration = "";

                                    // Minutes are rounded to half hours: 1 to 30 minutes give
                                    // ",5", and 31 to 59 round up to the next whole hour. Example:
                                    // 2 h 15 min and 2 h 30 min both give "2,5", while 2 h 45 min
                                    // gives "3,0". The comma is a literal, whatever the culture.
                                    if (t.Minutes != 0)
                                    {
                                        if (t.Minutes > 30)
                                        {
                                            duration = ((int)t.TotalHours + 1) + ",0";
                                        }
                                        else
                                        {
                                            duration = (int)t.TotalHours + ",5";
                                        }
                                    }
                                    else
                                    {
                                        duration = (int)t.TotalHours + ",0";
                                    }

                                    finalResult.Rows[finalResult.Rows.Count - 1]["Duracao"] = duration;
                                }
                            }
                        }
                    }
                    dt = null;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Adding GetEmployeeDatePeriodAbsences Eticadata Soft", exc);
            }
        }

        /// <summary>
        /// The file is built from the last consult's rows, so a click before any consult, or after
        /// an empty one, only shows an error.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (finalResult.Rows.Count == 0)
            {
                ShowAlertBox(Localization.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        /// <summary>
        /// Writes the export file, then asks the browser to open it. The outer try reports errors
        /// from the audit, naming or file creation. The inner one reports errors while writing
        /// lines and still lets the file be closed afterwards.
        /// </summary>
        private void BuildConfFile1()
        {
            try
            {
                string textPt = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "TSR");
                string textEn = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "TSR");
                string textFr = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "TSR");
                string textEs = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "TSR");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", textPt, textEn, textFr, textEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name has minute precision, and a unique suffix gives two exports of the same
                // type within one minute their own paths.
                string filename = "TSR_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Types 1 and 2 get the localized type name as a prefix, with spaces removed for
                // overtime; type 0 keeps the plain name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        filename = Localization.ExtraHrs.Replace(" ", "") + filename;
                        break;
                    case 2:
                        filename = Localization.Absences + filename;
                        break;
                }

                // Combine paths for absolute path
                var fullPath = Path.Combine(TimeTrackLogic.DownloadsPath, filename);

                // Ensure the directory exists
                time.track.logic.Utils.EnsureDirectoryExists(fullPath);
                // Creates or overwrites the file; the writer is closed only near the end of this
                // method, which flushes the buffered lines.
                var file = File.CreateText(fullPath);

                try
                {
                    string lineForImport;
                    // The duration is read from the grid's bound table at the same row index,
                    // while the other fields come from finalResult; once a consult has bound the
                    // grid, both are the same table.
                    DataTable dataSource = (DataTable)ASPxGridView1.DataSource;

                    for (int i = 0; i < finalResult.Rows.Count; i++)
                    {
                        // Each line is fixed width: an 8-digit date, a 5-digit number, a 3-digit
                        // code, the letter H and a 9-digit duration, each zero-padded on the left.
                        // Example: number 42, code 7 and duration "2,5" give the date + "00042" +
                        // "007" + "H" + "000000025".
                        lineForImport = Convert.ToDateTime(finalResult.Rows[i]["Data"]).ToString("yyyyMMdd");

                        //complete number with 0 to left up to 5 digits

                        string num_tmp = finalResult.Rows[i]["Numero"].ToString();
                        // Padding only adds zeros; a number longer than 5 characters is written in
                        // full and widens the line.
                        for (; num_tmp.Length < 5;) num_tmp = "0" + num_tmp;
                        lineForImport += num_tmp;

                        //complete codeabs number with 0 to left up to 3 digits

                        string code_tmp = finalResult.Rows[i]["Codigo"].ToString();
                        for (; code_tmp.Length < 3;) code_tmp = "0" + code_tmp;
                        lineForImport += code_tmp;


                        lineForImport += "H";
                        // Removing the separator turns the one-decimal duration into tenths of an
                        // hour, e.g. "1,5" becomes "15" and "3,0" becomes "30".
                        string duracao_tmp = dataSource.Rows[i]["Duracao"].ToString().Replace(",", "").Replace(".", "");
                        for (; duracao_tmp.Length < 9;) duracao_tmp = "0" + duracao_tmp;
                        lineForImport += duracao_tmp;

                        //agora escrever no ficheiro
                        file.WriteLine(lineForImport);
                        lineForImport = string.Empty;
                    }

                    FileInfo tempfile = new FileInfo(fullPath);
                    if (tempfile.Exists)
                    {
                        // The script opens the download URL in a new tab once the response reaches
                        // the browser; by then the writer below has been closed.
                        string fileToOpen = TimeTrackLogic.DownloadsUrl + tempfile.Name;

                        ScriptManager.RegisterStartupScript(this, this.GetType(),
                        "OpenWindow", "window.open('" + fileToOpen + "','_blank');", true);
                    }

                    ShowAlertBox(Localization.FileCreatedSuccess, "Success");
                    dataSource?.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Localization.ErrorCreatingFile, "Error");
                }

                if (file != null)
                {
                    file.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Localization.ErrorCreatingFile, "Error");
            }
        }
    }
}
