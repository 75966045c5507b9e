public partial class EmployeesDeviceSync
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton Button1;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel000;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDelete;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendPassword;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendCard;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendFingerPrint;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendFace;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendVisibleLight;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendBioPhoto;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendPalm;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::GenericExport btnExport;
}
