public partial class AssignScheduleToEmployeesGroupsVisitors
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartments;
    protected SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDevices;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelSchedule;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSchedule;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxWithoutEndDate;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxButton ButtonSaveAndSync;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
}
