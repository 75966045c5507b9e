public partial class TaskManagement_TaskManagementList
{
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonNew;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisable;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
}
