public partial class TaskManagement_MachinesDetails
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelCode;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCode;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelCard;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCard;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelSerialNumber;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSerialNumber;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNameDevice;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxNameDevice;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelPrice;
    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditPrice;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxActive;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxCanWorkWithoutEmployee;
    protected global::DevExpress.Web.ASPxImage ASPxImagePhoto;
    protected global::DevExpress.Web.ASPxUploadControl UploadControl;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDeletePhoto;
}
