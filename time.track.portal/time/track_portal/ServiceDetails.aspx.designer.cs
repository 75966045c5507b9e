namespace time.track_portal
{
    public partial class ServiceDetails
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonBack;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxType;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox1;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAtive;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditDuration;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel4;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditNumberDays;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRepeat;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel5;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysToRepeat;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRepeatX;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel9;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEdit1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel10;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEdit2;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxoneTimePerMonth;
        protected global::DevExpress.Web.ASPxLabel ASPxLabeldayOfMonth;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditdayOfMonth;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxOnlyFromLastExport;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllEmployees;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
        protected SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCompanyNumber;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCompanyNumber;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelFileName;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxFileName;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelApiUrl;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxApiUrl;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSqlInstance;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSqlInstance;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSqlDatabase;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSqlDatabase;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSqlLogin;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSqlLogin;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSqlPass;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSqlPass;
    }
}
