namespace time.track_portal.Common
{
    public partial class Common_DashboardAccess
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl newsDiv;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    }
}
