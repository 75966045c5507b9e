namespace time.track_portal.ImportExport
{
    public partial class IntegrationExcel
    {
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAddEmployee;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxUpdateEmployees;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
