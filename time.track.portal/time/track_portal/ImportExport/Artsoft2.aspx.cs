/*
 * Builds an export of overtime and absence events for the employees picked in the selection tree
 * over a date range, shows it in a grid and writes it as a tab-separated .ASC file to the
 * downloads folder. The first load restores the stored date filters and creates an empty table.
 * The Consult button rebuilds that table: loadData calls AddEmployeeData once per selected
 * employee, and each call appends rows. The Create File button then writes the rows held in
 * _finalresultArtsoft, so Consult must run first. Postbacks rebind the grid to the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

using Resources = time.track.resources.Resources;
using Shared = time.track.utils.Shared;
namespace time.track_portal.ImportExport
{
    public partial class Artsoft2 : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Access is granted in cloud mode or when the licence has the exportation module; the
            // null-conditionals make a missing logic object or licence count as false. When
            // validation fails the method returns before localizing or loading anything.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) ||
(TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            // Runs on every request, postbacks included, so labels and radio texts are set again
            // each time.
            loadLanguageResources();

            // Only the first GET records the page-view audit and restores the date editors from
            // the filters that ButtonImport_Click saves.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Artsoft2", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is given the current table again, so grid
                // callbacks such as paging have a data source.
                if (_finalresultArtsoft != null)
                {
                    ASPxGridView1.DataSource = _finalresultArtsoft;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Artsoft2");
            SetActiveMenuItems("ParentImportExport", "Artsoft2");
            ConfigureGridResources(ASPxGridView1);

            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            // The item order is relied on elsewhere: index 0 is all, 1 is overtime, 2 is absences,
            // matching the values "0", "1" and "2" compared in AddEmployeeData.
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;

            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
            PageHeaderLabel.Text = "Artsoft2";
            
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Replaces the table with a new, empty one of 14 string columns. Their order is the field
        /// order BuildConfFile1 writes on each file line, so adding or moving a column changes the
        /// file layout.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresultArtsoft = new DataTable();
            _finalresultArtsoft.Columns.Add("NrEmpr", typeof(string));
            _finalresultArtsoft.Columns.Add("DataEf", typeof(string));
            _finalresultArtsoft.Columns.Add("DataVal", typeof(string));
            _finalresultArtsoft.Columns.Add("Evento", typeof(string));
            _finalresultArtsoft.Columns.Add("EventID", typeof(string));
            _finalresultArtsoft.Columns.Add("HrMinIni", typeof(string));
            _finalresultArtsoft.Columns.Add("HrMinFim", typeof(string));
            _finalresultArtsoft.Columns.Add("TipoUnid", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUni", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUniDec", typeof(string));
            _finalresultArtsoft.Columns.Add("Valor", typeof(string));
            _finalresultArtsoft.Columns.Add("CategDesc", typeof(string));
            _finalresultArtsoft.Columns.Add("EventDesc", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUnidFmt", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Compares full DateTime values and returns before anything is stored or rebuilt, so
            // an invalid range leaves the previous table and filters untouched.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the range here is what lets the next first-time load of the page restore it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // A fresh table each time keeps repeated consults from piling up rows.
            BuildFinalTable();
            loadData();

            // With no rows the user gets an info message, but the audit and the grid binding still
            // run and show an empty grid.
            if (_finalresultArtsoft.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // One audit message per language, each filled with the page name, the selected export
            // type text, the selected nodes text and both date texts.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859",
                string.Format(Shared.Rm_GetString("ConsultArtsoft2", "PT"), "Artsoft2",
                    ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text,
                    ASPxDateEdit2.Text),
                string.Format(Shared.Rm_GetString("ConsultArtsoft2", "EN"), "Artsoft2",
                    ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text,
                    ASPxDateEdit2.Text),
                string.Format(Shared.Rm_GetString("ConsultArtsoft2", "FR"), "Artsoft2",
                    ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text,
                    ASPxDateEdit2.Text),
                string.Format(Shared.Rm_GetString("ConsultArtsoft2", "ES"), "Artsoft2",
                    ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text,
                    ASPxDateEdit2.Text),
                TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


            ASPxGridView1.DataSource = _finalresultArtsoft;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows are appended in the order the selection tree returns the employees.
            List<EmployeeReportDto> nodesReport = SelectionTree.GetSelectedNodesReport();
            foreach (var nodeKey in nodesReport)
            {
                AddEmployeeData(nodeKey.IdEmployees.ToString());
            }

        }

        /// <summary>
        /// The overtime and absence sections each sit in their own try block. A failure in one is
        /// logged and the other still runs. Radio value "1" selects overtime, "2" absences and "0"
        /// both, through the extraHoursTotal flag.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            bool extraHoursTotal = false;
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                    extraHoursTotal = true;

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") ==
                    0 | extraHoursTotal)
                {
                    DataTable dtEmployeeExtraHours =
                        null;
                    // The end bound is the last second of the end day: an end day D becomes D at
                    // 23:59:59, so the whole end day is included.
                    dtEmployeeExtraHours = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee,
                        ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");
                    if (dtEmployeeExtraHours != null && dtEmployeeExtraHours.Rows.Count > 0)
                    {
                        #region "Parameter"

                        //Get Parameters
                        int minExtraHoursToExport = 0;
                        // Per-employee minimum is 0 unless a parameter row named
                        // minExtraHoursToExport exists; with several such rows the last one wins.
                        // A conversion error is logged and stops the scan, keeping whatever value
                        // was set before it.
                        try
                        {
                            DataTable dtEmployesParameter = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                            
                            if (dtEmployesParameter != null && dtEmployesParameter.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtEmployesParameter.Rows.Count; j++)
                                {
                                    if (dtEmployesParameter.Rows[j]["name"].ToString() == "minExtraHoursToExport")
                                    {
                                        minExtraHoursToExport = Convert.ToInt32(dtEmployesParameter.Rows[j]["value"]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("", ex);
                        }

                        #endregion

                        for (int i = 0; i < dtEmployeeExtraHours.Rows.Count; i++)
                        {
                            string quantity = dtEmployeeExtraHours.Rows[i]["quantity"].ToString();
                            // With a minimum set, only the excess over it is exported. Minimum 2
                            // and quantity 3.5 give "1.50"; a quantity equal to or below the
                            // minimum skips the row. If reading the quantity throws, the row keeps
                            // its unreduced quantity.
                            if (minExtraHoursToExport > 0)
                            {
                                try
                                {
                                    double quantityHours = SharedUtils.GetDouble(dtEmployeeExtraHours.Rows[i]["quantity"], 0);
                                    if (minExtraHoursToExport > quantityHours) continue;
                                    
                                    double quantityHoursDiff = quantityHours - minExtraHoursToExport;
                                    if (quantityHoursDiff > 0)
                                    {
                                        quantity = string.Format("{0:0.00}", quantityHoursDiff);
                                    }
                                    else
                                        continue;
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("", ex);
                                }
                            }

                            // The HR employee number is preferred; when it is blank after
                            // trimming, the internal number is used untrimmed.
                            string nrEmployee = dtEmployeeExtraHours.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                            if (dtEmployeeExtraHours.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                            {
                                nrEmployee = dtEmployeeExtraHours.Rows[i]["number"].ToString();
                            }

                            double quant = 0;
                            try
                            {
                                // Hours are rounded to one decimal, so minutes come out in steps
                                // of six. A parse failure leaves 0, and the row is then dropped by
                                // the check below.
                                quant = Math.Round(SharedUtils.GetDouble(quantity, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                Log.Error("", ex);
                            }

                            if (quant > 0)
                            {
                                // Example: 1.26 hours rounds to 1.3, giving a TimeSpan of 1h18m,
                                // so Valor is "78" and NrUnidFmt is "1h 18m".
                                var t = TimeSpan.FromHours(quant);
                                // An empty row is added and then filled through the last index.
                                // Both sections append this way.
                                _finalresultArtsoft.Rows.Add();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = nrEmployee;
                                // Both date fields carry the row's date as yyyyMMdd, and below
                                // both time fields carry that same timestamp's HH:mm.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] =
                                    Convert.ToDateTime(dtEmployeeExtraHours.Rows[i]["date"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] =
                                    Convert.ToDateTime(dtEmployeeExtraHours.Rows[i]["date"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] =
                                    dtEmployeeExtraHours.Rows[i]["numberHours"].ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventID"] =
                                    dtEmployeeExtraHours.Rows[i]["code"].ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] =
                                    Convert.ToDateTime(dtEmployeeExtraHours.Rows[i]["date"]).ToString("HH:mm");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinFim"] =
                                    Convert.ToDateTime(dtEmployeeExtraHours.Rows[i]["date"]).ToString("HH:mm");
                                // Overtime rows have fixed unit type and unit counts of "0", their
                                // value in whole minutes and a fixed category text.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = "0";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUniDec"] = "0";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] =
                                    ((int) t.TotalMinutes).ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["CategDesc"] =
                                    "Trabalho Suplementar";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventDesc"] =
                                    dtEmployeeExtraHours.Rows[i]["description"].ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUnidFmt"] =
                                    string.Format("{0}h {1}m", t.Hours, t.Minutes);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Adding GetEmployeeDatePeriodExtraHours Artsoft2 Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 | extraHoursTotal)
                {
                    // Schedules are loaded from one day before the start through the end of the
                    // day after the end, keyed by date. They decide below whether an absence
                    // counts as a full day.
                    Dictionary<DateTime, ScheduleDto> schedulesPeriod = Core
                        .GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1),
                            SharedUtils.GetEndDay(ASPxDateEdit2.Date.AddDays(1)));

                    DataTable dtAbsences =
                        null;
                    // Same inclusive range as the overtime query, ending at 23:59:59 of the end
                    // day.
                    dtAbsences = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee,
                        ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                    if (dtAbsences != null && dtAbsences.Rows.Count > 0 && dtAbsences != null &&
                        dtAbsences.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtAbsences.Rows.Count; i++)
                        {
                            // Duration comes from the hours and minutes columns. A value that
                            // Convert.ToInt32 rejects throws to the outer catch, so the remaining
                            // absences of this employee are not added.
                            TimeSpan t = new TimeSpan(Convert.ToInt32(dtAbsences.Rows[i]["hours"]),
                                Convert.ToInt32(dtAbsences.Rows[i]["minutes"]), 0);

                            // Zero-length absences produce no row.
                            if (t.TotalMinutes > 0)
                            {
                                string nrEmployee = dtAbsences.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                                if (dtAbsences.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                {
                                    nrEmployee = dtAbsences.Rows[i]["number"].ToString();
                                }

                                _finalresultArtsoft.Rows.Add();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = nrEmployee;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] =
                                    Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] =
                                    Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]).ToString("yyyyMMdd");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] =
                                    dtAbsences.Rows[i]["abbreviation"].ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventID"] =
                                    dtAbsences.Rows[i]["codeReason"].ToString();
                                // The start time comes from startDate and the end time from
                                // endDate, unlike overtime rows, where both come from one date.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] =
                                    Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]).ToString("HH:mm");
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinFim"] =
                                    Convert.ToDateTime(dtAbsences.Rows[i]["endDate"]).ToString("HH:mm");

                                // Defaults used when the start day has no schedule entry or the
                                // employee has no schedule that day: the absence is exported as
                                // one day with value "1".
                                string daysType = "1";
                                string hours = "1";
                                string nrUnidFmt = "1";

                                // Lookups use only the date part of startDate, so an absence is
                                // matched against the schedule of the day it starts on.
                                if (schedulesPeriod.ContainsKey(Convert.ToDateTime(dtAbsences.Rows[i]["startDate"])
                                    .Date) && schedulesPeriod[Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]).Date]
                                    .EmployeeHasSchedule)
                                {
                                    DateTime minWorkTime = schedulesPeriod[Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]).Date].MinWorkHours;
                                    // An absence whose length equals the day's minimum work hours
                                    // (hour and minute of MinWorkHours) is a full day ("1.00
                                    // dias"). Otherwise it is exported in minutes. With
                                    // MinWorkHours 08:00, an 8h0m absence is a day, while 4h15m
                                    // gives TipoUnid "0", Valor "255" and "4h 15m".
                                    if (minWorkTime.Hour == (int)t.TotalHours &&
                                        minWorkTime.Minute == t.Minutes)
                                    {
                                        daysType = "1";
                                        hours = "1";
                                        nrUnidFmt = "1.00 dias";
                                    }
                                    else
                                    {
                                        daysType = "0";
                                        hours = ((int) t.TotalMinutes).ToString();
                                        // TotalHours is used so absences of 24 hours or more keep
                                        // their full hour count in the text.
                                        nrUnidFmt = string.Format("{0}h {1}m", (int)t.TotalHours, t.Minutes);
                                    }
                                }

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = daysType;
                                // Absence rows always carry "100" in both unit-count fields, where
                                // overtime rows carry "0".
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "100";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUniDec"] = "100";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] = hours;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["CategDesc"] = "Faltas";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventDesc"] =
                                    dtAbsences.Rows[i]["reasonName"].ToString();
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUnidFmt"] = nrUnidFmt;
                            }
                        }
                    }

                    dtAbsences = null;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Adding GetEmployeeDatePeriodAbsences Artsoft2 Soft", ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The file is built from the table filled by the last Consult, so without rows nothing
            // is written.
            if (_finalresultArtsoft.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // The export audit is recorded before the file is created, so it is logged even
                // when file creation fails.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859",
                    string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Artsoft2"),
                    string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Artsoft2"),
                    string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Artsoft2"),
                    string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Artsoft2"),
                TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


                // The name is stamped to the minute, with a unique suffix so two exports of the
                // same type within one minute get their own files.
                string fileName = "GRHEVP_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".ASC";

                // Overtime-only exports get the localized overtime label with spaces removed as a
                // prefix, absence-only exports the localized absence label; "all" (0) keeps the
                // bare name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        fileName = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + fileName;
                        break;
                    case 2:
                        fileName = Resources.Localization.Resx.Absences + fileName;
                        break;
                }

                //Artsoft2
                string wFinalName = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

                // CreateText creates the file or overwrites one of the same name. If it throws,
                // the outer catch logs the error and reports it.
                StreamWriter strWritter = File.CreateText(wFinalName);
                try
                {
                    for (int i = 0; i < _finalresultArtsoft.Rows.Count; i++)
                    {
                        // One line per row with the 14 columns separated by tabs in table order.
                        // No header line is written.
                        string formattedLine = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}",
                            _finalresultArtsoft.Rows[i]["NrEmpr"],
                            _finalresultArtsoft.Rows[i]["DataEf"], _finalresultArtsoft.Rows[i]["DataVal"],
                            _finalresultArtsoft.Rows[i]["Evento"], _finalresultArtsoft.Rows[i]["EventID"],
                            _finalresultArtsoft.Rows[i]["HrMinIni"], _finalresultArtsoft.Rows[i]["HrMinFim"],
                            _finalresultArtsoft.Rows[i]["TipoUnid"], _finalresultArtsoft.Rows[i]["NrUni"],
                            _finalresultArtsoft.Rows[i]["NrUniDec"], _finalresultArtsoft.Rows[i]["Valor"],
                            _finalresultArtsoft.Rows[i]["CategDesc"], _finalresultArtsoft.Rows[i]["EventDesc"],
                            _finalresultArtsoft.Rows[i]["NrUnidFmt"]
                        );

                        strWritter.WriteLine(formattedLine);
                    }

                    // CreateText already created the file, so it exists here even though buffered
                    // lines are flushed only when the writer closes below. The browser opens the
                    // URL after this response, by which time the writer has been closed.
                    FileInfo file = new FileInfo(wFinalName);
                    if (file.Exists)
                    {
                        // The download URL is DownloadsUrl plus the bare file name, matching the
                        // file placed under DownloadsPath.
                        string fileUrl = TimeTrackLogic.DownloadsUrl + file.Name; 
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow",
                            "window.open('" + fileUrl + "','_blank');", true);
                    }

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
                }
                catch (Exception ex)
                {
                    Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }

                // The writer is closed after the inner try, so it is closed even when writing a
                // line failed and the inner catch reported it.
                if (strWritter != null) strWritter.Close();
            }
            catch (Exception ex)
            {
                // Covers failures before writing starts: the audit, building the name, the type
                // conversion and creating the file.
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
