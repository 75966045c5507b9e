/*
 * Builds a PowerGest export. ButtonImport_Click saves the date range, asks LogicImportExport for
 * each selected employee's records and collects them in DtIntegrationPowerGest, which is bound to
 * the grid and rebound on postbacks. ButtonCreate_Click hands the same table to
 * LogicImportExport.GenerateFilePowerGest and opens the resulting file from the downloads URL. The
 * table's columns come from the first non-empty employee result, and a new logic object is created
 * for each consult and for each file.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track_portal.ImportExport
{
    using Resources = time.track.resources.Resources;

    public partial class PowerGest : BasePageExtended
    {
        /// <summary>
        /// Assigned in ButtonImport_Click before loadData and again in BuildConfFile.
        /// AddEmployeeData calls it directly, so loadData must only run after that assignment.
        /// </summary>
        private LogicImportExport logicImportExport;

        #region Page Events

        /// <summary>
        /// No table is built on first load: DtIntegrationPowerGest is only assigned by a consult,
        /// so the postback branch rebinds the grid only after one has run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Validate user licence
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            // Setup language resources
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("PowerGest", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // Restore data on postback
                if (DtIntegrationPowerGest != null)
                {
                    ASPxGridView1.DataSource = DtIntegrationPowerGest;
                    ASPxGridView1.DataBind();
                }
            }
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Validate date range
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Save date filters
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // The new empty table is replaced by the first non-empty employee result in
            // AddEmployeeData, which then defines the column layout.
            DtIntegrationPowerGest = new DataTable();
            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);
            loadData();

            // The audit is written after loadData with the module name, the employee selection
            // text and both dates as typed, filled for PT, EN, FR and ES.
            string msg = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msgen = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msgfr = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msges = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", msg, msgen, msgfr, msges, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            // Show message if no data was found
            if (DtIntegrationPowerGest.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            ASPxGridView1.DataSource = DtIntegrationPowerGest;
            ASPxGridView1.DataBind();
        }
        /// <summary>
        /// Gerador de dados de integracao
        /// </summary>
        private void loadData()
        {
            //Obter dos employees selecionados no filtro
            foreach (EmployeeReportDto item in SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(item.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// The null check covers a create click before any consult, since the table is only
        /// assigned in ButtonImport_Click.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Validate data exists
            if (DtIntegrationPowerGest == null || DtIntegrationPowerGest.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }
            // Generate the PowerGest file and open it in new window
            BuildConfFile();
        }
        #endregion

        #region Private Methods

        private void loadLanguageResources()
        {
            // Breadcrumbs authomatisation
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "PowerGest");

            // Menu Names
            SetActiveMenuItems("ParentImportExport", "PowerGest");

            ConfigureGridResources(ASPxGridView1);
            // Get resources
            PageHeaderLabel.Text = "PowerGest";
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Called for each employee to add integration data to the datatable
        /// </summary>
        /// <param name="idEmployee"></param>
        private void AddEmployeeData(string idEmployee)
        {
            // Index 0 turns on all three kinds; indices 1, 2 and 3 turn on only breaks, only extra
            // hours or only getPontual. For example, index 2 gives extra hours true, pontual false
            // and breaks false.
            bool getExtraHours = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 2;
            bool getPontual = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 3;
            bool getBreaks = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 1;

            // The range runs from midnight of the start date to 23:59:59 of the end date, so the
            // whole last day is included.
            DataTable dtResult = logicImportExport.GetData(idEmployee,
                ASPxDateEdit1.Date.Date, // Data inicial
                ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),// Data final
                getExtraHours,
                getPontual,
                getBreaks
                );

            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // Se for a primeira inserção
                if (DtIntegrationPowerGest == null || DtIntegrationPowerGest.Rows.Count == 0)
                {
                    // Se for a primeira inserção, clonar
                    DtIntegrationPowerGest = dtResult.Copy();
                }
                else
                {
                    // Caso contrário, adicionar linha a linha
                    for (int i = 0; i < dtResult.Rows.Count; i++)
                    {
                        // Later rows are added by position through ItemArray, so every employee's
                        // result must have the same columns in the same order as the first one
                        // copied.
                        DtIntegrationPowerGest.Rows.Add(dtResult.Rows[i].ItemArray);
                    }
                }
            }
        }
        #endregion

        #region Outros métodos

        /// <summary>
        /// Método que constrói o ficheiro de integração (Txt Tabulado)
        /// </summary>
        private void BuildConfFile()
        {
            // The same file name is used for the path on disk and for the download URL, so the
            // file has to be written directly under DownloadsPath.
            string filename = string.Format("PowerGest_{0:yyyyMMdd_HHmmss}.txt", DateTime.Now);
            string caminho_ficheiro = Path.Combine(TimeTrackLogic.DownloadsPath, filename);

            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);
            logicImportExport.GenerateFilePowerGest(caminho_ficheiro, DtIntegrationPowerGest);

            // The window opens only if the file exists after generation; no alert is shown either
            // way.
            if (File.Exists(caminho_ficheiro))
            {
                string downloadUrl = TimeTrackLogic.DownloadsUrl + filename;
                ScriptManager.RegisterStartupScript(this, GetType(),
                    "OpenWindow", $"window.open('{downloadUrl}', '_blank');", true);
            }
        }
        #endregion
    }
}
