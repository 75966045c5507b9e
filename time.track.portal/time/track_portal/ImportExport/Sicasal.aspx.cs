/*
 * Exports the clock movements of the selected employees within a date range as a fixed-width text
 * file. The consult button validates the range and saves it as the user's filter. It fills
 * _finalresult18 with one row per movement, holding a zero-padded number, a date and a time, and
 * shows it in the grid. The create button needs that table to hold rows. It writes the grid's data
 * source to a file in the downloads folder and opens it in a new window.
 */
using time.track.logic;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using System.Linq;
using time.track.resources.Resources.Localization;
using Resources = time.track.resources.Resources;
using time.track.logic.Dtos;

namespace time.track_portal.ImportExport
{
    public partial class Sicasal : BasePageExtended
    {

        /// <summary>
        /// Access needs a cloud install or the exportation module in the license.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Sicasal", "");

                // The date pickers start from the filters saved by the last consult.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks, the grid is rebound to the consulted table. BuildConfFile1 later
                // reads that bound data source.
                if (_finalresult18 != null)
                {

                    ASPxGridView1.DataSource = _finalresult18;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.Sicasal);
            SetActiveMenuItems("ParentImportExport", "Sicasal");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.Sicasal;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {

            BuildFinalTable();
        }

        private void BuildFinalTable()
        {

            _finalresult18 = new DataTable();

            _finalresult18.Columns.Add("number", typeof(string));

            _finalresult18.Columns.Add("date", typeof(string));

            _finalresult18.Columns.Add("time", typeof(string));




        }
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date earlier than the start date is rejected. Equal dates export a
            // single day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Removes the rows but keeps the three columns, so repeated consults do not accumulate
            // movements.
            _finalresult18.Clear();

            string logMsgPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), new[] { Shared.Rm_GetString("Sicasal", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text });
            string logMsgEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), new[] { Shared.Rm_GetString("Sicasal", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text });
            string logMsgFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), new[] { Shared.Rm_GetString("Sicasal", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text });
            string logMsgES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), new[] { Shared.Rm_GetString("Sicasal", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text });
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logMsgPT, logMsgEN, logMsgFR, logMsgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            loadData();

            ASPxGridView1.DataSource = _finalresult18;
            ASPxGridView1.DataBind();

        }


        private void loadData()
        {
            foreach (EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
            {                
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            // The range covers whole days, from 00:00:00 on the start date to 23:59:59 on the end
            // date.
            DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);




            DataTable moves = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate);

            for (int j = 0; j < moves.Rows.Count; j++)
            {
                // Adds an empty row and then fills it through the last index.
                _finalresult18.Rows.Add();
                string number = moves.Rows[j]["number"].ToString();
                

                // Left-pads with zeros to 8 characters. For example, "123" becomes "00000123", and
                // numbers already 8 or more characters long are kept as they are.
                while (number.Length < 8)
                {
                    number = "0" + number;
                }
                _finalresult18.Rows[_finalresult18.Rows.Count - 1]["number"] = number;
                // Example: a movement's date and time become "yyyyMMdd" and "HHmmss", so each file
                // line is 8 + 8 + 6 = 22 characters when the number has 8 digits.
                _finalresult18.Rows[_finalresult18.Rows.Count - 1]["date"] = Convert.ToDateTime(moves.Rows[j]["date"]).ToString("yyyyMMdd");
                _finalresult18.Rows[_finalresult18.Rows.Count - 1]["time"] = Convert.ToDateTime(moves.Rows[j]["date"]).ToString("HHmmss");
            }
        }

        

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {

            // Creating a file needs a prior consult that produced rows.
            if (_finalresult18.Rows.Count == 0)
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
                string logMsgPT = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Sicasal");
                string logMsgEN = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Sicasal");
                string logMsgFR = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Sicasal");
                string logMsgES = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Sicasal");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logMsgPT, logMsgEN, logMsgFR, logMsgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name holds only the year and the unpadded month. Exports made in the same
                // month reuse the same name, and File.CreateText overwrites the earlier file.
                String fileName = Path.Combine(TimeTrackLogic.DownloadsPath, "Integration_Sicasal_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt");

                Utils.EnsureDirectoryExists(fileName);

                // generateFile logs its own errors instead of throwing, so the existence check
                // below decides whether the download window opens.
                generateFile(fileName, (DataTable)ASPxGridView1.DataSource);

                FileInfo file = new FileInfo(fileName);
                if (file.Exists)
                {
                    string url = TimeTrackLogic.DownloadsUrl + file.Name;

                    // Opens the file through the downloads URL in a new browser window when the
                    // page reloads.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                }

                ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }

            catch
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }

        }


        public void generateFile(string fileName, DataTable dtSource)
        {
            try
            {
                // Each row is written as number, date and time joined with no separator, one row
                // per line.
                StreamWriter writer = File.CreateText(fileName);
                var sb = new StringBuilder();
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {


                    sb.Append(dtSource.Rows[i]["number"].ToString());
                    sb.Append(dtSource.Rows[i]["date"].ToString());
                    sb.Append(dtSource.Rows[i]["time"].ToString());


                    //writeLine with sb paremeter
                    writer.WriteLine(sb);
                    sb = new StringBuilder();
                }
                if (writer != null)
                {
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
            }

        }



    }

}
