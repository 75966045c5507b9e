namespace DashBoard_TimeTrack.TS_Settings
{
    public partial class ProfileList
    {
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonNew;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
