/*
 * Creates a qualification, stored as an AcademicDegreeDto. Page_Load checks the create permission
 * and sets the localized texts on every request. ButtonSave_Click checks the name, writes the
 * record to the database and, only when that write succeeds, appends it to the cached
 * AcademicDegrees table. ButtonBack_Click returns to the list without saving.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

/// <summary>A new qualification, opened by the Qualifications list's New.</summary>
public partial class AuxiliaryTables_QualificationsDetails : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxTextBox ASPxTextBoxDescription;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked against the create function id, because this page only ever adds a
        // record.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsCreate)) return;

        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Qualifications);
        SetActiveMenuItems("ParentAuxiliaryTables", "Qualifications");
        PageHeaderLabel.Text = Resx.Qualifications;
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxLabelDescription.Text = Resx.Description + ":";
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;

        // The audit is recorded only on the first GET, not on the save postback or on callbacks.
        if (!IsCallback && !IsPostBack)
            AddViewPageAudit("Qualifications", "");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // The "*" put on the name label marks the field this check requires, while the description
        // may be left empty.
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        // A null description is stored as an empty string.
        var degree = new AcademicDegreeDto { Name = ASPxTextBoxName.Text, Description = ASPxTextBoxDescription.Text ?? string.Empty };
        if (TimeTrackLogic.Logic.Database.AddAcademicDegreeDto(degree))
        {
            // The in-memory table is only updated after the database accepts the record, so the
            // two do not diverge when the save fails.
            TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees.Add(degree);
            ShowAlertBox(Resx.DataSavedSuccessfully, "Success", "Qualifications.aspx");
        }
        else
            ShowAlertBox(Resx.ErrorSavingToDatabase, "Error");
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/AuxiliaryTables/Qualifications.aspx");
    }
}
