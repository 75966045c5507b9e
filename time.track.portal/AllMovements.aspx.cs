/*
 * Shows employee time movements for a chosen date range in a grid, and fills in each row's
 * localized type name, manual-entry author, zone name and street name before binding. The consult
 * button writes an audit entry, checks the range and calls GetTable, which rebuilds dtMovsList.
 * Page_Load rebinds that table on every request, so grid callbacks keep their rows. Users whose
 * role limits them to their own data see only their own movements, and InitData hides the
 * department tree for them. Deleting a row marks the movement as ignored rather than removing it,
 * after checking day locks, and then reloads the table.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Data;
using time.track.logic;
using static time.track.utils.Shared;
using Localization = time.track.resources.Resources.Localization;
using System.Collections.Generic;
using time.track.logic.Dtos;

public partial class AllMovements : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;


    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel000;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    /// <summary>
    /// Texts for the delete confirmation, filled by loadLanguageResources on every request.
    /// </summary>
    public string delete, yes, no;

    #region Events

    private void Page_Load(object sender, EventArgs e)
    {
        // When access is refused, the method stops here, before any loading or binding.
        if (!ValidateUserAccess()) { return; }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AllMovements", "");

            //Limpar dados na sessão
            dtMovsList = null;

            // The date editors start from the filters stored on EmployeeDetails. GetTable writes
            // the chosen range back there, so the last range consulted is offered again on the
            // next first visit.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();


        }

        // This runs on first load and on every postback or callback. The key field lets
        // RowDeleting read e.Keys["idMoviments"], and rebinding the kept table restores the grid
        // rows. On first load the table was just set to null, so nothing is shown until a consult.
        ASPxGridView1.KeyFieldName = "idMoviments";
        ASPxGridView1.DataSource = dtMovsList;
        ASPxGridView1.DataBind();


    }

    /// <summary>
    /// This runs on every request, before the first-load branch, so the labels, breadcrumb and
    /// confirmation texts are set even on callbacks.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Localization.Resx.Time, Localization.Resx.AllMovements);
        SetActiveMenuItems("ParentTime", "AllMovements");

        ConfigureGridResources(ASPxGridView1, null,
            time.track.logic.Oids.idFunctionstimetrackPortalMovimentsDelete);

        PageHeaderLabel.Text = Localization.Resx.AllMovements;
        
        ASPxLabel3.Text = Localization.Resx.Departments + ":";
        ASPxLabel000.Text = Localization.Resx.StartDate + ":";
        ASPxLabel1.Text = Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = Localization.Resx.Consult;
        
        delete = Localization.Resx.AreYouSureYouWantToDeleteTheSelectedRecord;
        yes = Localization.Resx.Confirm;
        no = Localization.Resx.Cancel;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Rebuilds dtMovsList from the database for the range in the date editors, then walks every
    /// row to fill display columns. Database corrections found along the way are collected into one
    /// SQL batch that runs after the loop. The method ends by binding the grid.
    /// </summary>
    private void GetTable()
    {
        dtMovsList = new DataTable();

        // The range is stored before the query so that Page_Load can restore it on a later first
        // load.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {

            
                // The end bound is moved to the last second of the end day, so a range ending on
                // day D includes movements up to D 23:59:59. The start bound is the start day at
                // midnight.
                dtMovsList = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsFrominterval(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                  ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                dtMovsList.PrimaryKey = new DataColumn[] { dtMovsList.Columns["idMoviments"] };
            
        }
        else
        {
            List<string> empIds = new List<string>();

            // Other roles query the employees ticked in the selection tree. With none ticked, only
            // a warning is shown and dtMovsList stays the empty table created above, so the row
            // loop below does nothing.
            List<EmployeeReportDto> emplist = SelectionTree.GetSelectedNodesReport();
            if (emplist.Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            }
            else
            {
                foreach (EmployeeReportDto emp in emplist)
                {
                    empIds.Add(emp.IdEmployees.ToString());
                }

                dtMovsList = TimeTrackLogic.Logic.DbMethods.GetMovimentsFromIntervalByEmp(empIds, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            }
        }


        //Localizações de ZONAS
        DataTable dtZones = TimeTrackLogic.Logic.DbMethods.GetZones("", false);
        //Utilizadores de Backoffice
        DataTable dtUsers = TimeTrackLogic.Logic.DbMethods.getAllUsers("4a4ba34f-3395-4544-843c-db227dd9c1fb");

        // This column receives each row's zone name in the loop below.
        dtMovsList.Columns.Add("zone", typeof(String));

        string qry = "";
        for (int i = 0; i < dtMovsList.Rows.Count; i++)
        {
            // When coordinates are ignored, every row's position is forced to zero. That makes the
            // zone and street lookups below skip the row, and makes ASPxGridView1_HtmlRowCreated
            // hide its map image.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreCoordinates)
            {
                dtMovsList.Rows[i]["latitude"] = "0";
                dtMovsList.Rows[i]["longitude"] = "0";
                dtMovsList.Rows[i]["coordinates"] = "0, 0";
            }

            // Known movement-type ids get a localized name in mtName. Rows of any other type keep
            // the value the query returned.
            if (dtMovsList.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.EntryBreak;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.EntryAfterWorkingAbroad;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.ExitExteriorWork;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.OutExtraHours ;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.EntryBreak;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.AccessAllowed;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.NotRated;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.ExitWork;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.ExitToPause;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "1915450a-6903-4e24-9bfc-ef107adb1c11")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.AccessDenied ;
            else if (dtMovsList.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce")
                dtMovsList.Rows[i]["mtName"] = Localization.Resx.EntryWork;

            // Rows from this device are labelled as manual entries: "(M) " plus the administrator
            // text by default.
            if (dtMovsList.Rows[i]["device"].ToString() == "1b427d1e-48e0-43b4-b960-30020af78eaa")
            {
                dtMovsList.Rows[i]["deviceName"] = "(M) " + Localization.Resx.Administrator;

                // The default label is replaced by the author's name, or by the username when the
                // name is empty. This is skipped when the author is the user id excluded here, or
                // has no row in dtUsers.
                if (dtUsers != null && dtUsers.Rows.Count > 0 && dtMovsList.Rows[i]["idUser"].ToString() != "4a4ba34f-3395-4544-843c-db227dd9c1fb")
                {
                    // The author is matched by id with a DataTable filter expression, and only the
                    // first match is used.
                    DataRow[] usrUsers = dtUsers.Select(String.Format("idUsers = '{0}'",
                        dtMovsList.Rows[i]["idUser"].ToString()));
                    if (usrUsers.Length > 0)
                    {
                        if (!String.IsNullOrEmpty(usrUsers[0]["name"].ToString()))
                            dtMovsList.Rows[i]["deviceName"] = "(M) " + usrUsers[0]["name"].ToString();
                        else if (!String.IsNullOrEmpty(usrUsers[0]["username"].ToString()))
                            dtMovsList.Rows[i]["deviceName"] = "(M) " + usrUsers[0]["username"].ToString();
                    }
                }
                    
            }

            // Se existirem dados de localizações
            if (dtZones != null && dtZones.Rows.Count > 0)
            {
                // A movement that already has a zone id only needs its zone name looked up. A
                // movement without one, but with non-zero coordinates, has its zone worked out
                // from its position.
                string idZone = dtMovsList.Rows[i]["idZones"].ToString();
                string latitude = dtMovsList.Rows[i]["latitude"].ToString();
                string longitude = dtMovsList.Rows[i]["longitude"].ToString();

                if (!String.IsNullOrEmpty(idZone))
                {
                    DataRow[] usrZones = dtZones.Select("idZones = '" + idZone + "'");
                    if (usrZones.Length > 0)
                        dtMovsList.Rows[i]["zone"] = usrZones[0]["name"].ToString();
                }
                else if (!String.IsNullOrEmpty(latitude) && !String.IsNullOrEmpty(longitude))
                {

                    if (latitude != "0" && longitude != "0")
                    {
                        // Finds the employee's zone from the coordinates. When a zone is found,
                        // its name is shown and an update is queued that stores the zone id on the
                        // movement, so later loads take the direct lookup branch above.
                        string zoneId = TimeTrackLogic.Logic.Core.CheckActualEmployeeZone(
                                dtMovsList.Rows[i]["idEmployees"].ToString(), 
                                latitude, longitude, false);

                        if (Guid.TryParse(zoneId, out Guid zoneGuid))
                        {
                            DataRow[] usrZones = dtZones.Select("idZones = '" + zoneGuid + "'");
                            if (usrZones.Length > 0)
                            {
                                dtMovsList.Rows[i]["zone"] = usrZones[0]["name"].ToString();
                                qry += String.Format("UPDATE Moviments SET idZones = '{0}' WHERE idMoviments = '{1}'; ",
                                    zoneId, dtMovsList.Rows[i]["idMoviments"]);
                            }
                        }
                        else
                        {
                            // When the result does not parse as a Guid, an update of idZones is
                            // still queued for this movement.
                            qry += String.Format("UPDATE Moviments SET idZones = '{0}' WHERE idMoviments = '{1}'; ",
                                    "00000000-0000-0000-0000-000000000000", dtMovsList.Rows[i]["idMoviments"]);
                        }
                    }
                }
            }

            // Street names are looked up only when BrandConfig is off, the row has no street name
            // yet and its coordinates are non-empty and non-zero.
            if (!TimeTrackLogic.BrandConfig && dtMovsList.Rows[i]["streetName"].ToString() == "" &&
                dtMovsList.Rows[i]["latitude"].ToString() != "" && dtMovsList.Rows[i]["longitude"].ToString() != "" &&
                dtMovsList.Rows[i]["latitude"].ToString() != "0" && dtMovsList.Rows[i]["longitude"].ToString() != "0")
            {
                // Decimal commas become dots before the lookup, so "38,5" is sent as "38.5".
                string getStreet = Utils.GetResult(dtMovsList.Rows[i]["latitude"].ToString().Replace(",", "."),
                            dtMovsList.Rows[i]["longitude"].ToString().Replace(",", "."));

                if (getStreet != "")
                {
                    // Single quotes are removed because the value is placed inside a quoted SQL
                    // literal in the update below.
                    getStreet = getStreet.Replace("'", "");
                    dtMovsList.Rows[i]["streetName"] = getStreet;
                    qry += String.Format("UPDATE Moviments SET streetName = '{0}' WHERE idMoviments = '{1}'; ",
                                        getStreet, dtMovsList.Rows[i]["idMoviments"]);
                }
            }
        }

        // ATUALIZAR ALTERAÇÕES ?
        if (qry != "")
            TimeTrackLogic.Logic.DbMethods.ExecuteQueries(qry, false);

        // An empty result still binds, which clears the grid, and an info message tells the user
        // that nothing matched.
        if (dtMovsList.Rows.Count == 0)
        {
            ShowAlertBox(Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        // KeyFieldName must match the column that ASPxGridView1_RowDeleting reads from e.Keys.
        ASPxGridView1.DataSource = dtMovsList;
        ASPxGridView1.KeyFieldName = "idMoviments";
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Hides the department tree and its label for users limited to their own data. For these
    /// users, GetTable queries their own movements and never reads the tree.
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
    }

    #endregion

    #region GridViews

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows are handled, and only when the logic objects for the current employee
            // exist.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null
                || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            ASPxGridView gridView = sender as ASPxGridView;

            System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null,
                            "ImageButtonCoordinates");
            // The coordinates image is hidden first and shown only when the row holds real
            // coordinates. A row with "0, 0", as written when coordinates are ignored, or with an
            // empty value shows no image.
            img.Visible = false;

            string coordValue =
                            gridView.GetRowValues(e.VisibleIndex, new string[] { "coordinates" }).ToString();

            if (coordValue != "0, 0" && coordValue != "")
            {
                img.Visible = true;
            }

        }
        catch (Exception exc)
        {
            // Errors are logged and swallowed, so one failing row does not stop the grid from
            // rendering.
            Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + exc.Message, exc);
        }
    }

    #endregion

    #region ASPxButtons

    /// <summary>
    /// The audit entry is written in four languages from the same format, with the tree text and
    /// both dates. It is written before the range check, so rejected consults are audited too.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // ------------  AUDIT --------------
        string textPT = String.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("MovementsConsultation", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textEN = String.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("MovementsConsultation", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textFR = String.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("MovementsConsultation", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textES = String.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("MovementsConsultation", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", textPT, textEN, textFR, textES,
            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
        // ------------  AUDIT --------------

        // VERIFICAR DATAS
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            // A start date after the end date stops here. Equal dates are allowed and cover one
            // whole day.
            ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        GetTable();
    }

    #endregion

    /// <summary>
    /// Handles the grid delete command by marking the movement as ignored instead of removing it,
    /// then recalculating and reloading.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        try
        {
            // Cancelling stops the grid from deleting the row from its own data source. The change
            // is made through setMovimentIgnored instead.
            e.Cancel = true;
            string idMovComb = e.Keys["idMoviments"].ToString();
            // The row is looked up in the kept table by its key. If it is not found, nothing
            // happens.
            DataRow[] rowsMov = dtMovsList.Select("idMoviments = '" + idMovComb + "'");

            if (rowsMov.Length > 0)
            {
                string empId = rowsMov[0]["idEmployee"].ToString();
                DateTime dateMov = Convert.ToDateTime(rowsMov[0]["date"]);

                // The change is refused when the day is locked for everyone, or when it is locked
                // to employees and the movement belongs to the logged-in employee. Other users can
                // still change days that are locked only to employees.
                if (Database.CheckIfDayIsLocked(Guid.Parse(empId), dateMov) || 
                    (empId == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && 
                    Database.CheckIfDayIsLockedToEmployees(Guid.Parse(empId), dateMov)))
                {
                    // The warning reaches the client through JSProperties, because this handler
                    // runs inside a grid callback.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] =
                        Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    return;
                }

                // When automatic recalculation is on, only the affected employee's data for the
                // movement's day is recalculated.
                TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMovComb, true);
                //Recalcular
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    TimeTrackLogic.Logic.Core.RecalcData(null, empId, dateMov, dateMov, true, null, null);
                
                //Verificar se o movimento ocorrido a ignorar corresponde a algum pedido de alteração e a condição de assiduidade para marcação automática
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMovComb, "moviments", 
                                                empId, false, true, 
                                                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                // Reloads from the database, so the grid shows the data as stored after the
                // change.
                GetTable();
            }

        }
        catch (Exception ex)
        {
            Log.Error("Error refuse absence", ex);
        }

 
    }
}
