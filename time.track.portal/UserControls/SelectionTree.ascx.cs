using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic.Dtos;
using time.track.utils.Enums;

/// <summary>
/// The logged user's departments and employees (EmployeeDetails.TreeDepartmentsEmployeesList) as a check-box tree
/// in a drop-down. The drop-down's text shows the selection; the focused node is the first selected one.
/// </summary>
public partial class SelectionTree : System.Web.UI.UserControl
{
    public ASPxDropDownEdit DdNodes;

    public ASPxTreeList TreeDeps => (ASPxTreeList)DdNodes.FindControl("TreeDeps");

    EmployeeDetailsDto Details => (Session["timeTrackLogic"] as TimeLogic.TimeTrack)?.Logic?.EmployeeDetails;

    string Focused { get => ViewState["Focused"] as string; set => ViewState["Focused"] = value; }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (Details?.Role?.OnlyIsDataBool == true)
            SetOwnData();
        Bind();
    }

    // Bound on each request after the view state, so the nodes carry their TreeDto; a list the page binds itself is kept.
    void Bind()
    {
        if (TreeDeps.DataSource != null || Details == null)
            return;
        TreeDeps.DataSource = Nodes ?? new List<TreeDto>();
        TreeDeps.DataBind();
    }

    protected void TreeDeps_SelectionChanged(object sender, EventArgs e) => ShowSelection();

    void ShowSelection()
    {
        var nodes = TreeDeps.GetSelectedNodes();
        Focused = nodes.FirstOrDefault()?.Key;
        DdNodes.Text = string.Join(", ", nodes.Where(n => n.ParentNode?.Selected != true).Select(n => (n.DataItem as TreeDto)?.Name));
    }

    List<TreeDto> Selected(TreeChildType type)
    {
        Bind();
        return TreeDeps.GetSelectedNodes().Select(n => n.DataItem as TreeDto)
            .Where(t => t != null && (type == TreeChildType.All || t.Type == type)).ToList();
    }

    // The selected employees, kept as EmployeeDetails.TreeEmployeesSelectedList (read by the report audit).
    List<TreeDto> Employees() => Details.TreeEmployeesSelectedList = Selected(TreeChildType.Employee);

    static EmployeeReportDto Report(EmployeeDto employee, string departmentName) => new EmployeeReportDto
    {
        IdEmployees = employee.IdEmployees,
        Name = employee.Name,
        Number = employee.Number,
        IdDepartment = employee.IdDepartment,
        DepartmentName = departmentName,
        RhEmployeeNumber = employee.RhEmployeeNumber
    };

    // A role limited to its own data selects only the logged employee: EmployeeDetails.IdEmployeeList and EmployeeReportList.
    bool SetOwnData()
    {
        if (!Details.Role.OnlyIsDataBool)
            return false;
        var me = Details.Employee;
        Details.IdEmployeeList = new List<Guid> { me.IdEmployees };
        Details.EmployeeReportList = new List<EmployeeReportDto> { Report(me, Details.Department?.Name) };
        Details.TreeEmployeesSelectedList = new List<TreeDto> { new TreeDto { Id = me.IdEmployees, FatherId = me.IdDepartment, Name = me.Name, Number = me.Number.ToString(), Type = TreeChildType.Employee } };
        return true;
    }

    public List<Guid> GetSelectedEmployees() => Employees().Select(t => t.Id).ToList();

    public List<Guid> GetSelectedEmployeesByRole() => SetOwnData() ? Details.IdEmployeeList : GetSelectedEmployees();

    public string GetSelectedIdEmployeesList() => string.Join(",", GetSelectedEmployees().Select(id => "'" + id + "'"));

    public List<EmployeeReportDto> GetSelectedNodesReport()
    {
        var employees = (Details.EmployeeList ?? new List<EmployeeAggregateDto>()).ToDictionary(x => x.IdEmployees);
        return Employees().Where(t => employees.ContainsKey(t.Id)).Select(t => Report(employees[t.Id].Employee, employees[t.Id].DepartmentName)).ToList();
    }

    public List<EmployeeReportDto> GetSelectedNodesReportByRole() => SetOwnData() ? Details.EmployeeReportList : GetSelectedNodesReport();

    public List<TreeDto> GetSelectedNodes(TreeChildType type) => Selected(type);

    public List<Guid> GetSelectedDepartments() => Selected(TreeChildType.Department).Select(t => t.Id).ToList();

    /// <summary>The focused node; one focused by SetFocusedNode but missing from the tree comes back with its id and text.</summary>
    public TreeDto GetFocusedNode()
    {
        Bind();
        if (Focused == null)
            return null;
        return TreeDeps.FindNodeByKeyValue(Focused)?.DataItem as TreeDto ?? new TreeDto { Id = Guid.Parse(Focused), Name = DdNodes.Text };
    }

    public void SetFocusedNode(Guid id, string name = null)
    {
        SetSelectedNodesFromList(new List<Guid> { id });
        Focused = id.ToString();
        DdNodes.Text = name ?? DdNodes.Text;
    }

    public void SetCustomSelection(List<TreeDto> nodes) => SetSelectedNodesFromList(nodes.Select(t => t.Id).ToList());

    public void SetSelectedNodesFromList(List<Guid> ids)
    {
        Bind();
        TreeDeps.UnselectAll();
        foreach (var id in ids)
        {
            var node = TreeDeps.FindNodeByKeyValue(id.ToString());
            if (node != null)
                node.Selected = true;
        }
        ShowSelection();
    }
}
