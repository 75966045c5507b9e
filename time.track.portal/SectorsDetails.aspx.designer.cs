public partial class TaskManagement_SectorsDetails
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelCode;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCode;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNumber;
    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditNumber;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxActive;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxLastSector;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMachines;
    protected global::DevExpress.Web.ASPxCheckBoxList ASPxCheckBoxListMachines;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelSectorsDependent;
    protected global::DevExpress.Web.ASPxCheckBoxList ASPxCheckBoxSectorsDependent;
}
