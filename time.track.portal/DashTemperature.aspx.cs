/*
 * Shows a temperature dashboard after a licence-module access check, localizing the page on every
 * request. On the first request only, it restores the saved filter and writes today's normal and
 * elevated record counts into two divs. Changing the filter stores the new value and has the
 * browser run LoadDataUpdateCharts.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;

public partial class Common_DashTemperature : BasePageExtended
{
    /// <summary>
    /// Portuguese defaults that loadLanguageResources replaces with localized strings on every
    /// request; they are protected so the page markup can read them.
    /// </summary>
    protected string textMore = "Mais";
    protected string textNoData = "Sem dados";
    protected string textLoading = "A carregar";
    protected string textRelease = "Solte para atualizar";
    protected string textPull = "Puxe para atualizar";
    protected string textRefresh = "A atualizar";

    protected void Page_Load(object sender, EventArgs e)
    {
        bool? accessTemperatureModule = TimeTrackLogic?.fLicence?.ModuleTemperature;
        // A null logic or licence object passes a null module flag to ValidateUserAccess, and a
        // failed check ends the load before anything is localized.
        if (!ValidateUserAccess(module: accessTemperatureModule))
            return;

        // Runs on postbacks and callbacks too, before the first-load block, so labels keep their
        // localized text on every round trip.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DashboardPreferences", "");

            ASPxRadioButtonList.Value = radioButtonTemperatureFilterSelected.ToString();

            // Today runs from midnight to 23:59:59 (Date plus one day minus one second); filter 2
            // gives the normal count and filter 1 the elevated count below.
            divOnlineTemperatureNormal.InnerText = Resources.Localization.Resx.NormalTemperature + ": " + TimeTrackLogic.Logic.DbMethods.GetTemperatureRecord(2, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1)).Rows.Count;
            divOnlineTemperatureElevated.InnerText = Resources.Localization.Resx.ElevatedTemperature + ": " + TimeTrackLogic.Logic.DbMethods.GetTemperatureRecord(1, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1)).Rows.Count;
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Temperature, Resources.Localization.Resx.TemperatureDashboard);
        SetActiveMenuItems("ParentTemperature", "TemperatureDashboard");
        PageHeaderLabel.Text = Resources.Localization.Resx.TemperatureDashboard;
        textMore = Resources.Localization.Resx.More;
        textNoData = Resources.Localization.Resx.NoData;
        textLoading = Resources.Localization.Resx.Loading;
        textRelease = Resources.Localization.Resx.ReleaseToRefresh;
        textPull = Resources.Localization.Resx.PullToRefresh;
        textRefresh = Resources.Localization.Resx.Updating;

        ASPxLabel1.Text = Resources.Localization.Resx.Filter + ":";

        // Items are matched by value, not position: 0 is labelled all, 1 elevated and 2 normal.
        for (int i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (ASPxRadioButtonList.Items[i].Value.Equals("0"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.AllM;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("1"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.ElevatedTemperature;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("2"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.NormalTemperature;
            }
        }
    }

    protected void ASPxDateEditDateDashTemperature_DateChanged(object sender, EventArgs e)
    {
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        radioButtonTemperatureFilterSelected = Convert.ToInt32(ASPxRadioButtonList.Value);
        // Registered through the ScriptManager so the client call runs when the partial-postback
        // response arrives, after the new filter value is stored.
        ScriptManager.RegisterStartupScript(this, GetType(), "CallLoadDataUpdateCharts", "LoadDataUpdateCharts();", true);
    }
}
