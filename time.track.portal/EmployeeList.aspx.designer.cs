public partial class EmployeeList
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartment;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisable;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton processOnServerCustomButtonEnable;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton processOnServerCustomButtonDisable;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton editButton;
    protected global::GenericExport btnExport;
}
