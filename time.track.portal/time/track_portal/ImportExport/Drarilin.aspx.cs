/*
 * Builds a text export of employee clock movements from a date range and the employees picked in
 * SelectionTree. ButtonImport_Click fills the shared finalresult table through loadData,
 * AddEmployeeData and getMoviments, one row per movement, and shows it in the grid.
 * ButtonCreate_Click then writes the rows bound to the grid to a file under the downloads path,
 * one line per row, and opens its URL in a new window. Page_Load rebinds finalresult on postbacks
 * and callbacks so both clicks see the same rows. Each consult and each export writes a system
 * audit entry in four languages.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using Localization = time.track.resources.Resources.Localization;

using Shared = time.track.utils.Shared;
namespace time.track_portal.ImportExport
{
    public partial class Drarilin : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside cloud mode, access depends on the licence's export module flag, which counts
            // as false when the logic or the licence is null. In cloud mode the module is always
            // granted. A failed check stops the page before any setup.
            if (!ValidateUserAccess(module: !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            loadLanguageResources();

            // Only the first plain request seeds the date editors from the stored employee filters
            // and builds the empty result table. Later requests reuse finalresult.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Drarilin", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // The grid is rebound on every postback and callback, so the grid and
                // ButtonCreate_Click, which reads the grid's DataSource, see the current rows.
                if (finalresult != null)
                {
                    ASPxGridView1.DataSource = finalresult;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, Localization.Resx.Drarilin);
            SetActiveMenuItems("ParentImportExport", "Drarilin");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Localization.Resx.Drarilin;
            ASPxLabel1.Text = Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.Employees + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
            ASPxCheckBoxSubsAlim.Text = Localization.Resx.ConvertCards;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // All columns are strings because each value is written verbatim into the export line.
            // generateFileDrarilin reads them by name in the order device, card, entryExit, date,
            // time.
            finalresult = new DataTable();
            finalresult.Columns.Add("device", typeof(string));
            finalresult.Columns.Add("card", typeof(string));
            finalresult.Columns.Add("entryExit", typeof(string));
            finalresult.Columns.Add("date", typeof(string));
            finalresult.Columns.Add("time", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Full DateTime values are compared. Equal dates pass and give a one-day range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The chosen range is stored back into the employee filters, which Page_Load uses to
            // seed the editors on a fresh visit.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Clear removes the rows but keeps the columns, so each consult replaces the previous
            // result instead of adding to it.
            finalresult.Clear();
            loadData();

            if (ASPxCheckBoxSubsAlim.Checked)
            {
                // With card conversion on, the ConsultFilter template also gets the ConvertCards
                // label, and the selection text is passed twice.
                string mensagem = string.Format(Shared.Rm_GetString("ConsultFilter", "PT"), Shared.Rm_GetString("Drarilin", "PT"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "PT"));
                string mensagem2 = string.Format(Shared.Rm_GetString("ConsultFilter", "EN"), Shared.Rm_GetString("Drarilin", "EN"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "EN"));
                string mensagem3 = string.Format(Shared.Rm_GetString("ConsultFilter", "FR"), Shared.Rm_GetString("Drarilin", "FR"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "FR"));
                string mensagem4 = string.Format(Shared.Rm_GetString("ConsultFilter", "ES"), Shared.Rm_GetString("Drarilin", "ES"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "ES"));

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", mensagem, mensagem2, mensagem3, mensagem4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                string mensagem = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("Drarilin", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagem2 = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("Drarilin", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagem3 = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("Drarilin", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagem4 = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("Drarilin", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", mensagem, mensagem2, mensagem3, mensagem4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }

            ASPxGridView1.DataSource = finalresult;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Movements of each selected employee are appended in the order the tree returns the
            // employees.
            foreach (EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        public DataTable getMoviments(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Two string columns are added and filled per row: the export code for the movement
            // type and the padded device code.
            DataTable dt = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate, false);
            dt.Columns.Add("movimentTypeDrarilin", typeof(string));
            dt.Columns.Add("codeDevice", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Three movementType ids map to "45" and three to "53". Any other id also falls
                // back to "45", so only the second group yields "53".
                if (dt.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55" || dt.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce" || dt.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53") dt.Rows[i]["movimentTypeDrarilin"] = "45";
                else if (dt.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5" || dt.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a" || dt.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276") dt.Rows[i]["movimentTypeDrarilin"] = "53";
                else dt.Rows[i]["movimentTypeDrarilin"] = "45";

                // The device number is right-padded with zeros to 12 characters, e.g. "17" becomes
                // "170000000000". Longer numbers are kept whole.
                string codeDevice = dt.Rows[i]["deviceNumber"].ToString();
                while (codeDevice.Length < 12) codeDevice = codeDevice + "0";
                dt.Rows[i]["codeDevice"] = codeDevice;
            }
            return dt;
        }

        private void AddEmployeeData(string idEmployee)
        {
            // The start is moved to midnight and the end to 23:59:59, so movements on both
            // boundary days are included whatever time the editors hold.
            DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);
            DataTable dt = getMoviments(idEmployee, startDate, endDate);

            for (int j = 0; j < dt.Rows.Count; j++)
            {
                // An empty row is added first and then filled through the last-row index.
                finalresult.Rows.Add();
                finalresult.Rows[finalresult.Rows.Count - 1]["device"] = dt.Rows[j]["codeDevice"].ToString();
                string card = "";
                // The card is taken from the first row of the employee's card list, which is read
                // again for each movement. No rows, a "-1" number or a read error leaves card
                // empty.
                DataTable dtrfid = TimeTrackLogic.Logic.DbMethods.GetEmployeeRfidCards(idEmployee, true);

                if (dtrfid.Rows.Count > 0)
                {
                    try
                    {
                        if (dtrfid.Rows[0]["number"].ToString() != "-1")
                        {
                            card = dtrfid.Rows[0]["number"].ToString();
                        }
                    }
                    catch (Exception) { }
                }

                // Conversion reverses the card's byte order: the decimal number is turned into
                // hex, hex pairs are taken from the right end, and the result is read back as
                // decimal. E.g. 4660 is hex 1234, which gives pairs 34 and 12, so 3412, which is
                // 13330.
                if (card.ToString() != "" && ASPxCheckBoxSubsAlim.Checked)
                {
                    long number2 = long.Parse(card);
                    string value = number2.ToString("x");
                    string value2 = "";
                    while (value.Length > 0)
                    {
                        // A single leftover digit gets a leading zero. E.g. 291 is hex 123, which
                        // gives pairs 23 and 01, so 2301, which is 8961.
                        if (value.Length == 1)
                        {
                            value = "0" + value;
                        }
                        value2 += value.Substring(value.Length - 2, 2);
                        value = value.Substring(0, value.Length - 2);
                    }

                    card = long.Parse(value2, System.Globalization.NumberStyles.HexNumber).ToString();
                }

                // The card, converted or not, is left-padded with zeros to 12 characters. An empty
                // card becomes twelve zeros.
                while (card.Length < 12)
                {
                    card = "0" + card;
                }

                finalresult.Rows[finalresult.Rows.Count - 1]["card"] = card;
                finalresult.Rows[finalresult.Rows.Count - 1]["entryExit"] = dt.Rows[j]["movimentTypeDrarilin"].ToString();
                // Date and time both come from the movement's timestamp, as six digits each in
                // yyMMdd and HHmmss.
                finalresult.Rows[finalresult.Rows.Count - 1]["date"] = Convert.ToDateTime(dt.Rows[j]["date"]).ToString("yyMMdd");
                finalresult.Rows[finalresult.Rows.Count - 1]["time"] = Convert.ToDateTime(dt.Rows[j]["date"]).ToString("HHmmss");
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // finalresult only has rows after a consult, so an export without one only shows this
            // alert.
            if (finalresult.Rows.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                string mensagem = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Drarilin");
                string mensagem2 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Drarilin");
                string mensagem3 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Drarilin");
                string mensagem4 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Drarilin");

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", mensagem, mensagem2, mensagem3, mensagem4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name carries only the year and an unpadded month, e.g. month 3 gives "_3",
                // so every export in the same month overwrites the same file.
                string fileName = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, "Integration_Drarilin_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt");
                time.track.logic.Utils.EnsureDirectoryExists(fileName);
                // The rows written are the ones bound to the grid, which is finalresult after
                // Page_Load's rebind.
                generateFileDrarilin(fileName, (DataTable)ASPxGridView1.DataSource);

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
                if (fileInfo.Exists)
                {
                    string urlDownload2 = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                    // The URL is the downloads URL plus the bare file name. The script opens it in
                    // a new window once the page has loaded in the browser.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + urlDownload2 + "','_blank');", true);
                }

                ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success", "");
            }
            catch
            {
                // Any failure in auditing, building the path or writing ends here with only an
                // alert. Write errors have already been logged by generateFileDrarilin.
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }

        public void generateFileDrarilin(string fileName, DataTable dtSource)
        {
            try
            {
                // CreateText overwrites any existing file. Errors while writing are logged and
                // rethrown, so the caller reports the failure.
                var sw = System.IO.File.CreateText(fileName);
                try
                {
                    var stringToWrite = new System.Text.StringBuilder();
                    // Each row becomes one line of the five fields joined with no separator. With
                    // a 12-character device and card, a 2-character code and 6-character date and
                    // time, a line is 38 characters.
                    for (int c = 0; c < dtSource.Rows.Count; c++)
                    {
                        stringToWrite.Append(dtSource.Rows[c]["device"].ToString());
                        stringToWrite.Append(dtSource.Rows[c]["card"].ToString());
                        stringToWrite.Append(dtSource.Rows[c]["entryExit"].ToString());
                        stringToWrite.Append(dtSource.Rows[c]["date"].ToString());
                        stringToWrite.Append(dtSource.Rows[c]["time"].ToString());

                        sw.WriteLine(stringToWrite);
                        // A new builder for each row keeps a line from carrying the previous row's
                        // text.
                        stringToWrite = new System.Text.StringBuilder();
                    }
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    sw?.Close();
                    throw;
                }
                sw?.Close();
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                throw;
            }
        }
    }
}
