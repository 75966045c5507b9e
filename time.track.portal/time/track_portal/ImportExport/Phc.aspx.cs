/*
 * Builds a PHC text export in three steps. The user picks a date range, employees in SelectionTree
 * and an export type (all, extra hours or absences). ButtonImport_Click fills _finalresult2
 * through loadData and AddEmployeeData and binds it to the grid, and ButtonCreate_Click writes the
 * same rows as fixed-width lines to a file in the downloads folder. _finalresult2 is the state
 * every step shares: BuildFinalTable gives it nine string columns on first load, each consult
 * clears and refills it, and Page_Load rebinds it on postbacks. Both button actions write a system
 * audit entry in four languages.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;

using Shared = time.track.utils.Shared;
namespace time.track_portal.ImportExport
{
    using Resources = time.track.resources.Resources;

    public partial class Phc : BasePageExtended
    {
        #region Page Events

        /// <summary>
        /// Access needs either a cloud deployment or a licence with the exportation module. The
        /// null-conditional checks make a missing TimeTrackLogic or licence count as false, and
        /// when ValidateUserAccess rejects the request the method returns before any control is set
        /// up.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Validate user access
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            // Setup language resources
            loadLanguageResources();

            // Initialize only on first load
            if (!IsCallback && !IsPostBack)
            {
                // Track page access
                AddViewPageAudit("PhcManagementSoftware", "");

                // Set date ranges based on saved filters
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                // ASPxDateEdit1 holds the start and ASPxDateEdit2 the end of the range. Both start
                // from the filters saved on EmployeeDetails, which ButtonImport_Click overwrites,
                // so the last consulted range is shown again.
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // ButtonImport_Click and ButtonCreate_Click both work on _finalresult2 directly,
                // so the table built here is the one they clear, fill and read.
                LoadInitialData();
            }
            else
            {
                // Restore data on postback
                if (_finalresult2 != null)
                {
                    // Rebinding keeps the grid showing the last consulted rows and sets the grid's
                    // DataSource, which BuildConfFile1 reads for quantity and factor. The null
                    // check skips this while no table has been built.
                    ASPxGridView1.DataSource = _finalresult2;
                    ASPxGridView1.DataBind();
                }
            }
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Validate dates
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                // An end date before the start date stops the consult before the filters are saved
                // or the table is cleared, so the previous rows stay in place.
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Save date filters
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear existing data
            _finalresult2.Clear();

            // Record the action in audit log
            string msg = string.Format(
                Shared.Rm_GetString("ConsultPhc", "PT"),
                Shared.Rm_GetString("PhcManagementSoftware", "PT"),
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text,
                ASPxDateEdit1.Text,
                ASPxDateEdit2.Text);

            // The same localized template is filled for PT, EN, FR and ES with identical
            // arguments: the module name, the selected export type text, the employee selection
            // text and both dates as typed.
            string msgen = string.Format(
                Shared.Rm_GetString("ConsultPhc", "EN"),
                Shared.Rm_GetString("PhcManagementSoftware", "EN"),
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text,
                ASPxDateEdit1.Text,
                ASPxDateEdit2.Text);

            string msgfr = string.Format(
                Shared.Rm_GetString("ConsultPhc", "FR"),
                Shared.Rm_GetString("PhcManagementSoftware", "FR"),
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text,
                ASPxDateEdit1.Text,
                ASPxDateEdit2.Text);

            string msges = string.Format(
                Shared.Rm_GetString("ConsultPhc", "ES"),
                Shared.Rm_GetString("PhcManagementSoftware", "ES"),
                ASPxRadioButtonList1.SelectedItem.Text,
                SelectionTree.DdNodes.Text,
                ASPxDateEdit1.Text,
                ASPxDateEdit2.Text);

            // The consult and the file creation are both logged under this same audit identifier,
            // with the current user's id and the origin "Portal".
            TimeTrackLogic.Logic.Core.addSystemAudit(
                "4a6e396f-1d89-4f5d-b315-097aa408b859",
                msg, msgen, msgfr, msges,
                TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                "Portal");

            // Load and display data
            loadData();

            // Show message if no data was found
            if (_finalresult2.Rows.Count == 0)
            {
                // The alert only informs; the empty table is still bound below, so the grid drops
                // the rows of any earlier consult.
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            ASPxGridView1.DataSource = _finalresult2;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Building the file relies on the rows of the last consult. With none, an error alert is
        /// shown and neither a file nor an audit entry is written.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Validate data exists
            if (_finalresult2.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            // Generate and save file
            BuildConfFile1();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on every load, postbacks included, before the first-load branch, so breadcrumb,
        /// menu, grid, label, button and radio item texts all follow the current language.
        /// </summary>
        private void loadLanguageResources()
        {
            // Breadcrumbs authomatisation
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.PhcManagementSoftware);

            // Menu Names
            SetActiveMenuItems("ParentImportExport", "PHCfile");

            ConfigureGridResources(ASPxGridView1);

            // Get resources
            PageHeaderLabel.Text = Resources.Localization.Resx.PhcManagementSoftware;
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";

            // Items 0, 1 and 2 get the texts for all, extra hours and absences. AddEmployeeData
            // and BuildConfFile1 branch on the item values "0", "1" and "2".
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;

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
        /// Creates the structure of the data table that will be used to store the exported data
        /// </summary>
        private void BuildFinalTable()
        {
            // Every column is a string, so numbers and dates are formatted once when rows are
            // added and BuildConfFile1 only pads, cuts or strips text.
            _finalresult2 = new DataTable();
            _finalresult2.Columns.Add("company", typeof(string));
            _finalresult2.Columns.Add("numberEmployee", typeof(string));
            _finalresult2.Columns.Add("nameEmployee", typeof(string));
            _finalresult2.Columns.Add("date", typeof(string));
            _finalresult2.Columns.Add("type", typeof(string));
            _finalresult2.Columns.Add("quantity", typeof(string));
            _finalresult2.Columns.Add("factor", typeof(string));
            _finalresult2.Columns.Add("code", typeof(string));
            _finalresult2.Columns.Add("codeDepartment", typeof(string));
        }

        /// <summary>
        /// Appends rows for each employee selected in SelectionTree, in the order returned. It
        /// never clears the table, so ButtonImport_Click clears it first to avoid duplicated rows.
        /// </summary>
        private void loadData()
        {
            // Get selected employees
            foreach (EmployeeReportDto item in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(item.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds one employee's extra-hour rows (type "02") and then absence rows (type "01") for
        /// the chosen range, depending on the selected export type. Each part has its own try
        /// block, so a failure in the extra hours is logged and the absences are still added.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            // Set only by option "0" and read again by the absence part below, so it is decided
            // before either query runs.
            bool general = false;

            // Extra Hours
            try
            {
                // Check if option "All" or "Extra Hours"
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                    general = true;

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || general)
                {
                    DataTable dt = null;

                    // The range runs from midnight of the start date to 23:59:59 of the end date,
                    // so records on the last chosen day are included.
                    dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(
                        idEmployee,
                        ASPxDateEdit1.Date.Date,
                        ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),
                        "");

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Stays 0 when the employee has no "minExtraHoursToExport" parameter or
                        // reading it fails, and 0 turns off the deduction below. If the parameter
                        // appears in more than one row, the last one wins.
                        int minExtraHouresToIgnore = 0;

                        /// Obter o número mínimo de horas extra a ignorar
                        try
                        {
                            DataTable dtH = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                            if (dtH != null && dtH.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtH.Rows.Count; i++)
                                {
                                    if (dtH.Rows[i]["name"].ToString() == "minExtraHoursToExport")
                                        minExtraHouresToIgnore = Convert.ToInt32(dtH.Rows[i]["value"]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            time.track.utils.Shared.Log.Error("", ex);
                        }

                        //obter dados do intervalo de datas para cada employee
                        foreach (DataRow row in dt.Rows)
                        {
                            // When the helper returns false for the row's idTypeExtraHours, the
                            // row is kept only if GetWorkResume returns records for that same day.
                            // Otherwise the row goes straight on to the quantity step.
                            if (!SharedUtils.IsTypeExtraHoursToIgnoreApproved(row["idTypeExtraHours"].ToString()))
                            { 
                                DataTable dt1 = TimeTrackLogic.Logic.DbMethods.GetWorkResume(Convert.ToDateTime(row["date"]).Date, Convert.ToDateTime(row["date"]).Date.AddDays(1).AddSeconds(-1), idEmployee, "", false, false, true,true, false, false);

                                if (dt1 == null || dt1.Rows.Count == 0) continue;
                            }
                            
                            /// Obter a quantidade de Hora extras a ignorar
                            string quantity = row["quantity"].ToString();
                            // The threshold is subtracted from each row. With a threshold of 2, a
                            // quantity of 3.5 becomes "1.50", while 1.5 (below it) and exactly 2
                            // (nothing left) skip the row. If parsing throws, the error is logged
                            // and the original quantity text is kept.
                            if (minExtraHouresToIgnore > 0)
                            {
                                try
                                {
                                    double quantityValue = SharedUtils.GetDouble(row["quantity"], 0);
                                    if (minExtraHouresToIgnore > quantityValue) continue;
                                    double quantityValue1 = quantityValue - minExtraHouresToIgnore;
                                    if (quantityValue1 > 0)
                                        quantity = string.Format("{0:0.00}", quantityValue1);
                                    else
                                        continue;
                                }
                                catch (Exception ex)
                                {
                                    time.track.utils.Shared.Log.Error("", ex);
                                }

                            }
                            // The HR number is used when it is not blank after trimming; otherwise
                            // the "number" column is used.
                            string employeeNumber = row["rhEmployeeNumber"].ToString().Trim();
                            if (row["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                employeeNumber = row["number"].ToString();

                            double quantityo = 0;

                            try
                            {
                                // Rounded to one decimal and later written with two, so 1.26
                                // becomes 1.3 and is stored as "1.30". If parsing throws,
                                // quantityo stays 0, which drops the row below.
                                quantityo = Math.Round(SharedUtils.GetDouble(quantity, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                time.track.utils.Shared.Log.Error("", ex);
                            }

                            double factor = 0;
                            try
                            {
                                // The factor keeps six decimals: 1.5 is stored as "1.500000" and
                                // later written to the file as "0001500000".
                                factor = Math.Round(SharedUtils.GetDouble(row["factor"].ToString(), 0), 6);
                            }
                            catch (Exception ex)
                            {
                                time.track.utils.Shared.Log.Error("", ex);
                            }

                            // Only positive rounded quantities are exported, so a quantity such as
                            // 0.04, which rounds to 0.0, is left out.
                            if (quantityo > 0)
                            {
                                _finalresult2.Rows.Add();
                                // The company column is the decrypted value of the row's "notes"
                                // field; BuildConfFile1 later cuts or zero-pads it to three
                                // characters.
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["company"] = CryptorEngine.Decrypt(row["notes"].ToString());
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["numberEmployee"] = employeeNumber;
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["nameEmployee"] = row["emplName"];
                                // Dates are stored as yyyy-MM-dd text so they go into the file
                                // unchanged.
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["date"] = Convert.ToDateTime(row["date"]).ToString("yyyy-MM-dd");
                                // Type "02" marks extra-hour rows in the file; absence rows use
                                // "01".
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["type"] = "02";
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["quantity"] = quantityo.ToString("0.00");
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["factor"] = factor.ToString("0.000000");
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["code"] = row["code"];
                                _finalresult2.Rows[_finalresult2.Rows.Count - 1]["codeDepartment"] = row["departmentCode"];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodExtraHours PHC Soft", ex);
            }

            // Absences
            try
            {
                // Check if option "All" or "Absences"
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || general)
                {
                    // Runs when option "2" is selected or when general was set by option "0", over
                    // the same midnight-to-23:59:59 range as the extra hours.
                    DataTable dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);

                    // Check if has absences for this employee

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // The duration is built from the whole "hours" and "minutes"
                                // columns, and rows where both are zero are skipped.
                                TimeSpan duration = new TimeSpan(Convert.ToInt32(dt.Rows[i]["hours"]), Convert.ToInt32(dt.Rows[i]["minutes"]), 0);

                                if (duration.TotalMinutes > 0)
                                {
                                    string employeeNumber = dt.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                                    if (dt.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                        employeeNumber = dt.Rows[i]["number"].ToString();

                                    string durationEdited = "";

                                    if (duration.Minutes != 0)
                                    {
                                        // Minutes round to half hours: 1 to 30 gives ",50" and 31
                                        // to 59 moves up to the next hour, so 2:20 gives "2,50" and
                                        // 2:45 gives "3,00".
                                        if (duration.Minutes > 30)
                                            durationEdited = ((int)duration.TotalHours + 1).ToString() + ",00";
                                        else
                                            durationEdited = ((int)duration.TotalHours).ToString() + ",50";

                                    }
                                    else
                                        durationEdited = ((int)duration.TotalHours).ToString() + ",00";

                                    _finalresult2.Rows.Add();
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["company"] = CryptorEngine.Decrypt(dt.Rows[i]["notes"].ToString());
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["numberEmployee"] = employeeNumber;
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["nameEmployee"] = dt.Rows[i]["emplName"];
                                    // Each absence record gives one row, dated by its start date
                                    // only.
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["date"] = Convert.ToDateTime(dt.Rows[i]["startDate"]).ToString("yyyy-MM-dd");
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["type"] = "01";
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["quantity"] = durationEdited;
                                    // Absence quantities use a comma as decimal mark and a fixed
                                    // factor of "0.000000", which BuildConfFile1 writes as ten
                                    // zeros.
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["factor"] = "0.000000";
                                    // For absences the code column takes the record's codeReason,
                                    // not its code column as for extra hours.
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["code"] = dt.Rows[i]["codeReason"];
                                    _finalresult2.Rows[_finalresult2.Rows.Count - 1]["codeDepartment"] = dt.Rows[i]["departmentCode"];
                                }
                            }
                        }
                    }

                    dt = null;
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodAbsences PHC Soft", ex);
            }
        }

        /// <summary>
        /// Writes _finalresult2 to a fixed-width text file in DownloadsPath, one line per row with
        /// every field followed by a single space. It then opens the file's download URL in a new
        /// window and shows a success alert. Write errors are logged and reported with an error
        /// alert, and the outer try does the same for failures in the audit or in creating the
        /// file.
        /// </summary>
        private void BuildConfFile1()
        {
            try
            {
                // Record file creation action in audit log
                string msg = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "PHC");
                string msgen = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "PHC");
                string msgfr = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "PHC");
                string msges = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "PHC");

                TimeTrackLogic.Logic.Core.addSystemAudit(
                    "4a6e396f-1d89-4f5d-b315-097aa408b859",
                    msg, msgen, msgfr, msges,
                    TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                    "Portal");

                // Generate file name based on the selected export type
                string path = "PHC_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // The base name joins a minute timestamp with a dashless GUID, so exports made in
                // the same minute get different names. Options 1 and 2 prefix the localized
                // extra-hours text (spaces removed) or absences text, and option 0 keeps the base
                // name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        path = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + path;
                        break;
                    case 2:
                        path = Resources.Localization.Resx.Absences + path;
                        break;
                }
                string fileName = Path.Combine(TimeTrackLogic.DownloadsPath, path);
                Utils.EnsureDirectoryExists(fileName);
                // File.CreateText creates or overwrites the file and writes UTF-8; the writer is
                // closed after the inner try.
                StreamWriter swFile = File.CreateText(fileName);

                // Write the data to the file
                try
                {
                    string linha1;
                    // Quantity and factor are read from the grid's bound table, which Page_Load
                    // and ButtonImport_Click set to _finalresult2, so row i points to the same
                    // record in both.
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult2.Rows.Count; i++)
                    {
                        // Format company code (max 3 characters)
                        string parte1 = _finalresult2.Rows[i]["company"].ToString();
                        // The company field is always exactly three characters: "7" becomes "007"
                        // and "ABCD" becomes "ABC".
                        if (parte1.Length > 3)
                            parte1 = parte1.Substring(0, 3);

                        // Pad with leading zeros if needed
                        while (parte1.Length < 3)
                            parte1 = "0" + parte1;

                        linha1 = parte1;
                        linha1 += " ";

                        // Format employee number (leading zeros, min 11 characters)
                        string parte2 = _finalresult2.Rows[i]["numberEmployee"].ToString();
                        // The employee number is padded to at least 11 characters but never cut,
                        // so "123" becomes "00000000123" and a longer number widens the line.
                        while (parte2.Length < 11)
                            parte2 = "0" + parte2;

                        linha1 += parte2;
                        linha1 += " ";

                        // Format employee name (max 20 characters)
                        string parte3 = _finalresult2.Rows[i]["nameEmployee"].ToString();
                        // Names are cut or space-padded to exactly 20 characters so the following
                        // fields keep their columns.
                        if (parte3.Length > 20)
                            parte3 = parte3.Substring(0, 20);

                        // Pad with spaces if needed
                        while (parte3.Length < 20)
                            parte3 += " ";

                        linha1 += parte3;
                        linha1 += " ";

                        // Add date (already formatted)
                        linha1 += _finalresult2.Rows[i]["date"].ToString();
                        linha1 += " ";

                        // Add record type
                        linha1 += _finalresult2.Rows[i]["type"].ToString();
                        linha1 += " ";

                        // Format quantity (leading zeros, min 10 characters)
                        string quantityStr = dt.Rows[i]["quantity"].ToString()
                            .Replace(",", "")
                            .Replace(".", "");
                        // Removing the separator gives implied decimals: "1.50" becomes "150" and
                        // then "0000000150"; absences "2,50" become "0000000250", also with two
                        // decimal places.
                        while (quantityStr.Length < 10)
                            quantityStr = "0" + quantityStr;

                        linha1 += quantityStr;
                        linha1 += " ";

                        // Format factor (leading zeros, min 10 characters)
                        string factorStr = dt.Rows[i]["factor"].ToString()
                            .Replace(",", "")
                            .Replace(".", "");
                        // The factor gets the same digit stripping and zero padding as the
                        // quantity; absence rows always give "0000000000".
                        while (factorStr.Length < 10)
                            factorStr = "0" + factorStr;

                        linha1 += factorStr;
                        linha1 += " ";

                        // Format code (leading zeros, min 3 characters)
                        string codeStr = _finalresult2.Rows[i]["code"].ToString();
                        // Codes shorter than three characters are zero-padded, so "5" becomes
                        // "005"; longer codes are kept whole.
                        while (codeStr.Length < 3)
                            codeStr = "0" + codeStr;

                        linha1 += codeStr;
                        linha1 += " ";

                        // Format department code (padded with spaces, min 24 characters)
                        string deptStr = _finalresult2.Rows[i]["codeDepartment"].ToString();
                        // The department code is space-padded to at least 24 characters and, like
                        // every field, is followed by one trailing space.
                        while (deptStr.Length < 24)
                            deptStr += " ";

                        linha1 += deptStr;
                        linha1 += " ";

                        // Write line to file
                        swFile.WriteLine(linha1);
                        linha1 = string.Empty;
                    }

                    // Open the generated file in a new window
                    FileInfo infoFile = new FileInfo(fileName);
                    if (infoFile.Exists)
                    {
                        // Only the file name is appended to DownloadsUrl, so that URL must serve
                        // the DownloadsPath folder. Registering through ScriptManager lets the
                        // window.open script run after a partial postback as well.
                        string url = TimeTrackLogic.DownloadsUrl + System.IO.Path.GetFileName(infoFile.Name);
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }

                    // Show success message
                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success", "");
                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }

                // Close the file when done
                if (swFile != null)
                    swFile.Close();
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }
        #endregion
    }
}
