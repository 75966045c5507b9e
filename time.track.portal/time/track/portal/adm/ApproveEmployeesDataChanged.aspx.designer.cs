namespace time.track.portal.adm
{
    public partial class ApproveEmployeesDataChanged
    {
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
