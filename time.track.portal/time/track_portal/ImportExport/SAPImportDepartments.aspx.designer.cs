namespace time.track_portal.ImportExport
{
    public partial class SAPImportDepartments
    {
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::System.Web.UI.WebControls.FileUpload FileUploadDocument;

        protected global::DevExpress.Web.ASPxButton ButtonUploadDocument;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::DevExpress.Web.ASPxButton ButtonImport;

        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
