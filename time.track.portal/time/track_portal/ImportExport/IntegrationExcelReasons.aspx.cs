/*
 * Imports reasons from an uploaded Excel sheet and matches them to existing reasons by code. The
 * upload handler saves the file under the temp path and keeps its full path in session. The
 * consult button reads the first worksheet into dtExcel and shows it in the grid. The import
 * button then walks dtExcel, adds reasons whose code is unknown and updates those whose fields
 * differ. Page_Load binds dtExcel to the grid again on every postback, and the template button
 * downloads an empty sheet with the four columns the import reads.
 */
using DevExpress.Web;
using ExcelDataReader;
using System;
using System.Data;
using System.IO;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationExcelReasons : BasePageExtended
    {
        /// <summary>
        /// Holds the full server path of the last uploaded file in session, so the later consult
        /// click, which is a separate request, can find the file the upload handler saved.
        /// </summary>
        public string IntegrationExcelReasonsFileName
        {
            get
            {
                return GetSessionValue<string>("IntegrationExcelReasonsFileName");
            }
            set
            {
                SetSessionValue("IntegrationExcelReasonsFileName", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs cloud mode or the exportation module in the licence. The
            // null-conditional operators make a missing logic object or licence count as false,
            // and when the check fails nothing else on the page is set up.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();
            // On the first GET the page only audits the view and prepares the temp path the upload
            // handler writes to. On postbacks and callbacks the grid is given dtExcel again,
            // because a data source assigned in code is not kept between requests.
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
            SetActiveMenuItems("ParentImportExport", "IntegrationExcelReasons");

            //Resources
            PageHeaderLabel.Text = "Excel";
            ButtonImport.Text = Resx.Import;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Row 0 is the sheet's header row, so a table with one row or fewer has nothing to
            // import.
            if (dtExcel == null || dtExcel.Rows.Count <= 1)
            {
                ShowAlertBox(Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                Shared.Log.Debug("Proccess excel file");

                // Cells are read by position: 0 code, 1 name, 2 description, 3 abbreviation, which
                // is the template's order. Starting at 1 skips the header, because the reader is
                // used without a header-row setting.
                for (int i = 1; i < dtExcel.Rows.Count; i++)
                {
                    string code = dtExcel.Rows[i][0].ToString();
                    string name = dtExcel.Rows[i][1].ToString();
                    string description = dtExcel.Rows[i][2].ToString();
                    string abbreviation = dtExcel.Rows[i][3].ToString();

                    // Reasons are matched by exact, case-sensitive code against the in-memory
                    // list. A code that repeats later in the sheet finds the reason an earlier row
                    // added or changed, so the last row for that code wins.
                    ReasonDto reason = TimeTrackLogic.Logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == code);

                    if (reason == null)
                    {
                        reason = new ReasonDto
                        {
                            Name = name,
                            Code = code,
                            Description = description,
                            Abbreviation = abbreviation
                        };
                        // The new reason is saved before it is added to either in-memory list, so
                        // an exception from the save leaves the lists untouched. Rows handled
                        // before it stay saved, because nothing is rolled back.
                        TimeTrackLogic.Logic.Database.AddReasonDto(reason);

                        TimeTrackLogic.Logic.AuxiliarTables.Reasons.Add(reason);
                        TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Add(reason);
                    }
                    else if (reason.Name != name || reason.Code != code || reason.Description != description || reason.Abbreviation != abbreviation)
                    {
                        // Reached only when some field differs; the code already matches because
                        // of the lookup, so in practice the name, description or abbreviation
                        // changed. The object is edited in place, so AuxiliarTables.Reasons sees
                        // the new values before the database update runs.
                        reason.Name = name;
                        reason.Code = code;
                        reason.Description = description;
                        reason.Abbreviation = abbreviation;

                        TimeTrackLogic.Logic.Database.UpdateReasonDto(reason);

                        var objReason = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(r => r.IdReasons == reason.IdReasons);
                        if (objReason != null)
                            SharedUtils.DeepClone(reason);
                    }
                }

                ShowAlertBox(Resx.ProcessImportCompleted, "Success");
            }
            catch (Exception ex)
            {
                // Any exception ends the loop. Rows processed before it stay imported, and the
                // user sees only the generic error.
                Shared.Log.Error("Error import movements from excel", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        protected void UploadFile(object sender, EventArgs e)
        {

        }

        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the order of the columns matters to ButtonImport_Click, which reads cells
                // by index and ignores the header text.
                DataTable DTExcel = new DataTable();
                DTExcel.Columns.Add("Código", typeof(string));
                DTExcel.Columns.Add("Nome", typeof(string));
                DTExcel.Columns.Add("Descrição", typeof(string));
                DTExcel.Columns.Add("Abreviatura", typeof(string));

                DownloadExcelFile(Resx.ExcelFile, DTExcel);
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonImport.Enabled = true;

                Shared.Log.Debug($"Process file: {IntegrationExcelReasonsFileName}");

                // The check is on a substring, so it accepts both .xls and .xlsx names. Any other
                // file leaves dtExcel and the grid as they were, but the import button stays
                // enabled. If nothing was uploaded the name is null, and the resulting exception
                // is caught and logged below.
                if (IntegrationExcelReasonsFileName.Contains(".xls"))
                {
                    using (var stream = File.Open(IntegrationExcelReasonsFileName, FileMode.Open, FileAccess.ReadWrite))
                    using (var reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // Used without configuration, AsDataSet treats the first row as data and
                        // names the columns Column0, Column1 and so on. That is why the grid's
                        // field names are built this way and why the import skips row 0.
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

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName keeps only the file name part of the client-supplied name, so no
            // client folders end up in the server path.
            IntegrationExcelReasonsFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationExcelReasonsFileName);
        }
    }
}
