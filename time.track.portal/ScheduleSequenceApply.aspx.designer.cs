public partial class ScheduleSequenceApply
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxButton ASPxButtonClear;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelScheduleSequence;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxScheduleSequence;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNumber;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxNumber;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysToUse;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSequence;
    protected global::System.Web.UI.WebControls.Label LabelSeparatorScale;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelScale;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelErroNome;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxScale;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected global::System.Web.UI.WebControls.Label LabelSeparatorScheduleSequence;
    protected global::DevExpress.Web.ASPxGridView ASPxGridViewSequentialScales;
}
