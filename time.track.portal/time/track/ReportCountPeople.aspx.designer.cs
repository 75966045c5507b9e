namespace time.track
{
    public partial class ReportCountPeople
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel Label28;
        protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStart;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStart;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEnd;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEnd;
        protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
