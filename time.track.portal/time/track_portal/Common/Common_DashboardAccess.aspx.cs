/*
 * Code-behind for the dashboard home page. On every load it checks access and fills the localized
 * strings the markup reads. On the first plain GET only, it audits the visit and caches the news
 * items active at that moment in session. It then rebuilds the news HTML from that cached list.
 * The static web methods turn client strings into dates, years and week numbers, falling back to
 * defaults, and pass them to DashboardSource. Other static methods mark documents, warnings or
 * mailbox entries as read or downloaded by calling instance methods on a new page object.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using System.Linq;
using System.Collections.Generic;
using time.track.utils;
using time.track.logic.Dtos;
using DevExpress.Web;
using DevExpress.Data;
using System.Web.UI;
using System.Web;
using Newtonsoft.Json;
using Resources = time.track.resources.Resources;

namespace time.track_portal.Common
{
    public partial class Common_DashboardAccess : BasePageExtended
    {
        /// <summary>
        /// Protected so the .aspx markup can read them; they are null until loadLanguageResources
        /// fills them on each load that passes the access check.
        /// </summary>
        protected string titleMoviments;
        protected string titleMonthlyResume;
        protected string titleWeeklySchedule;
        protected string titleVacation;
        protected string titleBithdays;
        protected string titleStatistics;
        protected string titlePerformanceIndicators;
        protected string titleAlerts;
        protected string titleNews;
        protected string titleMail;
        protected string titleComms;
        protected string titleDevices;       
        protected string titleExceptions;
        protected string titleOccupationDevice;
        protected string titleAudit;
        protected string titleOccupationZones;
        protected string titleContingents;        

        /// <summary>
        /// Localized labels and month and day names for the markup; like the titles, they are
        /// refilled on every request because page fields do not survive between requests.
        /// </summary>
        protected string textMore;
        protected string textNoData;
        protected string textLoading;
        protected string textRelease;
        protected string textPull;
        protected string textRefresh;
        protected string textHours;
        protected string textBirthdate;
        protected string textAge;
        protected string textTitleName;
        protected string textTitleStartDate;
        protected string textTitleEndDate;
        protected string textTitleBalance;
        protected string textTitleBalanceUsed;
        protected string textLastCommunication;
        protected string textDescription;
        protected string textDate;
        protected string textUser;
        protected string textApp;
        protected string textDevice;
        protected string textRequestDate;
        protected string textConclusionDate;
        protected string textIPAddress;
        protected string textSunday;
        protected string textMonday;
        protected string textTuesday;
        protected string textWednesday;
        protected string textThursday;
        protected string textFriday;
        protected string textSaturday;
        protected string textJanuary;
        protected string textFebruary;
        protected string textMarch;
        protected string textApril;
        protected string textMay;
        protected string textJune;
        protected string textJuly;
        protected string textAugust;
        protected string textSeptember;
        protected string textOctober;
        protected string textNovember;
        protected string textDecember;
        protected string textOf;
        protected string textSelectEmployee;
        protected string textRead;
        protected string textForRading;
        protected string textConfirmRestore;
        protected string textYes;
        protected string textNo;

        /// <summary>
        /// Session-backed, so the list outlives the request and is shared by postbacks and
        /// callbacks of the same session; Page_Load assumes it can be null when nothing was stored.
        /// </summary>
        public List<NewDto> DashboardNewList { get { return GetSessionValue<List<NewDto>>("DashboardNewList"); } set { SetSessionValue("DashboardNewList", value); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Returning here leaves every title and text field null and skips the news rendering.
            if (!ValidateUserAccess())
                return;
            loadLanguageResources();

            // Only the initial GET queries news, so later postbacks and callbacks render the list
            // filtered at first-load time, even if an item's window has since closed.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Home", "");
                // A null result from the database becomes an empty list; both bounds are
                // inclusive, e.g. an item with Start at 09:00 and Stop at 18:00 shows when the
                // page is first loaded at exactly 18:00 but not at 18:01.
                DashboardNewList = (Database.GetAllNewDto() ?? new List<NewDto>()).Where(x => x.Start <= DateTime.Now && DateTime.Now <= x.Stop).ToList();
                foreach (NewDto n in DashboardNewList)
                {
                    // Fills the display name on the objects stored in session; an unknown
                    // IdNewsType yields an empty category rather than an exception.
                    n.NewTypeName = AuxiliarTables.NewTypes.FirstOrDefault(x => x.IdNewsType == n.IdNewsType)?.Name ?? string.Empty;
                }
            }

            // Skipped when the session holds no list, for example on a postback after the session
            // value was lost, leaving newsDiv as declared in the markup.
            if (DashboardNewList != null)
            {
                // Cleared first so the markup reflects only the current list; each item is then
                // appended as one news_item block inside a single news_container.
                newsDiv.InnerHtml = "";
                newsDiv.InnerHtml += "<div class=\"news_container\">";
                foreach (NewDto r in DashboardNewList)
                {
                    newsDiv.InnerHtml += "<div class=\"news_item\">";
                    newsDiv.InnerHtml += "<div class=\"news_header\">";
                    newsDiv.InnerHtml += "<div class=\"news_header_left\">";
                    newsDiv.InnerHtml += "<div class=\"newsDivCategoryTitle\">" + Resources.Localization.Resx.Category + ":</div>";
                    newsDiv.InnerHtml += "<div class=\"newsDivCategory\">" + r.NewTypeName + "</div>";
                    newsDiv.InnerHtml += "</div>";
                    newsDiv.InnerHtml += "<div class=\"news_header_right\">";
                    newsDiv.InnerHtml += "<div class=\"newsDivDateTitle\">" + Resources.Localization.Resx.PublicationDate + ":</div>";
                    // Fixed invariant-style format with zero padding, so the third day of the
                    // second month renders as YYYY-02-03 whatever the UI culture.
                    newsDiv.InnerHtml += "<div class=\"newsDivDate\">" + r.Start.ToString("yyyy-MM-dd") + "</div>";
                    newsDiv.InnerHtml += "</div>";
                    newsDiv.InnerHtml += "</div>";
                    newsDiv.InnerHtml += "<div class=\"newsDivTitle\">" + r.Name + "</div>";
                    // Name and Description are concatenated without encoding, so any tags in
                    // Description render as markup in the news body.
                    newsDiv.InnerHtml += "<div class=\"newsDivHTML\">" + r.Description + "</div>";
                    newsDiv.InnerHtml += "</div>";
                }
                newsDiv.InnerHtml += "</div>";
            }
        }

        #region PrivateMethods
        
        /// <summary>
        /// Also sets an empty breadcrumb and marks Home as the active menu item before copying
        /// resource strings into the protected fields the markup reads.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(string.Empty, string.Empty);
            SetActiveMenuItems("Home", "Home");

            titleMoviments = Resources.Localization.Resx.Movements;
            titleMonthlyResume = Resources.Localization.Resx.MonthlySummary;
            titleWeeklySchedule = Resources.Localization.Resx.WeeklySchedule;
            titleVacation = Resources.Localization.Resx.Vacations;
            titleBithdays = Resources.Localization.Resx.Birthdays;
            // titleStatistics is filled from the Occupation resource.
            titleStatistics = Resources.Localization.Resx.Occupation;
            titlePerformanceIndicators = Resources.Localization.Resx.PerformanceIndicators;
            titleAlerts = Resources.Localization.Resx.Alerts;
            titleNews = Resources.Localization.Resx.News;
            titleMail = Resources.Localization.Resx.MailBox;            
            titleComms = Resources.Localization.Resx.Comms;
            titleDevices = Resources.Localization.Resx.Devices;
            titleExceptions = Resources.Localization.Resx.Exceptions;
            titleOccupationDevice = Resources.Localization.Resx.DeviceOccupancy;
            titleAudit = Resources.Localization.Resx.Audit;
            titleOccupationZones = Resources.Localization.Resx.OccupationZones;
            titleContingents = Resources.Localization.Resx.Contingents;

            textMore = Resources.Localization.Resx.More;
            textNoData = Resources.Localization.Resx.NoData;
            textLoading = Resources.Localization.Resx.Loading;
            textRelease = Resources.Localization.Resx.ReleaseToRefresh;
            textPull = Resources.Localization.Resx.PullToRefresh;
            textRefresh = Resources.Localization.Resx.Refresh;
            textHours = Resources.Localization.Resx.Hours;
            textBirthdate = Resources.Localization.Resx.Birthdate;
            textAge = Resources.Localization.Resx.Age;
            textTitleName = Resources.Localization.Resx.Name;
            textTitleStartDate = Resources.Localization.Resx.StartDate;
            textTitleEndDate = Resources.Localization.Resx.EndDate;
            textTitleBalance = Resources.Localization.Resx.Balance;
            textTitleBalanceUsed = Resources.Localization.Resx.BalanceUsed;
            textLastCommunication = Resources.Localization.Resx.LastCommunication;
            textDescription = Resources.Localization.Resx.Description;
            textDate = Resources.Localization.Resx.Date;
            textUser = Resources.Localization.Resx.User;
            textApp = Resources.Localization.Resx.Application;
            textDevice = Resources.Localization.Resx.Device;
            textRequestDate = Resources.Localization.Resx.RequisitionDate;
            textConclusionDate = Resources.Localization.Resx.ConclusionDate;
            textIPAddress = Resources.Localization.Resx.IpAddress;
            textSunday = Resources.Localization.Resx.Sunday;
            textMonday = Resources.Localization.Resx.Monday;
            textTuesday = Resources.Localization.Resx.Tuesday;
            textWednesday = Resources.Localization.Resx.Wednesday;
            textThursday = Resources.Localization.Resx.Thursday;
            textFriday = Resources.Localization.Resx.Friday;
            textSaturday = Resources.Localization.Resx.Saturday;
            textJanuary = Resources.Localization.Resx.January;
            textFebruary = Resources.Localization.Resx.February;
            textMarch = Resources.Localization.Resx.March;
            textApril = Resources.Localization.Resx.April;
            textMay = Resources.Localization.Resx.May;
            textJune = Resources.Localization.Resx.June;
            textJuly = Resources.Localization.Resx.July;
            textAugust = Resources.Localization.Resx.August;
            textSeptember = Resources.Localization.Resx.September;
            textOctober = Resources.Localization.Resx.October;
            textNovember = Resources.Localization.Resx.November;
            textDecember = Resources.Localization.Resx.December;
            textOf = Resources.Localization.Resx.Of;
            textSelectEmployee = Resources.Localization.Resx.SelectAnEmployee;
            // textRead takes the Seen resource and textForRading the ForReading resource.
            textRead = Resources.Localization.Resx.Seen;
            textForRading = Resources.Localization.Resx.ForReading;
            textConfirmRestore = Resources.Localization.Resx.AreYouSureYouWantToRestoreTheOriginalData;
            textYes = Resources.Localization.Resx.Yes;
            textNo = Resources.Localization.Resx.No;
        }
        #endregion

        #region WebMethods
        /// <summary>
        /// Stateless entry point for the client; it parses each string argument and delegates the
        /// whole dashboard payload to DashboardSource.GetData.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetDashboardData(string selectedDateResumeMonth, string selectedYearVacation, string selectedWeekWeeklyReport, string selectedYearWeeklyReport, string selectedDatePerformanceIndicators, string selectedYearPerformanceChart, string selectedEmployeeId = null)
        {
            // Resume Month
            DateTime selectedDateResumeMonthValueParameter = Convert.ToDateTime(selectedDateResumeMonth);

            int selectedYearValueParameter = DateTime.Now.Year;
            // int.TryParse writes 0 to the out value when it fails, so "abc" gives year 0, not the
            // current year; only a null or empty string keeps the default.
            if (!string.IsNullOrEmpty(selectedYearVacation))
                int.TryParse(selectedYearVacation, out selectedYearValueParameter);

            // Week defaults to 0 when absent, and a non-numeric value also ends as 0.
            int selectedWeekWeeklyReportValueParameter = 0;
            if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
                int.TryParse(selectedWeekWeeklyReport, out selectedWeekWeeklyReportValueParameter);

            int selectedYearReportValueParameter = DateTime.Now.Year;
            if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
                int.TryParse(selectedYearWeeklyReport, out selectedYearReportValueParameter);

            // Performance indicators
            DateTime selectedDatePerformanceIndicatorsValueParameter = DateTime.Now;
            // An empty value keeps the current date and time, but a non-empty unparsable value
            // throws rather than falling back.
            if (!string.IsNullOrEmpty(selectedDatePerformanceIndicators))
                selectedDatePerformanceIndicatorsValueParameter = Convert.ToDateTime(selectedDatePerformanceIndicators);

            int selectedYearPerformanceChartValueParameter = DateTime.Now.Year;
            if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
                int.TryParse(selectedYearPerformanceChart, out selectedYearPerformanceChartValueParameter);

            // A new DashboardSource per call; the static method has no page instance of its own.
            var dashboardSource = new DashboardSource();
            // selectedEmployeeId is passed through unparsed and may be null, which is its default
            // when the client omits it.
            return dashboardSource.GetData(selectedDateResumeMonthValueParameter, selectedYearValueParameter,
                selectedWeekWeeklyReportValueParameter, selectedYearReportValueParameter,
                selectedDatePerformanceIndicatorsValueParameter, selectedYearPerformanceChartValueParameter, selectedEmployeeId);
        }

        /// <summary>
        /// Type 0 marks a warning-document assignment as downloaded; the id is echoed back whether
        /// or not anything was found or updated.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string DocDownloadClicked(string id)
        {
            // A bare page object is created only to reach the instance method; it is not run
            // through the page pipeline, so Page_Load does not execute for it.
            var dashboardSource = new Common_DashboardAccess();
            dashboardSource.UpdateDocumentoRead(id, 0);
            return id;
        }

        [System.Web.Services.WebMethod]
        public static string DocReadedClicked(string id)
        {
            // Type 1 marks the same warning-document record as read.
            var dashboardSource = new Common_DashboardAccess();
            dashboardSource.UpdateDocumentoRead(id, 1);
            return id;
        }

        [System.Web.Services.WebMethod]
        public static string WarningReadedClicked(string id)
        {
            // Type 2 targets an employee warning rather than a warning document.
            var dashboardSource = new Common_DashboardAccess();
            dashboardSource.UpdateDocumentoRead(id, 2);
            return id;
        }

        /// <summary>
        /// Type codes: 0 sets the download flag and time, and 1 sets the read flag and time, both
        /// on the warning-document-employee record; 2 sets read on an employee warning. Any other
        /// type, an empty id or a non-GUID id does nothing, and a record that is not found is
        /// skipped without an error.
        /// </summary>
        public void UpdateDocumentoRead(string id, int type)
        {
            if (!string.IsNullOrEmpty(id) && Guid.TryParse(id, out Guid documentId))
            {
                if (type == 0 || type == 1)
                {
                    // Types 0 and 1 share one lookup and one save; only the flag pair set in the
                    // switch differs.
                    var docEmp = Database.GetWarningDocumentEmployeeDto(documentId);
                    if (docEmp != null)
                    {
                        switch (type)
                        {
                            case 0:
                                docEmp.Download = true;
                                docEmp.DateDownload = DateTime.Now;
                                break;
                            case 1:
                                docEmp.Readed = true;
                                docEmp.DateReaded = DateTime.Now;
                                break;
                        }
                        // A single update persists whichever flag pair the switch set; both
                        // timestamps use server local time.
                        Database.UpdateWarningDocumentEmployeeDto(docEmp);
                    }
                }
                else if (type == 2)
                {
                    // The same GUID is looked up in a different table here, so the client must
                    // send a warning id for type 2 and a document assignment id for types 0 and 1.
                    var warning = Database.GetEmployeeWarningDto(documentId);
                    if (warning != null)
                    {
                        warning.Readed = true;
                        warning.DateReaded = DateTime.Now;
                        Database.UpdateEmployeeWarningDto(warning);
                    }
                }
            }
        }

        [System.Web.Services.WebMethod]
        public static string MailApproveClicked(string id)
        {
            // Same bare-instance pattern as the document handlers; the id is echoed back
            // regardless of the outcome.
            var dashboardSource = new Common_DashboardAccess();
            dashboardSource.UpdateMailBoxReaded(id);
            return id;
        }

        /// <summary>
        /// Sets Readed to the integer 1 on the mailbox entry; an unparsable id or a missing entry
        /// leaves the data untouched.
        /// </summary>
        private void UpdateMailBoxReaded(string idMailBox)
        {
            if (Guid.TryParse(idMailBox, out Guid idMailBoxGuid))
            {
                var mailBox = Database.GetMailBoxDto(idMailBoxGuid);
                if (mailBox != null)
                {
                    mailBox.Readed = 1;
                    Database.UpdateMailBoxDto(mailBox);
                }
            }
        }

        /// <summary>
        /// Refreshes only the monthly summary; as in GetDashboardData, a null date becomes
        /// DateTime.MinValue and malformed text throws.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetMonthlyResumeData(string selectedDateResumeMonth)
        {
            DateTime selectedDateResumeMonthValueParameter = Convert.ToDateTime(selectedDateResumeMonth);
            var dashboardSource = new DashboardSource();
            return dashboardSource.GetMonthlyResumeData(selectedDateResumeMonthValueParameter);
        }

        /// <summary>
        /// The date is required to parse, while the year falls back to the current year only when
        /// empty; a non-numeric year becomes 0.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetPerformanceIndicatorsData(string selectedDatePerformanceIndicators, string selectedYearPerformanceChart)
        {
            DateTime selectedDateIndicatorValueParameter = Convert.ToDateTime(selectedDatePerformanceIndicators);
            int selectedYearIndicatorValueParameter = DateTime.Now.Year;
            if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
                int.TryParse(selectedYearPerformanceChart, out selectedYearIndicatorValueParameter);

            var dashboardSource = new DashboardSource();
            return dashboardSource.GetPerformanceIndicatorsData(selectedDateIndicatorValueParameter, selectedYearIndicatorValueParameter);
        }

        /// <summary>
        /// Refreshes only the vacation panel; an empty year means the current year, and an
        /// unparsable one becomes 0.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetVacationData(string selectedYearVacation)
        {
            int selectedYearVacationValueParameter = DateTime.Now.Year;
            if (!string.IsNullOrEmpty(selectedYearVacation))
                int.TryParse(selectedYearVacation, out selectedYearVacationValueParameter);

            var dashboardSource = new DashboardSource();
            return dashboardSource.GetVacationData(selectedYearVacationValueParameter);
        }

        /// <summary>
        /// Refreshes only the weekly schedule; an empty week is 0, an empty year is the current
        /// year, and unparsable values of either become 0.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetWeeklyReportData(string selectedWeekWeeklyReport, string selectedYearWeeklyReport)
        {
            int selectedWeekReportValueParameter = 0;
            if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
                int.TryParse(selectedWeekWeeklyReport, out selectedWeekReportValueParameter);

            int selectedYearReportValueParameter = DateTime.Now.Year;
            if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
                int.TryParse(selectedYearWeeklyReport, out selectedYearReportValueParameter);

            var dashboardSource = new DashboardSource();
            return dashboardSource.GetWeeklyReportData(selectedWeekReportValueParameter, selectedYearReportValueParameter);
        }
        #endregion
    }
}
