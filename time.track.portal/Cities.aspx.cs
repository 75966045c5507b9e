/*
 * Maintains the city auxiliary table in the same way as the other auxiliary pages. On every
 * request the grid binds to the shared in-memory Cities list. Inline inserts, edits and deletes go
 * to the Database layer and then to that list, and the grid's own data operation is cancelled. One
 * city, identified by Oids.idCity, is hidden from the grid and skipped by the bulk delete.
 * Localized texts are applied on every request, while the audit entry and the delete button's
 * visibility are set only on the first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.framework;
using Shared = time.track.utils.Shared;
using DevExpress.Web;

public partial class AuxiliaryTables_Cities : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCities))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Cities");
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            // Binding runs on every request so grid callbacks have rows to act on.
            BindGridView();
        }
        catch (Exception ex)
        {
            Shared.Log.Error(ex.Message, ex);
        }
    }

    #region FUNCS
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Cities);
        SetActiveMenuItems("ParentAuxiliaryTables", "Cities");

        PageHeaderLabel.Text = Resx.Cities;

        ConfigureGridResources(ASPxGridView1, editOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesUpdate, deleteOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete,
            addOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities;
        ASPxGridView1.DataBind();
    }
    #endregion

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // The same instance goes to the database and to the list, so any id the database call sets
        // on it is the key the grid sees.
        var city = new CityDto { Name = e.NewValues["Name"].ToString() };
        TimeTrackLogic.Logic.Database.AddCityDto(city);
        TimeTrackLogic.Logic.AuxiliarTables.Cities.Add(city);

        // e.Cancel stops the grid from writing to its own source, and CancelEdit closes the edit
        // form before the rebind.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key must already be a Guid. An id missing from the cached list is not sent to the
        // database.
        var idCity = (Guid)e.Keys["IdCity"];

        var city = TimeTrackLogic.Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idCity);

        if (city != null)
        {
            TimeTrackLogic.Logic.Database.DeleteCityDto(idCity);
            TimeTrackLogic.Logic.AuxiliarTables.Cities.Remove(city);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var idCity = (Guid)e.Keys["IdCity"];

        var city = TimeTrackLogic.Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idCity);

        if (city != null)
        {
            // The cached entry is updated in place and then that same object is saved.
            city.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.Database.UpdateCityDto(city);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var keyValues = ASPxGridView1.GetSelectedFieldValues("IdCity");

            // Verificar se algo foi selecionado
            if (keyValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var key in keyValues)
            {
                // A key that fails to parse ends the loop in the catch. Cities removed before it
                // stay removed, and no message or rebind follows.
                var idToDelete = Guid.Parse(key.ToString());

                // This city is never deleted here. If it is selected along with others, only the
                // others are removed and the success message still shows.
                if (idToDelete == Oids.idCity)
                    continue;

                var city = TimeTrackLogic.Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idToDelete);

                if (city != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteCityDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.Cities.Remove(city);
                }
            }

            // The message names CityOfWork rather than Cities, and it appears even when every
            // selected id was skipped or not found.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success");

            BindGridView();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error delete city! ", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // This runs only for data rows, so header, footer and other row types have no key to
        // parse.
        if (e.RowType == GridViewRowType.Data)
        {
            var id = Guid.Parse(e.KeyValue.ToString());

            if (id == Oids.idCity)
            {
                // Setting Visible to false keeps the row out of the rendered output, and the
                // display style hides it as well.
                e.Row.Style["display"] = "none";
                e.Row.Visible = false;
            }
        }
    }
}
