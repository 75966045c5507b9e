/*
 * Lists the vacation periods of the employees selected in the tree over a date range and writes
 * them to a pipe-separated text file offered for download. Consult rebuilds the table in
 * _finalresultForm and then adds one row per vacation record of each selected employee. In each
 * row the dates are yyyy/MM/dd text and the day count has one decimal. Create file writes those
 * rows in table order to a new file under DownloadsPath and opens it through DownloadsUrl in a new
 * window. The picker dates are saved to the shared filters, so a later first load shows them
 * again.
 */
using DevExpress.Web;
using ExcelDataReader;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;


using Resources = time.track.resources.Resources;
public partial class MedidataVacations : BasePageExtended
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



    protected void Page_Load(object sender, EventArgs e)
    {
        // Same access rule as the other export pages: a cloud install or a licensed exportation
        // module, otherwise the request stops here.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        loadLanguageResources();

        listEmployees = "";
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MEDIDATA", "");
            
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else
        {
            // On postbacks the grid is rebound to whatever table _finalresultForm holds, when
            // there is one.
            if (_finalresultForm != null)
            {
                ASPxGridView1.DataSource = _finalresultForm;
                ASPxGridView1.DataBind();
            }

        }
    }



    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resx.MEDIDATA);
        SetActiveMenuItems("ParentImportExport", "MEDIDATA");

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
    /// Replaces _finalresultForm with an empty six-column table. idColumn and numFunc are integers,
    /// while the dates, day count and year are kept as preformatted text for the export file.
    /// </summary>
    private void BuildFinalTable()
    {
        _finalresultForm = new DataTable();
        _finalresultForm.Columns.Add("idColumn", typeof(int));
        _finalresultForm.Columns.Add("numFunc", typeof(int));
        _finalresultForm.Columns.Add("beginDate", typeof(string));
        _finalresultForm.Columns.Add("endDate", typeof(string));
        _finalresultForm.Columns.Add("nDays", typeof(string));
        _finalresultForm.Columns.Add("year", typeof(string));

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

        // The table must exist before loadData, because AddVacationRows adds rows to it directly.
        BuildFinalTable();

        loadData();

        ASPxGridView1.DataSource = _finalresultForm;
        ASPxGridView1.DataBind();

    }

    /// <summary>
    /// Rows are added in the order the tree returns the selected nodes, and that order carries
    /// through to the grid and the file.
    /// </summary>
    private void loadData()
    {
        foreach (var item in SelectionTree.GetSelectedNodesReport())
        {
            AddVacationRows(item.IdEmployees.ToString());
        }
    }

    private void AddVacationRows(string idEmployee)
    {
        // Restarts at 0 on each call, so idColumn numbers the rows within one employee's result,
        // not across the whole table.
        int id = 0;

        // Rebuilding the date from year, month and day drops any time part, so the period starts
        // at midnight of the start day.
        DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day);
        // Moving one day forward and one second back lands on 23:59:59 of the end day, so the
        // whole end day is inside the range passed to the query.
        DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day).AddDays(1).AddSeconds(-1);

        DataTable dt = TimeTrackLogic.Logic.DbMethods.getEmployeeVacationsByPeriod(idEmployee, startDate, endDate);

        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DateTime startDateDates = Convert.ToDateTime(dt.Rows[i]["startDate"]);
                // Builds yyyy/MM/dd by hand: a month or day below 10 gets a leading zero, so month
                // 3 and day 5 give .../03/05 rather than .../3/5.
                string startDateString = startDateDates.Year.ToString() + "/";
                if (startDateDates.Month < 10)
                {
                    startDateString = startDateString + "0";
                }

                startDateString = startDateString + startDateDates.Month.ToString() + "/";

                if (startDateDates.Day < 10)
                {
                    startDateString = startDateString + "0";
                }

                startDateString = startDateString + startDateDates.Day.ToString();

                // startDateDates is reused here for the record's end date, which is formatted the
                // same way.
                startDateDates = Convert.ToDateTime(dt.Rows[i]["endDate"]);
                string finalDateString = startDateDates.Year.ToString() + "/";
                if (startDateDates.Month < 10)
                {
                    finalDateString = finalDateString + "0";
                }

                finalDateString = finalDateString + startDateDates.Month.ToString() + "/";

                if (startDateDates.Day < 10)
                {
                    finalDateString = finalDateString + "0";
                }

                finalDateString = finalDateString + startDateDates.Day.ToString();
                // numberDays may be fractional. The "#0.0" format keeps one decimal, so 3 becomes
                // 3.0 and 0.5 stays 0.5, using the decimal separator of the current culture.
                double amount = Convert.ToDouble(dt.Rows[i]["numberDays"]);

                _finalresultForm.Rows.Add();
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["idColumn"] = id;
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["beginDate"] = startDateString;
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["endDate"] = finalDateString;
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["numFunc"] = Convert.ToInt32(dt.Rows[i]["number"]);
                // year is written empty, which leaves the last field of each file line blank.
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["year"] = "";
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["nDays"] = amount.ToString("#0.0");

                id++;


            }

        }
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        if (_finalresultForm.Rows.Count == 0)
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
            // The timestamp goes to the minute, and a unique suffix gives two exports in the same
            // minute their own files.
            string txtFileName = $"MEDIDATA_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm")}_{Guid.NewGuid():N}.txt";
            Log.Debug($"FileName: {txtFileName}");

            string fileName = Path.Combine(TimeTrackLogic.DownloadsPath, txtFileName);

            file = File.CreateText(fileName);
            try
            {


                string value;
                // Each line is numFunc|beginDate|endDate|nDays|year, for example
                // 12|yyyy/03/05|yyyy/03/09|5.0|, where the empty year leaves a trailing pipe.
                for (int i = 0; i < _finalresultForm.Rows.Count; i++)
                {
                    value = _finalresultForm.Rows[i]["numFunc"].ToString();
                    value = value + "|";
                    value = value + _finalresultForm.Rows[i]["beginDate"].ToString();
                    value = value + "|";
                    value = value + _finalresultForm.Rows[i]["endDate"].ToString();
                    value = value + "|";
                    // A culture with a comma decimal separator gives 5,0 in the table; the replace
                    // writes 5.0 to the file either way.
                    value = value + _finalresultForm.Rows[i]["nDays"].ToString().Replace(',', '.');
                    value = value + "|";
                    value = value + _finalresultForm.Rows[i]["year"].ToString();
                    file.WriteLine(value);
                    value = string.Empty;

                }

                // The file is offered only when it exists on disk. Its URL is DownloadsUrl
                // followed by the bare file name, and a startup script opens it in a new window.
                FileInfo fi = new FileInfo(fileName);
                if (fi.Exists)
                {
                    string fileToOpen = TimeTrackLogic.DownloadsUrl + fi.Name;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fileToOpen + "','_blank');", true);
                }

                ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }

            // Sits after the inner catch, so the writer is also closed when writing a line fails.
            if (file != null) file.Close();
        }
        catch (Exception ex)
        {
            // Reached when the name cannot be built or CreateText fails, for example when
            // DownloadsPath does not exist or cannot be written.
            ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            Log.Error("", ex);
        }

    }
}
