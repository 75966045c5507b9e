public partial class TypeExtraHourDetails
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxCountry;
    protected global::DevExpress.Web.ASPxButton ASPxButtonSave;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDelete;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
}
