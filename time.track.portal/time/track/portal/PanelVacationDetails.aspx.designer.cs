namespace time.track.portal
{
    public partial class PanelVacationDetails
    {
        protected global::SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelType;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxType;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDateStart;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDateEnd;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelObservations;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxObservations;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
