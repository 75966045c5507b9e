namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAiSchedule
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxButton ButtonSave;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMinConsecutiveWorkDays;

        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinConsecutiveWorkDays;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaxConsecutiveWorkDays;

        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxConsecutiveWorkDays;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaxConsecutiveOffDays;

        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxConsecutiveOffDays;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysOfWeek;

        protected global::DevExpress.Web.ASPxListBox ASPxListBoxDaysOfWeek;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelSchedule;

        protected global::DevExpress.Web.ASPxListBox ASPxListBoxSchedule;
    }
}
