/*
 * Lets users list, add, edit and delete contingent records in a DevExpress grid bound to the
 * cached list TimeTrackLogic.Logic.AuxiliarTables.Contingents. Page_Load checks access, then sets
 * texts and the delete button's visibility only on the first load, and rebinds the grid on every
 * request, grid callbacks included. Each row event writes to the database first and then mirrors
 * the change in the cached list. It then cancels the grid's own data handling and rebinds. The
 * delete button removes every selected row the same way, and the three coded columns get their
 * display names from lookup lists loaded in BindGridView.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class AuxiliaryTables_Contingents : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When access is refused the method returns before any binding, so the grid has no
            // data source for that request.
            if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingents)) { return; } //Verify User Access

            // Auditing, texts and the delete button's visibility are set only on the first GET;
            // callbacks and postbacks skip them.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Contingents");

                loadLanguageResources();

                // Users without the delete function lose the multi-row delete button; the grid's
                // own update, delete and create rights are passed separately to
                // ConfigureGridResources.
                if (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsDelete))
			    {
				    this.ASPxButtonDelete.Visible = false;
			    }
            }

            // Runs on every request because a grid's DataSource is not kept between requests;
            // without it, callbacks such as paging or editing would find no rows.
            BindGridView();
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so the page still renders.
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Contingents);
        SetActiveMenuItems("ParentAuxiliaryTables", "Contingents");

        PageHeaderLabel.Text = Resx.Contingents;

        ConfigureGridResources(ASPxGridView1, time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsUpdate,
                               time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsDelete,
                               time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsCreate);
    }

    private void BindGridView()
    {
        // Each coded column is looked up by FieldName and filled only if present. ValueField
        // matches the stored integer against the items, so a row whose CalcValues equals an item's
        // CalcValues shows that item's Name.
        GridViewDataComboBoxColumn columnCalcValues = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "CalcValues");
        if (columnCalcValues != null)
        {
            columnCalcValues.PropertiesComboBox.Items.Clear();
            columnCalcValues.PropertiesComboBox.DataSource = ContingentCalcValuesDto.GetData();
            columnCalcValues.PropertiesComboBox.ValueField = "CalcValues";
            columnCalcValues.PropertiesComboBox.TextField = "Name";
        }

        GridViewDataComboBoxColumn columnPeriod = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "Period");
        if (columnPeriod != null)
        {
            columnPeriod.PropertiesComboBox.Items.Clear();
            columnPeriod.PropertiesComboBox.DataSource = ContingentPeriodDto.GetData();
            columnPeriod.PropertiesComboBox.ValueField = "Period";
            columnPeriod.PropertiesComboBox.TextField = "Name";
        }

        GridViewDataComboBoxColumn columnDaysOrHours = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "DaysOrHours");
        if (columnDaysOrHours != null)
        {
            columnDaysOrHours.PropertiesComboBox.Items.Clear();
            columnDaysOrHours.PropertiesComboBox.DataSource = ContingentDaysOrHoursDto.GetData();
            columnDaysOrHours.PropertiesComboBox.ValueField = "DaysOrHours";
            columnDaysOrHours.PropertiesComboBox.TextField = "Name";
        }

        // The grid binds straight to the shared cached list, so the Add, Remove and in-place edits
        // in the handlers below show up on the next bind.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Contingents;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Optional fields fall back to 0, 0.0 or an empty string when left blank; for example an
        // empty Code is stored as string.Empty and an empty Period as 0. Name has no fallback.
        ContingentDto Contingent = new ContingentDto
        {
            Name = e.NewValues["Name"].ToString(),
            FixedValue = e.NewValues["FixedValue"] == null ? 0.0 : Convert.ToDouble(e.NewValues["FixedValue"]),
            CalcValues = e.NewValues["CalcValues"] == null ? 0 : Convert.ToInt32(e.NewValues["CalcValues"]),
            Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString(),
            DaysOrHours = e.NewValues["DaysOrHours"] == null ? 0 : Convert.ToInt32(e.NewValues["DaysOrHours"]),
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString(),
            Period = e.NewValues["Period"] == null ? 0 : Convert.ToInt32(e.NewValues["Period"])
        };

        // The database is written before the cache, so if AddContingentDto throws, the cached list
        // is left unchanged.
        TimeTrackLogic.Logic.Database.AddContingentDto(Contingent);
        TimeTrackLogic.Logic.AuxiliarTables.Contingents.Add(Contingent);

        // Cancel stops the grid from writing the row to its own data source, since storage is
        // already done; CancelEdit closes the edit form before rebinding.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's key field is IdContingent; the row is removed from the database and the cache
        // only if the cache holds it.
        Guid idToDelete = (Guid)e.Keys["IdContingent"];

        ContingentDto contigentToDelete = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == idToDelete);

        if (contigentToDelete != null)
        {
            TimeTrackLogic.Logic.Database.DeleteContingentDto(idToDelete);
            TimeTrackLogic.Logic.AuxiliarTables.Contingents.Remove(contigentToDelete);
        }

        e.Cancel = true;

        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid idToEdit = (Guid)e.Keys["IdContingent"];

        // The cached object is edited in place and then passed to UpdateContingentDto, so the grid
        // shows the new values after rebinding.
        ContingentDto contingent = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == idToEdit);

        if (contingent != null)
        {
            contingent.Name = e.NewValues["Name"].ToString();
            contingent.CalcValues = Convert.ToInt32(e.NewValues["CalcValues"]);
            contingent.FixedValue = Convert.ToDouble(e.NewValues["FixedValue"]);
            contingent.DaysOrHours = Convert.ToInt32(e.NewValues["DaysOrHours"]);
            contingent.Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString();
            contingent.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();
            contingent.Period = Convert.ToInt32(e.NewValues["Period"]);

            TimeTrackLogic.Logic.Database.UpdateContingentDto(contingent);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // The grid validates before raising RowInserting or RowUpdating; these five fields are
        // required, while Code and Description are optional.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name", "FixedValue", "CalcValues", "DaysOrHours", "Period" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Returns one value per selected row, here the IdContingent of each; an empty list
            // means nothing is selected.
            List<Object> FieldValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "IdContingent" });

            if (FieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Loop a todas as selecções
            foreach (object FieldValue in FieldValues)
            {
                //Convert para guid o ID seleccionado
                Guid idToDelete = Guid.Parse(FieldValue.ToString());

                // Ids not found in the cache are skipped without touching the database.
                ContingentDto contingentToDelete = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == idToDelete);

                if (contingentToDelete != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteContingentDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.Contingents.Remove(contingentToDelete);
                }
            }

            // The success message follows the loop, after every selected id has been processed.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Contingents), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
}
