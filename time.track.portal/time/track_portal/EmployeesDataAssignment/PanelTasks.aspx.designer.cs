namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTasks
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllTasks;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTasks;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditTasks;
    }
}
