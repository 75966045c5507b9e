/*
 * Adds task movements for a chosen sector, task, date range and a set of employees and machines.
 * On the first load the sector list is filled, either with every sector or only the user's own,
 * and the date and time editors start at today's midnight. Choosing a sector loads its tasks and
 * available machines and calls BuildTree, which saves the employee list in
 * EmployeeDetails.TreeEmployeesSectorsAddMovementsList. Each postback rebinds the tree from that
 * stored list, so nodes stay selectable between requests. Saving inserts one movement per selected
 * machine and one per selected employee, all sharing the same task, sector, dates, hours and
 * observations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using DevExpress.Web;

public partial class TaskManagement_SectorsAddMovements : BasePageExtended
{
    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementSectorsAddMovements, TimeTrackLogic.fLicence.ModuleTaskManagement))
            return;

        loadLanguageResources();
        // Defaults are applied only on the first request; the time editors start at midnight, so
        // extra, drive and break hours begin at zero.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Adicionar movimentos Setores", "");


            ASPxDateEditStartDate.Date = DateTime.Now.Date;
            ASPxDateEditEndDate.Date = DateTime.Now.Date;
            ASPxTimeEditExtraHours.DateTime = DateTime.Now.Date;
            ASPxTimeEditDriveHours.DateTime = DateTime.Now.Date;
            ASPxTimeEditBreakHours.DateTime = DateTime.Now.Date;

            DataTable dt;
            // Either user flag gives the full sector list; otherwise only the sectors tied to the
            // current user are offered.
            if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable || TimeTrackLogic.Logic.EmployeeDetails.User.ShowAllSectorOnSectorsAddMovements)
            {
                dt = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
            }
            else
            {
                dt = TimeTrackLogic.Logic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
            }
            ASPxComboBoxSector.TextField = "name";
            ASPxComboBoxSector.ValueField = "idSectors";
            ASPxComboBoxSector.DataSource = dt;
            ASPxComboBoxSector.DataBind();
        }
        else
        {
            // The tree is not built on the first load; on postbacks it is rebound from the stored
            // list before events run.
            SelectionTree.TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList;
            SelectionTree.TreeDeps.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.TaskManagement, "Adicionar movimentos Setores");
        SetActiveMenuItems("ParentTaskManagement", "SectorsAddMovements");

        PageHeaderLabel.Text = "Adicionar movimentos Setores";
    }

    /// <summary>
    /// The tree has one root node with Id Oids.idDepartment and each employee of the chosen sector
    /// under it, each employee id added once; with no sector chosen the stored list is emptied.
    /// </summary>
    private void BuildTree()
    {
        if (ASPxComboBoxSector.SelectedItem != null)
        {
            TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList = new List<TreeDto>()
            {
                new TreeDto()
                {
                    Id = Oids.idDepartment,
                    FatherId = null,
                    Number = "",
                    Name = time.track.resources.Resources.Localization.Resx.AllM,
                    Type = time.track.utils.Enums.TreeChildType.Team
                }
            };

            // Employees come from the current user and the selected sector value, so the tree
            // changes whenever the sector changes.
            foreach (DataRow dr in TimeTrackLogic.Logic.DbMethods.GetAllEmployeesByUserAndSector(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), ASPxComboBoxSector.Value.ToString(), true).Rows)
            {
                Guid id = Guid.Parse(dr["idEmployees"].ToString());
                // An id already in the list is skipped, so repeated rows for one employee give a
                // single node.
                if (!TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList.Any(x => x.Id == id))
                {
                    TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList.Add(new TreeDto()
                    {
                        Id = id,
                        FatherId = Oids.idDepartment,
                        Number = dr["number"].ToString(),
                        Name = dr["name"].ToString(),
                        Type = time.track.utils.Enums.TreeChildType.User
                    });
                }
            }
        }
        else
        {
            TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList = new List<TreeDto>();
        }


        SelectionTree.TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList;
        SelectionTree.TreeDeps.DataBind();
        // All nodes are expanded so employees show without opening the root.
        SelectionTree.TreeDeps.ExpandAll();
    }

    #endregion

    #region Utils
    #endregion

    #region Events

    /// <summary>
    /// A new sector clears the task choice and reloads tasks, machines and the employee tree, all
    /// keyed on the same sector value.
    /// </summary>
    protected void ASPxComboBoxSector_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable dt = TimeTrackLogic.Logic.DbMethods.GetTasksInSector(ASPxComboBoxSector.Value.ToString());
        ASPxComboBoxTasks.SelectedItem = null;
        ASPxComboBoxTasks.TextField = "name";
        ASPxComboBoxTasks.ValueField = "idTaskManagement";
        ASPxComboBoxTasks.DataSource = dt;
        ASPxComboBoxTasks.DataBind();

        // The machine list box sits inside ASPxDropDownEditDaysToRepeat and is reached through
        // FindControl; clearing it first drops machines from the previous sector.
        ASPxListBox listBoxMachines = ((ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBox"));
        DataTable dtMachines = TimeTrackLogic.Logic.DbMethods.GetMachinesBySectorAvailable(ASPxComboBoxSector.Value.ToString());
        listBoxMachines.Items.Clear();
        listBoxMachines.DataSource = dtMachines;
        listBoxMachines.ValueField = "idMachines";
        listBoxMachines.TextField = "name";
        listBoxMachines.DataBind();

        BuildTree();
    }

    /// <summary>
    /// The three checks stop the save before any insert, so nothing is written until a sector, a
    /// task and at least one tree node are chosen.
    /// </summary>
    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxSector.Value == null)
        {
            ShowAlertBox("Tem de escolher um sector!", "Warning");
            return;
        }
        if (ASPxComboBoxTasks.Value == null)
        {
            ShowAlertBox("Tem de escolher uma tarefa!", "Warning");
            return;
        }
        if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox("Tem de escolher pelo menos um funcionário!", "Warning");
            return;
        }

        // Each selected machine gets its own movement with an empty employee id.
        foreach (ListEditItem machineListBoxItem in ((ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBox")).SelectedItems)
        {
            // The current employee's id is passed twice, and the same dates, hours and
            // observations go into every insert of this click.
            TimeTrackLogic.Logic.DbMethods.InsertTaskManagementEmployeesOrMachinesMovements(ASPxComboBoxTasks.Value.ToString(),    "", machineListBoxItem.Value.ToString(),
                                                                                           ASPxComboBoxSector.Value.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                                                                                           ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, "true", false, false,
                                                                                           ASPxTimeEditExtraHours.DateTime, ASPxTimeEditBreakHours.DateTime, ASPxTimeEditDriveHours.DateTime,
                                                                                           ASPxMemoobservations.Text);
        }
        foreach (DevExpress.Web.ASPxTreeList.TreeListNode node in SelectionTree.TreeDeps.GetSelectedNodes())
        {
            // The root node only groups the employees and holds no employee id, so it is skipped.
            if(((TreeDto)node.DataItem).Id.ToString() != Oids.idDepartment.ToString())
            {
                // Each selected employee gets its own movement with an empty machine id.
                TimeTrackLogic.Logic.DbMethods.InsertTaskManagementEmployeesOrMachinesMovements(ASPxComboBoxTasks.Value.ToString(), ((TreeDto)node.DataItem).Id.ToString(), "",
                                                                                            ASPxComboBoxSector.Value.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                                                                                            ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, "true", false, false,
                                                                                            ASPxTimeEditExtraHours.DateTime, ASPxTimeEditBreakHours.DateTime, ASPxTimeEditDriveHours.DateTime,
                                                                                            ASPxMemoobservations.Text);
            }
        }

        ShowAlertBox("Movimentos adicionados com sucesso!", "Success");

        // Only the sector choice is cleared after saving; the dates, hours, observations and tree
        // selection keep their values.
        ASPxComboBoxSector.SelectedItem = null;

    }

    /// <summary>
    /// Choosing a task rebuilds the tree from the current sector, which also clears any node
    /// selection made before.
    /// </summary>
    protected void ASPxComboBoxTasks_SelectedIndexChanged(object sender, EventArgs e)
    {
        BuildTree();
    }

    #endregion
}
