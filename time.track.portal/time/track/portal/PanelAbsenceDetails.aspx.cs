/*
 * Backs the absence editing panel for the employee selected in the base page. On first load it
 * fills the reason list, shows that employee in a locked selection tree, and then either loads the
 * stored absence and its justification files or sets both dates to the selected day. Uploads, grid
 * deletions and downloads all work on the session justification list, which is re-bound to the
 * grid on every postback and callback. Saving sends the form values and the name of the first new
 * file to Core.CheckAbsencesToAddOrEdit and reports the result in an alert box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.utils;
using SharedUtils = time.track.utils.SharedUtils;
using Shared = time.track.utils.Shared;
using TimeTrackLogic = time.track.logic.Logic;
using time.track.utils.Enums;
using DevExpress.Web;
using Resources = time.track.resources;


namespace time.track.portal
{
    public partial class PanelAbsenceDetails : BasePageExtended
    {
        /// <summary>
        /// The justification list lives in session, so files uploaded across callbacks stay
        /// attached until the absence is saved; it is created by BindDetails, or for a new
        /// absence by the first upload.
        /// </summary>
        public List<AbsencesJustificationDto> PanelAbsenceDetailsJustification { get => GetSessionValue<List<AbsencesJustificationDto>>(nameof(PanelAbsenceDetailsJustification)); set => SetSessionValue(nameof(PanelAbsenceDetailsJustification), value); }


        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Stops without filling anything when access is refused or no employee is
                // selected, because every later step reads EmployeeTreatmentViewModelSelected.
                if (!ValidateUserAccess()
                    || EmployeeTreatmentViewModelSelected == null)
                    return;

                loadLanguageResources();

                // Only the first request fills the controls. On postbacks and callbacks the
                // controls keep their posted values, and only the grid needs its data again.
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Absences", "");

                    LoadInitData();

                    UpdateTempPath();

                    // The employee is looked up in the cached employee table. If none matches, the
                    // tree keeps its default selection.
                    EmployeeDto employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(r => r.IdEmployees == EmployeeTreatmentViewModelSelected.IdEmployee);
                    if (employee != null)
                    {
                        SelectionTree.SetCustomSelection(new List<TreeDto>() { new TreeDto { Id = employee.IdEmployees, Name = employee.Name } });
                    }

                    // The tree is disabled so the absence stays tied to the selected employee.
                    SelectionTree.TreeDeps.Enabled = false;

                    // An existing absence is copied into the form. A missing or new one only gets
                    // both dates set to the selected day, and the hour editors are left as they
                    // are.
                    if (PanelAbsenceAbsenceSelected != null && !PanelAbsenceAbsenceSelected.Absence.IsNew)
                    {
                        BindDetails();
                    }
                    else
                    {
                        ASPxDateEdit1.Date = EmployeeTreatmentViewModelSelected.Date;
                        ASPxDateEdit2.Date = EmployeeTreatmentViewModelSelected.Date;
                    }
                }
                else
                {
                    // The grid's data source is not kept between requests, so it is bound again
                    // from the session list before grid events such as row deletion run.
                    BindGridView();
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(ex.Message, ex);
            }
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = PanelAbsenceDetailsJustification;
            ASPxGridView1.DataBind();
        }

        private void LoadInitData()
        {
            this.ASPxComboBoxMotivo.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
            this.ASPxComboBoxMotivo.DataBind();
        }

        private void BindDetails()
        {
            this.ASPxDateEdit1.Date = PanelAbsenceAbsenceSelected.StartDate;
            this.ASPxDateEdit2.Date = PanelAbsenceAbsenceSelected.EndDate;
            this.ASPxTimeEditStartHour.DateTime = PanelAbsenceAbsenceSelected.StartDate;
            this.ASPxTimeEditEndHour.DateTime = PanelAbsenceAbsenceSelected.EndDate;
            this.ASPxMemoDescription.Text = PanelAbsenceAbsenceSelected.Absence.Comments;
            this.ASPxComboBoxMotivo.Value = PanelAbsenceAbsenceSelected.IdReasons;

            // Replaces whatever list the session already held with the files stored for this
            // absence.
            PanelAbsenceDetailsJustification = Database.GetAbsencesJustificationListDtoByAbsence(PanelAbsenceAbsenceSelected.IdAbsences);

            BindGridView();
        }
        private void loadLanguageResources()
        {
            this.ASPxLabelEmployees.Text = "*" + Resources.Resources.Localization.Resx.Employees + ":";
            this.ButtonSave.Text = Resources.Resources.Localization.Resx.Save;
            this.ASPxLabelDateStart.Text = Resources.Resources.Localization.Resx.StartDate + ":";
            this.ASPxLabelDateEnd.Text = Resources.Resources.Localization.Resx.EndDate + ":";
            this.ASPxLabelReason.Text = Resources.Resources.Localization.Resx.Reason + ":";
            this.ASPxLabelDescription.Text = Resources.Resources.Localization.Resx.Description + ":";
            this.ASPxCheckBoxDaysFollow.Text = Resources.Resources.Localization.Resx.AllDays;
        }
        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            if (ASPxComboBoxMotivo.SelectedItem == null)
            {
                ShowAlertBox(Resources.Resources.Localization.Resx.PleaseIntroduceTheAbsencesReasean, "Error");
                return;
            }

            Guid idReason = SharedUtils.GetGuid(ASPxComboBoxMotivo.Value);
            DateTime start, end;
            string filename;
            bool areAllDays;
            string observations;

            // Each bound is the chosen date at midnight plus the time of day from its own time
            // editor. For example, a start date with a start hour of 08:30 gives that day at
            // 08:30.
            start = ASPxDateEdit1.Date.Date.Add(ASPxTimeEditStartHour.DateTime.TimeOfDay);
            end = ASPxDateEdit2.Date.Date.Add(ASPxTimeEditEndHour.DateTime.TimeOfDay);
            // Only the first new justification's name is passed on. The name is empty when nothing
            // was uploaded or the session list is null.
            filename = PanelAbsenceDetailsJustification?.FirstOrDefault(x => x.IsNew)?.JustificationName ?? string.Empty;
            areAllDays = ASPxCheckBoxDaysFollow.Checked;
            observations = ASPxMemoDescription.Text;

            try
            {
                // For a new absence the selected entry may be null, and it is then passed to the
                // check as null.
                var addResult = Core.CheckAbsencesToAddOrEdit(PanelAbsenceAbsenceSelected?.Absence, EmployeeTreatmentViewModelSelected.IdEmployee, start, end, idReason, observations, areAllDays, filename, TimeTrackLogic.PortalUrl);
                if (!addResult.Success)
                {
                    string typeError = "Warning";
                    // Generic, monthly-limit and custom-panel failures are shown as errors. Any
                    // other failure type is shown as a warning.
                    if (addResult.ErrorType == ErrorType.Generic || addResult.ErrorType == ErrorType.MaxAbsencesDaysPerMonthExceeded || addResult.ErrorType == ErrorType.CustomPanel)
                        typeError = "Error";

                    ShowAlertBox(addResult.ErrorMessage, typeError);
                    return;
                }
                ShowAlertBox(Resources.Resources.Localization.Resx.TheAbsenceOfTheEmployeeWithTheNumber + " " + EmployeeTreatmentViewModelSelected.Number.ToString() + " - " + EmployeeTreatmentViewModelSelected.Name + " " + Resources.Resources.Localization.Resx.ThereWhereAddedF, "Success");
            }
            catch (Exception ex)
            {
                // Any exception is logged and only the generic error text is shown to the user.
                Shared.Log.Error("Error: ", ex);
                ShowAlertBox(Resources.Resources.Localization.Resx.Error, "Error");
            }
        }

        protected void UploadFile(Object sender, FileUploadCompleteEventArgs e)
        {
            // The returned file name goes back to the client as callback data. It is an empty
            // string when the upload is rejected.
            e.CallbackData = SavePostedFile(e.UploadedFile);
        }

        string SavePostedFile(UploadedFile uploadedFile)
        {
            if (!uploadedFile.IsValid)
                return string.Empty;

            // Path.GetFileName strips any client path, so "C:\docs\note.pdf" becomes "note.pdf"
            // and the file is saved directly in tempPath. Empty names, "." and ".." are refused.
            string fileName = Path.GetFileName(uploadedFile.FileName);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                return string.Empty;

            string savePath = tempPath + "\\" + fileName;

            // An existing file with the same name in the temp folder is overwritten.
            uploadedFile.SaveAs(savePath, true);

            // With no session list, as for a new absence, the list is created first so the file
            // is added to the grid.
            if (PanelAbsenceDetailsJustification == null)
                PanelAbsenceDetailsJustification = new List<AbsencesJustificationDto>();
            if (PanelAbsenceDetailsJustification != null)
            {
                // IsNew marks the file as not yet stored. Deletion then skips the database, and
                // ButtonAdd_Click can pick up its name. The file bytes are kept in the session
                // list.
                AbsencesJustificationDto justification = new AbsencesJustificationDto()
                {
                    IdEmployees = EmployeeTreatmentViewModelSelected.IdEmployee,
                    JustificationName = fileName,
                    JustificationBytes = uploadedFile.FileBytes,
                    IsNew = true
                };

                PanelAbsenceDetailsJustification.Add(justification);
                BindGridView();
            }
            return fileName;
        }

        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // The grid's own delete is always cancelled. Rows are removed by hand from the session
            // list instead.
            e.Cancel = true;
            try
            {
                Guid id;
                if (Guid.TryParse(e.Keys["IdAbsencesJustification"].ToString(), out id))
                {
                    AbsencesJustificationDto justification = PanelAbsenceDetailsJustification.FirstOrDefault(x => x.IdAbsencesJustification == id);

                    // New files are simply dropped from the list. A stored file is first deleted
                    // from the database, and it stays in the grid if that delete returns false.
                    if (justification != null && (justification.IsNew || Database.DeleteAbsencesJustificationDto(id)))
                    {
                        PanelAbsenceDetailsJustification.Remove(justification);
                        BindGridView();
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error delete Absence: " + ex.Message, ex);
            }
        }

        protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
        {
            Guid idAbsenceJustification;
            if (Guid.TryParse(e.CommandArgument.ToString(), out idAbsenceJustification))
            {
                // The lookup uses the session list, so only files listed in the grid can be
                // downloaded. A malformed or unknown id does nothing.
                AbsencesJustificationDto absencesJustificationDto = PanelAbsenceDetailsJustification.FirstOrDefault(x => x.IdAbsencesJustification == idAbsenceJustification);
                if (absencesJustificationDto != null)
                {
                    DownloadAbsenceJustification(absencesJustificationDto);
                }
            }
        }
    }
}
