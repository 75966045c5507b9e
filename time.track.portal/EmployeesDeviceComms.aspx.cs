/*
 * Lists the commands queued for devices, lets a user query them by device, date range and
 * completion status, and deletes the selected ones. Page_Load checks access and localizes the
 * page. On the first request it also fills the device list box and loads an initial command set
 * into movs. On every request it rebinds the grid from movs when movs is not null.
 * ButtonImport_Click validates the selection and dates before querying.
 * ASPxButtonDeleteSelected_Click deletes the selected rows that are not done, then calls
 * SearchData, which repeats the query with the current filters through the same QuoteSqlLiteral
 * device list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using time.track.logic;
using time.track.utils;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using DevExpress.Web;

public partial class EmployeesDeviceComms : BasePageExtended
{
    #region LOAD

    #region LOAD

    /// <summary>
    /// Localized texts for the delete confirmation, set by loadLanguageResources on every request;
    /// as public and protected fields they can be read from the page markup.
    /// </summary>
    public string delete = "";
    public string yes = "";
    public string no = "";

    protected string questionDelete = "";

    private void Page_Load(object sender, EventArgs e)
    {
        // Without access to the devices sync function, the rest of the load is skipped, including
        // the grid binding.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalDevicesSync))
            return;

        // Runs on postbacks too, so labels and radio item texts are reset to the current language
        // on every request.
        loadLanguageResources();

        // Initial data and default dates are set only on the first plain request; postbacks and
        // callbacks keep the user's filters.
        if (!IsCallback && !IsPostBack)
        {
            //Auditoria
            AddViewPageAudit("Comms", "");

            loadInitialData();


            // Both date filters default to today for the user's next query.
            ASPxDateEdit1.Date = DateTime.Now;
            ASPxDateEdit2.Date = DateTime.Now;

        }


        // Page_Load runs before the button click handlers, so this binds the previous result; the
        // handlers rebind after they replace movs.
        if (movs != null)
        {
            ASPxGridView1.KeyFieldName = "idCommandsDevices";
            ASPxGridView1.DataSource = movs;
            ASPxGridView1.DataBind();

        }


    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.Comms);
        SetActiveMenuItems("ParentDevices", "Comms");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Comms;
        ASPxLabel1.Text = Resx.Devices + ":";
        ASPxLabel5.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxLabel3.Text = Resx.Filter + ":";

        ButtonImport.Text = Resx.Consult;
        ASPxButtonDeleteSelected.Text = Resx.Delete;

        questionDelete = Resx.WantDeleteSelectedRecords;
        delete = Resx.DeleteQuestion;
        yes = Resx.Confirm;
        no = Resx.Cancel;


        // Only the items with values 5, 4 and 7 get a label. The selected item's value is later
        // converted to an int and passed to GetCommands as the status filter.
        for (var i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (ASPxRadioButtonList.Items[i].Value.Equals("5"))
                ASPxRadioButtonList.Items[i].Text = Resx.All;
            else if (ASPxRadioButtonList.Items[i].Value.Equals("4"))
                ASPxRadioButtonList.Items[i].Text = Resx.ComConcluded;
            else if (ASPxRadioButtonList.Items[i].Value.Equals("7"))
                ASPxRadioButtonList.Items[i].Text = Resx.ComNotConcluded;

        }
        ASPxLabel1.Text = Resx.Devices + ":";

    }

    private void loadInitialData()
    {
        // The list box is nested in the drop-down edit and found by its id; each handler below
        // locates it the same way.
        var lb = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        lb.Items.Clear();

        // Devices are keyed by IdDevices and shown by name; these keys become the quoted device
        // list in later queries.
        lb.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        lb.ValueField = "IdDevices";
        lb.TextField = "name";
        lb.DataBind();


        // The end date is stretched to its last second, so 10 March becomes 10 March 23:59:59 and
        // the whole end day is included. This first query passes no device list.
        movs = TimeTrackLogic.Logic.DbMethods.GetCommands(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "1b427d1e-48e0-43b4-b960-30020af78eaa", "", false, "", "");

    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        // Clears the previous rows before validation, so a rejected query still leaves movs empty.
        movs?.Rows.Clear();

        try
        {
            string selectedDevices = "";

            ASPxListBox lb;
            lb = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (lb.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Error");
                return;
            }

            // Equal dates pass, which gives a one-day range.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
                return;
            }

            // Builds a comma-separated list of quoted ids; for example, ids a and b give 'a', 'b'.
            foreach (ListEditItem li in lb.SelectedItems)
            {
                if (li.Selected)
                {
                    if (selectedDevices != "")
                        selectedDevices += ", ";

                    selectedDevices += QuoteSqlLiteral(li.Value.ToString());
                }
            }


            movs = TimeTrackLogic.Logic.DbMethods.GetCommands(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "", "", false, selectedDevices, "");

            ASPxGridView1.DataSource = movs;
            ASPxGridView1.DataBind();

            if (movs == null || movs.Rows.Count == 0)
                ShowAlertBox(Resx.NoData);

        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, and the user sees no alert.
            Log.Error("Error doSomething in ReEmployeesListAllMovs: " + ex.Message, ex);
        }
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // Nothing has been loaded yet, so there are no rows to check.
            if (movs == null)
                return;

            // Reads the key of each selected grid row, the same column set as KeyFieldName in
            // Page_Load.
            var selectedValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "idCommandsDevices" });

            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseTheLineToDelete, "Warning");
                return;
            }

            foreach (var value in selectedValues)
            {
                // Looks the id up in the loaded rows to read its done flag; the id is wrapped in
                // single quotes inside the filter expression.
                var dataRows = movs.Select($"idCommandsDevices = '{value.ToString()}' ");

                if (dataRows != null)
                {
                    // Only commands whose done flag is false are deleted; selected done commands
                    // and ids not found in movs are skipped without notice. The reason text
                    // carries the current user's username.
                    if (dataRows.Length != 0)
                        if (!Convert.ToBoolean(dataRows[0]["done"]))
                            TimeTrackLogic.Logic.DbMethods.DeleteCommand(value.ToString(), 1, $"Registo eliminado pelo utilizador {TimeTrackLogic.Logic.EmployeeDetails.User.Username}", "");
                }
            }

            // Reloads with the current filters so that deleted rows leave the grid.
            SearchData();
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Doubles each apostrophe and wraps the result in single quotes: O'Neil becomes 'O''Neil'.
    /// </summary>
    private static string QuoteSqlLiteral(string value)
    {
        return String.Format("'{0}'", value.Replace("'", "''"));
    }

    /// <summary>
    /// Runs the same query as ButtonImport_Click without its checks or its no-data alert; with no
    /// devices selected it passes an empty device list.
    /// </summary>
    private void SearchData()
    {
        movs?.Rows.Clear();

        try
        {
            string selectedDevices = "";

            ASPxListBox lb;
            lb = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            foreach (ListEditItem li in lb.SelectedItems)
            {
                if (li.Selected)
                {
                    if (selectedDevices != "")
                        selectedDevices += ", ";

                    selectedDevices += QuoteSqlLiteral(li.Value.ToString());
                }
            }


            movs = TimeTrackLogic.Logic.DbMethods.GetCommands(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "", "", false, selectedDevices, "");

            ASPxGridView1.DataSource = movs;
            ASPxGridView1.DataBind();

        }
        catch (Exception ex)
        {
            Log.Error("Error doSomething in ReEmployeesListAllMovs: " + ex.Message, ex);
        }
    }

    #endregion



    #endregion
}
