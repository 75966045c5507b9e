namespace time.track.portal
{
    public partial class PanelAbsenceDetails
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
        protected global::SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelReason;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMotivo;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDateStart;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditStartHour;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDateEnd;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditEndHour;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDaysFollow;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDescription;
        protected global::DevExpress.Web.ASPxMemo ASPxMemoDescription;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxUploadControl UploadControl;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
