namespace time.track_portal.Common
{
    public partial class About
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlImage aboutLogoImage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aboutTitleText;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelUsers;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelLogins;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTerminals;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSMSAcquired;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSMSSent;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSMSAvailable;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl modules_container_time;
        protected global::DevExpress.Web.ASPxLabel modulo_cloudservice;
        protected global::DevExpress.Web.ASPxLabel module_automatic_scales;
        protected global::DevExpress.Web.ASPxLabel modulo_dashboardbi;
        protected global::DevExpress.Web.ASPxLabel modulo_teletrabalho;
        protected global::DevExpress.Web.ASPxLabel modulo_gestao_tarefas;
        protected global::DevExpress.Web.ASPxLabel modulo_api;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl modules_container_access;
        protected global::DevExpress.Web.ASPxLabel modulo_cloudservice_access;
        protected global::DevExpress.Web.ASPxLabel modulo_visitantes;
        protected global::DevExpress.Web.ASPxLabel modulo_desporto;
        protected global::DevExpress.Web.ASPxLabel modulo_contagem_pessoas;
        protected global::DevExpress.Web.ASPxLabel modulo_api_access;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor companyUrl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl companyUrlText;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor siteUrl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl siteUrlText;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor helpdeskUrl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl helpdeskUrlText;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelVersion;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHardwareID;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCopyright;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor appStoreUrl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor googlePlayUrl;
    }
}
