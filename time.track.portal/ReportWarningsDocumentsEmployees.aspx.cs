/*
 * Report page showing which employees have confirmed reading the chosen warnings within a date
 * range. On first load, InitData sets the date filters, fills the warning list box and binds an
 * empty result. The report button then queries the database for the selected warnings, employees
 * and dates, stores the rows in session and binds them. Later postbacks and callbacks rebind from
 * the session copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;
using Shared = time.track.utils.Shared;

public partial class ReportWarningsDocumentsEmployees : BasePageExtended
{
    /// <summary>
    /// Held in session so rebinds on postbacks reuse the last report instead of querying again.
    /// </summary>
    public List<WarningDocumentEmployeeReportViewModel> WarningDocumentEmployeeReportViewModelList
    {
        get => GetSessionValue<List<WarningDocumentEmployeeReportViewModel>>("WarningDocumentEmployeeReportViewModelList");
        set => SetSessionValue("WarningDocumentEmployeeReportViewModelList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalWarningsRead)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("NoticeReadingConfirmation");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.NoticeReadingConfirmation;
        UpdateBreadcrumbText(Resx.Messages, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentMessages", "ReportWarningsDocumentsEmployees");

        ASPxLabelDep.Text = Resx.Warning + ":";

        ASPxButtonReport.Text = Resx.Consult;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = WarningDocumentEmployeeReportViewModelList;
        ASPxGridView1.DataBind();
    }

    private void InitData()
    {
        // Data-only roles get the department tree, the node dropdown and their label hidden, so
        // they see no employee selection controls.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // The dates come from the current employee's stored filters, which the report button
        // overwrites, so the last dates used are shown again.
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        // An empty list is bound first so the grid renders with no rows until a report is run.
        WarningDocumentEmployeeReportViewModelList = new List<WarningDocumentEmployeeReportViewModel>();
        BindGridView();

        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        List<WarningDto> warningDtos;
        // When the parameter limits warnings to those created and sent to the employee, non-admins
        // get only their own list; admins always get every warning.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                warningDtos = Database.GetWarningListDtoByEmployee(EmployeeDetails.Employee.IdEmployees);
            else
                warningDtos = Database.GetAllWarningDto();

        listBox.DataSource = warningDtos;
        listBox.DataBind();
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox("Escolha um aviso!", "Warning");
                return;
            }

            // The chosen dates are saved back to the employee's filters before the query runs.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Each list item value must parse as a Guid; a failure throws and is caught below.
            var selectedOids = listBox.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            // The start date is cut to midnight with .Date, while the end date goes through
            // GetEndDay.
            WarningDocumentEmployeeReportViewModelList = Database.GetWarningsDocumentsEmployeesByWarnings(selectedOids, SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.GetEndDay());
            BindGridView();
        }
        catch (Exception exception)
        {
            // Failures are only logged: the grid keeps its previous rows and no message is shown.
            Shared.Log.Error("", exception);
        }
    }
}
