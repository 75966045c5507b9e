public partial class Schedules_ChangeWorkPlane
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::System.Web.UI.WebControls.Label Label12;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelOldSchedule;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxOldSchedule;
    protected global::DevExpress.Web.ASPxTextBox tbIdOldSchedule;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNewSchedule;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxNewSchedule;
}
