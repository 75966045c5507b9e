/*
 * Imports departments from an uploaded file in two steps. UploadFile saves the file to a per-page
 * temp folder, parses it with sap.importFileDepartments into dtExcel13 and shows the rows in a
 * grid for review. ButtonImport_Click then sends that stored table to importDataTableDepartments
 * and reports how many departments were synchronized. dtExcel13 is kept through the session
 * helpers, so the parsed rows survive the postback between the two steps. The temp folder is set
 * up only on the first load.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using static time.track.utils.Shared;
using DataLayer.Sql;
using time.track.resources.Resources.Localization;
using resources = time.track.resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportDepartments : BasePageExtended
    {
        /// <summary>
        /// Gets or sets the dt excel13.
        /// </summary>
        /// <value>
        /// The dt excel13.
        /// </value>
        public DataTable dtExcel13 { get { return GetSessionValue<DataTable>("dtExcel13"); } set { SetSessionValue("dtExcel13", value); } }

        /// <summary>
        /// Rebuilt in each Page_Load. Both the upload and import handlers call it.
        /// </summary>
        private time.track.logic.SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud mode passes without a licence check. Otherwise the licence must have
            // ModuleExportation set, and a null logic object or licence counts as false. A failed
            // check ends Page_Load.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            // Hooks the file input's change event to a client-side UploadFile script function, set
            // again on every request.
            FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

            loadLanguageResources();

            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                //Configurar local temporário da área de trabalho
                string path = Server.MapPath("~");
                // Adds a trailing backslash so the temp folder name can be appended directly.
                if (!path.EndsWith("\\")) path += "\\";
                // Each first load gets a random 8-character folder under temp. UploadFile saves
                // files there.
                tempPath = path + "temp\\" + Utils.RandomString(8);

                try
                {
                    Directory.CreateDirectory(tempPath);
                }
                catch (Exception ex)
                {
                    // A creation failure is only logged. The page still loads, and the later save
                    // into this folder is attempted anyway.
                    Log.Error("", ex);
                }
            }
            else
            {
                // After a postback the parsed rows are shown again, and the grid is made visible
                // only once something has been parsed.
                if (dtExcel13 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel13;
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

            PageHeaderLabel.Text = resources.Resources.Localization.Resx.SAPImportDepartments;
            ButtonUploadDocument.Text = resources.Resources.Localization.Resx.Load;
            ButtonImport.Text = resources.Resources.Localization.Resx.Import;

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
            try
            {
                // With nothing uploaded, the click does nothing apart from the refresh at the end.
                if (dtExcel13 != null)
                {
                    // An uploaded file with no rows stops here. This return also skips the refresh
                    // below.
                    if (dtExcel13.Rows.Count == 0)
                    {
                        ShowAlertBox(Resx.ThereAreNoSyncDepartmentsUseTheUpdateButton, "Error", "");
                        return;
                    }

                    int nr = sap.importDataTableDepartments(dtExcel13);

                    // The message is the Synchronized text, then the returned count and "!", for
                    // example the count 12 gives "... 12!".
                    ShowAlertBox(resources.Resources.Localization.Resx.Synchronized + " " + nr.ToString() + "!", "Success", "");
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error import scales from SAP!", ex);
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorImportingFile, "Error", "");
            }

            // Runs after a successful import, after a failed one, and when nothing was uploaded.
            RefreshEmployeesDepartmentsData(false, true);
        }

        protected void UploadFile(object sender, EventArgs e)
        {
            // GetFileName keeps only the file name, dropping any directory part the client sent.
            string filename = Path.GetFileName(FileUploadDocument.FileName);
            string fileLocation = tempPath + "\\" + filename;

            //save the file on server
            FileUploadDocument.SaveAs(fileLocation);
            
            Label1.Visible = true;
            // Import is enabled before parsing; a parse failure disables it again and clears
            // dtExcel13.
            ButtonImport.Enabled = true;

            try
            {
                dtExcel13 = sap.importFileDepartments(fileLocation);
                
                ASPxGridView1.DataSource = dtExcel13;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                // A parse failure is logged and reported; the grid and session are cleared.
                Log.Error("Error import employees from SAP: " + ex.Message, ex);
                dtExcel13 = null;
                ButtonImport.Enabled = false;
                ASPxGridView1.DataSource = null;
                ASPxGridView1.DataBind();
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorImportingFile, "Error", "");
                return;
            }
        }
    }
}
