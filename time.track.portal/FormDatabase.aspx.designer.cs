public partial class FormDatabase
{
    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxDatabase;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxServers;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxServer;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxLogin;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxPassword;

    protected global::DevExpress.Web.ASPxImage imageClient;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxDatabase;

    protected global::DevExpress.Web.ASPxButton ButtonOk;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonPT;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonEN;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonFR;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonES;

    protected global::System.Web.UI.WebControls.Label LabelCopyright;
}
