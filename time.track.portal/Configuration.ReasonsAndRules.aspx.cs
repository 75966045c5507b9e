/*
 * Handles the hour-package and vacation-enhancement configuration for this page. Handlers keep
 * groups of checkbox and spin-edit options from being set together. Two grids are edited here: the
 * reason grid, backed by HourPackageReasonConfigurationList, and the vacation enhancement rule
 * grid, backed by VacationEnhancementRuleList, both keyed by Id. For each grid, inserts, updates
 * and deletes, from row commands or the bulk delete buttons, write to the database and apply the
 * same change to the matching list. They then cancel the grid's own data operation and call
 * BindGridView.
 */
using DevExpress.Web;
using System;
using time.track.logic.Dtos;
using System.Collections.Generic;
using System.Linq;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class Configuration : BasePageExtended
{
    /// <summary>
    /// Help text listing the formatting tokens a template may use: %br% for a line break, and
    /// paired tokens such as %b% with %b2% around bold, italic or underlined text. Being public, it
    /// can be read from the page markup.
    /// </summary>
    public string infoTemplates = "%br% - Quebra de linha <br/>%b%XXX%b2%  - Negrito <br/>%i%XXX%i2% - Itálico <br/>%u%XXX%u2% - Sublinhado";
    /// <summary>
    /// Checking this box clears round-down and the hour-package round-up option; unchecking it
    /// leaves the others as they are.
    /// </summary>
    protected void ASPxCheckBoxRoundHigher_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxRoundHigher.Checked == true)
        {
            ASPxCheckBoxRoundLower.Checked = false;
            ASPxCheckBoxhourPackageRoundUp.Checked = false;
        }
    }

    /// <summary>
    /// Mirrors the handler above, so this option excludes both rounding boxes.
    /// </summary>
    protected void ASPxCheckBoxhourPackageRoundUp_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxhourPackageRoundUp.Checked == true)
        {
            ASPxCheckBoxRoundHigher.Checked = false;
            ASPxCheckBoxRoundLower.Checked = false;
        }
    }

    /// <summary>
    /// IdReasons is cast straight to Guid, and NumberMinutes is parsed from its string form, so
    /// "30" becomes 30. A non-numeric value throws before anything is saved. The database write
    /// comes first, then the list, and e.Cancel keeps the grid from inserting into its own source.
    /// </summary>
    protected void ASPxGridViewReasons_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Obter os valores da nova linha
        var newRow = new HourPackageReasonConfigurationDto
        {
            IdReasons = (Guid)e.NewValues["IdReasons"],
            NumberMinutes = Convert.ToInt32(e.NewValues["NumberMinutes"].ToString())
        };

        // Adicionar os novos valores na base de dados
        Logic.Database.AddHourPackageReasonConfigurationDto(newRow);

        // Adicionar os novos valores ao DataSource
        HourPackageReasonConfigurationList.Add(newRow);

        // Remover valores novos do bind
        e.Cancel = true;
        // The cancelled insert does not leave edit mode on its own, so the form is closed here.
        ASPxGridViewReasons.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Only keys found in the list reach the database. The grid's own delete is cancelled either
    /// way, and the grid is rebound.
    /// </summary>
    protected void ASPxGridViewReasons_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["Id"];

        // Remover os valores da base de dados
        var removeRow = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == id);

        if (removeRow != null)
        {
            Logic.Database.DeleteHourPackageReasonConfigurationDto(id);
            HourPackageReasonConfigurationList.Remove(removeRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// The DTO is changed in place in the list before being persisted, so the list and the database
    /// agree without a reload. An unknown key still closes the editor.
    /// </summary>
    protected void ASPxGridViewReasons_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["Id"];

        // Obter a linha a atualizar
        var updateRow = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == id);

        if (updateRow != null)
        {
            updateRow.IdReasons = (Guid)e.NewValues["IdReasons"];
            updateRow.NumberMinutes = Convert.ToInt32(e.NewValues["NumberMinutes"].ToString());

            Logic.Database.UpdateHourPackageReasonConfigurationDto(updateRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;
        ASPxGridViewReasons.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Checks both fields by hand. When both are missing, both cells are marked and RowError holds
    /// two sentences, each built from a column caption, one after the other.
    /// </summary>
    protected void ASPxGridViewReasons_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Validar se o registo tem os campos obrigatorios
        if (((ASPxGridDataValidationEventArgs)e).NewValues["IdReasons"] == null)
        {
            e.Errors[ASPxGridViewReasons.Columns["IdReasons"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewReasons.Columns["IdReasons"].Caption + "' é obrigatório. ";
        }

        if (((ASPxGridDataValidationEventArgs)e).NewValues["NumberMinutes"] == null)
        {
            e.Errors[ASPxGridViewReasons.Columns["NumberMinutes"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewReasons.Columns["NumberMinutes"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Bulk delete of the rows ticked in the reasons grid. Keys not in the list are skipped. An
    /// exception stops the loop, so earlier deletions stay in place and no success message or
    /// rebind follows.
    /// </summary>
    protected void ASPxButtonReasonsDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var keyFieldName = "Id";
            var deleteValues = ASPxGridViewReasons.GetSelectedFieldValues(keyFieldName);
            if (deleteValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", string.Empty);
                return;
            }
            else
            {
                foreach (object value in deleteValues)
                {

                    var idToDelete = Guid.Parse(value.ToString());

                    // Remover os valores da base de dados
                    var removeRow = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == idToDelete);

                    if (removeRow != null)
                    {
                        Logic.Database.DeleteHourPackageReasonConfigurationDto(idToDelete);
                        HourPackageReasonConfigurationList.Remove(removeRow);
                    }

                }
                ShowAlertBox(Resx.SuccessfullyDeleted, "Success", string.Empty);
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error delete Training! ", ex);
        }
    }

    /// <summary>
    /// The three hour-package spin edits exclude one another: a positive value here zeroes the
    /// other two. Convert.ToInt32 turns a null value into 0 and rounds a fraction such as 0.4 down
    /// to 0, so neither case resets the others.
    /// </summary>
    protected void ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            ASPxSpinEditHoursPackagePercent.Value = 0;
        }
    }

    /// <summary>
    /// Same rule for the percent field: a positive value zeroes both hour fields.
    /// </summary>
    protected void ASPxSpinEditHoursPackagePercent_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
            ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
        }
    }

    /// <summary>
    /// A positive first-to-package value zeroes the extra-hours and percent fields.
    /// </summary>
    protected void ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
            ASPxSpinEditHoursPackagePercent.Value = 0;
        }
    }

    /// <summary>
    /// MaxAbsences is parsed as decimal and NumberDaysToAdd as int. IsActive goes through
    /// Convert.ToBoolean on its string form, which accepts "True" or "False" in any case. Any
    /// unparsable value throws before the database write.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Obter os valores da nova linha
        var newRow = new VacationEnhancementRuleDto
        {

            MaxAbsences = Convert.ToDecimal(e.NewValues["MaxAbsences"].ToString()),
            NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString()),
            IsActive = Convert.ToBoolean(e.NewValues["IsActive"].ToString())

        };

        // Adicionar os novos valores na base de dados
        Logic.Database.AddVacationEnhancementRuleDto(newRow);

        // Adicionar os novos valores ao DataSource
        VacationEnhancementRuleList.Add(newRow);

        // Remover valores novos do bind
        e.Cancel = true;
        // Closes the edit form that the cancelled insert leaves open.
        ASPxGridViewVacationsnhancementRule.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Deletes only rules present in the list; the grid's delete is always cancelled and the grid
    /// rebound.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["Id"];

        // Remover os valores da base de dados
        var removeRow = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == id);

        if (removeRow != null)
        {
            Logic.Database.DeleteVacationEnhancementRuleDto(id);
            VacationEnhancementRuleList.Remove(removeRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Updates the listed rule in place and persists it. An unknown key still closes the editor and
    /// rebinds.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["Id"];

        // Obter a linha a atualizar
        var updateRow = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == id);

        if (updateRow != null)
        {
            updateRow.MaxAbsences = Convert.ToDecimal(e.NewValues["MaxAbsences"].ToString());
            updateRow.NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString());
            updateRow.IsActive = Convert.ToBoolean(e.NewValues["IsActive"].ToString());

            Logic.Database.UpdateVacationEnhancementRuleDto(updateRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;
        ASPxGridViewVacationsnhancementRule.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// All three fields are required, so IsActive must still hold a value even though new rows
    /// default it to true.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields(sender: (ASPxGridView)sender,
                       e: e,
                       fieldNames: new[] {
                "MaxAbsences",
                "NumberDaysToAdd",
                "IsActive"
                       },
                    message: "Campo obrigatório");
    }

    /// <summary>
    /// Same bulk flow as the reasons delete button, applied to VacationEnhancementRuleList with the
    /// same skip, logging and stop-on-exception behaviour.
    /// </summary>
    protected void ASPxButtonVacationsnhancementRule_Click(object sender, EventArgs e)
    {
        try
        {
            var keyFieldName = "Id";
            var deleteValues = ASPxGridViewVacationsnhancementRule.GetSelectedFieldValues(keyFieldName);
            if (deleteValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", string.Empty);
                return;
            }
            else
            {
                foreach (object value in deleteValues)
                {

                    var idToDelete = Guid.Parse(value.ToString());

                    // Remover os valores da base de dados
                    var removeRow = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == idToDelete);

                    if (removeRow != null)
                    {
                        Logic.Database.DeleteVacationEnhancementRuleDto(idToDelete);
                        VacationEnhancementRuleList.Remove(removeRow);
                    }

                }
                ShowAlertBox(Resx.SuccessfullyDeleted, "Success", string.Empty);
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// New rows start active, which also fills the IsActive field required by validation.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // Definir valores à criação da linha
        e.NewValues["IsActive"] = true;
    }
}
