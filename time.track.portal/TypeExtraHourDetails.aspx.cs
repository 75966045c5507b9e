/*
 * Edits the overtime types, either the global set or a per-country set chosen in a country combo
 * box. The grid is bound to a session list that starts as a deep clone of the shared
 * AuxiliarTables.TypeExtraHours cache, so grid edits change only that copy until Save is clicked.
 * For the default country, Save writes changed rows to the database and copies them back into the
 * cache. For another country, Save inserts or updates by-country rows. Row inserts and deletes,
 * unlike edits, reach the database at once, and LoadInitData resets the page to the default
 * country.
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
using static time.track.utils.Shared;

public partial class TypeExtraHourDetails : BasePageExtended
{
    /// <summary>
    /// Holds the rows shown in the grid for the selected country; every handler changes this list
    /// and then rebinds from it.
    /// </summary>
    public List<TypeExtraHourDto> TypeExtraHourList
    {
        get { return GetSessionValue<List<TypeExtraHourDto>>("TypeExtraHourList"); }
        set { SetSessionValue("TypeExtraHourList", value); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {   
        try
        {
            if (!ValidateUserAccess())
                return;

            LoadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("OvertimesType");
                LoadInitData();
            }
            // The grid is rebound on every request, callbacks included, so it always shows the
            // current session list.
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TypeExtraHourList;
        ASPxGridView1.DataBind();
    }
    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.OvertimesType);
        SetActiveMenuItems("ParentSettings", "OvertimesType");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.OvertimesType;
        ASPxButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;

        ConfigureGridResources(ASPxGridView1);
    }

    private void LoadInitData()
    {
        ASPxComboBoxCountry.Items.Clear();
        ASPxComboBoxCountry.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Countries;
        ASPxComboBoxCountry.DataBind();
        // Oids.idCountry stands for the global set; the other handlers compare the combo value
        // with it to choose between global and by-country storage.
        ASPxComboBoxCountry.Value = Oids.idCountry;

        // The deep clone keeps grid edits out of the shared cache until Save compares and copies
        // them back.
        TypeExtraHourList = TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.DeepClone();
        BindGridView();

        // The global set has no per-country rows to delete, so the delete button starts disabled.
        ASPxButtonDelete.Enabled = false;
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid idTypeExtraHour = (Guid)e.Keys["IdTypeExtraHours"];

        // Only the session row changes here, and nothing reaches the database until
        // ASPxButtonSave_Click runs. The unboxing casts below need a non-null decimal Factor and
        // int NumberHours.
        var typeExtraHour = TypeExtraHourList.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHour);
        if (typeExtraHour != null)
        {
            typeExtraHour.Factor = (decimal)e.NewValues["Factor"];
            typeExtraHour.Code = e.NewValues["Code"].ToString();
            typeExtraHour.Description = e.NewValues["Description"].ToString();
            typeExtraHour.NumberHours = (int)e.NewValues["NumberHours"];
            typeExtraHour.IsByPeriod = SharedUtils.GetBool(e.NewValues["IsByPeriod"]);
            typeExtraHour.StartTime = SharedUtils.GetDateTime(e.NewValues["StartTime"]);
            typeExtraHour.EndTime = SharedUtils.GetDateTime(e.NewValues["EndTime"]);
            typeExtraHour.UpdatedAt = DateTime.Now;
        }

        ASPxGridView1.CancelEdit();
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        Guid idCountryValue = Guid.Parse(ASPxComboBoxCountry.Value.ToString());
        if (idCountryValue == Oids.idCountry)
        {
            foreach (var typeExtraHours in TypeExtraHourList)
            {
                // Each session row is matched by id against the cache, which still holds the last
                // saved values. Rows with no match in the cache are skipped.
                var typeExtraHoursFormDb = TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == typeExtraHours.IdTypeExtraHours);
                if (typeExtraHoursFormDb != null)
                {
                    // IsByPeriod is part of this comparison, so a change to that field alone is
                    // saved too.
                    if (typeExtraHoursFormDb.Code != typeExtraHours.Code ||
                        typeExtraHoursFormDb.IsByPeriod != typeExtraHours.IsByPeriod ||
                        typeExtraHoursFormDb.Factor != typeExtraHours.Factor ||
                        typeExtraHoursFormDb.NumberHours != typeExtraHours.NumberHours ||
                        typeExtraHoursFormDb.Description != typeExtraHours.Description ||
                        typeExtraHoursFormDb.StartTime != typeExtraHours.StartTime ||
                        typeExtraHoursFormDb.EndTime != typeExtraHours.EndTime
                        )
                    {
                        // The cache copy is updated field by field after the database write, so
                        // the next Save sees this row as unchanged. UpdatedAt is not among the
                        // copied fields.
                        TimeTrackLogic.Logic.Database.UpdateTypeExtraHourDto(typeExtraHours);
                        typeExtraHoursFormDb.Code = typeExtraHours.Code;
                        typeExtraHoursFormDb.Factor = typeExtraHours.Factor;
                        typeExtraHoursFormDb.NumberHours = typeExtraHours.NumberHours;
                        typeExtraHoursFormDb.Description = typeExtraHours.Description;
                        typeExtraHoursFormDb.StartTime = typeExtraHours.StartTime;
                        typeExtraHoursFormDb.EndTime = typeExtraHours.EndTime;
                        typeExtraHoursFormDb.IsByPeriod = typeExtraHours.IsByPeriod;
                    }
                }
            }
        }
        else
        {
            foreach (var typeExtraHours in TypeExtraHourList)
            {
                // A row without a by-country id has not been stored for this country yet, for
                // example when the list fell back to the global clone. Such a row gets a new id
                // and is inserted; otherwise the existing by-country row is updated.
                if (!typeExtraHours.IdTypeExtraHoursByCountry.HasValue)
                {
                    typeExtraHours.IdTypeExtraHoursByCountry = Guid.NewGuid();
                    TimeTrackLogic.Logic.Database.AddTypeExtraHourByCountryDto(DtoMapper.ToTypeExtraHourByCountryDto(typeExtraHours, idCountryValue));
                }
                else
                {
                    TimeTrackLogic.Logic.Database.UpdateTypeExtraHourByCountryDto(DtoMapper.ToTypeExtraHourByCountryDto(typeExtraHours, idCountryValue));
                }
            }
        }

        BindGridView();
        ShowAlertBox(time.track.resources.Resources.Localization.Resx.DataSavedSuccessfully, "Success");
    }

    protected void ASPxComboBoxCountry_ValueChanged(object sender, EventArgs e)
    {
        // The value is compared as a string here, while the other handlers parse it to a Guid.
        if (ASPxComboBoxCountry.Value.ToString() == Oids.idCountry.ToString())
        {
            TypeExtraHourList = TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.DeepClone();
            ASPxButtonDelete.Enabled = false;
        }
        else
        {
            List<TypeExtraHourByCountryDto> typeExtraHourByCountryListDto = TimeTrackLogic.Logic.Database.GetTypeExtraHourByCountryListDto(Guid.Parse(ASPxComboBoxCountry.Value.ToString()));
            // A country with no rows of its own shows a clone of the global set, so saving it
            // creates that country's rows. The delete button is enabled only when stored rows
            // exist.
            if (typeExtraHourByCountryListDto == null || typeExtraHourByCountryListDto.Count == 0)
            {
                TypeExtraHourList = TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.DeepClone();
            }
            else
            {
                TypeExtraHourList = DtoMapper.ToTypeExtraHourDtoList(typeExtraHourByCountryListDto);
                ASPxButtonDelete.Enabled = true;
            }
        }
        BindGridView();
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        Guid idCountry = SharedUtils.GetGuid(ASPxComboBoxCountry.Value);
        // Removes all by-country rows of the selected country in one call. On success,
        // LoadInitData switches the page back to the default country and the global list.
        bool result = Database.DeleteTypeExtraHourByCountry(idCountry);
        if (result)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.DataSuccessfullyDeleted, "Success");
            LoadInitData();
        }
        else
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorToDeletData, "Error");
        }
    }

    /// <summary>
    /// Deleting removes the row from the database, the session list and the shared cache at once,
    /// with no Save needed. For another country only its own row goes; the global type stays.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid idTypeExtraHour = (Guid)e.Keys["IdTypeExtraHours"];
        var typeExtraHour = TypeExtraHourList.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHour);
        if (typeExtraHour != null)
        {
            if (Guid.Parse(ASPxComboBoxCountry.Value.ToString()) == Oids.idCountry)
            {
                TimeTrackLogic.Logic.Database.DeleteTypeExtraHourDto(idTypeExtraHour);
                TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.RemoveAll(x => x.IdTypeExtraHours == idTypeExtraHour);
            }
            else if (typeExtraHour.IdTypeExtraHoursByCountry.HasValue)
            {
                TimeTrackLogic.Logic.Database.DeleteTypeExtraHourByCountryDto(typeExtraHour.IdTypeExtraHoursByCountry.Value);
            }
            // The row leaves the session list in both branches, even for another country when it
            // had no stored by-country id.
            TypeExtraHourList.Remove(typeExtraHour);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Description and Factor must be filled before RowUpdating or RowInserting reads them.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Description", "Factor" });
    }
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // For the default country, the new type goes to the database, to the session list as a
        // deep clone and to the shared cache, so the two lists never share an instance.
        if (Guid.Parse(ASPxComboBoxCountry.Value.ToString()) == Oids.idCountry)
        {
            var typeExtraHour = new TypeExtraHourDto();
            if (typeExtraHour != null)
            {
                typeExtraHour.Factor = (decimal)e.NewValues["Factor"];
                typeExtraHour.Code = e.NewValues["Code"].ToString();
                typeExtraHour.Description = e.NewValues["Description"].ToString();
                typeExtraHour.NumberHours = (int)e.NewValues["NumberHours"];
                typeExtraHour.IsByPeriod = SharedUtils.GetBool(e.NewValues["IsByPeriod"]);
                typeExtraHour.StartTime = SharedUtils.GetDateTime(e.NewValues["StartTime"]);
                typeExtraHour.EndTime = SharedUtils.GetDateTime(e.NewValues["EndTime"]);
                typeExtraHour.UpdatedAt = DateTime.Now;

                Database.AddTypeExtraHourDto(typeExtraHour);
                TypeExtraHourList.Add(SharedUtils.DeepClone(typeExtraHour));
                AuxiliarTables.TypeExtraHours.Add(typeExtraHour);
            }
        }
        else
        {
            var typeExtraHourByCountry = new TypeExtraHourByCountryDto();
            if (typeExtraHourByCountry != null)
            {
                typeExtraHourByCountry.Factor = (decimal)e.NewValues["Factor"];
                typeExtraHourByCountry.Code = e.NewValues["Code"].ToString();
                typeExtraHourByCountry.Description = e.NewValues["Description"].ToString();
                typeExtraHourByCountry.NumberHours = (int)e.NewValues["NumberHours"];
                typeExtraHourByCountry.IsByPeriod = SharedUtils.GetBool(e.NewValues["IsByPeriod"]);
                typeExtraHourByCountry.StartTime = SharedUtils.GetDateTime(e.NewValues["StartTime"]);
                typeExtraHourByCountry.EndTime = SharedUtils.GetDateTime(e.NewValues["EndTime"]);
                typeExtraHourByCountry.UpdatedAt = DateTime.Now;
                // A by-country row gets its own new IdTypeExtraHours. After adding it,
                // LoadInitData resets the page to the default country, so the new row shows only
                // after that country is chosen again.
                typeExtraHourByCountry.IdCountry = Guid.Parse(ASPxComboBoxCountry.Value.ToString());
                typeExtraHourByCountry.IdTypeExtraHours = Guid.NewGuid();

                Database.AddTypeExtraHourByCountryDto(typeExtraHourByCountry);
                LoadInitData();
            }
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New rows start as by-period with zero hours and zero factor. CellEditorInitialize keeps
        // Description, StartTime and EndTime editable for them and NumberHours read-only.
        e.NewValues["IsByPeriod"] = true;
        e.NewValues["StartTime"] = SharedUtils.GetMinimunDate();
        e.NewValues["EndTime"] = (SharedUtils.GetMinimunDateEndDay()).AddSeconds(-59);
        e.NewValues["NumberHours"] = 0;
        e.NewValues["Factor"] = 0.00M;
    }
    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        if (e.ButtonID == "deleteButton")
        {
            // GetRowValues with one field name returns that field's value, so rows whose
            // IsByPeriod is false lose the custom delete button.
            if (!Convert.ToBoolean(((ASPxGridView)sender).GetRowValues(e.VisibleIndex, new string[] { "IsByPeriod" })))
            {
                e.Visible = DevExpress.Utils.DefaultBoolean.False;
            }
        }
    }
    protected void ASPxGridView1_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridViewEditorEventArgs e)
    {
        var grid = (ASPxGridView)sender;
        if (e.Column.FieldName == "Description" ||
            e.Column.FieldName == "StartTime" ||
            e.Column.FieldName == "EndTime")
        {
            // New rows skip the IsByPeriod lookup and are always editable in these three columns.
            if (grid.IsNewRowEditing)
            {
                e.Editor.ReadOnly = false;
                return;
            }

            // For existing rows these columns follow IsByPeriod: true unlocks them, false makes
            // them read-only.
            var isByPeriod = Convert.ToBoolean(grid.GetRowValues(e.VisibleIndex, new string[] { "IsByPeriod" }));
            if (isByPeriod)
            {
                e.Editor.ReadOnly = false;
            }
            else
            {
                e.Editor.ReadOnly = true;
            }
        }
        else if (e.Column.FieldName == "NumberHours")
        {
            // NumberHours is read-only for new rows. For existing rows it is editable only on the
            // two types Oids.idTypeExtraHoursUntilLimit and Oids.idTypeExtraHoursAfterLimit.
            if (grid.IsNewRowEditing)
            {
                e.Editor.ReadOnly = true;
            }
            else
            {
                Guid idTypeExtraHour = (Guid)grid.GetRowValues(e.VisibleIndex, new string[] { "IdTypeExtraHours" });

                bool isEditable = idTypeExtraHour == Oids.idTypeExtraHoursUntilLimit ||
                                  idTypeExtraHour == Oids.idTypeExtraHoursAfterLimit;

                e.Editor.ReadOnly = !isEditable;
            }
        }
    }
}
