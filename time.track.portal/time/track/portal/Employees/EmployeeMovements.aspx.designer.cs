
namespace time.track.portal.Employees
{
    public partial class Employees_EmployeeMovements
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ASPxButtonRecalc;
        protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel6;
        protected SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMonth;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox1;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected GenericExport btnExport;
        protected global::DevExpress.Web.ASPxButton ASPxButtonInvalid;
        protected global::DevExpress.Web.ASPxButton ASPxButtonValid;
        protected global::DevExpress.Web.ASPxButton ASPxButtonInvalidToEmployees;
        protected global::DevExpress.Web.ASPxButton ASPxButtonValidToEmployees;
    }
}
