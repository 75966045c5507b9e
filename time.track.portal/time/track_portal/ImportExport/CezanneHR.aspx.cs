/*
 * Lets a user pick employees and a date range, read their clock punches, pair them into one
 * begin/end row per punch pair, show the rows in a grid and export them to an Excel workbook for
 * download. Page_Load checks module access, sets localized labels and either restores the date
 * filters or rebinds the current table on postback. ButtonImport_Click rebuilds the shared table
 * _finalresult22 from the selected employees' punches, and ButtonCreate_Click later writes that
 * same table to the workbook. Consult must therefore run before file creation in the same page
 * flow, and both actions write a system audit entry in four languages.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web.UI;
using ClosedXML.Excel;

namespace time.track_portal.ImportExport {

    /// <summary>
    /// Classe responsável pela página CezanneHR para exportar dados para o CezanneHR.
    /// </summary>
    public partial class CezanneHR : BasePageExtended {

        /// <summary>
        /// Método de carregamento da página
        /// </summary>
        /// <param name="sender">Objeto que dispara o evento</param>
        /// <param name="e">Argumentos do evento</param>
        protected void Page_Load(object sender, EventArgs e) {

            // In cloud mode the module check always passes; otherwise it uses the licence's
            // exportation flag, treated as false when the logic object or licence is null. The
            // page stops loading when access is refused.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            loadLanguageResources();
            // The employee list is reset on every request and only filled by loadData during a
            // consult, so any query must call loadData first.
            listEmployees = "";
            // On callbacks and postbacks the grid is rebound to whatever table the field still
            // holds, so its rows stay visible across grid actions and button clicks.
            if (IsCallback || IsPostBack) {
                if (_finalresult22 != null) {
                    ASPxGridView1.DataSource = _finalresult22;
                    ASPxGridView1.DataBind();
                }
            }
            else {
                AddViewPageAudit("CezanneHR", "");
                // First load restores the date range kept in EmployeeDetails, which
                // ButtonImport_Click updates on each valid consult.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // Builds the empty column schema, so the grid and ButtonCreate_Click have a
                // non-null table before any consult.
                LoadInitialData();
            }
        }

        /// <summary>
        /// Método que carrega os resources necessários para a página
        /// </summary>
        private void loadLanguageResources() {
            // Update BreadCrumb with the current page item
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport,
                                time.track.resources.Resources.Localization.Resx.CezanneHR);

            SetActiveMenuItems("ParentImportExport", "CezanneHR");

            ConfigureGridResources(ASPxGridView1);

            this.PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.CezanneHR;

            ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Method to Load initial data
        /// </summary>
        private void LoadInitialData() {

            BuildFinalTable();

        }

        /// <summary>
        /// metodo que constroi a tabela que ficará na grid
        /// </summary>
        private void BuildFinalTable() {
            // A fresh table with twelve columns in this order; the Rows.Add calls in
            // ButtonImport_Click pass values positionally and must keep the same order.
            _finalresult22 = new System.Data.DataTable();
            _finalresult22.Rows.Clear();
            _finalresult22.Columns.Clear();

            _finalresult22.Columns.Add("number", typeof(string));
            _finalresult22.Columns.Add("firstName", typeof(string));
            _finalresult22.Columns.Add("lastname", typeof(string));
            _finalresult22.Columns.Add("nameType", typeof(string));
            _finalresult22.Columns.Add("date", typeof(DateTime));
            _finalresult22.Columns.Add("code", typeof(string));
            _finalresult22.Columns.Add("activity", typeof(string));
            _finalresult22.Columns.Add("timeCode", typeof(string));
            _finalresult22.Columns.Add("beginHour", typeof(string));
            _finalresult22.Columns.Add("endHour", typeof(string));
            _finalresult22.Columns.Add("comments", typeof(string));
            _finalresult22.Columns.Add("action", typeof(string));
        }
        /// <summary>
        /// Método que inicia a consulta dos dados que aparecem na Grid
        /// </summary>
        /// <param name="sender">Objeto que dispara o evento</param>
        /// <param name="e">Argumentos do evento</param>
        protected void ButtonImport_Click(object sender, EventArgs e) {
            // Rejects a range whose end is before its start; equal dates are allowed and cover a
            // single day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) {
                this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Stores the chosen range so the next first load of this page starts from it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Resets the table before filling it, so repeated consults never accumulate rows.
            BuildFinalTable();
            loadData();
            //Adição de log
            string descriptionPT = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "PT"), [time.track.logic.Shared.Rm_GetString("CezanneHR", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text]);
            string descriptionEN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "EN"), [time.track.logic.Shared.Rm_GetString("CezanneHR", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text]);
            string descriptionFR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "FR"), [time.track.logic.Shared.Rm_GetString("CezanneHR", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text]);
            string descriptionES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "ES"), [time.track.logic.Shared.Rm_GetString("CezanneHR", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text]);
            // The same audit identifier is used when the file is exported, with the tree's
            // selected node text and both dates filling the message.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", descriptionPT, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The end bound is stretched to the last second of the end day: an end date D becomes
            // D 23:59:59, so punches made during that day are included.
            System.Data.DataTable employeeAllMoviments = TimeTrackLogic.Logic.DbMethods.GetEmployeeAllMovimentsByListIdEmployeesAndInterval(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            if (employeeAllMoviments != null) {
                var dataView = employeeAllMoviments.DefaultView;
                // Sorting by number groups each employee's punches together; pairing relies on
                // rows of the same employee then arriving in time order.
                dataView.Sort = "number";
                employeeAllMoviments = dataView.ToTable();
                if (employeeAllMoviments.Rows.Count > 0) {
                    // Only number, name, date, beginHour and endHour change per row; lastName,
                    // comments and action stay empty and the other columns are fixed texts written
                    // into every row.
                    string number = "", name = "", lastName = "", nameType = "Marcações Dordebex", formatedDate = "", code = "NX";
                    string activity = "Frequência", timeCode = "HT", beginHour = "", endHour = "", comments = "", action = "";
                    DateTime dataCompara = DateTime.MinValue;

                    for (int i = 0; i < employeeAllMoviments.Rows.Count; i++) {
                        // An empty number means no punch is pending, either at the start or right
                        // after a pair was written, so this row opens a new pair.
                        if (number == "") {//Inicialização
                            number = employeeAllMoviments.Rows[i]["number"].ToString();
                            name = employeeAllMoviments.Rows[i]["name"].ToString();
                            dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                            formatedDate = dataCompara.ToString("dd/MM/yyyy");
                            dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                            beginHour = dataCompara.ToString("HH:mm:ss");
                        }
                        else {
                            if (number == employeeAllMoviments.Rows[i]["number"].ToString()) { //Funcionario mantem
                                dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                // A second punch by the same employee on the same day closes the
                                // pair, and resetting number makes the next punch open a fresh
                                // pair. Example: punches at 08:00, 12:00 and 13:00 give one row
                                // 08:00–12:00, with 13:00 left pending.
                                if (dataCompara.ToString("dd/MM/yyyy") == formatedDate) { // Mesmo dia mantem
                                    dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                    endHour = dataCompara.ToString("HH:mm:ss");
                                    // The date column gets the punch day at midnight, parsed back
                                    // from the dd/MM/yyyy text built with the same culture.
                                    _finalresult22.Rows.Add(number, name, lastName, nameType, DateTime.ParseExact(formatedDate, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginHour, endHour, comments, action);
                                    number = "";
                                    name = "";
                                    formatedDate = "";
                                    beginHour = "";
                                    endHour = "";
                                }
                                else {//Dia seguinte
                                    //Preenche a tabela aqui
                                    _finalresult22.Rows.Add(number, name, lastName, nameType, DateTime.ParseExact(formatedDate, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginHour, endHour, comments, action);

                                    number = employeeAllMoviments.Rows[i]["number"].ToString();
                                    name = employeeAllMoviments.Rows[i]["name"].ToString();
                                    dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                    formatedDate = dataCompara.ToString("dd/MM/yyyy");
                                    dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                    beginHour = dataCompara.ToString("HH:mm:ss");
                                }
                            }
                            else {//Funcionario muda
                                //Preenche a tabela aqui
                                _finalresult22.Rows.Add(number, name, lastName, nameType, DateTime.ParseExact(formatedDate, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginHour, endHour, comments, action);

                                number = employeeAllMoviments.Rows[i]["number"].ToString();
                                name = employeeAllMoviments.Rows[i]["name"].ToString();
                                dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                formatedDate = dataCompara.ToString("dd/MM/yyyy");
                                dataCompara = Convert.ToDateTime(employeeAllMoviments.Rows[i]["date"]);
                                beginHour = dataCompara.ToString("HH:mm:ss");
                            }
                        }

                    }
                    // Writes the last pending punch, which has no partner, so a final odd punch
                    // still appears as a row without end hour.
                    if (number != "") {
                        _finalresult22.Rows.Add(number, name, lastName, nameType, DateTime.ParseExact(formatedDate, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginHour, endHour, comments, action);
                    }
                }
            }
            // Se nao existir dados no rows do final result , a tabela deve aparecer vazia e aparecer a mensagem de aviso
            if (_finalresult22.Rows.Count == 0) {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            ASPxGridView1.DataSource = _finalresult22;
            ASPxGridView1.DataBind();
        }
        /// <summary>
        /// Metodo que guarda os dados dos trabalhadores
        /// </summary>
        private void loadData() {
            listEmployees = SelectionTree.GetSelectedIdEmployeesList();
        }

        /// <summary>
        /// Método que gera o ficheiro 
        /// </summary>
        /// <param name="sender">Objeto que dispara o evento</param>
        /// <param name="e">Argumentos do evento</param>
        protected void ButtonCreate_Click(object sender, EventArgs e) {
            // Export needs a consult with results first; an empty or freshly built table only
            // shows an error.
            if (_finalresult22.Rows.Count == 0) {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }
            BuildConfFile1();
        }


        /// <summary>
        /// Método de construção do ficheiro que irá ser descarregado
        /// </summary>
        private void BuildConfFile1() {
            try {
                //Criar o nome do ficheiro
                string fileName = "CezanneHR_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";

                //Adição de log
                string descriptionPT = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Cezanne HR");
                string descriptionEN = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Cezanne HR");
                string descriptionFR = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Cezanne HR");
                string descriptionES = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Cezanne HR");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", descriptionPT, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                time.track.utils.Shared.Log.Debug("FileName: " + fileName);
                //Criar caminho total do ficheiro
                string savePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

                // The workbook is disposed when the method leaves the try block, including after a
                // failure.
                using var wb = new XLWorkbook();
                var ws = wb.Worksheets.Add("CezanneHR");
                for (int i = 0; i < _finalresult22.Rows.Count; i++) {
                    // Data starts on worksheet row 4, with one row per table row and rows 1 to 3
                    // left empty.
                    var row = ws.Row(4 + i);
                    row.Cell(1).Value = _finalresult22.Rows[i]["number"].ToString();
                    row.Cell(2).Value = _finalresult22.Rows[i]["firstName"].ToString();
                    row.Cell(3).Value = _finalresult22.Rows[i]["lastName"].ToString();
                    row.Cell(4).Value = _finalresult22.Rows[i]["nameType"].ToString();
                    // The date is written as a DateTime rather than text, so the cell keeps a date
                    // value.
                    row.Cell(5).Value = Convert.ToDateTime(_finalresult22.Rows[i]["date"]);
                    row.Cell(6).Value = _finalresult22.Rows[i]["code"].ToString();
                    row.Cell(7).Value = _finalresult22.Rows[i]["activity"].ToString();
                    row.Cell(8).Value = _finalresult22.Rows[i]["timeCode"].ToString();
                    row.Cell(9).Value = _finalresult22.Rows[i]["beginHour"].ToString();
                    // Begin and end hours are stored as strings from the table, with an HH:mm:ss
                    // number format applied to the cell.
                    row.Cell(9).Style.NumberFormat.Format = "HH:mm:ss";
                    row.Cell(10).Value = _finalresult22.Rows[i]["endHour"].ToString();
                    row.Cell(10).Style.NumberFormat.Format = "HH:mm:ss";
                    // The last two columns are always written empty, whatever the table's comments
                    // and action hold.
                    row.Cell(11).Value = "";
                    row.Cell(12).Value = "";
                }

                ws.Columns().AdjustToContents();
                wb.SaveAs(savePath);

                // The download window is opened only when the saved file is found on disk.
                FileInfo fi = new FileInfo(savePath);
                if (fi.Exists) {
                    string filePath = TimeTrackLogic.DownloadsUrl + fi.Name;
                    // The browser opens the file's URL in a new tab through a startup script
                    // registered on this response.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + filePath + "','_blank');", true);
                }
                // The success message is shown even when the file was not found and no window was
                // opened.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex) {

                // Any failure while auditing, building or saving the workbook is logged and
                // reported as an error, and no download is offered.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
                time.track.utils.Shared.Log.Error("", ex);
            }
        }
    }
}
