/*
 * Master page for public pages. When the session holds a TimeLogic.TimeTrack object, Page_Load
 * shows the brand literals according to its flags. On a first load with complete session details
 * it then calls InitializePage, which has an empty body. The string properties return Resx texts
 * on each call. Without the session object nothing is set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using time.track.resources.Resources.Localization;
using TimeLogic;
using time.track.utils;

public partial class Public : System.Web.UI.MasterPage
{
    #region Controls

    protected global::DashBoard_TimeTrack.PageComponents.SeoMeta SeoMeta;
    /// <summary>
    /// Each brand literal's visibility is set from its own flag, so several brands or none can show
    /// at once.
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal LiteralBrandAccess;
    protected global::System.Web.UI.WebControls.Literal LiteralBrandNexus;
    protected global::System.Web.UI.WebControls.Literal LiteralBrandCasulo;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

    #endregion
    /// <summary>
    /// Same localized texts as the popup master, but InitializePage here sets no literals.
    /// </summary>
    public string ApproveQuestion
    {
        // Each getter reads Resx on every call instead of caching, so the returned text is
        // whatever the resource class gives for the current request.
        get { return Resx.WantApproveSelectedRecords; }
    }

    public string DeleteQuestion
    {
        get { return Resx.WantDeleteSelectedRecords; }
    }

    public string RefuseQuestion
    {
        get { return Resx.YouWillFailTheRequestForMissingIntendsToContinue; }
    }

    public string Yes
    {
        get { return Resx.Yes; }
    }

    public string No
    {
        get { return Resx.No; }
    }

    public string Confirm
    {
        get { return Resx.Confirm; }
    }

    public string Cancel
    {
        get { return Resx.Cancel; }
    }

    /// <summary>
    /// Mirrors the popup master: the brand literals are set once a session object exists, even if
    /// its details are incomplete.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["timeTrackLogic"] == null)
            return;

        try
        {
            // A value of another type under this key makes the cast throw; the catch logs it and
            // the brand literals keep their markup defaults.
            TimeLogic.TimeTrack TimeTrackLogic = (TimeLogic.TimeTrack)Session["timeTrackLogic"];

            LiteralBrandAccess.Visible = TimeTrackLogic.AccessBrand;
            LiteralBrandNexus.Visible = TimeTrackLogic.NexusBrand;
            LiteralBrandCasulo.Visible = TimeTrackLogic.CasuloBrand;

            // An incomplete session stops here; on this master page returning early only skips the
            // empty InitializePage.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null || TimeTrackLogic.Logic.EmployeeDetails.HeaderName == null || TimeTrackLogic.FooterApplication == null) return;

            if (!IsPostBack)
            {
                InitializePage();
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from a brand flag getter, is logged, and the page keeps
            // whatever visibility was set before it.
            Shared.Log.Error("Erro ao carregar a MasterPage", ex);
        }
    }

    /// <summary>
    /// Runs only on non-postback loads of a complete session, so any setup added here inherits both
    /// conditions.
    /// </summary>
    private void InitializePage()
    {
    }
}
