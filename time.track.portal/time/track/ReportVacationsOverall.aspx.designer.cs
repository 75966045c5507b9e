namespace time.track
{
    public partial class ReportVacationsOverall
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel6;
        protected SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxPeriod;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel4;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelPeriodOption;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxPeriodOption;
        protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
