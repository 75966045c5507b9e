public partial class Common_DashTemperature
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

    protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOnlineTemperatureNormal;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOnlineTemperatureElevated;
}
