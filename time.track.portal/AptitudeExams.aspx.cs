/*
 * Maintains the aptitude exam auxiliary table through inline grid insert, edit and delete, plus a
 * bulk delete of the selected rows. On every request the grid is bound to the shared in-memory
 * AptitudeExams list on TimeTrackLogic.Logic.AuxiliarTables. Each change is written through the
 * Database layer first and then applied to that list, so both stay in step without a reload. Every
 * grid row event cancels the grid's own data operation and rebinds. Localized texts, the audit
 * entry and the delete button's visibility are set only on the first load.
 */
using DevExpress.Web;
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

public partial class AuxiliaryTables_AptitudeExams : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExams))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AptitudeExams");
                loadLanguageResources();

                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            // Binding runs on every request, postbacks and callbacks included, so the grid has its
            // rows before any row event is handled.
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
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.AptitudeExams);
        SetActiveMenuItems("ParentAuxiliaryTables", "AptitudeExams");

        PageHeaderLabel.Text = Resx.AptitudeExams;

        ConfigureGridResources(ASPxGridView1, editOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsUpdate, deleteOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsDelete,
            addOid: Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams;
        ASPxGridView1.DataBind();
    }
    #endregion

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // No id is set here, and the same instance is added to the list next, so the list entry
        // carries whatever AddAptitudeExamDto leaves on the object.
        var aptitudeExam = new AptitudeExamDto { Name = e.NewValues["Name"].ToString() };
        TimeTrackLogic.Logic.Database.AddAptitudeExamDto(aptitudeExam);
        TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.Add(aptitudeExam);

        // Cancelling stops the grid from inserting into its data source, CancelEdit closes the
        // edit form, and the rebind shows the row just added to the list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key is cast directly, so it must already be a Guid. An id not found in the in-memory
        // list is not sent to the database either.
        var idAptitudeExams = (Guid)e.Keys["IdAptitudeExams"];

        var aptitudeExams = TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idAptitudeExams);

        if (aptitudeExams != null)
        {
            TimeTrackLogic.Logic.Database.DeleteAptitudeExamDto(idAptitudeExams);
            TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.Remove(aptitudeExams);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var idAptitudeExams = (Guid)e.Keys["IdAptitudeExams"];

        var aptitudeExam = TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idAptitudeExams);

        if (aptitudeExam != null)
        {
            // The cached list entry is changed in place, so the grid shows the new name after the
            // rebind, and that same object is then saved.
            aptitudeExam.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.Database.UpdateAptitudeExamDto(aptitudeExam);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // A row with an empty Name is rejected with a fixed message text rather than a Resx
        // string.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var keyValues = ASPxGridView1.GetSelectedFieldValues("IdAptitudeExams");

            // Verificar se algo foi selecionado
            if (keyValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var key in keyValues)
            {
                // If a key fails to parse, control jumps to the catch. Exams deleted earlier in
                // the loop stay deleted, and neither the success message nor the rebind happens.
                var idToDelete = Guid.Parse(key.ToString());

                var aptitudeExams = TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idToDelete);

                if (aptitudeExams != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteAptitudeExamDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.AptitudeExams.Remove(aptitudeExams);
                }
            }

            // The success message appears whenever the loop finishes, even if no selected id
            // matched an entry in the list.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.AptitudeExams), "Success");

            BindGridView();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error delete! ", ex);
        }
    }
}
