/*
 * Lets a user pick employees in a selection tree, fetch their ID rows from the SAP logic object
 * into one combined DataTable, show that table in a grid and write it to a downloadable text file.
 * The combined table is stored through the session helpers under "_finalresult32", so it survives
 * postbacks. Page_Load rebinds it, Consult (ButtonImport_Click) clears and refills it, and Create
 * File (ButtonCreate_Click) exports whatever the last Consult left there. Page_Load builds the sap
 * instance on every request, so it must run before the handlers that call it.
 */
using time.track.logic;
using time.track.logic.Dtos;
using static time.track.utils.Shared;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using resources = time.track.resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportIds : BasePageExtended
    {
        /// <summary>
        /// Gets or sets the final result32.
        /// </summary>
        /// <value>
        /// The final result32.
        /// </value>
        public DataTable _finalresult32 { get { return GetSessionValue<DataTable>("_finalresult32"); } set { SetSessionValue("_finalresult32", value); } }

        /// <summary>
        /// Rebuilt in each Page_Load from the current logic object. The click handlers use it, so
        /// they depend on Page_Load having got past the access check.
        /// </summary>
        private time.track.logic.SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // In cloud mode access is granted whatever the licence says. Otherwise it needs the
            // licence's ModuleExportation flag, and a null logic object or licence counts as
            // false. When the check fails, the rest of Page_Load is skipped.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is bound again from the stored table, so the
                // last Consult result is shown again. Before the first Consult the table is null
                // and the grid stays unbound.
                if (_finalresult32 != null)
                {
                    ASPxGridView1.DataSource = _finalresult32;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Loads the language resources.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = resources.Resources.Localization.Resx.SAPExportIds;

            ASPxLabel2.Text = resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = resources.Resources.Localization.Resx.CreateFile;

            ConfigureGridResources(ASPxGridView1);
        }


        /// <summary>
        /// Loads the initial data.
        /// </summary>
        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (_finalresult32 != null)
            {
                // Clearing keeps the table object and its columns but leaves zero rows, so the
                // first AddEmployeeData call replaces it with a fresh copy. If no selected
                // employee returns rows, the grid binds to this empty table.
                _finalresult32.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult32;
            ASPxGridView1.DataBind();
        }


        /// <summary>
        /// Loads the data.
        /// </summary>
        private void loadData()
        {
            // One getIDs call is made for each selected node, in the order the tree returns them.
            // Rows are appended without any removal of duplicates.
            var selectedNodesReport = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto reportDto in selectedNodesReport)
            {
                AddEmployeeData(reportDto.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds the rows of one employee.
        /// </summary>
        /// <param name="idEmployee">The id employee.</param>
        private void AddEmployeeData(string idEmployee)
        {
            DataTable datatableIDs = sap.getIDs(idEmployee);

            // A null or empty result adds nothing.
            if (datatableIDs != null && datatableIDs.Rows.Count > 0)
            {
                // The first non-empty result is copied and becomes the stored table, which sets
                // its columns. Later results are appended row by row, and ItemArray places values
                // by column position, so every result must keep the same column order.
                if (_finalresult32 == null || _finalresult32.Rows.Count == 0)
                {
                    _finalresult32 = datatableIDs.Copy();
                }
                else
                {
                    // Merge Datatables
                    for (int i = 0; i < datatableIDs.Rows.Count; i++)
                    {
                        _finalresult32.Rows.Add(datatableIDs.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Stops an export before any Consult, or after a Consult that found no rows.
            if (_finalresult32 == null || _finalresult32.Rows.Count == 0)
            {
                ShowAlertBox(resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // The "N" format gives 32 hex digits with no hyphens, so each export gets its own
                // folder name that can be used in both the file path and the URL.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    // A failure here is only logged, and the method still goes on to write the
                    // file.
                    Log.Error("", ex);
                }

                /*
                *  Files writed in the path
                */


                string nameFileIDs = "9_IDs.txt";
                // Path and file name are joined by plain concatenation, so DownloadsPath must end
                // with a separator. Each export writes the fixed name in its own subfolder.
                sap.generateFileIDs(path + nameFileIDs, _finalresult32);

                // Open file automatically
                FileInfo file = new FileInfo(path + nameFileIDs);
                // The browser is asked to open the file only if it exists. The script is
                // registered under the key "OpenWindow" and wrapped in script tags.
                if (file.Exists)
                {
                    string url = TimeTrackLogic.DownloadsUrl + folder + "/" + file.Name;

                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "OpenWindow",
                        "window.open('" + url + "','_blank');",
                        true);
                }

                // Shown whenever no exception was thrown, even if the existence check above
                // failed.
                ShowAlertBox(resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

            }
            catch (Exception ex)
            {
                // Any exception from writing or locating the file ends here. It is logged and the
                // user sees a generic error alert.
                Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error", "");
            }
        }
    }
}
