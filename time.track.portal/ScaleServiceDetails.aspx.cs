/*
 * Edits one scale service (its name, description, employee limits and hours per working day)
 * together with two child lists, schedules and rules, each shown in its own grid. On the first GET
 * the page resets both child lists in session, then loads the service and its children from the
 * database when an idService query value is present. Every grid insert, update and delete, and
 * both delete buttons, change only those session lists and rebind the grids. Nothing reaches the
 * database until Save, which writes the master record first and then applies the computed
 * differences to each child table.
 */
using DevExpress.Data;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using System.Data;
using System.Web.UI.HtmlControls;


public partial class ScaleServiceDetails : BasePageExtended
{

    public BindingList<ScaleServiceRuleDto> ScaleServiceRuleDtoList
    {
        // Held in session under the property name, so the list survives postbacks and callbacks.
        // It is the only data source for the rules grid between the first load and Save.
        get { return GetSessionValue<BindingList<ScaleServiceRuleDto>>(nameof(ScaleServiceRuleDtoList)); }
        set { SetSessionValue(nameof(ScaleServiceRuleDtoList), value); }
    }

    public BindingList<ScaleServiceScheduleDto> ScaleServiceScheduleDtoList
    {
        // Same session pattern as the rules list. Each edit handler mutates this list in place and
        // then rebinds.
        get { return GetSessionValue<BindingList<ScaleServiceScheduleDto>>(nameof(ScaleServiceScheduleDtoList)); }
        set { SetSessionValue(nameof(ScaleServiceScheduleDtoList), value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // In a non-cloud install, access requires the licence's scales-services module flag, and a
        // null logic or licence counts as false. When IsCloud() returns true the module check is
        // skipped.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleScalesServices ?? false) : true))
            return;

        // Runs on every request, before the permission check, so labels and grid texts are
        // localised on postbacks and callbacks too.
        loadLanguageResources();

        // The function permission is checked on every request, including postbacks and callbacks.
        if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalServiceScales))
        {
            // Redirect with endResponse true ends the request, so the alert below is only shown on
            // a first GET.
            if (IsCallback || IsPostBack)
                Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, true);
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Both session lists are reset only here, on a first GET. Unsaved edits left from an
        // earlier visit in the same session are dropped.
        if (!IsCallback && !IsPostBack)
        {
            // adicionar registo de auditoria
            AddViewPageAudit("Services", string.Empty);

            // Insert mode is decided only by whether the key is absent. "?idService=" counts as
            // edit mode, fails TryParse and shows the invalid-id alert.
            var isInsert = Request.QueryString["idService"] == null;

            ScaleServiceRuleDtoList = new BindingList<ScaleServiceRuleDto>();
            ScaleServiceScheduleDtoList = new BindingList<ScaleServiceScheduleDto>();

            if (!isInsert)
            {
                if (Guid.TryParse(Request.QueryString["idService"], out Guid idService))
                {
                    var serviceDto = TimeTrackLogic.Logic.Database.GetScaleServiceDto(idService);
                    // No service was found for a well-formed id, so the user is sent back to the
                    // list.
                    if (serviceDto == null)
                    {
                        ShowAlertBox(Resources.Localization.Resx.Service + " " + Resources.Localization.Resx.NotFoundF, "Warning", "ScaleServiceList.aspx");
                        return;
                    }

                    BindDetails(serviceDto);
                }
                else
                {
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ScaleServiceList.aspx");
                    return;
                }
            }
        }
        else
        {
            // Postbacks and callbacks must rebind from the session lists, because the grids have
            // no other data source. Without this the grids would show no rows and their edit
            // events would find nothing.
            BindGridView();
        }

    }

