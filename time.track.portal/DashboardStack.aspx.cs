/*
 * Renders the home dashboard and serves the AJAX page methods its widgets call. Page_Load checks
 * access and sends brand-access users to a separate dashboard. For everyone else it fills
 * localized labels and widget visibility flags, loads the currently active news into session on
 * the first request, and rebuilds the news HTML from that session list on every request. The
 * static [WebMethod] endpoints turn string arguments into dates and ints, with defaults, and pass
 * them to DashboardSource. Other endpoints mark documents, warnings and mailbox items as read
 * through instance helpers, which they reach by constructing a page object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track.logic.Dtos;
using time.track_portal.Common;
using resx = time.track.resources.Resources.Localization.Resx;

public class Common_DashboardStack : BasePageExtended
{
	/// <summary>
	/// Localized widget titles. These and the text fields below are reassigned from resx by
	/// loadLanguageResources on every request that is not redirected, so they are not kept across
	/// postbacks.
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
	/// Localized labels for generic UI text, table headers, weekday names and month names, set
	/// together with the titles.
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

	protected string textForReading;

	protected string textConfirmRestore;

	protected string textYes;

	protected string textNo;

	/// <summary>
	/// Widget visibility flags copied from the portal parameters on each request; nothing in this
	/// class changes them afterwards.
	/// </summary>
	protected bool showWidgetAlerts;

	protected bool showWidgetNews;

	protected bool showWidgetMoviments;

	protected bool showWidgetOccupation;

	protected bool showWidgetContingents;

	protected bool showWidgetDevices;

	protected bool showWidgetMail;

	protected bool showWidgetAudit;

	protected bool showWidgetComms;

	protected bool showWidgetOccupationDevice;

	protected bool showWidgetExceptions;

	protected bool showWidgetOccupationZones;

	protected bool showWidgetMonthResume;

	protected bool showWidgetVacations;

	protected bool showWidgetWeekSchedule;

	protected bool showWidgetPerformance;

	protected bool showWidgetBirthdays;

	/// <summary>
	/// Container whose InnerHtml is rebuilt from DashboardNewList on every request that gets past
	/// the access checks.
	/// </summary>
	protected HtmlGenericControl newsDiv;

	protected UpdatePanel UpdatePanel1;

	/// <summary>
	/// Session-backed list of the news that was active at first load. Postbacks and callbacks reuse
	/// it instead of querying again, so news that starts or stops mid-session does not show up
	/// until the page is loaded fresh.
	/// </summary>
	public List<NewDto> DashboardNewList
	{
		get
		{
			return GetSessionValue<List<NewDto>>("DashboardNewList");
		}
		set
		{
			SetSessionValue("DashboardNewList", value);
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		// Stops here when access validation fails; how the response is handled in that case is
		// left to the base page.
		if (!ValidateUserAccess())
		{
			return;
		}
		// Brand-access users get a separate dashboard. Response.Redirect(string) ends the
		// response, and the else keeps labels and news from being built for them.
		if (TimeTrackLogic.AccessBrand)
		{
			Page.Response.Redirect("DashboardAccess.aspx");
		}
		else
		{
			// Labels and flags are loaded on postbacks as well as on first load, because the
			// fields are not persisted between requests.
			loadLanguageResources();
			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("Home");
				// Keeps only news whose window includes now, with both ends inclusive: with Start
				// 09:00 and Stop 17:00, an item shows at exactly 17:00 but not at 17:01. A null
				// result from the database becomes an empty list, so the session value is non-null
				// after first load.
				DashboardNewList = Database.GetAllNewDto()?.Where((NewDto x) => x.Start <= DateTime.Now && DateTime.Now <= x.Stop).ToList() ?? new List<NewDto>();
				foreach (NewDto dashboardNew in DashboardNewList)
				{
					// Resolves each item's type name from the cached news types; an unknown
					// IdNewsType leaves an empty category instead of throwing.
					dashboardNew.NewTypeName = AuxiliarTables.NewTypes.FirstOrDefault((NewTypeDto x) => x.IdNewsType == dashboardNew.IdNewsType)?.Name ?? string.Empty;
				}
			}
			// The list is null when the session lacks it, for example on a postback after the
			// session expired; the news area is then left untouched.
			if (DashboardNewList != null)
			{
				// Cleared first so repeated loads don't append a second copy. Each item becomes a
				// news_item with a header (category on the left, publication date on the right as
				// yyyy-MM-dd from Start), followed by the title and the Description as the body
				// markup.
				newsDiv.InnerHtml = "";
				newsDiv.InnerHtml += "<div class=\"news_container\">";
				foreach (NewDto newDto in DashboardNewList)
				{
					newsDiv.InnerHtml += "<div class=\"news_item\">";
					newsDiv.InnerHtml += "<div class=\"news_header\">";
					newsDiv.InnerHtml += "<div class=\"news_header_left\">";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivCategoryTitle\">" + resx.Category + ":</div>";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivCategory\">" + newDto.NewTypeName + "</div>";
					newsDiv.InnerHtml += "</div>";
					newsDiv.InnerHtml += "<div class=\"news_header_right\">";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivDateTitle\">" + resx.PublicationDate + ":</div>";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivDate\">" + newDto.Start.ToString("yyyy-MM-dd") + "</div>";
					newsDiv.InnerHtml += "</div>";
					newsDiv.InnerHtml += "</div>";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivTitle\">" + newDto.Name + "</div>";
					newsDiv.InnerHtml = newsDiv.InnerHtml + "<div class=\"newsDivHTML\">" + newDto.Description + "</div>";
					newsDiv.InnerHtml += "</div>";
				}
				newsDiv.InnerHtml += "</div>";
			}
		}
	}

	/// <summary>
	/// Clears the breadcrumb, marks Home as active in the menu, then copies the current culture's
	/// resource strings and the widget flags into fields.
	/// </summary>
	private void loadLanguageResources()
	{
		UpdateBreadcrumbText("", "");
		SetActiveMenuItems("Home", "Home");
		titleMoviments = resx.Movements;
		titleMonthlyResume = resx.MonthlySummary;
		titleWeeklySchedule = resx.WeeklySchedule;
		titleVacation = resx.Vacations;
		titleBithdays = resx.Birthdays;
		// The statistics title uses the Occupation resource text.
		titleStatistics = resx.Occupation;
		titlePerformanceIndicators = resx.PerformanceIndicators;
		titleAlerts = resx.Alerts;
		titleNews = resx.News;
		titleMail = resx.MailBox;
		titleComms = resx.Comms;
		titleDevices = resx.Devices;
		titleExceptions = resx.Exceptions;
		titleOccupationDevice = resx.DeviceOccupancy;
		titleAudit = resx.Audit;
		titleOccupationZones = resx.OccupationZones;
		titleContingents = resx.Contingents;
		textMore = resx.More;
		textNoData = resx.NoData;
		textLoading = resx.Loading;
		textRelease = resx.ReleaseToRefresh;
		textPull = resx.PullToRefresh;
		textRefresh = resx.Refresh;
		textHours = resx.Hours;
		textBirthdate = resx.Birthdate;
		textAge = resx.Age;
		textTitleName = resx.Name;
		textTitleStartDate = resx.StartDate;
		textTitleEndDate = resx.EndDate;
		textTitleBalance = resx.Balance;
		textTitleBalanceUsed = resx.BalanceUsed;
		textLastCommunication = resx.LastCommunication;
		textDescription = resx.Description;
		textDate = resx.Date;
		textUser = resx.User;
		textApp = resx.Application;
		textDevice = resx.Device;
		textRequestDate = resx.RequisitionDate;
		textConclusionDate = resx.ConclusionDate;
		textIPAddress = resx.IpAddress;
		textSunday = resx.Sunday;
		textMonday = resx.Monday;
		textTuesday = resx.Tuesday;
		textWednesday = resx.Wednesday;
		textThursday = resx.Thursday;
		textFriday = resx.Friday;
		textSaturday = resx.Saturday;
		textJanuary = resx.January;
		textFebruary = resx.February;
		textMarch = resx.March;
		textApril = resx.April;
		textMay = resx.May;
		textJune = resx.June;
		textJuly = resx.July;
		textAugust = resx.August;
		textSeptember = resx.September;
		textOctober = resx.October;
		textNovember = resx.November;
		textDecember = resx.December;
		textOf = resx.Of;
		textSelectEmployee = resx.SelectAnEmployee;
		// textRead takes the Seen resource.
		textRead = resx.Seen;
		textForReading = resx.ForReading;
		textConfirmRestore = resx.AreYouSureYouWantToRestoreTheOriginalData;
		textYes = resx.Yes;
		textNo = resx.No;
		showWidgetAlerts = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetAlerts;
		showWidgetNews = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetNews;
		showWidgetMoviments = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMoviments;
		showWidgetOccupation = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupation;
		showWidgetContingents = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetContingents;
		showWidgetDevices = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetDevices;
		showWidgetMail = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMail;
		showWidgetAudit = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetAudit;
		showWidgetComms = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetComms;
		showWidgetOccupationDevice = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupationDevice;
		showWidgetExceptions = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetExceptions;
		showWidgetOccupationZones = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupationZones;
		showWidgetMonthResume = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMonthResume;
		showWidgetVacations = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetVacations;
		showWidgetWeekSchedule = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetWeekSchedule;
		showWidgetPerformance = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetPerformance;
		showWidgetBirthdays = TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetBirthdays;
	}

	/// <summary>
	/// Loads all widgets at once. Only selectedDateResumeMonth is required: Convert.ToDateTime
	/// throws FormatException on an empty or unparsable string, and null gives DateTime.MinValue.
	/// Every other argument falls back to a default when null or empty.
	/// </summary>
	[WebMethod]
	public static object GetDashboardData(string selectedDateResumeMonth, string selectedYearVacation, string selectedWeekWeeklyReport, string selectedYearWeeklyReport, string selectedDatePerformanceIndicators, string selectedYearPerformanceChart, string selectedEmployeeId = null)
	{
		DateTime selectedDateResumeMonth2 = Convert.ToDateTime(selectedDateResumeMonth);
		int selectedYearVacation2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearVacation))
		{
			// int.TryParse writes 0 on failure, so a non-empty unparsable year such as "abc"
			// becomes 0 rather than the current year. The same holds for every TryParse call
			// below.
			int.TryParse(selectedYearVacation, out selectedYearVacation2);
		}
		// When the week is not supplied, it is passed on to DashboardSource as 0.
		int selectedWeekWeeklyReport2 = 0;
		if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
		{
			int.TryParse(selectedWeekWeeklyReport, out selectedWeekWeeklyReport2);
		}
		int selectedYearWeeklyReport2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
		{
			int.TryParse(selectedYearWeeklyReport, out selectedYearWeeklyReport2);
		}
		// Unlike the monthly-resume date, this date falls back to now when empty, but a non-empty
		// unparsable value still throws.
		DateTime selectedDatePerformanceIndicators2 = DateTime.Now;
		if (!string.IsNullOrEmpty(selectedDatePerformanceIndicators))
		{
			selectedDatePerformanceIndicators2 = Convert.ToDateTime(selectedDatePerformanceIndicators);
		}
		int selectedYearPerformanceChart2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
		{
			int.TryParse(selectedYearPerformanceChart, out selectedYearPerformanceChart2);
		}
		// selectedEmployeeId is passed through unparsed and is null when the client omits it.
		DashboardSource dashboardSource = new DashboardSource();
		return dashboardSource.GetData(selectedDateResumeMonth2, selectedYearVacation2, selectedWeekWeeklyReport2, selectedYearWeeklyReport2, selectedDatePerformanceIndicators2, selectedYearPerformanceChart2, selectedEmployeeId);
	}

	/// <summary>
	/// Static page methods have no page instance, so each of these creates one to call
	/// UpdateDocumentoRead, then echoes the id back unchanged. Type 0 records a download.
	/// </summary>
	[WebMethod]
	public static string DocDownloadClicked(string id)
	{
		Common_DashboardStack common_DashboardStack = new Common_DashboardStack();
		common_DashboardStack.UpdateDocumentoRead(id, 0);
		return id;
	}

	/// <summary>
	/// Type 1 records the warning document as read.
	/// </summary>
	[WebMethod]
	public static string DocReadedClicked(string id)
	{
		Common_DashboardStack common_DashboardStack = new Common_DashboardStack();
		common_DashboardStack.UpdateDocumentoRead(id, 1);
		return id;
	}

	/// <summary>
	/// Type 2 targets an employee warning rather than a warning document.
	/// </summary>
	[WebMethod]
	public static string WarningReadedClicked(string id)
	{
		Common_DashboardStack common_DashboardStack = new Common_DashboardStack();
		common_DashboardStack.UpdateDocumentoRead(id, 2);
		return id;
	}

	/// <summary>
	/// Type codes: 0 sets Download and DateDownload on a warning-document record, 1 sets Readed and
	/// DateReaded on that record, and 2 sets Readed and DateReaded on an employee warning. Any
	/// other code, an id that is empty or not a GUID, or a missing record all return without
	/// writing.
	/// </summary>
	public void UpdateDocumentoRead(string id, int type)
	{
		Guid result;
		if (string.IsNullOrEmpty(id) || !Guid.TryParse(id, out result))
		{
			return;
		}
		// Both document types load the same record and share one update call; the switch only
		// picks which flag and timestamp to set.
		if (type == 0 || type == 1)
		{
			WarningDocumentEmployeeDto warningDocumentEmployeeDto = Database.GetWarningDocumentEmployeeDto(result);
			if (!(warningDocumentEmployeeDto == null))
			{
				switch (type)
				{
				case 0:
					warningDocumentEmployeeDto.Download = true;
					// Timestamps are overwritten on every call, so a second click moves
					// DateDownload to the later time.
					warningDocumentEmployeeDto.DateDownload = DateTime.Now;
					break;
				case 1:
					warningDocumentEmployeeDto.Readed = true;
					warningDocumentEmployeeDto.DateReaded = DateTime.Now;
					break;
				}
				Database.UpdateWarningDocumentEmployeeDto(warningDocumentEmployeeDto);
			}
		}
		else if (type == 2)
		{
			EmployeeWarningDto employeeWarningDto = Database.GetEmployeeWarningDto(result);
			if (!(employeeWarningDto == null))
			{
				employeeWarningDto.Readed = true;
				employeeWarningDto.DateReaded = DateTime.Now;
				Database.UpdateEmployeeWarningDto(employeeWarningDto);
			}
		}
	}

	/// <summary>
	/// Same pattern as the document endpoints, applied to mailbox items.
	/// </summary>
	[WebMethod]
	public static string MailApproveClicked(string id)
	{
		Common_DashboardStack common_DashboardStack = new Common_DashboardStack();
		common_DashboardStack.UpdateMailBoxReaded(id);
		return id;
	}

	/// <summary>
	/// Sets Readed to 1 and saves. Guid.TryParse fails on null or empty input, so those ids do
	/// nothing, and neither does an unknown GUID.
	/// </summary>
	private void UpdateMailBoxReaded(string idMailBox)
	{
		Guid result;
		if (Guid.TryParse(idMailBox, out result))
		{
			MailBoxDto mailBoxDto = Database.GetMailBoxDto(result);
			if (!(mailBoxDto == null))
			{
				mailBoxDto.Readed = 1;
				Database.UpdateMailBoxDto(mailBoxDto);
			}
		}
	}

	/// <summary>
	/// Refreshes only the monthly summary; the date is required, as in GetDashboardData.
	/// </summary>
	[WebMethod]
	public static object GetMonthlyResumeData(string selectedDateResumeMonth)
	{
		DateTime selectedDateResumeMonth2 = Convert.ToDateTime(selectedDateResumeMonth);
		DashboardSource dashboardSource = new DashboardSource();
		return dashboardSource.GetMonthlyResumeData(selectedDateResumeMonth2);
	}

	/// <summary>
	/// Here the date has no fallback to now, unlike in GetDashboardData. The year falls back to the
	/// current year when empty and to 0 when unparsable.
	/// </summary>
	[WebMethod]
	public static object GetPerformanceIndicatorsData(string selectedDatePerformanceIndicators, string selectedYearPerformanceChart)
	{
		DateTime selectedDatePerformanceIndicators2 = Convert.ToDateTime(selectedDatePerformanceIndicators);
		int selectedYearPerformanceChart2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
		{
			int.TryParse(selectedYearPerformanceChart, out selectedYearPerformanceChart2);
		}
		DashboardSource dashboardSource = new DashboardSource();
		return dashboardSource.GetPerformanceIndicatorsData(selectedDatePerformanceIndicators2, selectedYearPerformanceChart2);
	}

	/// <summary>
	/// The year falls back to the current year when empty and to 0 when unparsable.
	/// </summary>
	[WebMethod]
	public static object GetVacationData(string selectedYearVacation)
	{
		int selectedYearVacation2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearVacation))
		{
			int.TryParse(selectedYearVacation, out selectedYearVacation2);
		}
		DashboardSource dashboardSource = new DashboardSource();
		return dashboardSource.GetVacationData(selectedYearVacation2);
	}

	/// <summary>
	/// Same defaults as GetDashboardData: week 0 and the current year when the arguments are empty.
	/// </summary>
	[WebMethod]
	public static object GetWeeklyReportData(string selectedWeekWeeklyReport, string selectedYearWeeklyReport)
	{
		int selectedWeekWeeklyReport2 = 0;
		if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
		{
			int.TryParse(selectedWeekWeeklyReport, out selectedWeekWeeklyReport2);
		}
		int selectedYearWeeklyReport2 = DateTime.Now.Year;
		if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
		{
			int.TryParse(selectedYearWeeklyReport, out selectedYearWeeklyReport2);
		}
		DashboardSource dashboardSource = new DashboardSource();
		return dashboardSource.GetWeeklyReportData(selectedWeekWeeklyReport2, selectedYearWeeklyReport2);
	}
}
