/*
 * Lists the academic degrees cached in TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees in a
 * DevExpress grid, with in-place insert, edit and delete and a button that deletes every selected
 * row. Each change goes to TimeTrackLogic.Logic.Database first and is then mirrored into the
 * cached list. The grid's own data operation is then cancelled and the grid is rebound from that
 * list. The row whose key equals Oids.idAcademicDegree is hidden when rows render and skipped by
 * the bulk delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class AuxiliaryTables_Qualifications : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    /// <summary>
    /// Returns early when ValidateUserAccess returns false, so nothing is bound. The audit entry,
    /// labels and delete-button check run only on the first GET. Binding runs on every request,
    /// callbacks included, because a DataSource set in code is not kept between requests and the
    /// grid needs it to process row edits.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualifications))
        {
            return;
        }

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Qualifications", "");
            loadLanguageResources();

            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsDelete))
            {
                ASPxButtonDelete.Visible = false;
            }
        }

        BindGridView();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Qualifications);
        SetActiveMenuItems("ParentAuxiliaryTables", "Qualifications");
        PageHeaderLabel.Text = Resx.Qualifications;
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsCreate);
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/AuxiliaryTables/QualificationsDetails.aspx");
    }

    /// <summary>
    /// Name is read without a null check and is the field listed as required in
    /// ASPxGridView1_RowValidating, while a null Description is stored as an empty string. The
    /// database call comes first, so if it throws, the cached list stays unchanged.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        AcademicDegreeDto newDegree = new AcademicDegreeDto
        {
            Name = e.NewValues["Name"].ToString(),
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString()
        };
        
        TimeTrackLogic.Logic.Database.AddAcademicDegreeDto(newDegree);
        TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.Add(newDegree);

        // The row is already saved, so Cancel stops the grid from applying the insert to its list
        // source. CancelEdit closes the edit form and the rebind shows the new row.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key must be a boxed Guid or the cast throws. An id not found in the cached list is
        // ignored without touching the database.
        Guid id = (Guid)e.Keys["IdAcademicDegree"];
        var item = TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == id);
        if (item != null)
        {
            TimeTrackLogic.Logic.Database.DeleteAcademicDegreeDto(id);
            TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.Remove(item);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdAcademicDegree"];
        var item = TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == id);
        // The cached item is edited in place, so the list already shows the new values before
        // UpdateAcademicDegreeDto runs.
        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            item.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();
            TimeTrackLogic.Logic.Database.UpdateAcademicDegreeDto(item);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }


    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields(((ASPxGridView)sender), e, new string[] { "Name" }, "Campo obrigatório");
    }

    /// <summary>
    /// Deletes all checked rows, one database call per id, keeping the cached list in step after
    /// each call.
    /// </summary>
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedIds = ASPxGridView1.GetSelectedFieldValues("IdAcademicDegree");
            if(selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach(var id in selectedIds)
            {
                Guid idToDelete = Guid.Parse(id.ToString());
                // This key is never deleted here, matching how ASPxGridView1_HtmlRowPrepared hides
                // its row.
                if (idToDelete == Oids.idAcademicDegree) continue; 

                var item = TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == idToDelete);
                if (item != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteAcademicDegreeDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.Remove(item);
                }
            }
            
            // Shown even if some ids were skipped or not found. An exception stops the loop,
            // leaves earlier deletions in place, is only logged and skips this alert and the
            // rebind.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Qualifications), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete Qualifications! ", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            // Keys are compared by parsing their text, so each key must format as a Guid. The
            // matching row is hidden both by CSS and by Visible.
            if (Guid.Parse(e.KeyValue.ToString()) == Oids.idAcademicDegree)
            {
                e.Row.Style["display"] = "none";
                e.Row.Visible = false;
            }
        }
    }
}
