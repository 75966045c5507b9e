/*
 * Builds a table of extra-hour and absence rows for the selected employees and date range, shows
 * it in a grid, and writes it as a comma-separated text file for download. On the first request
 * the page fills the date editors from the saved filters and creates an empty table. The Consult
 * button checks the range, saves it as the new filters, empties the table, adds rows for each
 * selected employee, writes an audit entry and binds the grid. The Create File button writes the
 * rows already in the table, so Consult has to run before it. The table in _finalresultArtsoft is
 * shared by these handlers, and Page_Load rebinds the grid to it on every postback or callback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.utils;
using DataLayer;
using System.IO;
using time.track.logic;
using time.track.logic.Dtos;

using SharedUtils = time.track.logic.SharedUtils;
namespace time.track_portal.ImportExport
{
    public partial class Artsoft : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs either a cloud install or a licence with the export module enabled. The
            // null-conditional checks make a missing logic or licence object count as no access,
            // and the page stops here when the check fails.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;
            // Labels are set on every request, postbacks and callbacks included, so the texts are
            // present whatever the request type.
            loadLanguageResources();

            // Only the first request seeds the date editors from the stored filters, so the range
            // last consulted comes back. It also creates the table that the Consult button later
            // clears.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Artsoft", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // The grid holds no rows of its own between requests, so it is rebound to the
                // current table whenever the table exists.
                if (_finalresultArtsoft != null)
                {
                    ASPxGridView1.DataSource = _finalresultArtsoft;
                    ASPxGridView1.DataBind();
                }
            }
        }

        void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "Artsoft");
            SetActiveMenuItems("ParentImportExport", "Artsoft");

            ConfigureGridResources(ASPxGridView1);

            ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.ExportType + ":";
            // The radio items are reached by position, so the list must hold at least three items,
            // in the order all, extra hours, absences.
            ASPxRadioButtonList1.Items[0].Text = time.track.resources.Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = time.track.resources.Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = time.track.resources.Resources.Localization.Resx.Absences;

            ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";

            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;
            PageHeaderLabel.Text = "Artsoft";
        }

        void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// All nine columns are strings, so each value is formatted before it is stored. The column
        /// names are the keys the row builders and the file writer use.
        /// </summary>
        void BuildFinalTable()
        {
            _finalresultArtsoft = new System.Data.DataTable();
            _finalresultArtsoft.Columns.Add("NrEmpr", typeof(string));
            _finalresultArtsoft.Columns.Add("DataEf", typeof(string));
            _finalresultArtsoft.Columns.Add("DataVal", typeof(string));
            _finalresultArtsoft.Columns.Add("Evento", typeof(string));
            _finalresultArtsoft.Columns.Add("HrMinIni", typeof(string));
            _finalresultArtsoft.Columns.Add("TipoUnid", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUni", typeof(string));
            _finalresultArtsoft.Columns.Add("Valor", typeof(string));
            _finalresultArtsoft.Columns.Add("LocTrab", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal start and end dates are allowed, and the range is then a single day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The range is saved back to the employee's filters, and the next first load of the
            // page shows it again.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Clear removes rows but keeps the columns. It relies on the table made during the
            // first load.
            _finalresultArtsoft.Clear();
            loadData();
            // An empty result still goes on to the audit entry and the grid binding, so the grid
            // is shown empty.
            if (_finalresultArtsoft.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            // The same audit text is built in four languages with the same arguments: page name,
            // chosen export type, selected nodes text, and start and end date text. SelectedItem
            // must not be null here.
            string stringMessagePt = string.Format(time.track.logic.Shared.Rm_GetString("ConsultArtsoft", "PT"), "Artsoft",
                                                                                                                  ASPxRadioButtonList1.SelectedItem.Text,
                                                                                                                  SelectionTree.DdNodes.Text,
                                                                                                                  ASPxDateEdit1.Text,
                                                                                                                  ASPxDateEdit2.Text);

            string stringMessageEn = string.Format(time.track.logic.Shared.Rm_GetString("ConsultArtsoft", "EN"), "Artsoft",
                                                                                                                  ASPxRadioButtonList1.SelectedItem.Text,
                                                                                                                  SelectionTree.DdNodes.Text,
                                                                                                                  ASPxDateEdit1.Text,
                                                                                                                  ASPxDateEdit2.Text);

            string stringMessageFr = string.Format(time.track.logic.Shared.Rm_GetString("ConsultArtsoft", "FR"), "Artsoft",
                                                                                                                  ASPxRadioButtonList1.SelectedItem.Text,
                                                                                                                  SelectionTree.DdNodes.Text,
                                                                                                                  ASPxDateEdit1.Text,
                                                                                                                  ASPxDateEdit2.Text);

            string stringMessageEs = string.Format(time.track.logic.Shared.Rm_GetString("ConsultArtsoft", "ES"), "Artsoft",
                                                                                                                  ASPxRadioButtonList1.SelectedItem.Text,
                                                                                                                  SelectionTree.DdNodes.Text,
                                                                                                                  ASPxDateEdit1.Text,
                                                                                                                  ASPxDateEdit2.Text);

            // The same audit identifier is used here and when the file is created.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", stringMessagePt, stringMessageEn, stringMessageFr, stringMessageEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            ASPxGridView1.DataSource = _finalresultArtsoft;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Rows build up in the shared table in the order the selection tree returns the employees,
        /// one AddEmployeeData call each.
        /// </summary>
        void loadData()
        {
            List<EmployeeReportDto> selectedNodes = SelectionTree.GetSelectedNodesReport();

            foreach (var sn in selectedNodes)
            {
                AddEmployeeData(sn.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Extra hours and absences sit in separate try blocks, so a failure in the first block is
        /// logged and the absences are still read. A radio value of 0 runs both blocks, 1 only
        /// extra hours and 2 only absences.
        /// </summary>
        void AddEmployeeData(string idEmployee)
        {
            bool exportAll = false;
            //extra hours
            try
            {
                // If the radio has no value, ToString throws, exportAll stays false, and both
                // blocks end in their catch blocks without adding rows.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0) exportAll = true;
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || exportAll == true)
                {
                    DataTable rhPunches = null;

                    // The end bound is midnight after the end date minus one second, which is
                    // 23:59:59 on the end day, so records on the whole end day are included.
                    rhPunches = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");
                    if (rhPunches != null && rhPunches.Rows.Count > 0)
                    {
                        // A minExtra of zero means no threshold. When several parameter rows have
                        // the name, the last one wins, and a value that fails to convert is logged
                        // and keeps the earlier value.
                        int minExtra = 0;
                        try
                        {
                            DataTable parameters = new DataTable();
                            parameters = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                            if (parameters != null && parameters.Rows.Count > 0)
                            {
                                for (int i = 0; i < parameters.Rows.Count; i++)
                                {
                                    if (parameters.Rows[i]["name"].ToString() == "minExtraHoursToExport")
                                    {
                                        minExtra = Convert.ToInt32(parameters.Rows[i]["value"]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            time.track.utils.Shared.Log.Error("", ex);
                        }
                        for (int i = 0; i < rhPunches.Rows.Count; i++)
                        {
                            string quantity = rhPunches.Rows[i]["quantity"].ToString();
                            // The threshold is subtracted from each row's quantity. With minExtra
                            // 1, a quantity of 0.5 is skipped, 1 gives a difference of 0 and is
                            // skipped, and 2.5 becomes "1.50". If parsing throws, the row keeps
                            // its unreduced quantity.
                            if (minExtra > 0)
                            {
                                //check value
                                try
                                {
                                    double valor = SharedUtils.GetDouble(rhPunches.Rows[i]["quantity"], 0);
                                    if (minExtra > valor)
                                        continue;
                                    else
                                    {
                                        //garantir que nao se ultrapassa
                                        double valorComparador = valor - minExtra;
                                        if (valorComparador > 0)
                                        {
                                            quantity = string.Format("{0:0.00}", valorComparador);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    time.track.utils.Shared.Log.Error("", ex);
                                }
                            }
                            // Rows with no RH employee number fall back to the internal employee
                            // number.
                            string rhEmployyNr = rhPunches.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                            if (rhPunches.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                rhEmployyNr = rhPunches.Rows[i]["number"].ToString();
                            double horas = 0d;

                            try
                            {
                                // The quantity is rounded to one decimal, so 1.26 becomes 1.3. A
                                // parse failure leaves horas at 0, and the row is then dropped.
                                horas = Math.Round(SharedUtils.GetDouble(quantity, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                time.track.utils.Shared.Log.Error("", ex);
                            }

                            // Only positive hours produce a row.
                            if (horas > 0)
                            {
                                _finalresultArtsoft.Rows.Add();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = rhEmployyNr;
                                // Both dates come from the same date column as yyyyMMdd, and
                                // HrMinIni uses its time of day.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] = Convert.ToDateTime(rhPunches.Rows[i]["date"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] = Convert.ToDateTime(rhPunches.Rows[i]["date"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] = rhPunches.Rows[i]["code"];

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = Convert.ToDateTime(rhPunches.Rows[i]["date"]).ToString("HH:mm");

                                // In both blocks, TipoUnid 0 goes with a Valor given in minutes.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = "0";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                // Hours are turned into whole minutes, with the fraction dropped:
                                // 1.5 gives 90 and 0.1 gives 6.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] = ((int)TimeSpan.FromHours(horas).TotalMinutes).ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["LocTrab"] = "0";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodExtraHours Artsoft Soft", ex);
            }

            //absences
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || exportAll == true)
                {
                    // Schedules are loaded from the day before the start date through the end of
                    // the day after the end date, which is wider than the absence query. They are
                    // looked up by the date of each absence's start.
                    Dictionary<DateTime, ScheduleDto> schedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1), SharedUtils.GetEndDay(ASPxDateEdit2.Date.AddDays(1)));
                    DataTable rhPunches = null;

                    rhPunches = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                    if (rhPunches != null && rhPunches.Rows.Count > 0 && rhPunches != null && rhPunches.Rows.Count > 0)
                    {
                        for (int i = 0; i < rhPunches.Rows.Count; i++)
                        {
                            // A null hours or minutes value throws here, and the outer catch then
                            // ends the remaining absence rows for this employee.
                            TimeSpan ts = new TimeSpan(Convert.ToInt32(rhPunches.Rows[i]["hours"]), Convert.ToInt32(rhPunches.Rows[i]["minutes"]), 0);
                            // Absences with no duration are skipped.
                            if (ts.TotalMinutes > 0)
                            {
                                string rhEmployyNr = rhPunches.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                                if (rhPunches.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                    rhEmployyNr = rhPunches.Rows[i]["number"].ToString();

                                _finalresultArtsoft.Rows.Add();

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = rhEmployyNr;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] = Convert.ToDateTime(rhPunches.Rows[i]["startDate"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] = Convert.ToDateTime(rhPunches.Rows[i]["startDate"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] = rhPunches.Rows[i]["codeReason"];

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = Convert.ToDateTime(rhPunches.Rows[i]["startDate"]).ToString("HH:mm");

                                // The defaults of unit 1 and value 1 apply when there is no
                                // schedule entry for the day or the employee has no schedule.
                                string tipoUnidade = "1";
                                string valor = "1";

                                DateTime start = Convert.ToDateTime(rhPunches.Rows[i]["startDate"]);
                                if (schedules.ContainsKey(start.Date) && schedules[start.Date].EmployeeHasSchedule)
                                {
                                    DateTime minworkHours = schedules[start.Date].MinWorkHours;
                                    // An absence whose length equals the schedule's minimum work
                                    // time counts as one whole unit. Otherwise it is given in
                                    // minutes. With a minimum of 08:00, an absence of 8h0m gives
                                    // "1","1", and 4h30m gives "0","270", because (int)TotalHours
                                    // drops the fraction. A duration of 24 hours or more can never
                                    // match, because Hour only runs from 0 to 23.
                                    if (minworkHours.Hour == (int)ts.TotalHours && minworkHours.Minute == ts.Minutes)
                                    {
                                        tipoUnidade = "1";
                                        valor = "1";
                                    }
                                    else
                                    {
                                        tipoUnidade = "0";
                                        valor = ((int)ts.TotalMinutes).ToString();
                                    }
                                }

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = tipoUnidade;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] = valor;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["LocTrab"] = "0";
                            }
                        }
                    }
                    rhPunches = null;
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodAbsences Artsoft Soft", ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The file is written from rows loaded by an earlier Consult and is not queried again.
            // The table must therefore exist and hold rows.
            if (_finalresultArtsoft.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile1();
        }

        void BuildConfFile1()
        {
            try
            {
                // This audit entry is written before the file is made, so it is recorded even if
                // writing the file fails later.
                string stringMessagePt = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Artsoft");
                string stringMessageEn = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Artsoft");
                string stringMessageFr = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Artsoft");
                string stringMessageEs = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Artsoft");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", stringMessagePt, stringMessageEn, stringMessageFr, stringMessageEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The timestamp has minute resolution, and a unique suffix gives two exports in the
                // same minute with the same type their own files.
                string FileName = "Artsoft_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Value 1 prefixes the localized extra-hours text with its spaces removed, value 2
                // prefixes the absences text as it is, and value 0 adds no prefix. A value that
                // cannot be converted throws and lands in the outer catch.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        FileName = time.track.resources.Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + FileName;
                        break;
                    case 2:
                        FileName = time.track.resources.Resources.Localization.Resx.Absences + FileName;
                        break;
                }

                var serverFilePath = Path.Combine(TimeTrackLogic.DownloadsPath, FileName);
                // CreateText replaces any file of that name, and a missing folder throws into the
                // outer catch.
                StreamWriter outputFile = File.CreateText(serverFilePath);
                try
                {
                    string inputLine;
                    DataTable _finalresult = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresultArtsoft.Rows.Count; i++)
                    {
                        // Each row becomes nine comma-separated fields, with only the start time
                        // quoted, as in NrEmpr,yyyyMMdd,yyyyMMdd,Evento,"HH:mm",0,0,90,0. Values
                        // are written without escaping, so a comma inside one of them would shift
                        // the fields.
                        inputLine = string.Format("{0},{1},{2},{3},\"{4}\",{5},{6},{7},{8}", _finalresultArtsoft.Rows[i]["NrEmpr"],
                                                                                  _finalresultArtsoft.Rows[i]["DataEf"],
                                                                                  _finalresultArtsoft.Rows[i]["DataVal"],
                                                                                  _finalresultArtsoft.Rows[i]["Evento"],
                                                                                  _finalresultArtsoft.Rows[i]["HrMinIni"],
                                                                                  _finalresultArtsoft.Rows[i]["TipoUnid"],
                                                                                  _finalresultArtsoft.Rows[i]["NrUni"],
                                                                                  _finalresultArtsoft.Rows[i]["Valor"],
                                                                                  _finalresultArtsoft.Rows[i]["LocTrab"]);
                        outputFile.WriteLine(inputLine);
                    }

                    // CreateText already made the file, so it exists here. The writer is closed
                    // later in this method, before the browser runs the script that opens the
                    // link.
                    FileInfo mgFileInfo = new FileInfo(serverFilePath);
                    if (mgFileInfo.Exists)
                    {
                        string fileToOpen = TimeTrackLogic.DownloadsUrl + mgFileInfo.Name;
                        // The link is the downloads URL plus the file name, opened in a new window
                        // by a script registered under one fixed key.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fileToOpen + "','_blank');", true);
                    }

                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

                    _finalresult?.Dispose();
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }
                if (outputFile != null)
                    outputFile.Close();
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }
    }
}
