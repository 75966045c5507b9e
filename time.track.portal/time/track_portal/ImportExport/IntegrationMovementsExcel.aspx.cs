/*
 * Imports clock movements from an uploaded Excel sheet, one per row, as task-machine movements for
 * the employee named by number. The upload handler saves the file and keeps its path in session.
 * The consult button loads the first worksheet into dtExcel and shows it, and Page_Load binds it
 * again on postbacks. ButtonImport_Click checks each row in turn: employee number, whether the
 * employee exists, date, locked day, task code and movement type. It adds a movement for each row
 * that passes and collects the failing row indexes per check, then shows a summary of alerts at
 * the end.
 */
using DevExpress.Web;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DataLayer;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.Enums;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationMovementsExcel : BasePageExtended
    {
        /// <summary>
        /// Holds the full server path of the uploaded file in session, so the consult click can
        /// open the file the upload request saved.
        /// </summary>
        public string IntegrationMovementsExcelFileName
        {
            get
            {
                return GetSessionValue<string>("IntegrationMovementsExcelFileName");
            }
            set
            {            
                SetSessionValue("IntegrationMovementsExcelFileName", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
		    // Access needs cloud mode or the exportation module in the licence. A missing logic
		    // object or licence counts as false, and a failed check stops the page setup.
		    if(!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();
            // The first GET audits the view and prepares the temp path. Postbacks and callbacks
            // give the grid dtExcel again, because a data source set in code is not kept between
            // requests.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Excel");
                UpdateTempPath();
            }
            else
            {
                if (dtExcel != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelMovements");

            //Resources
            PageHeaderLabel.Text = "Excel";
            ButtonImport.Text = Resx.Import;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // With at most one row there is only the header, so nothing can be imported.
            if (dtExcel == null || dtExcel.Rows.Count <= 1)
            {
                ShowAlertBox(Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                Shared.Log.Debug("Proccess excel file");

                // There is one list per kind of failure, and each holds dtExcel row indexes that
                // drive the alerts at the end. Indexes start at 0 with the sheet's first row, so a
                // bad sheet row 3 is reported as 2.
                List<int> errorRowsNumberEmployee = new();
                List<int> errorRowsEmployeeNotFound = new();
                List<int> errorRowsTaskNotFound = new();
                List<int> errorRowsDateNotFound = new();
                List<int> errorRowsMovTypeNotFound = new();
                List<int> errorRowsInsert = new();

                // The loop starts at row 0. A text header there fails the employee-number parse
                // and is skipped silently by the i != 0 test below. A numeric first row is
                // imported like any other.
                for (int i = 0; i < dtExcel.Rows.Count; i++)
                {
                    // Cells are read by position: 0 task code, 1 employee number, 2 date and time,
                    // 3 movement type. Each check runs only when the one before it passed, so a
                    // row is counted in at most one error list.
                    if (int.TryParse(dtExcel.Rows[i][1].ToString(), out int employeeNumber))
                    {
                        DataTable dt = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(employeeNumber);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            string taskCode = dtExcel.Rows[i][0].ToString();
                            string dateString = dtExcel.Rows[i][2].ToString();
                            string movementType = dtExcel.Rows[i][3].ToString();

                            // DateTime.TryParse uses the server's current culture, so a text cell
                            // such as 03/04/2024 is read day-first or month-first depending on
                            // that culture.
                            if (DateTime.TryParse(dateString, out DateTime date))
                            {
                                var idEmployee = dt.Rows[0]["idEmployees"].ToString();

                                // A day locked for everyone skips the row. A day locked only to
                                // employees skips it only when the row's employee is the signed-in
                                // user. Skipped rows raise a warning alert but go into no error
                                // list, so on their own they don't stop the final success message.
                                bool DayIsLocked = Database.CheckIfDayIsLocked(Guid.Parse(idEmployee), date);
                                if (DayIsLocked || (idEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployee), date)))
                                {
                                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                                    continue;
                                }

                                // The task lookup runs for every row, but codes 0 to 10 are
                                // accepted even when no task matches. The comparison is on exact
                                // strings, so "05" or " 5" fall outside that set and need a real
                                // task.
                                var taskManagement = TimeTrackLogic.Logic.DbMethods.getTaskManagementByCode(taskCode);
                                if (taskCode == "0" || taskCode == "1" || taskCode == "2" || taskCode == "3" || taskCode == "4" || taskCode == "5" || taskCode == "6" || taskCode == "7" || taskCode == "8" || taskCode == "9" || taskCode == "10" || (taskManagement != null && taskManagement.Rows.Count > 0))
                                {
                                    string idMovementType = "";
                                    // For task codes 0 to 10, movement types 0 to 3 map to four
                                    // fixed ids. Any other task code accepts only types 0 and 1,
                                    // which map to two different ids. Any other type leaves the id
                                    // empty, so task 3 with type 2 is accepted while task 12 with
                                    // type 2 is counted as an invalid movement type.
                                    if (taskCode == "0" || taskCode == "1" || taskCode == "2" || taskCode == "3" || taskCode == "4" || taskCode == "5" || taskCode == "6" || taskCode == "7" || taskCode == "8" || taskCode == "9" || taskCode == "10")
                                    {
                                        idMovementType = movementType == "0" ? "47dbbf47-5a16-4c7b-85eb-f85f88e83cce" : movementType == "1" ? "15fdeb65-f005-4af2-bce3-b65007b2044a" : movementType == "2" ? "e1129b5a-e175-4e50-8a4c-01a4f89d5a53" : movementType == "3" ? "0570cc01-35b1-4060-a64b-dc047fcb5276" : "";
                                    }
                                    else
                                    {
                                        idMovementType = movementType == "0" ? "84d060d0-e5a8-45f9-b867-5f3553d9418c" : movementType == "1" ? "414bd01e-d4f4-4873-a2f2-30b748b36440" : "";
                                    }

                                    if (idMovementType != "")
                                    {
                                        // The movement is recorded with source
                                        // ByFingerprintTaskMachine, the signed-in user's id and
                                        // the row's task code. The employee id is parsed again
                                        // from the same employee row as idEmployee.
                                        var result = Core.AddMovementDto(date, Guid.Parse(dt.Rows[0]["idEmployees"].ToString()), MovementSource.ByFingerprintTaskMachine, Guid.Parse(idMovementType), null, "", false, true, "Importação de movimento através do excel de tarefas", this.EmployeeDetails.User.IdUsers, taskCode);
                                        // An OutOfBounds result is not counted as an error, so
                                        // such rows leave no trace in the summary.
                                        if (!result.Success && result.ErrorType != ErrorType.OutOfBounds)
                                        {
                                            Shared.Log.Debug($"Error add movement, row: {i}");
                                            errorRowsInsert.Add(i);
                                        }
                                    }
                                    else
                                    {
                                        Shared.Log.Debug($"Movement type with code {movementType}, not found, row: {i}");
                                        errorRowsMovTypeNotFound.Add(i);
                                    }
                                }
                                else
                                {
                                    Shared.Log.Debug($"Task with code {taskCode}, not found, row: {i}");
                                    errorRowsTaskNotFound.Add(i);
                                }
                            }
                            else
                            {
                                Shared.Log.Debug($"Cannot parse date {dateString}, row: {i}");
                                errorRowsDateNotFound.Add(i);
                            }
                        }
                        else
                        {
                            Shared.Log.Debug($"Employee with number {employeeNumber}, not found, row: {i}");
                            errorRowsEmployeeNotFound.Add(i);
                        }
                    }
                    else if (i != 0)
                    {
                        // Reached only for rows after the first whose column 1 isn't an integer,
                        // because row 0 is taken to be the header.
                        Shared.Log.Debug($"Number of employee not valid: {dtExcel.Rows[i][1]}, row: {i}");
                        errorRowsNumberEmployee.Add(i);
                    }
                }

                // Success is shown only when every list is empty. Otherwise an info alert is
                // followed by one error alert for each non-empty list, with its indexes joined by
                // commas, for example "Linhas com data inválida 2, 5".
                if (errorRowsNumberEmployee.Count == 0 && errorRowsEmployeeNotFound.Count == 0 && errorRowsTaskNotFound.Count == 0 && errorRowsDateNotFound.Count == 0 && errorRowsMovTypeNotFound.Count == 0 && errorRowsInsert.Count == 0)
                {
                    ShowAlertBox(Resx.ProcessImportCompleted, "Success");
                }
                else
                {
                    ShowAlertBox("Processo concluído, no entanto foram encontrados os seguintes erros", "Info");

                    if (errorRowsNumberEmployee.Count > 0)
                    {
                        ShowAlertBox("Linhas com número inválido: " + string.Join(", ", errorRowsNumberEmployee), "Error");
                    }
                    if (errorRowsEmployeeNotFound.Count > 0)
                    {
                        ShowAlertBox("Linhas com funcionário não encontrado: " + string.Join(", ", errorRowsEmployeeNotFound), "Error");
                    }
                    if (errorRowsTaskNotFound.Count > 0)
                    {
                        ShowAlertBox("Linhas com tarefa não encontrada: " + string.Join(", ", errorRowsTaskNotFound), "Error");
                    }
                    if (errorRowsDateNotFound.Count > 0)
                    {
                        ShowAlertBox("Linhas com data inválida " + string.Join(", ", errorRowsDateNotFound), "Error");
                    }
                    if (errorRowsMovTypeNotFound.Count > 0)
                    {
                        ShowAlertBox("Linhas com tipo de movimento inválido: " + string.Join(", ", errorRowsMovTypeNotFound), "Error");
                    }
                    if (errorRowsInsert.Count > 0)
                    {
                        ShowAlertBox("Linhas com erro ao adicionar movimento: " + string.Join(", ", errorRowsInsert), "Error");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop. Movements already added stay in place, and the error
                // lists collected so far are never shown.
                Shared.Log.Error("Error import movements from excel", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable DTExcel = new DataTable();
                // The first template column is typed int, while the import reads every cell as
                // text. The import relies on column position only, not on header text or type.
                DTExcel.Columns.Add("Código da tarefa", typeof(int));
                DTExcel.Columns.Add("Nº Funcionário", typeof(string));
                DTExcel.Columns.Add("Data - Hora", typeof(string));
                DTExcel.Columns.Add("Entrada/Saída", typeof(string));

                DownloadExcelFile(Resx.ExcelFile, DTExcel);
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName keeps only the file name part of the client-supplied name, so no
            // client folders end up in the server path.
            IntegrationMovementsExcelFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);             
            e.UploadedFile.SaveAs(IntegrationMovementsExcelFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonImport.Enabled = true;

                Shared.Log.Debug($"Process file: {IntegrationMovementsExcelFileName}");

                // The substring check accepts both .xls and .xlsx. Other files leave dtExcel
                // unchanged while the import button is still enabled. If nothing was uploaded the
                // null name throws, and the catch below logs the exception.
                if (IntegrationMovementsExcelFileName.Contains(".xls"))
                {
                    using (var stream = File.Open(IntegrationMovementsExcelFileName, FileMode.Open, FileAccess.ReadWrite))
                    using (var reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // Without configuration AsDataSet keeps the first row as data and names
                        // the columns Column0, Column1 and so on, which the grid's field names
                        // below must match.
                        var tables = reader.AsDataSet();
                        if (tables.Tables.Count > 0)
                        {
                            dtExcel = tables.Tables[0];
                            ASPxGridView1.Columns.Clear();
                            for (int i = 0; i < dtExcel.Columns.Count; i++)
                            {
                                var column = new GridViewDataColumn
                                {
                                    Caption = "Coluna " + i.ToString(),
                                    FieldName = "Column" + i.ToString(),
                                    Visible = true
                                };
                                ASPxGridView1.Columns.Add(column);
                            }
                            ASPxGridView1.Visible = true;
                            ASPxGridView1.DataSource = dtExcel;
                            ASPxGridView1.DataBind();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error open: " + ex.Message, ex);
            }
        }
    }
}