    private void BindGridView()
    {

        // The lookup data is set on the combo column before DataBind, so stored schedule ids
        // display as schedule entries. The column is matched by FieldName, so renaming it in
        // markup silently skips this step.
        GridViewDataComboBoxColumn _schedule = ASPxGridViewSchedules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdSchedules");
        if (_schedule != null)
            _schedule.PropertiesComboBox.DataSource = EmployeeDetails.ScheduleEnabledWithoutSystemList;

        ASPxGridViewSchedules.DataSource = ScaleServiceScheduleDtoList;
        ASPxGridViewSchedules.DataBind();

        // Same lookup wiring for the rules grid, using the scale rules auxiliary table.
        GridViewDataComboBoxColumn _scaleRules = ASPxGridViewRules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdScalesRules");
        if (_scaleRules != null)
            _scaleRules.PropertiesComboBox.DataSource = AuxiliarTables.ScaleRules;

        ASPxGridViewRules.DataSource = ScaleServiceRuleDtoList;
        ASPxGridViewRules.DataBind();
    }

    /// <summary>
    /// Called only on a first GET in edit mode. It fills the master editors and replaces both
    /// session lists with the children read from the database, then binds.
    /// </summary>
    private void BindDetails(ScaleServiceDto scaleService)
    {

        ASPxTextBoxName.Text = scaleService.Name;
        ASPxTextBoxDescr.Text = scaleService.Description;
        ASPxSpinEditMinColab.Value = scaleService.MinEmpQuant;
        ASPxSpinEditMaxColab.Value = scaleService.MaxEmpQuant;
        ASPxSpinEditNumberOfHoursPerWorkingDay.Value = scaleService.NumberOfHoursPerWorkingDay;

        // The database List is wrapped in a new BindingList and stored in session. From here on,
        // grid edits work on this copy, not on the database.
        ScaleServiceScheduleDtoList = new BindingList<ScaleServiceScheduleDto>(Database.GetScaleServiceScheduleListDtoByScaleService(scaleService.Id_ScalesServices));

        ScaleServiceRuleDtoList = new BindingList<ScaleServiceRuleDto>(Database.GetScaleServiceRuleListDtoByScaleService(scaleService.Id_ScalesServices));

        BindGridView();
    }

    private void loadLanguageResources()
    {
        // update the master page breadcrumb
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Services);
        SetActiveMenuItems("ParentSchedules", "Services");

        // page controls
        PageHeaderLabel.Text = Resx.Services;
        // Both grids get the same localisation through the shared helper.
        ConfigureGridResources(ASPxGridViewSchedules);
        ConfigureGridResources(ASPxGridViewRules);

