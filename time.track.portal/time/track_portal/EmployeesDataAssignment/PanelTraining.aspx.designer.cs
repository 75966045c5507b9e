namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTraining
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDescripton;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxDescripton;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxEfficiency;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxPresence;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditTrainingDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberOfHours;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxNumberOfHours;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelArea;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxArea;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelInitiative;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxInitiative;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSchedule;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSchedule;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEntityName;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEntityName;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCertified;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCertified;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTheme;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxTheme;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEntity;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEntity;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelValueTraining;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxValueTraining;
    }
}
