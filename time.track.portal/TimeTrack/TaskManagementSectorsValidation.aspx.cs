/*
 * Shows the sectors for the task approval sheet. Page_Load checks the edit permission together
 * with the licence's task-management module, then sets the breadcrumb, menu and header. It audits
 * only the first view and rebinds the grid from GetSectors("", -1) on every request.
 */
using System;
using time.track.logic;
using Resources = time.track.resources.Resources;

namespace TimeTrack
{
    /// <summary>The sectors, each opening its approval sheet (TaskManagementSectorsValidationEdit, "id" the sector).</summary>
    public partial class TaskManagementSectorsValidation : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // When TimeTrackLogic or fLicence is null, the null-conditional chain passes null as
            // the module argument.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEdit, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, "Folha de Aprovação de Tarefas");
            SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsValidation");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "Folha de Aprovação de Tarefas";

            if (!IsCallback && !IsPostBack)
                AddViewPageAudit("Folha de Aprovação de Tarefas", "");

            // Binding runs on postbacks and callbacks too, so the grid has its data whenever it
            // handles a request.
            ASPxGridView1.DataSource = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
            ASPxGridView1.DataBind();
        }
    }
}
