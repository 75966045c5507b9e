/*
 * Lists the movements of selected employees over a date range and writes them as
 * semicolon-separated .dat files, one per device code. Consult resets the table in _finalresult
 * and the code list listDevices together, then fills both from each employee's query result.
 * Create file walks listDevices, selects that code's rows from the table, writes them to a file
 * named after the code and opens it in a new window.
 */
using DevExpress.Web;
using ExcelDataReader;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;


using Resources = time.track.resources.Resources;
public partial class MinimalExportMovements : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonImport;
    protected ASPxLabel ASPxLabel2;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel5;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxGridView ASPxGridView1;
    protected ASPxButton ButtonCreate;

    /// <summary>
    /// Holds the distinct device codes collected while rows are added, in first-seen order.
    /// BuildConfFile1 writes one file per entry, and BuildFinalTable resets the list together with
    /// the table.
    /// </summary>
    public ArrayList listDevices
    {
        get { return GetSessionValue<ArrayList>("listDevices"); }
        set { SetSessionValue("listDevices", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        loadLanguageResources();

        // listEmployees is cleared on every request and this page never fills it.
        listEmployees = "";
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Minimal", "");

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else
        {
            // Postbacks rebind the grid to the table in _finalresult when one exists.
            if (_finalresult != null)
            {
                ASPxGridView1.DataSource = _finalresult;
                ASPxGridView1.DataBind();
            }

        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resx.Minimal);
        SetActiveMenuItems("ParentImportExport", nameof(MinimalExportMovements));

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Movements;
        ASPxLabel1.Text = $"{Resx.EndDate}:";
        ASPxLabel5.Text = $"{Resx.StartDate}:";
        ASPxLabel2.Text = $"{Resx.Employees}:";
        ButtonImport.Text = Resx.Consult;
        ButtonCreate.Text = Resx.CreateFile;
    }

    private void LoadInitialData()
    {
        BuildFinalTable();
    }

    /// <summary>
    /// All eight columns are text because they are concatenated as they are into the .dat lines. x
    /// and pd hold fixed markers.
    /// </summary>
    private void BuildFinalTable()
    {
        listDevices = new ArrayList();
        _finalresult = new DataTable();
        _finalresult.Columns.Add("number", typeof(string));
        _finalresult.Columns.Add("date", typeof(string));
        _finalresult.Columns.Add("hour", typeof(string));
        _finalresult.Columns.Add("x", typeof(string));
        _finalresult.Columns.Add("device", typeof(string));
        _finalresult.Columns.Add("dateHour", typeof(string));
        _finalresult.Columns.Add("pd", typeof(string));
        _finalresult.Columns.Add("extractionDate", typeof(string));

    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Clears both the table and listDevices, so codes from an earlier consult cannot produce
        // files for rows that are no longer shown.
        BuildFinalTable();

        loadData();

        // The grid and the files show the rows that loadData just filled for the selected
        // employees, and listDevices keeps the codes collected there.
        if (_finalresult.Rows.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
        }
        ASPxGridView1.DataSource = _finalresult;
        ASPxGridView1.DataBind();

    }

    private void loadData()
    {
        foreach (var item in SelectionTree.GetSelectedNodesReport())
        {
            AddMovementRows(item.IdEmployees.ToString());
        }
    }

    private void AddMovementRows(string idEmployee)
    {
        // The range runs from 00:00:00 on the start day to 23:59:59 on the end day.
        DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
        DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

        DataTable dt = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate);

        if (dt != null && dt.Rows.Count > 0)
        {
            // The date of the first returned row is stamped as extractionDate on every row of this
            // employee.
            DateTime extractionDate = Convert.ToDateTime(dt.Rows[0]["date"]);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                _finalresult.Rows.Add();
                // The HR employee number is preferred. An empty value, including a database null
                // whose ToString gives an empty string, falls back to the number column.
                if (dt.Rows[i]["rhEmployeeNumber"].ToString() != "")
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["number"] = dt.Rows[i]["rhEmployeeNumber"].ToString();
                }
                else
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["number"] = dt.Rows[i]["number"].ToString();
                }

                DateTime dateTime = Convert.ToDateTime(dt.Rows[i]["date"]);
                // date and hour split the movement timestamp, and dateHour joins them with no
                // separator, so a movement at 08:30:00 gives yyyy-MM-dd08:30:00.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["date"] = dateTime.ToString("yyyy-MM-dd");
                _finalresult.Rows[_finalresult.Rows.Count - 1]["hour"] = dateTime.ToString("HH:mm:ss");
                _finalresult.Rows[_finalresult.Rows.Count - 1]["x"] = "X";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["device"] = dt.Rows[i]["code"].ToString();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["dateHour"] = dateTime.ToString("yyyy-MM-ddHH:mm:ss");
                _finalresult.Rows[_finalresult.Rows.Count - 1]["pd"] = "PD";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["extractionDate"] = extractionDate.ToString("yyyy-MM-dd");

                // ArrayList.Contains compares strings by value, so each code is listed once
                // however many rows use it.
                if (!listDevices.Contains(dt.Rows[i]["code"].ToString()))
                {
                    listDevices.Add(dt.Rows[i]["code"].ToString());
                }
            }

        }
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        if (_finalresult.Rows.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
            return;
        }

        BuildConfFile1();
    }


    private void BuildConfFile1()
    {
        StreamWriter file = null;
        try
        {
            try
            {
                // A file is written for each collected code, and codes with no matching rows are
                // skipped.
                foreach (string device in listDevices)
                {
                    // Single quotes are doubled so that a code such as A'B stays a literal in the
                    // DataTable filter as 'A''B'.
                    DataRow[] dr = _finalresult.Select("device = '" + device.Replace("'", "''") + "'");
                    if (dr == null || dr.Length == 0)
                    {
                        continue;
                    }

                    // The name is the device code followed by the local time to the second in
                    // yyyyMMdd_HHmmss form.
                    string txtFileName = device + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dat";
                    Log.Debug($"FileName: {txtFileName}");

                    string fileName = Path.Combine(TimeTrackLogic.DownloadsPath, txtFileName);

                    file = File.CreateText(fileName);
                    try
                    {
                        string value;
                        // Each line has eight fields joined by semicolons, with none after the
                        // last, in the column order of BuildFinalTable.
                        foreach (DataRow row in dr)
                        {
                            value = row["number"].ToString() + ";";
                            value = value + row["date"].ToString() + ";";
                            value = value + row["hour"].ToString() + ";";
                            value = value + row["x"].ToString() + ";";
                            value = value + row["device"].ToString() + ";";
                            value = value + row["dateHour"].ToString() + ";";
                            value = value + row["pd"].ToString() + ";";
                            value = value + row["extractionDate"].ToString();
                            file.WriteLine(value);
                            value = string.Empty;

                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("BuildConfFile1", ex);
                        ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "error");
                    }

                    FileInfo fi = new FileInfo(fileName);
                    if (fi.Exists)
                    {
                        string fileToOpen = TimeTrackLogic.DownloadsUrl + fi.Name;
                        // Each code gets its own script key, "OpenWindow_" plus the code, because
                        // ASP.NET registers only one startup script per type and key. With a
                        // shared key only the first file would open.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow_" + device, "window.open('" + fileToOpen + "','_blank');", true);
                    }

                    // Closed for each code before the next iteration reassigns file.
                    if (file != null) file.Close();

                }

                // Shown once, after every collected code has been processed.
                ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
        catch (Exception ex)
        {
            ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            Log.Error("", ex);
        }

    }
}