        ASPxLabelNumberOfHoursPerWorkingDay.Text = Resources.Localization.Resx.NumberOfHoursPerWorkingDay;
        LabelRules.Text = Resources.Localization.Resx.Rules;
        Label1.Text = Resources.Localization.Resx.Schedules;
        ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        ASPxLabelDescr.Text = Resources.Localization.Resx.Description + ":";
        ASPxLabelMinColab.Text = Resources.Localization.Resx.MinNoOfEmployees + ":";
        ASPxLabelMaxColab.Text = Resources.Localization.Resx.MaxNoCollaborators + ":";
        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;
        ButtonDeleteRule.Text = Resx.Delete;
        ButtonDeleteSchedule.Text = Resx.Delete;
    }


    protected void ButtonDeleteSchedule_Click(object sender, EventArgs e)
    {
        try
        {
            //check if a line is selected
            var idsToDelete = ASPxGridViewSchedules.GetSelectedFieldValues("IdScalesServicesSchedules");
            // The key values of the selected schedule rows are checked first. An empty selection
            // shows a warning and removes nothing.
            if (idsToDelete.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }
            // remove the selected lines from the list
            foreach (var idToDelete in idsToDelete)
            {
                // A key that is not a Guid throws here, and the catch only logs it. Any rows
                // already removed in this loop stay removed, and the user sees no alert.
                var id = Guid.Parse(idToDelete.ToString());
                // Keys with no matching session row are skipped, so a repeated or stale selection
                // is harmless.
                var itemToDelete = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);
                if (itemToDelete != null)
                    ScaleServiceScheduleDtoList.Remove(itemToDelete);
            }

            // The database still holds the deleted rows until Save runs the diff.
            BindGridView();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error delete! ", ex);
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving. The session lists are reset on the next first GET of this page.
        this.Page.Response.Redirect("~/ServiceScales/ScaleServiceList.aspx");
    }


    protected void ButtonSave_Click(object sender, EventArgs e)
    {

        // Name is the only field checked here. The spin values are converted with GetInt and saved
        // as they are.
        if (string.Compare(ASPxTextBoxName.Text, string.Empty) == 0)
        {

            ShowAlertBox(Resources.Localization.Resx.IntroduceName, "Warning");
        }
        else
        {
            bool isInsert = Request.QueryString["idService"] == null;

            Guid idService = SharedUtils.GetGuid(Request.QueryString["idService"]);
            // New DTO in insert mode, otherwise the stored record. Only the five edited fields are
            // overwritten, so its other properties keep their database values.
            ScaleServiceDto scaleService = isInsert ? new ScaleServiceDto() : TimeTrackLogic.Logic.Database.GetScaleServiceDto(idService);


            scaleService.Name = ASPxTextBoxName.Text;
            scaleService.Description = ASPxTextBoxDescr.Text;
            scaleService.MinEmpQuant = SharedUtils.GetInt(ASPxSpinEditMinColab.Value);
            scaleService.MaxEmpQuant = SharedUtils.GetInt(ASPxSpinEditMaxColab.Value);
            scaleService.NumberOfHoursPerWorkingDay = SharedUtils.GetInt(ASPxSpinEditNumberOfHoursPerWorkingDay.Value);

            // Add or Update returns whether the master save worked. The child tables are touched
            // only when it is true.
            var saved = isInsert
                ? TimeTrackLogic.Logic.Database.AddScaleServiceDto(scaleService)
                : TimeTrackLogic.Logic.Database.UpdateScaleServiceDto(scaleService);

            if (saved)
            {
                // MASTER-DETAIL                
                // 1. Obter detalhes atuais da BD
                List<ScaleServiceScheduleDto> currentScaleServiceScheduleList = isInsert
                    ? new List<ScaleServiceScheduleDto>()
                    : Database.GetScaleServiceScheduleListDtoByScaleService(scaleService.Id_ScalesServices);

                List<ScaleServiceRuleDto> currentScaleServiceRuleList = isInsert
                    ? new List<ScaleServiceRuleDto>()
                    : Database.GetScaleServiceRuleListDtoByScaleService(scaleService.Id_ScalesServices);

                // 2. Calcular diferenças entre o estado atual da BD e a nova lista de detalhes
                ScaleServiceDiffUtils.DiffResult<ScaleServiceScheduleDto> diffResults = ScaleServiceDiffUtils.DiffSchedules(currentScaleServiceScheduleList, ScaleServiceScheduleDtoList.ToList());
                // Each diff splits the two lists into rows to insert, update and delete. Schedules
                // are applied first, then rules, and within each list the order is inserts,
                // updates, deletes.
                ScaleServiceDiffUtils.DiffResult<ScaleServiceRuleDto> diffRules = ScaleServiceDiffUtils.DiffRules(currentScaleServiceRuleList, ScaleServiceRuleDtoList.ToList());

                // 3. Aplicar as diferenças à base de dados  

                // inserts
                foreach (var item in diffResults.ToInsert)
                {
                    // Rows added in the grid never receive the parent key, so it is set here. The
                    // value is read from scaleService after the Add or Update call.
                    item.Id_ScalesServices = scaleService.Id_ScalesServices;
                    Database.AddScaleServiceScheduleDto(item);
                }
                // updates
                foreach (var item in diffResults.ToUpdate)
                {
                    item.Id_ScalesServices = scaleService.Id_ScalesServices;
                    Database.UpdateScaleServiceScheduleDto(item);
                }
                // deletes
                foreach (var item in diffResults.ToDelete)
                {
                    // Deletes need only the row key, so no parent key is set.
                    Database.DeleteScaleServiceScheduleDto(item.IdScalesServicesSchedules);
                }


                // inserts
                foreach (var item in diffRules.ToInsert)
                {
                    // The rules DTO names its parent key IdScalesServices, while the schedule DTO
                    // uses Id_ScalesServices.
                    item.IdScalesServices = scaleService.Id_ScalesServices;
                    Database.AddScaleServiceRuleDto(item);
                }
                // updates
                foreach (var item in diffRules.ToUpdate)
                {
                    item.IdScalesServices = scaleService.Id_ScalesServices;
                    Database.UpdateScaleServiceRuleDto(item);
                }
                // deletes
                foreach (var item in diffRules.ToDelete)
                {
                    Database.DeleteScaleServiceRuleDto(item.IdScalesServicesRules);
                }

                // The child add, update and delete results are not checked, so the success alert
                // depends only on the master save.
                if (isInsert)
                    ShowAlertBox(Resx.AlertAddedSuccessfully, "Success", "ScaleServiceList.aspx");
                else
                    ShowAlertBox(Resx.AlertUpdatedSuccessfully, "Success", "ScaleServiceList.aspx");
            }
            else
            {
                // The master save failed, so no child changes were applied. The page stays open
                // with its session lists, so Save can be tried again.
                if (isInsert)
                    ShowAlertBox(Resx.ErrorAddingAlert, "Error");
                else
                    ShowAlertBox(Resx.ErrorUpdatingAlert, "Error");

            }

        }
    }



    protected void ButtonDeleteRule_Click(object sender, EventArgs e)
    {
        try
        {
            //check if a line is selected
            var idsToDelete = ASPxGridViewRules.GetSelectedFieldValues("IdScalesServicesRules");
            // Same flow as the schedule delete button, keyed on IdScalesServicesRules.
            if (idsToDelete.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }
            // remove the selected lines from the list
            foreach (var idToDelete in idsToDelete)
            {
                var id = Guid.Parse(idToDelete.ToString());
                var itemToDelete = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
                if (itemToDelete != null)
                    ScaleServiceRuleDtoList.Remove(itemToDelete);
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error delete! ", ex);
        }
    }




    #region ScaleServiceRules

    protected void ASPxGridViewRules_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // The colour casts unbox the editor values. InitNewRow pre-fills both colours, so they are
        // present unless an editor clears them. An empty restriction becomes "0".
        ScaleServiceRuleDto item =
           new ScaleServiceRuleDto
           {
               IdScalesRules = SharedUtils.GetGuid(e.NewValues["IdScalesRules"]),
               BackColorAsColor = (Color)e.NewValues["BackColorAsColor"],
               TextColorAsColor = (Color)e.NewValues["TextColorAsColor"],
               Restriction1 = (e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0"),
               Restriction2 = (e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0")
           };

        // adicionar o item à lista
        ScaleServiceRuleDtoList.Add(item);
        // Cancelling stops the grid from writing to its own data source, because the row is
        // already in the session list. CancelEdit closes the edit form, and the rebind shows the
        // new row.
        e.Cancel = true;
        ASPxGridViewRules.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridViewRules_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {

        // Cancel is set before the lookup, so the grid never runs its own delete, even when the
        // key does not parse or matches no row.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {

            // Only the session list changes. The database row is removed by the Save diff.
            var itemToRemove = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);

            if (itemToRemove != null)
            {
                ScaleServiceRuleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    protected void ASPxGridViewRules_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // The matching session row is changed in place, so the Save diff later sees it as changed.
        // An unknown key leaves the list as it is.
        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {

            var itemToUpdate = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
            if (itemToUpdate != null)
            {

                itemToUpdate.IdScalesRules = SharedUtils.GetGuid(e.NewValues["IdScalesRules"]);
                itemToUpdate.BackColorAsColor = (Color)e.NewValues["BackColorAsColor"];
                itemToUpdate.TextColorAsColor = (Color)e.NewValues["TextColorAsColor"];
                itemToUpdate.Restriction1 = (e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0");
                itemToUpdate.Restriction2 = (e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0");

                BindGridView();
            }
        }
        // Cancel and CancelEdit run whether or not a row matched, so the edit form always closes
        // and the grid never writes to its own source.
        e.Cancel = true;
        ASPxGridViewRules.CancelEdit();
    }

    protected void ASPxGridViewRules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // IdScalesRules is passed as the only required field, so a rule row cannot be inserted or
        // updated without a rule chosen.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "IdScalesRules" }, "Campo obrigatório");
    }

    protected void ASPxGridViewRules_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        // Defaults for a new rule row: black text and a blue background. These are the values the
        // colour casts in RowInserting read back.
        e.NewValues["Restriction"] = "0|0";
        e.NewValues["TextColorAsColor"] = Color.Black;
        e.NewValues["BackColorAsColor"] = Color.Blue;
    }

    #endregion



    #region ScaleServiceSchedules

    protected void ASPxGridViewSchedules_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        ScaleServiceScheduleDto item =
           new ScaleServiceScheduleDto
           {
               IdSchedules = SharedUtils.GetGuid(e.NewValues["IdSchedules"]),
               Seg = SharedUtils.GetBool(e.NewValues["Seg"], true),
               Ter = SharedUtils.GetBool(e.NewValues["Ter"], true),
               Qua = SharedUtils.GetBool(e.NewValues["Qua"], true),
               Qui = SharedUtils.GetBool(e.NewValues["Qui"], true),
               Sex = SharedUtils.GetBool(e.NewValues["Sex"], true),
               Sab = SharedUtils.GetBool(e.NewValues["Sab"], true),
               Dom = SharedUtils.GetBool(e.NewValues["Dom"], true),
               Fer = SharedUtils.GetBool(e.NewValues["Fer"], true),
               NumberOfEmpl = SharedUtils.GetInt(e.NewValues["NumberOfEmpl"]),
               NumberOfHoursCompensation = SharedUtils.GetInt(e.NewValues["NumberOfHoursCompensation"]),
           };

        // adicionar o item à lista
        ScaleServiceScheduleDtoList.Add(item);
        // The same cancel, close and rebind sequence as for rules, because the session list is the
        // real store.
        e.Cancel = true;
        ASPxGridViewSchedules.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridViewSchedules_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancel comes first, as in the rules grid, so the grid's own delete never runs.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {

            var itemToRemove = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);

            if (itemToRemove != null)
            {
                ScaleServiceScheduleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    protected void ASPxGridViewSchedules_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // The schedule row is updated in place from the editor values. The conversions match
        // RowInserting.
        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {

            var itemToUpdate = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);

            if (itemToUpdate != null)
            {
                itemToUpdate.IdSchedules = SharedUtils.GetGuid(e.NewValues["IdSchedules"]);
                itemToUpdate.Seg = SharedUtils.GetBool(e.NewValues["Seg"], true);
                itemToUpdate.Ter = SharedUtils.GetBool(e.NewValues["Ter"], true);
                itemToUpdate.Qua = SharedUtils.GetBool(e.NewValues["Qua"], true);
                itemToUpdate.Qui = SharedUtils.GetBool(e.NewValues["Qui"], true);
                itemToUpdate.Sex = SharedUtils.GetBool(e.NewValues["Sex"], true);
                itemToUpdate.Sab = SharedUtils.GetBool(e.NewValues["Sab"], true);
                itemToUpdate.Dom = SharedUtils.GetBool(e.NewValues["Dom"], true);
                itemToUpdate.Fer = SharedUtils.GetBool(e.NewValues["Fer"], true);
                itemToUpdate.NumberOfEmpl = SharedUtils.GetInt(e.NewValues["NumberOfEmpl"]);
                itemToUpdate.NumberOfHoursCompensation = SharedUtils.GetInt(e.NewValues["NumberOfHoursCompensation"]);

                BindGridView();
            }
        }
        // The form always closes, even when the key matched no session row.
        e.Cancel = true;
        ASPxGridViewSchedules.CancelEdit();
    }

    protected void ASPxGridViewSchedules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Only the schedule id is required. The day flags and counts always have values from
        // InitNewRow.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "IdSchedules" }, "Campo obrigatório");
    }

    protected void ASPxGridViewSchedules_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        // A new schedule row starts with a count of 0 for both employees and compensation hours,
        // and every day flag, including Fer, set to true.
        e.NewValues["NumberOfEmpl"] = 0;
        e.NewValues["NumberOfHoursCompensation"] = 0;
        e.NewValues["Seg"] = true;
        e.NewValues["Ter"] = true;
        e.NewValues["Qua"] = true;
        e.NewValues["Qui"] = true;
        e.NewValues["Sex"] = true;
        e.NewValues["Sab"] = true;
        e.NewValues["Dom"] = true;
        e.NewValues["Fer"] = true;
    }

    #endregion


}
