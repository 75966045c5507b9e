/*
 * Queries the selected employees' movements over a date range into a DataTable, shows it in a
 * grid, and writes it out as a CSV file that the browser opens in a new window. Access is granted
 * when the system is cloud-hosted or the licence enables the exportation module. The Consult
 * button (ButtonImport) must run before Create File, because it fills the employee list and the
 * table that the file builder reads. listEmployees is reset on every load, so it only carries a
 * selection within the Consult request itself.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;


public partial class ExportMovementsCsv : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonImport;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel5;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.ASPxButton ButtonCreate;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Verifica se o sistema é Cloud ou se possui o módulo habilitado
        bool isCloudOrModuleExportation = TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true;

        if (!ValidateUserAccess(null, isCloudOrModuleExportation))
        {
            return;
        }


        loadLanguageResources();

        listEmployees = "";

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Movements", "");

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            LoadInitialData();
        }
        else
        {
            // Postbacks and callbacks rebind the grid to the current table whenever that table has
            // been set.
            if (_finalresult22 != null)
            {
                this.ASPxGridView1.DataSource = _finalresult22;
                this.ASPxGridView1.DataBind();
            }
        }

    }

    void loadLanguageResources()
    {

        this.UpdateBreadcrumbText(Resx.ImportExport, Resx.Movements);
        this.SetActiveMenuItems("ParentImportExport", "ExportMovementsCsv");
        ConfigureGridResources(this.ASPxGridView1);


        this.PageHeaderLabel.Text = Resx.Movements;
        this.ASPxLabel1.Text = Resx.EndDate + ":";
        this.ASPxLabel5.Text = Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resx.Employees + ":";
        this.ButtonImport.Text = Resx.Consult;
        ButtonCreate.Text = Resx.CreateFile;
    }

    private void LoadInitialData()
    {
        BuildFinalTable();
    }

    private void BuildFinalTable()
    {
        _finalresult22 = new DataTable();
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        // Equal dates pass. Only an end earlier than the start is rejected.
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) { ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error"); return; }

        // The chosen range is written to the same EmployeeDetails filters that first loads here
        // and on AccessMovements use as their default dates.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        BuildFinalTable();
        // This must run before the query, because listEmployees was cleared at the start of this
        // request.
        this.loadData();
        // The end is stretched to the last second of its day. For example, an end picked as day D
        // at 10:30 becomes D 00:00, then D+1 00:00, then D 23:59:59.
        _finalresult22 = TimeTrackLogic.Logic.DbMethods.GetEmployeesMovimentsFromInterval(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

        if (_finalresult22.Rows.Count == 0) { ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info"); }

        this.ASPxGridView1.DataSource = _finalresult22;
        this.ASPxGridView1.DataBind();
    }

    private void loadData()
    {
        listEmployees = this.SelectionTree.GetSelectedIdEmployeesList();
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // No file is written when the current table has no rows.
        if (_finalresult22.Rows.Count == 0) { ShowAlertBox(Resx.TheTableHasNoData, "Error"); return; }

        BuildConfFile1();
    }

    private void BuildConfFile1()
    {
        try
        {
            // The file is named by the minute plus a unique suffix, so each export gets its own
            // file.
            string fileName = DateTime.Now.ToString("yyyy-MM-dd_HHmm") + "_" + Guid.NewGuid().ToString("N") + ".csv";

            Log.Debug("FileName: " + fileName);

            string caminho1 = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

            StreamWriter file = File.CreateText(caminho1);

            try
            {
                string text1 = "ID_User,DataMov";

                foreach (DataRow row in _finalresult22.Rows)
                {
                    // Every row is appended after a leading newline, so the header needs no
                    // terminator. Each line holds the row's number and its date to the
                    // millisecond, inside the quoting this format string builds.
                    text1 += String.Format("\n\"{0},\"\"{1:yyyy-MM-dd HH:mm:ss.fff}\"\"\"", row["number"], row["date"]);
                }

                text1 += "\n";

                file.Write(text1);

                FileInfo downloadedfile1 = new FileInfo(caminho1);

                // The file was just created by CreateText, so the browser is told to open it from
                // the downloads URL under the same name.
                if (downloadedfile1.Exists)
                {
                    string fullUrl = TimeTrackLogic.DownloadsUrl + downloadedfile1.Name;

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fullUrl + "','_blank');", true);
                }

                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }

            // This runs after both the success path and the inner catch, so the writer is flushed
            // and closed before the response reaches the browser that opens the file.
            if (file != null) { file.Close(); }

        }
        catch (Exception d)
        {
            ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            Log.Error("", d);
        }


    }

}
