/*
 * Sets up the proof-of-life dashboard page. After an access and licence check, it fills the
 * breadcrumb, the menu, the labels and a set of protected text fields from localized resources,
 * and on first load it presets a date range around the current moment. The protected title and
 * text fields start with Portuguese defaults, and loadLanguageResources overwrites them on every
 * request that passes the check. Two static page methods can be called from client script. Each
 * builds a throwaway page instance and passes an id to UpdateDocumentoRead, which marks a document
 * as downloaded or as read.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using DevExpress.XtraReports.Web;

namespace time.track
{
    public partial class Common_ProofOfLifeDashboard : BasePageExtended
    {
        /// <summary>
        /// Titles for the four dashboard panels; loadLanguageResources replaces each with an
        /// upper-cased localized string.
        /// </summary>
        protected string titleProofOfLifeList = "NOTÍCIAS";
        protected string titleProofOfLifePie = "NOTÍCIAS";
        protected string titleProofOfLifeLine = "NOTÍCIAS";
        protected string titleProofOfLifeBar = "NOTÍCIAS";

        protected string textMore = "Mais";
        protected string textNoData = "Sem dados";
        protected string textLoading = "A carregar";
        protected string textRelease = "Solte para atualizar";
        protected string textPull = "Puxe para atualizar";
        protected string textRefresh = "A atualizar";

        /// <summary>
        /// These field labels all start with the same placeholder text; loadLanguageResources gives
        /// each its own localized name followed by ": ".
        /// </summary>
        protected string textNumber = "A atualizar";
        protected string textName = "A atualizar";
        protected string textDepartment = "A atualizar";
        protected string textDateProofOfLife = "A atualizar";
        protected string textDateNextProofOfLife = "A atualizar";
        protected string textNotes = "A atualizar";
        protected string textStatus = "A atualizar";
        protected string textPendent = "A atualizar";
        protected string textSuspended = "A atualizar";
        protected string textSuccess = "A atualizar";


        protected void Page_Load(object sender, EventArgs e)
        {
            // When the access check or the proof-of-life licence check fails, the page stops here,
            // so no resources are loaded and no dates are set.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesProofOfLifeDashboard, TimeTrackLogic.fLicence.ModuleProofOfLife))
                return;

            // Runs on postbacks and callbacks as well as the first load, so control texts are set
            // on every request that passes the check.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DashboardPreferences", "");

                // Set only on the first load, so a postback keeps the dates the user chose. The
                // window runs from 15 days before to 15 days after the current moment, a 30-day
                // span that keeps the current time of day.
                ASPxDateEditStartDate.Date = DateTime.Now.AddDays(-15);
                ASPxDateEditEndDate.Date = DateTime.Now.AddDays(15);
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.Dashboard);
            SetActiveMenuItems("ParentEmployees", "ProofOfLifeDashboard");

            PageHeaderLabel.Text = Resources.Localization.Resx.Dashboard;
            // ToUpper uses the current culture, so the titles follow the active language's casing
            // rules.
            titleProofOfLifeList = Resources.Localization.Resx.ProofOfLife.ToUpper();
            titleProofOfLifePie = Resources.Localization.Resx.Suspended_RegularPerPeriod.ToUpper();
            titleProofOfLifeLine = Resources.Localization.Resx.TotalLifeTestsPerformed.ToUpper();
            titleProofOfLifeBar = Resources.Localization.Resx.TotalsPerYear.ToUpper();
            textMore = Resources.Localization.Resx.More;
            textNoData = Resources.Localization.Resx.NoData;
            textLoading = Resources.Localization.Resx.Loading;
            textRelease = Resources.Localization.Resx.ReleaseToRefresh;
            textPull = Resources.Localization.Resx.PullToRefresh;
            textRefresh = Resources.Localization.Resx.Updating;

            textNumber = Resources.Localization.Resx.Number + ": ";
            textName = Resources.Localization.Resx.Name + ": ";
            textDepartment = Resources.Localization.Resx.Department + ": ";
            textDateProofOfLife = Resources.Localization.Resx.DateOfProofOfLife + ": ";
            textDateNextProofOfLife = Resources.Localization.Resx.DateOfNextLifeTest + ": ";
            textNotes = Resources.Localization.Resx.Notes + ": ";
            textStatus = Resources.Localization.Resx.Status + ": ";
            textPendent = Resources.Localization.Resx.Pending + ": ";
            textSuspended = Resources.Localization.Resx.Suspended + ": ";
            textSuccess = Resources.Localization.Resx.Regular + ": ";

            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabelFilter.Text = Resources.Localization.Resx.Filter + ":";
            // Items 0 to 2 must exist in the list, or the indexer throws; they are labelled All,
            // Suspended and Regular in that order.
            ASPxRadioButtonList.Items[0].Text = Resources.Localization.Resx.All;
            ASPxRadioButtonList.Items[1].Text = Resources.Localization.Resx.Suspended;
            ASPxRadioButtonList.Items[2].Text = Resources.Localization.Resx.Regular;
            ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        }

        protected void ASPxDateEditDatedashboard_DateChanged(object sender, EventArgs e)
        {

        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

        }

        [WebMethod]
        public static string DocDownloadClicked(string id)
        {
            Common_ProofOfLifeDashboard dashboard = new Common_ProofOfLifeDashboard();
            dashboard.UpdateDocumentoRead(id, 0);
            return id;
        }

        [WebMethod]
        public static string DocReadedClicked(string id)
        {
            Common_ProofOfLifeDashboard dashboard = new Common_ProofOfLifeDashboard();
            dashboard.UpdateDocumentoRead(id, 1);
            return id;
        }

        /// <summary>
        /// Type 0 maps to the download update and type 1 to the read update; a null or empty id, or
        /// any other type value, does nothing.
        /// </summary>
        public void UpdateDocumentoRead(string id, int type)
        {
            if (!string.IsNullOrEmpty(id))
            { 
                if (type == 0)
                {
                    TimeTrackLogic.Logic.DbMethods.UpdateWarningsDocumentsEmployeesDownload(id);
                }
                else if (type == 1)
                {
                    TimeTrackLogic.Logic.DbMethods.UpdateWarningsDocumentsEmployeesReaded(id);
                }
            }
        }
    }
}
