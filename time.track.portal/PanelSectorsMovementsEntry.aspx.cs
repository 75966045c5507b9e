using System;
using time.track.logic;
using Resx = time.track.resources.Resources.Localization.Resx;

/// <summary>
/// The panel SectorsMovements' Entry opens: the logged employee's entry on the task of the row Entry stored
/// (drTaskManagementSectors) in its sector (idSectorsMovements), open from now until the row's Exit closes it.
/// </summary>
public partial class PanelSectorsMovementsEntry : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalMovimentsUpdate, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        ASPxLabelTaskText.Text = Resx.Task + ":";
        ASPxLabelTask.Text = drTaskManagementSectors["code"] + " - " + drTaskManagementSectors["name"];
        ButtonSave.Text = Resx.Entry;
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        string idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        DateTime now = DateTime.Now, noHours = new DateTime(2000, 1, 1);
        TimeTrackLogic.Logic.DbMethods.InsertTaskManagementEmployeesOrMachinesMovements(drTaskManagementSectors["idTaskManagement"].ToString(), idEmployee, "", idSectorsMovements, idEmployee, "",
            now, now, "false", false, false, noHours, noHours, noHours, "");
        ShowAlertBox(Resx.SuccessfullyAddedMovement, "Success", ResolveUrl("~/TaskManagement/SectorsMovements.aspx"));
    }
}
