using System;
using System.Collections.Generic;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

/// <summary>
/// An employee's absences (idEmployee, else those of the employees the user may see; a user limited to his own data sees his own), each
/// opening FormNewAbsences to edit it; FormNewAbsences returns here.
/// </summary>
public partial class FormConsultAbsences : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;
        List<Guid> idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? new List<Guid> { TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees }
            : Guid.TryParse(Request.QueryString["idEmployee"], out Guid given) ? new List<Guid> { given } : TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList;
        ShowList(PageHeaderLabel, ButtonNew, ASPxGridView1, "ParentAbsencesVacations", "Absences", Resx.AbsencesVacations, Resx.Absences, "Absences", Oids.idFunctionstimetrackPortalAbsencesCreate,
            TimeTrackLogic.Logic.Database.GetAbsencesWithReasonListDto(idEmployees, new DateTime(1900, 1, 1), new DateTime(9999, 12, 31), approvedFilter: 0));
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/FormNewAbsences.aspx");
    }
}
