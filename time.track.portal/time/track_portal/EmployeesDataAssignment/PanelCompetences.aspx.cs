/*
 * Assigns one competence with a validity date to every employee picked on the assignment screen.
 * Page_Load checks access and labels the controls. On first load it also fills the skill list and
 * sets the validity to today. ButtonSave_Click requires a chosen skill and adds one
 * EmployeeSkillDto per selected employee.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelCompetences : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxLabel ASPxLabelSkill;
        protected ASPxComboBox ASPxComboBoxSkill;
        protected ASPxLabel ASPxLabelEndDate;
        protected ASPxDateEdit ASPxDateEditEndDate;
        protected ASPxButton ButtonSave;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Competencies");
                // Items are cleared before binding so the list holds only the skills from
                // AuxiliarTables.
                ASPxComboBoxSkill.Items.Clear();
                ASPxComboBoxSkill.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Skills;
                ASPxComboBoxSkill.DataBind();
                ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelSkill.Text = Resx.Competence + ":";
            ASPxLabelEndDate.Text = Resx.Validity + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (ASPxComboBoxSkill.SelectedItem == null)
            {
                ShowAlertBox(Resx.SelectCompetence, "Error", "");
                return;
            }
            // The skill id is read once and reused for every employee.
            Guid idSkill = SharedUtils.GetGuid(ASPxComboBoxSkill.Value);
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // A new record is added for each employee; the validity date goes through
                // SharedUtils.GetEndDay before it is stored.
                Database.AddEmployeeSkillDto(new EmployeeSkillDto
                {
                    IdEmployee = idEmployee,
                    DateEnd = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
                    IdSkill = idSkill
                });
            }
            ShowAlertBox(Resx.CompetenceSuccess, "Success", "");
        }
    }
}
