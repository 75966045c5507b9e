/*
 * Backs a page that lists movement reasons in a DevExpress grid and lets users add, rename and
 * delete them. Each request checks access, sets the localized page text and rebinds the grid to
 * the shared AuxiliarTables.MovimentReasons list. Each edit handler changes both the Database
 * store and that in-memory list, cancels the grid's own data operation and rebinds, so the page
 * itself keeps the two in step. A separate button deletes all selected rows in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;

using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using time.track.logic.Dtos;

public partial class AuxiliaryTables_MovimentsReasons : BasePageExtended
{
    /// <summary>
    /// ValidateUserAccess gets no function id here, and a false result ends the load before any
    /// text or data is set. Exceptions are logged and not rethrown.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReasonsOfMovements", "");
            }

            // Binding runs on every request, callbacks included, so the grid has its data source
            // when its editing callbacks arrive.
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.ReasonsOfMovements);
        SetActiveMenuItems("ParentAuxiliaryTables", "MovimentsReasons");

        this.PageHeaderLabel.Text = Resx.ReasonsOfMovements;
        ConfigureGridResources(this.ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.MovimentReasons;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newEntry = new MovimentReasonDto()
        {
            Name = e.NewValues["Name"].ToString()
        };

        // The store is written before the list, so if the Database call throws, the list does not
        // get the new entry.
        Database.AddMovimentReasonDto(newEntry);
        AuxiliarTables.MovimentReasons.Add(newEntry);

        // Cancelling stops the grid from inserting into its data source, because the entry was
        // already added by hand. CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id            = (Guid)e.Keys["IdMovimentsReasons"];
        // An id that is not in the list deletes nothing, but the event is still cancelled and the
        // grid rebound.
        var toberemoved    = AuxiliarTables.MovimentReasons.FirstOrDefault(x => x.IdMovimentsReasons == id);
        if (toberemoved != null)
        {
            Database.DeleteMovimentReasonDto(id);
            AuxiliarTables.MovimentReasons.Remove(toberemoved);
        }

        e.Cancel = true;
        BindGridView();
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdMovimentsReasons"];
        var tobeupdated     = AuxiliarTables.MovimentReasons.FirstOrDefault(x => id == x.IdMovimentsReasons);
        if (tobeupdated != null)
        {
            // tobeupdated is the instance held in the shared list, so setting Name changes the
            // list entry before the store is updated.
            tobeupdated.Name = e.NewValues["Name"].ToString();
            Database.UpdateMovimentReasonDto(tobeupdated);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { nameof(MovimentReasonDto.Name) ,  }, "Campo obrigatório");
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Ids no longer in the list are skipped. The success alert follows the loop whether or
            // not anything matched. An exception stops the loop with earlier deletions already
            // done and only a log entry.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdMovimentsReasons");

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete);
                return;
            }

            foreach (var selectedValue in selectedIds)
            {
                Guid idToDelete = Guid.Parse(selectedValue.ToString());
                var toberemoved = AuxiliarTables.MovimentReasons.FirstOrDefault(x => x.IdMovimentsReasons == idToDelete);

                if (toberemoved != null)
                {
                    Database.DeleteMovimentReasonDto(idToDelete);
                    AuxiliarTables.MovimentReasons.Remove(toberemoved);
                }
            }
            
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.ReasonsOfMovements), "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
}
