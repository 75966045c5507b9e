using System.Collections.Generic;
using time.track.logic.Dtos;

public partial class SelectionTree
{
    /// <summary>
    /// The tree the page means, set in its markup: "Departments" (EmployeeDetails.TreeDepartmentsList) for a department
    /// picker, "CostCenters" (TreeCostCenterList) for a cost-centre picker, "CostCenterTasks" (TreeCostCenterTasksList) for a task picker; by default the departments with their employees.
    /// </summary>
    public string Tree { get; set; }

    List<TreeDto> Nodes =>
        Tree == "Departments" ? Details.TreeDepartmentsList
        : Tree == "CostCenters" ? Details.TreeCostCenterList
        : Tree == "CostCenterTasks" ? Details.TreeCostCenterTasksList
        : Details.TreeDepartmentsEmployeesList;
}
