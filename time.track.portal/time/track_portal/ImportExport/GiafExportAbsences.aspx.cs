/*
 * Gathers absences and extra hours for a chosen date range and set of employees into one table,
 * shows it in a grid, and writes it to a text file the browser opens. On first load Page_Load
 * fills the date pickers from the stored filters and builds the tables; on later requests it
 * rebinds the grid to _finalresultForm. ButtonImport_Click validates the input, saves the dates
 * back as filters and calls loadData, which appends each selected employee's rows through
 * AddEmployeeData. ButtonCreate_Click refuses an empty _finalresultForm, so a consult has to run
 * before a file can be created.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

namespace time.track_portal.ImportExport
{
    public partial class GiafExportAbsences : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The module flag is true for a cloud install or when the licence includes the export
            // module; a null logic object or licence counts as false, and the page stops here when
            // access is refused.
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();

            // Only the first plain request seeds the pickers and builds the tables; postbacks and
            // callbacks rebind the grid instead, so it keeps showing the rows of the last consult.
            if (!IsCallback && !IsPostBack)
            {
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                if (_finalresultForm != null)
                {
                    // The grid's data source is set again on each postback, so paging or sorting
                    // has rows to work with.
                    ASPxGridView1.DataSource = _finalresultForm;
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
            PageHeaderLabel.Text = "GIAF";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }


        private void LoadInitialData()
        {
            // Build the result table for both tables
            BuildFinalTable();
        }

        /// <summary>
        /// Both tables get ten string columns in the same order; their two allowance columns differ
        /// in name, "Subs." in _finalresult against "Sub." in _finalresultForm.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult = new DataTable();
            _finalresultForm = new DataTable();

            _finalresult.Columns.Add("HorasFaltas", typeof(string));
            _finalresult.Columns.Add("Funcionario", typeof(string));
            _finalresult.Columns.Add("Data", typeof(string));
            _finalresult.Columns.Add("Codigo", typeof(string));
            _finalresult.Columns.Add("Duracao", typeof(string));
            _finalresult.Columns.Add("Horas", typeof(string));
            _finalresult.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult.Columns.Add("Subs.Turno", typeof(string));
            _finalresult.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult.Columns.Add("ExcluiProcessamento", typeof(string));


            _finalresultForm.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm.Columns.Add("Funcionario", typeof(string));
            _finalresultForm.Columns.Add("Data", typeof(string));
            _finalresultForm.Columns.Add("Codigo", typeof(string));
            _finalresultForm.Columns.Add("Duracao", typeof(string));
            _finalresultForm.Columns.Add("Horas", typeof(string));
            _finalresultForm.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end before the start is rejected, so equal dates give a one-day range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The chosen dates become the stored filters, so the pickers show them again the next
            // time the page is first loaded.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Emptying both tables keeps a new consult from mixing with the last one's rows, and
            // the empty _finalresultForm is then replaced by the first employee's result in
            // AddEmployeeData.
            _finalresult.Clear();
            _finalresultForm.Clear();
            loadData();

            // The grid is still bound when nothing came back, so an earlier result is not left on
            // screen.
            if (_finalresultForm.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            ASPxGridView1.DataSource = _finalresultForm;
            ASPxGridView1.DataBind();
        }


        private void loadData()
        {
            // AddEmployeeData runs once for each selected node, using that node's employee id.
            foreach (var item in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(item.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            var temp = new GIAF(TimeTrackLogic.Logic);
            // The range runs from the start day at midnight to the last second of the end day: an
            // end day d becomes d plus one day minus one second, so d at 23:59:59, and every
            // record on d is included.
            var data = temp.GetAbsencesAndExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            if (data != null && data.Rows.Count > 0)
            {
                // While the result holds no rows it is replaced by a copy of the returned table,
                // so its columns come from that result and not from BuildFinalTable; each later
                // employee's rows are added by ItemArray, which relies on every result having the
                // same column layout.
                if (_finalresultForm == null || _finalresultForm.Rows.Count == 0)
                    _finalresultForm = data.Copy();
                else
                {
                    for (int i = 0; i < data.Rows.Count; i++)
                    {
                        _finalresultForm.Rows.Add(data.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresultForm == null || _finalresultForm.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            // The file is written from _finalresultForm, the same rows the grid shows.
            BuildConfFile1();
        }

        void BuildConfFile1()
        {
            try
            {
                // The timestamp goes down to the minute, and a unique suffix keeps two files
                // created in the same minute apart.
                var fileName = "GIAF" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // The file is saved under DownloadsPath and opened below through DownloadsUrl plus
                // the same file name, so both settings must point at the same folder.
                var savePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                var temp = new GIAF(TimeTrackLogic.Logic);
                temp.GenerateFileAbsencesAndExtraHours(savePath, _finalresultForm);

                FileInfo fileInfo = new FileInfo(savePath);
                if (fileInfo.Exists)
                {
                    var urlToRedirect = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                    // The script runs in the browser once the response arrives and opens the file
                    // in a new window; if the file is not found, nothing is opened.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + urlToRedirect + "','_blank');", true);
                }

                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure while generating the file is logged and reported to the user;
                // nothing is rethrown.
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
