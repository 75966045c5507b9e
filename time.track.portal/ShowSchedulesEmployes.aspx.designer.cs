public partial class ShowSchedulesEmployes
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelSchedule;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSchedules;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::GenericExport btnExport;
}
