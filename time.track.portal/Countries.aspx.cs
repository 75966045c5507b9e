/*
 * Lists countries in a DevExpress grid and writes to the database, then to
 * TimeTrackLogic.Logic.AuxiliarTables.Countries. Changes come from inline insert, update and
 * delete, and from a bulk delete button for selected rows. The shared list is bound directly on
 * every request, so handlers only change it and rebind. The row whose id equals Oids.idCountry
 * stays in the list, but it is hidden when rows render and skipped by the bulk delete.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_Countries : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the request stops before the grid is bound.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountries))
            {
                return;
            }
            // Texts, audit and the delete button's visibility are set only on the first GET,
            // unlike the grid binding below.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Countries");
                loadLanguageResources();
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }
            BindGridView();            
        }
		catch (Exception ex)
		{
			Shared.Log.Error(ex.Message, ex);
		}
    }

    private void BindGridView()
    {
        // The live list itself is bound, not a copy, so any change to it shows after the next
        // DataBind.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Countries;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Countries);
        SetActiveMenuItems("ParentAuxiliaryTables", "Countries");

        PageHeaderLabel.Text = Resx.Countries;
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesCreate);
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var country = new CountryDto
        {
            Name = e.NewValues["Name"].ToString()
        };
        // The database is written before the in-memory list gets the new entry, so an exception
        // from AddCountryDto leaves the list unchanged.
        TimeTrackLogic.Logic.Database.AddCountryDto(country);
        TimeTrackLogic.Logic.AuxiliarTables.Countries.Add(country);

        // Cancel keeps the grid from inserting through its own data source; CancelEdit closes the
        // new-row editor before the rebind.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {

        Guid id = (Guid)e.Keys["IdCountry"];
        var country = TimeTrackLogic.Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == id);
        // An id not found in the list is ignored with no message; the handler still rebinds.
        if (country != null)
        {
            TimeTrackLogic.Logic.Database.DeleteCountryDto(id);
            TimeTrackLogic.Logic.AuxiliarTables.Countries.Remove(country);
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdCountry"];
        var country = TimeTrackLogic.Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == id);
        if (country != null)
        {
            country.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.Database.UpdateCountryDto(country);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Each selected row yields one IdCountry value as an object, which is parsed back to a
            // Guid through its string form.
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "IdCountry" });
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            foreach (var item in selectedValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());
                // The hidden country is never deleted, even if it reaches the selection.
                if (idToDelete == Oids.idCountry)
                {
                    continue;
                }
                var country = TimeTrackLogic.Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == idToDelete);
                if (country != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteCountryDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.Countries.Remove(country);
                }
            }

            // The success alert shows whenever the loop finishes, even if every selected id was
            // skipped or not found.
            ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Country), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            // An exception stops the loop; rows deleted before it stay deleted, and no alert or
            // rebind follows.
            Shared.Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Data rows whose key is Oids.idCountry are hidden both by style and by Visible false,
        // while the entry stays in the bound list.
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == Oids.idCountry)
        {
            e.Row.Style["display"] = "none";
            e.Row.Visible = false;
        }
    }
}
