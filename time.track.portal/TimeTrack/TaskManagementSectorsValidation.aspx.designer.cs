namespace TimeTrack
{
    public partial class TaskManagementSectorsValidation
    {
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
