/*
 * Serves an editable grid of break types bound to the shared list Logic.AuxiliarTables.BreakTypes.
 * Each request checks read access, applies localized texts and grid settings, and rebinds the grid
 * from that list. Row inserts, updates and deletes, and the bulk delete button, write to the
 * database and then apply the same change to the shared list. They then cancel the grid's built-in
 * data operation and rebind. Four fixed break type ids are skipped by both delete paths, and the
 * row for Oids.idBreakType is also hidden from view.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class BreakTypeList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without read permission the rest of the load, binding included, is skipped on this
            // request.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsBreakTypeRead))
                return;

            loadLanguageResources();

            // The audit entry and the delete-button check happen only on the initial request, not
            // on postbacks or callbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("BreakTypes", "");
                if (!Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsBreakTypeDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            // Binding on every request, callbacks included, gives the grid its data source before
            // the row event handlers run.
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.BreakTypes);
        SetActiveMenuItems("ParentSettings", "BreakTypes");

        PageHeaderLabel.Text = Resx.BreakTypes;

        ConfigureGridResources(
           ASPxGridView1,
           Oids.idFunctionstimetrackPortalConfigurationsBreakTypeUpdate,
           Oids.idFunctionstimetrackPortalConfigurationsBreakTypeDelete,
           Oids.idFunctionstimetrackPortalConfigurationsBreakTypeCreate
        );
    }

    private void BindGridView()
    {
        // The grid binds straight to the shared list, so the handlers below must keep that list in
        // step with the database themselves.
        ASPxGridView1.DataSource = Logic.AuxiliarTables.BreakTypes;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Name is read without a null check, while a null Description becomes an empty string. The row
    /// is written to the database before it is added to the shared list. Setting e.Cancel stops the
    /// grid from inserting into its data source itself.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Obter os valores da nova linha
        var newRow = new BreakTypeDto 
        {
            Name = e.NewValues["Name"].ToString(),
            Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty,

            DefaultDuration = SharedUtils.GetDateTime(e.NewValues["DefaultDuration"], false)
        };

        // Adicionar os novos valores na base de dados
        Logic.Database.AddBreakTypeDto(newRow);

        // Adicionar os novos valores ao DataSource
        Logic.AuxiliarTables.BreakTypes.Add(newRow);

        // Remover valores novos do bind
        e.Cancel = true;
        // The cancelled insert leaves the edit form open unless it is closed here.
        ASPxGridView1.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Deletes only when the key is in the shared list and is none of the four protected ids. In
    /// every case the grid's own delete is cancelled and the grid rebound, so a protected row stays
    /// in place.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["IdBreakType"];

        // Remover os valores da base de dados
        var removeRow = Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == id);

        if (removeRow != null && id != Oids.idBreakType && id != Oids.idBreakTypeDinner && id != Oids.idBreakTypeLunch && id != Oids.idBreakTypeSnack)
        {
            Logic.Database.DeleteBreakTypeDto(id);
            Logic.AuxiliarTables.BreakTypes.Remove(removeRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Changes the matching DTO in the shared list in place and then persists it. An unknown key
    /// changes nothing but still closes the editor and rebinds.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Obter a chave da linha
        Guid id = (Guid)e.Keys["IdBreakType"];

        // Obter a linha a atualizar
        var updateRow = Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == id);

        if (updateRow != null)
        {
            updateRow.Name = e.NewValues["Name"].ToString();
            updateRow.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;
            updateRow.DefaultDuration = SharedUtils.GetDateTime(e.NewValues["DefaultDuration"], false);

            Logic.Database.UpdateBreakTypeDto(updateRow);
        }

        // Remover valores novos do bind
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        // Atualizar os dados do gridview
        BindGridView();
    }

    /// <summary>
    /// Name and DefaultDuration must both be filled before the insert or update handlers run.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields(grid: (ASPxGridView)sender,
                       e: e,
                       fieldNames: new[] {
                          "Name",
                          "DefaultDuration"
                       },
                    requiredMessage: "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var keyFieldName = "IdBreakType";
            var deleteValues = ASPxGridView1.GetSelectedFieldValues(keyFieldName);

            if (deleteValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", string.Empty);
                return;
            }

            foreach (object value in deleteValues)
            {
                var idToDelete = Guid.Parse(value.ToString());
                // Protected ids are skipped silently, so the success message below still appears
                // when every selected row was protected.
                if (idToDelete == Oids.idBreakType || idToDelete == Oids.idBreakTypeDinner || idToDelete == Oids.idBreakTypeLunch || idToDelete == Oids.idBreakTypeSnack)
                    continue;

                var removeRow = Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == idToDelete);

                // Keys not found in the shared list are never sent to the database.
                if (removeRow != null)
                {
                    Logic.Database.DeleteBreakTypeDto(idToDelete);
                    Logic.AuxiliarTables.BreakTypes.Remove(removeRow);
                }
            }

            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.BreakTypes), "Success", string.Empty);
            BindGridView();
        }
        catch (Exception ex)
        {
            // An exception stops the loop, so rows already processed stay deleted and no success
            // message or rebind follows.
            Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        // Only the Oids.idBreakType row is hidden; the other protected ids stay visible. The key
        // is parsed from its string form and then hidden both by CSS and by the server Visible
        // flag.
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == Oids.idBreakType)
        {
            e.Row.Style["display"] = "none";
            e.Row.Visible = false;
        }
    }

}
