/*
 * Lists employee movements for the employees chosen in the selection tree over a date range, shows
 * them in a grid, and writes them to a semicolon-separated text file. _finalresult22 is the shared
 * table: BuildFinalTable recreates it with four string columns, AddMovementRows appends to it, the
 * grid binds to it and BuildConfFile1 writes it. The Consult button must therefore run before
 * Create File has rows to write. Access needs a cloud setup or the exportation licence module.
 */
using DataLayer;
using TimeLogic;
using System;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;

public partial class PrimaveraTaskManagement : BasePageExtended
{
    #region Controls

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonImport;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel5;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxButton ButtonCreate;

    #endregion


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        loadLanguageResources();

        this.listEmployees = "";

        // The first request seeds the date editors from the user's stored filters and builds an
        // empty table, so the grid has its columns before any query.
        if (!IsCallback && !IsPostBack)
        {
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            LoadInitialData();
        }
        else
        {
            // Postbacks and callbacks rebind the grid to the current table whenever it is set, so
            // the rows stay visible between requests.
            if (_finalresult22 != null)
            {
                ASPxGridView1.DataSource = _finalresult22;
                ASPxGridView1.DataBind();
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.ImportExport, Resx.Movements);
        SetActiveMenuItems("ParentImportExport", "PrimaveraTaskManagement");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Movements;
        ASPxLabel1.Text = Resx.EndDate + ":";
        ASPxLabel5.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.Employees + ":";
        ButtonImport.Text = Resx.Consult;
        ButtonCreate.Text = Resx.CreateFile;
    }



    private void LoadInitialData()
    {
        BuildFinalTable();
    }

    private void BuildFinalTable()
    {
        _finalresult22 = new System.Data.DataTable();

        _finalresult22.Columns.Add("number", typeof(String));
        _finalresult22.Columns.Add("date", typeof(String));
        _finalresult22.Columns.Add("movType", typeof(String));
        _finalresult22.Columns.Add("code", typeof(String));
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        // Only an end date earlier than the start is rejected; equal dates are allowed and query a
        // single day.
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // The chosen range is stored in the employee details. The report pages' InitData reads
        // these same filters, so they open with this range.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Rebuilding first makes each consult replace the previous rows instead of appending to
        // them.
        BuildFinalTable();
        loadData();
        
        ASPxGridView1.DataSource = _finalresult22;
        ASPxGridView1.DataBind();
    }

    private void AddMovementRows(String idEmployee)
    {
        try
        {

            // The interval runs from midnight of the start day to the end day plus one day minus
            // one second. For example, an end date at 00:00:00 becomes 23:59:59 of that same day.
            foreach (System.Data.DataRow row in TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1)).Rows)
            {
                // Rows with an empty employee number are skipped and never reach the grid or the
                // file.
                if (row["rhEmployeeNumber"].ToString() != "")
                {
                    _finalresult22.Rows.Add();

                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["number"] = row["rhEmployeeNumber"].ToString();
                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["date"] = Convert.ToDateTime(row["date"]).ToString("yyyy-MM-dd HH:mm:ss");

                    // Two movement types map to code "3": a fixed type id and the task-stop type.
                    // Every other type maps to "2".
                    if (row["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b" || row["movimentType"].ToString() == time.track.logic.Oids.idMovimentsTypeTaskStop.ToString())
                    {
                        _finalresult22.Rows[_finalresult22.Rows.Count - 1]["movType"] = "3";
                    }
                    else
                    {
                        _finalresult22.Rows[_finalresult22.Rows.Count - 1]["movType"] = "2";
                    }
                    
                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["code"] = row["workCode"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            // A failure stops the rest of this employee's rows but is only logged. loadData still
            // goes on to the next employee.
            Shared.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
        }

    }


    private void loadData()
    {
        // One database query runs per selected employee, and rows are appended in the order the
        // tree returns them.
        foreach (EmployeeReportDto dta in this.SelectionTree.GetSelectedNodesReport())
        {
            AddMovementRows(dta.IdEmployees.ToString());
        }

    }


    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // An empty table blocks file creation with an error alert.
        if (_finalresult22.Rows.Count == 0)
        {
            ShowAlertBox(Resx.TheTableHasNoData, "Error");
            return;
        }

        BuildConfFile1();
    }

    private void BuildConfFile1()
    {
        try
        {
            // The name carries the minute and a unique suffix, so two exports within the same minute
            // get different paths.
            String newFileName = "Primavera" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
            Shared.Log.Debug("FileName: " + newFileName);

            String filePath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, newFileName);
            System.IO.StreamWriter file = System.IO.File.CreateText(filePath);

            try
            {
                for (int y = 0; y < _finalresult22.Rows.Count; y++)
                {
                    // Each row becomes one line, "number;date;movType;code", for example
                    // "123;<date>;2;<code>", with no header line.
                    file.WriteLine(string.Format("{0};{1};{2};{3}", _finalresult22.Rows[y]["number"], _finalresult22.Rows[y]["date"], _finalresult22.Rows[y]["movType"], _finalresult22.Rows[y]["code"]));
                }

                System.IO.FileInfo objfile = new System.IO.FileInfo(filePath);

                // The browser opens the download URL (DownloadsUrl plus the file name) in a new
                // window through a startup script.
                if (objfile.Exists)
                {
                    String url = TimeTrackLogic.DownloadsUrl + objfile.Name;
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                }
                ShowAlertBox(Resx.FileCreatedSuccess, "Success");

            }
            catch (Exception ex)
            {
                Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }

            // Closing after the inner try flushes the writer whether or not writing failed.
            if (file != null)
            {
                file.Close();
            }

        }
        catch (Exception ex)
        {
            // This outer catch covers failures before writing starts, such as creating the file at
            // the download path.
            ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            Shared.Log.Error("", ex);
        }
    }
}
