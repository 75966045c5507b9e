namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelMaritalStatus
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaritalStatus;

        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonListMaritalStatus;

        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
