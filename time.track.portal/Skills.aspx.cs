/*
 * Lists the skills cached in TimeTrackLogic.Logic.AuxiliarTables.Skills in a DevExpress grid, with
 * in-place insert, edit and delete and a button that deletes every selected row. Each handler
 * writes to TimeTrackLogic.Logic.Database before changing the cached list, cancels the grid's own
 * data operation and rebinds from the list. Page_Load and the bulk delete catch exceptions and
 * only log them; the grid row handlers do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class AuxiliaryTables_Skills : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    /// <summary>
    /// When ValidateUserAccess returns false nothing is bound. The grid is bound on every request
    /// because its code-set DataSource is not kept between requests. Any exception here is logged
    /// and the page still renders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkills))
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Competencies", "");
                loadLanguageResources();

                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Competencies);
        SetActiveMenuItems("ParentAuxiliaryTables", "Competencies");
        PageHeaderLabel.Text = Resx.Competencies;
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsUpdate, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsDelete, Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Skills;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Only Name is set, and it is read without a null check. The database insert precedes the
    /// cache add, so a failing insert leaves the list unchanged.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        SkillDto newSkill = new SkillDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        TimeTrackLogic.Logic.Database.AddSkillDto(newSkill);
        TimeTrackLogic.Logic.AuxiliarTables.Skills.Add(newSkill);

        // Cancel keeps the grid from applying the insert itself, since the handler already stored
        // it. CancelEdit closes the form and the rebind shows the added skill.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key must be a boxed Guid or the cast throws. An unknown id is ignored and the
        // database is not called.
        Guid id = (Guid)e.Keys["IdSkill"];
        var item = TimeTrackLogic.Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == id);
        if (item != null)
        {
            TimeTrackLogic.Logic.Database.DeleteSkillDto(id);
            TimeTrackLogic.Logic.AuxiliarTables.Skills.Remove(item);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdSkill"];
        // The cached item is changed before UpdateSkillDto runs, so if that call throws, the list
        // already holds the new name.
        var item = TimeTrackLogic.Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == id);
        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.Database.UpdateSkillDto(item);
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
    /// Deletes every checked skill, one database call per id, removing each from the cached list
    /// after its call succeeds.
    /// </summary>
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedIds = ASPxGridView1.GetSelectedFieldValues("IdSkill");
            if(selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach(var id in selectedIds)
            {
                // Every selected id is eligible here; no key is exempt.
                Guid idToDelete = Guid.Parse(id.ToString());
                var item = TimeTrackLogic.Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == idToDelete);
                if (item != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteSkillDto(idToDelete);
                    TimeTrackLogic.Logic.AuxiliarTables.Skills.Remove(item);
                }
            }
            
            // Shown even when some ids were not found in the list. An exception ends the loop with
            // earlier deletions kept, is only logged, and no alert or rebind follows.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Competencies), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            Log.Error("Error delete! ", ex);
        }
    }
}
