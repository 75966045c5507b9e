/*
 * Loads tasks from an uploaded pipe-separated text file into dtExcel, shows them in a grid, and
 * then adds or updates one task for each row with a numeric code. The upload handler saves the
 * file and keeps its path in session; Consult parses it into dtExcel; Import writes the rows
 * through DbMethods. Consult rebuilds the rows from the file each time, and Import needs at least
 * one row. A second button downloads an empty Excel template.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

namespace time.track_portal.ImportExport
{
    public partial class ImportTasksTxt : BasePageExtended
    {
        /// <summary>
        /// The path is kept in session because the upload and the Consult click arrive in separate
        /// requests.
        /// </summary>
        public string ImportTasksTxtFileName
        {
            get { return GetSessionValue<string>("ImportTasksTxtFileName"); }
            set { SetSessionValue("ImportTasksTxtFileName", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Tasks", "");
                LoadData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel != null)
                {
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            // Update breadcrumb
            UpdateBreadcrumbText(Resx.ImportExport, Resx.Tasks);

            // Highlight necessary left panels
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelMovements");

            PageHeaderLabel.Text = "Tarefas";
            ButtonImport.Text = Resx.Import;
        }

        private void LoadData()
        {
            // Columns are read by position later: 0 code, 1 name, 2 observations, 3 expected hours
            // as a DateTime, 4 the same time as text for display.
            dtExcel = new DataTable();
            dtExcel.Columns.Add("number", typeof(string));
            dtExcel.Columns.Add("name", typeof(string));
            dtExcel.Columns.Add("observations", typeof(string));
            dtExcel.Columns.Add("expectedHours", typeof(DateTime));
            dtExcel.Columns.Add("expectedHoursStr", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // At least one parsed row is needed; an empty table is rejected.
            if (dtExcel == null || dtExcel.Rows.Count < 1)
            {
                ShowAlertBox(Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                Log.Debug("Proccess txt file");
                for (int i = 0; i < dtExcel.Rows.Count; i++)
                {
                    string code = dtExcel.Rows[i][0].ToString();
                    // Only numeric codes are processed, but the code is passed on as the original
                    // string, so "007" stays "007".
                    if (int.TryParse(code, out int number))
                    {
                        // Looking the task up by code chooses between updating the first match and
                        // creating a new task.
                        var tempTask = TimeTrackLogic.Logic.DbMethods.getTaskManagementByCode(code);
                        if (tempTask != null && tempTask.Rows.Count > 0)
                        {
                            // An existing task keeps its stored profile, barcode, parent, unit,
                            // employee limits, index settings, cost center, device name and
                            // employee, and only its name, observations and expected hours come
                            // from the file.
                            TimeTrackLogic.Logic.DbMethods.AddOrUpdateTaskManagement(tempTask.Rows[0]["idTaskManagement"].ToString(), code, dtExcel.Rows[i][1].ToString(), tempTask.Rows[0]["idTaskManagementProfile"].ToString(),
                                1, tempTask.Rows[0]["barcodeNumber"].ToString(), tempTask.Rows[0]["idParent"].ToString(), "", tempTask.Rows[0]["idTaskManagementUnits"].ToString(),
                                Convert.ToInt32(tempTask.Rows[0]["minNumberEmployees"]), Convert.ToInt32(tempTask.Rows[0]["maxNumberEmployees"]), Convert.ToInt32(tempTask.Rows[0]["taskManagementIndexType"]),
                                Convert.ToInt32(tempTask.Rows[0]["taskManagementIndexValue"]),
                                tempTask.Rows[0]["idCostCenter"].ToString(), tempTask.Rows[0]["nameDevice"].ToString(), dtExcel.Rows[i][2].ToString(), Convert.ToDateTime(dtExcel.Rows[i][3]), "", "", null, "", tempTask.Rows[0]["idEmployees"].ToString(), "", "", "", "", "", "", "", "", false);
                        }
                        else
                        {
                            // First scenario - Add the task because don't exist
                            TimeTrackLogic.Logic.DbMethods.AddOrUpdateTaskManagement("-1", code, dtExcel.Rows[i][1].ToString(), "0c478f84-30b1-4ee7-a636-295799c9be24", 1, code, "", "", "00000000-0000-0000-0000-000000000000", 0, 0, 0, 0, "623e6c22-5f51-469d-851e-818b95d5bf32",
                                dtExcel.Rows[i][1].ToString(), dtExcel.Rows[i][2].ToString(), Convert.ToDateTime(dtExcel.Rows[i][3]), "", "", null, "", "", "", "", "", "", "", "", "", "", false);
                        }
                    }
                    else
                    {
                        Log.Debug("Ignore task, code is not a number");
                    }
                }

                // One failing row stops the loop and reaches the catch, so tasks already written
                // stay written and the success alert is not shown.
                ShowAlertBox(Resx.ProcessImportCompleted, "Success");
            }
            catch (Exception ex)
            {
                Log.Error("Error import users from excel", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // The template has four headed columns and no rows; any failure is only logged,
                // and the user gets no message.
                dt.Columns.Add("Código da tarefa", typeof(int));
                dt.Columns.Add("Nº Funcionário", typeof(string));
                dt.Columns.Add("Data - Hora", typeof(string));
                dt.Columns.Add("Entrada/Saída", typeof(string));

                DownloadExcelFile(Resx.ExcelFile, dt);
            }
            catch (Exception ex)
            {
                Log.Error("", ex);
            }
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Only the file name from the upload is kept and joined to tempPath, so a later upload
            // with the same name overwrites the earlier file.
            ImportTasksTxtFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(ImportTasksTxtFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows from earlier consults are dropped, so the grid shows only the current file.
                dtExcel.Rows.Clear();

                Log.Debug("Proccess file: " + ImportTasksTxtFileName);
                // A path without ".txt" is skipped silently and the grid is not rebound; a missing
                // path or unreadable file ends in the generic error alert.
                if (ImportTasksTxtFileName.Contains(".txt"))
                {
                    string[] lines = System.IO.File.ReadAllLines(ImportTasksTxtFileName);
                    foreach (string line in lines)
                    {
                        var columns = line.Split('|');
                        // A line needs at least four fields; shorter lines are skipped and fields
                        // after the fourth are ignored.
                        if (columns.Length > 3)
                        {
                            try
                            {
                                DateTime serverDate = new DateTime(2000, 1, 1);
                                // The duration is moved onto a fixed base day so it fits a
                                // DateTime column: "01:30" parses to 90 minutes, giving 01:30 on
                                // that day and "01:30:00" as text.
                                serverDate = serverDate.AddMinutes(TimeSpan.Parse(columns[3]).TotalMinutes);
                                dtExcel.Rows.Add(columns[0], columns[1], columns[2], serverDate,serverDate.ToString("HH:mm:ss"));
                            }
                            catch (Exception ex)
                            {
                                // A bad time only drops its own line; the other lines are still
                                // loaded.
                                Log.Error("", ex);
                            }
                        }
                    }
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                ShowAlertBox(Resx.ErrorLoadingEmployeesFileIncoherent, "error");
                Log.Error("Error open: " + ex.Message, ex);
            }
        }
    }
}
