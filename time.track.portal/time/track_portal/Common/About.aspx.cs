/*
 * Fills the about page with licence figures, the running assembly's version, the hardware ID, SMS
 * usage, and the brand-specific logo, module states and links. All of it is read from the static
 * TimeTrackLogic settings and the Database layer. Page_Load runs the base-page access check first
 * and stops if it fails; otherwise loadLanguageResources sets the values. That method is not gated
 * on IsPostBack, so the labels are rebuilt from current licence data on every request. The
 * TimeTrackLogic.AccessBrand flag picks one of two module containers, and ApplyModuleStatus marks
 * each module label in it active or inactive.
 */
using System;
using log4net;
using log4net.Config;

using time.track.logic;

using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using Core = time.track.logic.Core;
using SharedUtils = time.track.logic.SharedUtils;
using System.Security.Policy;
using System.Web.UI.WebControls.WebParts;
using time.track.logic.Dtos;
using System.Web;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Reflection;
using time.track.framework;

namespace time.track_portal.Common
{
    public partial class About : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // ValidateUserAccess comes from BasePageExtended; when it returns false the method
            // returns before any label, link or module state is set.
            if (!ValidateUserAccess())
                return;
            loadLanguageResources();
            
        }

        void loadLanguageResources()
        {
            // Licence limits are shown as plain numbers taken straight from fLicence, with no
            // formatting or localisation.
            ASPxLabelUsers.Text = TimeTrackLogic.fLicence.UsersLimit.ToString();            
            ASPxLabelLogins.Text = TimeTrackLogic.fLicence.NumberLoginsCloud.ToString();                   
            ASPxLabelTerminals.Text = TimeTrackLogic.fLicence.DevicesLimit.ToString();
            // Joins the licence's version text with the version of the executing assembly, giving
            // the licence text, then ": v", then the assembly's version number.
            ASPxLabelVersion.Text = TimeTrackLogic.fLicence.Version + ": v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();                   
            ASPxLabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright © " + TimeTrackLogic.TitleApplication + " ";
            ASPxLabelHardwareID.Text = Licence.GetHardwareID();

            // SMS DATA
            int numberSent = Database.GetAllAlertsSMSDto().Count + Database.GetAllManualSmsDto().Count;
            // Sent SMS is the count of alert SMS plus manual SMS records. The purchased quota is
            // NumberSMSCloud when UseCloud is set and NumberSms otherwise.
            int numberAcquired = TimeTrackLogic.UseCloud ? TimeTrackLogic.fLicence.NumberSMSCloud : TimeTrackLogic.fLicence.NumberSms;

            ASPxLabelSMSAcquired.Text = numberAcquired.ToString();
            ASPxLabelSMSSent.Text = numberSent.ToString();
            // Available is acquired minus sent; for example, 500 acquired and 120 sent shows 380.
            // Nothing clamps the result, so more sent than acquired shows a negative figure.
            ASPxLabelSMSAvailable.Text = (numberAcquired - numberSent).ToString();

            // Brand-specific logic
            if (TimeTrackLogic.AccessBrand)
            {
                // Only one of the two module containers is made visible. A control with Visible
                // set to false is not rendered, so the other brand's module list never reaches the
                // browser.
                aboutLogoImage.Src = "../Content/images/svg/about/access_track.svg";
                aboutLogoImage.Alt = "access.track logo";
                modules_container_time.Visible = false;
                modules_container_access.Visible = true;

                // Exclusive access modules (ATIVO/INATIVO)
                ApplyModuleStatus(this.FindControl("modulo_cloudservice_access"), TimeTrackLogic.fLicence.AccessCloud);
                // FindControl looks each label up by its ID string; when no control has that ID it
                // returns null, and ApplyModuleStatus then leaves that label untouched.
                ApplyModuleStatus(this.FindControl("modulo_visitantes"), TimeTrackLogic.fLicence.ModuleVisitors);
                ApplyModuleStatus(this.FindControl("modulo_desporto"), TimeTrackLogic.fLicence.ModuleSport);
                ApplyModuleStatus(this.FindControl("modulo_api_access"), TimeTrackLogic.fLicence.ModuleWS);
            }
            else
            {
                aboutLogoImage.Src = "../Content/images/svg/about/time_track.svg";
                aboutLogoImage.Alt = "time.track logo";
                modules_container_time.Visible = true;
                modules_container_access.Visible = false;

                // Exclusive time-track modules (ATIVO/INATIVO)
                ApplyModuleStatus(this.FindControl("modulo_teletrabalho"), TimeTrackLogic.fLicence.ModuleTelework);
                ApplyModuleStatus(this.FindControl("modulo_gestao_tarefas"), TimeTrackLogic.fLicence.ModuleTaskManagement);
                // AccessCloud drives the cloud-service label in both branches, but each branch
                // targets its own control ID.
                ApplyModuleStatus(this.FindControl("modulo_cloudservice"), TimeTrackLogic.fLicence.AccessCloud);
                ApplyModuleStatus(this.FindControl("module_automatic_scales"), TimeTrackLogic.fLicence.ModuleAutomaticScales);
                ApplyModuleStatus(this.FindControl("modulo_api"), TimeTrackLogic.fLicence.ModuleWS);
                ApplyModuleStatus(this.FindControl("modulo_dashboardbi"), TimeTrackLogic.fLicence.ModuleDashboardBI);
            }

            // Dynamic URLs
            appStoreUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.AppStoreAccessUrl : TimeTrackLogic.AppStoreUrl;
            // The store links and the solution site depend on the brand flag, while the company
            // and helpdesk links are the same for both brands.
            googlePlayUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.GooglePlayAccesssUrl : TimeTrackLogic.GooglePlayUrl;
            companyUrl.HRef = TimeTrackLogic.CompanySite;
            helpdeskUrl.HRef = TimeTrackLogic.HelpdeskSite;
            siteUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.SolutionSiteAccess : TimeTrackLogic.SolutionSite;           

            // Label text clean-up
            companyUrlText.InnerText = TimeTrackLogic.CompanySite.Replace("https://", "");
            helpdeskUrlText.InnerText = TimeTrackLogic.HelpdeskSite.Replace("https://", "");
            siteUrlText.InnerText = TimeTrackLogic.SolutionSite.Replace("https://", "");                    
            // The visible site text ends up with this brand-aware value, matching the siteUrl
            // anchor chosen above.
            siteUrlText.InnerText = TimeTrackLogic.AccessBrand ? TimeTrackLogic.SolutionSiteAccess.Replace("https://", "") : TimeTrackLogic.SolutionSite.Replace("https://", "");

            // The heading is FooterApplication plus a fixed " CloudService" suffix for both
            // brands.
            aboutTitleText.InnerText = TimeTrackLogic.FooterApplication + " CloudService";
            
        }
        /// <summary>
        /// Atualiza visualmente o estado (Ativo/Inativo) de um módulo na interface.
        /// </summary>
        /// <param name="statusElement">O controlo (ASPxLabel) que mostra o estado do módulo.</param>
        /// <param name="isActive">O estado do módulo: true para Ativo, false para Inativo.</param>
        private void ApplyModuleStatus(Control statusElement, bool isActive)
        {
            // A null control, or one that is not an ASPxLabel, is skipped without error, so a
            // module ID missing from the markup does not throw.
            if (statusElement != null)
            {
                if (statusElement is ASPxLabel statusLabel)
                {
                    if (isActive)
                    {
                        // The base class about_module_status is kept in both states and only the
                        // state class changes. The texts "ativo" and "inativo" are literals, not
                        // taken from the resource files.
                        statusLabel.CssClass = "about_module_status about_status_active";
                        statusLabel.Text = "ativo";
                    }
                    else
                    {
                        statusLabel.CssClass = "about_module_status about_status_inactive";
                        statusLabel.Text = "inativo";
                    }
                }
            }
        }
    }
}
