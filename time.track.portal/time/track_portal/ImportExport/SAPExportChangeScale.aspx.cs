/*
 * Shows the SAP profile rows of the employees picked in the selection tree and writes them to a
 * downloadable text file. A consult click empties the session table, then one
 * GetEmployeeAllProfilesSAP call per employee fills it, and the grid is bound to it. Postbacks and
 * callbacks rebind the saved rows from session. The create click needs rows, then has the SAP
 * helper write them into a new folder under the downloads path and opens the file's URL in a new
 * window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

using time.track.logic;
using time.track.logic.Dtos;

using System.IO;

using DevExpress.Data;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using time.track.utils;
using Shared = time.track.utils.Shared;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportChangeScale : BasePageExtended
    {
        /// <summary>
        /// Recreated on each request after the access check; here only the file step uses it, while
        /// the query goes straight to DbMethods.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed result table, read afresh from the session store on every access.
        /// </summary>
        public DataTable _finalresult24
        {
            get { return GetSessionValue<DataTable>("_finalresult24"); }
            set { SetSessionValue("_finalresult24", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Same gate as the other export pages: cloud edition or a licence with the exportation
            // module, with a missing object counting as false.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            // There are no date editors to seed here; only postbacks and callbacks rebind the
            // saved rows.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
            }
            else
            {
                if (_finalresult24 != null)
                {
                    ASPxGridView1.DataSource = _finalresult24;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SAPExportChangeScale;
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";

            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;


            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {

            // The table is emptied rather than dropped: with zero rows left, the first employee
            // with data replaces it with a fresh copy, so the columns follow whatever the query
            // returns. If no employee has rows, the grid shows the emptied table.
            if (_finalresult24 != null)
            {
                _finalresult24.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult24;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto d in list)
            {
                AddEmployeeData(d.IdEmployees.ToString());
            }


        }

        private void AddEmployeeData(string idEmployee)
        {
            DataTable result = TimeTrackLogic.Logic.DbMethods.GetEmployeeAllProfilesSAP(idEmployee);

            if (result != null && result.Rows.Count > 0)
            {
                // Example: employees A with 2 rows and B with 3 rows give a copy of A's two rows,
                // then B's three appended, five in all. An employee whose query returns null or no
                // rows changes nothing.
                if (_finalresult24 == null || _finalresult24.Rows.Count == 0)
                {
                    _finalresult24 = result.Copy();
                }
                else
                {
                    for (int i = 0; i < result.Rows.Count; i++)
                    {
                        // Values are copied by position, so every employee's result must keep the
                        // first result's column order.
                        _finalresult24.Rows.Add(result.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresult24 == null || _finalresult24.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // A 32-digit "N" format GUID gives each export its own folder for the fixed file
                // name.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                // try to create downloads directory            
                try { Directory.CreateDirectory(path); } catch (Exception ex) { Shared.Log.Error("", ex); }
                // The file name is fixed, and each export writes it to its own subfolder.
                // DownloadsPath must already end with a separator.
                string file_altHorario = "2_AltHorario.txt";
                sap.generateFileChangeScale(path + file_altHorario, _finalresult24);
                FileInfo info = new FileInfo(path + file_altHorario);
                // The URL is built only for a file that exists; the folder and file name are
                // joined with "/" because it is a web path.
                if ((info.Exists))
                {
                    string url = TimeTrackLogic.DownloadsUrl + folder + "/" + info.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);

                }

                ShowAlertBox(time.track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error");
            }
        }
    }
}
