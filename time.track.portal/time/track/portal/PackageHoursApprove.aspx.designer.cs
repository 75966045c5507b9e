namespace time.track.portal
{
    public partial class PackageHoursApprove
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ASPxButton2;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;

        protected SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowDeleted;

        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

        protected global::DevExpress.Web.GridViewCommandColumnCustomButton approveButton;

        protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;

        protected GenericExport btnExport;

        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;

        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
    }
}
