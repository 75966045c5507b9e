
/*
 * Lists telework movements for a date range in gridList. On the first GET the page hides the
 * department picker for users restricted to their own data, binds an initial query for the current
 * user and copies the stored filter dates into the two date editors. It then calls RefreshData at
 * once when the user is restricted or a department filter is already chosen. RefreshData validates
 * the range, resolves which employees to query, saves the dates back to the shared filters and
 * rebinds the grid.
 */
using System;
using System.Data;
using Shared = time.track.utils.Shared;
using Resources = time.track.resources.Resources;

namespace TimeTrack
{
    public partial class Telework_ListMovementsTelework : BasePageExtended
    {
        protected string textMoviments = "Movimentos";
        #region General
        protected void Page_Load(object sender, EventArgs e)
        {
            var userAccess = TimeTrackLogic?.fLicence?.ModuleTelework;

            if (!ValidateUserAccess(null, userAccess))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Telework", "");

                LoadInitialData();

                // Restricted users need no selection, and a previously chosen department is
                // already known, so in both cases the grid is reloaded through RefreshData using
                // the dates just restored from the filters.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || idDepartmentFilterSelected != null)
                {
                    RefreshData();
                    return;
                }
            }
            else
            {
                // The grid's data source is not kept between requests, so postbacks and callbacks
                // reassign it from the stored table before events such as paging or the refresh
                // button run.
                gridList.DataSource = dtTeleworkMovements;
                gridList.DataBind();
            }
        }
        private void loadLanguageResources()
        {
            // Load Breadcrumb
            UpdateBreadcrumbText(Resources.Localization.Resx.Telework, Resources.Localization.Resx.Telework);

            // Load Left menu
            SetActiveMenuItems("ParentTelework", "Telework");


            ConfigureGridResources(gridList);

            PageHeaderLabel.Text = Resources.Localization.Resx.Telework;

            ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;

            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelDep.Text = Resources.Localization.Resx.Department + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

            textMoviments = Resources.Localization.Resx.Movements;
        }
        private void LoadInitialData()
        {
            // Users whose role limits them to their own data cannot choose departments, so the
            // tree, its dropdown and the department label are hidden and the tree is disabled.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                ASPxLabelDep.Visible = false;
                SelectionTree.DdNodes.Visible = false;
            }

            // The employee id is wrapped in single quotes, the same format RefreshData sends for a
            // restricted user. The end bound is moved to the last second of the end day, so an end
            // date of the 10th at 14:00 becomes the 10th at 23:59:59 and the whole last day is
            // included.
            dtTeleworkMovements = TimeTrackLogic.Logic.DbMethods.GetMovimentsTeleworkIdEmployees(
                    $"'{TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()}'",
                    ASPxDateEdit1.Date.Date,
                    ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1)
                );



            gridList.DataSource = dtTeleworkMovements;
            gridList.DataBind();

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        /// <summary>
        /// Recursively adds a node for every department whose idFather equals dr's idDepartment,
        /// descending depth-first into each child. A node whose Name matches
        /// idDepartmentFilterSelected puts that department's name into the dropdown text, so the
        /// earlier choice shows as selected.
        /// </summary>
        public void PopulateTree(DataRow dr, DevExpress.Web.TreeViewNode pNode, DataTable loggedEmployeeDepartments)
        {
            DataRow[] row_dep = loggedEmployeeDepartments.Select("idFather = '" + dr["idDepartment"].ToString() + "'");
            foreach (DataRow row in row_dep)
            {
                var node = new DevExpress.Web.TreeViewNode()
                {
                    Text = row["name"].ToString(),
                    Name = row["idDepartment"].ToString(),
                };

                if (idDepartmentFilterSelected != null)
                {
                    if (node.Name == idDepartmentFilterSelected)
                    {
                        SelectionTree.DdNodes.Text = row["name"].ToString();
                    }
                }

                pNode.Nodes.Add(node);
                PopulateTree(row, node, loggedEmployeeDepartments);
            }
        }
        #endregion

        #region Events

        protected void ButtonRefreshData_Click(object sender, EventArgs e)
        {
            // Builds the audit message in four languages from the ConsultContacts template, filled
            // with the Telework label and the selected department text. The audit is written
            // before RefreshData validates anything, so even a rejected consult is recorded.
            string AddAuditTextPTPT = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"),
            Shared.Rm_GetString("Telework", "PT"),
            SelectionTree.DdNodes.Text);

            string AddAuditTextPTEN = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"),
                Shared.Rm_GetString("Telework", "EN"),
                SelectionTree.DdNodes.Text);

            string AddAuditTextPTFR = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"),
                Shared.Rm_GetString("Telework", "FR"),
                SelectionTree.DdNodes.Text);

            string AddAuditTextPTES = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"),
                Shared.Rm_GetString("Telework", "ES"),
                SelectionTree.DdNodes.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(
                "4a6e396f-1d89-4f5d-b315-097aa408b859",
                AddAuditTextPTPT, AddAuditTextPTEN, AddAuditTextPTFR, AddAuditTextPTES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


            RefreshData();
        }

        private void RefreshData()
        {
            try
            {
                // A reversed range stops here with an alert, leaving the grid and stored filters
                // untouched; equal dates pass and cover that single day.
                if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
                {
                    ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                    return;
                }

                string idEmployees = "";
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmployees = $"'{TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()}'";
                }
                else
                {
                    idEmployees = SelectionTree.GetSelectedIdEmployeesList();
                }

                // An empty list from the tree means no employee was selected.
                if (idEmployees == "")
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }

                // The dates are saved only after both checks pass, so LoadInitialData restores the
                // last accepted range on the next visit.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                dtTeleworkMovements = TimeTrackLogic.Logic.DbMethods.GetMovimentsTeleworkIdEmployees(
                    idEmployees,
                    ASPxDateEdit1.Date.Date,
                    ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1)
                );



                // A null or empty result is still bound, clearing the grid, with an info alert
                // alongside.
                if (dtTeleworkMovements == null || dtTeleworkMovements.Rows.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
                }

                gridList.DataSource = dtTeleworkMovements;
                gridList.DataBind();
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }


        protected void ImageButtonEdit_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            string taskCode = e.CommandArgument.ToString();
            // The movement id reaches the pictures page through idMovementTelework rather than the
            // query string. Response.Redirect ends the current response by default.
            idMovementTelework = taskCode;

            Response.Redirect("~/Telework/ListPicturesTelework.aspx");
        }
        #endregion
    }
}
