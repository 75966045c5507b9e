namespace TimeTrack
{
    public partial class TaskManagementSectorsValidationEdit
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowApproved;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowAll;
        protected global::DevExpress.Web.ASPxGridView gridExceptionList;
        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
    }
}
