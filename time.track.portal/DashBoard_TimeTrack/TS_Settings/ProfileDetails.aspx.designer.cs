namespace DashBoard_TimeTrack.TS_Settings
{
    public partial class ProfileDetails
    {
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelname;
        protected global::DevExpress.Web.ASPxTextBox TextBoxName;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDescription;
        protected global::DevExpress.Web.ASPxTextBox TextBoxDescription;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxOnlyIsData;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel9;
        protected global::DevExpress.Web.ASPxTreeView ASPxTreeView1;
        protected global::DevExpress.Web.ASPxButton ButtonAdd;
        protected global::DevExpress.Web.ASPxButton ASPxButtonBack;
    }
}
