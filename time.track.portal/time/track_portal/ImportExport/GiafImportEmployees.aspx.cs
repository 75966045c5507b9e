/*
 * Imports employees from an uploaded GIAF file in three steps the user has to take in order. The
 * upload handler saves the file to the temporary folder and keeps its path in session, Consult
 * parses that file into dtExcel7 and shows it in the grid, and Import passes dtExcel7 to GIAF and
 * reports how many employees were synchronized.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class GiafImportEmployees : BasePageExtended
    {
        /// <summary>
        /// The path lives in session so the upload event and the later Consult click, which come in
        /// separate requests, share it.
        /// </summary>
        public string GiafImportEmployeesFileName
        {
            get { return GetSessionValue<string>("GiafImportEmployeesFileName"); }
            set { SetSessionValue("GiafImportEmployeesFileName", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();

            // UpdateTempPath runs on first load, before any upload builds its path from tempPath.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("GIAF", "");
                LoadInitialData();
                UpdateTempPath();
            }
            else
            {
                // On postbacks the grid is shown and rebound only once dtExcel7 has a table.
                if (dtExcel7 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel7;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            // Update breadcrumb
            UpdateBreadcrumbText(Resx.ImportExport, "GIAF");

            // Highlight necessary left panels
            SetActiveMenuItems("ParentImportExport", "GIAF");

            // Resources of grid
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Importar Funcionários";
            ButtonImport.Text = Resx.Import;
        }

        private void LoadInitialData()
        {
            dtExcel7 = new DataTable();
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // The returned count goes straight into the success message; the import reads whatever
            // dtExcel7 holds at the time.
            var items = new GIAF(TimeTrackLogic.Logic).ImportDataTableEmployees(dtExcel7);
            ShowAlertBox(Resx.Synchronized + " " + items + " " + Resx.Employees, "Success");
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName keeps only the name of the uploaded file, dropping any client
            // directory, so the file always lands directly in tempPath.
            GiafImportEmployeesFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(GiafImportEmployeesFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Import is enabled before parsing, so it stays enabled even when the file fails to
            // load.
            ButtonImport.Enabled = true;
            try
            {
                var temp = new GIAF(TimeTrackLogic.Logic);
                dtExcel7 = temp.ImportFileEmployees(GiafImportEmployeesFileName);
                ASPxGridView1.DataSource = dtExcel7;
                ASPxGridView1.DataBind();
            }
            catch (Exception)
            {
                // Any parse failure shows one generic message, and the exception is not logged.
                ShowAlertBox(Resx.ErrorLoadingEmployeesFileIncoherent, "Error");
            }
        }

    }
}
