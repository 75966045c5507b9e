/*
 * Lets a user pick employees and a date range, gathers each employee's absence rows from the SAP
 * logic into one table, shows them in the grid and writes them to a CSV file for download.
 * Page_Load checks access and rebuilds the SAP helper on every request, so both button handlers
 * can use it. Consult (ButtonImport_Click) replaces _finalresult17 and fills it employee by
 * employee. Create file (ButtonCreate_Click) refuses to run until a Consult has filled that table.
 */
using System;
using System.Web.UI;
using DevExpress.Web;
using DataLayer;
using time.track.logic.Dtos;
using System.Data;
using time.track.utils;
using System.IO;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;


namespace time.track_portal.ImportExport
{
    public partial class SAPExportCsvAll : BasePageExtended
    {
        /// <summary>
        /// Created fresh in Page_Load on each request from the current logic context;
        /// AddEmployeeData reads through it and BuildConfFile1 writes through it.
        /// </summary>
        private time.track.logic.SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // In cloud mode access is always allowed; otherwise the licence's export module flag
            // decides, and a missing logic object or licence counts as not allowed.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ?  TimeTrackLogic?.fLicence?.ModuleExportation ?? false : true))
            {
                return;
            }

            loadLanguageResources();
            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);
            // On the first load the date pickers take the stored filter dates; on postbacks the
            // grid is rebound so paging and other grid callbacks still have rows.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                //Set the datasource once more for the datatable to persist after the several postbacks.
                if (_finalresult17 != null)
                {
                    ASPxGridView1.DataSource = _finalresult17;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = "SAP - CSV";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;

            ASPxGridView1.SettingsPager.Summary.Text = Resources.Localization.Resx.NoDataForPages;
            ASPxGridView1.SettingsText.GroupPanel = Resources.Localization.Resx.GroupColumns;
            ASPxGridView1.SettingsText.EmptyDataRow = Resources.Localization.Resx.NoData;
            ASPxGridView1.SettingsLoadingPanel.Text = Resources.Localization.Resx.Refresh;
            ASPxGridView1.SettingsPager.AllButton.Text = Resources.Localization.Resx.AllF;
            ASPxGridView1.SettingsPager.Summary.AllPagesText = Resources.Localization.Resx.Page02Records;
            ASPxGridView1.SettingsPager.Summary.Text = Resources.Localization.Resx.Page02Records;
            ASPxGridView1.SettingsPager.NextPageButton.Text = Resources.Localization.Resx.Next;
            ASPxGridView1.SettingsPager.PrevPageButton.Text = Resources.Localization.Resx.Previous;
            // Captions are matched by column Name, not by position, so columns with other names
            // keep the captions set in the markup.
            for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
            {
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("rhEmployeeNumber"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.Number;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("name"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.Name;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("startDate"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.StartDate;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("endDate"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.EndDate;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("reasonName"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.AbsenceReason;
                }
            }
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date earlier than the start is rejected; equal dates give a one-day
            // range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // A new table on every Consult drops earlier results; the column order must match the
            // SAP table's, because rows are copied in by position.
            _finalresult17 = new DataTable();

            _finalresult17.Columns.Add("rhEmployeeNumber", typeof(string));
            _finalresult17.Columns.Add("emplName", typeof(string));
            _finalresult17.Columns.Add("codereason", typeof(string));
            _finalresult17.Columns.Add("reasonName", typeof(string));
            _finalresult17.Columns.Add("date", typeof(string));
            _finalresult17.Columns.Add("quantity", typeof(string));
            _finalresult17.Columns.Add("timespan", typeof(TimeSpan)); 

            loadData();

            ASPxGridView1.DataSource = _finalresult17;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // One query per selected employee, and rows are appended in the order the tree returns
            // the nodes.
            foreach (EmployeeReportDto node in this.SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            // The end date is widened to the last second of its day, so an end date at 00:00
            // becomes 23:59:59 of that same day. When no report option is selected, 0 is passed to
            // SharedUtils.GetInt.
            DataTable dt = sap.GetAllDataToCsv(idEmployee, ASPxDateEdit1.Date,
                ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), SharedUtils.GetInt(ASPxRadioButtonList1?.SelectedItem?.Value ?? 0));
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // ItemArray copies values by position, so a source table with a different
                    // column order would put values under the wrong headers.
                    _finalresult17.Rows.Add(dt.Rows[i].ItemArray);
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Guards against exporting before any Consult, or after a Consult that found no rows.
            if (_finalresult17 == null || _finalresult17.Rows.Count == 0)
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
                // The name has minute precision, and a unique suffix gives two exports in the same
                // minute their own files.
                string fileName = $"SAP_{DateTime.Now.ToString("yyyyMMdd_HHmm")}_{Guid.NewGuid():N}.csv";

                // Caminho para salvar o arquivo
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

                // The table is handed over whole; success is then judged by whether the file
                // exists on disk.
                sap.GenerateFileAllDataToCsv(filePath, _finalresult17);

                FileInfo fileDownload = new FileInfo(filePath);
                if (fileDownload.Exists)
                {
                    string filedownloadUrl = TimeTrackLogic.DownloadsUrl + fileDownload.Name;
                    // Registering the script through ScriptManager lets it run after an
                    // UpdatePanel partial postback, opening the download in a new window.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow",
                    "window.open('" + filedownloadUrl + "','_blank');", true);
                }

                ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure while naming, writing or linking the file is logged, and the user
                // only sees a generic error.
                time.track.utils.Shared.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile + "!", "Error");
            }
        }
    }
}
