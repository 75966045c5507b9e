namespace TimeTrack
{
    public partial class Common_DashTelework
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditDatedashboard;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOnlineTelework;
    }
}
