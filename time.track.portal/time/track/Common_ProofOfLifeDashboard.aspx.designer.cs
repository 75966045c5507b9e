namespace time.track
{
    public partial class Common_ProofOfLifeDashboard
    {
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelFilter;

        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSideBar;
    }
}
