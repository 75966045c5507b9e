public partial class TaskManagement_SectorsMovements
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSector;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowMovementsDone;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowTasksDone;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
}
