/*
 * Handles the form for creating or editing one scheduled cloud service, picking create mode when
 * the `idService` query value is absent and edit mode when it is present. On the first request
 * `Page_Load` checks licence and function permissions, fills the type combo and week-day list with
 * defaults, and, in edit mode, loads the stored service and its linked employees into the
 * controls. `ButtonAdd_Click` checks the same permissions again, validates the form, copies every
 * control back onto a new or loaded DTO, and computes its next run. It then inserts or updates the
 * service and, only on success, adds or removes employee link rows so they match the selection
 * tree. The remaining handlers toggle which schedule fields are enabled and prefill the name from
 * the chosen type.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track_portal
{
    public partial class ServiceDetails : BasePageExtended
    {
        /// <summary>
        /// Runs on every request, but only the access check and label text are done on postbacks
        /// and callbacks; loading and binding happen on the first request alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both operands fall back to false when the logic object or its licence is
                // missing, so the flag is true or false here and never null: true in the cloud or
                // when the licence carries the service module.
                bool? hasServiceModule = (this.TimeTrackLogic?.IsCloud() ?? false) || (this.TimeTrackLogic?.fLicence?.ModuleService ?? false);

                if (!this.ValidateUserAccess(null, hasServiceModule)) return;

                // Labels are set before the postback check because their text is not kept between
                // requests, so every round trip must set it again.
                this.loadLanguageResources();

                // Returning here keeps the values the user posted; rebinding would overwrite edits
                // with stored or default values.
                if (IsCallback || IsPostBack) return;

                this.AddViewPageAudit("Service", "");

                // Only the absence of the key means creation; an empty or malformed `idService`
                // still takes the edit path and is rejected by the GUID parse below.
                var isCreation = Request.QueryString["idService"] == null;

                // Creating needs the create function and editing needs the update function; a user
                // with only one of them is blocked from the other mode.
                if ((!this.TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsServiceCreate) && isCreation) ||
                    (!this.TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsServiceUpdate) && !isCreation))
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", base.TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // Defaults are set first so that, in edit mode, `BindDetails` can overwrite them
                // with the stored values.
                this.LoadInitialData();

                if (!isCreation)
                {
                    if (Guid.TryParse(Request.QueryString["idService"], out Guid idService))
                    {
                        var serviceDto = base.TimeTrackLogic.Logic.Database.GetCloudServiceDto(idService);

                        // A well-formed id that matches no service shows a not-found alert
                        // pointing back to the list.
                        if (serviceDto == null)
                        {
                            ShowAlertBox(time.track.resources.Resources.Localization.Resx.Service + " " + time.track.resources.Resources.Localization.Resx.NotFoundF, "Warning", "ServiceList.aspx");
                            return;
                        }

                        this.BindDetails(serviceDto);
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ServiceList.aspx");
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the page still renders with whatever
                // controls were filled before the exception.
                time.track.utils.Shared.Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the defaults a new service starts with. The three time editors show today at
        /// midnight, which displays as 00:00:00, and the date editor shows the current moment.
        /// </summary>
        private void LoadInitialData()
        {
            this.BuildListBox();
            this.ASPxTimeEditDuration.DateTime = DateTime.Now.Date;
            this.ASPxTimeEdit1.DateTime = DateTime.Now.Date;
            this.ASPxTimeEdit2.DateTime = DateTime.Now.Date;
            this.ASPxDateEditDate.Date = DateTime.Now;

            this.ASPxComboBoxType.DataSource = AuxiliarTables.CloudServiceTypes;
            this.ASPxComboBoxType.DataBind();
        }

        private void BuildListBox()
        {
            // The list box sits inside the drop-down's template, so it is looked up by id; if it
            // cannot be found, the week-day list stays unfilled and nothing fails.
            var listBox = ASPxDropDownEdit1.FindControl("listBox") as DevExpress.Web.ASPxListBox;
            if (listBox != null)
            {
                // Clearing first keeps items from doubling if the list is built more than once.
                listBox.Items.Clear();

                listBox.DataSource = WeekDayDto.GetData();
                listBox.DataBind();
            }
        }

        /// <summary>
        /// Copies a stored service into the form, the reverse of the assignments in
        /// `ButtonAdd_Click`; a field added to one should be added to the other.
        /// </summary>
        private void BindDetails(CloudServiceDto serviceDto)
        {
            this.ASPxComboBoxType.Value = serviceDto.IdCloudServiceType;
            this.ASPxTextBox1.Text = serviceDto.Name;
            this.ASPxDateEditDate.Date = serviceDto.Date;
            this.ASPxTimeEditDuration.DateTime = serviceDto.TimeDateTime;
            // `Active` and `Repeat` are stored as integers: only 1 ticks the box and any other
            // value leaves it clear.
            this.ASPxCheckBoxAtive.Checked = serviceDto.Active == 1;
            this.ASPxCheckBoxRepeat.Checked = serviceDto.Repeat == 1;
            this.ASPxSpinEditNumberDays.Value = serviceDto.NumberDaysBack;
            this.ASPxCheckBoxRepeatX.Checked = serviceDto.RepeatTime;
            this.ASPxCheckBoxAllEmployees.Checked = serviceDto.AllEmployees;
            this.ASPxCheckBoxOnlyFromLastExport.Checked = serviceDto.OnlyFromLastExport;
            this.ASPxTextBoxCompanyNumber.Text = serviceDto.CompanyCode;
            this.ASPxTextBoxFileName.Text = serviceDto.FileName;
            this.ASPxTextBoxSqlInstance.Text = serviceDto.SqlInstance;
            this.ASPxTextBoxSqlDatabase.Text = serviceDto.SqlDatabase;
            this.ASPxTextBoxSqlLogin.Text = serviceDto.SqlLogin;
            this.ASPxTextBoxSqlPass.Text = serviceDto.SqlPass;
            this.ASPxTextBoxApiUrl.Text = serviceDto.ApiUrl;
            this.ASPxTimeEdit1.DateTime = serviceDto.TimeToRepeatDateTime;
            this.ASPxTimeEdit2.DateTime = serviceDto.RepeatDurationDateTime;
            // `DaysToRepeat` holds the separated day values written by `ButtonAdd_Click`; they are
            // pushed back into the list box's selection.
            this.SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", serviceDto.DaysToRepeat);
            var employees = base.Database.GetCloudServiceEmployeeListDtoByCloudService(serviceDto.IdCloudService);
            // A null or empty list leaves the tree with no employees selected.
            if (employees != null && employees.Count > 0)
            {
                this.SelectionTree.SetSelectedNodesFromList(employees.Select(x => x.IdEmployees).ToList());
            }

            // Mirrors `ASPxCheckBoxRepeatX_CheckedChanged` so the repeat time and duration editors
            // start enabled only when interval repeat is on.
            this.ASPxTimeEdit1.Enabled = ASPxCheckBoxRepeatX.Checked;
            this.ASPxTimeEdit2.Enabled = ASPxCheckBoxRepeatX.Checked;
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.Service);
            SetActiveMenuItems("ParentSettings", "Service");
            this.PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Service;
            this.ASPxLabel1.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
            this.ASPxLabel2.Text = "*" + time.track.resources.Resources.Localization.Resx.Type + ":";
            this.ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.Hour + ":";
            this.ASPxLabel4.Text = time.track.resources.Resources.Localization.Resx.DaysProcessing + ":";
            this.ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.Date + ":";
            this.ASPxCheckBoxRepeat.Text = time.track.resources.Resources.Localization.Resx.Repeat;
            this.ASPxCheckBoxAtive.Text = time.track.resources.Resources.Localization.Resx.ActiveM;
            this.ASPxCheckBoxRepeatX.Text = time.track.resources.Resources.Localization.Resx.RepeatX;
            this.ASPxLabelDaysToRepeat.Text = time.track.resources.Resources.Localization.Resx.DaysToRepeat + ":";
            this.ASPxLabel9.Text = time.track.resources.Resources.Localization.Resx.RepeatTime + ":";
            this.ASPxLabel10.Text = time.track.resources.Resources.Localization.Resx.RepeatDuration + ":";
            this.ASPxLabelCompanyNumber.Text = time.track.resources.Resources.Localization.Resx.NEnterprise + ":";
            this.ASPxCheckBoxAllEmployees.Text = time.track.resources.Resources.Localization.Resx.AllEmployees;
            this.ASPxCheckBoxOnlyFromLastExport.Text = time.track.resources.Resources.Localization.Resx.AfterLastExport;
            this.ASPxLabelFileName.Text = time.track.resources.Resources.Localization.Resx.FileName + ":";
            this.ASPxLabelEmployees.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            this.ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
            this.ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;

            this.ASPxLabelSqlInstance.Text = time.track.resources.Resources.Localization.Resx.Instance + ":";
            this.ASPxLabelSqlDatabase.Text = time.track.resources.Resources.Localization.Resx.Database + ":";
            this.ASPxLabelSqlLogin.Text = time.track.resources.Resources.Localization.Resx.Login + ":";
            this.ASPxLabelSqlPass.Text = time.track.resources.Resources.Localization.Resx.Password + ":";
        }

        /// <summary>
        /// Saves the form. The permission check is repeated because a postback does not pass the
        /// check in `Page_Load`, which returns early on postbacks.
        /// </summary>
        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            var isCreation = Request.QueryString["idService"] == null;
            if ((!this.TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsServiceCreate) && isCreation) ||
                (!this.TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsServiceUpdate) && !isCreation))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", base.TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // Only an exactly empty name is rejected; a name of spaces passes.
            if (this.ASPxTextBox1.Text.CompareTo(string.Empty) == 0)
            {
                this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Error", "");
                return;
            }

            if (this.ASPxComboBoxType.Value == null)
            {
                this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.MustSelectTypeService, "Error", "");
                return;
            }

            // With interval repeat on, both repeat time and repeat duration must be set to a
            // non-zero time: 00:30:00 passes, while an empty field or 00:00:00 in either one stops
            // the save.
            if (this.ASPxCheckBoxRepeatX.Checked)
            {
                if (this.ASPxTimeEdit1.Text == "" || this.ASPxTimeEdit1.Text == "00:00:00" || this.ASPxTimeEdit2.Text == "" || this.ASPxTimeEdit2.Text == "00:00:00")
                {
                    this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustHaveAllTheFields + " " + time.track.resources.Resources.Localization.Resx.RepeatTime + ", " +
                        time.track.resources.Resources.Localization.Resx.RepeatDuration, "Warning", "");
                    return;
                }
            }

            Guid idCloudService = SharedUtils.GetGuid(Request.QueryString["idService"]);

            // In edit mode the stored record is loaded and then overwritten, so any stored fields
            // not set below keep their values.
            var serviceDto = isCreation ? new CloudServiceDto() : this.TimeTrackLogic.Logic.Database.GetCloudServiceDto(idCloudService);

            serviceDto.IdCloudServiceType = SharedUtils.GetGuid(this.ASPxComboBoxType.Value);
            serviceDto.Name = this.ASPxTextBox1.Text;
            // `.Date` drops the time part, so only the calendar day is saved.
            serviceDto.Date = this.ASPxDateEditDate.Date.Date;
            serviceDto.TimeDateTime = this.ASPxTimeEditDuration.DateTime;
            serviceDto.Active = this.ASPxCheckBoxAtive.Checked ? 1 : 0;
            serviceDto.Repeat = this.ASPxCheckBoxRepeat.Checked ? 1 : 0;
            // An empty spin editor gives null, which is saved as 0 days.
            serviceDto.NumberDaysBack = Convert.ToInt32(this.ASPxSpinEditNumberDays.Value ?? 0);
            serviceDto.RepeatTime = this.ASPxCheckBoxRepeatX.Checked;
            serviceDto.AllEmployees = this.ASPxCheckBoxAllEmployees.Checked;
            serviceDto.OnlyFromLastExport = this.ASPxCheckBoxOnlyFromLastExport.Checked;
            serviceDto.CompanyCode = this.ASPxTextBoxCompanyNumber.Text;
            serviceDto.FileName = this.ASPxTextBoxFileName.Text;
            serviceDto.SqlInstance = this.ASPxTextBoxSqlInstance.Text;
            serviceDto.SqlDatabase = this.ASPxTextBoxSqlDatabase.Text;
            serviceDto.SqlLogin = this.ASPxTextBoxSqlLogin.Text;
            serviceDto.SqlPass = this.ASPxTextBoxSqlPass.Text;
            serviceDto.ApiUrl = this.ASPxTextBoxApiUrl.Text;
            serviceDto.TimeToRepeatDateTime = this.ASPxTimeEdit1.DateTime;
            serviceDto.RepeatDurationDateTime = this.ASPxTimeEdit2.DateTime;
            // The days picked in the list box are joined into one string with `;` between values.
            serviceDto.DaysToRepeat = GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");
            // Must run after every schedule field above is set, because the next run is derived
            // from the filled DTO.
            serviceDto.NextRun = SharedUtils.GetNextRunDate(serviceDto);

            bool result;
            if (isCreation)
            {
                result = base.TimeTrackLogic.Logic.Database.AddCloudServiceDto(serviceDto);
            }
            else
            {
                result = base.TimeTrackLogic.Logic.Database.UpdateCloudServiceDto(serviceDto);
            }

            // Employee links are synced only when the service row was saved; after a failed save,
            // only the error alert is shown.
            if (result)
            {
                if (isCreation)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ServiceAddedSuccessfully, "Success", "ServiceList.aspx");
                }
                else
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ServiceUpdatedSuccessfully, "Success", "ServiceList.aspx");
                }

                // A new service has no stored links, so every selected employee becomes an
                // addition. New link rows take `serviceDto.IdCloudService`, so after the add call
                // it must hold the new service's id.
                var recordsFromDb = isCreation ? new System.Collections.Generic.List<CloudServiceEmployeeDto>() : base.Database.GetCloudServiceEmployeeListDtoByCloudService(serviceDto.IdCloudService);

                // A null selection counts as empty, which removes every stored link. The tree is
                // synced whatever the all-employees box says. Example: stored {A, B} and selected
                // {B, C} give additions {C} and removals {A}, with B left as it is.
                var gridViewGuids = new System.Collections.Generic.HashSet<Guid>(this.SelectionTree.GetSelectedEmployees() ?? new System.Collections.Generic.List<Guid>());
                var recordsFromDbGuids = new System.Collections.Generic.HashSet<Guid>(recordsFromDb.Select(x => x.IdEmployees));

                // The set differences are computed lazily while the loops below iterate over them.
                var idsToAdd = gridViewGuids.Except(recordsFromDbGuids);
                var idsToRemove = recordsFromDbGuids.Except(gridViewGuids);

                foreach (var id in idsToAdd)
                {
                    var recordToAdd = new CloudServiceEmployeeDto()
                    {
                        IdCloudService = serviceDto.IdCloudService,
                        IdEmployees = id,
                    };

                    base.TimeTrackLogic.Logic.Database.AddCloudServiceEmployeeDto(recordToAdd);
                }

                foreach (var idToRemove in idsToRemove)
                {
                    // Removal needs the link row's own id, so the stored record for that employee
                    // is looked up again.
                    var recordToDelete = recordsFromDb.FirstOrDefault(r => r.IdEmployees == idToRemove);

                    if (recordToDelete != null)
                    {
                        base.TimeTrackLogic.Logic.Database.DeleteCloudServiceEmployeeDto(recordToDelete.IdCloudServiceEmployees);
                    }
                }
            }
            else
            {
                if(isCreation)
                {
                    this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddingService, "Error", "");
                }
                else
                {

                    this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorUpdatingService, "Error", "");
                }
            }
        }

        /// <summary>
        /// Leaves without saving; any edits on the form are discarded.
        /// </summary>
        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            this.Page.Response.Redirect("~/Configurations/ServiceList.aspx");
        }

        /// <summary>
        /// Runs when interval repeat is toggled; the two editors it enables are the ones
        /// `ButtonAdd_Click` requires when the box is ticked.
        /// </summary>
        protected void ASPxCheckBoxRepeatX_CheckedChanged(object sender, EventArgs e)
        {
            this.ASPxTimeEdit1.Enabled = ASPxCheckBoxRepeatX.Checked;
            this.ASPxTimeEdit2.Enabled = ASPxCheckBoxRepeatX.Checked;
        }

        protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
        {
            // A repeating service disables the single date field; unticking the box enables it
            // again.
            this.ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
        }

        protected void ASPxComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name is filled from the type's text only while it is empty, so a name the user
            // typed is never replaced.
            if (ASPxComboBoxType.SelectedItem != null && string.IsNullOrEmpty(ASPxTextBox1.Text))
            {
                this.ASPxTextBox1.Text = ASPxComboBoxType.Text;
            }
        }
    }
}
