namespace time.track
{
    public partial class Schedules_SchedulesChangesBetweenEmployees
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee1;
        protected SelectionTree SelectionTree1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee2;
        protected SelectionTree SelectionTree2;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee1Schedule;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee1Schedule;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee1IdSchedule;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee2Schedule;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee2Schedule;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee2IdSchedule;
    }
}
