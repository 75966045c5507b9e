/*
 * Renders the telework dashboard header. It runs only after the licence check passes, and it
 * localizes the breadcrumb, menu and header on every request. On the first GET only, it records a
 * page-view audit and sets the dashboard date editor to the current time in the configured time
 * zone. It then writes the number of telework users online into divOnlineTelework.
 */
using log4net;


using System;
using System.Data;
using Shared = time.track.utils.Shared;
using Resources = time.track.resources.Resources;

namespace TimeTrack
{
    public partial class Common_DashTelework : BasePageExtended
    {
        #region Variàveis de tradução javascript
        /// <summary>
        /// These Portuguese defaults are client-side strings; loadLanguageResources replaces each
        /// of them with the localized resource on every request that passes the access check.
        /// </summary>
        protected string textMore = "Mais";
        protected string textNoData = "Sem dados";
        protected string textLoading = "A carregar";
        protected string textRelease = "Solte para atualizar";
        protected string textPull = "Puxe para atualizar";
        protected string textRefresh = "A atualizar";
        #endregion
        #region General
        protected void Page_Load(object sender, EventArgs e)
        {
            var userAccess = TimeTrackLogic?.fLicence?.ModuleTelework;

            // When the check fails the method returns before localization or any data load.
            if (!ValidateUserAccess(null, userAccess))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DashboardPreferences", "");

                try
                {
                    // ConvertTimeBySystemTimeZoneId throws when the configured id is not a known
                    // time zone; the catch then falls back to the server's local clock and logs
                    // the error.
                    ASPxDateEditDatedashboard.Date = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TimeTrackLogic.Logic.Parameters.ParametersDto.GmtTime);
                }
                catch (Exception ex)
                {
                    ASPxDateEditDatedashboard.Date = DateTime.Now;
                    Shared.Log.Error("", ex);
                }

                divOnlineTelework.InnerText = string.Format(Resources.Localization.Resx.TeleworkUsersOnline, TimeTrackLogic.Logic.DbMethods.GetTelewrokUsersOnline());
            }
        }
        private void loadLanguageResources()
        {
            // Load Breadcrumb
            UpdateBreadcrumbText(Resources.Localization.Resx.Telework, "Dashboard " + Resources.Localization.Resx.Telework);

            // Load Left menu
            SetActiveMenuItems("ParentTelework", "DashboardTelework");

            PageHeaderLabel.Text = "Dashboard " + Resources.Localization.Resx.Telework;

            textMore = Resources.Localization.Resx.More;
            textNoData = Resources.Localization.Resx.NoData;
            textLoading = Resources.Localization.Resx.Loading;
            textRelease = Resources.Localization.Resx.ReleaseToRefresh;
            textPull = Resources.Localization.Resx.PullToRefresh;
            textRefresh = Resources.Localization.Resx.Updating;
        }


        #endregion

        protected void ASPxDateEditDateDashTelework_DateChanged(object sender, EventArgs e)
        {

        }
    }
}
