/*
 * Shows the vacations of the employee currently selected in the treatment view on that employee's
 * work-resume date, and lets the user create, view, edit or delete them. LoadInitData fills the
 * shared PanelVacationDtoList, which postbacks rebind without a new query and which the grid
 * handlers search by IdVacations. Deletion happens in two places, a command button and the grid's
 * row-deleting event. Both remove the vacation, lower the used days in that year's vacation
 * summary, and update tracking requests. Grid callbacks report back through JSProperties values
 * such as cpAlertMessage and cpShowPanel, while the command handlers call ShowAlertBox.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using time.track.utils.ViewModels;

namespace time.track.portal {
    
    
    /// <summary>
    /// PanelVacationList
    /// </summary>
    public partial class PanelVacationList : BasePageExtended {
        
        /// <summary>
        /// UpdatePanel1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// ASPxGridView1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        
        /// <summary>
        /// processOnServerSeeButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.GridViewCommandColumnCustomButton processOnServerSeeButton;
        
        /// <summary>
        /// gridEditButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
        
        /// <summary>
        /// deleteButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
        
        /// <summary>
        /// ASPxButtonRefresh control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ASPxButtonRefresh;
        
        /// <summary>
        /// ButtonNew control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ButtonNew;

        /// <summary>
        /// Replaced with the localized text on each load. The literal default stays only when the
        /// page returns before loadLanguageResources runs.
        /// </summary>
        protected string textMoviments = "Férias";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Called without a function id, unlike the approval pages; a failed check stops
                // the page before any data is loaded.
                if (!ValidateUserAccess())
                    return;

                loadLanguageResources();

                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Vacations");
                    LoadInitData();
                }
                else
                {
                    BindGridView();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = PanelVacationDtoList;
            ASPxGridView1.DataBind();
        }

        private void loadLanguageResources()
        {
            ConfigureGridResources(ASPxGridView1);
            ButtonNew.Text = Resx.New;
            textMoviments = Resx.Vacations;
        }

        private void LoadInitData()
        {
            // Without a selected employee nothing is loaded and the grid is not rebound here.
            if (EmployeesTreatmentList != null && EmployeeTreatmentViewModelSelected != null)
            {
                // The same date is passed as start and end, so only vacations on the selected
                // work-resume day are listed.
                List<VacationDto> vacations = Database.GetVacationListDto(new List<Guid> { EmployeeTreatmentViewModelSelected.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date, EmployeeTreatmentViewModelSelected.WorkResume.Date, 1);
                PanelVacationDtoList = ViewModelFactory.CreateMany<VacationDto, VacationViewModel>(vacations);
                this.MergeEmployee<VacationViewModel>(PanelVacationDtoList);
                BindGridView();
            }
        }

        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // Stores a blank vacation marked IsNew as the selection and registers a startup script
            // that calls the client function showPanel().
            PanelVacationVacationSelected = new VacationViewModel { Vacation = new VacationDto { IsNew = true } };
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
        }

        protected void ImageDeletePlane_Command(object sender, CommandEventArgs e)
        {
            // The argument has ';'-separated parts: vacation id, employee id, number of days (0 if
            // unparsable), and date. A missing part throws and is only logged.
            string[] args = e.CommandArgument.ToString().Split(';');
            try
            {
                string idVacation = args[0];
                string idEmployee = args[1];
                double days = SharedUtils.GetDouble(args[2], 0d);
                string date = args[3];
                _ = args[4];

                ArrayList results = new ArrayList();
                // A −1 result from the delete marks failure and drives every branch below.
                results.Add(TimeTrackLogic.Logic.DbMethods.delEmployeeVacations(idEmployee, idVacation));

                DataTable dtResume = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, Convert.ToDateTime(date).Year);
                // Only the used days change, lowered by the deleted days, for example 10 − 3 = 7.
                // Total, older, code and notes are written back unchanged for the vacation's year.
                if (!results.Contains(-1) && dtResume != null && dtResume.Rows.Count > 0)
                {
                    TimeTrackLogic.Logic.DbMethods.UpdateVacationsResume(dtResume.Rows[0]["idVacationsResume"].ToString(), idEmployee, Convert.ToDateTime(date).Year, SharedUtils.GetDouble(dtResume.Rows[0]["total"], 0d), SharedUtils.GetDouble(dtResume.Rows[0]["used"], 0d) - days, SharedUtils.GetDouble(dtResume.Rows[0]["older"], 0d), dtResume.Rows[0]["code"].ToString(), dtResume.Rows[0]["notes"].ToString());
                }

                // Tracking requests are updated only when the delete succeeded.
                if (!results.Contains(-1))
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idVacation, "vacations", idEmployee, true, true, "");

                if (results.Contains(-1))
                    ShowAlertBox(Resx.ErrorDeletingVacation, "Error", "");
                else
                    ShowAlertBox(Resx.TheVacationWereSuccessfullyEliminated, "Success", "");

                LoadInitData();
            }
            catch (Exception ex)
            {
                Log.Error("Error delete scale: " + args[0], ex);
            }
        }

        protected void ASPxButtonRefresh_Click(object sender, EventArgs e)
        {
            LoadInitData();
        }

        protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
        {
            // The grid's own delete is cancelled; the handler deletes in code and reloads the
            // list.
            e.Cancel = true;

            Guid id;
            // A key that is not a Guid, or an id missing from the list, ends the callback with no
            // message.
            if (!Guid.TryParse(e.Keys["IdVacations"].ToString(), out id))
                return;

            VacationViewModel vacation = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == id);
            if (vacation == null)
                return;

            if (TimeTrackLogic.Logic.Database.DeleteVacationDto(id))
            {
                // After the DTO delete succeeds, the DbMethods delete also runs for the same
                // employee and vacation.
                TimeTrackLogic.Logic.DbMethods.delEmployeeVacations(vacation.IdEmployee.ToString(), id.ToString());
                // "s" and "w" are the icon codes the client reads with cpAlertMessage after the
                // callback.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.TheVacationWereSuccessfullyEliminated;

                // The summary year comes from DateOfProccess. With no summary for that year,
                // nothing is adjusted.
                VacationResumeDto resume = Database.GetVacationResumeDtoByEmployeeAndYear(vacation.IdEmployee, vacation.DateOfProccess.Year);
                if (resume != null)
                {
                    resume.Used -= vacation.NumberDays;
                    Database.UpdateVacationResumeDto(resume);
                }

                TimeTrackLogic.Logic.Core.CheckTrackingRequests(id, "vacations", vacation.IdEmployee, true, true, EmployeeDetails.Employee.IdEmployees);

                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    TimeTrackLogic.Logic.Core.RecalcData(new List<Guid> { vacation.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date, false);

                LoadInitData();
                return;
            }

            ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeletingVacation;
        }

        protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            // The key is cast straight to Guid, and only Observations is saved; a null value
            // becomes an empty string.
            Guid id = (Guid)e.Keys["IdVacations"];
            VacationViewModel vacation = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == id);

            if (vacation != null)
            {
                vacation.Observations = e.NewValues["Observations"] == null ? string.Empty : e.NewValues["Observations"].ToString();
                Database.UpdateVacationDto(vacation.Vacation);
            }

            // Cancelling and closing the editor keeps the grid from applying the update itself,
            // and the list is then reloaded from the database.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            LoadInitData();
        }

        protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            if (e.ButtonID == "processOnServerSeeButton")
            {
                // A row value that is not a Guid falls back to the default passed to GetGuid.
                // cpShowPanel is set only when a matching vacation is found.
                Guid id = SharedUtils.GetGuid(ASPxGridView1.GetRowValues(e.VisibleIndex, "IdVacations"), null);
                PanelVacationVacationSelected = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == id);

                if (PanelVacationVacationSelected != null)
                    ASPxGridView1.JSProperties["cpShowPanel"] = "true";
            }
        }
    }
}
#pragma warning restore 1591
