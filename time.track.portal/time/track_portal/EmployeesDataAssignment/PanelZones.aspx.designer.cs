namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelZones
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllZones;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelZones;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditZones;
    }
}
