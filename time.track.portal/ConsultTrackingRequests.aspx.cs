/*
 * Lists workflow tracking requests (vacations, absences, movements) for chosen employees over a
 * date range in a grid. Page_Load restores the last filter dates from EmployeeDetails and binds
 * the grid from dtTrackingRequest on every request. The consult button writes a four-language
 * audit entry and then calls GetTable, which validates the range, saves the dates back to
 * EmployeeDetails, queries DbMethods and rebinds. Users whose role has OnlyIsDataBool set see no
 * employee picker and are queried for their own employee id only. CustomColumnDisplayText blanks
 * one fixed date and turns the request type code into a localized label.
 */
using System;
using time.track.logic;
using time.track.resources.Resources;
using DevExpress.Web;
using Resources = time.track.resources.Resources;
using DevExpress.Utils;
using time.track.resources.Resources.Localization;

public partial class ConsultTrackingRequests : BasePageExtended
{

    #region Page_Load

    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs first, so a denied user gets nothing loaded, bound or audited.
        if (!ValidateUserAccess()) return;

        loadLanguageResources();

        if ( !IsCallback && !IsPostBack)
        {
            AddViewPageAudit("TrackingRequests");
            // Clearing the table on first load makes the grid start empty until a consult is made.
            dtTrackingRequest = null;
            // Restores the range that GetTable last stored, so the page reopens with the previous
            // filter.
            this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.DdNodes.Visible = false;
                this.ASPxLabelDepartamento.Visible = false;
            }
        }

        // Binding runs on every request, postbacks and callbacks included, so the grid always has
        // its key field and dtTrackingRequest as its source.
        this.ASPxGridView1.KeyFieldName = "idTrackingRequests";
        this.ASPxGridView1.DataSource = dtTrackingRequest;
        this.ASPxGridView1.DataBind();
    }

    // Método para carregar os recursos de idioma
    private void loadLanguageResources()
    {
        //Breadcrumb
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.TrackingRequests );
        SetActiveMenuItems("ParentTime", "TrackingRequests");

        //Grid
        ConfigureGridResources(this.ASPxGridView1);

        //Controis ASPx
        PageHeaderLabel.Text = Resources.Localization.Resx.TrackingRequests;
        this.ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        this.ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        this.ASPxButton2.Text = Resources.Localization.Resx.Consult;
        this.ASPxCheckBoxSearchByOccurenceDate.Text = Resources.Localization.Resx.SearchByDateOccurrence;
    }
    #endregion

    #region Eventos
    protected void ASPxCheckBoxFilter_CheckedChanged(object sender, EventArgs e)
    {

    }
    #endregion

    public void GetTable()
    {

        // Validar se a data de início e fim estão corretas
        if (this.ASPxDateEdit1.Date > this.ASPxDateEdit2.Date)
        {
            // An inverted range stops here, before the saved filter dates or the grid are touched.
            ShowAlertBox(Resources.Localization.Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
            this.ASPxDateEdit2.Focus();
            return;
        }

        // The dates are saved only after validation, so an inverted range is never stored from
        // here.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        dtTrackingRequest = null;
        string idEmployees = "";

        //este role é para trazer os dados do workflow pedidos criados do proprio gestor dele. Para ver o que o próprio gestor pediu. 
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {

            // For this role the user's own id, wrapped in single quotes, is the only employee
            // passed to the query.
            idEmployees = $"'{TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()}'";
        }
        else
        {
            idEmployees = this.SelectionTree.GetSelectedIdEmployeesList();

            // An empty string means nothing is selected in the tree, and the method returns before
            // querying.
            if (idEmployees == "")
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
            
        }

       
        DateTime startDate = ASPxDateEdit1.Date;
        DateTime endDate = ASPxDateEdit2.Date;
        // Moves the end to the last second of its day so requests on the end day are included; an
        // end picked at 00:00:00 becomes 23:59:59 of that same day, while the start keeps its own
        // time.
        endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
        // The checkbox value goes in as the last argument to choose searching by occurrence date.
        if (idEmployees != "")
            dtTrackingRequest = TimeTrackLogic.Logic.DbMethods.getTrackingRequestsCompleteByEmployeeAndDate(idEmployees, startDate, endDate, ASPxCheckBoxSearchByOccurenceDate.Checked);



        this.ASPxGridView1.DataSource = dtTrackingRequest;
        
        this.ASPxGridView1.KeyFieldName = "idTrackingRequests";
        this.ASPxGridView1.DataBind();

        // Null covers the case where no query ran and zero rows an empty result; both give an info
        // alert after the grid is bound.
        if (dtTrackingRequest == null || dtTrackingRequest.Rows.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }


    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {

        // Pedido de Assiduidade Auditoria
        string descriptionPT = String.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("TrackingRequests", "PT"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string descriptionEN = String.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("TrackingRequests", "EN"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string descriptionFR = String.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("TrackingRequests", "FR"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string descriptionES = String.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("TrackingRequests", "ES"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
       
        // The audit is recorded before GetTable, so a click is audited even when validation then
        // stops the query. Each language fills the same ConsultMoviments format with the localized
        // page name, the picker text and the two date texts.
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", descriptionPT, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


        GetTable();
    }

    protected void ASPxGridView1_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
    {
        if (e.Column.Name == "dateApprovedRejected" || e.Column.Name == "dateDeleted")
        {
            // Values equal to 1 January 1900 show as a blank, and other dates keep their normal
            // text; Convert.ToDateTime turns a null object into DateTime.MinValue, so nulls also
            // keep the default text.
            if (Convert.ToDateTime(e.Value).Equals(new DateTime(1900, 1, 1)))
            {
                e.DisplayText = " ";
            }
        }

        if (e.Column.Name == "typeOfTracking")
        {
            // Raw type codes map to localized labels; any other code keeps its default text.
            if (e.Value.ToString() == "vacations")
            {
                e.DisplayText = Resources.Localization.Resx.Vacations;
            }
            if (e.Value.ToString() == "absences")
            {
                e.DisplayText = Resources.Localization.Resx.Absences;

            }
            if (e.Value.ToString() == "moviments")
            {
                e.DisplayText = Resources.Localization.Resx.Movements;

            }
        }



    }
}
