/*
 * Lists the vacation summaries for the employees picked in the selection tree and a chosen year,
 * keeping only those with a positive Older value that is not yet approved, and lets an approver
 * approve them one at a time or in bulk. LoadGrid queries and filters the rows, wraps them in view
 * models and stores them in session. BindGridView then feeds that session list to the grid on
 * every postback or callback. The row command and the bulk button both end in
 * ApproveOlderVacation, which repeats the permission rule that row rendering uses to hide the
 * button, saves the flag and reloads the list.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ApproveOlderVacations : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelYear;
    protected ASPxComboBox ASPxComboBoxYear;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;

    /// <summary>
    /// Session-backed list shared by grid binding, the approval lookup and the bulk handler. It is
    /// null until the first consult, and each LoadGrid replaces it whole.
    /// </summary>
    public List<VacationResumeViewModel> ApproveOlderVacationsList
    {
        get { return GetSessionValue<List<VacationResumeViewModel>>("ApproveOlderVacationsList"); }
        set { SetSessionValue("ApproveOlderVacationsList", value); }
    }

    /// <summary>
    /// An access check that fails ends the request handling here, before resources or data are
    /// touched.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validar se tem Acesso
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApproveOlderVacations))
        {
            return;
        }
        // load Language resources
        LoadLanguageResources();

        // On the first request the view is audited and the year combo is filled with 2010 to 2050,
        // preset to the current year. Nothing is queried until Consult is pressed.
        if (!(IsCallback || IsPostBack))
        {
            AddViewPageAudit("ApproveOlderVacations");            
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }
        else
        {
            // The grid gets its data only from code, so it is rebound from the session list on
            // each postback or callback. This gives selections and row commands rows to act on.
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.ApproveOlderVacations);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveOlderVacations");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.ApproveOlderVacations;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxLabelYear.Text = Resx.Year + ":";
    }


    /// <summary>
    /// With no employee selected it warns and returns without touching the session list, so the
    /// previous result stays bound.
    /// </summary>
    private void LoadGrid()
    {
        var selectedEmployees = SelectionTree.GetSelectedEmployeesByRole();
        if (selectedEmployees.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // An empty or non-numeric combo value falls back to the current year.
        var year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // A row with Older = 3 and OlderApproved = false is kept. A row with Older = 0, or one
        // already approved, is dropped.
        var list = Database.GetVacationResumeListDtoByEmployeeAndYear(selectedEmployees, year).Where(x => x.Older > 0 && !x.OlderApproved).ToList();

        ApproveOlderVacationsList = ViewModelFactory.CreateMany(list);
        ApproveOlderVacationsList.MergeEmployeeDisplayInfo(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();

        // The empty-result notice comes after binding, so the grid is already cleared when it
        // shows.
        if (ApproveOlderVacationsList != null && ApproveOlderVacationsList.Count == 0)
        {
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveOlderVacationsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Runs for each rendered data row and hides that row's approve button when the logged-in user
    /// may not approve it. That is the case when the role has OnlyIsDataBool set, or when the row
    /// is the user's own and their user lacks AutomaticApproval. Exceptions are logged, not
    /// rethrown, so one failing row does not stop the grid from rendering.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != DevExpress.Web.GridViewRowType.Data)
            {
                return;
            }

            // Verifica se TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool está ligado
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            // The button lives in the cell template of the AlterarEstado column. If it is not
            // found there, the row is left as is.
            var buttonApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonApprove");

            if (buttonApprove == null)
            {
                return;
            }

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                buttonApprove.Visible = false;
            }
            else
            {
                var idEmployee = SharedUtils.GetGuid(e.GetValue("IdEmployee"));
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval &&
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                {
                    // Se o utilizadore logado for o mesmo que está associado à linha, oculta os botões
                    buttonApprove.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            TimeTrackLogic.Logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// CommandArgument carries the row's IdVacationsResume. Any failure is logged and swallowed, so
    /// the user sees no error.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        try
        {
            Guid idVacationsResume = SharedUtils.GetGuid(e.CommandArgument);
            ApproveOlderVacation(idVacationsResume);
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error aprove absence", ex);
        }
    }

    /// <summary>
    /// Only ids present in the last loaded session list are acted on. Others, or a null list,
    /// return silently.
    /// </summary>
    private void ApproveOlderVacation(Guid idVacationsResume)
    {
        var elemento = ApproveOlderVacationsList?.FirstOrDefault(x => x.IdVacationsResume == idVacationsResume);
        if (elemento == null) { return; }
        var details = TimeTrackLogic.Logic.EmployeeDetails;
        // The same rule that hides the button in HtmlRowPrepared is enforced here too, because the
        // bulk handler reaches this method without any button.
        if (details.Role.OnlyIsDataBool ||
            (!details.User.AutomaticApproval && details.Employee.IdEmployees == SharedUtils.GetGuid(elemento.IdEmployee)))
        {
            return;
        }

        //Aprovar a antiguidade
        elemento.VacationResume.OlderApproved = true;
        // Atualizar o registro na base de dados
        Database.UpdateVacationResumeDto(elemento.VacationResume);
        // Reloading reruns the query, so the approved row drops out through the OlderApproved
        // filter.
        LoadGrid();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // OfType<Guid> discards selected values that are not Guids. The ids are taken into
            // their own list first, because each approval reloads the grid.
            var selectedIdVacationsResume = ASPxGridView1.GetSelectedFieldValues("IdVacationsResume").OfType<Guid>().ToList();

            if (selectedIdVacationsResume.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (var idVacationsResume in selectedIdVacationsResume)
            {
                // Rows skipped by the permission rule are passed over silently, and the success
                // alert still appears after the loop.
                ApproveOlderVacation(idVacationsResume);
            }

            ShowAlertBox(Resx.SuccessfullyApproved, "Success");
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }
}
