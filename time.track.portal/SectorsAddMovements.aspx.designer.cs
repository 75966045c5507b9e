public partial class TaskManagement_SectorsAddMovements
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSector;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxTasks;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditExtraHours;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditBreakHours;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditDriveHours;
    protected global::DevExpress.Web.ASPxMemo ASPxMemoobservations;
    protected global::DevExpress.Web.ASPxButton ASPxButtonSave;
}
